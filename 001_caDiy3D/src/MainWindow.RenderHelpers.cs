/*
 * Draws the main window's OpenGL overlays with immediate-mode calls: a floor grid with axis lines,
 * planar shadows of scene and preview models, text labels in window pixels, a drag-selection
 * rectangle, and the on-screen information panel. DrawFloor draws every line through DrawLine, and
 * RenderShadow builds a per-object flattening matrix with CalcShadowMat. Both draw in the
 * projection the caller has set. DrawText2D and DrawSelectionArea replace the projection with an
 * orthographic one in window pixels and do not put it back. Several methods leave lighting,
 * blending or lights in fixed states on exit instead of restoring what was set before.
 * DrawInformationScreen reads toolbar, toggle, hover and selection state, fills the message
 * manager and status bar, then draws the panel and balloon information.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using MahApps.Metro.Controls;
using Font = System.Drawing.Font;
using Color = System.Drawing.Color;
using Size = System.Drawing.Size;
using Color4 = OpenTK.Graphics.Color4;

namespace caDiy3D
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindow : MetroWindow
    {
        #region scene

        /// <summary>
        /// Rendering the floor
        /// </summary>
        private void DrawFloor()
        {
            // a ends up as the half-extent of the grid and is shared by all four line loops and
            // the two axis lines.
            float a;
            int i;
            float fx, fz;
            float fSubGridOffset = 0.0f;


            // Both grid colours keep the floor colour's hue and saturation and take only lightness
            // from the settings, which are percentages, so 60 becomes 0.6.
            _2xHslColor hc = new _2xHslColor(
                m_Settings.FloorColor.GetHue(),
                m_Settings.FloorColor.GetSaturation(),
                m_Settings.FloorMainGridBrightness / 100.0f);

            _2xHslColor hc2 = new _2xHslColor(
                m_Settings.FloorColor.GetHue(),
                m_Settings.FloorColor.GetSaturation(),
                m_Settings.FloorSubGridBrightness / 100.0f);

            Color Col = _2xHslColor.ToRgb(hc);
            Color Col2 = _2xHslColor.ToRgb(hc2);

            int mesh = m_Settings.FloorGridDiv;

            Vector3[] v3f = new Vector3[2];

            double[] dColor = new double[] { Col.R / 255.0, Col.G / 255.0, Col.B / 255.0 };
            double[] dColor2 = new double[] { Col2.R / 255.0, Col2.G / 255.0, Col2.B / 255.0 };
            // Default axis colours are red for the line along Z at x = 0 and blue for the line
            // along X at z = 0.
            double[] aIconLine = new double[] { 1.0, 0.0, 0.0 };
            double[] bIconLine = new double[] { 0.0, 0.0, 1.0 };

            // While adding objects in standard edit mode, both axis lines take the main grid
            // colour; IsChecked is a nullable bool, so only an explicit true matches.
            if (ToolBarObjectAdd.IsVisible
                && ToggleButtonStandardEditMode.IsChecked == true)
            {
                dColor.CopyTo(aIconLine, 0);
                dColor.CopyTo(bIconLine, 0);
            }

            GL.LineWidth(0.5f);

            float ound;
            ound = m_Settings.FloorGridPitch;

            // The pitch is clamped to 0.01 and written back to the settings, so every loop below
            // advances and, with a near 10, there are at most about 1000 main lines per half-axis.
            if (ound < 0.01f)
            {
                ound = 0.01f;
                m_Settings.FloorGridPitch = ound;

            }

            // With mesh at 1 or below no sub lines are drawn, because the inner loops run from 1
            // to mesh - 1; pitch 1 with mesh 4 gives sub lines every 0.25.
            if (mesh > 1)
                fSubGridOffset = (float)(ound / mesh);

            // The loop body is empty: it steps a by the pitch until a reaches 10, giving the first
            // multiple at or above 10. For example, pitch 3 gives 3, 6, 9, 12, so a = 12. Repeated
            // float addition can leave a slightly off an exact multiple.
            for (a = ound; a < 10.0f; a += ound) ;

            // start rendering
            GL.PushMatrix();
            // Grid lines are flat-coloured, so lighting is off while they are drawn; it is
            // switched on again at the end whatever its state on entry.
            GL.Disable(EnableCap.Lighting);

            // Lines parallel to X span from -a to +a, at a Y just below zero.
            v3f[0].X = a;
            v3f[0].Y = -0.0002f;
            v3f[1].X = -a;
            v3f[1].Y = -0.0002f;

            // Positive-Z half: each pass handles the pitch cell that starts at fz.
            for (fz = 0.0f; fz <= a; fz += ound)
            {
                // Sub lines fill a cell only when the whole cell ends within a, so none extend
                // past the outermost main line.
                if (a >= (fz + ound))
                {
                    for (i = 1; i < mesh; i++)
                    {
                        v3f[0].Z = v3f[1].Z = fz + (fSubGridOffset * i);
                        DrawLine(dColor2, v3f);
                    }
                }

                // The main line at zero is skipped here and in the other three loops; the coloured
                // axis line drawn at the end stands there instead.
                if (fz > 0)
                {
                    v3f[0].Z = v3f[1].Z = fz;
                    DrawLine(dColor, v3f);
                }
            }

            // Mirrors the loop above, walking cells downward from 0 to -a.
            for (fz = 0.0f; fz >= -a; fz -= ound)
            {
                if (-a <= (fz - ound))
                {
                    for (i = 1; i < mesh; i++)
                    {
                        v3f[0].Z = v3f[1].Z = fz - (fSubGridOffset * i);
                        DrawLine(dColor2, v3f);
                    }
                }

                if (fz < 0)
                {
                    v3f[0].Z = v3f[1].Z = fz;
                    DrawLine(dColor, v3f);
                }
            }

            // Same pattern for lines parallel to Z, walking the X positions.
            v3f[0].Z = a;
            v3f[0].Y = -0.0002f;
            v3f[1].Z = -a;
            v3f[1].Y = -0.0002f;

            for (fx = 0.0f; fx <= a; fx += ound)
            {
                if (a >= (fx + ound))
                {
                    for (i = 1; i < mesh; i++)
                    {
                        v3f[0].X = v3f[1].X = fx + (fSubGridOffset * i);
                        DrawLine(dColor2, v3f);
                    }
                }
                if (fx > 0)
                {
                    v3f[0].X = v3f[1].X = fx;
                    DrawLine(dColor, v3f);
                }
            }

            for (fx = 0.0f; fx >= -a; fx -= ound)
            {
                if (-a <= (fx - ound))
                {
                    for (i = 1; i < mesh; i++)
                    {
                        v3f[0].X = v3f[1].X = fx - (fSubGridOffset * i);
                        DrawLine(dColor2, v3f);
                    }
                }

                if (fx < 0)
                {
                    v3f[0].X = v3f[1].X = fx;
                    DrawLine(dColor, v3f);
                }
            }

            // Axis lines through the origin, drawn after the grid with the colours chosen above.
            v3f[0] = new Vector3(0f, -0.0002f, a);
            v3f[1] = new Vector3(0f, -0.0002f, -a);
            DrawLine(aIconLine, v3f);

            v3f[0] = new Vector3(a, -0.0002f, 0f);
            v3f[1] = new Vector3(-a, -0.0002f, 0f);
            DrawLine(bIconLine, v3f);

            GL.Enable(EnableCap.Lighting);
            GL.PopMatrix();
        }

        /// <summary>
        /// Render line
        /// </summary>
        /// <param name="c">Color Array of Double Values</param>
        /// <param name="v">Array of OpenTK.Vector3 position vectors</param>
        private void DrawLine(double[] c, Vector3[] v)
        {
            // Each call opens and closes its own Begin/End pair, so it must not be called inside
            // another Begin block. Only the first two entries of v and the first three of c are
            // used.
            GL.Color3(c);
            GL.Begin(PrimitiveType.Lines);
            GL.Vertex3(v[0]);
            GL.Vertex3(v[1]);
            GL.End();
        }

        /// <summary>
        /// Rendering with shadows
        /// </summary>
        private void RenderShadow(List<_2xObject> Scene)
        {
            // No shadows are drawn while the camera's phai is negative.
            if (m_Camera.phai < 0)
                return;

            Matrix4 mat = new Matrix4();
            // Shadows blend with what is already drawn, and depth writes are switched off so
            // shadow fragments do not block geometry drawn after them.
            GL.Enable(EnableCap.Blend);
            GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);
            GL.DepthMask(false);

            foreach (_2xObject obj in Scene)
            {
                // Each object gets its own matrix because the light direction is measured from
                // that object's location.
                CalcShadowMat(obj.Location, ref mat);
                GL.PushMatrix();
                GL.MultMatrix(ref mat);
                obj.Draw(ModelDrawMode.eDrawShadow, ModelDrawOperation.eOperationDraw, m_Camera, false, new Color4(), false);
                GL.PopMatrix();
            }

            // Preview models being placed also cast shadows, except while the replacement panel is
            // shown.
            if (ToolBarObjectAdd.IsVisible)
                if (!spanelReplaxeButton.IsVisible)
                    if (m_AddPreModel.Count > 0)
                        foreach (_2xObject obj in m_AddPreModel)
                        {
                            CalcShadowMat(obj.Location, ref mat);
                            GL.PushMatrix();
                            GL.MultMatrix(ref mat);
                            obj.Draw(ModelDrawMode.eDrawShadow, ModelDrawOperation.eOperationDraw, m_Camera, false, new Color4(), false);
                            GL.PopMatrix();
                        }

            // Depth writes are restored and blending is switched off for later passes.
            GL.DepthMask(true);

            GL.Disable(EnableCap.Blend);
        }

        /// <summary>
        /// Calculate shadow matrix
        /// </summary>
        /// <param name="Location"></param>
        /// <param name="mat"></param>
        private void CalcShadowMat(Vector3 Location, ref Matrix4 mat)
        {
            // a, b and c become the unit light direction; d, e and g are the receiving plane's
            // normal and h is its plane constant.
            float a, b, c, d, e, g, h;

            float fx;
            float fy;
            float fz;

            float flen;

            // The light is fixed at (50, 100, 50), or, when the follow toggle is on, circles the Y
            // axis at radius 50 and height 100 at the camera's theta minus 30 degrees. Because of
            // the == false test, a null IsChecked takes the follow branch.
            if (StatusBarToggleLightFollow.IsChecked == false)
            {
                fx = 50.0f - Location.X;
                fy = 100.0f - Location.Y;
                fz = 50.0f - Location.Z;
            }
            else
            {
                // For example, theta 120 gives th = 90 degrees, which places the light at (50,
                // 100, 0).
                double th = (m_Camera.theta - 30) * Math.PI / 180;
                float x = (float)(50 * Math.Sin(th));
                float y = 100f;
                float z = (float)(50 * Math.Cos(th));
                fx = x - Location.X;
                fy = y - Location.Y;
                fz = z - Location.Z;

            }



            // Normalising makes a, b and c the unit vector from the object location toward the
            // light.
            flen = (float)Math.Sqrt((fx * fx) + (fy * fy) + (fz * fz));

            a = fx / flen;
            b = fy / flen;
            c = fz / flen;

            // Normal (0, 1, 0) makes the receiving plane horizontal.
            d = 0.0f;
            e = 1.0f;
            g = 0.0f;
            h = 0.0002f;

            //↓Temporarily move to (0, 0.0002, 0) to eliminate clipping

            mat.M11 = e * b + g * c; mat.M12 = -d * b; mat.M13 = -d * c; mat.M14 = 0.0f;
            // With d = 0, e = 1 and g = 0, OpenTK's row-vector convention maps a vertex (x, y, z)
            // to x - (y + h)·a/b and z - (y + h)·c/b after dividing by w = b, and collapses every
            // y to one height set by h. For the fixed light and an object at the origin, a/b = c/b
            // = 0.5, so a point at y = 2 shifts by about -1 in both X and Z.
            mat.M21 = -e * a; mat.M22 = d * a + g * c; mat.M23 = -e * c; mat.M24 = 0.0f;
            mat.M31 = -g * a; mat.M32 = -g * b; mat.M33 = d * a + e * b; mat.M34 = 0.0f;
            mat.M41 = -h * a; mat.M42 = -h * b; mat.M43 = -h * c; mat.M44 = d * a + e * b + g * c;

        }


        /// <summary>
        /// Picks the screen edge that DrawText2D measures x from.
        /// </summary>
        public enum TextLayout
        {
            Left,
            Right
        }

        /// <summary>
        /// Text writing (2D)
        /// </summary>
        /// <param name="layout"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="text"></param>
        /// <param name="font"></param>
        /// <param name="fontColor"></param>
        private void DrawText2D(
            TextLayout layout,
            int x,
            ref int y,
            string text,
            Font font,
            Color fontColor)
        {
            // 2D screen size
            int w = glControl1.Width;
            int h = glControl1.Height;

            // If text is empty
            if (text.Length == 0)
                return;

            //Text size
            Size sz;

            // Create bitmap
            m_TextMng.CreateTextTexture(text, font, out Bitmap tmap, fontColor, Color.FromArgb(0), Color.Gray, m_DpiScale, 5);

            // The bitmap from CreateTextTexture is disposed in finally whatever happens below.
            // Empty text has already returned before any bitmap is made.
            try
            {
                // Create texture
                m_Texture2 = GL.GenTexture();
                GL.BindTexture(TextureTarget.Texture2D, m_Texture2);
                // Format32bppArgb is laid out as B, G, R, A bytes in memory, which is why the
                // upload says Bgra. The bits are unlocked right after TexImage2D has copied them.
                var tdat = tmap.LockBits(new System.Drawing.Rectangle(0, 0, tmap.Width, tmap.Height),
                                         System.Drawing.Imaging.ImageLockMode.ReadOnly,
                                         System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                GL.TexImage2D(TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba, tdat.Width, tdat.Height, 0, OpenTK.Graphics.OpenGL.PixelFormat.Bgra, PixelType.UnsignedByte, tdat.Scan0);
                tmap.UnlockBits(tdat);
                sz = new Size(tmap.Width, tmap.Height);

                // For Right, x is a margin from the right edge. A width of 800, x = 10 and a
                // 120-pixel bitmap give x2 = 670.
                int x2;
                int y2;

                // 次のテキスト行
                y2 = y;
                // y is passed by reference and advanced by the bitmap height plus 8 pixels, so
                // consecutive calls stack lines downward. A 20-pixel bitmap at y = 10 draws at 10
                // and leaves y at 38.
                y += (int)sz.Height + 8;

                // X方向を調節
                if (layout == TextLayout.Left)
                    x2 = x;
                else
                    x2 = (int)(w - x - sz.Width);

                // Sets up pixel space with the origin at top-left and y growing downward, matching
                // the bitmap rows. PushMatrix and PopMatrix act on whichever matrix stack is
                // current at each call, and the projection set here stays in place after return.
                GL.Enable(EnableCap.Blend);
                GL.PushMatrix();
                GL.Viewport(0, 0, w, h);
                GL.MatrixMode(MatrixMode.Projection);
                GL.LoadIdentity();
                GL.Ortho(0, w, h, 0, 0, 1000);
                GL.MatrixMode(MatrixMode.Modelview);
                GL.LoadIdentity();
                GL.Enable(EnableCap.Lighting);

                // light setting
                float[] Light_Diffuse = new float[] { 1.0f, 1.0f, 1.0f, 1.0f };
                float[] Light_Specular = new float[] { 0.8f, 0.8f, 0.8f, 1.0f };
                float[] Light_Ambient = new float[] { 1.0f, 1.0f, 1.0f, 1.0f };
                float[] Light_Position = new float[] { 0.0f, 0.0f, -5.0f, 0.0f };

                // Lights 0 and 1 are swapped out for lights 3 and 4, which have full ambient and
                // diffuse for the overlay; 0 and 1 are switched back on near the end.
                GL.Disable(EnableCap.Light0);
                GL.Disable(EnableCap.Light1);
                GL.Light(LightName.Light3, LightParameter.Diffuse, Light_Diffuse);
                GL.Light(LightName.Light3, LightParameter.Specular, Light_Specular);
                GL.Light(LightName.Light3, LightParameter.Ambient, Light_Ambient);
                GL.Light(LightName.Light3, LightParameter.Position, Light_Position);

                GL.Light(LightName.Light4, LightParameter.Diffuse, Light_Diffuse);
                GL.Light(LightName.Light4, LightParameter.Specular, Light_Specular);
                GL.Light(LightName.Light4, LightParameter.Ambient, Light_Ambient);
                GL.Light(LightName.Light4, LightParameter.Position, Light_Position);

                GL.Enable(EnableCap.Light3);
                GL.Enable(EnableCap.Light4);

                // normalize normals
                GL.Enable(EnableCap.Normalize);

                // material parameter setting
                float[] mat_Ambient = new float[] { 0.2f, 0.2f, 0.2f, 1.0f };
                float[] mat_Specular = new float[] { 0.5f, 0.5f, 0.5f, 1.0f };
                GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Ambient, mat_Ambient);
                GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Specular, mat_Specular);

                // The backing quad is lit with dark grey ambient and black diffuse, and its 0.2
                // diffuse alpha makes it translucent under the enabled blending.
                float[] mat_Diffuse = new float[] { 0.0f, 0.0f, 0.0f, 0.2f };
                GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Diffuse, mat_Diffuse);

                // white background
                GL.Begin(PrimitiveType.Quads);
                // z = -0.1 keeps the backing quad within the ortho near/far range; it is drawn
                // before the text quad so the text lands on top.
                GL.Vertex3(x2, y2, -0.1);
                GL.Normal3(0, 0, 1);
                GL.Vertex3(x2, (int)(y2 + sz.Height), -0.1);
                GL.Normal3(0, 0, 1);
                GL.Vertex3((int)(x2 + sz.Width), (int)(y2 + sz.Height), -0.1);
                GL.Normal3(0, 0, 1);
                GL.Vertex3((int)(x2 + sz.Width), y2, -0.1);
                GL.Normal3(0, 0, 1);
                GL.End();

                GL.Enable(EnableCap.Texture2D);
                GL.BindTexture(TextureTarget.Texture2D, m_Texture2);

                GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureBorderColor, new float[] { 0, 0, 0, 1 });

                GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapS, (int)TextureWrapMode.Repeat);
                GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapT, (int)TextureWrapMode.Repeat);

                // Nearest filtering keeps glyph pixels sharp, since the quad is exactly the
                // bitmap's pixel size.
                GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMinFilter.Nearest);
                GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)TextureMagFilter.Nearest);
                // White ambient and diffuse let the lit textured quad show the bitmap's own
                // colours.
                float[] mat_Diffuse2 = new float[] { 1f, 1f, 1f, 1f };
                float[] mat_Ambient2 = new float[] { 1f, 1f, 1f, 1f };
                //  Screen message foreground writing color and diagram
                GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Ambient, mat_Ambient2);
                GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Diffuse, mat_Diffuse2);

                GL.Begin(PrimitiveType.Quads);
                // Texture coordinate (0, 0) is the bitmap's first row, placed at the top-left
                // corner because y grows downward here.
                GL.TexCoord2(Vector2.Zero);
                GL.Vertex2(x2, y2);
                GL.TexCoord2(Vector2.UnitY);
                GL.Vertex2(x2, (y2 + sz.Height));
                GL.TexCoord2(Vector2.UnitX + Vector2.UnitY);
                GL.Vertex2(x2 + sz.Width, y2 + sz.Height);
                GL.TexCoord2(Vector2.UnitX);
                GL.Vertex2(x2 + sz.Width, y2);
                GL.End();


                // Lights 0 and 1 are put back; lighting, texturing and blending all end switched
                // off.
                GL.Disable(EnableCap.Light3);
                GL.Disable(EnableCap.Light4);

                GL.Enable(EnableCap.Light0);
                GL.Enable(EnableCap.Light1);

                /////////////////////////
                // Light off
                GL.Disable(EnableCap.Lighting);

                // texture off
                GL.Disable(EnableCap.Texture2D);

                GL.PopMatrix();
                GL.Disable(EnableCap.Blend);

                // Screen message deletion
                GL.DeleteTexture(m_Texture2);
            }
            finally
            {
                tmap.Dispose();
            }
        }

        /// <summary>
        /// Draw a range-selected rectangle
        /// </summary>
        private void DrawSelectionArea()
        {
            // 2D screen size
            int w = glControl1.Width;
            int h = glControl1.Height;

            // A negative Left means no drag rectangle is active.
            if (m_AreaRect.Left < 0)
                return;

            GL.PushMatrix();
            GL.Disable(EnableCap.Lighting);
            GL.Enable(EnableCap.Normalize);

            GL.Color3(0.3f, 0.3f, 1.0f);
            GL.LineWidth(1.0f);
            GL.Viewport(0, 0, w, h);
            GL.MatrixMode(MatrixMode.Projection);
            GL.LoadIdentity();
            // Unlike DrawText2D, this projection puts the origin at bottom-left with y upward, so
            // m_AreaRect is read in that orientation.
            GL.Ortho(0, w, 0, h, -1, 1);
            GL.MatrixMode(MatrixMode.Modelview);
            GL.LoadIdentity();
            // The 0.375 offset is the common trick for landing integer coordinates near pixel
            // centres so one-pixel lines rasterise crisply.
            GL.Translate(0.375, 0.375, 0);
            GL.Enable(EnableCap.Blend);
            GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);

            // The outline is drawn first in solid blue, then the fill. The fill's colour is set
            // inside its Begin with alpha 0.4, so it blends over both the scene and the outline.
            GL.Begin(PrimitiveType.LineLoop);
            GL.Vertex2(m_AreaRect.Left, m_AreaRect.Top);
            GL.Vertex2(m_AreaRect.Right, m_AreaRect.Top);
            GL.Vertex2(m_AreaRect.Right, m_AreaRect.Bottom);
            GL.Vertex2(m_AreaRect.Left, m_AreaRect.Bottom);
            GL.End();
            GL.Begin(PrimitiveType.Polygon);
            GL.Color4(0.7, 0.7, 0.8, 0.4);
            GL.Vertex2(m_AreaRect.Left, m_AreaRect.Top);
            GL.Vertex2(m_AreaRect.Right, m_AreaRect.Top);
            GL.Vertex2(m_AreaRect.Right, m_AreaRect.Bottom);
            GL.Vertex2(m_AreaRect.Left, m_AreaRect.Bottom);
            GL.End();

            GL.Disable(EnableCap.Blend);
            // Lighting is switched on at exit whatever its state on entry, and the orthographic
            // projection stays in place.
            GL.Enable(EnableCap.Lighting);
            GL.PopMatrix();
        }

        /// <summary>
        /// Screen information display (information display process)
        /// </summary>
        private void DrawInformationScreen()
        {
            string scrText = "";

            // In the case of a hovered model, identify the layer
            string scrLayer = "";
            // Finds the hovered model's layer label by matching its Layer against each
            // LayerListItem's LayerID in the list box; the label stays empty if nothing matches.
            if (m_HotModel != null)
            {
                foreach (var item in listBoxLayer.Items)
                {
                    LayerListItem layerItem = item as LayerListItem;
                    if (layerItem == null)
                        continue;

                    if (m_HotModel.Layer == layerItem.LayerID)
                    {
                        scrLayer = layerItem.LayerText;
                        break;
                    }
                }
            }

            // Maps the background mode to the message manager's index 0, 1 or 2; object-add mode
            // overrides it to 2 below, and any other mode keeps the previous value.
            if (m_Settings.SceneBackgroundMode == 0)
                m_MessageManager.BackGroud = 0;

            if (m_Settings.SceneBackgroundMode == BackgroundMode.e_Background2)
                m_MessageManager.BackGroud = 1;

            if (m_Settings.SceneBackgroundMode == BackgroundMode.e_Background3)
                m_MessageManager.BackGroud = 2;

            if (ToolBarObjectAdd.IsVisible)
            {
                m_MessageManager.BackGroud = 2;

                // Display "Please specify the placement location"
                if (String.IsNullOrWhiteSpace(m_ScreenText))
                {
                    // Runs only when m_ScreenText is blank, so text set elsewhere wins. Edit mode
                    // off with the replace panel hidden gives placement help, edit mode off with
                    // the panel shown gives replacement help, and anything else, including a null
                    // IsChecked, gives the edit message.
                    if (ToggleButtonStandardEditMode.IsChecked == false)
                        if (!spanelReplaxeButton.IsVisible)
                            scrText = Properties.Resources.mainDInfoScraddHelp;
                        else
                            scrText = Properties.Resources.mainMsgHelpReplacement;
                    else
                        scrText = Properties.Resources.MainWindowstsMsgEdit;

                    m_ScreenText = scrText;
                }

                // Selected model information
                List<_2xObject> li = new List<_2xObject>();
                // In add mode the panel shows at most one model: the first preview model, or the
                // replacement model while the replace panel is shown. Its size is passed as zero.
                float area = 0;
                if (!spanelReplaxeButton.IsVisible)
                {
                    if (m_AddPreModel.Count > 0)
                    {
                        li.Add(m_AddPreModel[0]);
                        area = m_AddPreModel[0].SurfaceArea;
                    }
                }
                else
                {
                    // Information on the model being mouse over
                    if (m_HotModel != null) m_MessageManager.SetHotItem(null, m_nHotModelGroupMember, scrLayer);

                    // In replace mode the hover entry carries no model, only the group member
                    // index and the layer label.
                    if (m_AddPreModelReplaced != null)
                    {
                        li.Add(m_AddPreModelReplaced);
                        area = m_AddPreModelReplaced.SurfaceArea;
                    }
                }

                m_MessageManager.SetSelectedItem(li, area, new Vector3(), true);
                StatusBarText1.Text = m_ScreenText;
            }
            else
            {
                // area
                float area = 0;
                // Outside add mode, the area is the sum over all selected models and the size
                // comes from the manipulator.
                foreach (_2xObject obj in m_SelectedModels)
                {
                    area += obj.SurfaceArea;
                }

                // size
                Vector3 size = m_Manipulator.ModelSize;

                // display information
                m_MessageManager.SetSelectedItem(m_SelectedModels, area, size, false);

                // Information on the model being mouse over
                m_MessageManager.SetHotItem(m_HotModel, m_nHotModelGroupMember, scrLayer);

                // The status bar shows a single line, so CRLF breaks become spaces here; in add
                // mode the text is shown unchanged.
                StatusBarText1.Text = m_ScreenText.Replace("\r\n", " ");
            }

            // Information screen drawing
            m_MessageManager.Draw(glControl1.Width, glControl1.Height);

            // Balloon information is drawn after the panel.
            drawBalloonInformation();
        }
        #endregion scene
    }
}
