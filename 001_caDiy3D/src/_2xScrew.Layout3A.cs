/*
 * Draws layout "3A" of the screw object: three screws in a row along the X axis at X/3, 0 and −X/3
 * on the Z = 0 line, plus optional annotations. When m_DispDimension is set, vertical center lines
 * mark each hole. When isDrawDim is also set, it adds a dashed outline, extension lines, three
 * stacked X dimensions measured from the +X edge, one Z dimension, V-shaped arrowheads and text
 * from the m_ListText display lists. The hole circles and the lit screw models are drawn in every
 * case. GL lighting is off for all lines and text and back on only for the screws, and line
 * stippling is enabled only for the annotation pass.
 */
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;

namespace caDiy3D
{
    public partial class _2xScrew : _2xObject
    {

        /// <summary>
        /// Renders one frame of this layout in the current modelview frame. camera supplies the
        /// distance used to scale annotations and the billboard angles, and isDrawDim chooses
        /// whether the outline, dimensions and text are drawn when m_DispDimension is on. Every
        /// PushMatrix here has a matching PopMatrix, so the caller's matrix is left unchanged.
        /// Lighting, CullFace and LineStipple are left as the method found them only if the caller
        /// had lighting and culling on and stippling off.
        /// </summary>
        private void DrawScrewLayout3A(_2xCamera camera, bool isDrawDim)
        {
            // Every annotation size below is proportional to this value, so text, gaps and
            // arrowheads grow and shrink with the camera distance returned for m_Location.
            float cameradist = GetCameraFixedSize(m_Location, new Vector3(), camera);
            // textPitchRate is the extra Z (or X) shift applied to text only in the
            // narrow-dimension placement.
            float textPitchRate = m_DimensionDrawRate * 0.02f * cameradist;     
            float textZoomRate = m_DimensionDrawRate * 0.15f * cameradist;//寸法の原寸に対する比率    
            float textHeight = 0.00001f * cameradist;//CL線の座標とマーカーと文字盤が重なった時の相対位置の為に座標を(Y)方向にカメラからの距離分ずらす            
            float textHeightMargin = m_DimensionDrawRate * 0.03f * cameradist;//文字とCLの隙間 

            // A snap size is used whenever m_SnapSize has a nonzero length. Otherwise the object's
            // own m_Size gives the outline and hole spacing.
            Vector3 scressize;
            if (m_SnapSize.Length > 0) scressize = m_SnapSize;
            else scressize = m_Size;

            // Text slots 0 to 2 hold the three X dimensions and slot 3 holds the Z dimension. Each
            // m_TextSize entry is scaled by the same textZoomRate that later scales the glyph
            // display lists, so tex/tey are the world-space width and height of each label.
            float tex0 = m_TextSize[0].X * textZoomRate;//文字の最大幅(原寸×1000から1に補正後)
            float tey0 = m_TextSize[0].Y * textZoomRate;//文字の高さ

            float tex1 = m_TextSize[1].X * textZoomRate;
            float tey1 = m_TextSize[1].Y * textZoomRate;

            float tex2 = m_TextSize[2].X * textZoomRate;
            float tey2 = m_TextSize[2].Y * textZoomRate;

            float tex3 = m_TextSize[3].X * textZoomRate;
            float tey3 = m_TextSize[3].Y * textZoomRate;

            // Lines, circles and text are drawn unlit so that they keep m_LineColor, and lighting
            // is turned back on only before the screw models.
            GL.Disable(EnableCap.Lighting);

            // Despite the names, minx/minz hold the positive half-sizes (+X and +Z edges) and
            // maxx/maxz the negative ones. minx2 is the Z of the hole row and also the X of the
            // center hole. For X = 120 and Z = 60: minx = 60, maxx = −60, minz = 30, maxz = −30.
            float minx = scressize.X / 2;
            float maxx = -scressize.X / 2;
            float minz = scressize.Z / 2;
            float maxz = -scressize.Z / 2;
            float minx2 = 0;

            // Holes divide the width into thirds about the center. With X = 120 they sit at 40, 0
            // and −40.
            float HP1 = scressize.X / 3;//ねじ穴ピッチ
            float HP2 = 0;//ねじ穴ピッチ
            float HP3 = -scressize.X / 3;//ねじ穴ピッチ

            // These are the lengths of the four dimensions. dzoom0 = X/2 − X/3 (edge to HP1),
            // dzoom1 = X/2 (edge to HP2), dzoom2 = X/2 + X/3 (edge to HP3), and dzoom3 = Z/2 (hole
            // row to the +Z edge). With X = 120 and Z = 60 they are 20, 60, 100 and 30.
            float dzoom0 = scressize.X / 6;
            float dzoom1 = scressize.X / 2;
            float dzoom2 = scressize.X / 6 * 5;
            float dzoom3 = scressize.Z / 2;

            // The three X dimension rows stack outward beyond the +Z edge, each one a text height
            // or more farther out. For example, with tey0 = tey1 = tey2 = 4 the rows lie at
            // minz+8, minz+14 and minz+20. The Z dimension is offset beyond the +X edge by
            // tyoffset4.
            float tyoffset1 = tey0 * 2f;
            float tyoffset2 = tey0 * 2f + tey1 * 1.5f;
            float tyoffset3 = tey0 * 2f + tey1 * 1.5f + tey2 * 1.5f;
            float tyoffset4 = tey3 * 2f;

            // Stippling stays enabled through the whole annotation block so each LineStipple call
            // below changes only the pattern.
            GL.Enable(EnableCap.LineStipple);
            GL.LineWidth(m_LineWidth);
            //Z製寸法を書くか
            if (m_DispDimension)
            {
                //マーカー(第１パターン)
                GL.Color4(m_LineColor);
                // Vertical center lines from m_Ymin to m_Ymax pass through each hole center at Z =
                // minx2.
                GL.LineStipple(1, GetLinePattern(m_LinePattern1));
                GL.Begin(PrimitiveType.Lines);
                GL.Vertex3(new Vector3(HP1, m_Ymin, minx2));
                GL.Vertex3(new Vector3(HP1, m_Ymax, minx2));
                GL.End();
                GL.Begin(PrimitiveType.Lines);
                GL.Vertex3(new Vector3(HP2, m_Ymin, minx2));
                GL.Vertex3(new Vector3(HP2, m_Ymax, minx2));
                GL.End();
                GL.Begin(PrimitiveType.Lines);
                GL.Vertex3(new Vector3(HP3, m_Ymin, minx2));
                GL.Vertex3(new Vector3(HP3, m_Ymax, minx2));
                GL.End();

                if (isDrawDim)
                {
                    //マーカー(第２パターン)   
                    GL.Color4(m_LineColor);
                    // The outline is pulled in by 0.0001 on every side (minx is positive, so minx
                    // − 0.0001 lies inside), which keeps it just inside the object's edge.
                    GL.LineStipple(1, (short)0x7777);
                    GL.Begin(PrimitiveType.LineLoop);
                    GL.Vertex3(new Vector3(minx - 0.0001f, textHeight, minz - 0.0001f));
                    GL.Vertex3(new Vector3(minx - 0.0001f, textHeight, maxz + 0.0001f));
                    GL.Vertex3(new Vector3(maxx + 0.0001f, textHeight, maxz + 0.0001f));
                    GL.Vertex3(new Vector3(maxx + 0.0001f, textHeight, minz - 0.0001f));
                    GL.End();

                    GL.Color4(m_LineColor);
                    GL.LineStipple(1, GetLinePattern(m_LinePattern1));
                    GL.Begin(PrimitiveType.Lines);
                    // Extension lines. The +X edge line must reach the outermost row (tyoffset3)
                    // because all three X dimensions start at that edge. Each hole's line runs
                    // from the −Z edge out to its own row only.
                    GL.Vertex3(new Vector3(minx, textHeight, minz + tyoffset3));
                    GL.Vertex3(new Vector3(minx, textHeight, minz));
                    GL.End();
                    GL.Begin(PrimitiveType.Lines);
                    GL.Vertex3(new Vector3(HP1, textHeight, minz + tyoffset1));
                    GL.Vertex3(new Vector3(HP1, textHeight, maxz));
                    GL.End();
                    GL.Begin(PrimitiveType.Lines);
                    GL.Vertex3(new Vector3(HP2, textHeight, minz + tyoffset2));
                    GL.Vertex3(new Vector3(HP2, textHeight, maxz));
                    GL.End();
                    GL.Begin(PrimitiveType.Lines);
                    GL.Vertex3(new Vector3(HP3, textHeight, minz + tyoffset3));
                    GL.Vertex3(new Vector3(HP3, textHeight, maxz));
                    GL.End();

                    GL.Begin(PrimitiveType.Lines);
                    // The Z dimension's extension lines run along X at the +Z edge and along the
                    // hole row. The hole-row line continues across to the −X edge as a center line
                    // through all three holes.
                    GL.Vertex3(new Vector3(minx + tyoffset4, textHeight, minz));
                    GL.Vertex3(new Vector3(minx, textHeight, minz));
                    GL.End();
                    GL.Begin(PrimitiveType.Lines);
                    GL.Vertex3(new Vector3(minx + tyoffset4, textHeight, minx2));
                    GL.Vertex3(new Vector3(maxx, textHeight, minx2));
                    GL.End();

                    // Dimension lines use the second pattern. tooffset is the gap left for text:
                    // zero in billboard mode, where the text is not laid in the line, otherwise
                    // the label width.
                    GL.LineStipple(1, GetLinePattern(m_LinePattern2));
                    float tooffset = 0;
                    GL.Begin(PrimitiveType.Lines);
                    tooffset = m_DimensionDrawBillboard ? 0 : tex0;
                    // Wide case: the dimension is longer than its label plus twelve margins. Two
                    // segments are drawn inward from each end, leaving a tooffset gap centered on
                    // the span at mid-text height. With HP1 = 40, minx = 60, dzoom0 = 20 and tex0
                    // = 6, the segments are 40→47 and 60→53, leaving 47–53 for the text.
                    if (dzoom0 > tex0 + textHeightMargin * 12)
                    {
                        GL.Vertex3(new Vector3(HP1, textHeight, minz + tyoffset1 - tey0 / 2f));
                        GL.Vertex3(new Vector3(HP1 + (dzoom0 - tooffset) / 2f, textHeight, minz + tyoffset1 - tey0 / 2f));
                        GL.Vertex3(new Vector3(minx, textHeight, minz + tyoffset1 - tey0 / 2f));
                        GL.Vertex3(new Vector3(minx - (dzoom0 - tooffset) / 2f, textHeight, minz + tyoffset1 - tey0 / 2f));
                    }
                    else
                    {
                        // Narrow case: a single line one full text height lower runs from five
                        // margins outside the +X edge past HP1 to beyond the label, which is then
                        // placed outside the span near HP1.
                        GL.Vertex3(new Vector3(minx + textHeightMargin * 5, textHeight, minz + tyoffset1 - tey0));
                        GL.Vertex3(new Vector3(HP1 - (tooffset + textHeightMargin * 6), textHeight, minz + tyoffset1 - tey0));
                    }

                    tooffset = m_DimensionDrawBillboard ? 0 : tex1;
                    if (dzoom1 > tex1 + textHeightMargin * 12)
                    {
                        GL.Vertex3(new Vector3(minx2, textHeight, minz + tyoffset2 - tey1 / 2f));
                        GL.Vertex3(new Vector3(minx2 + (dzoom1 - tooffset) / 2f, textHeight, minz + tyoffset2 - tey1 / 2f));
                        GL.Vertex3(new Vector3(minx, textHeight, minz + tyoffset2 - tey0 / 2f));
                        GL.Vertex3(new Vector3(minx - (dzoom1 - tooffset) / 2f, textHeight, minz + tyoffset2 - tey1 / 2f));
                    }
                    else
                    {
                        GL.Vertex3(new Vector3(minx + textHeightMargin * 5, textHeight, minz + tyoffset2 - tey1));
                        GL.Vertex3(new Vector3(minx2 - (tooffset + textHeightMargin * 6), textHeight, minz + tyoffset2 - tey1));
                    }

                    tooffset = m_DimensionDrawBillboard ? 0 : tex2;
                    if (dzoom2 > tex2 + textHeightMargin * 12)
                    {
                        GL.Vertex3(new Vector3(HP3, textHeight, minz + tyoffset3 - tey2 / 2f));
                        GL.Vertex3(new Vector3(HP3 + (dzoom2 - tooffset) / 2f, textHeight, minz + tyoffset3 - tey2 / 2f));
                        GL.Vertex3(new Vector3(minx, textHeight, minz + tyoffset3 - tey2 / 2f));
                        GL.Vertex3(new Vector3(minx - (dzoom2 - tooffset) / 2f, textHeight, minz + tyoffset3 - tey2 / 2f));
                    }
                    else
                    {
                        GL.Vertex3(new Vector3(minx + textHeightMargin * 5, textHeight, minz + tyoffset3 - tey2));
                        GL.Vertex3(new Vector3(HP3 - (tooffset + textHeightMargin * 6), textHeight, minz + tyoffset3 - tey2));
                    }
                    GL.End();

                    // The Z dimension is handled the same way but along Z at X = minx + tyoffset4
                    // − tey3/2, measuring from the hole row (Z = minx2) to the +Z edge. It is in
                    // its own Begin/End only for grouping, since the pattern is unchanged.
                    GL.Begin(PrimitiveType.Lines);
                    tooffset = m_DimensionDrawBillboard ? 0 : tex3;
                    if (dzoom3 > tex3 + textHeightMargin * 12)
                    {
                        GL.Vertex3(new Vector3(minx + tyoffset4 - tey3 / 2f, textHeight, minx2));
                        GL.Vertex3(new Vector3(minx + tyoffset4 - tey3 / 2f, textHeight, minx2 + (dzoom3 - tooffset) / 2f));
                        GL.Vertex3(new Vector3(minx + tyoffset4 - tey3 / 2f, textHeight, minz));
                        GL.Vertex3(new Vector3(minx + tyoffset4 - tey3 / 2f, textHeight, minz - (dzoom3 - tooffset) / 2f));
                    }
                    else
                    {
                        GL.Vertex3(new Vector3(minx + tyoffset4 - tey3, textHeight, minx2 - textHeightMargin * 5));
                        GL.Vertex3(new Vector3(minx + tyoffset4 - tey3, textHeight, minz + tooffset + textHeightMargin * 6));
                    }
                    GL.End();

                    //三角(高さ方向)
                    GL.Disable(EnableCap.LineStipple);
                    // Each arrowhead is a three-point V (4 margins long, ±1 margin wide) drawn
                    // around a translated origin at one end of a dimension line. In the wide case
                    // the wings point into the span, so the tip sits on the extension line facing
                    // outward.
                    GL.PushMatrix();
                    GL.Translate(HP1, textHeight, minz + tyoffset1 - tey0 / 2f);
                    GL.Begin(PrimitiveType.LineStrip);
                    if (dzoom0 > tex0 + textHeightMargin * 12)
                    {
                        GL.Vertex3(new Vector3(textHeightMargin * 4, 0, textHeightMargin * 1));
                        GL.Vertex3(new Vector3(0, 0, 0));
                        GL.Vertex3(new Vector3(textHeightMargin * 4, 0, -textHeightMargin * 1));
                    }
                    else
                    {
                        // In the narrow case the V is mirrored to sit outside the span pointing
                        // inward, and is lowered by half a text height to match the lower
                        // narrow-case line.
                        GL.Vertex3(new Vector3(-textHeightMargin * 4, 0, textHeightMargin * 1 - tey0 / 2f));
                        GL.Vertex3(new Vector3(0, 0, -tey0 / 2f));
                        GL.Vertex3(new Vector3(-textHeightMargin * 4, 0, -textHeightMargin * 1 - tey0 / 2f));
                    }
                    GL.End();
                    GL.PopMatrix();

                    GL.PushMatrix();
                    GL.Translate(minx, textHeight, minz + tyoffset1 - tey0 / 2f);
                    GL.Begin(PrimitiveType.LineStrip);
                    if (dzoom0 > tex0 + textHeightMargin * 12)
                    {
                        GL.Vertex3(new Vector3(-textHeightMargin * 4, 0, textHeightMargin * 1));
                        GL.Vertex3(new Vector3(0, 0, 0));
                        GL.Vertex3(new Vector3(-textHeightMargin * 4, 0, -textHeightMargin * 1));
                    }
                    else
                    {
                        GL.Vertex3(new Vector3(textHeightMargin * 4, 0, textHeightMargin * 1 - tey0 / 2f));
                        GL.Vertex3(new Vector3(0, 0, -tey0 / 2f));
                        GL.Vertex3(new Vector3(textHeightMargin * 4, 0, -textHeightMargin * 1 - tey0 / 2f));
                    }
                    GL.End();
                    GL.PopMatrix();
                    GL.Disable(EnableCap.LineStipple);

                    GL.PushMatrix();
                    GL.Translate(minx2, textHeight, minz + tyoffset2 - tey1 / 2f);
                    GL.Begin(PrimitiveType.LineStrip);
                    if (dzoom1 > tex1 + textHeightMargin * 12)
                    {
                        GL.Vertex3(new Vector3(textHeightMargin * 4, 0, textHeightMargin * 1));
                        GL.Vertex3(new Vector3(0, 0, 0));
                        GL.Vertex3(new Vector3(textHeightMargin * 4, 0, -textHeightMargin * 1));
                    }
                    else
                    {
                        GL.Vertex3(new Vector3(-textHeightMargin * 4, 0, textHeightMargin * 1 - tey1 / 2f));
                        GL.Vertex3(new Vector3(0, 0, -tey1 / 2f));
                        GL.Vertex3(new Vector3(-textHeightMargin * 4, 0, -textHeightMargin * 1 - tey1 / 2f));
                    }
                    GL.End();
                    GL.PopMatrix();

                    GL.PushMatrix();
                    GL.Translate(minx, textHeight, minz + tyoffset2 - tey1 / 2f);
                    GL.Begin(PrimitiveType.LineStrip);
                    if (dzoom1 > tex1 + textHeightMargin * 12)
                    {
                        GL.Vertex3(new Vector3(-textHeightMargin * 4, 0, textHeightMargin * 1));
                        GL.Vertex3(new Vector3(0, 0, 0));
                        GL.Vertex3(new Vector3(-textHeightMargin * 4, 0, -textHeightMargin * 1));
                    }
                    else
                    {
                        GL.Vertex3(new Vector3(textHeightMargin * 4, 0, textHeightMargin * 1 - tey1 / 2f));
                        GL.Vertex3(new Vector3(0, 0, -tey1 / 2f));
                        GL.Vertex3(new Vector3(textHeightMargin * 4, 0, -textHeightMargin * 1 - tey1 / 2f));
                    }
                    GL.End();
                    GL.PopMatrix();
                    GL.Disable(EnableCap.LineStipple);

                    GL.PushMatrix();
                    GL.Translate(HP3, textHeight, minz + tyoffset3 - tey2 / 2f);
                    GL.Begin(PrimitiveType.LineStrip);
                    if (dzoom2 > tex2 + textHeightMargin * 12)
                    {
                        GL.Vertex3(new Vector3(textHeightMargin * 4, 0, textHeightMargin * 1));
                        GL.Vertex3(new Vector3(0, 0, 0));
                        GL.Vertex3(new Vector3(textHeightMargin * 4, 0, -textHeightMargin * 1));
                    }
                    else
                    {
                        GL.Vertex3(new Vector3(-textHeightMargin * 4, 0, textHeightMargin * 1 - tey2 / 2f));
                        GL.Vertex3(new Vector3(0, 0, -tey2 / 2f));
                        GL.Vertex3(new Vector3(-textHeightMargin * 4, 0, -textHeightMargin * 1 - tey2 / 2f));
                    }
                    GL.End();
                    GL.PopMatrix();

                    GL.PushMatrix();
                    GL.Translate(minx, textHeight, minz + tyoffset3 - tey2 / 2f);
                    GL.Begin(PrimitiveType.LineStrip);
                    if (dzoom2 > tex2 + textHeightMargin * 12)
                    {
                        GL.Vertex3(new Vector3(-textHeightMargin * 4, 0, textHeightMargin * 1));
                        GL.Vertex3(new Vector3(0, 0, 0));
                        GL.Vertex3(new Vector3(-textHeightMargin * 4, 0, -textHeightMargin * 1));
                    }
                    else
                    {
                        GL.Vertex3(new Vector3(textHeightMargin * 4, 0, textHeightMargin * 1 - tey2 / 2f));
                        GL.Vertex3(new Vector3(0, 0, -tey2 / 2f));
                        GL.Vertex3(new Vector3(textHeightMargin * 4, 0, -textHeightMargin * 1 - tey2 / 2f));
                    }
                    GL.End();
                    GL.PopMatrix();

                    GL.PushMatrix();
                    // The Z dimension arrowheads swap the roles of X and Z, so their wings run
                    // along Z from the hole-row end and the +Z edge end.
                    GL.Translate(minx + tyoffset4 - tey3 / 2f, textHeight, minx2);
                    GL.Begin(PrimitiveType.LineStrip);
                    if (dzoom3 > tex3 + textHeightMargin * 12)
                    {
                        GL.Vertex3(new Vector3(textHeightMargin * 1, 0, textHeightMargin * 4));
                        GL.Vertex3(new Vector3(0, 0, 0));
                        GL.Vertex3(new Vector3(-textHeightMargin * 1, 0, textHeightMargin * 4));
                    }
                    else
                    {
                        GL.Vertex3(new Vector3(textHeightMargin * 1 - tey3 / 2f, 0, -textHeightMargin * 4));
                        GL.Vertex3(new Vector3(-tey3 / 2f, 0, 0));
                        GL.Vertex3(new Vector3(-textHeightMargin * 1 - tey3 / 2f, 0, -textHeightMargin * 4));
                    }
                    GL.End();
                    GL.PopMatrix();

                    GL.PushMatrix();
                    GL.Translate(minx + tyoffset4 - tey3 / 2f, textHeight, minz);
                    GL.Begin(PrimitiveType.LineStrip);
                    if (dzoom3 > tex3 + textHeightMargin * 12)
                    {
                        GL.Vertex3(new Vector3(textHeightMargin * 1, 0, -textHeightMargin * 4));
                        GL.Vertex3(new Vector3(0, 0, 0));
                        GL.Vertex3(new Vector3(-textHeightMargin * 1, 0, -textHeightMargin * 4));
                    }
                    else
                    {
                        GL.Vertex3(new Vector3(textHeightMargin * 1 - tey3 / 2f, 0, textHeightMargin * 4));
                        GL.Vertex3(new Vector3(-tey3 / 2f, 0, 0));
                        GL.Vertex3(new Vector3(-textHeightMargin * 1 - tey3 / 2f, 0, textHeightMargin * 4));
                    }
                    GL.End();
                    GL.PopMatrix();
                }
            }
            // Hole circles are drawn solid, lifted to textHeight, and appear even when dimensions
            // are hidden.
            GL.Disable(EnableCap.LineStipple);
            GL.PushMatrix();
            GL.Translate(HP1, textHeight, minx2);
            m_Primitive.DrawCircle(ScrewHoleRadius);
            GL.PopMatrix();
            GL.PushMatrix();
            GL.Translate(HP2, textHeight, minx2);
            m_Primitive.DrawCircle(ScrewHoleRadius);
            GL.PopMatrix();
            GL.PushMatrix();
            GL.Translate(HP3, textHeight, minx2);
            m_Primitive.DrawCircle(ScrewHoleRadius);
            GL.PopMatrix();

            if (m_DispDimension)
            {
                if (isDrawDim)
                {
                    // Culling is disabled while text is drawn so glyph faces stay visible from
                    // either side. It is re-enabled afterwards unconditionally.
                    GL.Disable(EnableCap.CullFace);
                    GL.PushMatrix();
                    GL.Color4(m_LineColor);
                    // The wide-case text origin is the outer end of the gap. For example, minx −
                    // (20 − 6)/2 = 53, so the label spans 53→47 along −X. The Z origin is the row
                    // minus one text height, so the dimension line crosses the text's middle.
                    if (dzoom0 > tex0 + textHeightMargin * 12)
                    {
                        GL.Translate(minx - (dzoom0 - tex0) / 2f, textHeight, minz + tyoffset1 - tey0);
                    }
                    else
                    {
                        // Narrow-case text starts five margins inside HP1, away from the edge,
                        // shifted outward by textPitchRate.
                        GL.Translate(HP1 - textHeightMargin * 5, textHeight, minz + tyoffset1 - tey0 + textPitchRate);
                    }
                    // The glyph display lists are in the same units as m_TextSize, so this scale
                    // makes the drawn text match tex/tey.
                    GL.Scale(textZoomRate, textZoomRate, textZoomRate);
                    // Flat mode: rotating −90° about X and then 180° about Y maps glyph +Y to
                    // world +Z and glyph +X to world −X. The text lies in the XZ plane and
                    // advances from the gap's outer end toward the hole.
                    if (!m_DimensionDrawBillboard)
                    {
                        GL.Rotate(180, 0, 1, 0);
                        GL.Rotate(-90, 1, 0, 0);
                    }
                    else
                    {
                        // Billboard mode cancels the object's own rotation with the inverse of
                        // m_Quaternion, then applies the camera's theta and phai, so the text's
                        // orientation depends on the camera angles rather than the object's.
                        Matrix4 inv = Matrix4.CreateFromQuaternion(m_Quaternion).Inverted();
                        GL.MultMatrix(ref inv);
                        GL.Rotate(camera.theta, new Vector3d(0, 1, 0));
                        GL.Rotate(camera.phai, new Vector3d(-1, 0, 0));
                    }
                    // Each element of m_SizeText[k] has its own display list, with consecutive IDs
                    // starting at m_ListText[k]. The loop calls them in order, so the count must
                    // match what was compiled.
                    for (int i = 0; i < m_SizeText[0].Length; i++)
                    {
                        GL.CallList(m_ListText[0] + (uint)i);
                    }
                    GL.PopMatrix();

                    GL.PushMatrix();
                    GL.Color4(m_LineColor);
                    if (dzoom1 > tex1 + textHeightMargin * 12)
                    {
                        GL.Translate(minx - (dzoom1 - tex1) / 2f, textHeight, minz + tyoffset2 - tey1);
                    }
                    else
                    {
                        GL.Translate(minx2 - textHeightMargin * 5, textHeight, minz + tyoffset2 - tey1 + textPitchRate);
                    }
                    GL.Scale(textZoomRate, textZoomRate, textZoomRate);
                    if (!m_DimensionDrawBillboard)
                    {
                        GL.Rotate(180, 0, 1, 0);
                        GL.Rotate(-90, 1, 0, 0);
                    }
                    else
                    {
                        Matrix4 inv = Matrix4.CreateFromQuaternion(m_Quaternion).Inverted();
                        GL.MultMatrix(ref inv);
                        GL.Rotate(camera.theta, new Vector3d(0, 1, 0));
                        GL.Rotate(camera.phai, new Vector3d(-1, 0, 0));
                    }
                    for (int i = 0; i < m_SizeText[1].Length; i++)
                    {
                        GL.CallList(m_ListText[1] + (uint)i);
                    }
                    GL.PopMatrix();

                    GL.PushMatrix();
                    GL.Color4(m_LineColor);
                    if (dzoom2 > tex2 + textHeightMargin * 12)
                    {
                        GL.Translate(minx - (dzoom2 - tex2) / 2f, textHeight, minz + tyoffset3 - tey2);
                    }
                    else
                    {
                        GL.Translate(HP3 - textHeightMargin * 5, textHeight, minz + tyoffset3 - tey2 + textPitchRate);

                    }
                    GL.Scale(textZoomRate, textZoomRate, textZoomRate);
                    if (!m_DimensionDrawBillboard)
                    {
                        GL.Rotate(180, 0, 1, 0);
                        GL.Rotate(-90, 1, 0, 0);
                    }
                    else
                    {
                        Matrix4 inv = Matrix4.CreateFromQuaternion(m_Quaternion).Inverted();
                        GL.MultMatrix(ref inv);
                        GL.Rotate(camera.theta, new Vector3d(0, 1, 0));
                        GL.Rotate(camera.phai, new Vector3d(-1, 0, 0));
                    }
                    for (int i = 0; i < m_SizeText[2].Length; i++)
                    {
                        GL.CallList(m_ListText[2] + (uint)i);
                    }
                    GL.PopMatrix();

                    GL.PushMatrix();
                    GL.Color4(m_LineColor);
                    if (dzoom3 > tex3 + textHeightMargin * 12)
                    {
                        // The Z label starts at the gap's near end, (dzoom3 − tex3)/2 from the
                        // hole row, one text height inside the extension offset.
                        GL.Translate(minx + tyoffset4 - tey3, textHeight, minx2 + (dzoom3 - tex3) / 2f);
                    }
                    else
                    {
                        GL.Translate(minx + tyoffset4 - tey3 + textPitchRate, textHeight, minz + textHeightMargin * 5);
                    }
                    GL.Scale(textZoomRate, textZoomRate, textZoomRate);
                    if (!m_DimensionDrawBillboard)
                    {
                        // The Z label uses −90° about Y instead of 180°, which maps glyph +X to
                        // world +Z and glyph +Y to world +X, so the label runs along the Z
                        // dimension line.
                        GL.Rotate(-90, 0, 1, 0);
                        GL.Rotate(-90, 1, 0, 0);
                    }
                    else
                    {
                        Matrix4 inv = Matrix4.CreateFromQuaternion(m_Quaternion).Inverted();
                        GL.MultMatrix(ref inv);
                        GL.Rotate(camera.theta, new Vector3d(0, 1, 0));
                        GL.Rotate(camera.phai, new Vector3d(-1, 0, 0));
                    }
                    for (int i = 0; i < m_SizeText[3].Length; i++)
                    {
                        GL.CallList(m_ListText[3] + (uint)i);
                    }
                    GL.PopMatrix();
                    GL.Enable(EnableCap.CullFace);
                }
            }
            // Screws are drawn lit, at height m_Yposition, from the same three hole positions.
            GL.Enable(EnableCap.Lighting);
            GL.PushMatrix();
            GL.Translate(HP1, m_Yposition, minx2);
            // All three screws share one rotation about Y of −m_ScrewPosition × 45000 degrees. For
            // example, m_ScrewPosition = 0.002 gives −90°. DrawScrew receives this object so it
            // can read the screw's own properties.
            GL.Rotate(-m_ScrewPosition * 45 * 1000, 0, 1, 0);
            m_Primitive.DrawScrew(this);
            GL.PopMatrix();
            GL.PushMatrix();
            GL.Translate(HP2, m_Yposition, minx2);
            GL.Rotate(-m_ScrewPosition * 45 * 1000, 0, 1, 0);
            m_Primitive.DrawScrew(this);
            GL.PopMatrix();
            GL.PushMatrix();
            GL.Translate(HP3, m_Yposition, minx2);
            GL.Rotate(-m_ScrewPosition * 45 * 1000, 0, 1, 0);
            m_Primitive.DrawScrew(this);
            GL.PopMatrix();
        }
    }
}
