/*
 * Draws a five-screw mounting layout on the XZ plane: four holes set in from the corners of the
 * snap rectangle plus one at its centre, each with a hole circle and a screw model. Every position
 * comes from snapSize (m_SnapSize, or m_Size when that has zero length) and from the label sizes
 * in m_TextSize, so holes, extension lines and labels stay aligned with one another. With
 * m_DispDimension set, vertical axis lines mark each hole. With isDrawDim also set, the outline,
 * extension lines, six arrowed dimension lines and six text labels from the m_ListText display
 * lists are added. Three dimensions run along X from the +X edge to each hole column and three
 * along Z from the +Z edge to each hole row, and GL state is switched in a fixed order: lighting
 * off for flat graphics, culling off only around labels, lighting back on for the screws.
 */
using OpenTK;
using OpenTK.Graphics.OpenGL;

namespace caDiy3D
{
    public partial class _2xScrew
    {
        /// <summary>
        /// Uses the fixed-function pipeline, so it needs a current GL context, and it wraps every
        /// transform in PushMatrix/PopMatrix so the caller's matrix comes back unchanged. camera
        /// feeds both the size factor and the billboard rotation, and isDrawDim adds the detailed
        /// dimension graphics on top of the axis lines. m_TextSize, m_SizeText and m_ListText are
        /// indexed 0 to 5, so each must hold at least six entries.
        /// </summary>
        private void DrawScrewLayout5(_2xCamera camera, bool isDrawDim)
        {

            // Every screen-relative size below (margin, text size, arrow size and the Y lift) is
            // multiplied by this factor, so changing it rescales all dimension graphics together
            // while hole and screw positions, which come from snapSize only, stay where they are.
            float viewCamera = GetCameraFixedSize(m_Location, new Vector3(), camera);

            float dimSizeTemp = m_DimensionDrawRate;
            float margin = m_DimensionDrawRate * 0.02f * viewCamera;      // 軸線と引き出し線の間隔
            float textSizeRate = m_DimensionDrawRate * 0.15f * viewCamera;    // 寸法テキスト描画サイズ
            // Used as the Y of every flat element (outline, extension and dimension lines, arrows,
            // labels, hole circles); with viewCamera = 1 it is 0.00001.
            float digitVertical = (0.001f / 100f) * viewCamera;         // 描画位置の微調整
            float sideLength = m_DimensionDrawRate * 0.03f * viewCamera;// 寸法引き出し線の高さ
            // When m_SnapSize has zero length the layout uses m_Size instead; every hole position
            // below is derived from this vector.
            Vector3 snapSize = m_SnapSize.Length == 0 ? m_Size : m_SnapSize;

            // Label extents in layout units: each m_TextSize entry is multiplied by textSizeRate,
            // the same factor later passed to GL.Scale for the labels, so these sizes track the
            // drawn label scale. Index k here pairs with m_SizeText[k] and m_ListText[k] further
            // down.
            float textWidth1 = m_TextSize[0].X * textSizeRate;
            float textHeight1 = m_TextSize[0].Y * textSizeRate;

            float textWidth2 = m_TextSize[1].X * textSizeRate;
            float textHeight2 = m_TextSize[1].Y * textSizeRate;

            float textWidth3 = m_TextSize[2].X * textSizeRate;
            float textHeight3 = m_TextSize[2].Y * textSizeRate;

            float textWidth4 = m_TextSize[3].X * textSizeRate;
            float textHeight4 = m_TextSize[3].Y * textSizeRate;

            float textWidth5 = m_TextSize[4].X * textSizeRate;
            float textHeight5 = m_TextSize[4].Y * textSizeRate;

            float textWidth6 = m_TextSize[5].X * textSizeRate;
            float textHeight6 = m_TextSize[5].Y * textSizeRate;

            // Flat graphics (lines, arrows, circles, labels) are drawn unlit; lighting is switched
            // back on just before the screws.
            GL.Disable(EnableCap.Lighting);

            // Left is the +X edge and Right the -X edge; Top is +Z and Down is -Z. With snapSize.X
            // = 0.6 these are 0.3 and -0.3.
            float xOffsetLeft = snapSize.X * 0.5f;
            float xOffsetRight = snapSize.X * -0.5f;

            float zOffsetTop = snapSize.Z * 0.5f;
            float zOffsetDown = snapSize.Z * -0.5f;

            // Hole inset from each edge is one sixth of the side, never below 0.01. X = 0.6 gives
            // 0.1; X = 0.03 gives 0.005, which is raised to 0.01.
            float xHoleOffset = snapSize.X / 6.0f < 0.01f ? 0.01f : snapSize.X / 6.0f;
            // This and the next line, with xHoleOffset, are the three X dimension values, all
            // measured from the +X edge: to the near column (the inset), to the centre (X/2) and
            // to the far column (X minus the inset). For X = 0.6 they are 0.1, 0.3 and 0.5.
            float xHoleOffsetLeft = (snapSize.X * 0.5f);
            float xHoleOffsetRight = (snapSize.X - xHoleOffset);

            // Same scheme along Z: zHoleOffset is the inset, and the two lines after it are the
            // distances from the +Z edge to the centre row and to the far row.
            float zHoleOffset = snapSize.Z / 6.0f < 0.01f ? 0.01f : snapSize.Z / 6.0f;
            float zHoleOffsetTop = snapSize.Z * 0.5f;
            float zHoleOffsetBottom = (snapSize.Z - zHoleOffset);

            // Hole row coordinates: Z/2 minus the inset for the near row, 0 for the centre, and
            // Z/2 - (Z - inset) = -Z/2 + inset for the far row. With Z = 0.6 that is 0.2, 0 and
            // -0.2, so the corner rows are symmetric about the origin.
            float zTopWithOffset = zOffsetTop - zHoleOffset;
            float zBottomWithOffset = 0;
            float zBottomHoleWithOffset = zOffsetTop - zHoleOffsetBottom;

            // Hole column coordinates by the same rule; for a 0.6 by 0.6 snap size the five holes
            // are the corners (±0.2, ±0.2) plus (0, 0).
            float xLeftWithOffset = xOffsetLeft - xHoleOffset;
            float xRightWithOffset = 0;
            float xRightHoleWithOffset = xOffsetLeft - xHoleOffsetRight;

            // Offsets beyond the +Z edge for the three X dimension rows; despite the y in their
            // names they are added to Z. Each row starts 1.5 label heights past the previous one,
            // so with every label height 0.02 the rows sit 0.04, 0.07 and 0.10 beyond the edge.
            float yOffsetHoleScale = textHeight1 * 2;
            float yOffsetHoleNozzle = (textHeight1 * 2) + (textHeight2 * 1.5f);
            float yOffsetHoleCylinder = (textHeight1 * 2) + (textHeight2 * 1.5f) + (textHeight3 * 1.5f);

            // The same stacking for the three Z dimensions, but these offsets are added to X
            // beyond the +X edge, giving three columns outside the part, one per Z dimension.
            float yOffsetTapFitScale = textHeight4 * 2;
            float yOffsetTapFitScrewCase = (textHeight4 * 2) + (textHeight5 * 1.5f);
            float yOffsetTapFitScrewCylinder = (textHeight4 * 2) + (textHeight5 * 1.5f) + (textHeight6 * 1.5f);

            // Dimension.
            GL.Enable(EnableCap.LineSmooth);
            // Width used by the axis, extension and dimension lines drawn below.
            GL.LineWidth(m_LineWidth);

            // Without m_DispDimension only the hole circles and screws are drawn; isDrawDim has an
            // effect only inside this check.
            if (m_DispDimension)
            {
                // Dimension-Lines left top
                GL.Color4(m_LineColor);
                // Axis lines: one vertical segment per hole along Y from m_Ymin to m_Ymax, all
                // five sharing the color and stipple set here since neither changes between them.
                GL.LineStipple(1, GetLinePattern(m_LinePattern1));
                GL.Begin(PrimitiveType.Lines);
                GL.Vertex3(new Vector3(xLeftWithOffset, m_Ymin, zTopWithOffset));
                GL.Vertex3(new Vector3(xLeftWithOffset, m_Ymax, zTopWithOffset));
                GL.End();

                // Dimension-Lines right top
                GL.Begin(PrimitiveType.Lines);
                GL.Vertex3(new Vector3(xRightHoleWithOffset, m_Ymin, zTopWithOffset));
                GL.Vertex3(new Vector3(xRightHoleWithOffset, m_Ymax, zTopWithOffset));
                GL.End();

                // Dimension-Lines left bottom
                GL.Begin(PrimitiveType.Lines);
                GL.Vertex3(new Vector3(xLeftWithOffset, m_Ymin, zBottomHoleWithOffset));
                GL.Vertex3(new Vector3(xLeftWithOffset, m_Ymax, zBottomHoleWithOffset));
                GL.End();

                // Dimension-Lines right bottom
                GL.Begin(PrimitiveType.Lines);
                GL.Vertex3(new Vector3(xRightHoleWithOffset, m_Ymin, zBottomHoleWithOffset));
                GL.Vertex3(new Vector3(xRightHoleWithOffset, m_Ymax, zBottomHoleWithOffset));
                GL.End();

                // Dimension-Lines center
                GL.Begin(PrimitiveType.Lines);
                // The centre hole sits at the origin, so its axis runs through (0, y, 0).
                GL.Vertex3(new Vector3(xRightWithOffset, m_Ymin, zBottomWithOffset));
                GL.Vertex3(new Vector3(xRightWithOffset, m_Ymax, zBottomWithOffset));
                GL.End();

                if (isDrawDim)
                {
                    GL.Color4(m_LineColor);
                    // The outline gets its own fixed stipple, and the extension lines after it go
                    // back to m_LinePattern1.
                    GL.LineStipple(1, unchecked((short)0x7777));
                    GL.Begin(PrimitiveType.LineLoop);
                    // Closed outline of the snap rectangle at height digitVertical, each corner
                    // pulled 0.0001 inward so the loop lies just inside the edges.
                    GL.Vertex3(new Vector3(xOffsetLeft - 0.0001f, digitVertical, zOffsetTop - 0.0001f));
                    GL.Vertex3(new Vector3(xOffsetLeft - 0.0001f, digitVertical, zOffsetDown + 0.0001f));
                    GL.Vertex3(new Vector3(xOffsetRight + 0.0001f, digitVertical, zOffsetDown + 0.0001f));
                    GL.Vertex3(new Vector3(xOffsetRight + 0.0001f, digitVertical, zOffsetTop - 0.0001f));
                    GL.End();

                    GL.Color4(m_LineColor);
                    GL.LineStipple(1, GetLinePattern(m_LinePattern1));
                    GL.Begin(PrimitiveType.Lines);
                    // Extension line at the +X edge, along the +Z edge out to the farthest row,
                    // since all three X dimensions start at that edge.
                    GL.Vertex3(new Vector3(xOffsetLeft, digitVertical, zOffsetTop + yOffsetHoleCylinder));
                    GL.Vertex3(new Vector3(xOffsetLeft, digitVertical, zOffsetTop));
                    GL.End();

                    GL.Begin(PrimitiveType.Lines);
                    // Each hole column gets its own extension line from the -Z edge to the row of
                    // its dimension: near column to the first row, centre to the second, far
                    // column to the third, in the same order as the distances 0.1, 0.3 and 0.5 of
                    // the 0.6 example.
                    GL.Vertex3(new Vector3(xLeftWithOffset, digitVertical, zOffsetTop + yOffsetHoleScale));
                    GL.Vertex3(new Vector3(xLeftWithOffset, digitVertical, zOffsetDown));
                    GL.End();

                    GL.Begin(PrimitiveType.Lines);
                    GL.Vertex3(new Vector3(xRightWithOffset, digitVertical, zOffsetTop + yOffsetHoleNozzle));
                    GL.Vertex3(new Vector3(xRightWithOffset, digitVertical, zOffsetDown));
                    GL.End();

                    GL.Begin(PrimitiveType.Lines);
                    GL.Vertex3(new Vector3(xRightHoleWithOffset, digitVertical, zOffsetTop + yOffsetHoleCylinder));
                    GL.Vertex3(new Vector3(xRightHoleWithOffset, digitVertical, zOffsetDown));
                    GL.End();

                    GL.Begin(PrimitiveType.Lines);
                    // Extension lines for the Z dimensions run along X: this one from the +Z edge
                    // corner out to the farthest column, and the next three from the -X edge
                    // across each hole row out to that row's own column.
                    GL.Vertex3(new Vector3(xOffsetLeft + yOffsetTapFitScrewCylinder, digitVertical, zOffsetTop));
                    GL.Vertex3(new Vector3(xOffsetLeft, digitVertical, zOffsetTop));
                    GL.End();

                    GL.Begin(PrimitiveType.Lines);
                    GL.Vertex3(new Vector3(xOffsetLeft + yOffsetTapFitScale, digitVertical, zTopWithOffset));
                    GL.Vertex3(new Vector3(xOffsetRight, digitVertical, zTopWithOffset));
                    GL.End();

                    GL.Begin(PrimitiveType.Lines);
                    GL.Vertex3(new Vector3(xOffsetLeft + yOffsetTapFitScrewCase, digitVertical, zBottomWithOffset));
                    GL.Vertex3(new Vector3(xOffsetRight, digitVertical, zBottomWithOffset));
                    GL.End();

                    GL.Begin(PrimitiveType.Lines);
                    GL.Vertex3(new Vector3(xOffsetLeft + yOffsetTapFitScrewCylinder, digitVertical, zBottomHoleWithOffset));
                    GL.Vertex3(new Vector3(xOffsetRight, digitVertical, zBottomHoleWithOffset));
                    GL.End();

                    // Dimension lines use m_LinePattern2, kept apart from the pattern of the
                    // extension lines.
                    GL.LineStipple(1, GetLinePattern(m_LinePattern2));

                    float lineLength = 0.0f;

                    // ==========================================
                    // hole dimensions

                    // hole scale
                    GL.Begin(PrimitiveType.Lines);
                    // lineLength is the gap left in the dimension line for the label: the label
                    // width when the text lies in the plane, and 0 when m_DimensionDrawBillboard
                    // is set, which draws the line without a gap.
                    lineLength = m_DimensionDrawBillboard == true ? 0 : textWidth1;
                    // The dimension fits inside its span when the span exceeds the label width
                    // plus 12 arrow sizes. Example: span 0.1, label width 0.05, sideLength 0.003
                    // gives 0.05 + 0.036 = 0.086 < 0.1, so the inner layout is used. The same test
                    // later picks arrow direction and label position, so all three must change
                    // together.
                    if (xHoleOffset > textWidth1 + (sideLength * 12))
                    {
                        // Inner layout: two segments, one from each extension line toward the
                        // middle, each (span - lineLength) / 2 long at mid label height. With span
                        // 0.1 and gap 0.05 they run 0.2 to 0.225 and 0.3 to 0.275, leaving 0.225
                        // to 0.275 for the text.
                        GL.Vertex3(new Vector3(xLeftWithOffset, digitVertical, zOffsetTop + yOffsetHoleScale - (textHeight1 / 2)));
                        GL.Vertex3(new Vector3(xLeftWithOffset + ((xHoleOffset - lineLength) / 2), digitVertical, zOffsetTop + yOffsetHoleScale - (textHeight1 / 2)));

                        GL.Vertex3(new Vector3(xOffsetLeft, digitVertical, zOffsetTop + yOffsetHoleScale - (textHeight1 / 2)));
                        GL.Vertex3(new Vector3(xOffsetLeft - ((xHoleOffset - lineLength) / 2), digitVertical, zOffsetTop + yOffsetHoleScale - (textHeight1 / 2)));
                    }
                    else
                    {
                        // Outer layout: one line at the label's bottom, reaching 5 arrow sizes
                        // beyond the +X edge and lineLength + 6 arrow sizes past the hole column,
                        // so the arrows sit outside and the label fits on the overhang beyond the
                        // hole.
                        GL.Vertex3(new Vector3(xOffsetLeft + (sideLength * 5), digitVertical, zOffsetTop + yOffsetHoleScale - textHeight1));
                        GL.Vertex3(new Vector3(xLeftWithOffset - (lineLength + (sideLength * 6)), digitVertical, zOffsetTop + yOffsetHoleScale - textHeight1));
                    }

                    // hole nozzle
                    lineLength = m_DimensionDrawBillboard == true ? 0 : textWidth2;
                    // Centre dimension: span is X/2, from the +X edge to the centre column.
                    if (xHoleOffsetLeft > textWidth2 + (sideLength * 12))
                    {
                        GL.Vertex3(new Vector3(xRightWithOffset, digitVertical, zOffsetTop + yOffsetHoleNozzle - (textHeight2 / 2)));
                        GL.Vertex3(new Vector3(xRightWithOffset + ((xHoleOffsetLeft - lineLength) / 2), digitVertical, zOffsetTop + yOffsetHoleNozzle - (textHeight2 / 2)));

                        GL.Vertex3(new Vector3(xOffsetLeft, digitVertical, zOffsetTop + yOffsetHoleNozzle - (textHeight1 / 2)));
                        GL.Vertex3(new Vector3(xOffsetLeft - ((xHoleOffsetLeft - lineLength) / 2), digitVertical, zOffsetTop + yOffsetHoleNozzle - (textHeight2 / 2)));
                    }
                    else
                    {
                        GL.Vertex3(new Vector3(xOffsetLeft + (sideLength * 5), digitVertical, zOffsetTop + yOffsetHoleNozzle - textHeight2));
                        GL.Vertex3(new Vector3(xRightWithOffset - (lineLength + (sideLength * 6)), digitVertical, zOffsetTop + yOffsetHoleNozzle - textHeight2));
                    }

                    // hole cylinder
                    lineLength = m_DimensionDrawBillboard == true ? 0 : textWidth3;
                    // Far-column dimension: span is X minus the inset, from the +X edge to the far
                    // column.
                    if (xHoleOffsetRight > textWidth3 + (sideLength * 12))
                    {
                        GL.Vertex3(new Vector3(xRightHoleWithOffset, digitVertical, zOffsetTop + yOffsetHoleCylinder - (textHeight3 / 2)));
                        GL.Vertex3(new Vector3(xRightHoleWithOffset + ((xHoleOffsetRight - lineLength) / 2), digitVertical, zOffsetTop + yOffsetHoleCylinder - (textHeight3 / 2)));

                        GL.Vertex3(new Vector3(xOffsetLeft, digitVertical, zOffsetTop + yOffsetHoleCylinder - (textHeight3 / 2)));
                        GL.Vertex3(new Vector3(xOffsetLeft - ((xHoleOffsetRight - lineLength) / 2), digitVertical, zOffsetTop + yOffsetHoleCylinder - (textHeight3 / 2)));
                    }
                    else
                    {
                        GL.Vertex3(new Vector3(xOffsetLeft + (sideLength * 5), digitVertical, zOffsetTop + yOffsetHoleCylinder - textHeight3));
                        GL.Vertex3(new Vector3(xRightHoleWithOffset - (lineLength + (sideLength * 6)), digitVertical, zOffsetTop + yOffsetHoleCylinder - textHeight3));
                    }

                    // One Begin/End pair holds all three rows, so every branch has to emit an even
                    // number of vertices for the Lines primitive to pair them up correctly.
                    GL.End();
                    // ==========================================

                    // ==========================================
                    // tap_fit dimensions

                    // tap_fit scale
                    GL.Begin(PrimitiveType.Lines);
                    lineLength = m_DimensionDrawBillboard == true ? 0 : textWidth4;
                    // Z dimensions mirror the X ones with the axes swapped: the line runs along Z
                    // in its own column beyond the +X edge, and its X is the column minus half a
                    // label height in the inner layout, or minus a full label height in the outer
                    // one.
                    if (zHoleOffset > textWidth4 + (sideLength * 12))
                    {
                        GL.Vertex3(new Vector3(xOffsetLeft + yOffsetTapFitScale - (textHeight4 / 2), digitVertical, zTopWithOffset));
                        GL.Vertex3(new Vector3(xOffsetLeft + yOffsetTapFitScale - (textHeight4 / 2), digitVertical, zTopWithOffset + ((zHoleOffset - lineLength) / 2)));

                        GL.Vertex3(new Vector3(xOffsetLeft + yOffsetTapFitScale - (textHeight4 / 2), digitVertical, zOffsetTop));
                        GL.Vertex3(new Vector3(xOffsetLeft + yOffsetTapFitScale - (textHeight4 / 2), digitVertical, zOffsetTop - ((zHoleOffset - lineLength) / 2)));
                    }
                    else
                    {
                        // Outer layout along Z: from 5 arrow sizes beyond the hole row to
                        // lineLength + 6 arrow sizes past the +Z edge, and the label takes that
                        // overhang.
                        GL.Vertex3(new Vector3(xOffsetLeft + yOffsetTapFitScale - textHeight4, digitVertical, zTopWithOffset - (sideLength * 5)));
                        GL.Vertex3(new Vector3(xOffsetLeft + yOffsetTapFitScale - textHeight4, digitVertical, zOffsetTop + lineLength + (sideLength * 6)));
                    }

                    // tap_fit screw case
                    lineLength = m_DimensionDrawBillboard == true ? 0 : textWidth5;
                    // Span is Z/2, from the +Z edge to the centre row at Z = 0.
                    if (zHoleOffsetTop > textWidth5 + (sideLength * 12))
                    {
                        GL.Vertex3(new Vector3(xOffsetLeft + yOffsetTapFitScrewCase - (textHeight5 / 2), digitVertical, zBottomWithOffset));
                        GL.Vertex3(new Vector3(xOffsetLeft + yOffsetTapFitScrewCase - (textHeight5 / 2), digitVertical, zBottomWithOffset + ((zHoleOffsetTop - lineLength) / 2)));

                        GL.Vertex3(new Vector3(xOffsetLeft + yOffsetTapFitScrewCase - (textHeight5 / 2), digitVertical, zOffsetTop));
                        GL.Vertex3(new Vector3(xOffsetLeft + yOffsetTapFitScrewCase - (textHeight5 / 2), digitVertical, zOffsetTop - ((zHoleOffsetTop - lineLength) / 2)));
                    }
                    else
                    {
                        GL.Vertex3(new Vector3(xOffsetLeft + yOffsetTapFitScrewCase - textHeight5, digitVertical, zBottomWithOffset - (sideLength * 5)));
                        GL.Vertex3(new Vector3(xOffsetLeft + yOffsetTapFitScrewCase - textHeight5, digitVertical, zOffsetTop + lineLength + (sideLength * 6)));
                    }

                    // tap_fit screw cylinder
                    lineLength = m_DimensionDrawBillboard == true ? 0 : textWidth6;
                    // Span is Z minus the inset, from the +Z edge to the far row.
                    if (zHoleOffsetBottom > textWidth6 + (sideLength * 12))
                    {
                        GL.Vertex3(new Vector3(xOffsetLeft + yOffsetTapFitScrewCylinder - (textHeight6 / 2), digitVertical, zBottomHoleWithOffset));
                        GL.Vertex3(new Vector3(xOffsetLeft + yOffsetTapFitScrewCylinder - (textHeight6 / 2), digitVertical, zBottomHoleWithOffset + ((zHoleOffsetBottom - lineLength) / 2)));

                        GL.Vertex3(new Vector3(xOffsetLeft + yOffsetTapFitScrewCylinder - (textHeight6 / 2), digitVertical, zOffsetTop));
                        GL.Vertex3(new Vector3(xOffsetLeft + yOffsetTapFitScrewCylinder - (textHeight6 / 2), digitVertical, zOffsetTop - ((zHoleOffsetBottom - lineLength) / 2)));
                    }
                    else
                    {
                        GL.Vertex3(new Vector3(xOffsetLeft + yOffsetTapFitScrewCylinder - textHeight6, digitVertical, zBottomHoleWithOffset - (sideLength * 5)));
                        GL.Vertex3(new Vector3(xOffsetLeft + yOffsetTapFitScrewCylinder - textHeight6, digitVertical, zOffsetTop + lineLength + (sideLength * 6)));
                    }

                    GL.End();
                    // ==========================================

                    GL.Disable(EnableCap.LineSmooth);
                    // Arrowheads: each triangle is built around its tip at the local origin after
                    // translating to a line end at mid label height. The fit test from the lines
                    // is repeated so the arrows flip together with them.
                    GL.PushMatrix();
                    GL.Translate(xLeftWithOffset, digitVertical, zOffsetTop + yOffsetHoleScale - textHeight1 / 2);
                    GL.Begin(PrimitiveType.Triangles);
                    if (xHoleOffset > textWidth1 + (sideLength * 12))
                    {
                        // Inner layout: base 4 arrow sizes toward +X, half-width sideLength, tip
                        // on the extension line, so the arrow points outward from inside the span.
                        GL.Vertex3(new Vector3(sideLength * 4, 0, sideLength));
                        GL.Vertex3(new Vector3(0, 0, 0));
                        GL.Vertex3(new Vector3(sideLength * 4, 0, -sideLength));
                    }
                    else
                    {
                        // Outer layout: base on the -X side so the arrow points back at the
                        // extension line from outside, and every vertex moves down half a label
                        // height to sit on the outer line at the label's bottom.
                        GL.Vertex3(new Vector3(-sideLength * 4, 0, sideLength - textHeight1 / 2));
                        GL.Vertex3(new Vector3(0, 0, -textHeight1 / 2));
                        GL.Vertex3(new Vector3(-sideLength * 4, 0, -sideLength - textHeight1 / 2));
                    }
                    GL.End();
                    GL.PopMatrix();

                    GL.PushMatrix();
                    // Opposite end at the +X edge: the same triangle mirrored in X.
                    GL.Translate(xOffsetLeft, digitVertical, zOffsetTop + yOffsetHoleScale - textHeight1 / 2);
                    GL.Begin(PrimitiveType.Triangles);
                    if (xHoleOffset > textWidth1 + (sideLength * 12))
                    {
                        GL.Vertex3(new Vector3(-sideLength * 4, 0, sideLength));
                        GL.Vertex3(new Vector3(0, 0, 0));
                        GL.Vertex3(new Vector3(-sideLength * 4, 0, -sideLength));
                    }
                    else
                    {
                        GL.Vertex3(new Vector3(sideLength * 4, 0, sideLength - textHeight1 / 2));
                        GL.Vertex3(new Vector3(0, 0, -textHeight1 / 2));
                        GL.Vertex3(new Vector3(sideLength * 4, 0, -sideLength - textHeight1 / 2));
                    }
                    GL.End();
                    GL.PopMatrix();

                    GL.Disable(EnableCap.LineSmooth);
                    GL.PushMatrix();
                    // Same pair of arrowheads for the centre dimension, tested with its own span
                    // X/2.
                    GL.Translate(xRightWithOffset, digitVertical, zOffsetTop + yOffsetHoleNozzle - textHeight2 / 2);
                    GL.Begin(PrimitiveType.Triangles);
                    if (xHoleOffsetLeft > textWidth2 + (sideLength * 12))
                    {
                        GL.Vertex3(new Vector3(sideLength * 4, 0, sideLength));
                        GL.Vertex3(new Vector3(0, 0, 0));
                        GL.Vertex3(new Vector3(sideLength * 4, 0, -sideLength));
                    }
                    else
                    {
                        GL.Vertex3(new Vector3(-sideLength * 4, 0, sideLength - textHeight2 / 2));
                        GL.Vertex3(new Vector3(0, 0, -textHeight2 / 2));
                        GL.Vertex3(new Vector3(-sideLength * 4, 0, -sideLength - textHeight2 / 2));
                    }
                    GL.End();
                    GL.PopMatrix();

                    GL.PushMatrix();
                    GL.Translate(xOffsetLeft, digitVertical, zOffsetTop + yOffsetHoleNozzle - textHeight2 / 2);
                    GL.Begin(PrimitiveType.Triangles);
                    if (xHoleOffsetLeft > textWidth2 + (sideLength * 12))
                    {
                        GL.Vertex3(new Vector3(-sideLength * 4, 0, sideLength));
                        GL.Vertex3(new Vector3(0, 0, 0));
                        GL.Vertex3(new Vector3(-sideLength * 4, 0, -sideLength));
                    }
                    else
                    {
                        GL.Vertex3(new Vector3(sideLength * 4, 0, sideLength - textHeight2 / 2));
                        GL.Vertex3(new Vector3(0, 0, -textHeight2 / 2));
                        GL.Vertex3(new Vector3(sideLength * 4, 0, -sideLength - textHeight2 / 2));
                    }
                    GL.End();
                    GL.PopMatrix();

                    GL.Disable(EnableCap.LineSmooth);
                    GL.PushMatrix();
                    // Same pair for the far-column dimension, tested with span X minus the inset.
                    GL.Translate(xRightHoleWithOffset, digitVertical, zOffsetTop + yOffsetHoleCylinder - textHeight3 / 2);
                    GL.Begin(PrimitiveType.Triangles);
                    if (xHoleOffsetRight > textWidth3 + (sideLength * 12))
                    {
                        GL.Vertex3(new Vector3(sideLength * 4, 0, sideLength));
                        GL.Vertex3(new Vector3(0, 0, 0));
                        GL.Vertex3(new Vector3(sideLength * 4, 0, -sideLength));
                    }
                    else
                    {
                        GL.Vertex3(new Vector3(-sideLength * 4, 0, sideLength - textHeight3 / 2));
                        GL.Vertex3(new Vector3(0, 0, -textHeight3 / 2));
                        GL.Vertex3(new Vector3(-sideLength * 4, 0, -sideLength - textHeight3 / 2));
                    }
                    GL.End();
                    GL.PopMatrix();

                    GL.PushMatrix();
                    GL.Translate(xOffsetLeft, digitVertical, zOffsetTop + yOffsetHoleCylinder - textHeight3 / 2);
                    GL.Begin(PrimitiveType.Triangles);
                    if (xHoleOffsetRight > textWidth3 + (sideLength * 12))
                    {
                        GL.Vertex3(new Vector3(-sideLength * 4, 0, sideLength));
                        GL.Vertex3(new Vector3(0, 0, 0));
                        GL.Vertex3(new Vector3(-sideLength * 4, 0, -sideLength));
                    }
                    else
                    {
                        GL.Vertex3(new Vector3(sideLength * 4, 0, sideLength - textHeight3 / 2));
                        GL.Vertex3(new Vector3(0, 0, -textHeight3 / 2));
                        GL.Vertex3(new Vector3(sideLength * 4, 0, -sideLength - textHeight3 / 2));
                    }
                    GL.End();
                    GL.PopMatrix();

                    GL.PushMatrix();
                    // Arrowheads for the Z dimensions: the triangle's long axis runs along Z and
                    // its half-width along X, and the outer variant moves the tip by half a label
                    // height in X rather than in Z.
                    GL.Translate(xOffsetLeft + yOffsetTapFitScale - textHeight4 / 2, digitVertical, zTopWithOffset);
                    GL.Begin(PrimitiveType.Triangles);
                    if (zHoleOffset > textWidth4 + (sideLength * 12))
                    {
                        // Tip on the near hole row with the base 4 arrow sizes toward +Z, pointing
                        // back at the row from inside the span.
                        GL.Vertex3(new Vector3(sideLength, 0, sideLength * 4));
                        GL.Vertex3(new Vector3(0, 0, 0));
                        GL.Vertex3(new Vector3(-sideLength, 0, sideLength * 4));
                    }
                    else
                    {
                        GL.Vertex3(new Vector3(sideLength - textHeight4 / 2, 0, -sideLength * 4));
                        GL.Vertex3(new Vector3(-textHeight4 / 2, 0, 0));
                        GL.Vertex3(new Vector3(-sideLength - textHeight4 / 2, 0, -sideLength * 4));
                    }
                    GL.End();
                    GL.PopMatrix();

                    GL.PushMatrix();
                    // Other end on the +Z edge, mirrored in Z.
                    GL.Translate(xOffsetLeft + yOffsetTapFitScale - textHeight4 / 2, digitVertical, zOffsetTop);
                    GL.Begin(PrimitiveType.Triangles);
                    if (zHoleOffset > textWidth4 + (sideLength * 12))
                    {
                        GL.Vertex3(new Vector3(sideLength, 0, -sideLength * 4));
                        GL.Vertex3(new Vector3(0, 0, 0));
                        GL.Vertex3(new Vector3(-sideLength, 0, -sideLength * 4));
                    }
                    else
                    {
                        GL.Vertex3(new Vector3(sideLength - textHeight4 / 2, 0, sideLength * 4));
                        GL.Vertex3(new Vector3(-textHeight4 / 2, 0, 0));
                        GL.Vertex3(new Vector3(-sideLength - textHeight4 / 2, 0, sideLength * 4));
                    }
                    GL.End();
                    GL.PopMatrix();

                    GL.PushMatrix();
                    // Same pair for the centre-row dimension, with span Z/2.
                    GL.Translate(xOffsetLeft + yOffsetTapFitScrewCase - textHeight5 / 2, digitVertical, zBottomWithOffset);
                    GL.Begin(PrimitiveType.Triangles);
                    if (zHoleOffsetTop > textWidth5 + (sideLength * 12))
                    {
                        GL.Vertex3(new Vector3(sideLength, 0, sideLength * 4));
                        GL.Vertex3(new Vector3(0, 0, 0));
                        GL.Vertex3(new Vector3(-sideLength, 0, sideLength * 4));
                    }
                    else
                    {
                        GL.Vertex3(new Vector3(sideLength - textHeight5 / 2, 0, -sideLength * 4));
                        GL.Vertex3(new Vector3(-textHeight5 / 2, 0, 0));
                        GL.Vertex3(new Vector3(-sideLength - textHeight5 / 2, 0, -sideLength * 4));
                    }
                    GL.End();
                    GL.PopMatrix();

                    GL.PushMatrix();
                    GL.Translate(xOffsetLeft + yOffsetTapFitScrewCase - textHeight5 / 2, digitVertical, zOffsetTop);
                    GL.Begin(PrimitiveType.Triangles);
                    if (zHoleOffsetTop > textWidth5 + (sideLength * 12))
                    {
                        GL.Vertex3(new Vector3(sideLength, 0, -sideLength * 4));
                        GL.Vertex3(new Vector3(0, 0, 0));
                        GL.Vertex3(new Vector3(-sideLength, 0, -sideLength * 4));
                    }
                    else
                    {
                        GL.Vertex3(new Vector3(sideLength - textHeight5 / 2, 0, sideLength * 4));
                        GL.Vertex3(new Vector3(-textHeight5 / 2, 0, 0));
                        GL.Vertex3(new Vector3(-sideLength - textHeight5 / 2, 0, sideLength * 4));
                    }
                    GL.End();
                    GL.PopMatrix();

                    GL.PushMatrix();
                    // Same pair for the far-row dimension, with span Z minus the inset.
                    GL.Translate(xOffsetLeft + yOffsetTapFitScrewCylinder - textHeight6 / 2, digitVertical, zBottomHoleWithOffset);
                    GL.Begin(PrimitiveType.Triangles);
                    if (zHoleOffsetBottom > textWidth6 + (sideLength * 12))
                    {
                        GL.Vertex3(new Vector3(sideLength, 0, sideLength * 4));
                        GL.Vertex3(new Vector3(0, 0, 0));
                        GL.Vertex3(new Vector3(-sideLength, 0, sideLength * 4));
                    }
                    else
                    {
                        GL.Vertex3(new Vector3(sideLength - textHeight6 / 2, 0, -sideLength * 4));
                        GL.Vertex3(new Vector3(-textHeight6 / 2, 0, 0));
                        GL.Vertex3(new Vector3(-sideLength - textHeight6 / 2, 0, -sideLength * 4));
                    }
                    GL.End();
                    GL.PopMatrix();

                    GL.PushMatrix();
                    GL.Translate(xOffsetLeft + yOffsetTapFitScrewCylinder - textHeight6 / 2, digitVertical, zOffsetTop);
                    GL.Begin(PrimitiveType.Triangles);
                    if (zHoleOffsetBottom > textWidth6 + (sideLength * 12))
                    {
                        GL.Vertex3(new Vector3(sideLength, 0, -sideLength * 4));
                        GL.Vertex3(new Vector3(0, 0, 0));
                        GL.Vertex3(new Vector3(-sideLength, 0, -sideLength * 4));
                    }
                    else
                    {
                        GL.Vertex3(new Vector3(sideLength - textHeight6 / 2, 0, sideLength * 4));
                        GL.Vertex3(new Vector3(-textHeight6 / 2, 0, 0));
                        GL.Vertex3(new Vector3(-sideLength - textHeight6 / 2, 0, sideLength * 4));
                    }
                    GL.End();
                    GL.PopMatrix();
                }
            }
            // Line smoothing goes off whichever branches ran, so the circles start with it
            // disabled.
            GL.Disable(EnableCap.LineSmooth);

            // Screw holes
            // Left Top
            GL.PushMatrix();
            // Hole circles at the five positions, drawn whether or not dimensions are shown; each
            // is translated inside its own Push/Pop so the offsets don't add up.
            GL.Translate(xLeftWithOffset, digitVertical, zTopWithOffset);
            m_Primitive.DrawCircle(ScrewHoleRadius);
            GL.PopMatrix();

            GL.LineWidth(2.0f);
            // Right Top
            GL.PushMatrix();
            GL.Translate(xRightHoleWithOffset, digitVertical, zTopWithOffset);
            m_Primitive.DrawCircle(ScrewHoleRadius);
            GL.PopMatrix();

            // Left Bottom
            GL.PushMatrix();
            GL.Translate(xLeftWithOffset, digitVertical, zBottomHoleWithOffset);
            m_Primitive.DrawCircle(ScrewHoleRadius);
            GL.PopMatrix();

            // Right Bottom
            GL.PushMatrix();
            GL.Translate(xRightHoleWithOffset, digitVertical, zBottomHoleWithOffset);
            m_Primitive.DrawCircle(ScrewHoleRadius);
            GL.PopMatrix();

            // Center
            GL.PushMatrix();
            GL.Translate(xRightWithOffset, digitVertical, zBottomWithOffset);
            m_Primitive.DrawCircle(ScrewHoleRadius);
            GL.PopMatrix();

            // Dimension.
            if (m_DispDimension)
            {
                if (isDrawDim)
                {
                    // Culling is turned off for all six labels and back on after the last one, so
                    // the label geometry is drawn from either side.
                    GL.Disable(EnableCap.CullFace);
                    GL.PushMatrix();

                    GL.Color4(m_LineColor);
                    // Label origin: in the inner layout it sits half of (span - label width) in
                    // from the +X edge, so a text 0.05 wide in a span of 0.1 starts at 0.275 and
                    // runs toward -X to 0.225, centred in the line gap. In the outer layout it
                    // starts 5 arrow sizes past the hole column and is raised by margin above the
                    // outer line.
                    if (xHoleOffset > textWidth1 + (sideLength * 12))
                        GL.Translate(xOffsetLeft - ((xHoleOffset - textWidth1) / 2), digitVertical, zOffsetTop + yOffsetHoleScale - textHeight1);
                    else
                        GL.Translate(xLeftWithOffset - sideLength * 5, digitVertical, zOffsetTop + yOffsetHoleScale - textHeight1 + margin);

                    // Same factor as in textWidth and textHeight, so the label takes up the extent
                    // the line gap and fit test were sized for.
                    GL.Scale(textSizeRate, textSizeRate, textSizeRate);

                    if (m_DimensionDrawBillboard == false)
                    {
                        // Lays the text flat: GL applies the -90 degree turn about X first, then
                        // 180 about Y, which maps the text's +X to world -X and its +Y to world
                        // +Z, so it reads along the dimension line with its top pointing +Z.
                        GL.Rotate(180f, 0.0f, 1.0f, 0.0f);
                        GL.Rotate(-90f, 1.0f, 0f, 0f);
                    }
                    else
                    {
                        // Billboard mode: multiplies by the inverse of the rotation built from
                        // m_Quaternion, then turns by camera.theta about Y and camera.phai about
                        // -X, so the label's orientation follows the camera angles instead of
                        // lying in the plane.
                        Matrix4 quat, rot;
                        quat = Matrix4.CreateFromQuaternion(m_Quaternion);
                        rot = quat.Inverted();
                        GL.MultMatrix(ref rot);
                        GL.Rotate(camera.theta, new Vector3d(0.0, 1.0, 0.0));
                        GL.Rotate(camera.phai, new Vector3d(-1.0, 0.0, 0.0));
                    }

                    // Calls consecutive display lists starting at m_ListText[0], one per element
                    // of m_SizeText[0]; an empty m_SizeText[0] draws nothing.
                    for (int i = 0; i < m_SizeText[0].Length; i++)
                    {
                        GL.CallList(m_ListText[0] + (uint)i);
                    }
                    GL.PopMatrix();

                    GL.PushMatrix();

                    GL.Color4(m_LineColor);
                    // Centre label: same rules with span X/2 and textWidth2.
                    if (xHoleOffsetLeft > textWidth2 + (sideLength * 12))
                        GL.Translate(xOffsetLeft - ((xHoleOffsetLeft - textWidth2) / 2), digitVertical, zOffsetTop + yOffsetHoleNozzle - textHeight2);
                    else
                        GL.Translate(xRightWithOffset - sideLength * 5, digitVertical, zOffsetTop + yOffsetHoleNozzle - textHeight2 + margin);

                    GL.Scale(textSizeRate, textSizeRate, textSizeRate);

                    if (m_DimensionDrawBillboard == false)
                    {
                        GL.Rotate(180f, 0.0f, 1.0f, 0.0f);
                        GL.Rotate(-90f, 1.0f, 0f, 0f);
                    }
                    else
                    {
                        Matrix4 quat, rot;
                        quat = Matrix4.CreateFromQuaternion(m_Quaternion);
                        rot = quat.Inverted();
                        GL.MultMatrix(ref rot);
                        GL.Rotate(camera.theta, new Vector3d(0.0, 1.0, 0.0));
                        GL.Rotate(camera.phai, new Vector3d(-1.0, 0.0, 0.0));
                    }

                    for (int i = 0; i < m_SizeText[1].Length; i++)
                    {
                        GL.CallList(m_ListText[1] + (uint)i);
                    }
                    GL.PopMatrix();

                    GL.PushMatrix();

                    GL.Color4(m_LineColor);
                    // Far-column label: same rules with span X minus the inset and textWidth3.
                    if (xHoleOffsetRight > textWidth3 + (sideLength * 12))
                        GL.Translate(xOffsetLeft - ((xHoleOffsetRight - textWidth3) / 2), digitVertical, zOffsetTop + yOffsetHoleCylinder - textHeight3);
                    else
                        GL.Translate(xRightHoleWithOffset - sideLength * 5, digitVertical, zOffsetTop + yOffsetHoleCylinder - textHeight3 + margin);

                    GL.Scale(textSizeRate, textSizeRate, textSizeRate);

                    if (m_DimensionDrawBillboard == false)
                    {
                        GL.Rotate(180f, 0.0f, 1.0f, 0.0f);
                        GL.Rotate(-90f, 1.0f, 0f, 0f);
                    }
                    else
                    {
                        Matrix4 quat, rot;
                        quat = Matrix4.CreateFromQuaternion(m_Quaternion);
                        rot = quat.Inverted();
                        GL.MultMatrix(ref rot);
                        GL.Rotate(camera.theta, new Vector3d(0.0, 1.0, 0.0));
                        GL.Rotate(camera.phai, new Vector3d(-1.0, 0.0, 0.0));
                    }

                    for (int i = 0; i < m_SizeText[2].Length; i++)
                    {
                        GL.CallList(m_ListText[2] + (uint)i);
                    }

                    GL.PopMatrix();

                    GL.PushMatrix();

                    GL.Color4(m_LineColor);
                    // Z labels: X is the column minus a full label height (plus margin in the
                    // outer layout), and Z starts half of (span - label width) beyond the hole
                    // row, or 5 arrow sizes past the +Z edge in the outer layout.
                    if (zHoleOffset > textWidth4 + (sideLength * 12))
                        GL.Translate(xOffsetLeft + yOffsetTapFitScale - textHeight4, digitVertical, zTopWithOffset + ((zHoleOffset - textWidth4) / 2));
                    else
                        GL.Translate(xOffsetLeft + yOffsetTapFitScale - textHeight4 + margin, digitVertical, zOffsetTop + sideLength * 5);

                    GL.Scale(textSizeRate, textSizeRate, textSizeRate);

                    if (m_DimensionDrawBillboard == false)
                    {
                        // The -90 degree turn about X applied first and then -90 about Y map the
                        // text's +X to world +Z and its +Y to world +X, so the text runs along the
                        // Z dimension line with its top toward +X.
                        GL.Rotate(-90f, 0.0f, 1.0f, 0.0f);
                        GL.Rotate(-90f, 1.0f, 0f, 0f);
                    }
                    else
                    {
                        Matrix4 quat, rot;
                        quat = Matrix4.CreateFromQuaternion(m_Quaternion);
                        rot = quat.Inverted();
                        GL.MultMatrix(ref rot);
                        GL.Rotate(camera.theta, new Vector3d(0.0, 1.0, 0.0));
                        GL.Rotate(camera.phai, new Vector3d(-1.0, 0.0, 0.0));
                    }

                    for (int i = 0; i < m_SizeText[3].Length; i++)
                    {
                        GL.CallList(m_ListText[3] + (uint)i);
                    }

                    GL.PopMatrix();

                    GL.PushMatrix();

                    GL.Color4(m_LineColor);
                    // Centre-row label, using span Z/2 and textWidth5.
                    if (zHoleOffsetTop > textWidth5 + (sideLength * 12))
                        GL.Translate(xOffsetLeft + yOffsetTapFitScrewCase - textHeight5, digitVertical, zBottomWithOffset + ((zHoleOffsetTop - textWidth5) / 2));
                    else
                        GL.Translate(xOffsetLeft + yOffsetTapFitScrewCase - textHeight5 + margin, digitVertical, zOffsetTop + sideLength * 5);

                    GL.Scale(textSizeRate, textSizeRate, textSizeRate);

                    if (m_DimensionDrawBillboard == false)
                    {
                        GL.Rotate(-90f, 0.0f, 1.0f, 0.0f);
                        GL.Rotate(-90f, 1.0f, 0f, 0f);
                    }
                    else
                    {
                        Matrix4 quat, rot;
                        quat = Matrix4.CreateFromQuaternion(m_Quaternion);
                        rot = quat.Inverted();
                        GL.MultMatrix(ref rot);
                        GL.Rotate(camera.theta, new Vector3d(0.0, 1.0, 0.0));
                        GL.Rotate(camera.phai, new Vector3d(-1.0, 0.0, 0.0));
                    }

                    for (int i = 0; i < m_SizeText[4].Length; i++)
                    {
                        GL.CallList(m_ListText[4] + (uint)i);
                    }

                    GL.PopMatrix();

                    GL.PushMatrix();

                    GL.Color4(m_LineColor);
                    // Far-row label, using span Z minus the inset and textWidth6.
                    if (zHoleOffsetBottom > textWidth6 + (sideLength * 12))
                        GL.Translate(xOffsetLeft + yOffsetTapFitScrewCylinder - textHeight6, digitVertical, zBottomHoleWithOffset + ((zHoleOffsetBottom - textWidth6) / 2));
                    else
                        GL.Translate(xOffsetLeft + yOffsetTapFitScrewCylinder - textHeight6 + margin, digitVertical, zOffsetTop + sideLength * 5);

                    GL.Scale(textSizeRate, textSizeRate, textSizeRate);

                    if (m_DimensionDrawBillboard == false)
                    {
                        GL.Rotate(-90f, 0.0f, 1.0f, 0.0f);
                        GL.Rotate(-90f, 1.0f, 0f, 0f);
                    }
                    else
                    {
                        Matrix4 quat, rot;
                        quat = Matrix4.CreateFromQuaternion(m_Quaternion);
                        rot = quat.Inverted();
                        GL.MultMatrix(ref rot);
                        GL.Rotate(camera.theta, new Vector3d(0.0, 1.0, 0.0));
                        GL.Rotate(camera.phai, new Vector3d(-1.0, 0.0, 0.0));
                    }

                    for (int i = 0; i < m_SizeText[5].Length; i++)
                    {
                        GL.CallList(m_ListText[5] + (uint)i);
                    }

                    GL.PopMatrix();
                    // Culling comes back once all six labels are done.
                    GL.Enable(EnableCap.CullFace);
                }
            }

            // Lighting is back on for the screws, after all flat graphics are drawn.
            GL.Enable(EnableCap.Lighting);

            // Screws
            // Left Top
            GL.PushMatrix();
            // Each screw stands at a hole position at height m_Yposition rather than at the
            // flat-graphics height digitVertical.
            GL.Translate(xLeftWithOffset, m_Yposition, zTopWithOffset);
            // Spin about Y of -m_ScrewPosition * 45000 degrees; m_ScrewPosition = 0.001 gives -45
            // degrees. All five screws use this same angle.
            GL.Rotate(-m_ScrewPosition * 45 * 1000, 0.0f, 1.0f, 0);
            m_Primitive.DrawScrew(this);
            GL.PopMatrix();

            // Right Top
            GL.PushMatrix();
            GL.Translate(xRightHoleWithOffset, m_Yposition, zTopWithOffset);
            GL.Rotate(-m_ScrewPosition * 45 * 1000, 0.0f, 1.0f, 0);
            m_Primitive.DrawScrew(this);
            GL.PopMatrix();

            // Left Bottom
            GL.PushMatrix();
            GL.Translate(xLeftWithOffset, m_Yposition, zBottomHoleWithOffset);
            GL.Rotate(-m_ScrewPosition * 45 * 1000, 0.0f, 1.0f, 0);
            m_Primitive.DrawScrew(this);
            GL.PopMatrix();

            // Right Bottom
            GL.PushMatrix();
            GL.Translate(xRightHoleWithOffset, m_Yposition, zBottomHoleWithOffset);
            GL.Rotate(-m_ScrewPosition * 45 * 1000, 0.0f, 1.0f, 0);
            m_Primitive.DrawScrew(this);
            GL.PopMatrix();

            // Center
            GL.PushMatrix();
            GL.Translate(xRightWithOffset, m_Yposition, zBottomWithOffset);
            GL.Rotate(-m_ScrewPosition * 45 * 1000, 0.0f, 1.0f, 0);
            m_Primitive.DrawScrew(this);
            GL.PopMatrix();
        }
    }
}
