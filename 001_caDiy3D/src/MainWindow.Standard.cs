/*
 * Builds the standard-material panels: two-level tree views for the sized material types, and
 * grouped expanders for DIY materials. InitializeStandardTreeView is the entry point. It reloads
 * the DIY list, lets CanStandardTypeSelect choose the initial type, fills only that type's panel,
 * then drives the type button, tab and edit-mode handlers, and sets up history and a search timer.
 * The panel builders return at once when their target already has content, so calling them again
 * does not duplicate items.
 */
using OpenTK;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using System;
using System.ServiceModel.Configuration;
using System.Windows.Input;
using System.Security.Policy;
using System.Drawing.Text;
using MahApps.Metro.Controls;

namespace caDiy3D
{
    public partial class MainWindow : MetroWindow
    {
        /// <summary>
        /// blnImpoort is true on import, which skips handing m_UsingPaintSet to m_CutListManager
        /// because the import has already set it.
        /// </summary>
        private void InitializeStandardTreeView(bool blnImpoort = false)
        {
            // コンテナ初期化
            ClearDisplayContainer();

            // DIY材リストを再取得
            m_DiyMaterialList = new System.Collections.Generic.List<DiyMaterialInfo>();
            // The DIY list is recreated on each call. UpdateDIYStandardInfo fills it and
            // m_DiyCustomData through ref.
            UpdateDIYStandardInfo(m_StandardManager.ListDiyMaterial, ref m_DiyMaterialList, ref m_DiyCustomData);

            // 初期表示の部材を取得
            StandardType eStandardType = StandardType.eStandardTypeLumber;
            // CanStandardTypeSelect may change eStandardType through ref. When it returns false,
            // no list is built, but the buttons and tab below are still set up.
            bool blnAccess = CanStandardTypeSelect(ref eStandardType);

            // 部材リスト

            if (blnAccess && eStandardType <= StandardType.eStandardTypeRoundBoard)
            {
                // Every type up to eStandardTypeRoundBoard shares the tree builder, which relies
                // on the enum's order.
                InitializeStandardTreeView_V3(eStandardType, m_StandardManager);
            }
            else if (blnAccess && eStandardType == StandardType.eStandardTypeDiyMaterial)
            {
                InitializeStandardDiyMaterialList(ref m_DiyMaterialList);
            }
            else if (blnAccess && eStandardType == StandardType.eStandardTypePolygon)
            {
                InitializeStandardPolygonList(m_StandardManager.ListOtherObject);
            }

            // コンテキストメニュー作成
            CreateContextMenuCutList(m_StandardManager);

            // 選択したタブの部材(標準部材／DIY材／その他)
            m_SelectedTabStandardType = GetSelectedTabPosition(eStandardType);

            //// 選択した部材の3DタイプからモデルのToggleButtonを取得
            RadioButton tbutton = GetModelActiveButtonFromStandard(eStandardType);
            if (tbutton == null)
            {
                // When no model button matches the type, the lumber button is used.
                tbutton = this.ToggleButtonLumber;
            }

            // 編集モード変更ボタン
            SetEnabaleDisableSetEdiingButtons(ToggleButtonStandardEditMode.IsChecked.Value);



            // クリック処理
            tbutton.IsChecked = true;
            // Setting IsChecked in code does not raise Click, so the handler is called directly to
            // apply the type selection.
            this.StandardTypeButton_Click(tbutton, new RoutedEventArgs());
            // The enum value returned by GetSelectedTabPosition is used directly as the tab index.
            this.tabStandardList.SelectedIndex = (int)m_SelectedTabStandardType; // 初期タブ設定
            this.ToggleButtonStandardEditMode_Click(new Object(), new RoutedEventArgs());

            InitializeHistory();

            // The timer is created disabled with a 500 ms interval, and each tick goes to
            // m_StandardSearchTimer_Tick.
            m_StandardSearchTimer = new System.Windows.Forms.Timer();
            m_StandardSearchTimer.Enabled = false;
            m_StandardSearchTimer.Interval = 500;
            m_StandardSearchTimer.Tick += new System.EventHandler(m_StandardSearchTimer_Tick);

            if (!blnImpoort) // 取込の場合ここは上書きできているためパスする
            {
                m_CutListManager.UsingPaintSet = m_UsingPaintSet;
            }
            VisibleCollapsedTypeButtons();
        }

        /// <summary>
        /// Picks the tree view and source list for the type, then adds one root per distinct Text
        /// and one child per entry under it. Unknown types and trees that are already filled are
        /// left untouched.
        /// </summary>
        private void InitializeStandardTreeView_V3(StandardType standard_type, _2xStandardManager standard_manager)
        {
            TreeView tree_view = null;
            System.Collections.Generic.List<_2xStandard> list = null;

            switch (standard_type)
            {
                case StandardType.eStandardTypeLumber: // 集成材
                    {
                        tree_view = treeView_Lumber;
                        list = standard_manager.ListLumber;
                        break;
                    }
                case StandardType.eStandardTypePineBoard: // 松角材
                    {
                        tree_view = treeView_PineBoard;
                        list = standard_manager.ListPineBoard;
                        break;
                    }
                case StandardType.eStandardTypePlywood: // 合板
                    {
                        tree_view = treeView_Plywood;
                        list = standard_manager.ListPlywood;
                        break;
                    }
                case StandardType.eStandardTypeCylinder: // 円形
                    {
                        tree_view = treeView_Cylinder;
                        list = standard_manager.ListCylinder;
                        break;
                    }

                case StandardType.eStandardTypeRoundBoard: // 丸太
                    {
                        tree_view = treeView_RoundBoard;
                        list = standard_manager.ListRoundBoard;
                        // Round-board entries get ModelType.eModelTypeRoundBoard before their
                        // items are built.
                        foreach (_2xStandard standard in list)
                        {
                            standard.Type = ModelType.eModelTypeRoundBoard;
                        }

                        break;
                    }
                default:
                    return;
            }

            if (tree_view == null) return;

            // Because of this early return, the right-click handler below is attached only once
            // per tree.
            if (tree_view.Items.Count > 0) return; // すでに作られている場合戻る

            tree_view.Items.Clear();

            // コンテキストメニュー生成

            tree_view.MouseRightButtonDown += new MouseButtonEventHandler(standard_tree_MouseRightButtonDown);

            foreach (_2xStandard standard in list)
            {
                float fWidth = standard.Size.X * 1000;
                float fHeight = standard.Size.Y * 1000;
                float fDepth = standard.Size.Z * 1000;

                bool bFind = false;
                // Roots are found by header text, so an entry joins an existing root with the same
                // Text even when the two entries are not next to each other in the list.
                foreach (TreeViewItem item in tree_view.Items)
                {
                    if ((string)item.Header == standard.Text)
                    {
                        // 第2階層目
                        TreeViewItem item_sub = new TreeViewItem();
                        SetStandardTreeViewItemStyle(item_sub, standard, false);
                        item_sub.MouseDoubleClick += new MouseButtonEventHandler(StandardItem_MouseDoubleClick);

                        item.Items.Add(item_sub);
                        bFind = true;
                        break;
                    }
                }
                if (bFind == false)
                {
                    // 第1階層目

                    TreeViewItem item_root = new TreeViewItem();
                    SetStandardTreeViewItemStyle(item_root, standard, true);
                    tree_view.Items.Add(item_root); // 第1階層目


                    // ツールチップ付加
                    if (standard.Information.Length > 0)
                    {
                        // The tooltip comes from the Information of the first entry in the group;
                        // later entries with the same Text do not change it.
                        System.Windows.Controls.ToolTip imageToolTip = new System.Windows.Controls.ToolTip();
                        System.Windows.Controls.StackPanel sp = new System.Windows.Controls.StackPanel();
                        System.Windows.Controls.TextBlock tb = new System.Windows.Controls.TextBlock();
                        tb.Text = standard.Information;
                        sp.Children.Add(tb);
                        imageToolTip.Content = sp;
                        imageToolTip.Placement = System.Windows.Controls.Primitives.PlacementMode.Right;
                        item_root.ToolTip = imageToolTip;
                    }
                    else
                    {
                        item_root.ToolTip = null;
                    }
                    // 第2階層目
                    TreeViewItem item_sub = new TreeViewItem();
                    SetStandardTreeViewItemStyle(item_sub, standard, false);
                    item_sub.MouseDoubleClick += new MouseButtonEventHandler(StandardItem_MouseDoubleClick);
                    item_root.Items.Add(item_sub);
                    item_root.IsExpanded = true;
                }
            }
        }


        /// <summary>
        /// Stores the standard in Tag. A root shows the Text in bold. A child shows the size in
        /// millimetres, converted from metres by × 1000 and rounded to 0.1.
        /// </summary>
        public void SetStandardTreeViewItemStyle(TreeViewItem item, _2xStandard standard, bool isRoot)
        {


            item.Tag = standard;

            if (isRoot == true)
            {
                item.Header = standard.Text;
                item.FontSize = 16;
                item.FontWeight = FontWeights.Bold;
                item.Padding = new Thickness(3);
            }
            else
            {
                float fWidth = standard.Size.X * 1000;
                float fHeight = standard.Size.Y * 1000;
                float fDepth = standard.Size.Z * 1000;
                string strSize = "";
                // Types up to plywood show two sides, for example Size (0.089, 0.038, 1.82) gives
                // "38 x 89 x 1820 mm". Cylinders and round boards show a diameter, for example Y
                // 0.03 and Z 0.9 give "Φ30 x 900 mm".
                if (standard.StandardType <= StandardType.eStandardTypePlywood)
                {
                    strSize = Math.Round(fHeight, 1) + " x " + Math.Round(fWidth, 1);
                }
                else if (standard.StandardType == StandardType.eStandardTypeCylinder || standard.StandardType == StandardType.eStandardTypeRoundBoard)
                {
                    strSize = "Φ" + Math.Round(fHeight, 1);
                }
                strSize = strSize + " x " + Math.Round(fDepth, 1) + " mm";
                item.Header = strSize;
                item.FontSize = 14;
                item.FontWeight = FontWeights.Normal;
                item.Padding = new Thickness(2);

            }
        }

        /// <summary>
        /// Built once. A new Expander, with a WrapPanel of items and a 1-pixel divider, starts
        /// whenever an entry's Group differs from the previous entry's, so groups A, A, B, A
        /// produce three expanders. Custom entries from presets are then added to the matching
        /// groups.
        /// </summary>
        public void InitializeStandardDiyMaterialList(ref System.Collections.Generic.List<DiyMaterialInfo> diy_material_list)
        {
            if (spanelDiyMaterialList.Children.Count > 0) return;


            StackPanel sp = null;
            WrapPanel wp = null;

            System.Windows.Media.SolidColorBrush solidDivider = (System.Windows.Media.SolidColorBrush)this.FindResource("MaterialDesignDivider");


            // 標準品生成
            string group = "";
            for (int index = 0; index < diy_material_list.Count; index++)
            {
                DiyMaterialInfo info = diy_material_list[index];

                if (info.Group != group)
                {
                    group = info.Group;
                    //行前になにか文字をはさむ場合はここで生成
                    TextBlock tb = new TextBlock();
                    // The leading space added here is removed by Trim when
                    // InitializeStandardDiyMaterialList_Custom matches group names.
                    tb.Text = " " + group;
                    tb.FontSize = 16;
                    tb.FontWeight = FontWeights.Bold;
                    tb.Margin = new Thickness(-20, 0, 0, 0);
                    Expander expander = new Expander();
                    expander.Header = tb;
                    expander.IsExpanded = true;

                    sp = new StackPanel();
                    wp = new WrapPanel();
                    Border b1 = new Border();
                    b1.Height = 1.0;
                    b1.Margin = new Thickness(2);
                    b1.HorizontalAlignment = HorizontalAlignment.Stretch;
                    b1.VerticalAlignment = VerticalAlignment.Bottom;
                    b1.Background = solidDivider;
                    b1.SnapsToDevicePixels = true;

                    sp.Children.Add(wp);
                    sp.Children.Add(b1);
                    expander.Content = sp;

                    spanelDiyMaterialList.Children.Add(expander);
                }

                // The index passed in is the entry's position in diy_material_list.
                ModelListItem_DiyMat listItem = CreateDiyMaterialListItem(info, index, false);
                wp.Children.Add(listItem);
            }

            // プリセットに入っていたやつ
            if (m_DiyCustomData.Count > 0)
            {
                // Custom entries are appended to the same list through ref, so their indices
                // continue after the standard ones.
                this.InitializeStandardDiyMaterialList_Custom(m_DiyCustomData, ref diy_material_list);
            }

            this.SetStandardMenuItem_ModelList(ModelType.eModelTypeDiyMaterial, null, null);
        }



        /// <summary>
        /// Appends each custom entry to diy_material_list, builds its item with the new last index
        /// and the custom flag set, and puts it into the first expander whose trimmed header equals
        /// the group name. An entry with no matching group is added to the list but not shown.
        /// </summary>
        private void InitializeStandardDiyMaterialList_Custom(System.Collections.Generic.List<DiyMaterialInfo> standard_diy_list, ref System.Collections.Generic.List<DiyMaterialInfo> diy_material_list)
        {
            foreach (DiyMaterialInfo diy_material in standard_diy_list)
            {
                // リスト追加
                diy_material_list.Add(diy_material);
                ModelListItem_DiyMat listItem = CreateDiyMaterialListItem(diy_material, diy_material_list.Count - 1, true);

                // DIY材は独自グループを作成(後で除く)
                string groupname = DiyMaterialGroupNameFromType(diy_material);

                // グループ検索
                foreach (var child in spanelDiyMaterialList.Children)
                {
                    // Every child of spanelDiyMaterialList is taken to be an Expander, because
                    // only expanders are added to it.
                    Expander expander = child as Expander;
                    if (((TextBlock)expander.Header).Text.Trim() == groupname)
                    {
                        //Orderに従ってリストに追加
                        ((WrapPanel)((StackPanel)expander.Content).Children[0]).Children.Add(listItem);
                        break;
                    }
                }
            }
        }
    }
}
