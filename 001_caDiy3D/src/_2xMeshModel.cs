/*
 * Loads part meshes from XML files, checks that every face refers to existing vertices, and
 * computes face and vertex normals. Each mesh is then compiled into two consecutive GL display
 * lists: filled faces first, then marked edges. Results are cached by name to face-list ID, and by
 * face-list ID to the loaded mesh for GetItem. Loads that fail are not cached, so the same name is
 * tried again on the next call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using OpenTK;
using OpenTK.Graphics.OpenGL;

namespace caDiy3D
{
    /// <summary>
    /// 部品メッシュ（Mesh フォルダの .dmesh）の管理。読み込んだメッシュは面と稜線の表示リストにし、
    /// 面の表示リスト ID（_2xPolygon.ListPolygon）で引けるようにする。同じ名前は一度だけ読む。
    /// </summary>
    public class _2xMeshModel
    {
        private Dictionary<int, MeshInfoItem> m_Items = new Dictionary<int, MeshInfoItem>();
        private Dictionary<string, int> m_ListIDs = new Dictionary<string, int>();

        /// <summary>
        /// modelName は Mesh フォルダからの相対パス（例 "Brick\Brick (Common).dmesh"）か絶対パス。
        /// 戻り値は面の表示リスト ID、読めない・壊れているときは -1。
        /// </summary>
        public int GenerateModel(string modelName)
        {
            int id;
            // The cache key is the string as given, so a relative path and an absolute path to the
            // same file load it twice.
            if (m_ListIDs.TryGetValue(modelName, out id))
            {
                return id;
            }
            MeshInfoItem item = LoadItem(Path.IsPathRooted(modelName) ? modelName : Path.Combine(_2xUtility.getSoftRootFolder(), "Mesh", modelName));
            if (item == null)
            {
                return -1;
            }
            // Normals must exist before compiling, because the face list records VertexNormalize
            // for each vertex.
            GenNormals(item.MeshVertex, item.MeshFaceInfo);

            // Reserves two IDs in a row: id for faces and id+1 for edges. GL returns 0 when it
            // cannot reserve them.
            id = GL.GenLists(2);
            if (id <= 0)
            {
                return -1;
            }
            GL.NewList(id, ListMode.Compile);
            foreach (FaceInfo face in item.MeshFaceInfo)
            {
                GL.Begin(PrimitiveType.Polygon);
                for (int i = 0; i < face.nVertex; i++)
                {
                    GL.Normal3(face.VertexNormalize[i]);
                    GL.Vertex3(item.MeshVertex[face.indices[i]]);
                }
                GL.End();
            }
            GL.EndList();

            // 稜線（lines が 1 の辺、最後の頂点は先頭へ戻る）
            item.EdgeListID = id + 1;
            GL.NewList(item.EdgeListID, ListMode.Compile);
            GL.Begin(PrimitiveType.Lines);
            foreach (FaceInfo face in item.MeshFaceInfo)
            {
                // Stops at the shorter of lines and the face's vertex count. A null lines array
                // draws no edges for that face.
                for (int i = 0; face.lines != null && i < face.lines.Length && i < face.nVertex; i++)
                {
                    if (face.lines[i] == 1)
                    {
                        GL.Vertex3(item.MeshVertex[face.indices[i]]);
                        // Wraps to the first vertex. For a 4-vertex face, i=3 joins indices[3] to
                        // indices[0].
                        GL.Vertex3(item.MeshVertex[face.indices[(i + 1) % face.nVertex]]);
                    }
                }
            }
            GL.End();
            GL.EndList();

            // The mesh is registered only after both lists have compiled.
            m_Items[id] = item;
            m_ListIDs[modelName] = id;
            return id;
        }

        /// <summary>
        /// .dmesh（MeshInfoItem の XML）を読む。ファイルが無い、形式が違う、面が頂点の範囲外を指すときは null。
        /// </summary>
        public static MeshInfoItem LoadItem(string path)
        {
            MeshInfoItem item;
            try
            {
                using (FileStream fs = File.OpenRead(path))
                {
                    item = (MeshInfoItem)new XmlSerializer(typeof(MeshInfoItem)).Deserialize(fs);
                }
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is InvalidOperationException)
            {
                // XmlSerializer reports malformed XML as InvalidOperationException. Other
                // exception types reach the caller.
                return null;
            }
            if (item.MeshVertex == null || item.MeshFaceInfo == null || item.MeshFaceInfo.Count == 0)
            {
                return null;
            }
            foreach (FaceInfo face in item.MeshFaceInfo)
            {
                // Checks every entry in indices, including any beyond nVertex.
                if (face.nVertex < 3 || face.indices == null || face.indices.Length < face.nVertex) return null;
                foreach (int index in face.indices)
                {
                    if (index < 0 || index >= item.MeshVertex.Count) return null;
                }
            }
            return item;
        }

        public MeshInfoItem GetItem(int listID)
        {
            MeshInfoItem item;
            return m_Items.TryGetValue(listID, out item) ? item : null;
        }

        /// <summary>
        /// 面法線と頂点法線を求める。頂点法線は、その頂点を共有し面法線の差が35°以内の面の平均（滑らかな面）。
        /// 面法線が軸にほぼ平行な面はテクスチャ対象にする。
        /// </summary>
        public void GenNormals(List<Vector3> vertices, List<FaceInfo> faces)
        {
            // cos 35° ≈ 0.819. A neighbouring face counts as smooth when the dot product of its
            // normal with this face's normal reaches this value.
            float smoothLimit = (float)Math.Cos(35 * Math.PI / 180.0);
            var facesOfVertex = new Dictionary<int, List<FaceInfo>>();
            foreach (FaceInfo face in faces)
            {
                if (face.nVertex >= 4)
                {
                    // Faces with four or more vertices use their first four corners; triangles use
                    // three.
                    face.FaceNormalize = _2xMath.GetNormal(vertices[face.indices[0]], vertices[face.indices[1]], vertices[face.indices[2]], vertices[face.indices[3]]);
                }
                else if (face.nVertex == 3)
                {
                    face.FaceNormalize = _2xMath.GetNormal(vertices[face.indices[0]], vertices[face.indices[1]], vertices[face.indices[2]]);
                }
                else
                {
                    face.FaceNormalize = Vector3.Zero;
                }
                // Axis-facing faces get a texture. texture_dir is 1 for X-facing, 2 for Z-facing
                // and 0 otherwise; for example, normal (0,1,0) gives texture true and direction 0.
                face.texture = Math.Abs(face.FaceNormalize.X) > 0.99f || Math.Abs(face.FaceNormalize.Y) > 0.99f || Math.Abs(face.FaceNormalize.Z) > 0.99f;
                face.texture_dir = Math.Abs(face.FaceNormalize.X) > 0.99f ? 1 : (Math.Abs(face.FaceNormalize.Z) > 0.99f ? 2 : 0);
                for (int i = 0; i < face.nVertex; i++)
                {
                    List<FaceInfo> list;
                    // Builds a map from vertex index to the faces that use it, for the averaging
                    // pass below.
                    if (!facesOfVertex.TryGetValue(face.indices[i], out list))
                    {
                        facesOfVertex[face.indices[i]] = list = new List<FaceInfo>();
                    }
                    list.Add(face);
                }
            }
            foreach (FaceInfo face in faces)
            {
                face.VertexNormalize = new Vector3[face.nVertex];
                for (int i = 0; i < face.nVertex; i++)
                {
                    Vector3 sum = Vector3.Zero;
                    foreach (FaceInfo other in facesOfVertex[face.indices[i]])
                    {
                        // Faces meeting at a right angle have a dot product of 0 and are left out,
                        // so a box corner keeps three separate normals and its edges stay sharp.
                        if (Vector3.Dot(other.FaceNormalize, face.FaceNormalize) >= smoothLimit)
                        {
                            sum += other.FaceNormalize;
                        }
                    }
                    // A zero sum falls back to the face's own normal.
                    face.VertexNormalize[i] = sum.LengthSquared > 0 ? sum.Normalized() : face.FaceNormalize;
                }
            }
        }
    }
}
