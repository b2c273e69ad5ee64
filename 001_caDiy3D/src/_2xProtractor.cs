/*
 * Draws and edits an angle-measurement object in an OpenGL scene: two rays from a local origin, an
 * arc between them, end markers and a text label showing the angle, all in the object's local XZ
 * plane. Size and length changes rebuild a flat four-corner outline and its display lists; Draw
 * culls by view direction, sets materials, handles picking names and highlight, and hands the
 * visible lines and text to DrawProtractor and the hit-test fill to DrawProtractorFace. Whenever
 * m_SnapSize has nonzero length, drawing uses it instead of m_Size, so SetVirtualLengthExec can
 * preview a length without changing m_Size. The label's display lists are built lazily on first
 * draw and released by ResetText or GlFree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OpenTK;
using OpenTK.Graphics.OpenGL;

namespace caDiy3D
{
    public class _2xProtractor : _2xObject
    {
        /// <summary>
        /// Base ID of a run of consecutive display lists, one per character of m_CommentText; 0
        /// means no label lists exist. Deletion uses m_CommentText.Length as the count, so the text
        /// must keep the length it had when the lists were built.
        /// </summary>
        uint m_ListText;
        /// <summary>
        /// Label extent in text units as filled by TextOutline; multiplied by textScale in
        /// DrawProtractor to get the drawn width and height.
        /// </summary>
        private System.Drawing.PointF m_TextSize;
        private string m_FontFamily;
        private int m_FontSize;
        private System.Drawing.FontStyle m_FontStyle;
        /// <summary>
        /// Opening angle in degrees, measured in the local XZ plane from +X toward +Z; the label
        /// text is generated from it.
        /// </summary>
        private float m_Angle;
        /// <summary>
        /// Index passed through GetLinePattern to GL.LineStipple for the arc; m_LinePattern2 is
        /// used the same way for the two rays.
        /// </summary>
        private int m_LinePattern1;
        private int m_LinePattern2;
        private float m_LineWidth;
        private OpenTK.Graphics.Color4 m_LineColor;
        /// <summary>
        /// Chooses the end markers drawn in DrawProtractor: inward arrows, outward arrows with an
        /// extended arc, or small cubes.
        /// </summary>
        private ArrowType m_LineEndType;
        private bool m_TextVisibled;

        /// <summary>外形サイズを返します</summary>
        [System.Xml.Serialization.XmlIgnore]
        public override Vector3 Size
        {
            get
            {
                return m_Size;
            }
            set
            {
                m_Size = value;
                // Unlike the serialized SizeStr setter, this also refreshes the bounding box
                // through ResetShapeExec.
                ResetShapeExec();
            }
        }

        public float Angle
        {
            get { return m_Angle; }
            set { m_Angle = value; }
        }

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
            get { return m_LineWidth; }
            set { m_LineWidth = value; }
        }

        public OpenTK.Graphics.Color4 LineColor
        {
            get { return m_LineColor; }
            set { m_LineColor = value; }
        }

        public ArrowType LineEndType
        {
            get { return m_LineEndType; }
            set { m_LineEndType = value; }
        }

        public bool TextVisibled
        {
            get { return m_TextVisibled; }
            set { m_TextVisibled = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string FontFamily
        {
            get { return m_FontFamily; }
            set { m_FontFamily = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public System.Drawing.FontStyle FontStyle
        {
            get { return m_FontStyle; }
            set { m_FontStyle = value; }
        }

        /// <summary>
        /// OBBを求める為の外形サイズ
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public override OpenTK.Vector3 SizeOBB
        {
            get
            {
                // Halves Z because the outline quad spans only half the size in depth: after
                // SetLengthExec(10) the size is (10, y, 10) and the quad runs from z 0 to 5, which
                // matches the returned Z of 5.
                return new OpenTK.Vector3(m_Size.X, m_Size.Y, m_Size.Z / 2);
            }
        }

        [System.Xml.Serialization.XmlElement("Size")]
        public override string SizeStr
        {
            get
            {
                return VectorToStr(m_Size);
            }
            set
            {
                // The deserialization path rebuilds vertices and display lists, but it leaves the
                // OBB alone.
                m_Size = StrToVector(value);

                SetProtractorVertex();

            }
        }

        [System.Xml.Serialization.XmlElement("CutValue")]
        public override string CutValueStr
        {
            get
            {
                // This object has no cut value; a fixed marker string is written and any value
                // read back is ignored.
                return "Non";
            }
            set
            {

            }
        }

        public _2xProtractor()
        {
            m_ModelType = ModelType.eModelTypeProtractor;
            m_Primitive = new _2xPrimitive();
            m_TextMng = new _2xText();
            m_FontFamily = "Meiryo UI";
            m_FontSize = 12;
            m_FontStyle = System.Drawing.FontStyle.Regular;
            // 0 marks the label as not yet built, so the first DrawProtractor call creates it.
            m_ListText = 0;

            m_Angle = 45f;
            m_LinePattern1 = 0;
            m_LinePattern2 = 0;
            m_LineWidth = 1;
            m_LineColor = new OpenTK.Graphics.Color4(0.2f, 0.2f, 0.2f, 1f);
            m_LineEndType = ArrowType.eEndArrowInside;
            m_TextVisibled = true;

            m_AutoCalculation = false;

            // Builds the outline vertices and display lists from whatever m_Size holds at this
            // point.
            SetProtractorVertex();

            m_AutoCalculation = false;
            m_AABB_Max = new Vector3();
            m_AABB_Min = new Vector3();
            m_SurfaceArea = 0;
        }

        /// <summary>
        /// Releases every display list this object holds. IDs are set to -1 and checked for &gt; 0,
        /// so calling this twice does not delete twice; the GL context must be current.
        /// </summary>
        public void GlFree()
        {
            if (m_ModelFaceListID > 0)
            {
                GL.DeleteLists(m_ModelFaceListID, 1);
                m_ModelFaceListID = -1;
            }
            if (m_ModelEdgeListID1 > 0)
            {
                GL.DeleteLists(m_ModelEdgeListID1, 1);
                m_ModelEdgeListID1 = -1;
            }
            if (m_ModelEdgeListID2 > 0)
            {
                GL.DeleteLists(m_ModelEdgeListID2, 1);
                m_ModelEdgeListID2 = -1;
            }

            if (m_ListText != 0)  //文字データのDisplayListを削除する
            {
                // m_ListText is not zeroed here, so the label lists are deleted using the current
                // text length.
                GL.DeleteLists(m_ListText, m_CommentText.Length);
            }
        }

        /// <summary>複製を生成します</summary>
        public _2xProtractor(_2xObject model)
            : base(model)
        {
            // When the source is a protractor, its drawing helpers and every style setting are
            // copied; m_ListText is not copied, so the copy builds its own label lists on first
            // draw.
            _2xProtractor protractor = model as _2xProtractor;
            if (protractor != null)
            {
                m_Primitive = protractor.m_Primitive;
                m_TextMng = protractor.m_TextMng;
                m_FontFamily = protractor.m_FontFamily;
                m_FontSize = protractor.m_FontSize;
                m_FontStyle = protractor.m_FontStyle;
                m_Angle = protractor.m_Angle;
                m_TextVisibled = protractor.m_TextVisibled;
                // m_ListText is still 0 at this point, so nothing is deleted; the call only
                // guarantees the label is regenerated.
                ResetText();
                m_LinePattern1 = protractor.m_LinePattern1;
                m_LinePattern2 = protractor.m_LinePattern2;
                m_LineEndType = protractor.m_LineEndType;
                m_LineWidth = protractor.m_LineWidth;
                m_LineColor = protractor.m_LineColor;

                m_AutoCalculation = false;
                m_AABB_Max = new Vector3();
                m_AABB_Min = new Vector3();
                m_SurfaceArea = 0;
                m_AutoCalculation = false;
            }
            else
            {
                // A source of another type gets the same defaults as the parameterless
                // constructor, but no SetProtractorVertex call is made here.
                m_Primitive = new _2xPrimitive();
                m_TextMng = new _2xText();
                m_FontFamily = "Meiryo UI";
                m_FontSize = 12;
                m_FontStyle = System.Drawing.FontStyle.Regular;
                m_ListText = 0;

                m_Angle = 45f;
                m_TextVisibled = true;
                ResetText();
                m_LinePattern1 = 0;
                m_LinePattern2 = 0;
                m_LineWidth = 1;
                m_LineEndType = ArrowType.eEndArrowInside;
                m_LineColor = new OpenTK.Graphics.Color4(0.2f, 0.2f, 0.2f, 1f);

                m_AutoCalculation = false;
                m_AABB_Max = new Vector3();
                m_AABB_Min = new Vector3();
                m_SurfaceArea = 0;
                m_AutoCalculation = false;
            }
        }

        /// <summary>文字データを更新する(主に3D文字化したもの)</summary>
        public override void ResetText()
        {
            //文字displaylistを削除
            if (m_ListText != 0)
            {
                // Zeroing the ID makes the next DrawProtractor call rebuild the label from the
                // current angle and font. The Angle setter does not do this, so a changed angle
                // shows its old label until ResetText is called.
                GL.DeleteLists(m_ListText, m_CommentText.Length);
                m_ListText = 0;
            }
        }

        /// <summary>モデルの長さを設定する</summary>
        public override void SetLengthExec(float length, int mode)
        {
            // Only negative lengths are clamped to 0.001; a length of exactly 0 is kept.
            if (length < 0.0)
            {
                length = 0.001f;
            }

            // Length drives both X and Z, so the outline stays square in plan while Y keeps its
            // value.
            m_Size.X = length;
            m_Size.Z = length;

            Vector3 zero = new Vector3(0f, 0f, 0f);
            Matrix4 matrix = new Matrix4();
            matrix = Matrix4.CreateFromQuaternion(m_Quaternion);
            Vector3 point = Vector3.TransformPosition(zero, matrix);
            m_Location += point;

            // With no virtual length active, the display lists are rebuilt at once. Otherwise only
            // the vertex data is refreshed, and the lists stay deleted with IDs of -1.
            if (m_SnapSize.Length == 0.0)
            {
                SetProtractorVertex(m_Size, ref m_Vertex, ref m_FaceInfo, true);
            }
            else
            {
                SetProtractorVertex(m_Size, ref m_Vertex, ref m_FaceInfo, false);
            }

            // The OBB is padded by 0.1 on every axis around the size.
            m_Obb.Set(m_Location, m_Quaternion, m_Size + new Vector3(0.1f, 0.1f, 0.1f), false);
        }

        /// <summary>
        /// Previews a length by writing it into m_SnapSize only, which every later draw prefers
        /// while its length is nonzero. m_Size and m_Vertex are not touched.
        /// </summary>
        public override void SetVirtualLengthExec(float length, int mode)
        {
            m_SnapSize = m_Size;
            if (length < 0.0)
            {
                length = 0.001f;
            }

            m_SnapSize.X = length;
            m_SnapSize.Z = length;

            Vector3 zero = new Vector3(0f, 0f, 0f);
            Matrix4 matrix = new Matrix4();
            matrix = Matrix4.CreateFromQuaternion(m_Quaternion);
            Vector3 point = Vector3.TransformPosition(zero, matrix);
            m_SnapVector = point;

            Vector3[] vertexes = null;
            List<FaceInfo> faceInf = new List<FaceInfo>();
            // Passing null makes the overload allocate a fresh vertex array, and m_WorldVertex is
            // reallocated too. The model's face and edge display lists are still deleted and then
            // rebuilt from these scratch arrays.
            SetProtractorVertex(m_SnapSize, ref vertexes, ref faceInf, true);
            // The OBB follows the previewed size so that picking matches what is drawn.
            m_Obb.Set(Location, m_Quaternion, m_SnapSize + new Vector3(0.1f, 0.1f, 0.1f), false);
        }

        /// <summary>形状再生成をする</summary>
        public override void ResetShapeExec()
        {
            // Rebuilds vertices and display lists from m_Size, then refits the OBB to the current
            // location, rotation and size.
            SetProtractorVertex();
            m_Obb.Set(m_Location, m_Quaternion, m_Size + new Vector3(0.1f, 0.1f, 0.1f), false);
        }

        /// <summary>
        /// Writes into the model's own vertex and face collections, then recreates the face list
        /// and both edge lists; the three Draw calls depend on the vertices being set first.
        /// </summary>
        private void SetProtractorVertex()
        {
            SetProtractorVertex(m_Size, ref m_Vertex, ref m_FaceInfo);

            DrawFace(ModelDrawMode.eDrawFaceOnly, ref m_Vertex, m_FaceInfo);
            DrawEdge(true, ref m_Vertex, m_FaceInfo);
            DrawEdge(false, ref m_Vertex, m_FaceInfo);
        }


        /// <summary>
        /// Same rebuild as above, but the display lists are recreated only when remakeDisplayList
        /// is true; when it is false they are left deleted.
        /// </summary>
        private void SetProtractorVertex(Vector3 Size, ref Vector3[] Vertexes, ref List<FaceInfo> Faces, bool remakeDisplayList)
        {
            SetProtractorVertex(Size, ref Vertexes, ref Faces);
            if (remakeDisplayList)
            {
                DrawFace(ModelDrawMode.eDrawFaceOnly, ref Vertexes, Faces);
                DrawEdge(true, ref Vertexes, Faces);
                DrawEdge(false, ref Vertexes, Faces);
            }
        }

        /// <summary>形状を定義するための情報を生成する(中心からの相対ポジション情報)</summary>
        public void SetProtractorVertex(Vector3 Size, ref Vector3[] Vertexes, ref List<FaceInfo> Faces)
        {
            // The vertex buffer is allocated only on the first call, and m_WorldVertex is
            // allocated with it at the same size of 5.
            if (Vertexes == null)
            {
                Vertexes = new Vector3[5];
                m_WorldVertex = new Vector3[5];
            }

            // The quad lies in the local plane Y = 0, spanning x from -w/2 to w/2 and z from 0 to
            // w/2, where w is m_Size.X. For w = 10 the corners are (5,0,5), (5,0,0), (-5,0,0) and
            // (-5,0,5). Vertex 4 is the origin, where the rays meet; no face uses it.
            Vertexes[0] = new Vector3(m_Size.X / 2, 0f, m_Size.X / 2);
            Vertexes[1] = new Vector3(m_Size.X / 2, 0f, 0f);
            Vertexes[2] = new Vector3(-m_Size.X / 2, 0f, 0f);
            Vertexes[3] = new Vector3(-m_Size.X / 2, 0f, m_Size.X / 2);
            Vertexes[4] = new Vector3(0f, 0f, 0f);

            // Exactly one four-sided face, built from vertices 0 to 3, is left in the list.
            Faces.Clear();
            Faces.Add(new FaceInfo(4, new System.Int32[] { 0, 1, 2, 3 }, true, 0, new Int32[] { 1, 1, 1, 1 }));

            //Listを破棄する
            if (m_ModelFaceListID > 0)
            {
                // Old lists are deleted so that callers can regenerate them with the new geometry;
                // an ID of -1 means there is no list.
                GL.DeleteLists(m_ModelFaceListID, 1);
                m_ModelFaceListID = -1;
            }
            if (m_ModelEdgeListID1 > 0)
            {
                GL.DeleteLists(m_ModelEdgeListID1, 1);
                m_ModelEdgeListID1 = -1;
            }
            if (m_ModelEdgeListID2 > 0)
            {
                GL.DeleteLists(m_ModelEdgeListID2, 1);
                m_ModelEdgeListID2 = -1;
            }
        }

        public override void Draw(
            ModelDrawMode DrawMode,
            ModelDrawOperation eDrawOperation,
            _2xCamera camera,
            bool OmitMode,
            OpenTK.Graphics.Color4 LayerColor = default(OpenTK.Graphics.Color4),
            bool PaintModeFlg = false)
        {
            //影の描画の場合は対象外のものを描く必要がないので、ここから脱出する
            if (DrawMode == ModelDrawMode.eDrawShadow) return;

            Matrix4 matrix = Matrix4.CreateFromQuaternion(m_Quaternion);

            //2Dの場合正面から見た図のみ表示する
            if (!m_Selected && !m_Hot && eDrawOperation == ModelDrawOperation.eOperationNone)
            {
                Vector3 yAxis = Vector3.TransformPosition(Vector3.UnitY, matrix);
                bool blnDraw = Object2DFaceView(yAxis, camera);
                if (!blnDraw)
                {
                    return;
                }
            }

            // Translating to VirtualLocation and then rotating puts all later geometry in local
            // coordinates, with the protractor lying in the XZ plane; PopMatrix at the end
            // restores the stack.
            GL.PushMatrix();
            GL.Translate(VirtualLocation);
            GL.MultMatrix(ref matrix);

            float[] ambient = { m_Ambient, m_Ambient, m_Ambient, 1f };
            float[] specular = { m_Specular, m_Specular, m_Specular, 1f };
            GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Ambient, ambient);
            GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Specular, specular);
            GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Shininess, m_Highlight);

            //選択状態であれば、アルファチャンネルを変える(半透明にする)
            if (m_Selected)
            {
                // Emission gives a red tint when the object is selected and a bluish tint when it
                // is only hot.
                GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Emission, new[] { 1, 0f, 0f, 0.2f });
            }
            else if (m_Hot)
            {
                GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Emission, new[] { 0.5f, 0.5f, 1, 0.2f });
            }

            //分度器を描く
            if (eDrawOperation != ModelDrawOperation.eOperationSelect)
            {
                // In the selection pass the visible lines and text are skipped, so only the filled
                // fan below is rendered for hit testing.
                DrawProtractor(camera);
            }

            // 選択図形用の処理
            if (eDrawOperation == ModelDrawOperation.eOperationSelect)
            {
                // Tags the following geometry with m_TagID so that selection hits can be traced
                // back to this object; it is paired with PopName further down.
                GL.PushName(m_TagID);
            }
            if (m_Selected || m_Hot || eDrawOperation == ModelDrawOperation.eOperationSelect)
            {
                // The filled fan acts both as the pick target and as the highlight fill when the
                // object is selected or hot.
                DrawProtractorFace();

            }
            // ホットトラックの際のエッジ強調表示処理
            if (m_Hot && eDrawOperation != ModelDrawOperation.eOperationSelect)
            {
                // Lighting is turned off so that GL.Color4 sets the edge color directly. The edges
                // are red when the object is also selected and blue otherwise, and the 2-pixel
                // line width is left in effect afterward.
                GL.Disable(EnableCap.Lighting);

                if (m_Selected)
                {
                    GL.Color4(1f, 0.1f, 0.1f, 1f);
                }
                else
                {
                    GL.Color4(0.1f, 0.1f, 1f, 1f);
                }

                GL.LineWidth(2.0f);
                DrawEdge(true, ref m_Vertex, m_FaceInfo);
                GL.Enable(EnableCap.Lighting);
            }
            // 選択図形用の処理
            if (eDrawOperation == ModelDrawOperation.eOperationSelect)
            {
                GL.PopName();
            }

            GL.PopMatrix();
        }

        /// <summary>
        /// Fills the sector between the two rays with a triangle fan centered at the origin, radius
        /// size.X/2. Face culling is turned off so the fan shows from both sides.
        /// </summary>
        private void DrawProtractorFace()
        {

            Vector3 size;
            if (m_SnapSize.Length != 0.0)
            {
                size = m_SnapSize;
            }else{
                size = m_Size;
            }

            double ro = size.X * 0.5f;
            double tt;
            GL.Disable(EnableCap.CullFace);
            GL.Begin(PrimitiveType.TriangleFan);
            {
                GL.Vertex3(new Vector3(0f, 0f, 0f));

                tt = 0;
                GL.Vertex3(new Vector3((float)((ro * Math.Cos(tt))), 0f, (float)((ro * Math.Sin(tt)))));
                // Intermediate points are placed every 2 degrees and stop short of the end, so the
                // last step is over 2 and at most 4 degrees. For 45°: 0, 2, …, 42, then 45. At 4°
                // or less only the two end points are used.
                for (double d = 2; d < m_Angle - 2; d += 2)
                {
                    tt = (double)(d * Math.PI) / 180;
                    GL.Vertex3(new Vector3((float)((ro * Math.Cos(tt))), 0f, (float)((ro * Math.Sin(tt)))));
                }
                tt = (double)(m_Angle * Math.PI) / 180;
                GL.Vertex3(new Vector3((float)((ro * Math.Cos(tt))), 0f, (float)((ro * Math.Sin(tt)))));
            }
            GL.End();
            GL.Enable(EnableCap.CullFace);

        }

        /// <summary>
        /// 分度器を描く
        /// </summary>
        /// <param name="camera">描く対象のカメラ</param>
        /// <param name="blnPreviewMode">プレビュー描く時の描画位のコントロール</param>
        private void DrawProtractor(_2xCamera camera, bool blnPreviewMode = false)
        {
            Vector3 size;
            if (m_SnapSize.Length == 0.0)
            {
                size = m_Size;
            }
            else
            {
                size = m_SnapSize;
            }

            // Three points on the arc (start ray, end ray, bisector) are each passed to
            // GetCameraFixedSize. The start factor sizes the first marker, the end factor sizes
            // the second, and the bisector factor sizes the label.
            double r = (m_Angle * Math.PI / 180.0);
            Vector3 gettingCameraPostionVertex1 = new Vector3(size.X / 2, 0f, 0f);
            Vector3 gettingCameraPostionVertex2 = new Vector3(
                (float)((double)(size.X / 2) * Math.Cos(r)),
                0f,
                (float)((double)(size.X / 2) * Math.Sin(r))
            );

            Vector3 gettingCameraPostionVertex3 = new Vector3(
                (float)((double)(size.X / 2) * Math.Cos(r / 2f)),
                0f,
                (float)((double)(size.X / 2) * Math.Sin(r / 2f))
            );

            float sizes1 = GetCameraFixedSize(m_Location, gettingCameraPostionVertex1, camera);
            float sizes2 = GetCameraFixedSize(m_Location, gettingCameraPostionVertex2, camera);
            float sizes3 = GetCameraFixedSize(m_Location, gettingCameraPostionVertex3, camera);

            // ArrowHeight sizes the cube markers and ArrowWidth the arrowheads. ArcAngle is how
            // many degrees the arc runs past each ray for outward arrows; it is capped at 45
            // later.
            float ArrowHeight = m_DimensionDrawRate * 0.4f * sizes1;
            float ArrowHeight2 = m_DimensionDrawRate * 0.4f * sizes2;
            float ArrowWidth = m_DimensionDrawRate * 0.03f * sizes1;
            float ArrowWidth2 = m_DimensionDrawRate * 0.03f * sizes2;
            float ArcAngle = m_DimensionDrawRate * 80f;
            // Xpost is a small height offset for the label, scaled by the bisector factor.
            Single Xpost = sizes3 * 0.00001f;

            double ro = size.X * 0.5f;

            //塗りつぶしの描画はここから

            if (m_Selected || m_Hot || blnPreviewMode)
            {
                GL.PushMatrix();
                GL.Disable(EnableCap.Lighting);
                GL.Scale(size.X / 2, size.Y / 2, size.Z / 2);

                GL.Color4(0.4, 0.4, 0.4, 1.0);

                if (blnPreviewMode)
                {
                    GL.LineWidth(0.8f);
                }
                else
                {
                    GL.LineWidth(1);

                }

                GL.Rotate(90f, 1, 0f, 0f);
                GL.Translate(0f, 0.0001f, 0f);
                m_Primitive.DrawModelProtractor();
                GL.Enable(EnableCap.Lighting);
                GL.PopMatrix();
            }

            //塗りつぶしの描画はここまで


            GL.Disable(EnableCap.Lighting);
            // Stippling stays enabled for the rays and the arc and is turned off again before the
            // markers are drawn.
            GL.LineWidth(m_LineWidth);
            GL.Color4(m_LineColor);
            GL.Enable(EnableCap.LineStipple);

            if (m_TextVisibled)
            {//文字が非表示であれば処理自体をスキップ
                // The label is built only when no lists exist: the text comes from DegStrFull, and
                // TextOutline fills m_TextSize and creates the per-character lists whose base ID
                // is stored in m_ListText. The font is disposed right after.
                if (m_ListText == 0)
                { //リストが無い場合のみ実行(基本的には初回描画時のみ)
                    m_CommentText = _2xMath.DegStrFull(m_Angle);

                    //文字描画を行うリストデータを作成(1)
                    Single SpaceSize = 0;
                    using (System.Drawing.Font font = new System.Drawing.Font(m_FontFamily, m_FontSize, m_FontStyle))
                    {
                        m_TextMng.TextOutline(m_CommentText, font, ref m_TextSize, ref SpaceSize, out m_ListText);
                    }
                }

                float textScale;
                float resultHSize;
                float resultVSize;

                //文字の実寸を求める(非拡大時) X,Yは文字列1単位
                textScale = m_DimensionDrawRate * 0.2f * sizes3;
                resultHSize = m_TextSize.X * textScale;
                resultVSize = m_TextSize.Y * textScale;

                GL.Disable(EnableCap.CullFace);
                GL.PushMatrix();

                // Rotating by -m_Angle/2 about Y turns local +X onto the bisector, because (cos θ,
                // 0, sin θ) is where a point at angle θ lies. The translate then pushes the label
                // one text height past the arc and centers it across the bisector.
                GL.Rotate(-m_Angle / 2, 0, 1f, 0f);
                GL.Translate(ro + resultVSize, Xpost, -resultHSize / 2);

                GL.Scale(textScale, textScale, textScale);

                // Without billboard mode the two -90° rotations lay the text flat in the
                // protractor's plane. In billboard mode the object rotation is undone and the
                // camera angles are applied, so the text faces the viewer.
                if (m_DimensionDrawBillboard == false)
                {
                    GL.Rotate(-90f, 0, 1f, 0f);
                    GL.Rotate(-90f, 1f, 0f, 0f);
                }
                else
                {

                    Matrix4 matrix = Matrix4.CreateFromQuaternion(m_Quaternion).Inverted();
                    GL.MultMatrix(ref matrix);
                    GL.Rotate(camera.theta, new Vector3d(0, 1, 0)); //カメラ回転方向
                    GL.Rotate(camera.phai, new Vector3d(-1, 0, 0));
                }

                // The per-character lists have consecutive IDs, so base + index draws each
                // character in order.
                for (int iCount = 0; iCount < m_CommentText.Length; iCount++)
                {
                    GL.CallList(m_ListText + (uint)iCount);
                }

                GL.PopMatrix();

                // A selected or hot object in flat mode gets its label drawn a second time just
                // below the plane, at Y -0.0001.
                if (m_Selected || m_Hot)
                {
                    if (m_DimensionDrawBillboard == false)
                    {
                        GL.PushMatrix();

                        GL.Rotate(-m_Angle / 2, 0, 1f, 0f);
                        GL.Translate(ro + resultVSize, -0.0001f, -resultHSize / 2);

                        GL.Scale(textScale, textScale, textScale);
                        GL.Rotate(-90f, 0, 1f, 0f);
                        GL.Rotate(-90f, 1f, 0f, 0f);
                        for (int iCount = 0; iCount < m_CommentText.Length; iCount++)
                        {
                            GL.CallList(m_ListText + (uint)iCount);
                        }

                        GL.PopMatrix();
                    }
                }
                GL.Enable(EnableCap.CullFace);
            }

            //外形線
            GL.LineStipple(1, GetLinePattern(m_LinePattern2));
            // Each ray runs from the origin to 0.55 × size.X, which is 10% of the size beyond the
            // arc radius of 0.5 × size.X.
            GL.Begin(PrimitiveType.Lines);
            {
                GL.Vertex3(new Vector3(0f, 0.0001f, 0f));
                GL.Vertex3(new Vector3(size.X * 0.55f, 0.0001f, 0f));

            }
            GL.End();


            GL.Begin(PrimitiveType.Lines);
            {
                double tt = m_Angle * Math.PI / 180;

                GL.Vertex3(new Vector3(0f, 0.0001f, 0f));
                GL.Vertex3(new Vector3((float)(size.X * 0.55f * Math.Cos(tt)), 0.0001f, (float)(size.X * 0.55f * Math.Sin(tt))));

            }
            GL.End();

            ////矢印 case2
            GL.LineStipple(1, GetLinePattern(m_LinePattern1));
            double Start = 0;
            double Last = 0;

            //矢印の種類によってそれぞれ始点終点を定義する
            if (m_LineEndType == ArrowType.eEndArrowOutside)
            {
                if (ArcAngle > 45)
                {
                    ArcAngle = 45;
                }
                Start = -ArcAngle;
                Last = m_Angle + ArcAngle;
            }
            else
            {
                Start = 0;
                Last = m_Angle;
            }

            GL.Begin(PrimitiveType.LineStrip);
            {
                double tt = (double)Start * Math.PI / 180.0;

                // Arc points are placed every 2 degrees from Start, and Last is always added
                // exactly. For 0 to 45 the points are 0, 2, …, 42, then 45.
                for (double d = Start; d <= Last - 2; d += 2)
                {
                    tt = (double)d * Math.PI / 180.0;
                    GL.Vertex3(new Vector3((float)(ro * Math.Cos(tt)), 0.0001f, (float)(ro * Math.Sin(tt))));
                }
                tt = (double)Last * Math.PI / 180.0;
                GL.Vertex3(new Vector3((float)(ro * Math.Cos(tt)), 0.0001f, (float)(ro * Math.Sin(tt))));
            }

            GL.End();
            GL.Disable(EnableCap.LineStipple);

            // The first marker sits where the arc meets the start ray. An inward arrow has its tip
            // there with its wings toward +Z, inside the angle; the outward variant is turned 180°
            // so its wings point away from the angle.
            GL.PushMatrix();
            GL.Translate(ro, 0.0001f, 0);
            if (m_LineEndType == ArrowType.eEndArrowInside)
            {
                GL.Begin(PrimitiveType.LineStrip);
                    GL.Vertex3(new Vector3( ArrowWidth, 0f, ArrowWidth * 4f));
                    GL.Vertex3(new Vector3(0f, 0f, 0f));
                    GL.Vertex3(new Vector3(-ArrowWidth, 0f, ArrowWidth * 4f));
                GL.End();
            }

            if (m_LineEndType == ArrowType.eEndArrowOutside)
            {
                GL.Rotate(180, 0, 1f, 0f);
                GL.Begin(PrimitiveType.LineStrip);
                    GL.Vertex3(new Vector3(ArrowWidth, 0f, ArrowWidth * 4f));
                    GL.Vertex3(new Vector3(0f, 0f, 0f));
                    GL.Vertex3(new Vector3(-ArrowWidth, 0f, ArrowWidth * 4f));
                GL.End();
            }

            if (m_LineEndType == ArrowType.eEndQube)
            {
                GL.Scale(ArrowHeight * 0.5f, ArrowHeight * 0.5f, ArrowHeight * 0.5f);
                //塗りつぶし
                m_Primitive.DrawModelCube();
            }
            GL.PopMatrix();

            // Rotating by -m_Angle moves local +X onto the end ray. The wings use -Z there, so an
            // inward arrow again points back along the arc into the angle.
            GL.PushMatrix();
            GL.Rotate(-m_Angle, 0, 1f, 0f);
            GL.Translate(ro, 0.0001f, 0);
            if (m_LineEndType == ArrowType.eEndArrowInside)
            {
                GL.Begin(PrimitiveType.LineStrip);
                    GL.Vertex3(new Vector3(ArrowWidth2, 0f, -ArrowWidth2 * 4f));
                    GL.Vertex3(new Vector3(0f, 0f, 0f));
                    GL.Vertex3(new Vector3(-ArrowWidth2, 0f, -ArrowWidth2 * 4f));
                GL.End();
            }

            if (m_LineEndType == ArrowType.eEndArrowOutside)
            {
                GL.Rotate(-180, 0, 1f, 0f);
                GL.Begin(PrimitiveType.LineStrip);
                    GL.Vertex3(new Vector3(ArrowWidth2, 0f, -ArrowWidth2 * 4f));
                    GL.Vertex3(new Vector3(0f, 0f, 0f));
                    GL.Vertex3(new Vector3(-ArrowWidth2, 0f, -ArrowWidth2 * 4f));
                GL.End();
            }

            if (m_LineEndType == ArrowType.eEndQube)
            {
                GL.Scale(ArrowHeight2 * 0.5f, ArrowHeight2 * 0.5f, ArrowHeight2 * 0.5f);
                //塗りつぶし
                m_Primitive.DrawModelCube();
            }
            GL.PopMatrix();


            // Lighting is restored, but the line width stays at m_LineWidth.
            GL.Enable(EnableCap.Lighting);
        }

        /// <summary>
        /// 頂点の位置座標を取得します
        /// </summary>
        public override Vector3 GetWorldSizeChangeVertex(int mode, int no, int roop, out bool result)
        {
            result = false;
            Vector3 ret = new Vector3();

            Matrix4 matrix = new Matrix4();
            matrix = Matrix4.CreateFromQuaternion(m_Quaternion);
            if (no < m_Vertex.Count())
            {
                ret = Vector3.TransformPosition(m_Vertex[no], matrix);
                ret += m_Location;
                result = true;
            }

            return ret;
        }

        /// <summary>
        /// Draws the object for preview at its virtual location with the hot-style bluish emission.
        /// It skips the view-direction check and picking names, and preview mode forces the fill
        /// with a 0.8 line width.
        /// </summary>
        public void PreviewDraw(_2xCamera camera)
        {
            GL.PushMatrix();
            GL.Translate(VirtualLocation);

            Matrix4 matrix = new Matrix4();
            matrix = Matrix4.CreateFromQuaternion(m_Quaternion);
            GL.MultMatrix(ref matrix);

            float[] ambient = new float[] { m_Ambient, m_Ambient, m_Ambient, 1f };
            float[] specular = new float[] { m_Specular, m_Specular, m_Specular, 1f };
            GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Ambient, ambient);
            GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Specular, specular);
            GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Shininess, m_Highlight);

            GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Emission, new[] { 0.5f, 0.5f, 1, 0.2f });

            //分度器を描く
            DrawProtractor(camera, true);

            GL.PopMatrix();
        }
    }
}
