/*
 * Handles the standard-parts side panel. Imported polygon models are grouped into genre expanders,
 * which can be created, renamed and reordered. A chosen standard part or preview model can be
 * placed into the 3D scene, and standard part sets can be saved, exported and imported. The
 * m_StandardEdited flag is set by genre and item edits, cleared by SaveStandardFile and checked by
 * CheckStandardSaved before the data is dropped. m_AddPreModel supplies the preview models that
 * become scene objects, and m_StandardManager is replaced whenever a set is saved or reloaded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Xml.Serialization;
using System.Drawing;
using OpenTK;
using WindowState = System.Windows.WindowState;
using WF = System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Text;
using caDiy3D.Properties;
using MahApps.Metro.Controls;

namespace caDiy3D
{
    public partial class MainWindow : MetroWindow
    {
        /// <summary>
        /// Moves a genre expander one slot within spanelPolygonList: true moves it toward index 0,
        /// false toward the end. For example, with four genres, an expander at index 2 goes to 1
        /// when moving up and to 3 when moving down. It is removed and reinserted rather than
        /// swapped, so the neighbour shifts by one. Only a completed move marks the standard data
        /// as edited.
        /// </summary>
        private void ExpanederGenreMove(Expander expander, bool move_direction)
        {
            int iExpanderIndex = spanelPolygonList.Children.IndexOf(expander);

            if (move_direction == true)
            {
                // Index 0 is already first, and -1 means the expander is not in the panel; both
                // leave the order unchanged.
                if(iExpanderIndex <= 0)
                {
                    return;
                }
                spanelPolygonList.Children.RemoveAt(iExpanderIndex);
                spanelPolygonList.Children.Insert(iExpanderIndex - 1, expander);
            }
            else
            {
                // The last child cannot move further down, and -1 again means the expander was not
                // found.
                if (iExpanderIndex >= spanelPolygonList.Children.Count - 1 || iExpanderIndex < 0)
                {
                    return;
                }
                spanelPolygonList.Children.RemoveAt(iExpanderIndex);
                spanelPolygonList.Children.Insert(iExpanderIndex + 1, expander);
            }
            m_StandardEdited = true;
        }

        /// <summary>
        /// Finds the first genre whose item panel holds a checked ModelListItem_Polygon, writes
        /// that item to select_item and returns its expander. Each expander is expected to hold a
        /// StackPanel whose first child is the WrapPanel of items, the layout built in
        /// buttonNewGenre_Click. When nothing is checked, the result is a new Expander that is not
        /// in the panel, and select_item keeps the value passed in.
        /// </summary>
        private Expander GetSelectedGenreExpander(ref ModelListItem_Polygon select_item)
        {
            Expander expander = new Expander();
            bool bSelectionFound = false;
            foreach (Expander tgtGenreExpander in spanelPolygonList.Children)
            {
            StackPanel stackPanel = ((StackPanel)tgtGenreExpander.Content);
            WrapPanel wrapPanel = (WrapPanel)stackPanel.Children[0];
                foreach (ModelListItem_Polygon tgtItem in wrapPanel.Children)
                {
                    if (tgtItem.IsChecked == true)
                    {
                        expander = tgtGenreExpander;
                        select_item = tgtItem;
                        bSelectionFound = true;
                        // The inner break only leaves the item loop; the flag carries the stop to
                        // the outer loop, so the first checked item in panel order wins.
                        break;
                    }
                }
                if(bSelectionFound)
                {
                    break;
                }
            }
            return expander;
        }

        /// <summary>
        /// Asks for a name in GenreInputWindow and, on OK, appends a new empty genre expander at
        /// the end of the list. The dialog receives the current panel children before Initialize,
        /// so the existing genres are available to it when it opens.
        /// </summary>
        private void buttonNewGenre_Click(object sender, RoutedEventArgs e)
        {
            GenreInputWindow genreInputWindow = new GenreInputWindow();
            genreInputWindow.Owner = this; // 親ウィンドウ
            genreInputWindow.SidePanelChildren = this.spanelPolygonList.Children;
            genreInputWindow.Initialize();
            bool? result = genreInputWindow.ShowDialog();
            if(result == true)
            {
                // The header is an EditableTitleGrid so the title can be renamed in place.
                // EditClosing sends renames through Expander_EditClosing, and the drag handlers
                // are the same ones used by the model list items.
                EditableTitleGrid grid = new EditableTitleGrid(genreInputWindow.GenreName);
                grid.EditClosing += new EventHandler(Expander_EditClosing);              
                grid.PreviewDragEnter += new DragEventHandler(ModelListItem_PreviewDragEnter);
                grid.PreviewDragLeave += new DragEventHandler(ModelListItem_PreviewDragLeave);
                grid.PreviewDrop += new DragEventHandler(ModelListItem_PreviewDrop);
                grid.Margin = new Thickness(-20, 0, 0, 0);

                SetStandardMenuItem_ModelList(ModelType.eModelTypePolygon, grid);

                // This content layout is what GetSelectedGenreExpander and Expander_EditClosing
                // cast back to: a StackPanel holding the WrapPanel of items at index 0, followed
                // by a one-unit divider. Changing the order of these children breaks those casts.
                Expander expander = new Expander();
                expander.Header = grid;
                expander.IsExpanded = true;
                StackPanel panel = new StackPanel();
                WrapPanel model_panel = new WrapPanel();
                Border hrBorder = new Border();
                // FindResource throws if the MaterialDesignDivider key cannot be found in the
                // resource lookup.
                SolidColorBrush brush = (SolidColorBrush)FindResource("MaterialDesignDivider");
                hrBorder.Height = 1;
                hrBorder.HorizontalAlignment = HorizontalAlignment.Stretch;
                hrBorder.VerticalAlignment = VerticalAlignment.Bottom;
                hrBorder.Background = brush;
                hrBorder.SnapsToDevicePixels = true;
                panel.Children.Add(model_panel);
                panel.Children.Add(hrBorder);
                expander.Content = panel;

                this.spanelPolygonList.Children.Add(expander);
                expander.BringIntoView();
                _2xUtility.DoEvents();
                m_StandardEdited = true;
            }
        }

        /// <summary>
        /// Toggling an item's check box counts as an edit to the standard data, so a later
        /// CheckStandardSaved asks whether to save.
        /// </summary>
        private void ModelListItem_CheckBoxClick(object sender, EventArgs e)
        {
            m_StandardEdited = true;
        }

        /// <summary>
        /// Handles the end of an in-place genre rename in three passes over the genres. The first
        /// pass collects the history menu entries that belong to this genre's items. The second
        /// rejects the name if another genre already uses it, and the third applies it. Entries are
        /// keyed by each item's position in the genre's WrapPanel, so both dictionaries use the
        /// same key for the same item.
        /// </summary>
        private void Expander_EditClosing(object sender, EventArgs e)
        {
            string strMessage = "";
            EditableTitleGrid grid = (EditableTitleGrid)sender;
            // Only a grid that is still in edit mode is processed, so an EditClosing raised after
            // editing ended does nothing.
            if (!grid.EditMode) return;
            string newName = grid.EditTitle.Trim();
            // A blank or whitespace-only name ends editing without changing the title or any item.
            if (newName == "")
            {
                grid.EditMode = false;
                return;
            }
            int i = 0;
            Dictionary<int, HistoryMatListItems> dicTgtMatMenu = new Dictionary<int, HistoryMatListItems>();
            Dictionary<int, ModelListItem_Polygon> dicTgtModelMenu = new Dictionary<int, ModelListItem_Polygon>();
            foreach (Expander expander in this.spanelPolygonList.Children)
            {
                EditableTitleGrid tgtGrid = (EditableTitleGrid)expander.Header;
                if (tgtGrid == grid)
                {
                    i = 0;
                    foreach (ModelListItem_Polygon item in ((WrapPanel)((StackPanel)expander.Content).Children[0]).Children)
                    {
                        // The history wrapper is built only to get the item's ObjectID in the form
                        // that history entries are compared by.
                        HistoryMatListItem_Polygon ctrlPolygon = new HistoryMatListItem_Polygon(item, false);
                        foreach (HistoryMatListItems histItem in M_lstHistoryButton)
                        {
                            if (ctrlPolygon.ObjectID == histItem.ObjectID)
                            {
                                // Example: if the genre holds items at positions 0, 1 and 2 and
                                // only item 1 has a history entry, dicTgtMatMenu ends up as {1:
                                // that entry}.
                                dicTgtMatMenu.Add(i, histItem);
                                break;
                            }
                        }
                        i++;
                    }
                    break;
                }
            };
            foreach (Expander expander in this.spanelPolygonList.Children)
            {
                EditableTitleGrid tgtGrid = (EditableTitleGrid)expander.Header;
                if (tgtGrid != grid)
                {
                    // The comparison is exact and case-sensitive, and the genre being renamed is
                    // skipped, so entering its own current name again passes.
                    if (tgtGrid.Title == newName)
                    {
                        strMessage = string.Format(Properties.Resources.MainWindowStandardmsgRegistered, newName);
                        CustomMessageBox.Show(this, strMessage, Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Warning);
                        // On a duplicate, editing ends and the grid keeps its old Title; no item
                        // has been changed at this point.
                        grid.EditMode = false;
                        return;
                    }
                };
            }
            foreach (Expander expander in this.spanelPolygonList.Children)
            {
                EditableTitleGrid tgtGrid = (EditableTitleGrid)expander.Header;
                if (tgtGrid == grid)
                {
                    i = 0;
                    //インポートModelListのプロパティのジャンル名変更
                    foreach (ModelListItem_Polygon item in ((WrapPanel)((StackPanel)expander.Content).Children[0]).Children)
                    {
                        // Every item in the genre takes the new name, so the genre name in each
                        // item's properties stays in step with the header.
                        item.Property.GenreName = newName;
                        // Continuing the example, only position 1 is added here, giving
                        // dicTgtModelMenu {1: item}, which UpdateHistoryMenuItemPolygon receives
                        // together with the entry under the same key.
                        if (dicTgtMatMenu.Count > 0 && dicTgtMatMenu.ContainsKey(i))
                        {
                            dicTgtModelMenu.Add(i, item);
                        }
                        i++;
                    }
                    grid.Title = newName;
                    grid.EditMode = false;
                    m_StandardEdited = true;
                    // If none of the genre's items appear in M_lstHistoryButton, the history menu
                    // is left as it is.
                    if (dicTgtMatMenu.Count > 0)
                    {
                        UpdateHistoryMenuItemPolygon(dicTgtMatMenu, dicTgtModelMenu);
                    }
                    return;
                }
            };
        }

        private void TextNum_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        /// <summary>
        /// Shows a standard's picture in image and stores image_path in Tag even when the file is
        /// missing. A missing file falls back to a bundled picture chosen by standard_type and
        /// loaded by a relative URI under Image/. A type without a bundled picture returns at once
        /// and leaves the current Source in place.
        /// </summary>
        private void SetStandardImage(string image_path, System.Windows.Controls.Image image, StandardType standard_type)
        {
            image.Tag = image_path;
            if (File.Exists(image_path) == false)
            {
                string file_name = "";
                switch (standard_type)
                {
                    case StandardType.eStandardTypeLumber:
                        file_name = "Lumber.png";
                        break;
                    case StandardType.eStandardTypePineBoard:
                        file_name = "PineBoard.png";
                        break;
                    case StandardType.eStandardTypePlywood:
                        file_name = "Plywood.png";
                        break;
                    case StandardType.eStandardTypeCylinder:
                        file_name = "Cylinder.png";
                        break;
                    case StandardType.eStandardTypeRoundBoard:
                        file_name = "RoundBoard.png";
                        break;
                    case StandardType.eStandardTypePolygon:
                        file_name = "inport_model.png";
                        break;
                    default:
                        return;
                }
                image.Source = new BitmapImage(new Uri("Image/" + file_name, UriKind.Relative));
                return;
            }
            var newImageSource = new BitmapImage();
            newImageSource.BeginInit();
            // This relies on the order of StandardType: types up to eStandardTypeRoundBoard are
            // decoded at the control's size, which limits memory to the displayed pixels, while
            // later types such as polygon decode at full size.
            if (standard_type <= StandardType.eStandardTypeRoundBoard)
            {
                newImageSource.DecodePixelWidth = (int)image.Width;
                newImageSource.DecodePixelHeight = (int)image.Height;
            }
            // OnLoad reads the whole file into memory at EndInit, so the file is not held open
            // afterwards and can later be replaced or deleted.
            newImageSource.CacheOption = BitmapCacheOption.OnLoad;
            // new Uri(image_path) needs an absolute path; a relative string throws
            // UriFormatException.
            newImageSource.UriSource = new Uri(image_path);
            newImageSource.EndInit();
            image.Source = newImageSource;
        }

        /// <summary>
        /// Disables the standard panel and status bar, then works out a point at the centre of the
        /// GL control in this window's coordinates.
        /// </summary>
        private void buttonPolygonImageCapture_Click(object sender, RoutedEventArgs e)
        {
            this.gridStandardPanel.IsEnabled = false;
            this.MainStatusBar.IsEnabled = false;

            IntPtr hWnd = new System.Windows.Interop.WindowInteropHelper(this).Handle;
            IntPtr HDC = GetWindowDC(hWnd);
            RECT rcWnd = new RECT();
            GetWindowRect(hWnd, ref rcWnd);
            System.Windows.Point center = this.PointFromScreen(WinFormsHost.PointToScreen(new System.Windows.Point(0, 0)));
            // Control sizes and the window rectangle are in physical pixels, so they are divided
            // by m_DpiScale to give WPF units. For example, a window left edge of 0 and an
            // 800-pixel-wide control at scale 1.5 add 400 / 1.5 ≈ 266.7 to X.
            center.X += (rcWnd.left + ((System.Windows.Forms.Control)glControl1).Width / 2f) / m_DpiScale.X;
            center.Y += (rcWnd.top + ((System.Windows.Forms.Control)glControl1).Height / 2f) / m_DpiScale.Y;
        }

        /// <summary>
        /// Changes save_file_path in place until it names a file that does not exist, keeping the
        /// folder and extension. On each clash every digit is stripped from the file name and a
        /// random number from 0 to 9999998 is appended; for example, "shelf2.png" can become
        /// "shelf4821.png". Because digits are stripped each time, a retry replaces the previous
        /// random suffix instead of adding to it. A path that is already free is returned
        /// unchanged.
        /// </summary>
        private void CheckSaveFilePathExist(ref string save_file_path)
        {
            Random rg = new Random();
            string save_folder = Path.GetDirectoryName(save_file_path);
            string save_filename = Path.GetFileNameWithoutExtension(save_file_path);
            string extension = Path.GetExtension(save_file_path);
            while (File.Exists(save_file_path))
            {
                int add_num = rg.Next(0, 9999999);
                Regex regex = new Regex(@"[0-9]");
                save_filename = regex.Replace(save_filename, "");
                save_filename += add_num;
                save_file_path = save_folder + "\\" + save_filename + extension;
            };
        }

        /// <summary>
        /// A double-click on a standard item works as the replace button when the replace button
        /// panel is visible and as the add button otherwise. In edit mode it does nothing.
        /// </summary>
        private void StandardItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (ToggleButtonStandardEditMode.IsChecked == false)
            {
                if (spanelReplaxeButton.IsVisible == false)
                {
                    // A plain object is passed as sender, so buttonStandardAdd_Click does not see
                    // the continuous-add button and leaves add mode after placing.
                    buttonStandardAdd_Click(new object(), new RoutedEventArgs());
                }
                else
                {
                    buttonStandardReplace_Click(new object(), new RoutedEventArgs());
                }
            }
        }

        /// <summary>
        /// Turns the preview models in m_AddPreModel into real scene objects. It resets each
        /// preview's rotation and plays a short drop animation. It then builds new objects from the
        /// previews and from m_Standard, adds and selects them, switches the manipulator to move
        /// and pushes an undo step. The first preview's ModelType alone decides which branch builds
        /// objects, and only the polygon branch uses more than the first preview.
        /// </summary>
        private void buttonStandardAdd_Click(object sender, RoutedEventArgs e)
        {
            // An empty preview list ends the add before anything changes.
            if (m_AddPreModel.Count <= 0) return;
            //20190322 ロック画層のオブジェクトがあれば追加できない
            if (!CheckObjectAddLayerLocked())
            {
                return;
            }
            List<Vector3> posList = new List<Vector3>();

            Vector3 pos = new Vector3();
            // With animation on, the previews drop in five steps of 0.02, otherwise in one step of
            // 0.1, so both end 0.1 lower; for example, a preview at Y 0.5 ends at 0.4 either way.
            float dist = 0.02f;
            int mul = (m_Settings.Animation) ? 5 : 1;

            foreach (var item in m_AddPreModel.Select((value, index) => new { value, index }))
            {
                if (item.value.ModelType == ModelType.eModelTypeLumber
                    || item.value.ModelType == ModelType.eModelTypePineBoard
                    || item.value.ModelType == ModelType.eModelTypePlyWood
                    || item.value.ModelType == ModelType.eModelTypeCylinder
                    || item.value.ModelType == ModelType.eModelTypeDiyMaterial
                    || item.value.ModelType == ModelType.eModelTypeBoolean)
                {
                    item.value.Quaternion = new Quaternion(0, 0, 0, 1);
                    MinimumSleep(30);
                    // Each reset rotation is rendered at once, so the preview visibly straightens
                    // before the drop.
                    RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
                }
                else if (item.value.ModelType == ModelType.eModelTypePolygon)
                {
                    item.value.Quaternion = new Quaternion(0, 0, 0, 1);
                    // Polygon previews are also repositioned by AdjustPreviewModelPlacement, using
                    // their index, before their location is recorded.
                    AdjustPreviewModelPlacement(item.value, item.index,false);
                    MinimumSleep(30);
                    RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
                }

                // posList keeps each preview's location from before the drop, in index order, so
                // continuous adding can put the previews back afterwards.
                posList.Add(item.value.Location);
            }

            for (int i = 0; i < mul; i++)
            {
                foreach (var item in m_AddPreModel.Select((value, index) => new { value, index }))
                {
                    // pos ends up holding the last preview's lowered location, which is where the
                    // bump effect is played below.
                    pos = item.value.Location;
                    pos.Y -= (m_Settings.Animation) ? dist : (float)0.100;
                    item.value.Location = pos;
                }
                MinimumSleep(30);
                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, true);
            }

            ExecuteEffect(BalloonType.typeBump, pos, "");

            List<_2xObject> ReplaceModels = new List<_2xObject>();
            // This relies on the order of ModelType: every type up to eModelTypeRoundBoard is
            // rebuilt from m_Standard, using its size, gravity, price and texture.
            if(m_AddPreModel[0].ModelType <= ModelType.eModelTypeRoundBoard)
            {
                ReplaceModels.Add(null);
                switch (m_Standard.StandardType)
                {
                    case StandardType.eStandardTypeLumber:
                        ReplaceModels[0] = new _2xLumber(m_AddPreModel[0]);
                        break;
                    case StandardType.eStandardTypePineBoard:
                        ReplaceModels[0] = new _2xBoard(m_AddPreModel[0]);
                        break;
                    case StandardType.eStandardTypePlywood:
                        ReplaceModels[0] = new _2xBoard(m_AddPreModel[0]);
                        ReplaceModels[0].ModelType = ModelType.eModelTypePlyWood;
                        break;
                    case StandardType.eStandardTypeCylinder:
                        ReplaceModels[0] = new _2xCylinder(m_AddPreModel[0]);
                        break;
                    case StandardType.eStandardTypeRoundBoard:
                        ReplaceModels[0] = new _2xRoundBoard(m_AddPreModel[0]);
                        break;
                    default:
                        ReplaceModels[0] = new _2xLumber(m_AddPreModel[0]);
                        break;
                }

                Vector3 size = m_Standard.Size;
                ReplaceModels[0].Size = size;
                ReplaceModels[0].StandardSize = m_Standard.Size;
                ReplaceModels[0].SpecificGravity = m_Standard.SpecificGravity;
                ReplaceModels[0].UnitPrice = m_Standard.UnitPrice;
                ReplaceModels[0].CommentText = m_Standard.Text;
                // A round board is turned 90 degrees about the X axis, so its Z size becomes its
                // height and its centre is raised by half of Z. Other types are raised by half of
                // Y; for example, a board with Y size 0.02 sits with its centre at Y 0.01, below
                // the camera centre in X and Z.
                if (m_Standard.StandardType == StandardType.eStandardTypeRoundBoard)
                {
                    ReplaceModels[0].Location = new Vector3((float)m_Camera.vCenter.X, size.Z / 2, (float)m_Camera.vCenter.Z);
                    Vector3 axis = new Vector3(1, 0, 0);
                    ReplaceModels[0].Quaternion = Quaternion.FromAxisAngle(axis, (float)(Math.PI / 2));
                }
                else
                {
                    ReplaceModels[0].Location = new Vector3((float)m_Camera.vCenter.X, size.Y / 2, (float)m_Camera.vCenter.Z);
                }
                // TextureNo is 1-based into m_Texture, with 0 meaning no texture; for example,
                // TextureNo 3 uses m_Texture[2].
                if (m_Standard.TextureNo != 0)
                {
                    ReplaceModels[0].ObjectTextureID = m_Texture[m_Standard.TextureNo - 1];
                    ReplaceModels[0].TextureID = m_Texture[m_Standard.TextureNo - 1];
                }
                else
                {
                    ReplaceModels[0].ObjectTextureID = 0;
                    ReplaceModels[0].TextureID = 0;
                }
                ReplaceModels[0].Layer = NowLayerID();
            }
            else if (m_AddPreModel[0].ModelType == ModelType.eModelTypeDiyMaterial)
            {
                ReplaceModels.Add(null);
                // A wire mesh preview is copied as a _2xWireMesh so it keeps that type; any other
                // DIY material becomes a plain _2xDiyMaterial.
                if (m_AddPreModel[0] is _2xWireMesh)
                {
                    ReplaceModels[0] = new _2xWireMesh(m_AddPreModel[0]);
                }
                else
                {
                    ReplaceModels[0] = new _2xDiyMaterial(m_AddPreModel[0]);
                }
                ReplaceModels[0].Layer = NowLayerID();
                ReplaceModels[0].Location = new Vector3((float)m_Camera.vCenter.X, ReplaceModels[0].Size.Y / 2, (float)m_Camera.vCenter.Z);
            }
            else if (m_AddPreModel[0].ModelType == ModelType.eModelTypePolygon)
            {
                bool setLocation = false;
                // A set of more than one, a model with sub parts, or a sub part itself needs a set
                // ID. The counter is raised once before the loop, not per part, and each part then
                // receives the value of GetObjectSameSetID.
                if (m_AddPreModel[0].NumberPerSet > 1 || m_AddPreModel[0].SubPartsName.Count > 0 || m_AddPreModel[0].IsSubParts)
                {
                    m_ObjectSameSetID++; // 部材IDを増加
                    setLocation = true;
                }
                for (int i = 0; i < m_AddPreModel.Count; i++)
                {
                    ReplaceModels.Add(null);
                    ReplaceModels[i] = new _2xPolygon(m_AddPreModel[i]);
                    ReplaceModels[i].ObjectTextureID = 0;
                    ReplaceModels[i].TextureID = 0;
                    ReplaceModels[i].Layer = NowLayerID();
                    if (setLocation)
                    {
                        ReplaceModels[i].SameSetID = GetObjectSameSetID(); //部材ＩＤを付与
                    }
                }
            }
            else if (m_AddPreModel[0].ModelType == ModelType.eModelTypeBoolean)
            {
                ReplaceModels.Add(null);
                ReplaceModels[0] = new _2xBoolean(m_AddPreModel[0]);
                ReplaceModels[0].ObjectTextureID = 0;
                ReplaceModels[0].TextureID = 0;
                ReplaceModels[0].Layer = NowLayerID();
            }
            else
            {
                // Any other model type ends here without adding anything, after the drop animation
                // has already been shown.
                return;
            }
            // Each new object gets the normal draw style, a unique ID and a part name, is added to
            // the scene, and joins m_SelectedModels, which is not cleared first.
            for(int i = 0; i < ReplaceModels.Count; i++)
            {
                ReplaceModels[i].Style = ModelDrawStyle.eStyleNormal;
                ReplaceModels[i].UniqueID = GetObjectUniqueID();
                MakePartsName(ReplaceModels[i]);
                m_SceneModels.Add(ReplaceModels[i]);
                ReplaceModels[i].Selected = true;
                m_SelectedModels.Add(ReplaceModels[i]);
            }
            InitMeasurementMode(false, false);
            SelectModelsChanged(true);

            m_Manipulator.Mode = ModelingMode.eModelingMove;
            tbButtonEditMove.IsChecked = true;

            UndoPushExecute(false);
            addToHistoryMenu();

            Button clickedObject = sender as Button; 
            // The continuous button keeps the add toolbar open and moves the previews back to
            // their positions from before the drop, so the next add starts from the same height.
            if (clickedObject != null && clickedObject.Name == "buttonStandardAddContinuous")
            {
                for(int i=0; i< m_AddPreModel.Count; i++)
                {
                    m_AddPreModel[i].Location = posList[i];
                }
            }
            else
            {
                // Otherwise add mode ends: the home toolbar comes back, toolbar selection returns
                // to its first entry, and the menus are enabled again.
                ToolBarObjectAdd.Visibility = Visibility.Collapsed;
                ToolBarHome.Visibility = Visibility.Visible;
                ToolBarSelection.IsHitTestVisible = true;
                ToolBarSelection.SelectedIndex = 0;
                MenuEdit.IsEnabled = true;
                MenuOperation.IsEnabled = true;
                MenuObject.IsEnabled = true;
                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
            }
        }

        /// <summary>
        /// Rebuilds the selection from the scene and then leaves add mode. Selected models whose
        /// type is ordered up to eModelTypePolygon are finalized and dropped from m_SelectedModels.
        /// Scene models of those types that still have Selected set are then added back, so that
        /// part of the list matches the flags on the scene objects.
        /// </summary>
        private void buttonStandardReplace_Click(object sender, RoutedEventArgs e)
        {
            // The loop runs from the end so that RemoveAt does not shift items that are still to
            // be visited.
            for (int i = m_SelectedModels.Count - 1; i >= 0; i--)
            {
                if (m_SelectedModels[i].ModelType <= ModelType.eModelTypePolygon)
                {
                    m_SelectedModels[i].FinalizeGL();
                    m_SelectedModels.RemoveAt(i);
                }
            }
            foreach (_2xObject obj in m_SceneModels)
            {
                if (obj.Selected == true && obj.ModelType <= ModelType.eModelTypePolygon)
                {
                    m_SelectedModels.Add(obj);                    
                }
            }

            SelectModelsChanged(true);
            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);

            // リフレッシュのモデルリストをコピー
            m_CopySceneModels = new List<_2xObject>();
            // m_CopySceneModels becomes a new list holding the same object references as
            // m_SceneModels. Later additions or removals in either list do not affect the other,
            // but changes to the objects show in both.
            foreach (_2xObject objCopyItem in m_SceneModels)
            {
                m_CopySceneModels.Add(objCopyItem);
            }

            ToolBarObjectAdd.Visibility = Visibility.Collapsed;
            ToolBarHome.Visibility = Visibility.Visible;
            ToolBarSelection.IsHitTestVisible = true;
            ToolBarSelection.SelectedIndex = 0;
            UndoPushExecute(false);
            MenuEdit.IsEnabled = true;
            MenuOperation.IsEnabled = true;
            MenuObject.IsEnabled = true;
        }
        private void buttonStandardSave_Click(object sender, RoutedEventArgs e)
        {
            SaveStandardFile(false);
            this.Cursor = null;
        }

        /// <summary>
        /// Saves the standard data and, unless blnExportSave is true, deletes unreferenced image
        /// files and shows a completion message. The selected set's ID, or -1 when no set is
        /// selected, goes to SaveCustomSetData. An edited selected set is then updated, written,
        /// and its manager becomes m_StandardManager. Every call rebuilds the cut list context menu
        /// from m_StandardManager and clears m_StandardEdited.
        /// </summary>
        private void SaveStandardFile(bool blnExportSave=false)
		{
            this.Cursor = Cursors.Wait;
            _2xUtility.DoEvents();
            int standardSetID = -1;

                    _2xStandardSetData selectedSet = GetSelectedStandardSet();
                    if(selectedSet!=null)
                    {
                        standardSetID = selectedSet.StandardSetID;
                    }
                    SaveCustomSetData(standardSetID);

            if (selectedSet != null && selectedSet.IsEdited == true)
            {
                UpdateExistingStandardDataSet(ref selectedSet);
                selectedSet.SaveSetData();
                m_StandardManager = selectedSet.StandardSetDataManager;
            }

            if (blnExportSave == false)
            {
                string image_path = _2xUtility.UserAppDataPath + "\\image";

                if (Directory.Exists(image_path))
                {
                    // Each known subfolder of the user's image folder is matched to a tree view,
                    // or for Polygon to the imported model list; subfolders with other names are
                    // skipped by the continue.
                    foreach (string dir_path in Directory.GetDirectories(image_path))
                    {
                        TreeView treeView = null;
                        List<_2xStandardInportModel> listOtherType = null;
                        string dir_name = Path.GetFileName(dir_path);
                        switch (dir_name)
                        {
                            case "Lumber":
                                treeView = treeView_Lumber;
                                break;
                            case "PineBoard":
                                treeView = treeView_PineBoard;
                                break;
                            case "Plywood":
                                treeView = treeView_Plywood;
                                break;
                            case "Cylinder":
                                treeView = treeView_Cylinder;
                                break;
                            case "RoundBoard":
                                treeView = treeView_RoundBoard;
                                break;
                            case "Polygon":
                                listOtherType = m_StandardManager.ListOtherObject;
                                break;
                            default:
                                continue;
                        }
                        // An image is kept when a standard in the matching tree view, or an
                        // imported model, has exactly this path; files referenced by neither are
                        // deleted.
                        foreach (string image_file_path in Directory.GetFiles(image_path + "\\" + dir_name))
                        {
                            bool exist = false;
                            // For Polygon the tree view stays null, so the dir_name test must come
                            // first or treeView.Items would be read on null.
                            if (dir_name != "Polygon" && treeView.Items != null)
                            {
                                foreach (TreeViewItem item in treeView.Items)
                                {
                                    if ((item.Tag as _2xStandard).ImagePath == image_file_path)
                                    {
                                        exist = true;
                                        break;
                                    }
                                }
                            }
                            else if (listOtherType !=null)
                            {
                                foreach (_2xStandardInportModel stdInportModelItem in listOtherType)
                                {
                                    if (stdInportModelItem.ImagePath == image_file_path)
                                    {
                                        exist = true;
                                        break;
                                    }
                                }
                            }
                            if (exist == false)
                            {
                                try
                                {
                                    // Opening for read and write before deleting throws if the
                                    // file is in use; that lands in the catch and leaves the file
                                    // in place without stopping the save.
                                    using (FileStream fs = new FileStream(image_file_path, FileMode.Open, FileAccess.ReadWrite, FileShare.Delete))
                                    {
                                        if (fs != null)
                                        {
                                            fs.Close();
                                            File.Delete(image_file_path);
                                        }
                                    }
                                }
                                catch
                                {
                                    // フォルダを開いているなどで削除できないかも。
                                    // その場合は、動作を止めるわけではないので・・・何もしない
                                }
                            }
                        }
                    }
                }
            }

            CreateContextMenuCutList(m_StandardManager);
            m_StandardEdited = false;
            this.Cursor = null;

            if (blnExportSave == false)
            {
                string strMessage = Properties.Resources.MainWindowStandardSaveConf;
                CustomMessageBox.Show(this, strMessage, Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Information);
            }

		}

		/// <summary>
		/// When m_StandardEdited is clear, returns true without asking. Otherwise it asks whether
		/// to save and returns false only when the user cancels. displaySavedMsg is passed as
		/// blnExportSave, so true skips the image cleanup and the completion message in
		/// SaveStandardFile.
		/// </summary>
		private bool CheckStandardSaved(bool displaySavedMsg = false, bool islanguageChange = false)
		{
            if (m_StandardEdited == false) return true;            
            string strMessage = Properties.Resources.MainWindowStandardDatachangedNotify;
            MessageBoxResult ret = CustomMessageBox.Show(this, strMessage, Properties.Resources.mainmsgTtlConf, Properties.Resources.mainSaveCnfBtnCancel, Properties.Resources.mainSaveCnfBtnNo, Properties.Resources.mainSaveCnfBtnYes);
            if (ret == MessageBoxResult.Cancel) return false; //「キャンセル」が押されたらfalseを返す。
            if (ret == MessageBoxResult.Yes) //「はい」が押されたら標準部材のデータを保存する。
			{
                SaveStandardFile(displaySavedMsg);
                this.Cursor = null;
            }
            // Outside a language change, "No" leaves m_StandardEdited set, so the question comes
            // up again at the next check.
            if (islanguageChange && ret == MessageBoxResult.No)
            {
                //言語切り替え時に保存せずに閉じる時は初期化
                m_StandardEdited = false;
            }
            return true;
        }


        /// <summary>
        /// Exports the selected standard set as CSV or as a CADIY_STD file, chosen by the button
        /// that raised the event. An edited set is saved first, the set is then reloaded, and
        /// m_StandardManager switches to its manager. The export helpers return an error text and
        /// fill in the target path and data; the file itself is written here.
        /// </summary>
        private void buttonStandardExport_Click(object sender, RoutedEventArgs e)
        {
            _2xStandardSetData selectedSet = GetSelectedStandardSet();

            if(selectedSet==null)
            {
                CustomMessageBox.Show(this, Properties.Resources.MainWindowStandard_SelectExportSet, Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Stop);            
                return;
            }

            if(selectedSet.IsEdited == true)
            {
                UpdateExistingStandardDataSet(ref selectedSet);
                selectedSet.SaveSetData();
            }

            selectedSet.LoadSetData();
            m_StandardManager = selectedSet.StandardSetDataManager;

            selectedSet.IsEdited = false;
            selectedSet.IsLoaded = true;

            // 出力処理
            System.Windows.Controls.Button clickedExportButton = sender as System.Windows.Controls.Button;           

            string filter = Properties.Resources.mainWindowStandardDatFilter;
            eExportImportFileType exportType = eExportImportFileType.cadiy_std;
            string errorMsg = "";
            int standardRecordCount = 0;
            StringBuilder sbCsvData = new StringBuilder();
            byte[] outData = new byte[] { };



            string strFilePath = "";
            // buttonStandardExport is the CSV button; any other button takes the CADIY_STD path.
            if (clickedExportButton.Name == buttonStandardExport.Name) //CSV
            {
                exportType = eExportImportFileType.CsvFile;
                errorMsg = this.ExportProcess_CSV(selectedSet, ref sbCsvData,ref standardRecordCount, ref strFilePath);              
            }
            else
            {
                errorMsg = this.ExportProcess_CADIYSTD(selectedSet, ref outData, ref strFilePath);                
            }
            if(string.IsNullOrEmpty(errorMsg))
            {
                // An empty path with no error ends the export without writing anything or showing
                // a message.
                if(string.IsNullOrEmpty(strFilePath))
                {
                    return;
                }


                // 選択フォルダに出力
                FileStream stream = null;
                try
                {
                    if (exportType == eExportImportFileType.cadiy_std)
                    {
                        // FileMode.Create overwrites any existing file with the same name.
                        stream = new FileStream(strFilePath, FileMode.Create, FileAccess.Write);
                        stream.Write(outData, 0, outData.Length);
                    }
                    else
                    {
                        // CSV text is written in Shift_JIS, and WriteAllText also replaces any
                        // existing file.
                        Encoding encoding = Encoding.GetEncoding("Shift_JIS");
                        System.IO.File.WriteAllText(strFilePath, sbCsvData.ToString(), encoding);                        
                    }
                }
                catch
                {
                    // A write failure in either format becomes the export failure message, and the
                    // finally block closes the stream whether or not Write succeeded.
                    errorMsg = Properties.Resources.mainWindowStandardExportFail + "\r\n";// "書き込みに失敗しました。";
                }
                finally
                {
                    if(stream != null)
                    {
                        stream.Close();
                        stream = null;
                    }
                }
                if (!string.IsNullOrEmpty(errorMsg))
                {
                    CustomMessageBox.Show(this, errorMsg, Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Stop);
                    return;
                }
                // 出力完了メッセージを表示
                errorMsg = Properties.Resources.mainWindowStandardExportFinished + "\r\n";
                // Only a CSV export reports a record count, taken from standardRecordCount as
                // filled in by ExportProcess_CSV.
                if (exportType == eExportImportFileType.CsvFile)
                {
                    errorMsg += "\r\n";
                    errorMsg += Properties.Resources.mainWindowStandardExportCnt + standardRecordCount.ToString() + " " + Properties.Resources.ImportCsvWindowTBOKItems;
                }
                CustomMessageBox.Show(this, errorMsg, Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Information);   
            }
            else
            {
                CustomMessageBox.Show(this, errorMsg, Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Stop);
            }
            return;
        }

        /// <summary>
        /// Imports standard data from a CSV or CADIY_STD file picked in a file dialog, with the
        /// format set by the button that was clicked. The picked extension must match the expected
        /// one after lowering its case; for example, "DATA.CSV" passes for CSV. Before importing,
        /// an edited selected set is saved and, if saving returns an empty error, reloaded and made
        /// current.
        /// </summary>
        private void buttonStandardImport_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.Button clickedImportButton = sender as System.Windows.Controls.Button;
            string filter = Properties.Resources.mainWindowStandardDatFilter;
            eExportImportFileType exportType = eExportImportFileType.cadiy_std;
            string fileExtension = _2xStandardExportImport.EXTENISION_FILE_EXPORT_IMPORT;
            string errorMsg = ""; 
            bool blnNewSetDataAdded = false;
            if (clickedImportButton.Name == buttonStandardImport.Name) //CSV
            {
                filter = Properties.Resources.mainWindowStandardcsvFilter;
                exportType = eExportImportFileType.CsvFile;
                fileExtension = ".csv";                
            }
            var dialog = new WF.OpenFileDialog();
            dialog.Title = Properties.Resources.mainWindowStandarddltTitleImport;
            dialog.FileName = "";
            dialog.Filter = filter;
            dialog.InitialDirectory = _2xUtility.GetSoftExportDataFolder(true);

            WF.DialogResult result = dialog.ShowDialog(); // ダイアログの表示
            if (result != WF.DialogResult.OK) return;

            string fileName = dialog.FileName;

            if (Path.GetExtension(fileName).ToLower() != fileExtension)
            {
                //対象でないファイルを選択された
                string datFileType = (exportType == eExportImportFileType.cadiy_std) ? "CADIY_STD" : "CSV";
                errorMsg = String.Format(Properties.Resources.mainWindowStandardcsvFilenotExist, datFileType);
                CustomMessageBox.Show(this, errorMsg, Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Stop); //対象CSVでないファイルを選択
                return;
            }
            

            _2xStandardSetData selectedStandardSet = null;            
            this.GetSelectedStandardSetType(ref selectedStandardSet);
            if (selectedStandardSet != null)
            {
                //変更があったら保存しとく
                if (selectedStandardSet.IsEdited == true)
                {
                    UpdateExistingStandardDataSet(ref selectedStandardSet); //編集モードで表示モデルの更新を行ってないとき
                    // An empty result from SaveSetData counts as success. On failure the set keeps
                    // its edited flag, and the import still goes ahead.
                    if (string.IsNullOrEmpty(selectedStandardSet.SaveSetData()))
                    {
                        selectedStandardSet.IsEdited = false;
                        selectedStandardSet.HasSaved = true;                    
                        selectedStandardSet.LoadSetData();
                        m_StandardManager = selectedStandardSet.StandardSetDataManager;
                    }
                }
            }
            else
            {
                //何故か標準部材リストが未選択 = ありえないので処理はしない。                
                return;
            }


            bool blnImportSuccess = false;
            if (exportType == eExportImportFileType.CsvFile)
            {
                // m_ImportCsvDialog holds the dialog only while the import runs; the finally
                // clears it on every exit, including the cancel return.
                m_ImportCsvDialog = new ImportCsvWindow();
                try
                { 
                m_ImportCsvDialog.Owner = this; //これを設定しないとマウスイベントが引けることになる。
                if (m_IsTabletMode == true)
                {
                    m_ImportCsvDialog.Activate();
                    m_ImportCsvDialog.WindowState = WindowState.Maximized;
                    m_ImportCsvDialog.Topmost = true;
                    m_ImportCsvDialog.ShowMaxRestoreButton = false;
                }
                    m_ImportCsvDialog.LoadFilePath = fileName;
                    _2xStandardSetData newStandardSet = new _2xStandardSetData();
                    // A fresh set object is passed in here, and the method's result tells the
                    // dialog through IsStandardSetMaxCountReached.
                    m_ImportCsvDialog.IsStandardSetMaxCountReached = this.CheckSetsMaxCountAndUpdateNewID(ref newStandardSet);
                    bool? resultimp = m_ImportCsvDialog.ShowDialog();
                    // A false dialog result, or a dialog left without a StandardManager, ends the
                    // import with no message.
                    if (resultimp == false || m_ImportCsvDialog.StandardManager == null) //cancel
                    {
                        return;
                    }
                    blnImportSuccess = this.IsSetImportProocessSuccess_CSV(ref newStandardSet, ref selectedStandardSet);
                }
                finally
                {
                    m_ImportCsvDialog = null;
                }
            }
            else
            {
                // In the three-button prompt, Yes or OK selects NewImport and No selects
                // AdditionalImport; any other result cancels.
                eImportType importType = eImportType.AdditionalImport; //初期値として下部の追加ボタンが押された動作にする

                MessageBoxResult mret = MessageBoxResult.Cancel;
                string strMessage = Properties.Resources.MainWindowStandard_MsgStdSetImport;
                mret = CustomMessageBox.Show(this, strMessage, Properties.Resources.mainSTDImportDlgTtl, Properties.Resources.mainSTDImportDlgBtnCancel, Properties.Resources.mainSTDImportDlgBtnAdd, Properties.Resources.mainSTDImportDlgBtnReplace);
                if(mret == MessageBoxResult.Yes || mret == MessageBoxResult.OK)
                {
                    importType = eImportType.NewImport;
                }
                else if (mret == MessageBoxResult.No)
                {
                    importType = eImportType.AdditionalImport;
                }
                else
                {
                    return; //キャンセル
                }

                blnImportSuccess = this.IsSetImportProcessSuccess_CADIYSTD(fileName, importType, ref selectedStandardSet, ref blnNewSetDataAdded);
            }

            if (blnImportSuccess == true)
            {
                errorMsg = Properties.Resources.mainWindowStandardImportFinished;
                CustomMessageBox.Show(this, errorMsg, Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            else
            {
                // If the import fails after blnNewSetDataAdded was set, no failure message is
                // shown here.
                if (blnNewSetDataAdded == false)
                {
                    errorMsg = Properties.Resources.ErrorDatImportFailed; //インポートファイルエラー
                    CustomMessageBox.Show(this, errorMsg, Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Stop);
                }
            }
        }
    }
}
