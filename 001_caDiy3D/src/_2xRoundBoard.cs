/*
 * Models a round board built like a cylinder: the diameter is held in X and Y, which are always
 * written together, and the thickness runs along local Z. Size, round and mode changes flow into
 * SetCylinderVertex or SetRound. Both reset the box corners and then call SetRoundExecute, which
 * builds the rounded polygon, replaces the OpenGL display lists when asked, and always recomputes
 * area and bounds. SetLengthExec commits a drag to m_Size and m_Location, while
 * SetVirtualLengthExec only fills m_SnapSize and m_SnapVector for a preview. Cut angles are not
 * supported.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using System.Xml;
using System.Xml.Serialization;

namespace caDiy3D
{
    public class _2xRoundBoard : _2xObject
    {
        //  丸板専用設定
        //--------------------------------------------------------------------------------
        // PUBLIC PROPERTY ... CYLINDER 
        //--------------------------------------------------------------------------------
        [XmlIgnore()]
        public override Vector3 Size
        {
            get { return m_Size; }
            set
            {
                // Size is excluded from XML and SizeStr carries it instead. Either setter stores
                // the vector and rebuilds all derived geometry right away.
                m_Size = value;
                SetCylinderVertex();
            }
        }

        [XmlElement("Size")]
        public override string SizeStr
        {
            get
            {
                return VectorToStr(m_Size);
            }
            set
            {
                m_Size = StrToVector(value);
                SetCylinderVertex();
            }
        }

        [XmlElement("CutValue")]
        public override string CutValueStr
        {
            get
            {
                // Always serialized as the fixed text "Non", and any value read back is discarded,
                // so the board never holds cut data.
                string ret = "Non";
                return ret;
            }
            set
            {
            }
        }

        [XmlElement("RoundValue")]
        public override string RoundValueStr
        {
            get
            {
                string ret = "";
                for (int i = 0; i < m_RoundSizes.Length; i++)
                {
                    ret += m_RoundSizes[i].ToString(CultureInfo.InvariantCulture);
                    if (i < m_RoundSizes.Length - 1)
                    {
                        ret += ",";
                    }
                }
                return ret;
            }
            set
            {
                // Parsing covers only the entries present, so a shorter list keeps the later
                // sizes. A bad entry throws after earlier ones are stored and before the rebuild.
                string[] strs = value.Split(',');
                for (int i = 0; i < strs.Length; i++)
                {
                    m_RoundSizes[i] = float.Parse(strs[i], CultureInfo.InvariantCulture);
                }
                SetCylinderVertex();
            }
        }

        [XmlElement("RoundModes")]
        public override string RoundModeStr
        {
            get
            {
                string ret = m_RoundModes[0].ToString() + "," +
                              m_RoundModes[1].ToString() + "," +
                              m_RoundModes[2].ToString() + "," +
                              m_RoundModes[3].ToString();
                return ret;
            }
            set
            {
                // Modes are parsed without a culture argument. A fifth entry throws after the
                // first four are written.
                string[] strs = value.Split(',');
                for (int i = 0; i < strs.Length; i++)
                {
                    m_RoundModes[i] = int.Parse(strs[i]);
                }
                SetCylinderVertex();
            }
        }
        //--------------------------------------------------------------------------------
        // CONSTRUCT
        //--------------------------------------------------------------------------------
        public _2xRoundBoard()
        {
            // This is a Model
            m_ModelType = ModelType.eModelTypeRoundBoard;
            // Builds geometry immediately from the m_Size present after base construction.
            SetCylinderVertex();
        }

        public _2xRoundBoard(_2xObject model) : base(model)
        {
            // Only round sizes and modes are copied from the source, and cut angles are ignored.
            // SetRound then rebuilds, and here that path also refreshes area and bounds through
            // SetRoundExecute.
            for (int i = 0; i < 4; i++)
            {
                //丸め加工サイズと種類
                m_RoundSizes[i] = model.RoundSizes[i];
                m_RoundModes[i] = model.RoundModes[i];
            }
            SetRound(m_Size);
        }

        public override void SetCutAngle(int side, CutType type, float angle)
        {
            // none
        }

        public override void SetRoundSize(int position, float size)
        {
            // A round above the radius is ignored without any change: with a diameter of 300, 150
            // is accepted and 151 is not. Positions below 2 set sizes 0 and 1 together, and others
            // set 2 and 3.
            if (m_Size.X / 2.0 < size)
            {
                return;
            }

            if (position < 2)
            {
                m_RoundSizes[0] = size;
                m_RoundSizes[1] = size;
            }
            else
            {
                m_RoundSizes[2] = size;
                m_RoundSizes[3] = size;
            }

            m_RoundSizes[position] = size;
            SetRound(m_Size);
        }
        public override void SetRoundMode(int position, int type)
        {
            // Only the given index changes. An index outside 0 to 3 throws before the rebuild.
            m_RoundModes[position] = type;
            SetRound(m_Size);
        }

        /// <summary>
        /// 角を丸める
        /// 面が増えるので描写のリストをやり直す
        /// </summary>
        /// <param name="Size"></param>
        public override void SetRound(Vector3 Size)
        {
            // まずは頂点を設定
            SetSquareVertex(Size, ref m_Vertex);
            // Corners must be reset to the plain box before the rounded polygon is built from
            // them.
            SetRoundExecute(Size, true);
        }

        private void SetRoundExecute(Vector3 Size, bool clearDisplayList)
        {
            // The vertex list is copied into an array before SetTextureDir gets the lists by
            // reference. DrawFace and DrawEdge therefore draw the positions from before that call,
            // while m_ArrayRoundVertex stores the list afterwards.
            List<Vector3> roundVertexes = new List<Vector3>();
            List<FaceInfo> roundFaceInfos = new List<FaceInfo>();

            CreateRoundPolygonCylinder(Size, ref roundVertexes, ref roundFaceInfos);
            Vector3[] RoundVertexes = new Vector3[roundVertexes.Count()];

            for (int i = 0; i < roundVertexes.Count; i++)
            {
                RoundVertexes[i] = roundVertexes[i];
            }

            // 面方向に合わせてテクスチャマッピングの回転方向を修正する。
            SetTextureDir(ref roundVertexes, ref roundFaceInfos);
            m_ArrayRoundVertex = roundVertexes.ToArray();
            m_ListRoundFaceInfo = roundFaceInfos;
            // When clearDisplayList is false, no OpenGL calls happen and only the stored geometry
            // changes. Otherwise each list ID above zero is deleted and set to -1, then the faces
            // and both edge sets are drawn again, which needs a current OpenGL context.
            if (clearDisplayList)
            {
                // 以前のリストは消す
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
                DrawFace(ModelDrawMode.eDrawFaceOnly, ref RoundVertexes, roundFaceInfos);
                DrawEdge(true, ref RoundVertexes, roundFaceInfos);
                DrawEdge(false, ref RoundVertexes, roundFaceInfos);
            }
            // Area and bounds are recomputed on every call, whether or not the lists were
            // replaced, so SetRound keeps them current too.
            SetSurfaceArea_AABB(true, true);
        }


        public override void SetLengthExec(float length, int mode)
        {
            float targetLength = 0.0f;
            Vector3 moveVector = new Vector3();
            //円柱円錐は寸法の最小値を0.001mmとする
            if (length < 0.0f)
            {
                // Only negative input becomes 0.001. A zero request continues to the round clamps
                // below.
                length = 0.001f;
            }
            //0.1マイクロ以下の寸法変更はしない、丸めが入った時にマニュプレーターがちらつくのを防止する。
            float minInterval = 0.00001f;

            // Modes 0 and 1 change the diameter, 2 and 3 the thickness along Z, and 4 and 5 the
            // diameter through Y. X and Y are always set to the same value, and targetLength saves
            // the old value for computing the centre shift.
            switch (mode)
            {
                case 0:
                case 1:
                    // Example for the clamps below: with round sizes 4 and 6, a requested diameter
                    // of 10 becomes 12.00001, because it must exceed twice each end's round by
                    // minInterval.
                    targetLength = m_Size.X;

                    //X寸法が丸めよりも小さくなるのを防止する
                    if (length < (m_RoundSizes[0] * 2) + minInterval)
                    {
                        length = (m_RoundSizes[0] * 2) + minInterval;
                    }

                    if (length < (m_RoundSizes[2] * 2) + minInterval)
                    {
                        length = (m_RoundSizes[2] * 2) + minInterval;
                    }
                    m_Size.X = length;
                    m_Size.Y = m_Size.X;
                    break;
                case 2:
                case 3:
                    // The thickness must exceed the two end rounds combined, so rounds 4 and 6
                    // give at least 10.00001.
                    targetLength = m_Size.Z;

                    //Z寸法が丸めよりも小さくなるのを防止する
                    if (length < (m_RoundSizes[0] + m_RoundSizes[2]) + minInterval)
                    {
                        length = (m_RoundSizes[0] + m_RoundSizes[2]) + minInterval;
                    }
                    m_Size.Z = length;
                    break;
                case 4:
                case 5:
                    targetLength = m_Size.Y;
                    m_Size.Y = length;
                    m_Size.X = m_Size.Y;
                    break;
            }

            //反対方向へのベクトルを計算
            switch (mode)
            {
                // Diameter drags in modes 0 and 1 grow or shrink evenly about the axis, so the
                // centre stays.
                case 0: //平面
                    moveVector = new Vector3(0.0f, 0.0f, 0.0f);
                    break;
                case 1: //円曲線
                    moveVector = new Vector3(0.0f, 0.0f, 0.0f);
                    break;
                case 2: //反対方向ベクトルを設定
                    // Shifting the centre by half the change keeps the far face in place.
                    // Thickness from 18 to 24 in mode 2 moves the centre +3 along local Z, so the
                    // faces go from -9/+9 to -9/+15 around the old centre. Mode 3 mirrors this and
                    // keeps the +Z face.
                    moveVector = new Vector3(0.0f, 0.0f, (length - targetLength) / 2.0f);
                    break;
                case 3: //反対方向ベクトルを設定
                    moveVector = new Vector3(0.0f, 0.0f, (targetLength - length) / 2.0f);
                    break;
                case 4: //反対方向ベクトルを設定
                    moveVector = new Vector3(0.0f, (length - targetLength) / 2.0f, 0.0f);
                    break;
                case 5: //反対方向ベクトルを設定
                    moveVector = new Vector3(0.0f, (targetLength - length) / 2.0f, 0.0f);
                    break;
            }

            Matrix4 WorldMatrix = new Matrix4();
            WorldMatrix = Matrix4.CreateFromQuaternion(m_Quaternion);
            // The rotation-only matrix turns the local shift into world axes, and the result is
            // added to m_Location.
            Vector3 moveVectorWorld = Vector3.TransformPosition(moveVector, WorldMatrix);
            m_Location = m_Location + moveVectorWorld;

            //スナップ表示用の値にぴったり合わせる
            SetCylinderVertex(m_Size, ref m_Vertex, ref m_FaceInfo, true);
            // Weight, price and the OBB follow the geometry rebuild, and the OBB uses the moved
            // location and the new size.
            SetWeightPrice();
            m_Obb.Set(m_Location, m_Quaternion, m_Size, true);
        }

        public override void SetVirtualLengthExec(float length, int mode)
        {
            // Preview only: m_SnapSize begins as a copy of m_Size so untouched axes keep their
            // committed values, and m_Size and m_Location are left as they are.
            float targetLength = 0.0f;
            Vector3 moveVector = new Vector3();

            // マウスとスナップの差分を設定
            this.m_SnapSize = m_Size;

            //丸板は寸法の最小値を0.001mmとする
            if (length < 0.0f)
            {
                length = 0.001f;
            }
            //0.1マイクロ以下の寸法変更はしない、丸めが入った時にマニュプレーターがちらつくのを防止する。
            float minInterval = 0.00001f;

            switch (mode)
            {
                case 0:
                case 1:
                    targetLength = m_Size.X;

                    //X寸法が丸めよりも小さくなるのを防止する
                    if (length < (m_RoundSizes[0] * 2) + minInterval)
                    {
                        length = (m_RoundSizes[0] * 2) + minInterval;
                    }

                    if (length < (m_RoundSizes[2] * 2) + minInterval)
                    {
                        length = (m_RoundSizes[2] * 2) + minInterval;
                    }
                    // Same clamps and X/Y pairing as the committing version, written to m_SnapSize
                    // instead.
                    this.m_SnapSize.X = length;
                    this.m_SnapSize.Y = length;
                    break;
                case 2:
                case 3:
                    targetLength = m_Size.Z;

                    //Z寸法が丸めよりも小さくなるのを防止する
                    if (length < (m_RoundSizes[0] + m_RoundSizes[2]) + minInterval)
                    {
                        length = (m_RoundSizes[0] + m_RoundSizes[2]) + minInterval;
                    }
                    this.m_SnapSize.Z = length;
                    break;
                case 4:
                case 5:
                    targetLength = m_Size.Y;
                    this.m_SnapSize.Y = length;
                    this.m_SnapSize.X = length;
                    break;
            }

            //反対方向へのベクトルを計算
            switch (mode)
            {
                case 0: //平面
                    moveVector = new Vector3(0.0f, 0.0f, 0.0f);
                    break;
                case 1: //円曲線
                    moveVector = new Vector3(0.0f, 0.0f, 0.0f);
                    break;
                case 2: //反対方向ベクトルを設定
                    moveVector = new Vector3(0.0f, 0.0f, (length - targetLength) / 2.0f);
                    break;
                case 3: //反対方向ベクトルを設定
                    moveVector = new Vector3(0.0f, 0.0f, (targetLength - length) / 2.0f);
                    break;
                case 4: //反対方向ベクトルを設定
                    moveVector = new Vector3(0.0f, (length - targetLength) / 2.0f, 0.0f);
                    break;
                case 5: //反対方向ベクトルを設定
                    moveVector = new Vector3(0.0f, (targetLength - length) / 2.0f, 0.0f);
                    break;
            }

            Matrix4 WorldMatrix = new Matrix4();
            WorldMatrix = Matrix4.CreateFromQuaternion(m_Quaternion);
            // The world shift is stored in m_SnapVector instead of moving the board, and the OBB
            // below uses the unmoved Location with the preview size.
            Vector3 moveVectorWorld = Vector3.TransformPosition(moveVector, WorldMatrix);
            // スナップ差分を設定
            this.m_SnapVector = moveVectorWorld;
            // スナップ用OBB
            Vector3[] tmpVertex = null;
            List<FaceInfo> tmpFaceInfo = new List<FaceInfo>();
            // Corner vertices land in a temporary array. SetRoundExecute still rewrites the stored
            // round geometry, the display lists and the area and bounds for the preview size.
            SetCylinderVertex(this.m_SnapSize, ref tmpVertex, ref tmpFaceInfo, true);

            SetWeightPrice();
            m_Obb.Set(Location, m_Quaternion, m_SnapSize, true);
        }


        private void SetCylinderVertex(Vector3 Size, ref Vector3[] Vertexes, ref List<FaceInfo> Faces, bool remakeDisplayList)
        {
            // Corners first, then the rounded polygon and bounds built from them. Unlike the
            // cylinder, the area and bounds step lives inside SetRoundExecute.
            SetSquareVertex(Size, ref Vertexes);
            SetRoundExecute(Size, remakeDisplayList);
        }

        private void SetCylinderVertex()
        {
            SetCylinderVertex(m_Size, ref m_Vertex, ref m_FaceInfo, true);
        }

        public override void ResetShapeExec()
        {
            // Rebuilds from the committed m_Size and re-places the OBB at the committed location
            // and orientation.
            SetCylinderVertex();
            m_Obb.Set(m_Location, m_Quaternion, m_Size, true);
        }

        public override void SetWeightPrice()
        {
            // 重量
            float r = m_Size.X / 2.0f;
            // Radius and thickness are each scaled by 100 before pi times r squared times h. For
            // example, X = 0.3 and Z = 0.018 give r·100 = 15, Z·100 = 1.8 and v ≈ 1272.3.
            float v = r * 100.0f * r * 100.0f * 3.1415927f * m_Size.Z * 100.0f; //1mは１cm3であるため。
            // Weight is volume times specific gravity. The price then scales with thickness
            // against the standard size and is cut down to a multiple of 10, so 987.6 becomes 980.
            m_Weight = v * m_SpecificGravity;  //比重で重みをつける

            // 価格
            m_Price = UnitPrice * (m_Size.Z / m_StandardSize.Z);
            // 10円未満切り捨て
            m_Price = (int)(m_Price / 10) * 10;
        }

        public override Vector3 GetWorldSizeChangeVertex(int mode, int no, int roop, out bool result)
        {
            // result is always true. For modes 0 to 2, no 0 to 3 sit on the -Z face and 4 to 7 on
            // the +Z face, with no modulo 4 choosing +X, +Y, -X or -Y at the radius. Mode 3 uses
            // the +Z face and mode 4 the -Z face with no 0 to 3. Other values leave the point at
            // the local origin, so the result is m_Location.
            result = true;
            Vector3 changeVertex = new Vector3();

            Matrix4 WorldMatrix = new Matrix4();
            WorldMatrix = Matrix4.CreateFromQuaternion(m_Quaternion);
            float radius = m_Size.X / 2.0f;


            switch (mode)
            {
                case 0: //X軸
                case 1: //Y軸
                case 2: //Z軸
                    {
                        //Z方向の設定
                        if (no < 4)
                        {
                            changeVertex.Z = (m_Size.Z * -1.0f) / 2.0f;
                        }
                        else
                        {
                            changeVertex.Z = m_Size.Z / 2.0f;
                        }
                        // Example: Size (300, 300, 18) with no = 2 gives the local point (-150, 0,
                        // -9) before rotation and translation.
                        switch (no)
                        {
                            case 0: //②正面
                                changeVertex.X = radius;
                                break;
                            case 1: //③正面
                                changeVertex.Y = radius;
                                break;
                            case 2: //④正面
                                changeVertex.X = radius * -1.0f;
                                break;
                            case 3: //①正面
                                changeVertex.Y = radius * -1.0f;
                                break;
                            case 4: //②背面
                                changeVertex.X = radius;
                                break;
                            case 5: //③背面
                                changeVertex.Y = radius;
                                break;
                            case 6: //④背面
                                changeVertex.X = radius * -1.0f;
                                break;
                            case 7: //①背面
                                changeVertex.Y = radius * -1.0f;
                                break;
                            default:
                                break;
                        }
                        break;
                    }
                case 3: //Z-軸
                case 4: //Z-軸
                    {
                        //Z方向の設定
                        if (mode == 3)
                        {
                            changeVertex.Z = m_Size.Z / 2.0f;
                        }
                        else
                        {
                            changeVertex.Z = (m_Size.Z * -1.0f) / 2.0f;
                        }

                        switch (no)
                        {
                            case 0: //②
                                changeVertex.X = radius;
                                break;
                            case 1: //③
                                changeVertex.Y = radius;
                                break;
                            case 2: //④
                                changeVertex.X = radius * -1.0f; ;
                                break;
                            case 3: //①
                                changeVertex.Y = radius * -1.0f; ;
                                break;
                            default:
                                break;
                        }
                        break;
                    }
            }

            //頂点位置を変換
            changeVertex = Vector3.TransformPosition(changeVertex, WorldMatrix);
            //位置情報を付与
            changeVertex = changeVertex + m_Location;


            //位置情報を返す。
            return changeVertex;
        }
    }
}
