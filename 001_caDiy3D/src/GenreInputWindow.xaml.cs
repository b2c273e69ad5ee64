/*
 * Modal dialog for entering a genre name, checked against the titles already shown in a side
 * panel. The caller sets SidePanelChildren, then calls Initialize to gather the trimmed existing
 * titles into GenreNames and bind a NameEditViewModel, and then shows the dialog. OK and Enter
 * both set DialogResult to true, which starts closing. The Closing handler keeps the window open
 * while the view model reports the name as not correct, and Cancel closes without any check.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace caDiy3D
{
    /// <summary>
    /// GenreInputWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class GenreInputWindow
    {
        NameEditViewModel viewmodel;

        public HashSet<string> GenreNames;

        /// <summary>
        /// ジャンル名
        /// </summary>
        public string GenreName
        {
            get
            {
                // Reads are trimmed, so surrounding spaces never reach the caller.
                return textBoxGenre.Text.Trim();
            }
            set
            {
                textBoxGenre.Text = value;
            }
        }

        /// <summary>入力ONLY</summary>
        public UIElementCollection SidePanelChildren
        {
            get;
            set;
        }

        public GenreInputWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ジャンル名一覧を初期化
        /// </summary>
        public void Initialize()
        {
            GenreNames = new HashSet<string>();
            // Each child must be an Expander whose header is an EditableTitleGrid or null, since
            // any other type throws InvalidCastException. Null headers are skipped, and duplicate
            // titles collapse into one entry of the set.
            foreach (Expander expander in SidePanelChildren)
            {
                EditableTitleGrid titleGrid = (EditableTitleGrid)expander.Header;
                if (titleGrid != null)
                {
                    titleGrid.Title.Trim();
                    GenreNames.Add(titleGrid.Title.Trim());
                }
            }

            // Initialize must run before the dialog closes with true, because the Closing handler
            // reads this view model.
            viewmodel = new NameEditViewModel(GenreNames);
            this.DataContext = viewmodel;
        }

        /// <summary>OnCancel</summary>
        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        /// <summary>OnOK</summary>
        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            // 常にOK 親ビューで判定
            this.DialogResult = true;
        }
        /// <summary>
        /// ウィンドウが表示されたとき入力テキストボックスをフォーカス
        /// </summary>
        private void GenreInputWindow_ContentRendered(object sender, EventArgs e)
        {
            // Selecting all lets typing replace a preset name straight away.
            textBoxGenre.SelectAll();
            textBoxGenre.Focus();
        }

        /// <summary>
        /// ウィンドウが閉じたときのバリデーションチェック
        /// </summary>
        private void GenreInputWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // ダイアログを正常に閉じるとき
            if (this.DialogResult == true)
            {
                // ダイアログを閉じないようマーク
                if (!viewmodel.CheckedNameCorrect)
                {
                    // Cancelling the close leaves the dialog open so the user can correct the
                    // name.
                    e.Cancel = true;
                    return;
                }
            }
        }

        /// <summary>
        /// キー操作
        /// </summary>
        private void textBoxGenre_KeyDown(object sender, KeyEventArgs e)
        {
            // Enterで決定
            if (e.Key == Key.Return)
            {
                // Takes the same route as the OK button, so the Closing validation still applies.
                this.DialogResult = true;
            }
        }
    }
}
