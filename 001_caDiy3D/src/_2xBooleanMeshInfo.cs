/*
 * Holds a mesh as a vertex string and a face list for XML serialization, with equality based on
 * content so that duplicate meshes can be detected.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace caDiy3D
{
    /// <summary>
    /// シーンファイルに一度だけ保存するブーリアン形状のメッシュ。同じメッシュのモデルは MeshInfoID で共有する。
    /// </summary>
    public class _2xBooleanMeshInfo
    {
        public int MeshInfoID { get; set; }
        [XmlElement("MeshVertex")]
        public string MeshVertexStr { get; set; }
        [XmlElement("MeshFaceInfo")]
        public List<FaceInfo> MeshFaceInfo { get; set; }

        /// <summary>
        /// XmlSerializer needs this parameterless constructor, which starts with an empty vertex
        /// string and an empty face list.
        /// </summary>
        public _2xBooleanMeshInfo()
        {
            MeshVertexStr = "";
            MeshFaceInfo = new List<FaceInfo>();
        }

        public _2xBooleanMeshInfo(_2xBoolean model)
        {
            MeshInfoID = model.MeshInfoID;
            MeshVertexStr = model.MeshVertexStr;
            MeshFaceInfo = model.MeshFaceInfo;
        }

        // 頂点と面が同じなら同一とみなす（ID は比較しない）
        public override bool Equals(object obj)
        {
            _2xBooleanMeshInfo info = obj as _2xBooleanMeshInfo;
            // Faces are compared in order by FacesStr, so the same faces in another order count as
            // different.
            return info != null && info.MeshVertexStr == MeshVertexStr
                && info.MeshFaceInfo.Select(f => f.FacesStr).SequenceEqual(MeshFaceInfo.Select(f => f.FacesStr));
        }

        public override int GetHashCode()
        {
            // Hashing only the vertex string keeps equal objects on equal hashes, since Equals
            // requires equal vertex strings.
            return (MeshVertexStr ?? "").GetHashCode();
        }
    }
}
