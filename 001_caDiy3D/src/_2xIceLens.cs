/*
 * Keeps the license data as XML-serializable properties and the trial records as values under a
 * per-user registry key. The static Instance holds the current data: LoadFromXmlFile replaces it
 * with a newly read object, and LoadFromRegistry sets it to the object it was called on. SaveTime
 * records the last start in UTC ticks and reports a clock that has gone back.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Win32;

namespace caDiy3D
{
    /// <summary>
    /// ライセンス情報(登録者、メールアドレス、キー)と試用期間の記録
    /// ライセンスはXMLファイル、試用開始日と最終起動日時はレジストリ(HKCU)に保存する。
    /// キーの判定は caDIYCtl が行う。
    /// </summary>
    public class _2xIceLens
    {
        public enum eAppDataMode { CommonData, UserData }

        /// <summary>試用情報のレジストリキー(HKCU)。会社名\製品名で、exe のファイル名によらない</summary>
        public static string RegistryKeyPath
        {
            // Company and product names come from the application's file version information.
            get { var ver = _2xUtility.AppFileVersion(); return @"Software\" + ver.CompanyName + @"\" + ver.ProductName; }
        }
        internal const string REG_START_DATE = "StartDate";
        internal const string REG_MAJER_VERSION = "MajerVersion";
        internal const string REG_LAST_TIME = "LastTime";

        public static _2xIceLens Instance { get; set; } = new _2xIceLens();

        public string UserName { get; set; } = "";
        public string MailAddress { get; set; } = "";
        public string ClinkEyes { get; set; } = "";
        /// <summary>試用開始日時</summary>
        public DateTime StartDate { get; set; }
        /// <summary>試用開始時のメジャーバージョン</summary>
        public int MajerVersion { get; set; }

        #region ライセンスファイル
        /// <summary>
        /// ライセンスファイルのパス。version 0 は現行版、1/2 は旧版(Ver1/Ver2)のファイル。
        /// </summary>
        private static string GetLicensePath(eAppDataMode mode, int version)
        {
            // CommonAppDataPath ends with a version folder, so taking its parent shares the file
            // across versions.
            string folder = (mode == eAppDataMode.UserData)
                ? _2xUtility.UserAppDataPath
                : Path.GetDirectoryName(System.Windows.Forms.Application.CommonAppDataPath);
            // For example, version 2 gives License_Ver2.xml and version 0 gives License.xml.
            string name = (version == 0) ? "License.xml" : string.Format("License_Ver{0}.xml", version);
            return Path.Combine(folder, name);
        }

        /// <summary>
        /// ライセンスファイルを読み込み Instance に設定する。無い・読めない時は false。
        /// </summary>
        public bool LoadFromXmlFile(eAppDataMode mode, int version)
        {
            string path = GetLicensePath(mode, version);
            if (!File.Exists(path))
            {
                return false;
            }
            try
            {
                // Read-only sharing lets another reader open the file at the same time.
                using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    // The result goes to the static Instance, not to this object, so callers read
                    // the loaded data through Instance.
                    Instance = (_2xIceLens)new XmlSerializer(typeof(_2xIceLens)).Deserialize(fs);
                }
            }
            catch (InvalidOperationException)
            {
                // XmlSerializer reports bad content as InvalidOperationException; other errors,
                // such as access failures, are not caught here.
                return false;
            }
            return true;
        }

        /// <summary>
        /// 起動時に読む共通データフォルダへ保存する
        /// </summary>
        public void SaveToXmlFile(int version)
        {
            string path = GetLicensePath(eAppDataMode.CommonData, version);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // FileMode.Create replaces an existing file, and all public read-write properties are
            // written, including StartDate and MajerVersion.
            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                new XmlSerializer(typeof(_2xIceLens)).Serialize(fs, this);
            }
        }
        #endregion

        #region 試用期間(レジストリ)
        /// <summary>
        /// 試用開始日とバージョンを読む。未登録なら false。
        /// 値が壊れている時は開始日を最小値にする(試用期間切れとして扱われる)。
        /// </summary>
        public bool LoadFromRegistry()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryKeyPath))
            {
                // A missing key and a missing start value both mean that no trial has been
                // recorded.
                object start = (key == null) ? null : key.GetValue(REG_START_DATE);
                if (start == null)
                {
                    return false;
                }
                long startBinary;
                int version;
                // The start date is stored with DateTime.ToBinary, so it is parsed as a long and
                // decoded with FromBinary; an unreadable version number gives 0.
                StartDate = long.TryParse(start.ToString(), out startBinary) ? DateTime.FromBinary(startBinary) : DateTime.MinValue;
                MajerVersion = int.TryParse(Convert.ToString(key.GetValue(REG_MAJER_VERSION)), out version) ? version : 0;
            }
            // Instance is replaced only when a start date was found.
            Instance = this;
            return true;
        }

        /// <summary>
        /// 現在日時を試用開始日として、現在のメジャーバージョンと共に記録する
        /// </summary>
        public void SaveToRegistry()
        {
            StartDate = DateTime.Now;
            // Only the major part of the running assembly's product version is kept.
            MajerVersion = System.Diagnostics.FileVersionInfo.GetVersionInfo(
                System.Reflection.Assembly.GetExecutingAssembly().Location).ProductMajorPart;
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryKeyPath))
            {
                key.SetValue(REG_START_DATE, StartDate.ToBinary(), RegistryValueKind.QWord);
                key.SetValue(REG_MAJER_VERSION, MajerVersion, RegistryValueKind.DWord);
            }
        }

        /// <summary>
        /// 最終起動日時を記録する。記録済みの日時より現在が前(時計が戻された)なら記録せず false。
        /// </summary>
        public bool SaveTime()
        {
            DateTime now = DateTime.UtcNow;
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryKeyPath))
            {
                object last = key.GetValue(REG_LAST_TIME);
                if (last != null)
                {
                    long lastTicks;
                    // A stored time later than now returns false without writing, so calls keep
                    // returning false until the clock passes that time again. An unparseable value
                    // returns false in the same way and is never replaced.
                    if (!long.TryParse(last.ToString(), out lastTicks) || lastTicks > now.Ticks)
                    {
                        return false;
                    }
                }
                // Ticks of UtcNow are stored, so time zone and daylight saving changes do not look
                // like the clock going back.
                key.SetValue(REG_LAST_TIME, now.Ticks, RegistryValueKind.QWord);
            }
            return true;
        }
        #endregion
    }
}
