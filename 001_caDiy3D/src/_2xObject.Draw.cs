/*
 * Draws one object through three GL display lists (faces, hard edges, all edges), which are built
 * on first draw and rebuilt on request, plus immediate-mode paths for picking and for the bounding
 * box's faces. Draw first builds missing lists in compile-only mode, then applies the object's
 * location and rotation. It then takes one of three paths: a grey shadow, named faces for
 * selection, or lit faces with material, colour and texture followed by edges and a highlighted
 * box face. List IDs above 0 are live, and FinalizeGL sets them to -1.
 */
using System;
using System.Collections.Generic;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;

namespace caDiy3D
{
    /// <summary>
    /// 描画：表示リスト（面・硬い辺・全ての辺）と即時モードの描画
    /// </summary>
    public partial class _2xObject
    {
        // 表示リストは GL のコンテキストがあるときだけ作れる（無ければ最初の描画で作る）
        private static bool HasGLContext
        {
            get { return GraphicsContext.CurrentContext != null; }
        }

        // 描画中に表示リストを作り直すときは作るだけにする（それ以外は作って描く）
        private bool m_CompileOnly;

        /// <summary>
        /// 面の表示リストを作って描く
        /// </summary>
        public virtual void DrawFace(ModelDrawMode DrawMode, ref Vector3[] Vertexes, List<FaceInfo> Faces)
        {
            if (!HasGLContext || Vertexes == null || Faces == null)
            {
                return;
            }
            if (m_ModelFaceListID <= 0)
            {
                // Reuses the existing ID when there is one; NewList replaces its contents.
                m_ModelFaceListID = GL.GenLists(1);
            }
            // Draw builds the list before applying the object transform, so executing it at that
            // point would draw in the wrong place; m_CompileOnly prevents that.
            GL.NewList(m_ModelFaceListID, m_CompileOnly ? ListMode.Compile : ListMode.CompileAndExecute);
            foreach (FaceInfo info in Faces)
            {
                GL.Begin(PrimitiveType.Polygon);
                // The face normal is set first and replaced for each vertex when vertex normals
                // exist.
                GL.Normal3(info.FaceNormalize);
                for (int i = 0; i < info.nVertex; i++)
                {
                    Vector3 v = Vertexes[info.indices[i]];
                    if (info.VertexNormalize != null)
                    {
                        GL.Normal3(info.VertexNormalize[i]);
                    }
                    if (info.texture)
                    {
                        // 面の向きに合わせて木目の向きを決める（0.5m で 1 枚）
                        switch (info.texture_dir)
                        {
                            // Two texture units per metre, so 0.5 m covers one repeat; for
                            // example, v.X = 0.25 gives s = 0.5. Direction 0 maps X and Z
                            // (Y-facing), 1 maps Y and Z (X-facing), 2 maps X and Y (Z-facing).
                            case 0: GL.TexCoord2(v.X * 2.0f, v.Z * 2.0f); break;
                            case 1: GL.TexCoord2(v.Y * 2.0f, v.Z * 2.0f); break;
                            case 2: GL.TexCoord2(v.X * 2.0f, v.Y * 2.0f); break;
                            default: GL.TexCoord2((v.X + v.Y) * 2.0f, v.Z * 2.0f); break;
                        }
                    }
                    GL.Vertex3(v);
                }
                GL.End();
            }
            GL.EndList();
        }

        /// <summary>
        /// 辺の表示リストを作って描く。hardOnly=true は硬い辺（1）のみ、false は柔らかい辺（2）も。
        /// </summary>
        public virtual void DrawEdge(bool hardOnly, ref Vector3[] Vertexes, List<FaceInfo> Faces)
        {
            if (!HasGLContext || Vertexes == null || Faces == null)
            {
                return;
            }
            int id = hardOnly ? m_ModelEdgeListID1 : m_ModelEdgeListID2;
            if (id <= 0)
            {
                id = GL.GenLists(1);
            }
            GL.NewList(id, m_CompileOnly ? ListMode.Compile : ListMode.CompileAndExecute);
            GL.Begin(PrimitiveType.Lines);
            foreach (FaceInfo info in Faces)
            {
                for (int i = 0; i < info.nVertex; i++)
                {
                    // A value of 1 marks a hard edge and 2 a soft one. Each marked edge runs from
                    // vertex i to the next, wrapping to the first.
                    if (info.lines[i] == 1 || (!hardOnly && info.lines[i] == 2))
                    {
                        GL.Vertex3(Vertexes[info.indices[i]]);
                        GL.Vertex3(Vertexes[info.indices[(i + 1) % info.nVertex]]);
                    }
                }
            }
            GL.End();
            GL.EndList();
            // The ID is stored after compiling, so a newly reserved one is kept for later calls.
            if (hardOnly)
            {
                m_ModelEdgeListID1 = id;
            }
            else
            {
                m_ModelEdgeListID2 = id;
            }
        }

        /// <summary>
        /// 表示リストを作り直す
        /// </summary>
        public virtual void CreateDisplayList()
        {
            FinalizeGL();
            // Rounded data is used when present; vertices and faces each fall back to the base
            // data separately.
            Vector3[] vertexes = m_ArrayRoundVertex ?? m_Vertex;
            List<FaceInfo> faces = m_ListRoundFaceInfo ?? m_FaceInfo;
            DrawFace(ModelDrawMode.eDrawFaceOnly, ref vertexes, faces);
            DrawEdge(true, ref vertexes, faces);
            DrawEdge(false, ref vertexes, faces);
        }

        /// <summary>
        /// 表示リストを消す（-1 は無し）
        /// </summary>
        public virtual void FinalizeGL()
        {
            // Without a current context nothing is deleted and the IDs are kept.
            if (!HasGLContext)
            {
                return;
            }
            if (m_ModelFaceListID > 0)
            {
                GL.DeleteLists(m_ModelFaceListID, 1);
                m_ModelFaceListID = -1;
            }
            if (m_ModelEdgeListID1 > 0)
            {
                GL.DeleteLists(m_ModelEdgeListID1, 1);
                m_ModelEdgeListID1 = -1;
            }
            if (m_ModelEdgeListID2 > 0)
            {
                GL.DeleteLists(m_ModelEdgeListID2, 1);
                m_ModelEdgeListID2 = -1;
            }
            // Also drops the label's text lists.
            if (m_PartsName != null)
            {
                m_PartsName.FinalizeGL();
            }
        }

        /// <summary>
        /// 描画。影は灰色の面のみ、選択操作では TagID の名前で面を描く。
        /// </summary>
        public virtual void Draw(ModelDrawMode DrawMode, ModelDrawOperation eDrawOperation, _2xCamera camera, bool OmitMode, Color4 LayerColor = default, bool PaintModeFlg = false)
        {
            // Only the face list is checked; CreateDisplayList rebuilds all three lists together.
            if (m_ModelFaceListID <= 0)
            {
                m_CompileOnly = true;
                CreateDisplayList();
                m_CompileOnly = false;
            }
            GL.PushMatrix();
            // The lists hold local coordinates, so translation followed by rotation places the
            // object.
            GL.Translate(VirtualLocation);
            Matrix4 m = Matrix4.CreateFromQuaternion(m_Quaternion);
            GL.MultMatrix(ref m);
            // Outline mode thickens lines unless the object is drawn as edges only.
            GL.LineWidth((DrawMode == ModelDrawMode.eDrawOutLine && m_Style != ModelDrawStyle.eStyleEdge) ? 4.0f : 1.0f);

            if (DrawMode == ModelDrawMode.eDrawShadow)
            {
                // Edge-style objects cast no shadow. Lighting is turned off so the flat grey
                // Color3 applies.
                if (m_Style != ModelDrawStyle.eStyleEdge)
                {
                    GL.Disable(EnableCap.Lighting);
                    GL.Color3(0.4f, 0.4f, 0.4f);
                    GL.CallList(m_ModelFaceListID);
                    GL.Enable(EnableCap.Lighting);
                }
            }
            else if (eDrawOperation == ModelDrawOperation.eOperationSelect)
            {
                // TagID is pushed below the face names, so each hit record carries TagID followed
                // by the face index.
                GL.PushName(m_TagID);
                DrawFaceSelect();
                GL.PopName();
            }
            else
            {
                if (DrawMode != ModelDrawMode.eDrawEdgeOnly && m_Style != ModelDrawStyle.eStyleEdge)
                {
                    float sp = (m_PaintID >= 0) ? m_PaintSpecular : m_Specular;
                    GL.Material(MaterialFace.Front, MaterialParameter.Ambient, new float[] { m_Ambient, m_Ambient, m_Ambient, 1.0f });
                    GL.Material(MaterialFace.Front, MaterialParameter.Specular, new float[] { sp, sp, sp, 1.0f });
                    GL.Material(MaterialFace.Front, MaterialParameter.Emission, m_Highlight);
                    // Colour priority: a non-default LayerColor first, then the paint or base
                    // diffuse. Selection outside paint mode overrides all of these with red for
                    // the criteria object or pink otherwise, both with 0.6 alpha.
                    Color4 col = (LayerColor != default(Color4)) ? LayerColor : ((m_PaintID < 0) ? m_Diffuse : m_PaintDiffuse);
                    if (m_Selected && !PaintModeFlg)
                    {
                        col = m_Criteria ? new Color4(1.0f, 0.0f, 0.0f, 0.6f) : new Color4(1.0f, 0.8f, 0.8f, 0.6f);
                    }
                    GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, col);
                    // Only unpainted objects without a layer colour are textured. Repeat wrapping
                    // is needed because coordinates go past 1 on faces longer than 0.5 m.
                    bool texture = (m_TextureID > 0 && m_PaintID < 0 && LayerColor == default(Color4));
                    if (texture)
                    {
                        GL.Enable(EnableCap.Texture2D);
                        GL.BindTexture(TextureTarget.Texture2D, m_TextureID);
                        GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapS, (int)TextureWrapMode.Repeat);
                        GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapT, (int)TextureWrapMode.Repeat);
                        GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)TextureMagFilter.Nearest);
                        GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMinFilter.Nearest);
                    }
                    GL.CallList(m_ModelFaceListID);
                    if (texture)
                    {
                        GL.Disable(EnableCap.Texture2D);
                    }
                }
                // Edges are drawn in every mode except face-only; hover and edge style force them
                // even then.
                if (DrawMode != ModelDrawMode.eDrawFaceOnly || m_Hot || m_Style == ModelDrawStyle.eStyleEdge)
                {
                    // Lighting is turned off so the plain Color3 sets the line colour.
                    GL.Disable(EnableCap.Lighting);
                    if (m_Selected && !PaintModeFlg)
                    {
                        GL.Color3(1.0f, 0.1f, 0.1f);
                    }
                    else if (m_Hot && !PaintModeFlg)
                    {
                        GL.Color3(0.1f, 0.1f, 1.0f);
                    }
                    else
                    {
                        GL.Color3(0.1f, 0.1f, 0.1f);
                    }
                    if (m_Hot)
                    {
                        // Replaces the width set at the start of Draw.
                        GL.LineWidth(2.0f);
                    }
                    // All edges for edge style and for edge-only, face-and-all-edges and outline
                    // modes; hard edges only otherwise.
                    bool all = (m_Style == ModelDrawStyle.eStyleEdge || DrawMode == ModelDrawMode.eDrawEdgeOnly
                                || DrawMode == ModelDrawMode.eDrawFaceAndEdgeAll || DrawMode == ModelDrawMode.eDrawOutLine);
                    GL.CallList(all ? m_ModelEdgeListID2 : m_ModelEdgeListID1);
                    GL.Enable(EnableCap.Lighting);
                }
                if (m_HotFaceIndex != FaceIndex.Non)
                {
                    GL.Disable(EnableCap.Lighting);
                    GL.LineWidth(3.0f);
                    GL.Color3(0.1f, 0.1f, 1.0f);
                    // Runs inside the object transform pushed above, since DrawObbHotFaceEdge sets
                    // none of its own.
                    DrawObbHotFaceEdge();
                    GL.Enable(EnableCap.Lighting);
                }
            }
            GL.PopMatrix();
        }

        /// <summary>
        /// 選択用：面ごとに名前を付けて描く（名前は FaceIndex）
        /// </summary>
        public virtual void DrawFaceSelect()
        {
            // Uses the base vertices and faces in immediate mode, because each face needs its own
            // name pushed around it.
            for (int i = 0; i < m_FaceInfo.Count; i++)
            {
                GL.PushName(i);
                DrawPolygon(m_Vertex, m_FaceInfo[i]);
                GL.PopName();
            }
        }

        /// <summary>
        /// OBB の 6 面を選択用に描く（名前は TagID、その下に FaceIndex）
        /// </summary>
        public virtual void DrawObbFaceSelect()
        {
            Vector3[] box = ObbVertex();
            GL.PushMatrix();
            // Sets its own transform, unlike DrawFaceSelect, which relies on the one Draw pushes.
            GL.Translate(VirtualLocation);
            Matrix4 m = Matrix4.CreateFromQuaternion(m_Quaternion);
            GL.MultMatrix(ref m);
            GL.PushName(m_TagID);
            for (int i = 0; i < BoxFaces.Length; i++)
            {
                GL.PushName(i);
                GL.Begin(PrimitiveType.Quads);
                foreach (int index in BoxFaces[i])
                {
                    GL.Vertex3(box[index]);
                }
                GL.End();
                GL.PopName();
            }
            GL.PopName();
            GL.PopMatrix();
        }

        /// <summary>
        /// ホットな面の縁を描く
        /// </summary>
        public virtual void DrawObbHotFaceEdge()
        {
            if (m_HotFaceIndex == FaceIndex.Non)
            {
                return;
            }
            Vector3[] box = ObbVertex();
            GL.Begin(PrimitiveType.LineLoop);
            // The hot face index, cast to int, selects the corner list in BoxFaces.
            foreach (int index in BoxFaces[(int)m_HotFaceIndex])
            {
                GL.Vertex3(box[index]);
            }
            GL.End();
        }

        private Vector3[] ObbVertex()
        {
            float[,] table;
            FillSizeTable(out table);
            Vector3 size = SizeOBB;
            Vector3[] box = new Vector3[8];
            for (int i = 0; i < 8; i++)
            {
                // Each corner is SizeOBB divided, component by component, by row i of the table
                // that FillSizeTable fills.
                box[i] = new Vector3(size.X / table[i, 0], size.Y / table[i, 1], size.Z / table[i, 2]);
            }
            return box;
        }

        private static void DrawPolygon(Vector3[] vertexes, FaceInfo info)
        {
            GL.Begin(PrimitiveType.Polygon);
            for (int i = 0; i < info.nVertex; i++)
            {
                GL.Vertex3(vertexes[info.indices[i]]);
            }
            GL.End();
        }

        /// <summary>
        /// 頂点の画面座標（投影できた点のみ）
        /// </summary>
        public virtual void GetScreenVertex(ref List<Vector2> points)
        {
            float[] projection = new float[16];
            float[] modelView = new float[16];
            int[] viewport = new int[4];
            // The object transform is pushed so that the modelview read back includes it, letting
            // Project map local vertices to window coordinates. Results are truncated to whole
            // pixels and appended to points, which is not cleared first.
            GL.PushMatrix();
            GL.Translate(VirtualLocation);
            Matrix4 m = Matrix4.CreateFromQuaternion(m_Quaternion);
            GL.MultMatrix(ref m);
            GL.GetFloat(GetPName.ModelviewMatrix, modelView);
            GL.GetFloat(GetPName.ProjectionMatrix, projection);
            GL.GetInteger(GetPName.Viewport, viewport);
            for (int i = 0; i < VertexCount; i++)
            {
                Vector3 v = m_Vertex[i];
                Vector3 win;
                if (_2xMath.Project(ref v, ref modelView, ref projection, ref viewport, out win))
                {
                    points.Add(new Vector2((int)win.X, (int)win.Y));
                }
            }
            GL.PopMatrix();
        }

        /// <summary>
        /// 線種の点線パターン（0:実線 1:破線 2:点線 3:一点鎖線）
        /// </summary>
        public virtual short GetLinePattern(int pattern)
        {
            switch (pattern)
            {
                // unchecked is needed because pattern literals above 0x7FFF do not fit a short.
                // Unknown pattern numbers fall back to solid.
                case 1: return unchecked((short)0xF0F0);
                case 2: return unchecked((short)0xAAAA);
                case 3: return unchecked((short)0xFF18);
                default: return unchecked((short)0xFFFF);
            }
        }

        /// <summary>
        /// 画面上で同じ大きさに見せるための倍率：視点から点（回転後の offset 分ずらす）までの距離。
        /// 平行投影では視点の距離。
        /// </summary>
        public virtual float GetCameraFixedSize(Vector3 location, Vector3 offset, _2xCamera camera)
        {
            if (camera.viewMode != ViewMode.eViewPerspective)
            {
                return (float)camera.dist;
            }
            // The offset is rotated by the object's quaternion before it is added. Example:
            // location at the origin, zero offset and eye at (0,0,10) give 10.
            Vector3 point = location + Vector3.TransformPosition(offset, Matrix4.CreateFromQuaternion(m_Quaternion));
            Vector3 eye = new Vector3((float)camera.vPosition.X, (float)camera.vPosition.Y, (float)camera.vPosition.Z);
            return (point - eye).Length;
        }

        /// <summary>
        /// 2D の面が視点の方を向いているか（法線と視線の内積が 0 以下）
        /// </summary>
        public virtual bool Object2DFaceView(Vector3 normal, _2xCamera camera)
        {
            // Example: normal (0,0,1) with view direction (0,0,-1) gives -1, so the face is facing
            // the viewer. A perpendicular view, with dot 0, also counts as facing.
            return Vector3.Dot(normal, camera.LookVect()) <= 0.0f;
        }
    }
}
