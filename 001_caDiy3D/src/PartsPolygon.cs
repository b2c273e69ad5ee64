using OpenTK;
using System;
using System.Collections.Generic;
using System.Linq;

namespace caDiy3D
{
    /// <summary>
    /// 木取りパーツの外形（2D、単位 m）。原点はパーツの左上で、X は材の長さ方向、Y は幅方向。
    /// </summary>
    public class PartsPolygon
    {
        public List<Vector2> Vertexes { get; set; } = new List<Vector2>();

        /// <summary>
        /// モデルの見えている面を木取り面に投影した外形と、その大きさ（size）。
        /// 丸板は厚み方向（Z）から見て X を横・Y を縦に、それ以外は上（Y）から見て長さ Z を横・幅 X を縦にとる。
        /// rotate で縦横を入れ替え、reverseLR / reverseTB で左右・上下を反転する。
        /// </summary>
        public static List<PartsPolygon> FromObject(_2xObject model, bool round, bool rotate, bool reverseLR, bool reverseTB, out Vector2 size)
        {
            List<Vector3> vertexes = new List<Vector3>();
            List<FaceInfo> faces = new List<FaceInfo>();
            model.GetOutlineFaceInfo(ref vertexes, ref faces);

            List<PartsPolygon> polygons = new List<PartsPolygon>();
            size = new Vector2();
            // No outline gives an empty list and a zero size.
            if (vertexes == null || vertexes.Count == 0 || faces == null)
            {
                return polygons;
            }

            Vector3 view = round ? Vector3.UnitZ : Vector3.UnitY;
            List<Vector2> flat = vertexes.Select(v => round ? new Vector2(v.X, v.Y) : new Vector2(v.Z, v.X)).ToList();
            if (rotate)
            {
                flat = flat.Select(p => new Vector2(p.Y, p.X)).ToList();
            }
            // Shifting by the minimum puts the origin at the top-left: Z from -0.3 to 0.3 gives
            // size.X 0.6 and points from 0 to 0.6.
            Vector2 min = new Vector2(flat.Min(p => p.X), flat.Min(p => p.Y));
            size = new Vector2(flat.Max(p => p.X), flat.Max(p => p.Y)) - min;

            foreach (FaceInfo face in faces)
            {
                // 視線側を向いた面だけ（面の頂点の外積の和＝面積×2×法線）
                Vector3 normal = new Vector3();
                for (int i = 0; i < face.indices.Length; i++)
                {
                    normal += Vector3.Cross(vertexes[face.indices[i]], vertexes[face.indices[(i + 1) % face.indices.Length]]);
                }
                // The normal comes from the 3D points before rotate or mirroring, so those options
                // never change which faces are kept; faces seen edge-on or from behind are
                // dropped.
                if (Vector3.Dot(normal, view) <= 1e-9f)
                {
                    continue;
                }

                PartsPolygon polygon = new PartsPolygon();
                foreach (int index in face.indices)
                {
                    Vector2 p = flat[index] - min;
                    // Mirroring within size keeps points in 0..size; mirroring on exactly one axis
                    // reverses the vertex winding.
                    if (reverseLR)
                    {
                        p.X = size.X - p.X;
                    }
                    if (reverseTB)
                    {
                        p.Y = size.Y - p.Y;
                    }
                    polygon.Vertexes.Add(p);
                }
                polygons.Add(polygon);
            }
            return polygons;
        }

        /// <summary>
        /// 2 つの外形が（0.01mm の誤差で）同じ頂点の並びか
        /// </summary>
        public static bool SameShape(List<PartsPolygon> a, List<PartsPolygon> b)
        {
            if (a.Count != b.Count)
            {
                return false;
            }
            for (int i = 0; i < a.Count; i++)
            {
                if (a[i].Vertexes.Count != b[i].Vertexes.Count)
                {
                    return false;
                }
                for (int j = 0; j < a[i].Vertexes.Count; j++)
                {
                    // 0.00001 m is 0.01 mm. Vertices are compared in order, so the same outline
                    // starting at another vertex, or with faces in another order, counts as
                    // different.
                    if ((a[i].Vertexes[j] - b[i].Vertexes[j]).Length > 0.00001f)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
