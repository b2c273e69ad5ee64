/*
 * Builds and drives the polygon-parts preview in the main window. Selecting a list item refills
 * m_AddPreModel, either with meshes loaded from a .dmesh file or with a copy of an imported part.
 * Importing an STL, OBJ or MQO file puts a single _2xBoolean preview in m_AddPreModel and opens a
 * non-modal ModelImportWindow. That window's events change the preview's color, opacity, specular
 * or scale, and they either register the preview as a new list item in a genre or write edits back
 * to an existing item. Every handler that indexes m_AddPreModel[0] expects the preview list to be
 * non-empty. Import and edit switch the parts controls off, and the window's WindowClosed handler
 * switches them back on and reselects an item.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;
using OpenTK;
using WindowState = System.Windows.WindowState;
using OpenTK.Graphics.OpenGL;
using OpenTK.Graphics;
using MaterialDesignThemes.Wpf;
using MahApps.Metro.Controls;
using System.Xml.XPath;
using System.IO;
using System.Windows.Forms.Integration;

namespace caDiy3D
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindow : MetroWindow
    {
        /// <summary>
        /// Shows the given item, or the current selection, as the preview. tab_change=false lets an
        /// already checked item return early, and scroll expands its genre and scrolls to it. Old
        /// previews are finalized before new ones are built, and the scene is drawn either through
        /// ReplacePreview or through a plain RenderScene.
        /// </summary>
        private void StandardPolygonListItemView(bool tab_change, bool scroll, ModelListItem_Polygon item = null)
        {
            // 自由変形ボタンパネル非表示
            wpanelStandardOnlyEdit.Visibility = Visibility.Collapsed;
            // スタンダードパーツ編集ボタンパネル表示
            wpanelModelListMove.Visibility = Visibility.Visible;
            // サポートモデルリストの各ボタンのEnabledをコントロール
            SetEnabledDisabledStandaarddAddReplaceButton(spanelPolygonList);

            // An item that is not visible is dropped, so the method falls back to whatever is
            // currently selected.
            if (item != null && item.Visibility != Visibility.Visible)
            {
                item = null;
            }

            if (item == null)
            { 
                //チェック無しの対応
                WrapPanel wrap = new WrapPanel();
                // Looks up the checked polygon item; a null result means nothing is selected,
                // which leads to the fallbacks below.
                item = GetSelectedListItem(spanelPolygonList, ref wrap, ModelListItemType.eTypePolygon) as ModelListItem_Polygon;
                if (item == null)
                {
                    //置換表示中
                    if (spanelReplaxeButton.IsVisible == true)
                    {
                        // While the replace button panel is visible, no item is picked
                        // automatically and the current preview is left as it is.
                        return;
                    }

                    // Asks SetListItemSelect for an item with argument 1. If that also yields
                    // nothing, the previews are cleared and only the default floor scene is drawn.
                    item = SetListItemSelect(spanelPolygonList, 1) as ModelListItem_Polygon;
                    if (item == null)
                    {
                        // Each discarded preview gets FinalizeGL before the list is replaced by a
                        // new empty one.
                        if (m_AddPreModel.Count > 0)
                        {
                            foreach (var amodel in m_AddPreModel)
                            {
                                amodel.FinalizeGL();
                            }
                        }
                        m_AddPreModel = new List<_2xObject>();

                        // デフォルト床面シーン描画
                        RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
                        return;
                    }
                }
            }

            // Stays an empty new panel unless the item is found below; in that case the removal on
            // a failed mesh load acts on this empty panel.
            WrapPanel extWrap = new WrapPanel();
            if (spanelPolygonList.Children.Count > 0)
            {
                // Every child is cast to an Expander whose Content is a StackPanel with the
                // genre's WrapPanel as its first child. Any other layout throws an
                // InvalidCastException.
                foreach (Expander expander in spanelPolygonList.Children)
                {
                    WrapPanel wrap = (WrapPanel)((StackPanel)expander.Content).Children[0];
                    foreach (ModelListItem mw in wrap.Children)
                    {
                        if (mw == item)
                        {
                            if (scroll == true)
                            {
                                // 現在位置へ飛ばす
                                expander.IsExpanded = true;
                                ((EditableTitleGrid)expander.Header).BringIntoView();
                                // The order is: expand the genre, bring its header into view, call
                                // DoEvents, then bring the item itself into view.
                                _2xUtility.DoEvents();
                                item.BringIntoView();
                            }

                            // Reselecting an already checked item without a tab change leaves the
                            // existing preview untouched and skips the rebuild below.
                            if (item.IsChecked == true && tab_change == false)
                                return;

                            item.IsChecked = true;
                            extWrap = wrap;
                        }
                        else
                        {
                            // All other items seen in the loop are unchecked, so the matched item
                            // ends up as the checked one.
                            mw.IsChecked = false;
                        }
                    }
                }
            }

            // The previous previews are finalized and dropped before the new ones are built.
            if (m_AddPreModel.Count > 0)
            {
                foreach (var amodel in m_AddPreModel)
                {
                    amodel.FinalizeGL();
                }
            }
            m_AddPreModel = new List<_2xObject>();

            // Standard items (eTypePolygon) load a mesh from a .dmesh file. Any other type is an
            // imported part whose InportPartObject is copied instead.
            if (item.Type == ModelListItemType.eTypePolygon)
            {

                // Builds a relative path from the image's parent folder name and its base name.
                // For example, ImagePath "C:\lib\chairs\sofa.png" gives "chairs\sofa.dmesh".
                string dmeshFile = System.IO.Path.Combine(System.IO.Path.GetFileName(System.IO.Path.GetDirectoryName(item.ImagePath)), System.IO.Path.GetFileNameWithoutExtension(item.ImagePath) + ".dmesh");

                // A negative index means the mesh manager could not build the model.
                int mitem = m_MeshModelMng.GenerateModel(dmeshFile);
                if (mitem < 0)
                {
                    string sBuf = string.Format(Properties.Resources.mainmsggallerybadmodel, item.ModelName);
                    CustomMessageBox.Show(this, sBuf, Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Error);
                    // The broken item is removed from its genre panel after the error message
                    // naming it is shown.
                    extWrap.Children.Remove(item);
                    return;
                }

                MeshInfoItem mi = m_MeshModelMng.GetItem(mitem);
                // One preview is built per piece in the set. For example, MeshNumberPerSet = 4
                // gives four _2xPolygon previews, and the index i is passed on so each piece can
                // be placed separately.
                for (var i = 0; i < mi.MeshNumberPerSet; i++)
                {
                    m_AddPreModel.Add(null);
                    // The slot is the index of the null that was just appended, so each new
                    // polygon fills its own entry.
                    int slot = m_AddPreModel.Count - 1;
                    // Without snap vertices the mesh is built from MeshDiv; otherwise the snap and
                    // AABB vertex arrays are used.
                    if (mi.SnapVertex == null)
                    {
                        m_AddPreModel[slot] = new _2xPolygon(dmeshFile, mitem, mi.MeshDiv);
                    }
                    else
                    {
                        m_AddPreModel[slot] = new _2xPolygon(dmeshFile, mitem, mi.SnapVertex, mi.AABBVertex);
                    }

                    _2xPolygon p = m_AddPreModel[slot] as _2xPolygon;
                    p.CommentText = item.ModelName;
                    p.ModelName = dmeshFile;
                    p.ListLine = mi.EdgeListID;
                    // Size and StandardSize both start from the mesh's AABB.
                    p.Size = mi.MeshAABB;
                    p.StandardSize = mi.MeshAABB;
                    p.Diffuse = mi.MeshColor;
                    p.Specular = mi.MeshSpecular;
                    p.SpecificGravity = mi.MeshWeight;
                    p.UnitPrice = mi.MeshPrice;
                    p.MakerName = mi.MakerName;
                    p.BrandName = mi.BrandName;
                    p.MakerURL = mi.MakerURL;
                    p.Remarks = mi.Remarks;
                    p.PreviewOffset = mi.Offset;
                    p.NumberPerSet = mi.MeshNumberPerSet;
                    p.SubPartsName = mi.MeshSubPartsName;
                    // Both texture IDs start at 0 for a fresh preview.
                    p.ObjectTextureID = 0;
                    p.TextureID = 0;
                    // The preview is assigned to the layer that is currently active.
                    p.Layer = this.NowLayerID();

                    //配置・保存座標ずれ調整
                    AdjustPreviewModelPlacement(p, i, false);

                    // Sub-part list entries are created for each piece only when the mesh declares
                    // sub-part names.
                    if (mi.MeshSubPartsName.Count > 0)
                    {
                        ModelListItem_SubPartsCreate(item, p, i, extWrap, null);
                    }
                }

                // 編集ボタン Disabled
                buttonPolygonEdit.IsEnabled = false;
                // Standard meshes cannot be edited or deleted here, but they can still be moved
                // between groups.
                ButtonPolygonDelete.IsEnabled = false;
                buttonModelGroupUp.IsEnabled = true;
                buttonModelGroupDown.IsEnabled = true;
            }
            else
            {
                m_AddPreModel.Add(null);
                // An imported part has a single preview, copied from the item's stored object.
                m_AddPreModel[0] = new _2xBoolean(item.InportPartObject);
                // Centred on the camera's X/Z and lifted so the bottom sits 0.1 above the floor.
                // For example, Size.Y = 40 gives Y = 20.1.
                m_AddPreModel[0].Location = new Vector3((float)m_Camera.vCenter.X, m_AddPreModel[0].Size.Y / 2.0f + 0.1f, (float)m_Camera.vCenter.Z);

                // Imported parts can be edited only when limit mode is off; delete and the group
                // buttons stay enabled.
                bool canEdit = (m_LimitMode == false);
                buttonPolygonEdit.IsEnabled = canEdit;
                ButtonPolygonDelete.IsEnabled = true;
                buttonModelGroupUp.IsEnabled = true;
                buttonModelGroupDown.IsEnabled = true;
            }

            // In replace mode the preview is drawn through ReplacePreview after the preserve
            // checkbox is updated; otherwise the scene is drawn directly.
            if (spanelReplaxeButton.IsVisible)
            {
                //選択中のサブパーツも考慮した結果、残すのチェックボックスの有効()を設定
                EnabledDisabledPreserveCheckBox();

                ReplacePreview();
            }
            else
            {
                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
            }
        }

        /// <summary>
        /// Imports a 3D file into a single _2xBoolean preview and opens ModelImportWindow
        /// non-modally, with the OK handler set to register a new list item.
        /// </summary>
        private void buttonPolygonInport_Click(object sender, RoutedEventArgs e)
        {
            var dlg = new System.Windows.Forms.OpenFileDialog();
            dlg.Filter = Properties.Resources.MainWindowStandarddlgFilterImport3dModel;
            dlg.ShowDialog();
            // A cancelled dialog leaves FileName empty, so nothing is imported.
            if (dlg.FileName == "")
                return;

            string ex = System.IO.Path.GetExtension(dlg.FileName);

            _2xBoolean mdl = new _2xBoolean();
            mdl.OriginalModelType = ModelType.eModelTypePolygon;

            // The extension is lower-cased so that ".STL", ".Obj" and similar forms match the
            // cases below.
            ex = ex.ToLower();
            // m_AddPreModelTimer is switched off while the importer runs and switched on again
            // after the switch.
            m_AddPreModelTimer.Enabled = false;
            switch (ex)
            {
                case ".stl":
                    mdl.CreateModel_Inport_STL(dlg.FileName);
                    break;
                case ".obj":
                    mdl.CreateModel_Inport_OBJ(dlg.FileName);
                    break;
                case ".mqo":
                    mdl.CreateModel_Inport_MQO(dlg.FileName);
                    break;
            }
            m_AddPreModelTimer.Enabled = true;

            //インポートファイルの不具合チェック
            if (mdl.MeshVertex == null || mdl.MeshVertex.Length == 0 ||
                mdl.MeshFaceInfo == null || mdl.MeshFaceInfo.Count == 0)
            {
                // Reached when the importer left no vertices or no faces, including when the
                // extension matched none of the three cases.
                CustomMessageBox.Show(this, Properties.Resources.MainWindowStandardError3dImport, Properties.Resources.mainmsgTtlConf,
                                                MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            // 開くメインウィンドウ
            ModelImportWindow win = new ModelImportWindow();
            // 呼び出しメソッドを登録
            win.SpecularSliderValueChanged += WinModelImport_SpecularSliderValueChanged;
            win.OpacitySliderValueChanged += WinModelImport_OpacitySliderValueChanged;
            win.ModelColorChanged += WinModelImport_ModelColorChanged;
            win.ModelUnitAxisChanged += WinModelImport_ModelUnitAxisChanged;
            // The OK and Cancel events are wired to the new-item handlers; the edit path wires the
            // edit handlers instead.
            win.ModelOkClicked += WinModelImport_ModelOkClicked;
            win.ModelCancelClicked += WinModelImport_ModelCancelClicked;
            win.WindowClosed += WinModelImport_WindowClosed;
            win.ModelNamePriceWeightValueChanged += WinModelImport_NamePriceWeightValueChanged;

            win.ModelName = System.IO.Path.GetFileNameWithoutExtension(dlg.FileName);
            // A fresh import starts with weight 100, price 100 and empty remarks.
            win.ModelWeight = 100.0f;
            win.ModelPrice = 100;
            win.ModelRemarks = "";
            // ジャンルコンボボックスにセットするジャンルを転送
            win.sPanelChildren = spanelPolygonList.Children;

            // Only MQO files supply a material, which is copied into the window. Opacity is (1 −
            // alpha) × 100, rounded; for example, alpha 0.75 gives 25.
            if (ex == ".mqo")
            {
                win.ModelColor = System.Windows.Media.Color.FromRgb((byte)(mdl.Diffuse.R * 255.0f), (byte)(mdl.Diffuse.G * 255.0f), (byte)(mdl.Diffuse.B * 255.0f));
                win.ModelOpacity = (int)Math.Round(((1.0f - mdl.Diffuse.A) * 100.0f));
                win.ModelSpecular = mdl.Specular;
            }

            // スタンダードなパーツジャンル初期化
            win.ClearGenre();
            // The genre combo lists the expander titles in panel order, then a separator, then a
            // new-genre title. Because of this, an expander's index in the panel is also its index
            // in the combo.
            foreach (var child in spanelPolygonList.Children)
            {
                EditableTitleGrid ghead = (EditableTitleGrid)((System.Windows.Controls.Expander)child).Header;
                win.AddGenre(ghead.Title);
            }

            win.AddGenre(new System.Windows.Controls.Separator());   //セパレータ
            // 新規ジャンルを追加ジャンル登録
            win.AddGenre(GetNewGenreTitle(Properties.Resources.mainPartsAddComboItemnewgenre));

            ModelListItem_Polygon model = new ModelListItem_Polygon();
            // The helper may replace model through ref; whatever it leaves there is later handed
            // to the window as EditModel.
            Expander targetexp = GetSelectedGenreExpander(ref model);

            if (targetexp == null)
            {
                win.GenreSelectIndex = 0;
            }
            else
            {
                var selindex = spanelPolygonList.Children.IndexOf(targetexp);
                // If the expander is not found in the panel (IndexOf returns -1), the first genre
                // is selected.
                if (selindex < 0)
                    selindex = 0;
                win.GenreSelectIndex = selindex;
            }

            //ウィンドウの位置設定
            var intptr = new System.Windows.Interop.WindowInteropHelper(this).Handle;
            GetWindowDC(intptr);
            RECT windowsrect = new RECT();
            // The capture location is the host control's origin plus the window's screen left/top
            // and half of the GL control's size, divided by the DPI scale. For example, left 100,
            // width 800 and scale 1.25 add (100 + 400) / 1.25 = 400.
            GetWindowRect(intptr, ref windowsrect);
            System.Windows.Point apoint = this.PointFromScreen(this.WinFormsHost.PointToScreen(new System.Windows.Point(0, 0)));

            apoint.X = apoint.X + (windowsrect.left + (float)glControl1.Width / 2.0f) / m_DpiScale.X;
            apoint.Y = apoint.Y + (windowsrect.top + (float)glControl1.Height / 2.0f) / m_DpiScale.Y;

            win.CaptureLocation = apoint;
            win.DpiScale = m_DpiScale;

            win.ModelCaptureStarted += window_ModelCaptureStarted;
            win.ModelCaptureEnded += window_ModelCaptureEnded;
            win.ModelCaptureExecute += window_ModelCaptureExecute;

            // The preview takes its material and pricing from the window's current values. For
            // formats other than MQO, those are the window's defaults.
            mdl.OriginalModelType = ModelType.eModelTypePolygon;
            mdl.Location = new Vector3((float)m_Camera.vCenter.X, mdl.Size.Y / 2.0f + 0.1f, (float)m_Camera.vCenter.Z);
            mdl.StandardSize = new Vector3(mdl.Size);
            mdl.ObjectTextureID = 0;
            mdl.TextureID = 0;
            // Alpha is 1 − opacity × 0.01; for example, opacity 25 gives alpha 0.75.
            mdl.Diffuse = new OpenTK.Graphics.Color4((float)(win.ModelColor.R / 255.0f), 
                                                     (float)(win.ModelColor.G / 255.0f), 
                                                     (float)(win.ModelColor.B / 255.0f), 
                                                     1.0f - (float)win.ModelOpacity * 0.01f);
            mdl.Specular = win.ModelSpecular;
            mdl.SpecificGravity = win.ModelWeight;
            mdl.UnitPrice = win.ModelPrice;
            // SetWeightPrice runs after both SpecificGravity and UnitPrice have been set.
            mdl.SetWeightPrice();
            mdl.Remarks = win.ModelRemarks;
            mdl.CommentText = win.ModelName;

            // The old previews are finalized and replaced by the single import, so every
            // import-window handler that reads m_AddPreModel[0] works on this model.
            foreach (var amodel in m_AddPreModel)
            {
                amodel.FinalizeGL();
            }
            m_AddPreModel = new List<_2xObject>();
            m_AddPreModel.Add(mdl);

            // Applies the same defaults the unit/axis handler falls back to (scale 1, axis 1).
            // Location is then recomputed because the size may have changed.
            mdl.ModelScaleAxisChange(1.0f, 1);
            mdl.Location = new Vector3((float)m_Camera.vCenter.X, mdl.Size.Y / 2.0f + 0.1f, (float)m_Camera.vCenter.Z);


            //初回にフォーカス
            _2xCamera camera2 = new _2xCamera(m_Camera);
            var vCenter = m_Camera.vCenter;
            vCenter.Y = 0.1f;//詳細度分割時に床面が無いので床面に対応して僅かに浮かせて調整
            camera2.vCenter = vCenter;
            camera2.Position();

            CameraAnimation(camera2);

            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);


            // The list selection is changed with argument -1 before the window opens.
            SetListItemSelect(this.spanelPolygonList, -1);

            win.EditModel = model;

            //バリデシング穴判定推奨パーツ変形操作系を無効状態
            SetPartsImportModeControlEnabled(false);

            // Show is non-modal and returns at once. The parts controls stay disabled until
            // WinModelImport_WindowClosed runs.
            win.Show();
        }

        /// <summary>
        /// 値いじる時にもメッシュのAABBを取るので、StandardMenuItem の更新は WinModelImport_WindowClosed から移動します。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WinModelImport_WindowClosed(object sender, EventArgs e)
        {
            //バリデシング穴判定推奨パーツ変形操作系を前に戻す
            SetPartsImportModeControlEnabled(true);

            // Re-enables the parts controls, then rebuilds the preview. Unchecking EditModel first
            // keeps StandardPolygonListItemView from taking its "already checked" early return, so
            // the item is shown again and scrolled to.
            ModelImportWindow wnd = sender as ModelImportWindow;
            if (wnd != null)
            {
                ModelListItem_Polygon editItem = wnd.EditModel;
                if (editItem != null)
                {
                    if (editItem.IsChecked == true)
                    {
                        editItem.IsChecked = false;
                    }
                    StandardPolygonListItemView(false, true, editItem);
                }
                else
                {
                    // With no EditModel, or when the sender is not an import window, the current
                    // selection is shown without scrolling.
                    StandardPolygonListItemView(false, false, null);
                }
            }
            else
            {
                StandardPolygonListItemView(false, false, null);
            }
        }

        private void WinModelImport_ModelOkClicked(object sender, EventArgs e)
        {
            ModelImportWindow wnd = sender as ModelImportWindow;
            if (wnd != null)
            {
                // props is a separate copy that becomes the stored part, while the same values are
                // also written to the live preview below.
                _2xBoolean props = new _2xBoolean(m_AddPreModel[0]);

                props.CommentText = wnd.ModelName;
                props.SpecificGravity = wnd.ModelWeight;
                props.Specular = wnd.ModelSpecular;
                props.UnitPrice = wnd.ModelPrice;
                props.SetWeightPrice();
                props.Remarks = wnd.ModelRemarks;

                m_AddPreModel[0].CommentText = wnd.ModelName;
                m_AddPreModel[0].SpecificGravity = wnd.ModelWeight;
                m_AddPreModel[0].UnitPrice = wnd.ModelPrice;
                m_AddPreModel[0].SetWeightPrice();
                m_AddPreModel[0].Remarks = wnd.ModelRemarks;

                //単純ASEファイルでもAABBと表面積が求まるよう、ここで計算し直す
                props.SetSurfaceArea_AABB(true, true);
                props.SetWeightPrice();

                if (m_AddPreModel.Count > 0)
                {
                    // The preview is finalized first and then rebuilt as a new _2xBoolean copied
                    // from itself.
                    m_AddPreModel[0]?.FinalizeGL();
                }
                m_AddPreModel[0] = new _2xBoolean(m_AddPreModel[0]);

                // The stored part carries the window's thumbnail, and a list item is created from
                // it.
                _2xStandardInportModel p = new _2xStandardInportModel(props);
                p.ImageBase64 = wnd.ImageBase64;
                ModelListItem_Polygon model = SetModelListItem_Polygon(p);

                this.SetStandardMenuItem_ModelList(ModelType.eModelTypePolygon, null, model);

                // 選択したジャンルを残す
                string genrename = wnd.ModelGenreName;
                // The window's genre is matched by exact title, and the first match is expanded
                // and used.
                WrapPanel wrap = null;
                foreach (var child in spanelPolygonList.Children)
                {
                    if (((EditableTitleGrid)((System.Windows.Controls.Expander)child).Header).Title == genrename)
                    {
                        ((System.Windows.Controls.Expander)child).IsExpanded = true;
                        wrap = (WrapPanel)((StackPanel)((System.Windows.Controls.Expander)child).Content).Children[0];
                        break;
                    }
                }
                // When no title matches, a new genre expander is created. SetGenreExpander fills
                // wrap through ref, the expander gets its header menu, and it is appended to the
                // panel.
                if (wrap == null)
                {
                    wrap = new WrapPanel();
                    Expander exp = SetGenreExpander(genrename, ref wrap);
                    EditableTitleGrid grid = (EditableTitleGrid)exp.Header;
                    this.SetStandardMenuItem_ModelList(ModelType.eModelTypePolygon, grid, null);

                    spanelPolygonList.Children.Add(exp);
                    exp.BringIntoView();
                }

                wrap.Children.Add(model);
                // Pointing EditModel at the new item makes WinModelImport_WindowClosed select and
                // scroll to it.
                wnd.EditModel = model;

                // Marks the standard parts as changed.
                m_StandardEdited = true;

                //基準モデルデータセットの追加
                AddDataSet_PartsModel(p);
            }
        }

        /// <summary>
        /// Cancel does nothing here; the window's close is handled by WinModelImport_WindowClosed.
        /// </summary>
        private void WinModelImport_ModelCancelClicked(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Applies the edit window's values to the list item, to its stored imported object, and to
        /// the live preview. Only the live preview's surface area and AABB are recalculated.
        /// </summary>
        private void WinModelImport_ModelEditOkClicked(object sender, EventArgs e)
        {
            ModelImportWindow wnd = sender as ModelImportWindow;
            if (wnd != null)
            {
                ModelListItem_Polygon editItem = wnd.EditModel;

                // Alpha is 1 − opacity / 100; for example, opacity 40 gives alpha 0.6.
                OpenTK.Graphics.Color4 diffuse = new OpenTK.Graphics.Color4((float)wnd.ModelColor.R / 255.0f, 
                                                                            (float)wnd.ModelColor.G / 255.0f, 
                                                                            (float)wnd.ModelColor.B / 255.0f, 
                                                                            1.0f - (float)wnd.ModelOpacity / 100.0f);

                editItem.ModelName = wnd.ModelName;
                editItem.Property.Text = wnd.ModelName;
                editItem.Property.Diffuse = diffuse;
                editItem.Property.SpecificGravity = wnd.ModelWeight;
                editItem.Property.UnitPrice = wnd.ModelPrice;
                editItem.Property.Specular = wnd.ModelSpecular;
                editItem.Property.Remarks = wnd.ModelRemarks;

                editItem.InportPartObject.CommentText = wnd.ModelName;
                editItem.InportPartObject.Diffuse = diffuse;
                editItem.InportPartObject.Specular = wnd.ModelSpecular;
                editItem.InportPartObject.SpecificGravity = wnd.ModelWeight;
                editItem.InportPartObject.UnitPrice = wnd.ModelPrice;
                editItem.InportPartObject.Remarks = wnd.ModelRemarks;

                editItem.ToolTip = wnd.ModelName;

                editItem.ImageBase64 = wnd.ImageBase64;

                m_AddPreModel[0].CommentText = wnd.ModelName;
                m_AddPreModel[0].Diffuse = diffuse;
                m_AddPreModel[0].SpecificGravity = wnd.ModelWeight;
                m_AddPreModel[0].UnitPrice = wnd.ModelPrice;
                m_AddPreModel[0].SetWeightPrice();
                m_AddPreModel[0].Remarks = wnd.ModelRemarks;
                m_AddPreModel[0].SetSurfaceArea_AABB(true, true);

                m_StandardEdited = true;

                // Runs the shared update step for polygon parts after an edit.
                UpdateSet_EditAndDeleteProcess(null, ModelType.eModelTypePolygon);
            }
        }

        private void WinModelImport_ModelEditCancelClicked(object sender, EventArgs e)
        {
        }



        /// <summary>
        /// Rescales the imported preview from the chosen unit and axis, then keeps it standing on
        /// the floor.
        /// </summary>
        private void WinModelImport_ModelUnitAxisChanged(object sender, EventUnitAxisArgs e)
        {
            // Does nothing when the preview is not a _2xBoolean.
            _2xBoolean model = m_AddPreModel[0] as _2xBoolean;
            if (model == null)
                return;

            float scale = 1.0f;
            int scaleAxis = 1;

            // Millimetres per unit: m = 1000, mm = 1, inch = 25.4. Any other value is treated as
            // mm.
            switch (e.Unit)
            {
                case ImportUnit.impUnit_m:
                    scale = 1000.0f;
                    break;
                case ImportUnit.impUnit_mm:
                    scale = 1.0f;
                    break;
                case ImportUnit.impUnit_inch:
                    scale = 25.4f;
                    break;
                default:
                    scale = 1.0f;
                    break;
            }

            // The axis maps to an index (X = 0, Y = 1, Z = 2); any other value falls back to Y.
            switch (e.Axis)
            {
                case ImportAxis.impAxis_X:
                    scaleAxis = 0;
                    break;
                case ImportAxis.impAxis_Y:
                    scaleAxis = 1;
                    break;
                case ImportAxis.impAxis_Z:
                    scaleAxis = 2;
                    break;
                default:
                    scaleAxis = 1;
                    break;
            }


            model.ModelScaleAxisChange(scale, scaleAxis);

            // Recomputed after scaling so the new height still leaves the bottom 0.1 above the
            // floor.
            model.Location = new Vector3((float)m_Camera.vCenter.X, model.Size.Y / 2.0f + 0.1f, (float)m_Camera.vCenter.Z);
        }

        private void WinModelImport_ModelColorChanged(object sender, EventArgs e)
        {
            // The sender is the color button itself, and its solid background color becomes the
            // new RGB.
            System.Windows.Controls.Button button = sender as System.Windows.Controls.Button;
            if (button != null)
            {
                SolidColorBrush brush = button.Background as System.Windows.Media.SolidColorBrush;
                if (brush != null)
                {
                    // Only RGB changes; the current alpha, which carries the opacity, is kept.
                    m_AddPreModel[0].Diffuse = new OpenTK.Graphics.Color4((float)(brush.Color.R / 255.0f), (float)(brush.Color.G / 255.0f), (float)(brush.Color.B / 255.0f), m_AddPreModel[0].Diffuse.A);
                }
            }
        }

        private void WinModelImport_SpecularSliderValueChanged(object sender, EventArgs e)
        {
            Slider sliderSpecular = sender as Slider;
            if (sliderSpecular != null)
            {
                // The slider value is truncated and scaled by 0.01; for example, 37.9 gives
                // specular 0.37.
                int value = (int)sliderSpecular.Value; // Conversion of the double value to an int

                WrapPanel wrap = new WrapPanel();
                ModelListItem_Polygon item = GetSelectedListItem(spanelPolygonList, ref wrap, ModelListItemType.eTypePolygon) as ModelListItem_Polygon;

                m_AddPreModel[0].Specular = (float)value * 0.01f;
            }
        }

        private void WinModelImport_OpacitySliderValueChanged(object sender, EventArgs e)
        {
            Slider sliderOpacity = sender as Slider;
            if (sliderOpacity != null)
            {
                int value = (int)sliderOpacity.Value; // Conversion of the double value to an int

                WrapPanel wrap = new WrapPanel();
                ModelListItem_Polygon item = GetSelectedListItem(spanelPolygonList, ref wrap, ModelListItemType.eTypePolygon) as ModelListItem_Polygon;

                // Opacity changes only alpha, to 1 − value × 0.01; for example, 30 gives 0.7, and
                // RGB is kept.
                m_AddPreModel[0].Diffuse = new OpenTK.Graphics.Color4(m_AddPreModel[0].Diffuse.R, m_AddPreModel[0].Diffuse.G, m_AddPreModel[0].Diffuse.B, 1.0f - (float)value * 0.01f);
            }
        }

        //サムネ撮影

        private void window_ModelCaptureStarted(object sender, EventArgs e)
        {
            // Sets the capture flag before redrawing; the end event only clears the flag.
            m_CaptureWindowVisibled = true;
            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
        }

        private void window_ModelCaptureEnded(object sender, EventArgs e)
        {
            m_CaptureWindowVisibled = false;
        }

        private void window_ModelCaptureExecute(object sender, EventCaptureArgs e)
        {
            System.Windows.Rect area = e.CaptureRect;

            // The capture rectangle's doubles are truncated to whole pixels, and the screen area
            // is copied to the bitmap's origin.
            System.Drawing.Bitmap bmp = new System.Drawing.Bitmap((int)area.Width, (int)area.Height);
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp);
            g.CopyFromScreen((int)area.Left, (int)area.Top, 0, 0, bmp.Size, System.Drawing.CopyPixelOperation.SourceCopy);
            g.Dispose();

            bmp.MakeTransparent(System.Drawing.Color.White);    //アルファチャンネルを付加する為に透過させておく

            // The bitmap is saved, loaded into the image manager and the file deleted, so from
            // then on only pi holds the image data.
            string capturedPath = _2xPartsModelImageManager.SaveCapturedImage(bmp);
            _2xPartsModelImageManager pi = new _2xPartsModelImageManager(capturedPath, ModelListItemType.eTypePolygonInport);

            // 読み込んだサムネイル画像 削除
            if (System.IO.File.Exists(capturedPath))
            {
                System.IO.File.Delete(capturedPath);
            }
            ModelImportWindow wnd = sender as ModelImportWindow;
            if (wnd != null)
            {
                // The window receives the compressed Base64 form for storage and an image source
                // for its icon.
                wnd.ImageBase64 = pi.CompressedBase64Data;

                wnd.imagePolygonIcon.Source = pi.GetImageSource();
            }
        }

        //----

        private void menuItemPolygonColorGallary_Click(object sender, RoutedEventArgs e)
        {
            // Modal picker that starts at the current polygon color; the color is applied only
            // when the dialog returns true.
            ColorPickerWindow colorPickerWindow = new ColorPickerWindow()
            {
                Owner = this,
                SelectColor = m_StandardPolygonColor
            };
            if (colorPickerWindow.ShowDialog() == true)
            {
                this.ApplyPolygonColor(colorPickerWindow.SelectColor);
            }
        }

        private void ApplyPolygonColor(System.Windows.Media.Color color)
        {
            this.m_StandardPolygonColor = color;
            // Keeps the preview's alpha and replaces only RGB.
            this.m_AddPreModel[0].Diffuse = new OpenTK.Graphics.Color4((float)(color.R / 255f), (float)(color.G / 255f), (float)(color.B / 255f), this.m_AddPreModel[0].Diffuse.A);
        }

        #region オブジェクト編集


        private void buttonPolygonEdit_Click(object sender, RoutedEventArgs e)
        {
            CustomPolygonModelEdit();
        }

        private void CustomPolygonModelEdit()
        {
            ModelListItem_Polygon model = new ModelListItem_Polygon();
            // The helper may replace model through ref; without an imported object there is
            // nothing to edit, so edit and delete are disabled.
            Expander exp = GetSelectedGenreExpander(ref model);

            // モデル情報がなくなったら編集ボタン Disabled
            if (model == null || model.InportPartObject == null)
            {
                buttonPolygonEdit.IsEnabled = false;
                ButtonPolygonDelete.IsEnabled = false;
                return;
            }

            // Opens with the item's existing thumbnail, and OK is wired to the edit handler
            // instead of the new-item handler.
            ModelImportWindow win = new ModelImportWindow(model.ImageBase64);
            win.Owner = this;
            // 呼び出しメソッドを登録
            win.SpecularSliderValueChanged += WinModelImport_SpecularSliderValueChanged;
            win.OpacitySliderValueChanged += WinModelImport_OpacitySliderValueChanged;
            win.ModelColorChanged += WinModelImport_ModelColorChanged;
            win.ModelUnitAxisChanged += WinModelImport_ModelUnitAxisChanged;
            win.ModelOkClicked += WinModelImport_ModelEditOkClicked;
            win.ModelCancelClicked += WinModelImport_ModelEditCancelClicked;
            win.WindowClosed += WinModelImport_WindowClosed;
            win.ModelNamePriceWeightValueChanged += WinModelImport_NamePriceWeightValueChanged;

            win.ModelName = System.IO.Path.GetFileNameWithoutExtension(model.Property.Text);
            win.ModelWeight = model.InportPartObject.SpecificGravity;
            // Price is truncated to int; for example, 199.9 becomes 199.
            win.ModelPrice = (int)model.InportPartObject.UnitPrice;
            win.ModelColor = System.Windows.Media.Color.FromRgb((byte)(model.InportPartObject.Diffuse.R * 255.0f), (byte)(model.InportPartObject.Diffuse.G * 255.0f), (byte)(model.InportPartObject.Diffuse.B * 255.0f));
            win.ModelOpacity = (int)Math.Round(((1.0f - model.InportPartObject.Diffuse.A) * 100.0f));
            win.ModelSpecular = model.InportPartObject.Specular;
            win.ModelRemarks = model.Property.Remarks;
            // Unit and axis are locked, so an existing part cannot be rescaled here.
            win.comboboxImportUnit.IsEnabled = false;
            win.comboboxImportAxis.IsEnabled = false;
            win.sPanelChildren = this.spanelPolygonList.Children;

            //Modelを渡す
            win.EditModel = model;

            // 初期化
            win.ClearGenre();

            // Only the item's own genre is offered, so index 0 selects it.
            EditableTitleGrid grid = (EditableTitleGrid)exp.Header;
            win.AddGenre(grid.Title);
            win.GenreSelectIndex = 0;

            //ウィンドウの位置設定
            var intptr = new System.Windows.Interop.WindowInteropHelper(this).Handle;
            GetWindowDC(intptr);
            RECT windowsrect = new RECT();
            GetWindowRect(intptr, ref windowsrect);
            System.Windows.Point apoint = this.PointFromScreen(this.WinFormsHost.PointToScreen(new System.Windows.Point(0, 0)));

            apoint.X = apoint.X + (windowsrect.left + (float)glControl1.Width / 2.0f) / m_DpiScale.X;
            apoint.Y = apoint.Y + (windowsrect.top + (float)glControl1.Height / 2.0f) / m_DpiScale.Y;

            win.CaptureLocation = apoint;
            win.DpiScale = m_DpiScale;

            win.ModelCaptureStarted += window_ModelCaptureStarted;
            win.ModelCaptureEnded += window_ModelCaptureEnded;
            win.ModelCaptureExecute += window_ModelCaptureExecute;

            //上から見降ろす視線の再設定
            _2xCamera camera2 = new _2xCamera(m_Camera);
            var vCenter = m_Camera.vCenter;
            vCenter.Y = 0.1f;//詳細度分割時に床面が無いので床面に対応して僅かに浮かせて調整
            camera2.vCenter = vCenter;
            camera2.Position();
            CameraAnimation(camera2);
            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);

            //バリデシング穴判定推奨パーツ変形操作系を無効状態
            SetPartsImportModeControlEnabled(false);

            win.Show();
        }

        /// <summary>
        /// Switches the panel to polygon parts and then opens the online parts list as a modal
        /// dialog, maximized and topmost in tablet mode.
        /// </summary>
        private void buttonOnlineParts_Click(object sender, RoutedEventArgs e)
        {
            if (!canOpenOnlineModelsWindow())
                return;

            if (StackPanelButtonPolygon.Visibility == Visibility.Collapsed)
            {
                StackPanelButtonPolygon.Visibility = Visibility.Visible;
                StackPanelButtonPolygon.IsEnabled = true;
            }
            ToggleButtonPolygon.IsChecked = true;
            StandardTypeButton_Click(ToggleButtonPolygon, e);
            OpenListWindow win = new OpenListWindow(ModelInfoType.PARTS_MODEL);
            win.Owner = this;
            // While the dialog is open, each OnlinePartsAdded event registers the chosen part at
            // once.
            win.OnlinePartsAdded += OpenListWindow_OnlinePartsAdded;
            win.OnlinePartsWindowClosed += Window_OnlinePartsWindowClosed;
            if (m_IsTabletMode)
            {
                win.Activate();
                win.WindowState = WindowState.Maximized;
                win.Topmost = true;
                win.ShowMaxRestoreButton = false;
            }
            // A dialog result of true with a non-empty path for parts models registers the
            // selection once more, using the same path arguments.
            if (win.ShowDialog() == true)
            {
                if (win.ModelType == ModelInfoType.PARTS_MODEL &&
                    win.OpenFilePath != "")
                {
                    PartsModelRegistOnline(win.OpenFilePath, win.OpenImagePath, win.SelectItem.FileName);
                }
            }
        }

        private void OpenListWindow_OnlinePartsAdded(object sender, EventArgs e)
        {
            OpenListWindow win = sender as OpenListWindow;
            if (win != null)
            {
                PartsModelRegistOnline(win.OpenFilePath, win.OpenImagePath, win.SelectItem.FileName);
            }
        }

        #endregion
    }
}
