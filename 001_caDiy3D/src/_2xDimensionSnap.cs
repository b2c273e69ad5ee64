/*
 * Draws screen-space snap markers for the two ends of a dimension line and previews the dimension
 * being placed. Get2DCoordinate turns the 3D Start and End points into window positions. Mode
 * decides which markers appear: while searching the start only the start marker shows, and while
 * searching the end an end marker can show beside a green marker fixed on the start. DrawPreview
 * draws one or two _2xDimension previews at the given rate. Initial resets the points, mode and
 * flags, creates the preview dimensions if missing, and must run before previews are shown,
 * because the constructor leaves them null.
 */
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows;

namespace caDiy3D
{
    class _2xDimensionSnap : _2xSnap
    {
        /// <summary>
        /// The start postion of the dimension line.
        /// </summary>
        private Vector3 m_VertexStart;

        /// <summary>
        /// The end position of the dimension line.
        /// </summary>
        private Vector3 m_VertexEnd;

        /// <summary>
        /// The search mode of dimension.
        /// </summary>
        private DimSnapSearchMode m_SnapMode;

        /// <summary>
        /// Visible the snap of dimension.
        /// </summary>
        private bool m_Visible;

        /// <summary>
        /// Visible the preview of dimension.
        /// </summary>
        private bool m_PreviewVisible;

        /// <summary>
        /// The dimension1.
        /// </summary>
        private _2xDimension m_PreviewDimension1;

        /// <summary>
        /// The dimension2.
        /// </summary>
        private _2xDimension m_PreviewDimension2;

        /// <summary>
        /// The start postion of the dimension line.
        /// </summary>
        public Vector3 Start { get { return m_VertexStart; } set { m_VertexStart = value; } }

        /// <summary>
        /// The end position of the dimension line.
        /// </summary>
        public Vector3 End { get { return m_VertexEnd; } set { m_VertexEnd = value; } }

        /// <summary>
        /// The search mode of dimension.
        /// </summary>
        public DimSnapSearchMode Mode { get { return m_SnapMode; } set { m_SnapMode = value; } }

        /// <summary>
        /// Visible the snap of dimension.
        /// </summary>
        public bool Visible { get { return m_Visible; } set { m_Visible = value; } }

        /// <summary>
        /// Visible the preview of dimension.
        /// </summary>
        public bool PreviewVisible { get { return m_PreviewVisible; } set { m_PreviewVisible = value; } }

        /// <summary>
        /// The dimension1.
        /// </summary>
        public _2xDimension PreviewDimension1 { get { return m_PreviewDimension1; } set { m_PreviewDimension1 = value; } }

        /// <summary>
        /// The dimension2.
        /// </summary>
        public _2xDimension PreviewDimension2 { get { return m_PreviewDimension2; } set { m_PreviewDimension2 = value; } }

        public _2xDimensionSnap()
        {
            m_VertexStart = new Vector3();
            m_VertexEnd = new Vector3();
            // A new snap begins by searching for the start point, with nothing visible; Initial
            // restores this same state.
            m_SnapMode = DimSnapSearchMode.e_DimSearchStart;
            m_Visible = false;
            m_PreviewVisible = false;
            m_PreviewDimension1 = null;
            m_PreviewDimension2 = null;
        }

        public void Initial()
        {
            m_VertexStart = new Vector3();
            m_VertexEnd = new Vector3();
            m_SnapMode = DimSnapSearchMode.e_DimSearchStart;
            m_Visible = false;
            m_PreviewVisible = false;

            // Preview dimensions are reused across calls to Initial and created only when missing,
            // so objects assigned through PreviewDimension1 and PreviewDimension2 survive a reset.
            if (m_PreviewDimension1 == null)
            {
                m_PreviewDimension1 = new _2xDimension();
            }
            if (m_PreviewDimension2 == null)
            {
                m_PreviewDimension2 = new _2xDimension();
            }
        }
        public override void Draw(int width, int height)
        {
            // Initialize runs on any draw made while the base flag m_initial is false.
            if (m_initial == false)
            {
                Initialize();
            }

            Vector2 StartPos = new Vector2();
            Vector2 EndPos = new Vector2();

            StartPos = Get2DCoordinate(m_VertexStart);
            EndPos = Get2DCoordinate(m_VertexEnd);

            // Sets up a pixel-space projection: GL.Ortho with bottom = height and top = 0 puts y =
            // 0 at the top edge of the window, so one unit is one pixel of the viewport.
            GL.PushMatrix();
            GL.Viewport(0, 0, width, height);

            GL.MatrixMode(OpenTK.Graphics.OpenGL.MatrixMode.Projection);
            GL.LoadIdentity();
            GL.Ortho(0, width, height, 0, 0, 1000);

            GL.MatrixMode(OpenTK.Graphics.OpenGL.MatrixMode.Modelview);
            GL.LoadIdentity();

            // Lighting(1) here and Lighting(0) at the end bracket the marker drawing. The markers
            // use a white material with alpha 0.95 unless a later step changes it.
            Lighting(1);

            float[] color = { 1f, 1f, 1f, 0.95f };
            GL.Material(MaterialFace.FrontAndBack, MaterialParameter.AmbientAndDiffuse, color);

            GL.Enable(EnableCap.Texture2D);

            GL.BindTexture(TextureTarget.Texture2D, m_idTex);

            // Nearest filtering samples single texels without blending. Repeat wrapping does not
            // come into play, because texture coordinates stay within 0 to 1.
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureBorderColor, new float[] { 0.0f, 0.0f, 0.0f, 1.0f });
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapS, (int)TextureWrapMode.Repeat);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapT, (int)TextureWrapMode.Repeat);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMinFilter.Nearest);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)TextureMagFilter.Nearest);

            Vector2 RectPos = new Vector2();

            // In the start-search phase a marker is drawn only at the start point, and only while
            // Visible is set.
            if (m_SnapMode == DimSnapSearchMode.e_DimSearchStart && m_Visible)
            {
                GL.Begin(PrimitiveType.Quads);

                // Centres the quad on the point and flips y against height for the top-origin
                // projection. For example, height 600, StartPos (200, 100) and a 16 by 16 texture
                // give a quad from (192, 492) to (208, 508).
                RectPos.X = StartPos.X - m_TexW / 2;
                RectPos.Y = height - StartPos.Y - m_TexH / 2;

                // Texture corners (0,0), (0,1), (1,1) and (1,0) map in order onto the quad's
                // corners, so the whole texture covers the quad exactly once.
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

            // In the end-search phase the end marker depends on Visible. The start marker is
            // always drawn, so the chosen start stays marked while the cursor moves.
            if (m_SnapMode == DimSnapSearchMode.e_DimSearchEnd)
            {
                if(m_Visible)
                {
                    GL.Begin(PrimitiveType.Quads);

                    RectPos.X = EndPos.X - m_TexW / 2;
                    RectPos.Y = height - EndPos.Y - m_TexH / 2;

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

                // The green material is set after the end marker is drawn, so only the start
                // marker turns green and the end marker keeps the white material.
                float[] colorDim1 = { 0f, 1f, 0f, 0.95f };
                GL.Material(MaterialFace.FrontAndBack, MaterialParameter.AmbientAndDiffuse, colorDim1);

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
            // Nothing is drawn while PreviewVisible is false, so the preview dimensions are only
            // touched once it is set.
            if(m_PreviewVisible == false)
            {
                return;
            }

            m_PreviewDimension1.DimensionDrawRate = drawRate;
            m_PreviewDimension2.DimensionDrawRate = drawRate;

            // In the end-search phase only the first dimension is previewed. In any other mode
            // both are drawn, each in XYZDirection mode.
            if(m_SnapMode == DimSnapSearchMode.e_DimSearchEnd)
            {
                m_PreviewDimension1.PreviewDraw(camera, false, DistanceDrawMode.XYZDirection);
            }
            else
            {
                m_PreviewDimension1.PreviewDraw(camera, false, DistanceDrawMode.XYZDirection);
                m_PreviewDimension2.PreviewDraw(camera, false, DistanceDrawMode.XYZDirection);
            }
        }
    }
}
