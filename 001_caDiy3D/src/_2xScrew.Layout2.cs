/*
 * Draws the two-screw layout and, optionally, its dimension annotations, using OpenGL immediate
 * mode in the object's local space. The footprint is a rectangle centred on the origin, and the
 * two screws sit at x = ±size.X/4 on z = 0. Lighting is turned off first, then stippled guide and
 * dimension lines, arrowheads, hole circles and display-list text are drawn. Lighting is turned
 * back on last to draw the screw models. Lighting and face culling are re-enabled and line stipple
 * is disabled before the method returns, and every translation is wrapped in PushMatrix/PopMatrix
 * so it stays local.
 */
namespace caDiy3D
{
    using OpenTK;
    using OpenTK.Graphics;
    using OpenTK.Graphics.OpenGL;

    public partial class _2xScrew : _2xObject
    {
        private void DrawScrewLayout2(_2xCamera camera, bool isDrawDim)
        {
            // Every annotation size below (line offsets, text scale, arrow size, lift above the
            // floor) is a linear multiple of len, so changing what GetCameraFixedSize returns
            // rescales all of them together.
            var len = GetCameraFixedSize(m_Location, new Vector3(), camera);

            var lineOutside = m_DimensionDrawRate * 0.020f * len;
            var textScale = m_DimensionDrawRate * 0.15f * len;
            // baseHeight is a tiny lift above y = 0 (0.00001 × len) for every flat annotation and
            // the hole circles.
            var baseHeight = 0.001f * 0.010f * len;
            var textSpace = m_DimensionDrawRate * 0.030f * len;
            // The snap size is used whenever it has non-zero length; otherwise the method falls
            // back to m_Size.
            var size = m_SnapSize.Length != 0f ? m_SnapSize : m_Size;
            // m_TextSize[i] times textScale gives the world width (X) and height (Y) of dimension
            // text i. Index 0 is the short X span, index 1 the long X span, and index 2 the Z
            // span.
            var textX = m_TextSize[0].X * textScale;
            var textY = m_TextSize[0].Y * textScale;
            var textXX = m_TextSize[1].X * textScale;
            var textYY = m_TextSize[1].Y * textScale;
            var textZ = m_TextSize[2].X * textScale;
            var textZZ = m_TextSize[2].Y * textScale;

            GL.Disable(EnableCap.Lighting);

            float s_x;
            float s_mx;
            float s_z;
            float s_mz;
            float height = 0.0f;

            // These are the half extents of the footprint, so the outline runs from s_mx to s_x
            // and from s_mz to s_z.
            s_x = size.X / 2.0f;
            s_mx = -size.X / 2.0f;
            s_z = size.Z / 2.0f;
            s_mz = -size.Z / 2.0f;

            // The screws are at ±size.X/4. sc_x2 is the length of the first dimension, from sc_x1
            // to s_x. sc_mx2 is the length of the second, from sc_mx1 to s_x. For example, size.X
            // = 40 puts the screws at ±10 with s_x = 20, giving spans of 10 and 30.
            float sc_x1 = size.X / 4.0f;
            float sc_mx1 = -size.X / 4.0f;
            float sc_x2 = size.X / 4.0f;
            float sc_mx2 = size.X / 4.0f * 3.0f;

            // sc_z1 is the length of the Z dimension, measured from the screw line z = 0 out to
            // s_z.
            float sc_z1 = size.Z / 2.0f;

            // Offsets of the dimension rows past the footprint edge. The first X row sits 2·textY
            // beyond s_z. The second sits farther out by 1.5·textYY so the rows don't overlap. The
            // Z dimension sits 2·textZZ beyond s_x.
            float smax_z1 = textY * 2.0f;
            float smax_z2 = (textY * 2.0f) + (textYY * 1.5f);
            float smax_z3 = textZZ * 2.0f;

            // nagasa
            GL.Enable(EnableCap.LineStipple);
            GL.LineWidth(m_LineWidth);

            // 寸法線
            if (m_DispDimension)
            {
                // These are vertical lines through each screw axis at z = 0, spanning m_Ymin to
                // m_Ymax. They are drawn whenever dimensions are displayed, even when isDrawDim is
                // false.
                GL.Color4(m_LineColor);
                GL.LineStipple(1, this.GetLinePattern(m_LinePattern1));

                GL.Begin(PrimitiveType.Lines);
                GL.Vertex3(new Vector3(sc_x1, m_Ymin, height));
                GL.Vertex3(new Vector3(sc_x1, m_Ymax, height));
                GL.End();

                GL.Begin(PrimitiveType.Lines);
                GL.Vertex3(new Vector3(sc_mx1, m_Ymin, height));
                GL.Vertex3(new Vector3(sc_mx1, m_Ymax, height));
                GL.End();

                if (isDrawDim)
                {
                    GL.Color4(m_LineColor);
                    // This is the dashed footprint outline. It is inset by 0.0001 on every side so
                    // it sits just inside the rectangle edges that the extension lines start from.
                    GL.LineStipple(1, (short)0x7777);
                    GL.Begin(PrimitiveType.LineLoop);
                    GL.Vertex3(new Vector3(s_x - 0.0001f, baseHeight, s_z - 0.0001f));
                    GL.Vertex3(new Vector3(s_x - 0.0001f, baseHeight, s_mz + 0.0001f));
                    GL.Vertex3(new Vector3(s_mx + 0.0001f, baseHeight, s_mz + 0.0001f));
                    GL.Vertex3(new Vector3(s_mx + 0.0001f, baseHeight, s_z - 0.0001f));
                    GL.End();

                    GL.Color4(m_LineColor);
                    GL.LineStipple(1, this.GetLinePattern(m_LinePattern1));

                    // Extension lines run from the footprint out to the dimension rows. The s_x
                    // and sc_mx1 lines reach the farther second row, while the sc_x1 line stops at
                    // the first row.
                    GL.Begin(PrimitiveType.Lines);
                    GL.Vertex3(new Vector3(s_x, baseHeight, s_z + smax_z2));
                    GL.Vertex3(new Vector3(s_x, baseHeight, s_z));
                    GL.End();

                    GL.Begin(PrimitiveType.Lines);
                    GL.Vertex3(new Vector3(sc_x1, baseHeight, s_z + smax_z1));
                    GL.Vertex3(new Vector3(sc_x1, baseHeight, s_mz));
                    GL.End();

                    GL.Begin(PrimitiveType.Lines);
                    GL.Vertex3(new Vector3(sc_mx1, baseHeight, s_z + smax_z2));
                    GL.Vertex3(new Vector3(sc_mx1, baseHeight, s_mz));
                    GL.End();

                    GL.Begin(PrimitiveType.Lines);
                    // The extension lines for the Z dimension run along x, one at z = s_z and one
                    // along the screw line z = 0, out to s_x + smax_z3.
                    GL.Vertex3(new Vector3(s_x + smax_z3, baseHeight, s_z));
                    GL.Vertex3(new Vector3(s_x, baseHeight, s_z));
                    GL.End();

                    GL.Begin(PrimitiveType.Lines);
                    GL.Vertex3(new Vector3(s_x + smax_z3, baseHeight, height));
                    GL.Vertex3(new Vector3(s_mx, baseHeight, height));
                    GL.End();

                    GL.LineStipple(1, this.GetLinePattern(m_LinePattern2));
                    // tz is the gap left in a dimension line for its text. Billboard text is not
                    // laid flat in the plane, so it gets no gap, and the two half-lines then meet
                    // at the midpoint.
                    var tz = 0f;

                    GL.Begin(PrimitiveType.Lines);
                    tz = !m_DimensionDrawBillboard ? textX : 0f;

                    // 寸法値長さ
                    if (sc_x2 > (textX + (textSpace * 12.0f)))
                    {
                        GL.Vertex3(new Vector3(sc_x1, baseHeight, (s_z + smax_z1) - (textY / 2.0f)));
                        GL.Vertex3(new Vector3(sc_x1 + ((sc_x2 - tz) / 2.0f), baseHeight, (s_z + smax_z1) - (textY / 2.0f)));
                        GL.Vertex3(new Vector3(s_x, baseHeight, (s_z + smax_z1) - (textY / 2.0f)));
                        GL.Vertex3(new Vector3(s_x - ((sc_x2 - tz) / 2.0f), baseHeight, (s_z + smax_z1) - (textY / 2.0f)));
                    }
                    else
                    {
                        // When the text doesn't fit, one line is drawn instead. It runs from
                        // 5·textSpace past s_x back to 6·textSpace plus the text width before
                        // sc_x1, and it sits textY/2 lower, on the text's baseline.
                        GL.Vertex3(new Vector3(s_x + (textSpace * 5.0f), baseHeight, (s_z + smax_z1) - textY));
                        GL.Vertex3(new Vector3(sc_x1 - (tz + (textSpace * 6.0f)), baseHeight, (s_z + smax_z1) - textY));
                    }

                    tz = !m_DimensionDrawBillboard ? textXX : 0f;

                    // This is the same fit-or-outside choice as above, applied to the second row
                    // (span sc_mx2) with its own text size.
                    if (sc_mx2 > (textXX + (textSpace * 12.0f)))
                    {
                        GL.Vertex3(new Vector3(sc_mx1, baseHeight, (s_z + smax_z2) - (textYY / 2.0f)));
                        GL.Vertex3(new Vector3(sc_mx1 + ((sc_mx2 - tz) / 2.0f), baseHeight, (s_z + smax_z2) - (textYY / 2.0f)));
                        GL.Vertex3(new Vector3(s_x, baseHeight, (s_z + smax_z2) - (textYY / 2.0f)));
                        GL.Vertex3(new Vector3(s_x - ((sc_mx2 - tz) / 2.0f), baseHeight, (s_z + smax_z2) - (textYY / 2.0f)));
                    }
                    else
                    {
                        GL.Vertex3(new Vector3(s_x + (textSpace * 5.0f), baseHeight, (s_z + smax_z2) - textYY));
                        GL.Vertex3(new Vector3(sc_mx1 - (tz + (textSpace * 6.0f)), baseHeight, (s_z + smax_z2) - textYY));
                    }
                    GL.End();

                    GL.Begin(PrimitiveType.Lines);
                    tz = !m_DimensionDrawBillboard ? textZ : 0f;

                    // This is the Z dimension, drawn along z at x = s_x + smax_z3 − textZZ/2. It
                    // uses the same fit test on sc_z1, and in the outside case it is shifted by
                    // textZZ/2.
                    if (sc_z1 > (textZ + (textSpace * 12.0f)))
                    {
                        GL.Vertex3(new Vector3(s_x + smax_z3 - (textZZ / 2.0f), baseHeight, height));
                        GL.Vertex3(new Vector3(s_x + smax_z3 - (textZZ / 2.0f), baseHeight, height + ((sc_z1 - tz) / 2.0f)));
                        GL.Vertex3(new Vector3(s_x + smax_z3 - (textZZ / 2.0f), baseHeight, s_z));
                        GL.Vertex3(new Vector3(s_x + smax_z3 - (textZZ / 2.0f), baseHeight, s_z - ((sc_z1 - tz) / 2.0f)));
                    }
                    else
                    {
                        GL.Vertex3(new Vector3(s_x + smax_z3 - textZZ, baseHeight, height - (textSpace * 5.0f)));
                        GL.Vertex3(new Vector3(s_x + smax_z3 - textZZ, baseHeight, s_z + tz + (textSpace * 6.0f)));
                    }
                    GL.End();

                    // Stipple is turned off here so the arrowheads are drawn solid.
                    GL.Disable(EnableCap.LineStipple);

                    // Each arrowhead is a three-point strip drawn around a translated dimension
                    // endpoint. The fit test must match the one used for the line. If it fits, the
                    // arms point inward along the span; if not, they point outward and are shifted
                    // by −textY/2, so they land on the outside line drawn at (s_z + smax_z1) −
                    // textY.
                    GL.PushMatrix();
                    GL.Translate(sc_x1, baseHeight, (s_z + smax_z1) - (textY / 2.0f));
                    GL.Begin(PrimitiveType.LineStrip);
                    if (sc_x2 > (textX + (textSpace * 12.0f)))
                    {
                        GL.Vertex3(new Vector3(textSpace * 4.0f, 0.0f, textSpace));
                        GL.Vertex3(new Vector3(0.0f, 0.0f, 0.0f));
                        GL.Vertex3(new Vector3(textSpace * 4.0f, 0.0f, -textSpace));
                    }
                    else
                    {
                        GL.Vertex3(new Vector3(-textSpace * 4.0f, 0.0f, textSpace - (textY / 2.0f)));
                        GL.Vertex3(new Vector3(0.0f, 0.0f, -(textY / 2.0f)));
                        GL.Vertex3(new Vector3(-textSpace * 4.0f, 0.0f, -textSpace - (textY / 2.0f)));
                    }
                    GL.End();

                    GL.PopMatrix();
                    GL.PushMatrix();

                    GL.Translate(s_x, baseHeight, (s_z + smax_z1) - (textY / 2.0f));
                    GL.Begin(PrimitiveType.LineStrip);
                    if (sc_x2 > (textX + (textSpace * 12.0f)))
                    {
                        GL.Vertex3(new Vector3(-textSpace * 4.0f, 0.0f, textSpace));
                        GL.Vertex3(new Vector3(0.0f, 0.0f, 0.0f));
                        GL.Vertex3(new Vector3(-textSpace * 4.0f, 0.0f, -textSpace));
                    }
                    else
                    {
                        GL.Vertex3(new Vector3(textSpace * 4.0f, 0.0f, textSpace - (textY / 2.0f)));
                        GL.Vertex3(new Vector3(0.0f, 0.0f, -(textY / 2.0f)));
                        GL.Vertex3(new Vector3(textSpace * 4.0f, 0.0f, -textSpace - (textY / 2.0f)));
                    }
                    GL.End();

                    GL.PopMatrix();

                    GL.Disable(EnableCap.LineStipple);
                    GL.PushMatrix();

                    // These are the arrowheads for the second row. They mirror the first pair but
                    // use textXX/textYY and the sc_mx2 fit test.
                    GL.Translate(sc_mx1, baseHeight, (s_z + smax_z2) - (textYY / 2.0f));
                    GL.Begin(PrimitiveType.LineStrip);

                    if (sc_mx2 > (textXX + (textSpace * 12.0f)))
                    {
                        GL.Vertex3(new Vector3(textSpace * 4.0f, 0.0f, textSpace));
                        GL.Vertex3(new Vector3(0.0f, 0.0f, 0.0f));
                        GL.Vertex3(new Vector3(textSpace * 4.0f, 0.0f, -textSpace));
                    }
                    else
                    {
                        GL.Vertex3(new Vector3(-textSpace * 4.0f, 0.0f, textSpace - (textYY / 2.0f)));
                        GL.Vertex3(new Vector3(0.0f, 0.0f, -(textYY / 2.0f)));
                        GL.Vertex3(new Vector3(-textSpace * 4.0f, 0.0f, -textSpace - (textYY / 2.0f)));
                    }

                    GL.End();
                    GL.PopMatrix();
                    GL.PushMatrix();

                    GL.Translate(s_x, baseHeight, (s_z + smax_z2) - (textYY / 2.0f));
                    GL.Begin(PrimitiveType.LineStrip);
                    if (sc_mx2 > (textXX + (textSpace * 12.0f)))
                    {
                        GL.Vertex3(new Vector3(-textSpace * 4.0f, 0.0f, textSpace));
                        GL.Vertex3(new Vector3(0.0f, 0.0f, 0.0f));
                        GL.Vertex3(new Vector3(-textSpace * 4.0f, 0.0f, -textSpace));
                    }
                    else
                    {
                        GL.Vertex3(new Vector3(textSpace * 4.0f, 0.0f, textSpace - (textYY / 2.0f)));
                        GL.Vertex3(new Vector3(0.0f, 0.0f, -(textYY / 2.0f)));
                        GL.Vertex3(new Vector3(textSpace * 4.0f, 0.0f, -textSpace - (textYY / 2.0f)));
                    }

                    GL.End();
                    GL.PopMatrix();
                    GL.PushMatrix();

                    // These are the arrowheads for the Z dimension, with the arms along z. In the
                    // outside case they are offset by −textZZ/2 in x to meet the shifted outside
                    // line.
                    GL.Translate(s_x + smax_z3 - (textZZ / 2.0f), baseHeight, height);
                    GL.Begin(PrimitiveType.LineStrip);
                    if (sc_z1 > (textZ + (textSpace * 12.0f)))
                    {
                        GL.Vertex3(new Vector3(textSpace, 0.0f, textSpace * 4.0f));
                        GL.Vertex3(new Vector3(0.0f, 0.0f, 0.0f));
                        GL.Vertex3(new Vector3(-textSpace, 0.0f, textSpace * 4.0f));
                    }
                    else
                    {
                        GL.Vertex3(new Vector3(textSpace - (textZZ / 2.0f), 0.0f, -textSpace * 4.0f));
                        GL.Vertex3(new Vector3(0.0f - (textZZ / 2.0f), 0.0f, 0.0f));
                        GL.Vertex3(new Vector3(-textSpace - (textZZ / 2.0f), 0.0f, -textSpace * 4.0f));
                    }
                    GL.End();

                    GL.PopMatrix();
                    GL.PushMatrix();

                    GL.Translate(s_x + smax_z3 - (textZZ / 2.0f), baseHeight, s_z);
                    GL.Begin(PrimitiveType.LineStrip);

                    if (sc_z1 > (textZ + (textSpace * 12.0f)))
                    {
                        GL.Vertex3(new Vector3(textSpace, 0.0f, -textSpace * 4.0f));
                        GL.Vertex3(new Vector3(0.0f, 0.0f, 0.0f));
                        GL.Vertex3(new Vector3(-textSpace, 0.0f, -textSpace * 4.0f));
                    }
                    else
                    {
                        GL.Vertex3(new Vector3(textSpace - (textZZ / 2.0f), 0.0f, textSpace * 4.0f));
                        GL.Vertex3(new Vector3(0.0f - (textZZ / 2.0f), 0.0f, 0.0f));
                        GL.Vertex3(new Vector3(-textSpace - (textZZ / 2.0f), 0.0f, textSpace * 4.0f));
                    }

                    GL.End();
                    GL.PopMatrix();
                }
            }
            // The hole circles are drawn with stipple off, at both screw positions, regardless of
            // m_DispDimension.
            GL.Disable(EnableCap.LineStipple);

            GL.PushMatrix();
            GL.Translate(sc_x1, baseHeight, height);
            m_Primitive.DrawCircle(this.ScrewHoleRadius);
            GL.PopMatrix();

            GL.PushMatrix();
            GL.Translate(sc_mx1, baseHeight, height);
            m_Primitive.DrawCircle(this.ScrewHoleRadius);
            GL.PopMatrix();

            if (m_DispDimension)
            {
                if (isDrawDim)
                {
                    // Culling is off while drawing text so the glyph display lists stay visible
                    // from either side. It is re-enabled after the third label.
                    GL.Disable(EnableCap.CullFace);
                    GL.PushMatrix();
                    GL.Color4(m_LineColor);

                    // The text is placed in the gap (from the same fit test) or, if it doesn't
                    // fit, beside the outside line, offset by lineOutside.
                    if (sc_x2 > (textX + (textSpace * 12.0f)))
                    {
                        GL.Translate(s_x - ((sc_x2 - textX) / 2.0f), baseHeight, (s_z + smax_z1) - textY);
                    }
                    else
                    {
                        GL.Translate(sc_x1 - (textSpace * 5.0f), baseHeight, (s_z + smax_z1) - textY + lineOutside);
                    }

                    GL.Scale(textScale, textScale, textScale);

                    // Non-billboard text is rotated to lie flat in the XZ plane. Billboard text
                    // first cancels the object's own rotation with the inverse of m_Quaternion,
                    // then applies the camera's theta and phai angles so it turns with the view.
                    if (!m_DimensionDrawBillboard)
                    {
                        GL.Rotate(180.0f, 0.0f, 1.0f, 0.0f);
                        GL.Rotate(-90.0f, 1.0f, 0.0f, 0.0f);
                    }
                    else
                    {
                        // ビルボード処理
                        var trans = Matrix4.CreateFromQuaternion(m_Quaternion);
                        var trans_i = trans.Inverted();
                        GL.MultMatrix(ref trans_i);
                        GL.Rotate(camera.theta, new Vector3d(0, 1, 0));
                        GL.Rotate(camera.phai, new Vector3d(-1, 0, 0));
                    }

                    // Glyph lists for label i are assumed to be consecutive ids starting at
                    // m_ListText[i], one per character of m_SizeText[i].
                    for (int n = 0; n < m_SizeText[0].Length; n++)
                    {
                        GL.CallList((int)m_ListText[0] + n);
                    }

                    GL.PopMatrix();
                    GL.PushMatrix();
                    GL.Color4(m_LineColor);

                    if (sc_mx2 > (textXX + (textSpace * 12.0f)))
                    {
                        GL.Translate(s_x - ((sc_mx2 - textXX) / 2.0f), baseHeight, (s_z + smax_z2) - textYY);
                    }
                    else
                    {
                        GL.Translate(sc_mx1 - (textSpace * 5.0f), baseHeight, (s_z + smax_z2) - textYY + lineOutside);
                    }

                    GL.Scale(textScale, textScale, textScale);

                    if (!m_DimensionDrawBillboard)
                    {
                        GL.Rotate(180.0f, 0.0f, 1.0f, 0.0f);
                        GL.Rotate(-90.0f, 1.0f, 0.0f, 0.0f);
                    }
                    else
                    {
                        // ビルボード処理
                        var trans = Matrix4.CreateFromQuaternion(m_Quaternion);
                        var trans_i = trans.Inverted();
                        GL.MultMatrix(ref trans_i);
                        GL.Rotate(camera.theta, new Vector3d(0, 1, 0));
                        GL.Rotate(camera.phai, new Vector3d(-1, 0, 0));
                    }

                    for (int n = 0; n < m_SizeText[1].Length; n++)
                    {
                        GL.CallList((int)m_ListText[1] + n);
                    }

                    GL.PopMatrix();
                    GL.PushMatrix();
                    GL.Color4(m_LineColor);

                    // The Z label is centred in its gap along z, or placed 5·textSpace past s_z
                    // when it doesn't fit. It is rotated −90° about Y so that it reads along the z
                    // axis.
                    if (sc_z1 > (textZ + (textSpace * 12.0f)))
                    {
                        GL.Translate(s_x + smax_z3 - textZZ, baseHeight, height + ((sc_z1 - textZ) / 2.0f));
                    }
                    else
                    {
                        GL.Translate(s_x + smax_z3 - textZZ + lineOutside, baseHeight, s_z + (textSpace * 5.0f));
                    }

                    GL.Scale(textScale, textScale, textScale);

                    if (!m_DimensionDrawBillboard)
                    {
                        GL.Rotate(-90.0f, 0.0f, 1.0f, 0.0f);
                        GL.Rotate(-90.0f, 1.0f, 0.0f, 0.0f);
                    }
                    else
                    {
                        // ビルボード処理
                        var trans = Matrix4.CreateFromQuaternion(m_Quaternion);
                        var trans_i = trans.Inverted();
                        GL.MultMatrix(ref trans_i);
                        GL.Rotate(camera.theta, new Vector3d(0, 1, 0));
                        GL.Rotate(camera.phai, new Vector3d(-1, 0, 0));
                    }

                    for (int n = 0; n < m_SizeText[2].Length; n++)
                    {
                        GL.CallList((int)m_ListText[2] + n);
                    }

                    GL.PopMatrix();
                    GL.Enable(EnableCap.CullFace);
                }
            }

            // Lighting is restored before the solid screw models are drawn.
            GL.Enable(EnableCap.Lighting);

            // Screw drawing

            GL.PushMatrix();
            GL.Translate(sc_x1, m_Yposition, height);
            // The screw turns about its own axis in proportion to m_ScrewPosition, at 45000° per
            // unit. For example, m_ScrewPosition = 0.001 gives a rotation of −45°. Both screws use
            // the same angle and height m_Yposition.
            GL.Rotate(-m_ScrewPosition * 45f * 1000f, 0.0f, 1.0f, 0.0f);
            m_Primitive.DrawScrew(this);
            GL.PopMatrix();

            GL.PushMatrix();
            GL.Translate(sc_mx1, m_Yposition, height);
            GL.Rotate(-m_ScrewPosition * 45f * 1000f, 0.0f, 1.0f, 0.0f);
            m_Primitive.DrawScrew(this);
            GL.PopMatrix();
        }
    }
}
