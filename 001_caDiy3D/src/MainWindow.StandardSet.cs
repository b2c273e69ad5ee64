/*
 * Manages the window's standard-set picker: resetting sets, checking IDs for new sets and filling
 * the combo box. The reset handler confirms with the user, clears the custom folder through a
 * separate manager, then replaces the shared m_StandardSetInfo and selects ID 100 before
 * rebuilding the combo box. The combo-box fill keeps only sets whose files can be read, and splits
 * them by ID into two ordered groups.
 */
using caDiy3D.Properties;
using MahApps.Metro.Controls;
using Net3dBool;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Management;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WinForms = System.Windows.Forms;
using IOPath = System.IO.Path;

namespace caDiy3D
{
    public partial class MainWindow : MetroWindow
    {
        private void ButtonResetStandard_Click(object sender, RoutedEventArgs e)
        {
            // Stops here, before any confirmation prompt, when the multiple-running check reports
            // true.
            if (IsMultipleRunning(Properties.Resources.MainWindowStandard_ErrorStdSetReset))
                 return;

            var cfRst = CustomMessageBox.Show(
                this,
                Properties.Resources.MainWindow_StdResetMsg,
                Properties.Resources.mainmsgTtlConf,
                MessageBoxButton.YesNo,
                MessageBoxImage.Question);
			if (cfRst != MessageBoxResult.Yes)
                return;

            var oNewStdSetMgr = new _2xStandardSetManager();
            try
            {
                // Disabling the window and pumping pending events lets the disabled state show
                // before the folder clear blocks the UI thread.
                IsEnabled = false;
                _2xUtility.DoEvents();

                Mouse.OverrideCursor = Cursors.Wait;

                // A non-empty return is a message for the user; returning here still runs the
                // finally block, which re-enables the window and clears the cursor.
                string sRst = oNewStdSetMgr.ClearCustomFolder();
                if (!string.IsNullOrEmpty(sRst))
                {
                    Mouse.OverrideCursor = null;
                    CustomMessageBox.Show(this, sRst, Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                // A fresh manager is built so the set list matches the folder just cleared.
                m_StandardSetInfo = new _2xStandardSetManager();
                m_StandardEdited = false;

                m_CurrentSelectedSet = -1;
                // Selection falls back to ID 100, the lowest ID in the group
                // UpdateStandardCombobox adds first.
                m_Settings.SelectedStandardSetID = 100;
                InitStandardSetCombobox(false, true);
            }
            finally
            {
                oNewStdSetMgr = null;
                IsEnabled = true;
                Mouse.OverrideCursor = null;
            }
        }
        /// <summary>
        /// Writes the proposed ID into newID even when it is rejected. Only 0 to 99 passes, so 99
        /// is accepted while -1 or 100 fail.
        /// </summary>
        private bool IsNewSetIDAcceptable(ref int newID)
        {
            newID = m_StandardSetInfo.GetNewStandardSetID();
            if ((newID <= -1) ||
                (newID >= 100))
            {
                return false;
            }
            return true;
        }
        private void UpdateStandardCombobox()
        {

            // IDs 0 to 99 are ordered by file creation time, so a set created later is listed
            // after an earlier one whatever its ID.
            var specialStandardSet = m_StandardSetInfo.StandardSetList
                .Select(x =>
                    new { x, hasAcccees = GetAccessStandardSetFile(x.StandardSetFilePath) })
                .Where(a => a.hasAcccees && a.x.StandardSetID >= 0 &&
                            a.x.StandardSetID < 100)
                .OrderBy(a => File.GetCreationTime(a.x.StandardSetFilePath))
                .Select(a => a.x);

            // IDs 100 and above are ordered numerically, so 100 precedes 105.
            var defaultStandardSet = m_StandardSetInfo.StandardSetList
                .Select(x =>
                    new { x, hasAcccees = GetAccessStandardSetFile(x.StandardSetFilePath) })
                .Where(a => a.hasAcccees && !(a.x.StandardSetID < 100))
                .OrderBy(a => a.x.StandardSetID)
                .Select(a => a.x);
            
            var bAtLeastOneSpecial = specialStandardSet != null && specialStandardSet.Any();

            // This group is added before the 0–99 group, so it always heads the list.
            if (defaultStandardSet != null && defaultStandardSet.Any())
            {
                foreach (var standardSet in defaultStandardSet)
                {
                    ComboBoxStandardSet.Items.Add(standardSet);
                }
            }

            if (bAtLeastOneSpecial)
            {
                for (int nIdx = 0; nIdx < specialStandardSet.Count(); nIdx++)
                {
                    var standardSet = specialStandardSet.ElementAt(nIdx);
                    ComboBoxStandardSet.Items.Add(standardSet);
                }

            }

        }
		
		/// <summary>
		/// Returns true only when the file exists and its creation time can be read. Any exception
		/// during the check yields false, which also keeps the creation-time sort in
		/// UpdateStandardCombobox from meeting unreadable files.
		/// </summary>
		private bool GetAccessStandardSetFile(string filePath)
        {
            try
            {
                if (File.Exists(filePath))
                {
                    File.GetCreationTime(filePath);
                    return true;
                }
            }
            catch
            {
                return false;
            }
            return false;
		}
		
        public static _2xSettings Settings
        {
            get { return m_Settings; }
        }
        public _2xStandardManager StandardManager
        {
            get { return m_StandardManager; }
        }
    }
}
