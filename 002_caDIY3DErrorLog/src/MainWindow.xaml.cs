/*
 * Shows an application's error log in a text box, with buttons to copy the text and to close the
 * window. Each constructor builds a clsSottSettingInfo and applies its culture and theme colours
 * before calling displayInformation, so the title and button labels are read in the chosen
 * culture. The parameterless constructor takes its settings from the OS and defaults and finds the
 * log under the roaming application data folder. The other constructor gets the settings and the
 * log folder from its caller.
 */
using caDIY3D_ErrorLog.Properties;
using Microsoft.Win32;
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using MahApps.Metro.Controls;
using MaterialDesignThemes.Wpf;

namespace caDIY3D_ErrorLog
{
    public partial class MainWindow
    {
        public MainWindow()
        {
            InitializeComponent();

            clsSottSettingInfo sinfo = new clsSottSettingInfo();
            CultureResources.ChangeCulture(sinfo.CultureToSet);
            PaletteHelper paletteHelper1 = new PaletteHelper();
            //　「ライト <-> ダーク」設定
            paletteHelper1.SetLightDark(sinfo.IsDark);
            PaletteHelper paletteHelper2 = new PaletteHelper();
            //　「メイン色」設定
            paletteHelper2.ReplacePrimaryColor(sinfo.ThemeMainColor);

            PaletteHelper paletteHelper3 = new PaletteHelper();
            //　「サブ色」設定
            paletteHelper3.ReplaceAccentColor(sinfo.ThemeSubColor);

            // Only the parameterless constructor checks tablet mode; in that mode the window fills
            // the screen, stays on top and hides its maximize/restore button.
            bool isTablet = GetTabletModeFromRegistry();

            if (isTablet)
            {
                this.Activate();
                this.WindowState = WindowState.Maximized;
                this.Topmost = true;
                this.ShowMaxRestoreButton = false;
            }

            string _logfile = getLogFileName();
            displayInformation(_logfile);
        }

        public MainWindow(string strCalledSoftware,string strCul, bool isDark, string strMain, string strSub, string userAppDataPath)
        {
            InitializeComponent();

            clsSottSettingInfo sinfo = new clsSottSettingInfo(strCul, isDark, strMain, strSub);
            CultureResources.ChangeCulture(sinfo.CultureToSet);
            PaletteHelper paletteHelper1 = new PaletteHelper();
            //　「ライト <-> ダーク」設定
            paletteHelper1.SetLightDark(sinfo.IsDark);
            PaletteHelper paletteHelper2 = new PaletteHelper();
            //　「メイン色」設定
            paletteHelper2.ReplacePrimaryColor(sinfo.ThemeMainColor);
            PaletteHelper paletteHelper3 = new PaletteHelper();
            //　「サブ色」設定
            paletteHelper3.ReplaceAccentColor(sinfo.ThemeSubColor);

            // The log name is the calling program's name plus "_log.txt", so "Editor" with folder
            // P gives P\Editor_log.txt.
            string _logfile = strCalledSoftware + "_log.txt";
            _logfile = Path.Combine(userAppDataPath, _logfile);
            displayInformation(_logfile);
        }

        private void displayInformation(string logfile)
        {
            this.Title = Properties.Resources.ErrorLogViewerTitle;
            if (this.buttonClose != null)
            {
                this.buttonClose.Content = Properties.Resources.ErrorLogViewerClose;
            }
            if(this.btnCopyErrorContent != null)
            {
                this.btnCopyErrorContent.Content = Properties.Resources.ErrorLogViewerCopy;
            }

            setErrorContents(logfile);
        }

        private void setErrorContents(string logfile)
        {
            // Clearing first means a missing, unreadable or empty file leaves the box blank.
            txtErrorContents.Clear();
            if (File.Exists(logfile))
            {
                string strContents = "";
                FileStream logFS = null;
                StreamReader logReader = null;
                try
                {
                    // FileShare.ReadWrite lets the file be read while another process still has it
                    // open for writing.
                    logFS = new FileStream(logfile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    logReader = new StreamReader(logFS, Encoding.UTF8);
                    strContents = logReader.ReadToEnd();
                }
                catch
                {

                }
                finally
                {
                    // Any read failure is swallowed, so strContents stays empty and the copy
                    // button is not enabled here.
                    if (logReader != null)
                    {
                        logReader.Close();
                    }
                    if (logFS != null)
                    {
                        logFS.Close();
                    }

                    // The copy button is only ever enabled here, never disabled, so otherwise it
                    // keeps its initial state.
                    if (strContents.Length > 0)
                    {
                        txtErrorContents.Text = strContents;
                        btnCopyErrorContent.IsEnabled = true;
                    }
                }
            }

            // Pauses and pumps pending window messages through DoEvents before focus is moved.
            Thread.Sleep(100);
            System.Windows.Forms.Application.DoEvents();
            Thread.Sleep(100);

            // Focus goes to the copy button when there is text to copy, and to the close button
            // otherwise.
            if (btnCopyErrorContent.IsEnabled)
            {
                btnCopyErrorContent.Focus();
            }
            else
            {
                buttonClose.Focus();
            }
        }

        private static string getLogFileName()
        {
            string logFile = "";
            // strAppPath is the name of the folder holding the executable, not the file name: an
            // executable in C:\Tools\Viewer gives Viewer and the log name Viewer_log.txt.
            string strAppPath = new DirectoryInfo(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath)).Name;
            string strLogFileName = strAppPath + "_log.txt";
            string AppMainDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            // Only top-level folders of roaming AppData that fit the pattern are searched, and
            // each match is then checked by an uppercase comparison with one fixed folder name.
            string[] dirs = Directory.GetDirectories(AppMainDir, "Northwind*", System.IO.SearchOption.TopDirectoryOnly);
            foreach (string d in dirs)
            {
                string dirname = new System.IO.DirectoryInfo(d).Name.ToUpper();
                if (dirname.Equals("NORTHWIND SOFTWORKS CO., LTD"))
                {
                    // The first matching folder wins, giving
                    // AppData\<folder>\Viewer\Viewer_log.txt in the example; with no match an
                    // empty string is returned, which File.Exists reports as absent.
                    logFile = Path.Combine(d, strAppPath, strLogFileName);
                    break;
                }
            }
            return logFile;
        }

        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void btnCopyErrorContent_Click(object sender, RoutedEventArgs e)
        {
            string strClipBoard = txtErrorContents.Text;
            // Empty text is not copied, so the clipboard keeps its previous contents.
            if (string.IsNullOrEmpty(strClipBoard) == false)
            {
                System.Windows.Clipboard.Clear();
                System.Windows.Clipboard.SetData(System.Windows.DataFormats.Text, strClipBoard);
            }
        }

        public void closeWindow()
        {
            this.Close();
        }

        private bool GetTabletModeFromRegistry()
        {
            bool tabletMode = false;

            RegistryKey RegKey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\ImmersiveShell");
            if (RegKey != null)
            {
                // A missing TabletMode value defaults to 0 and so to false; a missing key also
                // leaves tablet mode off.
                tabletMode = Convert.ToBoolean(RegKey.GetValue("TabletMode", 0));
                RegKey.Close();
            }

            return tabletMode;
        }
    }
}
