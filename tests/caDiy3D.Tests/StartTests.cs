using System;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace caDiy3D.Tests
{
    public class StartTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own folder; the "N"
        /// format gives 32 hex digits with no hyphens.
        /// </summary>
        readonly string m_Folder = Path.Combine(Path.GetTempPath(), "caDiy3D.StartTests." + Guid.NewGuid().ToString("N"));

        public StartTests()
        {
            // Settings files are written under this folder, so every test starts with no saved
            // settings file.
            _2xUtility.UserAppDataPath = m_Folder;
            // The trial record lives in the real current-user hive, so it is cleared before and
            // after each test; false means a missing key is not an error.
            Registry.CurrentUser.DeleteSubKeyTree(_2xIceLens.RegistryKeyPath, false);
        }

        public void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(_2xIceLens.RegistryKeyPath, false);
            if (Directory.Exists(m_Folder)) Directory.Delete(m_Folder, true);
        }

        [Fact]
        public void SettingsAreSavedAndReadBack()
        {
            var settings = new _2xSettings { IsDark = true, ThemeMainColor = "indigo", FloorColor = System.Drawing.Color.FromArgb(255, 10, 20, 30) };
            settings.DistanceLinesColor = new OpenTK.Graphics.Color4(1f, 0.5f, 0f, 0.25f);
            settings.QuickStartWndPos = new System.Drawing.Point(40, 60);
            settings.AddHistory("a.cadiy");
            settings.AddHistory("b.cadiy");
            // The repeat of "a.cadiy" must not add a second entry; the read-back list holds each
            // name once, in the order a, b.
            settings.AddHistory("a.cadiy");
            settings.SaveToXmlFile();

            // Loading installs the loaded object as the shared instance, so the values checked
            // below come from the file, not from the object that saved it.
            new _2xSettings().LoadFromXmlFile();
            var read = _2xSettings.Instance;

            Assert.NotSame(settings, read);
            Assert.True(read.IsDark);
            Assert.Equal("indigo", read.ThemeMainColor);
            Assert.Equal(settings.FloorColor.ToArgb(), read.FloorColor.ToArgb());
            // 0.25 is exact in binary floating point, so the alpha must survive the round trip
            // unchanged.
            Assert.Equal(0.25f, read.DistanceLinesColor.A);
            Assert.Equal(new System.Drawing.Point(40, 60), read.QuickStartWndPos);
            Assert.Equal(new[] { "a.cadiy", "b.cadiy" }, read.FilesHistory);
        }

        [Fact]
        public void MissingOrBrokenSettingsFileGivesDefaults()
        {
            var fresh = new _2xSettings();
            fresh.LoadFromXmlFile();
            Assert.Same(fresh, _2xSettings.Instance);
            Assert.False(fresh.IsDark);
            Assert.Equal("teal", fresh.ThemeMainColor);

            Directory.CreateDirectory(m_Folder);
            // A cut-off XML file must not throw; the new object still becomes the instance, with
            // defaults.
            File.WriteAllText(_2xUtility.GetSettingPath(), "<_2xSettings><IsDark>");
            var other = new _2xSettings();
            other.LoadFromXmlFile();
            Assert.Same(other, _2xSettings.Instance);
        }

        [Fact]
        public void MaterialHistoryKeepsOneEntryPerKeyAndUpdatesInPlace()
        {
            var settings = new _2xSettings();
            settings.AddMatHistory("1\tA\t0");
            settings.AddMatHistory("1\tB\t0");
            settings.UpdateMatHistory("1\tA\t0", "1\tA\t1");
            // Adding an existing entry again keeps one copy, and the updated A entry keeps its new
            // value.
            settings.AddMatHistory("1\tB\t0");
            Assert.Equal(new[] { "1\tB\t0", "1\tA\t1" }, settings.MatUsedHistory);
        }

        [Fact]
        public void TrialStartIsRecordedOnceWithTheMajorVersion()
        {
            var license = new _2xIceLens();
            // The constructor deleted the key, so nothing can be read yet.
            Assert.False(license.LoadFromRegistry());

            license.SaveToRegistry();
            var read = new _2xIceLens();
            Assert.True(read.LoadFromRegistry());
            Assert.Same(read, _2xIceLens.Instance);
            Assert.Equal(license.StartDate, read.StartDate);
            // The start date is taken when saving, so it must lie within the last minute.
            Assert.InRange((DateTime.Now - read.StartDate).TotalMinutes, 0, 1);
            Assert.Equal(typeof(_2xIceLens).Assembly.GetName().Version.Major, read.MajerVersion);
        }

        [Fact]
        public void TrialRecordKeyIsTheCompanyAndProductNotTheExeName()
        {
            // Every read and write of the trial record uses this path; another path would not find
            // records already saved.
            Assert.Equal(@"Software\Northwind Softworks Co., Ltd\caDiy3D", _2xIceLens.RegistryKeyPath);
        }

        [Fact]
        public void BrokenTrialStartCountsAsExpired()
        {
            using (var key = Registry.CurrentUser.CreateSubKey(_2xIceLens.RegistryKeyPath))
                key.SetValue(_2xIceLens.REG_START_DATE, "not a date");
            var read = new _2xIceLens();
            // An unparsable start still counts as a record, but its date falls to MinValue, before
            // any real start.
            Assert.True(read.LoadFromRegistry());
            Assert.Equal(DateTime.MinValue, read.StartDate);
        }

        [Fact]
        public void SaveTimeRefusesAClockSetBack()
        {
            var license = new _2xIceLens();
            Assert.True(license.SaveTime());
            Assert.True(license.SaveTime());

            // A last time two days ahead makes the current clock look set back.
            using (var key = Registry.CurrentUser.CreateSubKey(_2xIceLens.RegistryKeyPath))
                key.SetValue(_2xIceLens.REG_LAST_TIME, DateTime.UtcNow.AddDays(2).Ticks, RegistryValueKind.QWord);
            Assert.False(license.SaveTime());
            // 記録は戻らないので、次の起動でも拒否される
            Assert.False(license.SaveTime());
        }

        [Fact]
        public void EveryLicenceCheckRefusesAKey()
        {
            var ctl = new caDIYCtl();
            string mail = "user@example.com", key = "ABCD-EFGH-IJKL-MNOP";
            // Each check answers the made-up key with its own refusal value.
            Assert.Equal(caDIYCtl.NG_VAL_V1, ctl.Get_caDIY(mail, key));
            Assert.Equal(caDIYCtl.NG_VAL_V1_TO_PLUS, ctl.Get_caDIY_Add(mail, key));
            Assert.Equal(caDIYCtl.NG_VAL_PLUS, ctl.Get_caDIY_Double(mail, key));
            Assert.Equal(caDIYCtl.NG_VAL_PLUS_TO_CROSS, ctl.Get_caDIY_Multi(mail, key));
            Assert.Equal(caDIYCtl.NG_VAL_CROSS, ctl.Get_caDIY_Triple(mail, key));
            Assert.Equal(caDIYCtl.NG_VAL_PLUS_CP, ctl.Get_caDIY_Double_Hit(mail, key));
            Assert.Equal(caDIYCtl.NG_VAL_CROSS_CP, ctl.Get_caDIY_Triple_Score(mail, key));
        }
    }
}
