/*
 * Holds the user's preferences as one object that XmlSerializer writes to and reads from a single
 * settings file, along with file and material history lists. The static Instance is the copy the
 * rest of the program shares. LoadFromXmlFile, called on a default-constructed object, sets
 * Instance either to the object read from the file or to itself. SaveToXmlFile writes whichever
 * object it is called on. Only public instance properties with both get and set are written, so
 * the two static properties are never saved.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace caDiy3D
{
    /// <summary>
    /// 環境設定(ユーザーAppData\<exe名>.config にXMLで保存)
    /// LoadFromXmlFile が共有の Instance を置き換える。ファイルが無い・読めない時は既定値のまま。
    /// </summary>
    public class _2xSettings
    {
        /// <summary>材料履歴ボタンの表示数</summary>
        public static int INT_DISPLAY_MAT_CNT { get; set; } = 10;
        /// <summary>ファイル履歴の保持数</summary>
        private const int INT_FILE_HISTORY_CNT = 10;

        /// <summary>
        /// Static, so it is not part of the XML; it stays null until LoadFromXmlFile assigns it.
        /// </summary>
        public static _2xSettings Instance { get; set; }

        #region テーマ・言語
        public bool IsDark { get; set; } = false;
        public string ThemeMainColor { get; set; } = "teal";
        public string ThemeSubColor { get; set; } = "Amber";
        /// <summary>
        /// Has no initializer, so it is null until set; XmlSerializer leaves a null string out of
        /// the file and it reads back as null.
        /// </summary>
        public string Culture { get; set; }
        public bool IsCulture { get; set; } = false;
        #endregion

        #region 通知・メッセージ
        public bool IsVersionNotification { get; set; } = true;
        public bool IsWhatisNewNotification { get; set; } = true;
        /// <summary>更新情報(最新版情報XML)の取得先。file:// も可</summary>
        public string UpdateInfoURL { get; set; } = _2xUpdates.DEFAULT_UPDATE_INFO_URL;
        /// <summary>オンラインモデル(一覧のPHP・モデルファイル)のサーバー。末尾は /</summary>
        public string OnlineModelsURL { get; set; } = "https://online-models.example/";
        /// <summary>操作説明書(PDF)の置き場所。末尾は /</summary>
        public string ManualURL { get; set; } = "http://vendor.example/wp/wp-content/uploads/manual/";
        public bool ShowDeleteMessageBox { get; set; } = true;
        public bool ShowGuidanceMessageBox { get; set; } = true;
        public bool OverlapCheckSave { get; set; } = false;
        #endregion

        #region シーン表示
        public BackgroundMode SceneBackgroundMode { get; set; } = BackgroundMode.e_Background1;
        public PersMode Perspective { get; set; } = PersMode.e_PersMedium;
        public bool SceneShadowEnabled { get; set; } = true;
        public bool SceneFloorEnabled { get; set; } = true;
        public bool SceneOutlineEnabled { get; set; } = true;
        public bool AxisChecked { get; set; } = true;
        public bool LightFollow { get; set; } = true;
        public bool Animation { get; set; } = true;
        public bool AutoSnap { get; set; } = true;
        public bool EffectSound { get; set; } = true;
        public bool Balloon { get; set; } = true;
        public bool StumpMenu { get; set; } = true;
        /// <summary>切り株メニューの並び(先頭は「閉じる」。null は既定の並び)</summary>
        public StumpItemType_Object[] StumpMenuItems { get; set; }
        #endregion

        #region 床グリッド
        public int FloorGridDiv { get; set; } = 5;
        public float FloorGridPitch { get; set; } = 1f;
        public int FloorMainGridBrightness { get; set; } = 50;
        public int FloorSubGridBrightness { get; set; } = 70;

        /// <summary>
        /// Excluded from the XML; FloorColorArgb below carries this value in and out under the
        /// element name FloorColor.
        /// </summary>
        [XmlIgnore]
        public System.Drawing.Color FloorColor { get; set; } = System.Drawing.Color.White;

        /// <summary>FloorColor の保存用(Color はXMLに書けないためARGB値で保存)</summary>
        [XmlElement("FloorColor")]
        public int FloorColorArgb
        {
            // Packs the colour into one signed int; for example, opaque white (0xFFFFFFFF) is
            // written as -1.
            get { return FloorColor.ToArgb(); }
            // On load this rebuilds FloorColor from the stored int, so the two properties always
            // describe the same colour.
            set { FloorColor = System.Drawing.Color.FromArgb(value); }
        }
        #endregion

        #region 文字
        public TextSize ObjectTextSize { get; set; } = TextSize.e_TextSizeMedium;
        public System.Drawing.FontStyle ObjectTextStyle { get; set; } = System.Drawing.FontStyle.Regular;
        public string ObjectTextFont { get; set; } = "Meiryo UI";
        public bool ObjectTextBillboard { get; set; } = false;

        public TextSize PartsNameSize { get; set; } = TextSize.e_TextSizeMedium;
        public string PartsNameFontFamily { get; set; } = "Meiryo UI";
        /// <summary>
        /// Color4 is a struct with public float fields, so it is written as its R, G, B and A child
        /// elements.
        /// </summary>
        public OpenTK.Graphics.Color4 PartsNameColor { get; set; } = new OpenTK.Graphics.Color4(0f, 0f, 0f, 1f);
        public System.Drawing.FontStyle PartsNameFontStyle { get; set; } = System.Drawing.FontStyle.Regular;
        #endregion

        #region 距離表示
        public bool ShowDistanceLines { get; set; } = true;
        public TextSize DistanceLinesTextSize { get; set; } = TextSize.e_TextSizeMedium;
        public System.Drawing.FontStyle DistanceLinesTextFontStyle { get; set; } = System.Drawing.FontStyle.Regular;
        public string DistanceLinesTextFontFamily { get; set; } = "Meiryo UI";
        public OpenTK.Graphics.Color4 DistanceLinesColor { get; set; } = new OpenTK.Graphics.Color4(0f, 0f, 0f, 0.2f);
        public float DistanceLinesWidth { get; set; } = 0.5f;
        #endregion

        #region マニピュレータ・材料
        public bool DirectionalMove { get; set; } = true;
        public bool ChangeMovePosition { get; set; } = true;
        public bool PutDropToFloor { get; set; } = true;
        public bool RotationHandle { get; set; } = true;
        public bool ChangeRotationPosition { get; set; } = true;
        public bool ResetRotation { get; set; } = true;
        public bool PreserveMatLength { get; set; } = false;
        public bool PreserveMatWidth { get; set; } = false;
        public int SelectedStandardSetID { get; set; } = 100;
        #endregion

        #region ウィンドウ・パネル
        public int FormLeft { get; set; } = 0;
        public int FormTop { get; set; } = 0;
        public int FormWidth { get; set; } = 1280;
        public int FormHeight { get; set; } = 800;
        /// <summary>System.Windows.Forms.FormWindowState の値(2:最大化)</summary>
        public int WindowState { get; set; } = 2;
        public double SidePanelWidth { get; set; } = 300;
        public double LayoutPanelWidth { get; set; } = 300;
        public double StandardPanelWidth { get; set; } = 300;
        public double PaintsPanelWidth { get; set; } = 300;
        public double ModeSelectionPanelWidth { get; set; } = 200;
        public System.Drawing.Point QuickStartWndPos { get; set; } = new System.Drawing.Point(0, 0);
        public System.Drawing.Size QuickStartWndSize { get; set; } = new System.Drawing.Size(800, 600);
        public System.Drawing.Point LayoutToolWndPos { get; set; } = new System.Drawing.Point(0, 0);
        public System.Drawing.Point DrawingPartsWndPos { get; set; } = new System.Drawing.Point(0, 0);
        public string WorkingFolder { get; set; } = "";
        #endregion

        #region 履歴
        /// <summary>最近使ったファイル(先頭が最新)</summary>
        public List<string> FilesHistory { get; set; } = new List<string>();
        /// <summary>最近使った材料のキー(先頭が最新)</summary>
        public List<string> MatUsedHistory { get; set; } = new List<string>();

        /// <summary>
        /// Keeps at most INT_FILE_HISTORY_CNT entries, newest first. For example, with 10 entries,
        /// adding a new path gives 11 and the last one is dropped; re-adding a path already in the
        /// list only moves it to index 0.
        /// </summary>
        public void AddHistory(string path)
        {
            // Removing the path first means a path never appears twice. Matching uses ordinary
            // case-sensitive string equality, so paths differing only in case count as different
            // entries.
            FilesHistory.Remove(path);
            FilesHistory.Insert(0, path);
            if (FilesHistory.Count > INT_FILE_HISTORY_CNT)
            {
                // Cuts everything from index 10 onward; adding one item at a time means this
                // removes at most one entry per call.
                FilesHistory.RemoveRange(INT_FILE_HISTORY_CNT, FilesHistory.Count - INT_FILE_HISTORY_CNT);
            }
        }

        public void RemoveHistory(string path)
        {
            FilesHistory.Remove(path);
        }

        /// <summary>
        /// Uses the same move-to-front rule as AddHistory, but no length limit is applied here;
        /// INT_DISPLAY_MAT_CNT only limits how many are shown.
        /// </summary>
        public void AddMatHistory(string key)
        {
            MatUsedHistory.Remove(key);
            MatUsedHistory.Insert(0, key);
        }

        public void RemoveMatHistory(string key)
        {
            MatUsedHistory.Remove(key);
        }

        /// <summary>
        /// 履歴キーをその位置のまま置き換える(ピン留めの切り替えなど)
        /// </summary>
        public void UpdateMatHistory(string oldKey, string newKey)
        {
            // Only the first match is replaced, so the key keeps its place in the list; if oldKey
            // is absent, nothing changes.
            int index = MatUsedHistory.IndexOf(oldKey);
            if (index >= 0)
            {
                MatUsedHistory[index] = newKey;
            }
        }
        #endregion

        #region 読込・保存
        /// <summary>
        /// 設定ファイルを読み込み、Instance に設定する。読めない時は自身(既定値)を Instance にする。
        /// </summary>
        public void LoadFromXmlFile()
        {
            // Stays null unless the file exists and deserializes, which makes the fallback at the
            // end pick this object.
            _2xSettings loaded = null;
            string path = _2xUtility.GetSettingPath();
            if (File.Exists(path))
            {
                try
                {
                    using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        // XmlSerializer calls the parameterless constructor first, so any setting
                        // missing from an older file keeps its initializer default.
                        loaded = (_2xSettings)new XmlSerializer(typeof(_2xSettings)).Deserialize(fs);
                    }
                }
                catch (InvalidOperationException)
                {
                    // 壊れた設定ファイルは既定値で起動する
                    loaded = null;
                }
            }
            // Callers must run this on a freshly constructed object, because that object becomes
            // Instance whenever loading fails.
            Instance = loaded ?? this;
        }

        public void SaveToXmlFile()
        {
            string path = _2xUtility.GetSettingPath();
            // Creates the settings folder on first save; an existing folder is left as it is.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // FileMode.Create truncates any old file, so the file holds only this object; IO and
            // serialization exceptions are not caught here.
            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                new XmlSerializer(typeof(_2xSettings)).Serialize(fs, this);
            }
        }
        #endregion
    }
}
