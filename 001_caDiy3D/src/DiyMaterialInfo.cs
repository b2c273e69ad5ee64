/*
 * Holds the data for one building material: group, name, image file, size, colour, type, surface
 * and physical values, price and maker details. Public properties wrap private fields. The Vector3
 * and Color4 values are hidden from XML serialization and are stored instead through string
 * properties that write and read comma-separated invariant-culture numbers. Three constructors
 * fill the fields: one sets defaults, one takes explicit arguments, and one copies another
 * instance.
 */
using System;
using System.Drawing;
using System.Globalization;
using OpenTK;
using OpenTK.Graphics;




namespace caDiy3D
{
    /**
     * 資材情報
     */
    public class DiyMaterialInfo
    {
        private String m_Group;
        private String m_Name;
        private String m_ImageName;
        private Vector3 m_Size;
        private Color4 m_Color;
        private DiyMaterialType m_Type;
        private float m_Specular;
        private float m_Thickness;  //!< 物理厚み
        private float m_Pitch;      //!< テクスチャのサンプリング間隔
        private Vector3 m_Edit;     //!< 汎用パラメータ、ポリエステルは方向をラジアンで指定
        private String m_Remarks;   //!< 备注
        private float  m_Weight;
        private float  m_Price;
        private String m_MakerName;
        private String m_URL;

        /**
         * グループ名
         */ 
        public String Group { get { return m_Group; } set { m_Group = value; } }
        /**
         * 名前
         */
        public String Name { get { return m_Name; } set { m_Name = value; } }
        /**
         * 画像ファイル名
         */
        public String ImageName { get { return m_ImageName; } set { m_ImageName = value; } }
        /**
         * サイズ
         */
        [System.Xml.Serialization.XmlIgnore]
        public Vector3 Size { get { return m_Size; } set { m_Size = value; } }

        /// <summary>
        /// XML serialization reads and writes this string under the element name Size, in place of
        /// the Vector3 property marked XmlIgnore.
        /// </summary>
        [System.Xml.Serialization.XmlElement("Size")]
        public string SizeStr
        {
            // Written as X,Y,Z joined by commas, so the setter below can split it back into three
            // parts. The numbers use the invariant culture, so the decimal mark is always a dot.
            get { return  m_Size.X.ToString(CultureInfo.InvariantCulture) + "," + m_Size.Y.ToString(CultureInfo.InvariantCulture) + "," + m_Size.Z.ToString(CultureInfo.InvariantCulture); }
            set {
                // At least three comma-separated numbers are needed. Fewer throws
                // IndexOutOfRangeException when a missing token is read, extra tokens are ignored,
                // and a token that is not a number throws FormatException. For example,
                // "0.3,0.02,1.5" gives X=0.3, Y=0.02 and Z=1.5.
                string[] tok = value.Split(',');
                // Each component is written straight into the field. Vector3 is a struct, so this
                // changes the stored value in place rather than a copy.
                m_Size.X = float.Parse(tok[0], CultureInfo.InvariantCulture);
                m_Size.Y = float.Parse(tok[1], CultureInfo.InvariantCulture);
                m_Size.Z = float.Parse(tok[2], CultureInfo.InvariantCulture);
            }
        }
        // カラーテーブル
        [System.Xml.Serialization.XmlIgnore]
        public Color4 Color { get { return m_Color; } set { m_Color = value; } }

        [System.Xml.Serialization.XmlElement("Color")]
        public string ColorStr
        {
            // Uses the same format as SizeStr but with four parts in R,G,B,A order; the default
            // opaque white is written as "1,1,1,1".
            get { return m_Color.R.ToString(CultureInfo.InvariantCulture) + "," + m_Color.G.ToString(CultureInfo.InvariantCulture) + "," + m_Color.B.ToString(CultureInfo.InvariantCulture) + "," + m_Color.A.ToString(CultureInfo.InvariantCulture); }
            set
            {
                // Four tokens are required here, so a three-part string such as "1,0,0" throws
                // when the alpha token is read. A null value throws before any component changes.
                string[] tok = value.Split(',');
                m_Color.R = float.Parse(tok[0], CultureInfo.InvariantCulture);
                m_Color.G = float.Parse(tok[1], CultureInfo.InvariantCulture);
                m_Color.B = float.Parse(tok[2], CultureInfo.InvariantCulture);
                m_Color.A = float.Parse(tok[3], CultureInfo.InvariantCulture);
            }
        }
        // 資材の種類
        public DiyMaterialType Type { get { return m_Type; } set { m_Type = value; } }
        // 反射率
        public float Speculer { get { return m_Specular; } set { m_Specular = value; } }
        // 資材の厚み
        public float Thickness { get { return m_Thickness; } set { m_Thickness = value; } }
        // テクスチャのサンプリング間隔
        public float Pitch { get { return m_Pitch; } set { m_Pitch = value; } }
        // 汎用パラメータ
        [System.Xml.Serialization.XmlIgnore]
        public Vector3 Edit { get { return m_Edit; } set { m_Edit = value; } }

        [System.Xml.Serialization.XmlElement("Edit")]
        public string EditStr
        {
            // Writes the general parameter as X,Y,Z; the default (1,0,1) becomes "1,0,1".
            get { return m_Edit.X.ToString(CultureInfo.InvariantCulture) + "," + m_Edit.Y.ToString(CultureInfo.InvariantCulture) + "," + m_Edit.Z.ToString(CultureInfo.InvariantCulture); }
            set
            {
                // Parsed the same way as SizeStr: three invariant-culture numbers, with any extra
                // parts ignored.
                string[] tok = value.Split(',');
                m_Edit.X = float.Parse(tok[0], CultureInfo.InvariantCulture);
                m_Edit.Y = float.Parse(tok[1], CultureInfo.InvariantCulture);
                m_Edit.Z = float.Parse(tok[2], CultureInfo.InvariantCulture);
            }
        }
        // 備考欄
        public string Remarks { get { return m_Remarks; } set { m_Remarks = value; } }

        // 重量
        public float Weight { get { return m_Weight; } set { m_Weight = value; } }
        // 値段
        public float Price { get { return m_Price; } set { m_Price = value; } }
        // メーカー名
        public string MakerName { get { return m_MakerName; } set { m_MakerName = value; } }
        // フィルムをはじめ，部品を購入できるURL
        public string URL { get { return m_URL; } set { m_URL = value; } }


        /// <summary>
        /// This property has no XML attribute, so it is stored under its own name. Every
        /// constructor starts it at true, except the copy constructor, which takes it from the
        /// source.
        /// </summary>
        public Boolean ItemVisibled { get; set; }

        // コンストラクタ
        public DiyMaterialInfo()
        {
            // ImageName is not set here, so it stays null, and Weight and Price stay 0.
            m_Group = "";
            m_Name = "";
            // The defaults are a 0.1 cube in opaque white, with thickness 0.001 and texture
            // sampling pitch 0.01.
            m_Size = new Vector3(0.1f, 0.1f, 0.1f);
            m_Color = new Color4(1f, 1f, 1f, 1f);
            m_Type = DiyMaterialType.diyMatTypeWaveBoard1;
            m_Specular = 0.0f;
            m_Thickness = 0.001f;
            m_Pitch = 0.01f;
            m_Edit = new Vector3(1.0f, 0.0f, 1.0f);
            m_MakerName = "";
            m_URL = "";
            m_Remarks = "";
            ItemVisibled = true;
        }

        /**
         * 引数付きコンストラクタ
         * @param image 画像ファイル名
         * @param group グループ名
         * @param name 名前
         * @param type 種別
         * @param size サイズ
         * @param thickness 厚み
         * @param color 色
         * @param specular 反射率
         * @param edit 汎用パラメータ
         */
        public DiyMaterialInfo(string image, string group, string name, DiyMaterialType type, Vector3 size, float thickness, Color4 color, float specular, Vector3 edit,
          float weight, float price, float pitch, string maker_name = "", string url = "", string remarks = "")
        {
            m_ImageName = image;
            m_Group = group;
            m_Name = name;
            // Vector3 and Color4 are structs, so size, color and edit are held as values. Later
            // changes to the caller's variables do not reach this instance.
            m_Size = new Vector3(size);
            m_Thickness = thickness;
            m_Pitch = pitch;
            m_Color = new Color4(color.R, color.G, color.B, color.A);
            m_Type = type;
            m_Specular = specular;
            m_Edit = edit;
            m_Weight = weight;
            m_Price = price;
            m_Remarks = remarks;
            m_MakerName = maker_name;
            m_URL = url;
            ItemVisibled = true;
        }

        /// <summary>
        /// Copies every field of info, including ItemVisibled. Strings are shared by reference, and
        /// .NET strings are immutable. A null info throws NullReferenceException on the first field
        /// read.
        /// </summary>
        public DiyMaterialInfo(DiyMaterialInfo info)
        {
            m_ImageName = info.m_ImageName;
            m_Group = info.m_Group;
            m_Name = info.m_Name;
            m_Size = new Vector3(info.m_Size);
            m_Thickness = info.m_Thickness;
            m_Pitch = info.m_Pitch;
            m_Color = new Color4(info.m_Color.R, info.m_Color.G, info.m_Color.B, info.m_Color.A);
            m_Type = info.m_Type;
            m_Specular = info.m_Specular;
            m_Edit = info.m_Edit;
            m_Weight = info.m_Weight;
            m_Price = info.m_Price;
            m_Remarks = info.m_Remarks;
            m_MakerName = info.m_MakerName;
            m_URL = info.m_URL;
            ItemVisibled = info.ItemVisibled;
        }
    }
}
