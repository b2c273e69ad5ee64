using System.Collections.Generic;
using OpenTK;
using OpenTK.Graphics;

namespace caDiy3D
{
    /// <summary>
    /// 部品メッシュ（.dmesh）1件分の形状と部品情報。_2xPolygon の各プロパティへ写して使う。
    /// </summary>
    public class MeshInfoItem
    {
        public List<Vector3> MeshVertex { get; set; }
        public List<FaceInfo> MeshFaceInfo { get; set; }
        public Vector3 MeshAABB { get; set; }
        public Vector3 MeshDiv { get; set; }
        public Vector3 Offset { get; set; }
        // null のときは MeshDiv から移動スナップ点を作る
        public List<Vector3> SnapVertex { get; set; }
        public List<Vector3> AABBVertex { get; set; }
        public Color4 MeshColor { get; set; }
        public float MeshSpecular { get; set; }
        public float MeshWeight { get; set; }
        public float MeshPrice { get; set; }
        /// <summary>
        /// One piece per set unless the file says otherwise.
        /// </summary>
        public int MeshNumberPerSet { get; set; } = 1;
        /// <summary>
        /// Defaults are empty, so a file lacking these elements yields empty values rather than
        /// null.
        /// </summary>
        public List<string> MeshSubPartsName { get; set; } = new List<string>();
        public string MakerName { get; set; } = "";
        public string BrandName { get; set; } = "";
        public string MakerURL { get; set; } = "";
        public string Remarks { get; set; } = "";
        /// <summary>
        /// Not written to the .dmesh file; it is 0 after loading until assigned at run time.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public int EdgeListID { get; set; }
    }
}
