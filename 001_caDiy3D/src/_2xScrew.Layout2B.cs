/*
 * Draws one screw in layout 2B as line work in the plane just above Y = 0, with optional dimension
 * annotation. The drawing method first sets up its sizes. It scales them by the camera-fixed size
 * of the object's origin. It takes the text extents from m_TextSize and the hole positions
 * measured in from the +X and +Z edges. It then draws reference lines, an outline, guide lines,
 * dimension lines and arrows, then the holes and screw, and last the billboard text. Lighting is
 * off while it draws and is switched on at the end.
 */
using OpenTK;
using OpenTK.Graphics.OpenGL;
using System.Drawing;
using System.Windows.Media.Animation;

namespace caDiy3D
{
    public partial class _2xScrew : _2xObject
    {
            private void DrawScrewLayout2B(_2xCamera camera, bool isDrawDim)
        {
            //その物体の原点座標のカメラに対して固定した見かけの大きさ
            float Scale = GetCameraFixedSize(m_Location, new Vector3(0, 0, 0), camera);
            //寸法線の描画倍率
            float DrawRate = m_DimensionDrawRate * 0.15f * Scale;
            //四方向から見た状態をアニメーションしながら表示するための寸法線の変化量
            float ChangeRate = 0.00001f * Scale;
            //原点から反射板引き出し矢印の動きの高さ
            float PullDrawRate = m_DimensionDrawRate * 0.03f * Scale;

            // A snap size of zero length falls back to m_Size. For example, a zero vector for
            // m_SnapSize means the real size is measured.
            Vector3 Size = (m_SnapSize.Length == 0) ? m_Size : m_SnapSize;

            // Entries 0 and 1 size the two X-direction labels (XOff1, XOff2), and entries 2 and 3
            // the two Z-direction labels (ZOff1, ZOff2). This is why the text calls at the end
            // start from indices 0 and 2.
            float TX1 = m_TextSize[0].X * DrawRate;
            float TY1 = m_TextSize[0].Y * DrawRate;
            float TX2 = m_TextSize[1].X * DrawRate;
            float TY2 = m_TextSize[1].Y * DrawRate;
            float TX3 = m_TextSize[2].X * DrawRate;
            float TY3 = m_TextSize[2].Y * DrawRate;
            float TX4 = m_TextSize[3].X * DrawRate;
            float TY4 = m_TextSize[3].Y * DrawRate;

            // The box is centred on the local origin, so each edge sits half a size from zero.
            float X1 = +Size.X / 2; //Right (Bill )
            float X2 = -Size.X / 2; //Left (Ramp )
            float Z1 = +Size.Z / 2; //Far (Fascia)
            float Z2 = -Size.Z / 2; //Near (Gable)

            // XHol1 = X1 - XOff1 and XHol2 = X1 - XOff2 = X2 + XOff1. The two X positions
            // therefore sit the same distance in from opposite edges. ZFas2 and ZFas1 do the same
            // along Z.
            float XOff1 = GetLayout2BOffsetValue(Size.X, 6);
            float XOff2 = Size.X - XOff1;
            float ZOff1 = GetLayout2BOffsetValue(Size.Z, 6);
            float ZOff2 = Size.Z - ZOff1;
            float ZFas2 = Z1 - ZOff1;
            float ZFas1 = Z1 - ZOff2;
            float XHol1 = X1 - XOff1;
            float XHol2 = X1 - XOff2;

            // The label rows stack outward past the +Z edge (and the +X edge for Z labels). The
            // first row is two text heights out, and the second a further 1.5 of its own text
            // heights.
            float Y2XHigh1 = TY1 * 2;
            float Y2XHigh2 = TY1 * 2 + TY2 * 1.5f;
            float Y2ZHigh1 = TY3 * 2;
            float Y2ZHigh2 = TY3 * 2 + TY4 * 1.5f;

            // Flat colour needs lighting off. Stippling stays on until each section picks its
            // pattern with GL.LineStipple.
            GL.Disable(EnableCap.Lighting);
            GL.LineWidth(m_LineWidth);
            GL.Enable(EnableCap.LineStipple);

            if (m_DispDimension)
            {
                //ここから2Xの頭側(2x4-2-Screw)の基準線
                GL.Color4(m_LineColor);
                GL.LineStipple(1, GetLinePattern(m_LinePattern1));
                // The reference lines are drawn whenever dimensions are shown, even when isDrawDim
                // is false.
                AuxiliaryDrawLayout2B_YDir(XHol1, XHol2, ZFas2, ZFas1);

                if (isDrawDim)
                {
                    //ここから穴のX軸方向の寸法
                    GL.Color4(m_LineColor);
                    GL.LineStipple(1, (short)30583);
                    // The outline is inset by 0.0001 on every side, so it sits just inside the
                    // true edges. It uses a fixed stipple pattern instead of a configured one.
                    GL.Begin(PrimitiveType.LineLoop);
                    GL.Vertex3(new Vector3(X1 - 0.0001f, ChangeRate, Z1 - 0.0001f));
                    GL.Vertex3(new Vector3(X1 - 0.0001f, ChangeRate, Z2 + 0.0001f));
                    GL.Vertex3(new Vector3(X2 + 0.0001f, ChangeRate, Z2 + 0.0001f));
                    GL.Vertex3(new Vector3(X2 + 0.0001f, ChangeRate, Z1 - 0.0001f));
                    GL.End();

                    //ここからX軸方向のガイド(2x4-2-Screw)
                    GL.Color4(m_LineColor);
                    GL.LineStipple(1, GetLinePattern(m_LinePattern1));
                    GL.Begin(PrimitiveType.Lines);
                    // Edge guides run out to the second label row. The XHol1 guide stops at the
                    // first row because its dimension sits there.
                    GL.Vertex3(new Vector3(X1, ChangeRate, Z1 + Y2XHigh2));    //ここからX軸方向のガイド１
                    GL.Vertex3(new Vector3(X1, ChangeRate, Z1));
                    GL.End();
                    GL.Begin(PrimitiveType.Lines);
                    GL.Vertex3(new Vector3(XHol1, ChangeRate, Z1 + Y2XHigh1));  //ここからX軸方向のガイド２
                    GL.Vertex3(new Vector3(XHol1, ChangeRate, Z2));
                    GL.End();
                    GL.Begin(PrimitiveType.Lines);
                    GL.Vertex3(new Vector3(XHol2, ChangeRate, Z1 + Y2XHigh2));  //ここからX軸方向のガイド3
                    GL.Vertex3(new Vector3(XHol2, ChangeRate, Z2));
                    GL.End();

                    //ここから2Xの頭側(2x4-2-Screw)の基準線２
                    AuxiliaryDrawLayout2B_YDir(XHol1, XHol2, ZFas2, ZFas1);

                    //ここからZ軸方向のガイド(2x4-2-Screw)
                    GL.Begin(PrimitiveType.Lines);
                    GL.Vertex3(new Vector3(X1 + Y2ZHigh2, ChangeRate, Z1));     //ここからZ軸方向のガイド１
                    GL.Vertex3(new Vector3(X1, ChangeRate, Z1));
                    GL.End();
                    GL.Begin(PrimitiveType.Lines);
                    GL.Vertex3(new Vector3(X1 + Y2ZHigh1, ChangeRate, ZFas2));  //ここからZ軸方向のガイド２
                    GL.Vertex3(new Vector3(X2, ChangeRate, ZFas2));
                    GL.End();
                    GL.Begin(PrimitiveType.Lines);
                    GL.Vertex3(new Vector3(X1 + Y2ZHigh2, ChangeRate, ZFas1));  //ここからZ軸方向のガイド３
                    GL.Vertex3(new Vector3(X2, ChangeRate, ZFas1));
                    GL.End();
                    // The dimension lines that follow use the second configured pattern. The
                    // guides above used the first.
                    GL.LineStipple(1, GetLinePattern(m_LinePattern2));
                    float id = 0;

                    //ここから寸法表記１
                    GL.Begin(PrimitiveType.Lines);
                    // In billboard mode the text is drawn apart from the line, so no gap is left
                    // (id = 0). Otherwise the gap equals the text width.
                    id = m_DimensionDrawBillboard ? 0 : TX1;
                    // If the span is wide enough for the text plus 12 pull units, two half-lines
                    // run in from both ends and leave a gap of id in the middle. Example: XOff1 =
                    // 10, TX1 = 2, PullDrawRate = 0.5 gives 10 > 8. The lines run XHol1 to XHol1+4
                    // and X1 to X1-4, leaving a 2-wide gap.
                    if (XOff1 > TX1 + PullDrawRate * 12)
                    {
                        GL.Vertex3(new Vector3(XHol1, ChangeRate, Z1 + Y2XHigh1 - TY1 / 2));
                        GL.Vertex3(new Vector3(XHol1 + (XOff1 - id) / 2, ChangeRate, Z1 + Y2XHigh1 - TY1 / 2));
                        GL.Vertex3(new Vector3(X1, ChangeRate, Z1 + Y2XHigh1 - TY1 / 2));
                        GL.Vertex3(new Vector3(X1 - (XOff1 - id) / 2, ChangeRate, Z1 + Y2XHigh1 - TY1 / 2));
                    }
                    else
                    {
                        // For a narrow span, a single line is drawn one full text height lower. It
                        // runs from 5 pull units outside X1 back to id + 6 pull units before
                        // XHol1, so the text fits outside the hole.
                        GL.Vertex3(new Vector3(X1 + PullDrawRate * 5, ChangeRate, Z1 + Y2XHigh1 - TY1));
                        GL.Vertex3(new Vector3(XHol1 - (id + PullDrawRate * 6), ChangeRate, Z1 + Y2XHigh1 - TY1));
                    }
                    //寸法表記２（XOff2）
                    id = m_DimensionDrawBillboard ? 0 : TX2;
                    if (XOff2 > TX2 + PullDrawRate * 12)
                    {
                        GL.Vertex3(new Vector3(XHol2, ChangeRate, Z1 + Y2XHigh2 - TY2 / 2));
                        GL.Vertex3(new Vector3(XHol2 + (XOff2 - id) / 2, ChangeRate, Z1 + Y2XHigh2 - TY2 / 2));
                        GL.Vertex3(new Vector3(X1, ChangeRate, Z1 + Y2XHigh2 - TY2 / 2));
                        GL.Vertex3(new Vector3(X1 - (XOff2 - id) / 2, ChangeRate, Z1 + Y2XHigh2 - TY2 / 2));
                    }
                    else
                    {
                        GL.Vertex3(new Vector3(X1 + PullDrawRate * 5, ChangeRate, Z1 + Y2XHigh2 - TY2));
                        GL.Vertex3(new Vector3(XHol2 - (id + PullDrawRate * 6), ChangeRate, Z1 + Y2XHigh2 - TY2));
                    }
                    GL.End();
                    //縦の寸法ガイド3
                    GL.Begin(PrimitiveType.Lines);
                    id = m_DimensionDrawBillboard ? 0 : TX3;
                    // This mirrors the X case along Z, with the line held at a fixed X in the
                    // first Z label row.
                    if (ZOff1 > TX3 + PullDrawRate * 12)
                    {
                        GL.Vertex3(new Vector3(X1 + Y2ZHigh1 - TY3 / 2, ChangeRate, ZFas2));
                        GL.Vertex3(new Vector3(X1 + Y2ZHigh1 - TY3 / 2, ChangeRate, ZFas2 + (ZOff1 - id) / 2));
                        GL.Vertex3(new Vector3(X1 + Y2ZHigh1 - TY3 / 2, ChangeRate, Z1));
                        GL.Vertex3(new Vector3(X1 + Y2ZHigh1 - TY3 / 2, ChangeRate, Z1 - (ZOff1 - id) / 2));
                    }
                    else
                    {

                        // In the narrow Z case, the line runs from 5 pull units before ZFas2 to id
                        // + 6 pull units beyond Z1.
                        GL.Vertex3(new Vector3(X1 + Y2ZHigh1 - TY3, ChangeRate, ZFas2 - PullDrawRate * 5));
                        GL.Vertex3(new Vector3(X1 + Y2ZHigh1 - TY3, ChangeRate, Z1 + id + PullDrawRate * 6));
                    }
                    //寸法表記４（ZOff2）
                    id = m_DimensionDrawBillboard ? 0 : TX4;
                    if (ZOff2 > TX4 + PullDrawRate * 12)
                    {
                        GL.Vertex3(new Vector3(X1 + Y2ZHigh2 - TY4 / 2, ChangeRate, ZFas1));
                        GL.Vertex3(new Vector3(X1 + Y2ZHigh2 - TY4 / 2, ChangeRate, ZFas1 + (ZOff2 - id) / 2));
                        GL.Vertex3(new Vector3(X1 + Y2ZHigh2 - TY4 / 2, ChangeRate, Z1));
                        GL.Vertex3(new Vector3(X1 + Y2ZHigh2 - TY4 / 2, ChangeRate, Z1 - (ZOff2 - id) / 2));
                    }
                    else
                    {
                        GL.Vertex3(new Vector3(X1 + Y2ZHigh2 - TY4, ChangeRate, ZFas1 - PullDrawRate * 5));
                        GL.Vertex3(new Vector3(X1 + Y2ZHigh2 - TY4, ChangeRate, Z1 + id + PullDrawRate * 6));
                    }
                    GL.End();
                    //ここから寸法の終点の引き出し線
                    GL.Disable(EnableCap.LineStipple);
                    ArrowDrawLayout2B_XDir(new Vector3(XHol1, ChangeRate, Z1 + Y2XHigh1 - TY1 / 2), PullDrawRate, TY1, TX1, XOff1, 1);
                    ArrowDrawLayout2B_XDir(new Vector3(X1, ChangeRate, Z1 + Y2XHigh1 - TY1 / 2), PullDrawRate, TY1, TX1, XOff1, -1);
                    ArrowDrawLayout2B_XDir(new Vector3(XHol2, ChangeRate, Z1 + Y2XHigh2 - TY2 / 2), PullDrawRate, TY2, TX2, XOff2, 1);
                    ArrowDrawLayout2B_XDir(new Vector3(X1, ChangeRate, Z1 + Y2XHigh2 - TY2 / 2), PullDrawRate, TY2, TX2, XOff2, -1);

                    //ZDirの矢印
                    GL.Disable(EnableCap.LineStipple);
                    // The Z-direction arrows go through the _YDir helper, with the same argument
                    // order as the X arrows.
                    ArrowDrawLayout2B_YDir(new Vector3(X1 + Y2ZHigh1 - TY3 / 2, ChangeRate, ZFas2), PullDrawRate, TY3, TX3, ZOff1, 1);
                    ArrowDrawLayout2B_YDir(new Vector3(X1 + Y2ZHigh1 - TY3 / 2, ChangeRate, Z1), PullDrawRate, TY3, TX3, ZOff1, -1);
                    ArrowDrawLayout2B_YDir(new Vector3(X1 + Y2ZHigh2 - TY4 / 2, ChangeRate, ZFas1), PullDrawRate, TY4, TX4, ZOff2, 1);
                    ArrowDrawLayout2B_YDir(new Vector3(X1 + Y2ZHigh2 - TY4 / 2, ChangeRate, Z1), PullDrawRate, TY4, TX4, ZOff2, -1);
                }
            }
            ///描画ここまで
            GL.Disable(EnableCap.LineStipple);
            HoleAndScrewDrawLayout2B(XHol1, XHol2, ZFas2, ZFas1, ChangeRate);

            GL.Disable(EnableCap.Lighting);
            if (m_DispDimension)
            {
                if (isDrawDim)
                {
                    //ここからテキスト表示のBillbord
                    GL.Disable(EnableCap.CullFace);
                    TextDraw2BLayout_X(camera, Size, Scale, 0);
                    TextDraw2BLayout_Y(camera, Size, Scale, 2);
                    GL.Enable(EnableCap.CullFace);
                }
            }

            // Lighting is left on when the method returns, whatever its state was before the call.
            GL.Enable(EnableCap.Lighting);
        }
    }
}
