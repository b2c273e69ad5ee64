/*
 * Draws fixed shapes with immediate-mode Begin/End calls: cubes, cones, a sphere, rings,
 * protractor bands, arc and cut arrows, a textured board and a screw. Public methods mostly pick
 * fixed sizes, angles or division counts and pass them to private builders such as DrawBox,
 * DrawCone, DrawArc and DrawArcArrow. No method touches the matrices, so placement comes from the
 * caller's transform. Some do change GL state: the cube edges set the colour to black, and the
 * board and screw set the front diffuse material.
 */
using System;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;

namespace caDiy3D
{
    /// <summary>
    /// 即時モードの基本図形描画。色・マテリアル・行列は呼び出し側が設定し、ここでは形だけを描く。
    /// 円や円弧は XZ 平面（Y 軸回り）、板は XY 平面（+Z 向き）に描く。
    /// </summary>
    public class _2xPrimitive
    {
        public _2xPrimitive()
        {
        }

        // 中心原点・一辺1の立方体
        public void DrawModelCube()
        {
            DrawBox(1.0f);
        }

        // 一辺 size の立方体とその稜線
        public void DrawModelCubeEdge(float size)
        {
            DrawBox(size);
            float h = size / 2;
            // The two LineLoops outline the bottom (y = -h) and top (y = +h) squares, and the
            // Lines pass adds the four vertical edges; the colour is left black on return.
            GL.Color4(0.0f, 0.0f, 0.0f, 1.0f);
            for (int y = -1; y <= 1; y += 2)
            {
                GL.Begin(PrimitiveType.LineLoop);
                GL.Vertex3(-h, y * h, -h); GL.Vertex3(h, y * h, -h); GL.Vertex3(h, y * h, h); GL.Vertex3(-h, y * h, h);
                GL.End();
            }
            GL.Begin(PrimitiveType.Lines);
            for (int i = 0; i < 4; i++)
            {
                // Bits of i choose the corner: i = 0, 1, 2, 3 give (x, z) = (-h, -h), (h, -h),
                // (-h, h), (h, h).
                float x = (i & 1) == 0 ? -h : h, z = (i & 2) == 0 ? -h : h;
                GL.Vertex3(x, -h, z); GL.Vertex3(x, h, z);
            }
            GL.End();
        }

        private void DrawBox(float size)
        {
            float h = size / 2;
            Vector3[] n = { Vector3.UnitX, -Vector3.UnitX, Vector3.UnitY, -Vector3.UnitY, Vector3.UnitZ, -Vector3.UnitZ };
            GL.Begin(PrimitiveType.Quads);
            foreach (Vector3 v in n)
            {
                // 面の法線に直交する2軸で4頂点を反時計回りに作る
                Vector3 a = new Vector3(v.Y, v.Z, v.X), b = Vector3.Cross(v, a);
                // For v = +X: a = +Z and b = v × a = -Y, so the corners are (1,1,-1), (1,1,1),
                // (1,-1,1), (1,-1,-1) times h; a × b equals v, so the order runs counterclockwise
                // seen from outside. Because a is v's components rotated, it is always another
                // axis perpendicular to v.
                GL.Normal3(v);
                GL.Vertex3((v - a - b) * h); GL.Vertex3((v + a - b) * h);
                GL.Vertex3((v + a + b) * h); GL.Vertex3((v - a + b) * h);
            }
            GL.End();
        }

        // 原点に底面、+Z に頂点を持つ円錐
        public void DrawModelCone(float radius, float height)
        {
            DrawCone(radius, height, 24);
        }

        // マニピュレータ用の円錐（底面も閉じる）
        public void DrawModelConeMani(float radius, float height)
        {
            DrawCone(radius, height, 24);
            GL.Begin(PrimitiveType.TriangleFan);
            GL.Normal3(0.0f, 0.0f, -1.0f);
            GL.Vertex3(0.0f, 0.0f, 0.0f);
            // The rim runs from i = 24 down to 0, opposite to the side triangles, and includes
            // both ends so the fan closes on the starting point.
            for (int i = 24; i >= 0; i--)
            {
                double a = Math.PI * 2 * i / 24;
                GL.Vertex3(radius * Math.Cos(a), radius * Math.Sin(a), 0.0);
            }
            GL.End();
        }

        private void DrawCone(float radius, float height, int div)
        {
            GL.Begin(PrimitiveType.Triangles);
            for (int i = 0; i < div; i++)
            {
                double a0 = Math.PI * 2 * i / div, a1 = Math.PI * 2 * (i + 1) / div;
                Vector3 p0 = new Vector3((float)(radius * Math.Cos(a0)), (float)(radius * Math.Sin(a0)), 0.0f);
                Vector3 p1 = new Vector3((float)(radius * Math.Cos(a1)), (float)(radius * Math.Sin(a1)), 0.0f);
                Vector3 top = new Vector3(0.0f, 0.0f, height);
                // The normal is edge p0→p1 crossed with p0→apex; at i = 0 with radius r it points
                // along (h, 0, r), outward and up.
                GL.Normal3(Vector3.Cross(p1 - p0, top - p0).Normalized());
                GL.Vertex3(p0); GL.Vertex3(p1); GL.Vertex3(top);
            }
            GL.End();
        }

        public void DrawSphere(float radius, int slices, int stacks)
        {
            for (int j = 0; j < stacks; j++)
            {
                // t0 and t1 are the latitudes of one band, from -π/2 at the bottom to +π/2 at the
                // top; each band is its own QuadStrip.
                double t0 = Math.PI * j / stacks - Math.PI / 2, t1 = Math.PI * (j + 1) / stacks - Math.PI / 2;
                GL.Begin(PrimitiveType.QuadStrip);
                for (int i = 0; i <= slices; i++)
                {
                    double p = Math.PI * 2 * i / slices;
                    // The unit direction doubles as the normal; i runs to slices inclusive so the
                    // strip closes at p = 2π.
                    Vector3 n1 = new Vector3((float)(Math.Cos(t1) * Math.Cos(p)), (float)Math.Sin(t1), (float)(Math.Cos(t1) * Math.Sin(p)));
                    Vector3 n0 = new Vector3((float)(Math.Cos(t0) * Math.Cos(p)), (float)Math.Sin(t0), (float)(Math.Cos(t0) * Math.Sin(p)));
                    GL.Normal3(n1); GL.Vertex3(n1 * radius);
                    GL.Normal3(n0); GL.Vertex3(n0 * radius);
                }
                GL.End();
            }
        }

        // XZ 平面の円（ネジ穴）
        public void DrawCircle(float radius)
        {
            DrawArc(radius, 0.0f, 360.0f, 36, PrimitiveType.LineLoop);
        }

        private static void DrawArc(float radius, float start, float end, int div, PrimitiveType type)
        {
            GL.Begin(type);
            for (int i = 0; i <= div; i++)
            {
                // A LineLoop closes itself, so the last point, which would repeat the start on a
                // full circle, is skipped: DrawCircle emits 36 points at 0°, 10°, …, 350°.
                if (type == PrimitiveType.LineLoop && i == div) break;
                double a = MathHelper.DegreesToRadians(start + (end - start) * i / div);
                GL.Vertex3(radius * Math.Cos(a), 0.0, radius * Math.Sin(a));
            }
            GL.End();
        }

        // 目盛の色を交互に変えた回転リング。閉じない場合は半円だけ描く
        public void DrawGradationCircle(float radius, int div, bool closed)
        {
            // An open ring draws half the segments: div = 72 gives 36 segments of 5° from 0° to
            // 180°; an odd div rounds down.
            int count = closed ? div : div / 2;
            GL.Begin(PrimitiveType.Lines);
            for (int i = 0; i < count; i++)
            {
                float c = (i % 2 == 0) ? 1.0f : 0.6f;
                GL.Color4(c, c, c, 1.0f);
                double a0 = Math.PI * 2 * i / div, a1 = Math.PI * 2 * (i + 1) / div;
                GL.Vertex3(radius * Math.Cos(a0), 0.0, radius * Math.Sin(a0));
                GL.Vertex3(radius * Math.Cos(a1), 0.0, radius * Math.Sin(a1));
            }
            GL.End();
        }

        // 幅 width の分度器の帯。step 分割ごとに目盛、major 本ごとに長い目盛（0 は無し）
        public void DrawProtoractorCircle(float radius, float width, int div, int step, int major)
        {
            GL.Begin(PrimitiveType.QuadStrip);
            GL.Normal3(0.0f, 1.0f, 0.0f);
            for (int i = 0; i <= div; i++)
            {
                double a = Math.PI * 2 * i / div;
                GL.Vertex3((radius + width) * Math.Cos(a), 0.0, (radius + width) * Math.Sin(a));
                GL.Vertex3(radius * Math.Cos(a), 0.0, radius * Math.Sin(a));
            }
            GL.End();
            // With a non-positive step only the band is drawn. n counts ticks, so every major-th
            // tick from 0° gets full width and the others half: div 360, step 5, major 6 gives a
            // tick every 5° and a long one every 30°.
            if (step <= 0) return;
            GL.Begin(PrimitiveType.Lines);
            for (int i = 0, n = 0; i < div; i += step, n++)
            {
                double a = Math.PI * 2 * i / div;
                float len = (major > 0 && n % major == 0) ? width : width * 0.5f;
                // Ticks sit at y = 0.001, just above the band's plane, so the depth test does not
                // hide them behind the coplanar band.
                GL.Vertex3(radius * Math.Cos(a), 0.001, radius * Math.Sin(a));
                GL.Vertex3((radius + len) * Math.Cos(a), 0.001, (radius + len) * Math.Sin(a));
            }
            GL.End();
        }

        // 半径 size の円弧に沿った回転矢印（10°〜40°、先端に矢じり）
        public void DrawModelRotArrow(float size)
        {
            DrawArcArrow(size, 10.0f, 40.0f, false);
        }

        // 回転中の両向き矢印（0°〜90°）。close のときは始点側にも矢じりを付ける
        public void DrawModelRotArrow2(float size, bool close)
        {
            DrawArcArrow(size, 0.0f, 90.0f, close);
        }

        private void DrawArcArrow(float size, float start, float end, bool bothEnds)
        {
            // The band is 2w wide around radius size with w = 4% of size: for size 10 it spans 9.6
            // to 10.4, and DrawModelRotArrow's head base spans 8.8 to 11.2 at 40° with its tip at
            // 48°.
            float w = size * 0.04f;
            int div = 16;
            GL.Begin(PrimitiveType.QuadStrip);
            GL.Normal3(0.0f, 1.0f, 0.0f);
            for (int i = 0; i <= div; i++)
            {
                double a = MathHelper.DegreesToRadians(start + (end - start) * i / div);
                GL.Vertex3((size + w) * Math.Cos(a), 0.0, (size + w) * Math.Sin(a));
                GL.Vertex3((size - w) * Math.Cos(a), 0.0, (size - w) * Math.Sin(a));
            }
            GL.End();
            DrawArcHead(size, w, end, 1);
            if (bothEnds) DrawArcHead(size, w, start, -1);
        }

        private void DrawArcHead(float size, float w, float angle, int dir)
        {
            // dir = 1 puts the tip 8° past the end angle; -1 puts it 8° before the start, so both
            // heads point outward along the arc.
            double a = MathHelper.DegreesToRadians(angle), tip = MathHelper.DegreesToRadians(angle + dir * 8.0f);
            GL.Begin(PrimitiveType.Triangles);
            GL.Normal3(0.0f, 1.0f, 0.0f);
            GL.Vertex3((size + w * 3) * Math.Cos(a), 0.0, (size + w * 3) * Math.Sin(a));
            GL.Vertex3(size * Math.Cos(tip), 0.0, size * Math.Sin(tip));
            GL.Vertex3((size - w * 3) * Math.Cos(a), 0.0, (size - w * 3) * Math.Sin(a));
            GL.End();
        }

        // 切断角度の矢印（+X 向き、長さ size）。fill のときは矢じりを塗りつぶす
        public void DrawModelCutArrow(float size, bool fill)
        {
            // The head is 3w long and 2w wide with w = 8% of size: for size 1 its corners are (1,
            // 0, 0), (0.76, 0, 0.08) and (0.76, 0, -0.08).
            float w = size * 0.08f;
            GL.Begin(PrimitiveType.Lines);
            GL.Vertex3(0.0f, 0.0f, 0.0f);
            GL.Vertex3(size, 0.0f, 0.0f);
            GL.End();
            GL.Begin(fill ? PrimitiveType.Triangles : PrimitiveType.LineLoop);
            GL.Normal3(0.0f, 1.0f, 0.0f);
            GL.Vertex3(size, 0.0f, 0.0f);
            GL.Vertex3(size - w * 3, 0.0f, w);
            GL.Vertex3(size - w * 3, 0.0f, -w);
            GL.End();
        }

        // XZ 平面の半円分度器（+Z 側）。fill のときは塗り、そうでなければ外形と15°ごとの目盛
        public void DrawProtoractorAngle(float size, bool fill)
        {
            if (fill)
            {
                GL.Begin(PrimitiveType.TriangleFan);
                GL.Normal3(0.0f, 1.0f, 0.0f);
                GL.Vertex3(0.0f, 0.0f, 0.0f);
                for (int i = 0; i <= 36; i++)
                {
                    double a = Math.PI * i / 36;
                    GL.Vertex3(size * Math.Cos(a), 0.0, size * Math.Sin(a));
                }
                GL.End();
                return;
            }
            DrawArc(size, 0.0f, 180.0f, 36, PrimitiveType.LineStrip);
            GL.Begin(PrimitiveType.Lines);
            GL.Vertex3(-size, 0.0f, 0.0f);
            GL.Vertex3(size, 0.0f, 0.0f);
            // Ticks run every 15° from 15° to 165°; 45°, 90° and 135° start at 0.8 of the radius
            // and the rest at 0.9, so those three are longer.
            for (int deg = 15; deg < 180; deg += 15)
            {
                double a = MathHelper.DegreesToRadians(deg);
                float len = (deg % 45 == 0) ? 0.8f : 0.9f;
                GL.Vertex3(size * len * Math.Cos(a), 0.0, size * len * Math.Sin(a));
                GL.Vertex3(size * Math.Cos(a), 0.0, size * Math.Sin(a));
            }
            GL.End();
        }

        // 原点から角度 angle（-Y 軸回り）の方向へ長さ size の線
        public void DrawProtoractorAngleLine(float size, float angle)
        {
            double a = MathHelper.DegreesToRadians(angle);
            GL.Begin(PrimitiveType.Lines);
            GL.Vertex3(0.0f, 0.0f, 0.0f);
            GL.Vertex3(size * Math.Cos(a), 0.0, size * Math.Sin(a));
            GL.End();
        }

        // 分度器オブジェクトの塗り（XY 平面、半径1の半円）
        public void DrawModelProtractor()
        {
            GL.Begin(PrimitiveType.TriangleFan);
            GL.Normal3(0.0f, 0.0f, 1.0f);
            GL.Vertex3(0.0f, 0.0f, 0.0f);
            for (int i = 0; i <= 36; i++)
            {
                double a = Math.PI * i / 36;
                GL.Vertex3(Math.Cos(a), Math.Sin(a), 0.0);
            }
            GL.End();
        }

        // テクスチャ付きのボタン板（XY 平面、幅 w・高さ h、中心原点）。枠を frame 色で描く
        public void DrawModelTextureBoard(float w, float h, int textureID, Color4 color, Color4 frame)
        {
            float x = w / 2, y = h / 2;
            GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, color);
            GL.Enable(EnableCap.Texture2D);
            GL.BindTexture(TextureTarget.Texture2D, textureID);
            GL.Begin(PrimitiveType.Quads);
            GL.Normal3(0.0f, 0.0f, 1.0f);
            GL.TexCoord2(0.0f, 1.0f); GL.Vertex3(-x, -y, 0.0f);
            GL.TexCoord2(1.0f, 1.0f); GL.Vertex3(x, -y, 0.0f);
            GL.TexCoord2(1.0f, 0.0f); GL.Vertex3(x, y, 0.0f);
            GL.TexCoord2(0.0f, 0.0f); GL.Vertex3(-x, y, 0.0f);
            GL.End();
            // The texture is unbound and disabled before the frame so the outline is drawn
            // untextured with the frame material.
            GL.BindTexture(TextureTarget.Texture2D, 0);
            GL.Disable(EnableCap.Texture2D);
            GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, frame);
            GL.Begin(PrimitiveType.LineLoop);
            // The frame sits at z = 0.001, just in front of the board face, so it is not lost in
            // the coplanar quad.
            GL.Vertex3(-x, -y, 0.001f); GL.Vertex3(x, -y, 0.001f); GL.Vertex3(x, y, 0.001f); GL.Vertex3(-x, y, 0.001f);
            GL.End();
        }

        /// <summary>
        /// ネジ本体。先端を原点に置き +Y 方向へ長さ ScrewLength、頭は ScrewInformation の寸法（mm）を使う。
        /// </summary>
        public void DrawScrew(_2xScrew screw)
        {
            int idx = screw.GetScrewDrawInformationIndex();
            // Column 0 is scaled by 1/1000 and halved to give the head radius, so a value of 8
            // gives 0.004; the head height is the larger of columns 1 and 2 scaled by 1/1000.
            float head = _2xScrew.ScrewInformation[idx, 0] / 2000f;
            float headH = Math.Max(_2xScrew.ScrewInformation[idx, 1], _2xScrew.ScrewInformation[idx, 2]) / 1000f;
            float shaft = screw.ScrewDiameter / 2;
            float len = screw.ScrewLength;
            // The pointed tip is three shaft radii long but never longer than the screw: with
            // shaft radius 0.002 and length 0.005 the tip is 0.005 and the shaft triangles have
            // zero height.
            float tip = Math.Min(shaft * 3, len);
            GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, screw.ScrewColor);
            int div = 16;
            GL.Begin(PrimitiveType.Triangles);
            for (int i = 0; i < div; i++)
            {
                double a0 = Math.PI * 2 * i / div, a1 = Math.PI * 2 * (i + 1) / div;
                Vector3 d0 = new Vector3((float)Math.Cos(a0), 0, (float)Math.Sin(a0)), d1 = new Vector3((float)Math.Cos(a1), 0, (float)Math.Sin(a1));
                // 先端の円錐
                GL.Normal3((d0 + d1).Normalized());
                // The bisector normal set above serves this segment's tip, shaft and head side; it
                // must be set each pass because the +Y top normal would otherwise carry into the
                // next segment.
                GL.Vertex3(0.0f, 0.0f, 0.0f); GL.Vertex3(d1 * shaft + Vector3.UnitY * tip); GL.Vertex3(d0 * shaft + Vector3.UnitY * tip);
                // 軸
                GL.Vertex3(d0 * shaft + Vector3.UnitY * tip); GL.Vertex3(d1 * shaft + Vector3.UnitY * tip); GL.Vertex3(d1 * shaft + Vector3.UnitY * len);
                GL.Vertex3(d0 * shaft + Vector3.UnitY * tip); GL.Vertex3(d1 * shaft + Vector3.UnitY * len); GL.Vertex3(d0 * shaft + Vector3.UnitY * len);
                // 頭の側面と上面
                GL.Vertex3(d0 * head + Vector3.UnitY * len); GL.Vertex3(d1 * head + Vector3.UnitY * len); GL.Vertex3(d1 * head + Vector3.UnitY * (len + headH));
                GL.Vertex3(d0 * head + Vector3.UnitY * len); GL.Vertex3(d1 * head + Vector3.UnitY * (len + headH)); GL.Vertex3(d0 * head + Vector3.UnitY * (len + headH));
                GL.Normal3(Vector3.UnitY);
                GL.Vertex3(Vector3.UnitY * (len + headH)); GL.Vertex3(d0 * head + Vector3.UnitY * (len + headH)); GL.Vertex3(d1 * head + Vector3.UnitY * (len + headH));
            }
            GL.End();
        }
    }
}
