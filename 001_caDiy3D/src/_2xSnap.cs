/*
 * Draws a screen-space ring marker on each recorded snap target. Callers fill source and
 * destination point pairs with SetVertex, clear them with ClearVertex, and read the first pair
 * back with GetVertex. Draw first projects every destination point to window coordinates using the
 * current matrices. It then switches to a pixel-based orthographic view and draws a ring-textured
 * quad centred on each point. The texture is loaded on first use, and the pass swaps in its own
 * lights while drawing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;

namespace caDiy3D
{
    class _2xSnap
    {
        public _2xSnap()
        {
            m_SrcVertex = new List<Vector3>();
            m_DstVertex = new List<Vector3>();
        }

        /// <summary>
        /// Needs a current GL context, which is why Draw calls it lazily. Loads the ring image into
        /// a new 2D texture as 32-bit ARGB pixels uploaded as BGRA bytes, and keeps the image's
        /// pixel size to use as the quad size.
        /// </summary>
        protected void Initialize()
        {
            m_initial = true;
            m_idTex = GL.GenTexture();

            GL.BindTexture(TextureTarget.Texture2D, m_idTex);

            System.Drawing.Bitmap _img = null;

            _img = new System.Drawing.Bitmap(ResourceImage.SnapRing);
            m_TexW = _img.Width;
            m_TexH = _img.Height;
            System.Drawing.Imaging.BitmapData bmp_data = _img.LockBits(
                new System.Drawing.Rectangle(0, 0, _img.Width, _img.Height),
                System.Drawing.Imaging.ImageLockMode.ReadOnly,
                System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            GL.TexImage2D(TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba, bmp_data.Width, bmp_data.Height, 0,
                PixelFormat.Bgra, PixelType.UnsignedByte, bmp_data.Scan0);

            _img.Dispose();
        }

        public void ClearVertex()
        {
            m_SrcVertex.Clear();
            m_DstVertex.Clear();
        }
        public void SetVertex(Vector3 src, Vector3 dst)
        {
            m_SrcVertex.Add(src);
            m_DstVertex.Add(dst);
        }
        /// <summary>
        /// Returns only the first pair. With no destination points both outputs are zeroed and the
        /// result is false.
        /// </summary>
        public bool GetVertex(ref Vector3 src, ref Vector3 dst)
        {
            if (0 == m_DstVertex.Count)
            {
                src = new Vector3();
                dst = new Vector3();
                return false;
            }

            src = m_SrcVertex[0];
            dst = m_DstVertex[0];
            return true;
        }

        public virtual void Draw(int width, int height)
        {
            // Nothing is drawn or loaded until at least one pair exists.
            if (0 == m_SrcVertex.Count)
            {
                return;
            }
            if (0 == m_DstVertex.Count)
            {
                return;
            }

            if (!m_initial)
            {
                Initialize();
            }

            // Points are projected here, before the projection matrix is replaced below, because
            // Get2DCoordinate reads the current matrices. The Ortho call puts y = 0 at the top
            // edge, so each projected Y is flipped: with height 600, a projected Y of 100 becomes
            // 500.
            List<Vector2> CoordinateList = new List<Vector2>();
            foreach (Vector3 Item in m_DstVertex)
            {
                Vector2 coord = new Vector2();
                coord = Get2DCoordinate(Item);
                CoordinateList.Add(new Vector2(coord.X, height - coord.Y));
            }

            GL.PushMatrix();
            GL.Viewport(0, 0, width, height);
            GL.MatrixMode(MatrixMode.Projection);   //set matrix mode projecton
            GL.LoadIdentity();
            // Maps one unit to one pixel, with y growing downward.
            GL.Ortho(0, width, height, 0, 0, 1000);
            GL.MatrixMode(MatrixMode.Modelview); //set matrix mode modelview
            GL.LoadIdentity(); //reset modelview matrix

            Lighting(1);

            float[] diffuse = new float[4] { 1.0f, 1.0f, 1.0f, 0.95f };
            GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Diffuse, diffuse);

            GL.Enable(EnableCap.Texture2D);

            GL.BindTexture(TextureTarget.Texture2D, m_idTex);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureBorderColor, new float[4] { 0f, 0f, 0f, 1f });
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapS, (int)TextureWrapMode.Clamp);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapT, (int)TextureWrapMode.Clamp);
            // Clamping and nearest filtering keep the ring pixel-exact. A non-mipmap min filter is
            // also needed because only level 0 was uploaded.
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)TextureMagFilter.Nearest);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMinFilter.Nearest);

            Vector2 vec = new Vector2();
            foreach (Vector2 Item in CoordinateList)
            {
                GL.Begin(PrimitiveType.Quads);

                // Integer halves centre the quad: a 32-pixel-wide texture is shifted 16 pixels
                // left, and a 33-pixel one also 16.
                vec.X = Item.X - (m_TexW / 2);
                vec.Y = Item.Y - (m_TexH / 2);

                GL.TexCoord2(0, 0);
                GL.Vertex2(vec.X, vec.Y );
                GL.TexCoord2(0, 1);
                GL.Vertex2(vec.X, vec.Y + m_TexH);
                GL.TexCoord2(1, 1);
                GL.Vertex2(vec.X + m_TexW, vec.Y + m_TexH);
                GL.TexCoord2(1, 0);
                GL.Vertex2(vec.X + m_TexW, vec.Y);

                GL.End();
            }
            
            GL.Disable(EnableCap.Texture2D);

            // Switches back to lights 0 and 1 for the rest of the scene.
            Lighting(0);

            GL.PopMatrix();
        }


        /// <summary>
        /// Returns (0, 0) when projection fails. The push and pop leave the matrix stack unchanged,
        /// and the point is taken to be in the space of the current modelview.
        /// </summary>
        protected Vector2 Get2DCoordinate(Vector3 pos)
        {
            Vector2 vec = new Vector2();

            GL.PushMatrix();
            float[] modelview = new float[16];
            float[] projection = new float[16];
            int[] viewport = new int[4];

            GL.GetFloat(GetPName.ModelviewMatrix, modelview);
            GL.GetFloat(GetPName.ProjectionMatrix, projection);
            GL.GetInteger(GetPName.Viewport, viewport);
            Vector3 projectPnt;

            if (_2xMath.Project(ref pos, ref modelview, ref projection, ref viewport, out projectPnt))
            {
                vec.X = projectPnt.X;
                vec.Y = projectPnt.Y;
            }

            GL.PopMatrix();
            return vec;
        }

        /// <summary>
        /// Mode 1 replaces lights 0 and 1 with lights 3 and 4, both set identically as a
        /// directional light (w = 0) along (0, 0, -5). Any other mode switches back and leaves
        /// lighting on.
        /// </summary>
        protected void Lighting(int mode)
        {
            if (1 == mode)
            {
                GL.Enable(EnableCap.Lighting);

                float[] light_ambient = new float[] { 1f, 1f, 1f, 1f };
                float[] light_diffuse = new float[] { 1f, 1f, 1f, 1f };
                float[] light_specular = new float[] { 0.8f, 0.8f, 0.8f, 1f };
                float[] light_position = new float[] { 0f, 0f, -5f, 0f };

                GL.Disable(EnableCap.Light0);
                GL.Disable(EnableCap.Light1);
                GL.Light(LightName.Light3, LightParameter.Ambient, light_ambient);
                GL.Light(LightName.Light3, LightParameter.Diffuse, light_diffuse);
                GL.Light(LightName.Light3, LightParameter.Specular, light_specular);
                GL.Light(LightName.Light3, LightParameter.Position, light_position);

                GL.Light(LightName.Light4, LightParameter.Ambient, light_ambient);
                GL.Light(LightName.Light4, LightParameter.Diffuse, light_diffuse);
                GL.Light(LightName.Light4, LightParameter.Specular, light_specular);
                GL.Light(LightName.Light4, LightParameter.Position, light_position);

                GL.Enable(EnableCap.Light3);
                GL.Enable(EnableCap.Light4);
            }
            else
            {
                GL.Disable(EnableCap.Light3);
                GL.Disable(EnableCap.Light4);

                GL.Enable(EnableCap.Light0);
                GL.Enable(EnableCap.Light1);
                GL.Enable(EnableCap.Lighting);
            }
        }

        private List<Vector3> m_SrcVertex;
        private List<Vector3> m_DstVertex;
        protected int m_idTex;
        protected int m_TexW;
        protected int m_TexH;
        /// <summary>
        /// False until Initialize has created the texture.
        /// </summary>
        protected bool m_initial;
    }
}
