/*
 * Builds the entries of a history menu for materials and parts. Each entry is a MenuItem whose
 * header, tooltip and tab-separated key come from a standard shape, a DIY material or an imported
 * part, chosen by Type_History. The subclass constructors set Type_History and the type fields
 * first, then ModelName, the tooltip, the pin state and finally the key through setHistoryKey,
 * because each later step reads the earlier ones. The pin state is held in the visibility of
 * imgPin and of the pin and unpin menu items. Toggling it rewrites the last key field, while
 * ObjectID keeps only the first three fields, so an entry is matched whether or not it is pinned.
 * Context-menu clicks record the chosen action in ClickedItem and raise contextMenuItemClicked.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MaterialDesignThemes.Wpf;

namespace caDiy3D
{
    /// <summary>
    /// 履歴メニュー表示用のアイテムクラウ
    /// </summary>
    public partial class HistoryMatListItems : MenuItem
    {
	    /// <summary>
	    /// Written by the IsPinned setter, but the getter reads imgPin's visibility instead of this
	    /// field.
	    /// </summary>
	    private bool m_ispinned = false;
	    private string m_ModelName;
	    private string m_ImagePath;
        /// <summary>
        /// Last context-menu action; it stays Unpinned until menuItem_Click overwrites it.
        /// </summary>
        private eHistoryMenuItem _clickeditem = eHistoryMenuItem.Unpinned;

        /// <summary>
        /// オブジェクトにユニークなキー
        /// 順番：種族区分、モデル区分、複合形状区分、材質区分、グループ名
        /// </summary>
		public string ModelObjectKey { get; set; }

        /// <summary>
        /// ObjectKeyの生成
        /// </summary>
        public void setObjectID() 
        {
            // There is nothing to update before setHistoryKey has built a key. The constructors
            // set IsPinned before the key exists, so that first call returns here.
            if (string.IsNullOrEmpty(ModelObjectKey)) return;
           
            string strID = ModelObjectKey;

            var strData = ModelObjectKey.Split('\t');

            // Keys from setHistoryKey have four tab-separated fields with the pin flag last, so
            // only that shape gets its last field replaced; any other shape is joined back
            // unchanged. Example: "1\t2\tBoard...\tFalse" becomes "1\t2\tBoard...\tTrue" after
            // pinning.
            if (strData.Length == 4)
            {
                strData[3] = IsPinned.ToString();
            }

            strID = string.Join("\t", strData);
            
            ModelObjectKey = strID;
        }

        /// <summary>
        /// 履歴更新時のチェックやApiデータの省略時に使用
        /// </summary>
        public string ObjectID
        {
            get
            {
                // ModelObjectKey must be set before this is read. Drops the pin flag, so
                // "1\t2\tBoard...\tTrue" yields "1\t2\tBoard...", and the pinned and unpinned
                // forms of one model compare equal. A key with fewer than three fields comes back
                // whole.
                var strData = ModelObjectKey.Split('\t');

                if (strData.Length >= 3)
                {
                    return strData[0] +"\t"+ strData[1] + "\t" + strData[2];
                }

                return ModelObjectKey;
            }  
        }

        /// <summary>
        /// 履歴表示の区分
        /// </summary>
        public HisotoryType Type_History { get; set; }

        /// <summary>
        /// モデルの区分
        /// </summary>
        public ModelListItemType Type { get; set; }

        /// <summary>
        /// 標準部品形状の区分
        /// </summary>
        public StandardType STD_Type { get; set; }

        /// <summary>
        /// モデルタイプ
        /// </summary>
        public ModelType Model_Type { get; set; }

        /// <summary>
        /// ピン止め状態
        /// </summary>
        public bool IsPinned
        {
            get { 
                // Only Visible counts as pinned; the setter's Hidden and the constructor's
                // Collapsed both read as false.
                if (imgPin.Visibility == Visibility.Visible)
                    return true;

                return false;
            }
            set {

                m_ispinned = value;

                // The menu offers only the opposite action: a pinned entry shows Unpin, an
                // unpinned one shows Pin. Hidden keeps the icon's layout space while it is not
                // shown.
                if (value == true)
                {
                    menuItemPinned.Visibility = Visibility.Collapsed;
                    menuItemUnpinned.Visibility = Visibility.Visible;
                    imgPin.Visibility = Visibility.Visible;
                }
                else
                {
                    menuItemUnpinned.Visibility = Visibility.Collapsed;
                    menuItemPinned.Visibility = Visibility.Visible;
                    imgPin.Visibility = Visibility.Hidden;
                }
                // Keeps the pin flag in the key in step with the new state.
                setObjectID();
            }
        }
        
        /// <summary>
        /// ピン止め状態変更可／不可の設定
        /// </summary>
        public bool itemEnabledDisable
        {
            // Write-only; enables or disables the pin, unpin and delete commands together.
            set {
                menuItemPinned.IsEnabled = value;
                menuItemUnpinned.IsEnabled = value;
                menuItemHistoryDelete.IsEnabled = value;
            }
        }

        /// <summary>
        /// コンテキストメニューのクリックイベント
        /// </summary>
        public eHistoryMenuItem ClickedItem
        {
            get
            {
                // Handlers of contextMenuItemClicked read this to learn which command fired.
                return _clickeditem;
            }
        }
        private void menuItem_Click(object sender, RoutedEventArgs e)
        {
            MenuItem mnu = sender as MenuItem;
            if (mnu == null) return;

            bool ispinned = false;

            // The sender is matched by its Name. Any other menu item, such as the delete item,
            // counts as Delete.
            if (mnu.Name == menuItemPinned.Name)
            {
                ispinned = true;
                IsPinned = ispinned;
                _clickeditem = eHistoryMenuItem.Pinned;
            }
            else if (mnu.Name == menuItemUnpinned.Name)
            {
                ispinned = false;
                IsPinned = ispinned;
                _clickeditem = eHistoryMenuItem.Unpinned;

            }
            else
            {
                _clickeditem = eHistoryMenuItem.Delete;
            }
            // Raised after IsPinned and _clickeditem are updated, so handlers see the new state.
            onContextMenuItemClicked(e);
        }
        
        // Event
        public event EventHandler<EventArgs> contextMenuItemClicked;

        /// <summary>
        /// コンテキストメニューのクリックイベント
        /// </summary>
        protected virtual void onContextMenuItemClicked(EventArgs e)
        {
            // Copying the delegate to a local before the null check keeps an unsubscribe between
            // the check and the call from leaving a null handler.
            var handler = contextMenuItemClicked;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// モデル表示名
        /// </summary>
        public string ModelName
        {
            get { return m_ModelName; }
            set {
                m_ModelName = value;

                // Line breaks become spaces so the header stays on one line. CRLF is replaced
                // first, so it turns into one space rather than a stray carriage return plus a
                // space.
                if (!string.IsNullOrEmpty(m_ModelName))
                {
                    m_ModelName = m_ModelName.Replace("\r\n", " ");
                }

                if (!string.IsNullOrEmpty(m_ModelName))
                {
                    m_ModelName = m_ModelName.Replace("\n", " ");
                }

                // Type_History must be assigned before ModelName, as the constructors do; for any
                // other history type the Header is left as it is. Underscores are doubled because
                // a single one in a MenuItem header marks an access key, so "Bolt_M6\r\nlong"
                // becomes the header "Bolt__M6 long" and shows as "Bolt_M6 long".
                switch (Type_History)
                {
                    case HisotoryType.eHistorySTD:
                        this.Header = m_ModelName.Replace("_", "__");

                        break;
                    case HisotoryType.eHistoryDIY:
                        this.Header = m_ModelName.Replace("_", "__");
                        break;
                    case HisotoryType.eHistoryPARTS:
                        this.Header = m_ModelName.Replace("_", "__");
                        break;
                    default:
                        break;
                }
            }
        }
        
        /// <summary>
        /// モデルイメージファイルへのアドレス
        /// </summary>
        public string ImagePath
        {
            get { return m_ImagePath; }
            set { m_ImagePath = value; }
        }

        /// <summary>
        /// 履歴メニュー用ツールチップ
        /// </summary>
        /// <param name="objMat"></param>
        public void setTooTip(object objMat)
        {
            string strDesc = "";
            string strHead = "";

            // objMat must be the type that matches Type_History: _2xStandard, DiyMaterialInfo or
            // _2xObject.
            switch (Type_History)
            {
                case HisotoryType.eHistorySTD:
                    _2xStandard nStd = objMat as _2xStandard;

                    strHead = nStd.Text;

                    // Cylinders are chosen by STD_Type and round boards by the object's own Type.
                    // Both show a diameter from Size.X, with Z as length or thickness; other
                    // shapes show X by Y, with Z as length.
                    if (STD_Type == StandardType.eStandardTypeCylinder)
                    {
                        strDesc += string.Format(Properties.Resources.mainDInfoScrdiameter, _2xMath.f1mm(nStd.Size.X)); //直径{0:F1}mm
                        strDesc += "\r\n";

                        strDesc += string.Format(Properties.Resources.mainDInfoScrlength, _2xMath.f1mm(nStd.Size.Z)); //長さ{0:F1}mm
                    }
                    else if (nStd.
                        Type == ModelType.eModelTypeRoundBoard)
                    {
                        strDesc += string.Format(Properties.Resources.mainDInfoScrdiameter, _2xMath.f1mm(nStd.Size.X)); //直径{0:F1}mm
                        strDesc += "\r\n";

                        strDesc += string.Format(Properties.Resources.mainDInfoScrthikness, _2xMath.f1mm(nStd.Size.Z)); //厚さ{0:F1}mm
                    }
                    else
                    {
                        strDesc += string.Format("{0:F1}mm x {1:F1}mm", _2xMath.f1mm(nStd.Size.X), _2xMath.f1mm(nStd.Size.Y));
                        strDesc += "\r\n";

                        strDesc += string.Format(Properties.Resources.mainDInfoScrlength, _2xMath.f1mm(nStd.Size.Z)); //長さ{0:F1}mm
                    }
                    break;

                case HisotoryType.eHistoryDIY:
                    DiyMaterialInfo nDiy = objMat as DiyMaterialInfo;

                    // DIY sizes are read from a _2xDiyMaterial built from the info, not from the
                    // info itself.
                    strHead = nDiy.Name.Replace('\n',' ').Trim();
                    _2xDiyMaterial nDiyMat = new _2xDiyMaterial(nDiy);
                    strDesc += string.Format("{0:F1}mm x {1:F1}mm", _2xMath.f1mm(nDiyMat.Size.X), _2xMath.f1mm(nDiyMat.Size.Y));

                    strDesc += "\r\n";
                    strDesc += string.Format(Properties.Resources.mainDInfoScrlength, _2xMath.f1mm(nDiyMat.Size.Z)); //長さ{0:F1}mm
                    break;

                case HisotoryType.eHistoryPARTS:

                    _2xObject nParts = objMat as _2xObject;
                    // The header uses the ModelName already set, so ModelName must be assigned
                    // before this call.
                    strHead = m_ModelName;

                    strDesc += string.Format("{0:F1}mm x {1:F1}mm", _2xMath.f1mm(nParts.Size.X), _2xMath.f1mm(nParts.Size.Y));

                    strDesc += "\r\n";
                    strDesc += string.Format(Properties.Resources.mainDInfoScrlength, _2xMath.f1mm(nParts.Size.Z)); //長さ{0:F1}mm

                    break;

                // Unknown history types leave both tooltip texts empty.
                default:
                    
                    break;
            }
            tooltipHeader.Text = strHead;
            tooltipDescription.Text = strDesc;
        }

        /// <summary>
        /// 履歴情報のキー作成
        /// </summary>
        /// <param name="objMat"></param>
        /// <returns></returns>
        public string setHistoryKey(object objMat) 
		{
			// Each case builds four tab-separated fields with the pin flag last, which setObjectID
			// and ObjectID rely on. The third field joins the name and attributes with no
			// separator. The STD key starts with the standard type and then Model_Type; DIY and
			// parts keys start with Model_Type.
			string strHistoryKey = "";

			switch (Type_History)
			{
				case HisotoryType.eHistorySTD:
					_2xStandard nStd = objMat as _2xStandard;
                    
                    strHistoryKey = ((int)nStd.StandardType).ToString() + "\t" + ((int)Model_Type).ToString() + "\t" + nStd.Text.Replace('\n',' ').Trim() + nStd.TextureNo.ToString() + nStd.SpecificGravity.ToString() + nStd.Size.ToString() + nStd.UnitPrice.ToString() + nStd.StrDiffuse + "\t" + IsPinned.ToString();

					break;

				case HisotoryType.eHistoryDIY:

					DiyMaterialInfo nDiy = objMat as DiyMaterialInfo;

					strHistoryKey = ((int)Model_Type).ToString() + "\t" + ((int)nDiy.Type).ToString() + "\t" + ((int)Type).ToString() + nDiy.Group + nDiy.Name.Replace('\n',' ').Trim() + nDiy.SizeStr + nDiy.ColorStr + nDiy.Speculer.ToString() + nDiy.EditStr + nDiy.Weight.ToString() + nDiy.Price.ToString() + "\t" + IsPinned.ToString();

					break;

				case HisotoryType.eHistoryPARTS:

					_2xStandardInportModel nParts = objMat as _2xStandardInportModel;

					strHistoryKey = ((int)Model_Type).ToString() + "\t" + ((int)Type).ToString() + "\t" + nParts.GenreName + nParts.Text.Replace('\n', ' ').Trim() + nParts.TextureNo.ToString() + nParts.SpecificGravity.ToString() + nParts.Size.ToString() + nParts.UnitPrice.ToString() + nParts.StrDiffuse + "\t" + IsPinned.ToString();

					break;

				// For other history types the key stays an empty string and is still stored.
				default:

					break;
			}
            // Stored so setObjectID and ObjectID can work on it; the subclasses also keep the
            // returned value as ObjectKey.
            ModelObjectKey = strHistoryKey;

            return strHistoryKey;
		}

		/// <summary>
		/// コンストラクタ:初期化
		/// </summary>
		public HistoryMatListItems()
		{
			InitializeComponent();
			// Starts with no pin icon, so IsPinned reads false until its setter runs.
			imgPin.Visibility = Visibility.Collapsed;
		}
    }

    /// <summary>
    /// History entry for a standard shape, keeping its key and a _2xStandard built from the source.
    /// </summary>
    public class HistoryMatListItem_STD : HistoryMatListItems
    {
        private string m_objKey;

		public string ObjectKey { get { return m_objKey; } }

		private _2xStandard m_standard;

        public _2xStandard Standard_object
        {
			get { return m_standard; }
			set { m_standard = value; }
        }
		

        public HistoryMatListItem_STD(_2xStandard standard, bool _ispinned = false)
            : base()
        {
            InitializeComponent();
            Type_History = HisotoryType.eHistorySTD;
            Model_Type = standard.Type;
            STD_Type = standard.StandardType;
            ModelName = standard.Text;
            ImagePath = standard.ImagePath;
            setTooTip(standard);
            // The pin state is set before the key so setHistoryKey writes the right flag;
            // setObjectID returns early here because no key exists yet.
            IsPinned = _ispinned;

            m_objKey = setHistoryKey(standard);

            // Built with the _2xStandard constructor that takes the source shape.
            Standard_object = new _2xStandard(standard);

        }
    }

    /// <summary>
    /// History entry for a DIY material, keeping a DiyMaterialInfo built from the source and the
    /// index from the list item.
    /// </summary>
    public class HistoryMatListItem_DiyMat : HistoryMatListItems
    {
        private string m_objKey;
		public string ObjectKey { get { return m_objKey; } }

        private DiyMaterialInfo m_diy_mat_info;
		public DiyMaterialInfo DiyMatInfo
        {
			get { return m_diy_mat_info; }
			set { m_diy_mat_info = value; }
        }

		public int DiyMatInfoIndex { get; set; }

        public HistoryMatListItem_DiyMat(ModelListItem_DiyMat itemPoly, DiyMaterialInfo _diyMatInfo, bool _ispinned = false)
            : base()
        {
            InitializeComponent();
            Type_History = HisotoryType.eHistoryDIY;
            DiyMatInfoIndex = itemPoly.DiyMatInfoIndex;
            DiyMatInfo = new DiyMaterialInfo(_diyMatInfo);
            //常設部品の場合はメーカー情報を新規にコピーする
            if (_diyMatInfo.Type >= DiyMaterialType.eDiyMaterialTypeStandardCustom
                && _diyMatInfo.Type <= DiyMaterialType.eDiyMaterialTypeStandardTop100)
            {
                // Applies to types whose numeric value lies between StandardCustom and
                // StandardTop100 inclusive.
                DiyMatInfo.MakerName = _diyMatInfo.MakerName;
                DiyMatInfo.URL = _diyMatInfo.URL;
            }
            Type = itemPoly.Type;
            Model_Type = ModelType.eModelTypeDiyMaterial;
            ModelName = itemPoly.ModelName;
            ImagePath = itemPoly.ImagePath;
            // The tooltip and key are taken from the passed _diyMatInfo, not from the DiyMatInfo
            // built above.
            setTooTip(_diyMatInfo);
            IsPinned = _ispinned;
            m_objKey = setHistoryKey(_diyMatInfo);
        }
    }

	/// <summary>
	/// History entry for an imported part, keeping the part model and, when present, its import
	/// object.
	/// </summary>
	public class HistoryMatListItem_Polygon : HistoryMatListItems
	{
		private string m_objKey;
		public string ObjectKey { get { return m_objKey; } }

		private _2xBoolean m_ImportPartObject;
		public _2xBoolean ImportPartObject
		{
			get { return m_ImportPartObject; }
			set { m_ImportPartObject = value; }
		}

		private _2xStandardInportModel m_PartsModel;
		public _2xStandardInportModel PartsModel
		{
			get { return m_PartsModel; }
			set { m_PartsModel = value; }

		}

		public HistoryMatListItem_Polygon(ModelListItem_Polygon item, _2xObject TmpObject, bool _ispinned = false)
			: base()
		{
			InitializeComponent();
			Type_History = HisotoryType.eHistoryPARTS;
			Type = item.Type;
			Model_Type = item.Property.Type;
			// ImportPartObject stays null when the list item has none.
			if (item.InportPartObject != null)
			{
				ImportPartObject = new _2xBoolean(item.InportPartObject);
			}
			PartsModel = new _2xStandardInportModel(item.Property);

			ModelName = item.ModelName;
			ImagePath = item.ImagePath;
			// TmpObject supplies the sizes for the tooltip, while the key is built from
			// item.Property.
			setTooTip(TmpObject);
			IsPinned = _ispinned;
			m_objKey = setHistoryKey(item.Property);
		}
		/// <summary>
		/// Same setup as the other constructor, but with no size object setTooTip is never called,
		/// so the tooltip texts stay as the layout leaves them.
		/// </summary>
		public HistoryMatListItem_Polygon(ModelListItem_Polygon item, bool _ispinned = false)

			: base()
		{
			InitializeComponent();
			Type_History = HisotoryType.eHistoryPARTS;
			Type = item.Type;
			Model_Type = item.Property.Type;
			if (item.InportPartObject != null)
			{
				ImportPartObject = new _2xBoolean(item.InportPartObject);
			}
			PartsModel = new _2xStandardInportModel(item.Property);

			ModelName = item.ModelName;
			ImagePath = item.ImagePath;
			IsPinned = _ispinned;
			m_objKey = setHistoryKey(item.Property);
		}
	}
}
