/*
 * Extends _2xStandard for models defined by a polygon mesh: an array of vertex positions, a list
 * of FaceInfo faces and an array of snap vertices. The vertex arrays are skipped by the XML
 * serializer and travel as text through MeshVertexStr and SnapVertexStr, written as "x,y,z" groups
 * joined by '/', while the face list is serialized as FaceInfo elements, each carrying its own
 * FacesStr. The constructors build a model with empty arrays, copy one from a _2xBoolean, or copy
 * another import model, giving the new model its own vertex arrays and its own FaceInfo objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Globalization;
using OpenTK.Graphics;
using OpenTK;
using System.Xml.Serialization;

namespace caDiy3D
{
	/// <summary>
	/// @date 2018/6/1
	/// _2xStandardInportModel 定義拡張クラス定義
    /// 
	/// </summary>
	public class _2xStandardInportModel : _2xStandard
	{
		//多言語化対応で設定
		private string m_GenreName;
        private Vector3[] m_MeshVertex;
        private Vector3[] m_SnapVertex;
        private List<FaceInfo> m_MeshFaceInfo;

        public string GenreName             //  ジャンル名
		{
			get
			{
				return m_GenreName ;
			}
			set
			{
				// The value passed in is converted by CsvDealingLanguage.getGenre before storage;
				// the constructors write m_GenreName directly and skip that call.
				m_GenreName = CsvDealingLanguage.getGenre(value);
			}
		} 

        [XmlIgnore]
        public Vector3[] MeshVertex         //  メッシュ頂点
        {
            get
            {
                return m_MeshVertex;
            }
            set
            {
                m_MeshVertex = value;
            }
        }

        [XmlElement("MeshVertex")]
        public string MeshVertexStr        //  メッシュ頂点
        {
            get
            {
                string tmp = "";
                // A null or empty array is written as an empty string; otherwise two vertices
                // (0,0,0) and (1,0.5,2) give "0,0,0/1,0.5,2".
                if (m_MeshVertex != null && m_MeshVertex.Length != 0)
                {
                    string[] strarray = new string[m_MeshVertex.Length];
                    for (int i = 0; i < m_MeshVertex.Count(); i++)
                    {
                        strarray[i] = m_MeshVertex[i].X.ToString(CultureInfo.InvariantCulture) + "," + m_MeshVertex[i].Y.ToString(CultureInfo.InvariantCulture) + "," + m_MeshVertex[i].Z.ToString(CultureInfo.InvariantCulture);
                    }
                    tmp = string.Join("/", strarray);
                }
                return tmp;
            }

            set
            {
                // An empty string leaves the current array untouched; during XML reading that is
                // the empty array set by the parameterless constructor, which XmlSerializer runs
                // first.
                if(value == "")
                {
                    return;
                }
                string[] tmp = value.Split('/');
                m_MeshVertex = new Vector3[tmp.Count()];
                for (int i = 0; i < m_MeshVertex.Count(); i++)
                {
                    // Each group needs three comma-separated numbers in the invariant culture;
                    // float.Parse throws on any other text.
                    string[] tmp2 = tmp[i].Split(',');
                    m_MeshVertex[i].X = float.Parse(tmp2[0], CultureInfo.InvariantCulture);
                    m_MeshVertex[i].Y = float.Parse(tmp2[1], CultureInfo.InvariantCulture);
                    m_MeshVertex[i].Z = float.Parse(tmp2[2], CultureInfo.InvariantCulture);
                }
            }
        }

        [XmlIgnore]
        public Vector3[] SnapVertex         //  スナップ法線始点座標
        {
            get
            {
                return m_SnapVertex;
            }
            set
            {
                m_SnapVertex = value;
            }
        }

        [XmlElement("SnapVertex")]
        public string SnapVertexStr        //  スナップ法線始点座標
        {
            get
            {
                string tmp = "";
                // Same format as MeshVertexStr: null or empty writes an empty string, otherwise
                // "x,y,z" groups joined by '/'.
                if (m_SnapVertex != null && m_SnapVertex.Length != 0)
                {
                    string[] strarray = new string[m_SnapVertex.Length];
                    for (int i = 0; i < m_SnapVertex.Count(); i++)
                    {
                        strarray[i] = m_SnapVertex[i].X.ToString(CultureInfo.InvariantCulture) + "," + m_SnapVertex[i].Y.ToString(CultureInfo.InvariantCulture) + "," + m_SnapVertex[i].Z.ToString(CultureInfo.InvariantCulture);
                    }
                    tmp = string.Join("/", strarray);
                }
                return tmp;
            }

            set
            {
                // Empty text keeps the existing array, so a model read without snap data keeps the
                // empty array from the parameterless constructor.
                if (value == "")
                {
                    return;
                }
                string[] tmp = value.Split('/');
                m_SnapVertex = new Vector3[tmp.Count()];
                for (int i = 0; i < m_SnapVertex.Count(); i++)
                {
                    string[] tmp2 = tmp[i].Split(',');
                    m_SnapVertex[i].X = float.Parse(tmp2[0], CultureInfo.InvariantCulture);
                    m_SnapVertex[i].Y = float.Parse(tmp2[1], CultureInfo.InvariantCulture);
                    m_SnapVertex[i].Z = float.Parse(tmp2[2], CultureInfo.InvariantCulture);
                }
            }
        }

        [XmlElement("MeshFaceInfo")]
        public List<FaceInfo> MeshFaceInfo                //  定義面情報
        {
            get
            {
                return m_MeshFaceInfo;
            }
            set
            {
                m_MeshFaceInfo = value;
            }
        }

        /// <summary>
        /// 
        /// 単独変数利用の初期化メソッド
        /// 内部処理としてに各単一変数に初期化処理している。
        /// 
        /// </summary>
        public _2xStandardInportModel()
        {
            // StandardType is set before Text so the text conversion uses the polygon type; the
            // arrays and the face list start empty rather than null, which the string setters keep
            // when their input is empty.
            StandardType = StandardType.eStandardTypePolygon;
            Type = ModelType.eModelTypePolygon;
            Text = "";
            TextureNo = 0;
            SpecificGravity = 0.0f;
            Size = new Vector3();
            UnitPrice = 0.0f;
            ImagePath = "";
            ImageBase64 = "";
            m_Diffuse = new Color4();
            m_MeshVertex = new Vector3[0];
            m_MeshFaceInfo = new List<FaceInfo>();
            m_SnapVertex = new Vector3[0];
            Remarks = "";
            m_GenreName = "";
            ItemVisibled = true;
        }

        /// <summary>
        /// @date 2018/08/13
        /// ブーリアン形状のメッシュ情報からインポートモデルを生成する
        /// </summary>
        public _2xStandardInportModel(_2xBoolean model)
        {
            // StandardType is set before Text, so CommentText is converted for the polygon type
            // when it becomes Text.
            StandardType = StandardType.eStandardTypePolygon;
            Type = ModelType.eModelTypePolygon;
            Text = model.CommentText;
            TextureNo = model.TextureID;
            SpecificGravity = model.SpecificGravity;
            Specular = model.Specular;
            Remarks = model.Remarks;
            Size = model.Size;
            UnitPrice = model.UnitPrice;
            m_Diffuse = model.Diffuse;
            // Vector3 is a struct, so CopyTo gives this model independent vertex values; each face
            // is rebuilt with the FaceInfo copy constructor.
            m_MeshVertex = new Vector3[model.MeshVertex.Count()];
            model.MeshVertex.CopyTo(m_MeshVertex,0);
            m_MeshFaceInfo = new List<FaceInfo>();
            foreach(var face in model.MeshFaceInfo)
            {
                m_MeshFaceInfo.Add(new FaceInfo(face));
            }

            // A null snap array on the source leaves m_SnapVertex null here instead of empty; the
            // string getter treats both as no data.
            if(model.SnapVertex != null)
            {
                m_SnapVertex = new Vector3[model.SnapVertex.Count()];
                model.SnapVertex.CopyTo(m_SnapVertex,0);
            }
            m_GenreName = "";
            ItemVisibled = true;
        }

        /// <summary>
        /// 
        /// 単独変数利用のコピーコンストラクタ
        /// 内部処理として直接処理している。
        /// 
        /// </summary>
        public _2xStandardInportModel(_2xStandardInportModel standard)
        {
            StandardType = standard.StandardType;
            Type = standard.Type;
            Text = standard.Text;
            TextureNo = standard.TextureNo;
            SpecificGravity = standard.SpecificGravity;
            Remarks = standard.Remarks;
            Size = standard.Size;
            UnitPrice = standard.UnitPrice;
            ImagePath = standard.ImagePath;
            ImageBase64 = standard.ImageBase64;
            m_Diffuse = standard.m_Diffuse;
            m_Specular = standard.m_Specular;
            // Each collection is copied only when it has elements; an empty or null one in the
            // source stays null here, not empty.
            if(standard.m_MeshVertex != null && standard.m_MeshVertex.Length != 0)
            {
                m_MeshVertex = new Vector3[standard.m_MeshVertex.Count()];
                standard.m_MeshVertex.CopyTo(m_MeshVertex,0);
            }
            if (standard.m_MeshFaceInfo != null && standard.m_MeshFaceInfo.Count > 0)
            {
                m_MeshFaceInfo = new List<FaceInfo>();
                foreach (var face in standard.m_MeshFaceInfo)
                {
                    // Faces are copied through the FaceInfo copy constructor, so edits to one
                    // model's faces never reach the other.
                    m_MeshFaceInfo.Add(new FaceInfo(face));
                }
            }
            if(standard.m_SnapVertex != null && standard.m_SnapVertex.Length != 0)
            {
                m_SnapVertex = new Vector3[standard.m_SnapVertex.Count()];
                standard.m_SnapVertex.CopyTo(m_SnapVertex,0);
            }
            // The genre is copied from the field, bypassing the GenreName conversion.
            m_GenreName = standard.m_GenreName;
            ItemVisibled = standard.ItemVisibled;
        }
	}
}
