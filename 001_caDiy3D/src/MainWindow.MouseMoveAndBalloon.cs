/*
 * Handles mouse motion over the OpenGL control and the numeric-input balloon that lets the user
 * type exact values for manipulator handles. glControl1_MouseMove sorts each move into zoom,
 * camera rotate, pan, a modeling drag or plain hover, using the pressed button, the held keys
 * (Space, Z, X, Shift, Ctrl), the navigation hot icon and the side-panel mode; on most paths it
 * then re-renders the scene. Hovering a manipulator handle calls SetBallonInfomation, which
 * pre-fills the balloon from the current mode and operation and switches it into input mode, while
 * BalloonDisable clears that state again. Balloon_EnterKeyDown parses the typed text, writes it
 * into the matching side-panel text box, runs that box's Execute handler and pushes an undo step.
 * The methods share m_MousePoint as the reference point for deltas, m_ScreenText as the status
 * message rebuilt on each move, and the m_Balloon and m_Manipulator objects.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using MahApps.Metro.Controls;

using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using System.Drawing;
using Microsoft.Win32;
using System.Management.Instrumentation;
using Microsoft.VisualBasic;

namespace caDiy3D
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : MetroWindow
    {
        #region [Event Public Method]
        /// <summary>
        /// Runs on every mouse move over the GL control and finishes by calling RenderScene, except
        /// on the two early-return paths (comment window open, zoom in Fix viewing mode). The order
        /// of the checks below sets priority: zoom, then rotate, then pan, then a left-button
        /// modeling drag, and otherwise hover processing.
        /// </summary>
        private void glControl1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // A cursor whose Tag carries a non-empty string is passed back to ResetCursor by that
            // name before any other work.
            var cursor = ((System.Windows.Forms.Control)glControl1).Cursor;
            if (cursor.Tag != null && !string.IsNullOrEmpty(cursor.Tag.ToString()) )
            {
                ResetCursor(cursor.Tag.ToString());
            }
            // While the comment input window is shown, mouse moves are ignored entirely and
            // nothing is redrawn, so the GL view cannot steal hover state or focus from that
            // window.
            if(m_CmtInputWindow.IsVisible)
            {
                return;
            }
            // Cleared on each move so the status text shows only what the branches below set for
            // this event.
            m_ScreenText = "";
            // mousePoint flips Y into bottom-up GL coordinates: with a control 600 pixels high and
            // e.Y = 100, mousePoint.Y is 500. The dx and dy below stay in top-down form
            // coordinates.
            System.Drawing.Point mousePoint = new System.Drawing.Point(e.X, ((System.Windows.Forms.Control)glControl1).Height - e.Y);
            // Deltas are previous minus current, so moving the mouse left or up gives positive
            // values; e.g. m_MousePoint.X = 200 and e.X = 190 give dx = 10.
            float dx = m_MousePoint.X -e.X;
            float dy = m_MousePoint.Y -e.Y;

            // While a navigation icon is held with the left button, the deltas are measured from
            // the fixed anchor m_MouseControlPoint and the cursor is warped back onto it, so the
            // distance dragged acts like a joystick offset on every event. Zoom in Fix viewing
            // mode skips the warp, so there the offset grows as the user keeps dragging.
            if ((int)m_Navigation.HotControl>0 && e.Button==System.Windows.Forms.MouseButtons.Left)
            {
                if ((m_Camera.ViewingMode != ViewingMode.eViewingFix) || (m_Navigation.HotControl != ControlIconType.ctrlTypeZoom))
                {
                    dx = m_MouseControlPoint.X - e.X;
                    dy = m_MouseControlPoint.Y - e.Y;
                    System.Windows.Forms.Cursor.Position = ((System.Windows.Forms.Control)glControl1).PointToScreen(m_MouseControlPoint);
                }
            }
            // With the stump menu open, the reference point follows the mouse and the menu's hot
            // item is updated, which may also set m_ScreenText.
            if (m_StumpMenuObject.IsVisibled)
            {
                m_MousePoint.X = e.X;
                m_MousePoint.Y = e.Y;
                m_StumpMenuObject.HotSelection(new System.Drawing.Point(e.X, e.Y), ref m_ScreenText);
            }

            // Whether a handler moved something; when true, the reference point m_MousePoint is
            // advanced to this event's position.
            bool CameraMove = false;
            bool mouseDown = false;
            // Any pressed button counts as mouse down; the flag is passed to RenderScene at the
            // end.
            if (e.Button == System.Windows.Forms.MouseButtons.None)
            {
                mouseDown = false;
            }else
            {
                mouseDown = true;
            }

            // tKeyDn reflects the Space key.
            bool tKeyDn = Keyboard.IsKeyDown(System.Windows.Input.Key.Space);
            
            bool zKeyDn = Keyboard.IsKeyDown(System.Windows.Input.Key.Z);
            bool xKeyDn = Keyboard.IsKeyDown(System.Windows.Input.Key.X);
            bool shiftKey = (System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Shift) == System.Windows.Forms.Keys.Shift;
            bool ctrlKey = (System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control) == System.Windows.Forms.Keys.Control;
            // The three combinations below each require exactly one of Space, Z or X to be held;
            // activeZoom means none of them is held.
            bool activeZoom = !tKeyDn && !zKeyDn && !xKeyDn;
            bool activeZoom_space = tKeyDn && !zKeyDn && !xKeyDn;
            bool activeZoom_Z = !tKeyDn && zKeyDn && !xKeyDn;
            bool pen_rotation = !tKeyDn && !zKeyDn && xKeyDn;
            // Zoom comes first in the if/else chain, so it wins over rotate and pan. For example,
            // Space with the right button zooms, even though the right button alone rotates.
            bool eActiveZoom = (activeZoom_Z && (e.Button == System.Windows.Forms.MouseButtons.Left)) 
                                || (activeZoom_space && (e.Button == System.Windows.Forms.MouseButtons.Right))
                                || ((m_Navigation.HotControl == ControlIconType.ctrlTypeZoom) && (e.Button == System.Windows.Forms.MouseButtons.Left)) 
                                || (m_SidePanel_ModeSelection == SP_ModeSelection.e_Zoom && e.Button == System.Windows.Forms.MouseButtons.Left && (!m_Manipulator.IsHot));
            // Because && binds tighter than ||, the !m_Manipulator.IsHot test applies only to the
            // side-panel rotate term; the right-button and X+left terms rotate whether or not a
            // handle is hot.
            bool aCameraRotate = (!tKeyDn && (e.Button == System.Windows.Forms.MouseButtons.Right)) 
                                || (pen_rotation && (e.Button == System.Windows.Forms.MouseButtons.Left))
                                || m_SidePanel_ModeSelection == SP_ModeSelection.e_CameraRotate && e.Button == System.Windows.Forms.MouseButtons.Left && (!m_Manipulator.IsHot);
            // As with rotate, operator precedence ties the trailing !m_Manipulator.IsHot only to
            // the side-panel pan term; middle button, Space+left and a held pan icon always pan.
            bool aCameraPan = (e.Button == System.Windows.Forms.MouseButtons.Middle) 
                                || (activeZoom_space && e.Button == System.Windows.Forms.MouseButtons.Left) 
                                || (m_Navigation.HotControl == ControlIconType.ctrlTypePan && e.Button == System.Windows.Forms.MouseButtons.Left) 
                                || (m_SidePanel_ModeSelection == SP_ModeSelection.e_Pan && e.Button == System.Windows.Forms.MouseButtons.Left) && (!m_Manipulator.IsHot);
            // Left button with none of Space, Z or X held; this is only reached when none of the
            // camera actions above matched.
            bool aModelingMode = (activeZoom && (e.Button == System.Windows.Forms.MouseButtons.Left));
            bool HotSelect = false;
            // Set when a stump menu item is selected during hover, which makes the code below
            // treat the move as consumed.
            bool operated = false;      //モデリング操作が行われたか
            // Set when the navigation or side-bar hit test finds something hot under the cursor.
            bool MoveFinish = false;
            // Set when the maker link icon is under the cursor; it switches the window cursor to a
            // hand.
            bool controlHot = false;
            if (eActiveZoom)
            {
                BalloonDisable();
                // Eye mode zooms by a fixed step per event, and only the sign of dy is used:
                // moving up (dy > 0) zooms in, moving down zooms out, and a purely horizontal move
                // does nothing.
                if (m_Camera.ViewingMode == ViewingMode.eViewingEye)
                {
                    if (0 < dy)
                    {
                        m_Camera.ZoomIn(0.02f);
                    }
                    else if (0 > dy)
                    {
                        m_Camera.ZoomOut(0.02f);
                    }
                    m_MousePoint.X = e.X;
                    m_MousePoint.Y = e.Y;
                }
                else    //Fix
                {
                    // Fix viewing mode turns the offset from the anchor into walkthrough speeds:
                    // 50 pixels above the anchor gives dy = 50, so m_WalkthroughMoveGoBack becomes
                    // 0.5, and 25 pixels left gives m_WalkthroughMoveHead 0.5. The method returns
                    // here without rendering.
                    dy = m_MouseControlPoint.Y - e.Y;
                    dx = m_MouseControlPoint.X - e.X;
                    m_WalkthroughMoveGoBack = (dy / 100);
                    m_WalkthroughMoveHead = (dx / 50);
                    return;
                }
                CameraMove = true;
            }else if (aCameraRotate)
            {
                BalloonDisable();
                // Rotation is scaled to a quarter of the pixel delta, so 20 pixels of horizontal
                // motion passes 5. The rotate-CW and CCW menu items are then disabled.
                m_Camera.Rotation((dx / 4.0f), (dy / 4.0f));
                m_MousePoint.X = e.X;
                m_MousePoint.Y = e.Y;
                MenuViewRotCCW.IsEnabled = false;
                MenuViewRotCW.IsEnabled = false;
                CameraMove = true;
            }else if (aCameraPan)
            {
                BalloonDisable();
                // isPanel is true when the object-add toolbar is visible and the replace button is
                // not. It is passed to Pan together with the window's screen position.
                bool isPanel = ToolBarObjectAdd.IsVisible && !spanelReplaxeButton.IsVisible;
                m_Camera.Pan(dx, dy, (int)this.Left, (int)this.Top, isPanel);
                m_MousePoint.X = e.X;
                m_MousePoint.Y = e.Y;
                CameraMove = true;
            }else if (aModelingMode)
            {
                // Automatic calculation is switched off on every selected model during a
                // left-button drag.
                foreach (_2xObject obj in m_SelectedModels)
                {
                    obj.AutoCalculation = false;
                }
                // Balloon input mode is dropped as soon as the GL position of the cursor differs
                // from m_gl_Position. BalloonDisable resets that point to (0,0).
                if (m_Balloon.InputMode == true)
                {
                    if (!mousePoint.Equals(m_gl_Position))
                    {
                        m_Balloon.InputMode = false;
                    }
                }

                if (m_Manipulator.Mode == ModelingMode.eModelingCapture)
                {
                    // The capture rectangle is normalised from the anchor m_AreaPoint and the
                    // cursor so that width and height are never negative. For example, anchor
                    // (100,50) and cursor (40,80) give location (40,50) and size (60,30).
                    m_AreaRect.Location = new System.Drawing.Point(Math.Min(m_AreaPoint.X, mousePoint.X), Math.Min(m_AreaPoint.Y, mousePoint.Y));
                    m_AreaRect.Size = new System.Drawing.Size(Math.Abs(m_AreaPoint.X - mousePoint.X), Math.Abs(m_AreaPoint.Y - mousePoint.Y));
                    m_ScreenText = Properties.Resources.glCtrlMouseMoveCapture;
                    CameraMove = true;
                }
                else if (!ctrlKey)
                {
                    switch (m_Manipulator.Mode)
                    {
                        //オブジェクト移動
                        case ModelingMode.eModelingMove:
                            // Operations 1 to 9 are dragged move handles. Operations 13 and 14
                            // only repeat the handle hit test, after SetupAmbient prepares the
                            // screen projection the test needs. If nothing is hot anymore, or the
                            // hot operation changed, the button animation is reset and its timer
                            // stopped.
                            if (m_Manipulator.Operation >= 1 && m_Manipulator.Operation <= 9)
                            {
                                CameraMove = ModelMove(dx, dy, false);
                            }
                            else if (m_Manipulator.Operation==13 || m_Manipulator.Operation==14)
                            {
                                int TempManipu = m_Manipulator.Operation;
                                SetupAmbient(RenderMode.RENDER_SCREEN, glControl1.Width, glControl1.Height, m_Camera);
                                HotSelect = m_Manipulator.HotSelection(m_Camera, mousePoint, (m_SelectedModels.Count != 1), shiftKey);
                                if (!HotSelect || TempManipu != m_Manipulator.Operation)
                                {
                                    m_Manipulator.ButtonAnimationIndex = 0;
                                    m_ManipulatorButtonAnimationTimer.Enabled = false;
                                }
                            }

                            // Distance-line information is refreshed after each move-mode event,
                            // but only when something is selected and distance lines are shown.
                            if (m_SelectedModels.Count > 0 && m_ShowDistanceLines)
                            {
                                SetDistanceLineInfo();
                            }
                            break;
                        //オブジェクト回転
                        case ModelingMode.eModelingRotFree:
                            // Rotation hides the bounding-box display. Operations 1 to 6 are
                            // rotation drags, and 13 repeats the hit test as in move mode.
                            m_Manipulator.IsVisible_AABB = false;
                            if (m_Manipulator.Operation >= 1 && m_Manipulator.Operation <= 6)
                            {
                                CameraMove = ModelRotation(mousePoint);
                            }
                            else if (m_Manipulator.Operation == 13)
                            {
                                int TempManipu = m_Manipulator.Operation;
                                SetupAmbient(RenderMode.RENDER_SCREEN, glControl1.Width, glControl1.Height, m_Camera);
                                HotSelect = m_Manipulator.HotSelection(m_Camera, mousePoint, (m_SelectedModels.Count != 1), shiftKey);
                                if (!HotSelect || TempManipu != m_Manipulator.Operation)
                                {
                                    m_Manipulator.ButtonAnimationIndex = 0;
                                    m_ManipulatorButtonAnimationTimer.Enabled = false;
                                }
                            }
                            break;
                        //オブジェクトのサイズ変更
                        case ModelingMode.eModelingSize:
                            m_Manipulator.IsVisible_AABB = false;
                            // Operations 1 to 7 are size handles; SizeChange also receives the raw
                            // event arguments.
                            if (m_Manipulator.Operation >= 1 && m_Manipulator.Operation <= 7)
                            {
                                CameraMove = SizeChange(dx, dy, e, false);
                            }
                            break;
                        //オブジェクトのカット
                        case ModelingMode.eModelingCut:
                            // Cut and round modes both treat operations 1 to 4 as edge handles.
                            if (m_Manipulator.Operation >=1 && m_Manipulator.Operation<=4)
                            {
                                CameraMove = EdgeCut(mousePoint);
                            }
                            break;
                        //オブジェクトの面取り
                        case ModelingMode.eModelingRound:
                            if (m_Manipulator.Operation >=1 && m_Manipulator.Operation<=4)
                            {
                                CameraMove = EdgeRound(dx, dy);
                            }
                            break;

                        case ModelingMode.eModelingAreaSelect:
                            CameraMove = AreaPickup(mousePoint.X, mousePoint.Y);
                            break;
                        case ModelingMode.eModelingCapture:
                            CameraMove = AreaPickup(mousePoint.X, mousePoint.Y);
                            break;
                        // Painting happens only when SelectPickup reports a hit under the cursor.
                        case ModelingMode.eModelingPaint:
                            if (SelectPickup(mousePoint))
                            {
                                PaintObject();
                            }
                            break;
                    }
                }

                // The reference point advances only when a handler returned true. Otherwise the
                // next event's delta still counts from the old point, so the motion accumulates.
                if (CameraMove)
                {
                    m_MousePoint.X = e.X;
                    m_MousePoint.Y = e.Y;
                }
            }
            else
            {
                // Hover path: no button combination above matched, for example no button pressed.
                // Capture mode skips hover entirely.
                if (m_Manipulator.Mode != ModelingMode.eModelingCapture)
                {
                    SetupAmbient(RenderMode.RENDER_SCREEN, glControl1.Width, glControl1.Height, m_Camera);
                    // Mode-specific pickups and previews run only in Eye viewing mode; in other
                    // viewing modes the code goes straight to the navigation hit tests.
                    if (m_Camera.ViewingMode == ViewingMode.eViewingEye)
                    {
                        _2xObject selModel = null;
                        switch (m_Manipulator.Mode)
                        {
                            //寸法配置                           
                            case ModelingMode.eModelingDimension:
                                _2xObject clickDim = null;
                                // The status text tells the user whether the next click sets the
                                // start or the end of the dimension line, based on the snap's
                                // search mode after the pickup.
                                CameraMove = DimensionPickup(mousePoint, ref clickDim);
                                if (m_SnapDimension.Mode == DimSnapSearchMode.e_DimSearchStart)
                                {
                                    m_ScreenText = Properties.Resources.mainWSmsgStDimLine;
                                }
                                else
                                {
                                    m_ScreenText = Properties.Resources.mainWSmsgEndDimLine;
                                }
                                break;

                            case ModelingMode.eModelingMeasureDist:
                                Vector3 measurePoint = new Vector3();

                                // The start prompt is shown both when no measurement point exists
                                // yet and for any search mode other than MeasureEndPoint.
                                CameraMove = MeasureDistancePointPickup(mousePoint, ref measurePoint);
                                if (m_MeasureDistance.DrawMode == DistanceDrawMode.NoMeasurementPoints)
                                {
                                    m_ScreenText = Properties.Resources.mainWSmsgSTDistanceCommand;
                                }else if (m_MeasureDistance.Mode == MeasureDistSearchMode.MeasureEndPoint)
                                {
                                    m_ScreenText = Properties.Resources.mainWSmsgEndDistanceCommand;
                                }else
                                {
                                    m_ScreenText = Properties.Resources.mainWSmsgSTDistanceCommand;
                                }
                                break;
                            //ビス穴
                            case ModelingMode.eModelingScrew:
                                // The snap state is reset on each move, so a preview screw exists
                                // only while a model face is under the cursor and MakePreviewScrew
                                // returns a screw.
                                m_SnapScrew.Initial();
                                CameraMove = ObbFaceSelect(mousePoint, ref selModel);
                                if (selModel != null)
                                {
                                    _2xScrew screw = MakePreviewScrew(selModel);
                                    if (screw != null)
                                    {
                                        m_SnapScrew.PreviewScrew = screw;
                                        m_SnapScrew.PreviewVisible = true;
                                    }
                                }
                                m_ScreenText = Properties.Resources.mainWindowStatusMsg_ScrewAdd;
                                break;
                            //画像追加
                            case ModelingMode.eModelingPicture:
                                // Same pattern as screws: the picture preview is rebuilt on each
                                // move from the model face under the cursor.
                                m_SnapPicture.Initial();
                                CameraMove = ObbFaceSelect(mousePoint, ref selModel);
                                if (selModel != null)
                                {
                                    _2xPicture picture = MakePreviewPicture(selModel);
                                    if (picture != null)
                                    {
                                        m_SnapPicture.PreviewPicture = picture;
                                        m_SnapPicture.PreviewVisible = true;
                                    }
                                }
                                m_ScreenText = Properties.Resources.mainWindowStatusMsg_PictureAdd;
                                break;
                            //注釈追加
                            case ModelingMode.eModelingComment:
                                // Same pattern again for comment previews.
                                m_SnapComment.Initial();
                                CameraMove = ObbFaceSelect(mousePoint, ref selModel);
                                if (selModel != null)
                                {
                                    _2xComment comment = MakePreviewComment(selModel);
                                    if (comment != null)
                                    {
                                        m_SnapComment.PreviewComment = comment;
                                        m_SnapComment.PreviewVisible = true;
                                    }
                                }
                                m_ScreenText = Properties.Resources.mainWindowStatusMsg_CommentAdd;
                                break;
                            //分度器配置
                            case ModelingMode.eModelingProtractor:
                                CameraMove = ProtractorPickup(mousePoint);
                                m_ScreenText = Properties.Resources.mainWSmsgProtratSel;    //「プロット位置を指定」
                                break;
                            //オプジェクト移動
                            case ModelingMode.eModelingMove:
                                //オプジェクト回転
                            case ModelingMode.eModelingRotFix:
                                //オプジェクトのサイズ
                            case ModelingMode.eModelingSize:
                            // All manipulator modes share this hover handling. A selected stump
                            // menu item counts as the operation and skips the handle hit test;
                            // otherwise the handle under the cursor decides whether the balloon is
                            // filled in or closed.
                            case ModelingMode.eModelingRotFree:
                            case ModelingMode.eModelingCut:
                            case ModelingMode.eModelingRound:
                                if (m_Manipulator.Mode == ModelingMode.eModelingMove && m_SelectedModels.Count > 0 && m_ShowDistanceLines)
                                {
                                    SetDistanceLineInfo();
                                }
                                if (m_StumpMenuObject.SelectItemIndex >= 0 && m_StumpMenuObject.IsVisibled)
                                {
                                    operated = true;
                                }
                                else
                                {
                                    HotSelect = m_Manipulator.HotSelection(m_Camera, mousePoint, (m_SelectedModels.Count != 1), shiftKey);
                                    // A balloon whose input is fixed keeps its content while the
                                    // cursor moves over or off handles.
                                    if (!m_Balloon.InputFixed)
                                    {
                                        if (HotSelect)
                                        {
                                            // Fills the balloon for the handle that has just
                                            // become hot.
                                            SetBallonInfomation();
                                            //サイズ変更の時はＴ寸バーを連動させる
                                            if (m_Manipulator.Mode == ModelingMode.eModelingSize)
                                            {
                                                MultiSizeChangeObjectSerch();
                                            }
                                        }
                                        else
                                        {
                                            BalloonDisable();
                                        }
                                    }

                                    // Reset hightlight if needed.
                                    StatusBarText1.Foreground = new SolidColorBrush(System.Windows.Media.Colors.White);
                                    if (m_animation != null)
                                    {
                                        m_animation.Stop();
                                    }
                                }
                                break;
                        }
                    }

                    // The hit-test cascade: navigation icons, then side-bar controls (skipped
                    // while the auto-play timer runs), then the maker link icon, then focus
                    // handling and scene hover. Each stage runs only when the one before found
                    // nothing.
                    if (!HotSelect && !operated)
                    {
                        MoveFinish = m_Navigation.HotSelection(mousePoint, ref m_ScreenText);
                        if (!MoveFinish && !m_AutoPlayTimer.Enabled)    //ウォークスルー中にホットになるのを避ける
                        {
                            //Side Bar
                            MoveFinish = m_Navigation.HotSelectionControl(mousePoint, m_IsTabletMode, ref m_ScreenText);
                            if (!MoveFinish)
                            {
                                //Maker Link
                                controlHot = m_MakerLink.HotIcon(mousePoint, ref m_ScreenText);
                                if (!controlHot)
                                {
                                    if (!m_CmtInputWindow.IsVisible && !m_Balloon.IsFocus)
                                    {
                                        ((System.Windows.Forms.Control)glControl1).Focus();     //注釈入力ボックスがビジブルの場合Glからフォーカスをはずさない                            
                                    }
                                    // Scene model hover is skipped in Fix viewing mode and while
                                    // the drawing-parts dialog is open.
                                    if (m_Camera.ViewingMode != ViewingMode.eViewingFix && m_DrawingPartsDialog == null)
                                    {
                                        SceneHotSelection(mousePoint);
                                    }
                                }
                            }
                        }
                    }
                    // Once a handle, a menu item or navigation is hot, the hover flags of every
                    // scene model are cleared. When the hit did not come from navigation, its
                    // hover is reset by hit-testing at (0,0).
                    if (HotSelect || operated || MoveFinish)
                    {
                        foreach (_2xObject obj in m_SceneModels)
                        {
                            obj.Hot = false;
                            obj.HotFaceIndex = FaceIndex.Non;
                        }

                        if (!MoveFinish)
                        {
                            m_Navigation.HotSelection(new System.Drawing.Point(0, 0), ref m_ScreenText);
                            m_Navigation.HotSelectionControl(new System.Drawing.Point(0, 0), m_IsTabletMode, ref m_ScreenText);
                        }
                    }

                    // Over the maker link the window shows a hand cursor. Otherwise the WPF cursor
                    // is cleared, and paint mode picks its GL cursor from the paint/erase radio
                    // button.
                    if (controlHot)
                    {
                        if (m_Manipulator.Mode == ModelingMode.eModelingPaint)
                        {
                            SetCursor("");
                        }
                        this.Cursor = System.Windows.Input.Cursors.Hand;
                    }
                    else
                    {
                        if (m_Manipulator.Mode == ModelingMode.eModelingPaint)
                        {
                            if (tbRadioPaintMode.IsChecked == true)
                            {
                                SetCursor("paint");
                            }
                            else
                            {
                                SetCursor("paint_erase");
                            }
                        }

                        this.Cursor = null;
                    }
                }
            }
            //統合レンダー（2重描画　CAD操作用簡易描画  透視、歩く）
            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, mouseDown);
        }

        private void SetFocusNumericInput()
        {
        }

        /// <summary>
        /// Prepares the balloon for the hot handle. It does nothing while InputModeLock is set, and
        /// closes any unfixed balloon first. Each mode case that accepts the operation resets its
        /// side-panel boxes or reads the current value, sets Infomation to whitespace, DrawRate to
        /// 100 and InputMode to true. A rejected operation leaves the balloon closed.
        /// </summary>
        private void SetBallonInfomation()
        {
            if (m_Balloon.InputModeLock)
            {
                return;
            }
            if (!m_Balloon.InputFixed)
            {
                BalloonDisable();
            }

            switch (m_Manipulator.Mode)
            {
                default:
                    break;
                //移動 
                case ModelingMode.eModelingMove:
                    // The range check depends on the enum order running from hot_Move_Z to
                    // hot_Move_X.
                    if (m_Manipulator.Operation < (int)HotOperation.hot_Move_Z || m_Manipulator.Operation > (int)HotOperation.hot_Move_X)
                    {
                        break;
                    }
                    // With AxisChecked set, no balloon is offered for the X handle in left or
                    // right view, the Y handle in top or bottom view, or the Z handle in front or
                    // back view.
                    if (m_Settings.AxisChecked)
                    {
                        if(m_Manipulator.Operation == (int)HotOperation.hot_Move_X)
                        {
                            if(m_Camera.viewMode == ViewMode.eViewLeft || m_Camera.viewMode == ViewMode.eViewRight)
                            {
                                break;
                            }
                        }
                        if (m_Manipulator.Operation == (int)HotOperation.hot_Move_Y)
                        {
                            if (m_Camera.viewMode == ViewMode.eViewTop || m_Camera.viewMode == ViewMode.eViewBottom)
                            {
                                break;
                            }
                        }
                        if (m_Manipulator.Operation == (int)HotOperation.hot_Move_Z)
                        {
                            if (m_Camera.viewMode == ViewMode.eViewFront || m_Camera.viewMode == ViewMode.eViewBack)
                            {
                                break;
                            }
                        }
                    }
                    // The starting location is kept in m_OldLocation and the dummy model, and
                    // m_ManipulatorMoved is zeroed, so typed moves start from the handle's current
                    // position.
                    m_OldLocation = m_Manipulator.Location;
                    m_DummyModel.Location = m_Manipulator.Location;
                    m_ManipulatorMoved = 0;
                    //TextBox初期化
                    textBoxMoveX.Text = _2xMath.f1mmStrFullmm(0);
                    textBoxMoveY.Text = _2xMath.f1mmStrFullmm(0);
                    textBoxMoveZ.Text = _2xMath.f1mmStrFullmm(0);

                    m_Manipulator.Infomation = "  ";  //数字入力を要求するバルーンを表示する

                    m_Balloon.DrawRate = 100;
                    m_Balloon.InputTextBox.Text = _2xMath.f1mmStrFullmm(0);
                    m_Balloon.InputMode = true;
                    break;
                //回転
                case ModelingMode.eModelingRotFree:
                    // Only the axis rotation handles get a balloon: the range runs from hot_Rot_Z
                    // to hot_Rot_CW, minus its CCW to CW sub-range.
                    if (m_Manipulator.Operation < (int)HotOperation.hot_Rot_Z || m_Manipulator.Operation > (int)HotOperation.hot_Rot_CW)
                    {
                        break;
                    }
                    if (m_Manipulator.Operation >= (int)HotOperation.hot_Rot_CCW && m_Manipulator.Operation <= (int)HotOperation.hot_Rot_CW)
                    {
                        break;
                    }
                    m_TotalAngle = 0;
                    //TextBox初期化
                    textBoxRotX.Text = "0.0°";
                    textBoxRotY.Text = "0.0°";
                    textBoxRotZ.Text = "0.0°";

                    m_Manipulator.Infomation = "  ";  //数字入力を要求するバルーンを表示する

                    m_Balloon.DrawRate = 100;
                    m_Balloon.InputTextBox.Text = "0.0°";
                    m_Balloon.InputMode = true;
                    break;
                //サイズ;
                case ModelingMode.eModelingSize:
                    // With no selection nothing is shown. An unknown operation or a Y handle
                    // returns at once, leaving the balloon closed.
                    float size = 0;
                    bool workAngle = false;
                    if (m_SelectedModels == null || m_SelectedModels.Count == 0)
                    {
                        break;
                    }
                    switch (m_Manipulator.Operation)
                    {
                        default:
                            return;
                        //X
                        case (int)ControlSizeParameter.ctrl_Size_X1:
                        case (int)ControlSizeParameter.ctrl_Size_X2:
                            //端材の場合２分の１のサイズで表す
                            if(m_SelectedModels[0].ModelType != ModelType.eModelTypeDimension)
                            {
                                // For a dimension model the X value is halved before display, so a
                                // Size.X of 600 shows as 300.
                                size = m_SelectedModels[0].Size.X;
                            } else
                            {
                                size = m_SelectedModels[0].Size.X / 2;
                            }
                            break;
                        //Z
                        case (int)ControlSizeParameter.ctrl_Size_Z1:
                        case (int)ControlSizeParameter.ctrl_Size_Z2:
                            size = m_SelectedModels[0].Size.Z;
                            break;
                        //角
                        case (int)ControlSizeParameter.ctrl_Size_Angle:
                            // Only a protractor supplies an angle. For other models size stays 0
                            // and is shown as a length, because workAngle stays false.
                            if (m_SelectedModels[0].ModelType == ModelType.eModelTypeProtractor)
                            {
                                _2xProtractor prot = m_SelectedModels[0] as _2xProtractor;
                                if (prot != null)
                                {
                                    size = prot.Angle;
                                    workAngle = true;
                                }
                            }
                            break;
                        //Y & タイプ        
                        case (int)ControlSizeParameter.ctrl_Size_Y1:
                        case (int)ControlSizeParameter.ctrl_Size_Y2:
                            return;
                    }
                    m_Manipulator.Infomation = " ";  //数字入力を要求するバルーンを表示する

                    // Lengths go through the library formatter, while angles use one decimal and a
                    // degree sign, e.g. 30 becomes "30.0°".
                    if (workAngle ==false )
                    {
                        m_Balloon.InputTextBox.Text = _2xMath.f1mmStrFullmm(size);
                    }else
                    {
                        m_Balloon.InputTextBox.Text = String.Format("{0:0.0}°", size);
                    }
                    m_Balloon.DrawRate = 100;
                    m_Balloon.InputMode = true;
                    break;
                //カット
                case ModelingMode.eModelingCut:
                    if (m_SelectedModels == null || m_SelectedModels.Count == 0)
                    {
                        break;
                    }
                    if (m_Manipulator.Operation < (int)HotOperation.hot_Cut_X1 || m_Manipulator.Operation > (int)HotOperation.hot_Cut_Y2)
                    {
                        break;
                    }
                    float[] angles = new float[4];
                    // SetCutProperty fills the four cut angles of the first selected model.
                    // Indexing with Operation − 1 expects the cut operations to be numbered 1 to
                    // 4, as the mouse-move check also assumes; operation 2 reads angles[1].
                    SetCutProperty(m_SelectedModels[0], ref angles);
                    float angle = angles[m_Manipulator.Operation - 1];

                    m_Manipulator.Infomation = " ";  //数字入力を要求するバルーンを表示する

                    m_Balloon.InputTextBox.Text = String.Format("{0:0.0}°", angle);
                    m_Balloon.DrawRate = 100;
                    m_Balloon.InputMode = true;
                    break;
                //面取り;
                case ModelingMode.eModelingRound:
                    if (m_SelectedModels == null || m_SelectedModels.Count == 0)
                    {
                        break;
                    }
                    if (m_Manipulator.Operation < (int)HotOperation.hot_Round_X1 || m_Manipulator.Operation > (int)HotOperation.hot_Round_Y2)
                    {
                        break;
                    }
                    // Round sizes use the same Operation − 1 index into the first selected model's
                    // edges.
                    float edge = m_SelectedModels[0].GetRoundSize(m_Manipulator.Operation -1);

                    m_Manipulator.Infomation = " ";  //数字入力を要求するバルーンを表示する

                    m_Balloon.InputTextBox.Text = _2xMath.f1mmStrFullmm(edge);
                    m_Balloon.DrawRate = 100;
                    m_Balloon.InputMode = true;
                    break;
                //回転固定
                case ModelingMode.eModelingRotFix:
                    break;
            }
        }
        /// <summary>
        /// Closes the balloon and clears both input flags, including InputModeLock. It also zeroes
        /// m_gl_Position, so the position check in mouse move compares against (0,0) afterwards.
        /// </summary>
        private void BalloonDisable()
        {
            m_Manipulator.Infomation = "";
            m_Balloon.DrawType = BalloonType.typeNone;
            m_Balloon.DrawRate = 0;
            m_Balloon.InputModeLock = false;
            m_Balloon.InputMode = false;
            m_gl_Position = new System.Drawing.Point(0, 0);
        }

        /// <summary>
        /// Handles Enter in the balloon. The text is evaluated against the currently selected size;
        /// on failure an error message is shown and the balloon stays open. On success the balloon
        /// is closed, the value is routed to the side-panel box for the saved operation, that box's
        /// handler runs and an undo step is pushed.
        /// </summary>
        private void Balloon_EnterKeyDown(object sender, EventArgs e)
        {
            float inputFloat = 0;
            m_ScreenText = "";
            //数値の妥当性チェック
            if(!_2xMath.GetText2CalcResult(Get_SelectedSize(),m_Balloon.InputTextBox.Text, ref inputFloat))
            {
                m_ScreenText = Properties.Resources.mainInvalidInputMsg;
                StatusBarTextEffect();

                //Render
                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
                return;
            }

            m_Balloon.DrawRate = 0;         //Close the Balloon

            // The manipulator's operation is restored from m_ManipulatorOperation before dispatch,
            // because hovering may have changed it since the balloon opened.
            m_Manipulator.Operation = m_ManipulatorOperation;
            switch (m_Manipulator.Mode)
            {
                //移動
                case ModelingMode.eModelingMove:         
                    // Values below 10000 are divided by 1000 and larger values are used as typed:
                    // 250 becomes 0.25, while 12000 stays 12000. Only the axis of the saved
                    // operation receives the value; the other two stay 0.
                    if(inputFloat < 10000)    { inputFloat /= 1000; }
                    float MoveX = 0;
                    float MoveY = 0;
                    float MoveZ = 0;
                    switch (m_ManipulatorOperation)
                    {
                        case (int)HotOperation.hot_Move_X:
                            MoveX = inputFloat;
                            ExecuteTextBoxMoveEnter(true, MoveX, MoveY, MoveZ);
                            break;
                        case (int)HotOperation.hot_Move_Y:
                            MoveY = inputFloat;
                            ExecuteTextBoxMoveEnter(true, MoveX, MoveY, MoveZ);
                            break;
                        case (int)HotOperation.hot_Move_Z:
                            MoveZ = inputFloat;
                            ExecuteTextBoxMoveEnter(true, MoveX, MoveY, MoveZ);
                            break;
                        default:
                            return;
                    }
                    break;
                //回転
                case ModelingMode.eModelingRotFree:
                    // A rotation maps to its axis text box whether it came from the axis handle or
                    // the CW handle of that axis. The value is written with the "F" format, so 45
                    // becomes "45.00".
                    System.Windows.Controls.TextBox textBoxR = new System.Windows.Controls.TextBox();
                    switch (m_ManipulatorOperation)
                    {
                        case (int)HotOperation.hot_Rot_X:
                        case (int)HotOperation.hot_Rot_CWX:
                            textBoxR = textBoxRotX;
                            break;
                        case (int)HotOperation.hot_Rot_Y:
                        case (int)HotOperation.hot_Rot_CWY:
                            textBoxR = textBoxRotY;
                            break;
                        case (int)HotOperation.hot_Rot_Z:
                        case (int)HotOperation.hot_Rot_CWZ:
                            textBoxR = textBoxRotZ;
                            break;
                        default:
                            return;
                    }
                    textBoxR.Text = inputFloat.ToString("F");
                    ExecuteTextBoxRotEnter(true,textBoxR);
                    break;
                //サイズ
                case ModelingMode.eModelingSize:
                    System.Windows.Controls.TextBox textBoxS = new System.Windows.Controls.TextBox();
                    // baseChangeOperation starts as the current operation, and the default branch
                    // falls back to m_ManipulatorOperation only while the balloon is still in
                    // input mode. Y handles and unknown operations return without pushing an undo
                    // step.
                    int baseChangeOperation = m_Manipulator.Operation;
                    switch (m_Manipulator.Operation)
                    {
                        case (int)ControlSizeParameter.ctrl_Size_X1:
                            textBoxS = textBoxSizeX1;
                            break;
                        case (int)ControlSizeParameter.ctrl_Size_X2:
                            textBoxS = textBoxSizeX2;
                            break;
                        case (int)ControlSizeParameter.ctrl_Size_Z1:
                            textBoxS = textBoxSizeZ1;
                            break;
                        case (int)ControlSizeParameter.ctrl_Size_Z2:
                            textBoxS = textBoxSizeZ2;
                            break;
                        case (int)ControlSizeParameter.ctrl_Size_Angle:
                            textBoxS = textboxPartsName;
                            break;
                        default:
                            if (m_Balloon.InputMode==true)
                            {
                                baseChangeOperation = m_ManipulatorOperation;
                                switch(m_ManipulatorOperation)
                                {
                                    default:
                                        return;
                                    case (int)ControlSizeParameter.ctrl_Size_X1:
                                        textBoxS = textBoxSizeX1;
                                        break;
                                    case (int)ControlSizeParameter.ctrl_Size_X2:
                                        textBoxS = textBoxSizeX2;
                                        break;
                                    case (int)ControlSizeParameter.ctrl_Size_Z1:
                                        textBoxS = textBoxSizeZ1;
                                        break;
                                    case (int)ControlSizeParameter.ctrl_Size_Z2:
                                        textBoxS = textBoxSizeZ2;
                                        break;
                                    case (int)ControlSizeParameter.ctrl_Size_Angle:
                                        textBoxS = textboxPartsName;
                                        break;
                                    case (int)ControlSizeParameter.ctrl_Size_Y1:
                                    case (int)ControlSizeParameter.ctrl_Size_Y2:
                                        return;
                                }     
                            }
                            else
                            {
                                return;
                            }
                            break;
                    }
                    textBoxS.Text = inputFloat.ToString("F");
                    // The angle handle writes into textboxPartsName and applies the value through
                    // ExecuteProtractorAngle instead of the size handler.
                    if (baseChangeOperation != (int)ControlSizeParameter.ctrl_Size_Angle)
                    {
                        ExecuteTextBoxSizeEnter(true, textBoxS);
                    }
                    else
                    {
                        ExecuteProtractorAngle();
                    }
                    break;
                //カット
                case ModelingMode.eModelingCut:
                    System.Windows.Controls.TextBox textBoxC = new System.Windows.Controls.TextBox();
                    // Cut handles X1, X2, Y1 and Y2 map to cut boxes 1 to 4 in that order. Round
                    // handles below use the same mapping.
                    switch (m_ManipulatorOperation)
                    {
                        case (int)HotOperation.hot_Cut_X1:
                            textBoxC = textBoxCut1;
                            break;
                        case (int)HotOperation.hot_Cut_X2:
                            textBoxC = textBoxCut2;
                            break;
                        case (int)HotOperation.hot_Cut_Y1:
                            textBoxC = textBoxCut3;
                            break;
                        case (int)HotOperation.hot_Cut_Y2:
                            textBoxC = textBoxCut4;
                            break;
                        default:
                            return;
                    }
                    textBoxC.Text = inputFloat.ToString("F");
                    ExecuteTextBoxCutEnter(true, textBoxC);
                    break;
                //面取り
                case ModelingMode.eModelingRound:
                    System.Windows.Controls.TextBox textBoxR1 = new System.Windows.Controls.TextBox();
                    switch (m_ManipulatorOperation)
                    {
                        case (int)HotOperation.hot_Round_X1:
                            textBoxR1 = textBoxRound1;
                            break;
                        case (int)HotOperation.hot_Round_X2:
                            textBoxR1 = textBoxRound2;
                            break;
                        case (int)HotOperation.hot_Round_Y1:
                            textBoxR1 = textBoxRound3;
                            break;
                        case (int)HotOperation.hot_Round_Y2:
                            textBoxR1 = textBoxRound4;
                            break;
                        default:
                            return;
                    }
                    textBoxR1.Text = inputFloat.ToString("F");
                    ExecuteTextBoxRoundEnter(true, textBoxR1);
                    break;
                //回転固定
                case ModelingMode.eModelingRotFix:
                    break;
            }


            // Reached for every mode that did not return early, including RotFix, which does
            // nothing else here.
            UndoPushExecute(false);
        }
        #endregion
    }
}
