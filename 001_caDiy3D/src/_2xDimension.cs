/*
 * Builds and draws a linear dimension annotation in OpenGL: two extension lines, a dimension line
 * with arrowheads or cubes at its ends, and a text label showing the Z length. The constructors
 * and the size and length setters rebuild the vertex and face data through SetDimensionVertex.
 * Draw and PreviewDraw set up the model transform and then call DrawDimension. DrawDimension calls
 * DrawTextpolygon first, and that call builds the text display lists and fills m_TextSize. It then
 * uses that size to leave a gap for the label and to place the arrows. The text lists are built
 * lazily and freed by ResetText, so anything that changes the shown value must call ResetText
 * before the next draw.
 */
using OpenTK;
using OpenTK.Graphics.OpenGL;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml;
using System.Xml.Serialization;

namespace caDiy3D
{
	public class _2xDimension : _2xObject
	{
		/// <summary>
		/// First ID of a run of consecutive display lists, one per character of m_CommentText; 0
		/// means no lists exist and DrawTextpolygon builds them on its next call.
		/// </summary>
		private uint m_ListText;

		/// <summary>
		/// Label extent in font units, filled by TextOutline; DrawDimension forces X to 0 when text
		/// is hidden so the dimension line has no gap.
		/// </summary>
		private PointF m_TextSize;

		private string m_FontFamily;

		private int m_FontSize;

		private System.Drawing.FontStyle m_FontStyle;

		/// <summary>
		/// Stipple selector passed to GetLinePattern for the dimension line drawn between the
		/// arrows.
		/// </summary>
		private int m_LinePattern1;

		/// <summary>
		/// Stipple selector passed to GetLinePattern for the two extension lines.
		/// </summary>
		private int m_LinePattern2;

		private float m_LineWidth;

		private OpenTK.Graphics.Color4 m_LineColor;

		private ArrowType m_LineEndType;

		private bool m_TextVisibled;

		/// <summary>
		/// Becomes true whenever PosDimensionValue is assigned, so it records whether a position
		/// was chosen explicitly.
		/// </summary>
		private bool m_DimensionValueSet;

		private PositionDimensionValue m_PosDimensionValue;

		/// <summary>
		/// Prefix placed before the formatted length when the label text is built.
		/// </summary>
		private string m_DimensionSymbol;

		public int LinePattern1
		{
			get { return m_LinePattern1; }
			set { m_LinePattern1 = value; }
		}

		public int LinePattern2
		{
			get { return m_LinePattern2; }
			set { m_LinePattern2 = value; }
		}

		public float LineWidth
		{
			get { return this.m_LineWidth; }
			set { this.m_LineWidth = value; }
		}

		public OpenTK.Graphics.Color4 LineColor
		{
			get { return this.m_LineColor; }
			set { this.m_LineColor = value; }
		}

		public ArrowType LineEndType
		{
			get { return this.m_LineEndType; }
			set { this.m_LineEndType = value; }
		}

		public bool TextVisibled
		{
			get { return this.m_TextVisibled; }
			set { this.m_TextVisibled = value; }
		}

		[XmlIgnore]
		public string FontFamily
		{
			get { return m_FontFamily;}
			set { m_FontFamily = value;}
		}

		[XmlIgnore]
		public System.Drawing.FontStyle FontStyle
		{
			get { return m_FontStyle;}
			set { m_FontStyle = value;}
		}

		[XmlIgnore]
		public bool DimensionValueSet
		{
			get { return this.m_DimensionValueSet; }
			set { this.m_DimensionValueSet = value; }
		}

		public PositionDimensionValue PosDimensionValue
		{
			get { return this.m_PosDimensionValue; }
			// Assigning a position also raises DimensionValueSet, so this includes the value
			// assigned by the XML serializer when it reads the element.
			set { this.m_PosDimensionValue = value; this.m_DimensionValueSet = true; }
		}

		public string DimensionSymbol
		{
			// A null symbol reads back as an empty string, so concatenation in DrawTextpolygon
			// never sees null.
			get { return string.IsNullOrEmpty(m_DimensionSymbol) ? "" : m_DimensionSymbol; }
			set { m_DimensionSymbol = value; }
		}

		public override string CommentText
		{
			get
			{
				return m_CommentText;
			}

			set
			{
				// The old lists must be freed here, before the assignment, because the count
				// passed to DeleteLists is the old text's length; if the text is the same, the
				// lists are kept.
				if (m_ListText != 0 && m_CommentText != value)
				{
					OpenTK.Graphics.OpenGL.GL.DeleteLists(m_ListText, m_CommentText.Length);
					m_ListText = 0;
				}
				m_CommentText = value;
			}
		}

		[XmlIgnore]
		public override Vector3 SizeOBB
		{
			get
			{
				// Only half the X size is reported, matching the geometry, which spans x from 0 to
				// Size.X/2 for the midpoints and the selection quad.
				return new Vector3(m_Size.X / 2, m_Size.Y, m_Size.Z);
			}
		}

		[XmlIgnore]
		public override Vector3 Size
		{
			get
			{
				return m_Size;
			}
			set
			{
				this.m_Size = value;
				// Rebuilds the vertices and display lists and also resets the OBB, unlike the
				// SizeStr setter.
				this.ResetShapeExec();
			}
		}
		[System.Xml.Serialization.XmlElement("Size")]
		public override  String SizeStr
		{
			get
			{
				return  VectorToStr(m_Size) ;
			}
			set
			{
				// Expects exactly three comma-separated floats parsed with the invariant culture;
				// fewer parts throw.
				m_Size = StrToVector(value);
				// Rebuilds the vertices and display lists from the parsed size but leaves the OBB
				// and the text lists as they are.
				SetDimensionVertex();
			}
		}
		[System.Xml.Serialization.XmlElement("CutValue")]
		public override String CutValueStr
		{
			get
			{
				// Always writes the fixed marker and ignores any value read back, so a dimension
				// carries no cut value.
				return  "Non";
			}
			set
			{
			}
		}

		public _2xDimension()
		{
			// Sets the defaults, then builds the geometry from the m_Size inherited from the base.
			m_ModelType = ModelType.eModelTypeDimension;
			m_Primitive = new _2xPrimitive();
			m_TextMng = new _2xText();
			m_ListText = 0;
			m_FontFamily = "Meiryo UI";
			m_FontSize = 12;
			m_FontStyle = System.Drawing.FontStyle.Regular;
			this.m_LinePattern1 = 0;
			this.m_LinePattern2 = 0;
			this.m_LineWidth = 1.0f;
			this.m_LineColor = new OpenTK.Graphics.Color4(0.2f, 0.2f, 0.2f, 1.0f);
			this.m_LineEndType = ArrowType.eEndArrowInside;
			this.m_DimensionValueSet = false;
			this.m_PosDimensionValue = PositionDimensionValue.Top;
			m_DimensionSymbol = "";
			this.m_TextVisibled = true;
			m_AutoCalculation=false;
			this.m_AABB_Max=new Vector3();
			this.m_AABB_Min=new Vector3();
			this.m_SurfaceArea=0;
			m_AutoCalculation=false;

			// Needs m_FaceInfo to be non-null, because the three-argument overload clears it.
			SetDimensionVertex();
		}
		public override void FinalizeGL()
		{
			// Each list ID is reset after deletion, so calling this twice deletes nothing the
			// second time.
			if( m_ModelFaceListID> 0)
			{
				OpenTK.Graphics.OpenGL.GL.DeleteLists(m_ModelFaceListID,1);
				m_ModelFaceListID = -1;
			}
			if (m_ModelEdgeListID1 > 0)
			{
				OpenTK.Graphics.OpenGL.GL.DeleteLists(m_ModelEdgeListID1, 1);
				m_ModelEdgeListID1 = -1;
			}
			if (m_ModelEdgeListID2 > 0)
			{
				OpenTK.Graphics.OpenGL.GL.DeleteLists(m_ModelEdgeListID2, 1);
				m_ModelEdgeListID2 = -1;
			}
			if (m_ListText != 0)
			{
				// The text occupies one list per character, so the count is the current text
				// length.
				OpenTK.Graphics.OpenGL.GL.DeleteLists(m_ListText, m_CommentText.Length);
				m_ListText = 0;
			}
		}

		public _2xDimension(_2xObject model) : base(model)
		{
			// A copy shares the source's primitive and text manager objects rather than creating
			// new ones. m_ListText is not copied and stays 0, so the copy builds its own text
			// lists when first drawn.
			_2xDimension dimension = model as _2xDimension;
			if (dimension != null)
			{
				m_Primitive = dimension.m_Primitive;
				m_TextMng = dimension.m_TextMng;
				m_FontFamily = dimension.m_FontFamily;
				m_FontSize = dimension.m_FontSize;
				m_FontStyle = dimension.m_FontStyle;
				m_TextVisibled = dimension.m_TextVisibled;
				this.m_LinePattern1 = dimension.m_LinePattern1;
				this.m_LinePattern2 = dimension.m_LinePattern2;
				this.m_LineEndType = dimension.m_LineEndType;
				this.m_DimensionValueSet = dimension.m_DimensionValueSet;
				this.m_PosDimensionValue = dimension.m_PosDimensionValue;
				m_DimensionSymbol = string.IsNullOrEmpty(dimension.m_DimensionSymbol) ? "" : dimension.m_DimensionSymbol;
				// m_ListText is still 0 here, so this call deletes nothing; it only ensures no
				// stale list ID is kept.
				ResetText();

				this.m_LineWidth = dimension.m_LineWidth;
				this.m_LineColor = dimension.m_LineColor;
				m_AutoCalculation=false;
				this.m_AABB_Max=new Vector3();
				this.m_AABB_Min=new Vector3();
				this.m_SurfaceArea=0;
				m_AutoCalculation=false;
			}
			else
			{
				// For a source that is not a dimension, only the base-class state is taken and
				// every dimension setting gets the same defaults as the parameterless constructor.
				m_Primitive = new _2xPrimitive();
				m_TextMng = new _2xText();
				m_FontFamily = "Meiryo UI";
				m_FontSize = 12;
				m_FontStyle = System.Drawing.FontStyle.Regular;
				m_ListText = 0;
				m_TextVisibled = true;
				this.m_LinePattern1 = 0;
				this.m_LinePattern2 = 0;
				this.m_LineWidth = 1.0f;
				this.m_LineEndType = ArrowType.eEndArrowInside;
				this.m_DimensionValueSet = false;
				this.m_PosDimensionValue = PositionDimensionValue.Top;
				this.m_LineColor = new OpenTK.Graphics.Color4(0.2f, 0.2f, 0.2f, 1.0f);
				m_DimensionSymbol = "";
				this.ResetText();
				m_AutoCalculation=false;
				this.m_AABB_Max=new Vector3();
				this.m_AABB_Min=new Vector3();
				this.m_SurfaceArea=0;
				m_AutoCalculation=false;
			}
		}
		public override void ResetText()
		{
			// After this, the next DrawTextpolygon call rebuilds the label from the current symbol
			// and length.
			if (m_ListText != 0)
			{
				OpenTK.Graphics.OpenGL.GL.DeleteLists(m_ListText, m_CommentText.Length);
				m_ListText = 0;
			}
		}

		private void SetDimensionVertex()
		{
			// Fills the model's own vertex and face arrays and then rebuilds the face list and
			// both edge lists from them.
			SetDimensionVertex(m_Size, ref m_Vertex, ref m_FaceInfo);
			DrawFace(ModelDrawMode.eDrawFaceOnly, ref m_Vertex, m_FaceInfo);
			DrawEdge(true, ref m_Vertex, m_FaceInfo);
			DrawEdge(false, ref m_Vertex, m_FaceInfo);
		}

		private void SetDimensionVertex(Vector3 Size, ref Vector3[] Vertexes, ref List<FaceInfo> Faces, bool remakeDisplayList)
		{
			// Geometry is always recomputed; display lists are rebuilt only when asked, which lets
			// SetLengthExec skip the rebuild while a snap preview size is active.
			SetDimensionVertex(Size, ref Vertexes, ref Faces);

			if (remakeDisplayList == true)
			{
				DrawFace(ModelDrawMode.eDrawFaceOnly, ref Vertexes, Faces);
				DrawEdge(true, ref Vertexes, Faces);
				DrawEdge(false, ref Vertexes, Faces);
			}
		}

		private void SetDimensionVertex(Vector3 Size, ref Vector3[] Vertexes, ref List<FaceInfo> Faces)
		{
			float[,] SizeMapTable2;
			// The table supplies, for each of the eight corners, a divisor per axis applied to
			// Size.
			FillSizeTable(out SizeMapTable2);

			// 計算用 vertex 配列
			if (Vertexes == null)
			{
			// Arrays are allocated only on first use. Also replaces m_WorldVertex, so preview
			// calls that pass a null array reallocate the model's world vertex array as well.
			Vertexes = new Vector3[20];
			m_WorldVertex = new Vector3[20];
			}

			// ３軸にそってサイズ計算（角#0～#7)
			for (int Counter = 0; Counter < 8; Counter++)
			{
				// A divisor's sign places the corner on the positive or negative side of that
				// axis.
				Vertexes[Counter] = new Vector3(Size.X / SizeMapTable2[Counter,0],
												Size.Y / SizeMapTable2[Counter,1],
												Size.Z / SizeMapTable2[Counter,2]);
				//高さはマイナス域の計算を止める
				if( Vertexes[Counter].X < 0)
				{
					Vertexes[Counter].X = 0;
				}
			}

			float w,h,d;
			// Indices 8 to 19 are fixed half-size points on the planes x=0 and x=w. For example,
			// with Size (10, 4, 6), index 11 is (5, 2, 0) and index 16 is (0, -2, 3).
			w = Size.X / 2;
			h = Size.Y / 2;
			d = Size.Z / 2;
			Vertexes[8]= new Vector3(0,h,d);
			Vertexes[9]= new Vector3(0,h, 0);
			Vertexes[10]=new Vector3(0,h,-d);
			Vertexes[11]= new Vector3(w,h, 0);
			Vertexes[12]=new Vector3(w,0,d);
			Vertexes[13]=new Vector3(w,0,-d);
			Vertexes[14]=new Vector3(0,0,d);
			Vertexes[15]=new Vector3(0,0,-d);
			Vertexes[16]=new Vector3(0,-h,d);
			Vertexes[17]= new Vector3(0,-h, 0);
			Vertexes[18]=new Vector3(0,-h,-d);
			Vertexes[19]= new Vector3(w,-h, 0);

			// Six quads over corners 0 to 7: top, bottom and four sides; the side faces carry the
			// flag true and a group of 0 or 1.
			Faces.Clear();
			Faces.Add(new FaceInfo(4, new int[]{0,1,2,3}, false, -1, new int[] {1,1,1,1}));	//上
			Faces.Add(new FaceInfo(4, new int[]{4,7,6,5}, false, -1, new int[] {1,1,1,1}));	//下
			Faces.Add(new FaceInfo(4, new int[]{0,4,5,1}, true, 0, new int[] {1,1,1,1}));	//側面
			Faces.Add(new FaceInfo(4, new int[]{2,6,7,3}, true, 0, new int[] {1,1,1,1}));	//側面
			Faces.Add(new FaceInfo(4, new int[]{3,7,4,0}, true, 1, new int[] {1,1,1,1}));	//側面
			Faces.Add(new FaceInfo(4, new int[]{1,5,6,2}, true, 1, new int[] {1,1,1,1}));	//側面

			//ディスプレイリストを作成しなおす
			if(m_ModelFaceListID > 0)
			{
				// IDs are reset to -1 so the following DrawFace and DrawEdge calls work from empty
				// lists.
				OpenTK.Graphics.OpenGL.GL.DeleteLists(m_ModelFaceListID,1);
				m_ModelFaceListID = -1;
			}
			if(m_ModelEdgeListID1 > 0)
			{
				OpenTK.Graphics.OpenGL.GL.DeleteLists(m_ModelEdgeListID1,1);
				m_ModelEdgeListID1 = -1;
			}
			if(m_ModelEdgeListID2 > 0)
			{
				OpenTK.Graphics.OpenGL.GL.DeleteLists(m_ModelEdgeListID2,1);
				m_ModelEdgeListID2 = -1;
			}
		}

		public override void SetLengthExec(float length, int mode)
		{
			float oldLength = 0;
			OpenTK.Vector3 offset = new OpenTK.Vector3();

			// Lengths are floored at 0.001, and modes 0 and 1 at 0.01, so no axis collapses to
			// zero.
			if(length < 0.001f)
			{
				length = 0.001f;
			}

			// mode 0:左移動 1:右移動 2:両端移動 3:中央揃え
			switch (mode)
			{
			case 0:
			case 1:
				if(length < 0.01f)
				{
					length = 0.01f;
				}
				// Modes 0 and 1 change X and leave the offset at zero, so the location does not
				// move.
				oldLength = m_Size.X;
				m_Size.X = length;
				break;
			case 2:
			case 3:
				oldLength = m_Size.Z;
				m_Size.Z = length;
				break;
			}

			switch (mode)
			{
			case 2:
					// Example: old Z 10, new Z 14 gives an offset of +2 along local Z for mode 2
					// and -2 for mode 3; the offset is rotated into world space before it moves
					// m_Location.
					offset = new Vector3(0, 0, (length -oldLength )/2);
				break;
			case 3:	//center
					offset = new Vector3(0, 0, (oldLength - length )/2);
				break;
			}

			OpenTK.Matrix4 rotate = new OpenTK.Matrix4();
			rotate =  Matrix4.CreateFromQuaternion(this.m_Quaternion);
			Vector3 OffsetV = Vector3.TransformPosition(offset, rotate);
			m_Location += OffsetV;

			// The label shows the Z length, so its lists must be rebuilt after the resize.
			this.ResetText();

			// A nonzero m_SnapSize means a preview size is active; the display lists are then left
			// unchanged.
			if(m_SnapSize.Length == 0)
			{
				this.SetDimensionVertex(m_Size, ref m_Vertex, ref m_FaceInfo, true);
			}
			else
			{
				this.SetDimensionVertex(m_Size, ref m_Vertex, ref m_FaceInfo, false);
			}

			// The box is padded by 0.1 on every axis around the new size.
			m_Obb.Set(m_Location, m_Quaternion, m_Size + new OpenTK.Vector3(0.1f, 0.1f, 0.1f));
		}



		public override void SetVirtualLengthExec(float length, int mode)
		{
			float oldLength = 0;
			OpenTK.Vector3 offset = new OpenTK.Vector3();

			// Previews a resize without changing m_Size or m_Location: the new size goes into
			// m_SnapSize and the shift into m_SnapVector. DrawDimension and DrawTextpolygon then
			// draw the preview through m_SnapSize.
			m_SnapSize = m_Size;

			// Only negative lengths are replaced; zero passes through unchanged, unlike in
			// SetLengthExec.
			if(length < 0)
			{
				length = 0.001f;
			}
			// mode 0:左移動 1:右移動 2:両端移動 3:中央揃え
			switch (mode)
			{
			case 0:
			case 1:
				oldLength = m_Size.X;
				m_SnapSize.X = length;
				break;
			case 2:
			case 3:
				oldLength = m_Size.Z;
				m_SnapSize.Z = length;
				break;
			}

			switch (mode)
			{
			case 2:
					offset = new Vector3(0, 0, (length -oldLength )/2);
				break;
			case 3:	//center
					offset = new Vector3(0, 0, (oldLength - length )/2);
				break;
			}

			OpenTK.Matrix4 rotate = new OpenTK.Matrix4();
			rotate =  Matrix4.CreateFromQuaternion(this.m_Quaternion);
			Vector3 OffsetV = Vector3.TransformPosition(offset, rotate);

			m_SnapVector = OffsetV;

			// Fresh arrays keep the model's own m_Vertex and m_FaceInfo untouched, but the display
			// lists are still rebuilt from the preview geometry.
			OpenTK.Vector3[] newVertex = null;
			List<FaceInfo> newFaces = new List<FaceInfo>();

			SetDimensionVertex(m_SnapSize, ref newVertex, ref newFaces, true);

			// Uses the Location property rather than m_Location, and the unshifted position, with
			// the preview size padded by 0.1.
			m_Obb.Set(Location, m_Quaternion, m_SnapSize + new OpenTK.Vector3(0.1f, 0.1f, 0.1f));

			ResetText();
		}
		public override void ResetShapeExec()
		{
			SetDimensionVertex();
			m_Obb.Set(m_Location, m_Quaternion, m_Size + new OpenTK.Vector3(0.1f, 0.1f, 0.1f));
		}
		public override void Draw(ModelDrawMode DrawMode, ModelDrawOperation eDrawOperation, _2xCamera camera, bool OmitMode, OpenTK.Graphics.Color4 LayerColor = default(OpenTK.Graphics.Color4), bool PaintModeFlg = false)
		{
			// 影の描画は、許可しない
			if (DrawMode == ModelDrawMode.eDrawShadow)
			{
				// Dimensions cast no shadow.
				return;
			}

			OpenTK.Matrix4 rotation = OpenTK.Matrix4.CreateFromQuaternion(m_Quaternion);

			//ホバー状態・選択状態でなければ、視線の方向を見て面を表示するか判定する
			if((m_Selected == false) && (m_Hot == false) && (eDrawOperation == ModelDrawOperation.eOperationNone))
			{
				//面→2Dの法線ベクトル計算→視線のベクトルと内積→0以下なら表示
				OpenTK.Vector3 normalV = Vector3.TransformPosition(OpenTK.Vector3.UnitY ,rotation); //上面法線ベクトル
				// When the object is idle, the annotation is skipped if Object2DFaceView rejects
				// the rotated +Y normal for this camera.
				if(Object2DFaceView(normalV, camera) == false)
				{
					return;
				}
			}
			GL.PushMatrix();
			// Translation uses VirtualLocation and is followed by the rotation, so the geometry
			// below is drawn in local coordinates.
			GL.Translate(VirtualLocation);
			GL.MultMatrix(ref rotation);

			//マテリアルの取得
			float[] ambient, specular;
			ambient = new float[]{m_Ambient, m_Ambient, m_Ambient, 1.0f};
			specular = new float[]{m_Specular, m_Specular, m_Specular, 1.0f};

			GL.Material(MaterialFace.Back, MaterialParameter.Ambient, ambient);
			GL.Material(MaterialFace.Back, MaterialParameter.Specular, specular);

			GL.Material(MaterialFace.Back, MaterialParameter.Shininess, m_Highlight);

			//選択色の塗りつぶし... 選択もホバーもここの状態
			if (m_Selected)
			{
				// Translucent red for selected and translucent blue for hovered; the face drawn at
				// the end uses this diffuse.
				GL.Material(MaterialFace.Back, MaterialParameter.Diffuse, new float[]{1, 0, 0,0.2f});
			}
			else if (m_Hot)
			{
				GL.Material(MaterialFace.Back, MaterialParameter.Diffuse, new float[]{0.5f, 0.5f, 1,0.2f});
			}

			//描画（フェイス１～３）
			if( eDrawOperation != ModelDrawOperation.eOperationSelect)
			{
				// The picking pass skips the visible lines and text and draws only the selection
				// quad.
				this.DrawDimension(camera,false,DistanceDrawMode.XYZDirection);
			}

			// ホバーエッジ
			if (m_Hot && eDrawOperation != ModelDrawOperation.eOperationSelect)
			{
				// Lighting is off so the flat edge color shows as given; selected and hovered
				// gives red, hovered only gives blue.
				GL.Disable(EnableCap.Lighting);
				if (m_Selected)
				{
					GL.Color4(1f,0.1f,0.1f,1.0f);
				}
				else
				{
					GL.Color4(0.1f,0.1f,1f,1.0f);
				}
				if (DrawMode != ModelDrawMode.eDrawOutLine)
				{
					GL.LineWidth(2f);
				}
				DrawEdge(true, ref m_Vertex, m_FaceInfo);
				GL.Enable(EnableCap.Lighting);
			}

			//判定用追加描画
			if (eDrawOperation == ModelDrawOperation.eOperationSelect)
			{
				// The quad is tagged with m_TagID so that a selection hit can be mapped back to
				// this object.
				GL.PushName(m_TagID);

				DrawDimensionFace();

				GL.PopName();
			}
			else if (m_Selected || m_Hot)
			{
				// Outside picking, the face geometry is drawn only to show the highlight.
				DrawFace(DrawMode, ref m_Vertex, m_FaceInfo);
			}

			GL.PopMatrix();
		}

		private void DrawDimensionFace()
		{
			// Half sizes: the quad spans x from 0 to Size.X/2 and z from -Size.Z/2 to Size.Z/2 on
			// y=0. For example, Size (10, y, 20) gives corners (5,0,10), (5,0,-10), (0,0,-10) and
			// (0,0,10).
			float width = (Size.X * 0.5f);
			float depth = (Size.Z * 0.5f);
			// Culling is off so the quad can be hit from above or below, then turned back on.
			GL.Disable(EnableCap.CullFace);
			GL.Begin(PrimitiveType.TriangleFan);
			OpenTK.Vector3 normalv;
			normalv.X = 0.0f; normalv.Y = 1.0f; normalv.Z = 0.0f;
			GL.Normal3(normalv);
			Vector3 v;
			v.X = (width); v.Y = 0.0f; v.Z = (depth);
			GL.Vertex3(v);
			v.X = width; v.Y = 0.0f; v.Z = -depth;
			GL.Vertex3(v);
			v.X = 0.0f; v.Y = 0.0f; v.Z = -depth;
			GL.Vertex3(v);
			v.X = 0.0f; v.Y = 0.0f; v.Z = depth;
			GL.Vertex3(v);
			GL.End();
			GL.Enable(EnableCap.CullFace);
		}

		/// <summary>
		/// Same transform and back-face material as Draw, but with no visibility test, highlight or
		/// picking; the distance flags are passed on to the label.
		/// </summary>
		public void PreviewDraw(_2xCamera camera, bool isdistanceDrawModel = false, DistanceDrawMode drawMode = DistanceDrawMode.XYZDirection)
		{
			GL.PushMatrix();
			GL.Translate(VirtualLocation);

			OpenTK.Matrix4 rotation = new OpenTK.Matrix4();
			rotation =  Matrix4.CreateFromQuaternion(this.m_Quaternion);
			GL.MultMatrix(ref rotation);

			//マテリアルの取得
			float[] ambient, specular;
			ambient = new float[]{m_Ambient, m_Ambient, m_Ambient, 1.0f};
			specular = new float[]{m_Specular, m_Specular, m_Specular, 1.0f};

			GL.Material(MaterialFace.Back, MaterialParameter.Ambient, ambient);
			GL.Material(MaterialFace.Back, MaterialParameter.Specular, specular);
			GL.Material(MaterialFace.Back, MaterialParameter.Shininess, m_Highlight);

			DrawDimension(camera,isdistanceDrawModel,drawMode);

			GL.PopMatrix();
		}
		private void DrawDimension(_2xCamera camera, bool isdistanceDrawModel = false, DistanceDrawMode drawMode = DistanceDrawMode.XYZDirection)
		{
			// A nonzero snap size means a resize preview is active, so that size is drawn instead
			// of m_Size.
			OpenTK.Vector3 size = m_SnapSize.Length != 0 ? m_SnapSize : m_Size;

			// Each scale is GetCameraFixedSize at a point on the dimension: the label centre and
			// the two line ends. The label and each arrow are then sized from their own point.
			float fixedTextScale = GetCameraFixedSize(m_Location, new OpenTK.Vector3(size.X / 2, 0, 0), camera);
			float fixedArrowScaleXOffset = GetCameraFixedSize(m_Location, new OpenTK.Vector3(size.X / 2, 0, size.Z / 2), camera);//底辺XOffset
			float fixedArrowScaleX1 = GetCameraFixedSize(m_Location, new OpenTK.Vector3(size.X / 2, 0, -size.Z / 2), camera);//辺X1

			float textScale = m_DimensionDrawRate * 0.2f * fixedTextScale;//文字サイズ
			float arrowScaleXOffset = m_DimensionDrawRate * 0.03f * fixedArrowScaleXOffset;//矢印サイズ底辺XOffset
			float arrowScaleX1 = m_DimensionDrawRate * 0.03f * fixedArrowScaleX1;//矢印サイズ辺X1
			float fontSize = m_DimensionDrawRate * 0.2f * fixedArrowScaleXOffset;//文字のサイズ
			float fontSizeQube = m_DimensionDrawRate * 0.2f * fixedArrowScaleX1;//文字のサイズ

			if (isdistanceDrawModel == true)
			{
				// In distance mode the label is scaled with 0.0025 of the draw rate instead of
				// 0.2.
				textScale=m_DimensionDrawRate*0.01f*0.25f * fixedTextScale;	//文字のサイズ	Width
			}

			// 光源計算を無効にする
			GL.Disable(EnableCap.Lighting);
			GL.LineWidth(m_LineWidth);
			GL.Color4(m_LineColor);

			//---------------------
			//文字描画
			//---------------------
			GL.Enable(EnableCap.LineStipple);
			if( m_TextVisibled )
			{
				GL.Disable(EnableCap.CullFace);
				// Must run before the sizes below, because on its first call it builds the text
				// and fills m_TextSize.
				DrawTextpolygon(camera,isdistanceDrawModel,drawMode);
				if (m_Selected == false || m_Hot == false)
				{
					if (m_DimensionDrawBillboard)
					{
						GL.Disable(EnableCap.CullFace);
					}
				}

				GL.Enable(EnableCap.CullFace);
			}
			if( m_TextVisibled == false)
			{
				m_TextSize.X = 0;
			}

			float dimensionTextWidth = m_TextSize.X * textScale;	//文字のサイズ	Width
			float dimensionTextHeight = m_TextSize.Y * textScale;	//文字のサイズ	Height
			// The label offset is capped at a quarter of X. For example, text height 3 with X = 8
			// gives min(3, 2) = 2.
			float dimensionTextHeightXOffset = dimensionTextHeight < size.X / 4 ? dimensionTextHeight : size.X / 4;

			//---------------------
			//補助線
			//---------------------
			//上下　左右
			GL.LineStipple(1, this.GetLinePattern(this.m_LinePattern2));
			GL.Begin(PrimitiveType.Lines);
			// The two extension lines run from x=0 to x=X/2 at z=±Z/2, lifted slightly off y=0.
			GL.Vertex3(new OpenTK.Vector3(0, 0.0001f, size.Z / 2));
			GL.Vertex3(new OpenTK.Vector3(size.X / 2, 0.0001f, size.Z / 2));
			GL.End();
			GL.Begin(PrimitiveType.Lines);
			GL.Vertex3(new OpenTK.Vector3(0, 0.0001f, -size.Z / 2));
			GL.Vertex3(new OpenTK.Vector3(size.X / 2, 0.0001f, -size.Z / 2));
			GL.End();

			float length = 0;

			switch (this.m_PosDimensionValue)
			{
			case PositionDimensionValue.TopCenter:
			case PositionDimensionValue.BottomCenter:
				// Only the centred positions leave a gap for the label in the dimension line, and
				// only when the text is not a billboard.
				length = this.m_DimensionDrawBillboard == false ? dimensionTextWidth : 0;
				break;
			default:
				break;
			}

			//前後
			GL.LineStipple(1, this.GetLinePattern(this.m_LinePattern1));
			if(this.m_LineEndType != ArrowType.eEndArrowOutside)
			{

				// When five times the two arrow sizes together exceed the Z length, both sizes are
				// scaled down toward a fifth of that length.
				if ((arrowScaleXOffset + arrowScaleX1) * 5 > size.Z)
				{
					arrowScaleXOffset = (size.Z / 5) / (arrowScaleXOffset + arrowScaleX1) * arrowScaleXOffset;
					arrowScaleX1 = (size.Z / 5) / (arrowScaleXOffset + arrowScaleX1) * arrowScaleX1;
				}
				switch (this.m_PosDimensionValue)
				{
				case PositionDimensionValue.Top:
					GL.Begin(PrimitiveType.Lines);
					// Two segments are drawn, from the +Z end to +length/2 and from -length/2 to
					// the -Z end, leaving a gap for the label. Top sits a full label offset in
					// from X/2, the other positions half an offset.
					GL.Vertex3(new OpenTK.Vector3(size.X / 2 - dimensionTextHeightXOffset, 0.0001f, size.Z / 2));
					GL.Vertex3(new OpenTK.Vector3(size.X / 2 - dimensionTextHeightXOffset, 0.0001f, length / 2));
					GL.Vertex3(new OpenTK.Vector3(size.X / 2 - dimensionTextHeightXOffset, 0.0001f, -length / 2));
					GL.Vertex3(new OpenTK.Vector3(size.X / 2 - dimensionTextHeightXOffset, 0.0001f, -size.Z / 2));
					GL.End();
					break;
				case PositionDimensionValue.Bottom:
					GL.Begin(PrimitiveType.Lines);
					GL.Vertex3(new OpenTK.Vector3(size.X / 2 - dimensionTextHeightXOffset / 2, 0.0001f, size.Z / 2));
					GL.Vertex3(new OpenTK.Vector3(size.X / 2 - dimensionTextHeightXOffset / 2, 0.0001f, length / 2));
					GL.Vertex3(new OpenTK.Vector3(size.X / 2 - dimensionTextHeightXOffset / 2, 0.0001f, -length / 2));
					GL.Vertex3(new OpenTK.Vector3(size.X / 2 - dimensionTextHeightXOffset / 2, 0.0001f, -size.Z / 2));
					GL.End();
					break;
				case PositionDimensionValue.TopCenter:
					GL.Begin(PrimitiveType.Lines);
					GL.Vertex3(new OpenTK.Vector3(size.X / 2 - dimensionTextHeightXOffset / 2, 0.0001f, size.Z / 2));
					GL.Vertex3(new OpenTK.Vector3(size.X / 2 - dimensionTextHeightXOffset / 2, 0.0001f, length / 2));
					GL.Vertex3(new OpenTK.Vector3(size.X / 2 - dimensionTextHeightXOffset / 2, 0.0001f, -length / 2));
					GL.Vertex3(new OpenTK.Vector3(size.X / 2 - dimensionTextHeightXOffset / 2, 0.0001f, -size.Z / 2));
					GL.End();
					break;
				case PositionDimensionValue.BottomCenter:
					GL.Begin(PrimitiveType.Lines);
					GL.Vertex3(new OpenTK.Vector3(size.X / 2 - dimensionTextHeightXOffset / 2, 0.0001f, size.Z / 2));
					GL.Vertex3(new OpenTK.Vector3(size.X / 2 - dimensionTextHeightXOffset / 2, 0.0001f, length / 2));
					GL.Vertex3(new OpenTK.Vector3(size.X / 2 - dimensionTextHeightXOffset / 2, 0.0001f, -length / 2));
					GL.Vertex3(new OpenTK.Vector3(size.X / 2 - dimensionTextHeightXOffset / 2, 0.0001f, -size.Z / 2));
					GL.End();
					break;
				default:
					break;
				}
			}
			else
			{
				// With outward arrows the label sits beyond the +Z end, so one unbroken line
				// extends past both ends: on +Z by the text width plus six arrow units, on -Z by
				// six arrow units.
				length = dimensionTextWidth;
				GL.Begin(PrimitiveType.Lines);
				GL.Vertex3(new OpenTK.Vector3(size.X / 2 - dimensionTextHeightXOffset, 0.0001f, size.Z / 2 + length + arrowScaleXOffset * 6));
				GL.Vertex3(new OpenTK.Vector3(size.X / 2 - dimensionTextHeightXOffset, 0.0001f, -size.Z / 2 - arrowScaleX1 * 6));
				GL.End();
			}

			GL.Disable(EnableCap.LineStipple);

			//---------------------
			//矢印 x 奥にある "前"
			//---------------------
			GL.PushMatrix();
			switch (this.m_PosDimensionValue)
			{
			case PositionDimensionValue.Top:
				// Top moves the arrow a full label offset in from X/2, matching its line; the
				// other positions do so only for outward arrows.
				GL.Translate(size.X / 2 - dimensionTextHeightXOffset / 2, 0, size.Z / 2);
				GL.Translate(-dimensionTextHeightXOffset / 2, 0, 0);
				break;
			case PositionDimensionValue.Bottom:
			case PositionDimensionValue.TopCenter:
			case PositionDimensionValue.BottomCenter:
				GL.Translate(size.X / 2 - dimensionTextHeightXOffset / 2, 0, size.Z / 2);
				if(this.m_LineEndType == ArrowType.eEndArrowOutside)
				{
					GL.Translate(-dimensionTextHeightXOffset / 2, 0, 0);
				}
				break;
			default:
				break;
			}
			switch (this.m_LineEndType)
			{
			case ArrowType.eEndArrowInside:
				GL.Begin(PrimitiveType.LineStrip);
				// Inside arrows have their tip at the line end and arms pointing back toward the
				// centre. For example, a size of 0.5 puts the arms at (±0.5, 0, -2).
				GL.Vertex3(new OpenTK.Vector3(arrowScaleXOffset, 0, -arrowScaleXOffset * 4));
				GL.Vertex3(new OpenTK.Vector3(0, 0, 0));
				GL.Vertex3(new OpenTK.Vector3(-arrowScaleXOffset, 0, -arrowScaleXOffset * 4));
				GL.End();
				break;
			case ArrowType.eEndArrowOutside:
				GL.Begin(PrimitiveType.LineStrip);
				GL.Vertex3(new OpenTK.Vector3(arrowScaleXOffset, 0, arrowScaleXOffset * 4));
				GL.Vertex3(new OpenTK.Vector3(0, 0, 0));
				GL.Vertex3(new OpenTK.Vector3(-arrowScaleXOffset, 0, arrowScaleXOffset * 4));
				GL.End();
				break;

			case ArrowType.eEndQube:
				// The cube is scaled by the label-size factor taken at this end.
				GL.Scale(fontSize, fontSize, fontSize);
				this.m_Primitive.DrawModelCube();
				break;
			}
			GL.PopMatrix();

			//---------------------
			//矢印 x 手前
			//---------------------
			GL.PushMatrix();
			switch (this.m_PosDimensionValue)
			{
			case PositionDimensionValue.Top:
				GL.Translate(size.X / 2 - dimensionTextHeightXOffset / 2, 0, -size.Z / 2);
				GL.Translate(-dimensionTextHeightXOffset / 2, 0, 0);
				break;
			case PositionDimensionValue.Bottom:
			case PositionDimensionValue.TopCenter:
			case PositionDimensionValue.BottomCenter:
				GL.Translate(size.X / 2 - dimensionTextHeightXOffset / 2, 0, -size.Z / 2);
				if (this.m_LineEndType == ArrowType.eEndArrowOutside)
				{
					GL.Translate(-dimensionTextHeightXOffset / 2, 0, 0);
				}
				break;
			default:
				break;
			}
			switch (this.m_LineEndType)
			{
			case ArrowType.eEndArrowInside:
				GL.Begin(PrimitiveType.LineStrip);
				// At the -Z end the arms point toward +Z for inside arrows and toward -Z for
				// outward ones.
				GL.Vertex3(new OpenTK.Vector3(arrowScaleX1, 0, arrowScaleX1 * 4));
				GL.Vertex3(new OpenTK.Vector3(0, 0, 0));
				GL.Vertex3(new OpenTK.Vector3(-arrowScaleX1, 0, arrowScaleX1 * 4));
				GL.End();

				break;
			case ArrowType.eEndArrowOutside:
				GL.Begin(PrimitiveType.LineStrip);
				GL.Vertex3(new OpenTK.Vector3(arrowScaleX1, 0, -arrowScaleX1 * 4));
				GL.Vertex3(new OpenTK.Vector3(0, 0, 0));
				GL.Vertex3(new OpenTK.Vector3(-arrowScaleX1, 0, -arrowScaleX1 * 4));
				GL.End();
				break;

			case ArrowType.eEndQube:
				GL.Scale(fontSizeQube, fontSizeQube, fontSizeQube);
				this.m_Primitive.DrawModelCube();
				break;
			}
			GL.PopMatrix();

			GL.Enable(EnableCap.Lighting);
		}

		private void DrawTextpolygon(_2xCamera camera, bool isdistanceDrawModel = false, DistanceDrawMode drawMode = DistanceDrawMode.XYZDirection)
		{
			// Uses the same preview size rule as DrawDimension so that the label matches the drawn
			// lines.
			OpenTK.Vector3 size = m_SnapSize.Length != 0 ? m_SnapSize : m_Size;

			//---------------------
			//文字表示関係
			//---------------------
			if (m_ListText == 0)
			{
				// The font exists only while the outlines are built; afterwards the display lists
				// alone hold the glyphs.
				using (System.Drawing.Font f = new System.Drawing.Font(m_FontFamily, m_FontSize, m_FontStyle))
				{
					float depth=0;
					if(isdistanceDrawModel==false)
					{
						// Normally the label is rebuilt as symbol plus the formatted Z length. In
						// distance mode, m_CommentText is kept as already set.
						this.m_CommentText = this.m_DimensionSymbol + _2xMath.ShowDisplayWithoutZero(size.Z);
					}

					m_TextMng.TextOutline(m_CommentText, f, ref m_TextSize, ref depth, out m_ListText);
				}
			}

			float fixedTextScale = GetCameraFixedSize(m_Location, new OpenTK.Vector3(size.X / 2, 0, 0), camera);
			float fixedArrowScaleXOffset = GetCameraFixedSize(m_Location, new OpenTK.Vector3(size.X / 2, 0, size.Z / 2), camera);//底辺XOffset

			float textScale = m_DimensionDrawRate * 0.2f * fixedTextScale;//文字サイズ
			float arrowScaleXOffset = m_DimensionDrawRate * 0.05f * fixedTextScale;//矢印サイズ底辺XOffset
			float arrowScaleY = fixedTextScale * 0.00001f;
			float arrowScaleX1 = m_DimensionDrawRate * 0.03f * fixedArrowScaleXOffset;//矢印サイズ辺X1

			if (isdistanceDrawModel == true)
			{
				textScale=m_DimensionDrawRate*0.01f*0.25f * fixedTextScale;	//文字のサイズ	Width
			}

			float dimensionTextWidth = m_TextSize.X * textScale;	//文字のサイズ	Width
			float dimensionTextHeight = m_TextSize.Y * textScale;	//文字のサイズ	Height
			// This cap is a third of X, while DrawDimension caps at a quarter, so the label and
			// the lines use different offsets when text is tall.
			float dimensionTextHeightXOffset = dimensionTextHeight < size.X / 3 ? dimensionTextHeight : size.X / 3;

			GL.PushMatrix();
			if (m_LineEndType != ArrowType.eEndArrowOutside)
			{
				switch (this.m_PosDimensionValue)
				{
				case PositionDimensionValue.Top:
					if (isdistanceDrawModel == true)
					{
						if (drawMode == DistanceDrawMode.XYZDirection)
						{
							// The label's centre is moved toward +Z when the text is shorter than
							// Z/3. For example, width 2 with Z = 12 gives textWidth 4 and z = -1 +
							// 2 = 1; width 6 or more gives z = 0.
							float textWidth = dimensionTextWidth > size.Z / 3 ? dimensionTextWidth : size.Z / 3;
							GL.Translate(size.X / 2 - dimensionTextHeightXOffset * 0.5f, arrowScaleY, -dimensionTextWidth / 2 + textWidth * 0.5f);
						}
						else
						{
							GL.Translate(size.X / 2 - dimensionTextHeightXOffset * 0.5f, arrowScaleY, -dimensionTextWidth / 2);
						}
					}
					else
					{
						GL.Translate(size.X / 2 - dimensionTextHeightXOffset * 0.5f, arrowScaleY, -dimensionTextWidth / 2);
					}
					break;
				case PositionDimensionValue.Bottom:
					GL.Translate(size.X / 2 - dimensionTextHeightXOffset, arrowScaleY, dimensionTextWidth / 2);
					break;
				case PositionDimensionValue.TopCenter:
					GL.Translate(size.X / 2 - dimensionTextHeightXOffset, arrowScaleY, -dimensionTextWidth / 2);
					break;
				case PositionDimensionValue.BottomCenter:
					GL.Translate(size.X / 2 - (dimensionTextHeightXOffset / 2 - arrowScaleXOffset), arrowScaleY, dimensionTextWidth / 2);
					break;
				default:
					break;
				}
			}
			else
			{
				// Outward arrows put the label past the +Z end, six arrow units beyond it.
				GL.Translate(size.X / 2 - dimensionTextHeightXOffset * 0.5f, arrowScaleY, size.Z / 2 + arrowScaleX1 * 6);
			}

			// Scaling comes before the rotations, so the label's size follows textScale in local
			// units.
			GL.Scale(textScale, textScale, textScale);
			if(m_DimensionDrawBillboard == false)
			{
				if (m_LineEndType != ArrowType.eEndArrowOutside)
				{
					switch (this.m_PosDimensionValue)
					{
					case PositionDimensionValue.Top:
					case PositionDimensionValue.TopCenter:
						// Lays the text flat in the dimension plane; the Top and Bottom groups
						// turn it opposite ways about Y.
						GL.Rotate(-90, 0, 1, 0);
						GL.Rotate(-90, 1, 0, 0);
						break;
					case PositionDimensionValue.Bottom:
					case PositionDimensionValue.BottomCenter:
						GL.Rotate(90, 0, 1, 0);
						GL.Rotate(-90, 1, 0, 0);
						break;
					default:
						break;
					}
				}
				else
				{
					GL.Rotate(-90, 0, 1, 0);
					GL.Rotate(-90, 1, 0, 0);
				}
			}
			else
			{
				// For billboards the model rotation is undone and the camera angles are applied,
				// so the label faces the viewer.
				OpenTK.Matrix4 rotation = OpenTK.Matrix4.CreateFromQuaternion(m_Quaternion).Inverted();
				GL.MultMatrix(ref rotation);

				GL.Rotate(camera.theta, new OpenTK.Vector3d(0, 1, 0));
				GL.Rotate(camera.phai, new OpenTK.Vector3d(-1, 0, 0));
			}
			//描画
			for (int Counter = 0; Counter < m_CommentText.Length; Counter++)
			{
				// Calls one list per character, relying on the lists holding consecutive IDs from
				// m_ListText.
				GL.CallList(m_ListText + (uint)Counter);
			}
			GL.PopMatrix();
		}
	}
}
