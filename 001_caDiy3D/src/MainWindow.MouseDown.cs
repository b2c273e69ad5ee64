/*
 * Handles a mouse press on the OpenGL view and routes it by button, held keys and the current
 * modeling mode. The left button runs a fixed order of checks and stops at the first one that
 * applies: the circle menu, the view cube and navigation icons, the maker link, capture mode, and
 * the camera walk-through. After that come picking, manipulator handle drags, measurement
 * placement, painting and the start of area selection. The right button only tries a snap for a
 * move or resize in progress, or records a position for measurement modes. The handler starts
 * timers, drags and rubber bands that later move, timer and render handlers carry on, through
 * shared fields such as m_ManipulatorOperation, m_AreaPoint and m_MouseControlPoint.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Windows.Shapes;

using System.Runtime.InteropServices; //.. for DLLImport
using System.Media;
using System.IO.Compression;


using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using OpenTK.Platform;
using System.Drawing;
using System.Windows.Media.TextFormatting;
using MaterialDesignThemes.Wpf;
using System.Timers;
using MahApps.Metro.Controls;

namespace caDiy3D
{
    public partial class MainWindow : MetroWindow
    {
        /// <summary>
        /// Runs the whole press pipeline. The left-button work is gated by bMouseL, and the
        /// right-button work by bMouseR afterwards, so one press can run at most one of the two
        /// blocks.
        /// </summary>
        private void glControl1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The balloon is dismissed first, so it is gone even when one of the early returns
            // below drops the press.
            BalloonDisable();

            // Presses are dropped while auto-play runs or while a rotation animation is under way,
            // so input cannot change models that a timer is still moving.
            if (m_AutoPlayTimer.Enabled) return;
            if (m_IsRotated || m_RotationAnimationTimer.Enabled) return;

            // Hit tests use OpenGL window coordinates, whose origin is bottom-left, so Y is
            // flipped against the control height. For example, a height of 600 and e.Y of 100 give
            // MOUSE_Y 500.
            int MOUSE_X = e.X;
            int MOUSE_Y = glControl1.Height - e.Y;
            // m_MousePoint keeps the unflipped WinForms coordinates, and later drag handlers
            // compare against them through m_MouseControlPoint.
            m_MousePoint.X = e.X;
            m_MousePoint.Y = e.Y;

            // Per-press state is reset here, so a rubber band or executed flag left over from an
            // earlier gesture does not carry into this one.
            m_Executed = false;
            m_AreaRect = new System.Drawing.Rectangle();

            

            // Save mouse position, only for tablet use
            if(m_IsTabletMode && m_IsMultipleSelectionMode)
            {
                // The flipped position is stored only when tablet mode and multiple selection are
                // both on.
                m_Tablet_MouseDown_Position = new System.Drawing.Point(MOUSE_X, MOUSE_Y);
            }

            // Space, Z and X are read from the WPF keyboard state, while Shift is read through
            // WinForms ModifierKeys. Both are sampled at the moment of the press.
            bool space = System.Windows.Input.Keyboard.IsKeyDown(Key.Space);
            bool z = System.Windows.Input.Keyboard.IsKeyDown(Key.Z);
            bool x = System.Windows.Input.Keyboard.IsKeyDown(Key.X);
            bool shift = (System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Shift) == System.Windows.Forms.Keys.Shift;

            // Plain view control requires that none of the three keys is held. Pan requires Space
            // alone, and ScrewKon requires Z alone. Any other combination, such as Space with Z,
            // matches none of the three.
            bool bViewControl = (!(space) && !(z) && !(x));
            bool bViewControlPan = ((space) && !(z) && !(x));

            bool ScrewKon = (!(space) && (z) && !(x));

            // The hand cursor is shown for a middle press, a left or right press with Space alone,
            // or a left press with Z alone. This is the same set of gestures the view-drag code
            // treats as camera moves rather than edits.
            if ((e.Button == System.Windows.Forms.MouseButtons.Middle) || ((bViewControlPan && (e.Button == System.Windows.Forms.MouseButtons.Left))) || ((bViewControlPan && (e.Button == System.Windows.Forms.MouseButtons.Right))) || ((ScrewKon) && (e.Button == System.Windows.Forms.MouseButtons.Left)))
            {
                System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Hand;
            }
            // bMouseL is true only for a left press with no Space, Z or X held, so a left press
            // used for panning never reaches the picking code. bMouseR takes any right press,
            // whatever keys are held.
            bool bMouseL = (bViewControl) && (e.Button == System.Windows.Forms.MouseButtons.Left);
            bool bMouseR = (e.Button == System.Windows.Forms.MouseButtons.Right);
            // The press counts as "no modeling" when the manipulator is idle or when nothing is
            // selected. With an empty selection, even a Move mode falls through to plain picking.
            bool bNoneModeling = ((m_Manipulator.Mode == ModelingMode.eModelingNon) || (m_SelectedModels.Count == 0));

            bool bModelChanged = false;

            // These six modes use manipulator handles, so HotSelection is tried before a plain
            // pick.
            bool bTranslate = (m_Manipulator.Mode == ModelingMode.eModelingMove) || (m_Manipulator.Mode == ModelingMode.eModelingRotFix) || (m_Manipulator.Mode == ModelingMode.eModelingRotFree) || (m_Manipulator.Mode == ModelingMode.eModelingSize) || (m_Manipulator.Mode == ModelingMode.eModelingCut) || (m_Manipulator.Mode == ModelingMode.eModelingRound);
            // These six modes place annotations or measurements. Each one has its own branch
            // further down, and none of them goes through the handle logic.
            bool bMeasurementMode = (m_Manipulator.Mode == ModelingMode.eModelingDimension) || (m_Manipulator.Mode == ModelingMode.eModelingProtractor) || (m_Manipulator.Mode == ModelingMode.eModelingComment) || (m_Manipulator.Mode == ModelingMode.eModelingScrew)  || (m_Manipulator.Mode == ModelingMode.eModelingPicture) || (m_Manipulator.Mode == ModelingMode.eModelingMeasureDist);

            // Called before any pick or hit test below, with the control's current size and the
            // current camera.
            SetupAmbient(RenderMode.RENDER_SCREEN, glControl1.Width, glControl1.Height, m_Camera);

            //// As for Navi...
            if (bMouseL)
            {
                // If the circle menu takes the press, nothing else in the handler runs.
                if (CircleMenuItemSelect(false))
                {
                    return;
                }
                
                // HotIndex 1 to 6 are the view-cube faces. A higher index returns without changing
                // the view. In camera viewing mode the whole block is skipped and the press falls
                // through to the checks below.
                if (m_Navigation.HotIndex > 0)
                {
                    if ((m_Camera.ViewingMode != ViewingMode.eViewingCamera))
                    {
                        switch (m_Navigation.HotIndex)
                        {
                            case 1: //Front
                                Command_ViewChange("front");
                                return;
                            case 2: //Top
                                Command_ViewChange("top");
                                return;
                            case 3: //Right
                                Command_ViewChange("right");
                                return;
                            case 4: //Back
                                Command_ViewChange("back");
                                return;
                            case 5://Bottom
                                Command_ViewChange("bottom");
                                return;
                            case 6://Left
                                Command_ViewChange("left");
                                return;
                            default:
                                return;
                        }
                    }
                }

                // Zoom through the navigation icon or the side panel only starts here in camera
                // viewing mode. It resets the walk-through deltas, records the anchor point and
                // lets m_ZoomScrollTimer drive the movement while the button is held.
                if ((m_Navigation.HotControl == ControlIconType.ctrlTypeZoom)|| (m_SidePanel_ModeSelection == SP_ModeSelection.e_Zoom))
                {
                    if ((m_Camera.ViewingMode == ViewingMode.eViewingCamera))
                    {
                        m_Navigation.IsControlExecute = true;
                        m_WalkthroughMoveGoBack = 0f;
                        m_WalkthroughMoveHead = 0f;
                        m_MouseControlPoint = m_MousePoint;

                        m_ZoomScrollTimer.Enabled = true;

                        return;
                    }
                }

                // The sound toggle keeps three values in step: the navigation icon state, the
                // sound manager's mute flag (the inverse), and the saved EffectSound setting.
                if (m_Navigation.HotSetting == SettingIconType.settingTypeSound)
                {
                    m_Navigation.IsSoundEnable = !m_Navigation.IsSoundEnable;
                    m_SoundManager.IsMute = !m_Navigation.IsSoundEnable;
                    m_Settings.EffectSound = m_Navigation.IsSoundEnable;
                    return;
                }

                // Home builds a fresh camera that copies only the display-mode fields and the
                // distance from the current one. Every other field keeps its constructor default,
                // and CameraAnimation moves the view to that camera.
                if (m_Navigation.HotSetting == SettingIconType.settingTypeHome)
                {
                    // Animation start

                    _2xCamera TempCamera = new _2xCamera();
                    TempCamera.ViewingMode = m_Camera.ViewingMode;
                    TempCamera.SceneDrawMode = m_Camera.SceneDrawMode;            
                    TempCamera.ScenePartsNameMode = m_Camera.ScenePartsNameMode;
                    TempCamera.LayerColorMode = m_Camera.LayerColorMode;
                    TempCamera.dist = m_Camera.dist;

                    TempCamera.RealPrintFrameMode = m_Camera.RealPrintFrameMode;

                    // The field of view follows the perspective combo box: index 1 gives 20, index
                    // 2 gives 40, and any other index, including 0 or no selection, gives 65.
                    if (cmbStatusBarPers.SelectedIndex == 1)
                    {
                        TempCamera.fov = 20;
                    }
                    else if (cmbStatusBarPers.SelectedIndex == 2)
                    {
                        TempCamera.fov = 40;
                    }
                    else
                    {
                        TempCamera.fov = 65;
                    }


                    CameraAnimation(TempCamera);

                    return;
                }

                // The mode icon flips IsFigureMode and then animates in two stages. The first
                // CameraAnimation call inside each branch moves the view, and the call after the
                // branch applies the new viewing mode together with its fov or distance.
                if (m_Navigation.HotSetting == SettingIconType.settingTypeMode)
                {
                    m_Navigation.IsFigureMode = !m_Navigation.IsFigureMode;
                    _2xCamera TempCamera = new _2xCamera(m_Camera);

                    // When leaving figure mode, all selection and hot highlight state is cleared
                    // first, so no model stays selected in the camera walk-through view.
                    if (!m_Navigation.IsFigureMode)
                    {
                        
                        foreach (_2xObject model in m_SelectedModels)
                        {
                            model.Selected = false;
                        }
                        m_SelectedModels.Clear();
                        foreach (_2xObject model in m_SceneModels)
                        {
                            model.Hot = false;
                            model.HotFaceIndex = FaceIndex.Non;
                        }
                        m_nHotModelGroupMember = 0;
                        m_HotModel = null;
                        SetProperty();

                        // The first stage is a perspective view with its center dropped to Y 0, at
                        // distance 10 and phai 8. Once that animation has run, the camera switches
                        // to the camera viewing mode with fov 65.
                        TempCamera.viewMode = ViewMode.eViewPerspective;
                        Vector3d center = TempCamera.vCenter;
                        center.Y = 0;
                        TempCamera.vCenter = center;
                        TempCamera.dist = 10;
                        TempCamera.phai = 8;
                        TempCamera.Position();
                        CameraAnimation(TempCamera);

                        TempCamera.ViewingMode = ViewingMode.eViewingCamera;

                        TempCamera.fov = 65;
                        TempCamera.Position();
                    }
                    else
                    {
                        // When entering figure mode, the view first animates to fov 20. The eye
                        // viewing mode at distance 15 is then applied by the animation after this
                        // branch.
                        TempCamera.fov = 20;
                        CameraAnimation(TempCamera);

                        TempCamera.ViewingMode = ViewingMode.eViewingEye;
                        TempCamera.dist = 15;


                    }
                    CameraAnimation(TempCamera);
                    return;
                }


                // Any other hot navigation control (a value above 0) starts a control drag
                // anchored at the press point. A later handler carries it on through
                // IsControlExecute.
                if (m_Navigation.HotControl > 0)
                {
                    m_Navigation.IsControlExecute = true;
                    m_MouseControlPoint = m_MousePoint;

                    RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
                    return;
                }

                


                //--------------------

                if (m_MakerLink.IsHot)
                {
                    // A hot maker link takes the press, and nothing else in the handler runs.
                    m_MakerLink.Jump();
                    return;
                }

                if (m_Manipulator.Mode == ModelingMode.eModelingCapture)
                {
                    // In capture mode the press only anchors the capture rectangle, in flipped GL
                    // coordinates, and no picking takes place.
                    m_AreaPoint = new System.Drawing.Point(MOUSE_X, MOUSE_Y);
                    return;
                }

                // In camera viewing mode, left presses that none of the navigation cases above
                // took are ignored, so nothing can be picked or edited from the walk-through view.
                if (m_Camera.ViewingMode == ViewingMode.eViewingCamera)
                {
                    return;
                }

                // bMouseL already implies the left button, so this check always passes here. The
                // stump menu draw point uses the unflipped WinForms coordinates because it is
                // drawn in screen space.
                if (e.Button == System.Windows.Forms.MouseButtons.Left)
                {
                    m_StumpMenuObject.DrawPoint = new System.Drawing.Point(e.X, e.Y);

                    // The stump menu opens only outside measurement modes, when it is enabled and
                    // the cursor is over a hot model.
                    if (bMeasurementMode == false && m_StumpMenuObject.IsEnabled)
                    {
                        bool overed = false;
                        foreach (_2xObject model in m_SceneModels)
                        {
                            if (model.Hot)
                            {
                                overed = true;
                                break;
                            }
                        }

                        if (overed)
                        {
                            bool FinalResult = true;

                            // Two cases block the menu: tablet mode with any side-panel selection
                            // other than Move, and paint mode.
                            if (m_IsTabletMode)  if (m_SidePanel_ModeSelection != SP_ModeSelection.e_Move)  FinalResult = false;
                            if (m_Manipulator.Mode == ModelingMode.eModelingPaint) FinalResult = false;
                            // Proceed only result is true
                            if(FinalResult)
                            {
                                // The menu starts fully transparent and in the opening state.
                                // m_StumpMenuObjectTimer then runs the fade-in, with a 300 ms
                                // interval.
                                m_StumpMenuObject.DrawOpacity = 0;
                                m_StumpMenuObject.IsVisibled = true;
                                m_StumpMenuObject.IsOpning = true;
                                m_StumpMenuObject.SelectItemIndex = 0;  // 押した所（中央の閉じる）

                                /////////  
                                m_StumpMenuObjectTimer.Interval = 300;
                                m_StumpMenuObjectTimer.Enabled = true;
                                /////////  
                            }
                           
                        }
                    }
                    
                }

                // With no active manipulator mode (or an empty selection), and outside measurement
                // and paint modes, the press is a plain pick, and the screen message is cleared
                // first.
                if (bNoneModeling && !bMeasurementMode && m_Manipulator.Mode != ModelingMode.eModelingPaint)
                {
                    m_ScreenText = "";
                    bModelChanged = SelectPickup(new System.Drawing.Point(MOUSE_X, MOUSE_Y));
                }
                else if (bTranslate)
                {
                    // HotSelection tests the manipulator handles under the cursor and sets
                    // m_Manipulator.Operation to the handle that was hit. The third argument is
                    // true unless exactly one model is selected, and Shift is passed through. When
                    // it returns false, each mode case below falls back to SelectPickup.
                    bModelChanged = m_Manipulator.HotSelection(m_Camera, new System.Drawing.Point(MOUSE_X, MOUSE_Y), (m_SelectedModels.Count != 1), shift);
                    switch (m_Manipulator.Mode)
                    {
                        case (ModelingMode.eModelingMove):
                            if (bModelChanged)
                            {
                                // Operations 13 and 14 are buttons on the move manipulator. They
                                // only start the button animation timer.
                                if (m_Manipulator.Operation == 13)
                                {
                                    m_ManipulatorButtonAnimationTimer.Enabled = true;
                                }                                else if (m_Manipulator.Operation == 14)
                                {
                                    m_ManipulatorButtonAnimationTimer.Enabled = true;
                                }
                                else if (m_Manipulator.Operation < 10)
                                {
                                    // For a drag operation (below 10), the start location is saved
                                    // and the dummy model is placed there. The operation and the
                                    // moved distance are recorded, and the X, Y and Z text boxes
                                    // show zero, so the move handler can measure the drag from
                                    // this point.
                                    m_OldLocation = m_Manipulator.Location;
                                    m_DummyModel.Location = m_Manipulator.Location;
                                    m_ManipulatorOperation = m_Manipulator.Operation;
                                    m_ManipulatorMoved = 0;

                                    textBoxMoveX.Text = _2xMath.f1mmStrFullmm(0);
                                    textBoxMoveY.Text = _2xMath.f1mmStrFullmm(0);
                                    textBoxMoveZ.Text = _2xMath.f1mmStrFullmm(0);

                                    // For operations 1 to 3, the readout is hidden when axis
                                    // display is on and the drag axis points into the screen:
                                    // operation 3 in the left or right view, operation 2 in the
                                    // top or bottom view, or operation 1 in the front or back
                                    // view. In every other case it starts at a formatted zero.
                                    if (m_Manipulator.Operation <= 3)
                                    {
                                        if ((m_Settings.AxisChecked) && (((m_Manipulator.Operation == 3) && ((m_Camera.viewMode == ViewMode.eViewLeft) || (m_Camera.viewMode == ViewMode.eViewRight))) || ((m_Manipulator.Operation == 2) && ((m_Camera.viewMode == ViewMode.eViewTop) || (m_Camera.viewMode == ViewMode.eViewBottom))) || ((m_Manipulator.Operation == 1) && ((m_Camera.viewMode == ViewMode.eViewFront) || (m_Camera.viewMode == ViewMode.eViewBack)))))
                                        {

                                            m_Manipulator.Infomation = "";
                                        }
                                        else
                                        {
                                            m_Manipulator.Infomation = String.Format("{0:F1}", _2xMath.f1mm(0));
                                            SetBallonInfomation();
                                        }
                                    }
                                }
                                else
                                {
                                    // Operations 10 to 12 and 15 upward set ManiLocate to the
                                    // operation minus 10. For example, operation 11 gives
                                    // ManiLocate 1.
                                    m_Manipulator.ManiLocate = m_Manipulator.Operation - 10;
                                }
                                // After any handle hit in Move mode, every scene model recomputes
                                // its world vertices.
                                foreach (_2xObject model in m_SceneModels)
                                {
                                    model.SetWorldVertex();
                                }
                            }
                            else
                            {
                                bModelChanged = SelectPickup(new System.Drawing.Point(MOUSE_X, MOUSE_Y));
                            }
                            break;
                        case (ModelingMode.eModelingRotFix):
                            if (bModelChanged)
                            {
                                // A fixed-rotation handle (below 10) turns the selection by 90
                                // degrees at once. With animation on, this happens in 9 steps of
                                // 10 degrees, each one rendered. With animation off, it is a
                                // single 90-degree step and one render.
                                if (m_Manipulator.Operation < 10)
                                {
                                    m_SoundManager.Play(SoundType.SoundTypeWind);

                                    float fSplit = 90f;
                                    int nSplit = m_Settings.Animation ? 9 : 1;
                                    float fAngle = m_Settings.Animation ? fSplit / nSplit : fSplit;

                                    for (int i = 0; i < nSplit; i++)
                                    {
                                        RotMultiModel(fAngle, m_Manipulator.Operation);
                                        RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, true);
                                    }
                                }
                                else
                                {
                                    // Operations 10 and above on the fixed-rotation manipulator
                                    // set ManiLocate to the operation minus 10, just as in Move
                                    // mode.
                                    m_Manipulator.ManiLocate = m_Manipulator.Operation - 10;
                                }


                            }
                            else
                            {
                                bModelChanged = SelectPickup(new System.Drawing.Point(MOUSE_X, MOUSE_Y));
                            }
                            break;
                        case (ModelingMode.eModelingRotFree):
                            if (bModelChanged)
                            {
                                // Operations 1 to 6 start a free-rotation drag. The readouts and
                                // the total angle are reset, and the start angle is taken from the
                                // press point, so the move handler can add up the rotation from
                                // here.
                                if (m_Manipulator.Operation < 7)
                                {
                                    m_Manipulator.Infomation = "0.0°";
                                    m_TotalAngle = 0f;
                                    textBoxRotX.Text = "0.0°";
                                    textBoxRotY.Text = "0.0°";
                                    textBoxRotZ.Text = "0.0°";
                                    SetRotationStartAngle(new System.Drawing.Point(MOUSE_X, MOUSE_Y));
                                    m_ManipulatorOperation = m_Manipulator.Operation;
                                    SetBallonInfomation();
                                }
                                else
                                {
                                    // Operations 7 to 9 start the rotation animation timer, but
                                    // only if no rotation is already running. m_IsRotated is set
                                    // and window hit testing is switched off until the animation
                                    // ends, which also makes the guard at the top of the handler
                                    // drop new presses.
                                    if(m_Manipulator.Operation < 10)
                                    {
                                        if ((!m_IsRotated) && (!m_RotationAnimationTimer.Enabled))
                                        {
                                            IsHitTestVisible = false;
                                            m_IsRotated = true;
                                            m_RotationAnimationTimer.Enabled = true;
                                        }
                                        

                                    }
                                    
                                    else if (m_Manipulator.Operation == 13)
                                    {
                                        m_ManipulatorButtonAnimationTimer.Enabled = true;
                                    }


                                    else
                                    {
                                        m_Manipulator.ManiLocate = m_Manipulator.Operation - 10;
                                    }
                                }
                            }
                            else
                            {
                                bModelChanged = SelectPickup(new System.Drawing.Point(MOUSE_X, MOUSE_Y));
                            }
                            break;
                        case ModelingMode.eModelingSize:
                            if (bModelChanged)
                            {
                                // The size drag takes its readout from the first selected model,
                                // so this path assumes at least one model is selected.
                                m_ManipulatorOperation = m_Manipulator.Operation;
                                switch (m_Manipulator.Operation)
                                {
                                    // Operations come in pairs, one for each side of an axis: 1
                                    // and 2 read X, 3 and 4 read Z, and 5 and 6 read Y. A
                                    // dimension model shows half its X size. For example, an X
                                    // size of 40 shows as 20 after conversion with f1mm.
                                    case 1:
                                    case 2: //x
                                        if (m_SelectedModels[0].ModelType != ModelType.eModelTypeDimension)
                                        {
                                            m_Manipulator.Infomation = String.Format("{0:F1}", _2xMath.f1mm(m_SelectedModels[0].Size.X));
                                        }
                                        else
                                        {
                                            m_Manipulator.Infomation = String.Format("{0:F1}", _2xMath.f1mm(m_SelectedModels[0].Size.X / 2));
                                        }
                                        SetBallonInfomation();
                                        break;
                                    case 3:
                                    case 4://z
                                        m_Manipulator.Infomation = String.Format("{0:F1}", _2xMath.f1mm(m_SelectedModels[0].Size.Z));
                                        SetBallonInfomation();
                                        break;
                                    case 5:
                                    case 6://y
                                        m_Manipulator.Infomation = String.Format("{0:F1}", _2xMath.f1mm(m_SelectedModels[0].Size.Y));
                                        SetBallonInfomation();
                                        break;
                                    // Operation 7 shows the protractor angle with one decimal. It
                                    // does so only when the first selected model is a protractor
                                    // and the cast succeeds.
                                    case 7://圓心角
                                        if (m_SelectedModels[0].ModelType == ModelType.eModelTypeProtractor)
                                        {
                                            _2xProtractor TempProtractor = m_SelectedModels[0] as _2xProtractor;

                                            if (TempProtractor != null)
                                            {
                                                m_Manipulator.Infomation = String.Format("{0:0.0}°", TempProtractor.Angle);
                                                SetBallonInfomation();
                                            }
                                        }
                                        break;
                                }
                            }
                            else
                            {
                                bModelChanged = SelectPickup(new System.Drawing.Point(MOUSE_X, MOUSE_Y));
                            }

                            break;




                        case (ModelingMode.eModelingCut):
                            if (bModelChanged)
                            {
                                // Operations 1 to 4 start an angle drag on the cut plane.
                                // Operations 5 to 8 choose the cut side: front, back, left and
                                // right in that order.
                                if (m_Manipulator.Operation > 0 && m_Manipulator.Operation < 5)
                                {
                                    SetCutStartAngle(new System.Drawing.Point(MOUSE_X, MOUSE_Y));
                                    SetBallonInfomation();
                                    m_ManipulatorOperation = m_Manipulator.Operation;
                                }
                                if (m_Manipulator.Operation == 5)
                                {
                                    m_CuttingMode = CuttingMode.eCutFront;
                                }
                                if (m_Manipulator.Operation == 6)
                                {
                                    m_CuttingMode = CuttingMode.eCutBack;
                                }
                                if (m_Manipulator.Operation == 7)
                                {
                                    m_CuttingMode = CuttingMode.eCutLeft;
                                }
                                if (m_Manipulator.Operation == 8)
                                {
                                    m_CuttingMode = CuttingMode.eCutRight;
                                }
                                // SetCutProperty and m_Manipulator.Type run for every handle hit,
                                // including operations outside 1 to 8. In those cases
                                // m_CuttingMode keeps its earlier value. The four-element array is
                                // only filled in and is not read here.
                                float[] destroy = new float[4];
                                SetCutProperty(m_SelectedModels[0], ref destroy);
                                m_Manipulator.Type(m_CuttingMode);
                            }
                            else
                            {
                                bModelChanged = SelectPickup(new System.Drawing.Point(MOUSE_X, MOUSE_Y));
                            }

                            break;
                        case (ModelingMode.eModelingRound):
                            if (bModelChanged)
                            {
                                // Operations 1 to 4 start a drag on corner radius 0 to 3, starting
                                // from the model's current round size.
                                if (m_Manipulator.Operation >= 1 && m_Manipulator.Operation <= 4)
                                {
                                    float size = m_SelectedModels[0].GetRoundSize(m_Manipulator.Operation - 1);
                                    m_Manipulator.Infomation = String.Format("{0:F1}", _2xMath.f1mm(size));
                                    SetBallonInfomation();
                                    m_ManipulatorOperation = m_Manipulator.Operation;
                                }
                                else
                                {
                                    if (m_Manipulator.Operation <= 8)
                                    {
                                        int nRoundType = 0;
                                        int nPlusType = 0;
                                        // For operations 5 to 8, nIndex is the current round type
                                        // of corner operation minus 5. An nIndex of 0 sets
                                        // nPlusType to 1, and an nIndex of 1 sets it to 0, so each
                                        // click toggles the corner. If nIndex is any other value,
                                        // both stay 0.
                                        int nIndex = m_Manipulator.GetRoundType(m_Manipulator.Operation - 5);
                                        // Cylinders and round boards have paired corners:
                                        // operations 5 and 6 map to type 0, and 7 and 8 map to
                                        // type 2. The manipulator is updated for both the type and
                                        // type plus 1. For example, operation 6 with nIndex 1 sets
                                        // (0, 0) and (1, 0).
                                        if (((m_SelectedModels[0].ModelType == ModelType.eModelTypeCylinder)) || ((m_SelectedModels[0].ModelType == ModelType.eModelTypeRoundBoard)))
                                        {
                                            if ((m_Manipulator.Operation == 5) && (nIndex == 1))
                                            {
                                                nRoundType = 0;
                                                nPlusType = 0;
                                            }
                                            if ((m_Manipulator.Operation == 5) && (nIndex == 0))
                                            {
                                                nRoundType = 0;
                                                nPlusType = 1;
                                            }
                                            if ((m_Manipulator.Operation == 6) && (nIndex == 1))
                                            {
                                                nRoundType = 0;
                                                nPlusType = 0;
                                            }
                                            if ((m_Manipulator.Operation == 6) && (nIndex == 0))
                                            {
                                                nRoundType = 0;
                                                nPlusType = 1;
                                            }
                                            if ((m_Manipulator.Operation == 7) && (nIndex == 1))
                                            {
                                                nRoundType = 2;
                                                nPlusType = 0;
                                            }
                                            if ((m_Manipulator.Operation == 7) && (nIndex == 0))
                                            {
                                                nRoundType = 2;
                                                nPlusType = 1;
                                            }
                                            if ((m_Manipulator.Operation == 8) && (nIndex == 1))
                                            {
                                                nRoundType = 2;
                                                nPlusType = 0;
                                            }
                                            if ((m_Manipulator.Operation == 8) && (nIndex == 0))
                                            {
                                                nRoundType = 2;
                                                nPlusType = 1;
                                            }
                                            m_Manipulator.SetRoundType(nRoundType, nPlusType);
                                            m_Manipulator.SetRoundType(nRoundType + 1, nPlusType);
                                        }
                                        else
                                        {
                                            // Other models use one corner for each operation, with
                                            // type equal to the operation minus 5. For example,
                                            // operation 7 with nIndex 0 gives type 2 with plus
                                            // type 1.
                                            if ((m_Manipulator.Operation == 5) && (nIndex == 1))
                                            {
                                                nRoundType = 0;
                                                nPlusType = 0;
                                            }
                                            if ((m_Manipulator.Operation == 5) && (nIndex == 0))
                                            {
                                                nRoundType = 0;
                                                nPlusType = 1;
                                            }
                                            if ((m_Manipulator.Operation == 6) && (nIndex == 1))
                                            {
                                                nRoundType = 1;
                                                nPlusType = 0;
                                            }
                                            if ((m_Manipulator.Operation == 6) && (nIndex == 0))
                                            {
                                                nRoundType = 1;
                                                nPlusType = 1;
                                            }
                                            if ((m_Manipulator.Operation == 7) && (nIndex == 1))
                                            {
                                                nRoundType = 2;
                                                nPlusType = 0;
                                            }
                                            if ((m_Manipulator.Operation == 7) && (nIndex == 0))
                                            {
                                                nRoundType = 2;
                                                nPlusType = 1;
                                            }
                                            if ((m_Manipulator.Operation == 8) && (nIndex == 1))
                                            {
                                                nRoundType = 3;
                                                nPlusType = 0;
                                            }
                                            if ((m_Manipulator.Operation == 8) && (nIndex == 0))
                                            {
                                                nRoundType = 3;
                                                nPlusType = 1;
                                            }
                                            m_Manipulator.SetRoundType(nRoundType, nPlusType);
                                        }
                                        // The model takes the same type and plus type as the
                                        // manipulator, and the property panel and scene are then
                                        // refreshed.
                                        m_SelectedModels[0].SetRoundMode(nRoundType, nPlusType);
                                        SetProperty();
                                        RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
                                    }
                                }
                            }
                            else
                            {
                                bModelChanged = SelectPickup(new System.Drawing.Point(MOUSE_X, MOUSE_Y));
                            }

                            break;
                    }

                    // Press on the Side panel

                    if (m_Balloon.InputMode)
                    {
                        // When the balloon is taking input, the press position is kept so the
                        // balloon's input can be tied to this point.
                        m_gl_Position = new System.Drawing.Point(MOUSE_X, MOUSE_Y);
                    }



                    

                    // The handle branch always renders once, whether or not a handle was hit.
                    RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
                }
                else
                {
                    if (bMeasurementMode)
                    {
                        // Each measurement mode below sets bModelChanged to true on every path it
                        // takes.
                        _2xObject HotModel = null;

                        switch (m_Manipulator.Mode)
                        {
                            case ModelingMode.eModelingDimension://mm
                                HotModel = null;
                                // Dimension placement runs in two phases, following
                                // m_SnapDimension.Mode. When a snap point is visible, the first
                                // click fixes the start point and the second click adds the
                                // dimension and resets for the next one.
                                bModelChanged = DimensionPickup(new System.Drawing.Point(MOUSE_X, MOUSE_Y), ref HotModel);

                                if (m_SnapDimension.Visible)
                                {
                                    if (m_SnapDimension.Mode == DimSnapSearchMode.e_DimSearchStart)
                                    {
                                        m_SnapDimension.Mode = DimSnapSearchMode.e_DimSearchEnd;
                                        m_SnapDimension.Visible = false;
                                        SetCursor("dim_e");
                                        m_ScreenText = Properties.Resources.mainWSmsgEndDimLine;
                                        bModelChanged = true; break;
                                    }
                                    else
                                    {
                                        AddDimension();
                                        m_SnapDimension.Initial();
                                        SetCursor("dim_s");
                                        m_SoundManager.Play(SoundType.SoundTypeDim);
                                        bModelChanged = true; break;
                                    }
                                }
                                else
                                {
                                    // With no snap point in the start phase, a hot face gets a
                                    // face dimension at once. Clicking empty space clears the
                                    // selection instead.
                                    if (m_SnapDimension.Mode == DimSnapSearchMode.e_DimSearchStart)
                                    {
                                        if (HotModel != null)
                                        {
                                            AddDimensionToFace(HotModel);
                                            HotModel.HotFaceIndex = FaceIndex.Non;
                                            m_SnapDimension.Initial();
                                            SetCursor("dim_s");
                                            m_SoundManager.Play(SoundType.SoundTypeDim);
                                            bModelChanged = true; break;
                                        }
                                        else
                                        {
                                            DeSelectObject();
                                            bModelChanged = true; break;
                                        }
                                    }
                                    else
                                    {
                                        // With no snap point in the end phase, a start point above
                                        // the ground (Y over 0.0001) becomes a vertical dimension
                                        // down to Y 0. For example, a start of (1, 2.5, 3) gives
                                        // start (1, 0, 3) and end (1, 2.5, 3), and the view then
                                        // changes through Command_ChangeViewEye.
                                        if (m_SnapDimension.Start.Y > 0.0001f)
                                        {
                                            Vector3 HotPoint = m_SnapDimension.Start;
                                            m_SnapDimension.End = HotPoint;
                                            HotPoint.Y = 0;
                                            m_SnapDimension.Start = HotPoint;
                                            AddDimension();
                                            m_SnapDimension.Initial();
                                            SetCursor("dim_s");
                                            Command_ChangeViewEye(false);
                                            m_SoundManager.Play(SoundType.SoundTypeDim);
                                            bModelChanged = true; break;
                                        }
                                        else
                                        {
                                            bModelChanged = true; break;
                                        }
                                    }
                                }


                            case ModelingMode.eModelingMeasureDist:
                                Vector3 HotPoint2 = new Vector3();
                                // Distance measuring picks a point under the cursor into
                                // HotPoint2.
                                bModelChanged = MeasureDistancePointPickup(new System.Drawing.Point(MOUSE_X, MOUSE_Y), ref HotPoint2);

                                // When the measure marker is visible, the picked point becomes the
                                // start, the end is cleared, and a start-phase measure moves on to
                                // waiting for its end point. When it is not visible, measurement
                                // mode is set up again.
                                if (m_MeasureDistance.Visible)
                                {
                                    if (m_MeasureDistance.Mode == MeasureDistSearchMode.MeasureStart)
                                    {
                                        m_MeasureDistance.Mode = MeasureDistSearchMode.MeasureEndPoint;
                                    }
                                    SetCursor("ruler");
                                    m_MeasureDistance.Start = HotPoint2;
                                    m_MeasureDistance.End = new Vector3();
                                    m_MeasureDistance.DrawMode = DistanceDrawMode.XYZDirection;
                                    m_ScreenText = Properties.Resources.mainWSmsgEndDistanceCommand;
                                    bModelChanged = true; break;
                                }
                                else
                                {
                                    InitMeasurementMode(true, false);
                                    bModelChanged = true; break;
                                }

                            case ModelingMode.eModelingScrew:
                                HotModel = null;
                                // Screw, picture and comment placement each need a face picked
                                // through ObbFaceSelect. The object is attached to that face, the
                                // face highlight is cleared and the snap marker is reset. A press
                                // that hits no face clears the selection.
                                bModelChanged = ObbFaceSelect(new System.Drawing.Point(MOUSE_X, MOUSE_Y), ref HotModel);
                                if (HotModel != null && HotModel.HotFaceIndex != FaceIndex.Non)
                                {
                                    AddScrewToFace(HotModel);
                                    HotModel.HotFaceIndex = FaceIndex.Non;

                                    m_SnapScrew.Initial();

                                    bModelChanged = true;
                                }
                                else
                                {
                                    DeSelectObject();
                                    bModelChanged = true;
                                }
                                break;

                            case ModelingMode.eModelingProtractor:
                                // A protractor is added only while its snap preview is visible.
                                // Otherwise the selection is cleared, and the sound plays in both
                                // cases.
                                if (m_SnapProtractor.Visible)
                                {
                                    AddProtractor();
                                    m_SnapProtractor.Initial();
                                    bModelChanged = true;
                                }
                                else
                                {
                                    DeSelectObject();
                                    bModelChanged = true;
                                }
                                m_SoundManager.Play(SoundType.SoundTypeDim);
                                break;

                            case ModelingMode.eModelingPicture:
                                HotModel = null;
                                bModelChanged = ObbFaceSelect(new System.Drawing.Point(MOUSE_X, MOUSE_Y), ref HotModel);
                                if (HotModel != null && HotModel.HotFaceIndex != FaceIndex.Non)
                                {
                                    AddPictureObjectToFace(HotModel);
                                    HotModel.HotFaceIndex = FaceIndex.Non;


                                    m_SnapPicture.Initial();

                                    bModelChanged = true;
                                }
                                else
                                {
                                    DeSelectObject();
                                    bModelChanged = true;
                                }
                                break;

                            case ModelingMode.eModelingComment:
                                HotModel = null;
                                bModelChanged = ObbFaceSelect(new System.Drawing.Point(MOUSE_X, MOUSE_Y), ref HotModel);
                                if (HotModel != null && HotModel.HotFaceIndex != FaceIndex.Non)
                                {
                                    AddCommentObject(HotModel);
                                    HotModel.HotFaceIndex = FaceIndex.Non;
                                    m_SnapComment.Initial();

                                    bModelChanged = true;
                                }
                                else
                                {
                                    DeSelectObject();
                                    bModelChanged = true;
                                }
                                break;
                        }
                    }
                    else
                    {
                        // In area-select mode, the press both picks and anchors the rubber band at
                        // the flipped point.
                        if (m_Manipulator.Mode == ModelingMode.eModelingAreaSelect)
                        {
                            SelectPickup(new System.Drawing.Point(MOUSE_X, MOUSE_Y));
                            m_AreaPoint = new System.Drawing.Point(MOUSE_X, MOUSE_Y);
                            bModelChanged = true;
                        }
                        else if (m_Manipulator.Mode == ModelingMode.eModelingPaint)
                        {
                            
                            // Paint applies only when the pick finds a model.
                            if (SelectPickup(new System.Drawing.Point(MOUSE_X, MOUSE_Y)))
                            {
                                PaintObject();
                            }
                            bModelChanged = true;

                        }
                        else
                        {
                            // In the remaining modes, manipulator handles take priority. Only a
                            // press that misses every handle falls back to picking and refreshing
                            // the balloon.
                            bool bHotSelected = m_Manipulator.HotSelection(m_Camera, new System.Drawing.Point(MOUSE_X, MOUSE_Y), (m_SelectedModels.Count != 1), shift);
                            if (!bHotSelected)
                            {
                                bModelChanged = SelectPickup(new System.Drawing.Point(MOUSE_X, MOUSE_Y));
                                SetBallonInfomation();
                            }
                        }
                    }
                }
                // This extra render happens only when something changed while the balloon was
                // taking input.
                if (bModelChanged)
                {
                    if(m_Balloon.InputMode)
                    {
                        RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
                    }
                }

                // With a toolbar shown, a press that hit no handle (Operation 0 or below) on empty
                // space in one of these modes turns into an area selection anchored here. The
                // fixed-rotation mode is not in the list.
                if (ToolBarHome.IsVisible || ToolBarView.IsVisible)
                {
                    if ((m_Manipulator.Mode == ModelingMode.eModelingMove) ||
                        (m_Manipulator.Mode == ModelingMode.eModelingRotFree) ||
                        (m_Manipulator.Mode == ModelingMode.eModelingSize) ||
                        (m_Manipulator.Mode == ModelingMode.eModelingCut) ||
                        (m_Manipulator.Mode == ModelingMode.eModelingRound) ||
                        (m_Manipulator.Mode == ModelingMode.eModelingAreaSelect) ||
                        (m_Manipulator.Mode == ModelingMode.eModelingNon))
                    {
                        if (m_Manipulator.Operation <= 0)
                        {
                            bool overed = false;
                            // A model that is hot, or whose guidance is hot, counts as being under
                            // the cursor. In that case no rubber band starts.
                            foreach (_2xObject model in m_SceneModels)
                            {
                                if (model.Hot || model.GuidanceHot)
                                {
                                    overed = true;
                                    break;
                                }
                            }
                            if (!overed)
                            {
                                m_AreaPoint = new System.Drawing.Point(MOUSE_X, MOUSE_Y);
                                m_Manipulator.Mode = ModelingMode.eModelingAreaSelect;
                            }
                        }
                    }
                }

            }

            // The right button runs after the left-button block and is not gated by Space, Z or X.
            if (bMouseR)
            {
                bool bRcMenuDisplay = false;
                if (m_Manipulator.Mode == ModelingMode.eModelingMove)
                {
                    // During a move that has a handle operation, a right press tries
                    // ExecuteMoveSnap and shows the snap effect at the snapped position when it
                    // succeeds.
                    if (m_Manipulator.Operation > 0)
                    {
                        Vector3 ModelPos = new Vector3();

                        if (this.ExecuteMoveSnap(ref ModelPos))
                        {
                            ExecuteEffect(BalloonType.typeSnap, ModelPos, "");
                        }

                    }

                }
                else if (m_Manipulator.Mode == ModelingMode.eModelingSize)
                {
                    // The size manipulator follows the same rule with ExecuteSizeSnap and the
                    // snapped point.
                    if (m_Manipulator.Operation > 0)
                    {

                        Vector3 HotPoint = new Vector3();
                        if (this.ExecuteSizeSnap(ref HotPoint))
                        {
                            ExecuteEffect(BalloonType.typeSnap, HotPoint, "");
                        }
                    }

                }
                else if (bMeasurementMode)
                {
                    // In measurement modes the right press only records its GL position and skips
                    // the render below, so the scene stays as it was.
                    m_gl_Position = new System.Drawing.Point(MOUSE_X, MOUSE_Y);
                    bRcMenuDisplay = true;
                }
                if (!bRcMenuDisplay)
                {
                    RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
                }
            }
        }
    }
}
