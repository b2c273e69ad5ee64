using MahApps.Metro.Controls;
using System.Windows;
using System.Windows.Controls;

namespace caDiy3D
{
    /// <summary>
    /// 塗装セットの新規作成・名前の変更
    /// </summary>
    public partial class PaintSetCreateWindow : MetroWindow
    {
        private readonly PaintSetWindowEditMode m_EditMode;
        private readonly string m_PaintSetName;

        public PaintSetCreateWindow(PaintSetWindowEditMode editMode, string paintSetName)
        {
            InitializeComponent();
            m_EditMode = editMode;
            m_PaintSetName = paintSetName;
        }

        /// <summary>
        /// モードに合わせた題名と、名前の初期値（全選択）を設定する
        /// </summary>
        public void Initialize()
        {
            Title = (m_EditMode == PaintSetWindowEditMode.EditPaintSet) ? Properties.Resources.PaintSetCreateWindowTitleEdit : Properties.Resources.PaintSetCreateWindowTitleNew;
            textBoxPaintSet.Text = m_PaintSetName;
            // Whole name selected so typing replaces it.
            textBoxPaintSet.SelectAll();
            textBoxPaintSet.Focus();
        }

        // 空白だけの名前では決定できない
        private void textBoxPaintSet_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Setting the text in Initialize also runs this when it changes the text, so OK
            // reflects the initial name.
            buttonOk.IsEnabled = !string.IsNullOrWhiteSpace(textBoxPaintSet.Text);
        }

        private void buttonOk_Click(object sender, RoutedEventArgs e)
        {
            // Trimmed before closing so the caller reads the name without surrounding spaces;
            // setting DialogResult closes the dialog.
            textBoxPaintSet.Text = textBoxPaintSet.Text.Trim();
            DialogResult = true;
        }
    }
}
