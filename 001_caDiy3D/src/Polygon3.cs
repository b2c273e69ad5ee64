/*
 * Holds a triangle as three vertices and tests whether a point, ignoring Y, falls inside it;
 * Polygon3_DXF pairs such a triangle with a byte colour index.
 */
using System.Security.Cryptography;
using OpenTK;

namespace caDiy3D
{
	/// <summary>
	/// ターゲット三角形データ定義
	/// @date 2018/6/1
	/// </summary>
	public class Polygon3
	{
		public Vector3[] vertex;

		/// <summary>
		/// 
		/// 単独変数利用のコンストラクタ
		/// 内部処理としてに要素初期化している。
		/// 
		/// </summary>
		public Polygon3()
		{
			vertex = new Vector3[3];
		}

		/// <summary>
		/// Vector3 is a struct, so the copy's vertices are independent of c's.
		/// </summary>
		public Polygon3(Polygon3 c)
		{
			this.vertex = new Vector3[3];
			this.vertex[0] = c.vertex[0];
			this.vertex[1] = c.vertex[1];
			this.vertex[2] = c.vertex[2];
		}

		/// <summary>
		/// 
		/// 単独変数利用の正規化メソッド
		/// 内部処理としてに単独メソッドを呼び出し法線取得している。
		/// 
		/// </summary>
		public Vector3 normalize()
		{
			return _2xMath.GetNormal(vertex[0], vertex[1], vertex[2]);
		}

        #region IsHitPolygonXZメソッド

        /// <summary>
        /// 外積を利用し点がポリゴンの内外判定するメソッドである。
        /// </summary>
        /// <param name="p">判定対象の点座標（XZ)</param>
        /// <returns></returns>
        public bool IsHitPolygonXZ(Vector3 p)
        {
            // Y is dropped so the test runs in the XZ plane.
            Vector2 p1 = new Vector2(this.vertex[0].X, this.vertex[0].Z);
            Vector2 p2 = new Vector2(this.vertex[1].X, this.vertex[1].Z);
            Vector2 p3 = new Vector2(this.vertex[2].X, this.vertex[2].Z);
            Vector2 p4 = new Vector2(p.X, p.Z);

            Vector2 v12 = new Vector2(p2.X - p1.X, p2.Y - p1.Y);
            Vector2 v2s = new Vector2(p4.X - p2.X, p4.Y - p2.Y);

            Vector2 v23 = new Vector2(p3.X - p2.X, p3.Y - p2.Y);
            Vector2 v3s = new Vector2(p4.X - p3.X, p4.Y - p3.Y);

            Vector2 v31 = new Vector2(p1.X - p3.X, p1.Y - p3.Y);
            Vector2 v1s = new Vector2(p4.X - p1.X, p4.Y - p1.Y);

            // Each value is the 2D cross product of an edge with the vector from that edge's end
            // to the point; for triangle (0,0),(1,0),(0,1) and point (0.2,0.2) they are 0.2, 0.6
            // and 0.2, so the point is inside.
            double c1 = v12.X * v2s.Y - v12.Y * v2s.X;
            double c2 = v23.X * v3s.Y - v23.Y * v3s.X;
            double c3 = v31.X * v1s.Y - v31.Y * v1s.X;

            // Accepting all non-negative or all non-positive values handles either winding, and a
            // zero lets a point on an edge count as inside.
            if (c1 >= 0 && c2 >= 0 && c3 >= 0) return true;
            if (c1 <= 0 && c2 <= 0 && c3 <= 0) return true;

            return false;
        }

        #endregion
    }


	public class Polygon3_DXF
	{
		public Polygon3 Polygon;
		public byte ColorIndex;

		public Polygon3_DXF()
		{
			Polygon = new Polygon3();
			ColorIndex = 0;
		}

		public Polygon3_DXF(Polygon3_DXF p)
		{
			this.Polygon = new Polygon3(p.Polygon);
			this.ColorIndex = p.ColorIndex;
		}
	}
}
