/*
 * Builds and drives the standard-library panel of the main window: the free-material and polygon
 * lists, which are made of genre Expanders each holding a WrapPanel of item controls, and the tree
 * views used by the lumber, board and cylinder tabs. A tab switch builds the matching list or tree
 * the first time its panel is empty, then shows that tab's current selection and its 3D preview.
 * Toggling edit mode re-applies item and Expander visibility through ChangeModelListView and
 * refreshes the selection display. The methods share m_SelectedTabStandardType, m_StandardManager,
 * m_Standard and m_AddPreModel. Several methods cast each Expander's Content to a StackPanel whose
 * child 0 is the item WrapPanel, the layout that SetGenreExpander creates.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using OpenTK;
using System.Windows.Media.Media3D;

namespace caDiy3D
{
    public partial class MainWindow : MahApps.Metro.Controls.MetroWindow
    {
        #region 自由材料リストアイテム作成

        //自由材料リストアイテム作成
        private ModelListItem_DiyMat CreateDiyMaterialListItem(DiyMaterialInfo info, int info_index, bool custom)
        {
            // The thumbnail is looked up as "<exe folder>\DiyMaterial\<ImageName>.png"; when that
            // file does not exist the path switches to NoImage.png in the same folder, and that
            // fallback file's existence is not checked.
            string imagePath = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + @"\DiyMaterial\" + info.ImageName + ".png";
            if (System.IO.File.Exists(imagePath) == false)
            {
                imagePath = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + @"\DiyMaterial\NoImage.png";
            }

            // The item type is eTypeDiyMat unless custom is true, in which case it is
            // eTypeDiyMatCustom; ChangeModelListView treats both types the same way in edit mode.
            ModelListItemType item_type = ModelListItemType.eTypeDiyMat;
            if (custom == false)
            {
                item_type = ModelListItemType.eTypeDiyMat;
            }
            else
            {
                item_type = ModelListItemType.eTypeDiyMatCustom;
            }

            ModelListItem_DiyMat item = new ModelListItem_DiyMat(item_type);
            item.ImagePath = imagePath;
            item.ModelName = info.Name;
            item.ToolTip = info.Name;
            item.DiyMatInfoIndex = info_index;
            // The checkbox state comes from info.ItemVisibled, and in view mode
            // ChangeModelListView shows the item only when this box is checked.
            item.checkboxVisibled.IsChecked = info.ItemVisibled;
            //アイテム表示切替チェックボックスClick
            item.CheckBoxClick += ModelListItem_CheckBoxClick;

            // Only materials whose Type has a numeric value below 20 get the mouse-down and
            // double-click handlers; other materials react only to their visibility checkbox.
            if ((int)info.Type < 20)
            {
                item.MouseDown += DiyMaterial_MouseDown;
                item.MouseDoubleClick += StandardItem_MouseDoubleClick;//編集画面に遷移させない
            }

            return item;
        }


        /// <summary>
        /// Fills spanelPolygonList once: "1.0" data gets one Expander per Mesh subfolder plus one
        /// Expander for the imported list, and other versions merge the imported list and the Mesh
        /// folders into shared genre Expanders keyed by genre name. Afterwards it updates color
        /// information and may record newly added presets.
        /// </summary>
        public void InitializeStandardPolygonList(List<_2xStandardInportModel> standard_importModel_list)
        {
            // Returning when the panel already has children makes repeated calls harmless; the
            // tab-switch handler also only calls this when the panel is empty.
            if (spanelPolygonList.Children.Count > 0) return;

            bool existNewList = false;
            // Each subdirectory of "<soft root>\Mesh" is treated as one genre, and its *.dmesh
            // files, searched at the top level only, are the models.
            string folderPolygon = System.IO.Path.Combine(_2xUtility.getSoftRootFolder(), "Mesh");
            // Starts as an empty array so both folder loops simply do nothing when the Mesh folder
            // is missing.
            string[] genreFolderList = new string[0];
            if (System.IO.Directory.Exists(folderPolygon))
            {
                genreFolderList = System.IO.Directory.GetDirectories(folderPolygon);
            }

            // Version "1.0" takes the folder-driven layout; any other version string takes the
            // merging layout below.
            if (m_StandardManager.Version == "1.0")
            {
                foreach (string genreFolder_path in genreFolderList)
                {
                    string genreFolder_name = System.IO.Path.GetFileName(genreFolder_path);
                    //expander
                    System.Windows.Controls.WrapPanel wp_model = new System.Windows.Controls.WrapPanel();
                    // SetGenreExpander does not replace wp_model; it places it at index 0 of the
                    // Expander's StackPanel, so items added to wp_model afterwards appear under
                    // this genre. The Expander is added even when no model in the folder loads.
                    System.Windows.Controls.Expander expander_Genre = SetGenreExpander(genreFolder_name, ref wp_model);

                    //item_add
                    spanelPolygonList.Children.Add(expander_Genre);

                    foreach (string polygonFile_path in System.IO.Directory.GetFiles(genreFolder_path, "*.dmesh", System.IO.SearchOption.TopDirectoryOnly))
                    {
                        string modelName = System.IO.Path.GetFileNameWithoutExtension(polygonFile_path);
                        // The thumbnail is expected beside the mesh with the same base name, for
                        // example Mesh\Tables\Desk.dmesh pairs with Mesh\Tables\Desk.png.
                        string imagePath = System.IO.Path.Combine(folderPolygon, genreFolder_name, modelName + ".png");

                        // This entry has no MeshVertex, so SetModelListItem_Polygon takes its
                        // file-based branch and checks the image and mesh files.
                        _2xStandardInportModel std = new _2xStandardInportModel();
                        std.Text = modelName;
                        std.ImagePath = imagePath;
                        ModelListItem_Polygon item = SetModelListItem_Polygon(std);
                        if (item != null)//サムネイルの読み込みが出来ない場合、nullになる
                        {
                            wp_model.Children.Add(item);
                        }
                    }
                }

                //旧バージョン分の自由材料リストの追加
                if (standard_importModel_list.Count > 0)
                {
                    // Imported models all go into one extra Expander titled from the resource
                    // string, after every folder genre.
                    System.Windows.Controls.WrapPanel wp_model = new System.Windows.Controls.WrapPanel();
                    System.Windows.Controls.Expander expander_Genre = SetGenreExpander(Properties.Resources.MainWindowStandardImportPartsModel, ref wp_model);
                    //item_add
                    spanelPolygonList.Children.Add(expander_Genre);

                    // Entries are added in list order; any entry whose item cannot be built is
                    // skipped.
                    foreach (_2xStandardInportModel std in standard_importModel_list)
                    {

                        //item
                        ModelListItem_Polygon item = SetModelListItem_Polygon(std);
                        if (item != null)//サムネイルの読み込みが出来ない場合、nullになる
                        {
                            wp_model.Children.Add(item);
                        }
                    }
                }
            }
            else
            {
                //add
                Hashtable genre = new Hashtable();
                // addMesh holds the "<name>.dmesh" file names already placed so the folder pass
                // below does not add them twice. The genre Hashtable above maps a genre name to
                // the index of its Expander in spanelPolygonList.Children.
                HashSet<string> addMesh = new HashSet<string>();

                //1つ目はリストを追加する
                foreach (_2xStandardInportModel std in standard_importModel_list)
                {
                    // The mesh file name is derived from the image file name, so matching against
                    // folder meshes relies on the png and dmesh sharing a base name: an ImagePath
                    // ending in "Box.png" records "Box.dmesh".
                    string modelName = System.IO.Path.GetFileNameWithoutExtension(std.ImagePath);
                    // A fresh WrapPanel is only used when the genre is new; for a known genre it
                    // is replaced by the panel already inside that genre's Expander.
                    System.Windows.Controls.WrapPanel wp_model = new System.Windows.Controls.WrapPanel();
                    //ジャンル登録されているか探す
                    object obj = genre[std.GenreName];
                    // The recorded index is the child count before the Add, which is exactly the
                    // position the new Expander takes: with 2 Expanders present, the new genre is
                    // stored as 2 and its Expander lands at index 2.
                    if (obj == null)
                    {
                        //ジャンル登録のないリストならハッシュテーブルに登録する
                        genre.Add(std.GenreName, spanelPolygonList.Children.Count);
                        System.Windows.Controls.Expander expander_Genre = SetGenreExpander(std.GenreName, ref wp_model);
                        spanelPolygonList.Children.Add(expander_Genre);
                    }
                    else
                    {
                        //登録されているジャンルのリストに追加する
                        System.Windows.Controls.Expander ex = (System.Windows.Controls.Expander)spanelPolygonList.Children[(int)obj];
                        // These casts depend on the layout built by SetGenreExpander, where child
                        // 0 of the Content StackPanel is the item WrapPanel.
                        System.Windows.Controls.StackPanel st = (System.Windows.Controls.StackPanel)ex.Content;
                        wp_model = (System.Windows.Controls.WrapPanel)st.Children[0];
                    }
                    ModelListItem_Polygon item = SetModelListItem_Polygon(std);
                    if (item != null)//サムネイルの読み込みが出来ない場合、nullになる
                    {
                        wp_model.Children.Add(item);
                        // The file name is recorded only when an item was actually created, so an
                        // entry that failed here does not stop the folder pass from trying the
                        // same file.
                        addMesh.Add(modelName + ".dmesh");
                    }
                }

                // Evaluated once; its result sets the visibility of every mesh found only in the
                // folders during the pass below.
                bool visible_on = IsPresetStandardNeedDisplay();

                //2つ目はディレクトリから作る
                foreach (string genreFolder_path in genreFolderList)
                {
                    string genreFolder_name = System.IO.Path.GetFileName(genreFolder_path);
                    //ポリゴンファイルを探す
                    foreach (string polygonFile_path in System.IO.Directory.GetFiles(genreFolder_path, "*.dmesh", System.IO.SearchOption.TopDirectoryOnly))
                    {
                        string modelFileName = System.IO.Path.GetFileName(polygonFile_path);
                        // Matching is by file name alone, so a mesh already placed from the list,
                        // or from an earlier genre folder, is skipped even when it sits in a
                        // different genre folder.
                        if (addMesh.Contains(modelFileName) == false)
                        {
                            //未登録のメッシュなら処理をする
                            string modelName = System.IO.Path.GetFileNameWithoutExtension(polygonFile_path);
                            string imagePath = System.IO.Path.Combine(folderPolygon, genreFolder_name, modelName + ".png");

                            _2xStandardInportModel std = new _2xStandardInportModel();
                            std.Text = modelName;
                            std.ImagePath = imagePath;

                            // When new folder meshes are shown, existNewList is raised so
                            // UpdateNewlyAddedPresetData runs at the end; it is raised even if the
                            // item later fails to load.
                            if (visible_on)
                            {
                                //スターターセットジャンルなら
                                std.ItemVisibled = true;
                                existNewList = true;
                            }
                            else
                            {
                                std.ItemVisibled = false;
                            }

                            std.ImageBase64 = "";
                            std.GenreName = genreFolder_name;

                            System.Windows.Controls.WrapPanel wp_model = new System.Windows.Controls.WrapPanel();
                            //ジャンル登録されているか探す
                            object obj = genre[std.GenreName];
                            // Same genre lookup as in the list pass, so folder meshes join an
                            // Expander already created for that genre name.
                            if (obj == null)
                            {
                                //ジャンル登録のないリストならハッシュテーブルに登録する
                                genre.Add(std.GenreName, spanelPolygonList.Children.Count);
                                System.Windows.Controls.Expander expander_Genre = SetGenreExpander(std.GenreName, ref wp_model);
                                spanelPolygonList.Children.Add(expander_Genre);
                            }
                            else
                            {
                                //登録されているジャンルのリストに追加する
                                System.Windows.Controls.Expander ex = (System.Windows.Controls.Expander)spanelPolygonList.Children[(int)obj];
                                System.Windows.Controls.StackPanel st = (System.Windows.Controls.StackPanel)ex.Content;
                                wp_model = (System.Windows.Controls.WrapPanel)st.Children[0];
                            }
                            ModelListItem_Polygon item = SetModelListItem_Polygon(std);
                            if (item != null)//サムネイルの読み込みが出来ない場合、nullになる
                            {
                                wp_model.Children.Add(item);
                                // Recording the name here means a second folder holding a file
                                // with the same name is skipped later in this pass.
                                addMesh.Add(modelFileName);
                            }
                        }
                    }
                }

            }

            //自由材料リストのボタン表示制御
            SetStandardMenuItem_ModelList(ModelType.eModelTypePolygon);

            // Walks every Expander's WrapPanel and updates color information for eTypePolygon
            // items only; imported eTypePolygonInport items are left as built.
            if (spanelPolygonList.Children.Count > 0)
            {
                foreach (System.Windows.Controls.Expander expander in spanelPolygonList.Children)
                {
                    System.Windows.Controls.StackPanel st = (System.Windows.Controls.StackPanel)expander.Content;
                    System.Windows.Controls.WrapPanel wp_model = (System.Windows.Controls.WrapPanel)st.Children[0];
                    //色情報を更新する
                    foreach (var item in wp_model.Children)
                    {
                        // The "as" result is used without a null check, so every child of an item
                        // WrapPanel is expected to be a ModelListItem.
                        ModelListItem listItem = item as ModelListItem;
                        if (listItem.Type == ModelListItemType.eTypePolygon)
                        {
                            UpdateColorInformation(listItem);
                        }
                    }
                }
            }

            // existNewList can only become true in the non-"1.0" branch, when folder meshes were
            // added while preset display was on.
            if (existNewList == true)
            {
                UpdateNewlyAddedPresetData();
            }
        }


        #endregion  自由材料リストアイテム作成


        /// <summary>
        /// Builds a genre Expander whose header is an editable title and whose Content is a
        /// StackPanel holding genre_panel at index 0 and a one-pixel divider Border at index 1.
        /// Other methods cast child 0 back to a WrapPanel, so that order must be kept. The ref
        /// parameter is read but never reassigned.
        /// </summary>
        private System.Windows.Controls.Expander SetGenreExpander(string name, ref WrapPanel genre_panel)
        {
            //expander
            EditableTitleGrid genre = new EditableTitleGrid(name);
            // Renaming a genre title is handled by Expander_EditClosing.
            genre.EditClosing += Expander_EditClosing;
            //D&Dの処理をさせない
            genre.PreviewDragEnter += ModelListItem_PreviewDragEnter;
            genre.PreviewDragLeave += ModelListItem_PreviewDragLeave;
            genre.PreviewDrop += ModelListItem_PreviewDrop;
            genre.Margin = new System.Windows.Thickness(-20, 0, 0, 0);//ステータスが使用するパネル分、左側に出して、ライブラリ項目部分をStackPanel.Leftに合わせる

            Expander expander_Genre = new System.Windows.Controls.Expander();
            expander_Genre.Header = genre;
            // Every genre starts expanded; ChangeModelListView later controls whether the whole
            // Expander is visible.
            expander_Genre.IsExpanded = true;

            StackPanel expander_panel = new System.Windows.Controls.StackPanel();
            Border border = new Border();
            // FindResource throws when the "MaterialDesignDivider" key is not found, and the cast
            // requires the resource to be a SolidColorBrush.
            SolidColorBrush brush = (SolidColorBrush)FindResource("MaterialDesignDivider");

            border.Height = 1;
            border.Margin = new System.Windows.Thickness(2);
            border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            border.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            border.Background = brush;
            border.SnapsToDevicePixels = true;
            expander_panel.Children.Add(genre_panel);
            expander_panel.Children.Add(border);
            expander_Genre.Content = expander_panel;

            return expander_Genre;
        }

        /// <summary>
        /// Returns a polygon list item or null. Entries without vertex data are file-based presets
        /// that must pass CheckPresetPolygonImageMeshFile; entries with vertex data are imports
        /// whose geometry and material values are copied into a new _2xBoolean held by the item.
        /// Both kinds then receive the same display settings and event handlers.
        /// </summary>
        private ModelListItem_Polygon SetModelListItem_Polygon(_2xStandardInportModel standard)
        {
            ModelListItem_Polygon item = null;

            // A null or empty MeshVertex both select the file-based path; the returned null is
            // what the callers test for before adding the item.
            if (standard.MeshVertex == null || standard.MeshVertex.Length == 0)
            {
                //物理ファイル（dmesh）からデータを読み込み、メモリバイナリを作る
                if (CheckPresetPolygonImageMeshFile(standard.ImagePath) == false) return item;
                item = new ModelListItem_Polygon(ModelListItemType.eTypePolygon);
            }
            else
            {
                // Imported models carry their shape in memory, so the item type eTypePolygonInport
                // marks them apart from file-based eTypePolygon items.
                item = new ModelListItem_Polygon(ModelListItemType.eTypePolygonInport);

                //形状情報を作る
                _2xBoolean part_obj = new _2xBoolean();
                part_obj.CommentText = standard.Text;
                part_obj.ObjectTextureID = standard.TextureNo;
                part_obj.TextureID = standard.TextureNo;
                part_obj.SpecificGravity = standard.SpecificGravity;
                part_obj.Size = standard.Size;
                part_obj.UnitPrice = standard.UnitPrice;
                part_obj.Diffuse = standard.Diffuse;
                part_obj.Specular = standard.Specular;
                part_obj.OriginalModelType = ModelType.eModelTypePolygon;
                part_obj.SnapVertex = standard.SnapVertex;
                part_obj.Remarks = standard.Remarks;

                // Vertices go into a new array (OpenTK Vector3 is a struct, so values are copied)
                // and every face goes through the FaceInfo constructor into a new list, so the
                // part shares neither the array nor the list with the standard.
                part_obj.MeshVertex = new Vector3[standard.MeshVertex.Length];
                standard.MeshVertex.CopyTo(part_obj.MeshVertex, 0);

                part_obj.MeshFaceInfo = new List<FaceInfo>();
                // MeshFaceInfo is enumerated without a null check, so it is expected to be set
                // whenever MeshVertex is non-empty.
                foreach (FaceInfo face in standard.MeshFaceInfo)
                {
                    part_obj.MeshFaceInfo.Add(new FaceInfo(face));
                }

                // Surface area, bounding box and then weight and price are set only after the mesh
                // has been copied into part_obj.
                part_obj.SetSurfaceArea_AABB(true, true);
                part_obj.SetWeightPrice();

                item.InportPartObject = part_obj;
            }

            // Property receives a new _2xStandardInportModel built from the standard rather than
            // the same reference.
            item.Property = new _2xStandardInportModel(standard);
            item.ModelName = standard.Text;
            item.ImagePath = standard.ImagePath;
            item.ImageBase64 = standard.ImageBase64;
            // This checkbox drives ChangeModelListView: in view mode unchecked items are
            // collapsed.
            item.checkboxVisibled.IsChecked = standard.ItemVisibled;
            //click & D&D
            item.ToolTip = item.ModelName;
            // Mouse, drag-and-drop, checkbox and color-switcher handlers are attached to every
            // polygon item, whichever branch built it.
            item.MouseDown += Polygon_MouseDown;
            item.MouseDoubleClick += StandardItem_MouseDoubleClick;
            item.MouseLeftButtonDown += ModelListItem_MouseLeftButtonDown;
            item.MouseLeftButtonUp += ModelListItem_MouseLeftButtonUp;
            item.PreviewDragEnter += ModelListItem_PreviewDragEnter;
            item.PreviewDragLeave += ModelListItem_PreviewDragLeave;
            item.PreviewDrop += ModelListItem_PreviewDrop;
            item.PreviewMouseMove += ModelListItem_PreviewMouseMove;
            item.QueryContinueDrag += ModelListItem_QueryContinueDrag;
            //アイテム表示切替チェックボックスClick
            item.CheckBoxClick += ModelListItem_CheckBoxClick;
            //カラースイッチのClick
            item.ColorSwitherSelectionChanged += ModelListItem_ColorSwitcher_SelectionChanged;

            return item;
        }

        /// <summary>
        /// Collects the distinct lengths in millimetres from the lumber, pine board, plywood and
        /// cylinder standards, skipping round boards, and returns them in ascending order. Size.Z
        /// is taken as metres and multiplied by 1000: Z values 1.82, 0.91 and 1.82 give about 1820,
        /// 910 and 1820, and the result holds about 910 and 1820.
        /// </summary>
        private List<float> GetStandardLengthList()
        {
            List<float> length_list = new List<float>();

            float length = 0f;
            foreach (_2xStandard lumber in m_StandardManager.ListLumber)
            {
                length = lumber.Size.Z * 1000.0f;//メートルをミリメートルに。
                // IndexOf compares floats exactly, so two lengths that differ only by rounding
                // both stay in the list.
                if (length_list.IndexOf(length) < 0)
                {
                    length_list.Add(length);
                }
            }

            foreach (_2xStandard pineBoard in m_StandardManager.ListPineBoard)
            {
                length = pineBoard.Size.Z * 1000.0f;//メートルをミリメートルに。
                if (length_list.IndexOf(length) < 0)
                {
                    length_list.Add(length);
                }
            }

            foreach (_2xStandard plyWoodBoard in m_StandardManager.ListPlywood)
            {
                length = plyWoodBoard.Size.Z * 1000.0f;//メートルをミリメートルに。
                if (length_list.IndexOf(length) < 0)
                {
                    length_list.Add(length);
                }
            }

            foreach (_2xStandard cylinder in m_StandardManager.ListCylinder)
            {
                length = cylinder.Size.Z * 1000.0f;//メートルをミリメートルに。
                if (length_list.IndexOf(length) < 0)
                {
                    length_list.Add(length);
                }
            }

            length_list.Sort();

            return length_list;
        }

        #region  standard view


        /// <summary>規格アイテムショートカット</summary>
        private void SelectedStandardItemView()
        {
            //TabControlのアイテムに制限する
            if ((int)m_SelectedTabStandardType <= 4)
            {
                // The numeric check picks the tree-view tabs; larger type values fall to the list
                // branches.
                System.Windows.Controls.TreeView tree = GetSelectedTreeView();
                SelectedTreeItemView(tree);
            }
            else if (m_SelectedTabStandardType == ModelType.eModelTypeDiyMaterial)
            {
                StandardDiyMetarialListItemView();
            }
            else if (m_SelectedTabStandardType == ModelType.eModelTypePolygon)
            {
                StandardPolygonListItemView(true, true);//form:フォーカスを合わせる処理かどうかのフラグ、vis:アイテム切替チェックボックスの更新処理フラグ
            }
        }

        /// <summary>規格の木ビュー　アイテム選択時の表示処理</summary>
        private void TreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // The direct cast requires this handler to be attached only to TreeView controls.
            System.Windows.Controls.TreeView tree = (System.Windows.Controls.TreeView)sender;
            SelectedTreeItemView(tree);
        }

        /// <summary>規格の木ビューから選択アイテムを読み取り、表示を行う</summary>
        private void SelectedTreeItemView(System.Windows.Controls.TreeView tree_view)
        {
            // Null arrives on the free-material and polygon tabs, for which GetSelectedTreeView
            // has no tree.
            if (tree_view == null) return;

            //追加画面の項目クリアボタンはメモリ開放後に活性にする
            buttonStandardValueEdit.IsEnabled = true;
            buttonStndardDel.IsEnabled = true;
            wpanelStandardOnlyEdit.Visibility = System.Windows.Visibility.Visible;
            wpanelModelListMove.Visibility = System.Windows.Visibility.Collapsed;//モデルリスト/規格リスト移動ボタンを隠す
            spanelStdEditTypeAdd.Visibility = System.Windows.Visibility.Visible;
            StackPanelStdUpDownButtons.Visibility = System.Windows.Visibility.Visible;
            SetEnabledDisabledStandaarddAddReplaceButton(tree_view);

            // With no selected TreeViewItem the first child of the first top-level item that has
            // children gets selected instead, unless the replace panel is showing.
            System.Windows.Controls.TreeViewItem item = tree_view.SelectedItem as System.Windows.Controls.TreeViewItem;
            if (item == null)
            {
                //規格の入っていないアイテムを指定したら一番上のエントリの規格を示す
                if (spanelReplaxeButton.IsVisible == true) return;//入替をしていたら、キャンセルにしない
                //表示アイテム変更処理
                foreach (object child_obj in tree_view.Items)
                {
                    System.Windows.Controls.TreeViewItem child = child_obj as System.Windows.Controls.TreeViewItem;
                    if (child != null && child.Items.Count > 0)
                    {
                        System.Windows.Controls.TreeViewItem first_child = (System.Windows.Controls.TreeViewItem)child.Items[0];
                        // Setting IsSelected raises SelectedItemChanged, which re-enters this
                        // method with that child if TreeView_SelectedItemChanged is attached to
                        // the tree.
                        first_child.IsSelected = true;
                        //スクロールバー位置変更
                        child.BringIntoView();
                        return;
                    }
                }
                // Reached only when no top-level item has children; in edit mode the add button
                // follows m_IsButtonStdEditStdAdd_Enabled while edit, delete and move buttons are
                // switched off.
                if (ToggleButtonStandardEditMode.IsChecked == true)
                {
                    //編集モードならアイテム0でも追加・入替ボタンを表示する
                    buttonStdEditStdAdd.IsEnabled = m_IsButtonStdEditStdAdd_Enabled;
                    buttonStandardValueEdit.IsEnabled = false;
                    buttonStndardDel.IsEnabled = false;
                    buttonStndardUp.IsEnabled = false;
                    buttonStndardDown.IsEnabled = false;
                }
                //カメラを元に戻す
                if (m_AddPreModel.Count > 0)
                {
                    // Each preview model has FinalizeGL called before the list is replaced, then
                    // the scene is re-rendered without a preview.
                    foreach (_2xObject _2object in m_AddPreModel)
                    {
                        _2object.FinalizeGL();
                    }
                }
                m_AddPreModel = new List<_2xObject>();
                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
                return;
            }

            DisableEnableEditButtons();

            //表示中のアイテムチェック
            bool is_displayed = false;
            // Only two levels are searched: the top-level item containing the selection and the
            // selection itself are scrolled into view.
            foreach (object parent_obj in tree_view.Items)
            {
                System.Windows.Controls.TreeViewItem item_parent = parent_obj as System.Windows.Controls.TreeViewItem;
                if (item_parent != null)
                {
                    // The foreach casts every child to TreeViewItem, so a child of another type
                    // would throw here.
                    foreach (System.Windows.Controls.TreeViewItem item_child in item_parent.Items)
                    {
                        if (item_child == item)
                        {
                            //スクロールバー位置変更
                            item_parent.BringIntoView();
                            item_child.BringIntoView();
                            is_displayed = true;
                            break;
                        }
                    }
                    if (is_displayed == true)
                    {
                        break;
                    }
                }
            }

            // Items whose Tag is not a _2xStandard, such as a top-level genre entry, take the else
            // branch and clear the preview.
            _2xStandard std = item.Tag as _2xStandard;
            if (std != null)
            {
                // m_Standard gets a new _2xStandard built from the tag before SetPreviewModel
                // runs.
                m_Standard = new _2xStandard(std);
                SetPreviewModel();
                // A standard with a non-blank BrandName disables the add and value-edit buttons; a
                // blank or null BrandName enables both.
                bool canDelete = string.IsNullOrWhiteSpace(std.BrandName);
                buttonStdEditStdAdd.IsEnabled = canDelete;
                buttonStandardValueEdit.IsEnabled = canDelete;
            }
            else
            {
                //カメラを元に戻す
                if (m_AddPreModel.Count > 0)
                {
                    foreach (_2xObject _2object in m_AddPreModel)
                    {
                        _2object.FinalizeGL();
                    }
                }
                m_AddPreModel = new List<_2xObject>();
                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
            }
        }


        #endregion  standard view


        /// <summary>
        /// Maps the current tab to its TreeView, returning null for the free-material and polygon
        /// tabs, which callers test for; unlisted types fall back to the lumber tree.
        /// </summary>
        private System.Windows.Controls.TreeView GetSelectedTreeView()
        {
            switch (m_SelectedTabStandardType)
            {
                case ModelType.eModelTypeLumber:
                    return treeView_Lumber;

                case ModelType.eModelTypePineBoard:
                    return treeView_PineBoard;

                case ModelType.eModelTypePlyWood:
                    return treeView_Plywood;

                case ModelType.eModelTypeCylinder:
                    return treeView_Cylinder;

                case ModelType.eModelTypeRoundBoard:
                    return treeView_RoundBoard;

                case ModelType.eModelTypeDiyMaterial:
                    return null;
                    
                case ModelType.eModelTypePolygon:
                    return null;
                    
                default:
                    return treeView_Lumber;
            }
        }

        /// <summary>
        /// Converts a ModelType tab value to its StandardType; free-material, polygon and any other
        /// type fall back to eStandardTypeLumber.
        /// </summary>
        private StandardType GetSelectedTabStandardType(ModelType SelectedTabStandardType)
        {
            switch (SelectedTabStandardType)
            {
                case ModelType.eModelTypeLumber:
                    return StandardType.eStandardTypeLumber;

                case ModelType.eModelTypePineBoard:
                    return StandardType.eStandardTypePineBoard;

                case ModelType.eModelTypePlyWood:
                    return StandardType.eStandardTypePlywood;

                case ModelType.eModelTypeCylinder:
                    return StandardType.eStandardTypeCylinder;

                case ModelType.eModelTypeRoundBoard:
                    return StandardType.eStandardTypeRoundBoard;

                default:
                    return StandardType.eStandardTypeLumber;
            }
        }

        #region 規格保存・読込の処理
        
        /// <summary>
        /// 規格リストのTabの切り替え
        /// </summary>
        private void StandardTypeButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The RadioButton's Tag string selects the tab; an unknown tag leaves
            // m_SelectedTabStandardType unchanged while standard_type stays Lumber.
            System.Windows.Controls.RadioButton rdo = (System.Windows.Controls.RadioButton)sender;

            StandardType standard_type = StandardType.eStandardTypeLumber;//内蔵規格にも使っている
            switch (rdo.Tag.ToString())
            {
                case "Lumber":
                    m_SelectedTabStandardType = ModelType.eModelTypeLumber;
                    standard_type = StandardType.eStandardTypeLumber;
                    break;
                case "PineBoard":
                    m_SelectedTabStandardType = ModelType.eModelTypePineBoard;
                    standard_type = StandardType.eStandardTypePineBoard;
                    break;
                case "Plywood":
                    m_SelectedTabStandardType = ModelType.eModelTypePlyWood;
                    standard_type = StandardType.eStandardTypePlywood;
                    break;
                case "Cylinder":
                    m_SelectedTabStandardType = ModelType.eModelTypeCylinder;
                    standard_type = StandardType.eStandardTypeCylinder;
                    break;
                case "RoundBoard":
                    m_SelectedTabStandardType = ModelType.eModelTypeRoundBoard;                   
                    standard_type = StandardType.eStandardTypeRoundBoard;
                    break;
                case "DiyMaterial":
                    m_SelectedTabStandardType = ModelType.eModelTypeDiyMaterial;
                    standard_type = StandardType.eStandardTypeDiyMaterial;
                    break;
                case "Polygon":
                    m_SelectedTabStandardType = ModelType.eModelTypePolygon;
                    standard_type = StandardType.eStandardTypePolygon;
                    break;
            }

            // Read after the type update, so it returns the newly chosen tab's tree, or null for a
            // list tab.
            System.Windows.Controls.TreeView view = GetSelectedTreeView();
            if ((int)m_SelectedTabStandardType <= 4)
            {
                //選択中のTabがTreeViewだったときの処理
                if (view != null && view.Items.Count == 0)
                {
                    // A wait cursor is shown only while a tree or list is built for the first
                    // time; later switches reuse the filled control.
                    Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                    InitializeStandardTreeView_V3(standard_type, m_StandardManager);
                    Mouse.OverrideCursor = null;
                }
            }
            else if (m_SelectedTabStandardType == ModelType.eModelTypeDiyMaterial)
            {
                if (spanelDiyMaterialList.Children.Count == 0)
                {
                    Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                    InitializeStandardDiyMaterialList(ref m_DiyMaterialList);
                    Mouse.OverrideCursor = null;
                }
                // Visibility is re-applied on every switch so the list matches the current
                // edit-mode state.
                ChangeModelListView(spanelDiyMaterialList);
            }
            else if (m_SelectedTabStandardType == ModelType.eModelTypePolygon)
            {
                if (spanelPolygonList.Children.Count == 0)
                {
                    Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                    InitializeStandardPolygonList(m_StandardManager.ListOtherObject);
                    Mouse.OverrideCursor = null;
                }
                ChangeModelListView(spanelPolygonList);
            }

            //Standard display management
            tabStandardList.SelectedIndex = (int)m_SelectedTabStandardType;
            // The tab index set just above is the enum's numeric value, so tabStandardList's tab
            // order must follow ModelType's order; then the current selection of the visible tab
            // is displayed.
            if ((int)m_SelectedTabStandardType <= 4)
            {
                if (view != null)
                {
                    SelectedTreeItemView(view);
                }
            }
            else
            {
                if (m_SelectedTabStandardType == ModelType.eModelTypeDiyMaterial)
                {
                    StandardDiyMetarialListItemView();
                }
                else if (m_SelectedTabStandardType == ModelType.eModelTypePolygon)
                {
                    StandardPolygonListItemView(true, true);
                }
            }

        }
        
        /// <summary>
        /// 規格編集モードのトグルボタン操作
        /// </summary>
        private void ToggleButtonStandardEditMode_Click(object sender
                                                        , System.Windows.RoutedEventArgs e)
        {
            bool isChecked_editMode = false;
            // Casting the nullable IsChecked requires the toggle not to be in its indeterminate
            // state.
            isChecked_editMode = (bool)ToggleButtonStandardEditMode.IsChecked;
      
            // Unchecked shows the add layout; checked shows the edit layout with the reset panel.
            if(ToggleButtonStandardEditMode.IsChecked==false)
            {
                gridStandardAdd.Visibility=System.Windows.Visibility.Visible;
                wpanelStandardEdit.Visibility=System.Windows.Visibility.Collapsed;
                StackPanelResetStandard.Visibility = System.Windows.Visibility.Collapsed;
                stackPanelStandardShape.Visibility = System.Windows.Visibility.Visible;//規格形状選択
            }
            else
            {
                gridStandardAdd.Visibility=System.Windows.Visibility.Collapsed;
                wpanelStandardEdit.Visibility=System.Windows.Visibility.Visible;
                StackPanelResetStandard.Visibility = System.Windows.Visibility.Visible;
                // Hidden rather than Collapsed keeps the shape selector's space in the layout
                // while in edit mode.
                stackPanelStandardShape.Visibility = System.Windows.Visibility.Hidden;//規格形状選択
            }
            // Both lists are refreshed whatever tab is open, since edit mode changes checkbox and
            // item visibility in each.
            ChangeModelListView(spanelDiyMaterialList);
            ChangeModelListView(spanelPolygonList);
                       
            //規格編集モードになった場合にトグルボタンをONにする
            ModelButtonSelectionProcess(isChecked_editMode);
      
            //モデル編集モードの切り替え
            SetEnabaleDisableSetEdiingButtons(isChecked_editMode);
            
            //セット規格コンボボックスの追加削除
            AddOrRemoveNewStandardSetComboItem(isChecked_editMode);

            //その他メニュー
            SetStandardMenuItem();

            //選択中のアイテムが切り替えられた時の処理
            if ((int)m_SelectedTabStandardType <= 4)
            {
                System.Windows.Controls.TreeView tree_view = GetSelectedTreeView();
                SelectedTreeItemView(tree_view);
            }
            else if (m_SelectedTabStandardType == ModelType.eModelTypeDiyMaterial)
            {
                StandardDiyMetarialListItemView();
            }
            else if (m_SelectedTabStandardType == ModelType.eModelTypePolygon)
            {
                // The polygon view is refreshed with false as the second argument here, where the
                // tab switch and shortcut pass true.
                StandardPolygonListItemView(true, false);
            }

            //タイプ追加・削除ボタンやアイテムを上下させるボタンの表示(編集モード)を切り替える
            VisibleCollapsedTypeButtons();
        }

        //自由材料一覧　アイテム表示切り替え
        private void ChangeModelListView(System.Windows.Controls.StackPanel stack_panel)
        {
            // For each genre Expander: in edit mode polygon and free-material items are always
            // shown with their checkbox and without the color switcher; otherwise items show the
            // color switcher and stay visible only when checked. In view mode an Expander with no
            // visible item is collapsed; in edit mode every Expander is shown.
            if (stack_panel.Children.Count > 0)
            {
                foreach (System.Windows.Controls.Expander expander in stack_panel.Children)
                {
                    System.Windows.Controls.StackPanel st = (System.Windows.Controls.StackPanel)expander.Content;
                    System.Windows.Controls.WrapPanel first_panel = (System.Windows.Controls.WrapPanel)st.Children[0];

                    //Expanderの表示に使うカウント
                    short view_model_count = 0;
                    // The foreach casts every child to ModelListItem, which the item builders
                    // above ensure for these panels.
                    foreach (ModelListItem item in first_panel.Children)
                    {
                        if ((ToggleButtonStandardEditMode.IsChecked == true) &&
                            (item.Type == ModelListItemType.eTypePolygon || 
                            item.Type == ModelListItemType.eTypePolygonInport || 
                            item.Type == ModelListItemType.eTypeDiyMatCustom || 
                            item.Type == ModelListItemType.eTypeDiyMat))
                        {
                            //編集モードになるか、カスタムライブラリは表示を変える
                            item.checkboxVisibled.Visibility = Visibility.Visible;
                            item.ModelColorSwitcher.Visibility = Visibility.Collapsed;
                            item.Visibility = Visibility.Visible;

                        }
                        else
                        {
                            //表示→編集、編集→保存の切り替え時に表示する
                            item.checkboxVisibled.Visibility = System.Windows.Visibility.Collapsed;
                            item.ModelColorSwitcher.Visibility = System.Windows.Visibility.Visible;
                
                            // A null IsChecked counts as unchecked, so such an item is collapsed
                            // in view mode.
                            if (item.checkboxVisibled.IsChecked == true)
                            {
                                //表示モードならチェックが入っている項目だけ表示する
                                item.Visibility = System.Windows.Visibility.Visible;
                                ++view_model_count;
                            }
                            else
                            {
                                item.Visibility = System.Windows.Visibility.Collapsed;
                            }
                        }
                    }
                
                    // Example: three items with one checked gives a count of 1 and a visible
                    // Expander; none checked gives 0 and a collapsed Expander.
                    if (ToggleButtonStandardEditMode.IsChecked == false && view_model_count == 0)
                    {
                        //表示モードでグループ化された中身すべて非表示なら非表示に設定
                        expander.Visibility = System.Windows.Visibility.Collapsed;
                    }
                    else
                    {
                        expander.Visibility = System.Windows.Visibility.Visible;
                    }
                }
            }
        }
        

        #endregion 規格保存・読込の処理


        #region  standard menu


        /// <summary>規格タイプ追加ボタンクリック</summary>
        private void buttonStdEditTypeAdd_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // On the list tabs there is no tree, so the button does nothing.
            System.Windows.Controls.TreeView tree = GetSelectedTreeView();
            if (tree == null) return;
            // The direct cast throws if the selection is not a TreeViewItem; null is allowed and
            // handled below.
            System.Windows.Controls.TreeViewItem item = (System.Windows.Controls.TreeViewItem)tree.SelectedItem;

            StandardEditWindow wnd;
            if (item != null)
            {
                // The new standard takes its Type from the current tab but its StandardType from
                // the selected item's standard; the Tag cast requires the selection to hold a
                // _2xStandard.
                _2xStandard std = (_2xStandard)item.Tag;
                wnd = new StandardEditWindow(new _2xStandard { Type = m_SelectedTabStandardType, StandardType = GetSelectedTabStandardType(std.Type) }, StandardEditMode.stdEditModeTypeNew);
            }
            else
            {
                item = new System.Windows.Controls.TreeViewItem();
                // With nothing selected, both Type and StandardType come from the current tab.
                _2xStandard newstd = new _2xStandard();
                newstd.Type = m_SelectedTabStandardType;
                newstd.StandardType = GetSelectedTabStandardType(newstd.Type);
                wnd = new StandardEditWindow(newstd, StandardEditMode.stdEditModeTypeNew);
            }

            // The edit window is modal with this window as owner, and its genre list is filled
            // from the current tree.
            wnd.Owner = this;
            //タイプ名指定
            wnd.SetGenre(tree);
            //材料が変更できない材質の場合、テクスチャ設定になるのを防ぐ
            wnd.Standard.TextureNo = 0; //初期化
            //規格名が変更された場合の処理
            wnd.ComboStdGenreSelectionChanged += StdEditWnd_ComboStdGenreSelectionChanged;
            // These handlers are attached before ShowDialog so they run while the dialog is open.
            wnd.OKButtonClicked += StdEditWnd_OKButtonClicked;
            wnd.StandardTypeChanged += StdEditWnd_StandardTypeChanged;

            if (wnd.ShowDialog() == true)
            {
                //assign std.
                _2xStandard _2std = new _2xStandard(wnd.Standard);
                // A non-empty name from the dialog replaces the copied standard's Text; otherwise
                // the copied Text is kept.
                if (wnd.StandardName.Length > 0)
                {
                    _2std.Text = wnd.StandardName;
                }

                System.Windows.Controls.TreeViewItem new_item = new System.Windows.Controls.TreeViewItem();
                // new_item.Tag is read further down as a _2xStandard, so this call is expected to
                // store the standard there.
                SetStandardTreeViewItemStyle(new_item, _2std, true);

                // The new entry is added at the top level of the tree, after the existing entries.
                tree.Items.Add(new_item);


                //ToolTip
                if (0 < _2std.Information.Length)
                {
                    // A tooltip panel is built only when the Information text is non-empty and is
                    // placed to the right of the item.
                    System.Windows.Controls.ToolTip tool_tip = new System.Windows.Controls.ToolTip();
                    System.Windows.Controls.StackPanel stackPanel = new System.Windows.Controls.StackPanel();
                    System.Windows.Controls.TextBlock textBlockInfo = new System.Windows.Controls.TextBlock();
                    textBlockInfo.Text = _2std.Information;
                    stackPanel.Children.Add(textBlockInfo);
                    tool_tip.Content = stackPanel;
                    tool_tip.Placement = System.Windows.Controls.Primitives.PlacementMode.Right;//ツールチップ表示位置の変更
                    new_item.ToolTip = tool_tip;
                }
                else
                {
                    new_item.ToolTip = null;
                }

                //アイテムが0から1になったら、メニューを有効にする
                if (tree.Items.Count == 1)
                {
                    // A count of 1 right after the add means the tree was empty, so every
                    // context-menu item except the one tagged "type_add" is enabled.
                    for (int i = 0; i < tree.ContextMenu.Items.Count; i++)
                    {
                        System.Windows.Controls.MenuItem menu_item = (System.Windows.Controls.MenuItem)tree.ContextMenu.Items[i];
                        if ((string)menu_item.Tag != "type_add")
                        {
                            menu_item.IsEnabled = true;
                        }
                    }
                }

                //アイテム選択
                new_item.IsSelected = true;
                new_item.BringIntoView();
                _2xUtility.DoEvents();

                // The current standard is taken from the new item's Tag after it has been selected
                // and brought into view.
                m_Standard = new_item.Tag as _2xStandard;
                SetPreviewModel();

            }
            else
            {
                // When the dialog is cancelled the preview is redrawn from the unchanged
                // m_Standard.
                SetPreviewModel();
            }
        }

        /// <summary>規格名が変更された場合の処理</summary>
        private void StdEditWnd_ComboStdGenreSelectionChanged(object sender, EventArgs e)
        {
            // When the dialog's genre choice changes, the first top-level tree item whose Header
            // string equals the dialog's StandardName is selected and its standard is loaded into
            // the dialog; if none matches nothing happens.
            StandardEditWindow stdEditWnd = sender as StandardEditWindow;
            if (stdEditWnd != null)
            {
                System.Windows.Controls.TreeView tree = GetSelectedTreeView();
                string name = stdEditWnd.StandardName;

                foreach (object obj in tree.Items)
                {
                    System.Windows.Controls.TreeViewItem item = obj as System.Windows.Controls.TreeViewItem;
                    if (item != null && (string)item.Header == name)
                    {
                        //Click event invoke
                        item.IsSelected = true;
                        // The Tag of a matched item is cast directly, so it must hold a
                        // _2xStandard.
                        stdEditWnd.SetStandardInfo((_2xStandard)item.Tag);
                        return;
                    }
                }
            }
        }


        #endregion  standard menu
    }
}
