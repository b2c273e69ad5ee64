/*
 * Keeps one shared record of update and news state. LocalVersion is read from an XML file in the
 * per-user download folder, and LatestVersion is downloaded in the same XML shape from the
 * configured address, or from a built-in address when none is set. The Set properties and the two
 * nullable notify flags hold changes made in this process; SetValuesOver lays them over any
 * freshly read local record, and TakesPrecedenceLocalVersion writes the merged record back.
 * GetLatestArticlesID loads both records on demand, saves the fetched article page beside the
 * local record and counts article IDs newer than the stored one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

namespace caDiy3D
{
    /// <summary>
    /// 更新情報(サーバーの最新版情報・ローカルに保存した既読/通知情報で同じ形)
    /// </summary>
    public class _2xUpdateVersionInfo
    {
        /// <summary>
        /// In the server record this is parsed as System.Version and compared with the running
        /// assembly's version; a value that does not parse means no update.
        /// </summary>
        public string Version { get; set; } = "";
        public string InstallerURL { get; set; } = "";
        public string InstallerName { get; set; } = "";
        public long InstallerSize { get; set; }
        public string InstallerChecksum { get; set; } = "";
        public string DownloadURL { get; set; } = "";
        public string DetailsURL { get; set; } = "";
        /// <summary>
        /// Only the local record's flag is read when deciding whether to show the version notice.
        /// </summary>
        public bool NotNotify { get; set; }

        // ブログ新着記事(BlogArticlesURL の記事一覧を BlogArticlesList のローカルファイルへ取得)
        public string BlogArticlesURL { get; set; } = "";
        /// <summary>
        /// Article ID as decimal text: locally the newest ID already seen; in the server record it
        /// is replaced by the highest ID found in the downloaded page.
        /// </summary>
        public string BlogArticlesID { get; set; } = "";
        /// <summary>
        /// Set to the saved page's local path once a fetch succeeds.
        /// </summary>
        public string BlogArticlesList { get; set; } = "";
        public bool BlogArticlesNotNotify { get; set; }

        // 操作説明書・クイックスタート
        public string ReferenceManualVersion { get; set; } = "";
        public string ReferenceManualVersionEng { get; set; } = "";
        public string UserManualVersion { get; set; } = "";
        public string UserManualVersionEng { get; set; } = "";
        /// <summary>
        /// Compared case-insensitively with the hash text a caller computes for a downloaded file.
        /// </summary>
        public string ReferenceManualChecksum { get; set; } = "";
        public string ReferenceManualChecksumEng { get; set; } = "";
        public string UserManualChecksum { get; set; } = "";
        public string UserManualChecksumEng { get; set; } = "";
        public string QuickStartURL { get; set; } = "";
        public string QuickStartChecksum { get; set; } = "";
    }

    /// <summary>
    /// バージョンアップ・新着記事の確認(シングルトン)
    /// 最新版情報は設定 UpdateInfoURL のXML、ローカル情報はダウンロードフォルダの UpdateInfo.xml。
    /// Set～ は保存待ちの値で、TakesPrecedenceLocalVersion でローカル情報に上書き保存する。
    /// </summary>
    public class _2xUpdates
    {
        public const string LOCAL_INFO_FILE = "UpdateInfo.xml";
        public const string BLOG_LIST_FILE = "BlogArticles.html";
        public const string QUICKSTART_FILE = "QuickStart.zip";
        public const string DEFAULT_UPDATE_INFO_URL = "http://vendor.example/update/caDIY3D-X_UpdateInfo.xml";

        private static _2xUpdates m_Instance;
        /// <summary>
        /// Message from the last failed server download; reset to empty at the start of each
        /// attempt.
        /// </summary>
        private string m_LastError = "";
        /// <summary>
        /// Null until this process sets the flag; after that it overrides the value in LocalVersion
        /// and is written back on save.
        /// </summary>
        private bool? m_SetNotNotify;
        private bool? m_SetNotNotify_BlogArticlesID;

        public static _2xUpdates Instance
        {
            get
            {
                // Created on first use; the setter can replace the instance, and assigning null
                // makes the next read build a new one.
                if (m_Instance == null)
                {
                    m_Instance = new _2xUpdates();
                }
                return m_Instance;
            }
            set { m_Instance = value; }
        }

        public _2xUpdateVersionInfo LatestVersion { get; set; }
        public _2xUpdateVersionInfo LocalVersion { get; set; }
        public List<int> ListArticleIDs { get; set; } = new List<int>();
        public int Number_NewArticles { get; set; }

        /// <summary>
        /// Null means unchanged; any non-null value replaces the matching field when a local record
        /// is merged.
        /// </summary>
        public string SetBlogArticlesID { get; set; }
        public string SetReferenceManualVersion { get; set; }
        public string SetEnglishReferenceManualVersion { get; set; }
        public string SetUserManualVersion { get; set; }
        public string SetEnglishUserManualVersion { get; set; }
        /// <summary>
        /// Reading falls back through GetNotNotify_Version, so an unset flag reports the value
        /// stored in LocalVersion, or false when no record is loaded.
        /// </summary>
        public bool SetNotNotify { get { return m_SetNotNotify ?? GetNotNotify_Version; } set { m_SetNotNotify = value; } }
        public bool SetNotNotify_BlogArticlesID { get { return GetNotNotify_BlogArticlesID; } set { m_SetNotNotify_BlogArticlesID = value; } }

        public bool GetNotNotify_Version
        {
            get { return m_SetNotNotify ?? (LocalVersion != null && LocalVersion.NotNotify); }
            set { m_SetNotNotify = value; }
        }
        public bool GetNotNotify_BlogArticlesID
        {
            get { return m_SetNotNotify_BlogArticlesID ?? (LocalVersion != null && LocalVersion.BlogArticlesNotNotify); }
            set { m_SetNotNotify_BlogArticlesID = value; }
        }

        /// <summary>
        /// 取得物(説明書・クイックスタート・記事一覧・ローカル情報)の保存先。末尾に区切り文字付き。
        /// </summary>
        public static string GetDownloadContentsPath()
        {
            // CreateDirectory does nothing when the folder exists, so every caller can rely on the
            // folder being there.
            string path = Path.Combine(_2xUtility.UserAppDataPath, "Download");
            Directory.CreateDirectory(path);
            // The trailing separator lets callers append a file name directly.
            return path + Path.DirectorySeparatorChar;
        }

        private static string UpdateInfoURL
        {
            get
            {
                string url = _2xSettings.Instance?.UpdateInfoURL;
                // A missing settings instance and an empty setting both select the built-in
                // address.
                return string.IsNullOrEmpty(url) ? DEFAULT_UPDATE_INFO_URL : url;
            }
        }

        /// <summary>
        /// ローカル情報を読む。無い・壊れている時は空の情報。このプロセスで変えた値はそのまま残す。
        /// </summary>
        public void GetLocalUpdateInfo()
        {
            // A missing or unreadable file yields a blank record, and pending changes are applied
            // either way.
            LocalVersion = SetValuesOver(ReadInfo(Path.Combine(GetDownloadContentsPath(), LOCAL_INFO_FILE)) ?? new _2xUpdateVersionInfo());
        }

        /// <summary>
        /// サーバーの最新版情報を取得する。取得できない時 LatestVersion は null。
        /// </summary>
        public void GetUpdateVersion()
        {
            if (LocalVersion == null)
            {
                GetLocalUpdateInfo();
            }
            // Cleared before the attempt so that a failed download leaves null, not the previous
            // result.
            LatestVersion = null;
            m_LastError = "";
            try
            {
                using (WebClient client = new WebClient())
                using (MemoryStream ms = new MemoryStream(client.DownloadData(UpdateInfoURL)))
                {
                    // XmlSerializer reports malformed XML as InvalidOperationException, which is
                    // among the caught types; exception types not listed are not caught here.
                    LatestVersion = (_2xUpdateVersionInfo)new XmlSerializer(typeof(_2xUpdateVersionInfo)).Deserialize(ms);
                }
            }
            catch (Exception ex) when (ex is WebException || ex is InvalidOperationException || ex is NotSupportedException || ex is UriFormatException)
            {
                // 取得できない理由は GetLatestArticlesID が返す
                m_LastError = ex.Message;
            }
        }

        /// <summary>
        /// 最新版が実行中のバージョンより新しく、通知しない設定でなければ true
        /// </summary>
        public bool Exists_NotificationOfVersionUpdate()
        {
            return !GetNotNotify_Version && IsLatestVersionNewer();
        }

        /// <summary>
        /// 最新版が実行中のバージョンより新しければ true
        /// </summary>
        public bool IsLatestVersionNewer()
        {
            if (LatestVersion == null)
            {
                return false;
            }
            Version latest;
            if (!System.Version.TryParse(LatestVersion.Version, out latest))
            {
                return false;
            }
            return Normalize(latest) > Normalize(typeof(_2xUpdates).Assembly.GetName().Version);
        }

        /// <summary>
        /// 省略した桁は0として比べる("3.0.0" と "3.0.0.0" は同じ)
        /// </summary>
        private static Version Normalize(Version v)
        {
            return new Version(v.Major, v.Minor, Math.Max(v.Build, 0), Math.Max(v.Revision, 0));
        }

        /// <summary>
        /// 記事一覧を取得し、記事IDと新着数を求める。成功時は空文字、失敗時はエラーの文言。
        /// </summary>
        public string GetLatestArticlesID()
        {
            if (LocalVersion == null)
            {
                GetLocalUpdateInfo();
            }
            if (LatestVersion == null)
            {
                // Fetched on demand; if it still fails, the download error message is returned
                // instead of an empty string.
                GetUpdateVersion();
                if (LatestVersion == null)
                {
                    return m_LastError;
                }
            }
            string listPath = Path.Combine(GetDownloadContentsPath(), BLOG_LIST_FILE);
            string html;
            try
            {
                using (WebClient client = new WebClient())
                {
                    client.Encoding = System.Text.Encoding.UTF8;
                    html = client.DownloadString(LatestVersion.BlogArticlesURL);
                }
                // The page is saved as UTF-8, and BlogArticlesList points at it only after both
                // the download and the write succeed.
                File.WriteAllText(listPath, html, System.Text.Encoding.UTF8);
            }
            catch (Exception ex) when (ex is WebException || ex is IOException || ex is ArgumentException || ex is UnauthorizedAccessException || ex is NotSupportedException || ex is UriFormatException)
            {
                return ex.Message;
            }
            LatestVersion.BlogArticlesList = listPath;

            // 記事へのリンクは「?p=記事ID」
            ListArticleIDs = Regex.Matches(html, @"[?&]p=(\d+)").Cast<Match>()
                .Select(m => int.Parse(m.Groups[1].Value)).Distinct().ToList();
            // IDs come from each "p=digits" parameter after ? or &, with duplicates removed; the
            // highest becomes the server record's BlogArticlesID, which stays as downloaded when
            // the page has none.
            if (ListArticleIDs.Count > 0)
            {
                LatestVersion.BlogArticlesID = ListArticleIDs.Max().ToString();
            }
            int localID;
            // An empty or non-numeric stored ID leaves localID at 0, so every listed article
            // counts as new. Example: IDs 120, 118 and 95 against a stored "118" give one new
            // article.
            int.TryParse(LocalVersion.BlogArticlesID, out localID);
            Number_NewArticles = ListArticleIDs.Count(id => id > localID);
            return "";
        }

        /// <summary>
        /// 新着記事があり、通知しない設定でなければ true
        /// </summary>
        public bool Exists_NotificationOfNewPosts()
        {
            return Number_NewArticles > 0 && !GetNotNotify_BlogArticlesID;
        }

        public bool CompareToReferenceManualVersion(bool japanese)
        {
            // The flag picks the Japanese or the English fields; with no record loaded, the
            // null-conditional passes null.
            return CompareVersion(japanese ? LocalVersion?.ReferenceManualVersion : LocalVersion?.ReferenceManualVersionEng,
                                  japanese ? LatestVersion?.ReferenceManualVersion : LatestVersion?.ReferenceManualVersionEng);
        }

        public bool CompareToUserManualVersion(bool japanese)
        {
            return CompareVersion(japanese ? LocalVersion?.UserManualVersion : LocalVersion?.UserManualVersionEng,
                                  japanese ? LatestVersion?.UserManualVersion : LatestVersion?.UserManualVersionEng);
        }

        /// <summary>
        /// 最新版情報があり、ローカルの版と違えば true(再取得が要る)
        /// </summary>
        private static bool CompareVersion(string local, string latest)
        {
            // Any difference counts, not only a higher version: local "1.3" against latest "1.2"
            // is still true, a missing local value against a non-empty latest is true, and an
            // empty latest is false.
            return !string.IsNullOrEmpty(latest) && local != latest;
        }

        /// <summary>
        /// ダウンロードした説明書・クイックスタートのSHA-256が最新版情報と一致するか
        /// </summary>
        public bool IsManualOrQuickStartChecksumEqual(string checksum, string file_path)
        {
            if (LatestVersion == null || string.IsNullOrEmpty(checksum))
            {
                return false;
            }
            // 説明書は Product_Ver3_{ReferenceManual|UsersManual}[_US].pdf
            string name = Path.GetFileNameWithoutExtension(file_path);
            // The kind comes from the file name. The quick-start archive is matched by its exact
            // name first, then names containing ReferenceManual or UsersManual; a _US ending
            // before the extension selects the English checksum, and any other name gives false.
            // Example: a file ending ReferenceManual_US.pdf is checked against
            // ReferenceManualChecksumEng.
            bool eng = name.EndsWith("_US");
            string expected;
            if (Path.GetFileName(file_path) == QUICKSTART_FILE)
            {
                expected = LatestVersion.QuickStartChecksum;
            }
            else if (name.Contains("ReferenceManual"))
            {
                expected = eng ? LatestVersion.ReferenceManualChecksumEng : LatestVersion.ReferenceManualChecksum;
            }
            else if (name.Contains("UsersManual"))
            {
                expected = eng ? LatestVersion.UserManualChecksumEng : LatestVersion.UserManualChecksum;
            }
            else
            {
                return false;
            }
            return string.Equals(checksum, expected, StringComparison.OrdinalIgnoreCase);
        }

        public bool ExitsHtmlFiles()
        {
            return File.Exists(Path.Combine(GetDownloadContentsPath(), BLOG_LIST_FILE));
        }

        /// <summary>
        /// 取得した記事一覧を削除する
        /// </summary>
        public void RemoveTxt()
        {
            try
            {
                // File.Delete does not fail on a missing file, and I/O and access errors are
                // ignored here.
                File.Delete(Path.Combine(GetDownloadContentsPath(), BLOG_LIST_FILE));
            }
            catch (IOException) { }
            catch (UnauthorizedAccessException) { }
        }

        /// <summary>
        /// 他のプロセスが保存したローカル情報を読み直し、このプロセスで変えた値を優先して保存する
        /// </summary>
        public void TakesPrecedenceLocalVersion()
        {
            string path = Path.Combine(GetDownloadContentsPath(), LOCAL_INFO_FILE);
            // Prefers the file as last written, possibly by another process, then the in-memory
            // record, then a blank one, before reapplying this process's changes.
            _2xUpdateVersionInfo info = SetValuesOver(ReadInfo(path) ?? LocalVersion ?? new _2xUpdateVersionInfo());
            // Assigned before saving, so LocalVersion reflects the merge even when the write
            // fails.
            LocalVersion = info;
            try
            {
                // FileMode.Create truncates an existing file, so a shorter record leaves no old
                // text behind.
                using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
                {
                    new XmlSerializer(typeof(_2xUpdateVersionInfo)).Serialize(fs, info);
                }
            }
            catch (IOException ex)
            {
                // An I/O failure is only logged and is not rethrown.
                Log.GetInstance().WriteException(ex);
            }
        }

        /// <summary>
        /// このプロセスで変えた値(Set～)を読み直した情報に上書きする
        /// </summary>
        private _2xUpdateVersionInfo SetValuesOver(_2xUpdateVersionInfo info)
        {
            if (SetBlogArticlesID != null) info.BlogArticlesID = SetBlogArticlesID;
            if (SetReferenceManualVersion != null) info.ReferenceManualVersion = SetReferenceManualVersion;
            if (SetEnglishReferenceManualVersion != null) info.ReferenceManualVersionEng = SetEnglishReferenceManualVersion;
            if (SetUserManualVersion != null) info.UserManualVersion = SetUserManualVersion;
            if (SetEnglishUserManualVersion != null) info.UserManualVersionEng = SetEnglishUserManualVersion;
            if (m_SetNotNotify.HasValue) info.NotNotify = m_SetNotNotify.Value;
            if (m_SetNotNotify_BlogArticlesID.HasValue) info.BlogArticlesNotNotify = m_SetNotNotify_BlogArticlesID.Value;
            return info;
        }

        private static _2xUpdateVersionInfo ReadInfo(string path)
        {
            if (!File.Exists(path))
            {
                return null;
            }
            try
            {
                // FileShare.Read lets other readers open the file at the same time.
                using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    return (_2xUpdateVersionInfo)new XmlSerializer(typeof(_2xUpdateVersionInfo)).Deserialize(fs);
                }
            }
            catch (Exception ex) when (ex is InvalidOperationException || ex is IOException)
            {
                // Deserialization failures and I/O errors are treated like a missing file.
                return null;
            }
        }
    }
}
