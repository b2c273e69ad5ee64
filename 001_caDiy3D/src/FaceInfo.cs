/*
 * Describes one polygon face of a mesh: how many corners it has, which vertex slots it uses for
 * filling and for line drawing, a texture flag with a rotation code, optional per-corner normals
 * and a face normal. The XML serializer skips every field and reads and writes a face only through
 * FacesStr, which packs all seven parts into one '#'-separated string and unpacks them again. The
 * copy constructor gives each copy its own arrays, while the two value constructors keep the
 * caller's index and line arrays. _2xStandardInportModel holds a list of these faces and
 * duplicates them with the copy constructor.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using OpenTK;
using System.Security.Policy;
using System.Xml.Serialization;

namespace caDiy3D
{
	/// <summary>
	/// @date 2017/5/29
	/// 
	/// n角形の各頂点情報 及び 面法線
	/// 頂点の情報は通常>
	/// テクスチャである ⇒ 
	/// 　テクスチャ方向 0:通常  1:90°transpose  2:180° 
    /// テクスチャではない ⇒ 個別マテリアル
	/// </summary>
	public class FaceInfo
	{
        [XmlIgnore]
        public int nVertex;											///<	角の数
        [XmlIgnore]
        public bool texture;										///<	テクスチャか
        [XmlIgnore]
        public int texture_dir;										///<	テクスチャ方向 0:通常  1:90°transpose  2:180°

        [XmlIgnore]
		public int[] indices;                                       ///<	格納されている頂点の参照番号
        [XmlIgnore]
        public int[] lines;                                         ///<	格納されている頂点の線描画参照番号

        [XmlIgnore]
        public Vector3[] VertexNormalize;                           ///<	頂点法線

        [XmlIgnore]
        public Vector3 FaceNormalize;                               ///<	面法線

        [XmlElement("FInfo")]
        public string FacesStr
        {
            get
            {
                string tmp = "";
                tmp += nVertex.ToString() + "#";
                tmp += texture.ToString() + "#";
                tmp += texture_dir.ToString() + "#";
                tmp += string.Join(",", indices) + "#";
                tmp += string.Join(",", lines) + "#";
                // A missing normal array is written as the word null, so the setter can restore it
                // as null rather than as an empty array.
                if (VertexNormalize == null)
                {
                    tmp += "null" + "#";
                }
                else
                {
                    string[] strarray = new string[VertexNormalize.Count()];
                    for (int i = 0; i < VertexNormalize.Count(); i++)
                    {
                        strarray[i] = VertexNormalize[i].X.ToString(CultureInfo.InvariantCulture) + "," + VertexNormalize[i].Y.ToString(CultureInfo.InvariantCulture) + "," + VertexNormalize[i].Z.ToString(CultureInfo.InvariantCulture);
                    }
                    tmp += string.Join("/", strarray) + "#";
                }
                // Numbers are written with a dot as the decimal mark whatever the culture, so the
                // ',' separators split them back the same way.
                tmp += FaceNormalize.X.ToString(CultureInfo.InvariantCulture) + "," + FaceNormalize.Y.ToString(CultureInfo.InvariantCulture) + "," + FaceNormalize.Z.ToString(CultureInfo.InvariantCulture);
                return tmp;
            }

            set
            {
                // Expects the seven parts in the order the getter writes them; the count, flag and
                // direction use TryParse and become 0 or false when a part does not parse, while
                // index and line numbers use int.Parse and throw instead.
                string[] tmp = value.Split('#');

                int.TryParse(tmp[0],out nVertex);
                bool.TryParse(tmp[1],out texture);
                int.TryParse(tmp[2],out texture_dir);

                string[] indicesStr = tmp[3].Split(',');
                // The arrays are sized from the text, not from nVertex, so a face read back has
                // exactly as many indices as were written.
                indices = new int[indicesStr.Count()];
                for (int i = 0; i < indices.Count(); i++)
                {
                    indices[i] = int.Parse(indicesStr[i]);
                }

                string[] linesStr = tmp[4].Split(',');
                lines = new int[linesStr.Count()];
                for (int i = 0; i < lines.Count(); i++)
                {
                    lines[i] = int.Parse(linesStr[i]);
                }

                // Matches the marker the getter writes for a null VertexNormalize.
                if (tmp[5] == "null")
                {
                    VertexNormalize = null;
                }
                else
                {
                    string[] VertexNormalizeStr = tmp[5].Split('/');
                    VertexNormalize = new Vector3[VertexNormalizeStr.Count()];
                    for (int i = 0; i < VertexNormalize.Count(); i++)
                    {
                        string[] VertexNormalizeStr2 = VertexNormalizeStr[i].Split(',');
                        // Parsing writes straight into the array element's fields; a component
                        // that fails to parse is left 0.
                        float.TryParse(VertexNormalizeStr2[0], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out VertexNormalize[i].X);
                        float.TryParse(VertexNormalizeStr2[1], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out VertexNormalize[i].Y);
                        float.TryParse(VertexNormalizeStr2[2], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out VertexNormalize[i].Z);
                    }
                }

                string[] FaceNormalizeStr = tmp[6].Split(',');
                float.TryParse(FaceNormalizeStr[0], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out FaceNormalize.X);
                float.TryParse(FaceNormalizeStr[1], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out FaceNormalize.Y);
                float.TryParse(FaceNormalizeStr[2], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out FaceNormalize.Z);
            }
        }

        /// <summary>
        /// Starts as an untextured face with four zeroed index and line slots, no vertex normals
        /// and nVertex 0.
        /// </summary>
        public FaceInfo()
		{
			indices = new int [4];
			texture = false;
			texture_dir = 0;
			lines = new int[4];
            VertexNormalize = null;
			nVertex = 0;
		}

		/// <summary>
		/// @date 2018/5/29
		/// 
		/// 単独変数利用のコピーコンストラクタである。
		/// 方法は参照型か参照型かでチェックしそれぞれ対応のコピー方法でデータ保持する。
		/// </summary>
		/// <param name="class FaceInfo info">コピー元データ</param>
		/// <returns></returns>
		public FaceInfo(FaceInfo info)
		{
			// Each array is rebuilt element by element, so the copy and its source share no index,
			// line or normal storage; FaceNormalize is a struct and is copied by assignment.
			indices = new int[info.indices.Count()];
			for (int i = 0; i < info.indices.Count(); i++){
				indices[i] = info.indices[i];
			}
			nVertex = info.nVertex;
			texture = info.texture;
			texture_dir = info.texture_dir;
			lines = new int[info.lines.Count()];
			for (int i = 0; i < info.lines.Count(); i++)
			{
				lines[i] = info.lines[i];
			}
            // A null normal array in the source leaves this copy's VertexNormalize null as well.
            if (info.VertexNormalize != null)
            {
                VertexNormalize = new Vector3[info.VertexNormalize.Count()];
                for (int i = 0; i < info.VertexNormalize.Count(); i++)
                {
                    VertexNormalize[i] = new Vector3(info.VertexNormalize[i]);
                }
            }
            FaceNormalize = info.FaceNormalize;
		}

		/// <summary>
		/// @date 2018/5/29
		/// 
		/// 各変数を渡してFaceInfoインスタンスを生成する
		/// </summary>
		/// <param name="int num">面を構成する点の数</param>
		/// <param name="int[] index">セットする点の配列</param>
		/// <param name="bool flag">テクスチャ有無</param>
		/// <param name="int dir">テクスチャ回転</param>
		public FaceInfo(int num, Int32[] index, bool flag, int dir, Int32[] line)
		{
			// The index and line arrays passed in are stored as they are, not copied, so a caller
			// that later changes them changes this face too; vertex normals start null.
			indices = new int[num];
			lines = new int[num];
			nVertex = num;
			indices = index;
			texture = flag;
			texture_dir = dir;
			lines = line;
            VertexNormalize = null;
        }

        // V12 Specular
        public FaceInfo(int num, Int32[] index, bool flag, int dir, Int32[] line, Vector3[] norm)
        {
            // norm must hold at least num vectors, each copied into a new array, while the index
            // and line arrays are kept by reference as in the constructor above.
            indices = new int[num];
            lines = new int[num];
            VertexNormalize = new Vector3[num];
            nVertex = num;
            indices = index;
            texture = flag;
            texture_dir = dir;
            lines = line;
            for (int i = 0; i < num; i++)
                VertexNormalize[i] = new Vector3(norm[i]);

        }

    }
}
