/*
 * Turns text into things OpenGL can draw: GDI+ bitmaps uploaded as textures, per-character outline
 * or bitmap display lists built through WGL, and a tessellated glyph polygon. The display-list
 * paths need the hDC property set to the device context of the current GL context, and they select
 * a font into it before the wgl calls read from it. TextOutline returns a list base together with
 * per-line offsets and a size, so the caller can place each line. GenarateFontAlphabet has to
 * succeed before TextOutAlphabet draws anything, because a list base of 0 makes it return early.
 * CreateTextPolygon tessellates on its first call, caches the triangles in the vertices and
 * indices fields, and later calls just redraw them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using OpenTK.Graphics.OpenGL;
using System.Windows.Media;
using System.Windows.Controls;
using OpenTK;
using Color = System.Drawing.Color;
using Pen = System.Drawing.Pen;
using PixelFormat = System.Drawing.Imaging.PixelFormat;

namespace caDiy3D
{
    public class _2xText
    {

        /// <summary>
        /// Format argument for wglUseFontOutlines that asks for filled polygon glyphs rather than
        /// line outlines.
        /// </summary>
        private const int WGL_FONT_POLYGONS = 1;
        /// <summary>
        /// Device context used by every SelectObject and wgl font call here. It is only assigned
        /// through the write-only hDC property.
        /// </summary>
        IntPtr m_hDC;

        /// <summary>
        /// Triangle data cached by CreateTextPolygon on its first call; indices holds three entries
        /// per triangle, each an index into vertices.
        /// </summary>
        IList<Vector4> vertices;
        IList<int> indices;

        //-------------OpenGL DLL-------------------------
        [DllImport("opengl32.dll", EntryPoint = "wglUseFontBitmaps", CharSet = CharSet.Unicode)]
        public static extern bool wglUseFontBitmaps(IntPtr hdc, int start, int count, uint listbase);

        [DllImport("opengl32.dll", EntryPoint = "wglUseFontBitmapsW", CharSet = CharSet.Unicode)]
        public static extern bool wglUseFontBitmapsW(IntPtr param0, uint param1, uint param2, uint param3);

        /// <summary>
        /// BuildOutlineLists always calls this with count 1, so the single GLYPHMETRICSFLOAT passed
        /// by ref is filled for exactly the glyph just built.
        /// </summary>
        [DllImport("opengl32", CharSet = CharSet.Unicode)]
        public static extern bool wglUseFontOutlines(IntPtr hdc, int first, int count, uint listBase, float deviation, float extrusion, int format, ref GLYPHMETRICSFLOAT glyphMetrics);

        //-------------gdi32-------------------------
        [DllImport("gdi32.dll")]
        public static extern IntPtr SelectObject(IntPtr hdc, IntPtr bmp);

        [DllImport("gdi32.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr CreateFontIndirect([In, MarshalAs(UnmanagedType.LPStruct)] LOGFONT lplf);

        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr handle);

        [DllImport("gdi32.dll")]
        public static extern IntPtr GetStockObject(StockObjects fnObject);

        public IntPtr hDC
        {
            set { m_hDC = value; }
        }

        /// <summary>
        /// Field order mirrors the Win32 GLYPHMETRICSFLOAT layout, which marshalling relies on
        /// because C# structs default to sequential layout. BuildOutlineLists reads only the glyph
        /// origin X and the horizontal cell advance.
        /// </summary>
        public struct GLYPHMETRICSFLOAT
        {
            public float gmfBlackBoxX;
            public float gmfBlackBoxY;
            public POINTFLOAT gmfptGlyphOrigin;
            public float gmfCellIncX;
            public float gmfCellIncY;
        }

        public enum StockObjects
        {
            WHITE_BRUSH = 0,
            LTGRAY_BRUSH = 1,
            GRAY_BRUSH = 2,
            DKGRAY_BRUSH = 3,
            BLACK_BRUSH = 4,
            NULL_BRUSH = 5,
            HOLLOW_BRUSH = NULL_BRUSH,
            WHITE_PEN = 6,
            BLACK_PEN = 7,
            NULL_PEN = 8,
            OEM_FIXED_FONT = 10,
            ANSI_FIXED_FONT = 11,
            ANSI_VAR_FONT = 12,
            SYSTEM_FONT = 13,
            DEVICE_DEFAULT_FONT = 14,
            DEFAULT_PALETTE = 15,
            SYSTEM_FIXED_FONT = 16,
            DEFAULT_GUI_FONT = 17,
            DC_BRUSH = 18,
            DC_PEN = 19
        }

        public struct POINTFLOAT
        {
            public float x;
            public float y;
        }

        /// <summary>
        /// Renders text into a new bitmap sized from the measured text plus a margin on every side,
        /// with a one-pixel edge rectangle. The caller owns the returned bitmap.
        /// </summary>
        public void CreateTextTexture(string text, Font font, out Bitmap bmp, Color ForeColor, Color BackColor, Color EdgeColor, System.Windows.Point dpi_scale, int margin = 5)
        {
            const double scale = 1.02;
            // Measures at the font's device size, using the Graphics of a throwaway 100 x 100
            // bitmap; dividing by dpi_scale turns that into logical pixels in w and h.
            var size = System.Windows.Forms.TextRenderer.MeasureText(Graphics.FromImage(new Bitmap(100,100)), text, font);
            int w = (int)(size.Width / dpi_scale.X);
            int h = (int)(size.Height / dpi_scale.Y);
            // Example with the default margin 5: a 200 x 30 measurement at a DPI scale of 1.5
            // gives w = 133 and h = 20, so the bitmap is (int)(135.66 + 10) = 145 by (int)(20.4 +
            // 10) = 30.
            bmp = new Bitmap((int)(w*scale + margin * 2), (int)(h*scale + margin * 2));
            bmp.MakeTransparent();

            var g = Graphics.FromImage(bmp);
            g.Clear(BackColor);
            var pen = new Pen(EdgeColor);
            // The border is drawn before the scale transform, so it is in bitmap pixels and uses
            // the unscaled w and h; with the numbers above it spans 142 x 29.
            g.DrawRectangle(pen, new Rectangle(0, 0, w + margin * 2 - 1, h + margin * 2 - 1));
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

            var brash = new SolidBrush(ForeColor);

            // Text is drawn at device size, so scaling by 1/dpi shrinks it to logical pixels. The
            // origin is multiplied by the same factor so it lands back near margin: 5 * 1.5 = 7.5,
            // truncated to 7, then 7 / 1.5 ≈ 4.67 bitmap pixels.
            g.ScaleTransform((float)(1 / dpi_scale.X), (float)(1 / dpi_scale.Y));
            g.DrawString(text, font, brash, (int)(margin * dpi_scale.X), (int)(margin * dpi_scale.Y));
        }

        /// <summary>
        /// Rebuilds the GL texture for texture_info from its Text, then writes the new texture ID
        /// and the bitmap size back into it. A current GL context is required.
        /// </summary>
        public void CreateBindTextTexture(TextTextureInfo texture_info,Font font, Color fore_color,Color back_color,Color edge_color,System.Windows.Point dpi_scale,int margin)
        {
            // Empty text returns early and leaves any existing texture and the stored sizes
            // untouched.
            if (texture_info.Text.Length == 0)
            {
                return;
            }

            Bitmap bmp;
            CreateTextTexture(texture_info.Text, font, out bmp, fore_color, back_color, edge_color, dpi_scale, margin);
            try
            {

                // An ID above 0 means an earlier call created a texture, so it is deleted before a
                // new one is generated; 0 is the value TextTextureInfo starts with.
                if (texture_info.TextureID > 0)
                {
                    GL.DeleteTexture(texture_info.TextureID);
                }

                texture_info.TextureID = GL.GenTexture();
                GL.BindTexture(TextureTarget.Texture2D, texture_info.TextureID);

                // GDI+ keeps 32bpp ARGB pixels in memory as B, G, R, A bytes, so the upload
                // declares Bgra as the source format while asking for an RGBA internal format.
                BitmapData bmpdata = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                GL.TexImage2D(TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba, bmpdata.Width, bmpdata.Height, 0, OpenTK.Graphics.OpenGL.PixelFormat.Bgra, PixelType.UnsignedByte, bmpdata.Scan0);
                bmp.UnlockBits(bmpdata);

                // These sizes include the margins and the extra scale factor, not just the text
                // extent.
                texture_info.TextureWidth = bmp.Width;
                texture_info.TextureHeight = bmp.Height;

            }
            finally
            {
                // The bitmap only feeds TexImage2D, so it is released here even when a GL call
                // throws.
                bmp.Dispose();
            }
        }

        /// <summary>
        /// 1文字ごとにアウトライン文字の表示リストを作る（listBase + i が i 文字目、改行文字は空のリスト）。
        /// 各リストは文字を描いて文字送り分 X へ進む。size は最長行の幅と行数分の高さ（em 単位）。
        /// offsets は行ごとの開始位置で、X はそれまでの行の送り量を戻す値、Y は1行目を上にした行の高さ。
        /// hDC の設定と GL コンテキストが必要。
        /// </summary>
        public void TextOutline(string text, Font font, ref PointF size, ref List<PointF> offsets, out uint listBase)
        {
            float space;
            // This overload discards the first-glyph origin that the shared builder produces.
            listBase = BuildOutlineLists(text, font, ref size, offsets, out space);
        }

        /// <summary>
        /// 1行の文字列用。space には先頭文字の左の空き（グリフ原点の X）が入る。
        /// </summary>
        public void TextOutline(string text, Font font, ref PointF size, ref float space, out uint listBase)
        {
            listBase = BuildOutlineLists(text, font, ref size, new List<PointF>(), out space);
        }

        /// <summary>
        /// Shared body of both TextOutline overloads. It compiles one display list per character,
        /// sums glyph advances per line, and derives offsets and size from those sums.
        /// </summary>
        private uint BuildOutlineLists(string text, Font font, ref PointF size, List<PointF> offsets, out float space)
        {
            space = 0.0f;
            // At least one list is requested so an empty string still gets a valid base. Character
            // i maps to listBase + i, which keeps the lists aligned with the text for CallLists.
            uint listBase = (uint)GL.GenLists(Math.Max(text.Length, 1));
            IntPtr hFont = font.ToHfont();
            // wglUseFontOutlines builds glyphs from the font selected in the DC, so the GDI font
            // is selected first; after the loop the previous font is restored and the new handle
            // is deleted.
            IntPtr oldFont = SelectObject(m_hDC, hFont);
            List<float> lineWidths = new List<float> { 0.0f };
            GLYPHMETRICSFLOAT gm = new GLYPHMETRICSFLOAT();
            for (int i = 0; i < text.Length; i++)
            {
                // Both newline characters get an empty list so the indices stay aligned, but only
                // '\n' opens a new width entry, so "\r\n" counts as a single line break.
                if ((text[i] == '\r') || (text[i] == '\n'))
                {
                    GL.NewList(listBase + (uint)i, ListMode.Compile);
                    GL.EndList();
                    if (text[i] == '\n') lineWidths.Add(0.0f);
                    continue;
                }
                wglUseFontOutlines(m_hDC, text[i], 1, listBase + (uint)i, 0.0f, 0.0f, WGL_FONT_POLYGONS, ref gm);
                // Only the first character sets space, so it stays 0 when the text starts with a
                // newline.
                if (i == 0) space = gm.gmfptGlyphOrigin.x;
                // Advances add up per line; for "AB\nC" with every advance 0.6, lineWidths ends as
                // [1.2, 0.6].
                lineWidths[lineWidths.Count - 1] += gm.gmfCellIncX;
            }
            SelectObject(m_hDC, oldFont);
            DeleteObject(hFont);

            // Line spacing divided by em height gives the line height in em units, the unit the
            // outline glyphs are built in.
            float lineHeight = (float)font.FontFamily.GetLineSpacing(font.Style) / font.FontFamily.GetEmHeight(font.Style);
            float done = 0.0f;
            offsets.Clear();
            for (int k = 0; k < lineWidths.Count; k++)
            {
                // Each line's X undoes the advance already made by the earlier lines' lists, and Y
                // puts the first line highest and the last at 0. With widths [1.2, 0.6] and a line
                // height of 1.15 this gives (0, 1.15) and (-1.2, 0), and size becomes (1.2, 2.3).
                offsets.Add(new PointF(-done, (lineWidths.Count - 1 - k) * lineHeight));
                done += lineWidths[k];
            }
            size = new PointF(lineWidths.Max(), lineHeight * lineWidths.Count);
            return listBase;
        }

        /// <summary>
        /// Lets CreateTextPolygon build the tessellation once; later calls reuse vertices and
        /// indices.
        /// </summary>
        private bool flag_first = true;
        /// <summary>
        /// Turns the outline of one glyph into flat contours, tessellates it into triangles on the
        /// first call, and draws those triangles at one tenth scale on every call.
        /// </summary>
        public void CreateTextPolygon()
        {
            
            // GlyphTypefaceのインスタンスを作りその初期化子にフォントファイルのl絶対パスを記述すればOK
            var gtf = new GlyphTypeface(new Uri("C:\\Windows\\Fonts\\msmincho.TTC"));

            char letter = 'A';
            ushort glyphIndex;
            int divitions = 10;

            var polygons = new List<List<Vector3>>();



            // The Push/Pop pair keeps the 0.1 scale local to this drawing.
            GL.PushMatrix();
            GL.Scale(0.1, 0.1, 0.1);

            if (flag_first)
            {

                flag_first = false;

                // If the font has no glyph for the letter, TryGetValue leaves glyphIndex at 0.
                gtf.CharacterToGlyphMap.TryGetValue((int)letter, out glyphIndex);

                // Outline at em size 12, converted to path figures; each figure becomes one
                // contour in polygons.
                var fig = gtf.GetGlyphOutline(glyphIndex, (double)12, 12).GetOutlinedPathGeometry().Figures;
                foreach (var seg in fig)
                {
                    var poly = new List<Vector3>();

                    // Y is negated for every point, which flips WPF's downward-growing Y axis.
                    poly.Add(new Vector3((float)seg.StartPoint.X, (float)seg.StartPoint.Y * -1, 0));

                    foreach (var seg2 in seg.Segments)
                    {
                        if (seg2.GetType() == typeof(PolyBezierSegment))
                        {
                            PolyBezierSegment Bseg = (PolyBezierSegment)seg2;
                            Vector3 start, p1, p2, p3;
                            start = poly[poly.Count - 1];
                            p1 = new Vector3();
                            p2 = new Vector3();
                            p3 = new Vector3();
                            int c_cnt = 0;

                            // A PolyBezierSegment lists its points in triples: first control,
                            // second control, end point. Every third point completes one cubic,
                            // which is flattened from the running start, and that end point then
                            // becomes the next start.
                            foreach (var point in Bseg.Points)
                            {
                                if (c_cnt % 3 == 0) p1 = new Vector3((float)point.X, (float)point.Y * -1, 0);
                                if (c_cnt % 3 == 1) p2 = new Vector3((float)point.X, (float)point.Y * -1, 0);
                                if (c_cnt % 3 == 2)
                                {
                                    p3 = new Vector3((float)point.X, (float)point.Y * -1, 0);
                                    BezierSegmentToPoly(divitions, start, p3, p1, p2, poly);
                                    start = p3;
                                }
                                c_cnt++;
                            }
                        }

                        else if (seg2.GetType() == typeof(BezierSegment))
                        {
                            BezierSegment Bseg = (BezierSegment)seg2;
                            Vector3 start = poly[poly.Count - 1];
                            Vector3 p1 = new Vector3((float)Bseg.Point1.X, (float)Bseg.Point1.Y * -1, 0);
                            Vector3 p2 = new Vector3((float)Bseg.Point2.X, (float)Bseg.Point2.Y * -1, 0);
                            Vector3 p3 = new Vector3((float)Bseg.Point3.X, (float)Bseg.Point3.Y * -1, 0);
                            // BezierSegmentToPoly takes the end point before the two control
                            // points.
                            BezierSegmentToPoly(divitions, start, p3, p1, p2, poly);
                        }

                        else if (seg2.GetType() == typeof(PolyLineSegment))
                        {
                            var points = ((PolyLineSegment)seg2).Points;
                            foreach (var point in points)
                            {
                                poly.Add(new Vector3((float)point.X, (float)point.Y * -1, 0));
                            }
                        }
                        else if (seg2.GetType() == typeof(LineSegment))
                        {
                            LineSegment Bseg = (LineSegment)seg2;
                            poly.Add(new Vector3((float)Bseg.Point.X, (float)Bseg.Point.Y * -1, 0));
                        }
                    }

                    polygons.Add(poly);
                }

                var tess = new _2xTesselator();
                tess.BeginPolygon();
                foreach (var poly in polygons)
                {
                    tess.BeginContour();
                    foreach (var pt in poly)
                    {
                        if (pt != poly[0])
                        {
                            tess.AddVertex(pt);
                        }
                    }
                    tess.EndContour();
                }
                tess.EndPolygon();

                tess.PrintVertices();
                tess.PrintIndicies();

                vertices = new List<Vector4>();
                indices = new List<int>();

                // The tessellator output replaces the lists just created, and these are what the
                // drawing loop reads.
                vertices = tess.Vertex;
                indices = tess.Indices;
            }

            if (vertices != null || indices != null)
            {
                // Each index triple is drawn as its own polygon in reversed order (v3, v2, v1),
                // which flips the winding of the tessellator's order. v3 is sent again at the end.
                // Only X, Y and Z of each Vector4 are used.
                for (int i = 0; i < indices.Count / 3; i++)
                {
                    var v1 = indices[i * 3];
                    var v2 = indices[i * 3 + 1];
                    var v3 = indices[i * 3 + 2];
                    GL.Begin(PrimitiveType.Polygon);
                    GL.Vertex3(vertices[v3].X, vertices[v3].Y, vertices[v3].Z);
                    GL.Vertex3(vertices[v2].X, vertices[v2].Y, vertices[v2].Z);
                    GL.Vertex3(vertices[v1].X, vertices[v1].Y, vertices[v1].Z);
                    GL.Vertex3(vertices[v3].X, vertices[v3].Y, vertices[v3].Z);
                    GL.End();
                }
            }
           
            GL.PopMatrix();
        }

        /// <summary>
        /// Flattens one cubic Bezier from p1 to p2 with controls c1 and c2 by de Casteljau's
        /// construction, appending points at t = 1/nDiv up to 1. The start point is skipped because
        /// poly already ends with it. With nDiv 10 that is t = 0.1 … 1.0, and the last point equals
        /// p2. The return value is true in every case.
        /// </summary>
        bool BezierSegmentToPoly(int nDiv, Vector3 p1, Vector3 p2, Vector3 c1, Vector3 c2, List<Vector3> poly)
        {
            Vector3 v00, v01, v02, v10, v20, v30;
            for (int i = 1; i <= nDiv; ++i)
            {
                float t = (1.0f / nDiv) * i;
                // The first three points interpolate along p1→c1, c1→c2 and c2→p2; the next lines
                // interpolate between those again until v30 lies on the curve.
                v00 = new Vector3(p1.X + (c1.X - p1.X) * t, p1.Y + (c1.Y - p1.Y) * t, p1.Z + (c1.Z - p1.Z) * t);
                v01 = new Vector3(c1.X + (c2.X - c1.X) * t, c1.Y + (c2.Y - c1.Y) * t, c1.Z + (c2.Z - c1.Z) * t);
                v02 = new Vector3(c2.X + (p2.X - c2.X) * t, c2.Y + (p2.Y - c2.Y) * t, c2.Z + (p2.Z - c2.Z) * t);
                v10 = new Vector3(v00.X + (v01.X - v00.X) * t, v00.Y + (v01.Y - v00.Y) * t, v00.Z + (v01.Z - v00.Z) * t);
                v20 = new Vector3(v01.X + (v02.X - v01.X) * t, v01.Y + (v02.Y - v01.Y) * t, v01.Z + (v02.Z - v01.Z) * t);
                v30 = new Vector3(v10.X + (v20.X - v10.X) * t, v10.Y + (v20.Y - v10.Y) * t, v10.Z + (v20.Z - v10.Z) * t);
                poly.Add(v30);
            }
            return true;
        }

        /// <summary>
        /// List base of the 256 bitmap glyph lists. A value of 0 means no font is ready.
        /// </summary>
        uint AlphabetFontDL = 0;
        /// <summary>
        /// Builds bitmap display lists for character codes 0 to 255 from a GDI font with the given
        /// face, height and weight, so that code n lands in list base + n.
        /// </summary>
        public void GenarateFontAlphabet(string fontname, int Height, int Weight)
        {
            AlphabetFontDL = 0;

            var base_list = GL.GenLists(256);
            // GenLists returns 0 when it cannot reserve the lists, so the method stops with
            // AlphabetFontDL still 0.
            if (base_list == 0) return;

            LOGFONT lf = new LOGFONT { lfHeight = Height, lfFaceName = fontname, lfWeight = Weight, lfWidth = 0, lfEscapement = 0 };

            lf.lfOrientation = lf.lfEscapement;
            lf.lfWeight = Weight;  //文字の太さをきめる。0ならば文字のデフォルト値選択される
            lf.lfItalic = 0;       //イタリック体の指定　0,1
            lf.lfUnderline = 0;    //下線を付けます。0か1を指定
            lf.lfStrikeOut = 0;    //取り消し線を勝手な場所に引く 0か1
            lf.lfCharSet = 0;            // 文字のキャラクタのセット　0 ならばデフォルト
            lf.lfOutPrecision = 0;       //出力精度、常に０を指定 
            lf.lfClipPrecision = 0;      //クリップ精度常に０の指定 
            lf.lfQuality = 0;            //出力品質 2も可能
            lf.lfPitchAndFamily = 0;     //非常に重要

            // The font is selected into the DC because wglUseFontBitmaps builds its bitmaps from
            // the DC's current font.
            var fontID = CreateFontIndirect(lf);
            SelectObject(m_hDC, fontID);

            // On failure the reserved lists are released and 0 is stored, the same state as never
            // having built a font.
            if (!wglUseFontBitmaps(m_hDC, 0, 256, (uint)(base_list)))

            {
                GL.DeleteLists(base_list, 256);//もし失敗したのなら、この関数は0を返したリだめだ
                base_list = 0;
            }

            AlphabetFontDL = (uint)base_list;
        }
        /// <summary>
        /// Draws textstring at the current raster position with the bitmap lists from
        /// GenarateFontAlphabet.
        /// </summary>
        public void TextOutAlphabet(string textstring)
        {

            if (AlphabetFontDL == 0 || textstring.Length == 0) return;


            //ShiftJISのバイト列に変換する
            var strLen = textstring.Length;
            // The Shift-JIS bytes act as list offsets: with ListBase set, each byte value b calls
            // list AlphabetFontDL + b, so 'A' (65) calls base + 65.
            var list = System.Text.Encoding.GetEncoding("shift-jis").GetBytes(textstring);

            GL.ListBase(AlphabetFontDL);
            GL.CallLists(strLen, ListNameType.UnsignedByte, list); //文字列サイズ、どのリストか
        }



    }

    /// <summary>
    /// Per-label texture state: CreateBindTextTexture reads Text from it and writes the GL texture
    /// ID and size back.
    /// </summary>
    public class TextTextureInfo
    {

        public int TextureID;
        public int TextureWidth;
        public int TextureHeight;
        public string Text;

        /// <summary>
        /// ID 0 marks that no texture exists yet, and the empty Text makes CreateBindTextTexture
        /// return without creating one. Width and height stay 100 until a texture is built.
        /// </summary>
        public TextTextureInfo()
        {
            TextureID = 0;
            TextureWidth = 100;
            TextureHeight = 100;
            Text = "";
        }

    }

}
