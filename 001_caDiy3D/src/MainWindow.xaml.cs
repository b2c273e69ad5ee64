/*
 * Adds new standards and custom DIY materials from the standards editor. It also handles the
 * events that the StandardEditWindow dialog raises while it is open. For tree-based standards, the
 * add handler opens the dialog, fills in size, price and specific gravity, and inserts a
 * TreeViewItem next to the selection. For the DIY material tab, it either restores the preview or
 * builds a new DiyMaterialInfo whose millimetre inputs are converted to metres and whose weight is
 * computed per profile. While the dialog is open, the change handlers keep the shared preview
 * object m_AddPreModel[0] in step with the inputs, and the OK handlers report a duplicate name
 * back through EventResult. m_StandardEdited, m_Standard, m_DiyMaterialList and m_AddPreModel are
 * shared by all of these handlers.
 */
using System;
using System.Security;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using caDiy3D.Properties;
using MahApps.Metro.Controls;
using MaterialDesignThemes.Wpf;
using Net3dBool;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using PortableDeviceApiLib;
using PortableDeviceTypesLib;
using ModelType = caDiy3D.ModelType;

namespace caDiy3D
{
    using Math = System.Math;

    /// <summary>
	/// MainWindow.xaml の相互作用ロジック
	/// </summary>
    public partial class MainWindow : MetroWindow
    {
        #region "StandardEdit"
        /// <summary>
        /// 規格 新規登録ボタン処理
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">RoutedEventArgs</param>
        private void buttonStdEditStdAdd_Click(object sender, RoutedEventArgs e)
        {
            // The tree-based path runs only when GetSelectedTreeView returns a tree. The DIY
            // material path below is a separate check on the selected tab, so both paths can run
            // in one click.
            TreeView tree = GetSelectedTreeView();
            if (tree != null)
            {
                TreeViewItem treeViewItemSelected = (TreeViewItem)tree.SelectedItem;
                if (treeViewItemSelected == null) return;
                // The dialog starts from the standard in the selected item's Tag, in new-standard
                // mode. With nothing selected, the method returns here and the DIY path below is
                // skipped.
                StandardEditWindow standardEdit = new StandardEditWindow((_2xStandard)treeViewItemSelected.Tag, StandardEditMode.stdEditModeStandardNew);
                standardEdit.Owner = this;
                standardEdit.SetGenre(tree);
                // These subscriptions let the dialog drive live updates while it is open: the
                // genre combo, the OK-and-continue button, and the numeric text fields that resize
                // the preview.
                standardEdit.ComboStdGenreSelectionChanged += StdEditWnd_ComboStdGenreSelectionChanged;
                standardEdit.OKContinueButttonClicked += StdEditWnd_OKContinueButttonClicked;
                standardEdit.StandardTextNumChanged += StdEditWnd_StandardTextNumChanged;
                // ShowDialog blocks until the dialog closes. Only a true result adds the final
                // standard; any other result leaves the tree with whatever OK-and-continue already
                // added.
                bool? reslut = standardEdit.ShowDialog();
                if (reslut == true)
                {
                    // The selection is read again after the dialog closes.
                    // StdEditWnd_OKContinueButttonClicked selects each item it adds, so the
                    // selection may now be a child rather than the item selected before the dialog
                    // opened.
                    treeViewItemSelected = (TreeViewItem)tree.SelectedItem;

                    _2xStandard std = new _2xStandard(standardEdit.Standard);
                    Vector3 size = new Vector3(0.1f, 0.1f, 0.1f);
                    float unitPrice = 0;
                    float weight = 0;
                    string msg = "";
                    // Only a false return from CheckStandardPropertyInput takes this branch.
                    // There, non-positive sizes fall back to 0.1 and a non-positive price or
                    // weight falls back to 100, so the specific-gravity divisions below never
                    // divide by zero. Otherwise std keeps the values copied from the dialog's
                    // Standard.
                    if (!standardEdit.CheckStandardPropertyInput(ref size, ref unitPrice,ref weight, ref msg, false))
                    {
                        if (size.X <= 0) { size.X = 0.1f; }
                        if (size.Y <= 0) { size.Y = 0.1f; }
                        if (size.Z <= 0) { size.Z = 0.1f; }

                        if (unitPrice <= 0) { unitPrice = 100.0f; }
                        if (weight <= 0) { weight = 100.0f; }

                        std.Size = size;
                        std.UnitPrice = unitPrice;
                        // Types up to eModelTypePlyWood use a box volume in cm³ (metres cubed
                        // times 1e6). Example: a 0.1 × 0.1 × 0.1 size is 1000 cm³, so a weight of
                        // 100 gives a specific gravity of 0.1.
                        if (std.Type <= ModelType.eModelTypePlyWood)
                        {
                            std.SpecificGravity = weight / (size.X * size.Y * size.Z * 1000000);
                        }
                        else
                        {
                            // Types above eModelTypePlyWood are treated as round bars: Y is the
                            // diameter and Z the length. Example: Y = 0.1, Z = 0.1 gives
                            // π·0.05²·0.1·1e6 ≈ 785.4 cm³, so a weight of 100 gives about 0.127.
                            std.SpecificGravity = (float)(weight / (Math.Pow(size.Y / 2, 2) * Math.PI * size.Z * 1000000));
                        }
                    }

                    // The new item is styled from std and gets the same double-click handler as
                    // the existing standard items.
                    TreeViewItem std_treeViewItem = new TreeViewItem();
                    SetStandardTreeViewItemStyle(std_treeViewItem, std, false);
                    std_treeViewItem.MouseDoubleClick += StandardItem_MouseDoubleClick;

                    // A selected item whose Parent is not a TreeViewItem sits at the top level of
                    // the tree, so the new standard becomes its child. A selected child instead
                    // gets the new standard as a sibling under the same parent.
                    if (treeViewItemSelected.Parent is TreeViewItem == false)
                    {
                        if (treeViewItemSelected.Items.Count == 0)
                        {
                            // An empty top-level item takes the first standard added under it as
                            // its own Tag. StdEditWnd_ValueChanged_OKButtonClicked reads the Tag
                            // of the first child again when restyling that group.
                            treeViewItemSelected.Tag = std;
                        }
                        treeViewItemSelected.Items.Add(std_treeViewItem);
                    }
                    else
                    {
                        // If the parent cast fails here, the new item is created but never added
                        // to the tree. It is still selected and assigned to m_Standard below.
                        TreeViewItem parent = treeViewItemSelected.Parent as TreeViewItem;
                        if (parent != null)
                        {
                            parent.Items.Add(std_treeViewItem);
                        }
                    }
                    // The new item is selected and scrolled into view. The preview then follows it
                    // through m_Standard and SetPreviewModel.
                    std_treeViewItem.IsSelected = true;
                    std_treeViewItem.BringIntoView();
                    m_StandardEdited = true;
                    // The standard is taken from the item's Tag, not from std directly, so
                    // m_Standard becomes null if the styled item does not carry a _2xStandard.
                    m_Standard = std_treeViewItem.Tag as _2xStandard;
                    SetPreviewModel();
                    // Only this final add calls AddDataSet_Standard. Items added through
                    // OK-and-continue skip that call.
                    AddDataSet_Standard(std);
                }

            }
            // The DIY material path depends only on the selected tab's model type, not on the tree
            // path above.
            if (m_SelectedTabStandardType == ModelType.eModelTypeDiyMaterial)
            {
                WrapPanel wrap = new WrapPanel();
                // wrap is passed by ref so that it ends up as the panel holding the selected list
                // item. The new custom item is appended to that same panel further down.
                ModelListItem_DiyMat item = (ModelListItem_DiyMat)GetSelectedListItem(spanelDiyMaterialList, ref wrap, ModelListItemType.eTypeDiyMat);
                if (item == null)
                {
                    // With nothing selected and the replace-button panel visible, the method does
                    // nothing. Otherwise SetListItemSelect selects the item at index 1 and that
                    // item is used.
                    if (spanelReplaxeButton.IsVisible)
                    {
                        return;
                    }
                    item = (ModelListItem_DiyMat)SetListItemSelect(spanelDiyMaterialList, 1);
                }

                // DiyMatInfoIndex maps the list item back into m_DiyMaterialList, which is also
                // the list that new entries are appended to.
                DiyMaterialInfo info = m_DiyMaterialList[item.DiyMatInfoIndex];

                StandardEditWindow standardEdit = new StandardEditWindow(info, StandardEditMode.stdEditModeStandardNew);
                standardEdit.Owner = this;

                standardEdit.DiyMatCustom_TextChanged += StdEditWnd_DiyMatCustom_TextChanged;
                standardEdit.DiyMatCustom_MaterialChanged += SrdEditWnd_DiyMatCustom_MaterialChanged;
           
                bool? reslut = standardEdit.ShowDialog();
                // A false result means the dialog was dismissed. The live handlers may have
                // changed the preview by then, so it is rebuilt from the unmodified catalog entry.
                // A true or null result goes to the else branch and registers a new material.
                if (reslut == false)
                {
                    // Wire-mesh types need the _2xWireMesh model. Every other DIY type uses
                    // _2xDiyMaterial, both built from the current preview object.
                    _2xObject custom = null;
                    switch (info.Type)
                    {
                        case DiyMaterialType.diyMatTypeWireMesh1:
                        case DiyMaterialType.diyMatTypeWireMesh2:
                        case DiyMaterialType.diyMatTypeWireMesh3:
                            custom = new _2xWireMesh(m_AddPreModel[0], info);
                            break;

                        default:
                            custom = new _2xDiyMaterial(m_AddPreModel[0], info);
                            break;
                    }

                    // The replacement is built from m_AddPreModel[0] before any preview object
                    // releases its GL resources. Every preview object is finalized before slot 0
                    // is overwritten.
                    foreach (_2xObject obj in m_AddPreModel)
                    {
                        obj.FinalizeGL();
                    }
                    // Only slot 0 is replaced. Any other entries in m_AddPreModel stay in the list
                    // after being finalized.
                    m_AddPreModel[0] = custom;
                }
                else
                {
                    // A copy is edited so that the catalog entry stays unchanged. The maker name
                    // and URL are cleared and the entry is made visible.
                    DiyMaterialInfo newInfo = new DiyMaterialInfo(info);
                    newInfo.MakerName = "";
                    newInfo.URL = "";
                    newInfo.ItemVisibled = true;
                    float width = standardEdit.DiyMatWidth;
                    float height = standardEdit.DiyMatHeight;
                    float length = standardEdit.DiyMatLength;
                    float thickness = standardEdit.DiyMatTickness;
                    float price = standardEdit.DiyMatPrice;
                    float wirePitch = standardEdit.DiyMatWirePitch;
                    float weight = standardEdit.DiyMatWeight;
                    Color color = standardEdit.DiyMatColor;
                    int opacity = standardEdit.DiyMatOpacity;
                    int specular = standardEdit.DiyMatSpecular;
                    // All dialog dimensions are in millimetres at this point and are scaled to
                    // metres only after the name has been built.
                    string remarks = standardEdit.DiyMatRemarks.TrimEnd();

                    // The default display name is the first line of the source name. Wire mesh and
                    // wave board replace it with the name typed in the dialog.
                    string name = info.Name.Split('\n')[0];
                    switch (info.Type)
                    {
                        case DiyMaterialType.diyMatTypeWireMesh1:
                        case DiyMaterialType.diyMatTypeWireMesh2:
                        case DiyMaterialType.diyMatTypeWireMesh3:
                            // For wire mesh, the thickness field holds the wire size and the
                            // height is twice that value. Example: a 2 mm wire gives a 4 mm
                            // height.
                            thickness = standardEdit.DiyMatWireSize;
                            height = thickness * 2f;
                            name = standardEdit.WireMeshName.Trim();
                            break;

                        case DiyMaterialType.diyMatTypeWaveBoard1:
                        case DiyMaterialType.diyMatTypeWaveBoard2:
                            name = standardEdit.DiyMatName.Trim();
                            // Wave boards keep the catalog height and thickness. These are stored
                            // in metres, so they are scaled back to millimetres here to survive
                            // the common 0.001 scaling below.
                            height = info.Size.Y * 1000;
                            thickness = info.Thickness * 1000;
                            break;
                    }

                    // The dialog's opacity is treated as a transparency percentage: alpha = 1 −
                    // opacity/100, so 30 gives 0.7. Colour channels are mapped from 0–255 to 0–1.
                    Color4 diff;
                    diff.R = (float)(color.R / 255.0);
                    diff.G = (float)(color.G / 255.0);
                    diff.B = (float)(color.B / 255.0);
                    diff.A = (float)(1.0f - (float)(opacity) * 0.01);
                    // Specular is also a percentage: 50 becomes 0.5.
                    newInfo.Speculer = (float)(specular * 0.01);
                    newInfo.ImageName = GetCustomDiyImage(info);
                    // Only the first space-separated word of the group name is compared with the
                    // steel and aluminium resource strings. The tube check compares the whole
                    // group of the copy instead.
                    string[] groups = info.Group.Split(' ');
                    if (groups[0] == Properties.Resources.MainWindowStandarddiyConstMatCustomSteel)
                    {
                        newInfo.Weight = 7.8f;
                    }
                    else if (groups[0] == Properties.Resources.MainWindowStandarddiyMatConstCustomAluminium)
                    {
                        newInfo.Weight = 2.7f;
                    }
                    else if (newInfo.Group == Properties.Resources.grpdiyMatTube)
                    {
                        Vector3 size = new Vector3(width * 0.001f, height * 0.001f, length * 0.001f);
                        float density = _2xUtility.GetDiyTubeMaterialDensity(newInfo.Type);
                        newInfo.Weight = _2xUtility.GetWeightDiyTubeMaterial(density, thickness * 0.001f, size);
                    }
                    // The name and colour are built while the dimensions are still in millimetres,
                    // so GetDiyMaterialName receives the values exactly as typed.
                    newInfo.Name = GetDiyMaterialName(info, name, width, length, thickness, wirePitch);
                    newInfo.Color = DiyCustomColor(info, diff);

                    // From here on all dimensions are in metres, which is the unit Size, Thickness
                    // and Pitch are stored in.
                    width *= 0.001f;
                    height *= 0.001f;
                    length *= 0.001f;
                    thickness *= 0.001f;
                    wirePitch *= 0.001f;
                    newInfo.Thickness = thickness;
                    newInfo.Size = new Vector3(width, height, length);

                    newInfo.Price = price;
                    newInfo.Pitch = wirePitch;

                    newInfo.Remarks = remarks;

                    // Wire mesh and wave board take the weight typed in the dialog. The profile
                    // types below multiply the per-group factor set above (7.8 or 2.7) by the
                    // volume in cm³.
                    switch (newInfo.Type)
                    {
                        case DiyMaterialType.diyMatTypeWaveBoard1:
                        case DiyMaterialType.diyMatTypeWaveBoard2:
                        case DiyMaterialType.diyMatTypeWireMesh1:
                        case DiyMaterialType.diyMatTypeWireMesh2:
                        case DiyMaterialType.diyMatTypeWireMesh3:
                            {
                                // This overwrites any factor set by the group checks above.
                                newInfo.Weight = weight;
                                break;
                            }
                        case DiyMaterialType.diyMatTypeSteelMaterial1:
                        case DiyMaterialType.diyMatTypeAlumiMaterial1:
                            {
                                // This is an L-shaped section: (h·t + w·t − t²) in m² times 10000
                                // gives cm², and length times 100 gives cm. Example: 40 × 40 × 3
                                // mm, 1000 mm long gives (12 + 12 − 0.9) mm² = 2.31 cm² × 100 cm =
                                // 231 cm³, and 231 × 7.8 ≈ 1801.8.
                                newInfo.Weight *= ((height * thickness * 10000 +
                                    width * thickness * 10000 -
                                    thickness * thickness * 10000) * length * 100);
                                break;
                            }
                        case DiyMaterialType.diyMatTypeSteelMaterial2:
                        case DiyMaterialType.diyMatTypeAlumiMaterial2:
                            {
                                // This is a flat section of w·t only. Example: 50 × 6 mm, 1000 mm
                                // long gives 3 cm² × 100 cm = 300 cm³, and 300 × 2.7 = 810.
                                newInfo.Weight *= (width * thickness * 10000) * length * 100;
                                break;
                            }
                        case DiyMaterialType.diyMatTypeSteelMaterial3:
                        case DiyMaterialType.diyMatTypeAlumiMaterial3:
                            {
                                // This is a closed rectangular section: 2ht + 2wt − 4t². Example:
                                // 30 × 30 × 2 mm gives 1.2 + 1.2 − 0.16 = 2.24 cm², so 224 cm³ per
                                // metre.
                                newInfo.Weight *= ((height * thickness * 20000 +
                                     width * thickness * 20000 -
                                     thickness * thickness * 40000) * length * 100);
                                break;
                            }
                        case DiyMaterialType.diyMatTypeAlumiMaterial4:
                            {
                                // This section counts the height sides twice and the width once:
                                // 2ht + wt − 2t². The next three steel cases use the same formula.
                                newInfo.Weight *= ((height * thickness * 20000 +
                                    width * thickness * 10000 -
                                    thickness * thickness * 20000) * length * 100);
                                break;
                            }
                        case DiyMaterialType.diyMatTypeSteelMaterial5:
                            {
                                newInfo.Weight *= ((height * thickness * 20000 +
                                    width * thickness * 10000 -
                                    thickness * thickness * 20000) * length * 100);
                                break;
                            }
                        case DiyMaterialType.diyMatTypeSteelMaterial6:
                            {
                                newInfo.Weight *= ((height * thickness * 20000 +
                                    width * thickness * 10000 -
                                    thickness * thickness * 20000) * length * 100);
                                break;
                            }
                        case DiyMaterialType.diyMatTypeSteelMaterial7:
                            {
                                newInfo.Weight *= ((height * thickness * 20000 +
                                    width * thickness * 10000 -
                                    thickness * thickness * 20000) * length * 100);
                                break;
                            }
                        // These tube types recompute the weight, colour and specular from the
                        // type, replacing the typed colour and specular. The custom tube types are
                        // not listed here, so they keep the weight computed in the group check
                        // above.
                        case DiyMaterialType.diyTubeMaterial1:
                        case DiyMaterialType.diyTubeMaterial2:
                        case DiyMaterialType.diyTubeMaterial3:
                        case DiyMaterialType.diyTubeMaterial4:
                            {
                                float density = _2xUtility.GetDiyTubeMaterialDensity(newInfo.Type);
                                newInfo.Weight = _2xUtility.GetWeightDiyTubeMaterial(density, newInfo.Thickness, newInfo.Size);
                                newInfo.Color = _2xUtility.GetDiyTubeMaterialColor(newInfo);
                                newInfo.Speculer = _2xUtility.GetDiyTubeMaterialSpecular(newInfo);
                                break;
                            }
                    }
                    // The new entry is appended, so its index is Count − 1. The list item created
                    // next stores that index.
                    m_DiyMaterialList.Add(newInfo);

                    // The new item joins the same panel as the selected source item. It is
                    // registered for the DIY material context menu, then shown through
                    // StandardDiyMetarialListItemView before AddDataSet_DIY records the entry.
                    ModelListItem_DiyMat custom_treeViewItem =
                        CreateDiyMaterialListItem(newInfo, m_DiyMaterialList.Count - 1, true);
                    wrap.Children.Add(custom_treeViewItem);
                    SetStandardMenuItem_ModelList(ModelType.eModelTypeDiyMaterial, null, custom_treeViewItem);

                    m_StandardEdited = true;
                    StandardDiyMetarialListItemView(custom_treeViewItem);
                    AddDataSet_DIY(newInfo);
                }
            }
        }

        /// <summary>
        /// Maps a DIY material type to the image name used for its custom variant. Steel and
        /// aluminium types of the same shape share an image, all tube types share one, and any type
        /// not listed returns an empty string.
        /// </summary>
        public static string GetCustomDiyImage(DiyMaterialInfo info)
        {
            string imageName = "";
            switch (info.Type)
            {
                case DiyMaterialType.diyMatTypeWireMesh1:
                    imageName = "diyMatWireMesh5";
                    break;
                case DiyMaterialType.diyMatTypeWireMesh2:
                    imageName = "diyMatWireMesh6";
                    break;
                case DiyMaterialType.diyMatTypeWireMesh3:
                    imageName = "diyMatWireMesh7";
                    break;
                case DiyMaterialType.diyMatTypeWaveBoard1:
                    imageName = "diyMatWaveBoard6";
                    break;
                case DiyMaterialType.diyMatTypeWaveBoard2:
                    imageName = "diyMatWaveBoard7";
                    break;
                case DiyMaterialType.diyMatTypeSteelMaterial1:
                case DiyMaterialType.diyMatTypeAlumiMaterial1:
                    imageName = "diyMatAlumiAngle5";
                    break;
                case DiyMaterialType.diyMatTypeSteelMaterial2:
                case DiyMaterialType.diyMatTypeAlumiMaterial2:
                    imageName = "diyMatSteelFlatbar5";
                    break;
                case DiyMaterialType.diyMatTypeSteelMaterial3:
                case DiyMaterialType.diyMatTypeAlumiMaterial3:
                    imageName = "diyMatAlumiPipe5";
                    break;
                case DiyMaterialType.diyMatTypeAlumiMaterial4:
                    imageName = "diyMatAlumiChannel5";
                    break;
                case DiyMaterialType.diyMatTypeSteelMaterial5:
                    imageName = "diyMathSteel5";
                    break;
                case DiyMaterialType.diyMatTypeSteelMaterial6:
                    imageName = "diyMatChannel_c4";
                    break;
                case DiyMaterialType.diyMatTypeSteelMaterial7:
                    imageName = "diyMattSteel5";
                    break;
                case DiyMaterialType.diyTubeMaterial1:
                case DiyMaterialType.diyTubeMaterial2:
                case DiyMaterialType.diyTubeMaterial3:
                case DiyMaterialType.diyTubeMaterial4:
                case DiyMaterialType.diyTubeMaterialCustom1:
                case DiyMaterialType.diyTubeMaterialCustom2:
                case DiyMaterialType.diyTubeMaterialCustom3:
                case DiyMaterialType.diyTubeMaterialCustom4:
                    imageName = "diyTubeMaterialCustom1";
                    break;
            }
            return imageName;
        }

        /// <summary>規格編集画面 タイプ変更イベント</summary>
        private void StdEditWnd_StandardTypeChanged(object sender, EventArgs e)
        {
            // Nothing happens unless the sender is a StandardEditWindow and a preview object
            // exists. The preview takes its texture and diffuse colour from a copy of the dialog's
            // current Standard.
            StandardEditWindow standardEdit = sender as StandardEditWindow;
            if (standardEdit != null)
            {
                if (m_AddPreModel.Count > 0)
                {
                    _2xStandard std = new _2xStandard(standardEdit.Standard);
                    m_AddPreModel[0].ObjectTextureID = std.TextureNo;
                    m_AddPreModel[0].TextureID = std.TextureNo;
                    m_AddPreModel[0].Diffuse = std.Diffuse;
                }
            }
        }

        /// <summary>規格編集画面 テキスト変更イベント</summary>
        private void StdEditWnd_StandardTextNumChanged(object sender, EventArgs e)
        {
            // This handler reuses the size check from the add handler but ignores price and
            // weight. Only the preview's size changes.
            var standardEdit = sender as StandardEditWindow;
            if (standardEdit != null)
            {
                Vector3 size = new Vector3(0.1f, 0.1f, 0.1f);
                float unitPrice = 0;
                float weight = 0;
                string msg = "";
                // On a false return, non-positive dimensions fall back to 0.1. On a true return,
                // the preview takes whatever size the check wrote back.
                if (!standardEdit.CheckStandardPropertyInput(ref size, ref unitPrice, ref weight, ref msg, false))
                {
                    if (size.X <= 0) { size.X = 0.1f; }
                    if (size.Y <= 0) { size.Y = 0.1f; }
                    if (size.Z <= 0) { size.Z = 0.1f; }
                    
                }
                // The handler assumes m_AddPreModel already holds a preview object in slot 0.
                m_AddPreModel[0].Size = size;
            }
        }

        /// <summary>規格編集画面 材質変更イベント</summary>
        private void StdEditWnd_StandardMaterialChanged(object sender, EventArgs e)
        {
            // Only the diffuse colour of the preview is updated. Texture and size are left to the
            // other handlers.
            var standardEdit = sender as StandardEditWindow;
            if (standardEdit != null)
            {
                _2xStandard std = new _2xStandard(standardEdit.Standard);
                m_AddPreModel[0].Diffuse = std.Diffuse;
            }
        }

        private void SrdEditWnd_DiyMatCustom_MaterialChanged(object sender, EventArgs e)
        {
            // The selected DIY list item identifies the catalog entry to rebuild from. The handler
            // does nothing without a sender dialog or a selected item.
            var standardEdit = sender as StandardEditWindow;
            WrapPanel wrap = new WrapPanel();
            ModelListItem_DiyMat item = (ModelListItem_DiyMat)(GetSelectedListItem(spanelDiyMaterialList, ref wrap, ModelListItemType.eTypeDiyMat));

            if (standardEdit == null) return;
            if (item == null) return;
            // A copy is edited, so changing the material in the dialog never alters
            // m_DiyMaterialList.
            DiyMaterialInfo info = new DiyMaterialInfo(m_DiyMaterialList[item.DiyMatInfoIndex]);

            var color = standardEdit.DiyMatColor;
            var opacity = standardEdit.DiyMatOpacity;
            var specular = standardEdit.DiyMatSpecular;

            // The preview's current diffuse is used as a base, and all four channels are replaced
            // with the same colour and alpha conversion as the add handler.
            Color4 diff = m_AddPreModel[0].Diffuse;
            diff.R = (float)(color.R / 255.0);
            diff.G = (float)(color.G / 255.0);
            diff.B = (float)(color.B / 255.0);
            diff.A = (float)(1.0f - (float)(opacity) * 0.01);
            // Only wave board and wire mesh take the picked colour. Other types keep their catalog
            // colour, although the specular below applies to every type.
            switch (info.Type)
            {
                case DiyMaterialType.diyMatTypeWaveBoard1:
                case DiyMaterialType.diyMatTypeWaveBoard2:
                case DiyMaterialType.diyMatTypeWireMesh1:
                case DiyMaterialType.diyMatTypeWireMesh2:
                case DiyMaterialType.diyMatTypeWireMesh3:
                    info.Color = diff;
                    break;
                default:
                    break;
            }
            info.Speculer = (float)(specular * 0.01);

            // The preview is rebuilt with the model class for the type, constructed from the
            // current preview object.
            _2xObject custom = null;
            switch (info.Type)
            {
                case DiyMaterialType.diyMatTypeWireMesh1:
                case DiyMaterialType.diyMatTypeWireMesh2:
                case DiyMaterialType.diyMatTypeWireMesh3:
                    custom = new _2xWireMesh(m_AddPreModel[0], info);
                    break;
                default:
                    custom = new _2xDiyMaterial(m_AddPreModel[0], info);
                    break;
            }
            // The old preview releases its GL resources only after the replacement has been built
            // from it, then the replacement takes slot 0.
            if (m_AddPreModel.Count > 0) m_AddPreModel[0]?.FinalizeGL();
            m_AddPreModel[0] = custom;
        }

        private void StdEditWnd_DiyMatCustom_TextChanged(object sender, EventArgs e)
        {
            // Recomputes the preview geometry and weight as dimensions are typed. Inputs are read
            // in millimetres, checked, scaled to metres, and applied to a copy of the selected
            // catalog entry.
            float height = 0;
            float width = 0;
            float thickness = 0;
            float length = 0;
            float wirePitch = 0;

            StandardEditWindow standardEdit = sender as StandardEditWindow;
            WrapPanel wrap = new WrapPanel();
            ModelListItem_DiyMat item = (ModelListItem_DiyMat)(GetSelectedListItem(spanelDiyMaterialList, ref wrap, ModelListItemType.eTypeDiyMat));
            if (item == null) return;

            if (standardEdit == null) return;
            // The copy is rebuilt from the catalog entry on every change, so ratios such as the
            // wave-board weight scaling below always start from the original catalog size and
            // weight.
            DiyMaterialInfo info = new DiyMaterialInfo(m_DiyMaterialList[item.DiyMatInfoIndex]);
            length = standardEdit.DiyMatLength;
            width = standardEdit.DiyMatWidth;
            // The wire size doubles as the thickness for wire mesh, with height 2 × size. Wave
            // boards take both values from the catalog Y size, and all other types read thickness
            // and height from the dialog.
            switch (info.Type)
            {
                case DiyMaterialType.diyMatTypeWireMesh1:
                case DiyMaterialType.diyMatTypeWireMesh2:
                case DiyMaterialType.diyMatTypeWireMesh3:
                    thickness = standardEdit.DiyMatWireSize;
                    height = thickness * 2f;
                    break;
                case DiyMaterialType.diyMatTypeWaveBoard1:
                case DiyMaterialType.diyMatTypeWaveBoard2:
                    thickness = info.Size.Y * 1000;
                    height = thickness;
                    break;
                default:
                    thickness = standardEdit.DiyMatTickness;
                    height = standardEdit.DiyMatHeight;
                    break;
            }

            // For wire mesh, an invalid pitch makes the handler return early and leaves the
            // preview as it was.
            wirePitch = standardEdit.DiyMatWirePitch;
            switch (info.Type)
            {
                case DiyMaterialType.diyMatTypeWireMesh1:
                case DiyMaterialType.diyMatTypeWireMesh2:
                case DiyMaterialType.diyMatTypeWireMesh3:
                    {
                        // The pitch must exceed the wire size for every mesh type.
                        if (thickness >= wirePitch)
                        {
                            return;
                        }
                        switch (info.Type)
                        {
                            case DiyMaterialType.diyMatTypeWireMesh1:
                                // Mesh types 1 and 3 also require the pitch to be more than twice
                                // the wire size. Example: a 2 mm wire with a 4 mm pitch is
                                // rejected, and a 5 mm pitch is accepted.
                                if (wirePitch / thickness <= 2f)
                                {
                                    return;
                                }
                                break;
                            case DiyMaterialType.diyMatTypeWireMesh2:
                                if (wirePitch <= thickness)
                                {
                                    return;
                                }
                                break;
                            case DiyMaterialType.diyMatTypeWireMesh3:
                                if (wirePitch / thickness <= 2f)
                                {
                                    return;
                                }
                                break;
                            default:
                                break;
                        }
                    }
                    break;
                default:
                    break;
            }

            // All values are converted to metres before being stored in the copy.
            width *= 0.001f;
            height *= 0.001f;
            length *= 0.001f;
            thickness *= 0.001f;
            wirePitch *= 0.001f;
            switch (info.Type)
            {
                case DiyMaterialType.diyMatTypeWaveBoard1:
                case DiyMaterialType.diyMatTypeWaveBoard2:
                    {
                        // The catalog weight is scaled by the area ratio. Example: a 0.9 × 1.8 m
                        // board of weight 5 resized to 0.45 × 1.8 m gives 5 × 0.45 × 1.8 / 0.9 /
                        // 1.8 = 2.5. This weight is written back to the dialog so its weight field
                        // follows the size.
                        float weight = (width * length * info.Weight) / info.Size.X / info.Size.Z;
                        standardEdit.DiyMatWeight = weight;
                        info.Size = new Vector3(width, info.Size.Y, length);
                        info.Weight = weight;
                        break;
                    }
                case DiyMaterialType.diyMatTypeWireMesh1:
                    {
                        // Wire mesh also scales weight by area, but it replaces the height, pitch
                        // and thickness from the inputs rather than keeping the catalog Y size.
                        float weight = (width * length * info.Weight) / info.Size.X / info.Size.Z;
                        standardEdit.DiyMatWeight = weight;
                        info.Weight = weight;
                        info.Size = new Vector3(width, thickness * 2f, length);
                        info.Pitch = wirePitch;
                        info.Thickness = thickness;
                        break;
                    }
                case DiyMaterialType.diyMatTypeWireMesh2:
                    {
                        float weight = (width * length * info.Weight) / info.Size.X / info.Size.Z;
                        standardEdit.DiyMatWeight = weight;
                        info.Weight = weight;
                        info.Size = new Vector3(width, thickness * 2f, length);
                        info.Pitch = wirePitch;
                        info.Thickness = thickness;
                        break;
                    }
                case DiyMaterialType.diyMatTypeWireMesh3:
                    {
                        float weight = (width * length * info.Weight) / info.Size.X / info.Size.Z;
                        standardEdit.DiyMatWeight = weight;
                        info.Weight = weight;
                        info.Size = new Vector3(width, thickness * 2f, length);
                        info.Pitch = wirePitch;
                        info.Thickness = thickness;
                        break;
                    }
                default:
                    {
                        // For flat bars the height is forced to the thickness, so the stored size
                        // has a zero-free Y equal to the bar thickness.
                        if (info.Type == DiyMaterialType.diyMatTypeSteelMaterial2 ||
                             info.Type == DiyMaterialType.diyMatTypeAlumiMaterial2)
                        {
                            height = thickness;
                        }

                        info.Thickness = thickness;
                        info.Size = new Vector3(width, height, length);
                        // Each profile case sets its own factor (7.8 for steel, 2.7 for aluminium)
                        // before multiplying by the cm³ volume, using the same section formulas as
                        // the add handler.
                        switch (info.Type)
                        {
                            case DiyMaterialType.diyMatTypeSteelMaterial1:
                                {
                                    info.Weight = 7.8f;
                                    info.Weight *= ((height * thickness * 10000 +
                                        width * thickness * 10000 -
                                        thickness * thickness * 10000) * length * 100);
                                    break;
                                }
                            case DiyMaterialType.diyMatTypeSteelMaterial2:
                                {
                                    info.Weight = 7.8f;
                                    info.Weight *= (width * thickness * 10000) * length * 100;
                                    break;
                                }
                            case DiyMaterialType.diyMatTypeSteelMaterial3:
                                {
                                    info.Weight = 7.8f;
                                    info.Weight *= ((height * thickness * 20000 +
                                         width * thickness * 20000 -
                                         thickness * thickness * 40000) * length * 100);
                                    break;
                                }
                            case DiyMaterialType.diyMatTypeSteelMaterial5:
                                {
                                    info.Weight = 7.8f;
                                    info.Weight *= ((height * thickness * 20000 +
                                        width * thickness * 10000 -
                                        thickness * thickness * 20000) * length * 100);
                                    break;
                                }
                            case DiyMaterialType.diyMatTypeSteelMaterial6:
                                {
                                    info.Weight = 7.8f;
                                    info.Weight *= ((height * thickness * 20000 +
                                        width * thickness * 10000 -
                                        thickness * thickness * 20000) * length * 100);
                                    break;
                                }
                            case DiyMaterialType.diyMatTypeSteelMaterial7:
                                {
                                    info.Weight = 7.8f;
                                    info.Weight *= ((height * thickness * 20000 +
                                        width * thickness * 10000 -
                                        thickness * thickness * 20000) * length * 100);
                                    break;
                                }
                            case DiyMaterialType.diyMatTypeAlumiMaterial1:
                                {
                                    info.Weight = 2.7f;
                                    info.Weight *= ((height * thickness * 10000 +
                                        width * thickness * 10000 - thickness * thickness * 10000) * length * 100);
                                    break;
                                }
                            case DiyMaterialType.diyMatTypeAlumiMaterial2:
                                {
                                    info.Weight = 2.7f;
                                    info.Weight *= (width * thickness * 10000) * length * 100;
                                    break;
                                }
                            case DiyMaterialType.diyMatTypeAlumiMaterial3:
                                {
                                    info.Weight = 2.7f;
                                    info.Weight *= ((height * thickness * 20000 +
                                         width * thickness * 20000 -
                                         thickness * thickness * 40000) * length * 100);
                                    break;
                                }
                            case DiyMaterialType.diyMatTypeAlumiMaterial4:
                                {
                                    info.Weight = 2.7f;
                                    info.Weight *= ((height * thickness * 20000 +
                                        width * thickness * 10000 -
                                        thickness * thickness * 20000) * length * 100);
                                    break;
                                }
                            // Here the custom tube types are included too, so the preview weight
                            // for them comes from the type's density.
                            case DiyMaterialType.diyTubeMaterial1:
                            case DiyMaterialType.diyTubeMaterial2:
                            case DiyMaterialType.diyTubeMaterial3:
                            case DiyMaterialType.diyTubeMaterial4:
                            case DiyMaterialType.diyTubeMaterialCustom1:
                            case DiyMaterialType.diyTubeMaterialCustom2:
                            case DiyMaterialType.diyTubeMaterialCustom3:
                            case DiyMaterialType.diyTubeMaterialCustom4:
                                {
                                    float density = _2xUtility.GetDiyTubeMaterialDensity(info.Type);
                                    info.Weight = _2xUtility.GetWeightDiyTubeMaterial(density, info.Thickness, info.Size);
                                    break;
                                }
                        }
                        break;
                    }
            }

            // Wire-mesh types are rebuilt as _2xWireMesh and all others as _2xDiyMaterial, from
            // the current preview, which is then finalized and replaced.
            _2xObject custom = null;
            switch (info.Type)
            {
                case DiyMaterialType.diyMatTypeWireMesh1:
                case DiyMaterialType.diyMatTypeWireMesh2:
                case DiyMaterialType.diyMatTypeWireMesh3:
                    custom = new _2xWireMesh(m_AddPreModel[0], info);
                    break;
                default:
                    custom = new _2xDiyMaterial(m_AddPreModel[0], info);
                    break;
            }
            if (m_AddPreModel.Count > 0) m_AddPreModel[0]?.FinalizeGL();
            m_AddPreModel[0] = custom;
        }

        /// <summary>規格編集画面 OKボタン処理</summary>
        private void StdEditWnd_OKButtonClicked(object sender, EventArgs e)
        {
            // EventResult starts as true and is set to false only when the typed name already
            // appears as the header of a top-level tree item. The StandardEditWindow is then given
            // back that result.
            TreeView tree = GetSelectedTreeView();
            StandardEditWindow standardEdit = sender as StandardEditWindow;
            standardEdit.EventResult = true;
            if (tree != null && standardEdit != null)
            {
                string name = standardEdit.textStandardTypeName.Text.Trim();
                string msg = "";

                // Only the top-level items of the tree are compared, by exact match of the header
                // text against the trimmed name.
                foreach (TreeViewItem item in tree.Items)
                {
                    if (item.Header.ToString() == standardEdit.textStandardTypeName.Text.Trim())
                    {
                        msg = string.Format(Properties.Resources.MainWindowStandardmsgRegistered, name);
                        CustomMessageBox.Show(standardEdit, msg, Properties.Resources.mainmsgTtlConf,
                            MessageBoxButton.OK, MessageBoxImage.Warning);
                        standardEdit.EventResult = false;
                        return;
                    }
                }
            }
        }

        /// <summary>規格編集画面 OK/閉じるボタン処理</summary>
        private void StdEditWnd_ValueChanged_OKButtonClicked(object sender, EventArgs e)
        {
            // This OK handler edits an existing group rather than adding one. It checks for a
            // duplicate only when the name differs from the selected item's header, so keeping the
            // same name is always allowed.
            TreeView tree = GetSelectedTreeView();
            StandardEditWindow standardEdit = sender as StandardEditWindow;
            standardEdit.EventResult = true;
            if (tree != null && standardEdit != null)
            {
                string name = standardEdit.textStandardTypeName.Text.Trim();
                string msg = "";
                bool duplication = false;
                TreeViewItem treeItemSelect = (TreeViewItem)tree.SelectedItem;
                if (treeItemSelect.Header.ToString() != name)
                {
                    foreach (TreeViewItem item in tree.Items)
                    {
                        if (item.Header.ToString() == name)
                        {
                            msg = string.Format(Properties.Resources.MainWindowStandardmsgRegistered, name);
                            CustomMessageBox.Show(standardEdit, msg, Properties.Resources.mainmsgTtlConf,
                                MessageBoxButton.OK, MessageBoxImage.Warning);
                            duplication = true;

                            standardEdit.EventResult = false;
                            break;
                        }
                    }
                }

                // On a duplicate, a warning is shown, EventResult is set to false, and nothing is
                // changed.
                if (duplication == false)
                {
                    _2xStandard std = new _2xStandard(standardEdit.Standard);

                    // The group's header is styled from the standard of its first child. An empty
                    // group uses a fresh copy of the dialog's Standard.
                    _2xStandard item_std = new _2xStandard();
                    if (treeItemSelect.Items.Count > 0)
                    {
                        // This is the first child's own Tag object, not a copy, so the rename and
                        // brand set next also change that child's standard.
                        item_std = (treeItemSelect.Items[0] as TreeViewItem).Tag as _2xStandard;
                    }
                    else
                    {
                        item_std = new _2xStandard(standardEdit.Standard);
                    }
                    item_std.Text = name;
                    item_std.BrandName = standardEdit.BrandName;
                    // The selected item is restyled as a group header, while the children below
                    // are restyled as standards.
                    SetStandardTreeViewItemStyle(treeItemSelect, item_std, true);

                    // Every child takes the texture and diffuse colour from the dialog. Their
                    // sizes and other values are kept.
                    for (int i = 0; i < treeItemSelect.Items.Count; i++)
                    {
                        TreeViewItem item = (TreeViewItem)treeItemSelect.Items[i];
                        item_std = item.Tag as _2xStandard;
                        item_std.TextureNo = std.TextureNo;
                        item_std.Diffuse = std.Diffuse;

                        SetStandardTreeViewItemStyle(item, item_std, false);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Adds a standard without closing the dialog, using the same defaulting and placement as
        /// the add handler but without calling AddDataSet_Standard.
        /// </summary>
        private void StdEditWnd_OKContinueButttonClicked(object sender, EventArgs e)
        {
            TreeView tree = GetSelectedTreeView();
            StandardEditWindow standardEdit = sender as StandardEditWindow;
            if (tree != null && standardEdit != null)
            {
                // With no selected item, the Parent access below fails. Here the selection can
                // already be a previously continued child, in which case the new item is added to
                // that child's parent.
                TreeViewItem treeViewItemSelected = (TreeViewItem)tree.SelectedItem;
                _2xStandard std = new _2xStandard(standardEdit.Standard);
                Vector3 size = new Vector3(0.1f, 0.1f, 0.1f);
                float unitPrice = 0;
                float weight = 0;
                string msg = "";
                // The same fallback applies here as in the add handler: 0.1 for non-positive sizes
                // and 100 for a non-positive price or weight. The specific gravity uses a box
                // volume up to eModelTypePlyWood and a round bar above it.
                if (!standardEdit.CheckStandardPropertyInput(ref size, ref unitPrice, ref weight, ref msg, false))
                {
                    if (size.X <= 0) { size.X = 0.1f; }
                    if (size.Y <= 0) { size.Y = 0.1f; }
                    if (size.Z <= 0) { size.Z = 0.1f; }

                    if (unitPrice <= 0) { unitPrice = 100.0f; }
                    if (weight <= 0) { weight = 100.0f; }

                    std.Size = size;
                    std.UnitPrice = unitPrice;

                    if (std.Type <= ModelType.eModelTypePlyWood)
                    {
                        std.SpecificGravity = weight / (size.X * size.Y * size.Z * 1000000);
                    }
                    else
                    {
                        std.SpecificGravity = (float)(weight / (Math.Pow(size.Y / 2, 2) * Math.PI * size.Z * 1000000));
                    }
                }

                TreeViewItem std_treeViewItem = new TreeViewItem();
                SetStandardTreeViewItemStyle(std_treeViewItem, std, false);
                std_treeViewItem.MouseDoubleClick += StandardItem_MouseDoubleClick;

                // Top-level selections receive the new item as a child, and an empty top-level
                // item takes the standard as its Tag. Child selections get a sibling.
                if (treeViewItemSelected.Parent is TreeViewItem == false)
                {
                    if (treeViewItemSelected.Items.Count == 0)
                    {
                        treeViewItemSelected.Tag = std;
                    }
                    treeViewItemSelected.Items.Add(std_treeViewItem);
                }
                else
                {
                    TreeViewItem parent = treeViewItemSelected.Parent as TreeViewItem;
                    if (parent != null)
                    {
                        parent.Items.Add(std_treeViewItem);
                    }
                }
                // The new item is selected, so the next continue or the final add in
                // buttonStdEditStdAdd_Click places its standard next to this one.
                std_treeViewItem.IsSelected = true;
                std_treeViewItem.BringIntoView();
                m_StandardEdited = true;
                m_Standard = std_treeViewItem.Tag as _2xStandard;
                SetPreviewModel();
            }
        }
    }
}
