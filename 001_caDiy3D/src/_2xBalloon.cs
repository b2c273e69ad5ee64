/*
 * Draws balloon effect images and a value label as screen-aligned textured quads over an OpenTK GL
 * control. It also manages a borderless, non-activating input window placed above DrawPoint.
 * InputWindowSetting supplies the owner and GL control, and SetDpiScale supplies the DPI scale;
 * PlaceInputWindow uses both whenever InputMode turns on or DrawPoint changes while it is on.
 * LoadTexture has to run with a GL context before DrawBalloon, which looks up textures by
 * BalloonType value. Key and focus events of the input window are raised again with this object as
 * sender.
 */
using System;
using System.Drawing;
using System.Windows.Controls;
using OpenTK;
using OpenTK.Graphics.OpenGL;

namespace caDiy3D
{
    /// <summary>
    /// 吹き出し効果（コピー・スナップなどの絵）と、値を入力する吹き出し（BallonInputWindow）。
    /// DrawPoint は GL コントロールの座標（左上原点、ピクセル）、DrawRate は 0～100 の大きさ[%]。
    /// </summary>
    internal class _2xBalloon
    {
        private BallonInputWindow m_InputWindow;
        private GLControl m_GLControl;
        /// <summary>
        /// One texture name and one pixel size per BalloonType value, both filled by LoadTexture.
        /// </summary>
        private int[] m_TextureID;
        private System.Drawing.Size[] m_TextureSize;
        /// <summary>
        /// Cached label texture; it is rebuilt only when the shown string changes.
        /// </summary>
        private TextTextureInfo m_InfoTexture;
        private _2xText m_TextMng;
        private Font m_InfoFont;
        /// <summary>
        /// Screen pixels per WPF unit in X and Y; it stays (1,1) until SetDpiScale is called.
        /// </summary>
        private System.Windows.Point m_DpiScale;
        private bool m_InputMode;
        private System.Drawing.Point m_DrawPoint;

        public event EventHandler<EventArgs> EnterKeyDown;
        public event EventHandler<EventArgs> EscapeKeyDown;
        public event EventHandler<EventArgs> LostFocus;

        public _2xBalloon()
        {
            DrawType = BalloonType.typeNone;
            DrawRate = 0;
            DrawPoint = new System.Drawing.Point();
            // Arrays are sized by numTypes so that any valid BalloonType value can index them.
            m_TextureID = new int[(int)BalloonType.numTypes];
            m_TextureSize = new System.Drawing.Size[(int)BalloonType.numTypes];
            m_InfoTexture = new TextTextureInfo();
            m_TextMng = new _2xText();
            m_InfoFont = new Font("Meiryo UI", 10, GraphicsUnit.Point);
            m_DpiScale = new System.Windows.Point(1, 1);

            m_InputWindow = new BallonInputWindow();
            m_InputWindow.ShowInTaskbar = false;
            m_InputWindow.WindowStyle = System.Windows.WindowStyle.None;
            m_InputWindow.ResizeMode = System.Windows.ResizeMode.NoResize;
            // ホバーで出すだけではビューからフォーカスを奪わない（最初の数字キーでビュー側が移す）
            m_InputWindow.ShowActivated = false;
            // Forwarded with this balloon as sender, so listeners never see the input window
            // itself.
            m_InputWindow.EnterKeyDown += (s, e) => EnterKeyDown?.Invoke(this, e);
            m_InputWindow.EscapeKeyDown += (s, e) => EscapeKeyDown?.Invoke(this, e);
            m_InputWindow.TextBoxLostFocus += (s, e) => LostFocus?.Invoke(this, e);
        }

        public BalloonType DrawType { get; set; }
        public int DrawRate { get; set; }
        /// <summary>
        /// 入力ウィンドウの表示中は、位置が変わるとウィンドウもついて動く
        /// </summary>
        public System.Drawing.Point DrawPoint
        {
            get { return m_DrawPoint; }
            set
            {
                m_DrawPoint = value;
                // Outside input mode the hidden window is not moved.
                if (m_InputMode)
                {
                    PlaceInputWindow();
                }
            }
        }
        /// <summary>
        /// 入力値が確定済み（表示位置を操作中ハンドルに固定する）
        /// </summary>
        public bool InputFixed { get; set; }
        public bool InputModeLock { get; set; }
        /// <summary>
        /// 吹き出し効果を出さない
        /// </summary>
        public bool IsHide { get; set; }
        public bool IsFocus
        {
            get { return m_InputWindow.IsVisible && m_InputWindow.IsKeyboardFocusWithin; }
        }
        public TextBox InputTextBox
        {
            get { return m_InputWindow.textBoxNum; }
        }
        public System.Windows.Media.Brush Background
        {
            get { return m_InputWindow.TextBoxNum_Background; }
            set { m_InputWindow.TextBoxNum_Background = value; }
        }
        public MainWindow Owner
        {
            get { return m_InputWindow.Owner as MainWindow; }
            set { m_InputWindow.Owner = value; }
        }

        /// <summary>
        /// true で DrawPoint の位置に入力ウィンドウを出す（フォーカスは移さない）。false で隠す。
        /// </summary>
        public bool InputMode
        {
            get { return m_InputMode; }
            set
            {
                m_InputMode = value;
                if (value)
                {
                    PlaceInputWindow();
                    m_InputWindow.Show();
                    // Selecting all means the first typed digit replaces the old value.
                    m_InputWindow.textBoxNum.SelectAll();
                }
                else
                {
                    // Leaving input mode also clears InputFixed, so the next session starts
                    // unfixed.
                    InputFixed = false;
                    m_InputWindow.Hide();
                }
            }
        }

        private void PlaceInputWindow()
        {
            // Without a GL control set by InputWindowSetting, the window keeps its last position.
            if (m_GLControl != null)
            {
                // PointToScreen gives device pixels, and dividing by the DPI scale converts them
                // to WPF units. A point at (300, 450) on screen with scale 1.5 gives Left 200 and
                // Top 300 minus the window height, so the window's bottom edge sits at DrawPoint.
                System.Drawing.Point scr = m_GLControl.PointToScreen(DrawPoint);
                m_InputWindow.Left = scr.X / m_DpiScale.X;
                m_InputWindow.Top = scr.Y / m_DpiScale.Y - m_InputWindow.Height;
            }
        }

        public void InputWindowSetting(MainWindow owner, GLControl control)
        {
            m_InputWindow.Owner = owner;
            m_GLControl = control;
        }

        public void SetDpiScale(System.Windows.Point dpi_scale)
        {
            m_DpiScale = dpi_scale;
            m_InputWindow.SetDpiScale(dpi_scale);
        }

        /// <summary>
        /// 吹き出しの絵を BalloonType ごとのテクスチャにする。GL コンテキストが必要。
        /// </summary>
        public void LoadTexture()
        {
            // The order here has to match BalloonType, because image i becomes the texture for
            // value i.
            Bitmap[] images = {
                ResourceImage.ImageBalloonSnap, ResourceImage.ImageBalloonCopy, ResourceImage.ImageBalloonCut,
                ResourceImage.ImageBalloonPaste, ResourceImage.ImageBalloonDel, ResourceImage.ImageBalloonBump,
                ResourceImage.ImageBalloonSave, ResourceImage.ImageBalloonEmpty, ResourceImage.ImageBalloonGrouping,
                ResourceImage.ImageBalloonGoodby, ResourceImage.ImageBalloonHide, ResourceImage.ImageBalloonHi };
            for (int i = 0; i < images.Length; i++)
            {
                using (Bitmap bmp = new Bitmap(images[i]))
                {
                    m_TextureID[i] = GL.GenTexture();
                    m_TextureSize[i] = bmp.Size;
                    GL.BindTexture(TextureTarget.Texture2D, m_TextureID[i]);
                    // Locking as 32bppArgb stores each pixel as B, G, R, A bytes in memory, which
                    // is why the upload below uses Bgra.
                    var data = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height),
                        System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                    GL.TexImage2D(TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba, data.Width, data.Height, 0,
                        OpenTK.Graphics.OpenGL.PixelFormat.Bgra, PixelType.UnsignedByte, data.Scan0);
                    bmp.UnlockBits(data);
                }
            }
        }

        /// <summary>
        /// DrawType の絵を、DrawPoint を左下にして DrawRate[%] の大きさで描く。
        /// </summary>
        public void DrawBalloon(int width, int height)
        {
            // Nothing is drawn when the balloon is hidden, when the rate is zero or below, or when
            // the type falls outside the texture arrays.
            if (IsHide || DrawRate <= 0 || DrawType < 0 || DrawType >= BalloonType.numTypes)
            {
                return;
            }
            System.Drawing.Size size = m_TextureSize[(int)DrawType];
            float rate = DrawRate / 100.0f;
            // The image is scaled by DrawRate and raised by its scaled height, so its bottom-left
            // corner sits at DrawPoint. For example, a 64x48 image at 50% and (100, 200) covers
            // 32x24 starting from (100, 176). Rates above 100 are not capped.
            DrawQuad(width, height, m_TextureID[(int)DrawType], DrawPoint.X, DrawPoint.Y - size.Height * rate, size.Width * rate, size.Height * rate);
        }

        /// <summary>
        /// マニピュレータの値（text + unit）を、DrawPoint を左下にした札に描く。
        /// </summary>
        public void DrawBalloonInfo(int width, int height, string text, string unit)
        {
            string str = text + unit;
            if (str.Length == 0)
            {
                return;
            }
            // Rebuilding the text texture only on change keeps per-frame drawing of a steady value
            // cheap.
            if (m_InfoTexture.Text != str)
            {
                m_InfoTexture.Text = str;
                m_TextMng.CreateBindTextTexture(m_InfoTexture, m_InfoFont, Color.Black, Color.FromArgb(220, 255, 255, 255), Color.Gray, m_DpiScale, 3);
            }
            // The label keeps its texture size with no DrawRate scaling, and its bottom-left
            // corner sits at DrawPoint.
            DrawQuad(width, height, m_InfoTexture.TextureID, DrawPoint.X, DrawPoint.Y - m_InfoTexture.TextureHeight, m_InfoTexture.TextureWidth, m_InfoTexture.TextureHeight);
        }

        private void DrawQuad(int width, int height, int texture, float x, float y, float w, float h)
        {
            GL.PushMatrix();
            GL.Viewport(0, 0, width, height);
            GL.MatrixMode(MatrixMode.Projection);
            GL.LoadIdentity();
            // Top and bottom are swapped so that y grows downward and one unit equals one pixel,
            // matching the control's top-left pixel coordinates.
            GL.Ortho(0, width, height, 0, 0, 1000);
            GL.MatrixMode(MatrixMode.Modelview);
            GL.LoadIdentity();

            GL.Disable(EnableCap.Lighting);
            GL.Enable(EnableCap.Blend);
            GL.Enable(EnableCap.Texture2D);
            GL.BindTexture(TextureTarget.Texture2D, texture);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMinFilter.Linear);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)TextureMagFilter.Linear);
            GL.Color4(1.0f, 1.0f, 1.0f, 1.0f);
            GL.Begin(PrimitiveType.Quads);
            // Texture row 0 is the bitmap's top row, so coordinate (0,0) maps to the quad's
            // top-left corner.
            GL.TexCoord2(0, 0); GL.Vertex2(x, y);
            GL.TexCoord2(0, 1); GL.Vertex2(x, y + h);
            GL.TexCoord2(1, 1); GL.Vertex2(x + w, y + h);
            GL.TexCoord2(1, 0); GL.Vertex2(x + w, y);
            GL.End();
            GL.Disable(EnableCap.Texture2D);
            // On return, textures are off, lighting is on and blending stays on, whatever they
            // were before.
            GL.Enable(EnableCap.Lighting);
            GL.PopMatrix();
        }
    }
}
