using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Xml.Serialization;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using PixelFormat = System.Drawing.Imaging.PixelFormat;

namespace caDiy3D
{
    /// <summary>
    /// 面に貼る画像または文字の板（XZ 平面、Size.X × Size.Z）。画像は Base64 で持ち、文字は
    /// フォント指定からビットマップにして、どちらもテクスチャとして上面に描く。
    /// AspectRatio は 奥行(Z) / 幅(X)。
    /// </summary>
    public class _2xPicture : _2xObject
    {
        bool m_ImageMode;
        string m_ImagePath;
        string m_ImageBase64;
        int m_ImageBase64ID;
        float m_AspectRatio;
        bool m_AspectRatioFixed;
        bool m_FrameVisibled;
        string m_FontFamily;
        int m_FontSize;
        FontStyle m_FontStyle;
        Color m_ForeColor;
        Color m_BackColor;
        bool m_BackColorMode;
        // テクスチャを作り直す必要があるか（次の描画で CreateTextTexture する）
        bool m_TextureChange;
        int m_PictureTextureID;

        #region プロパティの宣言
        public bool ImageMode { get { return m_ImageMode; } set { m_ImageMode = value; } }
        public string ImagePath { get { return m_ImagePath; } set { m_ImagePath = value; } }
        public string ImageBase64 { get { return m_ImageBase64; } set { m_ImageBase64 = value; } }
        public int ImageBase64ID { get { return m_ImageBase64ID; } set { m_ImageBase64ID = value; } }
        public float AspectRatio { get { return m_AspectRatio; } set { m_AspectRatio = value; } }
        public bool AspectRatioFixed { get { return m_AspectRatioFixed; } set { m_AspectRatioFixed = value; } }
        public bool FrameVisibled { get { return m_FrameVisibled; } set { m_FrameVisibled = value; } }
        public string FontFamily { get { return m_FontFamily; } set { m_FontFamily = value; } }
        public int FontSize { get { return m_FontSize; } set { m_FontSize = value; } }
        public FontStyle FontStyle { get { return m_FontStyle; } set { m_FontStyle = value; } }
        public bool BackColorMode { get { return m_BackColorMode; } set { m_BackColorMode = value; } }

        [XmlIgnore]
        public Color ForeColor { get { return m_ForeColor; } set { m_ForeColor = value; } }
        [XmlIgnore]
        public Color BackColor { get { return m_BackColor; } set { m_BackColor = value; } }

        // 保存用（ARGB）
        [XmlElement("ForeColor")]
        public int ForeColorArgb { get { return m_ForeColor.ToArgb(); } set { m_ForeColor = Color.FromArgb(value); } }
        [XmlElement("BackColor")]
        public int BackColorArgb { get { return m_BackColor.ToArgb(); } set { m_BackColor = Color.FromArgb(value); } }

        [XmlIgnore]
        public bool TextureChange { get { return m_TextureChange; } set { m_TextureChange = value; } }

        [XmlElement("CommentText")]
        public override string CommentText
        {
            get { return m_CommentText; }
            set
            {
                m_CommentText = value;
                // Any text change forces the texture to be rebuilt, even in image mode.
                m_TextureChange = true;
            }
        }
        #endregion

        public _2xPicture()
        {
            m_ModelType = ModelType.eModelTypePicture;
            m_Primitive = new _2xPrimitive();
            m_TextMng = new _2xText();
            m_ImageMode = true;
            m_ImagePath = "";
            m_ImageBase64 = "";
            m_AspectRatio = 1.0f;
            m_FontFamily = "Meiryo UI";
            m_FontSize = 60;
            m_FontStyle = FontStyle.Regular;
            m_ForeColor = Color.Black;
            m_BackColor = Color.White;
            m_CommentText = "Text";
            m_TextureChange = true;
            m_AutoCalculation = false; // 切欠のない形状
            // A 0.3 × 0.3 plate that is 0.001 thick in Y.
            m_Size = new Vector3(0.3f, 0.001f, 0.3f);
            SetSquareVertex(m_Size, ref m_Vertex);
        }

        public _2xPicture(_2xObject model) : base(model)
        {
            m_Primitive = new _2xPrimitive();
            m_TextMng = new _2xText();
            m_TextureChange = true;
            m_AutoCalculation = false;
            _2xPicture picture = model as _2xPicture;
            // When the source is not a picture, base state is copied but picture settings get
            // defaults, and m_HyperLink is not taken over.
            if (picture == null)
            {
                m_ImageMode = true;
                m_ImagePath = "";
                m_ImageBase64 = "";
                m_AspectRatio = 1.0f;
                m_FontFamily = "Meiryo UI";
                m_FontSize = 60;
                m_ForeColor = Color.Black;
                m_BackColor = Color.White;
                return;
            }
            // テクスチャはコピー先で作り直す（元のテクスチャは共有しない）
            m_ImageMode = picture.m_ImageMode;
            m_ImagePath = picture.m_ImagePath;
            m_ImageBase64 = picture.m_ImageBase64;
            m_ImageBase64ID = picture.m_ImageBase64ID;
            m_AspectRatio = picture.m_AspectRatio;
            m_AspectRatioFixed = picture.m_AspectRatioFixed;
            m_FrameVisibled = picture.m_FrameVisibled;
            m_FontFamily = picture.m_FontFamily;
            m_FontSize = picture.m_FontSize;
            m_FontStyle = picture.m_FontStyle;
            m_ForeColor = picture.m_ForeColor;
            m_BackColor = picture.m_BackColor;
            m_BackColorMode = picture.m_BackColorMode;
            m_HyperLink = picture.m_HyperLink;
        }

        /// <summary>
        /// 画像の縦横比を固定しているときは、幅(0,1)か奥行(2,3)を変えるともう一方も比率に合わせる。
        /// </summary>
        public override void SetLengthExec(float length, int mode)
        {
            base.SetLengthExec(length, mode);
            // A ratio of zero or less is ignored, so the division below never sees zero.
            if (!m_ImageMode || !m_AspectRatioFixed || m_AspectRatio <= 0.0f)
            {
                return;
            }
            if (mode == 0 || mode == 1)
            {
                // Calling base, not this, so there is no recursion. With a ratio of 0.75, setting
                // the width to 0.4 makes the depth 0.3.
                base.SetLengthExec(m_Size.X * m_AspectRatio, 2);
            }
            else if (mode == 2 || mode == 3)
            {
                // With a ratio of 0.75, setting the depth to 0.3 makes the width 0.4.
                base.SetLengthExec(m_Size.Z / m_AspectRatio, 0);
            }
        }

        public override void ResetText()
        {
            m_TextureChange = true;
        }

        public override void FinalizeGL()
        {
            base.FinalizeGL();
            // An ID of 0 means no texture is held.
            if (m_PictureTextureID > 0)
            {
                GL.DeleteTexture(m_PictureTextureID);
                m_PictureTextureID = 0;
            }
        }

        /// <summary>
        /// ImagePath があれば読み込んで ImageBase64 に入れ、縦横比を画像に合わせる。読めないときは ImageBase64 のまま。
        /// </summary>
        private void LoadImage()
        {
            if (!string.IsNullOrEmpty(m_ImagePath))
            {
                try
                {
                    // Every rebuild re-reads the file, so the stored Base64 follows the current
                    // file contents.
                    m_ImageBase64 = Convert.ToBase64String(File.ReadAllBytes(m_ImagePath));
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException || ex is NotSupportedException)
                {
                    // 元の画像ファイルが無い（別の PC で開いた等）ときは図面に保存された画像を使う
                }
            }
            using (Bitmap bmp = CreateImageBitmap())
            {
                if (bmp != null)
                {
                    // Height / width, so an 800 × 600 image gives 0.75 (depth / width).
                    m_AspectRatio = (float)bmp.Height / bmp.Width;
                }
            }
        }

        // ImageBase64 の画像。無い・壊れているときは null
        private Bitmap CreateImageBitmap()
        {
            if (string.IsNullOrEmpty(m_ImageBase64))
            {
                return null;
            }
            try
            {
                using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(m_ImageBase64)))
                {
                    return new Bitmap(ms);
                }
            }
            catch (Exception ex) when (ex is FormatException || ex is ArgumentException)
            {
                return null;
            }
        }

        /// <summary>
        /// 画像モードは画像、文字モードは CommentText をフォント・色で描いたものをテクスチャにする（GL コンテキストが必要）。
        /// </summary>
        public void CreateTextTexture()
        {
            Bitmap bmp;
            if (m_ImageMode)
            {
                LoadImage();
                bmp = CreateImageBitmap();
            }
            else
            {
                using (Font font = new Font(m_FontFamily, m_FontSize, m_FontStyle))
                {
                    // The background stays transparent unless BackColorMode is on.
                    Color back = m_BackColorMode ? m_BackColor : Color.Transparent;
                    m_TextMng.CreateTextTexture(m_CommentText, font, out bmp, m_ForeColor, back, back, new System.Windows.Point(1.0, 1.0), 5);
                }
            }
            // The old texture is deleted even when no new bitmap was made. The quad is then drawn
            // untextured, in plain white × alpha.
            if (m_PictureTextureID > 0)
            {
                GL.DeleteTexture(m_PictureTextureID);
                m_PictureTextureID = 0;
            }
            if (bmp != null)
            {
                using (bmp)
                {
                    m_PictureTextureID = GL.GenTexture();
                    GL.BindTexture(TextureTarget.Texture2D, m_PictureTextureID);
                    // Locking as Format32bppArgb converts any source format to B, G, R, A bytes,
                    // matching the Bgra upload.
                    BitmapData data = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                    GL.TexImage2D(TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba, data.Width, data.Height, 0,
                        OpenTK.Graphics.OpenGL.PixelFormat.Bgra, PixelType.UnsignedByte, data.Scan0);
                    bmp.UnlockBits(data);
                    GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMinFilter.Linear);
                    GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)TextureMagFilter.Linear);
                    GL.BindTexture(TextureTarget.Texture2D, 0);
                }
            }
            // Cleared even when no bitmap was made, so a bad image is not retried every frame
            // until something sets the flag again.
            m_TextureChange = false;
        }

        public override void Draw(ModelDrawMode DrawMode, ModelDrawOperation eDrawOperation, _2xCamera camera, bool OmitMode,
            Color4 LayerColor = new Color4(), bool PaintModeFlg = false)
        {
            // Shadow なら無視
            if (DrawMode == ModelDrawMode.eDrawShadow)
            {
                return;
            }
            if (m_TextureChange)
            {
                // Needs the GL context current, which Draw runs within.
                CreateTextTexture();
            }
            GL.PushMatrix();
            GL.Translate(VirtualLocation);
            Matrix4 mat = Matrix4.CreateFromQuaternion(m_Quaternion);
            GL.MultMatrix(ref mat);
            if (eDrawOperation == ModelDrawOperation.eOperationSelect)
            {
                // m_TagID + 1 が画像、m_TagID + 2 がリンクの文字（選択処理で区別する）
                GL.PushName(m_TagID);
                GL.PushName(m_TagID + 1);
                DrawFaceSelect();
                GL.PopName();
                if (m_HasGuidanceURL && m_HyperLink != null)
                {
                    GL.PushName(m_TagID + 2);
                    DrawGuidance(true);
                    GL.PopName();
                }
                GL.PopName();
            }
            else
            {
                DrawPicture(1.0f);
                if (m_HasGuidanceURL && m_HyperLink != null)
                {
                    DrawGuidance(false);
                }
                if (m_Selected || m_Hot)
                {
                    GL.Disable(EnableCap.Lighting);
                    // Hot draws a 2 px edge. When both hot and selected are set, the red selected
                    // color wins.
                    GL.LineWidth(m_Hot ? 2.0f : 1.0f);
                    GL.Color4(m_Selected ? new Color4(1.0f, 0.1f, 0.1f, 1.0f) : new Color4(0.1f, 0.1f, 1.0f, 1.0f));
                    DrawEdge(true, ref m_Vertex, m_FaceInfo);
                    GL.Enable(EnableCap.Lighting);
                }
            }
            GL.PopMatrix();
        }

        // 配置前のプレビュー（半透明）
        public void PreviewDraw(_2xCamera camera)
        {
            if (m_TextureChange)
            {
                CreateTextTexture();
            }
            GL.PushMatrix();
            GL.Translate(VirtualLocation);
            Matrix4 mat = Matrix4.CreateFromQuaternion(m_Quaternion);
            GL.MultMatrix(ref mat);
            DrawPicture(0.5f);
            GL.PopMatrix();
        }

        // リンクの文字を画像の手前（+Z）の辺の外に、奥行の 1/10 を1文字の大きさとして描く。select のときは文字の範囲の四角
        private void DrawGuidance(bool select)
        {
            // A non-zero snap size overrides the model size, the same as in DrawPicture.
            Vector3 size = m_SnapSize.Length != 0 ? m_SnapSize : m_Size;
            PointF text = m_HyperLink.PictureTextSize;
            // Depth 0.3 gives 0.03 per text unit.
            float scale = size.Z * 0.1f;
            GL.PushMatrix();
            // The origin is the −X edge, just above the top face, pushed out by the text height
            // past the +Z edge.
            GL.Translate(-size.X / 2, size.Y / 2 + 0.0001f, size.Z / 2 + text.Y * scale);
            // Turns the text's +Y toward −Z, so the text lies flat and ends at the picture's +Z
            // edge.
            GL.Rotate(-90.0f, 1.0f, 0.0f, 0.0f);
            GL.Scale(scale, scale, scale);
            // Culling off keeps the text visible from below. It is re-enabled afterwards whatever
            // its earlier state was.
            GL.Disable(EnableCap.CullFace);
            if (select)
            {
                GL.Rect(0.0f, 0.0f, text.X, text.Y);
            }
            else
            {
                GL.Disable(EnableCap.Lighting);
                GL.Color4(0.0f, 0.2f, 0.8f, 1.0f);
                uint list = m_GuidanceHot ? m_HyperLink.PictureHotListText : m_HyperLink.PictureListText;
                // One display list per character, consecutive from list.
                for (int i = 0; i < m_HyperLink.TextLength; i++)
                {
                    GL.CallList(list + (uint)i);
                }
                GL.Enable(EnableCap.Lighting);
            }
            GL.Enable(EnableCap.CullFace);
            GL.PopMatrix();
        }

        // 上面（Y = Size.Y / 2）にテクスチャを貼った四角と、指定があれば枠を描く
        private void DrawPicture(float alpha)
        {
            Vector3 size = m_SnapSize.Length != 0 ? m_SnapSize : m_Size;
            // The 0.0001 lift keeps the quad from depth-fighting with the plate's own top face.
            float x = size.X / 2, y = size.Y / 2 + 0.0001f, z = size.Z / 2;
            GL.Disable(EnableCap.Lighting);
            GL.Disable(EnableCap.CullFace);
            // 半透明のプレビューと文字の透明な背景
            GL.Enable(EnableCap.Blend);
            GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);
            // White leaves the texture colors unchanged under the default modulate mode, and alpha
            // scales the transparency. The preview uses 0.5.
            GL.Color4(1.0f, 1.0f, 1.0f, alpha);
            if (m_PictureTextureID > 0)
            {
                GL.Enable(EnableCap.Texture2D);
                GL.BindTexture(TextureTarget.Texture2D, m_PictureTextureID);
            }
            GL.Begin(PrimitiveType.Quads);
            // The bitmap's first row is uploaded as t = 0, so the top of the image lies at the −Z
            // side and its left at −X.
            GL.TexCoord2(0.0f, 0.0f); GL.Vertex3(-x, y, -z);
            GL.TexCoord2(0.0f, 1.0f); GL.Vertex3(-x, y, z);
            GL.TexCoord2(1.0f, 1.0f); GL.Vertex3(x, y, z);
            GL.TexCoord2(1.0f, 0.0f); GL.Vertex3(x, y, -z);
            GL.End();
            GL.BindTexture(TextureTarget.Texture2D, 0);
            GL.Disable(EnableCap.Texture2D);
            if (m_FrameVisibled)
            {
                GL.LineWidth(1.0f);
                GL.Color4(0.2f, 0.2f, 0.2f, alpha);
                GL.Begin(PrimitiveType.LineLoop);
                GL.Vertex3(-x, y, -z); GL.Vertex3(-x, y, z); GL.Vertex3(x, y, z); GL.Vertex3(x, y, -z);
                GL.End();
            }
            // Always leaves blend off and culling and lighting on, whatever the state was before.
            GL.Disable(EnableCap.Blend);
            GL.Enable(EnableCap.CullFace);
            GL.Enable(EnableCap.Lighting);
        }
    }
}
