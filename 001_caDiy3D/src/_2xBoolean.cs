/*
 * Holds a mesh model that is imported from STL, OBJ or MQO text, built from a Net3dBool solid, or
 * copied from another model, and draws it with OpenGL display lists. The STL, OBJ and Net3dBool
 * paths go through CleateModel_Combine and the MQO path goes straight to CleateModel. Between them
 * they weld vertices, recentre the mesh on its bounding box, compute face and corner normals with
 * GenNormals, classify edges through ParseEdgeSearch and ParseEdge, optionally collect snap
 * points, and record a snapshot in the m_Import fields. Two geometries live side by side: the
 * rendered mesh (m_MeshVertex, m_MeshFaceInfo) and an eight-corner box (m_Vertex, m_FaceInfo)
 * sized from m_Size, to which AddSnapVertex appends snap points after each SetObbVertex. The three
 * display lists compile lazily on first draw and must be deleted, as FinalizeGL and
 * ModelScaleAxisChange do, whenever the mesh changes.
 */
using System;
using System.Linq;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using caDiy3D;
using System.Windows;
using System.Security.AccessControl;
using System.Text;
using System.Xml.Serialization;
using Color4 = OpenTK.Graphics.Color4;

namespace caDiy3D
{
    /// <summary>
    /// A model whose geometry is an arbitrary polygon mesh rather than a parametric shape; cut
    /// angles and cut values do not apply to it.
    /// </summary>
    public class _2xBoolean : _2xObject
    {
		/// <summary>
		/// OpenGL display list handles for the faces, the sharp edges (lines value 1) and all
		/// classified edges (lines value 1 or 2); zero means not compiled, which DrawFace, DrawLine
		/// and DrawLineAll test before compiling on demand.
		/// </summary>
		private int m_ListPolygon = 0;
		private int m_ListLine = 0;
		private int m_ListLine_All = 0;
		/// <summary>
		/// Cosine of 0.1 degrees, written at the start of every GenNormals call and read by
		/// ParseEdge, so ParseEdge is only meaningful when reached from GenNormals.
		/// </summary>
		private float m_smoothBorder;

        /// <summary>
        /// Snapshot of the box corners, mesh vertices, mesh faces and snap points taken at the end
        /// of CleateModel; ModelScaleAxisChange always rebuilds from these, so repeated rescales do
        /// not compound.
        /// </summary>
        private Vector3[] m_ImportVertex;
        private Vector3[] m_ImportMeshVertex;
        private FaceInfo[] m_ImportMeshFaceInfo;
        private Vector3[] m_ImportSnapVertex;

        /// <summary>
        /// The rendered mesh: faces index into m_MeshVertex, and after CleateModel_Combine welds
        /// duplicates, faces that touch share vertex indices, which GenNormals needs in order to
        /// find neighbouring faces.
        /// </summary>
        private Vector3[] m_MeshVertex;
        private List<FaceInfo> m_MeshFaceInfo;
        /// <summary>
        /// Extra snap points that AddSnapVertex appends after the eight box corners in m_Vertex.
        /// </summary>
        private Vector3[] m_SnapVertex;

        private ModelType m_OriginalModelType;
        private string m_ModelName;

        /// <summary>
        /// Read by Draw: when it is eModelTypePolygon, plain edges are drawn in the diffuse or
        /// paint colour darkened to 60 percent instead of near-black.
        /// </summary>
        [XmlElement("OriginalModelType")]
        public ModelType OriginalModelType
        {
            get { return m_OriginalModelType; }
            set { m_OriginalModelType = value; }
        }
        /// <summary>
        /// Public so other code can read or reset the handle; setting it to 0 makes the next draw
        /// compile a fresh list.
        /// </summary>
        [XmlIgnore]
        public int ListLine
        {
            get { return m_ListLine; }
            set { m_ListLine = value; }
        }
        [XmlIgnore]
        public int ListLine_All
        {
            get { return m_ListLine_All; }
            set { m_ListLine_All = value; }
        }
        [XmlElement("ModelName")]
        public string ModelName
        {
            get { return m_ModelName; }
            set { m_ModelName = value; }
        }
        /// <summary>
        /// Setting the size also resets m_StandardSize and rebuilds the box; SetObbVertex must run
        /// before AddSnapVertex because it replaces m_Vertex with the eight corners the snap points
        /// are then appended to, and calling AddSnapVertex alone would append them a second time.
        /// </summary>
        [XmlIgnore]
        public override Vector3 Size
        {
            get { return m_Size; }
            set
            {
                m_Size = value;
                m_StandardSize = value;
                SetObbVertex();
                AddSnapVertex();
            }
        }
        /// <summary>
        /// Deserialization path for the size; unlike the Size setter it leaves m_StandardSize
        /// untouched, then rebuilds the box and appends the snap points.
        /// </summary>
        [XmlElement("Size")]
        public override string SizeStr
        {
            get { return VectorToStr(m_Size); }
            set
            {
                m_Size = StrToVector(value);
                SetObbVertex();
                AddSnapVertex();
            }
        }
        /// <summary>
        /// Boolean models carry no cut value: the XML always stores the text Non and reading it
        /// back has no effect.
        /// </summary>
        [XmlElement("CutValue")]
        public override string CutValueStr
        {
            get { return "Non"; }
            set { }

        }

        /// <summary>
        /// Assigning snap points rebuilds m_Vertex as the eight box corners followed by the new
        /// points.
        /// </summary>
        [XmlIgnore]
        public Vector3[] SnapVertex
        {
			get { return m_SnapVertex; }
            set
            {
                m_SnapVertex = value;
				SetObbVertex();
				AddSnapVertex();
            }
        }

        /// <summary>
        /// Serialized form is x,y,z triples in invariant culture joined by slashes; for example
        /// points (1,2,3) and (0.5,0,0) give 1,2,3/0.5,0,0, and a null array gives an empty string.
        /// </summary>
        [XmlElement("SnapVertex")]
        public string SnapVertexStr
        {
            get
            {
                if (SnapVertex != null)
                {
                    string[] str = new string[m_SnapVertex.Count()];
                    for (int i = 0; i < m_SnapVertex.Count(); i++)
                    {
                        str[i] = m_SnapVertex[i].X.ToString(CultureInfo.InvariantCulture) + "," + m_SnapVertex[i].Y.ToString(CultureInfo.InvariantCulture) + "," + m_SnapVertex[i].Z.ToString(CultureInfo.InvariantCulture);
                    }
                    return String.Join("/", str);
                }
                else
                {
                    return "";
                }
            }
            set
            {
                // An empty string leaves the current snap points in place; otherwise every
                // slash-separated part must hold three comma-separated numbers, or parsing throws.
                if (value != "")
                {
                    string[] str = value.Split('/');
                    m_SnapVertex = new Vector3[str.Count()];
                    for (int i = 0; i < m_SnapVertex.Count(); i++)
                    {
                        string[] position = str[i].Split(',');
                        m_SnapVertex[i].X = float.Parse(position[0], CultureInfo.InvariantCulture);
                        m_SnapVertex[i].Y = float.Parse(position[1], CultureInfo.InvariantCulture);
                        m_SnapVertex[i].Z = float.Parse(position[2], CultureInfo.InvariantCulture);
                    }
                    // Once all points are read, the box is rebuilt and the points appended so
                    // m_Vertex matches the loaded data.
                    SetObbVertex();
                    AddSnapVertex();
                }
            }
        }
        /// <summary>
        /// Serializes the box face list m_FaceInfo, not the mesh faces, which travel separately as
        /// MeshFaceInfo.
        /// </summary>
        [XmlElement("FaceInfoList")]
        public List<FaceInfo> FaceInfoList
        {
            get { return m_FaceInfo; }
            set { m_FaceInfo = value; }
        }
        /// <summary>
        /// Plain array access: assigning it does not rebuild normals, the box or the display lists.
        /// </summary>
        [XmlIgnore]
        public Vector3[] MeshVertex
        {
            get { return m_MeshVertex; }
            set { m_MeshVertex = value; }
        }

        /// <summary>
        /// Uses the same slash-and-comma format as SnapVertexStr; the getter requires a non-null
        /// m_MeshVertex, and the setter ignores null or empty text and keeps the current vertices.
        /// </summary>
        [XmlElement("MeshVertex")]
        public string MeshVertexStr
        {
            get
            {
                string[] str = new string[m_MeshVertex.Count()];
                for (int i = 0; i < m_MeshVertex.Count(); i++)
                {
                    str[i] = m_MeshVertex[i].X.ToString(CultureInfo.InvariantCulture) + "," + m_MeshVertex[i].Y.ToString(CultureInfo.InvariantCulture) + "," + m_MeshVertex[i].Z.ToString(CultureInfo.InvariantCulture);
                }
                return String.Join("/", str);
            }
            set
            {
                if (value != null && value != "")
                {
                    string[] str = value.Split('/');
                    m_MeshVertex = new Vector3[str.Count()];
                    for (int i = 0; i < m_MeshVertex.Count(); i++)
                    {
                        string[] position = str[i].Split(',');
                        m_MeshVertex[i].X = float.Parse(position[0], CultureInfo.InvariantCulture);
                        m_MeshVertex[i].Y = float.Parse(position[1], CultureInfo.InvariantCulture);
                        m_MeshVertex[i].Z = float.Parse(position[2], CultureInfo.InvariantCulture);
                    }
                }
            }
        }

        /// <summary>
        /// The live mesh face list; edits here reach the screen only after the display lists are
        /// deleted and recompiled.
        /// </summary>
        [XmlElement("MeshFaceInfo")]
        public List<FaceInfo> MeshFaceInfo
        {
            get { return m_MeshFaceInfo; }
            set { m_MeshFaceInfo = value; }
        }

        /// <summary>
        /// Identifier kept with the mesh; -1 when none was given, and copied as is by the copy
        /// constructor.
        /// </summary>
        private int m_MeshInfoID;

        [XmlElement("MeshInfoID")]
        public int MeshInfoID 
        {
            get { return m_MeshInfoID; }
            set { m_MeshInfoID = value; }
        }

        /// <summary>
        /// Starts with empty arrays rather than null so the copy constructor and
        /// ModelScaleAxisChange can read their lengths; SetObbVertex builds the box from whatever
        /// m_Size holds at this point.
        /// </summary>
        public _2xBoolean()
        {
            m_ModelType = ModelType.eModelTypeBoolean;
            m_OriginalModelType = ModelType.eModelTypeLumber;
            m_ModelName = "";
			m_ListPolygon = 0;
			m_ListLine = 0;
			m_ListLine_All = 0;
            m_MeshVertex = new Vector3[] { };
            m_SnapVertex = new Vector3[] { };
            m_MeshFaceInfo = new List<FaceInfo>();
            m_ImportVertex = new Vector3[]{};
            m_ImportMeshVertex = new Vector3[]{};
            m_ImportMeshFaceInfo = new FaceInfo[]{ };
            m_ImportSnapVertex = new Vector3[]{};
			// -1 marks a model built without a mesh identifier.
			m_MeshInfoID = -1;
			m_SurfaceArea = 0;

			SetObbVertex();
		}

        /// <summary>
        /// Copies another model: a source that is not a _2xBoolean only gets the base copy plus
        /// empty mesh data, while a _2xBoolean source has its arrays copied into new arrays, its
        /// box and snap points rebuilt, normals regenerated and its price recalculated.
        /// </summary>
        public _2xBoolean(_2xObject model) : base(model)
        {
            _2xBoolean model2x = model as _2xBoolean;
            m_ModelType = ModelType.eModelTypeBoolean;
            if (model2x == null)
            {
                m_ModelType = ModelType.eModelTypeBoolean;
				m_OriginalModelType = ModelType.eModelTypeLumber;
                m_ModelName = "";
				m_ListPolygon = 0;
				m_ListLine = 0;
				m_ListLine_All = 0;
				m_MeshVertex = new Vector3 [] { };
                m_SnapVertex = new Vector3[] { };
                m_MeshFaceInfo = new List<FaceInfo>();
                m_ImportVertex = new Vector3[] { };
                m_ImportMeshVertex = new Vector3[] { };
                m_ImportMeshFaceInfo = new FaceInfo[] { };
                m_ImportSnapVertex = new Vector3[] { };
                m_MeshInfoID = -1;
                m_SurfaceArea = 0;
            }
            else
            {
				m_OriginalModelType = model2x.m_OriginalModelType;
                m_ModelName = model2x.m_ModelName;
				// Display lists are never shared between models: the copy starts with none and
				// compiles its own on first draw.
				m_ListPolygon = 0;
				m_ListLine = 0;
				m_ListLine_All = 0;
                m_MeshInfoID = model2x.m_MeshInfoID;

                // New arrays are allocated so later changes to this model's vertices leave the
                // source untouched.
                m_MeshVertex = new Vector3[model2x.m_MeshVertex.Length];
                model2x.m_MeshVertex.CopyTo(m_MeshVertex, 0);
                if (model2x.m_SnapVertex != null)
                {
                    m_SnapVertex = new Vector3[model2x.m_SnapVertex.Length];
                    model2x.m_SnapVertex.CopyTo(m_SnapVertex, 0);
                }
                // Each FaceInfo is copied, so the GenNormals call below updates only the copy's
                // faces.
                m_MeshFaceInfo = model2x.m_MeshFaceInfo.Select(f => new FaceInfo(f)).ToList();

                // The import snapshot is copied array by array; FaceInfo is a class, so
                // m_ImportMeshFaceInfo holds the same FaceInfo objects as the source's snapshot,
                // unlike m_MeshFaceInfo above, which gets new ones.
                m_ImportVertex = new Vector3[model2x.m_ImportVertex.Length];
                model2x.m_ImportVertex.CopyTo(m_ImportVertex, 0);
                m_ImportMeshVertex = new Vector3[model2x.m_ImportMeshVertex.Length];
                model2x.m_ImportMeshVertex.CopyTo(m_ImportMeshVertex, 0);
                m_ImportMeshFaceInfo = new FaceInfo[model2x.m_ImportMeshFaceInfo.Length];
                model2x.m_ImportMeshFaceInfo.CopyTo(m_ImportMeshFaceInfo, 0);
                m_ImportSnapVertex = new Vector3[model2x.m_ImportSnapVertex.Length];
                model2x.m_ImportSnapVertex.CopyTo(m_ImportSnapVertex, 0);

                // Box corners first, then the snap points appended, the same order as in the Size
                // setter.
                SetObbVertex();
                AddSnapVertex();

                // GenNormals takes a List, so the vertices go through a temporary list and back
                // into the array.
                List<Vector3> vertices = new List<Vector3>();
                vertices.AddRange(m_MeshVertex);
                GenNormals(vertices, m_MeshFaceInfo, false);
                m_MeshVertex = vertices.ToArray();
                // Surface area is copied rather than recomputed before SetWeightPrice recalculates
                // weight and price.
                m_SurfaceArea = model2x.m_SurfaceArea;
                SetWeightPrice();
            }
        }

		/// <summary>
		/// Frees each compiled list and zeroes its handle so a later Draw would compile it again;
		/// this must run while the OpenGL context that created the lists is current.
		/// </summary>
		public override void FinalizeGL()
		{
			if (m_ListPolygon > 0)
			{
				GL.DeleteLists(m_ListPolygon, 1);
				m_ListPolygon = 0;
			}
			if (m_ListLine > 0)
			{
				GL.DeleteLists(m_ListLine, 1);
				m_ListLine = 0;
			}
			if (m_ListLine_All > 0)
			{
				GL.DeleteLists(m_ListLine_All, 1);
				m_ListLine_All = 0;
			}
		}


		/// <summary>
		/// Boolean models ignore cut angles; the override is intentionally empty.
		/// </summary>
		public override void SetCutAngle(int side, CutType type, float angle)
        {
        }

        /// <summary>
        /// Rebuilds the bounding box as eight corners, each m_Size divided per axis by the matching
        /// FillSizeTable entry, plus six four-sided faces over those corner indices. It drops any
        /// snap points previously appended to m_Vertex, so callers follow it with AddSnapVertex.
        /// </summary>
        protected void SetObbVertex()
        {
            float[,] SizeTable;
            int nVert = 8;
            FillSizeTable(out SizeTable);
            m_Vertex = new Vector3[nVert];
            for (int i = 0; i < nVert; i++)
            {
                m_Vertex[i] = new Vector3(m_Size.X / SizeTable[i, 0], m_Size.Y / SizeTable[i, 1], m_Size.Z / SizeTable[i, 2]);
            }
            // Corner index lists for the six box faces; the order inside each list sets that
            // face's winding.
            int[] indices_0 = { 0, 1, 2, 3 };
            int[] indices_1 = { 4, 7, 6, 5 };
            int[] indices_2 = { 0, 4, 5, 1 };
            int[] indices_3 = { 2, 6, 7, 3 };
            int[] indices_4 = { 3, 7, 4, 0 };
            int[] indices_5 = { 1, 5, 6, 2 };
            // m_FaceInfo is cleared in place, so any other holder of the same list object sees the
            // six new faces.
            m_FaceInfo.Clear();
            m_FaceInfo.Add(new FaceInfo(4, indices_0, false, -1, new int[] { 1, 1, 1, 1 }));
            m_FaceInfo.Add(new FaceInfo(4, indices_1, false, -1, new int[] { 1, 1, 1, 1 }));
            m_FaceInfo.Add(new FaceInfo(4, indices_2, false, -1, new int[] { 1, 1, 1, 1 }));
            m_FaceInfo.Add(new FaceInfo(4, indices_3, false, -1, new int[] { 1, 1, 1, 1 }));
            m_FaceInfo.Add(new FaceInfo(4, indices_4, false, -1, new int[] { 1, 1, 1, 1 }));
            m_FaceInfo.Add(new FaceInfo(4, indices_5, false, -1, new int[] { 1, 1, 1, 1 }));
        }

        /// <summary>
        /// Draws the model in its own frame, translated to VirtualLocation and rotated by
        /// m_Quaternion, with the matrix pushed here and popped at the end. Shadow mode draws flat
        /// grey faces, the select operation draws only pick geometry under m_TagID, and otherwise
        /// faces, edges and the hot box face are drawn as the mode, style and state flags allow.
        /// </summary>
        public override void Draw(ModelDrawMode DrawMode, ModelDrawOperation eDrawOperation, _2xCamera camera,
            bool OmitMode, Color4 LayerColor = default(Color4), bool PaintModeFlg = false)
        {
            // Specular switches to the paint value whenever a paint is assigned, that is m_PaintID
            // 0 or more.
            float[] mat_Ambient = { m_Ambient, m_Ambient, m_Ambient, 1.0f };
            float fsp = m_Specular;
            if(m_PaintID >= 0)
            {
                fsp = m_PaintSpecular;
            }
            float[] mat_Specular = { fsp, fsp, fsp, 1.0f };
            GL.PushMatrix();
            GL.Translate(VirtualLocation);
            Matrix4 m = new Matrix4();
            m = Matrix4.CreateFromQuaternion(m_Quaternion);
            GL.MultMatrix(ref m);

            // Outline mode gets four-pixel lines unless the edge style is set; every other case
            // uses one-pixel lines.
            if (DrawMode != ModelDrawMode.eDrawOutLine || m_Style == ModelDrawStyle.eStyleEdge)
            {
                GL.LineWidth(1.0f);
            }
            else
            {
                GL.LineWidth(4.0f);
            }

            // Shadows skip lighting and fill the faces in flat grey; an edge-style model draws no
            // shadow here and falls through to the branches below.
            if (DrawMode == ModelDrawMode.eDrawShadow && m_Style != ModelDrawStyle.eStyleEdge)
            {
                GL.Disable(EnableCap.Lighting);
                GL.Color3(0.4f, 0.4f, 0.4f);
                GL.PushMatrix();
                DrawFace();
                GL.PopMatrix();
                GL.Enable(EnableCap.Lighting);
            }
            else if (eDrawOperation == ModelDrawOperation.eOperationSelect)
            {
                // Selection rendering: the faces are drawn with m_TagID on the name stack so a
                // pick can report this model.
                GL.PushName(m_TagID);
                DrawFaceSelect();
                GL.PopName();
            }
            else
            {
                //      Face
                if (DrawMode != ModelDrawMode.eDrawEdgeOnly && m_Style != ModelDrawStyle.eStyleEdge)
                {
                    // The face pass is skipped in edge-only mode and for the edge style; the
                    // materials apply to front faces only.
                    GL.Material(MaterialFace.Front, MaterialParameter.Ambient, mat_Ambient);
                    GL.Material(MaterialFace.Front, MaterialParameter.Specular, mat_Specular);
                    GL.Material(MaterialFace.Front, MaterialParameter.Emission, m_Highlight);

                    Color4 col;
                    // A non-default LayerColor overrides the model colour; otherwise the paint
                    // diffuse is used when a paint is assigned, else m_Diffuse.
                    if (LayerColor != default(Color4))
                    {
                        col = LayerColor;
                    }
                    else
                    {
                        col = (m_PaintID < 0) ? m_Diffuse : m_PaintDiffuse;
                    }
                    // Paint mode, hot and plain states all use col; only a selected model gets a
                    // fixed translucent tint, pure red when m_Criteria is set and pale red
                    // otherwise.
                    if (PaintModeFlg)
                    {
                        GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, col);
                    }
                    else if (m_Selected)
                    {
                        if (m_Criteria)
                        {
                            float[] mat_diffuSelectCriteria = { 1, 0, 0, 0.6f };
                            GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuSelectCriteria);
                        }
                        else
                        {
                            float[] mat_diffuSelectCriteria = { 1f, 0.8f, 0.8f, 0.6f };
                            GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuSelectCriteria);
                        }
                    }
                    else if (m_Hot)
                    {
                        GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, col);
                    }
                    else
                    {
                        GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, col);
                    }

                    // Textures apply only with a positive texture ID outside shadow mode; they
                    // repeat in both directions and use nearest filtering, and in every other case
                    // texture 0 is bound instead.
                    if (m_TextureID > 0 && DrawMode != ModelDrawMode.eDrawShadow)
                    {
                        GL.Enable(EnableCap.Texture2D);
                        GL.BindTexture(TextureTarget.Texture2D, m_TextureID);
                        GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureBorderColor, new float[] { 0, 0, 0, 1.0f });
                        GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapS, (int)TextureWrapMode.Repeat);
                        GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapT, (int)TextureWrapMode.Repeat);
                        GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMagFilter.Nearest);
                        GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)TextureMagFilter.Nearest);
                    }
                    else
                    {
						GL.BindTexture(TextureTarget.Texture2D, 0);
                    }

                    GL.PushMatrix();
                    DrawFace();
                    GL.PopMatrix();

                    // Texturing is switched off again under the same condition that switched it
                    // on.
                    if (m_TextureID > 0 && DrawMode != ModelDrawMode.eDrawShadow)
                    {
                        GL.Disable(EnableCap.Texture2D);
                    }
                }
                //      辺
                if (DrawMode != ModelDrawMode.eDrawFaceOnly || m_Hot == true || m_Style == ModelDrawStyle.eStyleEdge)
                {
                    // Edges are drawn unless face-only mode is set, though hot models and the edge
                    // style get them even then; shadow mode draws no edges here.
                    if (DrawMode != ModelDrawMode.eDrawShadow)
                    {
                        // Edges are drawn unlit so their colour comes straight from GL.Color3.
                        GL.Disable(EnableCap.Lighting);
                        if (PaintModeFlg)
                        {
                            GL.Color3(0.1f, 0.1f, 0.1f);
                        }
                        else
                        {
                             // Colour order: paint mode near-black, selected red, hot blue with
                             // two-pixel lines, then in non-outline modes a darkened diffuse for
                             // polygon-origin models and near-black for the rest; a model both
                             // selected and hot also gets the wider line.
                             if (m_Selected)
                            {
                                if (m_Hot)
                                {
                                    GL.LineWidth(2.0f);
                                }
                                GL.Color3(1.0f, 0.1f, 0.1f);
                            }
                            else
                            {
                                if (m_Hot)
                                {
                                	GL.LineWidth(2.0f);
                                    
                                    GL.Color3(0.1f, 0.1f, 1f);
                                }
                                else if (DrawMode != ModelDrawMode.eDrawOutLine)
                                {
									// Example: a diffuse of (0.5, 1.0, 0.2) gives an edge colour
									// of (0.3, 0.6, 0.12).
									if (m_OriginalModelType == ModelType.eModelTypePolygon)
									{
										float r, g, b;
										if (m_PaintID < 0)
										{
											r = m_Diffuse.R * 0.6f;
											g = m_Diffuse.G * 0.6f;
											b = m_Diffuse.B * 0.6f;
										}
										else
										{
											r = m_PaintDiffuse.R * 0.6f;
											g = m_PaintDiffuse.G * 0.6f;
											b = m_PaintDiffuse.B * 0.6f;
										}
										GL.Color3(r, g, b);
									}
									else
									{
										GL.Color3(0.1f, 0.1f, 0.1f);
									}
                                }
                                else
                                {
                                    GL.Color3(0.1f, 0.1f, 0.1f);
                                }
                            }
                        }



                        // Edge style and the edge-only, all-edges and outline modes draw every
                        // classified edge (lines values 1 and 2); other modes draw only the sharp
                        // edges (value 1).
                        if (m_Style == ModelDrawStyle.eStyleEdge || DrawMode == ModelDrawMode.eDrawEdgeOnly
                            || DrawMode == ModelDrawMode.eDrawFaceAndEdgeAll || DrawMode == ModelDrawMode.eDrawOutLine)
                        {
                            DrawLineAll();
                        }
                        else
                        {
                            DrawLine();
                        }

                        // Lighting is restored after the unlit edge pass.
                        GL.Enable(EnableCap.Lighting);
                    }
                }
                //      ホットな面
                if (m_HotFaceIndex != FaceIndex.Non)
                {
                    // A hot box face, chosen by m_HotFaceIndex, is outlined in three-pixel blue on
                    // the box geometry, independent of the mesh.
                    GL.Disable(EnableCap.Lighting);
                    GL.LineWidth(3.0f);
                    GL.Color3(0.1f, 0.1f, 1f);
                    DrawObbHotFaceEdge();
                    GL.Enable(EnableCap.Lighting);
                }
            }

            // Matches the PushMatrix at the top of Draw; each branch above balances its own
            // pushes.
            GL.PopMatrix();
        }


      
       

        /// <summary>
        /// Net3dBool.Solid型をCADIY3D型に変換
        /// </summary>
        /// <param name="mesh"></param>
        public void ConvertNet3dBoolSolidToCadiy(Net3dBool.Solid mesh)
        {
            // Copies the solid's double coordinates into float vectors and rebuilds the model with
            // vertex welding, faces from index triples, coplanar triangle merging and snap
            // collection all enabled, then updates the surface area.
            int[] indices = mesh.getIndices();
            Net3dBool.Point3d[] vertices = mesh.getVertices();
            List<Vector3> color4s = new List<Vector3>();
            for (int i = 0; i < vertices.Count(); i++)
            {
                color4s.Add(new Vector3((float)vertices[i].x,(float)vertices[i].y, (float)vertices[i].z));
            }
            // Passing boolean true makes CleateModel collect snap points from the sharp edges
            // found by GenNormals.
            CleateModel_Combine(color4s, indices, true, true, false, true);
            SetSurfaceArea_AABB(true, true);
        }

        /// <summary>
        /// モデル生成
        /// </summary>
        /// <param name="vertices">面を作るための頂点情報</param>
        /// <param name="indices">面を作るための頂点順</param>
        /// <param name="face_union">平面結合(trueで有効)任意設定項目</param>
        /// <param name="indices_union">頂点結合(trueで有効)STLの場合は常に頂点結合を行うこと</param>
        /// <param name="face_info">面情報生成</param>
        /// <param name="boolean">ブール実行用true>矩形生成、ブール終了後はfalse>実メッシュ生成</param>
        /// <param name="vertex_normal">法線(面からの生成は常にfalse)</param>
        private void CleateModel_Combine(List<Vector3> vertices, int[] indices, bool face_union, bool indices_union, bool face_info, bool boolean, bool vertex_normal = false)
        {
            // 頂点の結合
            if(indices_union)
            {
                // Welding: each vertex met while walking indices is looked up by exact value; a
                // new value gets the next free index and a repeated one reuses its first index.
                // Example: indices 0,1,2,3,4,5 where vertex 3 equals vertex 2 give five vertices
                // and indices 0,1,2,2,3,4. Vertices no index references are dropped.
                Hashtable dic = new Hashtable();
                List<Vector3> _vertices = new List<Vector3>();
                List<int> _indices_list = new List<int>();
                for (int i = 0; i < indices.Count(); i++)
                {
                    int index = indices[i];
                    Vector3 vertex = vertices[index];
                    if (dic[vertex] == null)
                    {
                        index = _vertices.Count();
                        _vertices.Add(vertex);
                        _indices_list.Add(index);
                        dic.Add(vertex, index);

                    }
                    else
                    {
                        _indices_list.Add((int)dic[vertex]);
                    }
                }
                // The caller's list is refilled in place, so the caller also sees the welded
                // vertices; indices is overwritten in place and keeps its length.
                vertices.Clear();
                foreach(var v in _vertices)
                {
                    vertices.Add(v);
                }
                for (int i = 0; i < _indices_list.Count(); i++)
                {
                    indices[i] = _indices_list[i];
                }
            }

            //      頂点リストのchar表現
            m_MeshVertex = new Vector3[vertices.Count()];
            // m_MeshVertex gets its own copy, which SetSize_And_ChangeCenter moves to the origin
            // while the vertices list keeps the old positions; normals computed from that list are
            // the same because a translation does not change directions.
            vertices.CopyTo(m_MeshVertex, 0);

            // 立方体を平行移動で原点を中心にする & サイズ取得
            SetSize_And_ChangeCenter(true);

            // ブール以外からメッシュ作成 (面情報の生成)
            if (!face_info)
            {
                // Without prepared faces, every three indices form one triangle and a trailing one
                // or two indices are ignored; any faces already in m_MeshFaceInfo are discarded,
                // including those built while reading an STL file.
                m_MeshFaceInfo = new List<FaceInfo>();
                for (var i = 0; i <= indices.Count() - 3; i = i + 3)
                {
                    int[] face_indices = new int[3];
                    face_indices[0] = indices[i];
                    face_indices[1] = indices[i + 1];
                    face_indices[2] = indices[i + 2];
                    FaceInfo info = new FaceInfo(3, face_indices, false, 0, new int[3]);
                    m_MeshFaceInfo.Add(info);
                }
            }

            // 面情報の頂点を設定
            else
            {
                // With prepared faces (the OBJ path) each corner holds an original vertex number;
                // indices started as 0,1,2,..., so indices[k] now holds the welded number for
                // original vertex k.
                for (int i = 0; i < m_MeshFaceInfo.Count(); i++)
                {
                    int count = m_MeshFaceInfo[i].indices.Count();
                    for (int j = 0; j < count; j++)
                    {
                        m_MeshFaceInfo[i].indices[j] = indices[m_MeshFaceInfo[i].indices[j]];
                    }
                }
            }

            //　面法線の計算
            if (face_union)
            {
                // Normals are needed first because the merge below compares corner normals.
                GenNormals(vertices, m_MeshFaceInfo, false);

                // 面情報の平面の結合
                for (int i = m_MeshFaceInfo.Count() - 1; i >= 0; i--)
                {
                    // The merge walks faces from the end and pairs triangle A with an earlier
                    // triangle B; faces with more than three corners, including quads made here,
                    // are skipped.
                    FaceInfo InfoA = m_MeshFaceInfo[i];
                    if (InfoA.indices.Count() > 3)
                    {
                        continue;
                    }

                    bool merged = false;
                    for (int j = i - 1; j >= 0 && !merged; j--)
                    {
                        FaceInfo InfoB = m_MeshFaceInfo[j];
                        if (InfoB.indices.Count() > 3)
                        {
                            continue;
                        }

                        for (int a = 0; a < InfoA.indices.Count() && !merged; a++)
                        {
                            for (int b = 0; b < InfoB.indices.Count() && !merged; b++)
                            {
                                // The pair must share a corner whose smoothed corner normals are
                                // exactly equal.
                                if (InfoA.indices[a] != InfoB.indices[b])
                                {
                                    continue;
                                }
                                if ((InfoA.VertexNormalize[a] - InfoB.VertexNormalize[b]).Length != 0)
                                {
                                    continue;
                                }
                                // A's edge from a to nextA must be B's edge from prevB to b, the
                                // same edge in opposite winding; wrapping uses 2 and 0 because
                                // both faces are triangles at this point.
                                int nextA = a + 1;
                                int prevB = b - 1;
                                if (nextA > 2)
                                {
                                    nextA = 0;
                                }
                                if (prevB < 0)
                                {
                                    prevB = 2;
                                }
                                if (InfoA.indices[nextA] != InfoB.indices[prevB])
                                {
                                    continue;
                                }
                                int prevA = a - 1;
                                int nextB = b + 1;
                                if (prevA < 0)
                                {
                                    prevA = InfoA.indices.Count() - 1;
                                }
                                if (nextB > InfoB.indices.Count() - 1)
                                {
                                    nextB = 0;
                                }
                                // If A's third corner equals B's third corner the two faces are
                                // the same triangle twice, so they are not merged.
                                if (InfoA.indices[prevA] == InfoB.indices[nextB])
                                {
                                    continue;
                                }

                                // 四角形の頂点
                                int[] quad_indices = new int[4];
                                // The quad keeps A's winding: nextA, prevA, a, then B's far
                                // corner. Example: A = (5,6,7) with a at 5 and B = (5,8,6) give
                                // the quad 6,7,5,8.
                                quad_indices[0] = InfoA.indices[nextA];
                                quad_indices[1] = InfoA.indices[prevA];
                                quad_indices[2] = InfoA.indices[a];
                                quad_indices[3] = InfoB.indices[nextB];

                                // All four corners must be distinct; otherwise the pair stays as
                                // two triangles.
                                bool duplicate = false;
                                for (int k = 0; k < quad_indices.Count(); k++)
                                {
                                    for (int l = k + 1; l < quad_indices.Count(); l++)
                                    {
                                        if (quad_indices[k] == quad_indices[l])
                                        {
                                            duplicate = true;
                                        }
                                    }
                                }
                                // The quad replaces A and B is removed; since B sits below A, A's
                                // slot moves down by one and the extra decrement lets the outer
                                // loop continue below the new quad. The quad's normals come from
                                // the GenNormals call inside CleateModel.
                                if (!duplicate)
                                {
                                    InfoB.lines = new int[3];
                                    m_MeshFaceInfo[i] = new FaceInfo(4, quad_indices, false, 0, new int[4]);
                                    m_MeshFaceInfo.RemoveAt(j);
                                    i--;
                                    merged = true;
                                }
                            }
                        }
                    }
                }
            }
            // 立方体メッシュの生成
            CleateModel( vertices, vertex_normal, boolean);
        }
        

        /// <summary>
        /// Finishes a model from m_MeshVertex and m_MeshFaceInfo: computes normals and edge flags,
        /// optionally collects snap points, rebuilds the box with snap points appended, and records
        /// the snapshot that ModelScaleAxisChange starts from.
        /// </summary>
        private void CleateModel(List<Vector3> vertices, bool vertex_normal = false, bool snap_add = true)
        {
            GenNormals(vertices, m_MeshFaceInfo, vertex_normal);

            if (snap_add)
            {
                // スナップ座標の取得
                int[] line_count1 = new int[m_MeshVertex.Count()];
                // Counts, per vertex, how often it ends a sharp edge (lines value 1) across all
                // faces; edge k of a face runs from corner k to corner k + 1, wrapping to corner
                // 0.
                for (int j = 0; j < m_MeshFaceInfo.Count(); j++)
                {
                    var face = m_MeshFaceInfo[j];
                    var count = face.indices.Count();
                    for (int k = 0; k < count; k++)
                    {
                        if (face.lines[k] == 1)
                        {
                            int l = k + 1;
                            if (l >= count)
                            {
                                l = 0;
                            }
                            line_count1[face.indices[k]]++;
                            line_count1[face.indices[l]]++;
                        }
                    }
                }

                // A vertex counted three or more times becomes a snap point, for example a corner
                // where several sharp edges end; existing snap points are appended after the new
                // ones, so a second run would add them again.
                List<Vector3> SnapVertex_List = new List<Vector3>();
                for (int l = 0; l < line_count1.Count(); l++)
                {
                    if (line_count1[l] >= 3)
                    {
                        SnapVertex_List.Add(m_MeshVertex[l]);
                    }
                }
                if (m_SnapVertex != null)
                {
                    SnapVertex_List.AddRange(m_SnapVertex);

                }
                m_SnapVertex = SnapVertex_List.ToArray();
            }

            // The box is rebuilt from m_Size and the snap points appended to it.
            SetObbVertex();
            AddSnapVertex();

            //インポート用
            m_ImportVertex = new Vector3[m_Vertex.Count()];
            // Snapshot for ModelScaleAxisChange: arrays are copied and each face is cloned, so
            // later edits to the live mesh leave the snapshot unchanged.
            m_Vertex.CopyTo(m_ImportVertex, 0);
            m_ImportMeshVertex = new Vector3[m_MeshVertex.Count()];
            m_MeshVertex.CopyTo(m_ImportMeshVertex, 0);

            m_ImportMeshFaceInfo = new FaceInfo[m_MeshFaceInfo.Count()];
            for (int i = 0; i < m_MeshFaceInfo.Count; i++)
            {
                m_ImportMeshFaceInfo[i] = new FaceInfo(m_MeshFaceInfo[i]);
            }

            m_ImportSnapVertex = new Vector3[m_SnapVertex.Count()];
            m_SnapVertex.CopyTo(m_ImportSnapVertex, 0);
        }
        /// <summary>
        /// Appends the snap points after whatever m_Vertex holds, building the box first only when
        /// m_Vertex is null; each call appends again, so it belongs right after SetObbVertex.
        /// Nothing happens when m_SnapVertex is null.
        /// </summary>
        private void AddSnapVertex()
        {
            if (m_SnapVertex != null)
            {
                if (m_Vertex == null)
                {
                    SetObbVertex();
                }
                List<Vector3> vert = new List<Vector3>();
                vert.AddRange(m_Vertex);
                vert.AddRange(m_SnapVertex);
                m_Vertex = vert.ToArray();
            }
        }



        /// <summary>
        /// Compiles the face list on first use and then replays it; the list keeps the mesh as it
        /// was when compiled until its handle is cleared.
        /// </summary>
        private void DrawFace()
        {
            if (m_ListPolygon <= 0)
            {
                CreateFaceDisplayList();
            }
            GL.CallList(m_ListPolygon);
        }

        /// <summary>
        /// Same lazy pattern for the list of sharp edges.
        /// </summary>
        private void DrawLine()
        {
            if (m_ListLine <= 0)
            {
                CreateLineDisplayList();
            }
            GL.CallList(m_ListLine);
        }

        /// <summary>
        /// Same lazy pattern for the list of all classified edges.
        /// </summary>
        private void DrawLineAll()
        {
            if (m_ListLine_All <= 0)
            {
                CreateLineAllDisplayList();
            }
            GL.CallList(m_ListLine_All);
        }

        /// <summary>
        /// Reuses an existing handle and recompiles into it, replacing its old contents. Each face
        /// is one polygon with per-corner normals; texture coordinates take the Y and Z of the
        /// corner rotated by the face's inverse quaternion, times four, so one unit of length spans
        /// four texture repeats.
        /// </summary>
        public void CreateFaceDisplayList()
        {
            if (m_ListPolygon <= 0)
            {
                m_ListPolygon = GL.GenLists(1);
            }

            GL.NewList(m_ListPolygon, ListMode.Compile);
            foreach (FaceInfo info in m_MeshFaceInfo)
            {
                Quaternion faceInverse = GetFaceQuaretnionInvert(info);
                Matrix4 m = Matrix4.CreateFromQuaternion(faceInverse);
                GL.Begin(PrimitiveType.Polygon);
                for (int i = 0; i < info.indices.Count(); i++)
                {
                    int index = info.indices[i];
                    Vector3 v = m_MeshVertex[index];
                    // When the default quaternion comes back, texture coordinates use the
                    // unrotated vertex; the drawn position is the unrotated vertex in every case.
                    if (faceInverse != default(Quaternion))
                    {
                        v = Vector3.TransformPosition(v, m);
                    }
                    GL.TexCoord2((float)v.Y * 4, (float)v.Z * 4);
                    GL.Normal3((Vector3)info.VertexNormalize[i]);
                    GL.Vertex3((Vector3)m_MeshVertex[index]);
                }
                GL.End();
            }
            GL.EndList();
        }
        /// <summary>
        /// Compiles the sharp edges only: for each face, edge i with lines value 1 is emitted as a
        /// segment from corner i to the next corner, wrapping from the last corner to corner 0. A
        /// new list handle is generated on every call.
        /// </summary>
        public void CreateLineDisplayList()
        {
            if (m_ListLine <= 0)
            {
                GL.DeleteTexture(m_ListLine);
            }
            m_ListLine = GL.GenLists(1);
            GL.NewList(m_ListLine, ListMode.Compile);
            foreach (FaceInfo info in m_MeshFaceInfo)
            {
                GL.Begin(PrimitiveType.Lines);
                for (int i = 0; i < info.lines.Count(); i++)
                {
                    if (info.lines[i] == 1)
                    {
                        int index = info.indices[i];
                        GL.Vertex3(m_MeshVertex[index]);
                        if (i == info.nVertex - 1)
                        {
                            GL.Vertex3(m_MeshVertex[info.indices[0]]);
                        }
                        else
                        {
                            GL.Vertex3(m_MeshVertex[info.indices[i + 1]]);
                        }
                    }
                }
                GL.End();
            }
            GL.EndList();
        }
        /// <summary>
        /// Same as CreateLineDisplayList but also includes lines value 2, the soft creases found by
        /// GenNormals, and reuses its handle when one exists.
        /// </summary>
        public void CreateLineAllDisplayList()
        {
            if (m_ListLine_All <= 0)
            {
                m_ListLine_All = GL.GenLists(1);
            }
            GL.NewList(m_ListLine_All, ListMode.Compile);
            foreach (FaceInfo info in m_MeshFaceInfo)
            {
                GL.Begin(PrimitiveType.Lines);
                for (int i = 0; i < info.lines.Count(); i++)
                {
                    if (info.lines[i] == 1 || info.lines[i] == 2)
                    {
                        int index = info.indices[i];
                        GL.Vertex3(m_MeshVertex[index]);
                        if (i == info.nVertex - 1)
                        {
                            GL.Vertex3(m_MeshVertex[info.indices[0]]);
                        }
                        else
                        {
                            GL.Vertex3(m_MeshVertex[info.indices[i + 1]]);
                        }
                    }
                }
                GL.End();
            }
            GL.EndList();
        }

        /// <summary>
        /// Measures the mesh bounding box, sets m_Size to its extent, and moves the mesh and snap
        /// points so the box centre sits at the origin, shifting m_Location by the same offset
        /// rotated into world space so the model does not move on screen. Example: X values from 2
        /// to 6 give size 4 and offset 4, leaving X from -2 to 2. A null or empty mesh returns
        /// without change.
        /// </summary>
        public void SetSize_And_ChangeCenter(bool SetVertex)
        {
            Vector3 VertMax = new Vector3();
            Vector3 VertMin = new Vector3();

            if (m_MeshVertex == null || m_MeshVertex.Count() == 0)
            {
                return;
            }
            // VertMax starts at the largest float and ends holding the per-axis minimum, VertMin
            // the reverse, so VertMin - VertMax is the extent.
            VertMax = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            VertMin = new Vector3(float.MinValue, float.MinValue, float.MinValue);
            for (int i = 0; i < m_MeshVertex.Count(); i++)
            {
                if (m_MeshVertex[i].X > VertMin.X)
                {
                    VertMin.X = m_MeshVertex[i].X;
                }
                if (m_MeshVertex[i].X < VertMax.X)
                {
                    VertMax.X = m_MeshVertex[i].X;
                }
                if (m_MeshVertex[i].Y > VertMin.Y)
                {
                    VertMin.Y = m_MeshVertex[i].Y;
                }
                if (m_MeshVertex[i].Y < VertMax.Y)
                {
                    VertMax.Y = m_MeshVertex[i].Y;
                }
                if (m_MeshVertex[i].Z > VertMin.Z)
                {
                    VertMin.Z = m_MeshVertex[i].Z;
                }
                if (m_MeshVertex[i].Z < VertMax.Z)
                {
                    VertMax.Z = m_MeshVertex[i].Z;
                }
            }
            m_Size = VertMin - VertMax;
            // With SetVertex the box is rebuilt from the new size; ModelScaleAxisChange passes
            // false because it has already rebuilt m_Vertex from its snapshot.
            if (SetVertex)
            {
                SetObbVertex();
                AddSnapVertex();
            }

            // The offset is the box centre, halfway between the per-axis minimum and maximum.
            Vector3 Move = (VertMax + VertMin) / 2;
            for (int i = 0; i < m_MeshVertex.Count(); i++)
            {
                m_MeshVertex[i] = m_MeshVertex[i] - Move;
            }

            if (m_SnapVertex != null)
            {
                for (int i = 0; i < m_SnapVertex.Count(); i++)
                {
                    m_SnapVertex[i] = m_SnapVertex[i] - Move;
                }
            }
            // The offset is rotated by the model's orientation before it is added to m_Location
            // because the mesh lives in the rotated local frame.
            Matrix4 m = new Matrix4();
            m = Matrix4.CreateFromQuaternion(m_Quaternion);
            Move = Vector3.TransformPosition(Move, m);
            m_Location = m_Location + Move;

        }

        /// <summary>
        /// Computes a normal per face and sets texture flags, then for each vertex compares every
        /// pair of faces sharing it: pairs within 35 degrees smooth each other's corner normals
        /// and, beyond 1 degree, mark a soft edge (2); pairs beyond 35 degrees mark a sharp edge
        /// (1); nearly opposite pairs are skipped. With vertex_nomal true, face normals come from
        /// the existing corner normals and only edges are classified.
        /// </summary>
        public void GenNormals(List<Vector3> Vertexs, List<FaceInfo> FaceInfo, bool vertex_nomal = false)
        {
            // Thresholds are cosines of 0.1, 35 and 1 degrees; a larger cosine means a smaller
            // angle, so dot > dot_limit reads as an angle under 35 degrees.
            m_smoothBorder = (float)Math.Cos(0.1 * Math.PI / 180.0);
            float dot_limit = (float)Math.Cos(35 * Math.PI / 180.0);
            float m_minimumAngle = (float)Math.Cos(1 * Math.PI / 180.0);

            if (Vertexs.Count == 0)
            {
                return;
            }
            if (FaceInfo.Count == 0)
            {
                return;
            }

            // プリミティブなメッシュでは長方形・正方形が重複していて法線計算できない
            for (int i = 0; i < FaceInfo.Count; i++)
            {
                // A face without a corner normal array gets a zeroed one, one entry per corner.
                if (FaceInfo[i].VertexNormalize == null)
                {
                    FaceInfo[i].VertexNormalize = new Vector3[FaceInfo[i].nVertex];
                }
                if (!vertex_nomal)
                {
                    // Face normals come from the first three corners of a triangle or the first
                    // four of a larger face; faces with fewer than three corners get a zero
                    // normal.
                    if (FaceInfo[i].nVertex == 3)
                    {
                        FaceInfo[i].FaceNormalize = _2xMath.GetNormal(Vertexs[FaceInfo[i].indices[0]], Vertexs[FaceInfo[i].indices[1]], Vertexs[FaceInfo[i].indices[2]]);
                    }
                    else if (FaceInfo[i].nVertex >= 4)
                    {
                        FaceInfo[i].FaceNormalize = _2xMath.GetNormal(Vertexs[FaceInfo[i].indices[0]], Vertexs[FaceInfo[i].indices[1]], Vertexs[FaceInfo[i].indices[2]], Vertexs[FaceInfo[i].indices[3]]);
                    }
                    else
                    {
                        FaceInfo[i].FaceNormalize = new Vector3(0, 0, 0);
                    }
                }
                else
                {
                    // In this mode the face normal is the normalized sum of the corner normals,
                    // added onto the face normal's current value.
                    for (int j = 0; j < FaceInfo[i].nVertex; j++)
                    {
                        FaceInfo[i].FaceNormalize += FaceInfo[i].VertexNormalize[j];
                    }
                    FaceInfo[i].FaceNormalize = FaceInfo[i].FaceNormalize.Normalized();
                }

                    //Texture        
                if (Math.Abs(FaceInfo[i].FaceNormalize.X) > 0.99f)
                {
                    // A face counts as axis-aligned when one normal component exceeds 0.99 in
                    // size, within about 8 degrees of the axis. X-facing faces get direction 1,
                    // Y-facing 0, Z-facing 2, tested in that order, and Z-facing faces are
                    // textured only when TextureID differs from ObjectTextureID.
                    FaceInfo[i].texture = true;
                    FaceInfo[i].texture_dir = 1;
                }
                else if (Math.Abs(FaceInfo[i].FaceNormalize.Y) > 0.99f)
                {
                    FaceInfo[i].texture = true;
                    FaceInfo[i].texture_dir = 0;
                }
                else if (Math.Abs(FaceInfo[i].FaceNormalize.Z) > 0.99f)
                {

                    if (TextureID != ObjectTextureID)
                    {
                        FaceInfo[i].texture = true;
                        FaceInfo[i].texture_dir = 2;
                    }
                    else
                    {
                        FaceInfo[i].texture = false;
                    }
                }
                else
                {
                    FaceInfo[i].texture = false;
                }
            }

            // share[v] will list the faces that use vertex v, built in two passes: count the uses,
            // allocate exact arrays and reset the counters, then fill. Example: vertex 5 used by
            // faces 0, 2 and 7 gives share[5] = {0, 2, 7}.
            int[][] share = new int[Vertexs.Count][];
            int[] share_count = new int[Vertexs.Count];
            int index;
            int count;
            int count1;
            int count2;
            FaceInfo Info1;
            FaceInfo Info2;
            float dot;
            for (int i = 0; i < FaceInfo.Count; i++)
            {
                for (int j = 0; j < FaceInfo[i].nVertex; j++)
                {
                    index = FaceInfo[i].indices[j];
                    share_count[index]++;
                }
            }
            for (int i = 0; i < share.Length; i++)
            {
                share[i] = new int[share_count[i]];
                share_count[i] = 0;
            }
            for (int i = 0; i < FaceInfo.Count; i++)
            {
                count = FaceInfo[i].nVertex;
                // Only faces with three or more corners are entered into share.
                if (count >= 3)
                {
                    for (int j = 0; j < count; j++)
                    {
                        index = FaceInfo[i].indices[j];
                        share[index][share_count[index]++] = i;
                    }
                }
            }
            // Each unordered pair of faces at a vertex is examined once: for share[5] = {0, 2, 7}
            // the pairs are (0,2), (0,7) and (2,7).
            for (int vert = 0; vert < share.Length; vert++)
            {
                for (count1 = 0; count1 < share[vert].Length; count1++)
                {
                    index = share[vert][count1];
                    Info1 = FaceInfo[index];
                    for (count2 = count1 + 1; count2 < share[vert].Length; count2++)
                    {
                        index = share[vert][count2];
                        Info2 = FaceInfo[index];

                        dot = Vector3.Dot(Info1.FaceNormalize, Info2.FaceNormalize);
                        // Faces facing almost exactly away from each other, within 1 degree of
                        // opposite, are neither smoothed nor given an edge.
                        if (dot <= -m_minimumAngle)
                        {
                            continue;
                        }
                        if (dot > dot_limit)
                        {
                            // Within 35 degrees, each face's corner at this vertex collects the
                            // other face's normal; the face's own normal is added in the final
                            // pass below.
                            if (vertex_nomal == false)
                            {
                                for (int face_index = 0; face_index < Info1.nVertex; face_index++)
                                {
                                    if (Info1.indices[face_index] == vert)
                                    {
                                        Info1.VertexNormalize[face_index].X += Info2.FaceNormalize.X;
                                        Info1.VertexNormalize[face_index].Y += Info2.FaceNormalize.Y;
                                        Info1.VertexNormalize[face_index].Z += Info2.FaceNormalize.Z;
                                    }
                                }
                                for (int face_index = 0; face_index < Info2.nVertex; face_index++)
                                {
                                    if (Info2.indices[face_index] == vert)
                                    {
                                        Info2.VertexNormalize[face_index].X += Info1.FaceNormalize.X;
                                        Info2.VertexNormalize[face_index].Y += Info1.FaceNormalize.Y;
                                        Info2.VertexNormalize[face_index].Z += Info1.FaceNormalize.Z;
                                    }
                                }
                            }
                            // Angles between 1 and 35 degrees are soft creases marked 2; flatter
                            // pairs get no edge mark.
                            if (dot < m_minimumAngle)
                            {
                                ParseEdgeSearch(Info1, Info2, vert, 2);
                            }
                        }
                        else
                        {
                            // A NaN dot, from a NaN face normal, is skipped; any other angle
                            // beyond 35 degrees is a sharp edge marked 1.
                            if (Single.IsNaN(dot))
                            {
                                continue;
                            }
                            ParseEdgeSearch(Info1, Info2, vert, 1);
                        }
                    }

                }
            }
            // Final blend: each corner adds its own face normal to what it collected and is
            // normalized only when it collected something, so a corner with no neighbour
            // contribution ends up equal to the face normal.
            if (!vertex_nomal)
            {
                for (int i = 0; i < FaceInfo.Count; i++)
                {
                    if (FaceInfo[i].nVertex < 3)
                    {
                        continue;
                    }
                    Info1 = FaceInfo[i];
                    for (int face_index = 0; face_index < Info1.nVertex; face_index++)
                    {
                        Vector3 vec = Info1.VertexNormalize[face_index];
                        float len = vec.X * vec.X + vec.Y * vec.Y + vec.Z * vec.Z;
                        Info1.VertexNormalize[face_index].X += Info1.FaceNormalize.X;
                        Info1.VertexNormalize[face_index].Y += Info1.FaceNormalize.Y;
                        Info1.VertexNormalize[face_index].Z += Info1.FaceNormalize.Z;
                        if (len != 0)
                        {
                            Info1.VertexNormalize[face_index].Normalize();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Finds the shared vertex in both faces and tests the two edges of prim1 that touch it
        /// against the edges of prim2 in opposite winding: prim1's forward edge against prim2's
        /// backward edge, then prim1's backward edge against prim2's forward edge. A full match
        /// marks prim1's edge with edge_no; otherwise ParseEdge handles edges that lie along one
        /// line with different lengths. Only the first occurrence of the vertex in prim2 is used.
        /// </summary>
        private void ParseEdgeSearch(FaceInfo prim1, FaceInfo prim2, int com_index, int edge_no)
        {
            int index1_1, index1_2;
            int index2_1, index2_2;

            for (index1_1 = 0; index1_1 < prim1.nVertex; index1_1++)
            {
                if (prim1.indices[index1_1] != com_index)
                {
                    continue;
                }
                for (index2_1 = 0; index2_1 < prim2.nVertex; index2_1++)
                {
                    if (prim2.indices[index2_1] != com_index)
                    {
                        continue;
                    }
                    index1_2 = index1_1 + 1;
                    if (index1_2 == prim1.nVertex)
                    {
                        index1_2 = 0;
                    }
                    index2_2 = index2_1 - 1;
                    if (index2_2 < 0)
                    {
                        index2_2 = prim2.nVertex - 1;
                    }
                    // Example: prim1 = (3,4,9) and prim2 = (4,3,7) sharing vertex 3: prim1's edge
                    // 3 to 4 is prim2's edge 4 to 3, so prim1.lines[0] gets edge_no.
                    if (prim1.indices[index1_2] == prim2.indices[index2_2])
                    {        //  Ｂ面ー＞Ａ面 向きのチェック     1:o-o,2:o--o
                        prim1.lines[index1_1] = edge_no;
                    }
                    else
                    {
                        ParseEdge(prim1, prim2, index1_1, index1_2, index2_1, index2_2, edge_no);
                    }
                    index1_2 = index1_1 - 1;
                    if (index1_2 < 0)
                    {
                        index1_2 = prim1.nVertex - 1;
                    }
                    index2_2 = index2_1 + 1;
                    if (index2_2 == prim2.nVertex)
                    {
                        index2_2 = 0;
                    }
                    // The mark goes on prim1's preceding edge, whose lines slot is the index of
                    // its starting corner.
                    if (prim1.indices[index1_2] == prim2.indices[index2_2])
                    {        //  Ａ面ー＞Ｂ面 向きのチェック　   1:o-o,2:o--o
                        prim1.lines[index1_2] = edge_no;
                    }
                    else
                    {
                        ParseEdge(prim1, prim2, index1_2, index1_1, index2_2, index2_1, edge_no);
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Handles two edges that meet at the shared vertex: if their directions are within 0.1
        /// degrees (m_smoothBorder, set by GenNormals), the longer edge is marked because the
        /// shorter one lies along it. Example: edges of length 2 and 1 along the same line mark the
        /// edge of length 2.
        /// </summary>
        private void ParseEdge(FaceInfo prim1, FaceInfo prim2,
            int index1_1, int index1_2, int index2_1, int index2_2, int edge_no)
        {
            Vector3 vec1 = m_MeshVertex[prim1.indices[index1_2]] - m_MeshVertex[prim1.indices[index1_1]];
            Vector3 vec2 = m_MeshVertex[prim2.indices[index2_2]] - m_MeshVertex[prim2.indices[index2_1]];
            Vector3 v1 = vec1.Normalized();
            Vector3 v2 = vec2.Normalized();
            if (Vector3.Dot(v1, v2) > m_smoothBorder)
            {
                if (vec1.Length > vec2.Length)
                {
                    prim1.lines[index1_1] = edge_no;
                }
                else
                {
                    prim2.lines[index2_2] = edge_no;
                }

            }
        }


        /// <summary>
        /// Points the box fields at the mesh array and list themselves, not copies, so after this
        /// call changes made through either name, including a Clear of m_FaceInfo, affect the mesh.
        /// </summary>
        public override void SetOutlineFaceInfo()
        {
            m_FaceInfo = m_MeshFaceInfo;
            m_Vertex = m_MeshVertex;
        }
        /// <summary>
        /// FaceList is replaced by the live mesh face list while the vertices are appended to
        /// VertexList, so face indices line up with VertexList only when it starts empty.
        /// </summary>
        public override void GetOutlineFaceInfo(ref List<Vector3> VertexList, ref List<FaceInfo> FaceList)
        {
            FaceList = m_MeshFaceInfo;
            for (int i = 0; i < m_MeshVertex.Count(); i++)
            {
                VertexList.Add(m_MeshVertex[i]);
            }
        }

        /// <summary>
        /// Rebuilds box, mesh, normals and snap points from the import snapshot with the axes
        /// permuted and a uniform scale, then recentres and drops the display lists. Axis 0 maps
        /// (x,y,z) to (z,x,y), axis 1 keeps it, axis 2 maps it to (y,z,x); example: import vertex
        /// (1,2,3), axis 0, scale 2 gives (6,2,4). Scale 2 then scale 3 gives three times the
        /// import size, not six.
        /// </summary>
        public void ModelScaleAxisChange(float scale, int axis_no)
        {
            if(m_ImportVertex == null)
            {
                return;
            }
            if (m_ImportMeshVertex == null)
            {
                return;
            }
            if (m_ImportSnapVertex == null)
            {
                return;
            }
            // Zero or negative scales and axis numbers outside 0 to 2 leave the model unchanged.
            if(scale <= 0)
            {
                return;
            }
            if (axis_no > 2 || axis_no < 0)
            {
                return;
            }

            // The live arrays must be the same length as their snapshots, as they are after
            // CleateModel, because the loops run over the live counts and index the snapshots.
            for(int i = 0; i < m_Vertex.Count(); i++)
            {
                switch (axis_no)
                { 
                    case 0:
                        m_Vertex[i] = new Vector3(m_ImportVertex[i].Z, m_ImportVertex[i].X, m_ImportVertex[i].Y);
                        break;
                    case 1:
                        m_Vertex[i] = new Vector3(m_ImportVertex[i].X, m_ImportVertex[i].Y, m_ImportVertex[i].Z);
                        break;
                    case 2:
                        m_Vertex[i] = new Vector3(m_ImportVertex[i].Y, m_ImportVertex[i].Z, m_ImportVertex[i].X);
                        break;
                }
                m_Vertex[i] *= scale;
            }

            for (int i = 0; i < m_MeshVertex.Count(); i++)
            {
                switch (axis_no)
                {
                    case 0:
                        m_MeshVertex[i] = new Vector3(m_ImportMeshVertex[i].Z, m_ImportMeshVertex[i].X, m_ImportMeshVertex[i].Y);
                        break;
                    case 1:
                        m_MeshVertex[i] = new Vector3(m_ImportMeshVertex[i].X, m_ImportMeshVertex[i].Y, m_ImportMeshVertex[i].Z);
                        break;
                    case 2:
                        m_MeshVertex[i] = new Vector3(m_ImportMeshVertex[i].Y, m_ImportMeshVertex[i].Z, m_ImportMeshVertex[i].X);
                        break;
                }
                m_MeshVertex[i] *= scale;
            }

            for (int i = 0; i < m_MeshFaceInfo.Count(); i++)
            {
                // Normals are permuted but not scaled, since a uniform scale keeps directions;
                // each face normal is rebuilt as the normalized sum of its corner normals.
                m_MeshFaceInfo[i].FaceNormalize = new Vector3(0, 0, 0);
                for (int j = 0; j < m_MeshFaceInfo[i].nVertex; j++)
                {
                    switch (axis_no)
                    {
                        case 0:
                            m_MeshFaceInfo[i].VertexNormalize[j] = new Vector3(m_ImportMeshFaceInfo[i].VertexNormalize[j].Z, m_ImportMeshFaceInfo[i].VertexNormalize[j].X, m_ImportMeshFaceInfo[i].VertexNormalize[j].Y);
                            break;
                        case 1:
                            m_MeshFaceInfo[i].VertexNormalize[j] = new Vector3(m_ImportMeshFaceInfo[i].VertexNormalize[j].X, m_ImportMeshFaceInfo[i].VertexNormalize[j].Y, m_ImportMeshFaceInfo[i].VertexNormalize[j].Z);
                            break;
                        case 2:
                            m_MeshFaceInfo[i].VertexNormalize[j] = new Vector3(m_ImportMeshFaceInfo[i].VertexNormalize[j].Y, m_ImportMeshFaceInfo[i].VertexNormalize[j].Z, m_ImportMeshFaceInfo[i].VertexNormalize[j].X);
                            break;
                    }
                    m_MeshFaceInfo[i].FaceNormalize += m_MeshFaceInfo[i].VertexNormalize[j];
                }
                m_MeshFaceInfo[i].FaceNormalize = m_MeshFaceInfo[i].FaceNormalize.Normalized();
            }

            for (int i = 0; i < m_SnapVertex.Count(); i++)
            {
                switch (axis_no)
                {
                    case 0:
                        m_SnapVertex[i] = new Vector3(m_ImportSnapVertex[i].Z, m_ImportSnapVertex[i].X, m_ImportSnapVertex[i].Y);
                        break;
                    case 1:
                        m_SnapVertex[i] = new Vector3(m_ImportSnapVertex[i].X, m_ImportSnapVertex[i].Y, m_ImportSnapVertex[i].Z);
                        break;
                    case 2:
                        m_SnapVertex[i] = new Vector3(m_ImportSnapVertex[i].Y, m_ImportSnapVertex[i].Z, m_ImportSnapVertex[i].X);
                        break;
                }
                m_SnapVertex[i] *= scale;
            }

			// Recentres and updates m_Size without rebuilding the box, which was already scaled
			// from its snapshot above.
			SetSize_And_ChangeCenter(false);

			// The compiled lists still hold the old geometry, so they are deleted and their
			// handles zeroed for lazy recompilation.
			if (m_ListPolygon > 0)
			{
				GL.DeleteLists(m_ListPolygon, 1);
				m_ListPolygon = 0;
			}
			if (m_ListLine > 0)
			{
				GL.DeleteLists(m_ListLine, 1);
				m_ListLine = 0;
			}
			if (m_ListLine_All > 0)
			{
				GL.DeleteLists(m_ListLine_All, 1);
				m_ListLine_All = 0;
			}

		}


        /// <summary>
        /// Reads an STL file as ASCII first and falls back to binary when no endsolid line closed
        /// at least one facet. Coordinates are multiplied by 0.001, and every triangle gets three
        /// new vertices that CleateModel_Combine later welds. Any exception shows an error box and
        /// leaves the mesh fields null.
        /// </summary>
        public void CreateModel_Inport_STL(string stl_file_path)
        {
            string lineStr;
            string[] lineStrSplit;
            bool in_solid = false;
            bool in_loop = false;
            
            float[] scalefloat = new float[3];
            int scaleCnt = 0;
            Vector3 normal = new Vector3();
            float[] facetfloat = new float[3];
            int facetCnt = 0;
            Vector3[] faceVertices = new Vector3[3];
            int faceVerticesCnt = 0;
            List<Vector3> VertexList = new List<Vector3>();
            List<int> indexList = new List<int>();
            int[] indexArr = new int[3];
            m_MeshFaceInfo = new List<FaceInfo>();
            FileStream fs = null;
            StreamReader sr = null;
            bool facetEnd = false;
            try
            {
                fs = new FileStream(stl_file_path, FileMode.Open, FileAccess.Read, FileShare.Read);
                sr = new StreamReader(fs, System.Text.Encoding.ASCII, true, 1024);
                bool firstLine = true;

                //via STL
                while ((lineStr = sr.ReadLine()) != null)
                {
                    lineStrSplit = lineStr.Trim().Split(' ');
                    //solid部分
                    if (firstLine)
                    {
                        firstLine = false;
                        // A first line that does not start with solid ends the text pass, so
                        // facetEnd stays false and the binary pass runs.
                        if (lineStrSplit[0] != "solid")
                        {
                            // ascii形式の場合は最初がsolid
                            break;
                        }
                        // 以下はascii形式の場合の続きの処理
                    }
                    else if(!in_solid && lineStrSplit.Length >= 5 && lineStrSplit[0] == "facet" && lineStrSplit[1] == "normal")
                    {   // facetパターン
                        // A facet is entered only when three numbers follow facet normal.
                        in_solid = false;
                        scaleCnt = 0;
                        for (int j = 2; j < lineStrSplit.Length; j++)
                        {
                            float tmp = 0;
                            if (float.TryParse(lineStrSplit[j], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out tmp))
                            {
                                scalefloat[scaleCnt++] = tmp;
                                if (scaleCnt == 3)
                                {
                                    normal = new Vector3(scalefloat[0], scalefloat[1], scalefloat[2]);
                                    break;
                                }
                            }
                        }
                        in_solid = (scaleCnt == 3) ? true : false;
                    }
                    //outer部分
                    else if (in_solid && !in_loop && lineStrSplit.Length >= 2 && lineStrSplit[0] == "outer" && lineStrSplit[1] == "loop")
                    {   // outerパターン
                        // outer loop restarts the per-triangle corner count.
                        in_loop = true;
                        faceVerticesCnt = 0;
                    }
                    //vertex部分
                    else if (in_solid && in_loop !=false && lineStrSplit.Length >= 4 && lineStrSplit[0] == "vertex")
                    {   // vertexパターン
                        // Each vertex line yields one point scaled by 0.001, so 25 becomes 0.025;
                        // the third point of a loop completes a triangle face.
                        facetCnt = 0;
                        for (int j = 1; j < lineStrSplit.Length; j++)
                        {
                            float tmp = 0;
                            if (float.TryParse(lineStrSplit[j], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out tmp))
                            {
                                facetfloat[facetCnt++] = tmp;
                                if (facetCnt == 3)
                                {
                                    Vector3 p = new Vector3(facetfloat[0]* 0.001f, facetfloat[1]* 0.001f, facetfloat[2]* 0.001f);
                                    faceVertices[faceVerticesCnt] = p;
                                    VertexList.Add(p);
                                    indexList.Add(VertexList.Count - 1);
                                    indexArr[faceVerticesCnt] = VertexList.Count - 1;
                                    faceVerticesCnt++;
                                    
                                    if (faceVerticesCnt != 3)
                                    {
                                        break;
                                    }
                                     
                                    // The indices are copied because indexArr is reused for the
                                    // next triangle.
                                    int[] indexArrCopy = new int[] { indexArr[0], indexArr[1], indexArr[2] };
                                    int[] lineArr = new int[3];
                                    FaceInfo face = new FaceInfo(3, indexArrCopy, false, 0, lineArr);
                                    m_MeshFaceInfo.Add(face);
                                    break;
                                }
                            }
                        }
                    }

                    // endの処理パターン
                    else if (lineStrSplit.Length < 1)
                    {
                    }
                    else if (lineStrSplit[0] == "endloop")
                    {
                        // endloop and endfacet reset the state so the next facet normal line can
                        // start a new triangle.
                        in_loop = false;
                    }
                    else if (lineStrSplit[0] == "endfacet")
                    {
                        in_solid = false;
                    }
                    else if (lineStrSplit[0] == "endsolid")
                    {
                        // endsolid counts as a proper end only when a face was read; otherwise the
                        // binary pass runs as well.
                        if (m_MeshFaceInfo.Count > 0)
                        {
                            facetEnd = true;
                        }
                        break;
                    }
                    else
                    {
                        
                        foreach (string ptn in lineStrSplit)
                        { // endsolidでループを抜けていない
                            if (ptn != "")
                            {
                                break;
                            }                                   
                        }  
                    }                 
                }

                //まともにend処理が通っていない場合・・・バイナリ対応
                fs.Close();
                // Binary layout: an 80-byte header, a 4-byte triangle count, then 50 bytes per
                // triangle, twelve 4-byte floats for the normal and three corners plus 2 more
                // bytes. The count is accepted only when it matches the file length exactly, e.g.
                // 2 triangles need 84 + 100 = 184 bytes; otherwise no triangles are read.
                if (!facetEnd)
                {
                    fs = new FileStream(stl_file_path, FileMode.Open, FileAccess.Read, FileShare.Read);

                    //ヘッダ部分の80byte
                    Byte[] bytes = new byte[80];
                    fs.Read(bytes,0, bytes.Length);

                    //三角形メッシュ数
                    bytes = new byte[4];
                    fs.Read(bytes, 0, bytes.Length);
                    int cnt = BitConverter.ToInt32(bytes,0);
                    //chunk個数50byte
                    if( cnt * 50 == fs.Length - 84)
                    {
                        byte[] d = new byte[2];
                        //三角形メッシュ数分の取得
                        for (int i = 0; i < cnt; i++)
                        {
                            // 法線
                            Vector3 normalT = new Vector3();
                            int[] indexArrCopy = new int[] { 0, 0, 0 };

                            fs.Read(bytes, 0, bytes.Length);
                            normalT.X = BitConverter.ToSingle(bytes, 0);

                            fs.Read(bytes, 0, bytes.Length);
                            normalT.Y = BitConverter.ToSingle(bytes, 0);

                            fs.Read(bytes, 0, bytes.Length);
                            normalT.Z = BitConverter.ToSingle(bytes, 0);

                            // The facet normal is given to all three corners of the face; normalT
                            // is then reused to hold each corner position.
                            Vector3[] normalArr = new Vector3[] { normalT, normalT, normalT };
                            

                            //  0の頂点取得
                            fs.Read(bytes, 0, bytes.Length);
                            normalT.X = BitConverter.ToSingle(bytes, 0);

                            fs.Read(bytes, 0, bytes.Length);
                            normalT.Y = BitConverter.ToSingle(bytes, 0);

                            fs.Read(bytes, 0, bytes.Length);
                            normalT.Z = BitConverter.ToSingle(bytes, 0);

                            // Corners are scaled by 0.001 as in the text pass, each appended as a
                            // new vertex.
                            VertexList.Add(normalT * 0.001f);
                            indexList.Add(VertexList.Count - 1);
                            indexArrCopy[0] = VertexList.Count - 1;

                            // 1の頂点取得
                            fs.Read(bytes, 0, bytes.Length);
                            normalT.X = BitConverter.ToSingle(bytes, 0);

                            fs.Read(bytes, 0, bytes.Length);
                            normalT.Y = BitConverter.ToSingle(bytes, 0);

                            fs.Read(bytes, 0, bytes.Length);
                            normalT.Z = BitConverter.ToSingle(bytes, 0);

                            VertexList.Add(normalT * 0.001f);
                            indexList.Add(VertexList.Count - 1);
                            indexArrCopy[1] = VertexList.Count - 1;

                            // 2の頂点取得
                            fs.Read(bytes, 0, bytes.Length);
                            normalT.X = BitConverter.ToSingle(bytes, 0);

                            fs.Read(bytes, 0, bytes.Length);
                            normalT.Y = BitConverter.ToSingle(bytes, 0);

                            fs.Read(bytes, 0, bytes.Length);
                            normalT.Z = BitConverter.ToSingle(bytes, 0);

                            VertexList.Add(normalT * 0.001f);
                            indexList.Add(VertexList.Count - 1);
                            indexArrCopy[2] = VertexList.Count - 1;

                            // Skips the 2-byte field at the end of each triangle record.
                            fs.Read(d, 0, d.Length);
                            FaceInfo face = new FaceInfo(3, indexArrCopy, false, 0, new int[]{0,0,0}, normalArr);
                            m_MeshFaceInfo.Add(face);
                        }
                    }
                    fs.Close();
                }




                // Both passes feed one call: weld vertices, build faces from index triples
                // (replacing the faces collected above), no coplanar merging and no snap
                // collection.
                int[] indice = new int[indexList.Count];
                indexList.CopyTo(indice, 0);
                CleateModel_Combine(VertexList, indice, false, true, false, false, false);
            }
            catch
            {
                // Any failure while reading or building shows a message naming the file and nulls
                // the mesh fields, so callers must check m_MeshVertex before use.
                String str = String.Format(Properties.Resources._2xBooleanmsgexceptionErrorSTL, stl_file_path);
                CustomMessageBox.Show(Application.Current.MainWindow, str,
                    Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Hand);
                m_MeshVertex = null;
                m_MeshFaceInfo = null;
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                }
                if(sr != null)
                {
                    sr.Close();
                }
            }
        }

        /// <summary>
        /// Reads an OBJ text file: g sets the comment text, v adds a vertex scaled by 0.001 and
        /// rounded to five decimals, vn collects normals, f adds a face of any corner count. The
        /// file is opened before the try block, so a missing file throws to the caller without the
        /// error box.
        /// </summary>
        public void CreateModel_Inport_OBJ(string obj_file_path)
        {
            string lineStr;
            string[] lineStrSplit;
            bool vertex_normalized = true;
            //      頂点リスト
            List<int> Faceindex = new List<int>();
            List<Vector3> Vertice = new List<Vector3>();
            List<Vector3> VertexNormals = new List<Vector3>();
            m_MeshFaceInfo = new List<FaceInfo>();

            //      ファイルからの読み込み
            FileStream fs = new FileStream(obj_file_path, FileMode.Open, FileAccess.Read, FileShare.Read);
            StreamReader sr = new StreamReader(fs, System.Text.Encoding.ASCII, true, 1024);



            try
            {
                while ((lineStr = sr.ReadLine()) != null)
                {
                    lineStrSplit = lineStr.Trim().Split(' ');
                    if (lineStrSplit.Length >= 2 && lineStrSplit[0] == "g")
                    {   // Groupパターン
                        // The last g line wins; its first word becomes m_CommentText.
                        m_CommentText = lineStrSplit[1].Trim();
                    }
                    else if (lineStrSplit.Length >= 4 && lineStrSplit[0] == "v")
                    {   // vertexパターン
                        float[] xyzfloat = new float[3];
                        int xyzCnt = 0;
                        for (int j = 1; j < lineStrSplit.Length; j++)
                        {
                            float tmp = 0;
                            if (float.TryParse(lineStrSplit[j], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out tmp))
                            {
                                // Example: 12.345678 becomes 0.01235 after scaling and rounding.
                                xyzfloat[xyzCnt] = (float)Math.Round(tmp * 0.001f, 5);
                                xyzCnt++;
                                if (xyzCnt >= xyzfloat.Length)
                                {
                                    Vertice.Add(new Vector3(xyzfloat[0], xyzfloat[1], xyzfloat[2]));
                                    // Faceindex holds 0,1,2,..., one entry per vertex, which lets
                                    // CleateModel_Combine map face corners through the welding.
                                    Faceindex.Add(Faceindex.Count);  // 頂点リスト対応2  面情報
                                    break;
                                }
                            }
                        }
                    }
                    else if (lineStrSplit.Length >= 3 && lineStrSplit[0] == "vt")
                    {   // texture vertexパターン
                    }
                    else if (lineStrSplit.Length >= 4 && lineStrSplit[0] == "vn")
                    {   // normal vertexパターン
                        float[] xyzN = new float[3];
                        int xyzN_count = 0;
                        for (int j = 1; j < lineStrSplit.Length; j++)
                        {
                            float tmp = 0;
                            if (float.TryParse(lineStrSplit[j], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out tmp))
                            {
                                xyzN[xyzN_count] = tmp;
                                xyzN_count++;
                                if (xyzN_count >= xyzN.Length)
                                {
                                    VertexNormals.Add(new Vector3(xyzN[0], xyzN[1], xyzN[2]));
                                    break;
                                }
                            }
                        }
                    }
                    else if (lineStrSplit.Length >= 4 && lineStrSplit[0] == "f")
                    {   // faceパターン
                        List<int> Faceindexs = new List<int>();
                        List<Vector3> vertNormal = new List<Vector3>();
                        for (int i = 1; i < lineStrSplit.Length; i++)
                        {
                            if (lineStrSplit[i] == "")
                            {
                                continue;
                            }
                            // A corner token splits on slashes into vertex, texture and normal
                            // parts, all 1-based. For 7//3 the empty middle part fails to parse
                            // and is skipped, so the corner uses vertex 6 and normal 2.
                            string[] partSplit = lineStrSplit[i].Trim().Split('/');
                            for (int j = 0; j < partSplit.Length; j++)
                            {
                                int faceIndex = 0;
                                if (int.TryParse(partSplit[j], out faceIndex))
                                {
                                    if (j == 0)
                                    {
                                        // 頂点インデックス
                                        Faceindexs.Add(faceIndex - 1);  // 頂点リスト対応3  頂点インデックス取得
                                    }
                                    else if (j == 1)
                                    {
                                        // テクスチャインデックス
                                    }
                                    else if (j == 2)
                                    {
                                        // 法線インデックス
                                        vertNormal.Add(VertexNormals[faceIndex - 1]);
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                            }
                        }

                        // Faces need three corners; when every corner has a normal the face
                        // carries them, otherwise vertex_normalized turns false and GenNormals
                        // computes normals for the whole model.
                        if (Faceindexs.Count >= 3)
                        {
                            int[] indexArr = new int[Faceindexs.Count];
                            Faceindexs.CopyTo(indexArr, 0);
                            FaceInfo face;
                            if (vertNormal.Count >= Faceindexs.Count)
                            {
                                Vector3[] vNArr = new Vector3[vertNormal.Count];
                                vertNormal.CopyTo(vNArr, 0);
                                face = new FaceInfo(indexArr.Length, indexArr, false, 0, new int[indexArr.Length], vNArr);
                            }
                            else
                            {
                                face = new FaceInfo(indexArr.Length, indexArr, false, 0, new int[indexArr.Length]);
                                vertex_normalized = false;
                            }
                            m_MeshFaceInfo.Add(face);
                        }
                    }
                }
                int[] indice = new int[Faceindex.Count];
                Faceindex.CopyTo(indice, 0);
                // Welding on and prepared faces kept (face_info true); vertex_normalized tells
                // GenNormals whether to build face normals from the file's corner normals.
                CleateModel_Combine(Vertice, indice, false, true, true, false, vertex_normalized);
            }
            catch
            {
                String str = String.Format(Properties.Resources._2xBooleanmsgexceptionErrorOBJ, obj_file_path);
                CustomMessageBox.Show(Application.Current.MainWindow, str,
                     Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Hand);
                m_MeshVertex = null;
                m_MeshFaceInfo = null;
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                }
                if (sr != null)
                {
                    sr.Close();
                }
            }
        }

        /// <summary>
        /// Reads an MQO text file: the material line sets diffuse colour and specular, an object
        /// named Snap supplies snap points, and every other object adds its vertices and faces, all
        /// coordinates multiplied by 0.01. Faces index into the combined vertex list through the
        /// running offset cumulative, and corner order is reversed while reading.
        /// </summary>
        public void CreateModel_Inport_MQO(string obj_file_path)
        {
            //      ファイルからの読み込み
            FileStream fs = new FileStream(obj_file_path, FileMode.Open, FileAccess.Read, FileShare.Read);
            StreamReader sr = new StreamReader(fs, System.Text.Encoding.ASCII, true, 1024);
            string lineStr;
            string[] lineStrSplit;
            bool vertex_normalized = true;
            int cumulative = 0;
            string mat_col = "";
            //      頂点リスト
            List<Vector3> Vertice = new List<Vector3>();
            List<Vector3> snapVertex = new List<Vector3>();
            m_MeshFaceInfo = new List<FaceInfo>();
            try
            {
                while ((lineStr = sr.ReadLine()) != null)
                {
                    lineStrSplit = lineStr.Trim().Split(' ');
                    if (lineStrSplit[0] == "Material")
                    {   
                        // マティリアル材質
                        int mat_cnt = 0;
                        // Only the material on the line right after Material is read; col takes
                        // four numbers and spc one, e.g. col(0.8 0.8 0.8 1.000) splits on spaces
                        // and parentheses into col, 0.8, 0.8, 0.8, 1.000.
                        if (int.TryParse(lineStrSplit[1], out mat_cnt))
                        {
                            if (mat_cnt > 0)
                            {
                                // マティリアル使用あり
                                // 　マティリアル１つのみ
                                mat_col = sr.ReadLine().Trim();
                                string[] mat_str = mat_col.Split(new char[] { ' ', '(', ')' });
                                for (int i = 0; i < mat_str.Length; i++)
                                {
                                    if (mat_str[i] == "col")
                                    {
                                        float.TryParse(mat_str[i + 1], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out m_Diffuse.R);
                                        float.TryParse(mat_str[i + 2], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out m_Diffuse.G);
                                        float.TryParse(mat_str[i + 3], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out m_Diffuse.B);
                                        float.TryParse(mat_str[i + 4], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out m_Diffuse.A);
                                        i = i + 4;
                                    }
                                    else if (mat_str[i] == "spc")
                                    {
                                        float.TryParse(mat_str[i + 1], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out m_Specular);
                                        i++;
                                    }
                                }
                            }
                        }

                    }
                    else if (lineStrSplit[0] == "Object" && lineStrSplit[1] == "\"Snap\"")
                    {
                        // The Snap object's vertex block fills snapVertex; reading stops after
                        // that block and the line that follows it.
                        bool face_set = false;
                        
                        while ((lineStr = sr.ReadLine()) != null)
                        {
                            lineStrSplit = lineStr.Trim().Split(' ');
                            if(lineStrSplit[0] == "vertex")
                            {
                                int v_cnt = 0;
                                if(int.TryParse(lineStrSplit[1], out v_cnt))
                                {
                                    float x, y, z;
                                    for (int i = 0; i < v_cnt; i++)
                                    {
                                        lineStr = sr.ReadLine().Trim();
                                        lineStrSplit = lineStr.Split(' ');
                                        float.TryParse(lineStrSplit[0], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out x);
                                        float.TryParse(lineStrSplit[1], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out y);
                                        float.TryParse(lineStrSplit[2], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out z);
                                        x = x * 0.01f;
                                        y = y * 0.01f;
                                        z = z * 0.01f;
                                       

                                        snapVertex.Add(new Vector3(x, y, z));
                                    }
                                }
                                lineStr = sr.ReadLine();
                                face_set = true;
                            }
                            if(face_set)
                            {
                                break;
                            }
                        }
                    }

                    else if (lineStrSplit[0] == "Object")
                    {   
                        // オブジェクト
                        bool vertex_set = false;
                        bool face_set = false;
                        while ((lineStr = sr.ReadLine()) != null)
                        {
                            lineStrSplit = lineStr.Trim().Split(' ');
                            if (lineStrSplit[0] == "vertex")
                            {   
                                // 頂点の取得
                                int v_cnt = 0;
                                // cumulative is the number of vertices from earlier objects, added
                                // to this object's face indices so a second object's vertex 0
                                // points to the right entry.
                                cumulative = Vertice.Count;
                                if (int.TryParse(lineStrSplit[1], out v_cnt))
                                {
                                    float x, y, z;
                                    for (int i = 0; i < v_cnt; i++)
                                    {
                                        lineStr = sr.ReadLine().Trim();
                                        lineStrSplit = lineStr.Split(' ');
                                        float.TryParse(lineStrSplit[0], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out x);
                                        float.TryParse(lineStrSplit[1], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out y);
                                        float.TryParse(lineStrSplit[2], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out z);
                                        x = x * 0.01f;
                                        y = y * 0.01f;
                                        z = z * 0.01f;
                                        Vertice.Add(new Vector3(x, y, z));
                                    }
                                }
                                lineStr = sr.ReadLine();
                                vertex_set = true;
                            }
                            if (lineStrSplit[0] == "face")
                            {   
                                int f_cnt = 0;
                                if (int.TryParse(lineStrSplit[1], out f_cnt))
                                {
                                    for (int i = 0; i < f_cnt; i++)
                                    {
                                        // Faceの頂点数＋頂点をキャッシュみたいにリストに保持する必要あるからリスト生成
                                        List<int> FaceTmp = new List<int>();

                                        lineStr = sr.ReadLine().Trim();
                                        lineStrSplit = lineStr.Split(new char[] { ' ', '(', ')' });
                                        int j = 0;
                                        int facetSize = int.Parse(lineStrSplit[0]);
                                        
                                        for (j = 0; j < lineStrSplit.Length; j++)
                                        {
                                            if (lineStrSplit[j] == "V")
                                            {
                                                for (int k = facetSize; k > 0; k--)
                                                {
                                                    int f = int.Parse(lineStrSplit[j + k]) + cumulative;
                                                    FaceTmp.Add(f);
                                                }
                                                
                                                FaceInfo info = new FaceInfo();
                                                int[] indexArr = new int[FaceTmp.Count];
                                                FaceTmp.CopyTo(indexArr, 0);
                                                info = new FaceInfo(indexArr.Length, indexArr, false, 0, new int[indexArr.Length]);

                                                // Any face makes the model compute its normals in
                                                // GenNormals rather than take them from the file.
                                                vertex_normalized = false;
                                                m_MeshFaceInfo.Add(info);
                                            }
                                        }
                                    }
                                }
                                face_set = true;
                            }
                            // The object loop ends once both its vertex and face blocks have been
                            // read.
                            if (vertex_set)
                            {
                                if (face_set)
                                {
                                    break;
                                }
                            }
                        }
                    }
                    
                }
                // No welding here; the file's shared indices are used as they are. The mesh is
                // recentred together with the snap points, then CleateModel runs with snap
                // collection off so the file's snap points stay as given.
                m_MeshVertex = new Vector3[Vertice.Count];
                Vertice.CopyTo(m_MeshVertex, 0);
                m_SnapVertex = snapVertex.ToArray();
                SetSize_And_ChangeCenter(true);
                CleateModel(Vertice, vertex_normalized, false);
            }
            catch
            {
                String str = String.Format(Properties.Resources._2xBooleanmsgexceptionErrorMQO, obj_file_path);
                CustomMessageBox.Show(Application.Current.MainWindow, str,
                     Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Hand);
                m_MeshVertex = null;
                m_MeshFaceInfo = null;
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                }
                if (sr != null)
                {
                    sr.Close();
                }
            }
        }

        /// <summary>
        /// Boolean models compile their lists lazily in Draw, so there is nothing to do here.
        /// </summary>
        public override void CreateDisplayList()
        {
        }

        /// <summary>
        /// Weight comes from SetBooleanModelWeight; the price is then UnitPrice cut down to a
        /// multiple of 10, so 1234 gives 1230.
        /// </summary>
        public override void SetWeightPrice()
        {
            _2xBoolean model2x = this as _2xBoolean;
            if (model2x != null)
            {
                SetBooleanModelWeight(model2x);
                m_Price = UnitPrice;
                m_Price = ((int)(m_Price / 10)) * 10;
            }
        }

        /// <summary>
        /// Sets size and box directly without recentring, copies the vertices, and adopts faceInfos
        /// itself, so the caller's FaceInfo objects receive the normals and edge flags that
        /// GenNormals writes. Snap points are not appended to the box here.
        /// </summary>
        public void SetMesh(Vector3 size, List<Vector3> verticies, List<FaceInfo> faceInfos)
        {
            m_Size = size;
            m_StandardSize = size;
            SetObbVertex();
            m_MeshVertex = new Vector3[verticies.Count()];
            verticies.CopyTo(m_MeshVertex, 0);
            m_MeshFaceInfo = faceInfos;
            GenNormals(verticies, faceInfos);
        }
    }
}
