/*
 * Holds the editor's user preferences (theme colours, floor grid, culture, scene background,
 * object text, notification and confirmation flags, move and rotation options, distance-line and
 * part-name text styles) as one plain object, and also supplies a WPF converter that binds an enum
 * property to a group of radio buttons. SettingData starts from built-in defaults in its
 * constructor. SetSettingData copies values in from a _2xSettings, and GetSettingData writes them
 * back out. The two copy methods have to name the same members, or a value is lost on the round
 * trip. ResetFloorGrid and SetDefaultDistanceMeaureProperty each restore one group of values, and
 * the constructor calls both.
 */
using System;
using System.Windows;
using System.Xml.Serialization;
using System.Reflection;

namespace caDiy3D
{
    /// <summary>
    /// Enumをbool変換(Radioボタン用)
    /// </summary>
    public class EnumToBooleanConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// Returns true when the bound enum value is the member named by the converter parameter.
        /// For example, value BackgroundMode.e_Background1 with parameter "e_Background1" gives
        /// true, and any other member gives false, so exactly one radio button in the group shows
        /// as checked.
        /// </summary>
        public object Convert(object value, Type targetType,
             object parameter, System.Globalization.CultureInfo culture)
        {

            string parameterString = parameter as string;
            if (parameterString == null)
                return DependencyProperty.UnsetValue;

            // A value that is not a defined member of its own enum type, such as an integer cast
            // to the enum, yields UnsetValue instead of a boolean.
            if (Enum.IsDefined(value.GetType(), value) == false)
                return DependencyProperty.UnsetValue;

            // The parameter is parsed against the value's runtime enum type, so the same converter
            // serves any enum. A parameter that names no member makes Enum.Parse throw.
            object parameterValue = Enum.Parse(value.GetType(), parameterString);

            return parameterValue.Equals(value);
        }

        /// <summary>
        /// Works in reverse: a checked button (value true) turns its parameter into a member of
        /// targetType.
        /// </summary>
        public object ConvertBack(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            var str = parameter as string;
            if (str == null)
                return DependencyProperty.UnsetValue;

            // Anything but true returns UnsetValue, so the button being unchecked does not write a
            // value back to the source.
            return true.Equals(value) ? Enum.Parse(targetType, str) : DependencyProperty.UnsetValue;
        }
    }

    /// <summary>
    /// Mutable settings container. Properties backed by private fields and the later
    /// auto-properties behave the same way: each getter and setter only reads or stores the value,
    /// with no checks and no change notification.
    /// </summary>
    public class SettingData
    {
        public bool IsDark
        {
            get { return isDark; }
            set { isDark = value; }
        }

        public string ThemeMainColor
        {
            get { return themeMainColor; }
            set { themeMainColor = value; }
        }
        public string ThemeSubColor
        {
            get { return themeSubColor; }
            set { themeSubColor = value; }
        }

        public int FloorGridDiv
        {
            get { return floorGridDiv; }
            set
            {
                floorGridDiv = value;
            }
        }

        public float FloorGridPitch
        {
            get { return floorGridPitch; }
            set
            {
                floorGridPitch = value;
            }
        }

        public System.Drawing.Color FloorColor
        {
            get { return floorColor; }
            set
            {
                floorColor = value;
            }
        }

        public string Culture
        {
            get { return culture; }
            set
            {
                culture = value;
            }
        }

        public bool IsCulture
        {
            get { return isculture; }
            set
            {
                isculture = value;
            }
        }

        public BackgroundMode SceneBackgroundMode
        {
            get { return sceneBackgroundMode; }
            set { sceneBackgroundMode = value; }
        }

        public TextSize ObjectTextSize
        {
            get { return objectTextSize;  }
            set { objectTextSize = value; }
        }

        public System.Drawing.FontStyle ObjectTextStyle
        {
            get { return objectTextStyle; }
            set { objectTextStyle = value; }
        }

        public string ObjectTextFont
        {
            get { return objectTextFont; }
            set { objectTextFont = value; }
        }

        public bool ObjectTextBillboard
        {
            get { return objectTextBillboard; }
            set { objectTextBillboard = value; }
        }

        public int FloorMainGridBrightness
        {
            get { return floorMainGridBrightness; }
            set { floorMainGridBrightness = value; }
        }

        public int FloorSubGridBrightness
        {
            get { return floorSubGridBrightness; }
            set { floorSubGridBrightness = value; }
        }

        public bool IsVersionNotification
        {
            get { return isVersionNotification; }
            set { isVersionNotification = value; }
        }

        public bool IsWhatisNewNotification
        {
            get { return isWhatisNewNotification; }
            set { isWhatisNewNotification = value; }
        }

        public bool DeleteMessageConfirmation
        {
            get { return deleteMessageConfirmation; }
            set { deleteMessageConfirmation = value; }
        }

        public bool GuidanceMessageConfirmation
        {
            get { return guidanceMessageConfirmation; }
            set { guidanceMessageConfirmation = value; }
        }

        public bool OverlapCheckSave
        {
            get { return overlapCheckSave; }
            set { overlapCheckSave = value; }
        }

        public bool DirectionalMove
        {
            get { return isDirectionalMove; }
            set { isDirectionalMove = value; }
        }
        public bool ChangeMovePosition
        {
            get { return isChangeMovePosition; }
            set { isChangeMovePosition = value; }
        }
        public bool PutDropToFloor
        {
            get { return isPutDropToFloor; }
            set { isPutDropToFloor = value; }
        }

        public bool RotationHandle
        {
            get { return isRotationHandle; }
            set { isRotationHandle = value; }
        }
        public bool ChangeRotationPosition
        {
            get { return isChangeRotationPosition; }
            set { isChangeRotationPosition = value; }
        }
        public bool ResetRotation
        {
            get { return isResetRotation; }
            set { isResetRotation = value; }
        }
        /// <summary>
        /// These distance-line and part-name auto-properties have no backing fields of their own.
        /// They are set by SetDefaultDistanceMeaureProperty, by the constructor and by
        /// SetSettingData.
        /// </summary>
        public bool ShowDistanceLines { get; set; }
        public TextSize DistanceLinesTextSize { get; set; }
        public OpenTK.Graphics.Color4 DistanceLinesColor { get; set; }
        public string DistanceLinesTextFontFamily { get; set; }
        public System.Drawing.FontStyle DistanceLinesTextFontStyle { get; set; }
        public float DistanceLinesWidth { get; set; }

        public TextSize PartsNameTextSize { get; set; }
        public string PartsNameFontFamily { get; set; }
        public OpenTK.Graphics.Color4 PartsNameColor { get; set; }
        public System.Drawing.FontStyle PartsNameFontStyle { get; set; }

        private bool isDark;
        private string themeMainColor;
        private string themeSubColor;
        private int floorGridDiv;
        private float floorGridPitch;
        private System.Drawing.Color floorColor;
        /// <summary>
        /// Culture text and its IsCulture flag are stored separately; neither one is derived from
        /// the other in this class.
        /// </summary>
        private string culture;
        private bool isculture;
        private BackgroundMode sceneBackgroundMode;
        private TextSize objectTextSize;
        private System.Drawing.FontStyle objectTextStyle;
        private string objectTextFont;
        private bool objectTextBillboard;
        private int floorMainGridBrightness;
        private int floorSubGridBrightness;
        private bool isVersionNotification;
        private bool isWhatisNewNotification;
        private bool deleteMessageConfirmation;
        private bool guidanceMessageConfirmation;
        private bool overlapCheckSave;
        private bool isDirectionalMove;
        private bool isChangeMovePosition;
        private bool isPutDropToFloor;
        private bool isRotationHandle;
        private bool isChangeRotationPosition;
        private bool isResetRotation;

        /// <summary>
        /// Defaults applied on construction. Fields not assigned here keep their type defaults:
        /// floorColor is an empty Color, culture is null, and deleteMessageConfirmation,
        /// guidanceMessageConfirmation and overlapCheckSave are false.
        /// </summary>
        public SettingData()
        {
            isculture = false;
            isDark = false;
            themeMainColor = "teal";
            themeSubColor = "Amber";
            // Sets grid division 5, pitch 1 and brightness 50/70. The two brightness lines below
            // assign the same values again.
            ResetFloorGrid();
            sceneBackgroundMode = BackgroundMode.e_Background1;
            objectTextSize = TextSize.e_TextSizeMedium;
            objectTextStyle = System.Drawing.FontStyle.Regular;
            objectTextFont = "Meiryo UI";
            objectTextBillboard = false;
            floorMainGridBrightness = 50;
            floorSubGridBrightness = 70;
            isVersionNotification = true;
            isWhatisNewNotification = true;

            isDirectionalMove = true;
            isChangeMovePosition = true;
            isPutDropToFloor = true;
            isRotationHandle = true;
            isChangeRotationPosition = true;
            isResetRotation = true;

            //SetDefaultDistanceMeaureProperty
            SetDefaultDistanceMeaureProperty();

            // 文字表示
            PartsNameTextSize = TextSize.e_TextSizeMedium;
            PartsNameFontFamily = "Meiryo UI";
            // Color4 takes red, green, blue and alpha in the range 0 to 1, so this is fully opaque
            // black.
            PartsNameColor = new OpenTK.Graphics.Color4(0f, 0f, 0f, 1f);
            PartsNameFontStyle = System.Drawing.FontStyle.Regular;
        }

        /// <summary>
        /// Overwrites every setting from the given _2xSettings except floorColor's siblings that
        /// have no source; the argument is only read.
        /// </summary>
        public void SetSettingData(_2xSettings setting)
        {
            // isculture is always reset to false here rather than copied from setting.IsCulture,
            // while GetSettingData does write IsCulture out.
            isculture = false;
            isDark = setting.IsDark;
            themeMainColor = setting.ThemeMainColor;
            themeSubColor = setting.ThemeSubColor;
            floorGridDiv = setting.FloorGridDiv;
            floorGridPitch = setting.FloorGridPitch;
            floorColor = setting.FloorColor;
            culture = setting.Culture;
            sceneBackgroundMode = setting.SceneBackgroundMode;
            objectTextSize = setting.ObjectTextSize;
            objectTextStyle = setting.ObjectTextStyle;
            objectTextFont = setting.ObjectTextFont;
            objectTextBillboard = setting.ObjectTextBillboard;
            floorMainGridBrightness = setting.FloorMainGridBrightness;
            floorSubGridBrightness = setting.FloorSubGridBrightness;
            isVersionNotification = setting.IsVersionNotification;
            isWhatisNewNotification = setting.IsWhatisNewNotification;
            // Member names differ between the two classes: deleteMessageConfirmation maps to
            // ShowDeleteMessageBox, guidanceMessageConfirmation to ShowGuidanceMessageBox, and
            // PartsNameTextSize to PartsNameSize.
            deleteMessageConfirmation = setting.ShowDeleteMessageBox;
            guidanceMessageConfirmation = setting.ShowGuidanceMessageBox;
            overlapCheckSave = setting.OverlapCheckSave;
            isDirectionalMove = setting.DirectionalMove;
            isChangeMovePosition = setting.ChangeMovePosition;
            isPutDropToFloor = setting.PutDropToFloor;
            isRotationHandle = setting.RotationHandle;
            isChangeRotationPosition = setting.ChangeRotationPosition;
            isResetRotation = setting.ResetRotation;
            ShowDistanceLines = setting.ShowDistanceLines;
            DistanceLinesTextSize = setting.DistanceLinesTextSize;
            DistanceLinesTextFontStyle = setting.DistanceLinesTextFontStyle;
            DistanceLinesTextFontFamily = setting.DistanceLinesTextFontFamily;
            DistanceLinesColor = setting.DistanceLinesColor;
            DistanceLinesWidth = setting.DistanceLinesWidth;

            //文字表示
            PartsNameTextSize = setting.PartsNameSize;
            // Part-name text settings, copied field by field like the rest.
            PartsNameFontFamily = setting.PartsNameFontFamily;
            PartsNameColor = setting.PartsNameColor;
            PartsNameFontStyle = setting.PartsNameFontStyle;
        }
        /// <summary>
        /// Despite its name, this method writes this object's values into the argument and returns
        /// nothing. It is the mirror of SetSettingData, member for member.
        /// </summary>
        public void GetSettingData(_2xSettings setting)
        {
            // IsCulture is written out here even though SetSettingData never reads it back.
            setting.IsCulture = isculture;
            setting.IsDark = isDark;
            setting.ThemeMainColor = themeMainColor;
            setting.ThemeSubColor = themeSubColor;
            setting.FloorGridDiv = floorGridDiv;
            setting.FloorGridPitch = floorGridPitch;
            setting.FloorColor = floorColor;
            setting.Culture = culture;
            setting.SceneBackgroundMode = sceneBackgroundMode;
            setting.ObjectTextSize = objectTextSize;
            setting.ObjectTextStyle = objectTextStyle;
            setting.ObjectTextFont = objectTextFont;
            setting.ObjectTextBillboard = objectTextBillboard;
            setting.FloorMainGridBrightness = floorMainGridBrightness;
            setting.FloorSubGridBrightness = floorSubGridBrightness;
            setting.IsVersionNotification = isVersionNotification;
            setting.IsWhatisNewNotification = isWhatisNewNotification;
            setting.ShowDeleteMessageBox = deleteMessageConfirmation;
            setting.ShowGuidanceMessageBox = guidanceMessageConfirmation;
            setting.OverlapCheckSave = overlapCheckSave;
            setting.DirectionalMove = isDirectionalMove;
            setting.ChangeMovePosition = isChangeMovePosition;
            setting.PutDropToFloor = isPutDropToFloor;
            setting.RotationHandle = isRotationHandle;
            setting.ChangeRotationPosition = isChangeRotationPosition;
            setting.ResetRotation = isResetRotation;
            setting.ShowDistanceLines = ShowDistanceLines;
            setting.DistanceLinesTextSize = DistanceLinesTextSize;
            setting.DistanceLinesTextFontStyle = DistanceLinesTextFontStyle;
            setting.DistanceLinesTextFontFamily = DistanceLinesTextFontFamily;
            setting.DistanceLinesColor = DistanceLinesColor;
            setting.DistanceLinesWidth = DistanceLinesWidth;

            //文字表示
            setting.PartsNameSize = PartsNameTextSize;
            setting.PartsNameFontFamily = PartsNameFontFamily;
            setting.PartsNameColor = PartsNameColor;
            setting.PartsNameFontStyle = PartsNameFontStyle;
        }


        /// <summary>
        /// Resets only the distance-line group: lines shown, medium regular "Meiryo UI" text,
        /// translucent black colour and a width of 0.5.
        /// </summary>
        public void SetDefaultDistanceMeaureProperty()
        {
            // 距離表示
            ShowDistanceLines = true;
            DistanceLinesTextSize = TextSize.e_TextSizeMedium;
            DistanceLinesTextFontStyle = System.Drawing.FontStyle.Regular;
            DistanceLinesTextFontFamily = "Meiryo UI";
            // Black with alpha 0.2, which makes the lines about 20 percent opaque.
            DistanceLinesColor = new OpenTK.Graphics.Color4(0f, 0f, 0f, 0.2f);
            DistanceLinesWidth = 0.5f;
        }

        /// <summary>
        /// 床の設定をリセット
        /// </summary>
        public void ResetFloorGrid()
        {
            // Restores the floor grid's brightness, division count and pitch. floorColor is left
            // unchanged.
            floorMainGridBrightness = 50;
            floorSubGridBrightness = 70;
            // With 5 divisions and a pitch of 1, the grid is split into 5 sub-cells per pitch step
            // of 1 unit.
            floorGridDiv = 5;
            floorGridPitch = 1f;
        }
    }
}
