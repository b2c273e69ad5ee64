/*
 * Draws a text annotation in the 3D scene: a quad sized to its text, the text itself, an
 * underline, a leader line to a picked point, and an optional cube at that point. The text is
 * built into per-character OpenGL display lists the first time it is drawn. Each frame the size is
 * recomputed from the camera distance, so the label keeps a fixed on-screen size. A second line of
 * link text can be shown above the comment and has its own pick name. SetCommentPosition places
 * and turns the label to face the current view, and the serialisable properties carry its state.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Xml.Serialization;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;

namespace caDiy3D
{
    /// <summary>
    /// Reports one vertex, and GetWorldVertex returns the arrow point for any index, so callers
    /// that snap to vertices go to the leader's end and not to the quad corners.
    /// </summary>
    public class _2xComment : _2xObject
    {
        /// <summary>
        /// Base ID of the glyph display lists made by TextOutline, one list per character index of
        /// m_CommentText, newline characters included; 0 means not built yet. Freeing them uses the
        /// current text length as the count, so the lists and the text must always be released
        /// together.
        /// </summary>
        uint m_ListText;
        /// <summary>
        /// Text extent in glyph units as reported by TextOutline; m_Size is this times the
        /// per-frame scale.
        /// </summary>
        PointF m_TextSize;
        /// <summary>
        /// Per-line glyph offsets filled by TextOutline; DrawComment moves to entry k after the
        /// k-th '\n', so it needs one entry per line.
        /// </summary>
        List<PointF> m_TextOffsets;


        string m_FontFamily;
        int m_FontSize;
        FontStyle m_FontStyle;
        /// <summary>
        /// End point of the leader line in world coordinates, separate from m_Location, which
        /// anchors the label.
        /// </summary>
        Vector3 m_ArrowPoint;

        int m_LinePattern;
        float m_LineWidth;
        Color4 m_LineColor;
        /// <summary>
        /// Temporary offset added only to the arrow end of the leader line while a move preview is
        /// shown; m_SnapVector moves the label end.
        /// </summary>
        protected Vector3 m_SnapVector2;

        /// <summary>
        /// Only eEndQube draws an end marker in DrawLine; any other value draws the bare line.
        /// </summary>
        ArrowType m_LineEndType;

        #region プロパティの宣言
        public int LinePattern
        {
            get { return m_LinePattern; }
            set { m_LinePattern = value; }
        }
        public float LineWidth
        {
            get { return m_LineWidth; }
            set { m_LineWidth = value; }
        }

        public Color4 LineColor
        {
            get { return m_LineColor; }
            set { m_LineColor = value; }
        }
        public Vector3 ArrowPoint
        {
            get { return m_ArrowPoint; }
            set { m_ArrowPoint = value; }
        }

        /// <summary>
        /// Setting the snap vector moves both leader ends by the same amount, so the whole comment
        /// previews as one piece; set SnapVector2 afterwards to offset only the arrow end.
        /// </summary>
        public override Vector3 SnapVector
        {
            get { return m_SnapVector; }
            set
            {
                m_SnapVector = value;
                m_SnapVector2 = value;
            }
        }

        [XmlIgnore]
        public Vector3 SnapVector2
        {
            get { return m_SnapVector2; }
            set { m_SnapVector2 = value; }
        }

        public ArrowType LineEndType
        {
            get { return m_LineEndType; }
            set { m_LineEndType = value; }
        }
        [XmlIgnore]
        public string FontFamily
        {
            get { return m_FontFamily; }
            set { m_FontFamily = value; }
        }

        [XmlIgnore]
        public FontStyle FontStyle
        {
            get { return m_FontStyle; }
            set { m_FontStyle = value; }
        }

        // Export 用
        [XmlElement("Size")]
        public override string SizeStr
        {
            get { return (VectorToStr(m_Size)); }
            set
            {
                // The value must be three comma-separated numbers, X, Y and Z, with a dot as the
                // decimal separator.
                m_Size = StrToVector(value);

                // The quad corners follow m_Size, so they are rebuilt as soon as a loaded size
                // arrives.
                SetCommentVertex();
            }
        }

        // Export 用
        [XmlElement("CutValue")]
        public override string CutValueStr
        {
            // Comments have no cut value, so export always writes the same placeholder and import
            // ignores what it reads.
            get { return "Non"; }
            set { ; }
        }

        // Export 用
        [XmlElement("CommentText")]
        public override string CommentText
        {
            get { return m_CommentText; }
            set
            {
                // The old lists must be freed before the text changes, because the count passed to
                // DeleteLists is the length of the text that built them. Zeroing the ID makes the
                // next Draw rebuild the glyphs for the new text.
                if (m_ListText != 0)
                {
                    GL.DeleteLists(m_ListText, (int)(m_CommentText.Length));
                }
                m_ListText = 0;
                m_CommentText = value;
            }
        }

        // デバックおよびログ出力用
        [XmlIgnore]
        public override int VertexCount { get { return (1); } }
        #endregion

        /// <summary>
        /// Ignores the index: the arrow point is the single vertex this object exposes (see
        /// VertexCount).
        /// </summary>
        public override Vector3 GetWorldVertex(int no)
        {
            return m_ArrowPoint;
        }

        /// <summary>
        /// Sets defaults: solid grey line of width 1, cube end marker, arrow at the origin,
        /// placeholder text, and no glyph lists until the first draw.
        /// </summary>
        public _2xComment()
        {
            m_ModelType = ModelType.eModelTypeComment;
            m_Primitive = new _2xPrimitive();
            m_TextMng = new _2xText();
            m_FontFamily = "Meiryo UI";
            m_FontSize = 12;
            m_FontStyle = FontStyle.Regular;
            m_CommentText = "Text";
            m_ListText = 0;
            m_LinePattern = 0; //実線
            m_LineWidth = 1.0f; //線幅
            m_LineColor = new Color4(0.2f, 0.2f, 0.2f, 1.0f); //灰色線
            m_ArrowPoint = new Vector3(0.0f, 0.0f, 0.0f);
            m_LineEndType = ArrowType.eEndQube;
            m_TextOffsets = new List<PointF>();

            m_AutoCalculation = false; // 切欠のない形状
            m_GuidanceFaceInfo = new List<FaceInfo>();
            m_GuidanceSize = new Vector3(0.0f, 0.0f, 0.0f);
            // SetGuidanceVertex reads m_Vertex[3], so the comment quad must be built first.
            SetCommentVertex();
            SetGuidanceVertex();
        }

        /// <summary>
        /// ファイナライズ
        /// </summary>
        public override void FinalizeGL()
        {
            // ディスプレイリストの削除
            if (m_ModelFaceListID > 0)
            {
                // Each cached face or edge list is freed and set to -1, so a later release does
                // not free it again.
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

            // Glyph lists span one ID per character of the current text.
            if (m_ListText != 0)
            {
                GL.DeleteLists(m_ListText, (int)(m_CommentText.Length));
            }
        }

        /// <summary>
        /// Copy constructor. The primitive and text helpers are shared with the source object, not
        /// duplicated. The glyph list ID starts at 0, so the copy builds its own display lists
        /// instead of sharing the source's.
        /// </summary>
        public _2xComment(_2xObject model) : base(model)
        {
            m_TextOffsets = new List<PointF>();

            _2xComment isModel = model as _2xComment;
            if (isModel != null)
            {
                // プロパティのコピー
                m_Primitive = isModel.m_Primitive;
                m_TextMng = isModel.m_TextMng;
                m_FontFamily = isModel.m_FontFamily;
                m_FontSize = isModel.m_FontSize;
                m_FontStyle = isModel.m_FontStyle;
                // The glyph list IDs belong to the source object, so they are not copied.
                m_ListText = 0;
                m_LinePattern = isModel.m_LinePattern;
                m_LineWidth = isModel.m_LineWidth;
                m_LineColor = isModel.m_LineColor;
                m_ArrowPoint = isModel.m_ArrowPoint;
                m_LineEndType = isModel.m_LineEndType;

                m_AutoCalculation = false; // 切欠のない形状

                m_HyperLink = isModel.HyperLink;
                m_GuidanceSize = isModel.GuidanceSize;
                m_GuidanceURL = isModel.GuidanceURL;
                m_HasGuidanceURL = isModel.HasGuidanceURL;
            }
            else
            {
                m_Primitive = new _2xPrimitive();
                m_TextMng = new _2xText();

                m_FontFamily = "Meiryo UI";
                m_FontSize = 12;
                m_FontStyle = FontStyle.Regular;
                m_ListText = 0;
                m_LinePattern = 0; //実線
                m_LineWidth = 1.0f; //線幅
                m_LineColor = new Color4(0.2f, 0.2f, 0.2f, 1.0f); //灰色線
                m_ArrowPoint = new Vector3(0.0f, 0.0f, 0.0f);
                m_LineEndType = ArrowType.eEndQube;

                m_AutoCalculation = false; // 切欠のない形状

                m_GuidanceSize = new Vector3(0.0f, 0.0f, 0.0f);
                m_GuidanceURL = "";
                m_HasGuidanceURL = false;
            }
        }

        /// <summary>
        /// Drops the line offsets and glyph lists so the next Draw or PreviewDraw rebuilds them
        /// through TextOutline, for example after a font or text change.
        /// </summary>
        public override void ResetText()
        {
            if (m_TextOffsets != null)
            {
                m_TextOffsets.Clear();
            }
            else
            {
                m_TextOffsets = new List<System.Drawing.PointF>();
            }

            // The lists are freed while m_CommentText still holds the text that built them,
            // because the count depends on it.
            if (m_ListText != 0)
            {
                GL.DeleteLists(m_ListText, (int)(m_CommentText.Length));
                m_ListText = 0;
            }
        }

        /// <summary>
        /// Rebuilds the label quad from m_Size and discards the cached face and edge display lists,
        /// which hold the old corners. Draw calls this every frame.
        /// </summary>
        protected void SetCommentVertex()
        {
            // Unit corners; the top sits at 1.1 so the quad is 10% taller than the text. Example:
            // size (2, 1) gives (0,0), (2,0), (2,1.1), (0,1.1).
            float[,] GlobalVertex = {
            {0, 0},    // 左下
            {1, 0},    // 右下
            {1, 1.1f},    // 右上
            {0, 1.1f}    // 左上
        };

            // The arrays are allocated once with four entries and reused on later calls.
            if (m_Vertex == null)
            {
                m_Vertex = new Vector3[GlobalVertex.GetLength(0)];
                m_WorldVertex = new Vector3[GlobalVertex.GetLength(0)];
            }
            for (int n = 0; n < GlobalVertex.GetLength(0); n++)
            {
                m_Vertex[n] = new Vector3(m_Size.X * GlobalVertex[n, 0], m_Size.Y * GlobalVertex[n, 1], 0.0f);
            }

            m_FaceInfo.Clear();
            // The same quad is listed in both windings, so it has a front face from either side.
            m_FaceInfo.Add(new FaceInfo(4, new int[] { 0, 1, 2, 3 }, false, -1, new int[] { 1, 1, 1, 1 }));  // 前面
            m_FaceInfo.Add(new FaceInfo(4, new int[] { 0, 3, 2, 1 }, false, -1, new int[] { 1, 1, 1, 1 }));  // 前面

            // ディスプレイリストの削除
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
        }
        //---------------------------------------------------------
        public override void LocationMove(OpenTK.Vector3 vect)
        {
            // The label and the arrow point move by the same vector, so the leader keeps its
            // shape. The bounding box is rebuilt with 0.1 of padding on each axis.
            m_Location += vect;
            m_ArrowPoint += vect;
            m_Obb.Set(m_Location, m_Quaternion, m_Size + new OpenTK.Vector3(0.1f, 0.1f, 0.1f), false);

            // 移動サンプル表示の原点も同じ移動量で移動させる。
            m_SnapVector = Vector3.Zero;
            // The move is now part of the stored positions, so the preview offsets go back to
            // zero; otherwise the move would be counted twice.
            m_SnapVector2 = Vector3.Zero;

        }
        // コメントの基準形状には何も変更しない。コピー時は Callback がないため代替措置
        public override void SetLengthExec(float length, int mode)
        {
            // Does nothing, so a length change never reshapes the comment.
            ;
        }

        /// <summary>
        /// Builds the pick quad for the link text on top of the comment quad, starting at its
        /// top-left corner m_Vertex[3] and rising 1.5 times the link height. Example: top-left (0,
        /// 1.1) and guidance size (3, 0.4) give (0,1.1), (3,1.1), (3,1.7), (0,1.7).
        /// </summary>
        private void SetGuidanceVertex()
        {
            if (m_GuidanceVertex == null)
            {
                m_GuidanceVertex = new Vector3[4];
            }

            //--------------
            //
            //   0  3
            //
            //   1  2
            //--------------
            m_GuidanceVertex[0].X = m_Vertex[3].X;
            m_GuidanceVertex[0].Y = m_Vertex[3].Y;
            // The right edge uses m_GuidanceSize.X directly; this matches the left edge because
            // SetCommentVertex always puts m_Vertex[3].X at 0.
            m_GuidanceVertex[1].X = m_GuidanceSize.X;
            m_GuidanceVertex[1].Y = m_Vertex[3].Y;
            m_GuidanceVertex[2].X = m_GuidanceSize.X;
            m_GuidanceVertex[2].Y = m_Vertex[3].Y + (m_GuidanceSize.Y * 1.5f);
            m_GuidanceVertex[3].X = m_Vertex[3].X;
            m_GuidanceVertex[3].Y = m_Vertex[3].Y + (m_GuidanceSize.Y * 1.5f);

            // Both windings again, so the link area can be picked from either side.
            m_GuidanceFaceInfo.Clear();
            m_GuidanceFaceInfo.Add(new FaceInfo(4, new int[] { 0, 1, 2, 3 }, false, -1, new int[] { 1, 1, 1, 1 }));  // 前面
            m_GuidanceFaceInfo.Add(new FaceInfo(4, new int[] { 0, 3, 2, 1 }, false, -1, new int[] { 1, 1, 1, 1 }));  // 前面
        }
        //--------------------
        public override void Draw(ModelDrawMode DrawMode, ModelDrawOperation eDrawOperation, _2xCamera camera, bool OmitMode,
            Color4 LayerColor = new Color4(), bool PaintModeFlg = false)
        {
            // Shadow なら無視
            if (DrawMode == ModelDrawMode.eDrawShadow)
            {
                // Comments cast no shadow.
                return;
            }

            // The rotation is used both for the facing test and as the model transform.
            Matrix4 mat = Matrix4.CreateFromQuaternion(m_Quaternion);

            // ビットの2D描画は隠面処理を行っているので向きの判定を行う
            if ((m_DimensionDrawBillboard == false) &&
                (m_Selected == false) &&
                (m_Hot == false) &&
                (eDrawOperation == ModelDrawOperation.eOperationDraw)
                )
            {
                // The rotation matrix has no translation, so transforming +Z as a position gives
                // the label's facing direction. A label seen from behind is skipped, except when
                // it is a billboard, selected, hot, or drawn for picking.
                Vector3 dirVec = Vector3.TransformPosition(Vector3.UnitZ, mat);
                if (Object2DFaceView(dirVec, camera) == false)
                {
                    return;
                }
            }

            // Builds the glyph lists lazily. The Font exists only for this call and is disposed
            // right after.
            if (m_ListText == 0)
            {
                using (Font font = new Font(m_FontFamily, m_FontSize, m_FontStyle))
                {
                    m_TextMng.TextOutline(m_CommentText, font, ref m_TextSize, ref m_TextOffsets, out m_ListText);
                }
            }

            // 簡易図面時の拡大率縮小率を求める
            float size_value = GetCameraFixedSize(m_Location, new Vector3(0.0f, 0.0f, 0.0f), camera);
            // Scale that keeps the text a fixed size on screen. Example: draw rate 1 and camera
            // factor 5 give 1.0, so text of size (40, 12) gives m_Size (40, 12).
            float text_size = m_DimensionDrawRate * 0.2f * size_value;
            m_Size.X = m_TextSize.X * text_size;
            m_Size.Y = m_TextSize.Y * text_size;
            m_Size.Z = 0.0f;
            // The quad is rebuilt from the new size each frame, because the camera factor changes
            // with the view.
            SetCommentVertex();

            GL.PushMatrix();

            // Everything up to the PopMatrix is in the label's local frame: translated to its
            // position, then rotated.
            GL.Translate(VirtualLocation);
            GL.MultMatrix(ref mat);

            float[] aColor = { m_Ambient, m_Ambient, m_Ambient, 1 };
            float[] sColor = { m_Specular, m_Specular, m_Specular, 1 };
            GL.Material(MaterialFace.Front, MaterialParameter.Ambient, aColor);
            GL.Material(MaterialFace.Front, MaterialParameter.Specular, sColor);
            GL.Material(MaterialFace.Front, MaterialParameter.Emission, m_Highlight);
            // Selected shows red and hovered shows light blue, both at half alpha. Hovering over
            // the link part keeps the normal colour.
            if (m_Selected)
            {
                float[] diffuse = { 1.0f, 0.0f, 0.0f, 0.5f };
                GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, diffuse);
            }
            else if (m_Hot && (m_GuidanceHot == false))
            {
                float[] diffuse = { 0.5f, 0.5f, 1.0f, 0.5f };
                GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, diffuse);
            }
            else
            {
                GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, m_Diffuse);
            }
            
            // 簡易図面のビルボード
            if (m_DimensionDrawBillboard)
            {
                // Multiplying by the inverse cancels the label's own rotation. The camera
                // rotations then turn the text to face the viewer.
                Matrix4 mat3 = Matrix4.CreateFromQuaternion(m_Quaternion).Inverted();
                GL.MultMatrix(ref mat3);

                GL.Rotate(camera.theta, new Vector3d(0.0f, 1.0f, 0.0f));
                GL.Rotate(camera.phai, new Vector3d(-1.0f, 0.0f, 0.0f));
            }

            // 配置モデルのドラッグ中はラインのみ表示
            if ((m_Hot)&&
                (eDrawOperation != ModelDrawOperation.eOperationSelect))
            {
                // While hovered, outside the picking pass, the quad outline is drawn unlit in red
                // when selected and blue otherwise.
                GL.Disable(EnableCap.Lighting);

                if (m_Selected)
                {
                    GL.Color4(1.0f, 0.1f, 0.1f, 1.0f);
                }
                else
                {
                    GL.Color4(0.1f, 0.1f, 1.0f, 1.0f);
                }

                // 太いラインを一度書く
                if (DrawMode != ModelDrawMode.eDrawOutLine)
                {
                    if ((m_Hot) && (m_GuidanceHot == false))
                    {
                        // A thicker outline shows the comment body is hovered; outline draw mode
                        // keeps whatever width is already set.
                        GL.LineWidth(2.0f);
                    }
                    else
                    {
                        GL.LineWidth(1.0f);
                    }
                }
                if (m_GuidanceHot == false)
                {
                    DrawEdge(true, ref m_Vertex, m_FaceInfo);
                }

                GL.Enable(EnableCap.Lighting);
            }

            // 選択オブジェクトを描画
            if (eDrawOperation == ModelDrawOperation.eOperationSelect)
            {
                // Pick names: m_TagID names the object, m_TagID + 1 the comment body, and m_TagID
                // + 2 the link area, which is pushed only when a link exists.
                GL.PushName(m_TagID);
                GL.PushName(m_TagID + 1); // コメント本体
                DrawFaceSelect();
                GL.PopName();
                if (m_HasGuidanceURL)
                {
                    GL.PushName(m_TagID + 2); // URL側
                    DrawGuidanceFaceSelect();
                    GL.PopName();
                }
                GL.PopName();
            }
            else
            {
                if (m_Selected || (m_Hot && (m_GuidanceHot == false)))
                {
                    DrawFace(DrawMode, ref m_Vertex, m_FaceInfo);
                    DrawEdge(true, ref m_Vertex, m_FaceInfo);
                }
                DrawComment(camera, text_size);
            }

            // The leader line is drawn after the local frame is popped, because its end points are
            // world coordinates.
            GL.PopMatrix();

            if (eDrawOperation == ModelDrawOperation.eOperationSelect)
            {
                // 選択オブジェクトはラインごとに選択して線を引く
                GL.PushName(m_TagID);
                // During picking the line is pushed only under the object's own name, so a hit on
                // it selects the whole comment.
                DrawLine(camera);
                GL.PopName();
            }
            else
            {
                DrawLine(camera);
            }

        }

        
        /// <summary>
        /// Draws the underline and the text in the label's local frame. The text is drawn in glyph
        /// units scaled by text_size and switches the line offset at each '\n'. The link text
        /// follows when a link exists.
        /// </summary>
        private void DrawComment(_2xCamera camera, float text_size)
        {
            int count = 0;

            GL.Disable(EnableCap.Lighting);

            // The underline uses the comment's own line width, colour and dash pattern.
            GL.LineWidth(m_LineWidth);
            GL.Color4(m_LineColor);
            GL.Enable(EnableCap.LineStipple);
            GL.LineStipple(1, GetLinePattern(m_LinePattern));

            // The underline runs along y = 0 for the full scaled text width m_Size.X.
            GL.Begin(PrimitiveType.Lines);
            GL.Vertex3(new Vector3(0.0f, 0.0f, 0.0f));
            GL.Vertex3(new Vector3(m_Size.X, 0.0f, 0.0f));
            GL.End();
            GL.Disable(EnableCap.LineStipple);
            // Culling is off so the glyphs show from both sides; it is switched back on below.
            GL.Disable(EnableCap.CullFace);

            GL.PushMatrix();
            GL.Scale(text_size, text_size, text_size);
            // Glyph units are scaled by text_size, so offsets from TextOutline apply directly. The
            // 0.01 in z lifts the text just in front of the quad.
            GL.Translate(m_TextOffsets[count].X, m_TextOffsets[count].Y, 0.01f);
            for (int n = 0; n < m_CommentText.Length; n++)
            {
                if ((m_CommentText[n] == '\r') ||
                    (m_CommentText[n] == '\n'))
                {
                    if (m_CommentText[n] == '\n')
                    {
                        // The current line's offset is undone before the next line's offset is
                        // applied, so offsets stay relative to the line start and do not add up.
                        GL.Translate(-m_TextOffsets[count].X, -m_TextOffsets[count].Y, 0.0f);

                        count++;

                        GL.Translate(m_TextOffsets[count].X, m_TextOffsets[count].Y, 0.0f);
                    }
                    continue;
                }
                GL.CallList(m_ListText + (uint)n);
            }
            GL.PopMatrix();
            
            // When highlighted, the text is drawn a second time 0.01 behind the quad plane.
            if (m_Selected || (m_Hot && (m_GuidanceHot == false)))
            {
                count = 0;

                GL.PushMatrix();
                GL.Scale(text_size, text_size, text_size);
                GL.Translate(0.0f, m_TextOffsets[count].Y, -0.01f);
                for (int n = 0; n < m_CommentText.Length; n++)
                {
                    if ((m_CommentText[n] == '\r') ||
                        (m_CommentText[n] == '\n'))
                    {
                        if (m_CommentText[n] == '\n')
                        {
                            GL.Translate(-m_TextOffsets[count].X, -m_TextOffsets[count].Y, 0.0f);

                            count++;

                            GL.Translate(m_TextOffsets[count].X, m_TextOffsets[count].Y, 0.0f);
                        }
                        continue;
                    }
                    GL.CallList(m_ListText + (uint)n);
                }
                GL.PopMatrix();
            }
            // Restores the culling and lighting state that DrawComment turned off.
            GL.Enable(EnableCap.CullFace);
            GL.Enable(EnableCap.Lighting);

            // URLがある場合は描画
            if (m_HasGuidanceURL)
            {
                // The link text sits above the comment and shares its scale.
                DrawGuidanceComment(text_size);
            }
        }

        /// <summary>
        /// Draws the link label in a fixed blue. It resizes the link pick quad from the link's text
        /// size times the current scale. It is underlined only when the link part is hovered, and
        /// uses the hovered glyph lists in that state.
        /// </summary>
        private void DrawGuidanceComment(float text_size)
        {
            // Cyan -> dark Blue
            Color4 color = new Color4(0.0f, 0.2f, 0.8f, 1.0f);
            int count = 0;

            // The pick quad must be updated here, because the scale changes per frame and
            // DrawGuidanceFaceSelect reads these vertices.
            m_GuidanceSize.X = m_HyperLink.CommentTextSize.X * text_size;
            m_GuidanceSize.Y = m_HyperLink.CommentTextSize.Y * text_size;
            m_GuidanceSize.Z = 0.0f;
            SetGuidanceVertex();

            GL.Disable(EnableCap.Lighting);

            GL.LineWidth(2.0f);
            GL.Color4(color);
            GL.Disable(EnableCap.CullFace);

            GL.PushMatrix();
            GL.Scale(text_size, text_size, text_size);
            // Moving one glyph unit up in y puts the link above the first comment line; the 0.01
            // in z keeps it in front of the body.
            GL.Translate(m_TextOffsets[count].X,
                m_TextOffsets[count].Y + 1.0f,
                0.01f); // Comment 本体より少し手前を描く

            GL.Enable(EnableCap.LineStipple);
            GL.LineStipple(1, GetLinePattern(m_LinePattern));
            // The underline appears only on hover, so the link looks like a link when the pointer
            // is over it.
            if (m_GuidanceHot)
            {
                GL.Begin(PrimitiveType.Lines);
                GL.Vertex3(new Vector3(0.0f, 0.0f, 0.0f));
                GL.Vertex3(new Vector3(m_HyperLink.CommentTextSize.X, 0.0f, 0.0f));
                GL.End();
            }
            GL.Disable(EnableCap.LineStipple);

            // ガイダンスの文字
            for (int i = 0; i < m_HyperLink.TextLength; i++)
            {
                // The hovered and normal glyph sets are separate list bases, indexed by the same
                // character position.
                if (m_GuidanceHot)
                {
                    GL.CallList(m_HyperLink.CommentHotListText + (uint)i);
                }
                else
                {
                    GL.CallList(m_HyperLink.CommentListText + (uint)i);
                }
            }

            GL.PopMatrix();

            GL.Enable(EnableCap.CullFace);
            GL.Enable(EnableCap.Lighting);
        }

        /// <summary>
        /// Draws the leader from the label anchor to the arrow point in world coordinates,
        /// including any preview offsets. With eEndQube it also draws a cube at the arrow end.
        /// </summary>
        private void DrawLine(_2xCamera camera)
        {
            // 簡易図面時の拡大率縮小率を求める
            float size_value = GetCameraFixedSize(m_ArrowPoint, new Vector3(0.0f, 0.0f, 0.0f), camera);
            // The scale is taken at the arrow point, so the cube keeps a fixed screen size there
            // even when the label is at a different distance.
            float text_size = m_DimensionDrawRate * 0.2f * size_value;

            GL.PushMatrix();
            GL.Disable(EnableCap.Lighting);

            GL.LineWidth(m_LineWidth);
            GL.Color4(m_LineColor);
            GL.Enable(EnableCap.LineStipple);
            GL.LineStipple(1, GetLinePattern(m_LinePattern));

            GL.Begin(PrimitiveType.Lines);
            // Snap offsets are added here, so a move preview shifts the line without changing the
            // stored positions.
            GL.Vertex3(m_Location + m_SnapVector);
            GL.Vertex3(m_ArrowPoint + m_SnapVector2);
            GL.End();

            GL.Disable(EnableCap.LineStipple);
            GL.Enable(EnableCap.Lighting);
            GL.PopMatrix();

            // The cube sits on the offset arrow end and is scaled like the text.
            if (m_LineEndType == ArrowType.eEndQube)
            {
                GL.PushMatrix();
                GL.Disable(EnableCap.Lighting);
                //---------------------------------------------------------
                GL.Translate(m_ArrowPoint + m_SnapVector2);
                GL.Scale(text_size, text_size, text_size);
                m_Primitive.DrawModelCube();
                GL.Enable(EnableCap.Lighting);
                GL.PopMatrix();
            }
        }

        /// <summary>
        /// Draws the comment as a placement preview: it skips the facing test, picking and
        /// highlight, and uses a faint blue diffuse. The glyph lists are built lazily as in Draw.
        /// </summary>
        public void PreviewDraw(_2xCamera camera)
        {
            if (m_ListText == 0)
            {
                using (Font font = new Font(m_FontFamily, m_FontSize, m_FontStyle))
                {
                    m_TextMng.TextOutline(m_CommentText, font, ref m_TextSize, ref m_TextOffsets, out m_ListText);
                }
            }

            // 簡易図面時の拡大率縮小率を求める
            float size_value = GetCameraFixedSize(m_Location, new Vector3(0.0f, 0.0f, 0.0f), camera);
            float text_size = m_DimensionDrawRate * 0.2f * size_value;
            // Only m_Size is updated here. The quad corners are not rebuilt, because the preview
            // draws no quad.
            m_Size.X = m_TextSize.X * text_size;
            m_Size.Y = m_TextSize.Y * text_size;
            m_Size.Z = 0.0f;

            GL.PushMatrix();

            GL.Translate(VirtualLocation);
            Matrix4 mat = new Matrix4();
            mat = Matrix4.CreateFromQuaternion(m_Quaternion);
            GL.MultMatrix(ref mat);

            float[] aColor = { m_Ambient, m_Ambient, m_Ambient, 1 };
            float[] sColor = { m_Specular, m_Specular, m_Specular, 1 };
            GL.Material(MaterialFace.Front, MaterialParameter.Ambient, aColor);
            GL.Material(MaterialFace.Front, MaterialParameter.Specular, sColor);
            GL.Material(MaterialFace.Front, MaterialParameter.Emission, m_Highlight);
            GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, new float[] { 0.5f, 0.5f, 1.0f, 0.2f });

            // The quad is never drawn here, so the preview shows only the underline, the text and
            // the leader line.
            DrawComment(camera, text_size);
            GL.PopMatrix();

            DrawLine(camera);
        }

        /// <summary>
        /// Draws the link quad for picking; each four-sided face is split into the triangles 0-1-2
        /// and 2-3-0, with the normal taken from the first three corners.
        /// </summary>
        private void DrawGuidanceFaceSelect()
        {
            GL.Begin(PrimitiveType.Triangles);
            foreach (FaceInfo fInfo in m_GuidanceFaceInfo)
            {
                GL.Normal3(_2xMath.GetNormal(m_GuidanceVertex[fInfo.indices[0]], m_GuidanceVertex[fInfo.indices[1]], m_GuidanceVertex[fInfo.indices[2]]));
                GL.Vertex3(m_GuidanceVertex[fInfo.indices[0]]);
                GL.Vertex3(m_GuidanceVertex[fInfo.indices[1]]);
                GL.Vertex3(m_GuidanceVertex[fInfo.indices[2]]);
                if (fInfo.nVertex > 3)
                {
                    GL.Vertex3(m_GuidanceVertex[fInfo.indices[2]]);
                    GL.Vertex3(m_GuidanceVertex[fInfo.indices[3]]);
                    GL.Vertex3(m_GuidanceVertex[fInfo.indices[0]]);
                }
            }
            GL.End();
        }

        //-------------------------------------
        public void SetCommentPosition(_2xCamera camera, Vector3 pos, Vector3 vertexCommentLocation3D)
        {
            // Places the label next to the picked point pos and turns it to face the current view.
            // It then sets the arrow point to pos, so the leader runs from the label to the pick.
            Vector3 vertex = new Vector3(0.0f, 0.0f, 0.0f);
            Quaternion quaternion; // view に合わせる
            // Each fixed view moves the anchor 0.05 along every axis from pos. The signs depend on
            // the view and on which corner of the face the label sits at.
            switch (camera.viewMode)
            {
                //  [FaceINFO] Top面
                //  0    3
                //  1    2
                case ViewMode.eViewTop:
                    m_Location = new Vector3(pos.X + 0.05f, pos.Y + 0.05f, pos.Z - 0.05f); // 0
                    // 4.7123889803846898576939650749193 is 3π/2, so a quarter turn about X lays
                    // the label flat in the top view. The axis is then switched to Y for the turn
                    // that follows.
                    vertex.X = 1.0f; m_Quaternion = Quaternion.FromAxisAngle(vertex, 4.7123889803846898576939650749193f); vertex.X = 0.0f; vertex.Y = 1.0f;
                    // Camera theta is sorted into quarter ranges: 45–135 adds a quarter turn about
                    // Y, 135–225 a half turn, and 225–315 three quarters. Below 45 or from 315 up,
                    // there is no extra turn. Example: theta 180 turns by π and uses anchor
                    // (-0.05, +0.05, +0.05).
                    if ((camera.theta >= 45) && (camera.theta < 135))
                    {
                        m_Location = new Vector3(pos.X - 0.05f, pos.Y + 0.05f, pos.Z - 0.05f); // 3
                        quaternion = Quaternion.FromAxisAngle(vertex, MathHelper.PiOver2); m_Quaternion = quaternion * m_Quaternion;
                    }
                    else if ((camera.theta >= 135) && (camera.theta < 225))
                    {
                        m_Location = new Vector3(pos.X - 0.05f, pos.Y + 0.05f, pos.Z + 0.05f); // 2
                        quaternion = Quaternion.FromAxisAngle(vertex, MathHelper.Pi); m_Quaternion = quaternion * m_Quaternion;
                    }
                    else if ((camera.theta >= 225) && (camera.theta < 315))
                    {
                        m_Location = new Vector3(pos.X + 0.05f, pos.Y + 0.05f, pos.Z + 0.05f); // 1
                        quaternion = Quaternion.FromAxisAngle(vertex, 4.7123889803846898576939650749193f); m_Quaternion = quaternion * m_Quaternion;
                    }
                    break;

                //  [FaceINFO] Bottom面
                //  0    3
                //  1    2
                // 一時期起動時に Top面で回転することがあったため、向きは Topと逆
                case ViewMode.eViewBottom:
                    // Bottom view tilts the other way, π/2 about X, with the same theta ranges
                    // deciding the extra Y turn.
                    m_Location = new Vector3(pos.X + 0.05f, pos.Y - 0.05f, pos.Z + 0.05f); // 0
                    vertex.X = 1.0f; m_Quaternion = Quaternion.FromAxisAngle(vertex, MathHelper.PiOver2); vertex.X = 0.0f; vertex.Y = 1.0f;
                    if ((camera.theta >= 45) && (camera.theta < 135))
                    {
                        m_Location = new Vector3(pos.X + 0.05f, pos.Y - 0.05f, pos.Z - 0.05f); // 3
                        quaternion = Quaternion.FromAxisAngle(vertex, MathHelper.PiOver2); m_Quaternion = quaternion * m_Quaternion;
                    }
                    else if ((camera.theta >= 135) && (camera.theta < 225))
                    {
                        m_Location = new Vector3(pos.X - 0.05f, pos.Y - 0.05f, pos.Z - 0.05f); // 2
                        quaternion = Quaternion.FromAxisAngle(vertex, MathHelper.Pi); m_Quaternion = quaternion * m_Quaternion;
                    }
                    else if ((camera.theta >= 225) && (camera.theta < 315))
                    {
                        m_Location = new Vector3(pos.X - 0.05f, pos.Y - 0.05f, pos.Z + 0.05f); // 1
                        quaternion = Quaternion.FromAxisAngle(vertex, 4.7123889803846898576939650749193f); m_Quaternion = quaternion * m_Quaternion;
                    }
                    break;

                //  [FaceINFO] Left面
                //  3    0
                //  2    1
                case ViewMode.eViewLeft:
                    m_Location = new Vector3(pos.X - 0.05f, pos.Y + 0.05f, pos.Z + 0.05f); // 3
                    // Left and right views turn the label about Y by 3π/2 and π/2.
                    vertex.Y = 1.0f; m_Quaternion = Quaternion.FromAxisAngle(vertex, 4.7123889803846898576939650749193f);
                    break;

                //  [FaceINFO] Right面
                //  3    0
                //  2    1
                case ViewMode.eViewRight:
                    m_Location = new Vector3(pos.X + 0.05f, pos.Y + 0.05f, pos.Z - 0.05f); // 3
                    vertex.Y = 1.0f; m_Quaternion = Quaternion.FromAxisAngle(vertex, MathHelper.PiOver2);
                    break;

                //  [FaceINFO] Front面
                //  3    0
                //  2    1
                case ViewMode.eViewFront:
                    // Front view sets no rotation, so m_Quaternion keeps whatever value it had
                    // before.
                    m_Location = new Vector3(pos.X + 0.05f, pos.Y + 0.05f, pos.Z + 0.05f); // 0
                    break;

                //  [FaceINFO] Back面
                //  0    3
                //  1    2
                case ViewMode.eViewBack:
                    m_Location = new Vector3(pos.X - 0.05f, pos.Y + 0.05f, pos.Z - 0.05f); // 0
                    // Back view turns the label half a turn about Y, so its front faces the
                    // camera.
                    vertex.Y = 1.0f; m_Quaternion = Quaternion.FromAxisAngle(vertex, MathHelper.Pi);
                    break;
                default:
                    // Any other view places the label at the given 3D location and leaves the
                    // rotation unchanged.
                    m_Location = vertexCommentLocation3D;
                    break;
            }
            // The arrow always ends at the picked point, whatever the view.
            m_ArrowPoint = pos;
        }
    }
}
