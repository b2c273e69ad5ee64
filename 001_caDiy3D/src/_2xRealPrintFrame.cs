/*
 * Draws a print-area navigation overlay for the OpenGL view: a magenta frame sized from the print
 * margin and turned with the camera, with ruler-like ticks along its bottom and left edges, then a
 * 96-pixel textured icon centred in the viewport. LoadTexture must run once with a current GL
 * context before Draw, because Draw binds m_TextureID as it is. While the icon is drawn,
 * NavigationLighting swaps the scene's Light0 and Light1 for Light3 and Light4, and it restores
 * them afterwards with lighting left off. The modelview matrix is saved and restored around Draw,
 * but the projection stays as the pixel orthographic one set inside it.
 */
using OpenTK;
using OpenTK.Graphics.OpenGL;
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace caDiy3D
{
    class _2xRealPrintFrame
    {
        /// <summary>
        /// -1 means no GL texture name has been generated yet, and LoadTexture uses it as its
        /// run-once guard.
        /// </summary>
        private int m_TextureID;                //テクスチャＩＤ

        /// <summary>
        /// _2xRealPrintFrameクラスの新しいインスタンスを初期化する。
        /// </summary>
        public _2xRealPrintFrame()
        {
            m_TextureID = -1;
        }

        /// <summary>
        /// Generates the texture name, then uploads the real_print resource image as an Rgba
        /// texture; the name is stored before the upload, so any later call returns at once.
        /// </summary>
        public void LoadTexture()
        {
            if (m_TextureID != -1)
            {
                return;
            }

            m_TextureID = GL.GenTexture();

            Bitmap bitmap = new Bitmap(100, 100);

            try
            {
                bitmap = new Bitmap(ResourceImage.real_print);
                // LockBits with Format32bppArgb lays each pixel out in memory as B, G, R, A bytes,
                // which is why the upload below declares Bgra.
                BitmapData data = bitmap.LockBits(
                       new Rectangle(0, 0, bitmap.Width, bitmap.Height),
                       System.Drawing.Imaging.ImageLockMode.ReadOnly,
                       System.Drawing.Imaging.PixelFormat.Format32bppArgb);

                GL.BindTexture(TextureTarget.Texture2D, m_TextureID);
                GL.TexImage2D(TextureTarget.Texture2D,
                                0,
                                PixelInternalFormat.Rgba,
                                data.Width, data.Height,
                                0,
                                OpenTK.Graphics.OpenGL.PixelFormat.Bgra,
                                PixelType.UnsignedByte,
                                data.Scan0);
                // TexImage2D has already copied the pixels into GL, so the bits can be unlocked
                // and the bitmap disposed straight away.
                bitmap.UnlockBits(data);
            }
            finally
            {
                bitmap.Dispose();
            }
        }

        /// <summary>
        /// Mode 1 turns lighting on with only Light3 and Light4 active, both full white at position
        /// (0,0,10,0), where w = 0 makes them directional along +Z. Any other mode switches those
        /// two off, re-enables Light0 and Light1, and leaves lighting disabled.
        /// </summary>
        private void NavigationLighting(int mode)
        {
            float[] light_diffuse = { 1.0f, 1.0f, 1.0f, 1.0f };
            float[] light_specular = { 1.0f, 1.0f, 1.0f, 1.0f };
            float[] light_ambient = { 1.0f, 1.0f, 1.0f, 1.0f };

            float[] light_position = { 0.0f, 0.0f, 10.0f, 0.0f };

            if (mode == 1)
            {
                GL.Enable(EnableCap.Lighting);

                GL.Disable(EnableCap.Light0);
                GL.Disable(EnableCap.Light1);
                //光源 3 , 4 の設定
                GL.Light(LightName.Light3, LightParameter.Diffuse, light_diffuse);
                GL.Light(LightName.Light3, LightParameter.Specular, light_specular);
                GL.Light(LightName.Light3, LightParameter.Ambient, light_ambient);
                GL.Light(LightName.Light3, LightParameter.Position, light_position);

                GL.Light(LightName.Light4, LightParameter.Diffuse, light_diffuse);
                GL.Light(LightName.Light4, LightParameter.Specular, light_specular);
                GL.Light(LightName.Light4, LightParameter.Ambient, light_ambient);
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

                GL.Disable(EnableCap.Lighting);

            }
        }

        /// <summary>
        /// 現状ビューポート領域のネビゲーションに表示
        /// </summary>
        /// <param name="camera">カメラ情報</param>
        /// <param name="printDirection">印刷向き情報</param>
        /// <param name="printLayout">印刷ページ情報</param>
        /// <param name="print_margin">印刷マージン情報</param>
        /// <param name="gl_version">OpenGLバージョン情報</param>
        /// <param name="gl_width">印刷制御エリア幅情報</param>
        /// <param name="gl_height">印刷制御エリア高情報</param>
        public void Draw(_2xCamera camera, PrintDirection printDirection, PrintLayout printLayout, System.Drawing.RectangleF print_margin, int gl_version, int gl_width, int gl_height)
        {
            // Camera orientation is a yaw of theta degrees about Y, followed by a pitch of -phai
            // degrees about X, both converted to radians; for example, theta 90 gives a quarter
            // turn about Y.
            Vector3 vecRx = new Vector3();
            Quaternion quatIni = new Quaternion(0.0f, 0.0f, 0.0f, 1.0f);
            vecRx = Vector3.UnitY;
            Quaternion quatYaw = quatIni * Quaternion.FromAxisAngle(vecRx, (float)(camera.theta * Math.PI / 180.0)); //カメラ水平回転
            vecRx = Vector3.UnitX;
            Quaternion quatPitch = quatYaw * Quaternion.FromAxisAngle(vecRx, (float)(-camera.phai * Math.PI / 180.0)); //カメラ垂直回転


            //行列状態待避
            GL.PushMatrix();			//モデル座標系保存

            // The frame and ticks are drawn unlit so they keep the flat magenta colour.
            GL.Disable(EnableCap.Lighting);

            GL.Color3(1.0f, 0.0f, 1.0f);
            GL.LineWidth(4.0f);

            GL.Translate(camera.vCenter);	        //モニター中心を原点に移動

            Matrix4 rotation = new Matrix4();
            rotation = Matrix4.CreateFromQuaternion(quatPitch); //四元数から回転マトリックスへの変換
            GL.MultMatrix(ref rotation);


            //印刷範囲枠線描画
            float X = 0;
            float Y = 0;

            // Half extents of the frame: the margin width and height are scaled by 25.4/100000 and
            // halved, with the axes swapped for pdPolatitV. For example, a width of 21000 gives
            // 21000*25.4/100000/2 = 2.667.
            if (printDirection == PrintDirection.pdPolatitV)
            {
                X = (print_margin.Height * 25.4f / 100000) / 2;   //縦向き
                Y = (print_margin.Width * 25.4f / 100000) / 2;
            }
            else
            {
                X = (print_margin.Width * 25.4f / 100000) / 2;    //横向き
                Y = (print_margin.Height * 25.4f / 100000) / 2;   //縦向き
            }

            // The multi-page layout shrinks both half extents to 70%; the other branch multiplies
            // by 1 and leaves them unchanged.
            if (printLayout == PrintLayout.plMultiPage)
            {
                X = X * 70 * 0.01f;
                Y = Y * 70 * 0.01f;
            }
            else
            {
                X = X * 100 * 0.01f;
                Y = Y * 100 * 0.01f;
            }
            // faceData lowers the top edge of the frame and shortens the run of left ticks. It
            // stays 0 unless margin X and Y are both positive, and then depends on GL version,
            // orientation and layout; for example, a landscape multi-page frame below version 3
            // gives 0.012 * 75 * 0.01 = 0.009.
            float faceData = 0;
            if (print_margin.X > 0 && print_margin.Y > 0)
            {
                if (gl_version >= 3)
                {
                    faceData = 0.007f;
                    if (printLayout == PrintLayout.plMultiPage)
                    {
                        faceData = faceData * 60f * 0.01f;
                    }
                }
                else
                {
                    if (printDirection == PrintDirection.pdPolatitV)
                    {
                        faceData = 0.008f;                                  //縦向き
                    }
                    else
                    {
                        faceData = 0.012f;                                  //横向き
                    }

                    if (printLayout == PrintLayout.plMultiPage)
                    {
                        faceData = faceData * 75f * 0.01f;
                    }
                }
            }
            // Closed rectangle from (-X, Y - faceData) to (X, -Y).
            GL.Begin(PrimitiveType.LineLoop);
            //上下線縦
            GL.Vertex2(-1d * X, Y - faceData);
            GL.Vertex2(X, Y - faceData);
            GL.Vertex2(X, -1 * Y);
            GL.Vertex2(-1d * X, -1 * Y);
            GL.End();
            GL.Begin(PrimitiveType.Lines);
            //横の点線
            float length = X * 2;
            float calc = 0;
            int count = 1;
            // Ticks are placed every 0.01 units along the bottom edge and rise from y = -Y. count
            // cycles from 1 to 5, so four ticks of 0.005 are followed by one of 0.01, which gives
            // a longer mark every fifth step.
            for (float set = 0.01f; set < length; set = set + 0.01f)
            {
                if (count != 5)
                {
                    calc = 0.005f;
                    count++;
                }
                else
                {
                    calc = 0.01f;
                    count = 1;
                }
                GL.Vertex2(-1d * X + set, -1 * Y);
                GL.Vertex2(-1d * X + set, -1 * Y + calc);
            }
            //縦の点線
            length = Y * 2 - faceData;
            // count restarts so the left edge begins its own cycle. Those ticks point right from x
            // = -X and stop faceData short of 2*Y, below the lowered top edge.
            count = 1;
            for (float set = 0.01f; set < length; set = set + 0.01f)
            {
                if (count != 5)
                {
                    calc = 0.005f;
                    count++;
                }
                else
                {
                    calc = 0.01f;
                    count = 1;
                }
                GL.Vertex2(-1d * X, -1 * Y + set);
                GL.Vertex2(-1d * X + calc, -1 * Y + set);
            }
            GL.End();

            GL.Enable(EnableCap.Lighting);

            int w = gl_width;
            int h = gl_height;

            GL.Enable(EnableCap.Blend);
            // The overlay switches to pixel space: the viewport covers the whole area, and the
            // orthographic projection puts (0,0) at the top-left with y growing downward.
            GL.Viewport(0, 0, w, h);
            GL.MatrixMode(MatrixMode.Projection);
            GL.LoadIdentity();
            GL.Ortho(0.0, (double)w, (double)h, 0.0, 0.0, 1000.0);

            GL.MatrixMode(MatrixMode.Modelview);
            // The identity modelview discards the camera translation and rotation applied above,
            // so the icon is placed in plain pixels.
            GL.LoadIdentity();

            NavigationLighting(1);

            float[] material_ambient = new float[] { 1, 1, 1, 0.2f };
            GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Ambient, material_ambient);
            GL.Enable(EnableCap.Texture2D);
            GL.BindTexture(TextureTarget.Texture2D, m_TextureID);
            // A Nearest min filter also replaces the default mipmapped minification filter, under
            // which a texture uploaded with only level 0 would be incomplete. Clamping stops edge
            // texels from wrapping.
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureBorderColor, new[] { 0.0f, 0.0f, 0.0f, 1.0f });
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapS, (int)TextureWrapMode.ClampToEdge);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapT, (int)TextureWrapMode.ClampToEdge);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMinFilter.Nearest);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)TextureMagFilter.Nearest);



            // The icon is 96 by 96 pixels, centred on the area; for example, w = 800 and h = 600
            // give drawX = 352 and drawY = 252.
            int drawWidth = 96;
            int drawHeight = 96;
            int drawX = w / 2 - (drawWidth / 2);
            int drawY = h / 2 - (drawHeight / 2);

            GL.Begin(PrimitiveType.Quads);

            // With y flipped, texture row 0 (the first uploaded bitmap row) lands on the top edge
            // of the quad, so the image shows upright.
            GL.TexCoord2(Vector2.Zero); GL.Vertex2(drawX, drawY);
            GL.TexCoord2(Vector2.UnitY); GL.Vertex2(drawX, drawY + drawHeight);
            GL.TexCoord2(Vector2.UnitX + Vector2.UnitY); GL.Vertex2(drawX + drawWidth, drawY + drawHeight);
            GL.TexCoord2(Vector2.UnitX); GL.Vertex2(drawX + drawWidth, drawY);

            GL.End();

            GL.Disable(EnableCap.Blend);
            GL.Disable(EnableCap.Texture2D);

            // Brings Light0 and Light1 back and ends with lighting disabled, overriding the Enable
            // made before the icon.
            NavigationLighting(0);


            // レイアウトを戻す
            GL.PopMatrix();


        }
    }
}
