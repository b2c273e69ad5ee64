/*
 * Builds and keeps up to date the local mesh of a board-like part. Eight corners come from a
 * divisor table and are bent onto the end cut planes by CutVertex; when any corner is rounded, an
 * outline extruded along Y is used instead. makeShape is the central rebuild: it refreshes
 * m_Vertex/m_FaceInfo (the cut box), then the drawn mesh in
 * m_ArrayRoundVertex/m_ListRoundFaceInfo, the display list, surface area, AABB and OBB. The cut,
 * rounding and committed resize setters rebuild through it when they accept a value, while resize
 * previews touch only m_SnapSize, m_SnapVector and the OBB. Area, volume, AABB and the Net3dBool
 * export read the drawn mesh and fall back to the box arrays when it is null, which
 * SetPolygonFaceInfo arranges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OpenTK;

namespace caDiy3D
{
    /// <summary>
    /// 形状：直方体の頂点と面、カット、四隅の丸め、寸法変更、世界座標、OBB、面積、重量と価格
    /// </summary>
    public partial class _2xObject
    {
        // 直方体の面（FaceIndex の順：前 後 上 下 右 左）
        private static readonly int[][] BoxFaces =
        {
            new int[] { 0, 1, 2, 3 }, new int[] { 4, 7, 6, 5 }, new int[] { 0, 4, 5, 1 },
            new int[] { 2, 6, 7, 3 }, new int[] { 3, 7, 4, 0 }, new int[] { 1, 5, 6, 2 },
        };
        /// <summary>
        /// Each rounded corner contributes ROUND_DIV + 1 outline points, so 8 gives 9 points per
        /// corner and 36 for a plate with all four corners rounded.
        /// </summary>
        private const int ROUND_DIV = 8;        // 丸め 1 か所の分割数

        //--------------------------------------------------------------------------------
        // 直方体
        //--------------------------------------------------------------------------------
        /// <summary>
        /// 頂点ごとに各辺を割る値。0-7 は角（+X+Y+Z から時計回り、前面 +Z → 背面）、
        /// 8-19 は辺の中点、20-25 は面の中心、26-33 は角の写し。∞ で割ると 0 になる。
        /// </summary>
        public virtual void FillSizeTable(out float[,] table)
        {
            // Dividing a size by infinity yields 0, which puts a point on that axis's centre
            // plane; ±2 gives ±half the size, e.g. Size.X = 600 gives 300 or -300.
            float I = float.PositiveInfinity;
            // Rows 26-33 repeat rows 0-7; the methods here read only rows 0-7.
            table = new float[34, 3]
            {
                {  2,  2,  2 }, { -2,  2,  2 }, { -2, -2,  2 }, {  2, -2,  2 },
                {  2,  2, -2 }, { -2,  2, -2 }, { -2, -2, -2 }, {  2, -2, -2 },
                {  I,  2,  2 }, { -2,  I,  2 }, {  I, -2,  2 }, {  2,  I,  2 },
                {  I,  2, -2 }, { -2,  I, -2 }, {  I, -2, -2 }, {  2,  I, -2 },
                {  2,  2,  I }, { -2,  2,  I }, { -2, -2,  I }, {  2, -2,  I },
                {  I,  I,  2 }, {  I,  I, -2 }, {  I,  2,  I }, {  I, -2,  I }, {  2,  I,  I }, { -2,  I,  I },
                {  2,  2,  2 }, { -2,  2,  2 }, { -2, -2,  2 }, {  2, -2,  2 },
                {  2,  2, -2 }, { -2,  2, -2 }, { -2, -2, -2 }, {  2, -2, -2 },
            };
        }

        /// <summary>
        /// 角 8 点（カット済み）を Vertexes に、6 面を m_FaceInfo に作る。表示リストは作らない。
        /// </summary>
        public virtual void SetSquareVertex(Vector3 Size, ref Vector3[] Vertexes)
        {
            float[,] table;
            FillSizeTable(out table);
            Vertexes = new Vector3[8];
            for (int i = 0; i < 8; i++)
            {
                // Each table corner is bent onto the end cut planes before it is stored, so after
                // this call m_Vertex holds the cut corners rather than the plain box.
                Vertexes[i] = CutVertex(new Vector3(Size.X / table[i, 0], Size.Y / table[i, 1], Size.Z / table[i, 2]), Size);
            }
            m_FaceInfo = new List<FaceInfo>();
            foreach (int[] face in BoxFaces)
            {
                // The index row is cloned so the FaceInfo does not reference the shared static
                // BoxFaces row; all four edge values are 1.
                FaceInfo info = new FaceInfo(4, (int[])face.Clone(), true, 0, new int[] { 1, 1, 1, 1 });
                // The normal comes from the cut corners, so a cut end face gets a tilted normal.
                info.FaceNormalize = _2xMath.GetNormal(Vertexes[face[0]], Vertexes[face[1]], Vertexes[face[2]], Vertexes[face[3]]);
                m_FaceInfo.Add(info);
            }
        }

        /// <summary>
        /// 形状を作り直す：角とカット、丸めがあれば丸めたメッシュ、表示リスト、面積と AABB、OBB
        /// </summary>
        public virtual void makeShape()
        {
            // The box is built first even when rounding is used, because m_Vertex and m_FaceInfo
            // are read by the world-vertex, face-polygon and size-handle methods.
            SetSquareVertex(m_Size, ref m_Vertex);
            List<Vector3> vertexes = new List<Vector3>();
            List<FaceInfo> faces = new List<FaceInfo>();
            // Any corner radius above zero switches the whole plate to the extruded-outline mesh.
            if (m_RoundSizes.Any(r => r > 0.0f))
            {
                CreateRoundPolygon(m_Size, ref vertexes, ref faces);
            }
            else
            {
                vertexes.AddRange(m_Vertex);
                // Faces are copied and their normals set again, so SetTextureDir below changes
                // only the copies and not the FaceInfo objects in m_FaceInfo.
                faces.AddRange(m_FaceInfo.Select(f => new FaceInfo(f) { FaceNormalize = f.FaceNormalize }));
            }
            SetTextureDir(ref vertexes, ref faces);
            m_ArrayRoundVertex = vertexes.ToArray();
            // The drawn mesh is stored before SetSurfaceArea_AABB, which reads these fields first
            // and falls back to the box only when they are null.
            m_ListRoundFaceInfo = faces;
            CreateDisplayList();
            SetSurfaceArea_AABB(true, true);
            // The OBB is built from m_Size, location and rotation, not from the mesh, so cuts and
            // rounding do not shrink it.
            SetOBB();
        }

        /// <summary>
        /// 形状の再計算（プレビューの後など）
        /// </summary>
        public virtual void ResetShapeExec()
        {
            // Zeroing the preview size and offset discards a pending SetVirtualLength preview
            // before the mesh and OBB are rebuilt from the stored size.
            m_SnapSize = new Vector3();
            m_SnapVector = new Vector3();
            makeShape();
        }

        //--------------------------------------------------------------------------------
        // カット
        //--------------------------------------------------------------------------------
        /// <summary>
        /// side 0 は Z の両端、side 1 は X の両端。type の Y は横（X または Z）方向の傾き、
        /// XZ は厚み（Y）方向の傾き、Plus は + 側の端、Minus は - 側の端。
        /// 角度は反対側の端のカットに届かないよう制限し、同じ端のもう一方の種類は 0 に戻す。
        /// </summary>
        public virtual void SetCutAngle(int side, CutType type, float angle)
        {
            // Only sides 0 and 1 exist; any other value leaves every angle and the mesh unchanged.
            if (side < 0 || side > 1)
            {
                return;
            }
            // length is the dimension the cut eats into; across is the dimension the tilt spans:
            // the other horizontal size for Y types, the thickness Y otherwise.
            float length = (side == 0) ? m_Size.Z : m_Size.X;
            float across = (type == CutType.eCutPlusY || type == CutType.eCutMinusY) ? ((side == 0) ? m_Size.X : m_Size.Z) : m_Size.Y;
            // 反対側の端ですでに使われている長さ
            int other = side * 4 + ((type == CutType.eCutPlusY || type == CutType.eCutPlusXZ) ? 2 : 0);
            // used is the larger run already cut at the opposite end, from its sideways angle over
            // the horizontal width or its thickness angle over Y.
            float used = Math.Max(((side == 0) ? m_Size.X : m_Size.Z) * (float)Math.Tan(Math.Abs(m_CutAngles[other]) * Math.PI / 180.0),
                                  m_Size.Y * (float)Math.Tan(Math.Abs(m_CutAngles[other + 1]) * Math.PI / 180.0));
            // Example: side 0 with Z = 900, across = 300 and no cut at the other end gives
            // atan(900/300) = 71.565°, minus the 0.01 margin → 71.555°.
            float maxAngle = (float)(Math.Atan((length - used) / across) * 180.0 / Math.PI) - 0.01f;
            if (Math.Abs(angle) > maxAngle)
            {
                // The sign is kept: a requested -80° in that example becomes -71.555°.
                angle = (angle > 0.0f) ? maxAngle : -maxAngle;
            }
            // pair is the other kind of cut on the same end (sideways ↔ thickness), the
            // neighbouring enum value; it is zeroed because CutRun honours only one of the two.
            int pair = (type == CutType.eCutPlusY || type == CutType.eCutMinusY) ? (int)type + 1 : (int)type - 1;
            m_CutAngles[side * 4 + (int)type] = angle;
            m_CutAngles[side * 4 + pair] = 0.0f;
            makeShape();
        }

        public virtual float GetCutAngle(int side, CutType type)
        {
            // Callers must pass side 0 or 1; the slot is side * 4 + type, as written by
            // SetCutAngle.
            return m_CutAngles[side * 4 + (int)type];
        }

        /// <summary>
        /// 端の面をカット面に合わせる。端と端の間は比例で寄せる（直方体の角はカット面上に乗る）。
        /// </summary>
        private Vector3 CutVertex(Vector3 v, Vector3 size)
        {
            // v.Z is remapped linearly from [-Z, Z] to [back, front] and v.X from [-X, X] to
            // [left, right], each plane evaluated at this vertex's own position, so interior
            // points such as fan centres move proportionally.
            float X = size.X / 2.0f, Y = size.Y / 2.0f, Z = size.Z / 2.0f;
            float front = Z - CutRun(m_CutAngles[0], m_CutAngles[1], v.X, X, v.Y, Y);
            // The back and left ends pass -v.Y, so a positive thickness angle tilts them mirrored
            // relative to the front and right ends.
            float back = -Z + CutRun(m_CutAngles[2], m_CutAngles[3], v.X, X, -v.Y, Y);
            float right = X - CutRun(m_CutAngles[4], m_CutAngles[5], v.Z, Z, v.Y, Y);
            float left = -X + CutRun(m_CutAngles[6], m_CutAngles[7], v.Z, Z, -v.Y, Y);
            Vector3 ret = v;
            // A zero size on an axis skips that remap, avoiding a division by zero; the coordinate
            // then stays as given.
            if (size.Z > 0.0f)
            {
                // Example: Z = 450, back = -450, front = 300: v.Z = 450 → 300, v.Z = 0 → -75, v.Z
                // = -450 → -450.
                ret.Z = back + (v.Z + Z) / size.Z * (front - back);
            }
            if (size.X > 0.0f)
            {
                ret.X = left + (v.X + X) / size.X * (right - left);
            }
            return ret;
        }

        // 端から削られる長さ（横方向 a、厚み方向 b の角度、度）
        private static float CutRun(float a, float b, float pos, float half, float posY, float halfY)
        {
            // A sideways angle takes precedence; b is used only when a is exactly 0, which
            // SetCutAngle keeps true by zeroing the pair.
            if (a != 0.0f)
            {
                float t = (float)Math.Tan(Math.Abs(a) * Math.PI / 180.0);
                // For a > 0 the run grows from 0 at pos = -half to 2·half·tan(a) at pos = +half; a
                // = 45°, half = 150 gives 0 and 300. For a < 0 it is mirrored.
                return ((a > 0.0f) ? (pos + half) : (half - pos)) * t;
            }
            if (b != 0.0f)
            {
                float t = (float)Math.Tan(Math.Abs(b) * Math.PI / 180.0);
                // Thickness cuts work the same way along Y: b > 0 removes most at posY = -halfY, b
                // < 0 most at +halfY.
                return ((b > 0.0f) ? (halfY - posY) : (posY + halfY)) * t;
            }
            return 0.0f;
        }

        //--------------------------------------------------------------------------------
        // 丸め
        //--------------------------------------------------------------------------------
        /// <summary>
        /// 四隅（0:+X+Z 1:-X+Z 2:-X-Z 3:+X-Z）の丸め。隣の丸めと合わせて辺を超える値は無視する。
        /// </summary>
        public virtual void SetRoundSize(int position, float size)
        {
            // Out-of-range corners and negative radii are ignored silently; 0 is accepted and
            // removes the rounding.
            if (position < 0 || position > 3 || size < 0.0f)
            {
                return;
            }
            // position ^ 1 is the neighbour along X on the same Z edge (0↔1, 2↔3), and 3 -
            // position is the neighbour along Z on the same X edge (0↔3, 1↔2).
            float alongX = size + m_RoundSizes[position ^ 1];
            float alongZ = size + m_RoundSizes[3 - position];
            // Example: X = 600 with corner 1 at 250; setting corner 0 to 400 gives 650 > 600, so
            // the call returns without change.
            if (alongX > m_Size.X || alongZ > m_Size.Z)
            {
                return;
            }
            m_RoundSizes[position] = size;
            SetRound(m_Size);
        }

        public virtual float GetRoundSize(int position)
        {
            // No range check; position must be 0-3.
            return m_RoundSizes[position];
        }

        /// <summary>
        /// 丸めの種類 0:外丸め（R） 1:内丸め（えぐり）
        /// </summary>
        public virtual void SetRoundMode(int position, int type)
        {
            // Any value other than 0 builds the concave form, since the builders test only for 0;
            // position is not range-checked.
            m_RoundModes[position] = type;
            SetRound(m_Size);
        }

        public virtual void SetRound(Vector3 Size)
        {
            // Rebuilds everything from the stored m_Size, cut angles and rounding via makeShape.
            makeShape();
        }

        /// <summary>
        /// 四隅を丸めた板（XZ の外形を Y 方向に押し出す）。カットも掛ける。
        /// </summary>
        private void CreateRoundPolygon(Vector3 Size, ref List<Vector3> vertexes, ref List<FaceInfo> faces)
        {
            // Corners are visited in order 0..3 (+X+Z, -X+Z, -X-Z, +X-Z), so sx and sz give each
            // corner's signs and the outline goes once around the plate.
            float X = Size.X / 2.0f, Z = Size.Z / 2.0f;
            int[] sx = { 1, -1, -1, 1 };
            int[] sz = { 1, 1, -1, -1 };
            List<Vector2> outline = new List<Vector2>();
            List<bool> hard = new List<bool>();
            for (int c = 0; c < 4; c++)
            {
                float r = m_RoundSizes[c];
                // An unrounded corner contributes just its corner point, marked hard.
                if (r <= 0.0f)
                {
                    outline.Add(new Vector2(sx[c] * X, sz[c] * Z));
                    hard.Add(true);
                    continue;
                }
                for (int k = 0; k <= ROUND_DIV; k++)
                {
                    // Even corners sweep phi from 0 to 90° and odd corners from 90° to 0, so every
                    // arc runs in outline order: corner 0 from (X, Z - r) to (X - r, Z), corner 1
                    // from (-(X - r), Z) to (-X, Z - r).
                    int n = (c % 2 == 0) ? k : ROUND_DIV - k;
                    double phi = Math.PI / 2.0 * n / ROUND_DIV;
                    // Mode 0 centres the arc at (X - r, Z - r) for a convex fillet; other modes
                    // centre it on the corner itself, giving a concave cut-out with the same
                    // endpoints.
                    Vector2 p = (m_RoundModes[c] == 0)
                        ? new Vector2(sx[c] * (X - r + r * (float)Math.Cos(phi)), sz[c] * (Z - r + r * (float)Math.Sin(phi)))
                        : new Vector2(sx[c] * (X - r * (float)Math.Sin(phi)), sz[c] * (Z - r * (float)Math.Cos(phi)));
                    outline.Add(p);
                    // Only the arc endpoints are hard; the seven interior points are soft, which
                    // changes the edge value CreateExtrudedPolygon writes on the side quads.
                    hard.Add(k == 0 || k == ROUND_DIV);
                }
            }
            // With all four corners rounded the outline has 36 points, which extrude to 74
            // vertices and up to 108 faces.
            CreateExtrudedPolygon(Size, outline, hard, ref vertexes, ref faces);
        }

        /// <summary>
        /// 円柱（Z 方向、直径 X）。両端の角を丸める：0,1 は +Z 側、2,3 は -Z 側の丸め半径。
        /// </summary>
        public virtual void CreateRoundPolygonCylinder(Vector3 Size, ref List<Vector3> vertexes, ref List<FaceInfo> faces)
        {
            // 36 segments, one ring vertex every 10°.
            const int SEG = 36;
            // Only Size.X (diameter) and Size.Z (length) shape the cylinder; it lies along Z with
            // its rings in the XY plane.
            float R = Size.X / 2.0f, Z = Size.Z / 2.0f;
            // 断面の輪郭（半径, z）を +Z 端の中心側から -Z 端へ
            List<Vector2> profile = new List<Vector2>();
            List<bool> hard = new List<bool>();
            // The +Z end uses rounding slot 0 and the -Z end slot 2.
            AddEndProfile(profile, hard, R, Z, m_RoundSizes[0], m_RoundModes[0], 1);
            List<Vector2> backProfile = new List<Vector2>();
            List<bool> backHard = new List<bool>();
            AddEndProfile(backProfile, backHard, R, Z, m_RoundSizes[2], m_RoundModes[2], -1);
            // The back profile is built end-face first like the front one, then reversed so the
            // combined profile runs from the +Z end face through the body to the -Z end face.
            backProfile.Reverse();
            backHard.Reverse();
            profile.AddRange(backProfile);
            hard.AddRange(backHard);

            vertexes = new List<Vector3>();
            faces = new List<FaceInfo>();
            // Example: both ends unrounded gives 2 rings (72 vertices plus 2 centres); both
            // rounded gives 18 rings.
            int rings = profile.Count;
            for (int p = 0; p < rings; p++)
            {
                for (int s = 0; s < SEG; s++)
                {
                    double a = 2.0 * Math.PI * s / SEG;
                    // Ring p occupies vertices p*SEG to p*SEG + SEG - 1, which the face indices
                    // below rely on.
                    vertexes.Add(new Vector3(profile[p].X * (float)Math.Cos(a), profile[p].X * (float)Math.Sin(a), profile[p].Y));
                }
            }
            int front = vertexes.Count;
            // Cap centres sit on the axis at the first and last profile z, so a rounded end's cap
            // spans only the inner radius R - r.
            vertexes.Add(new Vector3(0, 0, profile[0].Y));
            int back = vertexes.Count;
            vertexes.Add(new Vector3(0, 0, profile[rings - 1].Y));
            for (int s = 0; s < SEG; s++)
            {
                int s1 = (s + 1) % SEG;
                // Cap triangles fan out from the centre; AddFace flips any whose normal points
                // against ±Z.
                AddFace(vertexes, faces, new int[] { front, s, s1 }, new int[] { 0, 1, 0 }, Vector3.UnitZ);
                int b = (rings - 1) * SEG;
                AddFace(vertexes, faces, new int[] { back, b + s1, b + s }, new int[] { 0, 1, 0 }, -Vector3.UnitZ);
                for (int p = 0; p < rings - 1; p++)
                {
                    int i0 = p * SEG + s, i1 = p * SEG + s1, i2 = (p + 1) * SEG + s1, i3 = (p + 1) * SEG + s;
                    Vector3 mid = (vertexes[i0] + vertexes[i2]) / 2.0f;
                    // The outward hint is the quad midpoint with z dropped, i.e. the radial
                    // direction; the third edge value is 1 when profile point p + 1 is hard, else
                    // 0.
                    AddFace(vertexes, faces, new int[] { i0, i3, i2, i1 }, new int[] { 0, 2, hard[p + 1] ? 1 : 0, 0 },
                            new Vector3(mid.X, mid.Y, 0.0f));
                }
            }
        }

        // 円柱の端の輪郭（半径, z）。dir=1 は +Z 端、-1 は -Z 端。端の中心側から胴へ並べる。
        private static void AddEndProfile(List<Vector2> profile, List<bool> hard, float R, float Z, float r, int mode, int dir)
        {
            // Without rounding the end is a single sharp point at full radius on the end plane.
            if (r <= 0.0f)
            {
                profile.Add(new Vector2(R, dir * Z));
                hard.Add(true);
                return;
            }
            for (int k = 0; k <= ROUND_DIV; k++)
            {
                double phi = Math.PI / 2.0 * k / ROUND_DIV;
                // Mode 0 runs from (R - r, dir·Z) on the end face to (R, dir·(Z - r)) on the body
                // as a convex arc; other modes join the same two points with an arc centred on the
                // corner (R, dir·Z).
                Vector2 p = (mode == 0)
                    ? new Vector2(R - r + r * (float)Math.Sin(phi), dir * (Z - r + r * (float)Math.Cos(phi)))
                    : new Vector2(R - r * (float)Math.Cos(phi), dir * (Z - r * (float)Math.Sin(phi)));
                profile.Add(p);
                hard.Add(k == 0 || k == ROUND_DIV);
            }
        }

        // XZ の外形を Y 方向に押し出す（上下の面は中心からの扇）。カットを掛ける。
        private void CreateExtrudedPolygon(Vector3 Size, List<Vector2> outline, List<bool> hard, ref List<Vector3> vertexes, ref List<FaceInfo> faces)
        {
            // Vertices are laid out as n top points (0..n-1 at +Y), n bottom points (n..2n-1 at
            // -Y), then the top and bottom centres.
            int n = outline.Count;
            float Y = Size.Y / 2.0f;
            vertexes = new List<Vector3>();
            faces = new List<FaceInfo>();
            foreach (Vector2 p in outline)
            {
                // Every point, centres included, goes through CutVertex, so end cuts apply to the
                // rounded plate too.
                vertexes.Add(CutVertex(new Vector3(p.X, Y, p.Y), Size));
            }
            foreach (Vector2 p in outline)
            {
                vertexes.Add(CutVertex(new Vector3(p.X, -Y, p.Y), Size));
            }
            int top = vertexes.Count;
            vertexes.Add(CutVertex(new Vector3(0, Y, 0), Size));
            int bottom = vertexes.Count;
            vertexes.Add(CutVertex(new Vector3(0, -Y, 0), Size));
            for (int i = 0; i < n; i++)
            {
                int j = (i + 1) % n;
                // Each outline edge i→j yields a top fan triangle, a bottom fan triangle and one
                // side quad; j wraps to 0 on the last edge.
                AddFace(vertexes, faces, new int[] { top, i, j }, new int[] { 0, 1, 0 }, Vector3.UnitY);
                AddFace(vertexes, faces, new int[] { bottom, n + j, n + i }, new int[] { 0, 1, 0 }, -Vector3.UnitY);
                Vector2 mid = (outline[i] + outline[j]) / 2.0f;
                // The side quad's outward hint is the edge midpoint in XZ; its fourth edge value
                // is 1 when point j is hard and 2 otherwise.
                AddFace(vertexes, faces, new int[] { i, n + i, n + j, j }, new int[] { 0, 0, 0, hard[j] ? 1 : 2 },
                        new Vector3(mid.X, 0.0f, mid.Y));
            }
        }

        // 面を加える。法線が outward と逆なら向きを反転する（lines[i] は indices[i]→indices[i+1] の辺）。
        private static void AddFace(List<Vector3> vertexes, List<FaceInfo> faces, int[] idx, int[] lines, Vector3 outward)
        {
            int n = idx.Length;
            Vector3 normal = (n == 4)
                ? _2xMath.GetNormal(vertexes[idx[0]], vertexes[idx[1]], vertexes[idx[2]], vertexes[idx[3]])
                : _2xMath.GetNormal(vertexes[idx[0]], vertexes[idx[1]], vertexes[idx[2]]);
            // A face whose normal comes back with NaN X is dropped, so the face count can be lower
            // than the loops suggest.
            if (float.IsNaN(normal.X))
            {
                // 潰れた面（丸めの端など）は加えない
                return;
            }
            // Winding is made to agree with the outward hint, so callers may pass indices in
            // either order.
            if (Vector3.Dot(normal, outward) < 0.0f)
            {
                int[] rIdx = new int[n];
                int[] rLines = new int[n];
                for (int j = 0; j < n; j++)
                {
                    rIdx[j] = idx[n - 1 - j];
                    // Reversing the indices also reverses each edge, so line values move too:
                    // reversed edge j is original edge n-2-j (mod n). Example n = 3, lines {0,1,0}
                    // → {1,0,0}.
                    rLines[j] = lines[((n - 2 - j) % n + n) % n];
                }
                idx = rIdx;
                lines = rLines;
                normal = -normal;
            }
            FaceInfo info = new FaceInfo(n, idx, true, 0, lines);
            info.FaceNormalize = normal;
            faces.Add(info);
        }

        /// <summary>
        /// 面の向きでテクスチャの向きを決める（0:Y面 1:X面 2:Z面 3:斜め）
        /// </summary>
        public virtual void SetTextureDir(ref List<Vector3> listVertex, ref List<FaceInfo> listFaceInfo)
        {
            foreach (FaceInfo info in listFaceInfo)
            {
                // Every face is marked textured, whatever its earlier flag.
                info.texture = true;
                Vector3 n = info.FaceNormalize;
                // X is tested first, then Y, then Z, each needing a component above 0.99; a cut
                // face with normal (0.707, 0, 0.707) falls through to 3.
                if (Math.Abs(n.X) > 0.99f)
                {
                    info.texture_dir = 1;
                }
                else if (Math.Abs(n.Y) > 0.99f)
                {
                    info.texture_dir = 0;
                }
                else if (Math.Abs(n.Z) > 0.99f)
                {
                    info.texture_dir = 2;
                }
                else
                {
                    info.texture_dir = 3;
                }
            }
        }

        //--------------------------------------------------------------------------------
        // 寸法変更
        //--------------------------------------------------------------------------------
        /// <summary>
        /// 寸法変更（確定）。mode 0/1:X の +/- 側、2/3:Z、4/5:Y。反対側の面は動かない。
        /// </summary>
        public virtual void SetLength(float length, int mode)
        {
            // Commits the resize, then clears the preview values and recalculates weight and price
            // from the new size.
            SetLengthExec(length, mode);
            m_SnapSize = new Vector3();
            m_SnapVector = new Vector3();
            SetWeightPrice();
        }

        /// <summary>
        /// 寸法変更のプレビュー。サイズと位置は変えず、SnapSize と SnapVector に入れる。
        /// </summary>
        public virtual void SetVirtualLength(float length, int mode)
        {
            SetVirtualLengthExec(length, mode);
        }

        public virtual void SetLengthExec(float length, int mode)
        {
            Vector3 move;
            // move is half the size change in local coordinates; rotating it into world space and
            // adding it to m_Location keeps the opposite face fixed.
            m_Size = ChangedSize(m_Size, length, mode, out move);
            m_Location += Vector3.TransformPosition(move, Matrix4.CreateFromQuaternion(m_Quaternion));
            makeShape();
        }

        public virtual void SetVirtualLengthExec(float length, int mode)
        {
            Vector3 move;
            m_SnapSize = ChangedSize(m_Size, length, mode, out move);
            // The preview offset is held in world space, so the OBB is placed at m_Location +
            // m_SnapVector while the mesh keeps its committed size.
            m_SnapVector = Vector3.TransformPosition(move, Matrix4.CreateFromQuaternion(m_Quaternion));
            m_Obb.Set(m_Location + m_SnapVector, m_Quaternion, m_SnapSize, true);
        }

        private static Vector3 ChangedSize(Vector3 size, float length, int mode, out Vector3 move)
        {
            // Lengths below 0.001, including zero and negatives, are raised to 0.001 so the size
            // stays positive.
            if (length < 0.001f)
            {
                length = 0.001f;
            }
            Vector3 ret = size;
            move = new Vector3();
            // Modes outside 0-5 change neither size nor position.
            switch (mode)
            {
                // Example: X 600 → 800 with mode 0 gives move.X = +100; the centre shifts 100 and
                // the +X face 200 while -X stays put. Mode 1 negates move, so -X moves out
                // instead.
                case 0: case 1: ret.X = length; move.X = (length - size.X) / 2.0f; break;
                case 2: case 3: ret.Z = length; move.Z = (length - size.Z) / 2.0f; break;
                case 4: case 5: ret.Y = length; move.Y = (length - size.Y) / 2.0f; break;
            }
            if (mode % 2 == 1)
            {
                move = -move;
            }
            return ret;
        }

        /// <summary>
        /// 寸法変更ハンドルの頂点（世界座標）。mode 1-6 は SetLength の mode+1 の面、
        /// no 0-3 は面の角、4-7 は辺の中点、8 は面の中心。roop 1 はカット前の直方体の面。
        /// </summary>
        public virtual Vector3 GetWorldSizeChangeVertex(int mode, int no, int roop, out bool result)
        {
            // Handle modes 1-6 map to Right, Left, Front, Back, Top, Bottom, i.e. SetLength modes
            // 0-5 shifted by one; slot 0 is never reached because mode 0 is rejected.
            int[] faceOfMode = { -1, (int)FaceIndex.Right, (int)FaceIndex.Left, (int)FaceIndex.Front, (int)FaceIndex.Back, (int)FaceIndex.Top, (int)FaceIndex.Bottom };
            result = false;
            // Out-of-range input returns the zero vector with result false, as does roop 1 (the
            // uncut box) when every cut angle is 0.
            if (mode < 1 || mode > 6 || no < 0 || no > 8 || (roop == 1 && m_CutAngles.All(a => a == 0.0f)))
            {
                return new Vector3();
            }
            Vector3[] box = m_Vertex;
            if (roop == 1)
            {
                float[,] table;
                FillSizeTable(out table);
                box = new Vector3[8];
                for (int i = 0; i < 8; i++)
                {
                    // Corners straight from the divisor table, without CutVertex.
                    box[i] = new Vector3(m_Size.X / table[i, 0], m_Size.Y / table[i, 1], m_Size.Z / table[i, 2]);
                }
            }
            int[] face = BoxFaces[faceOfMode[mode]];
            Vector3 v;
            if (no < 4)
            {
                v = box[face[no]];
            }
            else if (no < 8)
            {
                // Handles 4-7 are midpoints between consecutive face corners: no = 7 averages
                // corners 3 and 0.
                v = (box[face[no - 4]] + box[face[(no - 3) % 4]]) / 2.0f;
            }
            else
            {
                v = (box[face[0]] + box[face[1]] + box[face[2]] + box[face[3]]) / 4.0f;
            }
            result = true;
            return ToWorld(v);
        }

        public virtual void LocationMove(Vector3 vect)
        {
            // Only location and OBB change; the mesh is local and needs no rebuild.
            m_Location += vect;
            // 移動サンプル表示のずれは移動で使い切る
            m_SnapVector = new Vector3();
            SetOBB();
        }

        //--------------------------------------------------------------------------------
        // 頂点・面
        //--------------------------------------------------------------------------------
        protected Vector3 ToWorld(Vector3 v)
        {
            // Rotates about the local origin, then translates.
            return Vector3.TransformPosition(v, Matrix4.CreateFromQuaternion(m_Quaternion)) + m_Location;
        }

        /// <summary>
        /// 頂点 no の世界座標。範囲外は原点。
        /// </summary>
        public virtual Vector3 GetWorldVertex(int no)
        {
            // Reads m_Vertex, which holds the cut box corners after makeShape and the supplied
            // vertices after SetPolygonFaceInfo, not the rounded mesh.
            if (m_Vertex == null || no < 0 || no >= m_Vertex.Length)
            {
                return new Vector3();
            }
            return ToWorld(m_Vertex[no]);
        }

        /// <summary>
        /// 全頂点の世界座標を求めて保持する（WorldVertex で読む）
        /// </summary>
        public virtual void SetWorldVertex()
        {
            m_WorldVertex = new Vector3[VertexCount];
            for (int i = 0; i < m_WorldVertex.Length; i++)
            {
                m_WorldVertex[i] = GetWorldVertex(i);
            }
        }

        public virtual Vector3 WorldVertex(int no)
        {
            // The cache is rebuilt only when missing or when its length differs from VertexCount;
            // LocationMove does not clear it, so call SetWorldVertex after moving.
            if (m_WorldVertex == null || m_WorldVertex.Length != VertexCount)
            {
                SetWorldVertex();
            }
            return m_WorldVertex[no];
        }

        public virtual Vector3 GetWorldVertexMin(AxisType axis)
        {
            return WorldVertexExtreme(axis, -1.0f);
        }

        public virtual Vector3 GetWorldVertexMax(AxisType axis)
        {
            return WorldVertexExtreme(axis, 1.0f);
        }

        // 軸方向で一番端（sign=1 最大、-1 最小）の頂点
        private Vector3 WorldVertexExtreme(AxisType axis, float sign)
        {
            Vector3 ret = new Vector3();
            // sign flips the axis so one loop finds both extremes: the minimum is the largest
            // negated value. Ties keep the first vertex; with no vertices the zero vector is
            // returned.
            float best = float.NegativeInfinity;
            for (int i = 0; i < VertexCount; i++)
            {
                Vector3 v = GetWorldVertex(i);
                float value = sign * ((axis == AxisType.eAxisX) ? v.X : (axis == AxisType.eAxisY) ? v.Y : v.Z);
                if (value > best)
                {
                    best = value;
                    ret = v;
                }
            }
            return ret;
        }

        public virtual FaceInfo GetFace(int index)
        {
            // Indexes the cut-box faces (or those given to SetPolygonFaceInfo), not the rounded
            // mesh.
            return m_FaceInfo[index];
        }

        /// <summary>
        /// 面 face を扇に分けた三角形 no（世界座標）
        /// </summary>
        public virtual Polygon3 GetWorldFacePolygon(int face, int no)
        {
            FaceInfo info = m_FaceInfo[face];
            Polygon3 polygon = new Polygon3();
            // Triangle no of the fan from corner 0: for a quad, no = 0 gives corners 0,1,2 and no
            // = 1 gives 0,2,3.
            polygon.vertex[0] = ToWorld(m_Vertex[info.indices[0]]);
            polygon.vertex[1] = ToWorld(m_Vertex[info.indices[no + 1]]);
            polygon.vertex[2] = ToWorld(m_Vertex[info.indices[no + 2]]);
            return polygon;
        }

        /// <summary>
        /// 選択面（index 省略時はホットな面、OBB の面）の頂点（世界座標）。面が無ければ空。
        /// </summary>
        public virtual Vector3[] GetVerticesSelectFace(int index = -1)
        {
            if (index < 0)
            {
                // The hot face index is used directly as a BoxFaces row.
                index = (int)m_HotFaceIndex;
            }
            if (index < 0 || index >= BoxFaces.Length)
            {
                return new Vector3[0];
            }
            // Corners come from ObbVertex, so this is the uncut box face even when the mesh is cut
            // or rounded.
            Vector3[] box = ObbVertex();
            return BoxFaces[index].Select(i => ToWorld(box[i])).ToArray();
        }

        /// <summary>
        /// 面の面積（m²）
        /// </summary>
        public virtual float GetAreaSelectFace(FaceIndex index)
        {
            Vector3[] v = GetVerticesSelectFace((int)index);
            return PolygonArea(v);
        }

        private static float PolygonArea(IList<Vector3> v)
        {
            Vector3 sum = new Vector3();
            // Sums the fan triangles' cross products; half the length of the sum is the area of a
            // planar polygon. A 0.6 × 0.3 rectangle sums to length 0.36, area 0.18; fewer than 3
            // points give 0.
            for (int i = 1; i + 1 < v.Count; i++)
            {
                sum += Vector3.Cross(v[i] - v[0], v[i + 1] - v[0]);
            }
            return sum.Length / 2.0f;
        }

        /// <summary>
        /// 面の法線を +Y に向ける回転（テクスチャの向き合わせ用）
        /// </summary>
        public virtual Quaternion GetFaceQuaretnionInvert(FaceInfo info)
        {
            Vector3 n = info.FaceNormalize;
            // A zero normal, or one already within about 0.8° of +Y, returns default(Quaternion).
            if (n.LengthSquared == 0.0f || Vector3.Dot(n, Vector3.UnitY) > 0.9999f)
            {
                return default(Quaternion);
            }
            if (Vector3.Dot(n, Vector3.UnitY) < -0.9999f)
            {
                // Straight down needs a half turn, and the cross product would be zero there, so X
                // is used as the axis.
                return Quaternion.FromAxisAngle(Vector3.UnitX, (float)Math.PI);
            }
            Vector3 axis = Vector3.Cross(n, Vector3.UnitY);
            // The dot is clamped to [-1, 1] so Acos cannot get an out-of-range value. Example n =
            // (1,0,0): axis (0,0,1), angle 90°.
            float angle = (float)Math.Acos(Math.Max(-1.0f, Math.Min(1.0f, Vector3.Dot(n, Vector3.UnitY))));
            return Quaternion.FromAxisAngle(Vector3.Normalize(axis), angle);
        }

        /// <summary>
        /// 頂点と面を与えてこのオブジェクトの形にする（面積計算などに使う）
        /// </summary>
        public virtual void SetPolygonFaceInfo(List<Vector3> vertexes, List<FaceInfo> faces)
        {
            m_Vertex = vertexes.ToArray();
            m_FaceInfo = faces;
            // The world-vertex cache and drawn mesh are dropped so area, volume, outline and
            // Net3dBool export fall back to the new m_Vertex and m_FaceInfo through their ??
            // checks.
            m_WorldVertex = null;
            // 丸め込みの描画メッシュは元の形のもの。以後はこの頂点と面を使う
            m_ArrayRoundVertex = null;
            m_ListRoundFaceInfo = null;
        }

        /// <summary>
        /// 描画しているメッシュ（丸め込み）
        /// </summary>
        public virtual void GetOutlineFaceInfo(ref List<Vector3> VertexList, ref List<FaceInfo> FaceList)
        {
            // The lists are new, but the FaceInfo objects are shared with the stored mesh.
            VertexList = new List<Vector3>(m_ArrayRoundVertex ?? m_Vertex);
            FaceList = new List<FaceInfo>(m_ListRoundFaceInfo ?? m_FaceInfo);
        }

        /// <summary>
        /// 描画メッシュを頂点と面に置く
        /// </summary>
        public virtual void SetOutlineFaceInfo()
        {
            List<Vector3> vertexes = null;
            List<FaceInfo> faces = null;
            GetOutlineFaceInfo(ref vertexes, ref faces);
            // Makes the drawn mesh the base geometry: afterwards m_Vertex holds all mesh vertices
            // and the rounded fields are null.
            SetPolygonFaceInfo(vertexes, faces);
        }

        //--------------------------------------------------------------------------------
        // OBB・面積・AABB
        //--------------------------------------------------------------------------------
        public virtual void SetOBB()
        {
            // Uses m_Size, so the OBB is the uncut box.
            m_Obb.Set(m_Location, m_Quaternion, m_Size, true);
        }

        public virtual OBB GetOBB()
        {
            return m_Obb;
        }

        /// <summary>
        /// 表面積（外形面の全面）と、回転後の頂点の AABB（Location からの相対）
        /// </summary>
        public virtual void SetSurfaceArea_AABB(bool area = true, bool aabb = true)
        {
            Vector3[] vertexes = m_ArrayRoundVertex ?? m_Vertex;
            List<FaceInfo> faces = m_ListRoundFaceInfo ?? m_FaceInfo;
            if (vertexes == null || faces == null)
            {
                return;
            }
            if (area)
            {
                List<Vector3> outline = new List<Vector3>();
                List<FaceInfo> outlineFaces = new List<FaceInfo>();
                GetOutlineFaceInfo(ref outline, ref outlineFaces);
                // Sums every face of the drawn mesh, caps and side quads alike.
                m_SurfaceArea = outlineFaces.Sum(f => PolygonArea(f.indices.Select(i => outline[i]).ToList()));
            }
            if (aabb && vertexes.Length > 0)
            {
                Matrix4 m = Matrix4.CreateFromQuaternion(m_Quaternion);
                // Rotated without translation, so the box is relative to m_Location; a 0.6 × 0.3
                // plate turned 90° about Y gets X extents ±0.15.
                Vector3[] rotated = vertexes.Select(v => Vector3.TransformPosition(v, m)).ToArray();
                m_AABB_Min = new Vector3(rotated.Min(v => v.X), rotated.Min(v => v.Y), rotated.Min(v => v.Z));
                m_AABB_Max = new Vector3(rotated.Max(v => v.X), rotated.Max(v => v.Y), rotated.Max(v => v.Z));
            }
        }

        //--------------------------------------------------------------------------------
        // 重量・価格
        //--------------------------------------------------------------------------------
        /// <summary>
        /// 重量 = 体積(cm³) × 比重。価格は単価を定尺との比で割り当て 10 円未満切り捨て：
        /// 板は面積（X×Z）、それ以外は長さ（Z）の比。定尺が 0 なら単価のまま。
        /// </summary>
        public virtual void SetWeightPrice()
        {
            // GetVolume is in m³, so ×1,000,000 gives cm³: 0.9 × 0.018 × 0.3 → 4860, × 0.5 → 2430.
            // The volume includes cuts and rounding, but the price below uses m_Size.
            m_Weight = GetVolume() * 1000000.0f * m_SpecificGravity;
            bool board = (m_ModelType == ModelType.eModelTypePineBoard || m_ModelType == ModelType.eModelTypePlyWood);
            float standard = board ? m_StandardSize.X * m_StandardSize.Z : m_StandardSize.Z;
            float now = board ? m_Size.X * m_Size.Z : m_Size.Z;
            m_Price = (standard > 0.0f) ? m_UnitPrice * (now / standard) : m_UnitPrice;
            // Example: unit price 1000, standard 1.8 × 0.9 = 1.62, now 0.9 × 0.3 = 0.27 → 166.67 →
            // (int)16.667 × 10 = 160.
            m_Price = (int)(m_Price / 10) * 10;
        }

        /// <summary>
        /// 閉じたメッシュの体積（m³）
        /// </summary>
        protected float GetVolume()
        {
            Vector3[] vertexes = m_ArrayRoundVertex ?? m_Vertex;
            List<FaceInfo> faces = m_ListRoundFaceInfo ?? m_FaceInfo;
            if (vertexes == null || faces == null)
            {
                return 0.0f;
            }
            double volume = 0.0;
            foreach (FaceInfo f in faces)
            {
                for (int i = 1; i + 1 < f.indices.Length; i++)
                {
                    // Each fan triangle adds the signed volume of the tetrahedron it forms with
                    // the origin; for a closed, consistently wound mesh the sum is the enclosed
                    // volume, and Abs removes the sign set by the winding direction.
                    volume += Vector3.Dot(vertexes[f.indices[0]], Vector3.Cross(vertexes[f.indices[i]], vertexes[f.indices[i + 1]])) / 6.0;
                }
            }
            return (float)Math.Abs(volume);
        }

        /// <summary>
        /// ブーリアン結果の重量・価格：元の部材の比重と単価を、体積と定尺の比で割り当てる
        /// </summary>
        public virtual void SetBooleanModelWeight(_2xBoolean model)
        {
            // Volume is the box of model.Size, not the boolean mesh: 0.5 × 0.018 × 0.3 = 0.0027 m³
            // against a standard of 0.0054 gives half the unit price, truncated to 10.
            float volume = model.Size.X * model.Size.Y * model.Size.Z;
            float standard = m_StandardSize.X * m_StandardSize.Y * m_StandardSize.Z;
            model.Weight = volume * 1000000.0f * m_SpecificGravity;
            // When the standard volume is 0, the unit price is used without rounding.
            model.Price = (standard > 0.0f) ? (int)(m_UnitPrice * (volume / standard) / 10) * 10 : m_UnitPrice;
        }

        //--------------------------------------------------------------------------------
        // ブーリアン
        //--------------------------------------------------------------------------------
        /// <summary>
        /// 自分の座標系のまま Net3dBool の立体にする
        /// </summary>
        public virtual Net3dBool.Solid ConvertCadiyToNet3dBoolSolid()
        {
            // Vertices stay in this object's local frame.
            return ToSolid(v => v);
        }

        /// <summary>
        /// baseModel の座標系に移して Net3dBool の立体にする
        /// </summary>
        public virtual Net3dBool.Solid ConvertCadiyToNet3dBoolSolid(_2xObject baseModel)
        {
            Matrix4 inv = Matrix4.CreateFromQuaternion(Quaternion.Invert(baseModel.Quaternion));
            // Each vertex goes to world space, then into baseModel's frame by subtracting its
            // location and applying the inverse rotation, so both solids share one frame.
            return ToSolid(v => Vector3.TransformPosition(ToWorld(v) - baseModel.Location, inv));
        }

        private Net3dBool.Solid ToSolid(Func<Vector3, Vector3> transform)
        {
            Vector3[] vertexes = m_ArrayRoundVertex ?? m_Vertex;
            List<FaceInfo> faces = m_ListRoundFaceInfo ?? m_FaceInfo;
            // Uses the drawn mesh when present, otherwise the box arrays.
            Net3dBool.Point3d[] points = new Net3dBool.Point3d[vertexes.Length];
            Net3dBool.Color3f[] colors = new Net3dBool.Color3f[vertexes.Length];
            for (int i = 0; i < vertexes.Length; i++)
            {
                Vector3 v = transform(vertexes[i]);
                points[i] = new Net3dBool.Point3d(v.X, v.Y, v.Z);
                // Every vertex gets the same diffuse colour.
                colors[i] = new Net3dBool.Color3f(m_Diffuse.R, m_Diffuse.G, m_Diffuse.B);
            }
            List<int> indices = new List<int>();
            foreach (FaceInfo f in faces)
            {
                // Faces are split into fan triangles from index 0, the same split the area and
                // volume code uses.
                for (int i = 1; i + 1 < f.indices.Length; i++)
                {
                    indices.Add(f.indices[0]);
                    indices.Add(f.indices[i]);
                    indices.Add(f.indices[i + 1]);
                }
            }
            return new Net3dBool.Solid(points, indices.ToArray(), colors);
        }
    }
}
