/*
 * Turns closed outlines in the XY plane into a triangle list. Callers go through BeginPolygon,
 * then BeginContour, AddVertex and EndContour for each outline, then EndPolygon. EndPolygon counts
 * how many other contours enclose each contour's first vertex and treats even depths as outlines
 * and odd ones as holes. It makes outlines counter-clockwise and holes clockwise, splices each
 * hole into its enclosing outline, then ear-clips the result, appending index triples to Indices.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using OpenTK;

namespace caDiy3D
{
    /// <summary>
    /// XY 平面の輪郭（文字のアウトラインなど）を三角形に分割する。輪郭の内外は入れ子の深さで決め
    /// （偶数段が外形、奇数段が穴）、穴は外形へ橋渡ししてから耳切り法で分割する。
    /// Vertex は入力した全頂点、Indices は3つずつが1つの三角形（反時計回り）。
    /// </summary>
    public class _2xTesselator
    {
        private List<List<int>> m_Contours = new List<List<int>>();
        private List<int> m_Current;

        public IList<Vector4> Vertex { get; set; } = new List<Vector4>();
        public IList<int> Indices { get; set; } = new List<int>();

        public void BeginPolygon()
        {
            m_Contours.Clear();
            // Vertex and Indices are replaced with new lists rather than cleared, so lists a
            // caller took from a previous polygon keep their contents.
            Vertex = new List<Vector4>();
            Indices = new List<int>();
        }

        public void BeginContour()
        {
            m_Current = new List<int>();
        }

        public void AddVertex(Vector3 v)
        {
            // The index is taken before the add, so it equals the new vertex's position; vertices
            // of a contour that EndContour drops stay in Vertex but are never referenced.
            m_Current.Add(Vertex.Count);
            Vertex.Add(new Vector4(v, 1.0f));
        }

        public void EndContour()
        {
            if (m_Current != null && m_Current.Count >= 3)
            {
                m_Contours.Add(m_Current);
            }
            m_Current = null;
        }

        public void EndPolygon()
        {
            int n = m_Contours.Count;
            int[] depth = new int[n];
            for (int i = 0; i < n; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    // Depth is the number of other contours whose even-odd test contains this
                    // contour's first vertex; for an outline with one hole, the outline gets 0 and
                    // the hole gets 1.
                    if (i != j && Contains(m_Contours[j], P(m_Contours[i][0]))) depth[i]++;
                }
            }
            for (int i = 0; i < n; i++)
            {
                if (depth[i] % 2 != 0) continue;
                List<int> outer = Oriented(m_Contours[i], true);
                // この外形のすぐ内側にある穴（深さが1つ深く、この外形に含まれるもの）
                List<List<int>> holes = new List<List<int>>();
                for (int j = 0; j < n; j++)
                {
                    // Only holes exactly one level deeper and inside this outline belong to it; an
                    // island inside a hole has depth two and is triangulated as an outline of its
                    // own.
                    if (depth[j] == depth[i] + 1 && Contains(m_Contours[i], P(m_Contours[j][0])))
                    {
                        holes.Add(Oriented(m_Contours[j], false));
                    }
                }
                holes.Sort((a, b) => MaxX(b).CompareTo(MaxX(a)));
                foreach (List<int> hole in holes)
                {
                    outer = Bridge(outer, hole);
                }
                EarClip(outer);
            }
        }

        public void PrintVertices()
        {
            for (int i = 0; i < Vertex.Count; i++) Debug.WriteLine("v{0}: {1}", i, Vertex[i]);
        }

        public void PrintIndicies()
        {
            for (int i = 0; i + 2 < Indices.Count; i += 3) Debug.WriteLine("t{0}: {1} {2} {3}", i / 3, Indices[i], Indices[i + 1], Indices[i + 2]);
        }

        private Vector2 P(int index)
        {
            return new Vector2(Vertex[index].X, Vertex[index].Y);
        }

        private float Area(List<int> c)
        {
            float a = 0;
            for (int i = 0; i < c.Count; i++)
            {
                Vector2 p = P(c[i]), q = P(c[(i + 1) % c.Count]);
                a += p.X * q.Y - q.X * p.Y;
            }
            return a / 2;
        }

        private List<int> Oriented(List<int> c, bool ccw)
        {
            List<int> r = new List<int>(c);
            // The shoelace area is positive for counter-clockwise order with Y up, and a zero-area
            // contour counts as clockwise. Example: (0,0),(1,0),(1,1),(0,1) gives 1, so the order
            // is kept when ccw is true.
            if ((Area(r) > 0) != ccw) r.Reverse();
            return r;
        }

        private float MaxX(List<int> c)
        {
            float m = float.MinValue;
            foreach (int i in c) m = Math.Max(m, Vertex[i].X);
            return m;
        }

        private bool Contains(List<int> c, Vector2 p)
        {
            bool inside = false;
            for (int i = 0, j = c.Count - 1; i < c.Count; j = i++)
            {
                Vector2 a = P(c[i]), b = P(c[j]);
                // Even-odd ray test: the ray runs rightward from p and toggles inside at each edge
                // that straddles p.Y and meets it; the straddle check keeps b.Y - a.Y nonzero.
                if (((a.Y > p.Y) != (b.Y > p.Y)) && (p.X < (b.X - a.X) * (p.Y - a.Y) / (b.Y - a.Y) + a.X)) inside = !inside;
            }
            return inside;
        }

        private static float Cross(Vector2 o, Vector2 a, Vector2 b)
        {
            return (a.X - o.X) * (b.Y - o.Y) - (a.Y - o.Y) * (b.X - o.X);
        }

        private static bool SegmentsCross(Vector2 a, Vector2 b, Vector2 c, Vector2 d)
        {
            float d1 = Cross(c, d, a), d2 = Cross(c, d, b), d3 = Cross(a, b, c), d4 = Cross(a, b, d);
            // Only proper crossings count; touching at an end point or collinear overlap returns
            // false, so edges that meet at a bridge's own end points do not block that bridge.
            return ((d1 > 0 && d2 < 0) || (d1 < 0 && d2 > 0)) && ((d3 > 0 && d4 < 0) || (d3 < 0 && d4 > 0));
        }

        /// <summary>
        /// 穴の最も右の頂点から、どの辺とも交わらずに見える外形の最寄り頂点へ往復の辺を張って1つの輪郭にする。
        /// </summary>
        private List<int> Bridge(List<int> outer, List<int> hole)
        {
            int h = 0;
            for (int i = 1; i < hole.Count; i++) if (Vertex[hole[i]].X > Vertex[hole[h]].X) h = i;
            Vector2 hp = P(hole[h]);
            int best = -1;
            float bestDist = float.MaxValue;
            for (int i = 0; i < outer.Count; i++)
            {
                Vector2 op = P(outer[i]);
                float dist = (op - hp).LengthSquared;
                // A candidate must be strictly closer than the best so far, and its segment to the
                // hole vertex must cross no edge of the outline or the hole.
                if (dist >= bestDist || !Visible(hp, op, outer) || !Visible(hp, op, hole)) continue;
                best = i;
                bestDist = dist;
            }
            if (best < 0) best = 0;
            List<int> r = new List<int>();
            r.AddRange(outer.GetRange(0, best + 1));
            // The hole is walked from h all the way round back to h, and outer[best] follows
            // again, so both bridge ends appear twice. Example: outline o0..o3, best 1,
            // three-point hole, h 2 gives o0 o1 h2 h0 h1 h2 o1 o2 o3.
            for (int k = 0; k <= hole.Count; k++) r.Add(hole[(h + k) % hole.Count]);
            r.AddRange(outer.GetRange(best, outer.Count - best));
            return r;
        }

        private bool Visible(Vector2 a, Vector2 b, List<int> c)
        {
            for (int i = 0; i < c.Count; i++)
            {
                if (SegmentsCross(a, b, P(c[i]), P(c[(i + 1) % c.Count]))) return false;
            }
            return true;
        }

        private void EarClip(List<int> poly)
        {
            List<int> r = new List<int>(poly);
            // Caps the loop at n squared steps so it ends even when no ear is found; if it runs
            // out with more than three vertices left, the remainder adds no triangle.
            int guard = r.Count * r.Count;
            int i = 0;
            while (r.Count > 3 && guard-- > 0)
            {
                int a = r[(i + r.Count - 1) % r.Count], b = r[i % r.Count], c = r[(i + 1) % r.Count];
                if (IsEar(a, b, c, r))
                {
                    Indices.Add(a); Indices.Add(b); Indices.Add(c);
                    r.RemoveAt(i % r.Count);
                }
                else
                {
                    i++;
                }
                i %= r.Count;
            }
            if (r.Count == 3)
            {
                Indices.Add(r[0]); Indices.Add(r[1]); Indices.Add(r[2]);
            }
        }

        private bool IsEar(int a, int b, int c, List<int> r)
        {
            Vector2 pa = P(a), pb = P(b), pc = P(c);
            // Rejects reflex or collinear corners, because on a counter-clockwise outline a convex
            // corner has a positive cross product.
            if (Cross(pa, pb, pc) <= 0) return false;
            foreach (int k in r)
            {
                if (k == a || k == b || k == c) continue;
                Vector2 p = P(k);
                // Points at the same position as a corner, such as the duplicated bridge ends, are
                // skipped so they do not block the ear.
                if (p == pa || p == pb || p == pc) continue;
                if (Cross(pa, pb, p) >= 0 && Cross(pb, pc, p) >= 0 && Cross(pc, pa, p) >= 0) return false;
            }
            return true;
        }
    }
}
