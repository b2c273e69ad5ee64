/*
 * Builds and edits a DIY building material (wave boards, profiled bars and round tubes) as a 3D
 * object whose mesh is regenerated from its type, size, thickness and the cut angles in
 * m_CutAngles. The type, size and thickness setters call SetDiyMaterialVertex, which dispatches on
 * m_MaterialType to a profile builder. Each builder extrudes a cross-section from +Z/2 to −Z/2,
 * and OffsetCutVertex then shears or trims the ends by the cut angles and refreshes the 34 snap
 * points in m_SnapVertices. Length editing has two phases: SetVirtualLengthExec previews into
 * m_SnapSize and m_SnapVector, SetLengthExec commits into m_Size and m_Location, and
 * ResetShapeExec rebuilds from m_Size. Weight and price scale with the X·Z area relative to
 * m_OriginalSize. OpenGL display lists are deleted whenever geometry changes so they can be
 * recreated from m_ArrayRoundVertex and m_ListRoundFaceInfo.
 */
using System;
using System.Linq;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Windows.Threading;
using System.Windows;
using System.Globalization;

namespace caDiy3D
{
    //************************************************************************
    //
    // DIY素材クラス
    //
    //************************************************************************
    public class _2xDiyMaterial : _2xObject
    {
        /// <summary>
        /// Selected material type. It picks the profile builder in SetDiyMaterialVertex, the cut
        /// passes through GetShapeType, the weight formula in SetWeightPrice and the Z length cap
        /// in the length editors. Several checks compare it by enum range, so they depend on the
        /// declared order of DiyMaterialType.
        /// </summary>
        protected DiyMaterialType m_MaterialType;
        /// <summary>
        /// Size taken from the DiyMaterialInfo at creation, or copied from the source object.
        /// SetWeightPrice divides the current X·Z area by this X·Z area, so both components must be
        /// non-zero for a finite ratio. GetDiyMatWeight builds the tube weight from this size
        /// rather than from m_Size.
        /// </summary>
        [XmlIgnore] protected Vector3 m_OriginalSize;   // 元の三辺長さ
        /// <summary>
        /// Wall thickness. The L, hollow, channel, I, lipped and T profiles and the tube use it to
        /// place their inner points; the wave-board and solid rectangular profiles ignore it.
        /// Changing it through Thickness rebuilds the mesh.
        /// </summary>
        [XmlElement("Thickness")]   protected float m_Thickness;            // 厚さ
        /// <summary>
        /// Per-axis edit flags. A zero component makes SetLengthExec return unchanged for the modes
        /// on that axis: X for modes 0–1, Z for 2–3, Y for 4–5. SetVirtualLengthExec does not read
        /// these flags.
        /// </summary>
        protected Vector3 m_Edit;                                           // 編集可否

        /// <summary>
        /// Thirty-four snap points, rebuilt by SetSquareVertices on every mesh build. Entries 0–7
        /// and 26–33 start as m_Size divided by rows of FillSizeTable, and 8–25 stay zero vectors.
        /// OffsetCutVertexMode and ChangeSnapVertex then move 26–33 so they follow the cut ends.
        /// All points are in object space, before rotation and location.
        /// </summary>
        private protected Vector3[] m_SnapVertices;     // 切断背面頂点

        //****************************
        // プロパティ
        //****************************
        [XmlElement("DiyMaterialType")]   // 製錬素材の種類
        public DiyMaterialType MaterialTypeStr
        {
            get
            {
                return m_MaterialType;
            }
            set 
            {
                // Steel type-4 values are stored as their aluminium counterparts, so setting
                // either one gives the same mesh, and reading the property back returns the
                // aluminium value. SetDiyMaterialVertex has no case for the steel type-4 values.
                if (value == DiyMaterialType.diyMatTypeSteelMaterial4)
                {
                    m_MaterialType = DiyMaterialType.diyMatTypeAlumiMaterial4;
                }
                else if (value == DiyMaterialType.diyMatTypeSteelMaterialC4)
                {
                    m_MaterialType = DiyMaterialType.diyMatTypeAlumiMaterialC4;
                }
                else
                {
                    m_MaterialType = value;
                }
                // Setting the type rebuilds the mesh at once from the current size, thickness and
                // cut angles. During XML loading, each shape-affecting property that is read later
                // triggers another rebuild. CutValueStr and OriginalSizeStr do not rebuild.
                SetDiyMaterialVertex();
            }
        }
        [XmlIgnore] // サイズ（３辺の長さ）
        public override Vector3 Size
        {
            get 
            { 
                return m_Size; 
            }
            set
            {
                // Only the mesh is rebuilt here; weight, price, bounding box and location keep
                // their old values. The length editors below are the path that also updates those.
                m_Size = value;
                SetDiyMaterialVertex();
            }
        }
        [XmlElement("Size")] // サイズ文字列（ファイルにて保存、読込）
        public override string SizeStr
        {
            get
            {
                // Numbers are written and read with the invariant culture, so a file reads
                // back the same under any current culture.
                string str = VectorToStr(m_Size);
                return str;
            }
            set
            {
                // Loading a size from text rebuilds the mesh just as the Size setter does, whereas
                // OriginalSizeStr only stores its value.
                m_Size = StrToVector(value);
                SetDiyMaterialVertex();
            }
        }
        [XmlElement("OriginalSize")]
        public string OriginalSizeStr
        {
            get
            {
                string str = VectorToStr(m_OriginalSize);
                return str;
            }
            set
            {
                // No rebuild here: m_OriginalSize only feeds the area ratio in SetWeightPrice and
                // the tube weight in GetDiyMatWeight.
                m_OriginalSize = StrToVector(value);
            }
        }

        [XmlElement("CutValue")]
        public override string CutValueStr
        {
            get
            {
                // Joins every cut angle in slot order with commas, using the invariant culture.
                // For example, eight slots with one 45-degree cut in slot 2 read 0,0,45,0,0,0,0,0.
                // An empty slot array gives an empty string.
                string str = "";
                for (int i = 0; i < m_CutAngles.Length; i++)
                {
                    str += m_CutAngles[i].ToString(CultureInfo.InvariantCulture);
                    if (i < m_CutAngles.Length - 1)
                    {
                        str += ",";
                    }
                }
                return str;
            }
            set
            {
                // The literal Non means no cut data is stored, and the current angles are left
                // untouched.
                if (value == "Non")
                {
                    return;
                }
                // Values fill the slots from zero in order. Fewer values leave the remaining slots
                // as they were. More values than slots throw IndexOutOfRangeException, and a
                // non-numeric value throws FormatException from float.Parse. The mesh is not
                // rebuilt here, so the angles only take effect on a later rebuild.
                string[] array = value.Split(',');
                for (int i = 0; i < array.Length; i++)
                {
                    m_CutAngles[i] = float.Parse(array[i], CultureInfo.InvariantCulture);
                }
            }
        }
        [XmlIgnore] // 頂点数
        public override int VertexCount
        {
            // Counts snap points, not mesh vertices. m_SnapVertices is replaced by a 34-entry
            // array on each mesh build, and GetWorldVertex and GetScreenVertex index it up to this
            // count.
            get { return m_SnapVertices.Length; }
        }
        [XmlIgnore]   // 拡散反射光 xmlに保存しない
        public override Color4 Diffuse
        {
            get
            {
                return m_Diffuse;
            }
            set
            {
                // Only the colour channels are replaced. Alpha is kept, so a transparency set
                // through Diffuse_A survives colour changes.
                m_Diffuse.R = value.R;
                m_Diffuse.G = value.G;
                m_Diffuse.B = value.B;
            }
        }
        [XmlIgnore] public float Diffuse_A     // 拡散反射光 透明度（Aのみ）
        {
            set
            {
                // Write-only and not serialised, so alpha is set separately from the colour
                // channels.
                m_Diffuse.A = value;
            }
        }
        public float Thickness  // 厚さ
        {
            get
            {
                return m_Thickness; 
            }
            set
            {
                // A new thickness moves the inner points of the thick-walled profiles, so the mesh
                // is rebuilt immediately.
                m_Thickness = value;
                SetDiyMaterialVertex();
            }
        }
        [XmlIgnore] 
        public Vector3 Edit     // 三辺の編集可否
        {
            get { return m_Edit; }
            set { m_Edit = value; }
        }
        [XmlElement("Edited")]  // 三辺の編集可否　ファイル保存用
        public string EditStr
        {
            get
            {
                string str = VectorToStr(m_Edit);
                return str;
            }
            set
            {
                // Stored as given with no rebuild, because the flags only gate SetLengthExec.
                m_Edit = StrToVector(value);
            }
        }

        //****************************
        // コンストラクタ
        //****************************
        // コンストラクタ
        public _2xDiyMaterial()
        {
            // 製錬素材の種類
            m_ModelType = ModelType.eModelTypeDiyMaterial;
            // The defaults describe a wave-board type-1 piece of 0.655 by 0.009 by 1.820 in m_Size
            // units, coloured bluish and partly transparent with alpha 0.8.
            m_MaterialType = DiyMaterialType.diyMatTypeWaveBoard1;
            m_Size.X = 0.655f;
            m_Size.Y = 0.009f;
            m_Size.Z = 1.820f;
            m_Diffuse = new Color4(0.8f, 0.8f, 1.0f, 0.8f);
            m_Specular = 0.3f;
            // X and Z are editable and Y is locked, so SetLengthExec ignores modes 4 and 5 on a
            // default piece.
            m_Edit = new Vector3(1.0f, 0.0f, 1.0f);
            m_Weight = 0.0f;                    // 重量（無）
            m_SpecificGravity = 0.0f;           // 比重
            m_Price = 0.0f;                     // 価格
            m_UnitPrice = 0.0f;                 // 単価
            m_Remarks = "";                     // 備考
            m_SurfaceArea = 0.0f;
            // The AABB corners start at the origin, because unlike the info constructor this one
            // does not call SetSurfaceArea_AABB.
            m_AABB_Min = new Vector3();
            m_AABB_Max = new Vector3();
            m_AutoCalculation = true;
            // Builds the mesh, snap points and texture directions from the defaults above. The
            // display lists are only deleted here, not recreated.
            SetDiyMaterialVertex();
        }
        // info  製錬素材の情報
        public _2xDiyMaterial(DiyMaterialInfo info)
        {
            // 製錬素材の種類
            m_ModelType = ModelType.eModelTypeDiyMaterial;
            // Shape, colour and pricing all come from the info. m_OriginalSize equals the starting
            // size, so the area ratio used by SetWeightPrice is 1 until the length changes.
            m_MaterialType = info.Type;
            m_Size = info.Size;
            m_OriginalSize = info.Size;
            m_Diffuse = info.Color;
            m_Specular = info.Speculer;
            m_Thickness = info.Thickness;
            m_Edit = info.Edit;
            m_Weight = info.Weight;             // 重量
            // For non-tube types, SetWeightPrice treats m_SpecificGravity as the weight of the
            // original-size piece and scales it by area, so the field is seeded with the piece
            // weight. For tubes, SetWeightPrice overwrites it with a density.
            m_SpecificGravity = info.Weight;          // 比重
            m_Price = info.Price;               // 価格
            // In the same way, m_UnitPrice holds the price of the original-size piece, and
            // SetWeightPrice scales it by the area ratio.
            m_UnitPrice = info.Price;     // 単価
            m_Remarks = info.Remarks;           // 備考
            SetDiyMaterialVertex();
            // SetSurfaceArea_AABB runs only after the mesh build, so it sees the geometry just
            // made. Weight and price keep the info values because SetWeightPrice is not called
            // here.
            SetSurfaceArea_AABB(true,true);
            m_AutoCalculation = true;
        }
        // コンストラクタ（複製用）
        // model     複製元
        public _2xDiyMaterial(_2xObject model)
            : base(model)
        {
            // 製錬素材の種類
            m_ModelType = ModelType.eModelTypeDiyMaterial;
            // model must be a _2xDiyMaterial. Otherwise the as cast yields null and the next
            // assignment throws NullReferenceException.
            _2xDiyMaterial other = model as _2xDiyMaterial;
            // Size, original size, type, colour, thickness, edit flags and pricing fields are
            // copied from the source. Any member not assigned here is left to base(model).
            m_Size = other.Size;
            m_OriginalSize = other.m_OriginalSize;
            m_MaterialType = other.m_MaterialType;
            m_Diffuse = other.m_Diffuse;
            m_Specular = other.m_Specular;
            m_Thickness = other.m_Thickness;
            m_Edit = other.m_Edit;
            m_Weight = other.m_Weight;
            m_SpecificGravity = other.m_SpecificGravity;
            m_Price = other.m_Price;
            m_UnitPrice = other.m_UnitPrice;
            m_Remarks = other.m_Remarks;
            // Surface area and AABB are taken from the source as they stand, not recomputed.
            m_SurfaceArea = model.SurfaceArea;
            m_AABB_Min = model.AABB_Min;
            m_AABB_Max = model.AABB_Max;
            m_AutoCalculation = true;
            // Weight and price are recomputed from the copied unit price, specific gravity and
            // sizes, so the rounding to a multiple of 10 in SetWeightPrice is applied again.
            SetWeightPrice();
            // The mesh and snap points are regenerated for the copy from the fields set above.
            SetDiyMaterialVertex();
        }
        /// <summary>
        /// Takes shape, colour and pricing from info and keeps whatever base(model) provides. The
        /// surface area and AABB come from model without being recomputed for the new shape.
        /// </summary>
        public _2xDiyMaterial(_2xObject model, DiyMaterialInfo info)
            : base(model)
        {
            // 製錬素材の種類
            m_ModelType = ModelType.eModelTypeDiyMaterial;
            // The same field seeding as the info constructor, so m_SpecificGravity and m_UnitPrice
            // again hold the original-size weight and price.
            m_MaterialType = info.Type;
            m_Size = info.Size;
            m_OriginalSize = info.Size;
            m_Diffuse = info.Color;
            m_Specular = info.Speculer;
            m_Thickness = info.Thickness;
            m_Edit = info.Edit;
            m_Weight = info.Weight;             // 重量
            m_SpecificGravity = info.Weight;          // 比重
            m_Price = info.Price;               // 価格
            m_UnitPrice = info.Price;     // 単価
            m_Remarks = info.Remarks;           // 備考
            // These bounds still describe model's shape, not the one built below.
            m_SurfaceArea = model.SurfaceArea;
            m_AABB_Min = model.AABB_Min;
            m_AABB_Max = model.AABB_Max;
            m_AutoCalculation = true;
            // SetWeightPrice runs before the rebuild because it reads only sizes and pricing
            // fields, not the mesh.
            SetWeightPrice();
            SetDiyMaterialVertex();
        }
        
        // 長さを変更（確定）
        public override void SetLengthExec(float length, int mode)
        {
            // Commits a new full length along the axis chosen by mode. The centre shifts by half
            // the change, so the face opposite the edited one stays fixed in world space.
            float oldLength = 0.0f;
            Vector3 changeSize = new Vector3();
            float[] lengthAngles = new float[4];
            float[] widthAngles = new float[2];

            // 最小長さ
            if (length < 0.0f) length = 0.001f;

            // Negative requests have become 0.001 before this point, but zero passes through
            // unchanged; SetLimitCutLength may then raise the value. Modes 0 and 1 edit X, 2 and 3
            // edit Z, and 4 and 5 edit Y.
            switch (mode)
            {
                case 0:    // 右
                case 1:    // 左
                    // A locked axis ends the call before anything is touched, including location
                    // and mesh.
                    if (m_Edit.X == 0) return;
                    oldLength = m_Size.X;
                    // For an X edit, slots 4–7 act as the length-direction cuts that set the
                    // minimum length. Slots 0 and 2 act as the width cuts across Z that set the
                    // maximum length; see SetLimitCutLength.
                    lengthAngles[0] = m_CutAngles[4];
                    lengthAngles[1] = m_CutAngles[5];
                    lengthAngles[2] = m_CutAngles[6];
                    lengthAngles[3] = m_CutAngles[7];
                    widthAngles[0] = m_CutAngles[0];
                    widthAngles[1] = m_CutAngles[2];
                    // The width passed here is the Z extent, because the X-direction cuts are
                    // measured across it.
                    SetLimitCutLength(ref length, m_Size.Z, lengthAngles, widthAngles);
                    // Every type is capped at the standard X length after the cut limits are
                    // applied, so this cap wins if the two disagree.
                    if (length > m_StandardSize.X)
                        length = m_StandardSize.X;
                    m_Size.X = length;
                    break;
                case 2:    // 前
                case 3:    // 後
                    if (m_Edit.Z == 0) return;
                    oldLength = m_Size.Z;
                    // Slot 1 is negated only for the sign comparison inside SetLimitCutLength; the
                    // magnitudes there use absolute values.
                    lengthAngles[0] = m_CutAngles[0];
                    lengthAngles[1] = -m_CutAngles[1];
                    lengthAngles[2] = m_CutAngles[2];
                    lengthAngles[3] = m_CutAngles[3];
                    widthAngles[0] = m_CutAngles[4];
                    widthAngles[1] = m_CutAngles[6];
                    SetLimitCutLength(ref length, m_Size.X, lengthAngles, widthAngles);
                    // Only types in the aluminium 2 to 4 enum range get a Z cap; other types are
                    // limited only by their cut angles.
                    if ((m_MaterialType >= DiyMaterialType.diyMatTypeAlumiMaterial2
                        && m_MaterialType <= DiyMaterialType.diyMatTypeAlumiMaterial4)
                        && length > m_StandardSize.Z)
                        length = m_StandardSize.Z;
                    m_Size.Z = length;
                    break;
                case 4:    // 上
                case 5:    // 下
                    // Y edits have no cut limit and no standard-size limit.
                    if (m_Edit.Y == 0) return;
                    oldLength = m_Size.Y;
                    m_Size.Y = length;
                    break;
            }

            // 位置修正
            switch (mode)
            {
                // Half of the change goes to the centre so that one face stays put. Example: X
                // goes from 1.0 to 1.2 in mode 0, so changeSize.X is 0.1 and the centre moves to
                // +0.1. The minus-X face then stays at 0.1 − 0.6 = −0.5, as before. Odd modes use
                // the opposite sign and keep the plus face fixed.
                case 0:
                    changeSize = new Vector3((length - oldLength) / 2.0f, 0.0f, 0.0f);
                    break;
                case 1:
                    changeSize = new Vector3((oldLength - length) / 2.0f, 0.0f, 0.0f);
                    break;
                case 2:
                    changeSize = new Vector3(0.0f, 0.0f, (length - oldLength) / 2.0f);
                    break;
                case 3:
                    changeSize = new Vector3(0.0f, 0.0f, (oldLength - length) / 2.0f);
                    break;
                case 4:
                    changeSize = new Vector3(0.0f, (length - oldLength) / 2.0f, 0.0f);
                    break;
                case 5:
                    changeSize = new Vector3(0.0f, (oldLength - length) / 2.0f, 0.0f);
                    break;
            }
            // The local shift is rotated by the object's quaternion so the fixed face also stays
            // fixed in world space. The matrix has no translation, so TransformPosition only
            // rotates the shift.
            Matrix4 matrix = new Matrix4();
            matrix = Matrix4.CreateFromQuaternion(m_Quaternion);
            Vector3 tmpSize = Vector3.TransformPosition(changeSize, matrix);
            m_Location += tmpSize;

            // 形状変更
            if(m_MaterialType != DiyMaterialType.diyMatTypeWireMesh1 &&
                m_MaterialType != DiyMaterialType.diyMatTypeWireMesh2 &&
                m_MaterialType != DiyMaterialType.diyMatTypeWireMesh3)
            {
                // 頂点スナップ情報を確定モードで再計算する
                if (m_SnapSize.Length == 0f)
                {
                    // A zero-length m_SnapSize means no preview is active, and the display lists
                    // are recreated now. After a preview, false is passed, so this overload does
                    // not redraw the lists itself, though every builder except wave-board type 1
                    // still deletes them. While m_SnapSize is non-zero, the cut offsets are
                    // measured from it.
                    SetDiyMaterialVertex(m_Size, ref m_Vertex, ref m_FaceInfo, true);
                }
                // 頂点スナップ情報を仮想モードで再計算する
                else
                {
                    SetDiyMaterialVertex(m_Size, ref m_Vertex, ref m_FaceInfo, false);
                }
            }
            else
            {
                // Wire-mesh types take the parameterless path, which has no builder for them. Only
                // the texture directions and display lists of the existing arrays are refreshed.
                SetDiyMaterialVertex();
            }

            // The size is final at this point, so weight, price, the OBB (padded by 0.1 per axis)
            // and the surface area all see the committed dimensions.
            SetWeightPrice();
            m_Obb.Set(m_Location, m_Quaternion, m_Size + new Vector3(0.1f, 0.1f, 0.1f), false);
            SetSurfaceArea_AABB(true, true);
        }
        // 長さを変更（仮想）
        public override void SetVirtualLengthExec(float length, int mode)
        {
            // Previews a length change without committing it. The proposed size goes to m_SnapSize
            // and the world-space centre shift goes to m_SnapVector, while m_Size and m_Location
            // keep their values. Unlike SetLengthExec, this method ignores m_Edit.
            float oldLength = 0.0f;
            Vector3 changeSize = new Vector3();
            float[] lengthAngles = new float[4];
            float[] widthAngles = new float[2];
            
            // Starting from the committed size keeps the untouched axes unchanged. A non-zero
            // m_SnapSize also tells OffsetCutVertexMode, InsertCrossVertex, GetLineEquation and
            // SetLengthExec that a preview is active.
            m_SnapSize = m_Size;
            if (length < 0.0f) length = 0.001f;

            switch (mode)
            {
                case 0:    // 右
                case 1:    // 左
                    oldLength = m_Size.X;
                    // X is capped at the standard length first, and SetLimitCutLength then clamps
                    // it to the range the cut angles allow.
                    if (length > m_StandardSize.X) 
                        length = m_StandardSize.X;
                    if ((m_MaterialType >= DiyMaterialType.diyMatTypeAlumiMaterial2
                        && m_MaterialType <= DiyMaterialType.diyMatTypeAlumiMaterial4)
                        && length > m_StandardSize.X)
                        length = m_StandardSize.X;
                    lengthAngles[0] = m_CutAngles[4];
                    lengthAngles[1] = m_CutAngles[5];
                    lengthAngles[2] = m_CutAngles[6];
                    lengthAngles[3] = m_CutAngles[7];
                    widthAngles[0] = m_CutAngles[0];
                    widthAngles[1] = m_CutAngles[2];
                    SetLimitCutLength(ref length, m_Size.Z, lengthAngles, widthAngles);
                    m_SnapSize.X = length;
                    break;
                case 2:    // 前
                case 3:    // 後
                    oldLength = m_Size.Z;
                    // The same aluminium-only Z cap as on the commit path.
                    if ((m_MaterialType >= DiyMaterialType.diyMatTypeAlumiMaterial2
                        && m_MaterialType <= DiyMaterialType.diyMatTypeAlumiMaterial4)
                        && length > m_StandardSize.Z)
                        length = m_StandardSize.Z;
                    lengthAngles[0] = m_CutAngles[0];
                    lengthAngles[1] = -m_CutAngles[1];
                    lengthAngles[2] = m_CutAngles[2];
                    lengthAngles[3] = m_CutAngles[3];
                    widthAngles[0] = m_CutAngles[4];
                    widthAngles[1] = m_CutAngles[6];
                    SetLimitCutLength(ref length, m_Size.X, lengthAngles, widthAngles);
                    m_SnapSize.Z = length;
                    break;
                case 4:    // 上
                case 5:    // 下
                    oldLength = m_Size.Y;
                    // Y previews are not limited.
                    m_SnapSize.Y = length;
                    break;
            }
            switch (mode)
            {
                // The same half-shift rule as SetLengthExec, computed against the committed
                // length.
                case 0:
                    changeSize = new Vector3((length - oldLength) / 2.0f, 0.0f, 0.0f);
                    break;
                case 1:
                    changeSize = new Vector3((oldLength - length) / 2.0f, 0.0f, 0.0f);
                    break;
                case 2:
                    changeSize = new Vector3(0.0f, 0.0f, (length - oldLength) / 2.0f);
                    break;
                case 3:
                    changeSize = new Vector3(0.0f, 0.0f, (oldLength - length) / 2.0f);
                    break;
                case 4:
                    changeSize = new Vector3(0.0f, (length - oldLength) / 2.0f, 0.0f);
                    break;
                case 5:
                    changeSize = new Vector3(0.0f, (oldLength - length) / 2.0f, 0.0f);
                    break;
            }
            // センター位置移動分
            Matrix4 matrix = new Matrix4();
            matrix = Matrix4.CreateFromQuaternion(m_Quaternion);
            Vector3 tmpSize = Vector3.TransformPosition(changeSize, matrix);
            // The rotated shift is stored, not added to the location. SetLengthExec computes its
            // own shift from m_Size when the change is committed.
            m_SnapVector = tmpSize;

            // スナップポイント作成
            Vector3[] vertex = null;
            // The preview mesh is built into local arrays. The four-argument overload still stores
            // them in m_ArrayRoundVertex and m_ListRoundFaceInfo and redraws the display lists, so
            // the preview is what gets drawn while m_Vertex and m_FaceInfo keep the committed
            // shape.
            List<FaceInfo> faceinfo = new List<FaceInfo>();
            if (m_MaterialType != DiyMaterialType.diyMatTypeWireMesh1 &&
                m_MaterialType != DiyMaterialType.diyMatTypeWireMesh2 &&
                m_MaterialType != DiyMaterialType.diyMatTypeWireMesh3)
            {
                SetDiyMaterialVertex(m_SnapSize, ref vertex, ref faceinfo,true);
            }
            else
            {
                // Wire-mesh types get no preview geometry; the parameterless overload only
                // refreshes the texture directions of the existing mesh.
                SetDiyMaterialVertex();
            }
            // SetWeightPrice reads m_Size, so weight and price still describe the committed size
            // during a preview.
            SetWeightPrice();
            // The OBB is sized to the preview and centred on Location, without m_SnapVector added.
            m_Obb.Set(this.Location, m_Quaternion, m_SnapSize + new Vector3(0.1f, 0.1f, 0.1f), false);
            SetSurfaceArea_AABB(true, true);
        }
        // 仮想から形状を確定（回転操作時使用）
        public override void ResetShapeExec()
        {
            // Rebuilds the mesh from m_Size and refreshes the padded OBB and the surface area.
            // While m_SnapSize is still non-zero, the cut offsets inside the rebuild are measured
            // from it rather than from m_Size.
            SetDiyMaterialVertex();
            m_Obb.Set(m_Location, m_Quaternion, m_Size + new Vector3(0.1f, 0.1f, 0.1f), false);
            SetSurfaceArea_AABB(true, true);
        }

        // 指定した頂点のス世界座標を求める
        // no     頂点番号
        public override Vector3 GetWorldVertex(int no)
        {
            Vector3 wVertex = new Vector3();
            // An index outside 0..VertexCount−1 returns (0,0,0) without rotation or location
            // applied.
            if((no < 0) || (no >= VertexCount)) return wVertex;
            // 回転行列作成
            Matrix4 trans = new Matrix4();
            trans = Matrix4.CreateFromQuaternion(m_Quaternion);
            // 頂点位置
            float[,] SIZES;
            DiyMaterialType dt = m_MaterialType;
            // Tube types replace snap points 8–10 with the centres of the end faces: 8 is the +Z
            // end, and 9 and 10 are the −Z end. Indices 11–25 keep the zero vector, which is the
            // object's centre. Other types read m_SnapVertices directly, where entries 8–25 are
            // also zero.
            if ((dt >= DiyMaterialType.diyTubeMaterial1
                && dt <= DiyMaterialType.diyTubeMaterial4)
                || (dt >= DiyMaterialType.diyTubeMaterialCustom1
                && dt <= DiyMaterialType.diyTubeMaterialCustom4))
            {
                FillSizeTable(out SIZES);
                if (no < 8 || no >= 26)
                {
                    wVertex = m_SnapVertices[no];
                }
                else
                {
                    if (no == 8)
                    {
                        wVertex = new Vector3(0f, 0f, m_Size.Z / 2);
                    }
                    else if (no == 9 || no == 10)
                    {
                        wVertex = new Vector3(0f, 0f, -m_Size.Z / 2);
                    }
                }
            }
            else
            {
                wVertex = m_SnapVertices[no];
            }

            // Rotates the object-space point and adds the committed location, so a preview shift
            // held in m_SnapVector is not included.
            wVertex = Vector3.TransformPosition(wVertex, trans) + this.m_Location;
            return wVertex;
        }
        // 各点を画面座標で求める
        // points    各頂点格納先
        public override void GetScreenVertex(ref List<Vector2> points)
        {
            // Projects every snap point to window coordinates and appends the points that project
            // successfully. Points that fail are skipped, so the list may hold fewer than
            // VertexCount entries, and list positions need not match snap indices.
            float[] projection = new float[16];    // プロジェクションマトリックス
            float[] modelView = new float[16];     // モデルビューマトリックス
            int[] viewport = new int[4];           // ビューポート
            Vector3 objCoord = new Vector3();      // 求まる画面座標格納用
            Vector3 sVertex = new Vector3();       // スナップ座標格納用
            // 配置、回転行列
            float[,] SIZES = new float[34, 3];
            FillSizeTable(out SIZES);

            // 仮想パース用
            GL.PushMatrix();
            // Builds the model transform on the current OpenGL matrix stack: translate to
            // VirtualLocation, then rotate. The matrix is pushed first and popped at the end so
            // the caller's modelview is restored. A current GL context is required.
            GL.Translate(this.VirtualLocation);
            Matrix4 trans2 = new Matrix4();
            trans2 = Matrix4.CreateFromQuaternion(m_Quaternion);
            GL.MultMatrix(ref trans2);

            // モデルビューマトリックス取得
            GL.GetFloat(GetPName.ModelviewMatrix, modelView);

            // プロジェクションマトリックス取得
            GL.GetFloat(GetPName.ProjectionMatrix, projection);

            // ビューポートの取得
            GL.GetInteger(GetPName.Viewport, viewport);

            // 各頂点用
            for (int i = 0; i < VertexCount; i++)
            {
                // The same tube substitution of points 8–10 as GetWorldVertex, so both methods
                // agree on where each point lies.
                DiyMaterialType dt = m_MaterialType;
                if ((dt >= DiyMaterialType.diyTubeMaterial1
                    && dt <= DiyMaterialType.diyTubeMaterial4)
                    || (dt >= DiyMaterialType.diyTubeMaterialCustom1
                    && dt <= DiyMaterialType.diyTubeMaterialCustom4))
                {
                    if (i < 8 || i >= 26)
                    {
                        sVertex = m_SnapVertices[i];
                    }
                    else
                    {
                        if (i == 8)
                        {
                            sVertex = new Vector3(0f, 0f, m_Size.Z / 2);
                        }
                        else if (i == 9 || i == 10)
                        {
                            sVertex = new Vector3(0f, 0f, -m_Size.Z / 2);
                        }
                    }
                }
                else
                {
                    sVertex = m_SnapVertices[i];
                }

                // The int casts truncate the window coordinates to whole pixels.
                if (_2xMath.Project(ref sVertex, ref modelView,
                       ref projection, ref viewport, out objCoord))
                    points.Add(new Vector2((int)objCoord.X, (int)objCoord.Y));
            }
            GL.PopMatrix();
        }
        // 重量、価格計算
        public override void SetWeightPrice()
        {
            // Weight follows the X·Z area relative to the original piece. Tubes are the exception:
            // their weight comes from a density and the current size through _2xUtility.
            bool isTube = IsDiyTubeMaterial(m_MaterialType);
            // Only X and Z enter the ratio, so Y does not scale the price or a non-tube weight.
            // Example: original 0.655 × 1.820 and current 0.655 × 0.910 give a ratio of 0.5.
            float targetArea = m_Size.X * m_Size.Z;
            float originalArea = m_OriginalSize.X * m_OriginalSize.Z;
            if(isTube)
            {
                // For tubes, m_SpecificGravity is overwritten with the material density, so the
                // meaning of this field depends on the type.
                m_SpecificGravity = _2xUtility.GetDiyTubeMaterialDensity(m_MaterialType);
                m_Weight = _2xUtility.GetWeightDiyTubeMaterial(m_SpecificGravity, m_Thickness, m_Size);
            }
            else
            {
                // Here m_SpecificGravity holds the weight of the original piece (see the info
                // constructor), and the ratio turns it into the weight of the current piece.
                m_Weight = m_SpecificGravity * (targetArea / originalArea);
            }
            // Price always scales by area, tubes included.
            m_Price = m_UnitPrice * (targetArea / originalArea);
            // The int cast truncates toward zero, leaving a multiple of 10. A scaled price of
            // 1234.5 becomes 1230, and 9.9 becomes 0.
            m_Price = (int)(m_Price / 10.0f) * 10;
        }
        // 製錬素材形状作成
        // Size            製材素材全体のサイズ
        // Vertexes        製材素材の各頂点位置
        // faces           ３角ポリゴン三要素の各頂点の番号
        // clearDisplayList ディスプレイリストを初期化する
        public void SetDiyMaterialVertex(Vector3 Size, ref Vector3[] Vertexes, ref List<FaceInfo> Faces, bool clearDisplayList)
        {
            // Dispatches on the type to the builder that fills Vertexes and Faces for the given
            // size, which may be m_Size or a preview size. Wire-mesh types have no case, so for
            // them Vertexes must already be non-null; callers in this class route wire mesh to the
            // parameterless overload instead.
            switch (m_MaterialType)
            {
                // ①波板
                case DiyMaterialType.diyMatTypeWaveBoard1:
                    SetWaveBoardVertex_type1(Size, ref Vertexes, ref Faces);
                    break;
                case DiyMaterialType.diyMatTypeWaveBoard2:
                    SetWaveBoardVertex_type2(Size, ref Vertexes, ref Faces);
                    break;
                // ②－１
                case DiyMaterialType.diyMatTypeSteelMaterial1:
                case DiyMaterialType.diyMatTypeAlumiMaterial1:
                case DiyMaterialType.diyMatTypeSteelMaterialC1:
                case DiyMaterialType.diyMatTypeAlumiMaterialC1:
                    SetSteelMaterialVertex_type1(Size, ref Vertexes, ref Faces);
                    break;
                // ②－２
                case DiyMaterialType.diyMatTypeSteelMaterial2:
                case DiyMaterialType.diyMatTypeAlumiMaterial2:
                case DiyMaterialType.diyMatTypeSteelMaterialC2:
                case DiyMaterialType.diyMatTypeAlumiMaterialC2:
                    SetSteelMaterialVertex_type2(Size, ref Vertexes, ref Faces);
                    break;
                // ②－３
                case DiyMaterialType.diyMatTypeSteelMaterial3:
                case DiyMaterialType.diyMatTypeAlumiMaterial3:
                case DiyMaterialType.diyMatTypeSteelMaterialC3:
                case DiyMaterialType.diyMatTypeAlumiMaterialC3:
                    SetSteelMaterialVertex_type3(Size, ref Vertexes, ref Faces);
                    break;
                // ②－４
                case DiyMaterialType.diyMatTypeAlumiMaterial4:
                case DiyMaterialType.diyMatTypeAlumiMaterialC4:
                    SetSteelMaterialVertex_type4(Size, ref Vertexes, ref Faces);
                    break;
                // ②－５
                case DiyMaterialType.diyMatTypeSteelMaterial5:
                case DiyMaterialType.diyMatTypeSteelMaterialC5:
                    SetSteelMaterialVertex_type5(Size, ref Vertexes, ref Faces);
                    break;
                // ②－６
                case DiyMaterialType.diyMatTypeSteelMaterial6:
                case DiyMaterialType.diyMatTypeSteelMaterialC6:
                    SetSteelMaterialVertex_type6(Size, ref Vertexes, ref Faces);
                    break;
                // ②－７
                case DiyMaterialType.diyMatTypeSteelMaterial7:
                case DiyMaterialType.diyMatTypeSteelMaterialC7:
                    SetSteelMaterialVertex_type7(Size, ref Vertexes, ref Faces);
                    break;
                case DiyMaterialType.diyTubeMaterial1:
                case DiyMaterialType.diyTubeMaterial2:
                case DiyMaterialType.diyTubeMaterial3:
                case DiyMaterialType.diyTubeMaterial4:
                case DiyMaterialType.diyTubeMaterialCustom1:
                case DiyMaterialType.diyTubeMaterialCustom2:
                case DiyMaterialType.diyTubeMaterialCustom3:
                case DiyMaterialType.diyTubeMaterialCustom4:
                    SetDiyMaterialVertex_Pipe(Size, ref Vertexes, ref Faces);
                    break;
            }
            // SetTextureDir takes a list, so the array is wrapped and then unwrapped. The
            // resulting new array becomes both the caller's Vertexes and m_ArrayRoundVertex, which
            // CreateDisplayList and the draw calls use.
            List<Vector3> vertexList = new List<Vector3>();
            vertexList.AddRange(Vertexes);
            SetTextureDir(ref vertexList, ref Faces);
            Vertexes = vertexList.ToArray();
            m_ArrayRoundVertex = Vertexes;
            m_ListRoundFaceInfo = Faces;

            // ディスプレイリストの初期化およびディスプレイリスト作成
            if (clearDisplayList)
            {
                // When requested, the three display lists (faces and two edge lists) are deleted
                // and recreated from the geometry just built, so the cached drawing matches it. A
                // value of -1 marks a list as absent.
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
                DrawFace(ModelDrawMode.eDrawFaceOnly, ref Vertexes, Faces);
                DrawEdge(true, ref Vertexes, Faces);
                DrawEdge(false, ref Vertexes, Faces);
            }
        }
        /// <summary>
        /// Rebuilds the committed mesh in m_Vertex and m_FaceInfo from m_Size. Unlike the
        /// four-argument overload, it only deletes the display lists and leaves their recreation to
        /// CreateDisplayList.
        /// </summary>
        public virtual void SetDiyMaterialVertex()
        {
            switch (m_MaterialType)
            {
                // ①波板
                case DiyMaterialType.diyMatTypeWaveBoard1:
                    SetWaveBoardVertex_type1(m_Size, ref m_Vertex, ref m_FaceInfo);
                    break;
                case DiyMaterialType.diyMatTypeWaveBoard2:
                    SetWaveBoardVertex_type2(m_Size, ref m_Vertex, ref m_FaceInfo);
                    break;
                // ②－１
                case DiyMaterialType.diyMatTypeSteelMaterial1:
                case DiyMaterialType.diyMatTypeAlumiMaterial1:
                case DiyMaterialType.diyMatTypeSteelMaterialC1:
                case DiyMaterialType.diyMatTypeAlumiMaterialC1:
                    SetSteelMaterialVertex_type1(m_Size, ref m_Vertex, ref m_FaceInfo);
                    break;
                // ②－２
                case DiyMaterialType.diyMatTypeSteelMaterial2:
                case DiyMaterialType.diyMatTypeAlumiMaterial2:
                case DiyMaterialType.diyMatTypeSteelMaterialC2:
                case DiyMaterialType.diyMatTypeAlumiMaterialC2:
                    SetSteelMaterialVertex_type2(m_Size, ref m_Vertex, ref m_FaceInfo);
                    break;
                // ②－３
                case DiyMaterialType.diyMatTypeSteelMaterial3:
                case DiyMaterialType.diyMatTypeAlumiMaterial3:   
                case DiyMaterialType.diyMatTypeSteelMaterialC3:
                case DiyMaterialType.diyMatTypeAlumiMaterialC3:
                    SetSteelMaterialVertex_type3(m_Size, ref m_Vertex, ref m_FaceInfo);
                    break;
                // ②－４
                case DiyMaterialType.diyMatTypeAlumiMaterial4:
                case DiyMaterialType.diyMatTypeAlumiMaterialC4:
                    SetSteelMaterialVertex_type4(m_Size, ref m_Vertex, ref m_FaceInfo);
                    break;
                // ②－５
                case DiyMaterialType.diyMatTypeSteelMaterial5:
                case DiyMaterialType.diyMatTypeSteelMaterialC5:
                    SetSteelMaterialVertex_type5(m_Size, ref m_Vertex, ref m_FaceInfo);
                    break;
                // ②－６
                case DiyMaterialType.diyMatTypeSteelMaterial6:
                case DiyMaterialType.diyMatTypeSteelMaterialC6:
                    SetSteelMaterialVertex_type6(m_Size, ref m_Vertex, ref m_FaceInfo);
                    break;
                // ②－７
                case DiyMaterialType.diyMatTypeSteelMaterial7:
                case DiyMaterialType.diyMatTypeSteelMaterialC7:
                    SetSteelMaterialVertex_type7(m_Size, ref m_Vertex, ref m_FaceInfo);
                    break;
                case DiyMaterialType.diyTubeMaterial1:
                case DiyMaterialType.diyTubeMaterial2:
                case DiyMaterialType.diyTubeMaterial3:
                case DiyMaterialType.diyTubeMaterial4:
                case DiyMaterialType.diyTubeMaterialCustom1:
                case DiyMaterialType.diyTubeMaterialCustom2:
                case DiyMaterialType.diyTubeMaterialCustom3:
                case DiyMaterialType.diyTubeMaterialCustom4:
                    SetDiyMaterialVertex_Pipe(m_Size, ref m_Vertex, ref m_FaceInfo);
                    break;
            }
            // The null check covers wire-mesh types and any object whose mesh was never built,
            // because the switch above sets nothing for them.
            if(m_Vertex != null && m_FaceInfo != null)
            {
                List<Vector3> vertexList = new List<Vector3>();
                vertexList.AddRange(m_Vertex);
                SetTextureDir(ref vertexList, ref m_FaceInfo);
                m_Vertex = vertexList.ToArray();               
                m_ArrayRoundVertex = m_Vertex;
                m_ListRoundFaceInfo = m_FaceInfo;
            }

            // 再描画リスト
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
        }
        // ①波板の頂点生成                                                          
        private void SetWaveBoardVertex_type1(Vector3 Size, ref Vector3[] Vertexes, ref List<FaceInfo> Faces)
        {
            // Builds a rounded wave profile. Each wave has six arc points: three on an upper arc
            // of radius 0.008 centred at (0.008, −0.0035), swept from 135 to 45 degrees, and three
            // on a lower arc centred at (0.024, 0.0035), swept from 225 to 315 degrees.
            int heightCount = 3;
            List<Vector3> lastVertexes = new List<Vector3>();
            int i = 0;
            float width = 0f;
            Vector3[] waveVertex = new Vector3[heightCount * 2];
            Vector3[] difference = new Vector3[heightCount * 2];
            float angle = 135.0f;
            float radian;
            for (int j = 0; j < heightCount; j++)
            {
                radian = _2xMath.DegToRad(angle);
                // Upper arc at angles 135, 90 and 45, in steps of 90/(heightCount−1) = 45. The
                // points are (0.00234, 0.00216), (0.008, 0.0045) and (0.01366, 0.00216).
                waveVertex[j].X = (float)(0.008 * Math.Cos((double)radian)) + 0.008f;
                waveVertex[j].Y = (float)(0.008 * Math.Sin((double)radian)) - 0.0035f;
                angle -= 90f / (float)(heightCount - 1);
            }
            angle = 225f;
            for (int k = heightCount; k < heightCount * 2; k++)
            {
                radian = _2xMath.DegToRad(angle);
                // Lower arc at angles 225, 270 and 315. The points are (0.01834, −0.00216),
                // (0.024, −0.0045) and (0.02966, −0.00216).
                waveVertex[k].X = (float)(0.008 * Math.Cos((double)radian)) + 0.024f;
                waveVertex[k].Y = (float)(0.008 * Math.Sin((double)radian)) + 0.0035f;
                angle += 90f / (float)(heightCount - 1);
            }
            // difference keeps each point's X step from the previous point but its absolute Y.
            // Entry 0 is the first point itself, so its X (0.00234) is the run from the flat start
            // to the first arc point. The later steps are 0.00566, 0.00566, 0.00469, 0.00566 and
            // 0.00566.
            difference[0] = waveVertex[0]; 
            for (int l = 1; l < heightCount * 2; l++)
            {
                difference[l].X = waveVertex[l].X - waveVertex[l - 1].X;
                difference[l].Y = waveVertex[l].Y;
            }
            // Walks along X, emitting profile points until it passes Size.X; i is the position
            // within the current wave. Traced from x = 0, the points fall at 0, 0.00234, 0.008,
            // 0.01366, 0.01834, 0.024 and 0.02966. The wrap step of 2 × 0.00234 then puts the next
            // wave start at 0.03434, so the period is 0.032.
            while (width <= Size.X)
            {
                Vector3 newVertex = new Vector3();
                newVertex.X = width;
                // Only the very first point sits at Y = 0; later waves restart at i = 1 and skip
                // the flat start.
                if (i == 0)
                {
                    // 波の始点
                    newVertex.Y = 0f;
                    width += difference[0].X;
                    i++;
                }
                else if (i < heightCount * 2)
                {
                    // 波の途中
                    newVertex.Y = difference[i - 1].Y;
                    width += difference[i].X;
                    i++;
                }
                else if (i == heightCount * 2)
                {
                    // 波の終点
                    newVertex.Y = difference[heightCount * 2 - 1].Y;
                    // At the end of a wave, the gap from the last lower-arc point to the next
                    // upper-arc point is twice the lead-in, which keeps the arcs symmetric.
                    width += difference[0].X * 2f;
                    i = 1;
                }
                lastVertexes.Add(newVertex);
            }
            // The loop always overshoots, so the board is closed with one point exactly at Size.X.
            // i stays 0 only when Size.X is negative and the loop never ran, which gives a flat
            // end at height 0.
            if (width != Size.X)
            {
                if (i == 0)
                {
                    lastVertexes.Add(new Vector3(Size.X, 0f, 0f));
                }
                else
                {
                    Vector3 vector3 = lastVertexes.Last<Vector3>();
                    // 端部で切れた位置の高さを補間する
                    float num4 = (difference[i - 1].Y - vector3.Y) * ((Size.X - vector3.X) / (width - vector3.X));
                    lastVertexes.Add(new Vector3(Size.X, vector3.Y + num4, 0f));
                }
            }

            // Adds profile points where cut lines cross each other or the board edges, so the
            // later trimming has vertices to stop at. Only the wave-board builders do this.
            InsertCrossVertex(ref lastVertexes);

            // ソリッド数
            int count = lastVertexes.Count;
            // 座標数
            if (Vertexes == null)
            {
                // The front ring takes indices 0..count−1 and the back ring count..2·count−1.
                // m_WorldVertex is sized alongside so both arrays keep the same length.
                Vertexes = new Vector3[count * 2];
                m_WorldVertex = new Vector3[count * 2];
            }
            // An array of the wrong length is resized, and one of the right length is overwritten
            // in place.
            if (Vertexes.Count() != count * 2)
            {
                Array.Resize(ref Vertexes, count * 2);// size change
                Array.Resize(ref m_WorldVertex, count * 2);// size change
            }
            //
            int iSetVertex = 0;
            // n starts at the back-ring offset. Each profile point yields a front copy at +Z/2 and
            // a back copy at −Z/2, with X centred on zero. Y is not centred here, so the wave
            // straddles zero as the arcs built it.
            int n = lastVertexes.Count;
            foreach (var v in lastVertexes)
            {
                // 立方体底面の各頂点座標を設定
                Vertexes[iSetVertex++] = new Vector3(v.X - Size.X / 2.0f,
                                                     v.Y,
                                                     Size.Z / 2.0f);  // 前
                Vertexes[n++] = new Vector3(v.X - Size.X / 2.0f,
                                            v.Y,
                                            -Size.Z / 2.0f);   // 後
            }
            // Cut angles may now move Z values, and right or left cuts can drop whole front/back
            // pairs, so count is taken again from the array length.
            OffsetCutVertex(ref Vertexes);
            count = Vertexes.Length / 2;
            Faces.Clear();
            // Per-edge flag arrays passed to FaceInfo. The first, last and middle outer strip
            // quads differ in their first and third entries, and the inner strip gets all zeros.
            int[] vColor = new int[4] { 0, 1, 1, 1 };
            int[] vColor77 = new int[4] { 1, 1, 0, 1 };
            int[] vColor88 = new int[4] { 0, 1, 0, 1 };
            int[] vColor2 = new int[4];
            int[] array0;
            Vector3[] vector3Array;
            // Two passes over the same strip: pass 0 winds each quad one way and pass 1 winds it
            // the opposite way, giving a two-sided sheet with no thickness. Quad j joins profile
            // points j and j+1 on both rings.
            for (i = 0; i < 2; i++)
            {
                for (int j = 0; j < count - 1; j++)
                {
                    int num8 = count + j;
                    if (i == 0)
                    {
                        array0 = new int[] { j + 1, num8 + 1, num8, j};
                    }
                    else
                    {
                        array0 = new int[] { j, num8, num8 + 1, j + 1 };
                    }
                    // One flat normal from all four corners is shared by the quad's vertices, so
                    // each strip segment shades flat.
                    Vector3 normalVec = _2xMath.GetNormal(Vertexes[array0[0]], Vertexes[array0[1]], Vertexes[array0[2]], Vertexes[array0[3]]);
                    vector3Array = new Vector3[4] { normalVec, normalVec, normalVec, normalVec };

                    // Outer
                    if (i == 0)
                    {
                        // 始端
                        if (j == 0)
                        {
                            Faces.Add(new FaceInfo(4, array0, false, -1, vColor,vector3Array));
                        }
                        // 終端
                        else if (j == count - 2)
                        {
                            Faces.Add(new FaceInfo(4, array0, false, -1, vColor77, vector3Array));
                        }
                        // 中間
                        else
                        {
                            Faces.Add(new FaceInfo(4, array0, false, -1,  vColor88, vector3Array));

                        }
                    }
                    // Inner
                    else
                    {
                        Faces.Add(new FaceInfo(4, array0, false, -1, vColor2, vector3Array));

                    }
                }
            }
            
        }
        // ①波板の頂点生成                                                          
        private void SetWaveBoardVertex_type2(Vector3 Size, ref Vector3[] Vertexes, ref List<FaceInfo> Faces)
        {
            // Builds a trapezoid wave of height Size.Y: a 0.004 rise, a 0.01 crest, a 0.004 fall
            // and a 0.052 trough, so each wave spans 0.07. Traced from 0, the points fall at 0
            // (low), 0.004 (high), 0.014 (high) and 0.018 (low), and the next rise starts at 0.07.
            List<Vector3> lastVertexes = new List<Vector3>();
            int i = 0;
            float width = 0f;
            // 立方体底面の頂点を計算
            while (width <= Size.X)
            {
                Vector3 newVertex = new Vector3();
                newVertex.X = width;
                if (i == 0)
                {
                    // 次へ
                    newVertex.Y = 0f;
                    width += 0.004f;
                    i++;
                }
                else if (i == 1)
                {
                    newVertex.Y = Size.Y;
                    width += 0.01f;
                    i++;
                }
                else if (i == 2)
                {
                    newVertex.Y = Size.Y;
                    width += 0.004f;
                    i++;
                }
                else if (i == 3)
                {
                    newVertex.Y = 0f;
                    width += 0.052f;
                    i = 0;
                }
                lastVertexes.Add(newVertex);
            }
            if (width != Size.X)
            {
                // If the next point would have been low (i is 0 or 3), the closing point is low;
                // otherwise it is high. Unlike type 1, no interpolation is done.
                if (i == 0 || i == 3)
                {
                    lastVertexes.Add(new Vector3(Size.X, 0f, 0f));
                }
                else
                {
                    lastVertexes.Add(new Vector3(Size.X, Size.Y, 0f));
                }
            }
            
            InsertCrossVertex(ref lastVertexes);

            // ソリッド数
            int count = lastVertexes.Count;
            // 座標数
            if (Vertexes == null)
            {
                Vertexes = new Vector3[count * 2];
                m_WorldVertex = new Vector3[count * 2];
            }
            if (Vertexes.Count() != count * 2)
            {
                Array.Resize(ref Vertexes, count * 2);// size change
                Array.Resize(ref m_WorldVertex, count * 2);// size change
            }
            // 立方体底面の各頂点座標を設定
            int iSetVertex = 0;
            int n = lastVertexes.Count;
            foreach (var v in lastVertexes)
            {
                // Unlike type 1, Y is centred by subtracting Size.Y/2, so the profile spans
                // −Size.Y/2 to +Size.Y/2.
                Vertexes[iSetVertex++] = new Vector3(v.X - Size.X / 2.0f,
                                                     v.Y - Size.Y / 2.0f,
                                                     Size.Z / 2.0f);
                Vertexes[n++] = new Vector3(v.X - Size.X / 2.0f,
                                            v.Y - Size.Y / 2.0f,
                                            -Size.Z / 2.0f);
            }
            // count is re-read because the cuts may shrink the array.
            OffsetCutVertex(ref Vertexes);
            count = Vertexes.Length / 2;
            // 面設定
            Faces.Clear();
            int[] vColor = new int[4] { 0, 1, 1, 1 };
            int[] vColor77 = new int[4] { 1, 1, 0, 1 };
            int[] vColor88 = new int[4] { 0, 1, 0, 1 };
            int[] vColor2 = new int[4];
            int[] array0;
            Vector3[] vector3Array;
            for (i = 0; i < 2; i++)
            {
                for (int j = 0; j < count - 1; j++)
                {
                    int num8 = count + j;
                    // The same two-pass, two-sided strip and edge-flag scheme as type 1.
                    if (i == 0)
                    {
                        array0 = new int[] { j + 1, num8 + 1, num8, j};
                    }
                    else
                    {
                        array0 = new int[] { j, num8, num8 + 1, j + 1 };
                    }
                    Vector3 normalVec = _2xMath.GetNormal(Vertexes[array0[0]], Vertexes[array0[1]], Vertexes[array0[2]], Vertexes[array0[3]]);
                    vector3Array = new Vector3[4] { normalVec, normalVec, normalVec, normalVec };

                    // Outer
                    if (i == 0)
                    {
                        // 始端
                        if (j == 0)
                        {
                            Faces.Add(new FaceInfo(4, array0, false, -1, vColor, vector3Array));
                        }
                        // 終端
                        else if (j == count - 2)
                        {
                            Faces.Add(new FaceInfo(4, array0, false,  -1, vColor77, vector3Array));
                        }
                        // 中間
                        else
                        {
                            Faces.Add(new FaceInfo(4, array0, false, -1, vColor88, vector3Array));

                        }
                    }
                    // Inner
                    else
                    {
                        Faces.Add(new FaceInfo(4, array0, false, -1, vColor2, vector3Array));

                    }
                }
            }
            //------------------------------------------------------------
            // 再描画リストを削除
            if (m_ModelFaceListID > 0)
            {
                // Wave type 2 deletes the display lists itself, whereas type 1 leaves that to its
                // caller.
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
        }
        // ② 1鋼材の頂点生成
        private void SetSteelMaterialVertex_type1(Vector3 Size, ref Vector3[] Vertexes, ref List<FaceInfo> Faces)
        {
            // L-shaped section with legs of thickness m_Thickness: a vertical leg from (0,0) to
            // (t, Size.Y) and a horizontal leg from (0,0) to (Size.X, t). The first point is
            // repeated at the end so the side loop closes the outline without wrap-around code.
            // Example: X = Y = 0.04 and t = 0.004 put the inner corner at (0.004, 0.004).
            List<Vector3> vertexUpList = new List<Vector3> {  
                                                               new Vector3(0, 0, 0), 
                                                               new Vector3(0, Size.Y, 0), 
                                                               new Vector3(m_Thickness, Size.Y, 0), 
                                                               new Vector3(m_Thickness,m_Thickness, 0), 
                                                               new Vector3(Size.X, m_Thickness, 0), 
                                                               new Vector3(Size.X, 0, 0), 
                                                               new Vector3(0, 0, 0)
                                                           };
            // ソリッド数
            int count = vertexUpList.Count;
            // 座標数
            if (Vertexes == null)
            {
                // Seven outline points give fourteen vertices: the front ring is 0–6 and the back
                // ring is 7–13.
                Vertexes = new Vector3[count * 2];
                m_WorldVertex = new Vector3[count * 2];
            }
            if (Vertexes.Count() != count * 2)
            {
                Array.Resize(ref Vertexes, count * 2);// size change
                Array.Resize(ref m_WorldVertex, count * 2);// size change
            }
            // 立方体底面の各頂点座標を設定
            int iSetVertex = 0;
            int n = vertexUpList.Count;
            foreach (Vector3 v in vertexUpList)
            {
                // 立方体底面の各頂点座標を設定
                Vertexes[iSetVertex++] = new Vector3(v.X - Size.X / 2.0f, v.Y - Size.Y / 2.0f, Size.Z / 2.0f);  // 前
                Vertexes[n++] = new Vector3(v.X - Size.X / 2.0f, v.Y - Size.Y / 2.0f, -Size.Z / 2.0f);   // 後
            }
            // Applies the cut angles to the rings and refreshes the snap points. For bar shapes
            // only Z moves; the section outline keeps its X and Y.
            OffsetCutVertex(ref Vertexes);

            // 面の頂点定義
            Faces.Clear();
            int[] vColor = new int[4] { 1, 1, 1, 1 };
            int[] vColor2 = new int[4];
            int[] array0 = new int[4];
            Vector3[] vector3Array = new Vector3[4];
            // Side walls: quad i joins outline points i and i+1 on both rings. Its four normals
            // come from two triangles, one for the first pair of corners and one for the second.
            for (int i = 0; i < count - 1; i++)
            {
                int n2 = count + i;
                array0 = new int[] { i + 1, n2 + 1, n2, i };
                for (int j = 0; j < 2; j++)
                {
                    if (j == 0)
                    {
                        vector3Array[0] = _2xMath.GetNormal(Vertexes[array0[0]], Vertexes[array0[1]], Vertexes[array0[2]]);
                        vector3Array[1] = vector3Array[0];
                    }
                    else
                    {
                        vector3Array[2] = _2xMath.GetNormal(Vertexes[array0[1]], Vertexes[array0[2]], Vertexes[array0[3]]);
                        vector3Array[3] = vector3Array[2];
                    }
                }
                Faces.Add(new FaceInfo(4, array0, false, -1, vColor, vector3Array));
            }
            // End caps. On each end the L is split into two quads: the vertical leg 0-3-2-1 and
            // the horizontal leg 6-5-4-3, where 6 is the repeated origin. The back caps list the
            // same points in the opposite turning order, so they face the other way.
            Faces.Add(new FaceInfo(4, new int[] { 0, 3, 2, 1 }, false, -1, vColor2));
            Faces.Add(new FaceInfo(4, new int[] { 6, 5, 4, 3 }, false, -1, vColor2));
            Faces.Add(new FaceInfo(4, new int[] { count, 1 + count, 2 + count, 3 + count }, false, -1, vColor2));
            Faces.Add(new FaceInfo(4, new int[] { 3 + count, 4 + count, 5 + count, 6 + count }, false, -1, vColor2));
            //------------------------------------------------------------
            // 再描画リスト
            if (m_ModelFaceListID > 0)
            {
                // The display lists are dropped so the next draw does not show the old shape.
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
        }
        // ② 2鋼材の頂点生成
        private void SetSteelMaterialVertex_type2(Vector3 Size, ref Vector3[] Vertexes, ref List<FaceInfo> Faces)
        {
            // Solid rectangle of X by Y. The first point is repeated to close the outline, giving
            // five outline points and ten vertices.
            List<Vector3> vertexUpList = new List<Vector3> {  
                                                               new Vector3(0, 0, 0), 
                                                               new Vector3(0, Size.Y, 0), 
                                                               new Vector3(Size.X, Size.Y, 0),
                                                               new Vector3(Size.X, 0, 0),
							                                   new Vector3(0, 0, 0),
                                                           };

            // ソリッド数
            int count = vertexUpList.Count;
            // 座標数
            if (Vertexes == null)
            {
                Vertexes = new Vector3[count * 2];
                m_WorldVertex = new Vector3[count * 2];
            }
            if (Vertexes.Count() != count * 2)
            {
                Array.Resize(ref Vertexes, count * 2);// size change
                Array.Resize(ref m_WorldVertex, count * 2);// size change
            }
            // 立方体底面の各頂点座標を設定
            int iSetVertex = 0;
            int n = vertexUpList.Count;
            foreach (Vector3 v in vertexUpList)
            {
                Vertexes[iSetVertex++] = new Vector3(v.X - Size.X / 2.0f, v.Y - Size.Y / 2.0f, Size.Z / 2.0f);
                Vertexes[n++] = new Vector3(v.X - Size.X / 2.0f, v.Y - Size.Y / 2.0f, -Size.Z / 2.0f);
            }
            OffsetCutVertex(ref Vertexes);

            // 面の頂点定義
            Faces.Clear();
            int[] vColor = new int[4] { 1, 1, 1, 1 };
            int[] array0 = new int[4];
            // Four side quads plus one cap per end. No normals are passed, unlike in the
            // thick-walled builders.
            for (int i = 0; i < count - 1; i++)
            {
                int n2 = count + i;
                array0 = new int[] { i + 1, n2 + 1, n2, i };
                Faces.Add(new FaceInfo(4, array0, false, -1, vColor));
            }
            Faces.Add(new FaceInfo(4, new int[] { 0, 3, 2, 1 }, false, -1, vColor));
            Faces.Add(new FaceInfo(4, new int[] { count, 1 + count, 2 + count, 3 + count }, false, -1, vColor));
            //------------------------------------------------------------
            // 再描画リストを削除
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
        }
        // ② 3鋼材の頂点生成
        private void SetSteelMaterialVertex_type3(Vector3 Size, ref Vector3[] Vertexes, ref List<FaceInfo> Faces)
        {
            // 表
            List<Vector3> vertexUpList = new List<Vector3> {  
                                                               new Vector3(0, 0, 0), 
                                                               new Vector3(0, Size.Y, 0), 
                                                               new Vector3(Size.X, Size.Y, 0),
                                                               new Vector3(Size.X, 0, 0),
                                                               new Vector3(0, 0, 0),
                                                               new Vector3(m_Thickness, m_Thickness, 0),
                                                               new Vector3(m_Thickness, Size.Y - m_Thickness, 0),
                                                               new Vector3(Size.X - m_Thickness, Size.Y - m_Thickness, 0),
                                                               new Vector3(Size.X - m_Thickness, m_Thickness, 0),
                                                               new Vector3(m_Thickness, m_Thickness, 0),
                                                           };
            // リスト初期化
            int[,] rectVertexUpIndex = 
                                        {
                                            { 0, 5, 6, 1 },
                                            { 1, 6, 7, 2 },
                                            { 2, 7, 8, 3 },
                                            { 3, 8, 9, 4 }
                                        };
            // Cap quads bridge the outer outline (points 0–4) and the inner outline (points 5–9).
            // Each quad pairs one outer edge with the matching inner edge, forming the frame of a
            // hollow rectangle. The down table lists the same corners in reverse turning order for
            // the back end.
            int[,] rectVertexDownIndex = 
                                        {
                                            { 0, 1, 6, 5 },
                                            { 1, 2, 7, 6 },
                                            { 2, 3, 8, 7 },
                                            { 3, 4, 9, 8 }
                                        };
            // ソリッド数
            int count = vertexUpList.Count;
            // 座標数
            if (Vertexes == null)
            {
                Vertexes = new Vector3[count * 2];
                m_WorldVertex = new Vector3[count * 2];
            }
            if (Vertexes.Count() != count * 2)
            {
                Array.Resize(ref Vertexes, count * 2);// size change
                Array.Resize(ref m_WorldVertex, count * 2);// size change
            }
            // 立方体底面の各頂点座標を設定
            int iSetVertex = 0;
            int n = vertexUpList.Count;
            foreach (Vector3 v in vertexUpList)
            {
                Vertexes[iSetVertex++] = new Vector3(v.X - Size.X / 2.0f, v.Y - Size.Y / 2.0f, Size.Z / 2.0f);  // 前
                Vertexes[n++] = new Vector3(v.X - Size.X / 2.0f, v.Y - Size.Y / 2.0f, -Size.Z / 2.0f);   // 後
            }
            OffsetCutVertex(ref Vertexes);

            // 面の頂点定義
            Faces.Clear();
            int[] vColor = new int[4] { 1, 1, 1, 1 };
            int[] vColor2 = new int[4];
            int[] array0 = new int[4];
            Vector3[] vector3Array = new Vector3[4];
            for (int i = 0; i < count - 1; i++)
            {
                // Segment 4 joins the closing outer point to the first inner point. It is not a
                // real wall, so it is skipped.
                if (i != 4)
                {
                    n = count + i;
                    // Both outlines run in the same direction, so the inner walls (i ≥ 5) use the
                    // reversed winding to face toward the hollow, away from the material.
                    if (i < 5)
                    {
                        array0 = new int[] { i + 1, n + 1, n, i };
                    }
                    else
                    {
                        array0 = new int[] { i, n, n + 1, i + 1 };
                    }
                    for (int j = 0; j < 2; j++)
                    {
                        if (j == 0)
                        {
                            vector3Array[0] = _2xMath.GetNormal(Vertexes[array0[0]], Vertexes[array0[1]], Vertexes[array0[2]]);
                            vector3Array[1] = vector3Array[0];
                        }
                        else
                        {
                            vector3Array[2] = _2xMath.GetNormal(Vertexes[array0[1]], Vertexes[array0[2]], Vertexes[array0[3]]);
                            vector3Array[3] = vector3Array[2];
                        }
                    }
                    Faces.Add(new FaceInfo(4, array0, false, -1, vColor, vector3Array));
                }
            }
            for (int i = 0; i < 4; i++)
            {
                array0 = new int[] { rectVertexUpIndex[i, 0], rectVertexUpIndex[i, 1], rectVertexUpIndex[i, 2], rectVertexUpIndex[i, 3] };
                Faces.Add(new FaceInfo(4, array0, false, -1, vColor2));
            }
            for (int i = 0; i < 4; i++)
            {
                array0 = new int[] { rectVertexDownIndex[i, 0] + count, rectVertexDownIndex[i, 1] + count, rectVertexDownIndex[i, 2] + count, rectVertexDownIndex[i, 3] + count };
                Faces.Add(new FaceInfo(4, array0, false, -1, vColor2));
            }
            //------------------------------------------------------------
            // 再描画リストを削除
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
        }
        // ② 4鋼材の頂点生成
        private void SetSteelMaterialVertex_type4(Vector3 Size, ref Vector3[] Vertexes, ref List<FaceInfo> Faces)
        {
            // Channel with two walls and a floor. The left wall spans x 0..t and the right wall
            // X−t..X, both full height, joined by a floor of thickness t along the bottom; the
            // channel is open at the top. There are nine outline points, the first one repeated.
            List<Vector3> vertexUpList = new List<Vector3> {  
                                                               new Vector3(0, 0, 0), 
                                                               new Vector3(0, Size.Y, 0), 
                                                               new Vector3(m_Thickness, Size.Y, 0),
                                                               new Vector3(m_Thickness, m_Thickness, 0),
                                                               new Vector3(Size.X - m_Thickness, m_Thickness, 0),
                                                               new Vector3(Size.X - m_Thickness, Size.Y, 0),
                                                               new Vector3(Size.X, Size.Y, 0),
                                                               new Vector3(Size.X, 0, 0),
							                                   new Vector3(0, 0, 0),
                                                           };
            // リスト初期化
            int[,] MyRectVertexUpIndex = 
                                        {
                                            {0,3,2,1},
                                            {8,7,4,3},
                                            {7,6,5,4}
                                        };
            // Three cap quads per end: the left wall, the floor between the walls and the right
            // wall. The back table reverses the order of each quad.
            int[,] MyRectVertexDownIndex = 
                                        {
                                            {0,1,2,3},
                                            {8,3,4,7},
                                            {7,4,5,6}
                                        };
            // ソリッド数
            int count = vertexUpList.Count;
            // 座標数
            if (Vertexes == null)
            {
                Vertexes = new Vector3[count * 2];
                m_WorldVertex = new Vector3[count * 2];
            }
            if (Vertexes.Count() != count * 2)
            {
                Array.Resize(ref Vertexes, count * 2);// size change
                Array.Resize(ref m_WorldVertex, count * 2);// size change
            }
            // 立方体底面の各頂点座標を設定
            int iSetVertex = 0;
            int n = vertexUpList.Count;
            foreach (Vector3 v in vertexUpList)
            {
                // 立方体底面の各頂点座標を設定
                Vertexes[iSetVertex++] = new Vector3(v.X - Size.X / 2.0f, v.Y - Size.Y / 2.0f, Size.Z / 2.0f);  // 前
                Vertexes[n++] = new Vector3(v.X - Size.X / 2.0f, v.Y - Size.Y / 2.0f, -Size.Z / 2.0f);   // 後
            }
            OffsetCutVertex(ref Vertexes);

            // 面の頂点定義
            Faces.Clear();
            int[] vColor = new int[4] { 1, 1, 1, 1 };
            int[] vColor2 = new int[4];
            int[] array0 = new int[4];
            Vector3[] vector3Array = new Vector3[4];
            for (int i = 0; i < count - 1; i++)
            {
                n = count + i;
                array0 = new int[] { i + 1, n + 1, n, i };
                for (int j = 0; j < 2; j++)
                {
                    if (j == 0)
                    {
                        vector3Array[0] = _2xMath.GetNormal(Vertexes[array0[0]], Vertexes[array0[1]], Vertexes[array0[2]]);
                        vector3Array[1] = vector3Array[0];
                    }
                    else
                    {
                        vector3Array[2] = _2xMath.GetNormal(Vertexes[array0[1]], Vertexes[array0[2]], Vertexes[array0[3]]);
                        vector3Array[3] = vector3Array[2];
                    }
                }
                Faces.Add(new FaceInfo(4, array0, false, -1, vColor, vector3Array));
            }
            for (int i = 0; i < 3; i++)
            {
                array0 = new int[] { MyRectVertexUpIndex[i, 0], MyRectVertexUpIndex[i, 1], MyRectVertexUpIndex[i, 2], MyRectVertexUpIndex[i, 3] };
                Faces.Add(new FaceInfo(4, array0, false, -1, vColor2));
            }
            for (int i = 0; i < 3; i++)
            {
                array0 = new int[] { MyRectVertexDownIndex[i, 0] + count, MyRectVertexDownIndex[i, 1] + count, MyRectVertexDownIndex[i, 2] + count, MyRectVertexDownIndex[i, 3] + count };
                Faces.Add(new FaceInfo(4, array0, false, -1, vColor2));
            }
            //------------------------------------------------------------
            // 再描画リストを削除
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
        }
        // ② 5鋼材の頂点生成
        private void SetSteelMaterialVertex_type5(Vector3 Size, ref Vector3[] Vertexes, ref List<FaceInfo> Faces)
        {
            // I-shaped section with c = (Size.X − t)/2. A top flange spans Y−t..Y and a bottom
            // flange spans 0..t, each across the full X, and a web runs from c to c+t between
            // them. Example: X = 0.1 and t = 0.01 put the web from 0.045 to 0.055. There are
            // sixteen distinct points, the first one repeated.
            List<Vector3> vertexUpList = new List<Vector3> {  
                                                               new Vector3(0, Size.Y, 0), 
                                                               new Vector3((Size.X - m_Thickness) / 2.0f, Size.Y, 0), 
                                                               new Vector3((Size.X - m_Thickness) / 2.0f + m_Thickness, Size.Y, 0),
                                                               new Vector3(Size.X, Size.Y, 0),
                                                               new Vector3(Size.X, Size.Y - m_Thickness, 0),
                                                               new Vector3((Size.X - m_Thickness) / 2.0f + m_Thickness, Size.Y - m_Thickness, 0),
                                                               new Vector3((Size.X - m_Thickness) / 2.0f + m_Thickness, m_Thickness, 0),
							                                   new Vector3(Size.X, m_Thickness, 0),
                                                               new Vector3(Size.X, 0, 0),
                                                               new Vector3((Size.X - m_Thickness) / 2.0f + m_Thickness, 0, 0),
                                                               new Vector3((Size.X - m_Thickness) / 2.0f, 0, 0),
                                                               new Vector3(0, 0, 0),
                                                               new Vector3(0, m_Thickness, 0),
                                                               new Vector3((Size.X - m_Thickness) / 2.0f, m_Thickness, 0),
                                                               new Vector3((Size.X - m_Thickness) / 2.0f, Size.Y - m_Thickness, 0),
                                                               new Vector3(0, Size.Y - m_Thickness, 0),
                                                               new Vector3(0, Size.Y, 0),
                                                           };
            // リスト初期化
            int[,] rectVertexUpIndex = 
                                        {
                                            { 15, 14, 1, 0 },
                                            { 14, 5, 2, 1 },
                                            { 5, 4, 3, 2 },
                                            { 13, 6, 5, 14 },
                                            { 9, 8, 7, 6 },
                                            { 10, 9, 6, 13 },
                                            { 11, 10, 13, 12 }
                                        };
            // Seven cap quads per end: the top flange in three parts (left, above the web, right),
            // the web itself, and the bottom flange in three parts. The back table reverses each
            // quad.
            int[,] rectVertexDownIndex = 
                                        {
                                            { 15, 0, 1, 14 },
                                            { 14, 1, 2, 5 },
                                            { 5, 2, 3, 4 },
                                            { 13, 14, 5, 6 },
                                            { 9, 6, 7, 8 },
                                            { 10, 13, 6, 9 },
                                            { 11, 12, 13, 10 }
                                        };
            // ソリッド数
            int count = vertexUpList.Count;
            // 座標数
            if (Vertexes == null)
            {
                Vertexes = new Vector3[count * 2];
                m_WorldVertex = new Vector3[count * 2];
            }
            if (Vertexes.Count() != count * 2)
            {
                Array.Resize(ref Vertexes, count * 2);// size change
                Array.Resize(ref m_WorldVertex, count * 2);// size change
            }
            // 立方体底面の各頂点座標を設定
            int iSetVertex = 0;
            int n = vertexUpList.Count;
            foreach (Vector3 v in vertexUpList)
            {
                // 立方体底面の各頂点座標を設定
                Vertexes[iSetVertex++] = new Vector3(v.X - Size.X / 2.0f, v.Y - Size.Y / 2.0f, Size.Z / 2.0f);  // 前
                Vertexes[n++] = new Vector3(v.X - Size.X / 2.0f, v.Y - Size.Y / 2.0f, -Size.Z / 2.0f);   // 後
            }
            OffsetCutVertex(ref Vertexes);

            // 面の頂点定義
            Faces.Clear();
            int[] vColor = new int[4] { 1, 1, 1, 1 };
            int[] vColor2 = new int[4];
            int[] vColor77 = new int[4] { 0, 1, 1, 1 };
            int[] vColor78 = new int[4] { 0, 1, 0, 1 };
            int[] vColor88 = new int[4] { 1, 1, 0, 1 };
            int[] array0 = new int[4];
            Vector3[] vector3Array = new Vector3[4];
            for (int i = 0; i < count - 1; i++)
            {
                n = count + i;
                array0 = new int[] { i + 1, n + 1, n, i };
                // 外側
                for (int j = 0; j < 2; j++)
                {
                    if (j == 0)
                    {
                        vector3Array[0] = _2xMath.GetNormal(Vertexes[array0[0]], Vertexes[array0[1]], Vertexes[array0[2]]);
                        vector3Array[1] = vector3Array[0];
                    }
                    else
                    {
                        vector3Array[2] = _2xMath.GetNormal(Vertexes[array0[1]], Vertexes[array0[2]], Vertexes[array0[3]]);
                        vector3Array[3] = vector3Array[2];
                    }
                }
                // The outer top face (segments 0–2) and the outer bottom face (segments 8–10) are
                // each split at the web into three quads. Matching parts of the two faces share
                // one of three edge-flag arrays, and all other walls use the all-ones array.
                if (i == 0 || i == 8)
                {
                    Faces.Add(new FaceInfo(4, array0, false, -1, vColor77, vector3Array));
                }
                else if (i == 1 || i == 9)
                {
                    Faces.Add(new FaceInfo(4, array0, false, -1, vColor78, vector3Array));
                }
                else if (i == 2 || i == 10)
                {
                    Faces.Add(new FaceInfo(4, array0, false, -1, vColor88, vector3Array));
                }
                else
                {
                    Faces.Add(new FaceInfo(4, array0, false, -1, vColor, vector3Array));
                }
            }
            for (int i = 0; i < 7; i++)
            {
                array0 = new int[] { rectVertexUpIndex[i, 0], rectVertexUpIndex[i, 1], rectVertexUpIndex[i, 2], rectVertexUpIndex[i, 3] };
                Faces.Add(new FaceInfo(4, array0, false, -1, vColor2));
            }
            for (int i = 0; i < 7; i++)
            {
                array0 = new int[] { rectVertexDownIndex[i, 0] + count, rectVertexDownIndex[i, 1] + count, rectVertexDownIndex[i, 2] + count, rectVertexDownIndex[i, 3] + count };
                Faces.Add(new FaceInfo(4, array0, false, -1, vColor2));
            }
            //------------------------------------------------------------
            // 再描画リストを削除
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
        }
        // ② 6鋼材の頂点生成
        private void SetSteelMaterialVertex_type6(Vector3 Size, ref Vector3[] Vertexes, ref List<FaceInfo> Faces)
        {
            // Lipped channel: an outer rectangle of X by Y with walls of thickness t on the left,
            // right and bottom, plus lips X/3 wide turned inward at the top. The middle third of
            // the top stays open. Example: X = 0.09 makes the lips end at 0.03 and 0.06. There are
            // twelve distinct points, the first one repeated.
            List<Vector3> vertexUpList = new List<Vector3> {  
                                                               new Vector3(0, 0, 0), 
                                                               new Vector3(0, Size.Y, 0), 
                                                               new Vector3(Size.X / 3.0f, Size.Y, 0),
                                                               new Vector3(Size.X / 3.0f, Size.Y - m_Thickness, 0),
                                                               new Vector3(m_Thickness, Size.Y - m_Thickness, 0),
                                                               new Vector3(m_Thickness, m_Thickness, 0),
                                                               new Vector3(Size.X - m_Thickness, m_Thickness, 0),
                                                               new Vector3(Size.X - m_Thickness, Size.Y - m_Thickness, 0),
                                                               new Vector3(Size.X - Size.X / 3.0f, Size.Y - m_Thickness, 0),
							                                   new Vector3(Size.X - Size.X / 3.0f, Size.Y, 0),
                                                               new Vector3(Size.X, Size.Y, 0),
                                                               new Vector3(Size.X, 0, 0),
                                                               new Vector3(0, 0, 0),
                                                           };
            // リスト初期化

            int[,] rectVertexUpIndex = 
                                        {
                                            { 0, 5, 4, 1 }, 
                                            { 4, 3, 2, 1 }, 
                                            { 8, 7, 10, 9 }, 
                                            { 6, 11, 10, 7 },
                                            { 12, 11, 6, 5 }
                                        };
            // Five cap quads per end: the left wall, the left lip, the right lip, the right wall
            // and the floor.
            int[,] rectVertexDownIndex = 
                                        {
                                            { 0, 1, 4, 5 }, 
                                            { 4, 1, 2, 3 }, 
                                            { 8, 9, 10, 7 }, 
                                            { 6, 7, 10, 11 },
                                            { 12, 5, 6, 11 }
                                        };
            // ソリッド数
            int count = vertexUpList.Count;
            // 座標数
            if (Vertexes == null)
            {
                Vertexes = new Vector3[count * 2];
                m_WorldVertex = new Vector3[count * 2];
            }
            if (Vertexes.Count() != count * 2)
            {
                Array.Resize(ref Vertexes, count * 2);// size change
                Array.Resize(ref m_WorldVertex, count * 2);// size change
            }
            // 立方体底面の各頂点座標を設定
            int iSetVertex = 0;
            int n = vertexUpList.Count;
            foreach (Vector3 v in vertexUpList)
            {
                // 立方体底面の各頂点座標を設定
                Vertexes[iSetVertex++] = new Vector3(v.X - Size.X / 2.0f, v.Y - Size.Y / 2.0f, Size.Z / 2.0f);  // 前
                Vertexes[n++] = new Vector3(v.X - Size.X / 2.0f, v.Y - Size.Y / 2.0f, -Size.Z / 2.0f);   // 後
            }
            OffsetCutVertex(ref Vertexes);

            // 面の頂点定義
            Faces.Clear();
            int[] vColor = new int[4] { 1, 1, 1, 1 };
            int[] vColor2 = new int[4];
            int[] array0 = new int[4];
            Vector3[] vector3Array = new Vector3[4];
            for (int i = 0; i < count - 1; i++)
            {
                n = count + i;
                array0 = new int[] { i + 1, n + 1, n, i };
                // 外側
                for (int j = 0; j < 2; j++)
                {
                    if (j == 0)
                    {
                        vector3Array[0] = _2xMath.GetNormal(Vertexes[array0[0]], Vertexes[array0[1]], Vertexes[array0[2]]);
                        vector3Array[1] = vector3Array[0];
                    }
                    else
                    {
                        vector3Array[2] = _2xMath.GetNormal(Vertexes[array0[1]], Vertexes[array0[2]], Vertexes[array0[3]]);
                        vector3Array[3] = vector3Array[2];
                    }
                }
                Faces.Add(new FaceInfo(4, array0, false, -1, vColor, vector3Array));
            }
            for (int i = 0; i < 5; i++)
            {
                array0 = new int[] { rectVertexUpIndex[i, 0], rectVertexUpIndex[i, 1], rectVertexUpIndex[i, 2], rectVertexUpIndex[i, 3] };
                Faces.Add(new FaceInfo(4, array0, false, -1, vColor2));
            }
            for (int i = 0; i < 5; i++)
            {
                array0 = new int[] { rectVertexDownIndex[i, 0] + count, rectVertexDownIndex[i, 1] + count, rectVertexDownIndex[i, 2] + count, rectVertexDownIndex[i, 3] + count };
                Faces.Add(new FaceInfo(4, array0, false, -1, vColor2));
            }
            //------------------------------------------------------------
            // 再描画リストを削除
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
        }
        // ② 7鋼材の頂点生成
        private void SetSteelMaterialVertex_type7(Vector3 Size, ref Vector3[] Vertexes, ref List<FaceInfo> Faces)
        {
            // Inverted T: a bottom flange X wide and t thick, and a web t wide starting at c =
            // (Size.X − t)/2 and rising to Size.Y. There are eight distinct points, and the last
            // equals the first.
            List<Vector3> vertexUpList = new List<Vector3> {  
                                                               new Vector3((Size.X - m_Thickness)/2.0f, Size.Y, 0), 
                                                               new Vector3((Size.X - m_Thickness)/2.0f + m_Thickness, Size.Y, 0),
                                                               new Vector3((Size.X - m_Thickness)/2.0f + m_Thickness, m_Thickness, 0),
							                                   new Vector3(Size.X, m_Thickness, 0),
                                                               new Vector3(Size.X, 0, 0),
                                                               new Vector3(0, 0, 0),
                                                               new Vector3(0, m_Thickness, 0),
                                                               new Vector3((Size.X - m_Thickness) / 2.0f, m_Thickness, 0),
                                                               new Vector3((Size.X - m_Thickness) / 2.0f, Size.Y , 0),
                                                           };
            // リスト初期化
            int[,] rectVertexUpIndex = 
                                        {
                                            {0,7,2,1},
                                            {3,6,5,4}
                                        };
            // Two cap quads per end: the web, which stops at the top face of the flange, and the
            // flange itself.
            int[,] rectVertexDownIndex = 
                                        {
                                            {0,1,2,7},
                                            {3,4,5,6}
                                        };
            // ソリッド数
            int count = vertexUpList.Count;
            // 座標数
            if (Vertexes == null)
            {
                Vertexes = new Vector3[count * 2];
                m_WorldVertex = new Vector3[count * 2];
            }
            if (Vertexes.Count() != count * 2)
            {
                Array.Resize(ref Vertexes, count * 2);// size change
                Array.Resize(ref m_WorldVertex, count * 2);// size change
            }
            // 立方体底面の各頂点座標を設定
            int iSetVertex = 0;
            int n = vertexUpList.Count;
            foreach (Vector3 v in vertexUpList)
            {
                // 立方体底面の各頂点座標を設定
                Vertexes[iSetVertex++] = new Vector3(v.X - Size.X / 2.0f, v.Y - Size.Y / 2.0f, Size.Z / 2.0f);  // 前
                Vertexes[n++] = new Vector3(v.X - Size.X / 2.0f, v.Y - Size.Y / 2.0f, -Size.Z / 2.0f);   // 後
            }
            OffsetCutVertex(ref Vertexes);

            // 面の頂点定義
            Faces.Clear();
            int[] vColor2 = new int[4];
            int[] vColor88 = new int[4] { 1, 1, 0, 1 };
            int[] array0 = new int[4];
            Vector3[] vector3Array = new Vector3[4];
            for (int i = 0; i < count - 1; i++)
            {
                n = count + i;
                array0 = new int[] { i + 1, n + 1, n, i };
                // 外側
                for (int j = 0; j < 2; j++)
                {
                    if (j == 0)
                    {
                        vector3Array[0] = _2xMath.GetNormal(Vertexes[array0[0]], Vertexes[array0[1]], Vertexes[array0[2]]);
                        vector3Array[1] = vector3Array[0];
                    }
                    else
                    {
                        vector3Array[2] = _2xMath.GetNormal(Vertexes[array0[1]], Vertexes[array0[2]], Vertexes[array0[3]]);
                        vector3Array[3] = vector3Array[2];
                    }
                }
                // Here every side wall shares one edge-flag array, unlike the other profiles.
                Faces.Add(new FaceInfo(4, array0, false, -1, vColor88, vector3Array));
            }
            for (int i = 0; i < 2; i++)
            {
                array0 = new int[] { rectVertexUpIndex[i, 0], rectVertexUpIndex[i, 1], rectVertexUpIndex[i, 2], rectVertexUpIndex[i, 3] };
                Faces.Add(new FaceInfo(4, array0, false, -1, vColor2));
            }
            for (int i = 0; i < 2; i++)
            {
                array0 = new int[] { rectVertexDownIndex[i, 0] + count, rectVertexDownIndex[i, 1] + count, rectVertexDownIndex[i, 2] + count, rectVertexDownIndex[i, 3] + count };
                Faces.Add(new FaceInfo(4, array0, false, -1, vColor2));
            }
            //------------------------------------------------------------
            // 再描画リストを削除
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
        }
        //　ディスプレイリスト作成
        public override void CreateDisplayList()
        {
            // 再描画リストを削除
            if (m_ModelFaceListID > 0)
            {
                // Recreates the three display lists from the round arrays, that is, from the
                // geometry of the last mesh build. After SetVirtualLengthExec that geometry is the
                // preview mesh.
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
            // ディスプレイリスト作成
            DrawFace(ModelDrawMode.eDrawFaceOnly, ref m_ArrayRoundVertex, m_ListRoundFaceInfo);
            DrawEdge(true, ref m_ArrayRoundVertex, m_ListRoundFaceInfo);
            DrawEdge(false, ref m_ArrayRoundVertex, m_ListRoundFaceInfo);
        }
        // 方向テクスチャ設定
        public override void SetTextureDir(ref List<Vector3> listVertex, ref List<FaceInfo> listFaceInfo)
        {
            // Marks every face as textured and picks a direction from the axis its normal follows:
            // more than 0.99 along X gives 1, along Y gives 0, along Z gives 2, and anything
            // tilted gives 3. A side wall facing ±X therefore gets 1, a cap facing ±Z gets 2, and
            // an end sheared by a cut gets 3.
            foreach(FaceInfo faceInfo in listFaceInfo)
            {
                faceInfo.texture = true;
                if (Math.Abs(faceInfo.FaceNormalize.X) > 0.99f)
                {
                    faceInfo.texture_dir = 1;
                }
                else if (Math.Abs(faceInfo.FaceNormalize.Y) > 0.99f)
                {
                    faceInfo.texture_dir = 0;
                }
                else if (Math.Abs(faceInfo.FaceNormalize.Z) > 0.99f)
                {
                    faceInfo.texture_dir = 2;
                }
                else
                {
                    faceInfo.texture_dir = 3;
                }
            }
        }
        // パイプ配管用素材
        private void SetDiyMaterialVertex_Pipe(
            Vector3 Size,
            ref Vector3[] Vertexes, 
            ref List<FaceInfo> Faces)
        {
            // 面の頂点定義
            Faces.Clear();
            // SetFaceInfoPipe allocates a fresh vertex array on every call, so the incoming
            // Vertexes is replaced rather than reused.
            SetFaceInfoPipe(Size, m_Thickness, ref Vertexes, ref Faces);
            // ソリッド数
            if (m_WorldVertex == null)
            {
                // m_WorldVertex follows the vertex count, which is 256 for a tube.
                m_WorldVertex = new Vector3[Vertexes.Count()];
            }
            else if(m_WorldVertex.Count() != Vertexes.Count())
            {
                Array.Resize(ref m_WorldVertex, Vertexes.Count()); 
            }
            // 法線算出
            List<Vector3> vertexList = new List<Vector3>();
            foreach (Vector3 v in Vertexes)
            {
                vertexList.Add(v);
            }
            // The quads are created without normals; GenNormals on a new _2xMeshModel receives the
            // vertex list and the face list instead.
            _2xMeshModel meshModel = new _2xMeshModel();
            meshModel.GenNormals(vertexList, Faces);
            
            //------------------------------------------------------------
            // 再描画リストを削除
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
        }
        // 配管用素材の面情報作成
        // size             配管素材のサイズ
        // pipeThickness    配管素材の厚さ
        // vertex           パイプ素材の頂点リスト
        // faces            ３角ポリゴン三要素の各頂点の番号
        private void SetFaceInfoPipe(Vector3 Size, 
                                     float thickness, 
                                     ref Vector3[] vertex,
                                     ref List<FaceInfo> faces)
        {
            // ソリッド数
            int count = 64;
            // Four rings of 64 points: 0–63 front outer, 64–127 front inner, 128–191 back outer
            // and 192–255 back inner. The loop order (ends outside, radii inside) fixes this
            // layout, and the face calls below rely on it.
            vertex = new Vector3[count * 4];
            // 頂点座標計算              
            int n = 0;

            // 表面外周
            for (int j = 0; j < 2; j++)
            {
            // j selects the end: +Z/2 first, then −Z/2.
            float z = j == 0 ? Size.Z / 2.0f : -Size.Z / 2.0f;
                for (int k = 0; k < 2; k++)
                {
                    // The outer radius is half of Size.X, and the inner radius subtracts the wall
                    // on both sides. Example: X = 0.02 with thickness 0.001 gives radii of 0.01
                    // and 0.009. Size.Y is not used, so the section is always circular.
                    float r = k == 0 ? Size.X / 2.0f : (Size.X - 2.0f * thickness) / 2.0f;
                    for (int i = 0; i < count; i++)
                    {
                        // Points are 2π/64 apart, which is 5.625 degrees, starting on the +X axis
                        // and turning toward +Y.
                        double theta = 2.0 * Math.PI * i / count;
                        float x = (float)(r * Math.Cos(theta));
                        float y = (float)(r * Math.Sin(theta));
                        vertex[n++] = new Vector3(x, y, z);
                    }
                }
            }

            // 頂点座標を原点にオフセットする
            OffsetCutVertex(ref vertex);

            // 面の頂点定義
            SetFaceInfoPipePart(0, 0 + count, count, ref faces);            // 表面
            // Each call pairs two rings into 64 quads: the front annulus (outer to inner), the
            // back annulus (back inner to back outer, reversed so it faces the other way), the
            // outer wall and the inner wall. That makes 256 quads in all.
            SetFaceInfoPipePart(3 * count, 2 * count, count, ref faces);    // 裏面
            SetFaceInfoPipePart(2 * count, 0, count, ref faces);            // 外面
            SetFaceInfoPipePart(1 * count, 3 * count, count, ref faces);    // 内面
 
        }
        // 配管用素材のパーツ面情報作成
        // startIndex1      配管パーツ１番目の格納先
        // startIndex2      配管パーツ２番目の格納先
        // divisionCount    配管分割数
        private void SetFaceInfoPipePart(int startIndex1, 
                                         int startIndex2, 
                                         int divisionCount,
                                         ref List<FaceInfo> Faces)
        {
            int[] face;
            // Quad i joins points i and i+1 of the first ring with the same two points of the
            // second ring.
            for (int i = 0; i < divisionCount; i++)
            {
                int n1 = startIndex1 + i;
                int n2 = startIndex2 + i;
                if(i < divisionCount - 1)
                {
                    face = new int[] { n1, n1 + 1, n2 + 1, n2 };    // 順序に注意
                }
                else
                {
                    // The last quad wraps back to each ring's first point, which closes the
                    // circle.
                    face = new int[] { n1, startIndex1, startIndex2, n2 };
                }
                // Every quad gets the same edge flags, alternating 1 and 0 over its four edges.
                Faces.Add(new FaceInfo(4, face, false, -1, new int[] { 1, 0, 1, 0 }));
            }
        }
        // 配管タイプか調べる
        public static bool IsDiyTubeMaterial(DiyMaterialType diyMatType)
        {
            // Relies on the enum declaring each tube group contiguously: values from the first to
            // the fourth member of either group, inclusive, count as tubes.
            if ((diyMatType >= DiyMaterialType.diyTubeMaterial1 && diyMatType <= DiyMaterialType.diyTubeMaterial4) ||
                (diyMatType >= DiyMaterialType.diyTubeMaterialCustom1 && diyMatType <= DiyMaterialType.diyTubeMaterialCustom4))
            {
                return true;
            }
            return false;
        }
        // 外形面をすべて出力する
        // matVertexList     対象ミラー物体の頂点座標情報
        // matFaceList       対象ミラー物体の外形面情報
        public override void GetOutlineFaceInfo(ref List<Vector3> matVertexList, ref List<FaceInfo> matFaceList)
        {
            // Returns copies of the committed mesh (m_Vertex and m_FaceInfo, not the round arrays)
            // in fresh lists that replace whatever the caller passed in. Null arrays yield empty
            // lists.
            matVertexList = new List<Vector3>();
            matFaceList = new List<FaceInfo>();

            if(m_Vertex != null)
            {
                foreach(Vector3 v in m_Vertex)
                {
                    matVertexList.Add(new Vector3(v));
                }
            }
            if(m_FaceInfo != null)
            {
                foreach(FaceInfo faceInfo in m_FaceInfo)
                {

                    // Each face goes through FaceInfo's copy constructor, so the returned list
                    // does not hold this object's own FaceInfo instances.
                    matFaceList.Add(new FaceInfo(faceInfo));
                }
            }
        }
        // 外形面の木目用ポリゴン作成
        // matVertexList     対象ミラー物体の木目地頂点座標情報格納先
        // matFaceList       対象ミラー物体の木目地外形面情報格納先
        public void CreateWoodMapPolygon_WaveBoardAndWireMesh(
                ref List<Vector3> matVertexList,
                ref List<FaceInfo> matFaceList)
        {
            matVertexList = new List<Vector3>();
            matFaceList = new List<FaceInfo>();

            // The quad uses snap points 26, 30, 31 and 27, whose Z values follow the cut ends set
            // in OffsetCutVertexMode. The face indexes these four points as 0 to 3 in that order.
            matVertexList.Add(m_SnapVertices[26]);
            matVertexList.Add(m_SnapVertices[30]);
            matVertexList.Add(m_SnapVertices[31]);
            matVertexList.Add(m_SnapVertices[27]);

            matFaceList.Add(new FaceInfo(4, new int[] { 0, 1, 2, 3 }, true, 0, new int[] { 1, 1, 1, 1 }));
        }
        // 重さ取得
        public float GetDiyMatWeight()
        {
            // Non-tube types return m_SpecificGravity, which holds the weight of the original-size
            // piece, without area scaling. Tubes compute the full-length weight from the original
            // size.
            bool isTube = IsDiyTubeMaterial(m_MaterialType);
            float totalWeight = m_SpecificGravity;

            if (isTube)
            {
                // パイプの場合
                totalWeight = _2xUtility.GetDiyTubeMaterialDensity(m_MaterialType);

                // Lengths are multiplied by 100 before the annulus volume π·L·(R² − r²) is taken,
                // where R is half the original X. Example: X 0.02, thickness 0.001 and Z 1 give R
                // = 1, r = 0.9 and L = 100. The volume is π·100·0.19 ≈ 59.7, which is then
                // multiplied by the density.
                float thickness = this.m_Thickness * 100.0f;
                float size_Z = this.m_OriginalSize.Z * 100.0f;
                float size_X = (this.m_OriginalSize.X * 100.0f) / 2.0f;
                return (float)(Math.PI * size_Z * (Math.Pow(size_X, 2.0) - Math.Pow((size_X - thickness), 2.0)) * totalWeight);
            }
            return m_SpecificGravity;
        }

        // 右に９０°回転
        public void RotationXZ()
        {
            // Quarter turn about the object's own vertical axis. For the types in the listed enum
            // ranges and the wire meshes, X and Z are also swapped and the cut slots permuted so
            // the cuts stay on the same physical edges. Wave boards only turn, and every other
            // type only gets its mesh rebuilt.
            if ((m_MaterialType >= DiyMaterialType.diyMatTypeSteelMaterial1
                && m_MaterialType <= DiyMaterialType.diyMatTypeSteelMaterial2)
                || (m_MaterialType >= DiyMaterialType.diyMatTypeSteelMaterialC1
                && m_MaterialType <= DiyMaterialType.diyMatTypeSteelMaterialC3)
                || m_MaterialType == DiyMaterialType.diyMatTypeWireMesh1
                || m_MaterialType == DiyMaterialType.diyMatTypeWireMesh2
                || m_MaterialType == DiyMaterialType.diyMatTypeWireMesh3)
            {
                //コーナーレイ
                float[] tmpAngle = new float[8];
                // The old angles are copied first because the slots are overwritten in place.
                // Width-side and length-side slots trade places: new 0 is −old 4, new 2 is −old 6,
                // new 4 is old 2 and new 6 is old 0. The paired slots 1, 3, 5 and 7 follow with
                // their own sign changes.
                m_CutAngles.CopyTo(tmpAngle, 0);
                m_CutAngles[0] = tmpAngle[4] * -1.0f;
                m_CutAngles[2] = tmpAngle[6] * -1.0f;
                m_CutAngles[4] = tmpAngle[2];
                m_CutAngles[6] = tmpAngle[0];

                m_CutAngles[1] = tmpAngle[5] * -1.0f;
                m_CutAngles[3] = tmpAngle[7];
                m_CutAngles[5] = tmpAngle[3];
                m_CutAngles[7] = tmpAngle[1] * -1.0f;

                // After the quarter turn, swapping X and Z makes the piece cover the same world
                // footprint as before.
                float tmp = m_Size.X;
                m_Size.X = m_Size.Z;
                m_Size.Z = tmp;

                // 軸ベクトル取得
                Vector3d jiku = new Vector3d(0.0f, 1.0f, 0.0f);

                // 配置クォータニオン取得
                Quaterniond q = new Quaterniond(m_Quaternion.X, m_Quaternion.Y, m_Quaternion.Z, m_Quaternion.W);
                // The object's local Y axis is carried into world space by the current
                // orientation, and a 90-degree turn about it is composed onto the quaternion. The
                // work is done in double precision and converted back to floats.
                Matrix4d rotation = Matrix4d.CreateFromQuaternion(q);
                // 回転後軸ベクトル取得
                Vector3d jikuHaiti = Vector3d.Transform(jiku, rotation);
                // 90度回転クォータニオン取得
                Quaterniond rotQ = Quaterniond.FromAxisAngle(jikuHaiti, Math.PI / 2.0f);

                Quaterniond baseQ = new Quaterniond(m_Quaternion.X, m_Quaternion.Y, m_Quaternion.Z, m_Quaternion.W);
                // rotQ * baseQ applies the old orientation first and then the turn about the
                // world-space axis, which equals turning about the object's own Y.
                Quaterniond newQ = rotQ * baseQ;
                m_Quaternion = new Quaternion((float)newQ.X, (float)newQ.Y, (float)newQ.Z, (float)newQ.W);
            }

            else if(m_MaterialType == DiyMaterialType.diyMatTypeWaveBoard1
                || m_MaterialType == DiyMaterialType.diyMatTypeWaveBoard2)
            {
                // 軸ベクトル取得
                Vector3d jiku = new Vector3d(0.0f, 1.0f, 0.0f);

                // 配置クォータニオン取得
                Quaterniond q = new Quaterniond(m_Quaternion.X, m_Quaternion.Y, m_Quaternion.Z, m_Quaternion.W);
                // The same quarter turn for wave boards, with no swap of size or cut slots.
                Matrix4d rotation = Matrix4d.CreateFromQuaternion(q);
                // 回転後軸ベクトル取得
                Vector3d jikuHaiti = Vector3d.Transform(jiku, rotation);
                // 90度回転クォータニオン取得
                Quaterniond rotQ = Quaterniond.FromAxisAngle(jikuHaiti, Math.PI / 2.0f);

                Quaterniond baseQ = new Quaterniond(m_Quaternion.X, m_Quaternion.Y, m_Quaternion.Z, m_Quaternion.W);
                Quaterniond newQ = rotQ * baseQ;
                m_Quaternion = new Quaternion((float)newQ.X, (float)newQ.Y, (float)newQ.Z, (float)newQ.W);
            }

            // Rebuilds the mesh with the new size and angles. Location, OBB and weight are not
            // touched here; the X·Z area does not change under the swap.
            SetDiyMaterialVertex();
        }
        // ダイレクトにカット角度を設定する
        // side        切断面(0:前 1:後)
        // type        切断方向
        // angle       角度(度)
        public override void SetCutAngle(int side, CutType type, float angle)
        {
            // Sets one cut angle in degrees, clamped so the cut cannot consume the whole piece.
            // The starting value of 2 radians (about 114.6 degrees) only survives when side
            // matches neither front nor back.
            float maxAngle = 2.0f;
            float oldCut = 0.0f;
            // 長い方から切る場合の設定
            if (side == (int)CuttingMode.eCutFront)
            {
                // Front-side cuts are limited against the Z length. oldCut is the part of that
                // length an existing cut already removes, computed as an extent times the tangent
                // of that cut's angle.
                if (type == CutType.eCutPlusY)
                {
                    if (m_CutAngles[3] != 0.0f)
                    {
                        oldCut = Size.Y *
                                    (float)(Math.Tan(Math.Abs(m_CutAngles[3]) * Math.PI / 180.0f));
                    }
                    else if ((angle > 0.0f && m_CutAngles[2] > 0.0f) || 
                             (angle < 0.0f && m_CutAngles[2] < 0.0f))
                    {
                        oldCut = Size.X * 
                                    (float)(Math.Tan(Math.Abs(m_CutAngles[2]) * Math.PI / 180.0f));
                    }
                    // Example with no earlier cuts, X 0.655 and Z 1.820: maxAngle = atan(1.820 /
                    // 0.655), about 70.2 degrees after conversion, so larger requests are clamped
                    // to about 70.19.
                    maxAngle = (float)Math.Atan((m_Size.Z - oldCut) / m_Size.X);
                }
                else if (type == CutType.eCutPlusXZ)
                {
                    if (m_CutAngles[2] != 0.0f)
                    {
                        oldCut = Size.X *
                                    (float)(Math.Tan(Math.Abs(m_CutAngles[2]) * Math.PI / 180.0f));
                    }
                    else if ((angle > 0.0f && m_CutAngles[3] < 0.0f) || 
                             (angle < 0.0f && m_CutAngles[3] > 0.0f) )
                    {
                        oldCut = Size.Y * 
                                    (float)(Math.Tan(Math.Abs(m_CutAngles[3]) * Math.PI / 180.0f));
                    }
                    // XZ cuts tilt across the thickness, so the remaining length is divided by
                    // Size.Y instead.
                    maxAngle = (float)Math.Atan((m_Size.Z - oldCut) / m_Size.Y);
                }
                else if (type == CutType.eCutMinusY)
                {
                    if (m_CutAngles[1] != 0.0f)
                    {
                        oldCut = Size.Y * 
                                        (float)(Math.Tan(Math.Abs(m_CutAngles[1]) * Math.PI / 180.0f));
                    }
                    // In this branch both checks run, so when both hold, the same-direction width
                    // cut sets oldCut.
                    if ((angle > 0.0f && m_CutAngles[0] > 0.0f) || 
                        (angle < 0.0f && m_CutAngles[0] < 0.0f))
                    {
                        oldCut = Size.X * 
                                        (float)(Math.Tan(Math.Abs(m_CutAngles[0]) * Math.PI / 180.0f));
                    }
                    maxAngle = (float)Math.Atan((m_Size.Z - oldCut) / m_Size.X);
                }
                else if (type == CutType.eCutMinusXZ)
                {
                    if (m_CutAngles[0] != 0.0f)
                    {
                        oldCut = Size.X * 
                                        (float)(Math.Tan(Math.Abs(m_CutAngles[0]) * Math.PI / 180.0f));
                    }
                    if ((angle > 0.0f && m_CutAngles[1] < 0.0f) ||
                        (angle < 0.0f && m_CutAngles[1] > 0.0f))
                    {
                        oldCut = Size.Y * 
                                        (float)(Math.Tan(Math.Abs(m_CutAngles[1]) * Math.PI / 180.0f));
                    }
                    maxAngle = (float)Math.Atan((m_Size.Z - oldCut) / m_Size.Y);
                }
            }
            // 短い方から切る場合の設定
            else if (side == (int)CuttingMode.eCutBack)
            {
                // Back-side cuts are limited against the X extent, using slots 4 to 7 and the Z or
                // Y extent as the run.
                if (type == CutType.eCutPlusY)
                {
                    if (m_CutAngles[7] != 0.0f)
                    {
                        oldCut = Size.Y * 
                                (float)(Math.Tan(Math.Abs(m_CutAngles[7]) * Math.PI / 180.0f));
                    }
                    if ((angle > 0.0f && m_CutAngles[6] > 0.0f) ||
                        (angle < 0.0f && m_CutAngles[6] < 0.0f))
                    {
                        oldCut = Size.Z * 
                                (float)(Math.Tan(Math.Abs(m_CutAngles[6]) * Math.PI / 180.0f));
                    }
                    maxAngle = (float)Math.Atan((m_Size.X - oldCut) / m_Size.Z);
                }
                else if (type == CutType.eCutPlusXZ)
                {
                    if (m_CutAngles[6] != 0.0f)
                    {
                        oldCut = Size.Z * 
                                    (float)(Math.Tan(Math.Abs(m_CutAngles[6]) * Math.PI / 180.0f));
                    }
                    if ((angle > 0.0f && m_CutAngles[7] > 0.0f) || 
                        (angle < 0.0f && m_CutAngles[7] < 0.0f))
                    {
                        oldCut = Size.Y * 
                                    (float)(Math.Tan(Math.Abs(m_CutAngles[7]) * Math.PI / 180.0f));
                    }
                    maxAngle = (float)Math.Atan((m_Size.X - oldCut) / m_Size.Y);
                }
                else if (type == CutType.eCutMinusY)
                {
                    if (m_CutAngles[5] != 0.0f)
                    {
                        oldCut = Size.Y *
                            (float)(Math.Tan(Math.Abs(m_CutAngles[5]) * Math.PI / 180.0f));
                    }
                    if ((angle > 0.0f && m_CutAngles[4] > 0.0f) || 
                        (angle < 0.0f && m_CutAngles[4] < 0.0f))
                    {
                        oldCut = Size.Z * 
                                        (float)(Math.Tan(Math.Abs(m_CutAngles[4]) * Math.PI / 180.0f));
                    }
                    maxAngle = (float)Math.Atan((m_Size.X - oldCut) / m_Size.Z);
                }
                else if (type == CutType.eCutMinusXZ)
                {
                    if (m_CutAngles[4] != 0.0f)
                    {
                        oldCut = Size.Z * 
                                        (float)(Math.Tan(Math.Abs(m_CutAngles[4]) * Math.PI / 180.0f));
                    }
                    if ((angle > 0.0f && m_CutAngles[5] > 0.0f) || 
                        (angle < 0.0f && m_CutAngles[5] < 0.0f))
                    {
                        oldCut = Size.Y * 
                                        (float)(Math.Tan(Math.Abs(m_CutAngles[5]) * Math.PI / 180.0f));
                    }
                    maxAngle = (float)Math.Atan((m_Size.X - oldCut) / m_Size.Y);
                }
            }
            // Converts the limit to degrees and backs off 0.01, so a clamped cut never reaches the
            // full extent exactly.
            maxAngle = maxAngle / (float)Math.PI * 180.0f - 0.01f;

            // 限界を超えている場合は上限
            if (Math.Abs(angle) > maxAngle)
            {
                // The sign of the request is kept; only its magnitude is clamped.
                if (angle > 0.0f)
                {
                    angle = maxAngle;
                }
                else
                {
                    angle = -maxAngle;
                }
            }
            // 処理変換
            m_CutAngles[side * 4 + (int)type] = angle;
            // Storing a cut also zeroes one other slot on the same side, chosen by type: PlusXZ
            // clears offset 0, MinusXZ offset 2, MinusY offset 3 and PlusY offset 1.
            if (type == CutType.eCutPlusXZ) 
                m_CutAngles[side * 4] = 0.0f;
            if (type == CutType.eCutMinusXZ) 
                m_CutAngles[side * 4 + 2] = 0.0f;
            if (type == CutType.eCutMinusY) 
                m_CutAngles[side * 4 + 3] = 0.0f;
            if (type == CutType.eCutPlusY) 
                m_CutAngles[side * 4 + 1] = 0.0f;

            // Rebuilds immediately and recreates the display lists, except for wire meshes, which
            // go through the parameterless rebuild.
            if (m_MaterialType != DiyMaterialType.diyMatTypeWireMesh1
                && m_MaterialType != DiyMaterialType.diyMatTypeWireMesh2
                && m_MaterialType != DiyMaterialType.diyMatTypeWireMesh3)
            {
                SetDiyMaterialVertex(m_Size, ref m_Vertex, ref m_FaceInfo, true);
            }
            else
            {
                SetDiyMaterialVertex();
            }
        }

        // 切断操作時に、背面を直角にする
        // vertices  立方体底面の各頂点座標（変更対象）
        private void OffsetCutVertex(
                ref Vector3[] vertices)
        {
            // Snap points are reset to their uncut positions first. The cut passes below then pull
            // points 26–33 onto the cut ends, so every rebuild starts from the uncut positions.
            SetSquareVertices(ref m_SnapVertices);
            DiyMaterialShapeType shapeType = GetShapeType();
            // Which passes run depends on the shape. Wave boards use the Y-direction front and
            // back cuts plus the right and left cuts. Bars and tubes use the Y and XZ cuts on the
            // front and back only. Wire meshes get none.
            switch (shapeType)
            {
                case DiyMaterialShapeType.waveBoard:
                    OffsetCutVertexMode(ref vertices, CuttingMode.eCutFront, CutType.eCutPlusY);
                    OffsetCutVertexMode(ref vertices, CuttingMode.eCutBack, CutType.eCutMinusY);
                    OffsetCutVertexMode(ref vertices, CuttingMode.eCutRight, CutType.eCutPlusY);
                    OffsetCutVertexMode(ref vertices, CuttingMode.eCutLeft, CutType.eCutMinusY);
                    break;
                case DiyMaterialShapeType.squareBar:
                case DiyMaterialShapeType.tube:
                    OffsetCutVertexMode(ref vertices, CuttingMode.eCutFront, CutType.eCutPlusY);
                    OffsetCutVertexMode(ref vertices, CuttingMode.eCutFront, CutType.eCutPlusXZ);
                    OffsetCutVertexMode(ref vertices, CuttingMode.eCutBack, CutType.eCutMinusY);
                    OffsetCutVertexMode(ref vertices, CuttingMode.eCutBack, CutType.eCutMinusXZ);
                    break;
            }
        }
        // モード毎に背面頂点の座標をオフセットする
        // vertices     立方体底面の各頂点座標（変更対象）
        // mode         切断面(0:前 1:後 2:左 3:右)
        // type         切断方向
        private void OffsetCutVertexMode(
                ref Vector3[] vertices, 
                CuttingMode mode,     
                CutType type)
        {
            // Applies the cut stored in one slot. Front and back cuts shear the Z of one ring
            // along X or Y, while right and left cuts clamp Z to the cut line and may drop vertex
            // pairs. vertices holds the front ring in its first half and the back ring in its
            // second half.
            int baseIdx = 0;
            // A non-zero m_SnapSize means a preview is active, and the cut geometry is then
            // measured from the preview size.
            Vector3 size = m_SnapSize.Length == 0f ? m_Size : m_SnapSize;
            // 長い方から切る場合
            if (mode == CuttingMode.eCutFront) 
            {
                baseIdx = 0; 
            }
            // 短い方から切る場合
            else if (mode == CuttingMode.eCutBack)
            {
                baseIdx = 2;  
            }
            // 左側から切る場合
            else if (mode == CuttingMode.eCutRight)
            {
                baseIdx = 4;
            }
            // 右側から切る場合
            else if (mode == CuttingMode.eCutLeft)     
            {
                baseIdx = 6;
            }
            
            // Scans the two slots of the mode's group, but each branch also checks pos and type,
            // so one call acts on at most one slot. The pairs are front+PlusY on 0, front+PlusXZ
            // on 1, back+MinusY on 2, back+MinusXZ on 3, right+PlusY on 4 and left+MinusY on 6.
            for (int pos = baseIdx; pos < baseIdx + 2; pos++)
            {
                if (m_CutAngles[pos] != 0.0f)
                {
                    List<Vector3> frontVertices = new List<Vector3>();
                    List<Vector3> backVertices = new List<Vector3>();
                    // halfSize is the ring length; the front ring sits at the indices below it.
                    int halfSize = vertices.Length / 2;
                    // cutLength is the tangent of the angle, that is, the Z shift per unit of X or
                    // Y. A 45-degree cut moves Z by one unit per unit across.
                    float cutLength =
                        (float)(Math.Tan(Math.PI * Math.Abs(m_CutAngles[pos]) / 180.0f));
                    // 長い方または短い方の辺から切る場合
                    if (mode == CuttingMode.eCutFront || mode == CuttingMode.eCutBack)
                    {
                        float cutVertexZ;
                        // Shears the front ring along X. With a positive angle the minus-X edge
                        // stays at +Z/2, and Z drops linearly to Z/2 − X·tan at plus-X; a negative
                        // angle mirrors this. Example: X 0.655, Z 1.82 and 45 degrees move the
                        // plus-X corner from 0.91 to 0.255.
                        if (type == CutType.eCutPlusY && pos == 0)   // Y値プラス
                        {
                            cutVertexZ = size.Z / 2.0f - size.X * cutLength;
                            if (m_CutAngles[pos] < 0.0f)
                            {
                                for (int i = 0; i < halfSize; i++)
                                {
                                    vertices[i].Z = size.Z / 2.0f -
                                        (size.X / 2.0f - vertices[i].X) * cutLength;
                                }
                                // The snap points at the shortened front corners take the Z of the
                                // cut end, so snapping follows the new end.
                                m_SnapVertices[27].Z = cutVertexZ;
                                m_SnapVertices[28].Z = cutVertexZ;
                            }
                            else if (m_CutAngles[pos] > 0.0f)
                            {
                                for (int i = 0; i < halfSize; i++)
                                {
                                    vertices[i].Z = size.Z / 2.0f -
                                        (vertices[i].X + size.X / 2.0f) * cutLength;
                                }
                                m_SnapVertices[26].Z = cutVertexZ;
                                m_SnapVertices[29].Z = cutVertexZ;
                            }
                        }
                        else if (type == CutType.eCutPlusXZ && pos == 1)   // XZ値プラス
                        {
                            // The same shear across Y for the XZ cut, driven by Size.Y.
                            cutVertexZ = size.Z / 2.0f - size.Y * cutLength;
                            if (m_CutAngles[pos] < 0.0f)
                            {
                                for (int i = 0; i < halfSize; i++)
                                {
                                    vertices[i].Z = size.Z / 2.0f -
                                        (vertices[i].Y + size.Y / 2.0f) * cutLength;
                                }
                                m_SnapVertices[26].Z = cutVertexZ;
                                m_SnapVertices[27].Z = cutVertexZ;
                            }
                            else if (m_CutAngles[pos] > 0.0f)
                            {
                                for (int i = 0; i < halfSize; i++)
                                {
                                    vertices[i].Z = size.Z / 2.0f - 
                                        (size.Y / 2.0f - vertices[i].Y) * cutLength;
                                }
                                m_SnapVertices[29].Z = cutVertexZ;
                                m_SnapVertices[28].Z = cutVertexZ;
                            }
                        }
                        else if (type == CutType.eCutMinusY && pos == 2)   // Y値マイナス
                        {
                            // The back ring, mirrored: Z rises from −Z/2 toward the piece, and
                            // points 30–33 mark the back corners.
                            cutVertexZ = size.X * cutLength - size.Z / 2.0f;
                            if (m_CutAngles[pos] < 0.0f)
                            {
                                for (int i = halfSize; i < vertices.Length; i++)
                                {
                                    vertices[i].Z =
                                        (size.X / 2.0f - vertices[i].X) * cutLength - size.Z / 2.0f;
                                }
                                m_SnapVertices[31].Z = cutVertexZ;
                                m_SnapVertices[32].Z = cutVertexZ;
                            }
                            else if (m_CutAngles[pos] > 0.0f)
                            {
                                for (int i = halfSize; i < vertices.Length; i++)
                                {
                                    vertices[i].Z = 
                                        (size.X / 2.0f + vertices[i].X) * cutLength - size.Z / 2.0f;
                                }
                                m_SnapVertices[30].Z = cutVertexZ;
                                m_SnapVertices[33].Z = cutVertexZ;
                            }
                        }
                        else if (type == CutType.eCutMinusXZ && pos == 3)   // XZ値マイナス
                        {
                            cutVertexZ = size.Y * cutLength - size.Z / 2.0f;
                            if (m_CutAngles[pos] < 0.0f)
                            {
                                for (int i = halfSize; i < vertices.Length; i++)
                                {
                                    vertices[i].Z = 
                                        (size.Y / 2.0f - vertices[i].Y) * cutLength - size.Z / 2.0f;
                                }
                                m_SnapVertices[33].Z = cutVertexZ;
                                m_SnapVertices[32].Z = cutVertexZ;
                            }
                            else if (m_CutAngles[pos] > 0.0f)
                            {
                                for (int i = halfSize; i < vertices.Length; i++)
                                {
                                    vertices[i].Z = 
                                        (vertices[i].Y + size.Y / 2.0f) * cutLength - size.Z / 2.0f;
                                }
                                m_SnapVertices[30].Z = cutVertexZ;
                                m_SnapVertices[31].Z = cutVertexZ;
                            }
                        }
                    }
                    // 左右の辺から切る場合
                    else if (mode == CuttingMode.eCutLeft || mode == CuttingMode.eCutRight)
                    {
                        float cutVertexZ;
                        // Right cut (slot 4): the cut line passes through a corner on the plus-X
                        // side. Every vertex of the affected ring that lies past the line is
                        // clamped onto it, and vertices already inside keep their Z.
                        if (type == CutType.eCutPlusY && pos == 4)      // Y値プラス
                        {
                            if (m_CutAngles[pos] < 0.0f)
                            {
                                for (int i = halfSize; i < vertices.Length; i++)
                                {
                                    // With a negative angle, the back ring is raised to z = (x −
                                    // X/2)/tan + Z/2, a line through the front-right corner.
                                    cutVertexZ = 
                                        (vertices[i].X - size.X / 2.0f) / cutLength + size.Z / 2.0f;
                                    // Snap points are adjusted from the vertex positions as they
                                    // were before clamping.
                                    ChangeSnapVertex(mode, vertices[i - halfSize], vertices[i], cutVertexZ);
                                    // This only moves a back vertex forward, never backward.
                                    if (vertices[i].Z < cutVertexZ)
                                    {
                                        vertices[i].Z = cutVertexZ;
                                    }
                                    // Pairs whose front and back have crossed are dropped here,
                                    // and the surviving pairs replace the array after the loop.
                                    AddValidVertex(
                                            vertices[i - halfSize],
                                            vertices[i], ref frontVertices, ref backVertices);
                                }
                            }
                            else if (m_CutAngles[pos] > 0.0f)
                            {
                                // With a positive angle, the front ring is lowered to z = (X/2 −
                                // x)/tan − Z/2, a line through the back-right corner. Example at
                                // 45 degrees: a vertex 0.1 left of the right edge is clamped to
                                // 0.1 in front of the back face.
                                for (int i = 0; i < halfSize; i++)
                                {
                                    cutVertexZ = 
                                        (size.X / 2.0f - vertices[i].X) / cutLength - size.Z / 2.0f;
                                    ChangeSnapVertex(mode, vertices[i], vertices[i + halfSize], cutVertexZ);
                                    if (vertices[i].Z > cutVertexZ)
                                    {
                                        vertices[i].Z = cutVertexZ;
                                    }
                                    AddValidVertex(
                                            vertices[i],
                                            vertices[i + halfSize], ref frontVertices, ref backVertices);
                                }
                            }
                            
                        }
                        else if (type == CutType.eCutMinusY && pos == 6)     // Y値マイナス
                        {
                            // The left cut (slot 6) mirrors the right cut about x = 0, using lines
                            // through the left corners.
                            if (m_CutAngles[pos] < 0.0f)
                            {
                                for (int i = halfSize; i < vertices.Length; i++)
                                {
                                    cutVertexZ = 
                                        size.Z / 2.0f - (vertices[i].X + size.X / 2.0f) / cutLength;
                                    ChangeSnapVertex(mode, vertices[i - halfSize], vertices[i], cutVertexZ);
                                    if (vertices[i].Z < cutVertexZ)
                                    {
                                        vertices[i].Z = cutVertexZ;
                                    }
                                    AddValidVertex(
                                            vertices[i - halfSize],
                                            vertices[i], ref frontVertices, ref backVertices);
                                }
                            }
                            else if (m_CutAngles[pos] > 0.0f)
                            {
                                for (int i = 0; i < halfSize; i++)
                                {
                                    cutVertexZ = 
                                        (vertices[i].X + size.X / 2.0f) / cutLength - size.Z / 2.0f;
                                    ChangeSnapVertex(mode, vertices[i], vertices[i + halfSize], cutVertexZ);
                                    if (vertices[i].Z > cutVertexZ)
                                    {
                                        vertices[i].Z = cutVertexZ;
                                    }
                                    AddValidVertex(
                                            vertices[i],
                                            vertices[i + halfSize], ref frontVertices, ref backVertices);
                                }
                            }
                            
                        }
                    }
                    // The array is replaced only when a right or left cut kept at least one pair.
                    // Front and back cuts never fill the lists, so they keep the array as it is. A
                    // replaced array can be shorter, which is why the builders recount from its
                    // length.
                    if ((frontVertices.Count + backVertices.Count) > 0)
                    {
                        vertices = new Vector3[frontVertices.Count + backVertices.Count];
                        frontVertices.CopyTo(vertices, 0);
                        backVertices.CopyTo(vertices, frontVertices.Count);
                    }
                }
            }
        }
        // スナップ頂点情報を更新する
        
        // mode           操作モード
        // frontVertex    カットされる前の断面の頂点情報
        // backertex      カットされた後の断面の頂点情報
        // cutVertexZ     カットによって更新された頂点情報（背面）
        private void ChangeSnapVertex(
                CuttingMode mode,
                Vector3 frontVertex,
                Vector3 backVertex,
                float cutVertexZ)
        {
            // 左右の辺から切る場合
            if (mode == CuttingMode.eCutRight)
            {
                // カット面が手前に来るとき
                if (Math.Abs(frontVertex.Z - cutVertexZ) < 0.00001f)
                {

                    // A right cut whose line passes through the front vertex (within 0.00001)
                    // moves snap points 26 and 29 to that vertex's X and Z. If the line passes
                    // through the back vertex instead, points 30 and 33 move. The front test takes
                    // priority when both match.
                    m_SnapVertices[26].X = frontVertex.X;
                    m_SnapVertices[26].Z = frontVertex.Z;
                    m_SnapVertices[29].X = frontVertex.X;
                    m_SnapVertices[29].Z = frontVertex.Z;
                }
                // カット面が奥側に来るとき
                else if (Math.Abs(backVertex.Z - cutVertexZ) < 0.00001f)
                {
                    m_SnapVertices[30].X = backVertex.X;
                    m_SnapVertices[30].Z = backVertex.Z;

                    m_SnapVertices[33].X = backVertex.X;
                    m_SnapVertices[33].Z = backVertex.Z;

                }
            }
            else if (mode == CuttingMode.eCutLeft)
            {
                // カット面が手前に来るとき
                if (Math.Abs(frontVertex.Z - cutVertexZ) < 0.00001f)
                {
                    // Left cuts do the same with points 27 and 28 for the front and 31 and 32 for
                    // the back. Because this runs for every vertex pair, the last matching pair in
                    // ring order sets the final snap position.
                    m_SnapVertices[27].X = frontVertex.X;
                    m_SnapVertices[27].Z = frontVertex.Z;

                    m_SnapVertices[28].X = frontVertex.X;
                    m_SnapVertices[28].Z = frontVertex.Z;
                }
                // カット面が奥側に来るとき
                else if (Math.Abs(backVertex.Z - cutVertexZ) < 0.00001f)
                {
                    m_SnapVertices[31].X = backVertex.X;
                    m_SnapVertices[31].Z = backVertex.Z;

                    m_SnapVertices[32].X = backVertex.X;
                    m_SnapVertices[32].Z = backVertex.Z;
                }
            }
        }
        // 有効な頂点を追加する
        // frontVertex       前側の頂点
        // backVertex        後側の頂点
        // frontVertices     前側の頂点格納先
        // backVertices      後側の頂点格納先
        private void AddValidVertex(
                    Vector3 frontVertex,
                    Vector3 backVertex, 
                    ref List<Vector3> frontVertices, 
                    ref List<Vector3> backVertices)
        {
            // ZLength is the pair's depth after clamping, positive while the front is still ahead
            // of the back.
            float ZLength = frontVertex.Z - backVertex.Z;

            // Pairs inverted by more than 0.00001 are discarded. A pair inverted within that
            // tolerance is kept with its back collapsed onto its front, giving zero depth instead
            // of a slightly negative one.
            if (ZLength >= -0.00001)
            {
                if (ZLength < 0.0f)
                {
                    backVertex = frontVertex;
                }
                frontVertices.Add(frontVertex);
                backVertices.Add(backVertex);
            }
        }
        // 交点を該当位置に挿入する
        // crossVertex   追加する交点の配列
        private void InsertCrossVertex(ref List<Vector3> crossVertex)
        {
            // Works on the wave profile before it is centred, where X runs from 0 to Size.X.
            // origin moves GetLineEquation's lines into that frame, with the back face at z = 0
            // and the front at z = Size.Z.
            float tanValue;
            Vector3 cutPoint;
            Vector3 size = m_SnapSize.Length == 0f ? m_Size : m_SnapSize;
            Vector3 origin = new Vector3(-size.X / 2.0f, 0.0f, -size.Z / 2.0f);

            // For each pair of non-zero cuts among slots 0, 2, 4 and 6, their crossing point is
            // inserted. Only its X is used: InsertVertex interpolates the profile Y at that X.
            if(m_CutAngles[0] != 0.0f)
            {
                if(m_CutAngles[2] != 0.0f)
                {
                    cutPoint = GetCutCrossPoint(CuttingMode.eCutFront, 
                                                CuttingMode.eCutBack,
                                                origin);
                    InsertVertex(ref crossVertex, cutPoint);
                }
                if(m_CutAngles[4] != 0.0f)
                {
                    cutPoint = GetCutCrossPoint(CuttingMode.eCutFront, 
                                                CuttingMode.eCutRight,
                                                origin);
                    InsertVertex(ref crossVertex, cutPoint);
                }
                if(m_CutAngles[6] != 0.0f)
                {
                    cutPoint = GetCutCrossPoint(CuttingMode.eCutFront, 
                                                CuttingMode.eCutLeft,
                                                origin);
                    InsertVertex(ref crossVertex, cutPoint);
                }
            }
            if(m_CutAngles[2] != 0.0f)
            {
                if(m_CutAngles[4] != 0.0f)
                {
                    cutPoint = GetCutCrossPoint(CuttingMode.eCutBack, 
                                                CuttingMode.eCutRight,
                                                origin);
                    InsertVertex(ref crossVertex, cutPoint);
                }
                if(m_CutAngles[6] != 0.0f)
                {
                    cutPoint = GetCutCrossPoint(CuttingMode.eCutBack, 
                                                CuttingMode.eCutLeft,
                                                origin);
                    InsertVertex(ref crossVertex, cutPoint);
                }
            }
            if(m_CutAngles[4] != 0.0f)
            {
                if(m_CutAngles[6] != 0.0f)
                {
                    cutPoint = GetCutCrossPoint(CuttingMode.eCutRight, 
                                                CuttingMode.eCutLeft,
                                                origin);
                    InsertVertex(ref crossVertex, cutPoint);
                }
                // A right cut also inserts the X where its line reaches the opposite long edge, X
                // − Z·tan. Example: X 0.655, Z 1.82 and 10 degrees give 0.655 − 1.82·0.1763 ≈
                // 0.334.
                tanValue = (float)(Math.Tan(Math.PI * Math.Abs(m_CutAngles[4]) / 180.0f));
                cutPoint = new Vector3(size.X - size.Z * tanValue, 0.0f, 0.0f);
                InsertVertex(ref crossVertex, cutPoint);
            }
            if(m_CutAngles[6] != 0.0f)
            {
                // A left cut inserts Z·tan measured from the minus-X side, 0.321 for the same 10
                // degrees. A point past either end of the profile is not inserted.
                tanValue = (float)(Math.Tan(Math.PI * Math.Abs(m_CutAngles[6]) / 180.0f));
                cutPoint = new Vector3(size.Z * tanValue, 0.0f, 0.0f);
                InsertVertex(ref crossVertex, cutPoint); 
            }
        }
        // 交点を挿入する
        // vertices       全頂点
        // vertex         挿入する頂点情報
        private void InsertVertex(
            ref List<Vector3> vertices, 
            Vector3 vertex)
        {
            // Inserts before the first profile point with a larger X, so the list stays sorted by
            // X. Nothing is inserted when that point is the first one, or when no point lies
            // further right.
            for (int i = 0; i < vertices.Count; i++)
            {
                if (vertices[i].X > vertex.X)
                {
                    if (i <= 0)
                    {
                        break;
                    }
                    else
                    {
                        // Y is interpolated linearly between the two neighbours. Example:
                        // neighbours (0.008, 0.0045) and (0.01366, 0.00216) with a new X of 0.01
                        // give Y ≈ 0.0045 − 0.00234·(0.00366/0.00566) ≈ 0.00299.
                        vertex.Y = vertices[i].Y - (vertices[i].Y - vertices[i - 1].Y) *
                            (vertices[i].X - vertex.X) / (vertices[i].X - vertices[i - 1].X);
                        // Z is taken from the right-hand neighbour; every point the wave builders
                        // emit has Z 0.
                        vertices.Insert(i, new Vector3(vertex.X, vertex.Y, vertices[i].Z));
                        break;
                    }
                }
            }
        }
        // 切れ角の辺同士が交わる点を求める
        // mode1      切断方向(１辺目)
        // mode2      切断方向(２辺目)
        // 返り値     交点座標
        private protected Vector3 GetCutCrossPoint(
                            CuttingMode mode1,
                            CuttingMode mode2,
                            Vector3 origin = new Vector3())
        {
            // Intersects the two cut lines z = a·x + b that GetLineEquation returns.
            float cutAngle1;
            float ZSegment1;
            GetLineEquation(mode1, out cutAngle1, out ZSegment1, origin);

            float cutAngle2;
            float ZSegment2;
            GetLineEquation(mode2, out cutAngle2, out ZSegment2, origin);

            // From a1·x + b1 = a2·x + b2 it follows that x = (b2 − b1)/(a1 − a2), and z follows by
            // substitution. Equal slopes make the denominator zero, so the two lines must not be
            // parallel.
            float x = (ZSegment2 - ZSegment1) / (cutAngle1 - cutAngle2);
            float z = (cutAngle1 * ZSegment2 - cutAngle2 * ZSegment1) / (cutAngle1 - cutAngle2);

            return new Vector3(x, 0.0f, z);
        }
        // 各辺の方程式（２次元表記）を求める
        // mode              切断方向
        // cutAngle          x方向係数（接地面に対する傾斜角度）
        // ZSegment          y切片
        private protected void GetLineEquation(CuttingMode mode, out float cutAngle, out float ZSegment, Vector3 origin = new Vector3())
        {
            // Lines lie in the X-Z plane, shifted by origin. With InsertCrossVertex's corner
            // origin, x runs from 0 to Size.X and z runs from 0 at the back to Size.Z at the
            // front.
            Vector3 size = m_SnapSize.Length == 0f ? m_Size : m_SnapSize;
            // A zero angle leaves the slope and intercept at 0, which is the line z = 0.
            cutAngle = 0.0f;
            ZSegment = 0.0f;

            float angle;
            float tanValue;
            
            switch (mode)
            {
                // 前辺
                case CuttingMode.eCutFront:
                    angle = m_CutAngles[0];
                    tanValue = 
                        (float)(Math.Tan(Math.Abs(angle) * Math.PI / 180.0f));
                    // 切れ角はマイナス（右下がり）
                    if (angle > 0.0f)
                    {
                        // Front cut with a positive angle and the corner origin: z = Size.Z −
                        // x·tan, starting at the front-left corner. Example: Z 1.82, X 0.655 and
                        // 45 degrees give z = 1.165 at the right edge.
                        cutAngle = -tanValue;
                        ZSegment = size.Z / 2.0f - origin.Z - 
                            (size.X / 2.0f + origin.X) * tanValue;
                    }
                    // 切れ角はプラス（右上がり）
                    else if (angle < 0.0f)
                    {
                        // With a negative angle: z = Size.Z − (Size.X − x)·tan, which meets the
                        // front edge at the right corner.
                        cutAngle = tanValue;
                        ZSegment = size.Z / 2.0f - origin.Z - 
                            (size.X / 2.0f - origin.X) * tanValue;
                    }
                    break;
                // 後辺
                case CuttingMode.eCutBack:
                    angle = m_CutAngles[2];
                    tanValue = 
                        (float)(Math.Tan(Math.Abs(angle) * Math.PI / 180.0f));
                    // 切れ角はプラス（右上がり）
                    if (angle > 0.0f)
                    {
                        // Back cut with a positive angle: z = x·tan from the back-left corner.
                        // With a negative angle: z = (Size.X − x)·tan from the back-right corner.
                        cutAngle = tanValue;
                        ZSegment = -size.Z / 2.0f - origin.Z + (size.X / 2.0f + origin.X) * tanValue;
                    }
                    // 切れ角はマイナス（右下がり）
                    else if (angle < 0.0f)
                    {
                        cutAngle = -tanValue;
                        ZSegment = -size.Z / 2.0f - origin.Z + (size.X / 2.0f - origin.X) * tanValue;
                    }
                    break;
                // 左辺
                case CuttingMode.eCutRight:
                    angle = m_CutAngles[4];
                    tanValue = 
                        (float)(Math.Tan(Math.Abs(angle) * Math.PI / 180.0f));
                    // 切れ角はプラス（右上がり）
                    if (angle > 0.0f)
                    {
                        // Right cut with a positive angle: z = (Size.X − x)/tan, through the
                        // back-right corner; a negative angle gives a line through the front-right
                        // corner. The slope uses 1/tan because these angles are measured from the
                        // long edges.
                        cutAngle = -1.0f / tanValue;
                        ZSegment = -size.Z / 2.0f - origin.Z + (size.X / 2.0f - origin.X) / tanValue;
                    }
                    // 切れ角はマイナス（右下がり）
                    else if (angle < 0.0f)
                    {
                        cutAngle = 1.0f / tanValue;
                        ZSegment = size.Z / 2.0f - origin.Z - (size.X / 2.0f - origin.X) / tanValue;
                    }
                    break;
                // 右辺
                case CuttingMode.eCutLeft:
                    angle = m_CutAngles[6];
                    tanValue = 
                        (float)(Math.Tan(Math.Abs(angle) * Math.PI / 180.0f));
                    // 切れ角はプラス（右上がり）
                    if (angle > 0.0f)
                    {
                        // Left cut with a positive angle: z = x/tan, through the back-left corner;
                        // a negative angle gives a line through the front-left corner.
                        cutAngle = 1.0f / tanValue;
                        ZSegment = -size.Z / 2.0f - origin.Z + (size.X / 2.0f + origin.X) / tanValue;
                    }
                    // 切れ角はマイナス（右下がり）
                    else if (angle < 0.0f)
                    {
                        cutAngle = -1.0f / tanValue;
                        ZSegment = size.Z / 2.0f - origin.Z - (size.X / 2.0f + origin.X) / tanValue;
                    }
                    break;
            }
        }
        // DIYマテリアルの形状の種類を取得する
        public DiyMaterialShapeType GetShapeType()
        {
            // Types not listed fall back to the wire-mesh shape, which OffsetCutVertex leaves
            // uncut.
            DiyMaterialShapeType shapeType = DiyMaterialShapeType.wireMexh;
            switch (m_MaterialType)
            {
                case DiyMaterialType.diyMatTypeWireMesh1:
                case DiyMaterialType.diyMatTypeWireMesh2:
                case DiyMaterialType.diyMatTypeWireMesh3:
                    shapeType = DiyMaterialShapeType.wireMexh;
                    break;
                case DiyMaterialType.diyMatTypeWaveBoard1:
                case DiyMaterialType.diyMatTypeWaveBoard2:
                    shapeType = DiyMaterialShapeType.waveBoard;
                    break;
                case DiyMaterialType.diyMatTypeSteelMaterial1:
                case DiyMaterialType.diyMatTypeSteelMaterial2:
                case DiyMaterialType.diyMatTypeSteelMaterial3:
                case DiyMaterialType.diyMatTypeSteelMaterial4:
                case DiyMaterialType.diyMatTypeAlumiMaterial1:
                case DiyMaterialType.diyMatTypeAlumiMaterial2:
                case DiyMaterialType.diyMatTypeAlumiMaterial3:
                case DiyMaterialType.diyMatTypeAlumiMaterial4:
                case DiyMaterialType.diyMatTypeSteelMaterial5:
                case DiyMaterialType.diyMatTypeSteelMaterial6:
                case DiyMaterialType.diyMatTypeSteelMaterial7:
                case DiyMaterialType.diyMatTypeSteelMaterialC1:
                case DiyMaterialType.diyMatTypeSteelMaterialC2:
                case DiyMaterialType.diyMatTypeSteelMaterialC3:
                case DiyMaterialType.diyMatTypeSteelMaterialC4:
                case DiyMaterialType.diyMatTypeAlumiMaterialC1:
                case DiyMaterialType.diyMatTypeAlumiMaterialC2:
                case DiyMaterialType.diyMatTypeAlumiMaterialC3:
                case DiyMaterialType.diyMatTypeAlumiMaterialC4:
                case DiyMaterialType.diyMatTypeSteelMaterialC5:
                case DiyMaterialType.diyMatTypeSteelMaterialC6:
                case DiyMaterialType.diyMatTypeSteelMaterialC7:
                    shapeType = DiyMaterialShapeType.squareBar;
                    break;
                case DiyMaterialType.diyTubeMaterial1:
                case DiyMaterialType.diyTubeMaterial2:
                case DiyMaterialType.diyTubeMaterial3:
                case DiyMaterialType.diyTubeMaterial4:
                case DiyMaterialType.diyTubeMaterialCustom1:
                case DiyMaterialType.diyTubeMaterialCustom2:
                case DiyMaterialType.diyTubeMaterialCustom3:
                case DiyMaterialType.diyTubeMaterialCustom4:
                    shapeType = DiyMaterialShapeType.tube;
                    break;
            }
            return shapeType;
        }
        // カット角から指定可能な長さの、最大・最小を計算する
        // length         確定モードで返されたサイズ
        // width          対象となる幅
        // lengthAngles   長さ部分の角度情報
        // widthAngles    幅部分の角度情報
        private void SetLimitCutLength(
            ref float length,
            float width,
            float[] lengthAngles,
            float[] widthAngles)
        {
            // Clamps length between a maximum set by the cuts across the width and a minimum set
            // by the cuts along the length. Each tangent term is the distance a cut takes off one
            // extent.
            float MAX_LENGTH = float.MaxValue;
            // A zero width angle has tangent 0, which makes its term infinite, so it drops out of
            // both formulas below.
            float tmp1 = width / 
                (float)Math.Tan(Math.Abs(widthAngles[0]) * Math.PI / 180.0f);
            float tmp2 = width / 
                (float)Math.Tan(Math.Abs(widthAngles[1]) * Math.PI / 180.0f);

            // When both width cuts slant the same way, their lines meet after width / (tan1 +
            // tan2). Example: width 1.82 with both cuts at 45 degrees gives 1 / (1/1.82 + 1/1.82)
            // = 0.91.
            if(widthAngles[0] * widthAngles[1] > 0.0f)
            {
                MAX_LENGTH = 1.0f / (1.0f / tmp1 + 1.0f / tmp2);
            }
            else if(widthAngles[0] != 0.0f || widthAngles[1] != 0.0f)
            {
                // With opposite slants, or only one cut, the steeper cut alone limits the length.
                // With no width cut at all, MAX_LENGTH stays float.MaxValue.
                MAX_LENGTH = (tmp1 < tmp2) ? tmp1 : tmp2;
            }
            // The limit stays just below the meeting point, so the cut lines never meet exactly.
            MAX_LENGTH -= 0.00001f;
            if (length > MAX_LENGTH)
            {
                length = MAX_LENGTH;
            }

            float MIN_LENGTH;
            
            // Each end's minimum is what its first cut removes across the width plus what its
            // second cut removes across m_Size.Y. Example: width 0.655 with one slot at 30 degrees
            // and the others zero gives 0.655·0.577 ≈ 0.378.
            float tmp3 = width * 
                (float)Math.Tan(Math.Abs(lengthAngles[0]) * Math.PI / 180.0f) + 
                m_Size.Y * 
                (float)Math.Tan(Math.Abs(lengthAngles[1]) * Math.PI / 180.0f);
            float tmp4 = width * 
                (float)Math.Tan(Math.Abs(lengthAngles[2]) * Math.PI / 180.0f) + 
                m_Size.Y * 
                (float)Math.Tan(Math.Abs(lengthAngles[3]) * Math.PI / 180.0f);
            // When the ends slant in opposite directions their cuts overlap, so only the larger
            // one is required; otherwise both ends' losses add up.
            if (lengthAngles[0] * lengthAngles[2] < 0.0f ||
                lengthAngles[1] * lengthAngles[3] < 0.0f)
            {
                MIN_LENGTH = (tmp3 > tmp4) ? tmp3 : tmp4;
            }
            else
            {
                MIN_LENGTH = tmp3 + tmp4;
            }
            // The minimum is raised slightly so the two end cuts never touch.
            MIN_LENGTH += 0.00001f;
            if (length < MIN_LENGTH)
            {
                length = MIN_LENGTH;
            }
        }
        // 各辺の長さに対応した倍率のテーブル（見やすくするためにメソッド化）
        // vertices：正方形の各辺の頂点
        private protected void SetSquareVertices(ref Vector3[] vertices)
        {
            // Always allocates 34 points, so every earlier snap array is discarded on each
            // rebuild.
            vertices = new Vector3[34]; 
            float[,] sizes;
            // FillSizeTable supplies per-axis divisors; only its first eight rows are read below.
            FillSizeTable(out sizes);
            
            // Each result is written to both 0–7 and 26–33, so the copy that follows the cuts
            // starts equal to the fixed one.
            for (int i = 0; i < 8; i++)
            {
                // Uses m_Size even during a preview, so the uncut snap corners always reflect the
                // committed size.
                Vector3 vector3 = new Vector3(m_Size.X / sizes[i, 0], m_Size.Y / sizes[i, 1], m_Size.Z / sizes[i, 2]);
                vertices[i] = vector3;
                vertices[i + 26] = vector3;
            }
        }
    }
}
