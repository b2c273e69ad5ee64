/*
 * Models a box-shaped polygon object for an OpenTK scene that keeps its vertices in one of two
 * layouts: a box built from m_Size with extra points along its edges (one set per division), or
 * caller-supplied corner points followed by snap points. Both SetPolygonVertex overloads rebuild
 * m_Vertex, m_WorldVertex, m_AABBVertex and the six-face table together, and the constructors,
 * Size, SizeStr and AddSnapVertex all route through them. Draw renders prebuilt GL display lists
 * with material, selection and hover colouring. DrawObbFaceSelect and GetVerticesSelectFace expose
 * the six faces for picking.
 */
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace caDiy3D
{
    public class _2xPolygon : _2xObject
    {
        /// <summary>
        /// Display list called for filled faces and shadows; CreateDisplayList builds nothing, so
        /// it comes only from the constructors' polygonID, the copy constructor or the ListPolygon
        /// setter.
        /// </summary>
        private int m_ListPolygon;
        /// <summary>
        /// Display list called for the outline; the constructors taking a model name never assign
        /// it, so it stays 0 there unless ListLine is set.
        /// </summary>
        private int m_ListLine;
        /// <summary>
        /// Division counts per axis, stored as floats and truncated to int by SetPolygonVertex;
        /// (1,1,1) yields only the eight corners.
        /// </summary>
        private Vector3 m_DivEdge;
        /// <summary>
        /// Points kept after the box corners in m_Vertex; once non-null, the model uses the snap
        /// layout and the Size setter stops rebuilding vertices.
        /// </summary>
        private List<Vector3>   m_SnapVertex = null;
        /// <summary>
        /// Copy of the eight box corners, replaced by a fresh list on every SetPolygonVertex call.
        /// </summary>
        private List<Vector3>   m_AABBVertex = null;
        private string m_ModelName;

        /// <summary>
        /// Setting replaces the list reference only; m_Vertex is not rebuilt until a
        /// SetPolygonVertex overload runs, and that run replaces this list again.
        /// </summary>
        [XmlIgnore]
        public List<Vector3> AABBVertex
        {
            set
            {
                m_AABBVertex = value;
            }
            get
            {
                return m_AABBVertex;
            }
        }

        [XmlIgnore]
        public int ListPolygon
        {
            set
            {
                m_ListPolygon = value;
            }
            get
            {
                return m_ListPolygon;
            }
        }
        [XmlIgnore]
        public int ListLine
        {
            set
            {
                m_ListLine = value;
            }
            get
            {
                return m_ListLine;
            }
        }
        /// <summary>
        /// Changing divisions rebuilds nothing by itself; the value is used at the next
        /// SetPolygonVertex(m_DivEdge), such as from the SizeStr setter or the copy constructor.
        /// </summary>
        [XmlIgnore]
        public Vector3 DivEdge
        {
            set
            {
                m_DivEdge = value;
            }
            get
            {
                return m_DivEdge;
            }
        }
        /// <summary>
        /// Among this class's properties, only ModelName, Size and CutValue are written to XML.
        /// </summary>
        [XmlElement("ModelName")]
        public string ModelName
        {
            set
            {
                m_ModelName = value;
            }
            get
            {
                return m_ModelName;
            }
        }

        [XmlIgnore]
        public override Vector3 Size
        {
            set
            {
                m_Size = value;

                // スナップ情報がnull以外のときはボードのみ変形可能とする
                if(m_SnapVertex == null)
                {
                    // Rebuilds through the base SetSquareVertex rather than SetPolygonVertex; with
                    // snap data present the vertices keep their current positions.
                    SetSquareVertex(m_Size, ref m_Vertex );
                }
            }
            get
            {
                return m_Size;
            }
        }

        /// <summary>
        /// 本来のオブジェクトの位置を表す 
        /// </summary>
        [XmlIgnore]
        public override Vector3 RealLocation
        {
            get
            {
                // Averages the first eight vertices from GetWorldVertex, which are the box corners
                // in both layouts; corners spanning (0,0,0) to (2,4,6) give (1,2,3).
                Vector3 vec = new Vector3();
                for (int ii = 0; ii < 8; ii++)
                {
                    vec += GetWorldVertex(ii);
                }

                return vec / 8;
            }
        }

        [XmlElement("Size")]
        public override string SizeStr
        {
            set
            {
                // Expects exactly three comma-separated numbers parsed with the invariant culture;
                // fewer parts throw, and extra parts are ignored.
                m_Size = StrToVector(value);

                // Rebuilds the box from the new size with the current m_DivEdge; DivEdge is not
                // serialized, so after XML loading the parameterless constructor's (1,1,1)
                // applies.
                SetPolygonVertex(m_DivEdge);
            }
            get
            {
                return VectorToStr(m_Size);
            }
        }

        [XmlElement("CutValue")]
        public override string CutValueStr
        {
            // Incoming cut values are discarded and the getter returns a fixed marker, so no cut
            // data round-trips for this model.
            set
            {
            }
            get
            {
                return "Non";
            }
        }

        /// <summary>
        /// Gives XmlSerializer the public parameterless constructor it requires and builds the
        /// eight-corner box from whatever m_Size the base holds.
        /// </summary>
        public _2xPolygon()
        {
            m_ModelType = ModelType.eModelTypePolygon;
            m_ModelName = "";

            m_ListPolygon = 0;
            m_ListLine = 0;
            m_DivEdge = new Vector3(1, 1, 1);

            m_SnapVertex = null;
            m_AABBVertex = new List<Vector3>();

            SetPolygonVertex(m_DivEdge);
            m_SurfaceArea = 0.0f;

            m_AABB_Min = new Vector3();
            m_AABB_Max = new Vector3();

            m_AutoCalculation = true;
        }

        /// <summary>
        /// Box layout: polygonID becomes the filled-face display list and div sets the per-axis
        /// division counts.
        /// </summary>
        public _2xPolygon(string modelName, int polygonID, Vector3 div)
        {
            m_ModelType = ModelType.eModelTypePolygon;
            m_ModelName = modelName;

            m_ListPolygon = polygonID;
            m_DivEdge = div;

            m_AABBVertex = new List<Vector3>();

            SetPolygonVertex(m_DivEdge);
            SetSurfaceArea_AABB(true, true);
            m_AutoCalculation = true;
        }

        /// <summary>
        /// Snap layout: both lists are copied element by element so later edits to the caller's
        /// lists do not reach this model; m_DivEdge is zero because divisions play no part here.
        /// </summary>
        public _2xPolygon(string modelName, int polygonID, List<Vector3> SnapVertex, List<Vector3> aabb_vertex)
        {
            m_ModelType = ModelType.eModelTypePolygon;
            m_ModelName = modelName;

            m_ListPolygon = polygonID;
            m_DivEdge = new Vector3();

            m_SnapVertex = new List<Vector3>();
            m_AABBVertex = new List<Vector3>();
            foreach (var v in SnapVertex)
            {
                m_SnapVertex.Add(v);
            }
            foreach (var v in aabb_vertex)
            {
                m_AABBVertex.Add(v);
            }

            SetPolygonVertex(aabb_vertex, SnapVertex);

            SetSurfaceArea_AABB(true, true);
            m_AutoCalculation = true;
        }

        /// <summary>
        /// Copies a polygon's lists into new lists so source and copy share none; any other
        /// _2xObject falls back to default fields.
        /// </summary>
        public _2xPolygon(_2xObject model) : base(model)
        {
            _2xPolygon _2xModel = model as _2xPolygon;
            m_ModelType = ModelType.eModelTypePolygon;

            if ( _2xModel != null )
            {
                m_ModelName = _2xModel.m_ModelName;

                m_ListPolygon = _2xModel.m_ListPolygon;
                m_ListLine = _2xModel.m_ListLine;
                m_DivEdge = _2xModel.m_DivEdge;

                if (_2xModel.m_SnapVertex != null)
                {
                    m_SnapVertex = new List<Vector3>();
                    foreach (var v in _2xModel.m_SnapVertex)
                    {
                        m_SnapVertex.Add(v);
                    }
                }
                if(_2xModel.m_AABBVertex != null)
                {
                    m_AABBVertex = new List<Vector3>();
                    foreach (var v in _2xModel.m_AABBVertex)
                    {
                        m_AABBVertex.Add(v);
                    }
                }


                // ディープコピー
                if (_2xModel.m_Vertex != null)
                {
                    _2xModel.m_Vertex.CopyTo( m_Vertex, 0 );
                }

                // Surface area and bounding box are taken from the source rather than recomputed.
                m_SurfaceArea = model.SurfaceArea;
                m_AABB_Min = model.AABB_Min;
                m_AABB_Max = model.AABB_Max;

                m_AutoCalculation = true;
            }
            else
            {
                m_ModelType = ModelType.eModelTypePolygon;
                m_ModelName = "";

                m_ListPolygon = 0;
                m_ListLine = 0;
                m_DivEdge = new Vector3(1, 1, 1);

                m_AABBVertex = new List<Vector3>();

                m_SurfaceArea = 0.0f;

                m_AABB_Min = new Vector3();
                m_AABB_Max = new Vector3();

                m_AutoCalculation = true;
            }

            // The final rebuild follows the source's snap state; if the source had snap points but
            // no AABB list, the list overload returns at its null check and m_Vertex stays as it
            // was.
            if (m_SnapVertex != null)
            {
                SetPolygonVertex(m_AABBVertex, m_SnapVertex);
            }
            else
            {
                SetPolygonVertex(m_DivEdge);
            }
        }

        // スナップ情報追加
        public void AddSnapVertex(List<Vector3> SnapVertex)
        {
            // A null list changes nothing.
            if(SnapVertex == null)
            {
                return;
            }

            if(m_SnapVertex == null)
            {
                m_SnapVertex = new List<Vector3>();
            }
            // Points are appended, not replaced, so passing the same list twice stores each point
            // twice.
            foreach (var v in SnapVertex)
            {
                m_SnapVertex.Add(v);
            }

            // Rebuilds with the stored corners first and every snap point after them.
            SetPolygonVertex(m_AABBVertex, m_SnapVertex);
        }

        /// <summary>
        /// Cut angles have no effect on this model.
        /// </summary>
        public override void SetCutAngle(int side, CutType type, float angle)
        {
        }
        // スナップ情報未対応
        protected void SetPolygonVertex(Vector3 Div, List<Vector3> AABBVertex = null)
        {
            float[,] size;

            // Each count is truncated to int and should be at least 1; a lower value shrinks
            // NUM_VERTEX below the eight corners written next.
            int div_x = (int)Div.X;
            int div_y = (int)Div.Y;
            int div_z = (int)Div.Z;

            int idx = 8;
            const int vertex = 8;

            // One corner set plus four points per extra division on each axis: div (3,2,1) gives 8
            // + 8 + 4 + 0 = 20.
            int NUM_VERTEX = vertex + ((div_x - 1) * 4) + ((div_y - 1) * 4) + ((div_z - 1) * 4);

            // FillSizeTable supplies, per corner and axis, the divisor applied to m_Size below.
            FillSizeTable(out size);

            m_Vertex = null;
            m_WorldVertex = null;
            m_Vertex = new Vector3[NUM_VERTEX];
            m_WorldVertex = new Vector3[NUM_VERTEX];
            m_AABBVertex = new List<Vector3>();

            // Given points replace the computed corners and must fit in the array; otherwise each
            // corner is m_Size divided component-wise by the table row.
            if (AABBVertex == null)
            {
                for (int i = 0; i < vertex; i++)
                {
                    m_Vertex[i] = new Vector3(m_Size.X / size[i, 0], m_Size.Y / size[i, 1], m_Size.Z / size[i, 2]);
                }
            }
            else
            {
                AABBVertex.CopyTo(m_Vertex, 0);
            }
            // m_AABBVertex mirrors the first eight vertices, whichever source they came from.
            m_AABBVertex.Add(new Vector3(m_Vertex[0]));
            m_AABBVertex.Add(new Vector3(m_Vertex[1]));
            m_AABBVertex.Add(new Vector3(m_Vertex[2]));
            m_AABBVertex.Add(new Vector3(m_Vertex[3]));
            m_AABBVertex.Add(new Vector3(m_Vertex[4]));
            m_AABBVertex.Add(new Vector3(m_Vertex[5]));
            m_AABBVertex.Add(new Vector3(m_Vertex[6]));
            m_AABBVertex.Add(new Vector3(m_Vertex[7]));

            // Copies of corners 1, 2, 5 and 6 are shifted along X in equal steps; Size.X 300 with
            // div_x 3 gives dx 100 and 200, filling indices 8 to 15.
            for (int i = 1; i < div_x; i++)
            {
                float dx = (m_Size.X / (float)div_x) * (float)i;

                m_Vertex[idx] = m_Vertex[1];
                m_Vertex[idx].X += dx;
                idx++;
                m_Vertex[idx] = m_Vertex[2];
                m_Vertex[idx].X += dx;
                idx++;
                m_Vertex[idx] = m_Vertex[5];
                m_Vertex[idx].X += dx;
                idx++;
                m_Vertex[idx] = m_Vertex[6];
                m_Vertex[idx].X += dx;
                idx++;
            }

            // Continues at the idx left by the X loop, shifting copies of corners 2, 3, 6 and 7
            // along Y.
            for (int i = 1; i < div_y; i++)
            {
                float dy = (m_Size.Y / (float)div_y) * (float)i;

                m_Vertex[idx] = m_Vertex[2];
                m_Vertex[idx].Y += dy;
                idx++;
                m_Vertex[idx] = m_Vertex[3];
                m_Vertex[idx].Y += dy;
                idx++;
                m_Vertex[idx] = m_Vertex[6];
                m_Vertex[idx].Y += dy;
                idx++;
                m_Vertex[idx] = m_Vertex[7];
                m_Vertex[idx].Y += dy;
                idx++;
            }
            // Z division points follow the Y ones, using copies of corners 4 to 7.
            for (int i = 1; i < div_z; i++)
            {
                float dz = (m_Size.Z / (float)div_z) * (float)i;

                m_Vertex[idx] = m_Vertex[4];
                m_Vertex[idx].Z += dz;
                idx++;
                m_Vertex[idx] = m_Vertex[5];
                m_Vertex[idx].Z += dz;
                idx++;
                m_Vertex[idx] = m_Vertex[6];
                m_Vertex[idx].Z += dz;
                idx++;
                m_Vertex[idx] = m_Vertex[7];
                m_Vertex[idx].Z += dz;
                idx++;

            }

            // Faces use only corners 0 to 7; the division points above belong to no face.
            m_FaceInfo.Clear();
            m_FaceInfo.Add(new FaceInfo(4, new int[] { 0, 1, 2, 3 }, false, -1, new int[] { 1, 1, 1, 1 }));
            m_FaceInfo.Add(new FaceInfo(4, new int[] { 4, 7, 6, 5 }, false, -1, new int[] { 1, 1, 1, 1 }));
            m_FaceInfo.Add(new FaceInfo(4, new int[] { 0, 4, 5, 1 }, false, -1, new int[] { 1, 1, 1, 1 }));
            m_FaceInfo.Add(new FaceInfo(4, new int[] { 2, 6, 7, 3 }, false, -1, new int[] { 1, 1, 1, 1 }));
            m_FaceInfo.Add(new FaceInfo(4, new int[] { 3, 7, 4, 0 }, false, -1, new int[] { 1, 1, 1, 1 }));
            m_FaceInfo.Add(new FaceInfo(4, new int[] { 1, 5, 6, 2 }, false, -1, new int[] { 1, 1, 1, 1 }));
        }

        /// <summary>
        /// Returns without changes if either list is null.
        /// </summary>
        public void SetPolygonVertex(List<Vector3> aabb_vertex, List<Vector3> SnapVertex)
        {
            if(aabb_vertex == null || SnapVertex == null)
            {
                return;
            }

            float[,] size;

            int idx = 0;

            // Size is the sum of both lists with no minimum, yet the face table addresses indices
            // 0 to 7, so aabb_vertex is expected to hold the eight corners.
            int NUM_VERTEX = aabb_vertex.Count + SnapVertex.Count ;

            FillSizeTable(out size);

            m_Vertex = null;
            m_WorldVertex = null;
            m_Vertex = new Vector3[NUM_VERTEX];
            m_WorldVertex = new Vector3[NUM_VERTEX];

            // 先頭にボード本体(AABB)情報、その後にスナップ情報
            for (int i = 0; i < aabb_vertex.Count; i++)
            {
                // Corners come first, so snap points start at index aabb_vertex.Count.
                m_Vertex[i] = aabb_vertex[i];
                idx++;
            }
            
            for (int i = 0; i < SnapVertex.Count; i++)
            {
                m_Vertex[idx] = SnapVertex[i];
                idx++;
            }

            // AABBの情報は必ず必要
            m_AABBVertex = new List<Vector3>();
            // The parameter still refers to the old list, so passing m_AABBVertex itself works:
            // its points are copied into the fresh list.
            for (int i = 0; i < aabb_vertex.Count; i++)
            {
                m_AABBVertex.Add(aabb_vertex[i]);
            }

            m_FaceInfo.Clear();
            m_FaceInfo.Add(new FaceInfo(4, new int[] { 0, 1, 2, 3 }, false, -1, new int[] { 1, 1, 1, 1 }));
            m_FaceInfo.Add(new FaceInfo(4, new int[] { 4, 7, 6, 5 }, false, -1, new int[] { 1, 1, 1, 1 }));
            m_FaceInfo.Add(new FaceInfo(4, new int[] { 0, 4, 5, 1 }, false, -1, new int[] { 1, 1, 1, 1 }));
            m_FaceInfo.Add(new FaceInfo(4, new int[] { 2, 6, 7, 3 }, false, -1, new int[] { 1, 1, 1, 1 }));
            m_FaceInfo.Add(new FaceInfo(4, new int[] { 3, 7, 4, 0 }, false, -1, new int[] { 1, 1, 1, 1 }));
            m_FaceInfo.Add(new FaceInfo(4, new int[] { 1, 5, 6, 2 }, false, -1, new int[] { 1, 1, 1, 1 }));
            
        }

        public override void Draw(ModelDrawMode DrawMode, ModelDrawOperation eDrawOperation, _2xCamera camera, bool OmitMode, Color4 LayerColor = new Color4(), bool PaintModeFlg = false)
        {
            // Ambient and specular are grey levels from scalar values; a painted model (m_PaintID
            // >= 0) takes the paint specular.
            float[] diffuse = { m_Ambient, m_Ambient, m_Ambient, 1.0f };
            float[] specular = { m_Specular, m_Specular, m_Specular, 1.0f };
            if(m_PaintID >= 0)
            {
                specular[0] = m_PaintSpecular;
                specular[1] = m_PaintSpecular;
                specular[2] = m_PaintSpecular;
            }

            // Everything is drawn inside one pushed matrix, so the translation and rotation are
            // undone by the final PopMatrix.
            GL.PushMatrix();

            GL.Translate(VirtualLocation);

            Matrix4 mat = new Matrix4();
            mat = Matrix4.CreateFromQuaternion(m_Quaternion);
            GL.MultMatrix(ref mat);

            // Outline mode widens lines to 4 for non-edge styles; this width holds for later lines
            // unless a branch resets it.
            if (DrawMode == ModelDrawMode.eDrawOutLine && m_Style != ModelDrawStyle.eStyleEdge)
            {
                GL.LineWidth(4);
            }
            else
            {
                GL.LineWidth(1);
            }

            // Shadows are drawn unlit in flat grey from the filled-face list, and lighting is
            // restored afterwards.
            if(DrawMode == ModelDrawMode.eDrawShadow && m_Style != ModelDrawStyle.eStyleEdge)
            {
                GL.Disable(EnableCap.Lighting);
                GL.Color3(0.4f, 0.4f, 0.4f);
                GL.PushMatrix();
                GL.CallList(m_ListPolygon);
                GL.PopMatrix();
                GL.Enable(EnableCap.Lighting);
            }
            else if (eDrawOperation == ModelDrawOperation.eOperationSelect)
            {
                // Selection pass: the tag on the GL name stack lets a pick hit identify this
                // model.
                GL.PushName(m_TagID);

                DrawFaceSelect();

                GL.PopName();
            }
            else
            {

                // Edge-only mode and edge style skip the filled faces.
                if ((DrawMode != ModelDrawMode.eDrawEdgeOnly) && (m_Style != ModelDrawStyle.eStyleEdge))
                {
                    GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Ambient, diffuse);
                    GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Specular, specular);
                    GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Emission, m_Highlight);

                    // ポリゴンメッシュに時は色がセットされているので、それを使用する
                    Color4 diffuse_col;
                    // A LayerColor equal to the default Color4 means none was passed; otherwise it
                    // beats both the plain and the paint diffuse.
                    if(LayerColor != (new Color4()))
                    {
                        diffuse_col = LayerColor;
                    }
                    else
                    {
                        diffuse_col = (m_PaintID < 0) ? (m_Diffuse) : (m_PaintDiffuse);
                    }

                    // Paint mode uses the chosen colour even when selected; selection uses
                    // translucent red for criteria models, pale red otherwise; all other cases use
                    // the chosen colour.
                    if(PaintModeFlg)
                    {
                        GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Diffuse, diffuse_col);
                    }
                    else if (m_Selected)
                    {
                        if(m_Criteria)
                        {
                            float[] highlight = { 1.0f, 0.0f, 0.0f, 0.6f };
                            GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Diffuse, highlight);
                        }
                        else
                        {
                            float[] highlight = { 1.0f, 0.8f, 0.8f, 0.6f };
                            GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Diffuse, highlight);
                        }
                    }
                    else if (m_Hot == false)
                    {
                        GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Diffuse, diffuse_col);
                    }
                    else
                    {
                        GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Diffuse, diffuse_col);
                    }

                    // Textures repeat on both axes with nearest filtering; without a texture,
                    // binding 0 keeps an earlier binding from applying.
                    if(m_TextureID > 0 && (DrawMode != ModelDrawMode.eDrawShadow))
                    {
                        GL.Enable(EnableCap.Texture2D);
                        GL.BindTexture(TextureTarget.Texture2D, m_TextureID);
                        GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureBorderColor, new float[] { 0.0f, 0.0f, 0.0f, 1.0f });
                        GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapS, (int)TextureWrapMode.Repeat);
                        GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapT, (int)TextureWrapMode.Repeat);
                        GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)TextureMagFilter.Nearest);
                        GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMinFilter.Nearest);
                    }
                    else
                    {
                        GL.BindTexture(TextureTarget.Texture2D, 0);
                    }


                    GL.PushMatrix();

                    GL.CallList(m_ListPolygon);

                    // Texturing is switched off under the same condition that enabled it, so the
                    // state does not leak into later draws.
                    if (m_TextureID > 0 && (DrawMode != ModelDrawMode.eDrawShadow))
                    {
                        GL.Disable(EnableCap.Texture2D);
                    }

                    GL.PopMatrix();

                }

                // In face-only mode a non-hot, non-edge model draws no full outline, only a blue
                // loop around a hovered face.
                if (DrawMode == ModelDrawMode.eDrawFaceOnly && m_Hot == false && m_Style != ModelDrawStyle.eStyleEdge)
                {
                    if (m_HotFaceIndex != FaceIndex.Non && DrawMode == ModelDrawMode.eDrawFaceOnly)
                    {
                        GL.Disable(EnableCap.Lighting);
                        GL.LineWidth(3);
                        GL.Color3(0.1f, 0.1f, 1.0f);

                        DrawObbHotFaceEdge();

                        GL.Enable(EnableCap.Lighting);
                    }

                }
                else
                {
                    if (DrawMode != ModelDrawMode.eDrawShadow)
                    {
                        // Lines use flat colours, so lighting stays off until the line list has
                        // been called.
                        GL.Disable(EnableCap.Lighting);

                        // Line colour priority: paint mode near black, selected red (width 2 if
                        // also hot), hot blue at width 2, then hovered face, then the base colour.
                        if (PaintModeFlg)
                        {
                            GL.Color3(0.1f, 0.1f, 0.1f);
                        }
                        else if (m_Selected)
                        {
                            if (m_Hot)
                            {
                                GL.LineWidth(2);
                            }

                            GL.Color3(1.0f, 0.1f, 0.1f);
                        }
                        else if (m_Hot)
                        {
                            GL.LineWidth(2);
                            GL.Color3(0.1f, 0.1f, 1.0f);
                        }
                        else if (m_HotFaceIndex != FaceIndex.Non)
                        {
                            // A hovered face gets a thick blue loop first; the full outline then
                            // returns to the scaled diffuse and the mode's normal width.
                            GL.LineWidth(3);
                            GL.Color3(0.1f, 0.1f, 1.0f);

                            DrawObbHotFaceEdge();


                            if (DrawMode != ModelDrawMode.eDrawOutLine)
                            {
                                float col_r;
                                float col_g;
                                float col_b;

                                // Scales only the plain diffuse even when painted; diffuse (1.0,
                                // 0.5, 0.0) gives (0.6, 0.3, 0.0).
                                col_r = m_Diffuse.R * 0.6f;
                                col_g = m_Diffuse.G * 0.6f;
                                col_b = m_Diffuse.B * 0.6f;

                                GL.Color3(col_r, col_g, col_b);
                            }
                            else
                            {
                                GL.Color3(0.1f, 0.1f, 0.1f);
                            }
                            if (DrawMode == ModelDrawMode.eDrawOutLine && m_Style != ModelDrawStyle.eStyleEdge)
                            {
                                GL.LineWidth(4);
                            }
                            else
                            {
                                GL.LineWidth(1);
                            }

                        }
                        else
                        {
                            // Normal outline colour is the diffuse, or the paint diffuse when
                            // painted, times 0.6; outline mode uses near black.
                            if (DrawMode != ModelDrawMode.eDrawOutLine)
                            {
                                float col_r;
                                float col_g;
                                float col_b;
                                if (m_PaintID < 0)
                                {
                                    col_r = m_Diffuse.R * 0.6f;
                                    col_g = m_Diffuse.G * 0.6f;
                                    col_b = m_Diffuse.B * 0.6f;
                                }
                                else
                                {
                                    col_r = m_PaintDiffuse.R * 0.6f;
                                    col_g = m_PaintDiffuse.G * 0.6f;
                                    col_b = m_PaintDiffuse.B * 0.6f;
                                }
                                GL.Color3(col_r, col_g, col_b);
                            }
                            else
                            {
                                GL.Color3(0.1f, 0.1f, 0.1f);
                            }
                        }
                        // Draws the line list with the colour and width set above.
                        GL.CallList(m_ListLine);

                        GL.Enable(EnableCap.Lighting);
                    }
                }


            }

            GL.PopMatrix();
        }




        // 変形用オブジェクトのみのもの
        public override void DrawObbFaceSelect()
        {
            // Applies the same translation and rotation as Draw, then tags each face with its
            // index under the model tag, so a GL selection hit reports both model and face.
            GL.PushMatrix();

            GL.Translate(VirtualLocation);

            Matrix4 mat = new Matrix4();
            mat = Matrix4.CreateFromQuaternion(m_Quaternion);
            GL.MultMatrix(ref mat);

            GL.PushName(m_TagID);
            for (int ii = 0; ii < 6; ii++)
            {
                FaceInfo face = GetFace(ii);

                GL.PushName((int)ii);
                GL.Normal3(face.FaceNormalize);
                GL.Begin(PrimitiveType.TriangleFan);

                // Each face is sent as a four-point triangle fan over its face-table indices.
                GL.Vertex3(m_Vertex[face.indices[0]]);
                GL.Vertex3(m_Vertex[face.indices[1]]);
                GL.Vertex3(m_Vertex[face.indices[2]]);
                GL.Vertex3(m_Vertex[face.indices[3]]);

                GL.End();
                GL.PopName();
            }

            GL.PopName();
            GL.PopMatrix();
        }

        public override void DrawObbHotFaceEdge()
        {
            // Pushes no matrix, so it draws in the current transform; Draw calls it inside its own
            // translation and rotation. m_HotFaceIndex is used directly as the face index and must
            // name one.
            FaceInfo face = GetFace((int)m_HotFaceIndex);

            // Name pushes take effect only in GL selection mode and are ignored in normal
            // rendering.
            GL.PushName(m_TagID);
            GL.PushName((int)m_HotFaceIndex);

            GL.Begin(PrimitiveType.LineLoop);
            GL.Normal3(face.FaceNormalize);

            GL.Vertex3(m_Vertex[face.indices[0]]);
            GL.Vertex3(m_Vertex[face.indices[1]]);
            GL.Vertex3(m_Vertex[face.indices[2]]);
            GL.Vertex3(m_Vertex[face.indices[3]]);
            GL.End();

            GL.PopName();
            GL.PopName();
        }


        public override Vector3[] GetVerticesSelectFace(int index = -1)
        {
            Vector3[] pos = new Vector3[4];

            // Index -1 falls back to the hot face; a still-negative index returns four zero
            // vectors.
            if (index == -1)
            {
                index = (int)m_HotFaceIndex;
            }
            if (index < 0)
            {
                return pos;
            }

            // Rows trace the same corner cycles as the face table, but rows 1 and 4 start at
            // another corner, so pos[0] is not always the face's first index; index must be 0 to
            // 5.
            int[,] indices
                = {
                {0,1,2,3},
                {7,6,5,4},
                {0,4,5,1},
                {2,6,7,3},
                {0,3,7,4},
                {1,5,6,2},
                    };

            Matrix4 mat = new Matrix4();
            mat = Matrix4.CreateFromQuaternion(m_Quaternion);

            for (int ii = 0; ii < 4; ii++)
            {
                // Each corner is rotated by m_Quaternion and then shifted by m_Location.
                pos[ii] = Vector3.TransformPosition(m_Vertex[indices[index, ii]], mat);
                pos[ii] += m_Location;
            }


            return pos;
        }

        /// <summary>
        /// Builds nothing; Draw's display lists come from the constructor arguments or the
        /// ListPolygon and ListLine setters.
        /// </summary>
        public override void CreateDisplayList()
        {
            return;
        }
    }
}
