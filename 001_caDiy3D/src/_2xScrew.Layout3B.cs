/*
 * Draws one screw layout: three screws placed in the X–Z plane of the object's box, rendered with
 * immediate-mode OpenGL through OpenTK. DrawScrewLayout3B first derives the three screw positions
 * and five measured spans from the box size. When dimensions are enabled, it draws axis lines, an
 * outline, extension lines, stippled dimension lines with arrowheads, and text labels replayed
 * from per-character display lists. It then draws the three hole circles and finally the three
 * screw models. Lighting, line stipple and face culling are switched along the way: the overlay is
 * drawn unlit and the screws last with lighting turned back on.
 */
using OpenTK;
using OpenTK.Graphics.OpenGL;

namespace caDiy3D
{
    public partial class _2xScrew : _2xObject 
    { 
        /// <summary>
        /// isDrawDim gates only the outline, extension lines, dimension lines, arrows and labels;
        /// the Y-axis lines depend on m_DispDimension alone. The method reads entries 0 to 4 of
        /// m_TextSize, m_SizeText and m_ListText, one per label, in the span order dw, dh, eh, jh,
        /// nh. Those arrays therefore need at least five entries.
        /// </summary>
        private void DrawScrewLayout3B(_2xCamera camera, bool isDrawDim)
        {

            // Camera-dependent factor computed from the object location. Every annotation size
            // below (arrowheads, text scale, Y lift, clearances) is multiplied by it. Screw
            // positions and box extents are not.
            float scale = GetCameraFixedSize(m_Location, new Vector3(), camera);

            // BillboardGL0_023 nudges labels placed outside their span. BillboardGL15 is the text
            // scale and also converts m_TextSize into world units. Billboard0_03 is the base unit
            // u: arrowheads are 4u long and 1u half-wide, and label clearances are 5u or 6u.
            float BillboardGL0_023 = m_DimensionDrawRate * 0.02f * scale;
            float BillboardGL15 = m_DimensionDrawRate * 0.15f * scale;
            // Tiny Y lift, so the flat overlay and hole circles are drawn just above the y = 0
            // plane. Unlike the other sizes it ignores m_DimensionDrawRate.
            float Billboard0 = 0.00001f * scale;
            float Billboard0_03 = m_DimensionDrawRate * 0.03f * scale;

            // A zero-length m_SnapSize (all components zero) falls back to m_Size, so the layout
            // is sized from whichever vector is set.
            var snapsize = m_SnapSize.Length == 0 ? m_Size : m_SnapSize;

            // Width and height of each label in world units. Index 0 to 4 belongs to the spans dw,
            // dh, eh, jh and nh in that order, and every later placement test compares a span with
            // its own label's width.
            var width023 = m_TextSize[0].X * BillboardGL15;
            var height023 = m_TextSize[0].Y * BillboardGL15;
            var width05 = m_TextSize[1].X * BillboardGL15;
            var height05 = m_TextSize[1].Y * BillboardGL15;
            var width08 = m_TextSize[2].X * BillboardGL15;
            var height08 = m_TextSize[2].Y * BillboardGL15;
            var width11 = m_TextSize[3].X * BillboardGL15;
            var height11 = m_TextSize[3].Y * BillboardGL15;
            var width13 = m_TextSize[4].X * BillboardGL15;
            var height13 = m_TextSize[4].Y * BillboardGL15;
            
            GL.Disable(EnableCap.Lighting);
            // Half extents of a box centered on the origin: x runs from bw to w, and z from bh to
            // h.
            var w = snapsize.X / 2;
            var bw = -snapsize.X / 2;
            var h = snapsize.Z / 2;
            var bh = -snapsize.Z / 2;

            // Horizontal spans are all measured from the right edge x = w: dw reaches the left
            // screw, dh the center screw and eh the right screw. dw is clamped to at least 0.001,
            // so a zero-width box still yields a positive span.
            var dw = (snapsize.X / 6) < 0.001f ? 0.001f : snapsize.X / 6;
            var dh = snapsize.X / 2;

            // Example with X = 60 and Z = 30: w = 30, dw = 10, dh = 30 and eh = 50. The screws
            // then sit at x = 20, 0 and -20.
            var eh = snapsize.X - dw;
            // Vertical spans are measured from the top edge z = h. jh reaches the screws at z = qh
            // and nh the screw at z = sh. With Z = 30: h = 15, qh = 5, sh = -5, jh = 10 and nh =
            // 20.
            var jh = snapsize.Z / 3;
            var nh = snapsize.Z / 3 * 2;
            var qh = snapsize.Z / 6;
            var sh = -snapsize.Z / 6;
            // Screw x positions. The left and right screws sit at z = qh and the center screw at z
            // = sh, so the three form a triangle.
            var row1left = w - dw;
            var row1center = 0;
            var row1right = w - eh;
            // Offsets beyond z = h for three stacked dimension rows, each spaced by its label
            // height. Row 1 is at hight, row 2 adds 1.5 × height05, and row 3 adds a further 1.5 ×
            // height08.
            var hight = height023 * 2;
            var row2 = hight + height05 * 1.5f;
            var row3 = hight + height05 * 1.5f + height08 * 1.5f;
            // Offsets beyond x = w for the two Z-direction dimension columns: jh sits at row5 and
            // nh further out at row7.
            var row5 = height11 * 2;
            var row7 = height11 * 2 + height13 * 1.5f;
            // Stipple stays enabled for the axis, extension and dimension lines and is turned off
            // before the solid arrowheads.
            GL.Enable(EnableCap.LineStipple);
            GL.LineWidth(m_LineWidth);

            //============= Dimension lines =====

            if (m_DispDimension)
            {
                // Lines along Y from m_Ymin to m_Ymax through each screw center, using
                // m_LinePattern1.
                GL.Color4(m_LineColor);
                GL.LineStipple(1, GetLinePattern(m_LinePattern1));
                GL.Begin(PrimitiveType.Lines);
                GL.Vertex3(new Vector3(row1left, m_Ymin, qh));
                GL.Vertex3(new Vector3(row1left, m_Ymax, qh));
                GL.End();
                GL.Begin(PrimitiveType.Lines);
                GL.Vertex3(new Vector3(row1center, m_Ymin, sh));
                GL.Vertex3(new Vector3(row1center, m_Ymax, sh));
                GL.End();
                GL.Begin(PrimitiveType.Lines);
                GL.Vertex3(new Vector3(row1right, m_Ymin, qh));
                GL.Vertex3(new Vector3(row1right, m_Ymax, qh));
                GL.End();

                if (isDrawDim)
                {
                    GL.Color4(m_LineColor);
                    // Box outline inset by 0.0001 on each side, drawn with a fixed stipple pattern
                    // rather than the configurable ones.
                    GL.LineStipple(1, (short)30583);
                    GL.Begin(PrimitiveType.LineLoop);
                    GL.Vertex3(new Vector3(w - 0.0001f, Billboard0, h - 0.0001f));
                    GL.Vertex3(new Vector3(w - 0.0001f, Billboard0, bh + 0.0001f));
                    GL.Vertex3(new Vector3(bw + 0.0001f, Billboard0, bh + 0.0001f));
                    GL.Vertex3(new Vector3(bw + 0.0001f, Billboard0, h - 0.0001f));
                    GL.End();

                    GL.Color4(m_LineColor);
                    // Extension lines in m_LinePattern1. The right edge x = w runs out to row3, so
                    // all three horizontal dimensions share it as their reference, while each
                    // screw's line stops at its own row.
                    GL.LineStipple(1, GetLinePattern(m_LinePattern1));

                    //row1
                    GL.Begin(PrimitiveType.Lines);
                    GL.Vertex3(new Vector3(w, Billboard0, h + row3));
                    GL.Vertex3(new Vector3(w, Billboard0, h));
                    GL.End();

                    GL.Begin(PrimitiveType.Lines);
                    GL.Vertex3(new Vector3(row1left, Billboard0, h + hight));
                    GL.Vertex3(new Vector3(row1left, Billboard0, bh));
                    GL.End();

                    GL.Begin(PrimitiveType.Lines);
                    GL.Vertex3(new Vector3(row1center, Billboard0, h + row2));
                    GL.Vertex3(new Vector3(row1center, Billboard0, bh));
                    GL.End();

                    GL.Begin(PrimitiveType.Lines);
                    GL.Vertex3(new Vector3(row1right, Billboard0, h + row3));
                    GL.Vertex3(new Vector3(row1right, Billboard0, bh));
                    GL.End();

                    //row2
                    GL.Begin(PrimitiveType.Lines);
                    // Extension lines along X for the Z dimensions. The top edge z = h reaches the
                    // outer column row7; the qh line reaches row5 and the sh line row7, and both
                    // start at the left edge bw.
                    GL.Vertex3(new Vector3(w + row7, Billboard0, h));
                    GL.Vertex3(new Vector3(w, Billboard0, h));
                    GL.End();

                    GL.Begin(PrimitiveType.Lines);
                    GL.Vertex3(new Vector3(w + row5, Billboard0, qh));
                    GL.Vertex3(new Vector3(bw, Billboard0, qh));
                    GL.End();

                    GL.Begin(PrimitiveType.Lines);
                    GL.Vertex3(new Vector3(w + row7, Billboard0, sh));
                    GL.Vertex3(new Vector3(bw, Billboard0, sh));
                    GL.End();

                    // Dimension lines use m_LinePattern2. The five spans are emitted as GL.Lines
                    // pairs in two Begin/End blocks, and every branch adds an even number of
                    // vertices, so the pairing stays aligned.
                    GL.LineStipple(1, GetLinePattern(m_LinePattern2));
                    float offset = 0;
                    //row1
                    GL.Begin(PrimitiveType.Lines);
                    // When text lies flat (not billboarded), the line leaves a gap the width of
                    // the label. Billboarded labels get offset 0, so the two halves meet in the
                    // middle.
                    offset = !m_DimensionDrawBillboard ? width023 : 0;
                    // Inside placement, used when the span exceeds the label width plus 12u (two
                    // 4u arrowheads plus clearance): two half-lines run from the ends toward the
                    // middle, leaving offset between them. Example: dw = 10 and width023 = 4 give
                    // segments 20–23 and 27–30, with the label at 23–27.
                    if (dw > width023 + Billboard0_03 * 12)
                    {
                        GL.Vertex3(new Vector3(row1left, Billboard0, h + hight - height023 / 2));
                        GL.Vertex3(new Vector3(row1left + (dw - offset) / 2, Billboard0, h + hight - height023 / 2));
                        GL.Vertex3(new Vector3(w, Billboard0, h + hight - height023 / 2));
                        GL.Vertex3(new Vector3(w - (dw - offset) / 2, Billboard0, h + hight - height023 / 2));
                    }
                    else
                    {
                        // Outside placement: one line set lower in z by a full label height
                        // instead of half. It starts 5u right of w and runs past the left screw by
                        // offset + 6u. When offset is the label width, that reaches 1u past the
                        // end of the label drawn there.
                        GL.Vertex3(new Vector3(w + Billboard0_03 * 5, Billboard0, h + hight - height023));
                        GL.Vertex3(new Vector3(row1left - (offset + Billboard0_03 * 6), Billboard0, h + hight - height023));
                    }

                    // Same rule for the center-screw span dh, one row further out at row2.
                    offset = !m_DimensionDrawBillboard ? width05 : 0;
                    if (dh > width05 + Billboard0_03 * 12)
                    {
                        GL.Vertex3(new Vector3(row1center, Billboard0, h + row2 - height05 / 2));
                        GL.Vertex3(new Vector3(row1center + (dh - offset) / 2, Billboard0, h + row2 - height05 / 2));
                        GL.Vertex3(new Vector3(w, Billboard0, h + row2 - height05 / 2));
                        GL.Vertex3(new Vector3(w - (dh - offset) / 2, Billboard0, h + row2 - height05 / 2));
                    }
                    else
                    {
                        GL.Vertex3(new Vector3(w + Billboard0_03 * 5, Billboard0, h + row2 - height05));
                        GL.Vertex3(new Vector3(row1center - (offset + Billboard0_03 * 6), Billboard0, h + row2 - height05));
                    }

                    offset = !m_DimensionDrawBillboard ? width08 : 0;
                    // Same rule for the right-screw span eh, on the outermost row row3.
                    if (eh > width08 + Billboard0_03 * 12)
                    {
                        GL.Vertex3(new Vector3(row1right, Billboard0, h + row3 - height08 / 2));
                        GL.Vertex3(new Vector3(row1right + (eh - offset) / 2, Billboard0, h + row3 - height08 / 2));
                        GL.Vertex3(new Vector3(w, Billboard0, h + row3 - height08 / 2));
                        GL.Vertex3(new Vector3(w - (eh - offset) / 2, Billboard0, h + row3 - height08 / 2));
                    }
                    else
                    {
                        GL.Vertex3(new Vector3(w + Billboard0_03 * 5, Billboard0, h + row3 - height08));
                        GL.Vertex3(new Vector3(row1right - (offset + Billboard0_03 * 6), Billboard0, h + row3 - height08));
                    }
                    GL.End();

                    //row2

                    GL.Begin(PrimitiveType.Lines);
                    // Z-direction spans use the same rule. The line runs along z at the middle of
                    // its column, x = w + row5 - height11/2, and the gap is cut in z.
                    offset = !m_DimensionDrawBillboard ? width11 : 0;
                    if (jh > width11 + Billboard0_03 * 12)
                    {
                        GL.Vertex3(new Vector3(w + row5 - height11 / 2, Billboard0, qh));
                        GL.Vertex3(new Vector3(w + row5 - height11 / 2, Billboard0, qh + (jh - offset) / 2));
                        GL.Vertex3(new Vector3(w + row5 - height11 / 2, Billboard0, h));
                        GL.Vertex3(new Vector3(w + row5 - height11 / 2, Billboard0, h - (jh - offset) / 2));
                    }
                    else
                    {
                        // Outside placement for jh: the line starts 5u below qh and extends past h
                        // by offset + 6u, alongside the label placed beyond h.
                        GL.Vertex3(new Vector3(w + row5 - height11, Billboard0, qh - Billboard0_03 * 5));
                        GL.Vertex3(new Vector3(w + row5 - height11, Billboard0, h + offset + Billboard0_03 * 6));
                    }
                    
                    offset = !m_DimensionDrawBillboard ? width13 : 0;
                    // Same rule for nh, in the outer column row7, spanning from sh to h.
                    if (nh > width13 + Billboard0_03 * 12)
                    {
                        GL.Vertex3(new Vector3(w + row7 - height13 / 2, Billboard0, sh));
                        GL.Vertex3(new Vector3(w + row7 - height13 / 2, Billboard0, sh + (nh - offset) / 2));
                        GL.Vertex3(new Vector3(w + row7 - height13 / 2, Billboard0, h));
                        GL.Vertex3(new Vector3(w + row7 - height13 / 2, Billboard0, h - (nh - offset) / 2));
                    }
                    else
                    {
                        GL.Vertex3(new Vector3(w + row7 - height13, Billboard0, sh - Billboard0_03 * 5));
                        GL.Vertex3(new Vector3(w + row7 - height13, Billboard0, h + offset + Billboard0_03 * 6));
                    }
                    GL.End();

                    // Arrowheads are solid. Each is drawn in a local frame translated to its tip,
                    // so the vertices are relative offsets in units of u.
                    GL.Disable(EnableCap.LineStipple);

                    GL.PushMatrix();
                    GL.Translate(row1left, Billboard0, h + hight - height023 / 2);
                    GL.Begin(PrimitiveType.LineStrip);
                    // Inside case: the arms point back into the span and the tip touches the
                    // extension line. Outside case: the arms point outward, and the tip is dropped
                    // by half the label height to sit on the lowered outside line.
                    if (dw > width023 + Billboard0_03 * 12)
                    {
                        GL.Vertex3(new Vector3(Billboard0_03 * 4, 0, Billboard0_03));
                        GL.Vertex3(new Vector3(0, 0, 0));
                        GL.Vertex3(new Vector3(Billboard0_03 * 4, 0, -Billboard0_03));
                    }
                    else
                    {
                        GL.Vertex3(new Vector3(-Billboard0_03 * 4, 0, Billboard0_03 - height023 / 2));
                        GL.Vertex3(new Vector3(0, 0, 0 - height023 / 2));
                        GL.Vertex3(new Vector3(-Billboard0_03 * 4, 0, -Billboard0_03 - height023 / 2));
                    }
                    GL.End();
                    GL.PopMatrix();

                    GL.PushMatrix();
                    GL.Translate(w, Billboard0, h + hight - height023 / 2);
                    GL.Begin(PrimitiveType.LineStrip);
                    // Mirror of the previous arrow at the x = w end: the arms point toward -x
                    // inside the span and toward +x outside it.
                    if (dw > width023 + Billboard0_03 * 12)
                    {
                        GL.Vertex3(new Vector3(-Billboard0_03 * 4, 0, Billboard0_03));
                        GL.Vertex3(new Vector3(0, 0, 0));
                        GL.Vertex3(new Vector3(-Billboard0_03 * 4, 0, -Billboard0_03));
                    }
                    else
                    {
                        GL.Vertex3(new Vector3(Billboard0_03 * 4, 0, Billboard0_03 - height023 / 2));
                        GL.Vertex3(new Vector3(0, 0, 0 - height023 / 2));
                        GL.Vertex3(new Vector3(Billboard0_03 * 4, 0, -Billboard0_03 - height023 / 2));
                    }
                        GL.End();
                    GL.PopMatrix();

                    GL.Disable(EnableCap.LineStipple);

                    GL.PushMatrix();
                    // Arrow pair for dh, using the same inside/outside test as its dimension line
                    // so arrow and line agree.
                    GL.Translate(row1center, Billboard0, h + row2 - height05 / 2);
                    GL.Begin(PrimitiveType.LineStrip);
                    if (dh > width05 + Billboard0_03 * 12)
                    {
                        GL.Vertex3(new Vector3(Billboard0_03 * 4, 0, Billboard0_03));
                        GL.Vertex3(new Vector3(0, 0, 0));
                        GL.Vertex3(new Vector3(Billboard0_03 * 4, 0, -Billboard0_03));
                    }
                    else
                    {
                        GL.Vertex3(new Vector3(-Billboard0_03 * 4, 0, Billboard0_03 - height05 / 2));
                        GL.Vertex3(new Vector3(0, 0, 0 - height05 / 2));
                        GL.Vertex3(new Vector3(-Billboard0_03 * 4, 0, -Billboard0_03 - height05 / 2));
                    }
                    GL.End();
                    GL.PopMatrix();

                    GL.PushMatrix();
                    GL.Translate(w, Billboard0, h + row2 - height05 / 2);
                    GL.Begin(PrimitiveType.LineStrip);
                    if (dh > width05 + Billboard0_03 * 12)
                    {
                        GL.Vertex3(new Vector3(-Billboard0_03 * 4, 0, Billboard0_03));
                        GL.Vertex3(new Vector3(0, 0, 0));
                        GL.Vertex3(new Vector3(-Billboard0_03 * 4, 0, -Billboard0_03));
                    }
                    else
                    {
                        GL.Vertex3(new Vector3(Billboard0_03 * 4, 0, Billboard0_03 - height05 / 2));
                        GL.Vertex3(new Vector3(0, 0, 0 - height05 / 2));
                        GL.Vertex3(new Vector3(Billboard0_03 * 4, 0, -Billboard0_03 - height05 / 2));
                    }
                    GL.End();
                    GL.PopMatrix();

                    GL.Disable(EnableCap.LineStipple);

                    GL.PushMatrix();
                    // Arrow pair for eh, placed on row3 at the right screw and at the right edge.
                    GL.Translate(row1right, Billboard0, h + row3 - height08 / 2);
                    GL.Begin(PrimitiveType.LineStrip);
                    if (eh > width08 + Billboard0_03 * 12)
                    {
                        GL.Vertex3(new Vector3(Billboard0_03 * 4, 0, Billboard0_03));
                        GL.Vertex3(new Vector3(0, 0, 0));
                        GL.Vertex3(new Vector3(Billboard0_03 * 4, 0, -Billboard0_03));
                    }
                    else
                    {
                        GL.Vertex3(new Vector3(-Billboard0_03 * 4, 0, Billboard0_03 - height08 / 2));
                        GL.Vertex3(new Vector3(0, 0, 0 - height08 / 2));
                        GL.Vertex3(new Vector3(-Billboard0_03 * 4, 0, -Billboard0_03 - height08 / 2));
                    }
                    GL.End();
                    GL.PopMatrix();

                    GL.PushMatrix();
                    GL.Translate(w, Billboard0, h + row3 - height08 / 2);
                    GL.Begin(PrimitiveType.LineStrip);
                    if (eh > width08 + Billboard0_03 * 12)
                    {
                        GL.Vertex3(new Vector3(-Billboard0_03 * 4, 0, Billboard0_03));
                        GL.Vertex3(new Vector3(0, 0, 0));
                        GL.Vertex3(new Vector3(-Billboard0_03 * 4, 0, -Billboard0_03));
                    }
                    else
                    {
                        GL.Vertex3(new Vector3(Billboard0_03 * 4, 0, Billboard0_03 - height08 / 2));
                        GL.Vertex3(new Vector3(0, 0, 0 - height08 / 2));
                        GL.Vertex3(new Vector3(Billboard0_03 * 4, 0, -Billboard0_03 - height08 / 2));
                    }
                    GL.End();
                    GL.PopMatrix();

                    GL.PushMatrix();
                    // Z-direction arrows swap axes: the arms spread by u in x and extend 4u in z.
                    // The outside variant shifts x by half the label height to follow the line
                    // drawn at w + row7 - height13.
                    GL.Translate(w + row7 - height13 / 2, Billboard0, sh);
                    GL.Begin(PrimitiveType.LineStrip);
                    if (nh > width13 + Billboard0_03 * 12)
                    {
                        GL.Vertex3(new Vector3(Billboard0_03, 0, Billboard0_03 * 4));
                        GL.Vertex3(new Vector3(0, 0, 0));
                        GL.Vertex3(new Vector3(-Billboard0_03, 0, Billboard0_03 * 4));
                    }
                    else
                    {
                        GL.Vertex3(new Vector3(Billboard0_03 - height13 / 2, 0, -Billboard0_03 * 4));
                        GL.Vertex3(new Vector3(-height13 / 2, 0, 0));
                        GL.Vertex3(new Vector3(-Billboard0_03 - height13 / 2, 0, -Billboard0_03 * 4));
                    }
                    GL.End();
                    GL.PopMatrix();

                    GL.PushMatrix();
                    // Arrow at the top edge z = h. Its arms point toward -z inside the span, or
                    // toward +z past h in the outside case.
                    GL.Translate(w + row7 - height13 / 2, Billboard0, h);
                    GL.Begin(PrimitiveType.LineStrip);
                    if (nh > width13 + Billboard0_03 * 12)
                    {
                        GL.Vertex3(new Vector3(Billboard0_03, 0, -Billboard0_03 * 4));
                        GL.Vertex3(new Vector3(0, 0, 0));
                        GL.Vertex3(new Vector3(-Billboard0_03, 0, -Billboard0_03 * 4));
                    }
                    else
                    {
                        GL.Vertex3(new Vector3(Billboard0_03 - height13 / 2, 0, Billboard0_03 * 4));
                        GL.Vertex3(new Vector3(-height13 / 2, 0, 0));
                        GL.Vertex3(new Vector3(-Billboard0_03 - height13 / 2, 0, Billboard0_03 * 4));
                    }
                    GL.End();
                    GL.PopMatrix();

                    GL.PushMatrix();
                    // Arrow pair for jh, at qh and h in the row5 column.
                    GL.Translate(w + row5 - height11 / 2, Billboard0, qh);
                    GL.Begin(PrimitiveType.LineStrip);
                    if (jh > width11 + Billboard0_03 * 12)
                    {
                        GL.Vertex3(new Vector3(Billboard0_03, 0, Billboard0_03 * 4));
                        GL.Vertex3(new Vector3(0, 0, 0));
                        GL.Vertex3(new Vector3(-Billboard0_03, 0, Billboard0_03 * 4));
                    }
                    else
                    {
                        GL.Vertex3(new Vector3(Billboard0_03 - height11 / 2, 0, -Billboard0_03 * 4));
                        GL.Vertex3(new Vector3(-height11 / 2, 0, 0));
                        GL.Vertex3(new Vector3(-Billboard0_03 - height11 / 2, 0, -Billboard0_03 * 4));
                    }
                    GL.End();
                    GL.PopMatrix();
                    GL.PushMatrix();
                    GL.Translate(w + row5 - height11 / 2, Billboard0, h);
                    GL.Begin(PrimitiveType.LineStrip);
                    if (jh > width11 + Billboard0_03 * 12)
                    {
                        GL.Vertex3(new Vector3(Billboard0_03, 0, -Billboard0_03 * 4));
                        GL.Vertex3(new Vector3(0, 0, 0));
                        GL.Vertex3(new Vector3(-Billboard0_03, 0, -Billboard0_03 * 4));
                    }
                    else
                    {
                        GL.Vertex3(new Vector3(Billboard0_03 - height11 / 2, 0, Billboard0_03 * 4));
                        GL.Vertex3(new Vector3(-height11 / 2, 0, 0));
                        GL.Vertex3(new Vector3(-Billboard0_03 - height11 / 2, 0, Billboard0_03 * 4));
                    }
                    GL.End();
                    GL.PopMatrix();
                }
            }

            // Hole circles are drawn on every call, whether or not dimensions are shown. They use
            // the same tiny Y lift as the overlay and whatever color is current.
            GL.Disable(EnableCap.LineStipple);
            GL.PushMatrix();
            GL.Translate(row1left, Billboard0, qh);
            m_Primitive.DrawCircle(ScrewHoleRadius);
            GL.PopMatrix();

            GL.PushMatrix();
            GL.Translate(row1center, Billboard0, sh);
            m_Primitive.DrawCircle(ScrewHoleRadius);
            GL.PopMatrix();

            GL.PushMatrix();
            GL.Translate(row1right, Billboard0, qh);
            m_Primitive.DrawCircle(ScrewHoleRadius);
            GL.PopMatrix();


            // Labels follow the hole circles and use the same span-versus-width tests as their
            // dimension lines, so each label lands in its line's gap or beside its outside line.
            if (m_DispDimension)
            {
                if (isDrawDim)
                {
                    // Culling is off while the labels draw, so text shows from either side; it is
                    // turned back on at the end of this block.
                    GL.Disable(EnableCap.CullFace);
                    GL.PushMatrix();
                    GL.Color4(m_LineColor);
                    // Inside placement in flat mode: the label starts at w - (dw - width023)/2
                    // and, after the 180° Y rotation, runs toward -x, which centers it in the
                    // span. With w = 30, dw = 10 and width023 = 4, it runs from 27 to 23.
                    if (dw > width023 + Billboard0_03 * 12)
                    {
                        GL.Translate(w - (dw - width023) / 2, Billboard0, h + hight - height023);
                    }
                    else
                    {
                        // Outside placement: the label starts 5u left of the left screw and is
                        // raised by BillboardGL0_023 above the lowered outside line.
                        GL.Translate(row1left - Billboard0_03 * 5, Billboard0, h + hight - height023 + BillboardGL0_023);
                    }
                    // Scaling before rotating converts the display-list glyphs from text units
                    // into world units, matching the width023/height023 values used for placement.
                    GL.Scale(BillboardGL15, BillboardGL15, BillboardGL15);
                    // Flat mode lays the text in the X–Z plane reading toward -x. Billboard mode
                    // first multiplies by the inverse of the m_Quaternion rotation and then turns
                    // by the camera's theta and phai angles.
                    if (!m_DimensionDrawBillboard)
                    {
                        GL.Rotate(180, 0, 1, 0);
                        GL.Rotate(-90, 1, 0, 0);
                    }
                    else
                    {
                        Matrix4 M4 = Matrix4.CreateFromQuaternion(m_Quaternion);
                        Matrix4 M4inv = M4.Inverted();
                        GL.MultMatrix(ref M4inv);
                        GL.Rotate(camera.theta, new Vector3d(0, 1, 0));
                        GL.Rotate(camera.phai, new Vector3d(-1, 0, 0));
                    }

                    // Each character of label 0 has its own display list, numbered consecutively
                    // from m_ListText[0]. One list is called per character of m_SizeText[0].
                    for (int i = 0; i < m_SizeText[0].Length; i++)
                    {
                        GL.CallList(m_ListText[0] + (uint)i);
                    }
                    GL.PopMatrix();

                    GL.PushMatrix();
                    GL.Color4(m_LineColor);
                    // Label for dh, placed with the same formula against row2 and width05.
                    if (dh > width05 + Billboard0_03 * 12)
                    {
                        GL.Translate(w - (dh - width05) / 2, Billboard0, h + row2 - height05);
                    }
                    else
                    {
                        GL.Translate(row1center - Billboard0_03 * 5, Billboard0, h + row2 - height05 + BillboardGL0_023);
                    }
                    GL.Scale(BillboardGL15, BillboardGL15, BillboardGL15);
                    if (!m_DimensionDrawBillboard)
                    {
                        GL.Rotate(180, 0, 1, 0);
                        GL.Rotate(-90, 1, 0, 0);
                    }
                    else
                    {
                        Matrix4 M4 = Matrix4.CreateFromQuaternion(m_Quaternion);
                        Matrix4 M4inv = M4.Inverted();
                        GL.MultMatrix(ref M4inv);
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
                    // Label for eh on row3, placed at the right screw when outside.
                    if (eh > width08 + Billboard0_03 * 12)
                    {
                        GL.Translate(w - (eh - width08) / 2, Billboard0, h + row3 - height08);
                    }
                    else
                    {
                        GL.Translate(row1right - Billboard0_03 * 5, Billboard0, h + row3 - height08 + BillboardGL0_023);
                    }
                    GL.Scale(BillboardGL15, BillboardGL15, BillboardGL15);
                    if (!m_DimensionDrawBillboard)
                    {
                        GL.Rotate(180, 0, 1, 0);
                        GL.Rotate(-90, 1, 0, 0);
                    }
                    else
                    {
                        Matrix4 M4 = Matrix4.CreateFromQuaternion(m_Quaternion);
                        Matrix4 M4inv = M4.Inverted();
                        GL.MultMatrix(ref M4inv);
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
                    if (jh > width11 + Billboard0_03 * 12)
                    {
                        // Inside placement for jh centers the text along z between qh and h: it
                        // starts at qh + (jh - width11)/2. With qh = 5, jh = 10 and width11 = 4,
                        // it runs from 8 to 12.
                        GL.Translate(w + row5 - height11, Billboard0, qh + (jh - width11) / 2);
                    }
                    else
                    {
                        // Outside placement starts 5u beyond h and is shifted by BillboardGL0_023
                        // in x, off the outside line.
                        GL.Translate(w + row5 - height11 + BillboardGL0_023, Billboard0, h + Billboard0_03 * 5);
                    }
                    GL.Scale(BillboardGL15, BillboardGL15, BillboardGL15);
                    if (!m_DimensionDrawBillboard)
                    {
                        // The -90° Y turn makes the flat text read along +z, parallel to the Z
                        // dimension it labels.
                        GL.Rotate(-90, 0, 1, 0);
                        GL.Rotate(-90, 1, 0, 0);
                    }
                    else
                    {
                        Matrix4 M4 = Matrix4.CreateFromQuaternion(m_Quaternion);
                        Matrix4 M4inv = M4.Inverted();
                        GL.MultMatrix(ref M4inv);
                        GL.Rotate(camera.theta, new Vector3d(0, 1, 0));
                        GL.Rotate(camera.phai, new Vector3d(-1, 0, 0));
                    }
                    for (int i = 0; i < m_SizeText[3].Length; i++)
                    {
                        GL.CallList(m_ListText[3] + (uint)i);
                    }
                    GL.PopMatrix();
                    GL.PushMatrix();
                    GL.Color4(m_LineColor);
                    if (nh > width13 + Billboard0_03 * 12)
                    {
                        // Label for nh in the row7 column, centered between sh and h when inside.
                        GL.Translate(w + row7 - height13, Billboard0, sh + (nh - width13) / 2);
                    }
                    else
                    {
                        GL.Translate(w + row7 - height13 + BillboardGL0_023, Billboard0, h + Billboard0_03 * 5);
                    }
                    GL.Scale(BillboardGL15, BillboardGL15, BillboardGL15);
                    if (!m_DimensionDrawBillboard)
                    {
                        GL.Rotate(-90, 0, 1, 0);
                        GL.Rotate(-90, 1, 0, 0);
                    }
                    else
                    {
                        Matrix4 M4 = Matrix4.CreateFromQuaternion(m_Quaternion);
                        Matrix4 M4inv = M4.Inverted();
                        GL.MultMatrix(ref M4inv);
                        GL.Rotate(camera.theta, new Vector3d(0, 1, 0));
                        GL.Rotate(camera.phai, new Vector3d(-1, 0, 0));
                    }
                    for (int i = 0; i < m_SizeText[4].Length; i++)
                    {
                        GL.CallList(m_ListText[4] + (uint)i);
                    }
                    GL.PopMatrix();
                    GL.Enable(EnableCap.CullFace);
                }
            }
            
            //== Draw screw
            GL.Enable(EnableCap.Lighting);

            // Screws are drawn last with lighting back on, each at its hole position and at height
            // m_Yposition.
            GL.PushMatrix();
            GL.Translate(row1left, m_Yposition, qh);
            // Rotation about Y is -m_ScrewPosition × 45000 degrees, so m_ScrewPosition = 0.001
            // turns each screw by -45°. All three screws share the same angle.
            GL.Rotate(-m_ScrewPosition * 45 * 1000, 0, 1, 0);
            m_Primitive.DrawScrew(this);
            GL.PopMatrix();

            GL.PushMatrix();
            GL.Translate(row1center, m_Yposition, sh);
            GL.Rotate(-m_ScrewPosition * 45 * 1000, 0, 1, 0);
            m_Primitive.DrawScrew(this);
            GL.PopMatrix();

            GL.PushMatrix();
            GL.Translate(row1right, m_Yposition, qh);
            GL.Rotate(-m_ScrewPosition * 45 * 1000, 0, 1, 0);
            m_Primitive.DrawScrew(this);
            GL.PopMatrix();
        }
    
    }
}
