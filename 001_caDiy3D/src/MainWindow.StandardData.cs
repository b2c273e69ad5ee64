/*
 * Decides whether a DIY material came from the bundled material table or was made by the user, and
 * formats the names, size lines, colours and list groups used for DIY materials. Preset status is
 * always judged by the pair of material type and image name, never by the display name, and the
 * lookup set for it is built once and reused. Also loads the bundled standard data that sits next
 * to the executable, matches bundled parts by their mesh file, gathers the rows ticked in the
 * export window and picks an export path. Builds nested sub-parts from the parent part's genre
 * folder and wires the part colour switcher to the placement preview.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using OpenTK;
using OpenTK.Graphics;

namespace caDiy3D
{
    public partial class MainWindow : MahApps.Metro.Controls.MetroWindow
    {
        #region 自由材料（DIY材）
        // 付属の材料表の種類と画像名（言語によらない）
        private static HashSet<string> s_PresetDiyMaterialKeys;

        /// <summary>
        /// ユーザーが作った材料か：付属の材料表に同じ種類・画像名のものが無い。
        /// 作った材料は元の材料の種類のまま、画像名だけ作った材料用になる（GetCustomDiyImage、CSV取込）。
        /// </summary>
        public static bool IsCustomDIYMaterial(DiyMaterialInfo info)
        {
            // The set is built on the first call and kept for every later call, since the field is
            // static and is never reset.
            if (s_PresetDiyMaterialKeys == null)
            {
                List<DiyMaterialInfo> table = new List<DiyMaterialInfo>();
                DiyMaterialTable.SetMaterialTable(ref table);
                // The key joins type and image name with a tab, so two materials match only when
                // both parts are equal.
                s_PresetDiyMaterialKeys = new HashSet<string>(table.Select(item => item.Type + "\t" + item.ImageName));
            }
            return !s_PresetDiyMaterialKeys.Contains(info.Type + "\t" + info.ImageName);
        }

        /// <summary>
        /// 付属の材料表にある材料か（カスタム材料以外）
        /// </summary>
        private bool IsPresetDiyMaterial(DiyMaterialInfo info)
        {
            return !IsCustomDIYMaterial(info);
        }

        /// <summary>
        /// 付属の材料として同じものか。表示名は言語で変わるので、画像名と種類で比べる。
        /// </summary>
        private bool IsEqualPresetDiyMaterial(DiyMaterialInfo info1, DiyMaterialInfo info2)
        {
            return info1.Type == info2.Type && info1.ImageName == info2.ImageName;
        }

        /// <summary>
        /// 付属の材料（preset が true）またはカスタム材料（false）だけを取り出す
        /// </summary>
        private List<DiyMaterialInfo> GetDIYMaterialList(List<DiyMaterialInfo> list, bool preset)
        {
            // With preset set to true only bundled materials are kept; with false only user-made
            // ones are kept.
            return list.Where(info => IsPresetDiyMaterial(info) == preset).ToList();
        }

        /// <summary>
        /// 規格セットのファイルに同じ付属材料があればその表示設定。無ければ表示しない。
        /// </summary>
        private bool IsItemVisible(DiyMaterialInfo info, List<DiyMaterialInfo> fileData)
        {
            // Only the first entry with the same type and image name counts, and its display name
            // is ignored.
            DiyMaterialInfo found = fileData.FirstOrDefault(item => IsEqualPresetDiyMaterial(info, item));
            return found != null && found.ItemVisibled;
        }

        /// <summary>
        /// 材料名：名前の下の行に寸法を付ける（寸法は mm）
        /// </summary>
        private string GetDiyMaterialName(DiyMaterialInfo info, string name, float width, float length, float thickness, float pitch)
        {
            // The name stays on the first line and the size goes on the second; callers that need
            // a single line replace the newline with a space.
            return name + "\n" + GetDiyMaterialSizeInfo(info.Type, width, length, thickness, pitch);
        }

        /// <summary>
        /// 材料名の寸法の行（値は mm）。付属の材料表と同じ書き方：金網は線径と目、波板は幅と長さ、
        /// パイプは外径と肉厚、ほかは幅と肉厚。
        /// </summary>
        public static string GetDiyMaterialSizeInfo(DiyMaterialType type, float width, float length, float thickness, float pitch)
        {
            App app = Application.Current as App;
            // Only the Japanese culture gets the "厚" suffix, and a missing App instance falls back
            // to the "t:" form. For example, a thickness of 1.5 gives "1.5mm厚" or "t:1.5mm".
            bool japanese = app != null && app.curCulture.Equals(CultureResources.JapanCulture);
            string thick = japanese ? string.Format("{0:0.##}mm厚", thickness) : string.Format("t:{0:0.##}mm", thickness);
            switch (type)
            {
                case DiyMaterialType.diyMatTypeWireMesh1:
                case DiyMaterialType.diyMatTypeWireMesh2:
                case DiyMaterialType.diyMatTypeWireMesh3:
                    // For wire mesh, the thickness is shown as the wire diameter and the pitch as
                    // the mesh size. The 0.## format drops trailing zeros, so 2.0 and 25.0 give
                    // "Φ2mm 25mm Mesh".
                    return string.Format("Φ{0:0.##}mm {1:0.##}mm Mesh", thickness, pitch);
                case DiyMaterialType.diyMatTypeWaveBoard1:
                case DiyMaterialType.diyMatTypeWaveBoard2:
                case DiyMaterialType.diyMatTypeWaveBoard3:
                    // Wave board lines show only width and length, with no thickness.
                    return string.Format("{0:0.##}mm {1:0.##}mm", width, length);
            }
            // Both the bundled tube types and the custom tube types show the width as an outer
            // diameter. For example, width 38 and thickness 1.5 in a non-Japanese culture give
            // "Φ38mm t:1.5mm".
            if ((type >= DiyMaterialType.diyTubeMaterial1 && type <= DiyMaterialType.diyTubeMaterial4)
                || (type >= DiyMaterialType.diyTubeMaterialCustom1 && type <= DiyMaterialType.diyTubeMaterialCustom4))
            {
                return string.Format("Φ{0:0.##}mm ", width) + thick;
            }
            return string.Format("{0:0.##}mm ", width) + thick;
        }

        /// <summary>
        /// 選んだ色になるのは波板と金網だけ（編集画面で色を選べる種類。プレビューと同じ）。ほかは元の色のまま
        /// </summary>
        private Color4 DiyCustomColor(DiyMaterialInfo info, Color4 color)
        {
            switch (info.Type)
            {
                case DiyMaterialType.diyMatTypeWaveBoard1:
                case DiyMaterialType.diyMatTypeWaveBoard2:
                case DiyMaterialType.diyMatTypeWireMesh1:
                case DiyMaterialType.diyMatTypeWireMesh2:
                case DiyMaterialType.diyMatTypeWireMesh3:
                    // For these types the colour passed in wins; every other type keeps the colour
                    // stored in its material entry.
                    return color;
            }
            return info.Color;
        }

        /// <summary>
        /// カスタム材料を入れる一覧のグループ名：元になった付属材料（C系は 18、パイプは 15 前の種類）のグループ
        /// </summary>
        private string DiyMaterialGroupNameFromType(DiyMaterialInfo info)
        {
            DiyMaterialType baseType = info.Type;
            if (info.Type >= DiyMaterialType.diyMatTypeSteelMaterialC1 && info.Type <= DiyMaterialType.diyMatTypeSteelMaterialC7)
            {
                // Moves back 18 places in the enum order. C1 maps to the enum value 18 positions
                // before it, and the preset with that value supplies the group name.
                baseType = info.Type - 18;
            }
            else if (info.Type >= DiyMaterialType.diyTubeMaterialCustom1 && info.Type <= DiyMaterialType.diyTubeMaterialCustom4)
            {
                baseType = info.Type - 15;
            }
            // Only bundled entries are searched, so a custom material is never grouped under
            // another custom material. If no match is found, the material's own group is used.
            DiyMaterialInfo preset = m_DiyMaterialList.FirstOrDefault(item => item.Type == baseType && !IsCustomDIYMaterial(item));
            return (preset != null) ? preset.Group : info.Group;
        }
        #endregion

        #region 規格・付属データ
        /// <summary>
        /// 付属の規格データ（アプリのフォルダの規格ファイル）を読み込む。読めなければ空のまま。
        /// </summary>
        private void LoadPresetData()
        {
            // A new manager replaces any earlier one, so calling this again reloads the data from
            // scratch.
            m_PresetDataManager = new _2xStandardManager();
            string exePath = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
            m_PresetDataManager.LoadFile(Path.Combine(exePath, _2xStandardManager.STANDARD_SAVE_FILE_V6));
        }

        /// <summary>
        /// 付属パーツとして同じものか（メッシュファイルで比べる：ジャンルのフォルダと名前）
        /// </summary>
        private bool IsEqualPresetParts(_2xStandardInportModel parts1, _2xStandardInportModel parts2)
        {
            // Case is ignored, and only the last folder name and the file name without extension
            // are compared. This means parts stored under different roots or with different
            // extensions still match.
            return string.Equals(PresetMeshKey(parts1.ImagePath), PresetMeshKey(parts2.ImagePath), StringComparison.OrdinalIgnoreCase);
        }

        private static string PresetMeshKey(string imagePath)
        {
            // An empty or null path gives an empty key, so two parts that both lack a path compare
            // as equal.
            if (string.IsNullOrEmpty(imagePath))
            {
                return "";
            }
            // For example, "Parts\Chair\seat.dmesh" gives "Chair\seat".
            return Path.Combine(Path.GetFileName(Path.GetDirectoryName(imagePath)), Path.GetFileNameWithoutExtension(imagePath));
        }

        /// <summary>
        /// 新しく見つかった付属パーツを表示するか：スターターセット（ID 100）のときだけ
        /// </summary>
        private bool IsPresetStandardNeedDisplay()
        {
            return m_StandardManager.FileSetID == 100;
        }

        /// <summary>
        /// 新しく表示した付属パーツを規格セットに残すため、セットを変更ありにする
        /// </summary>
        private void UpdateNewlyAddedPresetData()
        {
            _2xStandardSetData selectedSet = GetSelectedStandardSet();
            if (selectedSet != null)
            {
                // Both the selected set's flag and the window-level flag are set, so the change is
                // kept whether the set or the whole standard data is saved. With no selected set,
                // only the window-level flag changes.
                selectedSet.IsEdited = true;
            }
            m_StandardEdited = true;
        }

        /// <summary>
        /// 規格の種類に対応する木ビューと、規格データのリスト
        /// </summary>
        private TreeView GetStdTreeViewInfo(StandardType type, _2xStandardManager manager, ref List<_2xStandard> list)
        {
            switch (type)
            {
                case StandardType.eStandardTypeLumber:
                    list = manager.ListLumber;
                    return treeView_Lumber;
                case StandardType.eStandardTypePineBoard:
                    list = manager.ListPineBoard;
                    return treeView_PineBoard;
                case StandardType.eStandardTypePlywood:
                    list = manager.ListPlywood;
                    return treeView_Plywood;
                case StandardType.eStandardTypeCylinder:
                    list = manager.ListCylinder;
                    return treeView_Cylinder;
                case StandardType.eStandardTypeRoundBoard:
                    list = manager.ListRoundBoard;
                    return treeView_RoundBoard;
                default:
                    list = null;
                    return null;
            }
        }

        /// <summary>
        /// 書き出し画面でチェックした規格の行（選択書き出し用）
        /// </summary>
        private List<caDiy3D_ExportImportStandardDataInfo.CadiyStdExportImportData> GetSelectedExportData()
        {
            List<caDiy3D_ExportImportStandardDataInfo.CadiyStdExportImportData> selected = new List<caDiy3D_ExportImportStandardDataInfo.CadiyStdExportImportData>();
            foreach (StandardType type in Enum.GetValues(typeof(StandardType)))
            {
                StandardExportTreeView view = null;
                // Standard types that have no container in the export window are skipped.
                if (!m_CadiyStdExportWindow.GetSerchContainer(type, ref view))
                {
                    continue;
                }
                // Walks exactly two levels, group nodes and then their child rows. A row counts
                // only if its check box is ticked and its Tag holds export data.
                foreach (TreeViewItem group in view.treeviewStandard.Items)
                {
                    foreach (TreeViewItem tvItem in group.Items)
                    {
                        CheckBox check = m_CadiyStdExportWindow.GetCheckBoxFromTreeViewItem(tvItem);
                        var data = tvItem.Tag as caDiy3D_ExportImportStandardDataInfo.CadiyStdExportImportData;
                        if (check != null && check.IsChecked == true && data != null)
                        {
                            selected.Add(data);
                        }
                    }
                }
            }
            return selected;
        }

        /// <summary>
        /// 書き出し先を選ぶ。初めはマイドキュメントの Standard フォルダ、名前は規格セット名。取消なら ""。
        /// </summary>
        private string SelectExportFilePath(string filter, _2xStandardSetData stdSetData)
        {
            // The folder is My Documents, then the executable's name without extension, then
            // "Standard". If it does not exist, the dialog keeps its default starting folder.
            string folder = Path.Combine(_2xUtility.MyDocumentsPath, Path.GetFileNameWithoutExtension(System.Windows.Forms.Application.ExecutablePath), "Standard");
            Microsoft.Win32.SaveFileDialog dialog = new Microsoft.Win32.SaveFileDialog();
            dialog.Filter = filter;
            if (Directory.Exists(folder))
            {
                dialog.InitialDirectory = folder;
            }
            if (stdSetData != null)
            {
                dialog.FileName = stdSetData.StandardSetName;
            }
            return (dialog.ShowDialog(this) == true) ? dialog.FileName : "";
        }
        #endregion

        #region パーツ一覧
        /// <summary>
        /// 入れ子のパーツ（SubPartsName）を一覧の同じジャンルから探し、プレビューに加える
        /// </summary>
        private void ModelListItem_SubPartsCreate(ModelListItem_Polygon item, _2xPolygon polygon, int index, WrapPanel wrap, object source)
        {
            // The sub-parts are added to the placement preview list, beside the parent preview.
            m_AddPreModel.AddRange(CreateSubParts(polygon, index, false));
        }

        /// <summary>
        /// 最近使った材料から置くときの入れ子のパーツ
        /// </summary>
        private void HistoryMatListItem_SubPartsCreate(HistoryMatListItems listItem, _2xPolygon polygon, List<_2xObject> models, int index)
        {
            // Passes onFloor as true, unlike the part-list path, so sub-parts placed from the
            // history list are positioned for floor placement.
            models.AddRange(CreateSubParts(polygon, index, true));
        }

        // 親パーツと同じジャンルのフォルダのメッシュから入れ子のパーツを作る
        private List<_2xObject> CreateSubParts(_2xPolygon parent, int index, bool onFloor)
        {
            List<_2xObject> parts = new List<_2xObject>();
            // Sub-part meshes are looked up only in the parent's own folder, as subName plus
            // ".dmesh".
            string genre = Path.GetDirectoryName(parent.ModelName);
            foreach (string subName in parent.SubPartsName)
            {
                string dmesh = Path.Combine(genre, subName + ".dmesh");
                int id = m_MeshModelMng.GenerateModel(dmesh);
                // A negative id means the mesh could not be generated; that name is skipped and
                // the rest still load.
                if (id < 0)
                {
                    continue;
                }
                MeshInfoItem mi = m_MeshModelMng.GetItem(id);
                // Meshes without snap vertices use the constructor that takes the mesh division
                // instead of snap and bounding-box vertices.
                _2xPolygon sub = (mi.SnapVertex == null) ? new _2xPolygon(dmesh, id, mi.MeshDiv) : new _2xPolygon(dmesh, id, mi.SnapVertex, mi.AABBVertex);
                sub.CommentText = subName;
                sub.ModelName = dmesh;
                sub.ListLine = mi.EdgeListID;
                sub.Size = mi.MeshAABB;
                sub.StandardSize = mi.MeshAABB;
                sub.Diffuse = mi.MeshColor;
                sub.Specular = mi.MeshSpecular;
                sub.SpecificGravity = mi.MeshWeight;
                sub.UnitPrice = mi.MeshPrice;
                sub.MakerName = mi.MakerName;
                sub.BrandName = mi.BrandName;
                sub.MakerURL = mi.MakerURL;
                sub.Remarks = mi.Remarks;
                sub.PreviewOffset = mi.Offset;
                // Texture ids are cleared, so the sub-part renders with its mesh colour only.
                sub.ObjectTextureID = 0;
                sub.TextureID = 0;
                // Layer, set id and rotation come from the parent, so the sub-part stays grouped
                // with it and turns with it. IsSubParts lets the colour switcher skip it.
                sub.Layer = parent.Layer;
                sub.SameSetID = parent.SameSetID;
                sub.IsSubParts = true;
                sub.Quaternion = parent.Quaternion;
                AdjustPreviewModelPlacement(sub, index, onFloor);
                parts.Add(sub);
            }
            return parts;
        }

        /// <summary>
        /// 色の切り替えに、パーツに記録された色を並べる（記録が無ければ空）
        /// </summary>
        private void UpdateColorInformation(ModelListItem listItem)
        {
            listItem.ModelColorSwitcher.Items.Clear();
            ModelListItem_Polygon polygonItem = listItem as ModelListItem_Polygon;
            // A default (all-zero) Color4 is treated as having no recorded colour, so the switcher
            // stays empty.
            if (polygonItem == null || polygonItem.Property == null || polygonItem.Property.Diffuse == new Color4())
            {
                return;
            }
            Color4 c = polygonItem.Property.Diffuse;
            System.Windows.Shapes.Rectangle swatch = new System.Windows.Shapes.Rectangle();
            swatch.Width = 12;
            swatch.Height = 12;
            // The swatch is drawn fully opaque from the stored RGB, and the exact Color4 is kept
            // in Tag for the selection handler.
            swatch.Fill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromScRgb(1.0f, c.R, c.G, c.B));
            swatch.Tag = c;
            listItem.ModelColorSwitcher.Items.Add(swatch);
        }

        /// <summary>
        /// 色を選んだら、そのパーツのプレビューをその色にする
        /// </summary>
        private void ModelListItem_ColorSwitcher_SelectionChanged(object sender, EventArgs e)
        {
            ModelListItem item = sender as ModelListItem;
            FrameworkElement swatch = (item == null) ? null : item.ModelColorSwitcher.SelectedItem as FrameworkElement;
            // Nothing happens unless the item is the checked one, because the preview list belongs
            // to the checked item.
            if (swatch == null || !(swatch.Tag is Color4) || !item.IsChecked)
            {
                return;
            }
            foreach (_2xObject model in m_AddPreModel)
            {
                // Sub-parts keep their own mesh colours; only the main preview parts are
                // recoloured.
                if (!model.IsSubParts)
                {
                    model.Diffuse = (Color4)swatch.Tag;
                }
            }
            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
        }

        /// <summary>
        /// オンラインパーツ画面を閉じたら、追加されたパーツを一覧とプレビューに反映する
        /// </summary>
        private void Window_OnlinePartsWindowClosed(object sender, EventArgs e)
        {
            OpenListWindow win = sender as OpenListWindow;
            if (win != null)
            {
                // Both handlers are removed, so the closed window no longer calls back into this
                // window.
                win.OnlinePartsAdded -= OpenListWindow_OnlinePartsAdded;
                win.OnlinePartsWindowClosed -= Window_OnlinePartsWindowClosed;
            }
            VisibleCollapsedTypeButtons();
            StandardPolygonListItemView(true, true);
        }
        #endregion
    }
}
