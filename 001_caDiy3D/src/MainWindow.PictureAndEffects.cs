/*
 * Handles the window's events for text size, layer colours, language switching, balloon effects,
 * auto-play, 360-degree rotation, the side panel and picture objects. They share the scene list
 * m_SceneModels, the selection list m_SelectedModels, the camera m_Camera and m_Settings. Most
 * handlers change models or settings and then redraw once through RenderScene with drawAll false.
 * Balloon effects instead step m_Balloon.DrawRate through several renders with drawAll true.
 * Picture handlers change each selected model of the picture type, rebuild its text or texture,
 * then push an undo step with UndoPushExecute(isStart: false) and render.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Media;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Xml.Serialization;

using caDiy3D.Properties;



using MaterialDesignThemes.Wpf;
using Net3dBool;

using Microsoft.Web.WebView2.Core;

using OpenTK;
using OpenTK.Graphics.OpenGL;

using PdfSharp;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

using Point = System.Windows.Point;
using Timer = System.Windows.Forms.Timer;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;
using Vector3 = OpenTK.Vector3;

namespace caDiy3D
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindow : MahApps.Metro.Controls.MetroWindow
    {
        private void tbComboBoxTextSize_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Returns without doing anything unless the sender is a ComboBox; the pattern variable
            // cmb is used for the index below.
            if (!(sender is ComboBox cmb))
            {
                return;
            }

            // Returns without changing anything or rendering while m_Settings is null.
            if (m_Settings == null)
            {
                return;
            }

            // Index 0 is the large size, 1 is medium and 2 is small. Any other value falls back to
            // medium, including -1 when nothing is selected.
            switch (cmb.SelectedIndex)
            {
                case 0: m_Settings.ObjectTextSize = TextSize.e_TextSizeLarge; break;
                case 1: m_Settings.ObjectTextSize = TextSize.e_TextSizeMedium; break;
                case 2: m_Settings.ObjectTextSize = TextSize.e_TextSizeSmall; break;
                default: m_Settings.ObjectTextSize = TextSize.e_TextSizeMedium; break;
            }

            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, drawAll: false);
        }

        /// <summary>
        /// Toggles from the camera's LayerColorMode, not from the button's own check state, so a
        /// call with a dummy sender from SetLayerColorMode flips the mode just as a real click
        /// does.
        /// </summary>
        private void buttonLayerColorSwich_Click(object sender, RoutedEventArgs e)
        {
            string tt1 = caDiy3D.Properties.Resources.mainsPnlFldrTtipTxtColorOnObject;
            string tt2 = caDiy3D.Properties.Resources.mainsPnlFldrTtipTxtColorOffObject;

            if (m_Camera.LayerColorMode)
            {
                // The tooltip set here belongs to the state the click will switch to next: turning
                // colours off shows the "on" text, and turning them on shows the "off" text.
                buttonLayerColorSwich.ToolTip = tt1;
                m_Camera.LayerColorMode = false;
                // A real click has already flipped the toggle button, so the check state is only
                // corrected when it lags behind. That happens on programmatic calls, and in that
                // case the context menu item is brought into line as well.
                if (buttonLayerColorSwich.IsChecked == true)
                {
                    buttonLayerColorSwich.IsChecked = false;
                    contextMenuFolderColorEnable.IsChecked = false;
                }
            }
            else
            {
                buttonLayerColorSwich.ToolTip = tt2;
                m_Camera.LayerColorMode = true;
                if (buttonLayerColorSwich.IsChecked == false)
                {
                    buttonLayerColorSwich.IsChecked = true;
                    contextMenuFolderColorEnable.IsChecked = true;
                }
            }
            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, drawAll: false);
        }
        /// <summary>
        /// Changes the layer colour mode only when it differs from result, by running the click
        /// handler so the tooltip, check states and render all follow. Passing the current value
        /// does nothing, and no render is done.
        /// </summary>
        private void SetLayerColorMode(bool result)
        {
            if (m_Camera.LayerColorMode != result)
            {
                buttonLayerColorSwich_Click(new object(), new RoutedEventArgs());
            }
        }
        /// <summary>
        /// Pre-increments the shared index before reading, so each call returns the next entry of
        /// LAYER_COLOR_LIST. For example, with four colours and the index at 3, it becomes 4, wraps
        /// to 0, and the first colour is returned.
        /// </summary>
        private Brush GetNewFolderColor()
        {
            m_LayerColorIndex++;
            if (m_LayerColorIndex >= LAYER_COLOR_LIST.Count())
            {
                m_LayerColorIndex = 0;
            }
            return LAYER_COLOR_LIST[m_LayerColorIndex];
        }
        /********************************************************************************
        * カルチャ変換処理 
        ********************************************************************************/
        private void LanguageSettingsChanged()
        {
            // Returns at once when m_Settings.IsCulture is false.
            if (m_Settings.IsCulture == false)
            {
                return;
            }
            App curApp = Application.Current as App;
            string msg = caDiy3D.Properties.Resources.mainmsgLanguageChange;
            if (CustomMessageBox.Show(this, msg, caDiy3D.Properties.Resources.mainmsgTtlConf, System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Warning) == System.Windows.MessageBoxResult.No)
            {
                return;
            }
            // The user can cancel at each of three save checks: the standard set, the paint set
            // and the scene. Any one of them aborts the switch before anything is changed.
            if (!CheckStandardSaved(false, true))
            {
                return;
            }
            if (!CheckPaintSetSaved())
            {
                return;
            }
            if (!SaveConfirmation())
            {
                return;
            }

            try
            {
                // The wait cursor is set and DoEvents is pumped so the cursor shows before the
                // long reload. The finally block restores both even if a step throws.
                Cursor = Cursors.Wait;
                _2xUtility.DoEvents();

                // The culture is applied through CultureResources before anything is reloaded, so
                // the presets, standard sets, paints, tooltips and textures below are rebuilt from
                // the new language's resources.
                curApp.curCulture = new CultureInfo(m_Settings.Culture);
                CultureResources.ChangeCulture(curApp.curCulture);
                // The name is read back from the CultureInfo so the saved setting holds that
                // object's name. The settings are then published through _2xSettings.Instance and
                // written to XML.
                m_Settings.Culture = curApp.curCulture.Name;
                _2xSettings.Instance = m_Settings;
                m_Settings.SaveToXmlFile();

                LoadPresetData();
                m_StandardSetInfo = new _2xStandardSetManager();
                InitStandardSetCombobox(false, false);

                initPaintsInformation();
                m_CutListManager.UsingPaintSet = m_UsingPaintSet;

                // The scene is emptied without saving, because the save checks above have already
                // run; the scene name and screen text are reset with it.
                this.m_SceneName = "";
                m_SceneModels.Clear();
                m_SelectedModels.Clear();
                this.m_ScreenText = "";

                InitializeLayerList();
                setRestrictedControlsScreenTip();

                // A fresh camera is created before the stump menu and maker link are rebuilt, and
                // those objects regenerate their textures under the new culture. The maker link is
                // then given the GL control's current width and height.
                m_Camera = null;
                m_Camera = new _2xCamera();
                m_StumpMenuObject = new _2xStumpMenu_Object();
                m_StumpMenuObject.SetDpiScale(m_DpiScale);
                m_StumpMenuObject.Load(m_Settings);
                m_StumpMenuObject.LoadTexture();
                m_HyperLink.SetTextMng();
                Axis_ValueChange((bool)tbRadioAxisWorld.IsChecked);
                cmbStatusBarPers.SelectedIndex = 1;
                m_MakerLink = new _2xMakerLink();
                m_MakerLink.SetDpiScale(m_DpiScale);
                m_MakerLink.SetTexture(m_ControlDC, m_Settings.SceneBackgroundMode);
                m_MakerLink.CreateTextTexture(m_Settings.SceneBackgroundMode);
                m_MakerLink.ViewWidth = glControl1.Width;
                m_MakerLink.ViewHeight = glControl1.Height;

                // The empty scene is rendered and the title is refreshed only after the maker link
                // and camera exist.
                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, drawAll: false);
                SetWindowTitle(m_SceneName);

                // The undo history is cleared and a starting snapshot is pushed with isStart true,
                // so undo cannot go back past the language change.
                m_UndoManag.Clear();
                UndoPushExecute(true);
                MaterialDesignThemes.Wpf.HintAssist.SetHint(textboxPartsName, caDiy3D.Properties.Resources.TextBoxPartsName_Hint);

                Controls_Initialized(true);
                // The tutorial window is closed and recreated so it picks up the new culture's
                // strings.
                if (m_TutorialWindow != null)
                {
                    m_TutorialWindow.Close();
                }
                m_TutorialWindow = new TutorialWindow();

                comboBoxPaintSet.Items.Clear();
                m_PaintSetEdited = false;
                InitPaintSet();
            }
            finally
            {
                Cursor = null;
                _2xUtility.DoEvents();
            }
        }
        private void setRestrictedControlsScreenTip()
        {
        }

        /// <summary>
        /// Shows a balloon of the given type by rendering it at growing then shrinking sizes, and
        /// plays that type's sound. It restores the normal frame at the end, clears the balloon
        /// type and clears the manipulator's information text.
        /// </summary>
        private void ExecuteEffect(BalloonType type, Vector3 location = default, string infomation = "")
        {
            System.Drawing.Point halloonPoint = new System.Drawing.Point();

            m_Balloon.DrawType = type;
            m_Manipulator.Infomation = infomation;
            // For snap, copy, cut, paste and delete, the screen point starts at the projection of
            // the selected models' position. Snap, cut and delete then replace it with the
            // projection of location below.
            switch (type)
            {
                case BalloonType.typeSnap:
                case BalloonType.typeCopy:
                case BalloonType.typeCut:
                case BalloonType.typePaste:
                case BalloonType.typeDelete:
                    {
                        Vector3 dpos = GetSelectedModelPos(false);
                        halloonPoint = WorldToScreen(dpos);
                    }
                    break;
            }

            if (type == BalloonType.typeBump)
            {
                Vector3 dpos = location;
                halloonPoint = WorldToScreen(dpos);
                halloonPoint.X += 50;
                // The Y value is flipped against the control height with a 50-pixel shift in each
                // axis. For example, with a height of 600 and a projection of (300, 400),
                // DrawPoint becomes (350, 250).
                halloonPoint.Y = glControl1.Size.Height - (halloonPoint.Y - 50);
                m_Balloon.DrawPoint = halloonPoint;
                // i takes the values 34, 67 and 100, so the balloon grows over three frames.
                for (int i = 34; i <= 100; i = i + 33)
                {
                    m_Balloon.DrawRate = i;
                    RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, drawAll: true);
                }
                m_SoundManager.Play(SoundType.SoundTypeDrop);
                for (int i = 0; i < 4; i++)
                {
                    // The camera is shaken by +0.3, -0.3, +0.1 and -0.1 on phai and theta. The
                    // steps add up to zero, so the view ends where it started, and each step waits
                    // 50 ms before its frame.
                    switch (i)
                    {
                        case 0: m_Camera.phai += 0.3; m_Camera.theta += 0.3; break;
                        case 1: m_Camera.phai -= 0.3; m_Camera.theta -= 0.3; break;
                        case 2: m_Camera.phai += 0.1; m_Camera.theta += 0.1; break;
                        case 3: m_Camera.phai -= 0.1; m_Camera.theta -= 0.1; break;
                    }
                    MinimumSleep(50);
                    RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, drawAll: true);
                }
                MinimumSleep(300);
                // i takes the values 100, 67, 34 and 1, so the balloon shrinks over four frames. A
                // rate of 1 is the last value drawn before the loop stops at -32.
                for (int i = 100; i >= 0; i = i - 33)
                {
                    m_Balloon.DrawRate = i;
                    RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, drawAll: true);

                }

            }
            else
            {
                switch (type)
                {
                    case BalloonType.typeSnap:
                        m_SoundManager.Play(SoundType.SoundTypeSnap);
                        halloonPoint = WorldToScreen(location);
                        // Subtracting from the control height turns the projected Y into a
                        // distance from the top of the control.
                        m_Balloon.DrawPoint = new System.Drawing.Point(halloonPoint.X, glControl1.Size.Height - halloonPoint.Y);
                        break;
                    case BalloonType.typeCopy:
                    case BalloonType.typePaste:
                        m_Balloon.DrawPoint = new System.Drawing.Point(halloonPoint.X, glControl1.Size.Height - halloonPoint.Y);
                        m_SoundManager.Play(SoundType.SoundTypeCopy);
                        break;
                    case BalloonType.typeCut:
                    case BalloonType.typeDelete:
                        halloonPoint = WorldToScreen(location);
                        m_Balloon.DrawPoint = new System.Drawing.Point(halloonPoint.X, glControl1.Size.Height - halloonPoint.Y);
                        m_SoundManager.Play(SoundType.SoundTypeDelete);
                        break;
                    case BalloonType.typeSave:
                        // Save and hi balloons are centred in the GL control instead of being tied
                        // to a model.
                        m_Balloon.DrawPoint = new System.Drawing.Point(glControl1.Width / 2, glControl1.Size.Height / 2);
                        m_SoundManager.Play(SoundType.SoundTypeSave);
                        break;
                    case BalloonType.typeGrouping:
                        m_Balloon.DrawPoint = new System.Drawing.Point(halloonPoint.X, glControl1.Size.Height - halloonPoint.Y);
                        m_SoundManager.Play(SoundType.SoundTypeGrouping);
                        break;
                    case BalloonType.typeGoodby:
                        m_Balloon.DrawPoint = new System.Drawing.Point(halloonPoint.X, glControl1.Size.Height - halloonPoint.Y);
                        m_SoundManager.Play(SoundType.SoundTypeGoodby);
                        break;
                    case BalloonType.typeHide:
                        halloonPoint = WorldToScreen(location);
                        m_Balloon.DrawPoint = new System.Drawing.Point(halloonPoint.X, glControl1.Size.Height - halloonPoint.Y);
                        m_SoundManager.Play(SoundType.SoundTypeGoodby);
                        break;
                    case BalloonType.typeHi:
                        m_Balloon.DrawPoint = new System.Drawing.Point(glControl1.Width / 2, glControl1.Size.Height / 2);
                        m_SoundManager.Play(SoundType.SoundTypeGrouping);
                        break;
                }
                // The same three-frame grow and four-frame shrink as the bump effect, with a pause
                // of USINGPAINT between them.
                for (int i = 34; i <= 100; i = i + 33)
                {
                    m_Balloon.DrawRate = i;
                    RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, drawAll: true);
                }
                MinimumSleep(USINGPAINT);
                for (int i = 100; i >= 0; i = i - 33)
                {
                    m_Balloon.DrawRate = i;
                    RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, drawAll: true);

                }
            }


            // The final render uses drawAll false and takes place before DrawType is reset to
            // none.
            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, drawAll: false);
            m_Balloon.DrawType = BalloonType.typeNone;
            m_Manipulator.Infomation = "";
        }

        /// <summary>
        /// Projects a world point to window coordinates with the matrices of a screen render. It
        /// returns (0, 0) when _2xMath.Project reports failure.
        /// </summary>
        private System.Drawing.Point WorldToScreen(Vector3 location)
        {
            System.Drawing.Point result = new System.Drawing.Point();
            int[] viewport = new int[4];
            float[] model_view = new float[16];
            float[] projection = new float[16];

            // SetupAmbient loads the camera's matrices for the current control size, so the
            // matrices read back below match what RenderScene draws.
            SetupAmbient(RenderMode.RENDER_SCREEN, glControl1.Size.Width, glControl1.Size.Height, m_Camera);
            // The push and pop around the reads leave the matrix stack as it was before the call.
            GL.PushMatrix();
            GL.GetFloat(GetPName.ModelviewMatrix, model_view);
            GL.GetFloat(GetPName.ProjectionMatrix, projection);
            GL.GetInteger(GetPName.Viewport, viewport);
            if (_2xMath.Project(ref location, ref model_view, ref projection, ref viewport, out Vector3 world_coords))
            {
                // The projected coordinates are truncated to whole pixels; Y is still counted the
                // OpenGL way, from the bottom, and callers flip it.
                result.X = (int)world_coords.X;
                result.Y = (int)world_coords.Y;
            }
            GL.PopMatrix();
            return result;
        }

        /********************************************************************************
        * 自動再生ボタン制御
        ********************************************************************************/
        private void tbButtonPlayAuto_Click(object sender, RoutedEventArgs e)
        {
            LayerListItem selectedLayerItem;
            _2xCamera playCamera;

            // The stop path runs only when the button has just been unchecked while the timer is
            // running. Every other combination, including an unchecked button with an idle timer,
            // takes the start path below.
            if (tbButtonPlayAuto.IsChecked == false && m_AutoPlayTimer.Enabled == true)
            {
                /* 実行中に ボタンがアップ */
                m_AutoPlayTimer.Enabled = false;
                m_ScreenText = "";

                /* メッセージ消去 */
                m_MessageManager.ClearAutoPlay();

                m_AutoPlayTimerCounter = 0;

                /* CadiyNavi再生停止中　メニュー有効化 */
                ExpanderSidePanel.IsEnabled = true;
                mainMenuCadiy.IsEnabled = true;

                ToolBarSelection.IsEnabled = true;
                spanelViewObj.IsEnabled = true;
                spanelAxis.IsEnabled = true;
                spanelViewCapture.IsEnabled = true;
                spanelViewText.IsEnabled = true;
                spanelView360.IsEnabled = true;
                spanelViewWalkthrough.IsEnabled = true;
                tbButtonViewReturnHome.IsEnabled = true;

                // The CCW and CW rotation menu items are enabled only in top or bottom view.
                bool enabled = (m_Camera.viewMode == ViewMode.eViewTop || m_Camera.viewMode == ViewMode.eViewBottom);
                MenuViewRotCCW.IsEnabled = enabled;
                MenuViewRotCW.IsEnabled = enabled;

                /*  CadiyNavi　ボタン制御 */
                bool navi_available = false;
                // Auto-play stays available only if at least one layer item in the list stores a
                // camera. That result enables or disables the play buttons and the stop-time combo
                // box.
                foreach (UIElement item in listBoxLayer.Items)
                {
                    LayerListItem layer_item = item as LayerListItem;
                    if (layer_item != null)
                    {
                        if (layer_item.Camera != null)
                        {
                            navi_available = true;
                            break;
                        }
                    }
                }
                // 自動再生停止　ボタン無効化
                if (m_Camera.ViewingMode == ViewingMode.eViewingEye || m_LimitMode)
                {
                    // The eye viewing mode and limited mode return to the view toolbar; other
                    // modes return to the walkthrough toolbar.
                    ChangeToolBar(tbMenuView);
                }
                else
                {
                    ChangeToolBar(tbMenuWalkthrough);
                }
                tbButtonPlayAuto.IsEnabled = navi_available;
                tbButtonWalkthroughPlayAuto.IsEnabled = navi_available;
                comboPlay_StopTime.IsEnabled = navi_available;
                // The stop path returns here, so it skips the final render.
                return;
            }
            else
            {
                /* CadiyNavi再生中　メニュー無効化 */
                ExpanderSidePanel.IsEnabled = false;
                mainMenuCadiy.IsEnabled = false;

                ToolBarSelection.IsEnabled = false;
                spanelViewObj.IsEnabled = false;
                spanelAxis.IsEnabled = false;
                spanelViewCapture.IsEnabled = false;
                spanelViewText.IsEnabled = false;
                spanelView360.IsEnabled = false;
                spanelViewWalkthrough.IsEnabled = false;
                tbButtonViewReturnHome.IsEnabled = false;

                /* 自動再生開始 */
                m_AutoPlayTimer.Enabled = true;

                /* 選択アイテムの状態を反映  */
                selectedLayerItem = (LayerListItem)listBoxLayer.SelectedItem;
                if (selectedLayerItem != null)
                {
                    if (selectedLayerItem.Camera != null)
                    {
                        // Playback starts from the selected item only if it holds a camera. Its
                        // layer visibility and colour mode are applied first, then a copy of its
                        // camera is animated to.
                        selectedLayerItem.ResetVisibleLayer(listBoxLayer);
                        SetLayerColorMode(selectedLayerItem.LayerColorMode);
                        /* CADiyNaviジャンプ音 */
                        m_SoundManager.Play(SoundType.SoundTypeJump);
                        // The stored camera is copied, so DrawingOperationModeLimitCheck can
                        // change the copy through ref without touching the layer item's saved
                        // camera.
                        playCamera = new _2xCamera(selectedLayerItem.Camera);
                        DrawingOperationModeLimitCheck(ref playCamera, false);
                        CameraAnimation(playCamera);
                        if (playCamera.ViewingMode == ViewingMode.eViewingEye || m_LimitMode)
                        {
                            m_Navigation.IsFigureMode = true;
                        }
                        else
                        {
                            m_Navigation.IsFigureMode = false;
                            // Outside the eye viewing mode and limited mode, every model is
                            // deselected and the selection list is cleared.
                            foreach (_2xObject model in m_SceneModels)
                            {
                                model.Selected = false;
                            }
                            m_SelectedModels.Clear();
                        }
                    }
                }
            }
            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, drawAll: false);
        }

        /********************************************************************************
        * 360度回転ボタン制御
        ********************************************************************************/
        private void rbnButtonCameraAround_Click(object sender, RoutedEventArgs e)
        {
            // Starts a timer-driven 360-degree turn. The starting theta is kept in m_RotOrgTheta,
            // and the whole window is disabled while it runs.
            m_RotOrgTheta = m_Camera.theta;
            /* レンダリング時間を算出 */
            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, drawAll: false);
            // m_StopWatch's elapsed milliseconds are read right after a render. For example, 20 ms
            // gives 2000/20 = 100, and 360/100 truncates to a step of 3 degrees.
            float spf = 2000f / m_StopWatch.ElapsedMilliseconds;
            /* 360 度作成時のカメラ角度変化量 */
            int rotSpeed = (int)(360d / spf);
            // Small times truncate the step to 0, and an elapsed time of 0 makes spf infinite and
            // the step 0 as well. Either way the step is raised to 1 degree.
            if (rotSpeed == 0)
            {
                rotSpeed = 1;
            }

            /* 360度撮影開始 */
            m_RotDivAngle = rotSpeed;
            m_RotAngle = 0;
            m_RotPlayTimer.Enabled = true;
            IsEnabled = false;
        }

        /********************************************************************************
        * 開閉イベント処理
        ********************************************************************************/
        /* ExpanderSidePanal 閉じる */
        private void ExpanderSidePanal_Collapsed(object sender, RoutedEventArgs e)
        {
            // The Collapsed and Expanded events are routed, so the source's name is checked to act
            // only for the side panel itself and not for nested expanders.
            Expander ep = e.Source as Expander;
            if (ep != null && ep.Name== "ExpanderSidePanel")
            {
                // The open width of column 10 is saved before it shrinks to 48 pixels. The
                // splitter is hidden by giving it zero width, and the saved width is stored in the
                // settings.
                m_SidePanelWidth = MainGrid.ColumnDefinitions[10].Width.Value;
                MainGrid.ColumnDefinitions[10].Width = new GridLength(48);
                MainGrid.ColumnDefinitions[10].MinWidth = 48;
                if (gridSplitterSidePanel != null)
                {
                    gridSplitterSidePanel.Width = 0;
                }
                m_Settings.SidePanelWidth = m_SidePanelWidth;
            }
        }

        /* ExpanderSidePanal 開く */
        private void ExpanderSidePanal_Expanded(object sender, RoutedEventArgs e)
        {
            Expander ep = e.Source as Expander;
            if (ep != null && ep.Name == "ExpanderSidePanel")
            {
                // The width saved at collapse is restored, and the column's minimum width goes
                // back to const_RIGHT_SIDE_PANEL_MIN_W.
                MainGrid.ColumnDefinitions[10].Width = new GridLength(m_SidePanelWidth);
                MainGrid.ColumnDefinitions[10].MinWidth = const_RIGHT_SIDE_PANEL_MIN_W;
                if (gridSplitterSidePanel != null)
                {
                    gridSplitterSidePanel.Width = 5;
                }
            }
        }


        private void MenuEditSelectAll_Click(object sender, RoutedEventArgs e)
        {
            Command_EditSelectAll();
        }

        /// <summary>
        /// Creates a picture at the camera centre's X and Z on the Y = 0 plane, in the current
        /// layer and with a new unique id. It becomes the only selected model, and the new picture
        /// is returned.
        /// </summary>
        private _2xPicture AddPictureObject()
        {
            Vector3 vpos = new Vector3();
            vpos = new Vector3((float)m_Camera.vCenter.X, 0, (float)m_Camera.vCenter.Z);
            _2xPicture picture = new _2xPicture();
            picture.SetHDC(m_ControlDC);
            picture.ResetText();
            picture.Location = vpos;
            picture.Layer = NowLayerID();
            picture.UniqueID = GetObjectUniqueID();
            Vector3 zaxis = new Vector3(0, -1, 0);
            // A quarter turn about the -Y axis is applied to every new picture.
            picture.Quaternion = Quaternion.FromAxisAngle(zaxis, (float)Math.PI / 2);
            // A null (indeterminate) check box is set to false first, because casting a null bool?
            // to bool would throw.
            if (CheckBoxPictureFrameVisibled.IsChecked == null)
            {
                CheckBoxPictureFrameVisibled.IsChecked = false;
            }
            picture.FrameVisibled = (bool)CheckBoxPictureFrameVisibled.IsChecked;
            if (CheckBoxPictureAspectRatioFixed.IsChecked == null)
            {
                CheckBoxPictureAspectRatioFixed.IsChecked = false;
            }
            picture.AspectRatioFixed = (bool)CheckBoxPictureAspectRatioFixed.IsChecked;
            // A tab index of 0 or less, including -1 with no selection, creates an image picture;
            // any other index creates a text picture.
            if (tabPictureMode.SelectedIndex <= 0)
            {
                picture.ImageMode = true;
            }
            else
            {
                int sz;

                picture.ImageMode = false;
                sz = getTextPictureFontSize();

                // The font size maps the step value sz to points by 60 + 5 * sz. For example, 0
                // gives 60, -10 gives 10 and 4 gives 80, the same formula as the font-size text
                // box.
                picture.FontSize = 60 + 5 * sz;

                // The WPF colour is copied channel by channel into a System.Drawing colour for the
                // picture's text rendering.
                picture.ForeColor = System.Drawing.Color.FromArgb(m_PictureForeColor.A, m_PictureForeColor.R, m_PictureForeColor.G, m_PictureForeColor.B);

                System.Drawing.FontStyle fmode = System.Drawing.FontStyle.Regular;
                if (ckPictureFontStyleBold.IsChecked == true)
                {
                    fmode = fmode | System.Drawing.FontStyle.Bold;
                }
                if (ckPictureFontStyleItalic.IsChecked == true)
                {
                    fmode = fmode | System.Drawing.FontStyle.Italic;
                }

                picture.FontStyle = fmode;

                picture.BackColorMode = ckPictureBackColorMode.IsChecked == true ? true : false;

                if (comboPictureFontFamily.SelectedIndex >= 0)
                {
                    ComboBoxItem s_item = comboPictureFontFamily.SelectedItem as ComboBoxItem;
                    if (s_item != null)
                    {
                        picture.FontFamily = s_item.Content.ToString();
                    }
                }

                // ResetText is called again after the font properties are set, so the text is
                // rebuilt with them.
                picture.ResetText();
            }

            // Every other model is deselected, so the new picture ends up as the only selected
            // model.
            foreach (_2xObject item in m_SceneModels)
            {
                item.Selected = false;
            }

            m_SceneModels.Add(picture);
            picture.Selected = true;
            m_SelectedModels.Clear();
            m_SelectedModels.Add(picture);

            return picture;
        }

        private void comboPictureFontFamily_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            bool textChanged = false;

            // Returns when m_SelectedModels is null or no font is selected.
            if (m_SelectedModels == null)
            {
                return;
            }

            if (comboPictureFontFamily.SelectedIndex < 0)
            {
                return;
            }

            ComboBoxItem selectedItem;
            selectedItem = (ComboBoxItem)comboPictureFontFamily.SelectedItem;

            foreach (_2xObject model in m_SelectedModels)
            {
                if (model.ModelType == ModelType.eModelTypePicture)
                {
                    _2xPicture picture = (_2xPicture)model;

                    // Only pictures whose family actually changes are rebuilt. The undo step is
                    // pushed only if at least one changed, but the scene is rendered in every
                    // case.
                    if (picture.FontFamily != selectedItem.Content.ToString())
                    {
                        picture.FontFamily = selectedItem.Content.ToString();
                        picture.ResetText();
                        textChanged = true;
                    }
                }
            }
            if (textChanged)
            {
                UndoPushExecute(isStart: false);
            }


            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, drawAll: false);
        }

        private void btnPictureFileLoad_Click(object sender, RoutedEventArgs e)
        {
            if (m_SelectedModels == null)
            {
                return;
            }

            OpenFileDialog ofile = new OpenFileDialog()
            {
                Filter = caDiy3D.Properties.Resources.maindlgFilterOpenImage
            };
            // The dialog result is ignored; a cancelled dialog leaves FileName empty, and that
            // ends the handler.
            ofile.ShowDialog();
            if (ofile.FileName == "")
            {
                return;
            }
            // The text box shows only the file name, while its Tag keeps the full path.
            textPictureFileName.Text = Path.GetFileName(ofile.FileName);
            textPictureFileName.Tag = ofile.FileName;
            foreach (_2xObject model in m_SelectedModels)
            {
                if (model.ModelType == ModelType.eModelTypePicture)
                {
                    _2xPicture picture;
                    picture = (_2xPicture)model;
                    picture.ImagePath = ofile.FileName;
                    // The texture is regenerated right after the path is set, so Size reflects the
                    // new image before the Z boxes are filled in.
                    picture.CreateTextTexture();

                    if (picture.ImageMode)
                    {
                        if (picture.AspectRatioFixed)
                        {
                            // For a fixed aspect ratio, the picture's X size is kept and 0 is
                            // passed for the other length.
                            picture.SetLength(picture.Size.X, 0);
                        }
                        // Both Z boxes show the Z size of the last picture processed when several
                        // are selected.
                        textBoxSizeZ1.Text = _2xMath.f1mmStrFullmm(picture.Size.Z);
                        textBoxSizeZ2.Text = _2xMath.f1mmStrFullmm(picture.Size.Z);
                    }
                }
            }
            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, drawAll: false);
            UndoPushExecute(isStart: false);
        }

        private void btnPictureInitialize_Click(object sender, RoutedEventArgs e)
        {
            // The file name fields are cleared first, so they empty even when the handler returns
            // early for a null or empty selection.
            textPictureFileName.Text = "";
            textPictureFileName.Tag = "";
            if (m_SelectedModels == null)
            {
                return;
            }
            if (m_SelectedModels.Count == 0)
            {
                return;
            }
            foreach (_2xObject model in m_SelectedModels)
            {
                if (model.ModelType == ModelType.eModelTypePicture)
                {
                    _2xPicture picture;
                    picture = (_2xPicture)model;
                    // Both the file path and the stored Base64 image are blanked before the
                    // texture is rebuilt.
                    picture.ImagePath = "";
                    picture.ImageBase64 = "";

                    picture.CreateTextTexture();
                    if (picture.ImageMode)
                    {
                        if (picture.AspectRatioFixed)
                        {
                            picture.SetLength(picture.Size.X, 0);
                        }
                        textBoxSizeZ1.Text = _2xMath.f1mmStrFullmm(picture.Size.Z);
                        textBoxSizeZ2.Text = _2xMath.f1mmStrFullmm(picture.Size.Z);
                    }
                }
            }
            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, drawAll: false);
            UndoPushExecute(isStart: false);
        }

        private void tabPictureMode_SelectionChanged(object sender, RoutedEventArgs e)
        {
            // With no drawing parts dialog open, every selected picture is switched and the radio
            // buttons are synced. Otherwise only the first selected model is switched, after the
            // dialog's picture properties are activated.
            if (m_DrawingPartsDialog == null)
            {
                bool textChanged = false;
                if (m_SelectedModels == null)
                {
                    return;
                }

                if (tabPictureMode.SelectedIndex <= 0)
                {
                    radioButtonPictureImage.IsChecked = true;
                }
                else
                {
                    radioButtonPictureText.IsChecked = true;
                }

                foreach (_2xObject model in m_SelectedModels)
                {
                    if (model.ModelType == ModelType.eModelTypePicture)
                    {
                        _2xPicture picture = (_2xPicture)model;
                        // Only index 0 or 1 changes a picture, and only when its mode differs.
                        // TextureChange is set so the texture is rebuilt on the next draw.
                        if (tabPictureMode.SelectedIndex == 0 && picture.ImageMode == false)
                        {
                            picture.ImageMode = true;
                            picture.TextureChange = true;
                            if (picture.AspectRatioFixed)
                            {
                                // On switching back to image mode with a fixed ratio, Z divided by
                                // X is stored as the ratio. For example, Z 300 and X 600 give 0.5.
                                picture.AspectRatio = picture.Size.Z / picture.Size.X;
                            }
                            textChanged = true;
                        }
                        else if (tabPictureMode.SelectedIndex == 1 && picture.ImageMode == true)
                        {
                            picture.ImageMode = false;
                            picture.TextureChange = true;
                            textChanged = true;
                        }
                    }
                }
                // SetProperty runs whether or not any picture changed, and the undo step is pushed
                // only when one did.
                SetProperty();
                if (textChanged)
                {
                    UndoPushExecute(isStart: false);
                }
                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, drawAll: false);
            }
            else
            {
                ActivatePictureProperty(true);
                bool textChanged = false;
                if (m_SelectedModels.Count > 0)
                {
                    _2xObject model = m_SelectedModels[0];
                    if (model != null)
                    {
                        if (model.ModelType == ModelType.eModelTypePicture)
                        {
                            _2xPicture picture = (_2xPicture)model;
                            if (tabPictureMode.SelectedIndex == 0 && picture.ImageMode == false)
                            {
                                picture.ImageMode = true;
                                picture.TextureChange = true;
                                if (picture.AspectRatioFixed)
                                {
                                    picture.AspectRatio = picture.Size.Z / picture.Size.X;
                                }
                                textChanged = true;
                            }
                            else if (tabPictureMode.SelectedIndex == 1 && picture.ImageMode == true)
                            {
                                picture.ImageMode = false;
                                picture.TextureChange = true;
                                textChanged = true;
                            }
                        }
                    }
                }
                if (textChanged)
                {
                    UndoPushExecute(isStart: false);
                }
                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, drawAll: false);
            }
        }
        /// <summary>
        /// While limited mode is on, any attempt to enable a control this is wired to (buttons,
        /// toggle buttons, menu items, radio buttons) is reversed.
        /// </summary>
        private void LmitModeControl_IsEnabledChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            if (m_LimitMode == true)
            {
                UIElement element = sender as UIElement;
                if (element != null && element.IsEnabled)
                {
                    // Turning IsEnabled off raises this event again, but the element is then
                    // disabled, so nothing more is done.
                    element.IsEnabled = false;
                }
            }
        }
        /// <summary>
        ///  教示モードで、コントロール機能拡張
        /// </summary>
        private void AllLmitModeControl_IsEnabledChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            Type t = sender.GetType();
            if (m_AllLimitMode == true)
            {
                // This is an exact type match, so subclasses of Button are not disabled by this
                // handler.
                if (t == typeof(System.Windows.Controls.Button))
                {
                    (sender as System.Windows.Controls.Button).IsEnabled = false;
                }
            }
        }

        private void ckPictureFontStyleBold_Click(object sender, RoutedEventArgs e)
        {
            bool textChanged = false;

            // The sender is cast to CheckBox, and a null check state is turned into false.
            CheckBox chk = (CheckBox)sender;
            if (chk.IsChecked == null)
            {
                chk.IsChecked = false;
            }

            // Returns with no render when nothing is selected.
            if (m_SelectedModels.Count == 0)
            {
                return;
            }
            foreach (_2xObject model in m_SelectedModels)
            {
                if (model.ModelType == ModelType.eModelTypePicture)
                {
                    _2xPicture picture = (_2xPicture)model;
                    // The style is rebuilt from Regular, keeping the picture's italic flag and
                    // taking bold from the check box. Any other style flags on the picture are
                    // dropped.
                    System.Drawing.FontStyle fmode = System.Drawing.FontStyle.Regular;

                    if ((picture.FontStyle & System.Drawing.FontStyle.Italic) != 0)
                        fmode = fmode | System.Drawing.FontStyle.Italic;
                    if (ckPictureFontStyleBold.IsChecked == true)
                        fmode = fmode | System.Drawing.FontStyle.Bold;

                    // Only pictures whose style changes are rebuilt, and they decide whether an
                    // undo step is pushed.
                    if (picture.FontStyle != fmode)
                    {
                        picture.FontStyle = fmode;
                        picture.ResetText();
                        textChanged = true;
                    }
                }
            }
            if (textChanged)
            {
                UndoPushExecute(isStart: false);
            }
            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, drawAll: false);
        }

        private void ckPictureFontStyleItalic_Click(object sender, RoutedEventArgs e)
        {
            System.Boolean textChanged = false;

            CheckBox chk = (CheckBox)sender;
            if (chk.IsChecked == null)
            {
                chk.IsChecked = false;
            }

            if (m_SelectedModels.Count == 0)
            {
                return;
            }
            foreach (_2xObject model in m_SelectedModels)
            {
                if (model.ModelType == ModelType.eModelTypePicture)
                {
                    _2xPicture picture = (_2xPicture)model;
                    // This mirrors the bold handler: the picture's bold flag is kept, italic comes
                    // from the check box, and other style flags are dropped.
                    System.Drawing.FontStyle fmode = System.Drawing.FontStyle.Regular;

                    if ((picture.FontStyle & System.Drawing.FontStyle.Bold) != 0)
                        fmode = fmode | System.Drawing.FontStyle.Bold;
                    if (ckPictureFontStyleItalic.IsChecked == true)
                        fmode = fmode | System.Drawing.FontStyle.Italic;

                    if (picture.FontStyle != fmode)
                    {
                        picture.FontStyle = fmode;
                        picture.ResetText();
                        textChanged = true;
                    }
                }
            }
            if (textChanged)
            {
                UndoPushExecute(isStart: false);
            }
            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, drawAll: false);
        }

        private void textPictureFontSize_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Only the Return key applies the value.
            if (e.Key != System.Windows.Input.Key.Return)
            {
                return;
            }

            /* 選択オブジェクトなし */
            if (m_SelectedModels.Count == 0)
            {
                return;
            }

            if (!(sender is TextBox textPictureFontSize))
            {
                return;
            }

            /* 数値へ変換 */
            if (!Int32.TryParse(textPictureFontSize.Text, out int n))
            {
                return;
            }

            if (n < -10)
            {
                n = -10;
            }

            if (n > 100)
            {
                n = 100;
            }

            /* 選択されているすべてのオブジェクトへ、数値の変更を適用 */
            foreach (_2xObject model in m_SelectedModels)
            {
                if (model.ModelType == ModelType.eModelTypePicture)
                {
                    _2xPicture picture = (_2xPicture)model;
                    // The same 60 + 5 * n formula as AddPictureObject. For example, n = 8 gives
                    // 100.
                    picture.FontSize = 60 + 5 * n;
                    picture.ResetText();
                }
            }

            /* 入力欄に入力テキストを反映 */
            textPictureFontSize.Text = n.ToString("+0;-0;0");

            // An undo step is pushed on every accepted Return, even when the sizes did not change.
            UndoPushExecute(isStart: false);
            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, drawAll: false);
        }
    }
}
