/*
 * Holds the shared state of objects placed on the drawing: a box whose three edge lengths are
 * Size, centred on Location and turned by Quaternion, plus cut angles, corner rounding, material,
 * cost and display data. XmlSerializer saves and loads it. On loading it builds the object with
 * the parameterless constructor and then sets the string properties, so vectors, the quaternion
 * and the cut and round arrays are stored as invariant-culture comma lists. Setting Location or
 * Quaternion refits m_Obb at once, while Size and the cut and round lists call makeShape. Copies
 * come from Clone, which calls the subtype's copying constructor.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using OpenTK;
using OpenTK.Graphics;
using System.Xml.Serialization;

namespace caDiy3D
{
    /// <summary>
    /// 図面上の全オブジェクトの基底クラス。
    /// Size を三辺とする直方体を Location を中心に Quaternion で回して置く。
    /// 既定の形状は木材（角材・板）で、両端・左右端のカット角度と四隅の丸めを持つ。
    /// 永続する値は公開プロパティ（ベクトルは文字列）で、描画・選択の状態は XmlIgnore。
    /// </summary>
    public partial class _2xObject
    {
        // 頂点の並び（FillSizeTable の順）と同じ角の名前
        public enum SnapPos
        {
            /// <summary>
            /// Values run from 0 to 7, with the four front corners first and the four back corners
            /// after them. Adding 4 to a front corner gives the back corner in the same top/bottom
            /// and left/right place, e.g. eFrontBottomLeft (2) + 4 = eBackBottomLeft (6).
            /// </summary>
            eFrontTopRight = 0,
            eFrontTopLeft,
            eFrontBottomLeft,
            eFrontBottomRight,
            eBackTopRight,
            eBackTopLeft,
            eBackBottomLeft,
            eBackBottomRight,
        }

        //--------------------------------------------------------------------------------
        // 形状
        //--------------------------------------------------------------------------------
        protected ModelType m_ModelType;
        /// <summary>
        /// m_Location is the box centre and m_Quaternion its rotation; their properties pass both
        /// to m_Obb.Set whenever either changes.
        /// </summary>
        protected Vector3 m_Location;
        protected Quaternion m_Quaternion;
        /// <summary>
        /// Edge lengths along the local X, Y and Z axes, in metres: the default 0.03 x 0.04 x 1.82
        /// is the 30x40x1820 mm bar. m_StandardSize starts equal to it, and neither Size setter
        /// touches it.
        /// </summary>
        protected Vector3 m_Size;
        protected Vector3 m_StandardSize;
        protected Vector3 m_SnapSize;                       // 寸法変更プレビュー中のサイズ（0 は無し）
        protected Vector3 m_SnapVector;                     // 寸法変更プレビュー中の中心のずれ
        protected Vector3[] m_Vertex;                       // ローカル頂点（スナップ対象）
        protected Vector3[] m_WorldVertex;                  // SetWorldVertex で求めた世界座標
        /// <summary>
        /// Faces of the local shape; FaceCount reports their number, and the copy constructor
        /// copies each entry into a new FaceInfo.
        /// </summary>
        protected List<FaceInfo> m_FaceInfo;
        protected Vector3[] m_ArrayRoundVertex;             // 描画用メッシュ（丸め込み）
        protected List<FaceInfo> m_ListRoundFaceInfo;
        /// <summary>
        /// Eight entries made by the constructor, i.e. two sides with four cut types each; side 1
        /// with cut type 2 lives at index 1*4+2 = 6.
        /// </summary>
        protected float[] m_CutAngles;                      // [side * 4 + CutType] 度
        /// <summary>
        /// Four entries each, created zeroed, so every corner starts with radius 0 and mode 0.
        /// </summary>
        protected float[] m_RoundSizes;                     // 四隅の丸め半径
        protected int[] m_RoundModes;                       // 0:外丸め 1:内丸め
        /// <summary>
        /// Oriented bounding box, kept in step with position and rotation by the Location and
        /// Quaternion setters; the copy constructor copies it rather than refitting it.
        /// </summary>
        protected OBB m_Obb;
        protected Vector3 m_AABB_Min;
        protected Vector3 m_AABB_Max;
        protected float m_SurfaceArea;

        //--------------------------------------------------------------------------------
        // 材質・色
        //--------------------------------------------------------------------------------
        protected Color4 m_Diffuse;
        protected float m_Specular;
        protected float m_Ambient;
        protected float m_Highlight;
        protected int m_TextureID;
        protected int m_ObjectTextureID;
        /// <summary>
        /// Starts at -1 in the default constructor, while both texture IDs start at 0.
        /// </summary>
        protected int m_PaintID;
        protected Color4 m_PaintDiffuse;
        protected float m_PaintSpecular;
        protected ModelDrawStyle m_Style;

        //--------------------------------------------------------------------------------
        // 部材情報
        //--------------------------------------------------------------------------------
        protected string m_CommentText;
        protected string m_Remarks;
        protected string m_BrandName;
        protected string m_MakerName;
        protected string m_MakerURL;
        protected float m_SpecificGravity;
        protected float m_UnitPrice;
        protected float m_Price;
        protected float m_Weight;
        protected bool m_AutoCalculation;
        protected int m_Layer;
        protected int m_GroupID;
        protected int m_UniqueID;
        protected int m_SameSetID;
        protected int m_TagID;
        protected bool m_Dummy;
        protected bool m_Hide;
        protected bool m_NoAggregated;
        protected bool m_IsSubParts;
        protected int m_NumberPerSet;
        protected List<string> m_SubPartsName;
        /// <summary>
        /// Text that GetPartsNameText shows as the part name; starts as an empty string.
        /// </summary>
        protected string m_LinkedCutPartsText;

        //--------------------------------------------------------------------------------
        // 注記・寸法・案内
        //--------------------------------------------------------------------------------
        protected float m_DimensionDrawRate;
        protected bool m_DimensionDrawBillboard;
        protected string m_GuidanceURL;
        protected bool m_HasGuidanceURL;
        protected bool m_GuidanceHot;
        protected Vector3 m_GuidanceSize;
        protected Vector3[] m_GuidanceVertex;
        protected List<FaceInfo> m_GuidanceFaceInfo;
        protected _2xHyperLink m_HyperLink;

        //--------------------------------------------------------------------------------
        // 実行時の状態
        //--------------------------------------------------------------------------------
        protected bool m_Selected;
        protected bool m_Hot;
        protected FaceIndex m_HotFaceIndex;
        protected bool m_Criteria;
        protected bool m_GroupCriteria;
        /// <summary>
        /// GL list handles; -1 means no list has been built, and a copy keeps -1 so it starts
        /// without lists of its own.
        /// </summary>
        protected int m_ModelFaceListID;
        protected int m_ModelEdgeListID1;                   // 硬い辺のみ
        protected int m_ModelEdgeListID2;                   // 全ての辺
        /// <summary>
        /// Text holders that SetHDC and ResetText reach; any of them may be null, and those methods
        /// check for that.
        /// </summary>
        protected _2xText m_TextMng;
        protected _2xPrimitive m_Primitive;
        protected _2xMarker m_PartsName;
        protected Vector3 m_PreviewOffset;

        //--------------------------------------------------------------------------------
        // CONSTRUCT
        //--------------------------------------------------------------------------------
        public _2xObject()
        {
            // The defaults describe a lumber bar at the origin with no rotation. m_Vertex,
            // m_WorldVertex and the round mesh stay null here, so VertexCount reads 0 until
            // m_Vertex is assigned.
            m_ModelType = ModelType.eModelTypeLumber;
            m_Location = new Vector3();
            m_Quaternion = Quaternion.Identity;
            // 既定は 30x40x1820mm の角材
            m_Size = new Vector3(0.03f, 0.04f, 1.82f);
            m_StandardSize = m_Size;
            m_FaceInfo = new List<FaceInfo>();
            // CutValueStr and the round string setters write into these arrays without resizing
            // them. The arrays must therefore exist before XmlSerializer sets those elements.
            m_CutAngles = new float[8];
            m_RoundSizes = new float[4];
            m_RoundModes = new int[4];
            // Created before the final Set call and before any property setter can run, because
            // the Location and Quaternion setters call methods on it.
            m_Obb = new OBB();
            m_Diffuse = new Color4(0.9f, 0.8f, 0.6f, 1.0f);
            m_Specular = 0.1f;
            m_Ambient = 0.2f;
            m_Highlight = 0.0f;
            m_PaintID = -1;
            m_PaintDiffuse = new Color4(1.0f, 1.0f, 1.0f, 1.0f);
            m_Style = ModelDrawStyle.eStyleNormal;
            m_CommentText = "";
            m_Remarks = "";
            m_BrandName = "";
            m_MakerName = "";
            m_MakerURL = "";
            m_LinkedCutPartsText = "";
            m_SubPartsName = new List<string>();
            m_NumberPerSet = 1;
            m_AutoCalculation = true;
            m_DimensionDrawRate = 1.0f;
            m_GuidanceURL = "";
            m_HotFaceIndex = FaceIndex.Non;
            m_ModelFaceListID = -1;
            m_ModelEdgeListID1 = -1;
            m_ModelEdgeListID2 = -1;
            // Fits the box to the default placement, since the fields above were set directly and
            // no setter refreshed the OBB.
            m_Obb.Set(m_Location, m_Quaternion, m_Size, true);
        }

        /// <summary>
        /// 共通の状態を複写する。形状の配列は新しく作り、GL のリストは共有しない
        /// （派生側がカット・丸めを写したあとで形状を作り直す）。
        /// </summary>
        public _2xObject(_2xObject model) : this()
        {
            // this() has already run, so every array and list exists. Fields assigned below
            // replace the defaults. Any field not listed keeps its default, such as the cut
            // angles, round sizes and modes, m_Highlight, m_TagID, the selected and hot flags, the
            // snap values and the text holders. m_Location and m_Quaternion go straight to the
            // fields, and the OBB is copied at the end instead.
            m_ModelType = model.m_ModelType;
            m_Location = model.m_Location;
            m_Quaternion = model.m_Quaternion;
            m_Size = model.m_Size;
            m_StandardSize = model.m_StandardSize;
            if (model.m_Vertex != null)
            {
                // Vector3 is a value type, so Clone yields an independent vertex array; a null
                // source leaves m_Vertex null.
                m_Vertex = (Vector3[])model.m_Vertex.Clone();
            }
            foreach (FaceInfo info in model.m_FaceInfo)
            {
                // Each face becomes a new FaceInfo, with FaceNormalize assigned from the source in
                // the initializer, so the copy's face list can be edited apart from the source's.
                m_FaceInfo.Add(new FaceInfo(info) { FaceNormalize = info.FaceNormalize });
            }
            m_Diffuse = model.m_Diffuse;
            m_Specular = model.m_Specular;
            m_Ambient = model.m_Ambient;
            m_TextureID = model.m_TextureID;
            m_ObjectTextureID = model.m_ObjectTextureID;
            m_PaintID = model.m_PaintID;
            m_PaintDiffuse = model.m_PaintDiffuse;
            m_PaintSpecular = model.m_PaintSpecular;
            m_Style = model.m_Style;
            m_CommentText = model.m_CommentText;
            m_Remarks = model.m_Remarks;
            m_BrandName = model.m_BrandName;
            m_MakerName = model.m_MakerName;
            m_MakerURL = model.m_MakerURL;
            m_SpecificGravity = model.m_SpecificGravity;
            m_UnitPrice = model.m_UnitPrice;
            m_Price = model.m_Price;
            m_Weight = model.m_Weight;
            m_AutoCalculation = model.m_AutoCalculation;
            m_Layer = model.m_Layer;
            m_GroupID = model.m_GroupID;
            m_UniqueID = model.m_UniqueID;
            m_SameSetID = model.m_SameSetID;
            m_Dummy = model.m_Dummy;
            m_Hide = model.m_Hide;
            m_NoAggregated = model.m_NoAggregated;
            m_IsSubParts = model.m_IsSubParts;
            m_NumberPerSet = model.m_NumberPerSet;
            // A null list on the source becomes an empty list here rather than a null one.
            m_SubPartsName = new List<string>(model.m_SubPartsName ?? new List<string>());
            m_LinkedCutPartsText = model.m_LinkedCutPartsText;
            m_DimensionDrawRate = model.m_DimensionDrawRate;
            m_DimensionDrawBillboard = model.m_DimensionDrawBillboard;
            m_GuidanceURL = model.m_GuidanceURL;
            m_HasGuidanceURL = model.m_HasGuidanceURL;
            m_PreviewOffset = model.m_PreviewOffset;
            m_GroupCriteria = model.m_GroupCriteria;
            // Copies the marker reference, so the source and the copy share one _2xMarker object.
            m_PartsName = model.m_PartsName;
            m_SurfaceArea = model.m_SurfaceArea;
            m_AABB_Min = model.m_AABB_Min;
            m_AABB_Max = model.m_AABB_Max;
            // The round mesh is copied only when its vertex array exists. Its face list is then
            // read without a null check, so the source must have both set together.
            if (model.m_ArrayRoundVertex != null)
            {
                m_ArrayRoundVertex = (Vector3[])model.m_ArrayRoundVertex.Clone();
                m_ListRoundFaceInfo = model.m_ListRoundFaceInfo.Select(f => new FaceInfo(f) { FaceNormalize = f.FaceNormalize }).ToList();
            }
            // The copy gets its own OBB instance built from the source's, instead of sharing it.
            m_Obb = new OBB(model.m_Obb);
        }

        /// <summary>
        /// 同じ種類の複製を作る。
        /// </summary>
        public virtual void Clone(ref _2xObject obj)
        {
            // Activator looks up a public constructor of the runtime type that accepts this
            // object. Every subclass therefore needs such a copying constructor, or Activator
            // throws MissingMethodException. Whatever obj held before is replaced.
            obj = (_2xObject)Activator.CreateInstance(GetType(), new object[] { this });
        }

        //--------------------------------------------------------------------------------
        // 位置・回転・サイズ
        //--------------------------------------------------------------------------------
        [XmlElement("ModelType")]
        public virtual ModelType ModelType
        {
            get { return m_ModelType; }
            set { m_ModelType = value; }
        }

        /// <summary>
        /// XmlIgnore because the vector is saved through LocationStr; the setter refits m_Obb with
        /// the current rotation and size.
        /// </summary>
        [XmlIgnore]
        public virtual Vector3 Location
        {
            get { return m_Location; }
            set
            {
                m_Location = value;
                m_Obb.Set(m_Location, m_Quaternion, m_Size, true);
            }
        }

        /// <summary>
        /// Setting goes through Location, so loading also refits the OBB; for example "1.5,0,0.2"
        /// places the centre at (1.5, 0, 0.2).
        /// </summary>
        [XmlElement("Location")]
        public string LocationStr
        {
            get { return VectorToStr(m_Location); }
            set { Location = StrToVector(value); }
        }

        /// <summary>
        /// プレビュー（移動中）の位置。移動が無いときは Location。
        /// </summary>
        [XmlIgnore]
        public virtual Vector3 VirtualLocation
        {
            // With m_Location (1,0,0), setting VirtualLocation to (1.5,0,0) stores m_SnapVector
            // (0.5,0,0). The getter then returns (1.5,0,0) until either vector changes.
            get { return m_Location + m_SnapVector; }
            set { m_SnapVector = value - m_Location; }
        }

        [XmlIgnore]
        public virtual Vector3 RealLocation
        {
            // Writes the field only; unlike Location, it leaves m_Obb as it was.
            get { return m_Location; }
            set { m_Location = value; }
        }

        [XmlIgnore]
        public virtual Quaternion Quaternion
        {
            get { return m_Quaternion; }
            set
            {
                m_Quaternion = value;
                m_Obb.Set(m_Location, m_Quaternion, m_Size, true);
            }
        }

        [XmlElement("Quaternion")]
        public string QuaternionStr
        {
            // Saves X,Y,Z,W in that order with invariant culture, so the decimal point never
            // clashes with the comma separator; the identity is written as "0,0,0,1".
            get { return m_Quaternion.X.ToString(CultureInfo.InvariantCulture) + "," + m_Quaternion.Y.ToString(CultureInfo.InvariantCulture) + "," + m_Quaternion.Z.ToString(CultureInfo.InvariantCulture) + "," + m_Quaternion.W.ToString(CultureInfo.InvariantCulture); }
            set
            {
                // Needs at least four parts. Extra parts are ignored and fewer throw
                // IndexOutOfRangeException. The value is assigned through the Quaternion property,
                // so the OBB is refit.
                string[] strs = value.Split(',');
                Quaternion = new Quaternion(float.Parse(strs[0], CultureInfo.InvariantCulture), float.Parse(strs[1], CultureInfo.InvariantCulture), float.Parse(strs[2], CultureInfo.InvariantCulture), float.Parse(strs[3], CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// 回転のオイラー角（度）
        /// </summary>
        [XmlIgnore]
        public virtual Vector3 RotateAngles
        {
            get
            {
                // The conversion helper returns radians, which are turned into degrees one axis at
                // a time.
                Vector3 rad = _2xMath.QuaternionToEuler(m_Quaternion);
                return new Vector3(_2xMath.RadToDeg(rad.X), _2xMath.RadToDeg(rad.Y), _2xMath.RadToDeg(rad.Z));
            }
            set
            {
                // The product Z*Y*X applies the X turn first, then Y, then Z about fixed axes;
                // e.g. (90,0,0) gives a quarter turn about X only. Assigning through Quaternion
                // refits the OBB.
                Quaternion = Quaternion.FromAxisAngle(Vector3.UnitZ, _2xMath.DegToRad(value.Z))
                           * Quaternion.FromAxisAngle(Vector3.UnitY, _2xMath.DegToRad(value.Y))
                           * Quaternion.FromAxisAngle(Vector3.UnitX, _2xMath.DegToRad(value.X));
            }
        }

        [XmlIgnore]
        public virtual Vector3 Size
        {
            get { return m_Size; }
            set
            {
                // Rebuilds the geometry through makeShape at once; StandardSize keeps its old
                // value.
                m_Size = value;
                makeShape();
            }
        }

        [XmlElement("Size")]
        public virtual string SizeStr
        {
            get { return VectorToStr(m_Size); }
            set
            {
                // Same as Size but parsed from text; during loading, makeShape runs as soon as the
                // Size element is read.
                m_Size = StrToVector(value);
                makeShape();
            }
        }

        [XmlIgnore]
        public virtual Vector3 StandardSize
        {
            // Only stored; changing it does not rebuild the shape.
            get { return m_StandardSize; }
            set { m_StandardSize = value; }
        }

        [XmlElement("StandardSize")]
        public virtual string StandardSizeStr
        {
            get { return VectorToStr(m_StandardSize); }
            set { m_StandardSize = StrToVector(value); }
        }

        [XmlIgnore]
        public virtual Vector3 SnapSize
        {
            get { return m_SnapSize; }
            set { m_SnapSize = value; }
        }

        [XmlIgnore]
        public virtual Vector3 SnapVector
        {
            get { return m_SnapVector; }
            set { m_SnapVector = value; }
        }

        /// <summary>
        /// OBB の辺の長さ（プレビュー中はそのサイズ）
        /// </summary>
        [XmlIgnore]
        public virtual Vector3 SizeOBB
        {
            // Only an exactly zero SnapSize counts as no preview; any non-zero preview size,
            // however small, is returned in place of m_Size. The setter writes the same field as
            // SnapSize.
            get { return m_SnapSize.Length == 0f ? m_Size : m_SnapSize; }
            set { m_SnapSize = value; }
        }

        [XmlIgnore]
        public virtual Vector3 PreviewOffset
        {
            get { return m_PreviewOffset; }
            set { m_PreviewOffset = value; }
        }

        [XmlIgnore]
        public virtual Vector3 AABB_Min
        {
            get { return m_AABB_Min; }
            set { m_AABB_Min = value; }
        }

        [XmlIgnore]
        public virtual Vector3 AABB_Max
        {
            get { return m_AABB_Max; }
            set { m_AABB_Max = value; }
        }

        [XmlIgnore]
        public virtual float SurfaceArea
        {
            get { return m_SurfaceArea; }
            set { m_SurfaceArea = value; }
        }

        //--------------------------------------------------------------------------------
        // カット・丸め
        //--------------------------------------------------------------------------------
        [XmlIgnore]
        public virtual float[] CutAngles
        {
            // Returns the array itself, not a copy, so writing to its elements changes the object
            // without a makeShape call. Assigning a new array changes what CutValueStr reads and
            // fills. The same holds for RoundSizes and RoundModes.
            get { return m_CutAngles; }
            set { m_CutAngles = value; }
        }

        [XmlIgnore]
        public virtual float[] RoundSizes
        {
            get { return m_RoundSizes; }
            set { m_RoundSizes = value; }
        }

        [XmlIgnore]
        public virtual int[] RoundModes
        {
            get { return m_RoundModes; }
            set { m_RoundModes = value; }
        }

        [XmlElement("CutValue")]
        public virtual string CutValueStr
        {
            // With the default eight zero angles this writes "0,0,0,0,0,0,0,0".
            get { return string.Join(",", m_CutAngles.Select(a => a.ToString(CultureInfo.InvariantCulture))); }
            set
            {
                // "Non" leaves the angles as they are and skips makeShape.
                if (value == "Non")
                {
                    return;
                }
                string[] strs = value.Split(',');
                // Fills from index 0: "45,30" sets entries 0 and 1 and keeps the other six. More
                // parts than the array holds throw IndexOutOfRangeException, and a non-number
                // throws FormatException.
                for (int i = 0; i < strs.Length; i++)
                {
                    m_CutAngles[i] = float.Parse(strs[i], CultureInfo.InvariantCulture);
                }
                makeShape();
            }
        }

        [XmlElement("RoundValue")]
        public virtual string RoundValueStr
        {
            get { return string.Join(",", m_RoundSizes.Select(a => a.ToString(CultureInfo.InvariantCulture))); }
            set
            {
                // There is no "Non" case here. The same fill-from-index-0 rule applies to the four
                // slots, e.g. "0.005,0,0,0.005".
                string[] strs = value.Split(',');
                for (int i = 0; i < strs.Length; i++)
                {
                    m_RoundSizes[i] = float.Parse(strs[i], CultureInfo.InvariantCulture);
                }
                makeShape();
            }
        }

        [XmlElement("RoundModes")]
        public virtual string RoundModeStr
        {
            // Integers are written and read with the current culture, whereas the float lists use
            // invariant culture.
            get { return string.Join(",", m_RoundModes.Select(a => a.ToString())); }
            set
            {
                string[] strs = value.Split(',');
                for (int i = 0; i < strs.Length; i++)
                {
                    m_RoundModes[i] = int.Parse(strs[i]);
                }
                makeShape();
            }
        }

        //--------------------------------------------------------------------------------
        // 材質・色
        //--------------------------------------------------------------------------------
        [XmlElement("Texture")]
        public virtual int TextureID
        {
            get { return m_TextureID; }
            set { m_TextureID = value; }
        }

        /// <summary>
        /// Public properties with no XML attribute, like this one, are saved by XmlSerializer as
        /// elements under their own names.
        /// </summary>
        public virtual int ObjectTextureID
        {
            get { return m_ObjectTextureID; }
            set { m_ObjectTextureID = value; }
        }

        public virtual Color4 Diffuse
        {
            get { return m_Diffuse; }
            set { m_Diffuse = value; }
        }

        public virtual float Specular
        {
            get { return m_Specular; }
            set { m_Specular = value; }
        }

        public virtual int PaintID
        {
            get { return m_PaintID; }
            set { m_PaintID = value; }
        }

        public virtual Color4 PaintDiffuse
        {
            get { return m_PaintDiffuse; }
            set { m_PaintDiffuse = value; }
        }

        public virtual float PaintSpecular
        {
            get { return m_PaintSpecular; }
            set { m_PaintSpecular = value; }
        }

        public virtual ModelDrawStyle Style
        {
            get { return m_Style; }
            set { m_Style = value; }
        }

        //--------------------------------------------------------------------------------
        // 部材情報
        //--------------------------------------------------------------------------------
        public virtual string CommentText
        {
            get { return m_CommentText; }
            set { m_CommentText = value; }
        }

        public virtual string Remarks
        {
            get { return m_Remarks; }
            set { m_Remarks = value; }
        }

        public virtual string BrandName
        {
            get { return m_BrandName; }
            set { m_BrandName = value; }
        }

        public virtual string MakerName
        {
            get { return m_MakerName; }
            set { m_MakerName = value; }
        }

        public virtual string MakerURL
        {
            get { return m_MakerURL; }
            set { m_MakerURL = value; }
        }

        public virtual float SpecificGravity
        {
            get { return m_SpecificGravity; }
            set { m_SpecificGravity = value; }
        }

        public virtual float UnitPrice
        {
            get { return m_UnitPrice; }
            set { m_UnitPrice = value; }
        }

        public virtual float Price
        {
            get { return m_Price; }
            set { m_Price = value; }
        }

        public virtual float Weight
        {
            get { return m_Weight; }
            set { m_Weight = value; }
        }

        public virtual bool AutoCalculation
        {
            get { return m_AutoCalculation; }
            set { m_AutoCalculation = value; }
        }

        public virtual int Layer
        {
            get { return m_Layer; }
            set { m_Layer = value; }
        }

        public virtual int GroupID
        {
            get { return m_GroupID; }
            set { m_GroupID = value; }
        }

        public virtual int UniqueID
        {
            get { return m_UniqueID; }
            set { m_UniqueID = value; }
        }

        public virtual int SameSetID
        {
            get { return m_SameSetID; }
            set { m_SameSetID = value; }
        }

        public virtual bool Dummy
        {
            get { return m_Dummy; }
            set { m_Dummy = value; }
        }

        public virtual bool Hide
        {
            get { return m_Hide; }
            set { m_Hide = value; }
        }

        public virtual bool NoAggregated
        {
            get { return m_NoAggregated; }
            set { m_NoAggregated = value; }
        }

        public virtual bool IsSubParts
        {
            get { return m_IsSubParts; }
            set { m_IsSubParts = value; }
        }

        public virtual int NumberPerSet
        {
            get { return m_NumberPerSet; }
            set { m_NumberPerSet = value; }
        }

        /// <summary>
        /// The setter accepts null; the copy constructor turns a null list into an empty one.
        /// </summary>
        public virtual List<string> SubPartsName
        {
            get { return m_SubPartsName; }
            set { m_SubPartsName = value; }
        }

        public virtual string LinkedCutPartsText
        {
            get { return m_LinkedCutPartsText; }
            set { m_LinkedCutPartsText = value; }
        }

        public virtual float DimensionDrawRate
        {
            get { return m_DimensionDrawRate; }
            set { m_DimensionDrawRate = value; }
        }

        public virtual bool DimensionDrawBillboard
        {
            get { return m_DimensionDrawBillboard; }
            set { m_DimensionDrawBillboard = value; }
        }

        public virtual string GuidanceURL
        {
            get { return m_GuidanceURL; }
            set { m_GuidanceURL = value; }
        }

        public virtual bool HasGuidanceURL
        {
            get { return m_HasGuidanceURL; }
            set { m_HasGuidanceURL = value; }
        }

        [XmlIgnore]
        public virtual bool GuidanceHot
        {
            get { return m_GuidanceHot; }
            set { m_GuidanceHot = value; }
        }

        [XmlIgnore]
        public virtual Vector3 GuidanceSize
        {
            get { return m_GuidanceSize; }
            set { m_GuidanceSize = value; }
        }

        [XmlIgnore]
        public virtual _2xHyperLink HyperLink
        {
            get { return m_HyperLink; }
            set { m_HyperLink = value; }
        }

        //--------------------------------------------------------------------------------
        // 実行時の状態
        //--------------------------------------------------------------------------------
        [XmlIgnore]
        public virtual bool Selected
        {
            get { return m_Selected; }
            set { m_Selected = value; }
        }

        [XmlIgnore]
        public virtual bool Hot
        {
            get { return m_Hot; }
            set { m_Hot = value; }
        }

        [XmlIgnore]
        public virtual FaceIndex HotFaceIndex
        {
            get { return m_HotFaceIndex; }
            set { m_HotFaceIndex = value; }
        }

        [XmlIgnore]
        public virtual bool Criteria
        {
            get { return m_Criteria; }
            set { m_Criteria = value; }
        }

        [XmlIgnore]
        public virtual bool GroupCriteria
        {
            get { return m_GroupCriteria; }
            set { m_GroupCriteria = value; }
        }

        [XmlIgnore]
        public virtual int TagID
        {
            get { return m_TagID; }
            set { m_TagID = value; }
        }

        [XmlIgnore]
        public virtual _2xMarker PartsName
        {
            get { return m_PartsName; }
            set { m_PartsName = value; }
        }

        [XmlIgnore]
        public virtual int VertexCount
        {
            // Returns 0 while m_Vertex is null; the empty setter discards any assignment.
            get { return m_Vertex == null ? 0 : m_Vertex.Length; }
            set { }
        }

        [XmlIgnore]
        public virtual int FaceCount
        {
            // Reads m_FaceInfo, which the constructor creates; assignments are discarded.
            get { return m_FaceInfo.Count; }
            set { }
        }

        //--------------------------------------------------------------------------------
        // 表示用
        //--------------------------------------------------------------------------------
        /// <summary>
        /// 部品名の表示文字列（名前・ID・両方）
        /// </summary>
        public virtual string GetPartsNameText(PartsNameDisplayType type)
        {
            // With LinkedCutPartsText "A" and UniqueID 12, the three choices give "A", "12" and
            // "A(12)". Any other value gives an empty string.
            switch (type)
            {
                case PartsNameDisplayType.PartsNameOnly:
                    return m_LinkedCutPartsText;
                case PartsNameDisplayType.IDOnly:
                    return m_UniqueID.ToString();
                case PartsNameDisplayType.PartsNameAndID:
                    return m_LinkedCutPartsText + "(" + m_UniqueID.ToString() + ")";
                default:
                    return "";
            }
        }

        /// <summary>
        /// 木取り表での形：板は board、角材と丸棒は bar、他は other。ブーリアン部品は元の種類で、
        /// DIY 素材はアルミ・スチール板と波板が board、他の長尺材は bar（CutListManager.IsPartsDisplayTypeLongRodType もこれによる）
        /// </summary>
        public virtual CutListShapeType GetCutListShapeType()
        {
            // A boolean part uses OriginalModelType, so a boolean made from a pine board is still
            // listed as board.
            _2xBoolean boolean = this as _2xBoolean;
            switch (boolean == null ? m_ModelType : boolean.OriginalModelType)
            {
                case ModelType.eModelTypePineBoard:
                case ModelType.eModelTypePlyWood:
                case ModelType.eModelTypeRoundBoard:
                    return CutListShapeType.board;
                case ModelType.eModelTypeLumber:
                case ModelType.eModelTypeCylinder:
                    return CutListShapeType.bar;
                case ModelType.eModelTypeDiyMaterial:
                    {
                        // A _2xDiyMaterial is board only for the seven listed types and bar for
                        // all others.
                        _2xDiyMaterial diy = this as _2xDiyMaterial;
                        if (diy != null)
                        {
                            DiyMaterialType diyMatType = diy.MaterialTypeStr;
                            return (diyMatType == DiyMaterialType.diyMatTypeAlumiMaterial1 || diyMatType == DiyMaterialType.diyMatTypeAlumiMaterialC1 || diyMatType == DiyMaterialType.diyMatTypeSteelMaterial1
                                || diyMatType == DiyMaterialType.diyMatTypeSteelMaterialC1 || diyMatType == DiyMaterialType.diyMatTypeWaveBoard1 || diyMatType == DiyMaterialType.diyMatTypeWaveBoard2 || diyMatType == DiyMaterialType.diyMatTypeWaveBoard3)
                                ? CutListShapeType.board : CutListShapeType.bar;
                        }
                        // Reached when the object is not a _2xDiyMaterial. A boolean made from DIY
                        // material is bar when CsvDealingLanguage.IsLongRodTypeDiyMaterial returns
                        // true. Any other object with this model type is board.
                        return (boolean != null && CsvDealingLanguage.IsLongRodTypeDiyMaterial(boolean)) ? CutListShapeType.bar : CutListShapeType.board;
                    }
                default:
                    return CutListShapeType.other;
            }
        }

        /// <summary>
        /// 文字表示のデバイスコンテキストを渡す
        /// </summary>
        public virtual void SetHDC(IntPtr hdc)
        {
            // Each holder is skipped when null, so this can be called before any of them exists.
            if (m_TextMng != null)
            {
                m_TextMng.hDC = hdc;
            }
            if (m_HyperLink != null)
            {
                m_HyperLink.SetHDC(hdc);
            }
            if (m_PartsName != null)
            {
                m_PartsName.SetHDC(hdc);
            }
        }

        /// <summary>
        /// 文字の表示リストを作り直させる（文字を持つ派生クラスが実装）
        /// </summary>
        public virtual void ResetText()
        {
            // Here only the parts-name marker is reset.
            if (m_PartsName != null)
            {
                m_PartsName.ResetText();
            }
        }

        protected static string VectorToStr(Vector3 v)
        {
            // Writes X,Y,Z with invariant culture, e.g. (0.03, 0.04, 1.82) becomes
            // "0.03,0.04,1.82", the form StrToVector reads back.
            return v.X.ToString(CultureInfo.InvariantCulture) + "," + v.Y.ToString(CultureInfo.InvariantCulture) + "," + v.Z.ToString(CultureInfo.InvariantCulture);
        }

        protected static Vector3 StrToVector(string str)
        {
            // Needs at least three comma parts. A fourth or later part is ignored, fewer throw
            // IndexOutOfRangeException, and a null string throws NullReferenceException.
            string[] strs = str.Split(',');
            return new Vector3(float.Parse(strs[0], CultureInfo.InvariantCulture), float.Parse(strs[1], CultureInfo.InvariantCulture), float.Parse(strs[2], CultureInfo.InvariantCulture));
        }
    }
}
