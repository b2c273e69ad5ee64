/*
 * Builds and draws a flat wire-mesh part. Depending on the material type, it lays out the wires as
 * a diamond-like pattern, a square grid or a diagonal grid inside the part's snap or model
 * rectangle. It then clips the wires against any cut angles and compiles each one into a pair of
 * thin up- and down-facing quads in an OpenGL display list. Every constructor sets the pitch and
 * then runs the vertex build, the face setup and the surface-area call, in that order. The
 * builders share one encoding: a vertex array plus a parallel int array, where an entry of 1 or
 * more at index i starts a wire from vertex i to vertex i+1 and scales its width. Draw positions
 * the part, sets material and texture state and replays the compiled list, or draws only the
 * selection or shadow geometry.
 */
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

//*****************************************************--
// ワイヤーメッシュDIYパーツの頂点を作成する
//*****************************************************--

namespace caDiy3D
{
    /// <summary>
    /// Besides its own mesh arrays, the class writes inherited state. m_Vertex and m_FaceInfo
    /// describe a single rectangle, which Draw passes to DrawEdge for the hot or selected outline.
    /// m_SnapVertices gives the cut-aware box used for the shadow, and m_ModelEdgeListID1 holds the
    /// compiled wire geometry.
    /// </summary>
    public class _2xWireMesh : _2xDiyMaterial
    {
        #region 変数

        #region 面情報

        /// <summary>
        /// Corner points of every wire quad built by CreatePolygonLine: four per quad and eight per
        /// wire. m_MeshFaceInfo indexes into this array, so the two are replaced together on each
        /// rebuild.
        /// </summary>
        private Vector3[] m_MeshVertex;                         // ワイヤーメッシュ内で使用する頂点情報
        /// <summary>
        /// One entry per quad, top before bottom for each wire, each pointing at four consecutive
        /// indices of m_MeshVertex.
        /// </summary>
        private List<FaceInfo> m_MeshFaceInfo;                  // ワイヤーメッシュ内で使用する面情報

        //数値
        private float m_MeshPitch;                              // メッシュのピッチ

        #endregion 面情報

        #endregion 変数

        #region プロパティ

        #region 面情報

        /// <summary>
        /// Both mesh arrays are left out of XML serialization; CreatePolygonLine regenerates them
        /// from the pitch, size, material type and cut angles when SetDiyMaterialVertex runs.
        /// </summary>
        [XmlIgnore]
        public Vector3[] MeshVertex
        {
            get { return m_MeshVertex; }
            set { m_MeshVertex = value; }
        }
        [XmlIgnore]
        public List<FaceInfo> MeshFaceInfo
        {
            get { return m_MeshFaceInfo; }
            set { m_MeshFaceInfo = value; }
        }

        //数値
        public float MeshPitch
        {
            // Assigning the pitch only stores the value; the mesh keeps its old shape until
            // SetDiyMaterialVertex is called again.
            get { return m_MeshPitch; }
            set { m_MeshPitch = value; }
        }

        #endregion 面情報

        #endregion プロパティ

        #region コンストラクタ

        /// <summary>
        /// Default pitch is 0.01. The call order matters: SetDiyMaterialVertex fills m_Vertex
        /// through SetSelectFaceVertex when the pitch is positive and the type is a wire-mesh type,
        /// and the two faces from SetFaceInfo refer to indices 0 to 3 of that array.
        /// </summary>
        public _2xWireMesh() : base()
        {
            m_MeshPitch = 0.01f;
            SetDiyMaterialVertex();
            SetFaceInfo();
            SetSurfaceArea_AABB(true, true);            //拍車だけは法線1パーツで反転を2回計算するので、常に反転させる
        }

        /// <summary>
        /// A zero or negative pitch from info makes every builder return early, so no wire geometry
        /// is compiled for this part.
        /// </summary>
        public _2xWireMesh(DiyMaterialInfo info)
            : base(info)
        {
            m_MeshPitch = info.Pitch;
            SetDiyMaterialVertex();
            SetFaceInfo();
            SetSurfaceArea_AABB(true, true);            //拍車だけは法線1パーツで反転を2回計算するので、常に反転させる
        }

        /// <summary>
        /// The pitch is copied only when the source is itself a wire mesh; any other _2xObject
        /// source falls back to the 0.01 default. The geometry is rebuilt here rather than taken
        /// from the source's arrays.
        /// </summary>
        public _2xWireMesh(_2xObject model)
            : base(model)
        {
            _2xWireMesh wiremesh = model as _2xWireMesh;

            if (wiremesh != null)
            {
                m_MeshPitch = wiremesh.m_MeshPitch;
            }
            else
            {
                m_MeshPitch = 0.01f;
            }

            SetDiyMaterialVertex();
            SetFaceInfo();
            SetSurfaceArea_AABB(true, true);            //拍車だけは法線1パーツで反転を2回計算するので、常に反転させる
        }

        /// <summary>
        /// Same rebuild as the copy path, but the pitch always comes from info rather than from the
        /// source model.
        /// </summary>
        public _2xWireMesh(_2xObject model, DiyMaterialInfo info)
            : base(model, info)
        {
            m_MeshPitch = info.Pitch;
            SetDiyMaterialVertex();
            SetFaceInfo();
            SetSurfaceArea_AABB(true, true);            //拍車だけは法線1パーツで反転を2回計算するので、常に反転させる

        }
        #endregion コンストラクタ

        #region 描画関  

        /// <summary>
        /// 描画関数
        /// </summary>
        /// <param name="DrawMode">書き込みモード</param>
        public override void Draw(ModelDrawMode DrawMode, ModelDrawOperation eDrawOperation, _2xCamera camera, bool OmitMode, Color4 LayerColor = new Color4(), bool PaintModeFlg = false)
        {
            // This push is matched by the PopMatrix at the end on every branch, so the translation
            // and rotation applied below stay local to this part.
            GL.PushMatrix();

            // Moves to the part's position and then rotates by its quaternion. The builders centre
            // the mesh on the origin, so this places it in the part's own orientation.
            GL.Translate(VirtualLocation);
            Matrix4 mat = new Matrix4();
            mat = Matrix4.CreateFromQuaternion(m_Quaternion);
            GL.MultMatrix(ref mat);

            // Picking pass: only the face-selection geometry is drawn, under the name m_TagID, so
            // a hit maps back to this part; no material state or mesh wires are emitted.
            if (eDrawOperation == ModelDrawOperation.eOperationSelect)
            {
                GL.PushName(m_TagID);
                DrawFaceSelect();
                GL.PopName();
            }
            else if (DrawMode == ModelDrawMode.eDrawShadow)
            {
                //シャドウ描画
                DrawShadow();
            }
            else
            {
                //枠線
                GL.Disable(EnableCap.Lighting);

                // The outline of the rectangle in m_Vertex is drawn unlit and skipped in paint
                // mode. Hot makes it 2 wide, otherwise 1; selected makes it red, otherwise blue. A
                // part that is both hot and selected therefore gets a 2-wide red outline.
                if (!PaintModeFlg)
                {
                    if (m_Hot || m_Selected)
                    {
                        if (m_Hot)
                            GL.LineWidth(2.0f);
                        else
                            GL.LineWidth(1.0f);

                        if (m_Selected)
                            GL.Color3(1.0f, 0.1f, 0.1f);
                        else
                            GL.Color3(0.1f, 0.1f, 1.0f);

                        DrawEdge(false, ref m_Vertex, m_FaceInfo);
                    }
                }

                GL.Enable(EnableCap.Lighting);

                // Ambient and specular are single grey levels expanded to RGBA with full alpha. A
                // painted part (m_PaintID of 0 or more) takes the paint's specular level instead.
                float[] ambient = { m_Ambient, m_Ambient, m_Ambient, 1.0f };
                float[] specular = { m_Specular, m_Specular, m_Specular, 1.0f };
                if (m_PaintID >= 0)
                {
                    specular[0] = m_PaintSpecular;
                    specular[1] = m_PaintSpecular;
                    specular[2] = m_PaintSpecular;
                }

                // FrontAndBack applies the same material to the down-facing quads as to the
                // up-facing ones.
                GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Ambient, ambient);
                GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Specular, specular);
                GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Emission, m_Highlight);

                Color4 diffuse;
                // A LayerColor other than the default all-zero color overrides both the part's own
                // diffuse and the paint diffuse. With the default, painted parts use
                // m_PaintDiffuse and unpainted ones use m_Diffuse.
                if (LayerColor != new Color4())
                {
                    diffuse = LayerColor;
                }
                else
                {
                    diffuse = (m_PaintID < 0) ? m_Diffuse : m_PaintDiffuse;
                }

                //選択時
                if (m_Selected && !PaintModeFlg)
                {
                    // Outside paint mode, the selection tint replaces the diffuse color: pale red
                    // at 0.6 alpha, or pure red when m_Criteria is set. The layer and paint colors
                    // chosen above are then not used.
                    float[] color = { 1.0f, 0.8f, 0.8f, 0.6f };
                    if (m_Criteria == true)
                        color = new float[] { 1.0f, 0.0f, 0.0f, 0.6f };
                    GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Diffuse, color);
                }
                else
                {
                    GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Diffuse, diffuse);
                }

                //テクスチャがある場合
                if (m_TextureID > 0 && DrawMode != ModelDrawMode.eDrawShadow)
                {
                    // Shadow mode is handled earlier, so only the texture ID decides here. Wrap is
                    // set to repeat because CreatePolygonLine emits texture coordinates of four
                    // times the X and Z positions, which can leave the 0 to 1 range across the
                    // part.
                    GL.Enable(EnableCap.Texture2D);

                    GL.BindTexture(TextureTarget.Texture2D, m_TextureID);
                    GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.GenerateMipmap, new float[] { 0.0f, 0.0f, 0.0f, 1.0f });
                    GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapS, (float)TextureWrapMode.Repeat);
                    GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapT, (float)TextureWrapMode.Repeat);
                    // Nearest filtering for both magnification and minification, so no mipmap
                    // levels are sampled.
                    GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)TextureMagFilter.Nearest);
                    GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMinFilter.Nearest);
                }
                else
                {
                    GL.BindTexture(TextureTarget.Texture2D, 0);
                }

                //ここを描く
                DrawWireMesh();

                //当たり判定描画
                if (m_HotFaceIndex != FaceIndex.Non)
                {
                    // When a face of the part is hot, its box edges are drawn over the mesh,
                    // unlit, 3 wide and blue. Lighting is then switched back on.
                    GL.Disable(EnableCap.Lighting);

                    GL.LineWidth(3.0f);
                    GL.Color3(0.1f, 0.1f, 1.0f);

                    DrawObbHotFaceEdge();

                    GL.Enable(EnableCap.Lighting);
                }
            }

            GL.PopMatrix();
        }

        /// <summary>
        /// シャドウ描画関数
        /// </summary>
        private void DrawShadow()
        {
            //面
            GL.Disable(EnableCap.Lighting);

            // The shadow is two flat grey quads spanning the top and bottom faces of
            // m_SnapVertices, so any corner moved by a cut in SetSnapVertex also shapes the
            // shadow. Lighting is off, so the grey is drawn as given.
            GL.Color3(0.4f, 0.4f, 0.4f);
            GL.Begin(PrimitiveType.Quads);
            GL.Vertex3(m_SnapVertices[(int)SnapPos.eFrontTopRight]);
            GL.Vertex3(m_SnapVertices[(int)SnapPos.eBackTopRight]);
            GL.Vertex3(m_SnapVertices[(int)SnapPos.eBackTopLeft]);
            GL.Vertex3(m_SnapVertices[(int)SnapPos.eFrontTopLeft]);
            GL.End();

            // The bottom quad lists its corners in the reverse turning order of the top one, so
            // the two faces wind opposite ways.
            GL.Begin(PrimitiveType.Quads);
            GL.Vertex3(m_SnapVertices[(int)SnapPos.eFrontBottomRight]);
            GL.Vertex3(m_SnapVertices[(int)SnapPos.eFrontBottomLeft]);
            GL.Vertex3(m_SnapVertices[(int)SnapPos.eBackBottomLeft]);
            GL.Vertex3(m_SnapVertices[(int)SnapPos.eBackBottomRight]);
            GL.End();

            GL.Enable(EnableCap.Lighting);
        }
        #endregion 描画関  

        #region 作成
        #region 頂点 

        /// <summary>
        /// パーツの頂点を作る
        /// </summary>
        public override void SetDiyMaterialVertex()
        {
            // Runs the build pipeline for the current material type. The builder fills vertex and
            // line, SetSnapVertex recomputes the cut-aware box, ChangeCutVertex clips the wires
            // against the cuts, and CreatePolygonLine turns the surviving wires into quads.
            // Clipping has to come before the quad step because the quads are built from the final
            // endpoints. Any other material type leaves both arrays null, and the clipping and
            // quad steps then return without changing anything.
            Vector3[] vertex = null;
            int[] line = null;

            switch (m_MaterialType)
            {
                case DiyMaterialType.diyMatTypeWireMesh1:     //材質1
                    SetVertexWireMesh1(ref vertex, ref line);
                    break;
                case DiyMaterialType.diyMatTypeWireMesh2:     //材質2
                    SetVertexWireMesh2(ref vertex, ref line);
                    break;
                case DiyMaterialType.diyMatTypeWireMesh3:     //材質3
                    SetVertexWireMesh3(ref vertex, ref line);
                    break;
            }

            //スナップポイントの頂点を作る
            SetSnapVertex();

            //面のカット
            ChangeCutVertex(ref vertex, ref line);

            //ポリゴンで線を作る
            CreatePolygonLine(vertex, line);
        }

        /// <summary>
        /// 頂点情報取得
        /// 菱形
        /// </summary>
        /// <param name="vertex">頂点情報（ref）</param>
        /// <param name="line">線情報（ref）</param>
        private void SetVertexWireMesh1(ref Vector3[] vertex, ref int[] line)
        {
            // A zero or negative pitch returns with vertex and line still null, which the later
            // steps treat as no mesh; m_Vertex is not reset in that case.
            if (m_MeshPitch <= 0)
            {
                return;
            }

            // Cell width along X is the pitch plus two wire thicknesses, and the cell length along
            // Z (halfLength) is 2.4 times that. Example: pitch 0.01 and thickness 0.001 give a
            // width of 0.012 and a length of 0.0288.
            float wireMeshThickness = m_MeshPitch + m_Thickness * 2.0f;   //枠線同士の間隔

            //菱形の3辺と1辺の長さの比は補強用に1:1.2
            float halfLength = wireMeshThickness * 1.2f * 2.0f;

            //中心から各端点までの長さ
            float zBase = wireMeshThickness * 0.5f;
            // Offsets inside a cell, as fractions of the width w: the centre is at 0.5w in X, the
            // lower joint runs from 0.4w to 1.2w in Z, and the upper apex is at 1.6w. Each
            // diagonal climbs 0.4w over 0.5w, so the angle computed below has a tangent of 0.8.
            // With w = 0.012 the offsets are 0.006, 0.0048, 0.0144 and 0.0192.
            float zBaseTop = wireMeshThickness * 0.4f;
            float zBaseTopMin = wireMeshThickness * 1.2f;
            float xBase = wireMeshThickness * 1.6f;

            //スナップサイズが0でなければ2D矩形サイズに置き換える
            Vector3 halfSize;
            // The snap size is used unless it is all zero, in which case the model size is used.
            // halfSize holds the full extent, which is halved below to centre the mesh.
            halfSize = m_SnapSize != default(Vector3) ? m_SnapSize : m_Size;

            // One column or row more than fits completely; the extra one is the partial strip at
            // the right or far edge. Example: X = 0.05 with w = 0.012 gives 4 full columns plus
            // one partial, so numBaseX = 5 and the last strip is 0.002 wide.
            int numBaseX = (int)(halfSize.X / wireMeshThickness) + 1;
            int numBaseZ = (int)(halfSize.Z / halfLength) + 1;

            //中心座標が0,0,0になるように座標を調整するための値
            float xAdjust = halfSize.X / 2.0f;
            float zAdjust = halfSize.Z / 2.0f;

            //角度取得
            double tanAngle = Math.Atan(zBaseTop / zBase);

            //フェイス選択に使用する頂点を初期化する
            SetSelectFaceVertex();

            //頂点数
            int num = numBaseX * numBaseZ * 12;                 //最大値を使用する。内部で使用しない頂点が発生する可能性がある。
            // A capacity of 12 entries per cell covers the largest case. Branches that add fewer
            // leave trailing entries at their defaults, a zero vector with a line value of 0,
            // which produce no wire.
            vertex = new Vector3[num];
            line = new int[num];

            // Write position into both arrays. Every branch below advances it by an even count, so
            // each wire's first vertex sits at an even index; ChangeCutVertexMode relies on that
            // pairing.
            int currentNum = 0;

            for (int columnX = 0; columnX < numBaseX; columnX++)
            {
                // Column origins step by w from the left edge at -X/2; row origins step by the
                // cell length from -Z/2.
                float xBasePos = wireMeshThickness * columnX - xAdjust;

                for (int rowZ = 0; rowZ < numBaseZ; rowZ++)
                {
                    float zBasePos = halfLength * rowZ - zAdjust;

                    // Full cell: six wires, each a vertex pair flagged at its first index. Four
                    // are diagonals forming a V that meets at the centre at z = 0 and an inverted
                    // V with its apex at 1.6w. Two are double-width joints: the left edge from
                    // 0.4w to 1.2w, and the centre from 1.6w up to 2.4w.
                    if (rowZ < numBaseZ - 1 && columnX < numBaseX - 1)
                    {
                        vertex[currentNum + 0] = new Vector3(wireMeshThickness + xBasePos, 0, zBaseTop + zBasePos);
                        vertex[currentNum + 1] = new Vector3(zBase + xBasePos, 0, zBasePos);
                        vertex[currentNum + 2] = new Vector3(zBase + xBasePos, 0, zBasePos);
                        vertex[currentNum + 3] = new Vector3(xBasePos, 0, zBaseTop + zBasePos);
                        vertex[currentNum + 4] = new Vector3(xBasePos, 0, zBaseTop + zBasePos);
                        vertex[currentNum + 5] = new Vector3(xBasePos, 0, zBaseTopMin + zBasePos);
                        vertex[currentNum + 6] = new Vector3(xBasePos, 0, zBaseTopMin + zBasePos);
                        vertex[currentNum + 7] = new Vector3(zBase + xBasePos, 0, xBase + zBasePos);
                        vertex[currentNum + 8] = new Vector3(zBase + xBasePos, 0, xBase + zBasePos);
                        vertex[currentNum + 9] = new Vector3(wireMeshThickness + xBasePos, 0, zBaseTopMin + zBasePos);
                        vertex[currentNum + 10] = new Vector3(zBase + xBasePos, 0, xBase + zBasePos);
                        vertex[currentNum + 11] = new Vector3(zBase + xBasePos, 0, wireMeshThickness * 2.4f + zBasePos);

                        // The right-hand diagonals end at x = w, where the next column's left
                        // joint starts. The centre joint ends at 2.4w, equal to the cell length,
                        // where the next row's bottom V begins. This keeps the pattern continuous.
                        line[currentNum + 0] = 1;
                        line[currentNum + 1] = 0;
                        line[currentNum + 2] = 1;
                        line[currentNum + 3] = 0;
                        line[currentNum + 4] = 2;
                        line[currentNum + 5] = 0;
                        line[currentNum + 6] = 1;
                        line[currentNum + 7] = 0;
                        line[currentNum + 8] = 1;
                        line[currentNum + 9] = 0;
                        line[currentNum + 10] = 2;
                        line[currentNum + 11] = 0;

                        currentNum += 12;
                    }
                    else if (columnX < numBaseX - 1)
                    {
                        // Last row, not last column: the leftover depth halfSizeZ decides how much
                        // of a cell fits. Example: Z = 0.07 with cell length 0.0288 gives numBaseZ
                        // = 3 and a leftover of 0.07 - 0.0576 = 0.0124.
                        float halfSizeZ = halfSize.Z - halfLength * (numBaseZ - 1);

                        // Below 0.4w only the bottom V fits, with both diagonals cut at the far
                        // edge. Climbing halfSizeZ at a slope of 0.8 moves halfSizeZ / 0.8
                        // sideways from the centre.
                        if (halfSizeZ < zBaseTop)
                        {
                            //左右に線を出すだけの端だった場合
                            float xretTop = (float)(halfSizeZ / Math.Tan(tanAngle));

                            vertex[currentNum + 0] = new Vector3(zBase + xretTop + xBasePos, 0, halfSizeZ + zBasePos);
                            vertex[currentNum + 1] = new Vector3(zBase + xBasePos, 0, zBasePos);
                            vertex[currentNum + 2] = new Vector3(zBase + xBasePos, 0, zBasePos);
                            vertex[currentNum + 3] = new Vector3(zBase - xretTop + xBasePos, 0, halfSizeZ + zBasePos);

                            line[currentNum + 0] = 1;
                            line[currentNum + 1] = 0;
                            line[currentNum + 2] = 1;
                            line[currentNum + 3] = 0;

                            currentNum += 4;
                        }
                        else
                        {
                            //左右に広がる
                            vertex[currentNum + 0] = new Vector3(wireMeshThickness + xBasePos, 0, zBaseTop + zBasePos);
                            vertex[currentNum + 1] = new Vector3(zBase + xBasePos, 0, zBasePos);
                            vertex[currentNum + 2] = new Vector3(zBase + xBasePos, 0, zBasePos);
                            vertex[currentNum + 3] = new Vector3(xBasePos, 0, zBaseTop + zBasePos);
                            vertex[currentNum + 4] = new Vector3(xBasePos, 0, zBaseTop + zBasePos);

                            line[currentNum + 0] = 1;
                            line[currentNum + 1] = 0;
                            line[currentNum + 2] = 1;
                            line[currentNum + 3] = 0;
                            line[currentNum + 4] = 2;

                            currentNum += 5;

                            // The bottom V and the start of the left joint are always drawn here.
                            // The joint then ends at the far edge if that is below 1.2w, otherwise
                            // at 1.2w. With a leftover of 0.0124 and w = 0.012 (joint end 0.0144),
                            // the joint is cut at 0.0124.
                            if (halfSizeZ < zBaseTopMin)
                            {
                                vertex[currentNum] = new Vector3(xBasePos, 0, halfSizeZ + zBasePos);

                                line[currentNum] = 0;
                                currentNum++;
                            }
                            else
                            {
                                vertex[currentNum] = new Vector3(xBasePos, 0, zBaseTopMin + zBasePos);
                                vertex[currentNum + 1] = new Vector3(xBasePos, 0, zBaseTopMin + zBasePos);

                                line[currentNum] = 0;
                                line[currentNum + 1] = 1;

                                currentNum += 2;

                                // Between 1.2w and 1.6w, the two upper diagonals are drawn only up
                                // to the far edge, reaching (leftover - 1.2w) / 0.8 in from each
                                // side. From 1.6w on, both are complete and the centre joint runs
                                // from 1.6w to the far edge.
                                if (halfSizeZ < xBase)
                                {
                                    //左下に広がる
                                    halfSizeZ -= zBaseTopMin;
                                    float xret = (float)(halfSizeZ / Math.Tan(tanAngle));

                                    vertex[currentNum + 0] = new Vector3(xret + xBasePos, 0, zBaseTopMin + halfSizeZ + zBasePos);
                                    vertex[currentNum + 1] = new Vector3(wireMeshThickness + xBasePos, 0, zBaseTopMin + zBasePos);
                                    vertex[currentNum + 2] = new Vector3(wireMeshThickness - xret + xBasePos, 0, zBaseTopMin + halfSizeZ + zBasePos);

                                    line[currentNum + 0] = 0;
                                    line[currentNum + 1] = 1;
                                    line[currentNum + 2] = 0;

                                    currentNum += 3;
                                }
                                else
                                {
                                    //右下に広がる
                                    halfSizeZ -= xBase;

                                    vertex[currentNum + 0] = new Vector3(zBase + xBasePos, 0, xBase + zBasePos);
                                    vertex[currentNum + 1] = new Vector3(zBase + xBasePos, 0, xBase + zBasePos);

                                    vertex[currentNum + 2] = new Vector3(wireMeshThickness + xBasePos, 0, zBaseTopMin + zBasePos);
                                    vertex[currentNum + 3] = new Vector3(zBase + xBasePos, 0, xBase + zBasePos);
                                    vertex[currentNum + 4] = new Vector3(zBase + xBasePos, 0, (xBase + halfSizeZ) + zBasePos);

                                    line[currentNum + 0] = 0;
                                    line[currentNum + 1] = 1;

                                    line[currentNum + 2] = 0;
                                    line[currentNum + 3] = 2;
                                    line[currentNum + 4] = 0;

                                    currentNum += 5;
                                }
                            }
                        }
                    }
                    else if (rowZ < numBaseZ - 1)
                    {
                        // Last column, not last row: the leftover width halfSizeX is less than w.
                        // Below 0.5w, only the left joint and the parts of the two left diagonals
                        // that fit are drawn, each cut at the right edge after rising or falling
                        // halfSizeX × 0.8. With X = 0.05, the leftover is 0.002, so those
                        // diagonals end 0.0016 from the joint ends.
                        float halfSizeX = halfSize.X - wireMeshThickness * (numBaseX - 1);

                        if (halfSizeX < zBase)
                        {
                            //上下が広がる
                            float fret = (float)(halfSizeX * Math.Tan(tanAngle));

                            vertex[currentNum + 0] = new Vector3(halfSizeX + xBasePos, 0, zBaseTop - fret + zBasePos);
                            vertex[currentNum + 1] = new Vector3(xBasePos, 0, zBaseTop + zBasePos);
                            vertex[currentNum + 2] = new Vector3(xBasePos, 0, zBaseTop + zBasePos);

                            vertex[currentNum + 3] = new Vector3(xBasePos, 0, zBaseTopMin + zBasePos);
                            vertex[currentNum + 4] = new Vector3(xBasePos, 0, zBaseTopMin + zBasePos);
                            vertex[currentNum + 5] = new Vector3(halfSizeX + xBasePos, 0, zBaseTopMin + fret + zBasePos);

                            line[currentNum + 0] = 1;
                            line[currentNum + 1] = 0;

                            line[currentNum + 2] = 2;
                            line[currentNum + 3] = 0;
                            line[currentNum + 4] = 1;
                            line[currentNum + 5] = 0;

                            currentNum += 6;
                        }
                        else
                        {
                            //左右が広がる
                            halfSizeX -= zBase;
                            // From 0.5w on, the whole left half and the centre joint are drawn.
                            // The two right diagonals are cut at the right edge, which now lies
                            // halfSizeX - 0.5w past the centre: the lower one stops that distance
                            // × 0.8 above z = 0, and the upper one the same amount below 1.6w.
                            float fret = (float)(halfSizeX * Math.Tan(tanAngle));

                            vertex[currentNum + 0] = new Vector3(zBase + halfSizeX + xBasePos, 0, fret + zBasePos);
                            vertex[currentNum + 1] = new Vector3(zBase + xBasePos, 0, zBasePos);
                            vertex[currentNum + 2] = new Vector3(zBase + xBasePos, 0, zBasePos);

                            vertex[currentNum + 3] = new Vector3(xBasePos, 0, zBaseTop + zBasePos);
                            vertex[currentNum + 4] = new Vector3(xBasePos, 0, zBaseTop + zBasePos);
                            vertex[currentNum + 5] = new Vector3(xBasePos, 0, zBaseTopMin + zBasePos);
                            vertex[currentNum + 6] = new Vector3(xBasePos, 0, zBaseTopMin + zBasePos);
                            vertex[currentNum + 7] = new Vector3(zBase + xBasePos, 0, xBase + zBasePos);
                            vertex[currentNum + 8] = new Vector3(zBase + xBasePos, 0, xBase + zBasePos);

                            vertex[currentNum + 9] = new Vector3(zBase + halfSizeX + xBasePos, 0, xBase - fret + zBasePos);
                            vertex[currentNum + 10] = new Vector3(zBase + xBasePos, 0, xBase + zBasePos);
                            vertex[currentNum + 11] = new Vector3(zBase + xBasePos, 0, wireMeshThickness * 2.4f + zBasePos);

                            line[currentNum + 0] = 1;
                            line[currentNum + 1] = 0;
                            line[currentNum + 2] = 1;
                            line[currentNum + 3] = 0;
                            line[currentNum + 4] = 2;
                            line[currentNum + 5] = 0;
                            line[currentNum + 6] = 1;
                            line[currentNum + 7] = 0;
                            line[currentNum + 8] = 1;
                            line[currentNum + 9] = 0;
                            line[currentNum + 10] = 2;
                            line[currentNum + 11] = 0;

                            currentNum += 12;
                        }
                    }
                    else
                    {
                        //右半分だけで拍車を作る
                        float halfSizeX = halfSize.X - wireMeshThickness * (numBaseX - 1);
                        // Corner cell: both leftovers apply, so each wire is cut by whichever
                        // edge, right or far, it reaches first.
                        float halfSizeZ = halfSize.Z - halfLength * (numBaseZ - 1);

                        if (halfSizeX < zBase)
                        {
                            // Narrow case, with the leftover width below 0.5w: nothing is added
                            // unless the leftover depth reaches 0.4w. Then the cut lower-left
                            // diagonal and the joint are drawn as in the last column, with the
                            // joint cut at the far edge below 1.2w.
                            float fret = (float)(halfSizeX * Math.Tan(tanAngle));       //中間にはみ出た値

                            //上から折れ曲がり
                            if (halfSizeZ >= zBaseTop)
                            {
                                vertex[currentNum + 0] = new Vector3(halfSizeX + xBasePos, 0, zBaseTop - fret + zBasePos);
                                vertex[currentNum + 1] = new Vector3(xBasePos, 0, zBaseTop + zBasePos);
                                vertex[currentNum + 2] = new Vector3(xBasePos, 0, zBaseTop + zBasePos);

                                line[currentNum + 0] = 1;
                                line[currentNum + 1] = 0;
                                line[currentNum + 2] = 2;
                                currentNum += 3;

                                if (halfSizeZ < zBaseTopMin)
                                {
                                    vertex[currentNum] = new Vector3(xBasePos, 0, halfSizeZ + zBasePos);

                                    line[currentNum] = 0;
                                    currentNum++;
                                }
                                else
                                {
                                    vertex[currentNum + 0] = new Vector3(xBasePos, 0, zBaseTopMin + zBasePos);
                                    vertex[currentNum + 1] = new Vector3(xBasePos, 0, zBaseTopMin + zBasePos);

                                    halfSizeZ -= zBaseTopMin;
                                    // Above 1.2w, the upper-left diagonal leaves through the far
                                    // edge if the remaining depth divided by the leftover width is
                                    // below its slope of 0.8, ending depth / 0.8 across. Otherwise
                                    // it leaves through the right edge, ending width × 0.8 up.
                                    if (halfSizeZ / halfSizeX < 0.8)
                                    {
                                        fret = (float)(halfSizeZ / Math.Tan(tanAngle));
                                        vertex[currentNum + 2] = new Vector3(fret + xBasePos, 0, zBaseTopMin + halfSizeZ + zBasePos);
                                    }
                                    else
                                    {
                                        fret = (float)(halfSizeX * Math.Tan(tanAngle));
                                        vertex[currentNum + 2] = new Vector3(halfSizeX + xBasePos, 0, zBaseTopMin + fret + zBasePos);
                                    }

                                    line[currentNum + 0] = 0;
                                    line[currentNum + 1] = 1;
                                    line[currentNum + 2] = 0;
                                    currentNum += 3;
                                }
                            }
                        }
                        else
                        {
                            //まず先端は固定
                            halfSizeX -= zBase;
                            // Wide case: halfSizeX now measures past the centre. The lower-right
                            // diagonal reaches the right edge first when the depth divided by that
                            // width exceeds 0.8, otherwise the far edge. fret, the far-edge
                            // crossing distance halfSizeZ / 0.8, is also used for the mirrored
                            // lower-left diagonal when the depth is below 0.4w.
                            float fret = (float)(halfSizeZ / Math.Tan(tanAngle));     //先端始点に来るのは左右がはみ出た長さ

                            if (halfSizeZ / halfSizeX > 0.8)
                            {
                                //上下にはみ出たほうを優先する
                                float frett = (float)(halfSizeX * Math.Tan(tanAngle));
                                vertex[currentNum] = new Vector3(zBase + halfSizeX + xBasePos, 0, frett + zBasePos);
                            }
                            else
                            {
                                vertex[currentNum] = new Vector3(zBase + fret + xBasePos, 0, halfSizeZ + zBasePos);
                            }

                            line[currentNum] = 1;
                            currentNum++;

                            if (halfSizeZ < zBaseTop)
                            {
                                vertex[currentNum + 0] = new Vector3(zBase + xBasePos, 0, zBasePos);
                                vertex[currentNum + 1] = new Vector3(zBase + xBasePos, 0, zBasePos);
                                vertex[currentNum + 2] = new Vector3(zBase - fret + xBasePos, 0, halfSizeZ + zBasePos);

                                line[currentNum + 0] = 0;
                                line[currentNum + 1] = 1;
                                line[currentNum + 2] = 0;
                                currentNum += 3;
                            }
                            else
                            {
                                vertex[currentNum + 0] = new Vector3(zBase + xBasePos, 0, zBasePos);
                                vertex[currentNum + 1] = new Vector3(zBase + xBasePos, 0, zBasePos);
                                vertex[currentNum + 2] = new Vector3(xBasePos, 0, zBaseTop + zBasePos);
                                vertex[currentNum + 3] = new Vector3(xBasePos, 0, zBaseTop + zBasePos);

                                line[currentNum + 0] = 0;
                                line[currentNum + 1] = 1;
                                line[currentNum + 2] = 0;
                                line[currentNum + 3] = 2;
                                currentNum += 4;

                                // The remaining steps follow the last-row rules. The joint is cut
                                // at the far edge up to 1.2w, and the upper-left diagonal is cut
                                // at the far edge below 1.6w. From 1.6w, the upper-left is
                                // complete, the upper-right is cut at the right edge, and the
                                // centre joint ends at the far edge.
                                if (halfSizeZ <= zBaseTopMin)
                                {
                                    vertex[currentNum] = new Vector3(xBasePos, 0, halfSizeZ + zBasePos);

                                    line[currentNum] = 0;
                                    currentNum++;
                                }
                                else
                                {
                                    vertex[currentNum + 0] = new Vector3(xBasePos, 0, zBaseTopMin + zBasePos);
                                    vertex[currentNum + 1] = new Vector3(xBasePos, 0, zBaseTopMin + zBasePos);

                                    line[currentNum + 0] = 0;
                                    line[currentNum + 1] = 1;
                                    currentNum += 2;

                                    if (halfSizeZ < xBase)
                                    {
                                        halfSizeZ -= zBaseTopMin;
                                        fret = (float)(halfSizeZ / Math.Tan(tanAngle));

                                        vertex[currentNum + 0] = new Vector3(fret + xBasePos, 0, zBaseTopMin + halfSizeZ + zBasePos);

                                        line[currentNum + 0] = 0;
                                        currentNum++;
                                    }
                                    else
                                    {
                                        fret = (float)(halfSizeX * Math.Tan(tanAngle));

                                        vertex[currentNum + 0] = new Vector3(zBase + xBasePos, 0, xBase + zBasePos);
                                        vertex[currentNum + 1] = new Vector3(zBase + xBasePos, 0, xBase + zBasePos);
                                        vertex[currentNum + 2] = new Vector3(zBase + halfSizeX + xBasePos, 0, xBase - fret + zBasePos);

                                        vertex[currentNum + 3] = new Vector3(zBase + xBasePos, 0, xBase + zBasePos);
                                        vertex[currentNum + 4] = new Vector3(zBase + xBasePos, 0, halfSizeZ + zBasePos);

                                        line[currentNum + 0] = 0;
                                        line[currentNum + 1] = 1;
                                        line[currentNum + 2] = 0;

                                        line[currentNum + 3] = 2;
                                        line[currentNum + 4] = 0;
                                        currentNum += 5;
                                    }
                                }
                            }
                        }
                    }
                } //for (rowZ)
            } //for (columnX)
        }

        /// <summary>
        /// 頂点情報取得
        /// 四角
        /// </summary>
        /// <param name="vertex">頂点情報（ref）</param>
        /// <param name="line">線情報（ref）</param>
        private void SetVertexWireMesh2(ref Vector3[] vertex, ref int[] line)
        {
            // Same early return as the other builders when the pitch is zero or negative.
            if (m_MeshPitch <= 0)
            {
                return;
            }

            Vector3 halfSize;

            //スナップサイズが0でなければ2D矩形サイズに置き換える
            halfSize = m_SnapSize != default(Vector3) ? m_SnapSize : m_Size;

            // Grid spacing is the pitch plus one thickness. Example: pitch 0.01 and thickness
            // 0.002 give 0.012, so an X size of 0.1 yields (int)(8.33) + 1 = 9 lines along Z, at
            // offsets 0 to 0.096 from the left edge.
            float meshPitch = m_MeshPitch + m_Thickness;      //枠線同士の間隔

            int numX = (int)(halfSize.X / meshPitch) + 1;
            int numZ = (int)(halfSize.Z / meshPitch) + 1;

            //中心座標が0,0,0になるように座標を調整するための値
            float xHalfSize = halfSize.X / 2.0f;
            float zHalfSize = halfSize.Z / 2.0f;

            //フェイス選択に使用する頂点を初期化する
            SetSelectFaceVertex();

            // Two endpoints per line, exactly enough for numX vertical plus numZ horizontal lines.
            // A direction skipped below leaves its share as default zero vectors with a line value
            // of 0.
            int verNum = (numX + numZ) * 2;        //(位置、太さ)の2つの端点
            vertex = new Vector3[verNum];
            line = new int[verNum];

            int currentNum = 0;

            //------------------
            //たて線
            //------------------
            if (halfSize.Z > m_Thickness)
            {
                // Vertical lines are emitted only when the depth exceeds one wire thickness. Each
                // spans the full depth from -Z/2 to Z/2 at its X offset, with width factor 1.
                for (int x = 0; x < numX; x++)
                {
                    float xBasePos = meshPitch * x;

                    vertex[currentNum + 0] = new Vector3(xBasePos - xHalfSize, 0, -zHalfSize);
                    vertex[currentNum + 1] = new Vector3(xBasePos - xHalfSize, 0, zHalfSize);

                    line[currentNum + 0] = 1;
                    line[currentNum + 1] = 0;

                    currentNum += 2;
                }
            }

            //------------------
            //よこ線
            //------------------
            if (halfSize.X > m_Thickness)
            {
                // Horizontal lines follow the same rule with X and Z swapped. They continue at
                // whatever write position the vertical pass reached.
                for (int z = 0; z < numZ; z++)
                {
                    float zBasePos = meshPitch * z;

                    vertex[currentNum + 0] = new Vector3(-xHalfSize, 0, zBasePos - zHalfSize);
                    vertex[currentNum + 1] = new Vector3(xHalfSize, 0, zBasePos - zHalfSize);

                    line[currentNum + 0] = 1;
                    line[currentNum + 1] = 0;

                    currentNum += 2;
                }
            }
        }

        /// <summary>
        /// 頂点情報取得
        /// 四角
        /// </summary>
        /// <param name="vertex">頂点情報（ref）</param>
        /// <param name="line">線情報（ref）</param>
        private void SetVertexWireMesh3(ref Vector3[] vertex, ref int[] line)
        {
            // Same early return as the other builders when the pitch is zero or negative.
            if (m_MeshPitch <= 0)
            {
                return;
            }

            Vector3 halfSize;
            //スナップサイズが0でなければ2D矩形サイズに置き換える
            halfSize = m_SnapSize != default(Vector3) ? m_SnapSize : m_Size;
            // The mesh is centred on the origin, so the rectangle runs from -X/2 to X/2 and from
            // -Z/2 to Z/2.
            float xHalfSize = halfSize.X / 2.0f;
            float zHalfSize = halfSize.Z / 2.0f;

            //フェイス選択に使用する頂点を初期化する
            SetSelectFaceVertex();

            float meshPitch = m_MeshPitch;
            float meshHalfPitch = meshPitch * 0.5f;

            // Anchor points are one pitch apart along X and half a pitch apart along Z, so a line
            // between matching anchors on adjacent sides has a Z-to-X slope of 0.5, the tangent of
            // the angle used below. Example: pitch 0.02, X = 0.05 and Z = 0.035 give numX = 2 and
            // numZ = 3.
            int numX = (int)(halfSize.X / meshPitch);
            int numZ = (int)(halfSize.Z / meshHalfPitch);

            // The capacity matches what a full build writes: the first loop writes (numX + numZ) ×
            // 2 entries, the second (numX + numZ) × 2 + 2, and the corner piece 2.
            int verNum = (numX + numZ) * 4 + 4;   //(位置、太さ)の2つの端点
            vertex = new Vector3[verNum];
            line = new int[verNum];

            //作れない時はこれ以上作らない
            if (halfSize.X < meshPitch * 0.5f || halfSize.Z < meshHalfPitch * 0.5f)
            {
                // Too small for half a pitch in X or a quarter pitch in Z: the arrays stay
                // allocated but all zero, so nothing is drawn.
                return;
            }

            // The anchors walk once around the area covered by whole steps, starting at the corner
            // (-X/2, -Z/2). They run along the -Z edge in X, along the side at xExt in Z, back
            // along the side at zExt, and down the left edge, numX + numZ + numX + numZ points in
            // all.
            Vector3[] origin = new Vector3[(numX + numZ) * 2];

            // xExt and zExt are the extents covered by whole steps. In the example they are 0.04
            // and 0.03, leaving 0.01 and 0.005 uncovered.
            float xExt = meshPitch * numX;
            float zExt = meshHalfPitch * numZ;

            //最小が1以下なら1にする
            if (origin.Length <= 1)
            {
                // The array length is twice a count, so it is never 1. This branch runs only when
                // both counts are zero, and a single anchor at the first corner lets the second
                // loop run once.
                origin = new Vector3[] { new Vector3(-xHalfSize, 0, -zHalfSize) };
            }
            else
            {
                //始点を定義
                int num = 0;

                //上から始点を定義する
                for (int x = 0; x < numX; x++)
                {
                    origin[num] = new Vector3(meshPitch * x - xHalfSize, 0, -zHalfSize);
                    num++;
                }

                for (int z = 0; z < numZ; z++)
                {
                    origin[num] = new Vector3(xExt - xHalfSize, 0, meshHalfPitch * z - zHalfSize);
                    num++;
                }

                for (int x = numX; x > 0; x--)
                {
                    origin[num] = new Vector3(meshPitch * x - xHalfSize, 0, zExt - zHalfSize);
                    num++;
                }

                for (int z = numZ; z > 0; z--)
                {
                    origin[num] = new Vector3(-xHalfSize, 0, meshHalfPitch * z - zHalfSize);
                    num++;
                }
            }


            //傾きを出す
            double Angle = Math.Atan(0.5);

            //左右、上下にはみ出た長さ
            float xRetZ = halfSize.X - xExt;
            float zRetX = halfSize.Z - zExt;

            //引くベクトルを設定
            float xRet = (float)(xRetZ * Math.Tan(Angle));
            // These offsets push an endpoint on the xExt or zExt side out to the real edge along
            // the 0.5 slope. In the example, xRet = 0.01 × 0.5 = 0.005 and zRet = 0.005 / 0.5 =
            // 0.01.
            float zRet = (float)(zRetX / Math.Tan(Angle));

            //カウンタ
            int currentNum = 0;

            //半分
            Vector3 retX = new Vector3(xRetZ, 0, -xRet);
            // First family of lines, whose Z falls as X rises. retX moves an endpoint by +X and
            // -Z; retZ moves one by -X and +Z.
            Vector3 retZ = new Vector3(-zRet, 0, zRetX);

            //左上から下に半分
            for (int i = 0; i < origin.Length / 2; i++)
            {
                // Pairs the (i+1)-th anchor forward from the start with the (i+1)-th anchor
                // backward. Once i reaches numX, the forward anchor lies on the xExt side and gets
                // retX to reach the right edge. Once i reaches numZ, the backward anchor lies on
                // the zExt side and gets retZ.
                int leftNum = i + 1;
                int rightNum = origin.Length - i - 1;

                //右
                if (i < numX)
                {
                    vertex[currentNum + 0] = origin[leftNum];
                }
                else
                {
                    vertex[currentNum + 0] = origin[leftNum] + retX;
                }

                if (i < numZ)
                {
                    vertex[currentNum + 1] = origin[rightNum];
                }
                else
                {
                    vertex[currentNum + 1] = origin[rightNum] + retZ;
                }

                //太さを与える
                line[currentNum + 0] = 1;
                line[currentNum + 1] = 0;

                currentNum += 2;
            }

            // Second family of lines, whose Z rises with X; the offsets are mirrored to +X and +Z.
            retX = new Vector3(xRetZ, 0, xRet);
            retZ = new Vector3(zRet, 0, zRetX);

            //左上から下に半分
            for (int i = 0; i <= origin.Length / 2; i++)
            {
                // Walks outward from the anchor at index numX, where the -Z edge meets the xExt
                // side, one step each way. The indices wrap around the ring, so the backward walk
                // continues from the end of the array onto the left edge.
                int leftNum = numX - i;
                int rightNum = numX + i;

                Vector3 vec;
                vec = new Vector3();

                if (leftNum < 0)
                {
                    leftNum += origin.Length;
                }

                if (rightNum >= origin.Length)
                {
                    rightNum -= origin.Length;
                }

                //左
                vertex[currentNum + 0] = origin[leftNum];

                // Right-hand anchors within numZ steps lie on the xExt side and are pushed to the
                // right edge with retX; beyond that they lie on the zExt side and take retZ. At
                // exactly numZ the anchor is the corner (xExt, zExt), and retZ is used there only
                // if it keeps the endpoint within X/2.
                if (i < numZ)
                {
                    vec = retX;
                }
                else
                {
                    if (i == numZ)
                    {
                        //Zが指定数を満たさないとき
                        if (origin[rightNum].X + retZ.X > xHalfSize)
                        {
                            vec = retX;
                        }
                        else
                        {
                            vec = retZ;
                        }
                    }
                    else
                    {
                        vec = retZ;
                    }
                }

                vertex[currentNum + 1] = origin[rightNum] + vec;

                //太さを与える
                line[currentNum + 0] = 1;
                line[currentNum + 1] = 0;

                currentNum += 2;
            }

            // A corner piece is added in the strip beyond both xExt and zExt only when both
            // leftovers exceed half a step. It joins the right edge to the far edge with the
            // falling slope of the first family.
            if (xRetZ > meshPitch * 0.5f && zRetX > meshHalfPitch * 0.5f)
            {
                float retTop = (meshPitch - xRetZ) * (float)Math.Tan(Angle);
                vertex[currentNum] = new Vector3(xHalfSize, 0, zExt + retTop - zHalfSize);

                float retLeft = (meshHalfPitch - zRetX) / (float)Math.Tan(Angle);
                vertex[currentNum + 1] = new Vector3(xExt + retLeft - xHalfSize, 0, zHalfSize);

                line[currentNum + 0] = 1;
                line[currentNum + 1] = 0;

                currentNum += 2;
            }
        }

        /// <summary>
        /// 状態保存する場合
        /// </summary>
        private void CreateLine(Vector3[] vertex, int[] line)
        {
            // Compiles each flagged pair as a GL line whose pixel width is the line value, in the
            // part's diffuse color. It uses the same pairing rule as CreatePolygonLine.
            m_ModelEdgeListID1 = GL.GenLists(1);
            GL.NewList(m_ModelEdgeListID1, ListMode.Compile);
            GL.Color3(m_Diffuse.R, m_Diffuse.G, m_Diffuse.B);

            for (int i = 0; i < line.Count(); i++)
            {
                //線が描かれている
                if (line[i] >= 1 && i < vertex.Count() - 1)
                {
                    //線太さを与える
                    GL.LineWidth(line[i]);

                    GL.Begin(PrimitiveType.Lines);
                    GL.Vertex3(vertex[i]);
                    GL.Vertex3(vertex[i + 1]);
                    GL.End();
                }
            }
            GL.EndList();
        }

        /// <summary>
        /// 状態保存せずに描いたほうが早い場合
        /// </summary>
        private void CreatePolygonLine(Vector3[] vertex, int[] line)
        {
            // Null arrays mean no mesh was built; the earlier display list and mesh arrays are
            // then left as they were.
            if (vertex == null || line == null)
            {
                return;
            }

            // The previously compiled wire list is freed before a new one is generated, so
            // repeated rebuilds do not pile up lists.
            if (m_ModelEdgeListID1 > 0)
            {
                GL.DeleteLists(m_ModelEdgeListID1, 1);
                m_ModelEdgeListID1 = 0;
            }

            // Each flagged index produces two quads of four points, eight entries, and at most
            // vertex.Length - 1 indices can be flagged. This size therefore allows twice what can
            // be written.
            m_MeshVertex = new Vector3[(vertex.Length - 1) * 8 * 2];              //最大4面

            m_MeshFaceInfo = new List<FaceInfo>();
            int perCount = 0;

            m_ModelEdgeListID1 = GL.GenLists(1);
            GL.NewList(m_ModelEdgeListID1, ListMode.Compile);

            // Every top quad gets the +Y normal and every bottom quad -Y, because all wires lie
            // flat in the y = 0 plane.
            Vector3 normalTop = new Vector3(0, 1, 0);
            Vector3 normalBack = new Vector3(0, -1, 0);

            //共通で使用する鏡部分の法線ベクトルと頂点情報列数
            int Times = 4;
            // Top and Bottom get fresh arrays for each quad. normals is one zero-filled array that
            // is passed unchanged to every face.
            int[] normals = new int[Times];      //法線ベクトル
            int[] Top = new int[Times];            //添字頂点列
            int[] Bottom = new int[Times];        //添字頂点列

            for (int i = 0; i < line.Count(); i++)
            {
                if (line[i] >= 1 && i < vertex.Count() - 1)
                {
                    Vector3 vec = vertex[i + 1] - vertex[i];

                    // Half-diagonal of the wire's square end. Rotating the wire direction, scaled
                    // to this length, by ±135° about Y at the start and ±45° at the end gives
                    // corners offset by half the width both sideways and along the wire. Each quad
                    // is thus thickness × line value wide and overhangs each endpoint by half
                    // that. Example: thickness 0.002 and line value 1 give 0.001414, so the
                    // corners sit 0.001 out and 0.001 past each end.
                    float length = (float)(m_Thickness * 0.5f * Math.Sqrt(2) * line[i]);
                    Vector3 retLine = vec.Normalized() * length;

                    Matrix4 mat;

                    // Angles are converted to radians for Quaternion.FromAxisAngle. Only the Y
                    // axis is used, so the corners stay in the y = 0 plane.
                    mat = Matrix4.CreateFromQuaternion(Quaternion.FromAxisAngle(new Vector3(0, 1, 0), 135.0f * (float)Math.PI / 180.0f));
                    Vector3 leftTop = Vector3.TransformPosition(retLine, mat);

                    mat = Matrix4.CreateFromQuaternion(Quaternion.FromAxisAngle(new Vector3(0, 1, 0), -135.0f * (float)Math.PI / 180.0f));
                    Vector3 leftBottom = Vector3.TransformPosition(retLine, mat);

                    mat = Matrix4.CreateFromQuaternion(Quaternion.FromAxisAngle(new Vector3(0, 1, 0), -45.0f * (float)Math.PI / 180.0f));
                    Vector3 rightTop = Vector3.TransformPosition(retLine, mat);

                    mat = Matrix4.CreateFromQuaternion(Quaternion.FromAxisAngle(new Vector3(0, 1, 0), 45.0f * (float)Math.PI / 180.0f));
                    Vector3 rightBottom = Vector3.TransformPosition(retLine, mat);


                    // Top face order is the two start corners, then the end corners in the
                    // opposite sideways order, so the four points go round the rectangle instead
                    // of crossing.
                    m_MeshVertex[perCount + 0] = vertex[i] + leftTop;
                    m_MeshVertex[perCount + 1] = vertex[i] + leftBottom;
                    m_MeshVertex[perCount + 2] = vertex[i + 1] + rightTop;
                    m_MeshVertex[perCount + 3] = vertex[i + 1] + rightBottom;

                    Top = new int[Times];

                    for (int p = 0; p < Times; p++)
                    {
                        Top[p] = perCount + p;
                    }

                    // The face entry records the four indices just written, keeping m_MeshFaceInfo
                    // in step with m_MeshVertex.
                    m_MeshFaceInfo.Add(new FaceInfo(Times, Top, false, -1, normals));

                    GL.Begin(PrimitiveType.Quads);
                    GL.Normal3(normalTop);

                    for (int p = 0; p < Times; p++)
                    {
                        // Texture coordinates are the X and Z positions times four, so the texture
                        // repeats every 0.25 across the whole part rather than once per wire.
                        GL.TexCoord2(m_MeshVertex[perCount + p].X * 4.0f, m_MeshVertex[perCount + p].Z * 4.0f);
                        GL.Vertex3(m_MeshVertex[perCount + p]);
                    }
                    GL.End();

                    perCount += Times;

                    // The bottom face reuses the same four corners in reverse order, so it winds
                    // the other way and faces -Y.
                    m_MeshVertex[perCount + 0] = vertex[i + 1] + rightBottom;
                    m_MeshVertex[perCount + 1] = vertex[i + 1] + rightTop;
                    m_MeshVertex[perCount + 2] = vertex[i] + leftBottom;
                    m_MeshVertex[perCount + 3] = vertex[i] + leftTop;

                    Bottom = new int[Times];

                    for (int p = 0; p < Times; p++)
                    {
                        Bottom[p] = perCount + p;
                    }
                    m_MeshFaceInfo.Add(new FaceInfo(Times, Bottom, false, -1, normals));

                    GL.Begin(PrimitiveType.Quads);
                    GL.Normal3(normalBack);

                    for (int p = 0; p < Times; p++)
                    {
                        GL.TexCoord2(m_MeshVertex[perCount + p].X * 4.0f, m_MeshVertex[perCount + p].Z * 4.0f);
                        GL.Vertex3(m_MeshVertex[perCount + p]);
                    }
                    GL.End();

                    perCount += Times;
                }
            }
            GL.EndList();
        }

        /// <summary>
        /// 面情報を蓄える。
        /// </summary>
        private void SetFaceInfo()
        {
            // Replaces any existing faces with two over the four corners of m_Vertex, one per
            // winding. m_Vertex must already hold those four corners, which SetSelectFaceVertex
            // provides.
            m_FaceInfo.Clear();

            //↑↓の順番で作る
            m_FaceInfo.Add(new FaceInfo(4, new int[] { 0, 1, 2, 3 }, false, -1, new int[] { 1, 1, 1, 1 }));
            m_FaceInfo.Add(new FaceInfo(4, new int[] { 0, 3, 2, 1 }, false, -1, new int[] { 1, 1, 1, 1 }));
        }

        /// <summary>
        /// 当たり判定点の頂点作成関数
        /// </summary>
        private void SetSelectFaceVertex()
        {
            // Rebuilds m_Vertex as the flat rectangle of the snap size (or the model size) at y =
            // 0. SetFaceInfo's indices 0 to 3 and the hot or selected outline in Draw use these
            // corners.
            Vector3 halfSize;
            //スナップサイズが0でなければ2D矩形サイズに置き換える
            halfSize = m_SnapSize != default(Vector3) ? m_SnapSize : m_Size;
            float xHalfSize = halfSize.X / 2.0f;
            float zHalfSize = halfSize.Z / 2.0f;

            m_Vertex = new Vector3[4];

            m_Vertex[0] = new Vector3(-xHalfSize, 0, -zHalfSize);               //SnapPos.eBackLeft
            m_Vertex[1] = new Vector3(xHalfSize, 0, -zHalfSize);           //SnapPos.eBackRight
            m_Vertex[2] = new Vector3(xHalfSize, 0, zHalfSize);                 //SnapPos.eFrontRight
            m_Vertex[3] = new Vector3(-xHalfSize, 0, zHalfSize);                //SnapPos.eFrontLeft

            m_ModelEdgeListID2 = -1;            //使わないディスプレイリスト
        }

        /// <summary>
        /// ワイヤーメッシュを描画する
        /// </summary>
        private void DrawWireMesh()
        {
            // Replays the list compiled by CreatePolygonLine. That list holds only normals,
            // texture coordinates and vertices, so color, material and texture come from the state
            // Draw sets before this call.
            GL.CallList(m_ModelEdgeListID1);
        }
        #endregion 頂点  

        #region その他

        /// <summary>
        /// ディスプレイリスト作成関数
        /// </summary>
        public override void CreateDisplayList()
        {
        }
        #endregion その他

        #endregion 作成
        #region カット    

        /// <summary>
        /// 切り取った頂点を作る
        /// </summary>
        /// <param name="vertices">頂点情報</param>
        /// <param name="lines">線情報</param>
        private void ChangeCutVertex(ref Vector3[] vertices, ref int[] lines)
        {
            // Cut angles are stored at indices 0, 2, 4 and 6 of m_CutAngles for front, back, right
            // and left. Each nonzero angle clips the wires in that order, so later cuts work on
            // endpoints already moved by earlier ones.
            if (vertices == null || lines == null)
            {
                return;
            }

            //前方にカットがある場合
            if (m_CutAngles[0] != 0)
            {
                ChangeCutVertexMode(CuttingMode.eCutFront, ref vertices, ref lines);
            }

            //後方にカットがある場合
            if (m_CutAngles[2] != 0)
            {
                ChangeCutVertexMode(CuttingMode.eCutBack, ref vertices, ref lines);
            }

            //右側にカットがある場合
            if (m_CutAngles[4] != 0)
            {
                ChangeCutVertexMode(CuttingMode.eCutRight, ref vertices, ref lines);
            }

            //左側にカットがある場合
            if (m_CutAngles[6] != 0)
            {
                ChangeCutVertexMode(CuttingMode.eCutLeft, ref vertices, ref lines);
            }
        }

        /// <summary>
        /// 切り取った頂点を作る
        /// </summary>
        /// <param name="mode">切り取る位置</param>
        /// <param name="vertices">頂点情報</param>
        private void ChangeCutVertexMode(CuttingMode mode, ref Vector3[] vertices, ref int[] lines)
        {
            //切るべき平面を出す
            float a, b;
            bool[] judgement = new bool[vertices.Length];

            // GetLineEquation gives the cut as a line z = a·x + b in the XZ plane.
            GetLineEquation(mode, out a, out b);

            //切る面を出す
            bool top = false;
            bool bottom = false;

            // Front cuts remove what lies past the line toward +Z, and back cuts what lies toward
            // -Z. Side cuts pick their side from the sign of their angle: a positive angle removes
            // the +Z side.
            if (mode == CuttingMode.eCutFront)
            {
                top = true;
            }
            else if (mode == CuttingMode.eCutBack)
            {
                bottom = true;
            }
            else if (mode == CuttingMode.eCutRight && m_CutAngles[4] > 0 ||
                mode == CuttingMode.eCutLeft && m_CutAngles[6] > 0)
            {
                top = true;
            }
            else
            {
                bottom = true;
            }

            for (int i = 0; i < vertices.Length; i++)
            {
                // Z of the cut line at this vertex's X, compared below with the vertex's own Z; a
                // vertex exactly on the line is kept.
                float z = a * vertices[i].X + b;

                if (top)
                {
                    judgement[i] = z < vertices[i].Z;
                }
                else if (bottom)
                {
                    judgement[i] = z > vertices[i].Z;
                }

                // Vertices are taken in pairs (i-1, i) with odd i, matching the even-indexed
                // layout the builders keep. When both ends are cut, the pair's flag is cleared so
                // CreatePolygonLine skips it; the coordinates are left unchanged.
                if (i % 2 == 1)
                {
                    if (judgement[i] == true && judgement[i - 1] == true)
                    {
                        lines[i - 1] = 0;
                    }
                    else if (judgement[i] != judgement[i - 1])
                    {
                        Vector3 col;
                        // When one end is cut, it is replaced by the crossing of the wire and the
                        // cut line. Solving a·x + b = slope·x + intercept gives x = (intercept -
                        // b) / (a - slope) and z = a·x + b. Example: a = 0, b = 0.05, front cut,
                        // wire from (0, 0) to (0.1, 0.1): slope 1 and intercept 0 move the end
                        // (0.1, 0.1) to (0.05, 0.05). A wire along Z has no slope, so its crossing
                        // is taken on the cut line at that X.
                        if (vertices[i].X - vertices[i - 1].X != 0)
                        {
                            //線分の傾きと切片
                            float slope = (vertices[i].Z - vertices[i - 1].Z) / (vertices[i].X - vertices[i - 1].X);
                            float intercept = vertices[i].Z - vertices[i].X * slope;

                            //切る面との交点
                            float crossX = (intercept - b) / (a - slope);
                            float crossZ = (a * intercept - slope * b) / (a - slope);
                            col = new Vector3(crossX, 0, crossZ);
                        }
                        else
                        {
                            //切る面をｘ=vertex[i].Xとする
                            col = new Vector3(vertices[i].X, vertices[i].Y, a * vertices[i].X + b);
                        }

                        // Only the end judged to be cut is moved, and its Y is kept.
                        if (judgement[i] == true)
                        {
                            vertices[i] = new Vector3(col.X, vertices[i].Y, col.Z);
                        }
                        else
                        {
                            vertices[i - 1] = new Vector3(col.X, vertices[i - 1].Y, col.Z);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 頂点データを最新に更新する
        /// </summary>
        private void SetSnapVertex()
        {
            // Starts from the plain box corners from SetSquareVertices, then moves the corners on
            // the low side of each cut inward. One corner of each cut side stays on the edge, and
            // the other moves by the full opposite extent times the tangent of the angle.
            Vector3 halfSize;
            //スナップサイズが0でなければ2D矩形サイズに置き換える
            halfSize = m_SnapSize != default(Vector3) ? m_SnapSize : m_Size;

            //６方向の頂点を作る
            SetSquareVertices(ref m_SnapVertices);

            //各カットで傾きのある場合の処理
            float angle;
            //前        
            if (m_CutAngles[0] != 0)
            {
                angle = m_CutAngles[0];
                // Front cut: the low front corner pair moves to Z/2 - X·tan|angle|. Example: X =
                // 0.1, Z = 0.2 and 10° give 0.1 - 0.1 × 0.1763 ≈ 0.0824.
                float xFrontAngle = halfSize.Z / 2 - halfSize.X * (float)Math.Tan(Math.Abs(angle) * Math.PI / 180);

                // Positive angles move the right-hand front corners and negative ones the
                // left-hand corners; zero is already excluded by the test above.
                if (angle > 0)
                {
                    //右が低く
                    m_SnapVertices[(int)SnapPos.eFrontTopRight].Z = xFrontAngle;
                    m_SnapVertices[(int)SnapPos.eFrontBottomRight].Z = xFrontAngle;
                }
                else if (angle < 0)
                {
                    //左が低く
                    m_SnapVertices[(int)SnapPos.eFrontTopLeft].Z = xFrontAngle;
                    m_SnapVertices[(int)SnapPos.eFrontBottomLeft].Z = xFrontAngle;
                }
            }

            //後方
            if (m_CutAngles[2] != 0)
            {
                angle = m_CutAngles[2];
                // The back cut mirrors the front: the low corners move to X·tan|angle| - Z/2,
                // measured from the -Z edge.
                float xBackAngle = halfSize.X * (float)Math.Tan(Math.Abs(angle) * Math.PI / 180) - halfSize.Z / 2;

                if (angle > 0)
                {
                    //右が低く
                    m_SnapVertices[(int)SnapPos.eBackTopRight].Z = xBackAngle;
                    m_SnapVertices[(int)SnapPos.eBackBottomRight].Z = xBackAngle;
                }
                else if (angle < 0)
                {
                    //左が低く
                    m_SnapVertices[(int)SnapPos.eBackTopLeft].Z = xBackAngle;
                    m_SnapVertices[(int)SnapPos.eBackBottomLeft].Z = xBackAngle;
                }
            }

            //右
            if (m_CutAngles[4] != 0)
            {
                angle = m_CutAngles[4];
                // Side cuts do the same along X. The right cut moves a right corner pair to X/2 -
                // Z·tan|angle|: the front pair for positive angles, the back pair for negative
                // ones.
                float zBackAngle = halfSize.X / 2 - halfSize.Z * (float)Math.Tan(Math.Abs(angle) * Math.PI / 180);

                if (angle > 0)
                {
                    //前が低く
                    m_SnapVertices[(int)SnapPos.eFrontTopRight].X = zBackAngle;
                    m_SnapVertices[(int)SnapPos.eFrontBottomRight].X = zBackAngle;
                }
                else if (angle < 0)
                {
                    //後が低く
                    m_SnapVertices[(int)SnapPos.eBackTopRight].X = zBackAngle;
                    m_SnapVertices[(int)SnapPos.eBackBottomRight].X = zBackAngle;
                }

                // When a front or back cut also exists, the shared corner lies on both cut lines.
                // It is replaced by their crossing from GetCutCrossPoint, at the top (Y/2) and
                // bottom (-Y/2) heights, overriding any single-cut value on that corner.
                if (m_CutAngles[0] != 0)
                {
                    Vector3 col = GetCutCrossPoint(CuttingMode.eCutFront, CuttingMode.eCutRight);
                    m_SnapVertices[(int)SnapPos.eFrontTopRight] = new Vector3(col.X, halfSize.Y / 2, col.Z);
                    m_SnapVertices[(int)SnapPos.eFrontBottomRight] = new Vector3(col.X, -halfSize.Y / 2, col.Z);
                }

                if (m_CutAngles[2] != 0)
                {
                    Vector3 col = GetCutCrossPoint(CuttingMode.eCutBack, CuttingMode.eCutRight);
                    m_SnapVertices[(int)SnapPos.eBackTopRight] = new Vector3(col.X, halfSize.Y / 2, col.Z);
                    m_SnapVertices[(int)SnapPos.eBackBottomRight] = new Vector3(col.X, -halfSize.Y / 2, col.Z);
                }
            }

            //左
            if (m_CutAngles[6] != 0)
            {
                angle = m_CutAngles[6];
                // Left cut: the low corners move to Z·tan|angle| - X/2, the front pair for
                // positive angles and the back pair for negative ones. Crossings with front or
                // back cuts then override these, as on the right side.
                float zFrontAngle = halfSize.Z * (float)Math.Tan(Math.Abs(angle) * Math.PI / 180) - halfSize.X / 2;

                if (angle > 0)
                {
                    //前低く
                    m_SnapVertices[(int)SnapPos.eFrontTopLeft].X = zFrontAngle;
                    m_SnapVertices[(int)SnapPos.eFrontBottomLeft].X = zFrontAngle;
                }
                else if (angle < 0)
                {
                    //後が低く
                    m_SnapVertices[(int)SnapPos.eBackTopLeft].X = zFrontAngle;
                    m_SnapVertices[(int)SnapPos.eBackBottomLeft].X = zFrontAngle;
                }

                //とカットしている場合は交線の座標としなければならない
                if (m_CutAngles[0] != 0)
                {
                    Vector3 col = GetCutCrossPoint(CuttingMode.eCutFront, CuttingMode.eCutLeft);
                    m_SnapVertices[(int)SnapPos.eFrontTopLeft] = new Vector3(col.X, halfSize.Y / 2, col.Z);
                    m_SnapVertices[(int)SnapPos.eFrontBottomLeft] = new Vector3(col.X, -halfSize.Y / 2, col.Z);
                }

                if (m_CutAngles[2] != 0)
                {
                    Vector3 col = GetCutCrossPoint(CuttingMode.eCutBack, CuttingMode.eCutLeft);
                    m_SnapVertices[(int)SnapPos.eBackTopLeft] = new Vector3(col.X, halfSize.Y / 2, col.Z);
                    m_SnapVertices[(int)SnapPos.eBackBottomLeft] = new Vector3(col.X, -halfSize.Y / 2, col.Z);
                }
            }
        }

        #endregion カット  
    }
}
