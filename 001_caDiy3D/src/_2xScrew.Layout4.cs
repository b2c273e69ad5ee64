/*
 * Draws four screws at the corners of a rectangle set in from the edges of the work size, along
 * with their hole circles and, when enabled, the dashed guides, dimension lines, arrowheads and
 * labels that give the hole positions. The hole coordinates are computed once and reused by every
 * element, so lines, labels, circles and screws stay aligned. Lines and text are drawn with
 * lighting off, and lighting is turned back on only for the screw models. Every annotation length
 * is a multiple of one camera-dependent size factor. Each placed element is wrapped in its own
 * push/pop so that translations never add up.
 */
using OpenTK.Graphics.OpenGL;
using System;

namespace caDiy3D
{
    /// <summary>
    /// Cadiy3dＸ ねじのクラス
    /// このクラスは、ねじの立体物を描画するクラスです。
    /// </summary>
    public partial class _2xScrew : _2xObject
    {
        /// <summary>
        /// 4個のネジをレイアウトして表示する
        /// </summary>
        private void DrawScrewLayout4(_2xCamera camera, bool isDrawDim)
        {
            // Every annotation length below is cSize times dim_rate times a constant, so gaps,
            // font size and arrow size all grow and shrink together with the value
            // GetCameraFixedSize returns for this object's location.
            float cSize = GetCameraFixedSize(m_Location, new OpenTK.Vector3(0, 0, 0), camera);
            float dim_rate = m_DimensionDrawRate;

            // 寸法文字列を配置する
            float dim_GapTextLine = dim_rate * 0.02f * cSize;
            // The font size scales both the unit text extents in m_TextSize and the glyph display
            // lists, so the dx/dy values below are each label's width and height in world units.
            float dim_font_size = dim_rate * 0.15f * cSize;
            // 寸法線のGapを決める
            float dim_Z = 0.00001f * cSize;
            // dim_gap is the unit for the arrowheads (4 gaps long, 1 gap to each side) and for the
            // space kept around labels. dim_Z, just above, draws the annotations and hole circles
            // a tiny height above the y = 0 plane rather than in it.
            float dim_gap = dim_rate * 0.03f * cSize;

            // ワークの大きさで (mm) の単位で入っています。
            OpenTK.Vector3 size = m_SnapSize.Length == 0 ? m_Size : m_SnapSize;
            // 寸法テキストのサイズ
            float dx0 = m_TextSize[0].X * dim_font_size;
            // Labels 0 and 1 give the X distances from the +X edge to the near and far hole
            // columns, and labels 2 and 3 give the same for Z. x is a label's width and y its
            // height.
            float dy0 = m_TextSize[0].Y * dim_font_size;
            float dx1 = m_TextSize[1].X * dim_font_size;
            float dy1 = m_TextSize[1].Y * dim_font_size;
            float dx2 = m_TextSize[2].X * dim_font_size;
            float dy2 = m_TextSize[2].Y * dim_font_size;
            float dx3 = m_TextSize[3].X * dim_font_size;
            float dy3 = m_TextSize[3].Y * dim_font_size;

            // 固定シェーダーを取り消し
            GL.Disable(EnableCap.Lighting);

            // 各場所の座標を計算する
            float x0 = size.X / 2;
            // x0/x1 and z0/z1 are the edges of the work rectangle, centered on the origin. size is
            // m_SnapSize unless that is the zero vector, in which case it is m_Size.
            float x1 = -size.X / 2;
            float z0 = size.Z / 2;
            float z1 = -size.Z / 2;

            // R is the inset from an edge to the holes: a sixth of the side, but never less than
            // 0.01. Ln is the distance from the + edge to the far hole. For example, X = 60 gives
            // R_x = 10 and Ln_x = 50, while X = 0.03 gives R_x = 0.01 because 0.005 is clamped.
            float R_x = size.X / 6 < 0.01f ? 0.01f : size.X / 6;
            float Ln_x = size.X - R_x;
            float R_z = size.Z / 6 < 0.01f ? 0.01f : size.Z / 6;
            float Ln_z = size.Z - R_z;

            // With X = 60 and x0 = 30, xL = 20 and xR = 30 - 50 = -20. xR therefore always sits
            // R_x in from x1, and the four holes are symmetric about the center.
            float zt = z0 - R_z;
            float zb = z0 - Ln_z;
            float xL = x0 - R_x;
            float xR = x0 - Ln_x;

            // These are the rows of labels stacked outside the +Z edge (dz0, dz1) and the +X edge
            // (dz2, dz3). Label 0 spans z0 + dy0 to z0 + 2·dy0. Label 1 spans z0 + 2·dy0 + 0.5·dy1
            // to z0 + 2·dy0 + 1.5·dy1, which leaves half a label height between the rows.
            float dz0 = dy0 * 2;
            float dz1 = dy0 * 2 + dy1 * 1.5f;
            float dz2 = dy2 * 2;
            float dz3 = dy2 * 2 + dy3 * 1.5f;

            // 線の太さ
            GL.LineWidth(m_LineWidth);
            // Stipple is enabled whether or not dimensions are shown. It is switched off again
            // before the hole circles so that they draw solid.
            GL.Enable(EnableCap.LineStipple);

            if (m_DispDimension)
            {
                // Vertical guide lines through each hole center, from m_Ymin to m_Ymax, are drawn
                // whenever dimensions are shown, even when isDrawDim is false.
                GL.Color4(m_LineColor);

                // 四隅に配置する
                GL.LineStipple(1, GetLinePattern(m_LinePattern1));
                GL.Begin(BeginMode.Lines);
                GL.Vertex3(xL, m_Ymin, zt);
                GL.Vertex3(xL, m_Ymax, zt);
                GL.End();

                GL.Begin(BeginMode.Lines);
                GL.Vertex3(xR, m_Ymin, zt);
                GL.Vertex3(xR, m_Ymax, zt);
                GL.End();

                GL.Begin(BeginMode.Lines);
                GL.Vertex3(xL, m_Ymin, zb);
                GL.Vertex3(xL, m_Ymax, zb);
                GL.End();

                GL.Begin(BeginMode.Lines);
                GL.Vertex3(xR, m_Ymin, zb);
                GL.Vertex3(xR, m_Ymax, zb);
                GL.End();

                // 寸法線を描く
                if (isDrawDim)
                {
                    // 内側の寸法線
                    GL.Color4(m_LineColor);
                    // Dashed outline of the work rectangle, pulled in by 0.0001 on every side.
                    GL.LineStipple(1, (Int16)(0x7777));
                    GL.Begin(BeginMode.LineLoop);
                    GL.Vertex3(x0 - 0.0001f, dim_Z, z0 - 0.0001f);
                    GL.Vertex3(x0 - 0.0001f, dim_Z, z1 + 0.0001f);
                    GL.Vertex3(x1 + 0.0001f, dim_Z, z1 + 0.0001f);
                    GL.Vertex3(x1 + 0.0001f, dim_Z, z0 - 0.0001f);
                    GL.End();

                    // 寸法線を描く
                    GL.Color4(m_LineColor);
                    GL.LineStipple(1, GetLinePattern(m_LinePattern1));

                    // 全長
                    GL.Begin(BeginMode.Lines);
                    // Extension lines run from the work outward to the label rows. The edge line
                    // at x0 and the hole line at xR reach row 1 (dz1), while xL reaches only row 0
                    // (dz0), because label 0 spans x0..xL and label 1 spans x0..xR.
                    GL.Vertex3(x0, dim_Z, z0 + dz1);
                    GL.Vertex3(x0, dim_Z, z0);
                    GL.End();

                    GL.Begin(BeginMode.Lines);
                    GL.Vertex3(xL, dim_Z, z0 + dz0);
                    GL.Vertex3(xL, dim_Z, z1);
                    GL.End();

                    GL.Begin(BeginMode.Lines);
                    GL.Vertex3(xR, dim_Z, z0 + dz1);
                    GL.Vertex3(xR, dim_Z, z1);
                    GL.End();

                    GL.Begin(BeginMode.Lines);
                    GL.Vertex3(xL, m_Ymin, zt);
                    GL.Vertex3(xL, m_Ymax, zt);
                    GL.End();

                    GL.Begin(BeginMode.Lines);
                    GL.Vertex3(xR, m_Ymin, zt);
                    GL.Vertex3(xR, m_Ymax, zt);
                    GL.End();

                    GL.Begin(BeginMode.Lines);
                    GL.Vertex3(xL, m_Ymin, zb);
                    GL.Vertex3(xL, m_Ymax, zb);
                    GL.End();

                    GL.Begin(BeginMode.Lines);
                    GL.Vertex3(xR, m_Ymin, zb);
                    GL.Vertex3(xR, m_Ymax, zb);
                    GL.End();

                    GL.Begin(BeginMode.Lines);
                    // The Z extension lines work the same way: lines at z0 and zb reach column dz3
                    // and the line at zt reaches only dz2, each starting from x1 across the work.
                    GL.Vertex3(x0 + dz3, dim_Z, z0);
                    GL.Vertex3(x0, dim_Z, z0);
                    GL.End();

                    GL.Begin(BeginMode.Lines);
                    GL.Vertex3(x0 + dz2, dim_Z, zt);
                    GL.Vertex3(x1, dim_Z, zt);
                    GL.End();

                    GL.Begin(BeginMode.Lines);
                    GL.Vertex3(x0 + dz3, dim_Z, zb);
                    GL.Vertex3(x1, dim_Z, zb);
                    GL.End();

                    GL.LineStipple(1, GetLinePattern(m_LinePattern2));

                    // labelGap is the break left in the middle of a dimension line for its label.
                    // In billboard mode it is 0, so the line is drawn unbroken.
                    float labelGap = 0;
                    GL.Begin(BeginMode.Lines);
                    labelGap = m_DimensionDrawBillboard ? 0 : dx0;
                    // Inside case: the span is wider than the label plus 12 gaps, so two segments
                    // run from the ends toward the middle and leave labelGap between them. With
                    // R_x = 10 and labelGap = 4, the segments are xL..xL+3 and x0..x0-3. Both
                    // branches emit an even number of vertices, which Lines needs because labels 0
                    // and 1 share this Begin/End.
                    if (R_x > dx0 + dim_gap * 12)
                    {
                        GL.Vertex3(xL, dim_Z, z0 + dz0 - dy0 / 2);
                        GL.Vertex3(xL + (R_x - labelGap) / 2, dim_Z, z0 + dz0 - dy0 / 2);
                        GL.Vertex3(x0, dim_Z, z0 + dz0 - dy0 / 2);
                        GL.Vertex3(x0 - (R_x - labelGap) / 2, dim_Z, z0 + dz0 - dy0 / 2);
                    }
                    else
                    {
                        // Outside case: a single line, half a label height lower, runs from 5 gaps
                        // beyond x0 to labelGap + 6 gaps beyond xL, which leaves room for the
                        // label outside the span.
                        GL.Vertex3(x0 + dim_gap * 5, dim_Z, z0 + dz0 - dy0);
                        GL.Vertex3(xL - (labelGap + dim_gap * 6), dim_Z, z0 + dz0 - dy0);
                    }

                    labelGap = m_DimensionDrawBillboard ? 0 : dx1;
                    if (Ln_x > dx1 + dim_gap * 12)
                    {
                        GL.Vertex3(xR, dim_Z, z0 + dz1 - dy1 / 2);
                        GL.Vertex3(xR + (Ln_x - labelGap) / 2, dim_Z, z0 + dz1 - dy1 / 2);
                        GL.Vertex3(x0, dim_Z, z0 + dz1 - dy1 / 2);
                        GL.Vertex3(x0 - (Ln_x - labelGap) / 2, dim_Z, z0 + dz1 - dy1 / 2);
                    }
                    else
                    {
                        GL.Vertex3(x0 + dim_gap * 5, dim_Z, z0 + dz1 - dy1);
                        GL.Vertex3(xR - (labelGap + dim_gap * 6), dim_Z, z0 + dz1 - dy1);
                    }
                    GL.End();

                    GL.Begin(BeginMode.Lines);
                    labelGap = m_DimensionDrawBillboard ? 0 : dx2;
                    // This is the Z version of the same logic along the label column x0 + dz2 -
                    // dy2/2, with R_z and Ln_z in place of R_x and Ln_x.
                    if (R_z > dx2 + dim_gap * 12)
                    {
                        GL.Vertex3(x0 + dz2 - dy2 / 2, dim_Z, zt);
                        GL.Vertex3(x0 + dz2 - dy2 / 2, dim_Z, zt + (R_z - labelGap) / 2);
                        GL.Vertex3(x0 + dz2 - dy2 / 2, dim_Z, z0);
                        GL.Vertex3(x0 + dz2 - dy2 / 2, dim_Z, z0 - (R_z - labelGap) / 2);
                    }
                    else
                    {
                        GL.Vertex3(x0 + dz2 - dy2, dim_Z, zt - dim_gap * 5);
                        GL.Vertex3(x0 + dz2 - dy2, dim_Z, z0 + labelGap + dim_gap * 6);
                    }

                    labelGap = m_DimensionDrawBillboard ? 0 : dx3;
                    if (Ln_z > dx3 + dim_gap * 12)
                    {
                        GL.Vertex3(x0 + dz3 - dy3 / 2, dim_Z, zb);
                        GL.Vertex3(x0 + dz3 - dy3 / 2, dim_Z, zb + (Ln_z - labelGap) / 2);
                        GL.Vertex3(x0 + dz3 - dy3 / 2, dim_Z, z0);
                        GL.Vertex3(x0 + dz3 - dy3 / 2, dim_Z, z0 - (Ln_z - labelGap) / 2);
                    }
                    else
                    {
                        GL.Vertex3(x0 + dz3 - dy3, dim_Z, zb - dim_gap * 5);
                        GL.Vertex3(x0 + dz3 - dy3, dim_Z, z0 + labelGap + dim_gap * 6);
                    }
                    GL.End();

                    GL.Disable(EnableCap.LineStipple);

                    // Arrowheads are solid V strips, 4 gaps long and 2 gaps wide, with the tip at
                    // the end of the dimension line. In the inside case the V opens toward the
                    // span. In the outside case the tip shifts by -dy0/2 onto the lower outside
                    // line and the V opens away from the span. The branch test must match the one
                    // used for the line.
                    GL.PushMatrix();
                    GL.Translate(xL, dim_Z, z0 + dz0 - dy0 / 2);
                    GL.Begin(BeginMode.LineStrip);
                    if (R_x > dx0 + dim_gap * 12)
                    {
                        GL.Vertex3(dim_gap * 4, 0, dim_gap);
                        GL.Vertex3(0f, 0f, 0f);
                        GL.Vertex3(dim_gap * 4, 0f, -dim_gap);
                    }
                    else
                    {
                        GL.Vertex3(-dim_gap * 4, 0, dim_gap - dy0 / 2);
                        GL.Vertex3(0f, 0f, -dy0 / 2);
                        GL.Vertex3(-dim_gap * 4, 0f, -dim_gap - dy0 / 2);
                    }
                    GL.End();
                    GL.PopMatrix();

                    GL.PushMatrix();
                    GL.Translate(x0, dim_Z, z0 + dz0 - dy0 / 2);
                    GL.Begin(BeginMode.LineStrip);
                    if (R_x > dx0 + dim_gap * 12)
                    {
                        GL.Vertex3(-dim_gap * 4, 0, dim_gap);
                        GL.Vertex3(0f, 0f, 0f);
                        GL.Vertex3(-dim_gap * 4, 0f, -dim_gap);
                    }
                    else
                    {
                        GL.Vertex3(dim_gap * 4, 0, dim_gap - dy0 / 2);
                        GL.Vertex3(0f, 0f, -dy0 / 2);
                        GL.Vertex3(dim_gap * 4, 0f, -dim_gap - dy0 / 2);
                    }
                    GL.End();
                    GL.PopMatrix();

                    GL.Disable(EnableCap.LineStipple);

                    GL.PushMatrix();
                    GL.Translate(xR, dim_Z, z0 + dz1 - dy1 / 2);
                    GL.Begin(BeginMode.LineStrip);
                    if (Ln_x > dx1 + dim_gap * 12)
                    {
                        GL.Vertex3(dim_gap * 4, 0, dim_gap);
                        GL.Vertex3(0f, 0f, 0f);
                        GL.Vertex3(dim_gap * 4, 0f, -dim_gap);
                    }
                    else
                    {
                        GL.Vertex3(-dim_gap * 4, 0, dim_gap - dy1 / 2);
                        GL.Vertex3(0f, 0f, -dy1 / 2);
                        GL.Vertex3(-dim_gap * 4, 0f, -dim_gap - dy1 / 2);
                    }
                    GL.End();
                    GL.PopMatrix();

                    GL.PushMatrix();
                    GL.Translate(x0, dim_Z, z0 + dz1 - dy1 / 2);
                    GL.Begin(BeginMode.LineStrip);
                    if (Ln_x > dx1 + dim_gap * 12)
                    {
                        GL.Vertex3(-dim_gap * 4, 0, dim_gap);
                        GL.Vertex3(0f, 0f, 0f);
                        GL.Vertex3(-dim_gap * 4, 0f, -dim_gap);
                    }
                    else
                    {
                        GL.Vertex3(dim_gap * 4, 0, dim_gap - dy1 / 2);
                        GL.Vertex3(0f, 0f, -dy1 / 2);
                        GL.Vertex3(dim_gap * 4, 0f, -dim_gap - dy1 / 2);
                    }
                    GL.End();
                    GL.PopMatrix();

                    GL.PushMatrix();
                    // The Z arrowheads mirror the X ones with the axes swapped. In the outside
                    // case the tip moves -dy/2 in X onto the outside line column x0 + dz - dy.
                    GL.Translate(x0 + dz2 - dy2 / 2, dim_Z, zt);
                    GL.Begin(BeginMode.LineStrip);
                    if (R_z > dx2 + dim_gap * 12)
                    {
                        GL.Vertex3(dim_gap, 0, dim_gap * 4);
                        GL.Vertex3(0f, 0f, 0f);
                        GL.Vertex3(-dim_gap, 0f, dim_gap * 4);
                    }
                    else
                    {
                        GL.Vertex3(dim_gap - dy2 / 2, 0, -dim_gap * 4);
                        GL.Vertex3(-dy2 / 2, 0f, 0f);
                        GL.Vertex3(-dim_gap - dy2 / 2, 0f, -dim_gap * 4);
                    }
                    GL.End();
                    GL.PopMatrix();

                    GL.PushMatrix();
                    GL.Translate(x0 + dz2 - dy2 / 2, dim_Z, z0);
                    GL.Begin(BeginMode.LineStrip);
                    if (R_z > dx2 + dim_gap * 12)
                    {
                        GL.Vertex3(dim_gap, 0, -dim_gap * 4);
                        GL.Vertex3(0f, 0f, 0f);
                        GL.Vertex3(-dim_gap, 0f, -dim_gap * 4);
                    }
                    else
                    {
                        GL.Vertex3(dim_gap - dy2 / 2, 0, dim_gap * 4);
                        GL.Vertex3(-dy2 / 2, 0f, 0f);
                        GL.Vertex3(-dim_gap - dy2 / 2, 0f, dim_gap * 4);
                    }
                    GL.End();
                    GL.PopMatrix();

                    GL.PushMatrix();
                    GL.Translate(x0 + dz3 - dy3 / 2, dim_Z, zb);
                    GL.Begin(BeginMode.LineStrip);
                    if (Ln_z > dx3 + dim_gap * 12)
                    {
                        GL.Vertex3(dim_gap, 0, dim_gap * 4);
                        GL.Vertex3(0f, 0f, 0f);
                        GL.Vertex3(-dim_gap, 0f, dim_gap * 4);
                    }
                    else
                    {
                        GL.Vertex3(dim_gap - dy3 / 2, 0, -dim_gap * 4);
                        GL.Vertex3(-dy3 / 2, 0f, 0f);
                        GL.Vertex3(-dim_gap - dy3 / 2, 0f, -dim_gap * 4);
                    }
                    GL.End();
                    GL.PopMatrix();

                    GL.PushMatrix();
                    GL.Translate(x0 + dz3 - dy3 / 2, dim_Z, z0);
                    GL.Begin(BeginMode.LineStrip);
                    if (Ln_z > dx3 + dim_gap * 12)
                    {
                        GL.Vertex3(dim_gap, 0, -dim_gap * 4);
                        GL.Vertex3(0f, 0f, 0f);
                        GL.Vertex3(-dim_gap, 0f, -dim_gap * 4);
                    }
                    else
                    {
                        GL.Vertex3(dim_gap - dy3 / 2, 0, dim_gap * 4);
                        GL.Vertex3(-dy3 / 2, 0f, 0f);
                        GL.Vertex3(-dim_gap - dy3 / 2, 0f, dim_gap * 4);
                    }
                    GL.End();
                    GL.PopMatrix();
                }

            }

            // Stipple was enabled unconditionally, so it is turned off here as well to keep the
            // hole circles solid when dimensions are hidden.
            GL.Disable(EnableCap.LineStipple);

            // ねじ穴を描く
            GL.PushMatrix();
            // A circle of ScrewHoleRadius is drawn at each of the four hole centers, at the same
            // dim_Z height as the annotations.
            GL.Translate(xL, dim_Z, zt);
            m_Primitive.DrawCircle(ScrewHoleRadius);
            GL.PopMatrix();

            GL.PushMatrix();
            GL.Translate(xL, dim_Z, zb);
            m_Primitive.DrawCircle(ScrewHoleRadius);
            GL.PopMatrix();

            GL.PushMatrix();
            GL.Translate(xR, dim_Z, zt);
            m_Primitive.DrawCircle(ScrewHoleRadius);
            GL.PopMatrix();

            GL.PushMatrix();
            GL.Translate(xR, dim_Z, zb);
            m_Primitive.DrawCircle(ScrewHoleRadius);
            GL.PopMatrix();

            // 寸法を描く
            if (m_DispDimension)
            {

                if (isDrawDim)
                {
                    // Face culling is off while the labels draw so that glyphs are not discarded
                    // as back faces after the rotations or the billboard transform. It is restored
                    // after the fourth label.
                    GL.Disable(EnableCap.CullFace);
                    GL.PushMatrix();

                    GL.Color4(m_LineColor);
                    if (R_x > dx0 + dim_gap * 12)
                    {
                        // Inside case: after the rotations the text runs toward -X. Starting at x0
                        // - (R_x - dx0)/2, it ends at x0 - (R_x + dx0)/2 and is centered on x0 -
                        // R_x/2. With R_x = 10 and dx0 = 4 it fills x0-3..x0-7, exactly the break
                        // in the line. The baseline at z0 + dz0 - dy0 puts the line through the
                        // label's mid-height.
                        GL.Translate(x0 - (R_x - dx0) / 2, dim_Z, z0 + dz0 - dy0);
                    }
                    else
                    {
                        // Outside case: the text starts 5 gaps past xL with its baseline
                        // dim_GapTextLine above the outside line. That line's overhang of label
                        // width plus 6 gaps reaches past it.
                        GL.Translate(xL - dim_gap * 5, dim_Z, z0 + dz0 - dy0 + dim_GapTextLine);
                    }
                    GL.Scale(dim_font_size, dim_font_size, dim_font_size);
                    if (!m_DimensionDrawBillboard)
                    {
                        // Applied to the glyph vertices, -90° about X and then 180° about Y lays
                        // the text flat in the XZ plane. Its x axis then runs along -X and its up
                        // axis along +Z.
                        GL.Rotate(180, 0f, 1f, 0f);
                        GL.Rotate(-90f, 1f, 0f, 0f);
                    }
                    else
                    {
                        // Billboard: the inverse of the object's rotation in m_Quaternion cancels
                        // that rotation. The camera's theta about Y and phai about -X are then
                        // applied, so the glyph orientation follows the camera angles rather than
                        // the object.
                        OpenTK.Matrix4 m_Matrix = OpenTK.Matrix4.CreateFromQuaternion(m_Quaternion);
                        OpenTK.Matrix4 iMatrix = m_Matrix.Inverted();
                        GL.MultMatrix(ref iMatrix);
                        GL.Rotate(camera.theta, new OpenTK.Vector3d(0f, 1f, 0f));
                        GL.Rotate(camera.phai, new OpenTK.Vector3d(-1f, 0f, 0f));
                    }

                    // One display list is called per character of the label string, with ids
                    // running consecutively from m_ListText[0] to m_ListText[0] + length - 1.
                    for (int n = 0; n < m_SizeText[0].Length; n++)
                    {
                        GL.CallList(m_ListText[0] + (uint)n);
                    }
                    GL.PopMatrix();

                    GL.PushMatrix();
                    GL.Color4(m_LineColor);
                    if (Ln_x > dx1 + dim_gap * 12)
                    {
                        GL.Translate(x0 - (Ln_x - dx1) / 2, dim_Z, z0 + dz1 - dy1);
                    }
                    else
                    {
                        GL.Translate(xR - dim_gap * 5, dim_Z, z0 + dz1 - dy1 + dim_GapTextLine);
                    }
                    GL.Scale(dim_font_size, dim_font_size, dim_font_size);
                    if (!m_DimensionDrawBillboard)
                    {
                        GL.Rotate(180, 0f, 1f, 0f);
                        GL.Rotate(-90f, 1f, 0f, 0f);
                    }
                    else
                    {
                        OpenTK.Matrix4 m_Matrix = OpenTK.Matrix4.CreateFromQuaternion(m_Quaternion);
                        OpenTK.Matrix4 iMatrix = m_Matrix.Inverted();
                        GL.MultMatrix(ref iMatrix);
                        GL.Rotate(camera.theta, new OpenTK.Vector3d(0f, 1f, 0f));
                        GL.Rotate(camera.phai, new OpenTK.Vector3d(-1f, 0f, 0f));
                    }
                    for (int n = 0; n < m_SizeText[1].Length; n++)
                    {
                        GL.CallList(m_ListText[1] + (uint)n);
                    }
                    GL.PopMatrix();

                    GL.PushMatrix();
                    GL.Color4(m_LineColor);
                    if (R_z > dx2 + dim_gap * 12)
                    {
                        // For the Z labels, -90° about X and then -90° about Y runs the text along
                        // +Z with up along +X. Starting at zt + (R_z - dx2)/2 centers it on zt +
                        // R_z/2, with its baseline at x0 + dz2 - dy2.
                        GL.Translate(x0 + dz2 - dy2, dim_Z, zt + (R_z - dx2) / 2);
                    }
                    else
                    {
                        // Outside case: the text starts 5 gaps beyond z0, inside the outside
                        // line's overhang of labelGap + 6 gaps, with its baseline dim_GapTextLine
                        // past that line.
                        GL.Translate(x0 + dz2 - dy2 + dim_GapTextLine, dim_Z, z0 + dim_gap * 5);
                    }
                    GL.Scale(dim_font_size, dim_font_size, dim_font_size);
                    if (!m_DimensionDrawBillboard)
                    {
                        GL.Rotate(-90f, 0f, 1f, 0f);
                        GL.Rotate(-90f, 1f, 0f, 0f);
                    }
                    else
                    {
                        OpenTK.Matrix4 m_Matrix = OpenTK.Matrix4.CreateFromQuaternion(m_Quaternion);
                        OpenTK.Matrix4 iMatrix = m_Matrix.Inverted();
                        GL.MultMatrix(ref iMatrix);
                        GL.Rotate(camera.theta, new OpenTK.Vector3d(0f, 1f, 0f));
                        GL.Rotate(camera.phai, new OpenTK.Vector3d(-1f, 0f, 0f));
                    }
                    for (int n = 0; n < m_SizeText[2].Length; n++)
                    {
                        GL.CallList(m_ListText[2] + (uint)n);
                    }
                    GL.PopMatrix();

                    GL.PushMatrix();
                    GL.Color4(m_LineColor);
                    if (Ln_z > dx3 + dim_gap * 12)
                    {
                        // Label 3 is centered in the same way on zb + Ln_z/2, in the outer column
                        // dz3.
                        GL.Translate(x0 + dz3 - dy3, dim_Z, zb + (Ln_z - dx3) / 2);
                    }
                    else
                    {
                        GL.Translate(x0 + dz3 - dy3 + dim_GapTextLine, dim_Z, z0 + dim_gap * 5);
                    }
                    GL.Scale(dim_font_size, dim_font_size, dim_font_size);
                    if (!m_DimensionDrawBillboard)
                    {
                        GL.Rotate(-90f, 0f, 1f, 0f);
                        GL.Rotate(-90f, 1f, 0f, 0f);
                    }
                    else
                    {
                        OpenTK.Matrix4 m_Matrix = OpenTK.Matrix4.CreateFromQuaternion(m_Quaternion);
                        OpenTK.Matrix4 iMatrix = m_Matrix.Inverted();
                        GL.MultMatrix(ref iMatrix);
                        GL.Rotate(camera.theta, new OpenTK.Vector3d(0f, 1f, 0f));
                        GL.Rotate(camera.phai, new OpenTK.Vector3d(-1f, 0f, 0f));
                    }
                    for (int n = 0; n < m_SizeText[3].Length; n++)
                    {
                        GL.CallList(m_ListText[3] + (uint)n);
                    }
                    GL.PopMatrix();

                    // Culling is restored only where it was disabled, inside the same isDrawDim
                    // branch.
                    GL.Enable(EnableCap.CullFace);
                }
            }

            // 固定シェーダーを有効
            GL.Enable(EnableCap.Lighting);

            // ネジを描く
            GL.PushMatrix();
            // Lighting is back on for the screw models. Each screw turns about Y by
            // -m_ScrewPosition × 45000 degrees, so 0.008 gives one full turn and 0.004 a half
            // turn. The negative angle turns it clockwise as seen from +Y. All four screws share
            // this angle and the height m_Yposition.
            GL.Translate(xL, m_Yposition, zt);
            GL.Rotate(-m_ScrewPosition * 360 * 125.0f, 0f, 1f, 0f);
            m_Primitive.DrawScrew(this);
            GL.PopMatrix();

            GL.PushMatrix();
            GL.Translate(xL, m_Yposition, zb);
            GL.Rotate(-m_ScrewPosition * 360 * 125.0f, 0f, 1f, 0f);
            m_Primitive.DrawScrew(this);
            GL.PopMatrix();

            GL.PushMatrix();
            GL.Translate(xR, m_Yposition, zt);
            GL.Rotate(-m_ScrewPosition * 360 * 125.0f, 0f, 1f, 0f);
            m_Primitive.DrawScrew(this);
            GL.PopMatrix();

            GL.PushMatrix();
            GL.Translate(xR, m_Yposition, zb);
            GL.Rotate(-m_ScrewPosition * 360 * 125.0f, 0f, 1f, 0f);
            m_Primitive.DrawScrew(this);
            GL.PopMatrix();

        }
    }
}
