/*
 * Decides at startup how the WPF application runs and then either points StartupUri at
 * MainWindow.xaml or shuts down. ApplicationStart works in a fixed order: demo file check,
 * culture, theme colors, command-line parsing (forwarding a file name through IpcClient), stored
 * license status, CP term, trial days, a saved-time check, the named mutex, and finally the trial,
 * past-trial or registered branch. ExeMode is shared state that GetStatus, GetRemainDays and
 * CheckDemoRegisted can each overwrite, so later steps see the result of earlier ones.
 * ApplicationExit releases the mutex taken during startup. Two small data classes hold layer
 * visibility and layer text event data.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;


using System.Management;
using System.IO;
using System.Text;
using System.Windows.Media.Media3D;
using caDiy3D.Properties;
using MaterialDesignThemes.Wpf;
using System.Timers;

namespace caDiy3D
{
    public partial class App : Application
    {
        /// <summary>
        /// Only eModeTraial and eModePastTraial open a dialog before the main window; the other
        /// three modes all go through the final else branch of ApplicationStart.
        /// </summary>
        public enum ExecuteMode { eModeTraial, eModePastTraial, eModeRegisted, eMode_CP_Registed, eModeDemoRegisted, };
        public ExecuteMode ExeMode;
        /// <summary>
        /// Set per branch in ApplicationStart: trial gives LimitMode false and AllLimitMode true,
        /// past trial gives both true, and registration or a registered mode gives both false.
        /// </summary>
        public bool LimitMode = false;
        public bool AllLimitMode = false;
        public bool EducationMode = false;
        public bool QuickStartShow = false;
        /// <summary>
        /// Holds the second command-line argument, or an empty string when there is none.
        /// </summary>
        public string OpenFileName;
        /// <summary>
        /// Read from the third argument only when a file name was given; otherwise it stays false.
        /// </summary>
        public bool IsOnlineModel = false;
        public bool DebugMode = false;

        /// <summary>
        /// Reset to null before the run-mode branches and created only on paths that continue to
        /// MainWindow; it is shown right away only when CreateNew is true.
        /// </summary>
        public SplashWindow Splash
        {
            get;
            private set;
        }
        /// <summary>
        /// Receives the limit decoded from the demo file, or the default DateTime when the file is
        /// absent or could not be parsed.
        /// </summary>
        public DateTime LimitDate
        {
            get;
            set;
        }

        /// <summary>
        /// Exposes m_CreateNew, which the Mutex constructor in ApplicationStart writes; it is only
        /// meaningful after that call.
        /// </summary>
        public bool CreateNew
        {
            get
            {
                return m_CreateNew;
            }
            set
            {
                m_CreateNew = value;
            }
        }

        /// <summary>
        /// Process ID of Jump-from IceLens
        /// </summary>
        public int OldWindowProcessID
        {
            get;set;
        }

        /// <summary>
        /// Named after the executable's file name, so every process started from an executable with
        /// the same name shares it.
        /// </summary>
        System.Threading.Mutex mutex;
        /// <summary>
        /// Stays true until the Mutex constructor reports whether this process created the mutex.
        /// </summary>
        bool m_CreateNew = true;


        /// <summary>
        /// Overwritten in ApplicationStart by CultureResources.getCultureInfo before any window is
        /// created.
        /// </summary>
        public System.Globalization.CultureInfo curCulture = System.Globalization.CultureInfo.CurrentUICulture;

        /// <summary>
        /// ExeMode begins as trial so that, unless the demo check or the license check changes it,
        /// the trial branch is taken.
        /// </summary>
        void ApplicationStart(object sender, StartupEventArgs e)
        {
            ExeMode = ExecuteMode.eModeTraial;

            #region initialize demo checking
            // Used both as the mutex name and as the caption of the error message boxes.
            string appName = Path.GetFileNameWithoutExtension(System.Windows.Forms.Application.ExecutablePath);

            // demo file loading
            DateTime demoLimitDate;
            bool demoFileExists = loadDemoFile(out demoLimitDate);

            // When a demo file exists but its period is over, CheckDemoRegisted has already called
            // Shutdown and returns false, so nothing below runs.
            if (!CheckDemoRegisted(demoFileExists, demoLimitDate, appName)) return;

            // 期限を記録する
            LimitDate = demoLimitDate;

            #endregion initialize demo checking


            #region Language setting
            // 現在の言語設定になるようにローカライズされたコーディング設定の応答
            curCulture = CultureResources.getCultureInfo();
            CultureResources.ChangeCulture(curCulture);
            #endregion Language setting

            #region Windows color selection
            // The loaded settings are read back through _2xSettings.Instance, the current culture
            // name is saved into them, and only then are the theme colors applied.
            var setData = new _2xSettings();
            setData.LoadFromXmlFile();
            setData = _2xSettings.Instance;
            setData.Culture = curCulture.Name;
            setData.SaveToXmlFile();
            //Windowsカラー選択
            PaletteHelper ph = new PaletteHelper();
            ph.SetLightDark(setData.IsDark);
            ph.ReplacePrimaryColor(setData.ThemeMainColor);
            ph.ReplaceAccentColor(setData.ThemeSubColor);
            #endregion Windows color selection

            #region Command line
            // 環境変数および命令線引数のロード
            System.Console.WriteLine(Environment.CommandLine);
            // args[0] is the program path, so arguments start at index 1; for example "app.exe
            // model.dat true 1234" gives OpenFileName "model.dat", IsOnlineModel true and
            // OldWindowProcessID 1234.
            string[] args = System.Environment.GetCommandLineArgs();
            if (args.Count() >= 2)
            {
                OpenFileName = args[1];
            }
            else
            {
                OpenFileName = "";
            }

            //アイスレンズからcaDIY3D Xの起動
            if (!string.IsNullOrWhiteSpace(OpenFileName))
            {
                if (args.Count() >= 3)
                {
                    // bool.Parse accepts only "true" or "false" in any letter case and throws on
                    // any other text.
                    IsOnlineModel = bool.Parse(args[2]);
                }

                OldWindowProcessID = 0;
                if (args.Count() >= 4)
                {
                    OldWindowProcessID = int.Parse(args[3]);
                }

                //起動中のインスタンスへのメッセージの送信
                IpcClient remote = new IpcClient();
                try
                {
                    // Any exception from handing the file name to the running instance is ignored,
                    // so startup continues either way.
                    remote.RemoteMessage.Text = OpenFileName;
                }

                catch
                {
                }

            }
            else
            {
                // Without a file name the process ID is still read from the fourth argument, while
                // IsOnlineModel keeps its default of false.
                OldWindowProcessID = 0;
                if (args.Count() >= 4)
                {
                    OldWindowProcessID = int.Parse(args[3]);
                }
            }
            #endregion Command line

            #region エディションの情報
            // エディション情報のロード作業
            var ardLicense = _2xIceLens.Instance;
            // Remains 0 unless the trial branch sets it, and is passed to the trial dialog.
            int remainDays = 0;
            // demoの場合、iceLensのデータがない場合もあるので、処理を飛ばす
            if (ExeMode != ExecuteMode.eModeDemoRegisted && ardLicense.LoadFromXmlFile(_2xIceLens.eAppDataMode.CommonData, 0))
            {
                ardLicense = _2xIceLens.Instance;
                GetStatus(ardLicense);
            }

            if (ExeMode == ExecuteMode.eMode_CP_Registed)
            {
                ardLicense = _2xIceLens.Instance;
                // The mail address is expected in the form "prefix*CPterm*rest": termIndex lands
                // just after "*CP", endIndex on the next "*", and sTerm becomes "term".
                int termIndex = ardLicense.MailAddress.IndexOf("*CP") + 3;
                int endIndex = ardLicense.MailAddress.IndexOf("*", termIndex);
                string sTerm = ardLicense.MailAddress.Substring(termIndex, endIndex - termIndex);

                DateTime now = DateTime.Now;
                DateTime termDate = new DateTime();
                if (DateTime.TryParse(sTerm, out termDate))
                {
                    // TimeSpan.Days truncates toward zero, so the term counts as expired only once
                    // it is at least a full day past; 12 hours past gives Days 0 and keeps the CP
                    // mode.
                    TimeSpan ts = termDate - now;
                    if (ts.Days < 0)
                    {
                        //CP Expired
                        CustomMessageBox.Show(
                                    caDiy3D.Properties.Resources.App_CP_Msg,
                                    caDiy3D.Properties.Resources.App_CP_Msg_Title
                                    , MessageBoxButton.OK, MessageBoxImage.Information);
                        ExeMode = ExecuteMode.eModeTraial;
                    }
                }
                else
                {
                    // A term that does not parse as a date also falls back to trial.
                    ExeMode = ExecuteMode.eModeTraial;
                }

                // Runs whether or not the term has expired, so a "Cross" prefix before "*CP" turns
                // on EducationMode in either case.
                if (ardLicense.MailAddress.Substring(0, ardLicense.MailAddress.IndexOf("*CP")) == "Cross")
                {
                    EducationMode = true;
                }
            }
            #endregion エディションの情報

            #region 試用期間

            // 評価刊行　または　登録版ではない
            if (ExeMode == ExecuteMode.eModeTraial)
            {
                // 登録されているかどうかの検査と登録データの検査
                if (!ardLicense.LoadFromRegistry())
                {
                    // 試用日の登録
                    ardLicense.SaveToRegistry();

                    ExeMode = ExecuteMode.eModeTraial;
                    remainDays = 30;
                }
                else
                {
                    ardLicense = _2xIceLens.Instance;

                    // 保存されていた試用期間の開始日時
                    DateTime start = ardLicense.StartDate;

                    // 登録時のメジャーバージョンを取得して現在のメジャーバージョンと比較
                    int nMajorVer = ardLicense.MajerVersion;
                    System.Diagnostics.FileVersionInfo myversion;
                    myversion = System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
                    if (nMajorVer != myversion.ProductMajorPart)
                    {
                        //不正なセットアップ
                        CustomMessageBox.Show(
                                    caDiy3D.Properties.Resources.appHandleImproperlyMsg,
                                    appName
                                    , MessageBoxButton.OK, MessageBoxImage.Error);
                        ExeMode = ExecuteMode.eModePastTraial;
                        remainDays = 0;
                    }
                    else
                    {
                        // 試用期間の残っている日/時間/分数を計算
                        remainDays = GetRemainDays(start);

                        // 試用期間が残っていないか試用期間満了中または使用者自身によってアプリケーションの日付が
                        // 変更されたかどうかを確認し現状返します。
                        if (remainDays > 0)
                        {
                            ExeMode = ExecuteMode.eModeTraial;
                        }
                        else
                        {
                            ExeMode = ExecuteMode.eModePastTraial;
                            remainDays = 0;    //負の数が入ると正しく表示されない物よりクリアしておく
                        }
                    }
                }
            }

            #endregion 試用期間

            Splash = null;
            // ライセンス時間の更新(日時逆行確認用)
            if (!_2xIceLens.Instance.SaveTime())
            {
                // アプリケーション使用中または使用可能の状態であれば、評価版にダウングレードします。
                if (ExeMode == ExecuteMode.eModeTraial || ExeMode == ExecuteMode.eMode_CP_Registed)
                {
                    CustomMessageBox.Show(
                        caDiy3D.Properties.Resources.AppMessagelllegalDate
                        , appName
                        , MessageBoxButton.OK
                        , MessageBoxImage.Error);
                    ExeMode = ExecuteMode.eModePastTraial;
                }
            }

            // Requests initial ownership of the named mutex; m_CreateNew reports whether this
            // process created it, and the branches below read it through CreateNew, so this call
            // must come before them.
            mutex = new System.Threading.Mutex(true, appName, out m_CreateNew);
            #region Run Mode
            // アプリケーションが起動モード
            if (ExeMode == ExecuteMode.eModeTraial)
            {
                // The dialog receives the remaining days computed above.
                NowTrialWindow nowTrial = new NowTrialWindow(remainDays);
                LimitMode = false;
                AllLimitMode = true;
                // Only a dialog closed with a true result continues; false or null shuts the
                // application down with exit code -1.
                Nullable<bool> nowTRialResult = nowTrial.ShowDialog();
                if (nowTRialResult == true)
                {
                    if (nowTrial.StartMode == TrialStartMode.e_TrialQuickStart)
                    {
                        QuickStartShow = true;
                    }

                    // Registering inside the dialog lifts both limits and switches to registered
                    // mode before the main window opens.
                    if (nowTrial.IsRegisted)
                    {
                        LimitMode = false;
                        AllLimitMode = false;
                        ExeMode = ExecuteMode.eModeRegisted;
                    }
                    // Both paths create the splash window and set StartupUri; they differ only in
                    // whether the splash is shown now.
                    if (CreateNew)
                    {
                        Splash = new SplashWindow();
                        Splash.Show();
                        StartupUri = new Uri("MainWindow.xaml", UriKind.Relative);
                        return;
                    }
                    Splash = new SplashWindow();
                    StartupUri = new Uri("MainWindow.xaml", UriKind.Relative);
                    return;
                }
                System.Windows.Application.Current.Shutdown(-1);
                return;
            }
            // 試用期間が終了している場合
            else if (ExeMode == ExecuteMode.eModePastTraial)
            {
                // The past-trial dialog follows the same pattern as the trial one, but starts with
                // both limit flags set.
                PastTrialWindow pastTrial = new PastTrialWindow();
                LimitMode = true;
                AllLimitMode = true;
                Nullable<bool> pastResult = pastTrial.ShowDialog();
                if (pastResult == true)
                {
                    if (pastTrial.IsRegisted)
                    {
                        LimitMode = false;
                        AllLimitMode = false;
                        ExeMode = ExecuteMode.eModeRegisted;
                    }
                    if (CreateNew)
                    {
                        Splash = new SplashWindow();
                        Splash.Show();
                        StartupUri = new Uri("MainWindow.xaml", UriKind.Relative);
                        return;
                    }
                    Splash = new SplashWindow();
                    StartupUri = new Uri("MainWindow.xaml", UriKind.Relative);
                    return;
                }
                System.Windows.Application.Current.Shutdown(-1);
                return;
            }
            // ライセンスを読んで、登録済みとして認識したら
            else
            {
                // Reached for eModeRegisted, eMode_CP_Registed and eModeDemoRegisted.
                if (!CreateNew)
                {
                    Splash = new SplashWindow();
                    LimitMode = false;
                    AllLimitMode = false;
                    StartupUri = new Uri("MainWindow.xaml", UriKind.Relative);
                    return;
                }
                Splash = new SplashWindow();
                Splash.Show();
                LimitMode = false;
                AllLimitMode = false;
                StartupUri = new Uri("MainWindow.xaml", UriKind.Relative);
                return;

            }
            #endregion Run Mode
        }

        #region 登録情報獲得メソッド
        /// <summary>
        /// Picks the checks by the running assembly's product major version (1, 2 or 3) and tries
        /// them in order; the first call whose result differs from its fixed comparison value sets
        /// ExeMode and returns true. Any other major version, or no match, returns false and leaves
        /// ExeMode unchanged.
        /// </summary>
        private bool GetStatus(_2xIceLens license)
        {
            int status = 0;
            caDIYCtl ctl = new caDIYCtl();
            System.Diagnostics.FileVersionInfo myversion;
            myversion = System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
            switch (myversion.ProductMajorPart)
            {
                case 1:
                    status = ctl.Get_caDIY(license.MailAddress, license.ClinkEyes); // 免許証
                    if (status != 29)
                    {
                        ExeMode = ExecuteMode.eModeRegisted;
                        return true;
                    }
                    break;
                // Order matters here: a match on the first check gives registered mode even if a
                // later check would have given CP mode.
                case 2:
                    status = ctl.Get_caDIY_Double(license.MailAddress, license.ClinkEyes); // 免許証
                    if (status != 9439)
                    {
                        ExeMode = ExecuteMode.eModeRegisted;
                        return true;
                    }
                    status = ctl.Get_caDIY_Double_Hit(license.MailAddress, license.ClinkEyes); // 免許証
                    if (status != 2285)
                    {
                        ExeMode = ExecuteMode.eMode_CP_Registed;
                        return true;
                    }
                    status = ctl.Get_caDIY_Add(license.MailAddress, license.ClinkEyes); //  追加免許
                    if (status != 5417)
                    {
                        ExeMode = ExecuteMode.eModeRegisted;
                        return true;
                    }
                    break;
                case 3:
                    status = ctl.Get_caDIY_Triple(license.MailAddress, license.ClinkEyes); // 免許証
                    if (status != 5056)
                    {
                        ExeMode = ExecuteMode.eModeRegisted;
                        return true;
                    }
                    status = ctl.Get_caDIY_Multi(license.MailAddress, license.ClinkEyes); // 免許証
                    if (status != 2430)
                    {
                        ExeMode = ExecuteMode.eModeRegisted;
                        return true;
                    }
                    status = ctl.Get_caDIY_Triple_Score(license.MailAddress, license.ClinkEyes); // 免許証
                    if (status != 7420)
                    {
                        ExeMode = ExecuteMode.eMode_CP_Registed;
                        return true;
                    }
                    break;
            }
            return false;
        }
        #endregion


        #region 残りの試用期間の日、時間、分数を戻す
        /// <summary>
        /// The trial window is 31 days minus the time since start, truncated to whole days. For
        /// example, a start 5.5 days ago leaves 25.5 days and returns 25; a start just now returns
        /// 30; a start two days in the future gives 33 and is rejected.
        /// </summary>
        private int GetRemainDays(DateTime start)
        {
            string appName = Path.GetFileNameWithoutExtension(
                                System.Windows.Forms.Application.ExecutablePath);
            // 現時点である日付と時間
            DateTime tmPresent = DateTime.Now;

            // 取得した時刻の端数がゼロの間は取り直す
            int nCount = 0;
            bool bFail = false;
            // 10000 ticks make one millisecond, so the loop rereads the clock while the value has
            // no sub-millisecond part; after more than 20 rereads it stops and flags failure.
            while (tmPresent.Ticks % 10000 == 0)
            {
                nCount++;
                tmPresent = DateTime.Now;
                if (nCount > 20)
                {
                    bFail = true;
                    break;
                }
            }

            TimeSpan tsElapseTime = tmPresent - start;
            TimeSpan tsTrial = new TimeSpan(31, 0, 0, 0);
            tsTrial -= tsElapseTime;

            // 試験期間の終了
            if (tsTrial.Days > 30 || bFail == true)
            {
                CustomMessageBox.Show(
                                caDiy3D.Properties.Resources.appHandleImproperlyMsg,
                                appName
                                , MessageBoxButton.OK, MessageBoxImage.Error);
                ExeMode = ExecuteMode.eModePastTraial;
                return 0;
            }

            // 試用期間の残り日数
            return tsTrial.Days;
        }
        #endregion

        /// <summary>
        /// iceLensから呼び出される実行用初回デモファイル読み込み
        /// </summary>
        /// <param name="limitDate"></param>
        /// <returns></returns>
        #region Demo File Load
        private bool loadDemoFile(out DateTime limitDate)
        {
            limitDate = new DateTime();
            // demo.log is looked for in the executable's folder.
            string demo = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\demo.log";
            if (!File.Exists(demo))
            {
                return false;
            }

            FileStream fs = null;
            StreamReader sr = null;
            try
            {
                // Load Log File
                fs = new FileStream(demo, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                sr = new StreamReader(fs, Encoding.UTF8);
                string allText = sr.ReadToEnd();

                // Check Log Hash Code
                string num1 = allText.Substring(900, 9);
                string num2 = allText.Substring(1809, 9);
                num2 = new string(num2.Reverse().ToArray());
                long iLong;
                if (num1 == num2 && long.TryParse(num1, out iLong))
                {
                    iLong *= 1000000000;
                    limitDate = DateTime.FromBinary(iLong);
                }
            }
            catch
            {

            }
            finally
            {
                // Closing in finally runs whether parsing succeeded, failed or threw.
                if (sr != null) sr.Close();
                if (fs != null) fs.Close();
            }
            // Returns true whenever the file exists, even if the text was too short or did not
            // match; limitDate then stays at its default, which CheckDemoRegisted treats as
            // expired.
            return true;
        }

        /// <summary>
        /// Sets the _2xUtility folder paths in both cases; with a demo file it also creates those
        /// folders and accepts the demo until one day after limitDate, so a limit at midnight stays
        /// valid until the next midnight.
        /// </summary>
        private bool CheckDemoRegisted(bool fileExists, DateTime limitDate, string appName)
        {
            if (!fileExists)
            {
                _2xUtility.MyDocumentsPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                _2xUtility.UserAppDataPath = Path.GetDirectoryName(System.Windows.Forms.Application.UserAppDataPath);
                _2xUtility.TempPath = Path.GetTempPath();
            }
            else
            {
                string execPath = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
                _2xUtility.MyDocumentsPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                _2xUtility.UserAppDataPath = Path.GetDirectoryName(System.Windows.Forms.Application.UserAppDataPath);
                _2xUtility.TempPath = Path.GetTempPath();
                if (!Directory.Exists(_2xUtility.MyDocumentsPath)) Directory.CreateDirectory(_2xUtility.MyDocumentsPath);
                if (!Directory.Exists(_2xUtility.UserAppDataPath)) Directory.CreateDirectory(_2xUtility.UserAppDataPath);
                if (!Directory.Exists(_2xUtility.TempPath)) Directory.CreateDirectory(_2xUtility.TempPath);

                if (DateTime.Now < limitDate.AddDays(1))
                {
                    ExeMode = ExecuteMode.eModeDemoRegisted;
                }
                else
                {
                    CustomMessageBox.Show(
                        caDiy3D.Properties.Resources.MessageDemoPeriodExpired
                        , appName
                        , MessageBoxButton.OK, MessageBoxImage.Information);
                    // Shutdown is requested here, and the false result makes ApplicationStart
                    // return at once.
                    Shutdown();
                    return false;
                }
            }
            return true;
        }
        #endregion Demo File Load

        /// <summary>
        /// ReleaseMutex throws when this thread does not own the mutex, for example when another
        /// process had created it; that exception is ignored and Close runs in every case.
        /// </summary>
        void ApplicationExit(object sender, ExitEventArgs e)
        {
            if (mutex != null)
            {
                try
                {
                    mutex.ReleaseMutex();
                }
                catch { }
                finally { mutex.Close(); }

            }
        }
    }


    /// <summary>
    /// Stores one layer's visibility: a visible flag defaulting to true and a layer ID defaulting
    /// to -1. Serializable lets instances go through .NET serialization.
    /// </summary>
    [Serializable]
    public class LayerVisibleInfo
    {
        private bool m_Visibled = true;
        public bool Visibled
        {
            get { return m_Visibled; }
            set { m_Visibled = value; }
        }
        private int m_LayerID = -1;
        public int LayerID
        {
            get { return m_LayerID; }
            set { m_LayerID = value; }
        }
    };

    /// <summary>
    /// Event data carrying an Enabled flag that defaults to true and a text that defaults to an
    /// empty string.
    /// </summary>
    public class EventLayerTextArgs : EventArgs
    {
        public bool Enabled { get; set; } = true;
        public string Text { get; set; } = "";
    }
}
