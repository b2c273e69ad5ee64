/*
 * Writes the model data held in MrFormatData to a named file in a per-user package folder, and can
 * then launch a packaged app. The "open app" button is enabled only when a Plug and Play device
 * with a matching description is present. This is checked at construction and again on each timer
 * tick handled here. Both export buttons go through SaveMrFile, which validates the name, writes
 * the file and shows a message on failure. The dialog closes with true only after a successful
 * save.
 */
namespace caDiy3D
{
    using System;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using MahApps.Metro.Controls;
    using System.Text;
    using System.Management;

    /// <summary>
    /// Mrファイル出力ウィンドウ
    /// </summary>
    public partial class MrFileExportWindow : MetroWindow
    {
        // == Properties (Base64) ==
        /// <summary>
        /// Mr Format file output data
        /// </summary>
        public string MrFormatData { get; set; }
        public MrFileExportWindow()
        {
            this.InitializeComponent();

            // This is a full device query, so constructing the window waits for it to finish.
            this.btnFileExportAppOpen.IsEnabled = this.IsConnectedHoloLensSensors();
        }

        /// <summary>
        /// タイマー割り込みイベント
        /// </summary>
        private void m_RloadTimer_Tick(object sender, EventArgs e)
        {
            // Re-running the device query on each tick lets the button follow a device being
            // plugged in or removed.
            this.btnFileExportAppOpen.IsEnabled = this.IsConnectedHoloLensSensors();
        }

        private void btnFileExport_Click(object sender, RoutedEventArgs e)
        {
            // On a failed save DialogResult is left unset, so the window stays open for another
            // try.
            if (this.SaveMrFile())
            {
                this.DialogResult = true;
            }
        }

        private void btnFileExportAppOpen_Click(object sender, RoutedEventArgs e)
        {
            if (this.SaveMrFile())
            {
                // The app is launched only after the file is written. A failed launch shows its
                // own message but still closes the dialog with true.
                this.OpenMrApp();
                this.DialogResult = true;
            }
        }

        private void btnWindowCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        // == method ==

        /// <summary>
        /// Save to MR file
        /// </summary>
        private bool SaveMrFile()
        {
            // check User input
            string msg = "";
            string filename = textboxModelName.Text.Trim();
            // A name of only whitespace is rejected because it is trimmed first.
            if (filename == "")
            {
                msg = Properties.Resources.MrFileExportFileNameEmpty;
                CustomMessageBox.Show(
                    this, msg
                    , Properties.Resources.mainmsgTtlConf
                    , MessageBoxButton.OK
                    , MessageBoxImage.Exclamation
                    );
                return false;
            }

            // File name check (No character problem)
            char[] invalidFileNameChars = System.IO.Path.GetInvalidFileNameChars();
            // Any character from the platform's invalid file-name set rejects the name before any
            // file is touched.
            if (filename.IndexOfAny(invalidFileNameChars) >= 0)
            {
                // The message appends a fixed list of characters to the resource text.
                msg = Properties.Resources.MrFileExportFileNameRestrictions + "\n\r\\/:*?\"<>|";
                CustomMessageBox.Show(
                    this, msg
                    , Properties.Resources.mainmsgTtlConf
                    , MessageBoxButton.OK
                    , MessageBoxImage.Exclamation
                    );
                return false;
            }

            // Writing
            try
            {
                // To similar to Mr app of the local application data
                string output_dir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)
                    + @"\Packages\90AB65B9.caDIY3DMR_kn5kj1arp0njp\LocalState\"
                    + filename + ".cadiymr";

                // ASCII encoding writes any non-ASCII character as '?'.
                Encoding encoding = Encoding.ASCII;
                // Any existing file with the same name is overwritten. Any exception, such as a
                // missing folder, lands in the catch below.
                File.WriteAllText(output_dir, this.MrFormatData, encoding);
            }
            catch
            {
                msg = Properties.Resources.MrFileExportWindow_Error_Save_01;
                CustomMessageBox.Show(
                    this, msg
                    , Properties.Resources.mainmsgTtlConf
                    , MessageBoxButton.OK
                    , MessageBoxImage.Exclamation
                    );
                return false;
            }
            return true;
        }

        /// <summary>
        /// Mr app start
        /// </summary>
        private void OpenMrApp()
        {
            try
            {
                StoreAppManager app_manager = new StoreAppManager();
                // The fixed application identifier string is passed through unchanged. Every
                // launch failure is turned into a message instead of an exception.
                app_manager.AppOpen("90AB65B9.caDIY3DMR_kn5kj1arp0njp!App");
            }
            catch
            {
                string msg = Properties.Resources.MrFileExportWindow_OpenMRFailed;
                CustomMessageBox.Show(
                    this, msg
                    , Properties.Resources.mainmsgTtlConf
                    , MessageBoxButton.OK
                    , MessageBoxImage.Exclamation
                    );
            }
        }

        /// <summary>
        /// Connection truth-value acquisition of HoloLens Sensors device
        /// </summary>
        /// <returns>true: existence  false:  none </returns>
        private bool IsConnectedHoloLensSensors()
        {
            bool b_exist_holosensors = false;
            ManagementObjectCollection moc;
            // Enumerates every Plug and Play entity through WMI. The searcher is disposed once the
            // collection has been fetched.
            using (ManagementObjectSearcher mos = new ManagementObjectSearcher("SELECT * FROM Win32_PnPEntity"))
            {
                moc = mos.Get();
            }
            foreach (ManagementBaseObject mb in moc)
            {
                // Description can be absent, hence the null test before comparing.
                string sDescription = (string)mb.GetPropertyValue("Description");
                if (sDescription != null && sDescription == "HoloLens Sensors")
                {
                    // The loop does not stop at a match, so every entity is still read, but the
                    // result only depends on whether one matched.
                    b_exist_holosensors = true;
                }
            }
            return b_exist_holosensors;
        }
    }
}
