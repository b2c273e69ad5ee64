/*
 * Dialog for typing the user information written on drawings; it shows the registered user name
 * from _2xIceLens.Instance with localized labels, and the caller reads Infomation after an OK
 * result.
 */
using System;
using System.Windows;

namespace caDiy3D
{
    /// <summary>
    /// 図面に記すユーザー情報(アカウント)の入力
    /// </summary>
    public partial class UserExtentionWindow
    {
        /// <summary>入力したユーザー情報(前後の空白なし)。空はログインユーザー名に戻す指示。</summary>
        public string Infomation
        {
            get { return textBoxUserExtention.Text.Trim(); }
            // The setter stores the text untrimmed; only the getter trims.
            set { textBoxUserExtention.Text = value; }
        }

        public UserExtentionWindow()
        {
            InitializeComponent();
            this.Title = Properties.Resources.UserExtentionWindow_Title;
            // With no Instance the name part is empty and the label ends with a space.
            labelRegistUser.Content = Properties.Resources.UserExtentionWindow_labelRegistUser + " " + _2xIceLens.Instance?.UserName;
            labelUserAccount.Content = Properties.Resources.UserExtentionWindow_labelUserAccount;
            labelUserAccountInfo.Text = Properties.Resources.UserExtentionWindow_labelUserAccountInfo;
            MaterialDesignThemes.Wpf.HintAssist.SetHint(textBoxUserExtention, Properties.Resources.UserExtentionWindow_textBoxUserExtention_Hint);
            ButtonCancel.Content = Properties.Resources.UserExtentionWindow_ButtonCancel;
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void Window_ContentRendered(object sender, EventArgs e)
        {
            // Selecting all lets new input replace the old text right away.
            textBoxUserExtention.SelectAll();
            textBoxUserExtention.Focus();
        }
    }
}
