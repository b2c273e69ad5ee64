/*
 * Dialog for entering a standard set name in one of three modes, where the mode only picks the
 * title. The caller builds it with the mode and starting name, then calls Initialize to set the
 * title and DataContext. It then shows the dialog and reads StandardSetName after an OK result.
 * Closing keeps the dialog open while the view model reports the name as incorrect.
 */
using System;
using System.Windows;
using MahApps.Metro.Controls;

namespace caDiy3D
{
    /// <summary>
    /// 規格セットの新規作成・名前変更・複製時のセット名入力
    /// </summary>
    public partial class StandardSetCreateWindow : MetroWindow
    {
        private NameEditViewModel m_ViewModel;
        private StandardSetWindowEditMode m_EditMode;

        public string StandardSetName
        {
            // Read from the text box, not the view model, with surrounding spaces removed.
            get { return TextBoxStandardSet.Text.Trim(); }
        }

        public StandardSetCreateWindow(StandardSetWindowEditMode editMode, string standardSetName)
        {
            InitializeComponent();
            m_EditMode = editMode;
            m_ViewModel = new NameEditViewModel();
            m_ViewModel.InputStandardSet = standardSetName;
        }

        public void Initialize()
        {
            switch (m_EditMode)
            {
                case StandardSetWindowEditMode.EditStandardSet:
                    Title = caDiy3D.Properties.Resources.StandardSetCreateWindow_TitleChange;
                    break;
                case StandardSetWindowEditMode.CopyStandardSet:
                    Title = caDiy3D.Properties.Resources.StandardSetCreateWindow_TitleCopy;
                    break;
                default:
                    Title = caDiy3D.Properties.Resources.StandardSetCreateWindow_Title;
                    break;
            }
            // DataContext is assigned only here, so Initialize has to run before the window is
            // shown for the XAML bindings to reach the view model.
            DataContext = m_ViewModel;
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void StandardSetCreateWindow_ContentRendered(object sender, EventArgs e)
        {
            // Selecting all first lets typing replace the suggested name at once.
            TextBoxStandardSet.SelectAll();
            TextBoxStandardSet.Focus();
        }

        /// <summary>
        /// OKで閉じるとき、空のセット名なら閉じない(エラーはテキストボックスに表示される)
        /// </summary>
        private void StandardSetCreateWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (DialogResult == true && !m_ViewModel.CheckedNameCorrect)
            {
                e.Cancel = true;
            }
        }
    }
}
