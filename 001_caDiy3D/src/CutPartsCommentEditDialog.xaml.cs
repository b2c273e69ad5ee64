/*
 * Small dialog that shows a part's ID and lets the user edit its comment; OK closes it with
 * DialogResult true.
 */
using MahApps.Metro.Controls;
using System.Windows;

namespace caDiy3D
{
    /// <summary>
    /// 木取りパーツのパーツ名（コメント）を編集するダイアログ
    /// </summary>
    public partial class CutPartsCommentEditDialog : MetroWindow
    {
        // 編集するパーツの ID（表示のみ）
        public string ID
        {
            get { return (string)labelID.Content; }
            set { labelID.Content = value; }
        }

        public string Comment
        {
            get { return textBoxComment.Text; }
            set { textBoxComment.Text = value; }
        }

        public CutPartsCommentEditDialog()
        {
            InitializeComponent();
            // On load the comment box gets focus with its text selected, so typing replaces the
            // old comment.
            Loaded += (s, e) => { textBoxComment.Focus(); textBoxComment.SelectAll(); };
        }

        private void buttonOk_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
