/*
 * Draws a screen-space snap marker at a protractor's centre and previews the protractor being
 * placed. Get2DCoordinate turns the 3D Center point into a window position, and Draw puts the
 * marker texture there while Visible is set. DrawPreview passes the draw rate to the preview
 * protractor and draws it for the camera. Initial resets the centre and flags and creates the
 * preview protractor if there is none; it must run before the preview is shown, because the
 * constructor leaves the protractor null.
 */
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows;

namespace caDiy3D
{
    class _2xProtractorSnap : _2xSnap
    {
        /// <summary>
        /// The center postion of the Protractor.
        /// </summary>
        private Vector3 m_VertexCenter;

        /// <summary>
        /// Visible the snap of Protractor.
        /// </summary>
        private bool m_Visible;

        /// <summary>
        /// Visible the preview of Protractor.
        /// </summary>
        private bool m_PreviewVisible;

        /// <summary>
        /// The Protractor.
        /// </summary>
        private _2xProtractor m_PreviewProtractor;

        /// <summary>
        /// The center postion of the Protractor.
        /// </summary>
        public Vector3 Center { get { return m_VertexCenter; } set { m_VertexCenter = value; } }

        /// <summary>
        /// Visible the snap of Protractor.
        /// </summary>
        public bool Visible { get { return m_Visible; } set { m_Visible = value; } }

        /// <summary>
        /// Visible the preview of Protractor.
        /// </summary>
        public bool PreviewVisible { get { return m_PreviewVisible; } set { m_PreviewVisible = value; } }

        /// <summary>
        /// The Protractor.
        /// </summary>
        public _2xProtractor PreviewProtractor { get { return m_PreviewProtractor; } set { m_PreviewProtractor = value; } }

        public _2xProtractorSnap() 
        {
            m_VertexCenter = new Vector3();
            m_Visible = false;
            m_PreviewVisible = false;
            m_PreviewProtractor = null;
        }

        public void Initial() 
        {
            m_VertexCenter = new Vector3();
            m_Visible = false;
            m_PreviewVisible = false;

            // An existing protractor is kept, so one assigned through PreviewProtractor survives
            // Initial.
            if (m_PreviewProtractor == null)
            {
                m_PreviewProtractor = new _2xProtractor();
            }
        }
        public override void Draw(int width, int height) 
        {
            if (m_initial == false)
            {
                // Initialize runs on any draw made while the base flag m_initial is false.
                Initialize();
            }

            Vector2 StartPos = new Vector2();
            StartPos = Get2DCoordinate(m_VertexCenter);

            // GL.Ortho with bottom = height and top = 0 gives a pixel-space projection with y = 0
            // at the top edge of the window.
            GL.PushMatrix();
            GL.Viewport(0, 0, width, height);

            GL.MatrixMode(OpenTK.Graphics.OpenGL.MatrixMode.Projection);
            GL.LoadIdentity();
            GL.Ortho(0, width, height, 0, 0, 1000);

            GL.MatrixMode(OpenTK.Graphics.OpenGL.MatrixMode.Modelview);
            GL.LoadIdentity();

            Lighting(1);

            float[] color = { 1f, 1f, 1f, 0.95f };
            GL.Material(MaterialFace.FrontAndBack, MaterialParameter.AmbientAndDiffuse, color);

            GL.Enable(EnableCap.Texture2D);

            GL.BindTexture(TextureTarget.Texture2D, m_idTex);

            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureBorderColor, new float[] { 0.0f, 0.0f, 0.0f, 1.0f });
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapS, (int)TextureWrapMode.Repeat);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapT, (int)TextureWrapMode.Repeat);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMinFilter.Nearest);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)TextureMagFilter.Nearest);

            Vector2 RectPos = new Vector2();

            // The marker is centred on the centre point with y flipped against height. For
            // example, height 720, StartPos (300, 200) and a 32 by 32 texture give a quad from
            // (284, 504) to (316, 536).
            if (m_Visible)
            {
                GL.Begin(PrimitiveType.Quads);

                RectPos.X = StartPos.X - m_TexW / 2;
                RectPos.Y = height - StartPos.Y - m_TexH / 2;

                GL.TexCoord2(Vector2.Zero);
                GL.Vertex2(RectPos.X, RectPos.Y);
                GL.TexCoord2(Vector2.UnitY);
                GL.Vertex2(RectPos.X, RectPos.Y + m_TexH);
                GL.TexCoord2(Vector2.UnitX + Vector2.UnitY);
                GL.Vertex2(RectPos.X + m_TexW, RectPos.Y + m_TexH);
                GL.TexCoord2(Vector2.UnitX);
                GL.Vertex2(RectPos.X + m_TexW, RectPos.Y);

                GL.End();
            }

            // Undoes the set-up above in reverse order: texture off, then lighting, then the
            // pushed matrix.
            GL.Disable(EnableCap.Texture2D);

            Lighting(0);
            GL.PopMatrix();
        }

        public void DrawPreview(_2xCamera camera, float drawRate)
        {
            if (m_initial == false)
            {
                Initialize();
            }
            // A hidden preview returns before the protractor is touched.
            if (m_PreviewVisible == false)
            {
                return;
            }
            m_PreviewProtractor.DimensionDrawRate = drawRate;
            m_PreviewProtractor.PreviewDraw(camera);
        }
    }
}
