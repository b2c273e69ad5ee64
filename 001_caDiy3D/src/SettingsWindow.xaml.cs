/*
 * Edits application settings in a dialog that holds two `SettingData` objects filled from the same
 * `_2xSettings`. `OriginalSetting` is kept for restoring the theme, and `ResultSetting` receives
 * every edit. Each group of controls has a handler that rereads all controls in its group, writes
 * them into `ResultSetting` and raises that group's event, so listeners can preview the change.
 * The `m_Loading` flag stops these handlers while `ShowSetting` pushes values into the controls.
 * The theme is applied live and restored in `OnClosed` unless OK was pressed. The eight stump menu
 * combo boxes map to slots 1 to 8 of the stump menu.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MaterialDesignThemes.Wpf;
using OpenTK.Graphics;

namespace caDiy3D
{
    /// <summary>
    /// 環境設定。変更はその場で各イベントで通知し、OK で ResultSetting、キャンセルで OriginalSetting を反映させる。
    /// </summary>
    public partial class SettingsWindow
    {
        /// <summary>
        /// These names are passed unchanged to `PaletteHelper`. `ShowSetting` matches a stored
        /// color to them without regard to case.
        /// </summary>
        private static readonly string[] ThemeColors = { "red", "pink", "purple", "deeppurple", "indigo", "blue", "lightblue", "cyan", "teal",
            "green", "lightgreen", "lime", "yellow", "amber", "orange", "deeporange", "brown", "grey", "bluegrey" };
        /// <summary>
        /// Keeps the first 16 names, "red" through "deeporange", so "brown", "grey" and "bluegrey"
        /// cannot be chosen as the accent color. A stored accent of "grey" leaves the combo empty,
        /// and `Thema_Changed` then does nothing until an accent is picked.
        /// </summary>
        private static readonly string[] AccentColors = ThemeColors.Take(16).ToArray();
        /// <summary>
        /// The order must match `sizeNames` in the constructor (Large, Medium, Small), because a
        /// combo's `SelectedIndex` is used directly as an index into this array.
        /// </summary>
        private static readonly TextSize[] TextSizes = { TextSize.e_TextSizeLarge, TextSize.e_TextSizeMedium, TextSize.e_TextSizeSmall };
        /// <summary>
        /// Found with `Array.IndexOf`, which needs exact float equality. A stored pitch such as 1.5
        /// gives -1, which clears the selection, and `Grid_Changed` then keeps the stored pitch.
        /// </summary>
        private static readonly float[] GridPitches = { 0.5f, 1f, 2f };
        private static readonly int[] GridDivs = { 1, 2, 4, 5, 10 };
        /// <summary>切り株メニューの枠数(先頭の「閉じる」を含む)</summary>
        private const int STUMP_ITEM_COUNT = 9;

        /// <summary>画面に値を入れている間(InitializeComponent 中も含む)は変更を通知しない</summary>
        private bool m_Loading = true;
        private _2xStumpMenu_Object m_StumpMenuObject;
        /// <summary>
        /// Holds `STUMP_ITEM_COUNT - 1` = 8 combos for slots 1 to 8. Slot 0 is always the close
        /// item and has no combo.
        /// </summary>
        private readonly List<ComboBox> m_StumpCombos = new List<ComboBox>();

        public event EventHandler<EventArgsChgBackground> BackgroundChanged;
        public event EventHandler<EventArgsChgGridSetting> FloorGridChanged;
        public event EventHandler<EventArgsChgTextSetting> TextSettingChanged;
        public event EventHandler<EventArgsChgManipulatorSetting> ManipulatorSettingChanged;
        public event EventHandler<EventArgsChgPartsNameSetting> PartsNameSettingChanged;
        public event EventHandler<EventArgsDistanceMeasureSettings> DistanceDisplaySettingsChanged;

        /// <summary>開いた時の設定(キャンセル時に戻す)</summary>
        public SettingData OriginalSetting { get; private set; }
        /// <summary>編集結果</summary>
        public SettingData ResultSetting { get; private set; }

        /// <summary>
        /// The setter only shows the object's items in the combos and needs a non-null value and
        /// combos that already exist, so it must be set after construction.
        /// </summary>
        public _2xStumpMenu_Object StumpMenuObject
        {
            get { return m_StumpMenuObject; }
            set
            {
                m_StumpMenuObject = value;
                ShowStumpItems(value.StumpItemTypes);
            }
        }

        /// <summary>
        /// Editing starts from `ResultSetting`. `OriginalSetting` is only read again for the
        /// culture comparison on OK and the theme restore on close.
        /// </summary>
        public SettingsWindow(_2xSettings settings, System.Drawing.FontFamily[] fontFamilies)
        {
            InitializeComponent();
            OriginalSetting = new SettingData();
            OriginalSetting.SetSettingData(settings);
            ResultSetting = new SettingData();
            ResultSetting.SetSettingData(settings);

            comboMainColor.ItemsSource = ThemeColors;
            comboSubColor.ItemsSource = AccentColors;
            comboLanguage.ItemsSource = CultureResources.Cultures;
            string[] sizeNames = { Properties.Resources.SettingsWindowRadioButtonDistFontSizeLarge, Properties.Resources.SettingsWindowRadioButtonDistFontSizeMedium, Properties.Resources.SettingsWindowRadioButtonDistFontSizeSmall };
            // A null font array gives empty font lists. A stored font name that is not in the list
            // then selects nothing, and the handlers keep the stored name through their `??`
            // fallbacks.
            string[] fontNames = (fontFamilies ?? new System.Drawing.FontFamily[0]).Select(f => f.Name).ToArray();
            foreach (ComboBox combo in new[] { comboTextSize, comboPartsNameSize, comboDistanceSize })
            {
                combo.ItemsSource = sizeNames;
            }
            foreach (ComboBox combo in new[] { comboTextFont, comboPartsNameFont, comboDistanceFont })
            {
                combo.ItemsSource = fontNames;
            }
            // The close item is removed from the choices so it can only appear in slot 0.
            List<StumpItemType_Object> stumpTypes = Enum.GetValues(typeof(StumpItemType_Object)).Cast<StumpItemType_Object>()
                .Where(t => t != StumpItemType_Object.Close).ToList();
            // Starts at 1 so that 8 combos are created, one for each slot after the fixed close
            // item.
            for (int i = 1; i < STUMP_ITEM_COUNT; i++)
            {
                ComboBox combo = new ComboBox { ItemsSource = stumpTypes, Margin = new Thickness(0, 2, 0, 2) };
                m_StumpCombos.Add(combo);
                panelStumpMenu.Children.Add(combo);
            }

            // Runs while `m_Loading` is still true from `InitializeComponent`, so filling the
            // controls raises no change events.
            ShowSetting(ResultSetting);
            CultureInfo culture = CultureResources.Cultures.FirstOrDefault(c => c.Name == settings.Culture);
            // An unknown or empty stored culture falls back to the first culture in the list.
            comboLanguage.SelectedItem = culture ?? CultureResources.Cultures[0];
        }

        /// <summary>
        /// Selections are made by value lookup. A value missing from its array gives index -1 and
        /// an empty combo. Handlers treat an empty combo as "keep the current value".
        /// </summary>
        private void ShowSetting(SettingData s)
        {
            m_Loading = true;
            radioDarkThema.IsChecked = s.IsDark;
            radioLightThema.IsChecked = !s.IsDark;
            comboMainColor.SelectedItem = ThemeColors.FirstOrDefault(c => string.Equals(c, s.ThemeMainColor, StringComparison.OrdinalIgnoreCase));
            comboSubColor.SelectedItem = AccentColors.FirstOrDefault(c => string.Equals(c, s.ThemeSubColor, StringComparison.OrdinalIgnoreCase));
            listBackground.SelectedIndex = (int)s.SceneBackgroundMode;
            sliderMainGrid.Value = s.FloorMainGridBrightness;
            sliderSubGrid.Value = s.FloorSubGridBrightness;
            comboGridPitch.SelectedIndex = Array.IndexOf(GridPitches, s.FloorGridPitch);
            comboGridDiv.SelectedIndex = Array.IndexOf(GridDivs, s.FloorGridDiv);
            comboTextSize.SelectedIndex = Array.IndexOf(TextSizes, s.ObjectTextSize);
            comboTextFont.SelectedItem = s.ObjectTextFont;
            checkTextBold.IsChecked = s.ObjectTextStyle.HasFlag(System.Drawing.FontStyle.Bold);
            checkTextItalic.IsChecked = s.ObjectTextStyle.HasFlag(System.Drawing.FontStyle.Italic);
            checkTextBillboard.IsChecked = s.ObjectTextBillboard;
            checkDirectionalMove.IsChecked = s.DirectionalMove;
            checkChangeMovePosition.IsChecked = s.ChangeMovePosition;
            checkPutDropToFloor.IsChecked = s.PutDropToFloor;
            checkRotationHandle.IsChecked = s.RotationHandle;
            checkChangeRotationPosition.IsChecked = s.ChangeRotationPosition;
            checkResetRotation.IsChecked = s.ResetRotation;
            comboPartsNameSize.SelectedIndex = Array.IndexOf(TextSizes, s.PartsNameTextSize);
            comboPartsNameFont.SelectedItem = s.PartsNameFontFamily;
            checkPartsNameBold.IsChecked = s.PartsNameFontStyle.HasFlag(System.Drawing.FontStyle.Bold);
            checkPartsNameItalic.IsChecked = s.PartsNameFontStyle.HasFlag(System.Drawing.FontStyle.Italic);
            buttonPartsNameColor.Background = ToBrush(s.PartsNameColor);
            checkDisplayDistance.IsChecked = s.ShowDistanceLines;
            comboDistanceSize.SelectedIndex = Array.IndexOf(TextSizes, s.DistanceLinesTextSize);
            comboDistanceFont.SelectedItem = s.DistanceLinesTextFontFamily;
            checkDistanceBold.IsChecked = s.DistanceLinesTextFontStyle.HasFlag(System.Drawing.FontStyle.Bold);
            checkDistanceItalic.IsChecked = s.DistanceLinesTextFontStyle.HasFlag(System.Drawing.FontStyle.Italic);
            buttonDistanceColor.Background = ToBrush(s.DistanceLinesColor);
            // The opacity slider shows the alpha of the distance color, a float from 0 to 1 in
            // `Color4`. The color buttons show only its RGB.
            sliderDistanceOpacity.Value = s.DistanceLinesColor.A;
            sliderDistanceWidth.Value = s.DistanceLinesWidth;
            checkDeleteMsg.IsChecked = s.DeleteMessageConfirmation;
            checkGuidanceMsg.IsChecked = s.GuidanceMessageConfirmation;
            checkOverlapSave.IsChecked = s.OverlapCheckSave;
            checkVersion.IsChecked = s.IsVersionNotification;
            checkWhatisNew.IsChecked = s.IsWhatisNewNotification;
            m_Loading = false;
        }

        /// <summary>
        /// Entry 0 of `types` is taken to be the close item and is skipped, so combo i shows
        /// `types[i + 1]`. With 5 types, combos 0 to 3 get `types[1]` to `types[4]`, and combos 4
        /// to 7 get `Non`.
        /// </summary>
        private void ShowStumpItems(IList<StumpItemType_Object> types)
        {
            for (int i = 0; i < m_StumpCombos.Count; i++)
            {
                m_StumpCombos[i].SelectedItem = (i + 1 < types.Count) ? types[i + 1] : StumpItemType_Object.Non;
            }
        }

        /// <summary>
        /// 切り株メニューの並び(先頭は「閉じる」)
        /// </summary>
        public void GetStumpMenuSetting(ref StumpItemType_Object[] items)
        {
            // The caller's array must have at least one element. Slots 1 onward are filled up to
            // the shorter of the array length and the combo count plus one. For a 9-element array,
            // `items[1]` to `items[8]` come from combos 0 to 7, and an empty combo gives `Non`.
            items[0] = StumpItemType_Object.Close;
            for (int i = 1; i < items.Length && i - 1 < m_StumpCombos.Count; i++)
            {
                object selected = m_StumpCombos[i - 1].SelectedItem;
                items[i] = (selected != null) ? (StumpItemType_Object)selected : StumpItemType_Object.Non;
            }
        }

        private static System.Drawing.FontStyle GetFontStyle(CheckBox bold, CheckBox italic)
        {
            // An unset (null) check box counts as off. Both boxes checked gives Bold | Italic.
            // Neither checked gives Regular.
            return (bold.IsChecked == true ? System.Drawing.FontStyle.Bold : System.Drawing.FontStyle.Regular)
                 | (italic.IsChecked == true ? System.Drawing.FontStyle.Italic : System.Drawing.FontStyle.Regular);
        }

        private static TextSize GetTextSize(ComboBox combo, TextSize current)
        {
            // With no selection (index -1) the current size is kept instead of indexing the array.
            return (combo.SelectedIndex >= 0) ? TextSizes[combo.SelectedIndex] : current;
        }

        private static System.Windows.Media.SolidColorBrush ToBrush(Color4 c)
        {
            // Alpha is forced to 1 so the button always shows an opaque color. `FromScRgb` reads
            // the 0 to 1 `Color4` components as scRGB values.
            return new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromScRgb(1f, c.R, c.G, c.B));
        }

        private static void ApplyTheme(SettingData s)
        {
            // The palette is changed for the whole application immediately. This is why a
            // cancelled dialog must call this method again with `OriginalSetting`.
            PaletteHelper ph = new PaletteHelper();
            ph.SetLightDark(s.IsDark);
            ph.ReplacePrimaryColor(s.ThemeMainColor);
            ph.ReplaceAccentColor(s.ThemeSubColor);
        }

        private void Thema_Changed(object sender, RoutedEventArgs e)
        {
            // Both color combos must have a selection, or nothing is written and the theme stays
            // as it is.
            if (m_Loading || comboMainColor.SelectedItem == null || comboSubColor.SelectedItem == null) return;
            ResultSetting.IsDark = radioDarkThema.IsChecked == true;
            ResultSetting.ThemeMainColor = (string)comboMainColor.SelectedItem;
            ResultSetting.ThemeSubColor = (string)comboSubColor.SelectedItem;
            ApplyTheme(ResultSetting);
        }

        private void listBackground_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (m_Loading || listBackground.SelectedIndex < 0) return;
            // The list index is cast straight to `BackgroundMode`, so the list items must be in
            // the same order as the enum values. `e` is never read, which is why the reset button
            // can pass null.
            ResultSetting.SceneBackgroundMode = (BackgroundMode)listBackground.SelectedIndex;
            BackgroundChanged?.Invoke(this, new EventArgsChgBackground { mode = ResultSetting.SceneBackgroundMode });
        }

        private void Grid_Changed(object sender, RoutedEventArgs e)
        {
            if (m_Loading) return;
            // Slider values are truncated to int, so 127.8 becomes 127.
            ResultSetting.FloorMainGridBrightness = (int)sliderMainGrid.Value;
            ResultSetting.FloorSubGridBrightness = (int)sliderSubGrid.Value;
            // Pitch and division are left unchanged when their combo has no selection.
            if (comboGridPitch.SelectedIndex >= 0) ResultSetting.FloorGridPitch = GridPitches[comboGridPitch.SelectedIndex];
            if (comboGridDiv.SelectedIndex >= 0) ResultSetting.FloorGridDiv = GridDivs[comboGridDiv.SelectedIndex];
            FloorGridChanged?.Invoke(this, new EventArgsChgGridSetting
            {
                MainGridBrightness = ResultSetting.FloorMainGridBrightness,
                SubGridBrightness = ResultSetting.FloorSubGridBrightness,
                MainGridPitch = ResultSetting.FloorGridPitch,
                SubGridDiv = ResultSetting.FloorGridDiv
            });
        }

        private void Grid_Changed(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Slider `ValueChanged` events arrive with this argument type.
            // `RoutedPropertyChangedEventArgs` derives from `RoutedEventArgs`, so the call goes to
            // the main handler.
            Grid_Changed(sender, (RoutedEventArgs)e);
        }

        private void Text_Changed(object sender, RoutedEventArgs e)
        {
            if (m_Loading) return;
            // Every text control is reread whichever one fired, so the event always carries the
            // whole text setting.
            ResultSetting.ObjectTextSize = GetTextSize(comboTextSize, ResultSetting.ObjectTextSize);
            ResultSetting.ObjectTextFont = (string)comboTextFont.SelectedItem ?? ResultSetting.ObjectTextFont;
            ResultSetting.ObjectTextStyle = GetFontStyle(checkTextBold, checkTextItalic);
            ResultSetting.ObjectTextBillboard = checkTextBillboard.IsChecked == true;
            TextSettingChanged?.Invoke(this, new EventArgsChgTextSetting
            {
                TextSize = ResultSetting.ObjectTextSize,
                TextStyle = ResultSetting.ObjectTextStyle,
                TextFont = ResultSetting.ObjectTextFont,
                TextBillboard = ResultSetting.ObjectTextBillboard
            });
        }

        private void Manipulator_Changed(object sender, RoutedEventArgs e)
        {
            if (m_Loading) return;
            ResultSetting.DirectionalMove = checkDirectionalMove.IsChecked == true;
            ResultSetting.ChangeMovePosition = checkChangeMovePosition.IsChecked == true;
            ResultSetting.PutDropToFloor = checkPutDropToFloor.IsChecked == true;
            ResultSetting.RotationHandle = checkRotationHandle.IsChecked == true;
            ResultSetting.ChangeRotationPosition = checkChangeRotationPosition.IsChecked == true;
            ResultSetting.ResetRotation = checkResetRotation.IsChecked == true;
            ManipulatorSettingChanged?.Invoke(this, new EventArgsChgManipulatorSetting
            {
                isDirectionalMove = ResultSetting.DirectionalMove,
                isChangeMovePosition = ResultSetting.ChangeMovePosition,
                isPutDropToFloor = ResultSetting.PutDropToFloor,
                isRotationHandle = ResultSetting.RotationHandle,
                isChangeRotationPosition = ResultSetting.ChangeRotationPosition,
                isResetRotation = ResultSetting.ResetRotation
            });
        }

        private void PartsName_Changed(object sender, RoutedEventArgs e)
        {
            if (m_Loading) return;
            // The name color is not read from a control here. It comes from `ResultSetting`, where
            // `buttonPartsNameColor_Click` stores it before calling this method.
            ResultSetting.PartsNameTextSize = GetTextSize(comboPartsNameSize, ResultSetting.PartsNameTextSize);
            ResultSetting.PartsNameFontFamily = (string)comboPartsNameFont.SelectedItem ?? ResultSetting.PartsNameFontFamily;
            ResultSetting.PartsNameFontStyle = GetFontStyle(checkPartsNameBold, checkPartsNameItalic);
            PartsNameSettingChanged?.Invoke(this, new EventArgsChgPartsNameSetting
            {
                TextSize = ResultSetting.PartsNameTextSize,
                TextFontFamily = ResultSetting.PartsNameFontFamily,
                TextColor = ResultSetting.PartsNameColor,
                TextFontStyle = ResultSetting.PartsNameFontStyle
            });
        }

        private void Distance_Changed(object sender, RoutedEventArgs e)
        {
            if (m_Loading) return;
            // RGB is taken from `ResultSetting` and only alpha from the slider. A color of (1, 0,
            // 0, 1) with the slider at 0.4 becomes (1, 0, 0, 0.4).
            Color4 c = ResultSetting.DistanceLinesColor;
            ResultSetting.ShowDistanceLines = checkDisplayDistance.IsChecked == true;
            ResultSetting.DistanceLinesTextSize = GetTextSize(comboDistanceSize, ResultSetting.DistanceLinesTextSize);
            ResultSetting.DistanceLinesTextFontFamily = (string)comboDistanceFont.SelectedItem ?? ResultSetting.DistanceLinesTextFontFamily;
            ResultSetting.DistanceLinesTextFontStyle = GetFontStyle(checkDistanceBold, checkDistanceItalic);
            ResultSetting.DistanceLinesColor = new Color4(c.R, c.G, c.B, (float)sliderDistanceOpacity.Value);
            ResultSetting.DistanceLinesWidth = (float)sliderDistanceWidth.Value;
            DistanceDisplaySettingsChanged?.Invoke(this, new EventArgsDistanceMeasureSettings
            {
                ShowDisplayLines = ResultSetting.ShowDistanceLines,
                DistanceLinesTextSize = ResultSetting.DistanceLinesTextSize,
                DistanceLinesTextFontStyle = ResultSetting.DistanceLinesTextFontStyle,
                DistanceLinesTextFontFamily = ResultSetting.DistanceLinesTextFontFamily,
                DistanceLinesColor = ResultSetting.DistanceLinesColor,
                DistanceLinesWidth = ResultSetting.DistanceLinesWidth
            });
        }

        private void Distance_Changed(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Routes slider value changes for opacity and width to the main distance handler.
            Distance_Changed(sender, (RoutedEventArgs)e);
        }

        /// <summary>
        /// 色選択。選ばれた時 true
        /// </summary>
        private static bool PickColor(ref Color4 color)
        {
            // The 0 to 1 components are scaled to 0 to 255 and truncated, so 0.5 becomes 127. The
            // dialog edits RGB only.
            using (var dlg = new System.Windows.Forms.ColorDialog { Color = System.Drawing.Color.FromArgb((int)(color.R * 255), (int)(color.G * 255), (int)(color.B * 255)) })
            {
                if (dlg.ShowDialog() != System.Windows.Forms.DialogResult.OK) return false;
                // Alpha is carried over from the input, so picking a color keeps the current
                // opacity. When the dialog is cancelled, the method returns false and `color` is
                // left as it was.
                color = new Color4(dlg.Color.R / 255f, dlg.Color.G / 255f, dlg.Color.B / 255f, color.A);
                return true;
            }
        }

        private void buttonPartsNameColor_Click(object sender, RoutedEventArgs e)
        {
            Color4 c = ResultSetting.PartsNameColor;
            // If the dialog is cancelled, nothing changes and no event is raised.
            if (!PickColor(ref c)) return;
            ResultSetting.PartsNameColor = c;
            buttonPartsNameColor.Background = ToBrush(c);
            // Reuses the handler to raise `PartsNameSettingChanged`. The handler rereads the other
            // name controls and takes the new color from `ResultSetting`.
            PartsName_Changed(sender, e);
        }

        private void buttonDistanceColor_Click(object sender, RoutedEventArgs e)
        {
            Color4 c = ResultSetting.DistanceLinesColor;
            if (!PickColor(ref c)) return;
            ResultSetting.DistanceLinesColor = c;
            buttonDistanceColor.Background = ToBrush(c);
            // `Distance_Changed` reads the new RGB back from `ResultSetting` and sets alpha from
            // the opacity slider.
            Distance_Changed(sender, e);
        }

        private void buttonStumpInit_Click(object sender, RoutedEventArgs e)
        {
            // Shows the items of a newly created default menu object in the combos only.
            // `m_StumpMenuObject` itself is not replaced.
            ShowStumpItems(new _2xStumpMenu_Object().StumpItemTypes);
        }

        /// <summary>
        /// すべて既定値に戻す(言語はそのまま)。表示中の画面にも反映する。
        /// </summary>
        private void buttonAllReset_Click(object sender, RoutedEventArgs e)
        {
            // A new `SettingData` supplies the defaults. Only the culture is carried over, and
            // `OriginalSetting` is not touched, so Cancel still restores the original theme.
            SettingData reset = new SettingData();
            reset.Culture = ResultSetting.Culture;
            ResultSetting = reset;
            // `ShowSetting` suppresses all change events. The handlers below are therefore called
            // one by one, after the controls hold the defaults, to send each group to the
            // listeners.
            ShowSetting(ResultSetting);
            ApplyTheme(ResultSetting);
            listBackground_SelectionChanged(sender, null);
            Grid_Changed(sender, e);
            Text_Changed(sender, e);
            Manipulator_Changed(sender, e);
            PartsName_Changed(sender, e);
            Distance_Changed(sender, e);
            buttonStumpInit_Click(sender, e);
        }

        private void buttonOK_Click(object sender, RoutedEventArgs e)
        {
            // These check boxes have no change handler and are read only here. Until OK is
            // pressed, `ResultSetting` keeps their opening values.
            ResultSetting.DeleteMessageConfirmation = checkDeleteMsg.IsChecked == true;
            ResultSetting.GuidanceMessageConfirmation = checkGuidanceMsg.IsChecked == true;
            ResultSetting.OverlapCheckSave = checkOverlapSave.IsChecked == true;
            ResultSetting.IsVersionNotification = checkVersion.IsChecked == true;
            ResultSetting.IsWhatisNewNotification = checkWhatisNew.IsChecked == true;

            // 言語が変わった時だけ切り替えを指示する(ja-JP, en-US, de-DE)
            CultureInfo culture = comboLanguage.SelectedItem as CultureInfo;
            // The choice is compared with the culture at opening, not with `ResultSetting`.
            // `IsCulture` stays as loaded unless the language actually differs.
            if (culture != null && culture.Name != OriginalSetting.Culture)
            {
                ResultSetting.Culture = culture.Name;
                ResultSetting.IsCulture = true;
            }
            // Setting `DialogResult` closes the dialog, and `OnClosed` then sees true and keeps
            // the new theme.
            this.DialogResult = true;
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // Cancel, the close box, or any other close without OK restores only the theme. The
            // events already raised for background, grid, text, manipulator, name and distance
            // settings are not undone by this window.
            if (this.DialogResult != true)
            {
                ApplyTheme(OriginalSetting);
            }
        }
    }
}
