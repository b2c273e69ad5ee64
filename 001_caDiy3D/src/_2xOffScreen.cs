/*
 * Renders a set of models once into a temporary GL framebuffer that is the same size as a given
 * bitmap, then copies the pixels into that bitmap. Render makes the control's context current and
 * builds the framebuffer with colour and depth-stencil renderbuffers. It sets projection, view and
 * one directional light from the camera, then draws each model that passes both the Hide flag and
 * the visible callback, using its layer colour. Afterwards it reads the pixels back, flips them to
 * top-down order, and deletes the framebuffer objects in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;

namespace caDiy3D
{
    /// <summary>
    /// GLコントロールの文脈でフレームバッファに描き、ビットマップへ読み出す(印刷・画像出力・サムネイル)
    /// </summary>
    public static class _2xOffScreen
    {
        /// <summary>
        /// 表示対象のモデルを camera から描いて bmp に写す。layerColor が default 以外のモデルはその色で描く。
        /// </summary>
        public static void Render(GLControl glControl, IEnumerable<_2xObject> models, _2xCamera camera, Bitmap bmp,
                                  Func<_2xObject, bool> visible, Func<_2xObject, Color4> layerColor, Color background)
        {
            int w = bmp.Width, h = bmp.Height;
            // Every GL call below, including creating the framebuffer names, goes to the current
            // context, so this must come first.
            glControl.MakeCurrent();

            int fbo = GL.GenFramebuffer();
            int colorBuffer = GL.GenRenderbuffer();
            int depthBuffer = GL.GenRenderbuffer();
            GL.BindFramebuffer(FramebufferTarget.Framebuffer, fbo);
            GL.BindRenderbuffer(RenderbufferTarget.Renderbuffer, colorBuffer);
            // Both renderbuffers take the bitmap's width and height, so the read-back below covers
            // exactly the bitmap's pixels.
            GL.RenderbufferStorage(RenderbufferTarget.Renderbuffer, RenderbufferStorage.Rgba8, w, h);
            GL.FramebufferRenderbuffer(FramebufferTarget.Framebuffer, FramebufferAttachment.ColorAttachment0, RenderbufferTarget.Renderbuffer, colorBuffer);
            GL.BindRenderbuffer(RenderbufferTarget.Renderbuffer, depthBuffer);
            GL.RenderbufferStorage(RenderbufferTarget.Renderbuffer, RenderbufferStorage.Depth24Stencil8, w, h);
            GL.FramebufferRenderbuffer(FramebufferTarget.Framebuffer, FramebufferAttachment.DepthStencilAttachment, RenderbufferTarget.Renderbuffer, depthBuffer);
            try
            {
                GL.Viewport(0, 0, w, h);
                GL.ClearColor(background);
                GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit | ClearBufferMask.StencilBufferBit);

                GL.MatrixMode(MatrixMode.Projection);
                GL.LoadIdentity();
                // The cast keeps the aspect ratio fractional: an 800×600 bitmap gives 1.333, where
                // integer division would give 1.
                camera.ViewSet((float)w / h);
                GL.MatrixMode(MatrixMode.Modelview);
                Matrix4 look = camera.LookAt();
                GL.LoadMatrix(ref look);

                // 視点側からの平行光
                Vector3 dir = -camera.LookVect();
                GL.Enable(EnableCap.DepthTest);
                GL.Enable(EnableCap.Lighting);
                GL.Enable(EnableCap.Normalize);
                GL.Enable(EnableCap.Blend);
                GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);
                GL.Light(LightName.Light0, LightParameter.Diffuse, new float[] { 0.8f, 0.8f, 0.8f, 1.0f });
                GL.Light(LightName.Light0, LightParameter.Ambient, new float[] { 0.4f, 0.4f, 0.4f, 1.0f });
                GL.Light(LightName.Light0, LightParameter.Specular, new float[] { 0.5f, 0.5f, 0.5f, 1.0f });
                // A w of 0 makes Light0 directional; it is set after the view matrix is loaded, so
                // GL transforms it by that matrix and dir is taken in world space.
                GL.Light(LightName.Light0, LightParameter.Position, new float[] { dir.X, dir.Y, dir.Z, 0.0f });
                GL.Enable(EnableCap.Light0);

                foreach (_2xObject model in models)
                {
                    if (!model.Hide && visible(model))
                    {
                        model.Draw(camera.SceneDrawMode, ModelDrawOperation.eOperationDraw, camera, false, layerColor(model));
                    }
                }
                // Waits until all drawing has completed before the pixels are read.
                GL.Finish();

                BitmapData data = bmp.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                // Format32bppArgb stores each pixel as bytes B, G, R, A, which matches Bgra with
                // UnsignedByte, and its 4×width row stride matches GL's packed rows, so the copy
                // needs no conversion.
                GL.ReadPixels(0, 0, w, h, OpenTK.Graphics.OpenGL.PixelFormat.Bgra, PixelType.UnsignedByte, data.Scan0);
                bmp.UnlockBits(data);
                // GLの行は下から
                bmp.RotateFlip(RotateFlipType.RotateNoneFlipY);
            }
            finally
            {
                GL.BindFramebuffer(FramebufferTarget.Framebuffer, 0);
                GL.DeleteRenderbuffer(colorBuffer);
                GL.DeleteRenderbuffer(depthBuffer);
                GL.DeleteFramebuffer(fbo);
            }
        }
    }
}
