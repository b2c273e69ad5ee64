/*
 * Holds the standard data for a model: model and standard type, text, size in metres, specific
 * gravity, price, texture, image, colour and highlight strength. Text and Remarks pass each
 * assigned value through CsvDealingLanguage before storing it, and Size rounds each component, so
 * what is read back can differ from what was set. Colour goes to XML as text through StrDiffuse
 * rather than through Diffuse, and FormatedText builds a display label in millimetres from Text
 * and Size. Because the Text setter looks at StandardType, StandardType must be set first for the
 * conversion to follow the intended type.
 */
using System;
using System.Security.Cryptography;
using System.Globalization;
using OpenTK.Graphics;
using OpenTK;
using System.Xml.Serialization;

namespace caDiy3D
{
	/// <summary>
	/// @date 2018/6/1
	/// _2xStandard 定義 
	/// </summary>
	public class _2xStandard
	{
        private string m_Text;
        private string m_Remarks;
        private Vector3 m_Size;

        protected Color4 m_Diffuse;         //  色
        protected float m_Specular;         //  ハイライト（鏡面反射）輝度

        public ModelType Type { get; set; }            //	モデルタイプ
        public StandardType StandardType { get; set; }        //	スタンダードタイプ

        public string Text                  //	規格
        {
            get
            {
                return m_Text;
            }
            set
            {
                // The raw value is kept for DiyMaterial and replaced by the converted name for
                // every other StandardType, using whatever StandardType holds at the moment of
                // assignment.
                m_Text = value;

                // V12 PolyLineテキストに対しては処理しない
                if (this.StandardType != StandardType.eStandardTypeDiyMaterial)
                {
                    m_Text = CsvDealingLanguage.getResoucesModelName(value, this.StandardType);
                }
            }
        }

        public string Remarks               //	備考
        {
            get
            {
                return m_Remarks;
            }
            set
            {
                // Every assignment, including the empty string from the default constructor, goes
                // through the conversion call.
                m_Remarks = CsvDealingLanguage.GetRemarksMultilanguage(value);
            }
            
        } 

        /// <summary>
        /// 
        /// 各単一変数に対して丸めの処理を実装している。
        /// 
        /// </summary>
        public Vector3 Size                 //	サイズ（単位：m）
        {
            get
            {
                return m_Size;
            }
            set
            {
                // Rounds to four decimal places, 0.1 mm for values in metres; for example 0.123456
                // becomes 0.1235. Math.Round by default sends a midpoint to the even digit.
                m_Size.X = (float)Math.Round(value.X, 4);
                m_Size.Y = (float)Math.Round(value.Y, 4);
                m_Size.Z = (float)Math.Round(value.Z, 4);
            }
        }

        public float SpecificGravity { get; set; }     //	比重

        public float UnitPrice { get; set; }           //	単価

        public int TextureNo { get; set; }     //	テクスチャ番号

        public string ImagePath { get; set; }           //	画像ファイルパス

        public string ImageBase64 { get; set; }           //	画像データ（Base64）

        public bool ItemVisibled { get; set; }

        [XmlIgnore]
        public virtual Color4 Diffuse                    //  色
        {
            get
            {
                return m_Diffuse;
            }
            set
            {
                m_Diffuse = value;
            }
        }

        [XmlElement("Diffuse")]
        public string StrDiffuse         //  色
        {
            get
            {
                // Stored as "R,G,B,A" in the invariant culture; reading needs exactly four parts.
                string tmp = m_Diffuse.R.ToString(CultureInfo.InvariantCulture) + "," + m_Diffuse.G.ToString(CultureInfo.InvariantCulture) + "," + m_Diffuse.B.ToString(CultureInfo.InvariantCulture) + "," + m_Diffuse.A.ToString(CultureInfo.InvariantCulture);
                return tmp;
            }
            set
            {
                string[] tmp = value.Split(',');

                m_Diffuse.R = float.Parse(tmp[0], CultureInfo.InvariantCulture);
                m_Diffuse.G = float.Parse(tmp[1], CultureInfo.InvariantCulture);
                m_Diffuse.B = float.Parse(tmp[2], CultureInfo.InvariantCulture);
                m_Diffuse.A = float.Parse(tmp[3], CultureInfo.InvariantCulture);
            }
        }

        [XmlElement("Specular")]
        public float Specular            //  ハイライト（鏡面反射）輝度
        {
            get
            {
                return m_Specular;
            }
            set
            {
                m_Specular = value;
            }
        }

        public string Information { get; set; }            //	付加情報テキスト

        public string FormatedText                                          ///<	格納種別により整形された文字列
        {
            get
            {
                string tmp = "";
                // Sizes are stored in metres and shown in millimetres; the first four types show Y
                // before X, so Size (0.25, 0.5, 2) gives "Text\n500mm x 250mm". A type with no
                // case returns an empty string.
                switch (this.StandardType)
                {
                    case StandardType.eStandardTypeLumber:
                    case StandardType.eStandardTypePineBoard:
                    case StandardType.eStandardTypePlywood:
                    case StandardType.eStandardTypeDiyMaterial:
                        tmp = string.Format("{0}\n{1}mm x {2}mm", Text, Size.Y * 1000.0f, Size.X * 1000.0f);
                        break;
                    // Cylinder and round board both take the diameter from Size.Y; the round board
                    // adds Size.Z followed by a resource text.
                    case StandardType.eStandardTypeCylinder:
                        tmp = string.Format("{0}\nΦ{1}mm", Text, Size.Y * 1000.0f);
                        break;
					case StandardType.eStandardTypeRoundBoard:
                        tmp = string.Format("{0}\nΦ{1}mm {2}mm{3}", Text, Size.Y * 1000.0f, Size.Z * 1000.0f, caDiy3D.Properties.Resources.objectFormatedTextThickness);
						break;
					// The size preset shows only Size.Z.
					case StandardType.eStandardTypeSizePreset:
                        tmp = string.Format("{0}\n {1}mm", Text, Size.Z * 1000.0f);
						break;
				}

                return tmp;
            }
        }

        // V9 ブランド名5文字対応
        public string BrandName { get; set; } = "";

        /// <summary>
        /// 
        /// 各単一変数に対して初期化処理を実装している。
        /// 
        /// </summary>
        public _2xStandard()
        {
            Type = ModelType.eModelTypeLumber;
            // Text is assigned while StandardType still holds its unset default, before the line
            // that sets it to Lumber.
            Text = "";
            Size = new Vector3();
            StandardType = StandardType.eStandardTypeLumber;
            SpecificGravity = 0.0f;
            UnitPrice = 0.0f;
            ImagePath = "";
            ImageBase64 = "";
            m_Diffuse = new Color4(1.0f, 1.0f, 0.8f, 1.0f);
            m_Specular = 0.0f;
            Information = "";
            ItemVisibled = true;
            Remarks = "";
        }

		/// <summary>
		/// 
		/// 単独変数利用のコピーコンストラクタ
		/// 内部処理として各変数を直接コピーしている。
		/// 
		/// </summary>
		public _2xStandard(_2xStandard standard)
		{
			// StandardType is copied first so that Text, passing through its setter again, is
			// converted for the same type; Text, Remarks and Size are fed back through their
			// setters rather than copied raw.
			this.StandardType = standard.StandardType;
			Type = standard.Type;
			Text = standard.Text;
			TextureNo = standard.TextureNo;
			SpecificGravity = standard.SpecificGravity;
			Size = standard.Size;
			UnitPrice = standard.UnitPrice;
            Remarks = standard.Remarks;
			ImagePath = standard.ImagePath;
            ImageBase64 = standard.ImageBase64;
            m_Diffuse = standard.m_Diffuse;
            m_Specular = standard.m_Specular;
			Information = standard.Information;
			ItemVisibled = standard.ItemVisibled;
            BrandName = standard.BrandName;
        }

        /// <summary>
        /// 各参数の引数を受けて直接に各変数を初期化する。
        /// </summary>
        /// <param name="modelType"></param>
        /// <param name="standardType"></param>
        /// <param name="text"></param>
        /// <param name="size"></param>
        public _2xStandard(ModelType modelType, StandardType standardType, string text, Vector3 size)
        {
            // Only type, text and size are set; the other members keep the language defaults, such
            // as null strings, zero colour and ItemVisibled false, while BrandName keeps its
            // initializer value.
            Type = modelType;
            // StandardType is set before Text here, so localisation uses standardType.
            StandardType = standardType;
            Text = text;
            Size = size;
        }
	}
}
