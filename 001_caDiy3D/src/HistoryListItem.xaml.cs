/*
 * User control that shows one file path split into a file-name text block and a folder text block,
 * and keeps the full path in FileName.
 */
using System.Windows;
using System.Windows.Controls;

namespace caDiy3D
{
    /// <summary>
    /// HistoryListItem.xaml の相互作用ロジック
    /// </summary>
    public partial class HistoryListItem : UserControl
    {
        private string m_FileName;
        public string FileName
        {
            get { return m_FileName; }
        }
        public HistoryListItem()
        {
            this.InitializeComponent();
            m_FileName = "";
        }

        public void SetItem(string filename)
        {
            this.textBlockHistoryFileName.Text = System.IO.Path.GetFileName(filename);
            this.textBlockHistoryFilePath.Text = System.IO.Path.GetDirectoryName(filename);
            // FileName returns this full, unsplit path, while the two text blocks show only its
            // parts; it stays empty until SetItem is called.
            m_FileName = filename;
        }
    }
}
