/*
 * Switches the window between walkthrough, real-print and draw modes, opens the tutorial window,
 * runs union, difference and intersection on the selected models, and drags entries in the layer
 * list. A mode change edits a copy of the caller's camera and sets which menus, toolbar buttons
 * and status-bar choices are enabled, based on the requested mode and on which toolbar is visible.
 * A Boolean request from a menu item or a toolbar button becomes an invariant mode string plus a
 * display title. BooleanOperation turns each usable selected model into a Net3dBool Solid through
 * GetFaceModel, combines them with BooleanSolid, and converts the result back into a _2xBoolean.
 * It then moves the source parts into a processing folder and pushes an undo step. All of this
 * reads and writes the shared m_SelectedModels, m_SceneModels, m_Camera and m_ScreenText fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Windows.Controls;
using System.Windows.Shapes;
using OpenTK;
using WindowState = System.Windows.WindowState;

using System.Threading;
using System.Windows.Threading;

using Net3dBool;

using Point3D = System.Windows.Media.Media3D.Point3D;
using Point = System.Windows.Point;
using Vector3 = OpenTK.Vector3;
using Vector3d = OpenTK.Vector3d;
using System.Windows.Documents;

namespace caDiy3D
{
    using System.Windows.Controls.Primitives;

    /// <summary>
    /// メインウィンドウクラスのメンバー定義
    /// </summary>
    public partial class MainWindow : MahApps.Metro.Controls.MetroWindow
    {
        #region 図面操作モードの種類
        /// <summary>
        /// Changes are made on cam, a copy of change_camera, and reach the caller only at the end.
        /// There, because the parameter is ref, the caller's variable is replaced by a new
        /// _2xCamera built from cam, and MainWindow_CameraThetaChanged is attached to that new
        /// instance. Walkthrough disables the home toolbar and clears all selection and hot state;
        /// the other modes re-enable editing.
        /// </summary>
        private void DrawingOperationModeChange(DrawingOperationMode mode,ref _2xCamera change_camera)
        {
            // カメラ設定の保存
            _2xCamera cam = new _2xCamera(change_camera);
            // The camera is rebuilt only when it is not already in eViewingCamera, so selecting
            // walkthrough again keeps the current walk position and direction.
            if (mode == DrawingOperationMode.WalkthroughMode)
            {
                if (cam.ViewingMode!=ViewingMode.eViewingCamera)
                {
                    cam.RealPrintFrameMode = false;
                    cam.viewMode = ViewMode.eViewPerspective;
                    // Vector3d is a struct, so the value is copied, edited and assigned back; this
                    // lowers the look-at center to Y = 0.
                    OpenTK.Vector3d v = cam.vCenter;
                    v.Y = 0;
                    cam.vCenter = v;
                    // phai and the new center are set before Position() is called, and vPosition
                    // is only read afterwards, on the line that sets the eye height.
                    cam.phai = 8.0f;
                    cam.Position();
					cam.ViewingMode = ViewingMode.eViewingCamera;
                    cam.fov = 65.0;
                    v = cam.vPosition;
                    // The eye height comes from the slider divided by 100; for example, a slider
                    // value of 160 gives vPosition.Y = 1.6.
                    v.Y = sliderWalkthroughEye.Value / 100;
                    cam.vPosition = v;
                    // In the walkthrough branch the camera is animated only when it was rebuilt
                    // above.
                    CameraAnimation(cam);
                }

                ToolBarHome.IsEnabled = false;

                if (menuItemHistory.Visibility == System.Windows.Visibility.Visible)
                {
                    menuItemHistory.Visibility = Visibility.Collapsed;
                }

                // Selects the fourth perspective entry and locks the combo, so the perspective
                // can't be changed while walking.
                cmbStatusBarPers.SelectedIndex = 3;
                cmbStatusBarPers.IsEnabled = false;

                // Drops every selection and hover highlight, including the hot face and the hot
                // group member counter, so no model stays marked as editable or highlighted in
                // walkthrough.
                m_Navigation.IsFigureMode = false;
                foreach (_2xObject model in m_SelectedModels)
                {
                    model.Selected = false;
                }
                this.m_SelectedModels.Clear();
                foreach (var item in this.m_SceneModels)
                {
                    item.Hot = false;
                    item.HotFaceIndex = FaceIndex.Non;
                }
                this.m_nHotModelGroupMember = 0;
                this.m_HotModel = null;

                // SetProperty runs after the selection is cleared, so it sees an empty selection.
                SetProperty();
            }
            else
            {
                // Real print switches to an eye view with a 21-degree field of view and frame mode
                // on. Unlike the draw branch it calls no CameraAnimation, so the new settings
                // reach the caller only through change_camera at the end.
                if (mode == DrawingOperationMode.RealPrintMode)
                {
                    if (cam.RealPrintFrameMode == false || cam.ViewingMode==ViewingMode.eViewingCamera)
                    {
                        cam.fov = 21.0;
						cam.ViewingMode = ViewingMode.eViewingEye;
						cam.RealPrintFrameMode = true;
                    }
                }
                else if (mode == DrawingOperationMode.DrawMode)
                {
                    // Draw mode resets to a 20-degree eye view without the print frame, but only
                    // when coming from print-frame or walkthrough camera settings; an ordinary eye
                    // view is left as it is.
                    if (cam.RealPrintFrameMode || cam.ViewingMode== ViewingMode.eViewingCamera)
                    {
                        cam.fov = 20.0;
						cam.ViewingMode = ViewingMode.eViewingEye;
						cam.RealPrintFrameMode = false;
                        CameraAnimation(cam);
                    }

                }

                ToolBarHome.IsEnabled = true;

                cmbStatusBarPers.IsEnabled = true;

                // 履歴の表示・格納は通常モードから表示された場合だけ
                setMathistoryVisibleCollpased();

                m_Navigation.IsFigureMode = true;
                // The move, rotate, size, cut and round commands are re-enabled only when nothing
                // is selected; with a selection their state is left unchanged here.
                if (m_SelectedModels.Count == 0)
                {
                    this.tbButtonEditMove.IsEnabled = true;
                    this.tbButtonEditFreeRot.IsEnabled = true;
                    this.tbButtonEditSize.IsEnabled = true;
                    this.tbButtonEditCut.IsEnabled = true;
                    this.tbButtonEditRound.IsEnabled = true;

                    this.MenuEditMove.IsEnabled = true;
                    this.MenuEditFreeRot.IsEnabled = true;
                    this.MenuEditSize.IsEnabled = true;
                    this.MenuEditCut.IsEnabled = true;
                    this.MenuEditRound.IsEnabled = true;
                }
            }

            SetWoodLayoutDrawingVisibile();

            FolderFunctionRestriction(mode);
            // Each of the first three perspective items is cast to ComboBoxItem, so an item of
            // another type at those indexes throws InvalidCastException.
            var pers1 = (System.Windows.Controls.ComboBoxItem)cmbStatusBarPers.Items.GetItemAt(0);
            var pers2 = (System.Windows.Controls.ComboBoxItem)cmbStatusBarPers.Items.GetItemAt(1);
            var pers3 = (System.Windows.Controls.ComboBoxItem)cmbStatusBarPers.Items.GetItemAt(2);
            if (mode == DrawingOperationMode.WalkthroughMode)
            {
                pers1.Visibility = System.Windows.Visibility.Collapsed;
                pers2.Visibility = System.Windows.Visibility.Collapsed;
                pers3.Visibility = System.Windows.Visibility.Visible;

                // Only the strong-perspective menu entry stays usable in walkthrough. In the
                // non-walkthrough branch just above, these three menu items are not touched; they
                // are re-enabled only in the normal-view branch further down.
                MenuViewPersWeak.IsEnabled = false;
                MenuViewPersMedium.IsEnabled = false;
                MenuViewPersStrong.IsEnabled = true;
            }
            else
            {
                pers1.Visibility = System.Windows.Visibility.Visible;
                pers2.Visibility = System.Windows.Visibility.Visible;
                pers3.Visibility = System.Windows.Visibility.Visible;
            }

            // These checks read the toolbars' IsVisible, not the mode argument, so the outcome
            // depends on which toolbar is showing when this runs.
            if (this.ToolBarMaterial.IsVisible || this.ToolBarCutList.IsVisible || this.ToolBarWalkthrough.IsVisible)
            {
                // ハウスイメージや図面出力を切り替えた場合は補強情報ウィンドウを閉じる
                if (m_LayoutDialog != null)
                {
                    m_LayoutDialog.Close();
                    m_LayoutDialog = null;
                }

                // ハウスイメージや図面出力を切り替えた場合は部品リストウィンドウを閉じる
                CheckAndCloseDrawingPartsWindow();
            }

            if (this.ToolBarWalkthrough.IsVisible)
            {
                // ウォークスルー
                this.MenuEdit.IsEnabled = false;
                // Walkthrough view disables the edit, operation, object and view menus together.
                this.MenuOperation.IsEnabled = false;
                this.MenuObject.IsEnabled = false;
                this.MenuView.IsEnabled = false;
            }
            else if (this.ToolBarCutList.IsVisible)
            {
                // 部品リスト

                this.MenuEdit.IsEnabled = false;
                // In the parts-list view, only the part-name display entries of the View menu stay
                // usable; all other entries are disabled below.
                this.MenuOperation.IsEnabled = false;
                this.MenuObject.IsEnabled = false;
                this.MenuView.IsEnabled = true;

                foreach (var item in this.MenuView.Items)
                {
                    if (item is MenuItem)
                    {
                        MenuItem menuItem = item as MenuItem;
                        var name = menuItem.Name;

                        // The entries are matched by their x:Name strings, so renaming one of them
                        // in the markup leaves it disabled in this view without any error.
                        if (name == "MenuPartsName" ||
                            name == "MenuPartsNameOnly" ||
                            name == "MenuPartsNameIDOnly" ||
                            name == "MenuPartsNameAndID" ||
                            name == "MenuPartsNameNotDisplay")
                        {
                            menuItem.IsEnabled = true;
                        }
                        else
                        {
                            menuItem.IsEnabled = false;
                        }
                    }
                }
            }
            else if (this.ToolBarMaterial.IsVisible)
            {
                // ハウスイメージ
                MenuEdit.IsEnabled = false;
                MenuOperation.IsEnabled = false;
                this.MenuObject.IsEnabled = false;
                this.MenuView.IsEnabled = false;
            }
            else
            {
                // 通常
                MenuEdit.IsEnabled = true;
                MenuOperation.IsEnabled = true;
                MenuObject.IsEnabled = true;
                this.MenuView.IsEnabled = true;

                // The normal view re-enables every MenuItem in the View menu, undoing the
                // parts-list restriction. Separators and other non-MenuItem entries are skipped by
                // the type test.
                foreach (var item in this.MenuView.Items)
                {
                    if (item is MenuItem)
                    {
                        MenuItem menuItem = item as MenuItem;
                        menuItem.IsEnabled = true;
                    }
                }

                MenuViewPersWeak.IsEnabled = true;
                MenuViewPersMedium.IsEnabled = true;
                MenuViewPersStrong.IsEnabled = true;
            }

            // Measurement mode is reset and the side panel re-enabled on every mode change,
            // whatever the target mode.
            InitMeasurementMode();
            this.SideDockPanel.IsEnabled = true;

            m_ScreenText = "";
            // The render uses m_Camera as it is at this point, before change_camera is replaced
            // two lines below.
            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
			change_camera = new _2xCamera(cam);
			change_camera.CameraThetaChanged += MainWindow_CameraThetaChanged;
            // The copied scene list is reset to a new empty list on every mode change.
            m_CopySceneModels = new List<_2xObject>();
        }

        #region 図面操作モードのロック
        /// <summary>
        /// Acts only while the static m_LimitMode is true. With camera_only the camera is reset to
        /// the 20-degree eye view with no print frame, and no UI is changed. Otherwise the full
        /// switch to DrawMode runs, which also replaces the caller's camera through ref.
        /// </summary>
        private void DrawingOperationModeLimitCheck(ref _2xCamera camera,bool camera_only)
        {
            if (MainWindow.m_LimitMode==true)
            {
                if (camera_only == true)
                {
                    camera.fov = 20.0;
                    camera.RealPrintFrameMode = false;
                    camera.ViewingMode = ViewingMode.eViewingEye;
                }
                else
                {
                    DrawingOperationModeChange(DrawingOperationMode.DrawMode, ref camera);
                }
            }
        }
        #endregion
        #endregion

        #region チュートリアル
        /// <summary>
        /// Shows the tutorial window owned by this window. It is maximized and kept on top in
        /// tablet mode, only restored if it was minimized, and (re)initialized when its menu tree
        /// is empty or it reports it can't be shown.
        /// </summary>
        private void MenuToolTutorial_Click(object sender, RoutedEventArgs e)
        {
            m_TutorialWindow.Owner = this;

            if (m_IsTabletMode)
            {
                m_TutorialWindow.Activate();
                m_TutorialWindow.WindowState = WindowState.Maximized;
                m_TutorialWindow.Topmost = true;
                m_TutorialWindow.ShowMaxRestoreButton = false;
            }

            // In tablet mode WindowState was just set to Maximized, so this restore-and-return
            // path is reached only outside tablet mode.
            if (m_TutorialWindow.WindowState == WindowState.Minimized)
            {
                m_TutorialWindow.WindowState = WindowState.Normal;
                return;
            }
            else if (m_TutorialWindow.treeViewTutorialMenu.Items.Count == 0 || !m_TutorialWindow.CanShowWindow)
            {
                // Initialization can change CanShowWindow, which is why the flag is read again
                // before Show.
                m_TutorialWindow.InitializeTutorial(m_Updates);
            }

            if (m_TutorialWindow.CanShowWindow)
            {
                m_TutorialWindow.Show();
            }
        }
        #endregion

        #region Booleanオペレーション
        /// <summary>
        /// Maps the clicked menu header to the invariant mode string by comparing it with the
        /// localized resource texts. Any header that matches neither the union nor the difference
        /// text is treated as Intersection. The header itself is passed on as the progress dialog
        /// title.
        /// </summary>
        private void MenuBoolean_Click(object sender, RoutedEventArgs e)
        {
            MenuItem mi = sender as MenuItem;
            string mode = "";

            var strT = mi.Header.ToString();
            if (strT == Properties.Resources.mainMenuhomeprocessUnion)
            {
                mode = "Union";
            }
            else if (strT == Properties.Resources.mainMenuhomeprocessdiff)
            {
                mode = "Difference";
            }
            else
            {
                mode = "Intersection";
            }

            BooleanOperation(mode, strT);
        }

        // 和・差・積の形状加工
        private void tbButtonBoolean_Click(object sender, RoutedEventArgs e)
        {
            // The toolbar button's Tag holds the invariant mode string and is mapped to the
            // localized title. Any other Tag value gets the intersection title but is passed on
            // unchanged as the mode. For such a value BooleanSolid matches no case and returns an
            // empty Solid for each pair.
            var mode_type = (sender as Button).Tag.ToString();
            string type = "";
            if (mode_type == "Union")
            {
                type = Properties.Resources.mainMenuhomeprocessUnion;
            }
            else if (mode_type == "Difference")
            {
                type = Properties.Resources.mainMenuhomeprocessdiff;
            }
            else
            {
                type = Properties.Resources.mainMenuhomeprocessintersection;
            }

            BooleanOperation(mode_type, type);
        }
        /// <summary>
        /// Needs at least two selected models, and IsContinueProcWithWireDiy must agree; both early
        /// returns happen before the window is disabled. Otherwise it picks a base model, combines
        /// the other usable selections with it, and on success adds the result as a _2xBoolean. The
        /// source parts go to a processing folder and an undo step is recorded.
        /// </summary>
        private void BooleanOperation(string modeller_mode, string modeller_name)
        {
            if (m_SelectedModels == null || m_SelectedModels.Count() < 2)
            {
                // オブジェクト選択なし

                m_ScreenText = Properties.Resources.MainWindowscreenMsgProc2;
                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
                return;
            }
            if (IsContinueProcWithWireDiy() == false)
            {
                return;
            }
            InitMeasurementMode(true);

            // 作成する形状物情報
            ModelType newModelType = ModelType.eModelTypeLumber;
            // newModel is the copy of the base that others are combined against, faceModel is the
            // last non-base copy (still null means no operation ran), diyModel keeps a DIY base
            // for weight handling, and newSolid holds the running result.
            _2xObject newModel = null;
            _2xObject faceModel = null;
            _2xDiyMaterial diyModel = null;
            Solid newSolid = new Solid();
            bool isDiyBase = false;

            // The whole window is disabled for the duration; each path after this point reaches
            // the re-enable at the end of the method.
            base.IsEnabled = false;

            // 加工処理中ダイアログ処理
            var progressDialog = new ProgressWindow();
            progressDialog.Owner = this;
            progressDialog.Title = modeller_name;
            progressDialog.ProgressBar1.Visibility = System.Windows.Visibility.Visible;
            progressDialog.buttonCancel.Visibility = System.Windows.Visibility.Hidden;
            progressDialog.buttonOK.Visibility = System.Windows.Visibility.Hidden;
            progressDialog.Height = 100;

            // The dialog is shown modeless and has no buttons. The 300 ms sleep and DoEvents that
            // follow give it a chance to paint before the UI thread is busy with the Boolean work.
            progressDialog.Show();

            // ダイアログが表示されるようにウェイトを入れる
            System.Threading.Thread.Sleep(300);
            _2xUtility.DoEvents();

            // 選択された材料から、基準指定された最初の材料を加工の元にします。
            foreach (_2xObject so in m_SelectedModels)
            {
                // The first selected model with GroupCriteria that GetFaceModel can convert
                // becomes the base. isDiyBase marks that a base was taken this way, so the next
                // loop skips it.
                if (so.GroupCriteria == true)
                {
                    _2xObject wo = GetFaceModel(so);
                    if (wo != null)
                    {
                        newModel = new _2xObject(wo);
                        // The base is converted without a reference model, while every other solid
                        // below is converted relative to newModel.
                        newSolid = newModel.ConvertCadiyToNet3dBoolSolid();
                        isDiyBase = true;
                        if (so.ModelType == ModelType.eModelTypeDiyMaterial)
                        {
                            diyModel = so as _2xDiyMaterial;
                        }
                        // A previous Boolean result passes on its OriginalModelType, so repeated
                        // operations keep the type of the first real material instead of becoming
                        // Boolean.
                        if (so as _2xBoolean != null)
                        {
                            newModelType = (so as _2xBoolean).OriginalModelType;
                        }
                        else
                        {
                            newModelType = so.ModelType;
                        }
                        break;
                    }
                }
            }

            // Union and difference fold every other model into the running result in selection
            // order. With base A and others B and C, a difference yields (A − B) − C, and a union
            // yields (A ∪ B) ∪ C.
            if (modeller_mode != "Intersection")
            {
                foreach (_2xObject so in m_SelectedModels)
                {
                    // isDiyBase is cleared at the first GroupCriteria model met, so at most one
                    // model is skipped in this loop.
                    if (isDiyBase == true && so.GroupCriteria == true)
                    {
                        isDiyBase = false;
                        continue;
                    }
                    _2xObject wo = GetFaceModel(so);
                    if (wo != null)
                    {
                        // When no GroupCriteria base was found, the first model that converts
                        // becomes the base instead.
                        if (newModel == null)
                        {
                            newModel = new _2xObject(wo);
                            newSolid = newModel.ConvertCadiyToNet3dBoolSolid();
                            if (so.ModelType == ModelType.eModelTypeDiyMaterial)
                            {
                                diyModel = so as _2xDiyMaterial;
                            }
                            if (so as _2xBoolean != null)
                            {
                                newModelType = (so as _2xBoolean).OriginalModelType;
                            }
                            else
                            {
                                newModelType = so.ModelType;
                            }
                        }
                        else
                        {
                            faceModel = new _2xObject(wo);
                            if (faceModel != null)
                            {
                                Solid solid2 = faceModel.ConvertCadiyToNet3dBoolSolid(newModel);
                                newSolid = this.BooleanSolid(newSolid, solid2, modeller_mode);
                                // Net3dBool.global.cancel stops the fold; the partial result is
                                // not used because the cancel check after the loops takes the
                                // failure path.
                                if (Net3dBool.global.cancel)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Intersection pairs the base with each other model on its own and then unites the
                // pair results. With base A and others B and C the result is (A ∩ B) ∪ (A ∩ C),
                // not A ∩ B ∩ C.
                List<Solid> solids = new List<Solid>();
                foreach (_2xObject so in m_SelectedModels)
                {
                    if (isDiyBase == true && so.GroupCriteria == true)
                    {
                        isDiyBase = false;
                        continue;
                    }
                    _2xObject wo = GetFaceModel(so);
                    if (wo != null)
                    {
                        if (newModel == null)
                        {
                            newModel = new _2xObject(wo);
                            newSolid = newModel.ConvertCadiyToNet3dBoolSolid();
                            if (so.ModelType == ModelType.eModelTypeDiyMaterial)
                            {
                                diyModel = so as _2xDiyMaterial;
                            }
                            if (so as _2xBoolean != null)
                            {
                                newModelType = (so as _2xBoolean).OriginalModelType;
                            }
                            else
                            {
                                newModelType = so.ModelType;
                            }
                        }
                        else
                        {
                            faceModel = new _2xObject(wo);
                            if (faceModel != null)
                            {
                                Solid solid2 = faceModel.ConvertCadiyToNet3dBoolSolid(newModel);
                                solids.Add(this.BooleanSolid(newSolid, solid2, modeller_mode));
                                if (Net3dBool.global.cancel)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }

                // Pair results with no vertices or no indices are skipped. If every pair came out
                // empty, newSolid stays null and the result keeps newModel's mesh unchanged before
                // the mesh check.
                newSolid = null;
                foreach (var solid in solids)
                {
                    // An empty pair would add nothing to the union, so it is dropped before any
                    // union call.
                    if ((solid.getIndices().Count() == 0) || solid.getVertices().Count() == 0)
                        continue;
                    if (newSolid == null)
                    {
                        newSolid = solid;
                    }
                    else
                    {
                        newSolid = this.BooleanSolid(newSolid, solid, "Union");
                        if (Net3dBool.global.cancel)
                        {
                            break;
                        }
                    }
                }
            }

            // A timeout reported by the progress dialog takes priority over the other outcomes and
            // only shows a failure message.
            if (progressDialog.IsTimeout)
            {
                // タイムアウトのメッセージ。
                progressDialog.Close();
                CustomMessageBox.Show(this, "形状加工できませんでした。", Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
            else if (faceModel == null || Net3dBool.global.cancel == true)
            {
                // Reached when no second convertible model existed, so nothing was combined, or
                // when the operation was cancelled. All selection is cleared and the screen asks
                // again for two objects.
                foreach (_2xObject so in m_SceneModels)
                {
                    so.Selected = false;
                }
                this.m_SelectedModels.Clear();
                this.SelectModelsChanged(true);

                progressDialog.Close();
                m_ScreenText = Properties.Resources.MainWindowscreenMsgProc2;
            }
            else
            {
                // The result starts as a copy of the base. Its mesh is replaced by the combined
                // solid only when one exists.
                _2xBoolean bool_model = new _2xBoolean(newModel);

                if (newSolid != null)
                {
                    bool_model.ConvertNet3dBoolSolidToCadiy(newSolid);
                }
                // An empty mesh, for example from intersecting parts that don't overlap, is
                // treated as a failure: the selection is cleared and a message shown.
                if (bool_model.MeshFaceInfo == null || bool_model.MeshFaceInfo.Count() == 0)
                {
                    foreach (_2xObject so in m_SceneModels)
                    {
                        so.Selected = false;
                    }
                    this.m_SelectedModels.Clear();
                    this.SelectModelsChanged(true);

                    progressDialog.Close();
                    CustomMessageBox.Show(this, Properties.Resources.MainWindowscreenMsgProc1, Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
                else
                {
                    // The result gets a fresh unique ID and group 0, carries the original material
                    // type, and has its weight and price computed; for a DIY base the DIY weight
                    // is applied first.
                    bool_model.OriginalModelType = newModelType;
                    bool_model.GroupID = 0;
                    bool_model.UniqueID = GetObjectUniqueID();
                    if (diyModel != null)
                    {
                        // Diy資材の場合対応
                        this.SetDiyBasedProcessMaterialWeight(diyModel, bool_model);
                    }
                    bool_model.SetWeightPrice();

                    // 図面出力の出力部品集計を別計上する為、加工専用階層を最後尾に作成
                    int nLayerID = AddBeforeProcessFolder();

                    // 選択した物の原型が同じものも加える為
                    HashSet<int> sameSetIdHashSet = new HashSet<int>();
                    // For each selected model with a SameSetID above 0, unselected scene models
                    // with the same SameSetID and a different UniqueID are collected once each.
                    // The whole set then moves into the processing folder with the selected parts.
                    List<_2xObject> sameSetParts = new List<_2xObject>();

                    foreach (var item in m_SelectedModels)
                    {
                        if (item.SameSetID > 0)
                        {
                            sameSetIdHashSet.Add(item.SameSetID);

                            foreach (var data in m_SceneModels)
                            {
                                if (m_SelectedModels.Contains(data) == false &&
                                   sameSetIdHashSet.Contains(data.SameSetID))
                                {
                                    if (data.SameSetID == item.SameSetID && data.UniqueID != item.UniqueID &&
                                        sameSetParts.Contains(data) == false)
                                    {
                                        // 既に選択物リストに入ってない原型物を探す
                                        sameSetParts.Add(data);
                                    }
                                }
                            }
                        }
                    }

                    // 原型が違っても同じ物を選択物リストに加える
                    m_SelectedModels.AddRange(sameSetParts);

                    // 使用した材料を加工部品としてフォルダに移動
                    foreach (_2xObject so in m_SelectedModels)
                    {
                        // Annotation-like types (dimensions, protractors, comments, screws,
                        // pictures) stay in their layer. Every other used model is moved to the
                        // processing layer and excluded from aggregation.
                        if (so.ModelType != ModelType.eModelTypeDimension &&
                            so.ModelType != ModelType.eModelTypeProtractor &&
                            so.ModelType != ModelType.eModelTypeComment &&
                            so.ModelType != ModelType.eModelTypeScrew &&
                            so.ModelType != ModelType.eModelTypePicture)
                        {
                            so.NoAggregated = true;
                            so.Layer = nLayerID;
                        }
                    }
                    foreach (_2xObject so in m_SceneModels)
                    {
                        so.Selected = false;
                    }

                    // ポリゴンの入子設定があった場合に備えて処理。
                    if (bool_model.NumberPerSet > 1 || bool_model.SubPartsName.Count > 0 || bool_model.IsSubParts)
                    {
                        // ポリゴンの入子設定取得。
                        int count = 0;
                        // The number of parts a set should have: NumberPerSet when above 1,
                        // otherwise the sub-part names plus the main part, otherwise 2 for a
                        // sub-part. For example, NumberPerSet = 3 gives count 3, and because cnt
                        // starts at 1, at most two polygon clones are made.
                        if (bool_model.NumberPerSet > 1)
                        {
                            count = bool_model.NumberPerSet;
                        }
                        else if (bool_model.SubPartsName.Count > 0)
                        {
                            count = bool_model.SubPartsName.Count + 1;
                        }
                        else if (bool_model.IsSubParts)
                        {
                            count = 2;
                        }
                        // 作成したポリゴンを格納するリスト
                        List<_2xObject> listPolygon = new List<_2xObject>();
                        // cnt counts the result as the first member of the set and rises only when
                        // a polygon clone's mesh is generated, so failed or non-polygon clones
                        // don't use up a slot.
                        int cnt = 1;

                        // The same-set counter is incremented once before the loop;
                        // GetObjectSameSetID is then read for every clone and for bool_model.
                        m_ObjectSameSetID++;
                        // Dimension texts are left out, and ToList takes a snapshot of the
                        // filtered selection before any cloning.
                        foreach (_2xObject model in m_SelectedModels.Where(x => !(x is _2xDimensionText)).ToList())
                        {
                            if (bool_model.NumberPerSet > 1)
                            {
                                if (cnt >= count)
                                {
                                    break;
                                }

                                _2xObject item = null;
                                // Each clone gets a new unique ID and the current layer and is
                                // counted again (NoAggregated false), unlike the source parts just
                                // moved to the processing folder.
                                model.Clone(ref item);
                                item.UniqueID = GetObjectUniqueID();
                                item.Layer = NowLayerID();
                                item.SameSetID = GetObjectSameSetID();
                                item.NoAggregated = false;
                                if (item.ModelType == ModelType.eModelTypePolygon)
                                {
                                    _2xPolygon polygon = item as _2xPolygon;
                                    // The mesh is generated again from the model name; a negative
                                    // index means generation failed, and such a clone is dropped,
                                    // not added to the scene.
                                    polygon.ListPolygon = m_MeshModelMng.GenerateModel(polygon.ModelName);
                                    if (polygon.ListPolygon >= 0)
                                    {
                                        MeshInfoItem minfo = m_MeshModelMng.GetItem(polygon.ListPolygon);
                                        polygon.DivEdge = minfo.MeshDiv;
                                        polygon.ListLine = minfo.EdgeListID;
                                        polygon.MakerName = minfo.MakerName;
                                        polygon.BrandName = minfo.BrandName;
                                        polygon.MakerURL = minfo.MakerURL;
                                        polygon.Remarks = minfo.Remarks;
                                        //ポリゴン入れ子を設定
                                        polygon.SubPartsName = minfo.MeshSubPartsName;
                                        polygon.NumberPerSet = minfo.MeshNumberPerSet;
                                        polygon.SameSetID = GetObjectSameSetID();
                                        polygon.PreviewOffset = minfo.Offset;
                                        if (minfo.SnapVertex != null)
                                        {
                                            polygon.AddSnapVertex(minfo.SnapVertex);
                                        }
                                        polygon.SetPolygonVertex(minfo.AABBVertex, minfo.SnapVertex);


                                        // 入れ子部品が出来たらリストに格納
                                        listPolygon.Add(polygon);

                                        // 入れ子設定分のポリゴンが作成出来た場合の処理。
                                        ++cnt;
                                    }
                                }
                            }
                            else if (bool_model.SubPartsName.Count > 0)
                            {
                                // In the sub-part-name case, only selected models that have no
                                // sub-part names of their own are cloned, and count is not used as
                                // a limit.
                                if (model.SubPartsName.Count <= 0)
                                {
                                    _2xObject item = null;
                                    model.Clone(ref item);
                                    item.UniqueID = GetObjectUniqueID();
                                    item.Layer = NowLayerID();
                                    item.SameSetID = GetObjectSameSetID();
                                    item.NoAggregated = false;
                                    if (item.ModelType == ModelType.eModelTypePolygon)
                                    {
                                        _2xPolygon polygon = item as _2xPolygon;
                                        polygon.ListPolygon = m_MeshModelMng.GenerateModel(polygon.ModelName);
                                        if (polygon.ListPolygon >= 0)
                                        {
                                            MeshInfoItem minfo = m_MeshModelMng.GetItem(polygon.ListPolygon);
                                            polygon.DivEdge = minfo.MeshDiv;
                                            polygon.ListLine = minfo.EdgeListID;
                                            polygon.MakerName = minfo.MakerName;
                                            polygon.BrandName = minfo.BrandName;
                                            polygon.MakerURL = minfo.MakerURL;
                                            polygon.Remarks = minfo.Remarks;
                                            //ポリゴン入れ子を設定
                                            polygon.SubPartsName = minfo.MeshSubPartsName;
                                            polygon.NumberPerSet = minfo.MeshNumberPerSet;
                                            polygon.SameSetID = GetObjectSameSetID();
                                            polygon.PreviewOffset = minfo.Offset;
                                            if (minfo.SnapVertex != null)
                                            {
                                                polygon.AddSnapVertex(minfo.SnapVertex);
                                            }
                                            polygon.SetPolygonVertex(minfo.AABBVertex, minfo.SnapVertex);

                                            // 入れ子部品が出来たらリストに格納
                                            listPolygon.Add(polygon);
                                        }
                                    }
                                }
                            }
                            else if (bool_model.IsSubParts && !model.IsSubParts)
                            {
                                // In the sub-part case, each selected model that is not itself a
                                // sub-part is cloned; as in the other branches, only polygon
                                // clones whose mesh is generated reach the scene.
                                _2xObject item = null;
                                model.Clone(ref item);
                                item.UniqueID = GetObjectUniqueID();
                                item.Layer = NowLayerID();
                                item.SameSetID = GetObjectSameSetID();
                                item.NoAggregated = false;
                                if (item.ModelType == ModelType.eModelTypePolygon)
                                {
                                    _2xPolygon polygon = item as _2xPolygon;
                                    polygon.ListPolygon = m_MeshModelMng.GenerateModel(polygon.ModelName);
                                    if (polygon.ListPolygon >= 0)
                                    {
                                        MeshInfoItem minfo = m_MeshModelMng.GetItem(polygon.ListPolygon);
                                        polygon.DivEdge = minfo.MeshDiv;
                                        polygon.ListLine = minfo.EdgeListID;
                                        polygon.MakerName = minfo.MakerName;
                                        polygon.BrandName = minfo.BrandName;
                                        polygon.MakerURL = minfo.MakerURL;
                                        polygon.Remarks = minfo.Remarks;
                                        //ポリゴン入れ子を設定
                                        polygon.SubPartsName = minfo.MeshSubPartsName;
                                        polygon.NumberPerSet = minfo.MeshNumberPerSet;
                                        polygon.SameSetID = GetObjectSameSetID();
                                        polygon.PreviewOffset = minfo.Offset;
                                        if (minfo.SnapVertex != null)
                                        {
                                            polygon.AddSnapVertex(minfo.SnapVertex);
                                        }
                                        polygon.SetPolygonVertex(minfo.AABBVertex, minfo.SnapVertex);

                                        // 入れ子部品が出来たらリストに格納
                                        listPolygon.Add(polygon);
                                    }
                                }
                            }
                        }
                        // The result joins the same set as the clones; the clones go after it at
                        // the end of the scene list.
                        bool_model.SameSetID = GetObjectSameSetID();
                        // 既存の使用したポリゴンとそれから加工された加工品を、フォルダの最後尾に入れる。
                        m_SceneModels.Add(bool_model);
                        m_SceneModels.AddRange(listPolygon);

                        // 加工したのは使用し、加工前ポリゴンは使用しない。
                        bool_model.Selected = true;
                        m_SelectedModels.Clear();
                        // After the operation only the new result is selected.
                        m_SelectedModels.Add(bool_model);
                    }
                    else
                    {
                        m_SceneModels.Add(bool_model);

                        // 加工したのは使用し、加工前ポリゴンは使用しない。
                        bool_model.Selected = true;
                        m_SelectedModels.Clear();
                        m_SelectedModels.Add(bool_model);
                    }

                    // Selection change, move mode and the undo push come after all scene and layer
                    // edits above.
                    this.SelectModelsChanged(true);

                    // Add(Undo/Redo)
                    Command_OperationMoveMode();
                    UndoPushExecute(false);

                    progressDialog.Close();
                    this.RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);

                    {
                        // Tells the user which folder now holds the parts that were used.
                        string strMessage = string.Format(Properties.Resources.MainwindowMsgProcessFolder, Properties.Resources.mainBeforeProcessFolder);
                        CustomMessageBox.Show(this, strMessage, Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                }
            }

            // Rendering, closing the progress dialog and re-enabling the window run on every
            // outcome, including the timeout and failure paths.
            this.RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);

            progressDialog.Close();

            base.IsEnabled = true;
        }

        /// <summary>
        /// Net3dBool.Solidオブジェクトの形状加工を実行
        /// </summary>
        /// <param name="solid1">材料A</param>
        /// <param name="solid2">材料B</param>
        /// <param name="modeller_mode">加工タイプ</param>
        /// <returns>加工後のオブジェクト</returns>
        private Solid BooleanSolid(Solid solid1, Solid solid2, string modeller_mode)
        {
            // The modeller is built from both solids before the cancel check. When cancel is
            // already set, an empty Solid is returned without running the operation.
            BooleanModeller bm = new BooleanModeller(solid1, solid2);
            Solid newModel = new Solid();

            if (Net3dBool.global.cancel == true)
            {
                return newModel;
            }

            // 加工処理実行
            switch (modeller_mode)
            {
                // A mode string outside these three cases falls through and returns the empty
                // Solid created above.
                case "Union":
                    newModel = bm.getUnion();
                    break;

                case "Difference":
                    newModel = bm.getDifference();
                    break;

                case "Intersection":
                    newModel = bm.getIntersection();
                    break;
            }
            return newModel;
        }

        /// <summary>
        /// 形状加工用の元になるオブジェクトを作成 _2xObjectで返す
        /// </summary>
        /// <param name="model">選択された加工材料</param>
        /// <returns>面情報までで作成した_2xObject</returns>
        private _2xObject GetFaceModel(_2xObject model)
        {
            // Only solid materials, polygons and earlier Boolean results can be converted. Any
            // other type returns null, and BooleanOperation then skips that selection.
            if ((model.ModelType != ModelType.eModelTypeLumber) &&
               (model.ModelType != ModelType.eModelTypePineBoard) &&
               (model.ModelType != ModelType.eModelTypePlyWood) &&
               (model.ModelType != ModelType.eModelTypeCylinder) &&
               (model.ModelType != ModelType.eModelTypeRoundBoard) &&
               (model.ModelType != ModelType.eModelTypeDiyMaterial) &&
               (model.ModelType != ModelType.eModelTypePolygon) &&
               (model.ModelType != ModelType.eModelTypeBoolean))
            {
                return null;
            }

            // The copy gets its face data in one of four ways: the stored mesh of a Boolean
            // result, the wire mesh of a DIY material, the generated mesh of a polygon, or faces
            // built from the outline for the other primitives.
            _2xObject cadiy = new _2xObject(model);

            if (model.ModelType == ModelType.eModelTypeBoolean)
            {
                // 既に頂点と面情報が格納されている場合はそれを使います
                _2xBoolean bool_model = model as _2xBoolean;
                // The stored vertices are copied into a new list before SetPolygonFaceInfo is
                // called.
                List<Vector3>vertices=new List<Vector3>();

                foreach (Vector3 vertex in bool_model.MeshVertex)
                {
                    vertices.Add(vertex);
                }

                cadiy.SetPolygonFaceInfo(vertices, bool_model.MeshFaceInfo);
            }
            else if (model.ModelType == ModelType.eModelTypeDiyMaterial)
            {
                // DIY立体模様
                _2xWireMesh wireMesh = model as _2xWireMesh;
                // A DIY material that is not a _2xWireMesh is returned without face data set here.
                if (wireMesh != null)
                {
                    List<Vector3> mesh_vertex = new List<Vector3>();
                    foreach (Vector3 vertex in wireMesh.MeshVertex)
                    {
                        mesh_vertex.Add(vertex);
                    }
                    cadiy.SetPolygonFaceInfo(mesh_vertex, wireMesh.MeshFaceInfo);
                }
            }
            else if (model.ModelType == ModelType.eModelTypePolygon)
            {
                _2xPolygon polygon = model as _2xPolygon;

                // The generated mesh index is written back into the selected polygon itself, not
                // only into the copy.
                polygon.ListPolygon = m_MeshModelMng.GenerateModel(polygon.ModelName);

                // A negative index means the mesh could not be generated, so the polygon is left
                // out of the operation.
                if (polygon.ListPolygon < 0)
                {
                    return null;
                }

                MeshInfoItem info = m_MeshModelMng.GetItem(polygon.ListPolygon);

                cadiy.SetPolygonFaceInfo(info.MeshVertex, info.MeshFaceInfo);
            }
            else
            {
                // 3Dオブジェクトの面情報を作る
                cadiy.SetOutlineFaceInfo();
            }

            // For a DIY material that is not a wire mesh, the returned copy carries only what the
            // _2xObject copy constructor gave it.
            return cadiy;
        }
        #endregion

        #region レイヤー候補リストのドラッグ処理
        /// <summary>
        /// ドラッグ/ドロップ候補選択処理
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void listBoxLayer_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Records the pressed item and the press point relative to that item; the mouse-move
            // handler uses both to decide when a drag begins.
            this.m_dragFolderItem = sender as ListBoxItem;
            this.m_dragFolderStartPos = e.GetPosition(this.m_dragFolderItem);
        }

        /// <summary>
        /// ドラッグ/ドロップ処理 失敗した時にリストへの登録処理をキャンセル
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void listBoxLayer_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Releasing the button clears the pending item, so a later mouse move with a new press
            // can't start a drag from the old one.
            this.m_dragFolderItem = null;
        }

        /// <summary>
        /// ドラッグ/ドロップ候補リスト ドラッグ処理
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void listBoxLayer_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            var curItem = sender as ListBoxItem;
            LayerListItem itemContent = curItem.Content as LayerListItem;

            // While an item's name text is hidden, no drag starts from it.
            if (itemContent != null && itemContent.textBlockLayerName.Visibility == System.Windows.Visibility.Hidden)
            {
                return;
            }

            // A drag starts only while the left button is held, no drag ghost is active, and the
            // pointer is over the same item that was pressed.
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed && this.m_dragFolderItemGhost == null &&
                this.m_dragFolderItem == curItem)
            {
                Point pos = e.GetPosition(curItem);

                // The drag begins once the pointer moves farther from the press point than the
                // system minimum drag distance on either axis.
                if (Math.Abs(pos.X - this.m_dragFolderStartPos.X) > SystemParameters.MinimumHorizontalDragDistance ||
                    Math.Abs(pos.Y - this.m_dragFolderStartPos.Y) > SystemParameters.MinimumVerticalDragDistance)
                {
                    // Drops are allowed on the list only while this drag runs; AllowDrop is set
                    // back to false when it ends.
                    listBoxLayer.AllowDrop = true;

                    // ドロップ候補の矩形オブジェクトを作成
                    m_rectDropPosition = new Rectangle();
                    // The drop marker is a dashed gray rectangle half the item's height, stored in
                    // m_rectDropPosition for the length of the drag.
                    m_rectDropPosition.Height = curItem.ActualHeight / 2;
                    m_rectDropPosition.Stretch = Stretch.Fill;
                    m_rectDropPosition.Fill = Brushes.LightGray;
                    m_rectDropPosition.Stroke = Brushes.Gray;
                    m_rectDropPosition.StrokeThickness = 1;
                    m_rectDropPosition.StrokeDashArray = new DoubleCollection() { 2.0 };

                    // The ghost image of the dragged item is added to the list box's adorner
                    // layer, so it is drawn above the list contents.
                    AdornerLayer layer = AdornerLayer.GetAdornerLayer(this.listBoxLayer);
                    this.m_dragFolderItemGhost = new DragAdorner(this.listBoxLayer, curItem, 0.5, this.m_dragFolderStartPos);
                    layer.Add(this.m_dragFolderItemGhost);

                    // ドラッグドロップ処理
                    DragDrop.DoDragDrop(curItem, curItem, DragDropEffects.Move);

                    // DoDragDrop returns only after the drop or cancel, so this cleanup runs
                    // whatever the outcome: the marker is taken out of the list items and the
                    // field reset.
                    this.listBoxLayer.Items.Remove(this.m_rectDropPosition);
                    this.m_rectDropPosition = null;

                    // ドロップが終了した時にはドロップ候補の矩形オブジェクトを削除
                    layer.Remove(this.m_dragFolderItemGhost);
                    // Clearing the ghost and the pressed item lets the next press start a new
                    // drag.
                    this.m_dragFolderItemGhost = null;
                    this.m_dragFolderItem = null;
                    this.listBoxLayer.AllowDrop = false;
                }
            }
        }
        #endregion
    }
}
