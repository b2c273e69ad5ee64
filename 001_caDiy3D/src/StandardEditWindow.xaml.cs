/*
 * Dialog logic for entering or editing a material, either a _2xStandard on the type tab or the
 * size tab, or a DiyMaterialInfo on one of ten shape tabs; the constructor used decides which tab
 * is selected and filled. While the dialog is open, the control and slider handlers write size,
 * texture, colour and opacity changes straight into the private baseStandard copy. They then raise
 * events such as StandardTypeChanged or StandardTextNumChanged so a subscriber can show a preview.
 * On the DiyMaterialInfo tabs the handlers only raise events, and the owner reads the values back
 * through the DiyMat* properties, each of which picks the text box of the selected tab. On OK the
 * active tab's input is validated, the displayed weight is turned back into a specific gravity,
 * and OKButtonClicked is raised; unless a handler cleared EventResult, the dialog then closes with
 * DialogResult true. Sizes are shown as the stored value times 1000 and stored as the entered
 * value divided by 1000.
 */
using MahApps.Metro.Controls;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using OpenTK.Graphics;
using OpenTK;
using caDiy3D.Properties;

namespace caDiy3D
{
	/// <summary>
	/// StandardEditWindow.xaml の相互作用ロジック
	/// </summary>
	public partial class StandardEditWindow : MetroWindow
	{
		/// <summary>
		/// 規格の形状区分(ModelType の木材～円盤材)。角形3種は幅×厚み×長さ、それ以外は円形で重さを計算する
		/// </summary>
		private static class defineStandard
		{
			/// <summary>
			/// Each alias names a ModelType member. The three rectangular ones select the
			/// box-volume weight formula, and eStandardTypeRoundBoard is tested only in
			/// TextNum_TextChanged.
			/// </summary>
			public const ModelType eStandardTypeH = ModelType.eModelTypeLumber;
			public const ModelType eStandardTypeL = ModelType.eModelTypePineBoard;
			public const ModelType eStandardTypeRectTube = ModelType.eModelTypePlyWood;
			public const ModelType eStandardTypeRoundBoard = ModelType.eModelTypeRoundBoard;
		}
		/// <summary>
		/// Standardを格納するプロパティ
		/// </summary>
		private _2xStandard baseStandard;
		/// <summary>
		/// 標準材属性モード
		/// </summary>
		private StandardEditMode m_EditMode;
		/// <summary>
		/// 金網材のピッチの最小値
		/// </summary>
		private float m_PitchMin;
		/// <summary>
		/// 金網材のピッチの名称
		/// </summary>
		private string m_PitchName;
		/// <summary>
		/// 金網材のピッチと線径の比の最小値
		/// </summary>
		private float m_PitchRatioMin;
		/// <summary>
		/// 標準材色コンボボックスの選択状態
		/// </summary>
		private StandadColor_ComboBox m_StandardColor_CmbBox;
		/// <summary>
		/// Exposes the working copy that the handlers modify. It is null when the dialog was opened
		/// for a DiyMaterialInfo or with the parameterless constructor, and the setter replaces it
		/// without refreshing any control.
		/// </summary>
		public _2xStandard Standard
		{
			get
			{
				return baseStandard;
			}
			set
			{
				baseStandard = value;
			}
		}
		/// <summary>
		/// 標準材の透明度を取得するプロパティ
		/// </summary>
		public int StandardOpacity
		{
			get
			{
				// Only the type tab has this slider, so on any other tab the result is 0 rather
				// than the slider position.
				if (tabItemEditType.IsSelected)
					return (int)sliderStandardOpacity.Value;
				return 0;
			}
		}
	   
		/// <summary>
		/// 標準材の名称プロパティ
		/// </summary>
		public string StandardName
		{
			get
			{
				return textStandardTypeName.Text;
			}
		}

		/// <summary>
		/// 標準材のブランド名称プロパティ
		/// </summary>
		public string BrandName
		{
			get
			{
				return textBoxBrandName.Text;
			}
		}
		/// <summary>
		/// 標準材編集時の処理結果を格納するプロパティ
		/// </summary>
		public bool EventResult
		{
			// OKButtton_Clicked reads this right after OKButtonClicked fires, and a handler sets
			// false to keep the dialog open. The field starts true and is not reset between
			// clicks, so it keeps whatever value was set last.
			set
			{
				eventResult = value;
			}
		}
		/// <summary>
		/// 金網材の名称プロパティ
		/// </summary>
		public string WireMeshName
		{
			get
			{
				return textWireMeshName.Text;
			}
		}
		/// <summary>
		/// オリジナル材の名称プロパティ
		/// </summary>
		public string DiyMatName
		{
			get
			{
				return textDiyMatName.Text;
			}
		}
		/// <summary>
		/// オリジナル材の長さプロパティ
		/// </summary>
		public float DiyMatLength
		{
			get
			{
				// Picks the length box of the selected tab; if several tests were true, the last
				// one would win. The result is 1.0 when no listed tab is selected or the text is
				// not a float, so an empty box gives 1.0, not 0.
				float v = 0.0f;
				TextBox tb_length = null;

				if (tabItemEditWireMesh.IsSelected)
					tb_length = textboxLengthWireMesh;
				if (tabItemEditWaveBoad.IsSelected)
					tb_length = textboxLengthWaveBoard;
				if (tabItemEditLAngle.IsSelected)
					tb_length = textboxLengthLAngle;
				if (tabItemEditFlatbar.IsSelected)
					tb_length = textboxLengthFlatBar;
				if (tabItemEditPipe.IsSelected)
					tb_length = textboxLengthPipe;
				if (tabItemEditChannel.IsSelected)
					tb_length = textboxLengthChannel;
				if (tabItemEditHtype.IsSelected)
					tb_length = textboxLengthHType;
				if (tabItemEditCtype.IsSelected)
					tb_length = textboxLengthCType;
				if (tabItemEditTtype.IsSelected)
					tb_length = textboxLengthTType;
				if (tabItemEditTubeType.IsSelected)
					tb_length = textboxLengthTubeType;

				if (tb_length == null)
					return 1.0F;
				if (!float.TryParse(tb_length.Text, out v))
					return 1.0F;
				return v;
			}
		}
		/// <summary>
		/// オリジナル材の幅プロパティ
		/// </summary>
		public float DiyMatWidth
		{
			get
			{
				float v = 0.0f;
				TextBox tb_width = null;

				if (tabItemEditWireMesh.IsSelected)
					tb_width = textboxWidthWireMesh;
				if (tabItemEditWaveBoad.IsSelected)
					tb_width = textboxWidthWaveBoard;
				if (tabItemEditLAngle.IsSelected)
					tb_width = textboxAngleW;
				if (tabItemEditFlatbar.IsSelected)
					tb_width = textboxFlatbarW;
				if (tabItemEditPipe.IsSelected)
					tb_width = textboxPipeW;
				if (tabItemEditChannel.IsSelected)
					tb_width = textboxChannelW;
				if (tabItemEditHtype.IsSelected)
					tb_width = textboxHtype_W;
				if (tabItemEditCtype.IsSelected)
					tb_width = textboxCtype_W;
				if (tabItemEditTtype.IsSelected)
					tb_width = textboxTtype_W;
				// The tube tab has a single R box, which serves here as the width and below as the
				// height as well.
				if (tabItemEditTubeType.IsSelected)
					tb_width = textboxTubetype_R;

				if (tb_width == null)
					return 1.0F;
				if (!float.TryParse(tb_width.Text, out v))
					return 1.0F;
				return v;
			}
		}
		/// <summary>
		/// オリジナル材の高さプロパティ
		/// </summary>
		public float DiyMatHeight
		{
			get
			{
				float v = 0.0f;
				TextBox tb_height = null;

				if (tabItemEditLAngle.IsSelected)
					tb_height = textboxAngleH;
				// The flat bar has no height box, so its thickness box is returned here, the same
				// box DiyMatTickness uses.
				if (tabItemEditFlatbar.IsSelected)
					tb_height = textboxFlatbarT;
				if (tabItemEditPipe.IsSelected)
					tb_height = textboxPipeH;
				if (tabItemEditChannel.IsSelected)
					tb_height = textboxChannelH;
				if (tabItemEditHtype.IsSelected)
					tb_height = textboxHtype_H;
				if (tabItemEditCtype.IsSelected)
					tb_height = textboxCtype_H;
				if (tabItemEditTtype.IsSelected)
					tb_height = textboxTtype_H;
				if (tabItemEditTubeType.IsSelected)
					tb_height = textboxTubetype_R;

				if (tb_height == null)
					return 1.0f;
				if (!float.TryParse(tb_height.Text, out v))
					return 1.0f;
				return v;
			}
		}
		/// <summary>
		/// オリジナル材の厚さプロパティ
		/// </summary>
		public float DiyMatTickness
		{
			get
			{
				float v = 0.0f;
				TextBox tb_thickness = null;

				if (tabItemEditLAngle.IsSelected)
					tb_thickness = textboxAngleT;
				if (tabItemEditFlatbar.IsSelected)
					tb_thickness = textboxFlatbarT;
				if (tabItemEditPipe.IsSelected)
					tb_thickness = textboxPipeT;
				if (tabItemEditChannel.IsSelected)
					tb_thickness = textboxChannelT;
				if (tabItemEditHtype.IsSelected)
					tb_thickness = textboxHtype_T;
				if (tabItemEditCtype.IsSelected)
					tb_thickness = textboxCtype_T;
				if (tabItemEditTtype.IsSelected)
					tb_thickness = textboxTtype_T;
				if (tabItemEditTubeType.IsSelected)
					tb_thickness = textboxTubetype_T;

				if (tb_thickness == null)
					return 1.0f;
				if (!float.TryParse(tb_thickness.Text, out v))
					return 1.0f;
				return v;
			}
		}
		/// <summary>
		/// オリジナル材の重量プロパティ
		/// </summary>
		public float DiyMatWeight
		{
			get
			{
				float v = 0.0f;
				TextBox tb_weight = null;

				if (tabItemEditWireMesh.IsSelected)
					tb_weight = textboxWeightWireMesh;
				if (tabItemEditWaveBoad.IsSelected)
					tb_weight = textboxWeightWaveBoard;
				// Only the wire mesh and wave board tabs have a weight box. On the other tabs the
				// getter gives 1.0 and the setter does nothing.
				if (tb_weight == null)
					return 1.0F;
				if (!float.TryParse(tb_weight.Text, out v))
					return 1.0F;
				return v;
			}
			set
			{
				TextBox tb_weight = null;
				// The value is truncated toward zero, and a result of 0 is shown as 1: 0.7 becomes
				// "1", 12.9 becomes "12" and -3.2 becomes "-3".
				int v = (int)value;
				if (v == 0)
					v = 1;
				if (tabItemEditWireMesh.IsSelected)
					tb_weight = textboxWeightWireMesh;
				if (tabItemEditWaveBoad.IsSelected)
					tb_weight = textboxWeightWaveBoard;

				if (tb_weight != null)
					tb_weight.Text = v.ToString();
			}
		}
		/// <summary>
		/// オリジナル材の単価プロパティ
		/// </summary>
		public float DiyMatPrice
		{
			get
			{
				float v = 0.0f;
				TextBox tb_price = null;

				if (tabItemEditWireMesh.IsSelected)
					tb_price = textboxPriceWireMesh;
				if (tabItemEditWaveBoad.IsSelected)
					tb_price = textboxPriceWaveBoard;
				if (tabItemEditLAngle.IsSelected)
					tb_price = textboxPriceLAngle;
				if (tabItemEditFlatbar.IsSelected)
					tb_price = textboxPriceFlatBar;
				if (tabItemEditPipe.IsSelected)
					tb_price = textboxPricePipe;
				if (tabItemEditChannel.IsSelected)
					tb_price = textboxPriceChannel;
				if (tabItemEditHtype.IsSelected)
					tb_price = textboxPriceHType;
				if (tabItemEditCtype.IsSelected)
					tb_price = textboxPriceCType;
				if (tabItemEditTtype.IsSelected)
					tb_price = textboxPriceTType;
				if (tabItemEditTubeType.IsSelected)
					tb_price = textboxPriceTubeType;

				if (tb_price == null)
					return 1.0F;
				if (!float.TryParse(tb_price.Text, out v))
					return 1.0F;
				return v;
			}
			set
			{
				TextBox tb_price = null;
				// Same truncation as the weight setter: 2599.9 is written as "2599", and anything
				// strictly between -1 and 1 is written as "1".
				int v = (int)value;
				if (v == 0)
					v = 1;
				if (tabItemEditWireMesh.IsSelected)
					tb_price = textboxPriceWireMesh;
				if (tabItemEditWaveBoad.IsSelected)
					tb_price = textboxPriceWaveBoard;
				if (tabItemEditLAngle.IsSelected)
					tb_price = textboxPriceLAngle;
				if (tabItemEditFlatbar.IsSelected)
					tb_price = textboxPriceFlatBar;
				if (tabItemEditPipe.IsSelected)
					tb_price = textboxPricePipe;
				if (tabItemEditChannel.IsSelected)
					tb_price = textboxPriceChannel;
				if (tabItemEditHtype.IsSelected)
					tb_price = textboxPriceHType;
				if (tabItemEditCtype.IsSelected)
					tb_price = textboxPriceCType;
				if (tabItemEditTtype.IsSelected)
					tb_price = textboxPriceTType;
				if (tabItemEditTubeType.IsSelected)
					tb_price = textboxPriceTubeType;

				if (tb_price != null)
					tb_price.Text = v.ToString();
			}
		}
		/// <summary>
		/// オリジナル材の備考プロパティ
		/// </summary>
		public string DiyMatRemarks
		{
			get
			{
				TextBox tb_remarks = null;

				if (tabItemEditWireMesh.IsSelected)
					tb_remarks = textBoxRemarksWireMesh;
				if (tabItemEditWaveBoad.IsSelected)
					tb_remarks = textBoxRemarksWaveBoard;
				if (tabItemEditLAngle.IsSelected)
					tb_remarks = textBoxRemarksLAngle;
				if (tabItemEditFlatbar.IsSelected)
					tb_remarks = textBoxRemarksFlatBar;
				if (tabItemEditPipe.IsSelected)
					tb_remarks = textBoxRemarksPipe;
				if (tabItemEditChannel.IsSelected)
					tb_remarks = textBoxRemarksChannel;
				if (tabItemEditHtype.IsSelected)
					tb_remarks = textBoxRemarksHType;
				if (tabItemEditCtype.IsSelected)
					tb_remarks = textBoxRemarksCType;
				if (tabItemEditTtype.IsSelected)
					tb_remarks = textBoxRemarksTType;
				if (tabItemEditTubeType.IsSelected)
					tb_remarks = textBoxRemarksTubeType;

				// Returns an empty string, not null, when no listed tab is selected; in that case
				// the setter writes nothing.
				if (tb_remarks == null)
					return "";
				return tb_remarks.Text;
			}
			set
			{
				TextBox tb_remarks = null;
				String v = value;

				if (tabItemEditWireMesh.IsSelected)
					tb_remarks = textBoxRemarksWireMesh;
				if (tabItemEditWaveBoad.IsSelected)
					tb_remarks = textBoxRemarksWaveBoard;
				if (tabItemEditLAngle.IsSelected)
					tb_remarks = textBoxRemarksLAngle;
				if (tabItemEditFlatbar.IsSelected)
					tb_remarks = textBoxRemarksFlatBar;
				if (tabItemEditPipe.IsSelected)
					tb_remarks = textBoxRemarksPipe;
				if (tabItemEditChannel.IsSelected)
					tb_remarks = textBoxRemarksChannel;
				if (tabItemEditHtype.IsSelected)
					tb_remarks = textBoxRemarksHType;
				if (tabItemEditCtype.IsSelected)
					tb_remarks = textBoxRemarksCType;
				if (tabItemEditTtype.IsSelected)
					tb_remarks = textBoxRemarksTType;
				if (tabItemEditTubeType.IsSelected)
					tb_remarks = textBoxRemarksTubeType;

				if (tb_remarks != null)
					tb_remarks.Text = v;
			}
		}
		/// <summary>
		/// オリジナル材の色プロパティ
		/// </summary>
		public System.Windows.Media.Color DiyMatColor
		{
			get
			{
				// Only the wire mesh and wave board tabs have a colour button, so on other tabs a
				// default-constructed Color is returned. The brush's alpha is copied as it is,
				// while the wave board's transparency comes separately from DiyMatOpacity.
				System.Windows.Media.SolidColorBrush solidColorBrush = null;
				Color cl;
				cl = new Color();

				if (tabItemEditWireMesh.IsSelected)
					solidColorBrush = ButtonWireMeshColor.Background as System.Windows.Media.SolidColorBrush;
				if (tabItemEditWaveBoad.IsSelected)
					solidColorBrush = ButtonDiyMatColor.Background as System.Windows.Media.SolidColorBrush;
				if (solidColorBrush == null)
					return cl;

				Color solidColor = solidColorBrush.Color;
				cl = Color.FromArgb(solidColor.A, solidColor.R, solidColor.G, solidColor.B);
				return cl;
			}
		}
		/// <summary>
		/// オリジナル材の透明度プロパティ
		/// </summary>
		public int DiyMatOpacity
		{
			get
			{
				// The slider holds transparency as a percentage, where 0 is opaque, matching
				// SetInfoDiyMaterial, which fills it with 100 minus alpha times 100. Tabs other
				// than the wave board give 0.
				if (tabItemEditWaveBoad.IsSelected)
					return (int)sliderDiyMatOpacity.Value;
				return 0;
			}
		}
		/// <summary>
		/// オリジナル材の光沢度プロパティ
		/// </summary>
		public int DiyMatSpecular
		{
			get
			{
				// Specular is held as a percentage, filled from Speculer times 100; tabs other
				// than the wave board give 0.
				if (tabItemEditWaveBoad.IsSelected)
					return (int)sliderDiyMatSpecular.Value;
				return 0;
			}
		}
		//金網材の線径
		public float DiyMatWireSize
		{
			get
			{
				// Read from the wire mesh box whichever tab is selected; text that does not parse
				// gives 1.0. DiyMatWirePitch below works the same way on the pitch box.
				float v = 1.0F;
				if (!float.TryParse(textboxWireMeshD.Text, out v))
					return 1.0F;
				return v;
			}
		}
		//金網材のピッチ
		public float DiyMatWirePitch
		{
			get
			{
				float v = 1.0F;
				if (!float.TryParse(textboxWireMeshP.Text, out v))
					return 1.0F;
				return v;
			}
		}

		/// <summary>
		/// コンボボックスに表示するジャンルのヘッダー部を提供します
		/// </summary>
		/// <param name="tree">ヘッダー部を提供するツリービュー</param>
		public void SetGenre(System.Windows.Controls.TreeView tree)
		{
			// The list is rebuilt on each call, and clearing it while an item is selected raises
			// comboStandardTypeName_SelectionChanged with no selection. The foreach casts every
			// item to TreeViewItem, only items whose Parent is not a TreeViewItem are added, and
			// each Header is cast to String, so a header of another type throws
			// InvalidCastException.
			this.comboStandardTypeName.Items.Clear();
			foreach (TreeViewItem node in tree.Items)
			{
				if (!(node.Parent is TreeViewItem))
				{
					comboStandardTypeName.Items.Add((String)node.Header);
				}
			}
		}

         /// <summary>
         /// Raised after the standard input passes validation and baseStandard has been updated; a
         /// handler can set EventResult to false to keep the dialog open.
         /// </summary>
         public event EventHandler<EventArgs> OKButtonClicked;

		protected virtual void OnOKButtonClicked(EventArgs e)
		{
			// The delegate is copied to a local first so that a handler removed between the null
			// check and the call cannot cause a NullReferenceException; the other On* methods
			// below use the same pattern.
			var handler = OKButtonClicked;
			if (handler != null)
			{
				handler(this, e);
			}
		}
        /// <summary>
        /// Raised by the continue button after validation and the baseStandard update; the dialog
        /// stays open so another entry can follow.
        /// </summary>
        public event EventHandler<EventArgs> OKContinueButttonClicked;

		protected virtual void OnOKContinueButttonClicked(EventArgs e)
		{
			var handler = OKContinueButttonClicked;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		/// <summary>
		/// Raised after the genre combo's selection has been copied into textStandardTypeName.
		/// </summary>
		public event EventHandler<EventArgs> ComboStdGenreSelectionChanged;

		protected virtual void OnComboStdGenreSelectionChanged(EventArgs e)
		{
			var handler = ComboStdGenreSelectionChanged;
			if (handler != null)
			{
				handler(this, e);
			}
		}
		/// <summary>
		/// Raised when the texture or colour of baseStandard changes, so a listener can redraw with
		/// the new material.
		/// </summary>
		public event EventHandler<EventArgs> StandardTypeChanged;

		protected virtual void OnStandardTypeChanged(EventArgs e)
		{
			var handler = StandardTypeChanged;
			if (handler != null)
			{
				handler(this, e);
			}
		}
		/// <summary>
		/// Raised after a valid size edit has updated baseStandard.Size and the weight box.
		/// </summary>
		public event EventHandler<EventArgs> StandardTextNumChanged;

		protected virtual void OnStandardTextNumChanged(EventArgs e)
		{
			var handler = StandardTextNumChanged;
			if (handler != null)
			{
				handler(this, e);
			}
		}
		/// <summary>
		/// Raised for any non-negative numeric edit in a DiyMaterialInfo box; listeners read the
		/// values back through the DiyMat* properties.
		/// </summary>
		public event EventHandler<EventArgs> DiyMatCustom_TextChanged;

		protected virtual void OnDiyMatCustom_TextChanged(EventArgs e)
		{
			var handler = DiyMatCustom_TextChanged;
			if (handler != null)
			{
				handler(this, e);
			}
		}
		/// <summary>
		/// Raised after the type tab's opacity slider has written a new alpha into baseStandard.
		/// </summary>
		public event EventHandler<EventArgs> StandardMaterialChanged;

		protected virtual void OnStandardMaterialChanged(EventArgs e)
		{
			var handler = StandardMaterialChanged;
			if (handler != null)
			{
				handler(this, e);
			}
		}
		/// <summary>
		/// Raised when the DiyMaterialInfo colour button or either of its sliders changes.
		/// </summary>
		public event EventHandler<EventArgs> DiyMatCustom_MaterialChanged;

		protected virtual void OnDiyMatCustom_MaterialChanged(EventArgs e)
		{
			var handler = DiyMatCustom_MaterialChanged;
			if (handler != null)
			{
				handler(this, e);
			}
		}
		/// <summary>
		/// 標準材編集時の処理結果
		/// </summary>
		private bool eventResult = true;

		/// <summary>
		/// With this constructor baseStandard stays null, so the handlers that edit it return early
		/// until Standard is set.
		/// </summary>
		public StandardEditWindow()
		{
			InitializeComponent();
			baseStandard = null;
		}
		/// <summary>
		/// 標準材編集時の初期化処理
		/// </summary>
		/// <param name="standard">標準材情報</param>
		/// <param name="mode">標準材属性モード</param>
		public StandardEditWindow(_2xStandard standard, StandardEditMode mode)
		{
			InitializeComponent();
			// The controls are filled before baseStandard is assigned. The selection and text
			// handlers fired by this filling therefore see null and return early, so they neither
			// overwrite the copy with half-filled values nor raise preview events.
			SetInfoNormalMaterial(standard, mode);
			baseStandard = new _2xStandard(standard);
			// The mode is kept so that SetStandardInfo can refill the window later in the same
			// mode.
			m_EditMode = mode;
		}
		/// <summary>
		/// オリジナル材編集時の初期化処理
		/// </summary>
		/// <param name="info">オリジナル材情報</param>
		/// <param name="mode">標準材属性モード</param>
		public StandardEditWindow(DiyMaterialInfo info, StandardEditMode mode)
		{
			InitializeComponent();
			baseStandard = null;
			// The continue button belongs to the standard flow, so it is hidden for
			// DiyMaterialInfo editing.
			ButtonOkContinue.Visibility = System.Windows.Visibility.Hidden;
			SetInfoDiyMaterial(info, mode);
			m_EditMode = mode;
		}
		/// <summary>
		/// ウィンドウに標準材情報を設定します
		/// </summary>
		/// <param name="standard">標準材情報</param>
		public void SetStandardInfo(_2xStandard standard)
		{
			// Unlike in the constructor, baseStandard still holds the previous copy while the
			// controls are refilled. Handlers triggered by the refill therefore act on that
			// previous copy before it is replaced by a new _2xStandard built from standard.
			SetInfoNormalMaterial(standard, m_EditMode);
			baseStandard = new _2xStandard(standard);
		}

		/// <summary>
		/// ウィンドウに標準材情報を設定します
		/// </summary>
		/// <param name="standard">標準材情報</param>
		/// <param name="mode">標準材属性モード</param>
		private void SetInfoNormalMaterial(_2xStandard standard, StandardEditMode mode)
		{
			// App supplies curCulture, which decides how the title and the update word are joined.
			App app = System.Windows.Application.Current as App;

			switch (mode)
			{
				case StandardEditMode.stdEditModeTypeNew:
				case StandardEditMode.stdEditModeTypeEdit:
					// Both type modes use the type tab, and the continue button is hidden in both.
					tabItemEditType.IsSelected = true;
					ButtonOkContinue.Visibility = System.Windows.Visibility.Hidden;
					Title = caDiy3D.Properties.Resources.mainMenuaddObjEditStdtxtMatKind;
					if (mode == StandardEditMode.stdEditModeTypeEdit)
					{
                        // Outside the Japanese culture the update word goes in front with a
                        // hyphen; in Japanese it is appended directly.
                        if (!app.curCulture.Equals(CultureResources.JapanCulture))
                        {
                            Title = caDiy3D.Properties.Resources.StandardEditWindow_Upd + "-" + caDiy3D.Properties.Resources.mainMenuaddObjEditStdtxtMatKind;
                        }
                        else
                        {
                            Title = caDiy3D.Properties.Resources.mainMenuaddObjEditStdtxtMatKind + caDiy3D.Properties.Resources.StandardEditWindow_Upd;
                        }
					}
					if (mode == StandardEditMode.stdEditModeTypeEdit)
					{
						textStandardTypeName.Text = standard.Text;
						// TextureNo is used directly as an index into cmbStandardTexture's items.
						cmbStandardTexture.SelectedIndex = standard.TextureNo;
						textBoxInfo.Text = standard.Information;
						textBoxBrandName.Text = standard.BrandName;
						// The colour match ignores alpha. Alpha goes to the opacity slider as a
						// transparency percentage instead, so alpha 0.75 gives 100 - 75 = 25.
						SelectCmbStandardColorItem(standard.Diffuse);
						sliderStandardOpacity.Value = Math.Round(100.0 - standard.Diffuse.A * 100.0);
					}
					else
					{
						// A new type starts with texture 0, the default colour and full opacity.
						cmbStandardTexture.SelectedIndex = 0;
						cmbStandardColor.SelectedIndex = (int)StandadColor_ComboBox.DefaultColor;
						sliderStandardOpacity.Value = 0;
					}
					break;
				case StandardEditMode.stdEditModeStandardNew:
				case StandardEditMode.stdEditModeStandardEdit:
					tabItemEditStandard.IsSelected = true;
					Title = caDiy3D.Properties.Resources.mainMenuaddObjEditStdgroupBoxMaterialStandardHeader;
					if (mode == StandardEditMode.stdEditModeStandardEdit)
					{
                        if (!app.curCulture.Equals(CultureResources.JapanCulture))
                        {
                            Title = caDiy3D.Properties.Resources.StandardEditWindow_Upd + "-" + caDiy3D.Properties.Resources.mainMenuaddObjEditStdgroupBoxMaterialStandardHeader;
                        }
                        else
                        {
                            Title = caDiy3D.Properties.Resources.mainMenuaddObjEditStdgroupBoxMaterialStandardHeader + caDiy3D.Properties.Resources.StandardEditWindow_Upd;
                        }
					}
					// Both standard modes fill every field from standard, so a new entry starts
					// from the passed values. Size.Y is shown as thickness, Size.X as width and
					// Size.Z as length, each times 1000 and rounded to three decimals, so Size.Y
					// 0.089 shows as 89.
					comboStandardTypeName.SelectedItem = standard.Text;
					textStandardThickness.Text = Math.Round(standard.Size.Y * 1000, 3).ToString();
					textStandardWidth.Text = Math.Round(standard.Size.X * 1000, 3).ToString();
					textStandardLength.Text = Math.Round(standard.Size.Z * 1000, 3).ToString();
					textStandardUnitPrice.Text = standard.UnitPrice.ToString();
					textBoxRemarksStandard.Text = standard.Remarks;
					textBoxBrandName.Text = standard.BrandName;
					if (mode == StandardEditMode.stdEditModeStandardEdit)
					{
						// When editing, the genre is fixed; only new entries can pick another
						// genre and use the continue button.
						comboStandardTypeName.IsEnabled = false;
						ButtonOkContinue.Visibility = System.Windows.Visibility.Hidden;
					}
					else
						ButtonOkContinue.Visibility = System.Windows.Visibility.Visible;

					// The weight box shows volume times specific gravity. For rectangular types,
					// 0.038 x 0.089 x 1.82 = 0.00615524, times 1000000 is 6155.24, and times 0.5
					// rounds to 3078. Other types use a circle of diameter X: diameter 0.1 and Z
					// 1.0 give 7853.98, which times 0.5 rounds to 3927.
					if ((standard.Type == defineStandard.eStandardTypeH) ||
						(standard.Type == defineStandard.eStandardTypeL) ||
						(standard.Type == defineStandard.eStandardTypeRectTube)
						)
						textStandardWeight.Text = Math.Round(standard.Size.X * standard.Size.Y * standard.Size.Z * 1000000 * standard.SpecificGravity).ToString();
					else
						textStandardWeight.Text = Math.Round(Math.Pow((standard.Size.X / 2.0f), 2) * Math.PI * standard.Size.Z * 1000000 * standard.SpecificGravity).ToString();


					// Round standards reuse the thickness box for the diameter and hide the width
					// panel. CheckStandardPropertyInput then skips the width check and copies the
					// thickness into the width.
					if (standard.StandardType == StandardType.eStandardTypeCylinder)
					{
						labelStandardThicknessTitle.Content = caDiy3D.Properties.Resources.MainWindowStandarddiamete;
						labelStandardLengthTitle.Content = caDiy3D.Properties.Resources.StandardEditWindow_lbl_MatLength;
						spanelStandardWidth.Visibility = System.Windows.Visibility.Hidden;
					}
					// A round board labels its Z value as thickness instead of length.
					if (standard.StandardType == StandardType.eStandardTypeRoundBoard)
					{
						labelStandardThicknessTitle.Content = caDiy3D.Properties.Resources.MainWindowStandarddiamete;
						labelStandardLengthTitle.Content = caDiy3D.Properties.Resources.StandardEditWindow_lbl_MatThickness;
						spanelStandardWidth.Visibility = System.Windows.Visibility.Hidden;
					}
					break;
			}
		}
		/// <summary>
		/// ウィンドウにオリジナル材情報を設定します
		/// </summary>
		/// <param name="info">オリジナル材情報</param>
		/// <param name="mode">標準材属性モード</param>
		private void SetInfoDiyMaterial(DiyMaterialInfo info, StandardEditMode mode)
		{
			App app = System.Windows.Application.Current as App;
			// Size.Y is formatted into width and Size.X into length, to one decimal, and thickness
			// to two decimals. The tabs below place these strings so that Size.X lands in the W
			// boxes and Size.Y in the H boxes.
			String width = Math.Round(info.Size.Y * 1000, 1).ToString();
			String length = Math.Round(info.Size.X * 1000, 1).ToString();
			String thickness = Math.Round(info.Thickness * 1000, 2).ToString();
			String title = caDiy3D.Properties.Resources.mainMenuaddObjEditDIYgrpDiyMatPropertyHeader;
			// Only stdEditModeStandardNew gets the new-entry title; every other mode is titled as
			// an update.
			if(mode == StandardEditMode.stdEditModeStandardNew)
            {
                if (!app.curCulture.Equals(CultureResources.JapanCulture))
                {
                    title = caDiy3D.Properties.Resources.StandardEditWindow_NewStd + "-" + title;
                }
                else
                {
                    title = title + " " + caDiy3D.Properties.Resources.StandardEditWindow_NewStd;
                }
			}
			else
            {
                if (!app.curCulture.Equals(CultureResources.JapanCulture))
                {
                    title = caDiy3D.Properties.Resources.StandardEditWindow_UpdStd + "-" + title;
                }
                else
                {
                    title = title + " " + caDiy3D.Properties.Resources.StandardEditWindow_UpdStd;
                }
			}

			Title = title;

			switch (info.Type)
			{
				case DiyMaterialType.diyMatTypeWaveBoard1:
				case DiyMaterialType.diyMatTypeWaveBoard2:
					tabItemEditWaveBoad.IsSelected = true;
					// Only the first line of a multi-line name is shown, so text after the first
					// newline does not appear in the box.
					string[] nameW = info.Name.Split('\n');
					textDiyMatName.Text = nameW[0];
					System.Windows.Media.Color colorW = new System.Windows.Media.Color();
					// Colour channels stored from 0 to 1 are scaled to bytes. Alpha goes to the
					// opacity slider instead of the brush, which stays opaque.
					colorW = System.Windows.Media.Color.FromRgb((Byte)Math.Round(info.Color.R * 255), (Byte)Math.Round(info.Color.G * 255), (Byte)Math.Round(info.Color.B * 255));
					ButtonDiyMatColor.Background = new System.Windows.Media.SolidColorBrush(colorW);
					sliderDiyMatOpacity.Value = Math.Round(100.0 - info.Color.A * 100.0);
					sliderDiyMatSpecular.Value = Math.Round(info.Speculer * 100.0);
					textboxWidthWaveBoard.Text = length;
					textboxWeightWaveBoard.Text = Math.Round(info.Weight).ToString();
					textboxLengthWaveBoard.Text = Math.Round(info.Size.Z * 1000, 1).ToString();
					textboxPriceWaveBoard.Text = Math.Round(info.Price).ToString();
					textBoxRemarksWaveBoard.Text = info.Remarks;
					break;
				// Each steel and aluminium pair of types fills the same tab with the same mapping.
				case DiyMaterialType.diyMatTypeSteelMaterial1:
				case DiyMaterialType.diyMatTypeAlumiMaterial1:
					tabItemEditLAngle.IsSelected = true;
					textboxAngleH.Text = width;
					textboxAngleW.Text = length;
					textboxAngleT.Text = thickness;
					textboxLengthLAngle.Text = Math.Round(info.Size.Z * 1000, 1).ToString();
					textboxPriceLAngle.Text = Math.Round(info.Price).ToString();
					textBoxRemarksLAngle.Text = info.Remarks;
					break;
				case DiyMaterialType.diyMatTypeSteelMaterial2:
				case DiyMaterialType.diyMatTypeAlumiMaterial2:
					tabItemEditFlatbar.IsSelected = true;
					textboxFlatbarW.Text = length;
					textboxFlatbarT.Text = thickness;
					textboxLengthFlatBar.Text = Math.Round(info.Size.Z * 1000, 1).ToString();
					textboxPriceFlatBar.Text = Math.Round(info.Price).ToString();
					textBoxRemarksFlatBar.Text = info.Remarks;
					break;
				case DiyMaterialType.diyMatTypeSteelMaterial3:
				case DiyMaterialType.diyMatTypeAlumiMaterial3:
					tabItemEditPipe.IsSelected = true;
					textboxPipeH.Text = width;
					textboxPipeW.Text = length;
					textboxPipeT.Text = thickness;
					textboxLengthPipe.Text = Math.Round(info.Size.Z * 1000, 1).ToString();
					textboxPricePipe.Text = Math.Round(info.Price).ToString();
					textBoxRemarksPipe.Text = info.Remarks;
					break;
				case DiyMaterialType.diyMatTypeAlumiMaterial4:
					tabItemEditChannel.IsSelected = true;
					textboxChannelH.Text = width;
					textboxChannelW.Text = length;
					textboxChannelT.Text = thickness;
					textboxLengthChannel.Text = Math.Round(info.Size.Z * 1000, 1).ToString();
					textboxPriceChannel.Text = Math.Round(info.Price).ToString();
					textBoxRemarksChannel.Text = info.Remarks;
					break;
				case DiyMaterialType.diyMatTypeSteelMaterial5:
					tabItemEditHtype.IsSelected = true;
					textboxHtype_H.Text = width;
					textboxHtype_W.Text = length;
					textboxHtype_T.Text = thickness;
					textboxLengthHType.Text = Math.Round(info.Size.Z * 1000, 1).ToString();
					textboxPriceHType.Text = Math.Round(info.Price).ToString();
					textBoxRemarksHType.Text = info.Remarks;
					break;

				case DiyMaterialType.diyMatTypeSteelMaterial6:
					tabItemEditCtype.IsSelected = true;
					textboxCtype_H.Text = width;
					textboxCtype_W.Text = length;
					textboxCtype_T.Text = thickness;
					textboxLengthCType.Text = Math.Round(info.Size.Z * 1000, 1).ToString();
					textboxPriceCType.Text = Math.Round(info.Price).ToString();
					textBoxRemarksCType.Text = info.Remarks;
					break;
				case DiyMaterialType.diyMatTypeSteelMaterial7:
					tabItemEditTtype.IsSelected = true;
					textboxTtype_H.Text = width;
					textboxTtype_W.Text = length;
					textboxTtype_T.Text = thickness;
					textboxLengthTType.Text = Math.Round(info.Size.Z * 1000, 1).ToString();
					textboxPriceTType.Text = Math.Round(info.Price).ToString();
					textBoxRemarksTType.Text = info.Remarks;
					break;
				// All tube types share one tab. The R box receives the Size.X string, and Size.Y
				// is not shown.
				case DiyMaterialType.diyTubeMaterial1:
				case DiyMaterialType.diyTubeMaterial2:
				case DiyMaterialType.diyTubeMaterial3:
				case DiyMaterialType.diyTubeMaterial4:
				case DiyMaterialType.diyTubeMaterialCustom1:
				case DiyMaterialType.diyTubeMaterialCustom2:
				case DiyMaterialType.diyTubeMaterialCustom3:
				case DiyMaterialType.diyTubeMaterialCustom4:
					tabItemEditTubeType.IsSelected = true;
					textboxTubetype_R.Text = length;
					textboxTubetype_T.Text = thickness;
					textboxLengthTubeType.Text = Math.Round(info.Size.Z * 1000, 1).ToString();
					textboxPriceTubeType.Text = Math.Round(info.Price).ToString();
					textBoxRemarksTubeType.Text = info.Remarks;
					break;
				case DiyMaterialType.diyMatTypeWireMesh1:
				case DiyMaterialType.diyMatTypeWireMesh2:
				case DiyMaterialType.diyMatTypeWireMesh3:
					tabItemEditWireMesh.IsSelected = true;
					string[] nameWm = info.Name.Split('\n');
					textWireMeshName.Text = nameWm[0];
					textboxWireMeshD.Text = thickness;
					textboxWidthWireMesh.Text = length;
					textboxWeightWireMesh.Text = Math.Round(info.Weight).ToString();
					textboxLengthWireMesh.Text = Math.Round(info.Size.Z * 1000, 1).ToString();
					textboxPriceWireMesh.Text = Math.Round(info.Price).ToString();
					textBoxRemarksWireMesh.Text = info.Remarks;
					textboxWireMeshP.Text = Math.Round(info.Pitch * 1000, 1).ToString();
					// The third wire mesh type shows the second pitch label; the other two types
					// show the first.
					if (info.Type != DiyMaterialType.diyMatTypeWireMesh3)
					{
						labelWireMeshP1.Visibility = System.Windows.Visibility.Visible;
						labelWireMeshP2.Visibility = System.Windows.Visibility.Hidden;
					}
					else
					{
						labelWireMeshP1.Visibility = System.Windows.Visibility.Hidden;
						labelWireMeshP2.Visibility = System.Windows.Visibility.Visible;
					}
					// These limits feed CheckInputWireMesh. The first type needs a pitch of at
					// least 1.0 and the others 0.1; the second type needs pitch divided by wire
					// diameter above 1.0 and the others above 2.0. m_PitchName takes the visible
					// label's text, so messages name the field as it is shown.
					m_PitchMin = (info.Type == DiyMaterialType.diyMatTypeWireMesh1) ? 1.0f : 0.1f;
					m_PitchRatioMin = (info.Type == DiyMaterialType.diyMatTypeWireMesh2) ? 1.0f : 2.0f;
					m_PitchName = (info.Type == DiyMaterialType.diyMatTypeWireMesh3) ? labelWireMeshP2.Content.ToString() : labelWireMeshP1.Content.ToString();

					System.Windows.Media.Color colorWm = new System.Windows.Media.Color();
					colorWm = System.Windows.Media.Color.FromRgb((Byte)Math.Round(info.Color.R * 255), (Byte)Math.Round(info.Color.G * 255), (Byte)Math.Round(info.Color.B * 255));
					ButtonWireMeshColor.Background = new System.Windows.Media.SolidColorBrush(colorWm);
					break;
			}
		}

		/// <summary>
		/// 標準材編集時の標準材情報の入力チェック
		/// </summary>
		/// <param name="size">標準材の寸法値</param>
		/// <param name="unit_price">標準材の単価</param>
		/// <param name="weight">標準材の比重</param>
		/// <param name="remarks">標準材の備考</param>
		/// <param name="error_message">エラーメッセージの表示・非表示</param>
		public bool CheckStandardPropertyInput(ref Vector3 size, ref float unit_price, ref float weight, ref string remarks, bool error_message)
		{
			// Checks run in a fixed order and stop at the first failure: name not blank, thickness
			// at least 0.1, width at least 0.1 when its panel is visible, length at least 0.1,
			// then unit price and weight not negative.
			float width = 0;
			float thickness = 0;
			float length = 0;
			float u_price = 0;
			bool boResult = true;
			string message = "";
			TextBox tb = null;
			if (textStandardTypeName.Text.Trim() == "")
			{
				message = string.Format(caDiy3D.Properties.Resources.MainWindowStandardmsgEmptyInput, labelWireMeshName.Content.ToString());
				tb = textStandardTypeName;
				boResult = false;
			}
			else if (!float.TryParse(textStandardThickness.Text, out thickness)
				|| thickness < 0.1F)
			{
				message = string.Format(caDiy3D.Properties.Resources.MainWindowStandardmsgIncorectInt, labelStandardThicknessTitle.Content.ToString());
				tb = textStandardThickness;
				boResult = false;
			}
			else if (spanelStandardWidth.Visibility == System.Windows.Visibility.Visible
				&& (!float.TryParse(textStandardWidth.Text, out width)
				|| width < 0.1F))
			{
				message = string.Format(caDiy3D.Properties.Resources.MainWindowStandardmsgIncorectInt, labelStandardWidthTitle.Content.ToString());
				tb = textStandardWidth;
				boResult = false;
			}
			else if (!float.TryParse(textStandardLength.Text, out length)
				|| length < 0.1F)
			{
				message = string.Format(caDiy3D.Properties.Resources.MainWindowStandardmsgIncorectInt, labelStandardLengthTitle.Content.ToString());
				tb = textStandardLength;
				boResult = false;
			}
			else if (!float.TryParse(textStandardUnitPrice.Text, out u_price)
				|| u_price < 0.0F)
			{
				message = string.Format(caDiy3D.Properties.Resources.MainWindowStandardmsgIncorectInt2, labelStandardUnitPriceTitle.Content.ToString());
				tb = textStandardUnitPrice;
				boResult = false;
			}
			else if (!float.TryParse(textStandardWeight.Text, out weight)
				|| weight < 0.0F)
			{
				message = string.Format(caDiy3D.Properties.Resources.MainWindowStandardmsgIncorectInt2, labelStandardSpecificGravity.Content.ToString());
				tb = textStandardWeight;
				boResult = false;
			}
			else if (textBoxRemarksStandard.Text.Trim() != "")
			{
				remarks = textBoxRemarksStandard.Text.TrimEnd();
			}

			// Size and price are written even when a check failed, using whatever was parsed so
			// far; a failed TryParse leaves its variable at 0. For round standards the width takes
			// the diameter, so Size.X equals Size.Y.
			if (spanelStandardWidth.Visibility != System.Windows.Visibility.Visible) width = thickness;
			// Entered values are divided by 1000, so 89 becomes 0.089.
			size = new Vector3(width / 1000, thickness / 1000, length / 1000);
			unit_price = u_price;

			if (!boResult)
			{
				if (error_message)
				{
					// With error_message set, the failing box is focused and its text selected
					// before the warning appears; with it clear, only false is returned.
					tb.Focus();
					tb.SelectionStart = 0;
					tb.SelectionLength = tb.Text.Length;
					CustomMessageBox.Show(this, message, caDiy3D.Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Warning);
				}
				return false;
			}
			return true;
		}
		/// <summary>
		/// オリジナル材編集時の標準材情報の入力チェック
		/// </summary>
		public bool CheckDiyMatCustomPropertyInput()
		{
			bool boResult = true;
			string message = "";
			TextBox tb = null;

			// Only the selected tab's check runs. If none of these tabs is selected, boResult
			// stays true and the input counts as valid.
			if (tabItemEditWireMesh.IsSelected)
				boResult = CheckInputWireMesh(ref message, ref tb);
			if (tabItemEditWaveBoad.IsSelected)
				boResult = CheckInputWaveBoard(ref message, ref tb);
			if (tabItemEditLAngle.IsSelected)
				boResult = CheckInputLAngle(ref message, ref tb);
			if (tabItemEditFlatbar.IsSelected)
				boResult = CheckInputFlatBar(ref message, ref tb);
			if (tabItemEditPipe.IsSelected)
				boResult = CheckInputPipe(ref message, ref tb);
			if (tabItemEditChannel.IsSelected)
				boResult = CheckInputChannel(ref message, ref tb);
			if (tabItemEditHtype.IsSelected)
				boResult = CheckInputHType(ref message, ref tb);
			if (tabItemEditCtype.IsSelected)
				boResult = CheckInputCType(ref message, ref tb);
			if (tabItemEditTtype.IsSelected)
				boResult = CheckInputTType(ref message, ref tb);
			if (tabItemEditTubeType.IsSelected)
				boResult = CheckInputTubeType(ref message, ref tb);

			if (!boResult)
			{
				// An empty message means a check returned false after the user cancelled its
				// thickness warning. That warning was its own dialog, so no second message or
				// focus change follows.
				if (message != "")
				{
					tb.Focus();
					tb.SelectionStart = 0;
					tb.SelectionLength = tb.Text.Length;
					CustomMessageBox.Show(this, message, caDiy3D.Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Warning);
				}
				return false;
			}
			return boResult;
		}
		/// <summary>
		/// 金網材の入力チェック
		/// </summary>
		/// <param name="message">エラーメッセージ</param>
		/// <param name="box">入力エラーのテキストボックス</param>
		private bool CheckInputWireMesh(ref string message, ref TextBox box)
		{
			float value = 0;

			// Name must not be blank. Width, length and weight need at least 0.1 and the price
			// must not be negative; after that the wire diameter needs at least 0.01 and the pitch
			// at least m_PitchMin.
			if (textWireMeshName.Text.Trim() == "")
			{
				message = string.Format(caDiy3D.Properties.Resources.MainWindowStandardmsgEmptyInput, labelWireMeshName.Content.ToString());
				box = textWireMeshName;
				return false;
			}
			else if (!float.TryParse(textboxWidthWireMesh.Text, out value)
				|| value < 0.1F)
			{
				message = string.Format(caDiy3D.Properties.Resources.MainWindowStandardmsgIncorectWireInt2, labelWireMeshW.Content.ToString());
				box = textboxWidthWireMesh;
				return false;
			}
			else if (!float.TryParse(textboxLengthWireMesh.Text, out value)
				|| value < 0.1F)
			{
				message = string.Format(caDiy3D.Properties.Resources.MainWindowStandardmsgIncorectWireInt2, labelLengthWireMesh.Content.ToString());
				box = textboxLengthWireMesh;
				return false;
			}
			else if (!float.TryParse(textboxWeightWireMesh.Text, out value)
				|| value < 0.1F)
			{
				message = string.Format(caDiy3D.Properties.Resources.MainWindowStandardmsgIncorectWireInt2, labelboxWireMeshWeight.Content.ToString());
				box = textboxWeightWireMesh;
				return false;
			}
			else if (!float.TryParse(textboxPriceWireMesh.Text, out value)
				|| value < 0.0F)
			{
				message = string.Format(caDiy3D.Properties.Resources.MainWindowStandardmsgIncorectInt2, labelPriceWireMesh.Content.ToString());
				box = textboxPriceWireMesh;
				return false;
			}
			else
			{
				float pitch;
				float wireD;
				if (!float.TryParse(textboxWireMeshD.Text, out wireD)
					|| wireD < 0.01F)
				{
					message = string.Format(caDiy3D.Properties.Resources.MainWindowStandardmsgIncorectWireInt3, labelWireMeshD.Content.ToString(), 0.01F);
					box = textboxWireMeshD;
					return false;
				}
				else if (!float.TryParse(textboxWireMeshP.Text, out pitch)
					|| pitch < m_PitchMin)
				{
					message = string.Format(caDiy3D.Properties.Resources.MainWindowStandardmsgIncorectWireInt3, m_PitchName, m_PitchMin);
					box = textboxWireMeshP;
					return false;
				}
				else if ((pitch / wireD) <= m_PitchRatioMin)
				{
					message = string.Format(caDiy3D.Properties.Resources.MainWindowStandardmsgIncorectWireInt4, m_PitchName, labelWireMeshD.Content.ToString());
					box = textboxWireMeshP;
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// 波板材の入力チェック
		/// </summary>
		/// <param name="message">エラーメッセージ</param>
		/// <param name="box">入力エラーのテキストボックス</param>
		private bool CheckInputWaveBoard(ref string message, ref TextBox box)
		{
			float value = 0;

			// Unlike the wire mesh, the weight here may be 0; only width and length need at least
			// 0.1.
			if (textDiyMatName.Text.Trim() == "")
			{
				message = string.Format(caDiy3D.Properties.Resources.MainWindowStandardmsgEmptyInput, labelDiyMatName.Content.ToString());
				box = textDiyMatName;
				return false;
			}
			else if (!float.TryParse(textboxWidthWaveBoard.Text, out value)
				|| value < 0.1F)
			{
				message = string.Format(caDiy3D.Properties.Resources.MainWindowStandardmsgIncorectWireInt2, labelWaveBoardW.Content.ToString());
				box = textboxWidthWaveBoard;
				return false;
			}
			else if (!float.TryParse(textboxLengthWaveBoard.Text, out value)
				|| value < 0.1F)
			{
				message = string.Format(caDiy3D.Properties.Resources.MainWindowStandardmsgIncorectWireInt2, labelWaveBoardLength.Content.ToString());
				box = textboxLengthWaveBoard;
				return false;
			}
			else if (!float.TryParse(textboxWeightWaveBoard.Text, out value)
				|| value < 0.0F)
			{
				message = string.Format(caDiy3D.Properties.Resources.MainWindowStandardmsgIncorectInt2, labelWaveBoardWeight.Content.ToString());
				box = textboxWeightWaveBoard;
				return false;
			}
			else if (!float.TryParse(textboxPriceWaveBoard.Text, out value)
				|| value < 0.0F)
			{
				message = string.Format(caDiy3D.Properties.Resources.MainWindowStandardmsgIncorectInt2, labelWaveBoardPrice.Content.ToString());
				box = textboxPriceWaveBoard;
				return false;
			}
			return true;
		}
		/// <summary>
		/// Lアングル材の入力チェック
		/// </summary>
		/// <param name="message">エラーメッセージ</param>
		/// <param name="box">入力エラーのテキストボックス</param>
		private bool CheckInputLAngle(ref string message, ref TextBox box)
		{
			float value = 0;

            if (!float.TryParse(textboxAngleH.Text, out value)
                || value < 0.1F)
            {
                message = string.Format(caDiy3D.Properties.Resources.MainWindowStandardmsgIncorectWireInt2, labelboxAngleH.Content.ToString());
                box = textboxAngleH;
                return false;
            }
			// Width, thickness and length are kept in separate variables because the thickness
			// ratio at the end compares them; lValue is then reused for the price.
			float wValue, tValue, lValue;
			if (!float.TryParse(textboxAngleW.Text, out wValue)
				|| wValue < 0.1F)
			{
				message = string.Format(caDiy3D.Properties.Resources.MainWindowStandardmsgIncorectWireInt2, labelboxAngleW.Content.ToString());
				box = textboxAngleW;
				return false;
			}
			else if (!float.TryParse(textboxAngleT.Text, out tValue)
				|| tValue < 0.1F)
			{
				message = string.Format(caDiy3D.Properties.Resources.MainWindowStandardmsgIncorectWireInt2, labelboxAngleT.Content.ToString());
				box = textboxAngleT;
				return false;
			}
			else if (!float.TryParse(textboxLengthLAngle.Text, out lValue)
				|| lValue < 0.1F)
			{
				message = string.Format(caDiy3D.Properties.Resources.MainWindowStandardmsgIncorectWireInt2, labelLengthLAngle.Content.ToString());
				box = textboxLengthLAngle;
				return false;
			}
			else if (!float.TryParse(textboxPriceLAngle.Text, out lValue)
				|| lValue < 0.0F)
			{
				message = string.Format(caDiy3D.Properties.Resources.MainWindowStandardmsgIncorectInt2, labelPriceLAngle.Content.ToString());
				box = textboxPriceLAngle;
				return false;
			}
			else if ((value / 3.0F) < tValue
			|| (wValue / 3.0F) < tValue)
			{
				if (CustomMessageBox.Show(this, caDiy3D.Properties.Resources.mainStdEditCheckLargerThickness, caDiy3D.Properties.Resources.mainmsgTtlConf, MessageBoxButton.OKCancel, MessageBoxImage.Warning) == MessageBoxResult.Cancel)
					return false;
			}
			return true;
		}
		/// <summary>
		/// 平鋼材の入力チェック
		/// </summary>
		/// <param name="message">エラーメッセージ</param>
		/// <param name="box">入力エラーのテキストボックス</param>
		private bool CheckInputFlatBar(ref string message, ref TextBox box)
		{
			float value = 0;

			// The flat bar has no ratio warning; each box only needs its minimum.
			if (!float.TryParse(textboxFlatbarW.Text, out value)
				|| value < 0.1F)
			{
				message = string.Format(caDiy3D.Properties.Resources.MainWindowStandardmsgIncorectWireInt2, labelboxFlatbarW.Content.ToString());
				box = textboxFlatbarW;
				return false;
			}
			else if (!float.TryParse(textboxFlatbarT.Text, out value)
				|| value < 0.1F)
			{
				message = string.Format(caDiy3D.Properties.Resources.MainWindowStandardmsgIncorectWireInt2, labelboxFlatbarT.Content.ToString());
				box = textboxFlatbarT;
				return false;
			}
			else if (!float.TryParse(textboxLengthFlatBar.Text, out value)
				|| value < 0.1F)
			{
				message = string.Format(caDiy3D.Properties.Resources.MainWindowStandardmsgIncorectWireInt2, labelLengthFlatBar.Content.ToString());
				box = textboxLengthFlatBar;
				return false;
			}
			else if (!float.TryParse(textboxPriceFlatBar.Text, out value)
				|| value < 0.0F)
			{
				message = string.Format(caDiy3D.Properties.Resources.MainWindowStandardmsgIncorectInt2, labelPriceFlatBar.Content.ToString());
				box = textboxPriceFlatBar;
				return false;
			}
			return true;
		}
		/// <summary>
		/// パイプ材の入力チェック
		/// </summary>
		/// <param name="message">エラーメッセージ</param>
		/// <param name="box">入力エラーのテキストボックス</param>
		private bool CheckInputPipe(ref string message, ref TextBox box)
		{
			// Same order and thickness warning as the L angle. The length variable holds the price
			// after the length check has passed.
			float height, width, thickness, length;
			if (!float.TryParse(textboxPipeH.Text, out height)
				|| height < 0.1F)
			{
				message = string.Format(caDiy3D.Properties.Resources.MainWindowStandardmsgIncorectWireInt2, labelboxPipeH.Content.ToString());
				box = textboxPipeH;
				return false;
			}
			else if (!float.TryParse(textboxPipeW.Text, out width)
				|| width < 0.1F)
			{
				message = string.Format(caDiy3D.Properties.Resources.MainWindowStandardmsgIncorectWireInt2, labelboxPipeW.Content.ToString());
				box = textboxPipeW;
				return false;
			}
			else if (!float.TryParse(textboxPipeT.Text, out thickness)
				|| thickness < 0.1F)
			{
				message = string.Format(caDiy3D.Properties.Resources.MainWindowStandardmsgIncorectWireInt2, labelboxPipeT.Content.ToString());
				box = textboxPipeT;
				return false;
			}
			else if (!float.TryParse(textboxLengthPipe.Text, out length)
				|| length < 0.1F)
			{
				message = string.Format(caDiy3D.Properties.Resources.MainWindowStandardmsgIncorectWireInt2, labelLengthPipe.Content.ToString());
				box = textboxLengthPipe;
				return false;
			}
			else if (!float.TryParse(textboxPricePipe.Text, out length)
				|| length < 0.0F)
			{
				message = string.Format(caDiy3D.Properties.Resources.MainWindowStandardmsgIncorectInt2, labelPricePipe.Content.ToString());
				box = textboxPricePipe;
				return false;
			}
			else if ((height / 3.0F) < thickness
			|| (width / 3.0F) < thickness)
			{
				if (CustomMessageBox.Show(this, caDiy3D.Properties.Resources.mainStdEditCheckLargerThickness, caDiy3D.Properties.Resources.mainmsgTtlConf, MessageBoxButton.OKCancel, MessageBoxImage.Warning) == MessageBoxResult.Cancel)
					return false;
			}
			return true;
		}
		
		/// <summary>
		/// 溝型型鋼材の入力チェック
		/// </summary>
		/// <param name="message">エラーメッセージ</param>
		/// <param name="box">入力エラーのテキストボックス</param>
		private bool CheckInputChannel(ref string message, ref TextBox box)
		{
			// Same checks and thickness warning as the pipe, applied to the channel boxes.
			float height, width, thickness, length;
			if (!float.TryParse(textboxChannelH.Text, out height)
				|| height < 0.1F)
			{
				message = string.Format(caDiy3D.Properties.Resources.MainWindowStandardmsgIncorectWireInt2, labelboxChannelH.Content.ToString());
				box = textboxChannelH;
				return false;
			}
			else if (!float.TryParse(textboxChannelW.Text, out width)
				|| width < 0.1F)
			{
				message = string.Format(caDiy3D.Properties.Resources.MainWindowStandardmsgIncorectWireInt2, labelboxChannelW.Content.ToString());
				box = textboxChannelW;
				return false;
			}
			else if (!float.TryParse(textboxChannelT.Text, out thickness)
				|| thickness < 0.1F)
			{
				message = string.Format(caDiy3D.Properties.Resources.MainWindowStandardmsgIncorectWireInt2, labelboxChannelT.Content.ToString());
				box = textboxChannelT;
				return false;
			}
			else if (!float.TryParse(textboxLengthChannel.Text, out length)
				|| length < 0.1F)
			{
				message = string.Format(caDiy3D.Properties.Resources.MainWindowStandardmsgIncorectWireInt2, labelLengthChannel.Content.ToString());
				box = textboxLengthChannel;
				return false;
			}
			else if (!float.TryParse(textboxPriceChannel.Text, out length)
				|| length < 0.0F)
			{
				message = string.Format(caDiy3D.Properties.Resources.MainWindowStandardmsgIncorectInt2, labelPriceChannel.Content.ToString());
				box = textboxPriceChannel;
				return false;
			}
			else if ((height / 3.0F) < thickness
			|| (width / 3.0F) < thickness)
			{
				if (CustomMessageBox.Show(this, caDiy3D.Properties.Resources.mainStdEditCheckLargerThickness, caDiy3D.Properties.Resources.mainmsgTtlConf, MessageBoxButton.OKCancel, MessageBoxImage.Warning) == MessageBoxResult.Cancel)
					return false;
			}
			return true;
		}
		
		/// <summary>
		/// H形鋼材の入力チェック
		/// </summary>
		/// <param name="message">エラーメッセージ</param>
		/// <param name="box">入力エラーのテキストボックス</param>
		private bool CheckInputHType(ref string message, ref TextBox box)
		{
			// Same checks and thickness warning as the pipe, applied to the Htype boxes.
			float height, width, thickness, length;
			if (!float.TryParse(textboxHtype_H.Text, out height)
				|| height < 0.1F)
			{
				message = string.Format(caDiy3D.Properties.Resources.MainWindowStandardmsgIncorectWireInt2, labelboxHtype_H.Content.ToString());
				box = textboxHtype_H;
				return false;
			}
			else if (!float.TryParse(textboxHtype_W.Text, out width)
				|| width < 0.1F)
			{
				message = string.Format(caDiy3D.Properties.Resources.MainWindowStandardmsgIncorectWireInt2, labelboxHtype_W.Content.ToString());
				box = textboxHtype_W;
				return false;
			}
			else if (!float.TryParse(textboxHtype_T.Text, out thickness)
				|| thickness < 0.1F)
			{
				message = string.Format(caDiy3D.Properties.Resources.MainWindowStandardmsgIncorectWireInt2, labelboxHtype_T.Content.ToString());
				box = textboxHtype_T;
				return false;
			}
			else if (!float.TryParse(textboxLengthHType.Text, out length)
				|| length < 0.1F)
			{
				message = string.Format(caDiy3D.Properties.Resources.MainWindowStandardmsgIncorectWireInt2, labelLengthHType.Content.ToString());
				box = textboxLengthHType;
				return false;
			}
			else if (!float.TryParse(textboxPriceHType.Text, out length)
				|| length < 0.0F)
			{
				message = string.Format(caDiy3D.Properties.Resources.MainWindowStandardmsgIncorectInt2, labelPriceHType.Content.ToString());
				box = textboxPriceHType;
				return false;
			}
			else if ((height / 3.0F) < thickness
			|| (width / 3.0F) < thickness)
			{
				if (CustomMessageBox.Show(this, caDiy3D.Properties.Resources.mainStdEditCheckLargerThickness, caDiy3D.Properties.Resources.mainmsgTtlConf, MessageBoxButton.OKCancel, MessageBoxImage.Warning) == MessageBoxResult.Cancel)
					return false;
			}
			return true;
		}
		
		/// <summary>
		/// C形鋼材の入力チェック
		/// </summary>
		/// <param name="message">エラーメッセージ</param>
		/// <param name="box">入力エラーのテキストボックス</param>
		private bool CheckInputCType(ref string message, ref TextBox box)
		{
			// Same checks as the pipe, except that the size messages use
			// MainWindowStandardmsgIncorectInt instead of MainWindowStandardmsgIncorectWireInt2.
			float height, width, thickness, length;
			if (!float.TryParse(textboxCtype_H.Text, out height)
				|| height < 0.1F)
			{
				message = string.Format(caDiy3D.Properties.Resources.MainWindowStandardmsgIncorectInt, labelboxCtype_H.Content.ToString());
				box = textboxCtype_H;
				return false;
			}
			else if (!float.TryParse(textboxCtype_W.Text, out width)
				|| width < 0.1F)
			{
				message = string.Format(caDiy3D.Properties.Resources.MainWindowStandardmsgIncorectInt, labelboxCtype_W.Content.ToString());
				box = textboxCtype_W;
				return false;
			}
			else if (!float.TryParse(textboxCtype_T.Text, out thickness)
				|| thickness < 0.1F)
			{
				message = string.Format(caDiy3D.Properties.Resources.MainWindowStandardmsgIncorectInt, labelboxCtype_T.Content.ToString());
				box = textboxCtype_T;
				return false;
			}
			else if (!float.TryParse(textboxLengthCType.Text, out length)
				|| length < 0.1F)
			{
				message = string.Format(caDiy3D.Properties.Resources.MainWindowStandardmsgIncorectInt, labelLengthCType.Content.ToString());
				box = textboxLengthCType;
				return false;
			}
			else if (!float.TryParse(textboxPriceCType.Text, out length)
				|| length < 0.0F)
			{
				message = string.Format(caDiy3D.Properties.Resources.MainWindowStandardmsgIncorectInt2, labelPriceCType.Content.ToString());
				box = textboxPriceCType;
				return false;
			}
			else if ((height / 3.0F) < thickness
			|| (width / 3.0F) < thickness)
			{
				if (CustomMessageBox.Show(this, caDiy3D.Properties.Resources.mainStdEditCheckLargerThickness, caDiy3D.Properties.Resources.mainmsgTtlConf, MessageBoxButton.OKCancel, MessageBoxImage.Warning) == MessageBoxResult.Cancel)
					return false;
			}
			return true;
		}
		/// <summary>
		/// T形鋼材の入力チェック
		/// </summary>
		/// <param name="message">エラーメッセージ</param>
		/// <param name="box">入力エラーのテキストボックス</param>
		private bool CheckInputTType(ref string message, ref TextBox box)
		{
			// Same checks and thickness warning as the pipe, applied to the Ttype boxes.
			float height, width, thickness, length;
			if (!float.TryParse(textboxTtype_H.Text, out height)
				|| height < 0.1F)
			{
				message = string.Format(caDiy3D.Properties.Resources.MainWindowStandardmsgIncorectWireInt2, labelboxTtype_H.Content.ToString());
				box = textboxTtype_H;
				return false;
			}
			else if (!float.TryParse(textboxTtype_W.Text, out width)
				|| width < 0.1F)
			{
				message = string.Format(caDiy3D.Properties.Resources.MainWindowStandardmsgIncorectWireInt2, labelboxTtype_W.Content.ToString());
				box = textboxTtype_W;
				return false;
			}
			else if (!float.TryParse(textboxTtype_T.Text, out thickness)
				|| thickness < 0.1F)
			{
				message = string.Format(caDiy3D.Properties.Resources.MainWindowStandardmsgIncorectWireInt2, labelboxTtype_T.Content.ToString());
				box = textboxTtype_T;
				return false;
			}
			else if (!float.TryParse(textboxLengthTType.Text, out length)
				|| length < 0.1F)
			{
				message = string.Format(caDiy3D.Properties.Resources.MainWindowStandardmsgIncorectWireInt2, labelLengthTType.Content.ToString());
				box = textboxLengthTType;
				return false;
			}
			else if (!float.TryParse(textboxPriceTType.Text, out length)
				|| length < 0.0F)
			{
				message = string.Format(caDiy3D.Properties.Resources.MainWindowStandardmsgIncorectInt2, labelPriceTType.Content.ToString());
				box = textboxPriceTType;
				return false;
			}
			else if ((height / 3.0F) < thickness
			|| (width / 3.0F) < thickness)
			{
				if (CustomMessageBox.Show(this, caDiy3D.Properties.Resources.mainStdEditCheckLargerThickness, caDiy3D.Properties.Resources.mainmsgTtlConf, MessageBoxButton.OKCancel, MessageBoxImage.Warning) == MessageBoxResult.Cancel)
					return false;
			}
			return true;
		}
		
		/// <summary>
		/// テキストボックス：標準材マウスカーソルが移動してきたときのイベントハンドラ
		/// フォーカスを移動します
		/// </summary>
		private void textBoxStandard_MouseEnter(object sender, MouseEventArgs e)
		{
			// Hovering moves keyboard focus into the box, so typing or the mouse wheel acts on the
			// box under the pointer.
			TextBox tb = sender as TextBox;
			if(tb != null)
			{
				tb.Focus();
			}
		}

		/// <summary>
		/// テキストボックス：標準材フォーカスが当たったときのイベントハンドラ
		/// </summary>
		private void textBoxStandard_GotFocus(object sender, RoutedEventArgs e)
		{
			TextBox tb = sender as TextBox;
			if (tb != null)
			{
				// Selecting all the text lets a newly typed value replace the old one without
				// deleting it first.
				tb.SelectAll();
			}
		}

		/// <summary>
		/// テキストボックス：標準材キーボードのキーが押下されているときのイベントハンドラ
		/// Enter押下時に次の項目にフォーカスを移動します
		/// </summary>
		private void textBoxStandard_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Enter)
			{
				UIElement element = sender as UIElement;

				if (element != null)
				{
					// Enter moves focus to the next control in tab order. Marking the key handled
					// stops it from reaching the box or any default button.
					element.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
					e.Handled = true;
				}
			}
		}
		/// <summary>
		/// テキストボックス：標準材マウスのホイールが回転しているときのイベントハンドラ
		/// テキストボックス内の数値を増減させます
		/// </summary>
		private void textBoxStandard_MouseWheel(object sender, MouseWheelEventArgs e)
		{
			TextBox tb = sender as TextBox;
			// Only whole numbers change, one step per event whatever the delta size: "12" becomes
			// 13 on an upward turn and 11 on a downward one. Text such as "12.5" does not parse as
			// int, so the event is left unhandled.
			if (e.Delta == 0)
				return;
			if (tb != null)
			{
				int value = 0;
				if (int.TryParse(tb.Text, out value))
				{
					if (0 < e.Delta)
						value++;
					else
						value--;

					if (e.Delta != 0)
					{
						// Setting Text raises TextChanged, so any text handler attached to the box
						// runs just as if the value had been typed.
						tb.Text = value.ToString();
						e.Handled = true;
					}
				}
			}
		}
		
		/// <summary>
		/// ボタン：OKボタンが押されたときのイベントハンドラ
		/// 標準材情報の入力チェックを行います
		/// </summary>
		private void OKButtton_Clicked(object sender, RoutedEventArgs e)
		{
			Vector3 size;
			size = new Vector3();

			float unit_price = 0;
			float weight = 0;
			string remarks = "";

            // Both standard tabs are validated and saved through baseStandard. Any other tab goes
            // through the DiyMaterialInfo checks and closes without raising an event, leaving the
            // owner to read the DiyMat* properties.
            if (tabItemEditStandard.IsSelected || tabItemEditType.IsSelected)
            {
                if (CheckStandardPropertyInput(ref size, ref unit_price, ref weight, ref remarks, true))
                {
                    if (baseStandard != null)
                    {
                        baseStandard.Size = size;
                        baseStandard.UnitPrice = unit_price;
                        baseStandard.Remarks = remarks;
                        // Reverses the weight formula from SetInfoNormalMaterial and rounds to
                        // five decimals: a weight of 3078 over 6155.24 gives 0.5000617, stored as
                        // 0.50006. The volume cannot be 0 because every size passed the 0.1
                        // minimum or took the thickness.
                        if ((baseStandard.Type == defineStandard.eStandardTypeH) ||
                                (baseStandard.Type == defineStandard.eStandardTypeL) ||
                                (baseStandard.Type == defineStandard.eStandardTypeRectTube)
                            )
                            baseStandard.SpecificGravity = (float)(Math.Round(weight / (size.X * size.Y * size.Z * 1000000), 5));
                        else
                            baseStandard.SpecificGravity = (float)(Math.Round((weight / (Math.Pow((size.X / 2.0f), 2) * Math.PI * size.Z * 1000000)), 5));

                        // Information is taken from the type tab only.
                        if (tabItemEditType.IsSelected)
                            baseStandard.Information = textBoxInfo.Text;
                        baseStandard.BrandName = textBoxBrandName.Text;
                    }

                    OnOKButtonClicked(EventArgs.Empty);
                    // If a handler set EventResult to false, the dialog stays open, although
                    // baseStandard has already been changed.
                    if (!eventResult)
                    {
                        return;
                    }
                    // Setting DialogResult closes the window and makes ShowDialog return true.
                    DialogResult = true;
                }
            }
            else
            {
                if (CheckDiyMatCustomPropertyInput())
                {
                    DialogResult = true;
                }
            }
		}

        private void OKContinueButtton_Clicked(object sender, RoutedEventArgs e)
		{
			Vector3 size = new Vector3();
			float unit_price = 0;
			float weight = 0;
			string remarks = "";

			// Same validation and update as OK, but the specific gravity is stored unrounded,
			// EventResult is not consulted and the dialog stays open.
			if (CheckStandardPropertyInput(ref size, ref unit_price, ref weight, ref remarks, true))
			{
				if (baseStandard != null)
				{
					baseStandard.Size = size;
					baseStandard.UnitPrice = unit_price;
					baseStandard.Remarks = remarks;
					if ((baseStandard.Type == defineStandard.eStandardTypeH) ||
						(baseStandard.Type == defineStandard.eStandardTypeL) ||
						(baseStandard.Type == defineStandard.eStandardTypeRectTube)
						)
						baseStandard.SpecificGravity = (float)(weight / (size.X * size.Y * size.Z * 1000000));
					else
						baseStandard.SpecificGravity = (float)(weight / (Math.Pow((size.X / 2.0f), 2) * Math.PI * size.Z * 1000000));

					if (tabItemEditType.IsSelected)
						baseStandard.Information = textBoxInfo.Text;
					baseStandard.BrandName = textBoxBrandName.Text;
				}
				OnOKContinueButttonClicked(EventArgs.Empty);
			}
		}
		/// <summary>
		/// ボタン：キャンセルボタンが押されたときのイベントハンドラ
		/// </summary>
		private void ButtonCancel_Click(object sender, RoutedEventArgs e)
		{
			// Closes with false; any changes the handlers already wrote into baseStandard remain
			// on that object.
			DialogResult = false;
		}
		/// <summary>
		/// コンボボックス：材質の選択が変化したときのイベントハンドラ
		/// </summary>
		private void cmbStandardTexture_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			int Selected_Index = cmbStandardTexture.SelectedIndex;

			// Ignored while baseStandard is null, which covers the filling done by the
			// constructor. SelectedIndex is -1 when the selection is cleared.
			if (baseStandard == null)
				return;

			if (Selected_Index < 0)
				return;

			baseStandard.TextureNo = Selected_Index;
			OnStandardTypeChanged(EventArgs.Empty);
		}

		/// <summary>
		/// Values 0 to 4 match the first five combo positions. OtherColor also marks the state
		/// where a custom swatch appended to the list is active.
		/// </summary>
		enum StandadColor_ComboBox
		{
			DefaultColor = 0,
			Hinoki = 1,
			Sugi = 2,
			RedCeder = 3,
			Ulin = 4,
			OtherColor = 5
		};
		/// <summary>
		/// コンボボックス：標準材色選択変更イベントハンドラ
		/// </summary>
		private void cmbStandardColor_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (baseStandard == null)
				return;

			StandadColor_ComboBox cmbStandardColor_id;

			// Indices 0 to 4 map to the same-numbered values and 6 maps to OtherColor; any other
			// index, including -1 and appended custom items, maps to DefaultColor.
			switch (cmbStandardColor.SelectedIndex)
			{
				case 0:
					cmbStandardColor_id = StandadColor_ComboBox.DefaultColor;
					break;
				case 1:
					cmbStandardColor_id = StandadColor_ComboBox.Hinoki;
					break;
				case 2:
					cmbStandardColor_id = StandadColor_ComboBox.Sugi;
					break;
				case 3:
					cmbStandardColor_id = StandadColor_ComboBox.RedCeder;
					break;
				case 4:
					cmbStandardColor_id = StandadColor_ComboBox.Ulin;
					break;
				case 6:
					cmbStandardColor_id = StandadColor_ComboBox.OtherColor;
					break;
				default:
					cmbStandardColor_id = StandadColor_ComboBox.DefaultColor;
					break;
			}
			ChangeColor_SelectedComboBoxItem(cmbStandardColor_id);
		}
		/// <summary>
		/// 標準材色コンボボックスの内容を変更します
		/// </summary>
		/// <param name="SelectedItem">標準材色コンボボックスの選択内容</param>
		private void ChangeColor_SelectedComboBoxItem(StandadColor_ComboBox SelectedItem)
		{
			if (SelectedItem == StandadColor_ComboBox.OtherColor)
			{
				//その他のメニュー選択時
				ColorPickerWindow colorpicker = new ColorPickerWindow();
				colorpicker.Owner = this;
				// The picker opens on the current diffuse, alpha included, with each channel
				// scaled from 0 to 1 into a byte.
				colorpicker.SelectColor = System.Windows.Media.Color.FromArgb((byte)Math.Round((double)(255 * baseStandard.Diffuse.A)),
																			  (byte)Math.Round((double)(255 * baseStandard.Diffuse.R)),
																			  (byte)Math.Round((double)(255 * baseStandard.Diffuse.G)),
																			  (byte)Math.Round((double)(255 * baseStandard.Diffuse.B)));
				if (colorpicker.ShowDialog() == true)
				{
					//色選択
					Color4 diffuse = baseStandard.Diffuse;
					System.Windows.Media.Color select_color = colorpicker.SelectColor;
					System.Windows.Shapes.Rectangle rect = new System.Windows.Shapes.Rectangle();
					rect.Fill = new SolidColorBrush(select_color);
					rect.Stroke = new SolidColorBrush(System.Windows.Media.Colors.LightGray);
					rect.Width = 32;
					rect.Height = 32;
					Label label2 = new Label();
					label2.Content = caDiy3D.Properties.Resources.StandardEditWindow_Custom;

					WrapPanel panel = new WrapPanel();
					panel.Children.Add(rect);
					panel.Children.Add(label2);

					ComboBoxItem cmbi4 = new ComboBoxItem();
					cmbi4.Content = panel;

					// Items above index 6 are removed, so at most one custom swatch follows the
					// fixed entries.
					for (int i = cmbStandardColor.Items.Count - 1; i > 6; i--)
					{
						cmbStandardColor.Items.RemoveAt(i);
					}
					cmbStandardColor.Items.Add(cmbi4);
					// Selecting the new item raises the selection event again.
					// m_StandardColor_CmbBox and Diffuse are assigned after this line, so the
					// values set here are the ones that remain.
					cmbStandardColor.SelectedItem = cmbi4;
					m_StandardColor_CmbBox = StandadColor_ComboBox.OtherColor;

					// Only RGB is replaced. The alpha from the opacity slider, captured in diffuse
					// before the picker's result, is kept.
					diffuse.R = ((float)select_color.R) / 255.0f;
					diffuse.G = ((float)select_color.G) / 255.0f;
					diffuse.B = ((float)select_color.B) / 255.0f;

					if (baseStandard != null)
					{
						baseStandard.Diffuse = diffuse;
						OnStandardTypeChanged(EventArgs.Empty);
					}
				}
				else
				{
					//色が選択されていない
					if (m_StandardColor_CmbBox == StandadColor_ComboBox.OtherColor)
					{
						//前回
						Color4 pre_diffuse = baseStandard.Diffuse;
						// Cancelled while a custom colour was active: the custom swatch is rebuilt
						// from the unchanged diffuse and reselected in place of the OtherColor
						// entry.
						System.Windows.Media.Color pre_color = System.Windows.Media.Color.FromRgb(
							(Byte)Math.Round(pre_diffuse.R * 255),
							(Byte)Math.Round(pre_diffuse.G * 255),
							(Byte)Math.Round(pre_diffuse.B * 255));
						System.Windows.Shapes.Rectangle rect = new System.Windows.Shapes.Rectangle();
						rect.Fill = new SolidColorBrush(pre_color);
						rect.Stroke = new SolidColorBrush(System.Windows.Media.Colors.LightGray);
						rect.Width = 32;
						rect.Height = 32;

						Label label2 = new Label();
						label2.Content = caDiy3D.Properties.Resources.StandardEditWindow_Custom;

						WrapPanel panel = new WrapPanel();
						panel.Children.Add(rect);
						panel.Children.Add(label2);

						ComboBoxItem cmbi3 = new ComboBoxItem();
						cmbi3.Content = panel;

						for (int i = cmbStandardColor.Items.Count - 1; i > 6; i--)
						{
							cmbStandardColor.Items.RemoveAt(i);
						}
						cmbStandardColor.Items.Add(cmbi3);
						cmbStandardColor.SelectedItem = cmbi3;
						m_StandardColor_CmbBox = StandadColor_ComboBox.OtherColor;
						baseStandard.Diffuse = pre_diffuse;
						OnStandardTypeChanged(EventArgs.Empty);
					}
					else
					{
						// Cancelled from a fixed colour: the previous index is restored, which
						// raises the selection event again for that entry.
						cmbStandardColor.SelectedIndex = (int)m_StandardColor_CmbBox;
					}
				}
			}
			else
			{
				if ((int)SelectedItem >= 0)
				{
					// The casts assume each item is a ComboBoxItem whose content is a WrapPanel
					// with the colour Rectangle first; any other layout throws
					// InvalidCastException. Alpha is set to 1.0, which replaces any opacity set by
					// the slider.
					System.Windows.Media.SolidColorBrush solid_color = ((System.Windows.Shapes.Rectangle)(((WrapPanel)((ComboBoxItem)cmbStandardColor.SelectedItem).Content).Children[0])).Fill as System.Windows.Media.SolidColorBrush;
					Color4 diffuse = new Color4(solid_color.Color.R / 255.0f, solid_color.Color.G / 255.0f, solid_color.Color.B / 255.0f, 1.0f);

					// SelectedIndex itself is recorded here, not the SelectedItem value passed in.
					if ((int)SelectedItem < 5)
						m_StandardColor_CmbBox = (StandadColor_ComboBox)cmbStandardColor.SelectedIndex;
					else
						m_StandardColor_CmbBox = StandadColor_ComboBox.OtherColor;

					if (baseStandard != null)
					{
						baseStandard.Diffuse = diffuse;
						OnStandardTypeChanged(EventArgs.Empty);
					}
				}
			}
		}

		/// <summary>
		/// テキストボックス：標準材数字入力のイベントハンドラ
		/// テキストボックス内の寸法を変更します
		/// </summary>
		private void TextNum_TextChanged(object sender, TextChangedEventArgs e)
		{
			// Returns early while baseStandard is null, for example while the constructor fills
			// these boxes.
			if (baseStandard == null)
				return;

			float thickness = 0;
			float width = 0;
			float length = 0;
			// Only the three rectangular types and the round board are recalculated here; other
			// types keep their size until OK. Any box that is missing, unparseable or not above 0
			// stops the update, so an empty box during typing leaves the last valid size in place.
			if((baseStandard.Type == defineStandard.eStandardTypeH) ||
				(baseStandard.Type == defineStandard.eStandardTypeL) ||
				(baseStandard.Type == defineStandard.eStandardTypeRoundBoard) ||
				(baseStandard.Type == defineStandard.eStandardTypeRectTube)
				)
			{
				// TextChanged can fire inside InitializeComponent before later named boxes are
				// connected, hence the null checks.
				if (textStandardThickness == null)
					return;
				if (!float.TryParse(textStandardThickness.Text, out thickness) || thickness <= 0)
					return;
				if (textStandardWidth == null)
					return;
				if (!float.TryParse(textStandardWidth.Text, out width) || width <= 0)
					return;
				if (textStandardLength == null)
					return;
				if (!float.TryParse(textStandardLength.Text, out length) || length <= 0)
					return;

				if ((baseStandard.Type == defineStandard.eStandardTypeH) ||
					(baseStandard.Type == defineStandard.eStandardTypeL) ||
					(baseStandard.Type == defineStandard.eStandardTypeRectTube)
					)
				{
					// Width 38, thickness 89 and length 1820 give Size (0.038, 0.089, 1.82), and
					// with specific gravity 0.5 a weight of 3078.
					baseStandard.Size = new Vector3(width * 0.001f, thickness * 0.001f, length * 0.001f);
					textStandardWeight.Text = Math.Round(baseStandard.Size.X * baseStandard.Size.Y * baseStandard.Size.Z * 1000000 * baseStandard.SpecificGravity).ToString();
				}
				else
				{
					// The round board takes the thickness box as the diameter for both X and Y,
					// yet the width box must still hold a positive number to reach this line.
					baseStandard.Size = new Vector3(thickness * 0.001f, thickness * 0.001f, length * 0.001f);
					textStandardWeight.Text = Math.Round(Math.Pow((baseStandard.Size.X / 2.0f), 2) * Math.PI * baseStandard.Size.Z * 1000000 * baseStandard.SpecificGravity).ToString();
				}
				OnStandardTextNumChanged(EventArgs.Empty);
			}
		}
		/// <summary>
		/// コンボボックス：標準材色選択を変更します
		/// </summary>
		/// <param name="diffuse">標準材色</param>
		private void SelectCmbStandardColorItem(Color4 diffuse)
		{
			// Channels are rounded to bytes so they can be compared exactly with the swatches: 0.5
			// gives 127.5, which Math.Round takes to 128. Alpha is not compared.
			Byte r = (Byte)Math.Round(diffuse.R * 255);
			Byte g = (Byte)Math.Round(diffuse.G * 255);
			Byte b = (Byte)Math.Round(diffuse.B * 255);

			bool Custom_id = false;
            for (int i = 0; i < cmbStandardColor.Items.Count; i++)
            {
                // Items not built as ComboBoxItem, WrapPanel and Rectangle with a SolidColorBrush
                // throw on a cast, and the empty catch skips them.
                try
                {
					System.Windows.Controls.ComboBoxItem comboBoxItem = (System.Windows.Controls.ComboBoxItem)cmbStandardColor.Items[i];
					if (comboBoxItem == null) continue;
					System.Windows.Shapes.Rectangle rect = ((WrapPanel)comboBoxItem.Content).Children[0] as System.Windows.Shapes.Rectangle;
					if (rect == null) continue;
					System.Windows.Media.SolidColorBrush solid_color = (System.Windows.Media.SolidColorBrush)rect.Fill;
					if (solid_color.Color.R == r && solid_color.Color.G == g && solid_color.Color.B == b)
					{
						cmbStandardColor.SelectedIndex = i;
						// The matching position is recorded as the enum value, so a match among
						// the first five gives the named colour.
						m_StandardColor_CmbBox = (StandadColor_ComboBox)i;
						Custom_id = true;
						break;
					}
                }
                catch
                {
                }
            }

            // Custom swatches above index 6 are removed, except one that was just matched and
            // selected.
            for (int i = cmbStandardColor.Items.Count - 1; i > 6; i--)
			{
				if (!Custom_id || cmbStandardColor.Items[i] != cmbStandardColor.SelectedItem)
					cmbStandardColor.Items.RemoveAt(i);
			}

			if (!Custom_id)
			{
				// No swatch matched, so a custom swatch with these RGB bytes is appended, selected
				// and recorded as OtherColor.
				ComboBoxItem cmbi4 = new ComboBoxItem();
				WrapPanel panel = new WrapPanel();

				System.Windows.Shapes.Rectangle rect = new System.Windows.Shapes.Rectangle();
				rect.Fill = new SolidColorBrush(System.Windows.Media.Color.FromRgb(r, g, b));
				rect.Stroke = new SolidColorBrush(System.Windows.Media.Colors.LightGray);
				rect.Width = 32;
				rect.Height = 32;

				Label label2 = new Label();
				label2.Content = caDiy3D.Properties.Resources.StandardEditWindow_Custom;

				panel.Children.Add(rect);
				panel.Children.Add(label2);
				cmbi4.Content = panel;

				cmbStandardColor.Items.Add(cmbi4);
				cmbStandardColor.SelectedItem = cmbi4;
				m_StandardColor_CmbBox = StandadColor_ComboBox.OtherColor;
			}
		}
		/// <summary>
		/// コンボボックス：材種名入力ですに変更が行われた際のイベントハンドラ
		/// </summary>
		private void comboStandardTypeName_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// SelectedItem is a string added by SetGenre; when the selection is cleared, it is
			// null.
			textStandardTypeName.Text = (string)comboStandardTypeName.SelectedItem;

			OnComboStdGenreSelectionChanged(EventArgs.Empty);
		}
		/// <summary>
		/// テキストボックス：オリジナル材寸法を変更したイベントハンドラ
		/// </summary>
		private void textboxDiyMatCustom_TextChanged(object sender, TextChangedEventArgs e)
		{
			TextBox tb = sender as TextBox;
			float v = 0.0f;
			// Unparseable or negative text raises nothing, so listeners only see numbers of 0 or
			// more.
			if (!float.TryParse(tb.Text, out v))
				return;
			if (v < 0.0f)
				return;
			OnDiyMatCustom_TextChanged(EventArgs.Empty);
		}
		/// <summary>
		/// ボタン：オリジナル材色変更しようとしたときのイベントハンドラ
		/// </summary>
		private void buttonDiyMatColor_Click(object sender, RoutedEventArgs e)
		{
			Button button = sender as Button;
			if (button != null)
			{
				ColorPickerWindow colorpicker = new ColorPickerWindow();
				colorpicker.Owner = this;
				// The picker starts from the clicked button's current colour, or from white when
				// the background is not a solid brush. The chosen colour becomes the new
				// background, which DiyMatColor later reads.
				System.Windows.Media.SolidColorBrush solidColorBrush = button.Background as System.Windows.Media.SolidColorBrush;
				if (solidColorBrush != null)
				{
					colorpicker.SelectColor = System.Windows.Media.Color.FromArgb(solidColorBrush.Color.A, solidColorBrush.Color.R, solidColorBrush.Color.G, solidColorBrush.Color.B);
				}
				else {
					colorpicker.SelectColor = System.Windows.Media.Brushes.White.Color;
				}
				if (colorpicker.ShowDialog() == true)
				{
					button.Background = new System.Windows.Media.SolidColorBrush(colorpicker.SelectColor);
					OnDiyMatCustom_MaterialChanged(EventArgs.Empty);
				}
			}
		}
		/// <summary>
		/// テキストボックス：焦点が当たったときのイベントハンドラ
		/// </summary>
		private void textbox_GotFocus(object sender, RoutedEventArgs e)
		{
		}
		private void sliderStandardMat_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
		{
			// A slider value of 25 gives alpha 1 - 0.25 = 0.75, and RGB stays unchanged.
			int value = (int)sliderStandardOpacity.Value;
			if (baseStandard != null)
			{
				Color4 diffuse = baseStandard.Diffuse;
				diffuse.A = 1.0f - value * 0.01f;
				baseStandard.Diffuse = diffuse;
				OnStandardMaterialChanged(EventArgs.Empty);
			}

		}
		private void sliderDiyMatOpacity_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
		{
			// The value is not stored here; listeners read DiyMatOpacity, and the specular handler
			// below works the same way with DiyMatSpecular.
			OnDiyMatCustom_MaterialChanged(EventArgs.Empty);
		}
		private void sliderDiyMatSpecular_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
		{
			OnDiyMatCustom_MaterialChanged(EventArgs.Empty);
		}
		/// <summary>
		/// 鋼管材の入力チェック
		/// </summary>
		/// <param name="message">エラーメッセージ</param>
		/// <param name="box">入力エラーのテキストボックス</param>
		private bool CheckInputTubeType(ref string message, ref TextBox box)
		{
			float r, t;

			// R and wall thickness need at least 0.1, length needs at least 0.1, and the price
			// must not be below 0.
			if (!float.TryParse(textboxTubetype_R.Text, out r)
				|| r < 0.1F)
			{
				message = string.Format(caDiy3D.Properties.Resources.MainWindowStandardmsgIncorectTubeDia, labelboxTubetype_R.Content.ToString());
				box = textboxTubetype_R;
				return false;
			}
			else if (!float.TryParse(textboxTubetype_T.Text, out t)
				|| t < 0.1F)
			{
				message = string.Format(caDiy3D.Properties.Resources.MainWindowStandardmsgIncorectWireInt2, labelboxTubetype_T.Content.ToString());
				box = textboxTubetype_T;
				return false;
			}
			else
			{
				float length;
				if (!float.TryParse(textboxLengthTubeType.Text, out length)
					|| length < 0.1F)
				{
					message = string.Format(caDiy3D.Properties.Resources.MainWindowStandardmsgIncorectWireInt2, labelLengthTubeType.Content.ToString());
					box = textboxLengthTubeType;
					return false;
				}
				else if (!float.TryParse(textboxPriceTubeType.Text, out length)
					|| length < 0.0F)
				{
					message = string.Format(caDiy3D.Properties.Resources.MainWindowStandardmsgIncorectInt2, labelPriceTubeType.Content.ToString());
					box = textboxPriceTubeType;
					return false;
				}
			}
			// R must leave at least 0.2 after subtracting twice the thickness: R 10 with thickness
			// 4 leaves 2 and passes, while thickness 4.95 leaves 0.1 and fails. Unlike the other
			// shapes' thickness warning, this is an error and asks for no confirmation.
			if ((r - (t * 2.0F)) < 0.2F)
			{
				message = caDiy3D.Properties.Resources.MainWindowStandardmsgIncorectTubeThickness;
				box = textboxTubetype_T;
				return false;
			}
			return true;
		}

	}
}
