/*
 * Reads and drives the DIY material and part lists, where each Expander holds a StackPanel whose
 * first child is a WrapPanel of ModelListItem controls. The ListItems iterator walks that layout,
 * and the selection, existence and button-enable helpers are built on it. Choosing a DIY material
 * rebuilds the placement preview from m_DiyMaterialList and either renders it or hands off to the
 * replace preview. Context menus for the five standard trees and the two model lists are created
 * once, on first need, and on every later call only their enabled state follows the edit-mode
 * toggle. Entering edit mode also presses the type button that matches the current standard tab.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using OpenTK;
using OpenTK.Graphics;

namespace caDiy3D
{
    public partial class MainWindow : MahApps.Metro.Controls.MetroWindow
    {
        #region 自由材料・パーツの一覧（Expander → StackPanel → 先頭の WrapPanel にアイテム）
        // 一覧のアイテムを順に返す。wrap にはそのアイテムの入っている WrapPanel
        private static IEnumerable<KeyValuePair<WrapPanel, ModelListItem>> ListItems(StackPanel panel)
        {
            // Works lazily, yielding each item as the loop reaches it, and pairs it with its
            // WrapPanel so callers know which panel holds it.
            foreach (object child in panel.Children)
            {
                Expander expander = child as Expander;
                StackPanel content = (expander == null) ? null : expander.Content as StackPanel;
                // Expanders whose content is not a StackPanel, whose StackPanel is empty, or whose
                // first child is not a WrapPanel are skipped. Other children of the WrapPanel are
                // ignored as well.
                WrapPanel wrap = (content == null || content.Children.Count == 0) ? null : content.Children[0] as WrapPanel;
                if (wrap == null)
                {
                    continue;
                }
                foreach (object item in wrap.Children)
                {
                    if (item is ModelListItem)
                    {
                        yield return new KeyValuePair<WrapPanel, ModelListItem>(wrap, (ModelListItem)item);
                    }
                }
            }
        }

        /// <summary>
        /// 一覧で選択（チェック）されている表示中のアイテム。wrap にはその WrapPanel が入る。無ければ null。
        /// </summary>
        private ModelListItem GetSelectedListItem(StackPanel panel, ref WrapPanel wrap, ModelListItemType type)
        {
            foreach (KeyValuePair<WrapPanel, ModelListItem> pair in ListItems(panel))
            {
                ModelListItem item = pair.Value;
                // eTypePolygon matches part items; any other type matches DIY material items.
                bool sameKind = (type == ModelListItemType.eTypePolygon) ? item is ModelListItem_Polygon : item is ModelListItem_DiyMat;
                if (sameKind && item.IsChecked && item.Visibility == Visibility.Visible)
                {
                    // The wrap argument is written only when an item is found; otherwise it keeps
                    // its value on entry.
                    wrap = pair.Key;
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// 表示中のアイテムの number 番目（1 から）だけを選択する。number が -1 なら選択をすべて外す。
        /// 選んだアイテムを返す（無ければ null）。
        /// </summary>
        private ModelListItem SetListItemSelect(StackPanel panel, int number)
        {
            ModelListItem selected = null;
            int count = 0;
            foreach (KeyValuePair<WrapPanel, ModelListItem> pair in ListItems(panel))
            {
                ModelListItem item = pair.Value;
                // Only visible items are counted, starting at 1. For example, with items A
                // (visible), B (hidden) and C (visible), number 2 selects C.
                if (item.Visibility == Visibility.Visible && ++count == number)
                {
                    selected = item;
                }
                // Every item, hidden ones included, is unchecked unless it is the one selected.
                // Any number that no visible item reaches, such as -1, 0 or one past the last,
                // clears all and returns null.
                item.IsChecked = (item == selected);
            }
            return selected;
        }

        /// <summary>
        /// 表示できるアイテム（表示チェックの入ったもの）が一覧にあるか
        /// </summary>
        private bool IsExistsDIYandPartsModel(StackPanel panel)
        {
            foreach (KeyValuePair<WrapPanel, ModelListItem> pair in ListItems(panel))
            {
                // Checks the item's visibility check box, not the control's Visibility property.
                if (pair.Value.checkboxVisibled.IsChecked == true)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 追加・連続追加・入替のボタンは、一覧に選べる規格があるときだけ使える
        /// </summary>
        private void SetEnabledDisabledStandaarddAddReplaceButton(FrameworkElement list)
        {
            bool exist = false;
            TreeView tree = list as TreeView;
            StackPanel panel = list as StackPanel;
            if (tree != null)
            {
                // For a tree, any genre node that has at least one child is enough.
                foreach (object genre in tree.Items)
                {
                    TreeViewItem genreItem = genre as TreeViewItem;
                    if (genreItem != null && genreItem.Items.Count > 0)
                    {
                        exist = true;
                        break;
                    }
                }
            }
            else if (panel != null)
            {
                foreach (KeyValuePair<WrapPanel, ModelListItem> pair in ListItems(panel))
                {
                    if (pair.Value.Visibility == Visibility.Visible)
                    {
                        exist = true;
                        break;
                    }
                }
            }
            // If the argument is neither a TreeView nor a StackPanel, exist stays false and all
            // three buttons are disabled.
            buttonStandardAdd.IsEnabled = exist;
            buttonStandardAddContinuous.IsEnabled = exist;
            buttonStandardReplace.IsEnabled = exist;
        }

        /// <summary>
        /// 自由材料の一覧で選んだ材料を配置プレビューにする。item が無ければ選択中のもの、それも無ければ先頭を選ぶ。
        /// 一覧が空ならプレビューを消す。
        /// </summary>
        private void StandardDiyMetarialListItemView(ModelListItem_DiyMat item = null)
        {
            wpanelStandardOnlyEdit.Visibility = Visibility.Visible;
            wpanelModelListMove.Visibility = Visibility.Collapsed;
            SetEnabledDisabledStandaarddAddReplaceButton(spanelDiyMaterialList);

            // A hidden item cannot be chosen, so it is treated as if none had been passed.
            if (item != null && item.Visibility != Visibility.Visible)
            {
                item = null;
            }
            if (item == null)
            {
                WrapPanel wrap = null;
                item = GetSelectedListItem(spanelDiyMaterialList, ref wrap, ModelListItemType.eTypeDiyMat) as ModelListItem_DiyMat;
                if (item == null)
                {
                    // 入替中は勝手に選ばない
                    if (spanelReplaxeButton.IsVisible)
                    {
                        // Returns before the old preview is finalized, so the current replace
                        // preview stays as it is.
                        return;
                    }
                    item = SetListItemSelect(spanelDiyMaterialList, 1) as ModelListItem_DiyMat;
                }
            }

            foreach (_2xObject model in m_AddPreModel)
            {
                // Each old preview releases its GL resources before the list is replaced.
                model.FinalizeGL();
            }
            m_AddPreModel = new List<_2xObject>();
            // An empty list leaves the preview empty and simply redraws the scene.
            if (item == null)
            {
                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
                return;
            }
            foreach (KeyValuePair<WrapPanel, ModelListItem> pair in ListItems(spanelDiyMaterialList))
            {
                // Clears every other check, so exactly one item stays selected.
                pair.Value.IsChecked = (pair.Value == item);
            }
            item.BringIntoView();

            // DiyMatInfoIndex is used directly as an index into m_DiyMaterialList, so it must
            // match that list's order.
            DiyMaterialInfo info = m_DiyMaterialList[item.DiyMatInfoIndex];
            // Wire mesh types get their own model class; every other type uses the general DIY
            // material model.
            _2xDiyMaterial preview = (info.Type == DiyMaterialType.diyMatTypeWireMesh1 || info.Type == DiyMaterialType.diyMatTypeWireMesh2 || info.Type == DiyMaterialType.diyMatTypeWireMesh3)
                ? new _2xWireMesh(info) : new _2xDiyMaterial(info);
            preview.MakerName = info.MakerName;
            preview.MakerURL = info.URL;
            // Flattens the two-line name from GetDiyMaterialName into one line.
            preview.CommentText = info.Name.Replace("\n", " ");
            // Centred on the camera target in X and Z, with its base 0.1 above the floor. For
            // example, a height of 2 puts the centre at 1.1.
            preview.Location = new Vector3((float)m_Camera.vCenter.X, preview.Size.Y / 2 + 0.1f, (float)m_Camera.vCenter.Z);
            preview.ObjectTextureID = 0;
            preview.TextureID = 0;
            preview.Layer = NowLayerID();
            preview.StandardSize = preview.Size;
            m_AddPreModel.Add(preview);

            // 元からある材料は値の変更・削除ができない
            buttonStandardValueEdit.IsEnabled = (item.Type != ModelListItemType.eTypeOther);
            // Value editing is blocked only for eTypeOther, while deletion is allowed only for
            // custom materials.
            buttonStndardDel.IsEnabled = (item.Type == ModelListItemType.eTypeDiyMatCustom);

            if (spanelReplaxeButton.IsVisible)
            {
                // In replace mode the preserve check boxes are refreshed, and ReplacePreview takes
                // over the redraw.
                EnabledDisabledPreserveCheckBox();
                ReplacePreview();
            }
            else
            {
                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
            }
        }

        private void DiyMaterial_MouseDown(object sender, MouseButtonEventArgs e)
        {
            StandardDiyMetarialListItemView(sender as ModelListItem_DiyMat);
        }

        private void Polygon_MouseDown(object sender, MouseButtonEventArgs e)
        {
            StandardPolygonListItemView(false, false, sender as ModelListItem_Polygon);
        }

        /// <summary>
        /// 規格の木ビューを右クリックしたら、その下の規格を選んでからメニューを出す
        /// </summary>
        private void standard_tree_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            DependencyObject element = e.OriginalSource as DependencyObject;
            while (element != null && !(element is TreeViewItem))
            {
                // Climbs the visual tree from the clicked element until it finds the TreeViewItem
                // that holds it.
                element = System.Windows.Media.VisualTreeHelper.GetParent(element);
            }
            TreeViewItem item = element as TreeViewItem;
            if (item != null)
            {
                // Selects and focuses the item before the menu opens, so the menu commands act on
                // the item under the cursor. A click outside any item changes nothing.
                item.IsSelected = true;
                item.Focus();
            }
        }
        #endregion

        #region 規格の右クリックメニュー
        /// <summary>
        /// 規格の木ビュー（5種）の右クリックメニュー。編集モードの間だけ使え、規格が無いときは種類の追加だけ。
        /// </summary>
        private void SetStandardMenuItem()
        {
            bool edit = (ToggleButtonStandardEditMode.IsChecked == true);
            foreach (TreeView tree in new TreeView[] { treeView_Lumber, treeView_PineBoard, treeView_Plywood, treeView_Cylinder, treeView_RoundBoard })
            {
                // The menu is built only once per tree; on later calls only its enabled state is
                // updated.
                if (tree.ContextMenu == null)
                {
                    ContextMenu menu = new ContextMenu();
                    menu.Items.Add(NewStandardMenuItem(Properties.Resources.MainWindowStandardmenuItemKind, "type_add", buttonStdEditTypeAdd_Click));
                    menu.Items.Add(NewStandardMenuItem(Properties.Resources.MainWindowStandardmenuItemStd, "std_add", buttonStdEditStdAdd_Click));
                    menu.Items.Add(NewStandardMenuItem(Properties.Resources.MainWindowStandardcontextMenuItemedit, "edit", buttonStandardValueEdit_Click));
                    menu.Items.Add(NewStandardMenuItem(Properties.Resources.MainWindowStandardcontextMenuItemDelete, "delete", buttonStandardDelete_Click));
                    menu.Items.Add(NewStandardMenuItem(Properties.Resources.MainWindowStandardmenuItemMoveUp, "up", buttonStandardMoveUp_Click));
                    menu.Items.Add(NewStandardMenuItem(Properties.Resources.MainWindowStandardcontextMenuItemMoveDown, "down", buttonStandardMoveDown_Click));
                    tree.ContextMenu = menu;
                }
                tree.ContextMenu.IsEnabled = edit;
                foreach (object obj in tree.ContextMenu.Items)
                {
                    MenuItem menuItem = (MenuItem)obj;
                    // Every command except adding a type needs at least one genre node in the
                    // tree.
                    menuItem.IsEnabled = ((string)menuItem.Tag == "type_add") || tree.Items.Count > 0;
                }
            }
            // Applies the same edit-mode state to both model lists.
            SetStandardMenuItem_ModelList(ModelType.eModelTypeDiyMaterial);
            SetStandardMenuItem_ModelList(ModelType.eModelTypePolygon);
        }

        /// <summary>
        /// 自由材料・パーツ一覧の右クリックメニュー。item を指定すればそのアイテム、grid を指定すればそのジャンル見出し、
        /// どちらも無ければ一覧の全アイテムと見出しに付け直す。編集モードの間だけ使える。
        /// </summary>
        private void SetStandardMenuItem_ModelList(ModelType type, EditableTitleGrid grid = null, ModelListItem item = null)
        {
            bool edit = (ToggleButtonStandardEditMode.IsChecked == true);
            StackPanel panel = (type == ModelType.eModelTypeDiyMaterial) ? spanelDiyMaterialList : spanelPolygonList;
            List<FrameworkElement> targets = new List<FrameworkElement>();
            // Precedence is item first, then grid, and only when both are null is the whole list
            // collected.
            if (item != null)
            {
                targets.Add(item);
            }
            else if (grid != null)
            {
                targets.Add(grid);
            }
            else
            {
                foreach (object child in panel.Children)
                {
                    Expander expander = child as Expander;
                    if (expander != null && expander.Header is EditableTitleGrid)
                    {
                        // Genre headers are collected before the items, and only those whose
                        // header is an EditableTitleGrid.
                        targets.Add((EditableTitleGrid)expander.Header);
                    }
                }
                foreach (KeyValuePair<WrapPanel, ModelListItem> pair in ListItems(panel))
                {
                    targets.Add(pair.Value);
                }
            }
            foreach (FrameworkElement target in targets)
            {
                // Existing menus are not rebuilt, so targets that already have a menu keep their
                // handlers and only get a new enabled state.
                if (target.ContextMenu == null)
                {
                    ContextMenu menu = new ContextMenu();
                    EditableTitleGrid title = target as EditableTitleGrid;
                    if (title != null)
                    {
                        // ジャンル名の変更
                        menu.Items.Add(NewStandardMenuItem(Properties.Resources.MainWindowStandardcontextMenuItemedit, "edit", (s, e) => { title.EditMode = true; }));
                    }
                    else
                    {
                        // The cast is needed because the two branches of the conditional are
                        // method groups with no common type; DIY materials and parts each get
                        // their own edit handler.
                        RoutedEventHandler editHandler = (type == ModelType.eModelTypeDiyMaterial) ? (RoutedEventHandler)buttonStandardValueEdit_Click : buttonPolygonEdit_Click;
                        menu.Items.Add(NewStandardMenuItem(Properties.Resources.MainWindowStandardcontextMenuItemedit, "edit", editHandler));
                        menu.Items.Add(NewStandardMenuItem(Properties.Resources.MainWindowStandardcontextMenuItemDelete, "delete", buttonStandardDelete_Click));
                        if (type == ModelType.eModelTypePolygon)
                        {
                            // ジャンルの上下移動はパーツ一覧だけ
                            menu.Items.Add(NewStandardMenuItem(Properties.Resources.MainWindowStandardmenuItemMoveUp, "up", buttonModelGroupUp_Click));
                            menu.Items.Add(NewStandardMenuItem(Properties.Resources.MainWindowStandardcontextMenuItemMoveDown, "down", buttonModelGroupDown_Click));
                        }
                    }
                    target.ContextMenu = menu;
                }
                target.ContextMenu.IsEnabled = edit;
            }
        }

        private static MenuItem NewStandardMenuItem(string header, string tag, RoutedEventHandler click)
        {
            MenuItem menuItem = new MenuItem();
            menuItem.Header = header;
            menuItem.Tag = tag;
            // Each call adds a new handler, which is why menus are built only once rather than on
            // every refresh.
            menuItem.Click += click;
            return menuItem;
        }

        /// <summary>
        /// 編集モードに入ったら、今の規格タブの種類ボタンを押した状態にする
        /// </summary>
        private void ModelButtonSelectionProcess(bool editMode)
        {
            if (!editMode)
            {
                // Leaving edit mode changes none of the buttons.
                return;
            }
            RadioButton[] buttons = { ToggleButtonLumber, ToggleButtonPineBoard, ToggleButtonPlywood, ToggleButtonCylinder, ToggleButtonRoundBoard, ToggleButtonDiyMaterial, ToggleButtonPolygon };
            // Relies on the tab type's numeric value matching the button order in this array;
            // values outside the array are ignored.
            int index = (int)m_SelectedTabStandardType;
            if (index >= 0 && index < buttons.Length)
            {
                buttons[index].IsChecked = true;
            }
        }
        #endregion
    }
}
