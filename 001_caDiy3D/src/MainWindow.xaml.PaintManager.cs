/*
 * Manages the main window's paint list, a WPF TreeView in which each root node holds a
 * _2xPaintings in its Tag and each child node holds a _2xPaintDetail. Paints live in
 * m_PaintManager and are also added to the paint set selected in comboBoxPaintSet; paints loaded
 * with a model go into m_UsingPaintSet, and parts in m_SceneModels point at a paint by PaintID.
 * initPaintsInformation must run first, because it creates the managers and the context menu whose
 * fourth entry is later found by position. The add, copy, load and detail paths all build nodes
 * through TreeView_AddPaintNode or the same detail-node pattern. The add and copy paths set
 * m_PaintSetEdited, while removal clears the paint from parts and redraws the scene.
 */
using MahApps.Metro.Controls;
using Microsoft.Win32;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace caDiy3D
{
    public partial class MainWindow : MetroWindow
    {
        void initPaintsInformation()
        {
            // Puts the panel back in an empty state: a new paint manager, paint-set manager and
            // used-paint manager, and set index 0. The context menu is emptied and replaced rather
            // than extended, so a repeat call still ends with four entries. Their order is copy,
            // edit, add detail, remove.
            treeView_Paint.Items.Clear();
            m_PaintManager = new _2xPaintManager();
            m_PaintSetManager = new _2xPaintSetManager();
            m_UsingPaintSet = new _2xPaintManager();
            m_PaintSetIdx = 0;

            initPaintInfoSearchTimer();

            if (this.treeView_Paint.ContextMenu != null)
            {
                this.treeView_Paint.ContextMenu.Items.Clear();
            }

            var conmenu = new ContextMenu();
            MenuItem menuitem = null;

            menuitem = new MenuItem();
            menuitem.Header = Properties.Resources.MainWindowPainting_0001;
            menuitem.Click += new RoutedEventHandler(treeView_PaintMenuCopy_Click);
            conmenu.Items.Add(menuitem);
            menuitem = new MenuItem();
            menuitem.Header = Properties.Resources.MainWindowPainting_0002;
            menuitem.Click += new RoutedEventHandler(buttonPaintEdit_Clicked);
            conmenu.Items.Add(menuitem);
            menuitem = new MenuItem();
            menuitem.Header = Properties.Resources.MainWindowPainting_0003;
            menuitem.Click += new RoutedEventHandler(buttonPaintInfoAdd_Clicked);
            conmenu.Items.Add(menuitem);
            menuitem = new MenuItem();
            // Other handlers here locate the remove entry by index 3, not by this name, so it must
            // stay the fourth item added.
            menuitem.Name = "tvMenuItemPaintRemove";
            menuitem.Header = Properties.Resources.MainWindowPainting_0004;
            menuitem.Click += new RoutedEventHandler(buttonPaintRemove_Clicked);
            conmenu.Items.Add(menuitem);

            this.treeView_Paint.ContextMenu = conmenu;
            this.treeView_Paint.ContextMenuOpening += TreeViewPaint_ContextMenuOpening;

            // ペイント一覧にアイテムがない場合は、ボタンの状態を更新し無効にする
            PaintListCheck_DeactivateButtons();
        }

        private void TreeViewPaint_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // Runs just before the menu opens. Every entry is disabled when nothing is selected or
            // when m_PaintManager's PaintSetID is at or above MAX_PAINT_SET_ID. After that, the
            // remove entry gets its own state from whether any scene part uses the selected paint,
            // and this last step decides its state whenever a node is selected.
            bool isContextMenuEnabled = true;

            if (treeView_Paint.SelectedItem == null || m_PaintManager.PaintSetID >= _2xPaintSetManager.MAX_PAINT_SET_ID)
            {
                isContextMenuEnabled = false;
            }

            foreach (MenuItem item in treeView_Paint.ContextMenu.Items)
            {
                item.IsEnabled = isContextMenuEnabled;
            }

            TreeViewItem selected_item = treeView_Paint.SelectedItem as TreeViewItem;
            if (selected_item != null)
            {
                // A detail node's Parent is its paint node, so climbing one level lets detail and
                // paint selections check the same paint.
                if (selected_item.Parent is TreeViewItem)
                {
                    selected_item = selected_item.Parent as TreeViewItem;
                }
                _2xPaintings paint = selected_item.Tag as _2xPaintings;

                bool isContain = false;
                if (paint != null)
                {
                    foreach (_2xObject part in m_SceneModels)
                    {
                        // One matching part is enough to allow removal, so the loop stops at the
                        // first hit.
                        if (part.PaintID == paint.PaintID)
                        {
                            isContain = true;
                            break;
                        }
                    }
                }

                // Index 3 is the remove entry added fourth in initPaintsInformation; changing that
                // menu's order would toggle a different entry.
                var tvMenuItemPaintRemove = treeView_Paint.ContextMenu.Items[3] as MenuItem;
                if (tvMenuItemPaintRemove != null)
                {
                    tvMenuItemPaintRemove.IsEnabled = isContain;
                }
            }
        }


        //--------------------------------------------------------------------
        // バレルメニュー コピー選択
        //--------------------------------------------------------------------
        private void treeView_PaintMenuCopy_Click(object sender, RoutedEventArgs e)
        {
            // A detail node, whose Parent is a TreeViewItem, is copied as a new detail under the
            // same paint. A root node is copied as a whole new paint with a new PaintID. In both
            // cases the copy also goes into the paint set selected in comboBoxPaintSet.
            TreeViewItem selected_item = (System.Windows.Controls.TreeViewItem)treeView_Paint.SelectedItem;
            if (selected_item == null)
            {
                return;
            }
            if (selected_item.Parent is TreeViewItem)
            {
                _2xPaintDetail detail_item = selected_item.Tag as _2xPaintDetail;

                TreeViewItem parent_item = selected_item.Parent as TreeViewItem;
                _2xPaintings paintitem = parent_item.Tag as _2xPaintings;

                // The copy constructor gives a separate detail object for the tree's paint. The
                // paint set's own paint, found by PaintID below, receives the original detail_item
                // instead.
                _2xPaintDetail new_detail_item = new _2xPaintDetail(detail_item);

                paintitem.AddDetail(new_detail_item);

                TreeViewItem detail_paint_item = new TreeViewItem();
                detail_paint_item.Header = new_detail_item.Detail;
                detail_paint_item.Padding = new Thickness(5);
                detail_paint_item.Tag = new_detail_item;
                // Passing true for handledEventsToo makes TreeView_PaintItems_Selected run even
                // after the TreeViewItem has marked the left-button press as handled.
                detail_paint_item.AddHandler(TreeViewItem.MouseLeftButtonDownEvent, new MouseButtonEventHandler(TreeView_PaintItems_Selected), true);
                detail_paint_item.MouseRightButtonDown += new MouseButtonEventHandler(TreeView_PaintItems_Selected);
                parent_item.Items.Add(detail_paint_item);

                // ペイントメニューから塗料情報コピー選択時、ペイントセットに追加
                paintitem = (((_2xPaintManager)comboBoxPaintSet.SelectedItem).SearchPaintOnPaintid(paintitem.PaintID));
                paintitem.AddDetail(detail_item);
            }
            else
            {
                _2xPaintings sour_paint = selected_item.Tag as _2xPaintings;
                _2xPaintings paint = m_PaintManager.AddPaint(sour_paint);
                // The added paint carries the source's ID until this call replaces it. A negative
                // result means no ID is left, so the method warns and returns before any node is
                // built or m_PaintSetEdited is set.
                paint.PaintID = m_PaintManager.GenaratePaintID();
                if (paint.PaintID < 0)
                {
                    CustomMessageBox.Show(this, Properties.Resources.mainPaintMaxPaintSet, Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                TreeViewItem new_item = TreeView_AddPaintNode(paint);

                // Each detail of the copied paint gets a child node with the same handlers as the
                // other detail nodes, so the copy shows its variations straight away.
                foreach (_2xPaintDetail detail in paint.Details)
                {
                    TreeViewItem detail_paint_item = new TreeViewItem();
                    detail_paint_item.Header = detail.Detail;
                    detail_paint_item.Padding = new Thickness(5);
                    detail_paint_item.Tag = detail;
                    detail_paint_item.AddHandler(TreeViewItem.MouseLeftButtonDownEvent, new MouseButtonEventHandler(TreeView_PaintItems_Selected), true);
                    detail_paint_item.MouseRightButtonDown += new MouseButtonEventHandler(TreeView_PaintItems_Selected);
                    new_item.Items.Add(detail_paint_item);
                }
                // ペイントメニューから塗料情報コピー選択時、ペイントセットに追加
                ((_2xPaintManager)comboBoxPaintSet.SelectedItem).AddPaint(paint);
            }

            // Reached only after a successful copy; the early returns above leave the flag
            // unchanged.
            m_PaintSetEdited = true;
        }


        void LoadPaintsInformation(List<_2xPaintings> listPaint, bool clear)
        {
            // With clear set, the tree and m_PaintManager start empty and loaded paints keep their
            // stored PaintIDs. Without it, the paints are appended and each one takes an ID from
            // GenaratePaintID instead of the stored one.
            if (clear)
            {
                treeView_Paint.Items.Clear();
                m_PaintManager.Clear();
            }

            foreach (_2xPaintings paint_item in listPaint)
            {
                _2xPaintings paint = m_PaintManager.AddPaint(paint_item);
                TreeViewItem new_item = null;

                if (!clear)
                {
                    paint.PaintID = m_PaintManager.GenaratePaintID();
                }
                new_item = TreeView_AddPaintNode(paint);

                foreach (_2xPaintDetail detail in paint.Details)
                {
                    TreeViewItem detail_paint_item = new TreeViewItem();
                    detail_paint_item.Header = detail.Detail;
                    detail_paint_item.Padding = new Thickness(5);
                    detail_paint_item.Tag = detail;
                    detail_paint_item.AddHandler(TreeViewItem.MouseLeftButtonDownEvent, new MouseButtonEventHandler(TreeView_PaintItems_Selected), true);
                    detail_paint_item.MouseRightButtonDown += new MouseButtonEventHandler(TreeView_PaintItems_Selected);
                    new_item.Items.Add(detail_paint_item);
                }
            }

            // Selecting the first root node raises Selected, which runs
            // TreeView_PaintItems_Selected. On an empty list nothing is selected.
            if (treeView_Paint.Items.Count > 0)
            {
                var treeViewItem = treeView_Paint.Items[0] as TreeViewItem;
                treeViewItem.Selected += new RoutedEventHandler(TreeView_PaintItems_Selected);
                treeViewItem.IsSelected = true;
            }

            // ペイント一覧にアイテムがある場合は、ボタンの状態を更新し有効にする
            PaintListCheck_DeactivateButtons();
        }

        void LoadPaintsInformation(List<_2xPaintings> listPaint, List<_2xObject> listObject)
        {
            // Merges paints loaded with model parts into m_UsingPaintSet. A paint that
            // SearchMatchPaint already finds is skipped, and its parts keep the PaintID they were
            // loaded with. Worked example of why remapped matters: paint A, loaded as ID 3,
            // becomes 7, and paint B, loaded as ID 7, becomes 9. A part already moved from 3 to 7
            // stays on A and does not move again to 9.
            HashSet<_2xObject> remapped = new HashSet<_2xObject>();
            foreach (_2xPaintings paint_item in listPaint)
            {
                if (false == m_UsingPaintSet.SearchMatchPaint(paint_item))
                {
                    _2xPaintings paint = m_UsingPaintSet.AddPaint(paint_item);
                    // Parts are moved to the PaintID of the object CompPaintData returns, not to
                    // the ID of the object AddPaint returned.
                    paint = CompPaintData(paint);
                    TreeViewItem new_item = null;

                    // Parts pointing at the loaded PaintID are moved to the PaintID the paint got
                    // in the used paint set. Parts already moved by an earlier paint are skipped,
                    // so a later paint whose old ID matches cannot move them again.
                    foreach (_2xObject item in listObject)
                    {
                        if (!remapped.Contains(item) && item.PaintID == paint_item.PaintID)
                        {
                            item.PaintID = paint.PaintID;
                            remapped.Add(item);
                        }
                    }

                    // Nodes are added to the tree only while the first entry of comboBoxPaintSet
                    // is selected. Otherwise the paint is recorded only in m_UsingPaintSet.
                    if (comboBoxPaintSet.SelectedIndex == 0)
                    {
                        new_item = TreeView_AddPaintNode(paint);

                        foreach (_2xPaintDetail detail in paint.Details)
                        {
                            TreeViewItem detail_paint_item = new TreeViewItem();
                            detail_paint_item.Header = detail.Detail;
                            detail_paint_item.Padding = new Thickness(5);
                            detail_paint_item.Tag = detail;
                            detail_paint_item.AddHandler(TreeViewItem.MouseLeftButtonDownEvent, new MouseButtonEventHandler(TreeView_PaintItems_Selected), true);
                            detail_paint_item.MouseRightButtonDown += new MouseButtonEventHandler(TreeView_PaintItems_Selected);
                            new_item.Items.Add(detail_paint_item);
                        }
                    }

                }
            }

            if (treeView_Paint.Items.Count > 0)
            {
                var treeViewItem = treeView_Paint.Items[0] as TreeViewItem;
                treeViewItem.Selected += new RoutedEventHandler(TreeView_PaintItems_Selected);
                treeViewItem.IsSelected = true;
            }

            // ペイント一覧にアイテムがある場合は、ボタンの状態を更新し有効にする
            PaintListCheck_DeactivateButtons();
        }

        //--------------------------------------------------------------------
        // 本登録ペイント追加ボタン処理
        //--------------------------------------------------------------------
        private void buttonPaintAdd_Clicked(object sender, RoutedEventArgs e)
        {
            // The returned ID is used only to check that one is still free before the dialog
            // opens. A negative value shows the warning, and nothing is created.
            if (m_PaintManager.GenaratePaintID() < 0)
            {
                CustomMessageBox.Show(this, Properties.Resources.mainPaintMaxPaintSet, Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            string name = CreateDefaultPaintName();
            List<string> makerList = new List<string>();
            // The maker names already used by existing paints are offered in the dialog so they
            // can be picked again.
            m_PaintManager.GetMakerList(ref makerList);

            PaintsEditWindow win = new PaintsEditWindow(PaintsEditWindowMode.e_PAINT_EDIT_NEW);
            win.Owner = this;
            win.PaintName = name;

            foreach (string maker in makerList)
            {
                win.AddMekerName(maker);
            }

            // ペイント選択時のみテクスチャを更新
            win.ArrayPaintTextureID = m_ArrayPaintTextureID;
            win.ArrayTextureID = m_Texture;

            if (win.ShowDialog() == true)
            {
                _2xPaintings paint = m_PaintManager.NewPaint();
                // In WPF Label content a single underscore marks an access key and is not shown.
                // Each underscore is therefore doubled so the name appears as typed in the Label
                // built by TreeView_AddPaintNode.
                paint.PaintName = win.PaintName.Replace("_", "__");
                paint.PaintColor = win.PaintColor;
                paint.Specular = win.PaintSpecular;
                paint.PaintMaker = win.PaintMaker;
                paint.PaintBrand = win.PaintBrand;
                paint.PaintURL = win.PaintURL;
                paint.PaintImage = win.PaintImage;
                paint.PaintInfo = win.PaintInfo;
                paint.PaintTextureID = win.PaintTextureID;

                // The node is appended and selected. Selecting it runs
                // TreeView_PaintItems_Selected, which switches erase mode back to paint mode
                // unless the used-paint set is shown.
                TreeViewItem new_item = TreeView_AddPaintNode(paint);
                new_item.Selected += new RoutedEventHandler(TreeView_PaintItems_Selected);
                new_item.IsSelected = true;

                ((_2xPaintManager)comboBoxPaintSet.SelectedItem).AddPaint(paint);

                m_PaintSetEdited = true;
            }
            // Makes glControl1's OpenGL context current again after the dialog, on both accept and
            // cancel, so later OpenGL calls go to the main view.
            glControl1.MakeCurrent();
            // ペイント一覧にアイテムが追加された場合は、ボタンの状態を更新し有効にする
            PaintListCheck_DeactivateButtons();
        }

        //--------------------------------------------------------------------
        // ペイント一覧にアイテムを追加
        //--------------------------------------------------------------------
        TreeViewItem TreeView_AddPaintNode(_2xPaintings paint_item)
        {
            // The header shows a bucket icon and a 20 by 20 swatch, both filled with PaintColor
            // including its alpha, followed by the name. Tag holds the paint, which every handler
            // reads back. The node is appended at root level and returned so callers can add
            // detail children.
            TreeViewItem paint_node = new TreeViewItem();
            paint_node.AddHandler(TreeViewItem.MouseLeftButtonDownEvent, new MouseButtonEventHandler(TreeView_PaintItems_Selected), true);
            paint_node.MouseRightButtonDown += new MouseButtonEventHandler(TreeView_PaintItems_Selected);

            //--------------------------
            // パネル部のフォーマット
            //--------------------------
            StackPanel panel = new StackPanel();
            panel.Orientation = Orientation.Horizontal;
            panel.Margin = new Thickness(-4);

            // viewboxを作成
            Viewbox viewbox = new Viewbox();
            panel.Children.Add(viewbox);

            //--------------------------
            // 塗料アイコンのフォーマット
            //--------------------------
            // Canvasを作成
            Canvas canvas = new Canvas();
            canvas.Width = 24;
            canvas.Height = 24;

            // scaleTransformを作成
            ScaleTransform scale = new ScaleTransform(3.0, 3.0);
            canvas.RenderTransform = scale;

            // viewboxの子ノードにCanvasを指定
            viewbox.Child = canvas;

            var pathMark = new System.Windows.Shapes.Path();
            // FindResource throws when no resource with this key is reachable from the window.
            pathMark.Data = (FindResource("IconPaintBucket") as PathGeometry);
            pathMark.Fill = new SolidColorBrush(Color.FromArgb(paint_item.PaintColor.A, paint_item.PaintColor.R, paint_item.PaintColor.G, paint_item.PaintColor.B));
            pathMark.Stroke = System.Windows.Media.Brushes.Gray;
            pathMark.StrokeThickness = 0.2;

            canvas.Children.Add(pathMark);

            var paintColor = new System.Windows.Shapes.Rectangle();
            paintColor.Width = 20;
            paintColor.Height = 20;
            paintColor.Margin = new Thickness(5, 2, 0, 2);
            paintColor.Fill = new SolidColorBrush(Color.FromArgb(paint_item.PaintColor.A, paint_item.PaintColor.R, paint_item.PaintColor.G, paint_item.PaintColor.B));
            paintColor.Stroke = System.Windows.Media.Brushes.Gray;
            paintColor.StrokeThickness = 1;

            panel.Children.Add(paintColor);

            //--------------------------
            // 塗料名のフォーマット
            //--------------------------
            Label paintname = new Label();
            paintname.Content = paint_item.PaintName;
            paintname.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            paintname.Margin = new Thickness(5, 0, 0, 0);

            panel.Children.Add(paintname);

            paint_node.Header = panel;

            //--------------------------
            // ペイントツールチップ
            //--------------------------
            var toolTip = new ToolTip();
            var panelToolTip = new StackPanel();
            panelToolTip.Orientation = Orientation.Horizontal;

            // Int32.MaxValue milliseconds keeps the tooltip open for as long as the pointer stays
            // on the node, instead of closing it after the default time.
            ToolTipService.SetShowDuration(paint_node, Int32.MaxValue);

            //Image部
            if (paint_item.PaintImage != null && paint_item.PaintImage != "")
            {
                var img = new System.Windows.Media.Imaging.BitmapImage();
                var imgName = new System.Windows.Controls.Image();
                img = ConvertBase64ToBmpImg(paint_item.PaintImage);
                imgName.Source = img;
                imgName.Stretch = System.Windows.Media.Stretch.None;
                imgName.HorizontalAlignment = HorizontalAlignment.Left;
                panelToolTip.Children.Add(imgName);
            }
            //塗料情報
            if (paint_item.PaintInfo.Length > 0)
            {
                var paintInfo = new System.Windows.Controls.TextBlock();
                var paintMaker = new System.Windows.Controls.TextBlock();
                var separator = new Separator();
                var panelInfo = new StackPanel();

                paintInfo.Text = paint_item.PaintInfo;
                // The 10-unit left margin is applied only when an image was added first, to
                // separate the text from it.
                if (panelToolTip.Children.Count != 0)
                {
                    paintInfo.Margin = new Thickness(10, 0, 0, 0);
                }
                panelInfo.Children.Add(paintInfo);


                //説明欄
                if (paint_item.PaintMaker.Length > 0)
                {
                    separator.Margin = new Thickness(10, 5, 0, 5);
                    panelInfo.Children.Add(separator);

                    paintMaker.Text = Properties.Resources.MainWindowPainting_0005 + paint_item.PaintMaker;
                    // Reusing the info margin keeps the maker line aligned with the info text,
                    // with or without an image.
                    paintMaker.Margin = paintInfo.Margin;
                    panelInfo.Children.Add(paintMaker);
                }
                panelToolTip.Children.Add(panelInfo);
            }

            // A tooltip is set only when it has an image or info text; otherwise ToolTip is
            // cleared so no empty box appears.
            if (panelToolTip.Children.Count != 0)
            {
                toolTip.Content = panelToolTip;
                toolTip.Placement = PlacementMode.Right;
                paint_node.ToolTip = toolTip;
            }
            else
            {
                paint_node.ToolTip = null;
            }

            paint_node.Tag = paint_item;
            paint_node.Selected += new RoutedEventHandler(TreeView_PaintItems_Selected);

            treeView_Paint.Items.Add(paint_node);
            return paint_node;
        }

        //--------------------------------------------------------------------
        // ペイント一覧でアイテムを選択された時の処理
        //--------------------------------------------------------------------
        void TreeView_PaintItems_Selected(object sender, RoutedEventArgs e)
        {
            // Selection does nothing while the selected paint set's PaintSetID equals USINGPAINT.
            // The Count check skips the cast when the combo box is empty. Otherwise, choosing a
            // paint or detail leaves erase mode and turns on paint mode.
            if (comboBoxPaintSet.Items.Count > 0 && ((_2xPaintManager)comboBoxPaintSet.SelectedItem).PaintSetID == USINGPAINT)
            {
                return;
            }
            // 消去⇒塗布ボタンへ切り替え
            if (tbRadioEraceMode.IsChecked == true)
            {
                tbRadioEraceMode.IsChecked = false;
                tbRadioPaintMode.IsChecked = true;
            }
        }

        //--------------------------------------------------------------------
        // ペイントスタイル 塗布ラジオボタンのクリック時の処理
        //--------------------------------------------------------------------
        void PaintStyle_Checked(object sender, RoutedEventArgs e)
        {
            // 読み込み時にイベントが発生して、描画用のコントロールがない時があるので処理を終了
            if (glControl1 == null) { return; }

            // Only a checked paint button gives the paint cursor. Any other state, including
            // unchecked or null, gives the erase cursor.
            if (tbRadioPaintMode.IsChecked == true)
            {
                // マウスカーソルを変更(塗布)
                this.SetCursor("paint");
            }
            else
            {
                // マウスカーソルを変更(消去)
                this.SetCursor("paint_erase");
            }
        }

        //--------------------------------------------------------------------
        // 新規ペイント用デフォルト名作成
        //--------------------------------------------------------------------
        string CreateDefaultPaintName()
        {
            // Counting starts at 1, so the number is one more than the number of paints. Example:
            // with three root nodes the name is formatted with 4. Root items have the TreeView as
            // their Parent, so every top-level TreeViewItem is counted.
            int paint_max = 1;

            foreach (var item in this.treeView_Paint.Items)
            {
                TreeViewItem paint_item = item as TreeViewItem;
                if (paint_item != null && (!(paint_item.Parent is TreeViewItem)))
                {
                    paint_max ++;
                }
            }

            return String.Format(Properties.Resources.MainWindowPainting_0006, paint_max);
        }

        //--------------------------------------------------------------------
        // 塗料情報追加メニュー選択時の処理
        //--------------------------------------------------------------------
        private void buttonPaintInfoAdd_Clicked(object sender, RoutedEventArgs e)
        {
            // Adds a detail (capacity, area and price) to a paint through PaintInfoEditWindow.
            // When a detail node is selected, its paint node is used, and the dialog opens with
            // that paint preselected.
            TreeViewItem selected_item = treeView_Paint.SelectedItem as TreeViewItem;
            if (selected_item == null)
            {
                return;
            }
            if (selected_item.Parent is TreeViewItem)
            {
                selected_item = selected_item.Parent as TreeViewItem;
            }

            if (!(selected_item.Parent is TreeViewItem))
            {
                PaintInfoEditWindow win = new PaintInfoEditWindow(PaintInfoEditWindowMode.e_PAINT_INFO_NEW);
                win.Owner = this;

                List<string> paintList = new List<string>();
                m_PaintManager.GetPaintList(ref paintList);
                foreach (string paintName in paintList)
                {
                    win.AddPaintName(paintName);
                }

                {
                    // GetIndex gives the paint's position in m_PaintManager, the same manager that
                    // filled the dialog's name list just above.
                    int paintIndex = m_PaintManager.GetIndex(selected_item.Tag);
                    win.SelectPaintIndex = paintIndex;
                }

                // The dialog can switch paints through its combo box and can add a detail without
                // closing through OK-continue. The handlers below keep win.Paintings and the tree
                // in step while the dialog is open.
                win.ComboPaintSelectionChanged += PaintInfoWindow_ComboPaintSelectionChanged;
                win.OkContinue_Clicked += PaintInfoWindow_OkContinue_Clicked;
                _2xPaintings paintings = selected_item.Tag as _2xPaintings;
                if (paintings != null)
                {
                    win.Paintings = paintings;
                }

                if (win.ShowDialog() == true)
                {
                    _2xPaintDetail detail = new _2xPaintDetail();

                    // win.Paintings can differ from the paint first selected if another paint was
                    // picked in the dialog. The target node is therefore found again by matching
                    // the Tag reference among the root items.
                    paintings = win.Paintings;

                    detail.capacity = win.Capacity;
                    detail.area = win.Area;
                    detail.price = win.Price;

                    // If no root node holds that paint, selected_item stays the node resolved
                    // before the dialog opened.
                    foreach (var item in this.treeView_Paint.Items)
                    {
                        var tvItem = item as TreeViewItem;
                        if (tvItem != null && (tvItem.Tag == paintings))
                        {
                            selected_item = tvItem;
                            break;
                        }
                    }
                    // 情報登録
                    TreeViewItem dt_item = new TreeViewItem();
                    dt_item.Header = detail.Detail;
                    dt_item.Padding = new Thickness(5);
                    dt_item.Tag = detail;
                    dt_item.AddHandler(TreeViewItem.MouseLeftButtonDownEvent, new MouseButtonEventHandler(TreeView_PaintItems_Selected), true);
                    dt_item.MouseRightButtonDown += new MouseButtonEventHandler(TreeView_PaintItems_Selected);
                    selected_item.Items.Add(dt_item);
                    selected_item.ExpandSubtree();
                    dt_item.IsSelected = true;

                    // 情報変更時、ペイントセットを更新
                    _2xPaintings pstpaint = (_2xPaintings)((_2xPaintManager)comboBoxPaintSet.SelectedItem).SearchPaintOnPaintid(paintings.PaintID);
                    pstpaint.AddDetail(detail);
                    paintings.Details = pstpaint.Details;

                    // 情報変更時、使用塗料リストを更新
                    ChangeUsingPaintSetDeteils(pstpaint.PaintID, pstpaint);
                }
            }
            // The flag is set on every path past the null check, including when the dialog is
            // cancelled.
            m_PaintSetEdited = true;
        }

        private void PaintInfoWindow_OkContinue_Clicked(object sender, EventArgs e)
        {
            // Runs while PaintInfoEditWindow stays open and repeats the accept path of
            // buttonPaintInfoAdd_Clicked for one detail. The paint-set update goes by the dialog
            // paint's ID, not by the tree node. m_PaintSetEdited is not set here;
            // buttonPaintInfoAdd_Clicked sets it once the dialog closes.
            TreeViewItem selected_item = treeView_Paint.SelectedItem as TreeViewItem;
            if (selected_item == null)
            {
                return;
            }
            if (selected_item.Parent is TreeViewItem)
            {
                selected_item = selected_item.Parent as TreeViewItem;
            }

            PaintInfoEditWindow win = sender as PaintInfoEditWindow;
            if (win != null)
            {
                _2xPaintDetail detail = new _2xPaintDetail();
                _2xPaintings paintings = win.Paintings;

                detail.capacity = win.Capacity;
                detail.area = win.Area;
                detail.price = win.Price;

                foreach (var item in this.treeView_Paint.Items)
                {
                    var tvItem = item as TreeViewItem;
                    if (tvItem != null && (tvItem.Tag == paintings))
                    {
                        selected_item = tvItem;
                        break;
                    }
                }
                // 情報登録
                TreeViewItem dt_item = new TreeViewItem();
                dt_item.Header = detail.Detail;
                dt_item.Padding = new Thickness(5);
                dt_item.Tag = detail;
                dt_item.AddHandler(TreeViewItem.MouseLeftButtonDownEvent, new MouseButtonEventHandler(TreeView_PaintItems_Selected), true);
                dt_item.MouseRightButtonDown += new MouseButtonEventHandler(TreeView_PaintItems_Selected);
                if (selected_item != null)
                {
                    selected_item.Items.Add(dt_item);
                    selected_item.ExpandSubtree();
                    dt_item.IsSelected = true;
                }

                // 情報変更時、ペイントセットを更新
                _2xPaintings pstpaint = (_2xPaintings)((_2xPaintManager)comboBoxPaintSet.SelectedItem).SearchPaintOnPaintid(paintings.PaintID);
                pstpaint.AddDetail(detail);
                paintings.Details = pstpaint.Details;

                // 情報変更時、使用塗料リストを更新
                ChangeUsingPaintSetDeteils(pstpaint.PaintID, pstpaint);
            }
        }

        // バリエーション追加画面
        private void PaintInfoWindow_ComboPaintSelectionChanged(object sender, EventArgs e)
        {
            PaintInfoEditWindow paintInfoEditWindow = sender as PaintInfoEditWindow;
            if (paintInfoEditWindow != null)
            {
                // The dialog reports a list position. m_PaintManager turns it back into a paint
                // and hands it to the dialog, so both accept paths add the detail to the newly
                // chosen paint.
                var paintPos = paintInfoEditWindow.SelectPaintIndex;
                var paint = m_PaintManager.GetPaint(paintPos);
                paintInfoEditWindow.Paintings = paint;

            }
        }

        //--------------------------------------------------------------------
        // ペイント削除メニュー選択時の処理
        //--------------------------------------------------------------------
        private void buttonPaintRemove_Clicked(object sender, RoutedEventArgs e)
        {
            // Clears the selected paint from the model and leaves its tree node in place. Each
            // part in m_SceneModels with a matching PaintID gets PaintID -1, a default all-zero
            // Color4 diffuse, zero specular and its own ObjectTextureID back. The context menu
            // enables this entry only when some part uses the paint.
            TreeViewItem selected_item = treeView_Paint.SelectedItem as TreeViewItem;
            if (selected_item == null)
            {
                return;
            }

            if (selected_item.Parent is TreeViewItem)
            {
                selected_item = selected_item.Parent as TreeViewItem;
            }

            if (!(selected_item.Parent is TreeViewItem))
            {
                _2xPaintings paint = selected_item.Tag as _2xPaintings;
                if (paint != null)
                {
                    foreach (_2xObject part in m_SceneModels)
                    {
                        if (part.PaintID == paint.PaintID)
                        {
                            part.PaintID = -1;
                            part.PaintDiffuse = new Color4();
                            part.PaintSpecular = (float)0.0;
                            part.TextureID = part.ObjectTextureID;

                            // Paint IDs of 50000 and above are not removed from the used-paint
                            // set. The removal is requested once per matching part, so a paint
                            // used on three parts makes three calls.
                            if (paint.PaintID < 50000)
                            {
                                RemovePaintFromUsingPaintSet(paint.PaintID);
                            }
                        }
                    }
                }
                // The scene is redrawn only when a root node was resolved. DrawingEdited runs on
                // every path past the null check, even when no part matched.
                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
            }
            DrawingEdited();
        }
    }
}
