/*
 * Edits a folder (layer) name and refuses to close on OK until the view model accepts the input.
 * Callers set LayerName, ListBoxLayerItems and SelectedLayerListItem, then call Initialize before
 * showing. Initialize gathers the other folders' trimmed names for the duplicate check and seeds
 * the input. Closing with a true result writes the trimmed input back to LayerName.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace caDiy3D
{
    /// <summary>
    /// フォルダ(レイヤー)名の変更ダイアログ
    /// </summary>
    public partial class LayerListItemNameEditDialog
    {
        private NameEditViewModel m_ViewModel;

        /// <summary>変更前の名前を渡し、OK後に新しい名前(前後の空白なし)を受け取る</summary>
        public string LayerName { get; set; }

        /// <summary>重複確認用のフォルダ一覧</summary>
        public ItemCollection ListBoxLayerItems { get; set; }

        /// <summary>名前を変えるフォルダ(重複確認から除く)</summary>
        public LayerListItem SelectedLayerListItem { get; set; }

        public LayerListItemNameEditDialog()
        {
            InitializeComponent();
            this.Title = Properties.Resources.LayerListItemNameEditDialog_Title;
        }

        public void Initialize()
        {
            // Holds the trimmed names of the other folders; the folder being edited is skipped, so
            // keeping its own name is not a duplicate.
            HashSet<string> names = new HashSet<string>();
            if (ListBoxLayerItems != null)
            {
                foreach (object obj in ListBoxLayerItems)
                {
                    LayerListItem item = obj as LayerListItem;
                    if (item != null && item != SelectedLayerListItem)
                    {
                        names.Add(item.LayerText.Trim());
                    }
                }
            }
            m_ViewModel = new NameEditViewModel(names);
            this.DataContext = m_ViewModel;
            // A null LayerName becomes an empty input.
            m_ViewModel.InputLayer = LayerName ?? string.Empty;
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult starts closing, which runs Window_Closing; the name is checked
            // there, so Enter and OK go through the same check.
            this.DialogResult = true;
        }

        private void textBoxLayerName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                this.DialogResult = true;
            }
        }

        private void Window_ContentRendered(object sender, EventArgs e)
        {
            // Selecting all lets typing replace the old name at once.
            textBoxLayerName.SelectAll();
            textBoxLayerName.Focus();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancel or the close box leave LayerName unchanged.
            if (this.DialogResult == true)
            {
                // 空・重複の名前では閉じない
                if (!m_ViewModel.CheckedNameCorrect)
                {
                    e.Cancel = true;
                    return;
                }
                LayerName = m_ViewModel.InputLayer.Trim();
            }
        }
    }
}
