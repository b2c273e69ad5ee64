/*
 * Serializable snapshots of a cut list, in which each entry is a CutListParts subclass that sets
 * its own PartsType in its constructor so a reader can tell the entry kinds apart. Board entries
 * (CutListPartsBase) hold a list of CutParts, and each CutParts is copied field by field from a
 * control or from another CutParts. OpenTK vectors are not written directly: their vector
 * properties are XmlIgnore'd, and paired string properties store them as comma-separated
 * invariant-culture numbers. Constructors that take controls read their values once, and nothing
 * here keeps the copies in step with the controls afterwards.
 */
namespace caDiy3D
{
    using OpenTK;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Xml.Serialization;

    [Serializable]
    public class CutListParts
    {
        /// <summary>
        /// Protected so each subclass constructor can overwrite the tag after this base constructor
        /// has set the default.
        /// </summary>
        protected CutListPartsType m_PartsType;
        [XmlElement("PartsType")]
        public CutListPartsType PartsType
        {
            get
            {
                return this.m_PartsType;
            }
            set
            {
                this.m_PartsType = value;
            }
        }
        public CutListParts()
        {
            // Runs before every subclass constructor body, so a plain CutListParts and
            // CutListPartsBase end up as the base kind, and the other subclasses replace it.
            this.m_PartsType = CutListPartsType.eCutListPartsTypeBase;
        }
    }

    [Serializable]
    public class CutParts
    {
        /// <summary>
        /// Object is XmlIgnore'd, so after deserialization this stays null and only the copy
        /// constructors fill it.
        /// </summary>
        private _2xObject m_Object = null;
        private int m_CutID;
        private string m_PartsText;
        [XmlIgnore]
        public _2xObject Object
        {
            get
            {
                return m_Object;
            }
            set
            {
                m_Object = value;
            }
        }
        [XmlElement]
        public int CutID
        {
            get { return m_CutID; }
            set { m_CutID = value; }
        }
        [XmlElement]
        public CutListPartsArrangeTB ArrangeTB
        {
            get;
            set;
        }
        [XmlElement]
        public CutListPartsArrangeLR ArrangeLR
        {
            get;
            set;
        }
        [XmlElement]
        public string PartsText
        {
            get { return m_PartsText; }
            set { m_PartsText = value; }
        }
        /// <summary>
        /// True when the part is turned 90° on its board. Files without it load unturned.
        /// </summary>
        [XmlElement]
        public bool Rotated { get; set; }
        [XmlIgnore]
        public Vector2 Location { get; set; }
        /// <summary>
        /// Serialized form of Location; for example, (12.5, 40) is written as "12.5,40" and read
        /// back into the same vector.
        /// </summary>
        [XmlElement("Location")]
        public string LocationStr
        {
            // ToString and float.Parse both use the invariant culture, so the decimal separator is
            // always a dot and never clashes with the comma between fields.
            get { return Location.X.ToString(CultureInfo.InvariantCulture) + "," + Location.Y.ToString(CultureInfo.InvariantCulture); }
            set
            {
                // The setter uses only the first two fields and ignores any more; a value with no
                // comma throws IndexOutOfRangeException on str[1].
                string[] str = value.Split(',');
                Location = new Vector2(float.Parse(str[0], CultureInfo.InvariantCulture), float.Parse(str[1], CultureInfo.InvariantCulture));
            }
        }
        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to create instances while
        /// reading.
        /// </summary>
        public CutParts()
        {
            this.m_Object = null;
        }
        /// <summary>
        /// Snapshot of the control's current state, including CutID, so the part can be saved
        /// without holding the control.
        /// </summary>
        public CutParts(CutPartsControl parts)
        {
            this.m_Object = parts.Object;
            this.m_PartsText = parts.PartsText;
            this.ArrangeTB = parts.ArrangeTB;
            this.ArrangeLR = parts.ArrangeLR;
            this.Rotated = parts.Rotated;
            this.Location = parts.Location;
            this.m_CutID = parts.CutID;
        }
        /// <summary>
        /// Used by the CutListPartsBase copy constructor so that each copied list gets its own
        /// CutParts instances.
        /// </summary>
        public CutParts(CutParts parts)
        {
            this.m_Object = parts.Object;
            this.m_PartsText = parts.PartsText;
            this.ArrangeTB = parts.ArrangeTB;
            this.ArrangeLR = parts.ArrangeLR;
            this.Rotated = parts.Rotated;
            this.Location = parts.Location;
            this.m_CutID = parts.CutID;
        }
    }

    public class CutListPartsSeparator : CutListParts
    {
        private Vector3 m_Size;
        private string m_txtTitle;
        private string m_txtInfo;
        private ModelType m_ModelType;
        [XmlIgnore]
        public Vector3 Size
        {
            get
            {
                return this.m_Size;
            }
            set
            {
                this.m_Size = value;
            }
        }
        [XmlElement("Size")]
        public string SizeStr
        {
            get
            {
                return m_Size.X.ToString(CultureInfo.InvariantCulture) + "," + m_Size.Y.ToString(CultureInfo.InvariantCulture) + "," + m_Size.Z.ToString(CultureInfo.InvariantCulture);
            }
            // Fields are written one at a time, so "1,2" sets X=1 and Y=2 and then throws on
            // str[2], leaving Z unchanged and the size only partly updated.
            set
            {
                string[] str = value.Split(',');
                m_Size.X = float.Parse(str[0], CultureInfo.InvariantCulture);
                m_Size.Y = float.Parse(str[1], CultureInfo.InvariantCulture);
                m_Size.Z = float.Parse(str[2], CultureInfo.InvariantCulture);
            }
        }
        [XmlElement("Title")]
        public string Title
        {
            get
            {
                return m_txtTitle;
            }
            set
            {
                m_txtTitle = value;
            }
        }
        [XmlElement("Info")]
        public string Info
        {
            get
            {
                return m_txtInfo;
            }
            set
            {
                m_txtInfo = value;
            }
        }
        /// <summary>
        /// The element name matches this property's name, so separator entries write "ModleType"
        /// while board entries write "ModelType"; renaming either one changes which saved files
        /// load.
        /// </summary>
        [XmlElement("ModleType")]
        public ModelType ModleType
        {
            get
            {
                return m_ModelType;
            }
            set
            {
                m_ModelType = value;
            }
        }
        public CutListPartsSeparator()
        {
            this.m_PartsType = CutListPartsType.eCutListPartsTypeSeparator;
            this.m_Size = new Vector3();
        }
        /// <summary>
        /// Title and Info are read from the text blocks' Text at construction, so later edits in
        /// those blocks are not seen.
        /// </summary>
        public CutListPartsSeparator(CutBaseSeparator separator)
        {
            this.m_PartsType = CutListPartsType.eCutListPartsTypeSeparator;
            this.m_ModelType = separator.ModelType;
            this.m_Size = separator.Size;
            this.m_txtTitle = separator.textBlockTitle.Text;
            this.m_txtInfo = separator.textBlockInfo.Text;
        }
    }

    public class CutListPartsBase : CutListParts
    {
        private Vector3 m_MaxSize;
        protected float m_UnitPrice;
        private ModelType m_ModelType;
        private string m_PartsName;
        /// <summary>
        /// Written as a &lt;Parts&gt; element that holds one CutParts element per entry, in list
        /// order.
        /// </summary>
        [XmlArray("Parts")]
        [XmlArrayItem(typeof(CutParts))]
        public List<CutParts> m_PartsList { get; set; }
        [XmlIgnore]
        public Vector3 Size
        {
            get
            {
                return this.m_MaxSize;
            }
            set
            {
                this.m_MaxSize = value;
            }
        }
        /// <summary>
        /// Same format as the separator's size; for example, (900, 45, 15) becomes "900,45,15". Too
        /// few fields throw after the earlier components have already been set.
        /// </summary>
        [XmlElement("Size")]
        public string SizeStr
        {
            get
            {
                return m_MaxSize.X.ToString(CultureInfo.InvariantCulture) + "," + m_MaxSize.Y.ToString(CultureInfo.InvariantCulture) + "," + m_MaxSize.Z.ToString(CultureInfo.InvariantCulture);
            }
            set
            {
                string[] str = value.Split(',');
                m_MaxSize.X = float.Parse(str[0], CultureInfo.InvariantCulture);
                m_MaxSize.Y = float.Parse(str[1], CultureInfo.InvariantCulture);
                m_MaxSize.Z = float.Parse(str[2], CultureInfo.InvariantCulture);
            }
        }
        [XmlElement("UnitPrice")]
        public float UnitPrice
        {
            get
            {
                return this.m_UnitPrice;
            }
            set
            {
                this.m_UnitPrice = value;
            }
        }
        [XmlElement("ModelType")]
        public ModelType ModelType
        {
            get
            {
                return this.m_ModelType;
            }
            set
            {
                this.m_ModelType = value;
            }
        }
        [XmlElement("PartsName")]
        public string PartsName
        {
            get { return m_PartsName; }
            set { m_PartsName = value; }
        }
        [XmlElement("Weight")]
        public float Weight { get; set; }
        /// <summary>
        /// Has no Xml attribute, but as a public read/write property XmlSerializer still writes it
        /// under its own name.
        /// </summary>
        public float SpecificGravity { get; set; }
        /// <summary>
        /// Defaults for deserialization: lumber type, zero price, weight and specific gravity, an
        /// empty name, and an empty list that the Parts element then fills.
        /// </summary>
        public CutListPartsBase()
        {
            this.m_PartsType = CutListPartsType.eCutListPartsTypeBase;
            this.m_PartsList = new List<CutParts>();
            this.m_MaxSize = new Vector3();
            this.m_UnitPrice = 0;
            this.m_ModelType = ModelType.eModelTypeLumber;
            this.m_PartsName = "";
            Weight = 0.0f;
            SpecificGravity = 0.0f;
        }
        /// <summary>
        /// Builds one CutParts for each control in PartsList, in the same order, so saved order
        /// follows the control's list.
        /// </summary>
        public CutListPartsBase(CutBaseControl cut_base)
        {
            this.m_PartsType = CutListPartsType.eCutListPartsTypeBase;
            this.m_PartsList = new List<CutParts>();
            this.m_MaxSize = cut_base.Size;
            this.m_UnitPrice = cut_base.UnitPrice;
            this.m_ModelType = cut_base.ModelType;
            this.m_PartsName = cut_base.PartsName;
            Weight = cut_base.Weight;
            SpecificGravity = cut_base.SpecificGravity;
            foreach (CutPartsControl parts in cut_base.PartsList)
            {
                CutParts tmp = new CutParts(parts);
                this.m_PartsList.Add(tmp);
            }
        }
        /// <summary>
        /// Unlike the other constructors, this keeps the source's PartsType instead of forcing the
        /// base kind. It also builds a new list of new CutParts, so changes to the copy's list or
        /// entries do not reach the source.
        /// </summary>
        public CutListPartsBase(CutListPartsBase cut_base)
        {
            this.m_PartsType = cut_base.PartsType;
            this.m_PartsList = new List<CutParts>();
            this.m_MaxSize = cut_base.Size;
            this.m_UnitPrice = cut_base.UnitPrice;
            this.m_ModelType = cut_base.ModelType;
            this.m_PartsName = cut_base.PartsName;
            Weight = cut_base.Weight;
            SpecificGravity = cut_base.SpecificGravity;
            foreach (CutParts parts in cut_base.m_PartsList)
            {
                CutParts tmp = new CutParts(parts);
                this.m_PartsList.Add(tmp);
            }
        }
    }

    public class CutListPartsComment : CutListParts
    {
        private string m_txtComment;
        [XmlElement("Comment")]
        public string Comment
        {
            get
            {
                return m_txtComment;
            }
            set
            {
                m_txtComment = value;
            }
        }
        public CutListPartsComment()
        {
            this.m_PartsType = CutListPartsType.eCutListPartsTypeComment;
        }
        /// <summary>
        /// Takes the comment text as it is at construction; later changes on the control are not
        /// copied.
        /// </summary>
        public CutListPartsComment(CutBaseComment comment)
        {
            this.m_PartsType = CutListPartsType.eCutListPartsTypeComment;
            this.m_txtComment = comment.CommentText;
        }
    }

    /// <summary>
    /// Holds no data beyond its type tag, which its constructor sets.
    /// </summary>
    public class CutListPartsNewPage : CutListParts
    {
        public CutListPartsNewPage()
        {
            this.m_PartsType = CutListPartsType.eCutListPartsTypeNewPage;
        }
    }
}
