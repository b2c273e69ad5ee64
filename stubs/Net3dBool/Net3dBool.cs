// Stand-in for Net3dBool (boolean operations on triangle meshes; not served by NuGet in the form the program uses):
// Point3d, Color3f, Solid, BooleanModeller and the cancel flag. The booleans split the polygons of the two closed,
// outward-wound meshes against BSP trees of each other and keep the parts outside/inside.
using System;
using System.Collections.Generic;

namespace Net3dBool
{
    public class Point3d
    {
        public double x, y, z;

        public Point3d(double x, double y, double z) { this.x = x; this.y = y; this.z = z; }
    }

    public class Color3f
    {
        public double r, g, b;

        public Color3f(double r, double g, double b) { this.r = r; this.g = g; this.b = b; }
    }

    /// <summary>Set while a boolean runs to stop it; the operation then returns an empty solid.</summary>
    public static class global
    {
        public static bool cancel;
    }

    /// <summary>A triangle mesh: vertices, three indices per triangle (counter-clockwise seen from outside), a colour per vertex.</summary>
    public class Solid
    {
        readonly Point3d[] m_Vertices;
        readonly int[] m_Indices;
        readonly Color3f[] m_Colors;

        public Solid() : this(new Point3d[0], new int[0], new Color3f[0]) { }

        public Solid(Point3d[] vertices, int[] indices, Color3f[] colors)
        {
            m_Vertices = vertices ?? new Point3d[0];
            m_Indices = indices ?? new int[0];
            m_Colors = colors ?? new Color3f[0];
        }

        public int[] getIndices() { return (int[])m_Indices.Clone(); }

        public Point3d[] getVertices() { return (Point3d[])m_Vertices.Clone(); }

        internal Point3d[] Vertices { get { return m_Vertices; } }
        internal int[] Indices { get { return m_Indices; } }
        internal Color3f[] Colors { get { return m_Colors; } }
    }

    public class BooleanModeller
    {
        readonly List<Poly> m_PolysA, m_PolysB;
        readonly double m_Eps;

        public BooleanModeller(Solid solid1, Solid solid2)
        {
            // The plane tolerance follows the size of the models, so it suits any unit.
            double scale = 0;
            foreach (var s in new[] { solid1, solid2 })
                foreach (var p in s.Vertices)
                    scale = Math.Max(scale, Math.Max(Math.Abs(p.x), Math.Max(Math.Abs(p.y), Math.Abs(p.z))));
            m_Eps = Math.Max(scale, 1e-9) * 1e-6;
            m_PolysA = ToPolys(solid1);
            m_PolysB = ToPolys(solid2);
        }

        public Solid getUnion() { return Run(0); }

        /// <summary>solid1 minus solid2.</summary>
        public Solid getDifference() { return Run(1); }

        public Solid getIntersection() { return Run(2); }

        Solid Run(int mode)
        {
            try
            {
                var a = new Node(m_Eps, m_PolysA);
                var b = new Node(m_Eps, m_PolysB);
                if (mode == 1) a.Invert();
                if (mode == 2) { a.Invert(); b.ClipTo(a); b.Invert(); a.ClipTo(b); b.ClipTo(a); }
                else
                {
                    a.ClipTo(b); b.ClipTo(a); b.Invert(); b.ClipTo(a); b.Invert();
                }
                a.Build(b.AllPolygons());
                if (mode != 0) a.Invert();
                return ToSolid(a.AllPolygons());
            }
            catch (OperationCanceledException)
            {
                return new Solid();
            }
        }

        static List<Poly> ToPolys(Solid s)
        {
            var list = new List<Poly>();
            var v = s.Vertices;
            var idx = s.Indices;
            for (int i = 0; i + 2 < idx.Length; i += 3)
            {
                var pts = new List<Vec> { Vec.Of(v[idx[i]]), Vec.Of(v[idx[i + 1]]), Vec.Of(v[idx[i + 2]]) };
                Vec n = (pts[1] - pts[0]).Cross(pts[2] - pts[0]);
                double len = n.Length;
                if (len <= 0 || double.IsNaN(len)) continue;   // degenerate triangle
                n = n * (1 / len);
                var col = idx[i] < s.Colors.Length ? s.Colors[idx[i]] : null;
                list.Add(new Poly(pts, new Plane(n, n.Dot(pts[0])), col));
            }
            return list;
        }

        // Convex polygons are cut into fans; identical vertices are shared.
        static Solid ToSolid(List<Poly> polys)
        {
            var map = new Dictionary<(double, double, double), int>();
            var verts = new List<Point3d>();
            var cols = new List<Color3f>();
            var idx = new List<int>();
            foreach (var p in polys)
            {
                var ids = new int[p.Verts.Count];
                for (int i = 0; i < ids.Length; i++)
                {
                    var q = p.Verts[i];
                    if (!map.TryGetValue((q.X, q.Y, q.Z), out ids[i]))
                    {
                        ids[i] = verts.Count;
                        map.Add((q.X, q.Y, q.Z), ids[i]);
                        verts.Add(new Point3d(q.X, q.Y, q.Z));
                        cols.Add(p.Color);
                    }
                }
                for (int i = 1; i + 1 < ids.Length; i++)
                {
                    idx.Add(ids[0]); idx.Add(ids[i]); idx.Add(ids[i + 1]);
                }
            }
            return new Solid(verts.ToArray(), idx.ToArray(), cols.ToArray());
        }

        struct Vec
        {
            public readonly double X, Y, Z;
            public Vec(double x, double y, double z) { X = x; Y = y; Z = z; }
            public static Vec Of(Point3d p) { return new Vec(p.x, p.y, p.z); }
            public static Vec operator -(Vec a, Vec b) { return new Vec(a.X - b.X, a.Y - b.Y, a.Z - b.Z); }
            public static Vec operator +(Vec a, Vec b) { return new Vec(a.X + b.X, a.Y + b.Y, a.Z + b.Z); }
            public static Vec operator *(Vec a, double s) { return new Vec(a.X * s, a.Y * s, a.Z * s); }
            public double Dot(Vec b) { return X * b.X + Y * b.Y + Z * b.Z; }
            public Vec Cross(Vec b) { return new Vec(Y * b.Z - Z * b.Y, Z * b.X - X * b.Z, X * b.Y - Y * b.X); }
            public double Length { get { return Math.Sqrt(Dot(this)); } }
        }

        struct Plane
        {
            public readonly Vec N;
            public readonly double W;
            public Plane(Vec n, double w) { N = n; W = w; }
            public Plane Flipped() { return new Plane(N * -1, -W); }
        }

        // Immutable convex polygon lying in Plane.
        sealed class Poly
        {
            public readonly List<Vec> Verts;
            public readonly Plane Plane;
            public readonly Color3f Color;
            public Poly(List<Vec> verts, Plane plane, Color3f color) { Verts = verts; Plane = plane; Color = color; }

            public Poly Flipped()
            {
                var v = new List<Vec>(Verts);
                v.Reverse();
                return new Poly(v, Plane.Flipped(), Color);
            }
        }

        sealed class Node
        {
            const int Coplanar = 0, Front = 1, Back = 2, Spanning = 3;
            readonly double m_Eps;
            bool m_HasPlane;
            Plane m_Plane;
            Node m_Front, m_Back;
            List<Poly> m_Polys = new List<Poly>();

            public Node(double eps, List<Poly> polys) { m_Eps = eps; Build(polys); }

            static void CheckCancel()
            {
                if (global.cancel) throw new OperationCanceledException();
            }

            // Sorts p by the node's plane: coplanar ones by facing, spanning ones cut in two.
            void Split(Poly p, List<Poly> coFront, List<Poly> coBack, List<Poly> front, List<Poly> back)
            {
                int type = 0;
                var types = new int[p.Verts.Count];
                for (int i = 0; i < types.Length; i++)
                {
                    double t = m_Plane.N.Dot(p.Verts[i]) - m_Plane.W;
                    types[i] = t < -m_Eps ? Back : t > m_Eps ? Front : Coplanar;
                    type |= types[i];
                }
                if (type == Coplanar) (m_Plane.N.Dot(p.Plane.N) > 0 ? coFront : coBack).Add(p);
                else if (type == Front) front.Add(p);
                else if (type == Back) back.Add(p);
                else
                {
                    var f = new List<Vec>();
                    var b = new List<Vec>();
                    for (int i = 0; i < types.Length; i++)
                    {
                        int j = (i + 1) % types.Length;
                        Vec vi = p.Verts[i], vj = p.Verts[j];
                        if (types[i] != Back) f.Add(vi);
                        if (types[i] != Front) b.Add(vi);
                        if ((types[i] | types[j]) == Spanning)
                        {
                            double t = (m_Plane.W - m_Plane.N.Dot(vi)) / m_Plane.N.Dot(vj - vi);
                            var v = vi + (vj - vi) * t;
                            f.Add(v);
                            b.Add(v);
                        }
                    }
                    if (f.Count >= 3) front.Add(new Poly(f, p.Plane, p.Color));
                    if (b.Count >= 3) back.Add(new Poly(b, p.Plane, p.Color));
                }
            }

            List<Node> AllNodes()
            {
                var nodes = new List<Node> { this };
                for (int i = 0; i < nodes.Count; i++)
                {
                    if (nodes[i].m_Front != null) nodes.Add(nodes[i].m_Front);
                    if (nodes[i].m_Back != null) nodes.Add(nodes[i].m_Back);
                }
                return nodes;
            }

            public void Build(List<Poly> polys)
            {
                var stack = new Stack<KeyValuePair<Node, List<Poly>>>();
                stack.Push(new KeyValuePair<Node, List<Poly>>(this, polys));
                while (stack.Count > 0)
                {
                    CheckCancel();
                    var item = stack.Pop();
                    Node n = item.Key;
                    if (item.Value.Count == 0) continue;
                    if (!n.m_HasPlane) { n.m_Plane = item.Value[0].Plane; n.m_HasPlane = true; }
                    var f = new List<Poly>();
                    var b = new List<Poly>();
                    foreach (var p in item.Value) n.Split(p, n.m_Polys, n.m_Polys, f, b);
                    if (f.Count > 0)
                    {
                        if (n.m_Front == null) n.m_Front = new Node(m_Eps, new List<Poly>());
                        stack.Push(new KeyValuePair<Node, List<Poly>>(n.m_Front, f));
                    }
                    if (b.Count > 0)
                    {
                        if (n.m_Back == null) n.m_Back = new Node(m_Eps, new List<Poly>());
                        stack.Push(new KeyValuePair<Node, List<Poly>>(n.m_Back, b));
                    }
                }
            }

            // Turns the solid inside out.
            public void Invert()
            {
                foreach (var n in AllNodes())
                {
                    CheckCancel();
                    n.m_Polys = n.m_Polys.ConvertAll(p => p.Flipped());
                    n.m_Plane = n.m_Plane.Flipped();
                    var t = n.m_Front; n.m_Front = n.m_Back; n.m_Back = t;
                }
            }

            // The parts of polys outside the solid of this tree.
            List<Poly> ClipPolygons(List<Poly> polys)
            {
                var result = new List<Poly>();
                var stack = new Stack<KeyValuePair<Node, List<Poly>>>();
                stack.Push(new KeyValuePair<Node, List<Poly>>(this, polys));
                while (stack.Count > 0)
                {
                    CheckCancel();
                    var item = stack.Pop();
                    Node n = item.Key;
                    if (!n.m_HasPlane) { result.AddRange(item.Value); continue; }
                    var f = new List<Poly>();
                    var b = new List<Poly>();
                    foreach (var p in item.Value) n.Split(p, f, b, f, b);
                    if (n.m_Front != null) stack.Push(new KeyValuePair<Node, List<Poly>>(n.m_Front, f));
                    else result.AddRange(f);
                    if (n.m_Back != null) stack.Push(new KeyValuePair<Node, List<Poly>>(n.m_Back, b));
                }
                return result;
            }

            // Removes from this tree every polygon inside the solid of other.
            public void ClipTo(Node other)
            {
                foreach (var n in AllNodes()) n.m_Polys = other.ClipPolygons(n.m_Polys);
            }

            public List<Poly> AllPolygons()
            {
                var list = new List<Poly>();
                foreach (var n in AllNodes()) list.AddRange(n.m_Polys);
                return list;
            }
        }
    }
}
