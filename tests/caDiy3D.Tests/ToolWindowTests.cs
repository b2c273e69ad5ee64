/*
 * Tests the update checker, the blog-article counter and the persistence of the stump menu layout
 * against files in a temporary folder rather than a network server. Each test writes the "server"
 * answer itself through ServeLatest, and the update checker reads it back through file URIs. The
 * tests share the static _2xSettings.Instance and _2xUtility.UserAppDataPath, so the constructor
 * must repoint both before any _2xUpdates is created. Dispose puts the previous settings back and
 * deletes the folder.
 */
using System;
using System.IO;
using Xunit;

namespace caDiy3D.Tests
{
    public class ToolWindowTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own folder and cannot
        /// see another test's files.
        /// </summary>
        readonly string m_Folder = Path.Combine(Path.GetTempPath(), "caDiy3D.ToolWindowTests." + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Kept so Dispose can restore the global settings that the constructor replaces.
        /// </summary>
        readonly _2xSettings m_OldSettings = _2xSettings.Instance;
        /// <summary>
        /// The served versions are built from this number, so the tests hold whatever version the
        /// build carries.
        /// </summary>
        readonly Version m_Running = typeof(_2xUpdates).Assembly.GetName().Version;

        public ToolWindowTests()
        {
            Directory.CreateDirectory(m_Folder);
            _2xUtility.UserAppDataPath = m_Folder;
            // latest.xml does not exist yet; the unreachable-info test relies on that absence.
            _2xSettings.Instance = new _2xSettings { UpdateInfoURL = new Uri(Path.Combine(m_Folder, "latest.xml")).AbsoluteUri };
        }

        public void Dispose()
        {
            _2xSettings.Instance = m_OldSettings;
            Directory.Delete(m_Folder, true);
        }

        /// <summary>The server's answer: the latest version and the address of the article list.</summary>
        void ServeLatest(string version, string articlesHtml = null)
        {
            // BlogArticlesURL always points at this file, even when no article HTML is written.
            string list = Path.Combine(m_Folder, "articles.html");
            if (articlesHtml != null) File.WriteAllText(list, articlesHtml);
            File.WriteAllText(Path.Combine(m_Folder, "latest.xml"),
                "<_2xUpdateVersionInfo><Version>" + version + "</Version><BlogArticlesURL>" + new Uri(list).AbsoluteUri + "</BlogArticlesURL></_2xUpdateVersionInfo>");
        }

        [Fact]
        public void UpdateCheckTellsNewerVersionFromTheRunningOne()
        {
            var updates = new _2xUpdates();
            // Same Major.Minor.Build as the running version: for example, running 3.1.7 and served
            // 3.1.7 gives no notification, while 3.1.8 below does.
            ServeLatest(m_Running.Major + "." + m_Running.Minor + "." + m_Running.Build);
            updates.GetUpdateVersion();
            Assert.False(updates.Exists_NotificationOfVersionUpdate());

            ServeLatest(m_Running.Major + "." + m_Running.Minor + "." + (m_Running.Build + 1));
            updates.GetUpdateVersion();
            Assert.True(updates.Exists_NotificationOfVersionUpdate());
        }

        [Fact]
        public void DoNotNotifyIsRememberedByTheNextRun()
        {
            // One major version ahead, so the served version is surely newer.
            ServeLatest((m_Running.Major + 1) + ".0.0");
            var first = new _2xUpdates();
            first.GetUpdateVersion();
            first.SetNotNotify = true;
            first.SetNotNotify_BlogArticlesID = true;
            first.SetBlogArticlesID = "42";
            // Saves the flags and the read article ID as local info, which the fresh instance
            // below reads back.
            first.TakesPrecedenceLocalVersion();

            var next = new _2xUpdates();
            next.GetUpdateVersion();
            Assert.True(next.GetNotNotify_Version);
            Assert.True(next.GetNotNotify_BlogArticlesID);
            Assert.Equal("42", next.LocalVersion.BlogArticlesID);
            // The remembered flag suppresses the notification even though a newer version is
            // served.
            Assert.False(next.Exists_NotificationOfVersionUpdate());
        }

        [Fact]
        public void NewBlogArticlesAreThoseAfterTheLastRead()
        {
            // The IDs are 98, 105, 101 and 105; the duplicate counts once, giving three IDs, and
            // 101 and 105 lie above the last read 100, so two are new and the latest is 105.
            ServeLatest("1.0", "<a href='https://blog.example/?p=98'></a><a href='https://blog.example/?p=105'></a><a href='https://blog.example/?p=101'></a><a href='https://blog.example/?p=105'></a>");
            var updates = new _2xUpdates();
            updates.SetBlogArticlesID = "100";
            updates.TakesPrecedenceLocalVersion();

            // An empty string means success; the error test expects non-empty text.
            Assert.Equal("", updates.GetLatestArticlesID());
            Assert.Equal(2, updates.Number_NewArticles);
            Assert.Equal(3, updates.ListArticleIDs.Count);
            Assert.Equal("105", updates.LatestVersion.BlogArticlesID);
            Assert.True(updates.Exists_NotificationOfNewPosts());
            Assert.True(File.Exists(updates.LatestVersion.BlogArticlesList));

            updates.SetNotNotify_BlogArticlesID = true;
            Assert.False(updates.Exists_NotificationOfNewPosts());

            // Removing the downloaded files leaves no HTML behind.
            updates.RemoveTxt();
            Assert.False(updates.ExitsHtmlFiles());
        }

        [Fact]
        public void ArticlesMarkedReadStayReadWhenTheLocalInfoIsReadAgain()
        {
            ServeLatest("1.0", "<a href='https://blog.example/?p=101'></a><a href='https://blog.example/?p=105'></a>");
            var updates = new _2xUpdates();
            updates.SetBlogArticlesID = "105";
            // Re-reading the local info keeps the ID already marked read, so 101 and 105 are not
            // new.
            updates.GetLocalUpdateInfo();

            Assert.Equal("", updates.GetLatestArticlesID());
            Assert.Equal(0, updates.Number_NewArticles);
        }

        [Fact]
        public void UnreachableOrBrokenUpdateInfoMeansNoNotificationAndAnErrorText()
        {
            // latest.xml is still missing here, so no latest version is known.
            var updates = new _2xUpdates();
            updates.GetUpdateVersion();
            Assert.Null(updates.LatestVersion);
            Assert.False(updates.Exists_NotificationOfVersionUpdate());
            Assert.NotEqual("", updates.GetLatestArticlesID());

            // Truncated XML must also leave LatestVersion null.
            File.WriteAllText(Path.Combine(m_Folder, "latest.xml"), "<_2xUpdateVersionInfo><Version>");
            updates.GetUpdateVersion();
            Assert.Null(updates.LatestVersion);

            ServeLatest("9.0.0");
            // An unreadable local info file still yields a LocalVersion object, but with error
            // text and no new articles.
            File.WriteAllText(Path.Combine(_2xUpdates.GetDownloadContentsPath(), _2xUpdates.LOCAL_INFO_FILE), "broken");
            updates.GetUpdateVersion();
            Assert.NotNull(updates.LocalVersion);
            Assert.NotEqual("", updates.GetLatestArticlesID());
            Assert.Equal(0, updates.Number_NewArticles);
        }

        [Fact]
        public void ManualIsCheckedAgainstTheChecksumOfItsLanguage()
        {
            var updates = new _2xUpdates { LatestVersion = new _2xUpdateVersionInfo { ReferenceManualChecksum = "ABC", ReferenceManualChecksumEng = "DEF", ReferenceManualVersion = "2" } };
            updates.GetLocalUpdateInfo();
            // The match ignores case; the _US file name is checked against the Eng checksum DEF,
            // and an unknown name never matches.
            Assert.True(updates.IsManualOrQuickStartChecksumEqual("abc", "Product_Ver3_ReferenceManual.pdf"));
            Assert.False(updates.IsManualOrQuickStartChecksumEqual("ABC", "Product_Ver3_ReferenceManual_US.pdf"));
            Assert.False(updates.IsManualOrQuickStartChecksumEqual("ABC", "other.pdf"));

            // The local manual version differs from "2" until the next line sets it equal.
            Assert.True(updates.CompareToReferenceManualVersion(true));
            updates.LocalVersion.ReferenceManualVersion = "2";
            Assert.False(updates.CompareToReferenceManualVersion(true));
        }

        [Fact]
        public void StumpMenuLayoutChosenInSettingsComesBackAtTheNextStart()
        {
            // Nine slots, with Non as an empty slot between items.
            StumpItemType_Object[] layout = { StumpItemType_Object.Close, StumpItemType_Object.Delete, StumpItemType_Object.Copy,
                StumpItemType_Object.Non, StumpItemType_Object.MoveMode, StumpItemType_Object.Non, StumpItemType_Object.SizeMode,
                StumpItemType_Object.Non, StumpItemType_Object.RotateMode };
            var menu = new _2xStumpMenu_Object();
            menu.SetStumpMenuItem(layout);
            var settings = _2xSettings.Instance;
            menu.Save(ref settings);
            settings.SaveToXmlFile();

            // The test then reads _2xSettings.Instance, so it relies on loading making the file's
            // settings current.
            new _2xSettings().LoadFromXmlFile();
            var next = new _2xStumpMenu_Object();
            next.Load(_2xSettings.Instance);
            Assert.Equal(layout, next.StumpItemTypes.ToArray());
        }
    }
}
