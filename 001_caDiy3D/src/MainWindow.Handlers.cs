/*
 * Event handlers for the edit menu and toolbar, which only forward to Command_ methods, and for
 * the cut list's context menu. The context menu is prepared in two steps: CreateContextMenuCutList
 * fills the thickness submenu from size presets, and canvasCutList_ContextMenuOpening finds the
 * element under the mouse, stores it in m_elementCutList and m_CutPartsControl, and enables the
 * matching items. The item handlers then act on those stored elements and, after a change, rebuild
 * the aggregate list and update the confirmation flag.
 */
using System.Windows;
using System.Windows.Controls;

namespace caDiy3D
{
    public partial class MainWindow : MahApps.Metro.Controls.MetroWindow
    {
        #region 編集メニュー・ツールバー
        /// <summary>
        /// Each edit handler only forwards to its Command_ method.
        /// </summary>
        private void EditContentCut_Click(object sender, RoutedEventArgs e)
        {
            Command_EditContentCut();
        }

        private void EditCopy_Click(object sender, RoutedEventArgs e)
        {
            Command_EditCopy();
        }

        private void EditPaste_Click(object sender, RoutedEventArgs e)
        {
            Command_EditPaste();
        }

        private void EditDelete_Click(object sender, RoutedEventArgs e)
        {
            Command_EditDelete();
        }

        private void MenuEditGrouping_Click(object sender, RoutedEventArgs e)
        {
            Command_EditGrouping();
        }

        private void MenuEditUnGrouping_Click(object sender, RoutedEventArgs e)
        {
            Command_EditUnGrouping();
        }

        private void tbButtonPutFloor_Click(object sender, RoutedEventArgs e)
        {
            Command_PutFloor();
        }

        private void tbButtonPutDrop_Click(object sender, RoutedEventArgs e)
        {
            Command_PutDrop();
        }

        private void tbButtonObjectAdd_Click(object sender, RoutedEventArgs e)
        {
            Command_AddObject();
        }
        #endregion

        #region カットリストのコンテキストメニュー
        /// <summary>
        /// 厚み変更のサブメニューを、規格のサイズプリセットから作る
        /// </summary>
        private void CreateContextMenuCutList(_2xStandardManager standardManager)
        {
            contextMenuCutListSizeChange.Items.Clear();
            foreach (_2xStandard preset in standardManager.ListSizePreset)
            {
                MenuItem item = new MenuItem();
                // Preset thickness is in metres; e.g. Z = 0.018 shows "18mm" and 0.0125 shows
                // "12.5mm", with at most one decimal.
                item.Header = string.Format("{0:0.#}mm", preset.Size.Z * 1000);
                item.Click += menuCutListSize_Click;
                contextMenuCutListSizeChange.Items.Add(item);
            }
        }

        /// <summary>
        /// 右クリックした要素（木取り指示・部品）に使える項目だけを有効にする。閉じるときに全て無効に戻る。
        /// </summary>
        private void canvasCutList_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            UIElement baseElement = null;
            // Uses the current mouse position over the canvas, not coordinates from the event.
            Point mouse = System.Windows.Input.Mouse.GetPosition(canvasCutList);
            // SearchParts also reports the enclosing element through baseElement; the cast gives
            // null when no CutPartsControl is under the mouse.
            CutPartsControl parts = m_CutListManager.SearchParts(mouse, ref baseElement) as CutPartsControl;
            if (parts != null)
            {
                // Stored for the item handlers, which run after the menu has opened.
                m_CutPartsControl = parts;
                m_elementCutList = baseElement;
                m_CutListManager.Select(parts);
            }
            else
            {
                // SearchParts が消した木取り指示・コメント・改ページの強調を戻す
                m_CutListManager.SearchElement(mouse);
            }
            CutBaseControl baseControl = m_elementCutList as CutBaseControl;

            // isBase means a cut instruction is targeted: size items need it, while delete needs
            // the opposite, as only comments and page breaks are deleted here.
            bool isBase = (baseControl != null);
            // An empty preset list disables the submenu even for a cut instruction.
            contextMenuCutListSizeChange.IsEnabled = isBase && contextMenuCutListSizeChange.Items.Count > 0;
            contextMenuCutListSizeFit.IsEnabled = isBase;
            contextMenuCutListSizeArrange.IsEnabled = isBase;
            // Passing true only tests whether a swap is possible; the click handlers pass false to
            // carry it out.
            contextMenuCutListExchgUpper.IsEnabled = (m_elementCutList != null) && m_CutListManager.ExchangeUpperElement(m_elementCutList, true);
            contextMenuCutListExchgLower.IsEnabled = (m_elementCutList != null) && m_CutListManager.ExchangeLowerElement(m_elementCutList, true);
            contextMenuCutListDelete.IsEnabled = (m_elementCutList != null) && !isBase;
            // Separate and remove need both a cut instruction and a part.
            contextMenuCutListPartsSeparate.IsEnabled = isBase && (parts != null);
            contextMenuCutListPartsRemove.IsEnabled = isBase && (parts != null);
            // Name edit needs only a part.
            contextMenuCutListPartsNameEdit.IsEnabled = (parts != null);
        }

        /// <summary>
        /// 木取り指示の長さを部品の端に合わせる
        /// </summary>
        private void contextMenuCutListSizeFit_Click(object sender, RoutedEventArgs e)
        {
            CutBaseControl baseControl = m_elementCutList as CutBaseControl;
            if (baseControl != null)
            {
                // After a change the aggregate list is rebuilt from the scene, then
                // updateConfirmationFlag runs; the handlers below keep this order.
                baseControl.FitSize();
                m_CutListManager.RefreshAggregateList(m_SceneModels);
                updateConfirmationFlag();
            }
        }

        private void contextMenuCutListExchgUpper_Click(object sender, RoutedEventArgs e)
        {
            // Nothing is refreshed when the swap does not happen.
            if (m_elementCutList != null && m_CutListManager.ExchangeUpperElement(m_elementCutList, false))
            {
                m_CutListManager.RefreshAggregateList(m_SceneModels);
                updateConfirmationFlag();
            }
        }

        private void contextMenuCutListExchangeLower_Click(object sender, RoutedEventArgs e)
        {
            if (m_elementCutList != null && m_CutListManager.ExchangeLowerElement(m_elementCutList, false))
            {
                m_CutListManager.RefreshAggregateList(m_SceneModels);
                updateConfirmationFlag();
            }
        }

        /// <summary>
        /// 同じ材料の木取り指示の厚みと単価をこの指示に揃える
        /// </summary>
        private void contextMenuCutListSizeArrange_Click(object sender, RoutedEventArgs e)
        {
            CutBaseControl baseControl = m_elementCutList as CutBaseControl;
            if (baseControl != null)
            {
                m_CutListManager.ArrangeBase(baseControl);
                m_CutListManager.RefreshAggregateList(m_SceneModels);
                updateConfirmationFlag();
            }
        }

        /// <summary>
        /// コメント・改ページを削除する
        /// </summary>
        private void contextMenuCutListDelete_Click(object sender, RoutedEventArgs e)
        {
            // Checked again here, so a cut instruction is never deleted through this item.
            if (m_elementCutList != null && !(m_elementCutList is CutBaseControl))
            {
                m_CutListManager.DeleteElement(m_elementCutList);
                // Cleared because the element is no longer in the list.
                m_elementCutList = null;
                m_CutListManager.RefreshAggregateList(m_SceneModels);
                updateConfirmationFlag();
            }
        }

        /// <summary>
        /// 部品を新しい木取り指示に分ける
        /// </summary>
        private void contextMenuCutListPartsSeparate_Click(object sender, RoutedEventArgs e)
        {
            CutBaseControl baseControl = m_elementCutList as CutBaseControl;
            if (baseControl != null && m_CutPartsControl != null)
            {
                m_CutListManager.PartsSeparate(m_CutPartsControl, baseControl);
                m_CutListManager.RefreshAggregateList(m_SceneModels);
                updateConfirmationFlag();
            }
        }

        /// <summary>
        /// 部品をカットリストから外す
        /// </summary>
        private void contextMenuCutListPartsRemove_Click(object sender, RoutedEventArgs e)
        {
            CutBaseControl baseControl = m_elementCutList as CutBaseControl;
            if (baseControl != null && m_CutPartsControl != null)
            {
                // 部品を集計外にして（作り直しでも戻らない）、空になった木取り指示も消える
                _2xObject model = getPartsSelectedModel(m_CutPartsControl);
                // An undo entry is pushed only when the flag actually changes; an already excluded
                // part skips it.
                if (model != null && !model.NoAggregated)
                {
                    model.NoAggregated = true;
                    UndoPushExecute(false);
                }
                // Removal from the cut list happens even when no model was found.
                m_CutListManager.Delete(m_CutPartsControl.Object);
                // Both stored references are cleared so no later item acts on removed controls.
                m_CutPartsControl = null;
                m_elementCutList = null;
                m_CutListManager.RefreshAggregateList(m_SceneModels);
                // This is the only cut-list handler that also calls SetProperty, as it is the one
                // that changes a model's NoAggregated flag.
                SetProperty();
                updateConfirmationFlag();
            }
        }
        #endregion
    }
}
