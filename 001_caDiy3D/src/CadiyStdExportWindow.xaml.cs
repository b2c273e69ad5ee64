/*
 * Drives a dialog for choosing which standards to export, with one tab per StandardType. Each tab
 * holds a tree of group nodes with three-state check boxes over child nodes whose Tag carries the
 * CadiyStdExportImportData. On load, two CadiyStdExportImportManager instances group the current
 * and the preset standards, the trees are filled with everything checked, and the first tab with
 * data is shown. Group and child clicks keep the group boxes, Select All and Select Difference in
 * step, while Select Difference checks only entries that differ from the preset or count as
 * custom. Confirming export validates the selection, asks for a file path and exposes the path and
 * export type through public properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;



using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Documents;

using OpenTK;
using MahApps.Metro.Controls;
using Forms = System.Windows.Forms;

using System.Windows.Media;
using System.Windows.Media.Effects;
using static caDiy3D.caDiy3D_ExportImportStandardDataInfo;

namespace caDiy3D
{
    /// <summary>
    /// CadiyStdExportWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class CadiyStdExportWindow : MetroWindow
    {
        //===== Business Member Variables ============================================
        private _2xStandardManager m_CadiStdPresetManager;
        /// <summary>
        /// Standards being offered for export; also supplies the default file name in the save
        /// dialog.
        /// </summary>
        private _2xStandardManager m_stdManager;
        /// <summary>
        /// Set only when the save dialog returns a non-empty path; stays empty if the user never
        /// confirms one.
        /// </summary>
        private string m_ExportFilePath = "";
        /// <summary>
        /// Both export-import managers are created in ExportWindow_Loaded, so every method that
        /// reads their CadiyStdGroupedData depends on the window having loaded first.
        /// </summary>
        private CadiyStdExportImportManager m_ExportDataManager;
        /// <summary>
        /// Groups the preset standards per type in the same shape as the export data, so preset
        /// groups can be matched to tree groups by GroupName.
        /// </summary>
        private CadiyStdExportImportManager m_ExportPresetManager;

        /// <summary>
        /// Read after the dialog closes; holds the path chosen in IsExportFilePathSelected.
        /// </summary>
        public string ExportFilePath
        {
            get
            {
                return m_ExportFilePath;
            }
        }

        /// <summary>
        /// Stays ExportAll unless ButtonExportSelection_Click gets past both of its checks, which
        /// switches it to ExportSelection.
        /// </summary>
        private eExportType m_ExportType = eExportType.ExportAll;
        public eExportType ExportType
        {
            get
            {
                return m_ExportType;
            }
        }

        //==================================================================
        //
        //							Constructor
        //
        //==================================================================
        public CadiyStdExportWindow()
        {
            // Leaves both source managers null, and ExportWindow_Loaded hands them straight to the
            // CadiyStdExportImportManager constructors.
            InitializeComponent();
        }

        //==================================================================
        //
        //							Constructor
        //
        //==================================================================
        public CadiyStdExportWindow(_2xStandardManager stdManager, _2xStandardManager presetStdManager)
        {
            InitializeComponent();
            // Only stores the managers; grouping and tree building wait for ExportWindow_Loaded.
            m_stdManager = stdManager;
            m_CadiStdPresetManager = presetStdManager;
        } // End of Constructor

        /// <summary>
        /// Looks up the tree placed in the tab for stdType. Returns false when that type has no tab
        /// or the tab content is not a StandardExportTreeView, as before ExportWindow_Loaded has
        /// filled it.
        /// </summary>
        public bool GetSerchContainer(StandardType stdType, ref StandardExportTreeView modeGridTreeView)
        {
            modeGridTreeView = GetContainerClass(stdType);

            if (modeGridTreeView == null)
                return false;

            return true;
        }

        /// <summary>
        /// Difference selection for DIY materials and polygons, which ignores the preset. A child
        /// is checked when it is a custom DIY material or a polygon with at least one mesh vertex,
        /// and unchecked otherwise. Each group box becomes true when all children qualify,
        /// indeterminate when some do and false when none do, and groups with any hit are expanded.
        /// Returns the number of checked children in the tab.
        /// </summary>
        private int SetDiyMaterailAndPolygon(StandardExportTreeView modeGridTreeView, StandardType stdType)
        {
            int intCountTotalSTdInGrid = 0;
            foreach (TreeViewItem item in modeGridTreeView.treeviewStandard.Items)
            {
                CheckBox parentCheckBox = GetCheckBoxFromTreeViewItem(item);
                if (parentCheckBox == null)
                {
                    continue;
                }

                int intChekcedItems = 0;
                foreach (TreeViewItem tvstd in item.Items)
                {
                    CheckBox stdCheckBox = GetCheckBoxFromTreeViewItem(tvstd);
                    if (stdCheckBox == null)
                        continue;

                    // Children without export data in Tag are skipped: neither changed nor
                    // counted.
                    CadiyStdExportImportData objData = tvstd.Tag as CadiyStdExportImportData;
                    if (objData == null)
                        continue;

                    bool isCusmDiyMaterial = false;
                    if (stdType == StandardType.eStandardTypeDiyMaterial)
                    {
                        DiyMaterialInfo objDiyMaterial = (DiyMaterialInfo)objData.StandardData;
                        if (objDiyMaterial == null)
                            continue;
                        isCusmDiyMaterial = IsCustomDiyMaterial(objDiyMaterial);
                    }
                    else if (stdType == StandardType.eStandardTypePolygon)
                    {
                        _2xStandardInportModel objPolygon = (_2xStandardInportModel)objData.StandardData;
                        if (objPolygon == null)
                            continue;

                        isCusmDiyMaterial = IsImportModels(objPolygon);
                    }

                    // Every child that passes the checks is rewritten here, so any earlier manual
                    // selection in this tab is replaced.
                    stdCheckBox.IsChecked = isCusmDiyMaterial;

                    intChekcedItems += isCusmDiyMaterial ? 1 : 0;
                }

                // For a group of 5 children where 2 qualify, the group box goes indeterminate and
                // 2 is added to the total; with 0 it goes false and adds nothing.
                if (intChekcedItems > 0)
                {
                    item.IsExpanded = true;
                    if (intChekcedItems == item.Items.Count)
                    {
                        parentCheckBox.IsChecked = true;
                    }
                    else
                    {
                        parentCheckBox.IsChecked = null;
                    }

                    intCountTotalSTdInGrid += intChekcedItems;
                }
                else
                {
                    parentCheckBox.IsChecked = false;
                }
            }
            return intCountTotalSTdInGrid;
        }

        /// <summary>
        /// Applies the Select Difference rule to every tab. DIY materials and polygons use
        /// SetDiyMaterailAndPolygon, and all other types compare against the preset groups of the
        /// same type through SetBasicStandardModels. The summed count of checked children then sets
        /// the Select All box.
        /// </summary>
        private void CheckDifferenAndSetCheckBox()
        {
            int intCountCheckedStandard = 0;
            // Walks the integers from 0 to the number of StandardType names minus one, casting
            // each to StandardType; the same pattern drives every per-type loop in this class.
            for (int i = 0; i < Enum.GetNames(typeof(StandardType)).Length; i++)
            {
                StandardType stdType = ((StandardType)i);

                List<GroupCadiyStdExportImportData> lstPresetGroupedData = null;
                // Left null when the preset has no entry for this type, which
                // SetBasicStandardModels treats as select everything.
                if (m_ExportPresetManager.CadiyStdGroupedData.ContainsKey(stdType) == true)
                {
                    lstPresetGroupedData = m_ExportPresetManager.CadiyStdGroupedData[stdType];
                }
                StandardExportTreeView modeGridTreeView = null;
                if (GetSerchContainer(stdType, ref modeGridTreeView) == false)
                    continue;

                //DIY MaterialとPolygonはDiff対象外
                if (stdType == StandardType.eStandardTypePolygon || stdType == StandardType.eStandardTypeDiyMaterial)
                {
                    intCountCheckedStandard += this.SetDiyMaterailAndPolygon(modeGridTreeView, stdType);
                    continue;
                }

                intCountCheckedStandard += this.SetBasicStandardModels(modeGridTreeView, lstPresetGroupedData);
            }

            SetCheckBoxAllCheckState(intCountCheckedStandard);
        }

        /// <summary>
        /// Difference selection for one tab of ordinary standards. With no preset data, every group
        /// and child is checked. Otherwise each group is matched by its header text against the
        /// preset group names: a group the preset lacks is fully checked, and a matching group is
        /// cleared and then has only the children without an equal preset entry checked by
        /// GroupDataChecked. Returns the checked child count.
        /// </summary>
        private int SetBasicStandardModels(StandardExportTreeView modeGridTreeView, List<GroupCadiyStdExportImportData> lstPresetGroupedData)
        {
            int intCountTotalSTdInGrid = 0;
            foreach (TreeViewItem itemAllStd in modeGridTreeView.treeviewStandard.Items)
            {

                CheckBox itemStdCheckBox = GetCheckBoxFromTreeViewItem(itemAllStd);
                // The name comes from the header TextBlock, so the match depends on that text
                // equalling the GroupName written in UpdateModelTreeView.
                String stringGroupName = GetGroupNameFromTreeViewItem(itemAllStd);

                //デフォルトのライブラリ使ってない場合は全て選択
                if (lstPresetGroupedData == null || lstPresetGroupedData.Count == 0)
                {
                    //親
                    itemStdCheckBox.IsChecked = true;

                    //子
                    SetChildStanadardCheckBox(itemAllStd, true);
                    intCountTotalSTdInGrid += itemAllStd.Items.Count;
                    continue;
                }

                // Only the first preset group with the same name is used.
                bool isGroupContain = false;
                List<CadiyStdExportImportData> grpPreset = null;
                foreach (GroupCadiyStdExportImportData objPresetGrp in lstPresetGroupedData)
                {
                    if (objPresetGrp.GroupName != stringGroupName)
                    {
                        continue;
                    }

                    grpPreset = objPresetGrp.GroupModels;
                    isGroupContain = true;
                    break;
                }

                //親
                itemStdCheckBox.IsChecked = false;

                //子
                SetChildStanadardCheckBox(itemAllStd, false);

                //preset対象物がなかったら全て選択
                if (isGroupContain == false)
                {
                    // A group the preset does not know is treated as entirely new, so all its
                    // children count toward the total.
                    itemStdCheckBox.IsChecked = true;
                    SetChildStanadardCheckBox(itemAllStd, true);
                    intCountTotalSTdInGrid += itemAllStd.Items.Count;
                    continue;
                }

                // GroupDataChecked only ever sets children to true, which is why the group and its
                // children were cleared just before.
                intCountTotalSTdInGrid += GroupDataChecked(itemAllStd, itemStdCheckBox, grpPreset);
            }
            return intCountTotalSTdInGrid;

        }

        /// <summary>
        /// 規格データが同一か判定
        /// </summary>
        private bool IsStandardEqual(_2xStandard std1, _2xStandard std2)
        {
            // Either side null gives false, so two missing standards never count as equal.
            // Otherwise Type and StandardType must match, and then texture number, formatted text,
            // information, remarks, diffuse string, text and size must all be equal.
            if (std1 == null || std2 == null)
                return false;

            if (std1.Type != std2.Type)
                return false;

            if (std1.StandardType != std2.StandardType)
                return false;

            if (std1.TextureNo == std2.TextureNo &&
                std1.FormatedText == std2.FormatedText &&
                std1.Information == std2.Information &&
                std1.Remarks == std2.Remarks &&
                std1.StrDiffuse == std2.StrDiffuse &&
                std1.Text == std2.Text &&
                std1.Size == std2.Size)
                return true;

            return false;
        }

        /// <summary>
        /// フォームLOADイベント
        /// </summary>
        private void ExportWindow_Loaded(object sender, RoutedEventArgs e)
        {
            //初期化
            m_ExportDataManager = new CadiyStdExportImportManager(m_stdManager);
            // Both managers must exist before the trees are built, because building a child label
            // calls IsCustomerRegisterdStandard, which reads the preset manager.
            m_ExportPresetManager = new CadiyStdExportImportManager(m_CadiStdPresetManager);

            //パラメーター
            bool isEnabledExportButton = false;

            // Every type with a tab gets a fresh StandardExportTreeView even when it has no data,
            // so later lookups find an empty tree rather than nothing.
            for (int i = 0; i < Enum.GetNames(typeof(StandardType)).Length; i++)
            {
                StandardType stdType = ((StandardType)i);
                TabItem tbItemStd = GetTabItemFromStandardType(stdType);
                if (tbItemStd == null)
                    continue;

                StandardExportTreeView modeGridTreeView = new StandardExportTreeView();
                tbItemStd.Content = modeGridTreeView;

                //専用のDictionaryでデータ登録等処理
                if (m_ExportDataManager.CadiyStdGroupedData.ContainsKey(stdType) == false)
                    continue;

                List<GroupCadiyStdExportImportData> lstStdData = m_ExportDataManager.CadiyStdGroupedData[stdType];

                // Types with no groups keep their button panel disabled and an empty tree.
                if (lstStdData.Count < 1)
                {
                    continue;
                }

                // One populated type is enough to enable export and both selection check boxes.
                isEnabledExportButton = true;

                SetToggleButtonEnaled(stdType);

                UpdateModelTreeView(modeGridTreeView.treeviewStandard, lstStdData);
            }

            // Runs after all SetToggleButtonEnaled calls, so the first type with data is already
            // known.
            SelectModelButton();

            //編集可能状態設定
            this.ButtonSelectionExport.IsEnabled = isEnabledExportButton;
            this.CheckboxSelectAll.IsEnabled = isEnabledExportButton;
            this.CheckboxSelectDifference.IsEnabled = isEnabledExportButton;

            // New trees start with every box checked, so Select All is set to match and Select
            // Difference is cleared.
            if (isEnabledExportButton)
            {
                this.CheckboxSelectAll.IsChecked = true;
                this.CheckboxSelectDifference.IsChecked = false;
            }
        }

        /// <summary>
        /// Enables the button panel for a type that has data; unlisted values change nothing.
        /// </summary>
        private void SetToggleButtonEnaled(StandardType stdType)
        {
            switch (stdType)
            {
                case StandardType.eStandardTypeLumber:
                    this.StackPanelButtonLumber.IsEnabled = true;
                    break;
                case StandardType.eStandardTypePineBoard:
                    this.StackPanelButtonPineBoard.IsEnabled = true;
                    break;
                case StandardType.eStandardTypePlywood:
                    this.StackPanelButtonPlywood.IsEnabled = true;
                    break;
                case StandardType.eStandardTypeCylinder:
                    this.StackPanelButtonCylinder.IsEnabled = true;
                    break;
                case StandardType.eStandardTypeRoundBoard:
                    this.StackPanelButtonRoundBoard.IsEnabled = true;
                    break;
                case StandardType.eStandardTypeDiyMaterial:
                    this.StackPanelButtonDiyMaterial.IsEnabled = true;
                    break;
                case StandardType.eStandardTypePolygon:
                    this.StackPanelButtonPolygon.IsEnabled = true;
                    break;
                default:
                    break;

            }

            return;
        }

        /// <summary>
        /// Adds one root node per group with a checked three-state header box, then one child per
        /// model from ChildTreeViewItem. The header box Tag points back to its TreeViewItem so the
        /// click handler can reach the children. Header layout is check box first and text second,
        /// and GetCheckBoxFromTreeViewItem and GetGroupNameFromTreeViewItem read exactly those
        /// positions.
        /// </summary>
        private void UpdateModelTreeView(TreeView rootTree, List<GroupCadiyStdExportImportData> modelGroupedData)
        {
            foreach (GroupCadiyStdExportImportData modelItem in modelGroupedData)
            {
                TreeViewItem tvRootItem = new TreeViewItem();
                StackPanel headerContainer = GetTreeItemHeaderContainer();
                bool isCustRegGrp = false;
                // No export data is passed for a group header, so isCustRegGrp always comes back
                // false and group text keeps the default colour.
                TextBlock tbHeader = GetTreeItemTextBlock(modelItem.GroupName, out isCustRegGrp);
                CheckBox headerCheckBox = GetTreeItemCheckBox();
                headerCheckBox.Tag = tvRootItem;
                headerCheckBox.IsChecked = true;
                headerCheckBox.Click += ParentHeaderCheckBox_Click;
                headerContainer.Children.Add(headerCheckBox);
                headerContainer.Children.Add(tbHeader);
                tvRootItem.Header = headerContainer;


                //NodeのModelは子階層に追加
                foreach (CadiyStdExportImportData modelChild in modelItem.GroupModels)
                {
                    tvRootItem.Items.Add(ChildTreeViewItem(modelChild));
                }

                //ルートノードに登録している親ノードのスタイル設定
                SetTreeViewHeaderStyle(tvRootItem, true, isCustRegGrp);
                //ツリーのルートノード登録
                rootTree.Items.Add(tvRootItem);

            }
        }

        /// <summary>
        /// Pushes a group box click down to its children and refreshes the window-level boxes. A
        /// WPF three-state box cycles unchecked, checked, indeterminate on user clicks; the
        /// indeterminate result is turned into false, so a click always ends with the group fully
        /// checked or fully cleared. The group is selected, and expanded when checked.
        /// </summary>
        private void ParentHeaderCheckBox_Click(object sender, RoutedEventArgs e)
        {
            CheckBox checkbox = sender as CheckBox;

            TreeViewItem objParentTree = (TreeViewItem)checkbox.Tag;
            // Without a tree item in Tag, only the Select All state and the Select Difference box
            // are refreshed.
            if (objParentTree == null)
            {
                SetCheckBoxAllCheckState(CountSelectedStandard());
                CheckboxSelectDifference.IsChecked = false;
                return;
            }

            if (checkbox.IsChecked == null)
            {
                checkbox.IsChecked = false;
            }

            bool? isCheck = checkbox.IsChecked;
            objParentTree.IsSelected = true;
            if (checkbox.IsChecked == true)
            {
                objParentTree.IsExpanded = true;
            }

            foreach (TreeViewItem itemCheProc in objParentTree.Items)
            {
                StackPanel objHeader = itemCheProc.Header as StackPanel;
                if (objHeader != null && objHeader.Children.Count > 0)
                {
                    CheckBox checkBoxItem = objHeader.Children[0] as CheckBox;
                    if (checkBoxItem != null)
                    {
                        checkBoxItem.IsChecked = isCheck;
                    }
                }
            }
            // Any manual change means the tree no longer shows a pure difference selection, so
            // that box is cleared; the other click handlers do the same.
            SetCheckBoxAllCheckState(CountSelectedStandard());
            CheckboxSelectDifference.IsChecked = false;
        }

        private StackPanel GetTreeItemHeaderContainer()
        {
            return new StackPanel() { Orientation = Orientation.Horizontal };
        }

        /// <summary>
        /// Group boxes are three-state so they can show a partly checked group; child boxes are
        /// two-state, so a click only toggles them.
        /// </summary>
        private CheckBox GetTreeItemCheckBox(bool isHeaderCheckBox = true)
        {
            CheckBox checkboxItem = new CheckBox();
            if (isHeaderCheckBox == true)
            {
                checkboxItem.IsThreeState = true;
            }
            else
            {
                checkboxItem.IsThreeState = false;
            }
            checkboxItem.HorizontalAlignment = HorizontalAlignment.Left;
            checkboxItem.HorizontalContentAlignment = HorizontalAlignment.Left;
            checkboxItem.VerticalAlignment = checkboxItem.VerticalContentAlignment = VerticalAlignment.Center;
            return checkboxItem;
        }

        /// <summary>
        /// Builds a left-aligned label. When export data is given, the label turns blue if
        /// IsCustomerRegisterdStandard says the entry is custom, and isCustom reports that result;
        /// without data isCustom is false.
        /// </summary>
        private TextBlock GetTreeItemTextBlock(string strHeaderContent, out bool isCustom, CadiyStdExportImportData data = null)
        {
            isCustom = false;

            TextBlock tbHeader = new TextBlock();
            tbHeader.Margin = new Thickness(4, 0, 0, 0);
            tbHeader.HorizontalAlignment = HorizontalAlignment.Left;
            tbHeader.VerticalAlignment = VerticalAlignment.Center;
            tbHeader.Text = strHeaderContent;


            if (data == null)
            {
                return tbHeader;
            }

            isCustom = IsCustomerRegisterdStandard(data);

            if (isCustom == true)
            {
                tbHeader.Foreground = Brushes.Blue;
            }

            return tbHeader;
        }

        /// <summary>
        /// Builds a child node with a checked two-state box, a label that may be blue, and the
        /// export data in Tag, which the difference, selection and count routines read. The box Tag
        /// holds the node so ChildHeaderCheckBox_Click can find the group.
        /// </summary>
        private TreeViewItem ChildTreeViewItem(CadiyStdExportImportData data)
        {
            TreeViewItem tvChildItem = new TreeViewItem();
            StackPanel childTreeHeader = GetTreeItemHeaderContainer();
            bool isCustomVersion = false;
            TextBlock childTreeText = GetTreeItemTextBlock(data.StandardName, out isCustomVersion, data);
            CheckBox childTreeItemCheckBox = GetTreeItemCheckBox(false);
            childTreeItemCheckBox.IsChecked = true;

            childTreeItemCheckBox.Tag = tvChildItem;
            childTreeItemCheckBox.Click += ChildHeaderCheckBox_Click;
            childTreeHeader.Children.Add(childTreeItemCheckBox);
            childTreeHeader.Children.Add(childTreeText);
            tvChildItem.Header = childTreeHeader;

            tvChildItem.Tag = data;

            SetTreeViewHeaderStyle(tvChildItem, false, isCustomVersion);

            return tvChildItem;
        }

        /// <summary>
        /// Recomputes the group box from its children after a child click. With 3 of 5 children
        /// checked the group box becomes indeterminate; 0 gives false and 5 gives true.
        /// </summary>
        private void ChildHeaderCheckBox_Click(object sender, RoutedEventArgs e)
        {
            TreeViewItem item = (sender as CheckBox).Tag as TreeViewItem;

            // The group is found by walking the visual tree, so it is found only when the child
            // node is part of the rendered tree under its group.
            TreeViewItem parentItem = this.FindParentTreeViewItem(item);

            if (parentItem != null)
            {
                int intParentCount = 0;
                foreach (TreeViewItem tvChild in parentItem.Items)
                {
                    CheckBox tvChildCkeckbox = GetCheckBoxFromTreeViewItem(tvChild);
                    if (tvChildCkeckbox != null)
                    {

                        intParentCount += (tvChildCkeckbox.IsChecked == true) ? 1 : 0;
                    }

                }

                CheckBox tvCheckBox = GetCheckBoxFromTreeViewItem(parentItem);
                if (tvCheckBox != null)
                {
                    if (intParentCount == 0)
                    {
                        tvCheckBox.IsChecked = false;
                    }
                    else if (intParentCount == parentItem.Items.Count)
                    {
                        tvCheckBox.IsChecked = true;
                    }
                    else
                    {
                        tvCheckBox.IsChecked = null;
                    }
                }
            }

            SetCheckBoxAllCheckState(CountSelectedStandard());
            CheckboxSelectDifference.IsChecked = false;

        }

        
        /// <summary>
        /// Walks upward from the visual parent of child until it meets a TreeViewItem. At the top
        /// of the visual tree GetParent returns null and the next call throws, which the catch
        /// turns into null; a null or non-visual child ends the same way.
        /// </summary>
        private TreeViewItem FindParentTreeViewItem(object child)
        {
            try
            {
                DependencyObject parentObject = VisualTreeHelper.GetParent(child as DependencyObject);
                while (!(parentObject is TreeViewItem))
                {
                    parentObject = VisualTreeHelper.GetParent(parentObject);
                }
                return parentObject as TreeViewItem;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Group nodes get size 16, bold and padding 3, and isCustom is ignored. Child nodes get
        /// size 14 and padding 2, bold when custom and normal otherwise.
        /// </summary>
        private void SetTreeViewHeaderStyle(TreeViewItem tvItem, bool isGroup = true, bool isCustom = false)
        {
            if (isGroup == true)
            {
                tvItem.FontSize = 16;
                tvItem.FontWeight = FontWeights.Bold;
                tvItem.Padding = new Thickness(3);
                return;
            }

            //標準
            tvItem.Padding = new Thickness(2);
            tvItem.FontSize = 14;

            if (isCustom == true)
            {
                tvItem.FontWeight = FontWeights.Bold;
                return;
            }
            tvItem.FontWeight = FontWeights.Normal;

        }

        /// <summary>
        /// Returns the first header element as a CheckBox, or null when the header is not a
        /// StackPanel, is empty, or starts with something else.
        /// </summary>
        public CheckBox GetCheckBoxFromTreeViewItem(TreeViewItem tvItem)
        {
            StackPanel objHeader = tvItem.Header as StackPanel;
            if (objHeader != null && objHeader.Children.Count > 0)
            {
                return objHeader.Children[0] as CheckBox;
            }
            return null;
        }

        /// <summary>
        /// Returns the text of the second header element, or an empty string when there is no such
        /// TextBlock.
        /// </summary>
        private string GetGroupNameFromTreeViewItem(TreeViewItem tvItem)
        {
            StackPanel objHeader = tvItem.Header as StackPanel;
            if (objHeader != null && objHeader.Children.Count > 1)
            {
                TextBlock objTxt = objHeader.Children[1] as TextBlock;
                if (objTxt != null)
                {
                    return objTxt.Text;
                }
            }
            return "";
        }

        /// <summary>
        /// モデルボタンクリックイベント処理
        /// </summary>
        private void ToggleButton_Click(object sender, RoutedEventArgs e)
        {
            // The button Tag string chooses the tab; an unknown tag changes nothing.
            string buttonSate = (sender as RadioButton).Tag as string;
            switch (buttonSate)
            {
                case "Lumber":
                    //木材
                    TabItemLumber.IsSelected = true;
                    break;
                case "PineBoard":
                    //パインボード
                    TabItemPineBoard.IsSelected = true;
                    break;
                case "Plywood":
                    //合板
                    TabItemPlywood.IsSelected = true;
                    break;
                case "Cylinder":
                    //円柱
                    TabItemCylinder.IsSelected = true;
                    break;
                case "RoundBoard":
                    //丸板
                    TabItemRoundBoard.IsSelected = true;
                    break;
                case "DiyMaterial":
                    //DIY材料
                    TabItemDiyMaterial.IsSelected = true;
                    break;
                case "Polygon":
                    //任意
                    TabItemPolygon.IsSelected = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// キャンセルボタンクリックイベント処理
        /// </summary>
        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            // Reports cancellation; ExportFilePath and ExportType keep whatever values they had.
            this.DialogResult = false;
        }

        /// <summary>
        /// 選択アイテムエクスポートボタンクリックイベント処理
        /// </summary>
        private void ButtonExportSelection_Click(object sender, RoutedEventArgs e)
        {
            // Selection is validated before the save dialog opens, so no path is asked for when no
            // child is checked.
            if (CheckSelection() == false)
            {
                string strmsgSelectStd = caDiy3D.Properties.Resources.CadiyStdExportWindow_msgSelectStd;
                CustomMessageBox.Show(this, strmsgSelectStd,
                    caDiy3D.Properties.Resources.mainmsgTtlConf,
                    MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            // Cancelling the save dialog keeps this window open and leaves the export type
            // unchanged.
            if (IsExportFilePathSelected() == false)
            {
                return;
            }

            // The export type is set only after both checks pass; then the result is reported and
            // the window hidden.
            m_ExportType = eExportType.ExportSelection;
            this.DialogResult = true;
            this.Hide();
        }

        /// <summary>
        /// Returns true at the first checked child in any tab; group boxes are not consulted, so
        /// only checked children count as a selection.
        /// </summary>
        private bool CheckSelection()
        {
            for (int i = 0; i < Enum.GetNames(typeof(StandardType)).Length; i++)
            {
                StandardType stdType = ((StandardType)i);

                StandardExportTreeView modeGridTreeView = null;
                if (GetSerchContainer(stdType, ref modeGridTreeView) == false || modeGridTreeView == null)
                    continue;

                foreach (var itemTree in modeGridTreeView.treeviewStandard.Items)
                {
                    foreach (TreeViewItem tvstd in (itemTree as TreeViewItem).Items)
                    {
                        CheckBox stdCheckBox = GetCheckBoxFromTreeViewItem(tvstd);
                        if (stdCheckBox == null)
                            continue;
                        if (stdCheckBox.IsChecked == true)
                            return true;

                    }
                }

            }

            return false;
        }

        /// <summary>
        /// When checked, runs the difference selection; when unchecked, clears every group and
        /// child in every tab and also clears Select All. A wait cursor is shown for the duration.
        /// </summary>
        private void CheckboxSelectDifference_Click(object sender, RoutedEventArgs e)
        {
            bool ischecked = (sender as CheckBox).IsChecked.Value;
            Mouse.OverrideCursor = Cursors.Wait;

            if (ischecked)
            {
                CheckDifferenAndSetCheckBox();
            }
            else
            {
                this.CheckboxSelectAll.IsChecked = false;

                StandardExportTreeView modeGridTreeView = null;
                for (int i = 0; i < Enum.GetNames(typeof(StandardType)).Length; i++)
                {
                    StandardType stdType = ((StandardType)i);

                    modeGridTreeView = GetContainerClass(stdType);
                    if (modeGridTreeView != null && modeGridTreeView.treeviewStandard != null)
                    {
                        foreach (TreeViewItem item in modeGridTreeView.treeviewStandard.Items)
                        {
                            CheckBox itemCheckBox = GetCheckBoxFromTreeViewItem(item);
                            if (itemCheckBox != null)
                            {
                                itemCheckBox.IsChecked = ischecked;
                                SetChildStanadardCheckBox(item, ischecked);
                            }
                        }
                    }
                }
            }

            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Shows a save dialog seeded with the export set's name and the export folder, through
        /// MainWindow.GetFilePath_ShowDialog. A null or empty result counts as cancelled and leaves
        /// m_ExportFilePath unchanged.
        /// </summary>
        private bool IsExportFilePathSelected()
        {
            Forms.SaveFileDialog sfdlgPath = new Forms.SaveFileDialog
            {
                //タイトルの設定
                Title = caDiy3D.Properties.Resources.mainWindowStandarddlgTitleExport,
                //ファイル名の設定
                FileName = m_stdManager.FileSetName,
                //指定ディレクトリの設定
                InitialDirectory = _2xUtility.GetSoftExportDataFolder(false),
                //ファイルフィルタを設定     
                Filter = caDiy3D.Properties.Resources.mainWindowStandardDatFilter
            };

            //ファイル保存
            var path = MainWindow.GetFilePath_ShowDialog(sfdlgPath, true);

            if (String.IsNullOrEmpty(path))
                return false;

            m_ExportFilePath = path;

            return true;
        }

        /// <summary>
        /// Decides whether a child is shown as custom. DIY materials defer to IsCustomDiyMaterial,
        /// and polygons are custom when their data is not an import model or has mesh vertices.
        /// Other types are non-custom only when the preset has a same-named group holding a
        /// standard equal under IsStandardEqual; a missing preset type or group, or data that is
        /// not a _2xStandard, gives true.
        /// </summary>
        private bool IsCustomerRegisterdStandard(CadiyStdExportImportData stdUsed)
        {
            for (int i = 0; i < Enum.GetNames(typeof(StandardType)).Length; i++)
            {
                StandardType stdType = ((StandardType)i);
                // Only the loop pass whose type matches the entry does any work.
                if (stdUsed.StandardType == stdType)
                {
                    if (stdType == StandardType.eStandardTypeDiyMaterial)
                    {
                        DiyMaterialInfo objDiyMaterial = stdUsed.StandardData as DiyMaterialInfo;
                        if (objDiyMaterial == null)
                            return false;
                        return IsCustomDiyMaterial(objDiyMaterial);
                    }

                    if (stdType == StandardType.eStandardTypePolygon)
                    {
                        _2xStandardInportModel objPolygon = stdUsed.StandardData as _2xStandardInportModel;
                        if (objPolygon == null)
                            return true;
                        return IsImportModels(objPolygon);
                    }

                    //DIYMaterial、Polygon以外は比較
                    List<GroupCadiyStdExportImportData> grpDefaultPreset = null;
                    if (m_ExportPresetManager.CadiyStdGroupedData.ContainsKey(stdType) == true)
                    {
                        grpDefaultPreset = m_ExportPresetManager.CadiyStdGroupedData[stdType];

                        _2xStandard std2x = stdUsed.StandardData as _2xStandard;
                        // Continuing moves on to the remaining types, none of which match, so this
                        // path ends in true.
                        if (std2x == null)
                            continue;

                        foreach (GroupCadiyStdExportImportData grpData in grpDefaultPreset)
                        {
                            if (grpData.GroupName != stdUsed.GroupName)
                            {
                                continue;
                            }

                            foreach (CadiyStdExportImportData data in grpData.GroupModels)
                            {
                                _2xStandard dataStd = data.StandardData as _2xStandard;
                                if (dataStd == null)
                                    continue;
                                if (IsStandardEqual(std2x, dataStd) == true)
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Indeterminate from a user click is turned into false, so the box switches between
        /// checking and clearing everything; Select Difference is then cleared.
        /// </summary>
        private void CheckboxSelectAll_Click(object sender, RoutedEventArgs e)
        {
            CheckBox parentCheckBox = sender as CheckBox;

            bool isChecked = false;
            if (parentCheckBox.IsChecked == null)
            {
                parentCheckBox.IsChecked = false;
                isChecked = false;
            }
            else
            {
                isChecked = parentCheckBox.IsChecked.Value;
            }

            CheckDelselctAllStandard(isChecked);

            CheckboxSelectDifference.IsChecked = false;
        }

        /// <summary>
        /// Sets every group box and every child box in every populated tab to the given value.
        /// </summary>
        private void CheckDelselctAllStandard(bool isChecedStandard = false)
        {
            StandardExportTreeView modeGridTreeView = null;
            for (int i = 0; i < Enum.GetNames(typeof(StandardType)).Length; i++)
            {
                StandardType stdType = ((StandardType)i);

                if (GetSerchContainer(stdType, ref modeGridTreeView) == false)
                    continue;

                foreach (TreeViewItem item in modeGridTreeView.treeviewStandard.Items)
                {
                    CheckBox itemCheckBox = GetCheckBoxFromTreeViewItem(item);
                    if (itemCheckBox != null)
                    {
                        itemCheckBox.IsChecked = isChecedStandard;
                        SetChildStanadardCheckBox(item, isChecedStandard);
                    }
                }
            }
        }

        /// <summary>
        /// Checks each child that has no equal standard in the preset group and leaves the rest
        /// unchecked, as SetBasicStandardModels cleared them beforehand. The group box then becomes
        /// true when all children are checked, indeterminate when some are, and false when none
        /// are. For example, 4 children with 3 matching the preset give 1 checked child, an
        /// indeterminate expanded group, and a return of 1.
        /// </summary>
        private int GroupDataChecked(TreeViewItem tvParentItem, CheckBox parentCheckBox, List<CadiyStdExportImportData> grpPreset)
        {
            int intCountChecked = 0;
            foreach (TreeViewItem itemStdChild in tvParentItem.Items)
            {
                CadiyStdExportImportData objStdData = itemStdChild.Tag as CadiyStdExportImportData;
                // Children whose data holds no standard are skipped and stay unchecked.
                _2xStandard stdTbl = (_2xStandard)objStdData.StandardData;
                if (stdTbl == null)
                    continue;

                CheckBox stdCheckBox = GetCheckBoxFromTreeViewItem(itemStdChild);

                bool objComp = false;
                foreach (CadiyStdExportImportData grpItem in grpPreset)
                {
                    _2xStandard grpItemStd = (_2xStandard)grpItem.StandardData;
                    if (IsStandardEqual(grpItemStd, stdTbl) == true)
                    {
                        objComp = true;
                        break;
                    }
                }

                if (objComp == false)
                {
                    stdCheckBox.IsChecked = true;
                    intCountChecked++;
                }
            }

            if (intCountChecked > 0)
            {
                tvParentItem.IsExpanded = true;
                if (intCountChecked == tvParentItem.Items.Count)
                {
                    parentCheckBox.IsChecked = true;
                }
                else
                {
                    parentCheckBox.IsChecked = null;
                }
            }
            else
            {
                parentCheckBox.IsChecked = false;
            }

            return intCountChecked;

        }

        /// <summary>
        /// Sets Select All from a checked-child count. 0 gives false, the total number of models
        /// across all grouped export data gives true, and anything between gives indeterminate. For
        /// example, groups of 2, 3 and 5 models make 10, so 10 checked gives true and 4 gives
        /// indeterminate.
        /// </summary>
        private void SetCheckBoxAllCheckState(int intTotalChecked)
        {
            if (intTotalChecked == 0)
            {
                CheckboxSelectAll.IsChecked = false;
                return;
            }
            int intTotalResult = 0;
            foreach (var itemStdKeyValue in m_ExportDataManager.CadiyStdGroupedData)
            {
                foreach (var groupeItem in itemStdKeyValue.Value)
                {
                    intTotalResult += groupeItem.GroupModels.Count;
                }
            }

            if (intTotalChecked == intTotalResult)
            {
                CheckboxSelectAll.IsChecked = true;
                return;
            }
            CheckboxSelectAll.IsChecked = null;
        }

        /// <summary>
        /// Counts checked child boxes over all tabs without counting group boxes, to match the
        /// per-model total used in SetCheckBoxAllCheckState.
        /// </summary>
        private int CountSelectedStandard()
        {
            int intTotalCount = 0;
            for (int i = 0; i < Enum.GetNames(typeof(StandardType)).Length; i++)
            {
                StandardType stdType = ((StandardType)i);

                StandardExportTreeView modeGridTreeView = null;
                if (GetSerchContainer(stdType, ref modeGridTreeView) == false)
                    continue;

                foreach (var itemTree in modeGridTreeView.treeviewStandard.Items)
                {
                    foreach (TreeViewItem tvstd in (itemTree as TreeViewItem).Items)
                    {
                        CheckBox stdCheckBox = GetCheckBoxFromTreeViewItem(tvstd);
                        if (stdCheckBox == null)
                            continue;
                        intTotalCount += (stdCheckBox.IsChecked == true) ? 1 : 0;
                    }
                }
            }
            return intTotalCount;
        }

        /// <summary>
        /// Sets every child box under one group to the given value without touching the group box.
        /// </summary>
        private void SetChildStanadardCheckBox(TreeViewItem parentItem, bool isChecked)
        {
            foreach (TreeViewItem tvstd in parentItem.Items)
            {
                StackPanel objHeader = tvstd.Header as StackPanel;
                if (objHeader != null && objHeader.Children.Count > 0)
                {
                    CheckBox checkBoxItem = objHeader.Children[0] as CheckBox;
                    if (checkBoxItem != null)
                    {
                        checkBoxItem.IsChecked = isChecked;
                    }
                }
            }
        }

        /// <summary>
        /// Maps a type to its tab content; null for unlisted types or for a tab not yet filled with
        /// a StandardExportTreeView.
        /// </summary>
        private StandardExportTreeView GetContainerClass(StandardType stdType)
        {
            StandardExportTreeView modeGridContainer = null;

            switch (stdType)
            {
                case StandardType.eStandardTypeLumber:
                    modeGridContainer = TabItemLumber.Content as StandardExportTreeView;
                    break;
                case StandardType.eStandardTypePineBoard:
                    modeGridContainer = TabItemPineBoard.Content as StandardExportTreeView;
                    break;
                case StandardType.eStandardTypePlywood:
                    modeGridContainer = TabItemPlywood.Content as StandardExportTreeView;
                    break;
                case StandardType.eStandardTypeCylinder:
                    modeGridContainer = TabItemCylinder.Content as StandardExportTreeView;
                    break;
                case StandardType.eStandardTypeRoundBoard:
                    modeGridContainer = TabItemRoundBoard.Content as StandardExportTreeView;
                    break;
                case StandardType.eStandardTypeDiyMaterial:
                    modeGridContainer = TabItemDiyMaterial.Content as StandardExportTreeView;
                    break;
                case StandardType.eStandardTypePolygon:
                    modeGridContainer = TabItemPolygon.Content as StandardExportTreeView;
                    break;
                default:
                    break;
            }

            return modeGridContainer;
        }

        /// <summary>
        /// Maps a type to its fixed tab; null for unlisted values, which ExportWindow_Loaded then
        /// skips.
        /// </summary>
        private TabItem GetTabItemFromStandardType(StandardType stdType)
        {
            switch (stdType)
            {
                case StandardType.eStandardTypeLumber:
                    return TabItemLumber;
                case StandardType.eStandardTypePineBoard:
                    return TabItemPineBoard;
                case StandardType.eStandardTypePlywood:
                    return TabItemPlywood;
                case StandardType.eStandardTypeCylinder:
                    return TabItemCylinder;
                case StandardType.eStandardTypeRoundBoard:
                    return TabItemRoundBoard;
                case StandardType.eStandardTypeDiyMaterial:
                    return TabItemDiyMaterial;
                case StandardType.eStandardTypePolygon:
                    return TabItemPolygon;
                default:
                    break;
            }

            return null;
        }

        /// <summary>
        /// Checks the first enabled button in the order Lumber, PineBoard, Plywood, Cylinder,
        /// RoundBoard, DiyMaterial, Polygon and calls ToggleButton_Click directly, because setting
        /// IsChecked from code does not raise Click. The handler reads only sender, so null event
        /// args are fine; with no enabled button nothing is selected.
        /// </summary>
        private void SelectModelButton()
        {
            if (ToggleButtonLumber.IsEnabled)
            {
                ToggleButtonLumber.IsChecked = true;
                ToggleButton_Click(ToggleButtonLumber, null);
                return;
            }

            if (ToggleButtonPineBoard.IsEnabled)
            {
                ToggleButtonPineBoard.IsChecked = true;
                ToggleButton_Click(ToggleButtonPineBoard, null);
                return;
            }

            if (ToggleButtonPlywood.IsEnabled)
            {
                ToggleButtonPlywood.IsChecked = true;
                ToggleButton_Click(ToggleButtonPlywood, null);
                return;
            }

            if (ToggleButtonCylinder.IsEnabled)
            {
                ToggleButtonCylinder.IsChecked = true;
                ToggleButton_Click(ToggleButtonCylinder, null);
                return;
            }

            if (ToggleButtonRoundBoard.IsEnabled)
            {
                ToggleButtonRoundBoard.IsChecked = true;
                ToggleButton_Click(ToggleButtonRoundBoard, null);
                return;
            }

            if (ToggleButtonDiyMaterial.IsEnabled)
            {
                ToggleButtonDiyMaterial.IsChecked = true;
                ToggleButton_Click(ToggleButtonDiyMaterial, null);
                return;
            }

            if (ToggleButtonPolygon.IsEnabled)
            {
                ToggleButtonPolygon.IsChecked = true;
                ToggleButton_Click(ToggleButtonPolygon, null);
            }
        }

        /// <summary>
        /// A polygon counts as an imported model only when its MeshVertex array exists and holds at
        /// least one element.
        /// </summary>
        private bool IsImportModels(_2xStandardInportModel objPolygon)
        {
            if (objPolygon == null)
                return false;

            if (objPolygon.MeshVertex == null || objPolygon.MeshVertex.Length <= 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Null counts as not custom; otherwise MainWindow.IsCustomDIYMaterial decides.
        /// </summary>
        private bool IsCustomDiyMaterial(DiyMaterialInfo objDiyMaterial)
        {
            if (objDiyMaterial == null)
                return false;

            return (MainWindow.IsCustomDIYMaterial(objDiyMaterial) == true);
        }
    }
}
