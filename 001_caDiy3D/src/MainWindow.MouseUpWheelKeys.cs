/*
 * Handles mouse release, wheel and key events on the OpenGL control of the main window, turning
 * them into edits of the selected models, camera moves and menu commands. A release finishes
 * whatever the press and drag started: it commits snapped moves and sizes, resets drag counters
 * and the move and rotation text boxes, and ends area selection or capture. It then redraws and
 * pushes an undo step when m_Executed is set. The wheel either feeds the numeric text box that
 * matches the active manipulator handle, or pans and zooms the camera. Key presses start balloon
 * number entry, apply a pending drag when Shift is pressed, or run shortcut commands. The handlers
 * share m_Manipulator's Mode and Operation, m_SelectedModels, m_MousePoint and m_ShiftKey_Down,
 * and redraw through RenderScene after changes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;
using System.IO;
using System.Drawing;
using System.Drawing.Printing;
using WinFormsSystem = System.Windows.Forms;
using OpenTK;
using OpenTK.Graphics;
using Microsoft.Web.WebView2.Core;
using Net3dBool;
using System.ServiceModel.Channels;
using System.Windows.Forms;
using System.Security.Cryptography;
using OpenTK.Platform;
using MahApps.Metro.Controls;
using MaterialDesignThemes.Wpf;
using Path = System.IO.Path;
using Microsoft.Web.WebView2.Wpf;

namespace caDiy3D
{
    /// <summary>
    /// MainWindow.xaml に対する相互作用ロジック
    /// </summary>
    public partial class MainWindow : MetroWindow
    {
        /// <summary>
        /// Flips the release point to a bottom-up Y so it can be compared with m_gl_Position, the
        /// press point in the same form. For example, with a control height of 600 and e.Y of 100
        /// the point becomes (e.X, 500). Exact equality with the press point is what this handler
        /// treats as a click rather than a drag.
        /// </summary>
        private void glControl1_MouseUp(object sender, WinFormsSystem.MouseEventArgs e)
        {
            // クリック補正座標
            System.Drawing.Point mouseUpPosition = new System.Drawing.Point(e.X, this.glControl1.Height - e.Y);

            // 吹き出し入力の確定

            // ボタンアニメーションリセット
            if (e.Button == WinFormsSystem.MouseButtons.Left)
            {
                // A left release confirms balloon input only if the mouse did not move at all
                // between press and release. Any drag leaves InputFixed unchanged.
                if (m_Balloon.InputMode)
                {
                    if (m_gl_Position.Equals(mouseUpPosition))
                    {
                        m_Balloon.InputFixed = true;
                    }
                }

                // スタンプボタン表示中
                if (m_StumpMenuObject.DrawOpacity < 100)
                {
                    // A DrawOpacity below 100 is the case the code treats as the stamp menu being
                    // shown, so the release hides it and stops its timer. Otherwise the circle
                    // menu is checked.
                    m_StumpMenuObject.IsVisibled = false;
                    m_StumpMenuObjectTimer.Enabled = false;
                }
                // 付属メニュー内の機能が選択されたか
                else if (CircleMenuItemSelect(true))
                {
                    // A menu item was chosen, so the release stops here. None of the resets,
                    // commits, redraws or the undo push further down run for this release.
                    return;
                }

                // Every left release that gets this far resets the manipulator button animation to
                // its first frame and stops its timer. The tablet branch below can start it again
                // on a right release.
                m_Manipulator.ButtonAnimationIndex = 0;
                m_ManipulatorButtonAnimationTimer.Enabled = false;

                // マテリアル変更中か
                if (ToolBarMaterial.IsVisible)
                {
                    // The Count check keeps SelectModelsChanged from running when the selection is
                    // already empty.
                    if (m_SelectedModels.Count > 0)
                    {
                        m_SelectedModels.Clear();
                        SelectModelsChanged(true);
                    }
                }
            }

            // 右ボタンクリックで表示方向切り替え
            if (e.Button == WinFormsSystem.MouseButtons.Right)
            {
                // 再描画要否
                bool ischange = false;

                // A right click flips the direction of a drawing part only while the drawing parts
                // dialog exists and the release point equals the press point, so a right drag
                // skips all of this. ischange collects whether any branch changed something, so
                // that the scene is redrawn once at the end.
                if (this.m_DrawingPartsDialog != null &&
                    m_gl_Position.Equals(mouseUpPosition))
                {
                    switch (m_drawingPartsMode)
                    {
                        case ModelingMode.eModelingDimension:
                            _2xObject target = null;
                            // DimensionPickup sets target through the ref argument. It stays null
                            // when nothing is hit, and the start-mode branch below depends on
                            // that.
                            DimensionPickup(mouseUpPosition, ref target);

                            // There are three outcomes. If the snap is visible in end mode, the
                            // point direction flips. If it is hidden in start mode and a face was
                            // picked, the face direction flips. If it is hidden in any other mode
                            // and Start.Y is above 0.0001, the point direction flips.
                            if (m_SnapDimension.Visible)
                            {
                                // 点表示中
                                if (m_SnapDimension.Mode == DimSnapSearchMode.e_DimSearchEnd)
                                {
                                    ChangePointSelectedDimensionDirection();
                                    ischange = true;
                                }
                            }
                            else
                            {
                                // ヒット無し
                                if (m_SnapDimension.Mode.Equals(DimSnapSearchMode.e_DimSearchStart))
                                {
                                    if (target != null)
                                    {
                                        ChangeFaceSelectedDimensionDirection();
                                        ischange = true;
                                    }
                                }
                                else if (m_SnapDimension.Start.Y > 0.0001f)
                                {
                                    ChangePointSelectedDimensionDirection();
                                    ischange = true;
                                }
                            }
                            break;

                        // The protractor, comment, screw and picture modes follow one pattern: the
                        // display direction flips only while that mode's preview is visible.
                        case ModelingMode.eModelingProtractor:
                            if (m_SnapProtractor.PreviewVisible)
                            {
                                ChangeProtractorDispDirection();
                                ischange = true;
                            }
                            break;

                        case ModelingMode.eModelingComment:
                            if (m_SnapComment.PreviewVisible)
                            {
                                ChangeCommentDispDirection();
                                ischange = true;
                            }
                            break;

                        case ModelingMode.eModelingScrew:
                            if (m_SnapScrew.PreviewVisible)
                            {
                                ChangeScrewDispDirection();
                                ischange = true;
                            }
                            break;

                        case ModelingMode.eModelingPicture:
                            if (m_SnapPicture.PreviewVisible)
                            {
                                ChangePictureDispDirection();
                                ischange = true;
                            }
                            break;
                    }
                }

                // タブレットモードでボタンクリック時にアニメーション再生
                if (m_IsTabletMode)
                {
                    // In the move mode, Operation 13 and Operation 14 both enable the animation
                    // timer and call its tick handler once directly, so the first frame is shown
                    // without waiting for the interval. A redraw is requested for any operation in
                    // this mode. In the rotation mode only Operation 13 starts the animation, and
                    // that branch does not set ischange.
                    if (m_Manipulator.Mode == ModelingMode.eModelingManipulator)
                    {
                        if (m_Manipulator.Operation == 13)
                        {
                            m_ManipulatorButtonAnimationTimer.Enabled = true;
                            m_ManipulatorButtonAnimationTimer_Tick(m_ManipulatorButtonAnimationTimer, e);
                        }
                        else if (m_Manipulator.Operation == 14)
                        {
                            m_ManipulatorButtonAnimationTimer.Enabled = true;
                            m_ManipulatorButtonAnimationTimer_Tick(m_ManipulatorButtonAnimationTimer, e);
                        }

                        ischange = true;
                    }
                    else if (m_Manipulator.Mode == ModelingMode.eModelingRotFree)
                    {
                        if (m_Manipulator.Operation == 13)
                        {
                            m_ManipulatorButtonAnimationTimer.Enabled = true;
                            m_ManipulatorButtonAnimationTimer_Tick(m_ManipulatorButtonAnimationTimer, e);
                        }
                    }
                }

                if (ischange)
                {
                    // This is the single redraw for all right-click changes. The general redraw
                    // further down still follows.
                    RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
                }
            }

            // 吹き出し表示設定
            if (!m_Balloon.InputMode)
            {
                // Outside balloon input mode the balloon fades in steps, with a synchronous redraw
                // at each step. The values are 100, 67, 34 and 1, so there are four frames. The
                // loop stops when rate reaches -32, which leaves DrawRate at 1.
                for (int rate = 100; rate >= 0; rate -= 33)
                {
                    m_Balloon.DrawRate = rate;
                    RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
                }
            }

            // クリック時の端数移動を初期化
            m_SnapObject.ClearVertex();
            // A release clears the accumulated angle and move distance, and the move and rotation
            // text boxes return to zero. The next drag therefore starts counting from nothing.
            m_TotalAngle = 0f;
            m_ManipulatorMoved = 0f;
            textBoxMoveX.Text = "0.0mm";
            textBoxMoveY.Text = "0.0mm";
            textBoxMoveZ.Text = "0.0mm";
            textBoxRotX.Text = "0.0°";
            textBoxRotY.Text = "0.0°";
            textBoxRotZ.Text = "0.0°";

            // 範囲選択
            System.Drawing.Rectangle rct = m_AreaRect;
            // Converts the drag rectangle to bottom-up screen coordinates. For example, with a
            // control height of 600, Top of 100 and Height of 50, Y becomes 450. The copy is taken
            // before m_AreaRect is cleared below, and the capture step uses it.
            rct.Y = glControl1.Height - m_AreaRect.Top - m_AreaRect.Height;

            // Only a screen message that contains "Snap!" is cleared. Other messages stay.
            if (m_ScreenText.IndexOf("Snap!") >= 0)
            {
                m_ScreenText = "";
            }
            m_AreaRect = new System.Drawing.Rectangle();
            // Resets both the control's cursor and the WPF override, so no drag cursor is left
            // behind after the release.
            base.Cursor = null;
            Mouse.OverrideCursor = null;

            // 表示寸法の再計算
            foreach (_2xObject target in m_SelectedModels)
            {
                // Turns automatic calculation back on for every selected model.
                target.AutoCalculation = true;
            }

            // 移動操作中か
            if (m_Manipulator.Mode == ModelingMode.eModelingManipulator)
            {
                foreach (_2xObject target in m_SelectedModels)
                {
                    // When a single comment is selected, the snap is committed in one of two ways.
                    // With ManiLocate 2, SnapVector2 is added to ArrowPoint and then zeroed. In
                    // every other case the whole comment moves by SnapVector. Any other model, or
                    // a comment that is selected together with others, moves by its SnapVector.
                    if (m_SelectedModels.Count == 1 && target.ModelType == ModelType.eModelTypeComment)
                    {
                        _2xComment targetComment = target as _2xComment;
                        if (targetComment != null)
                        {
                            if (m_Manipulator.ManiLocate == 2)
                            {
                                // 吹き出しの先端がスナップで移動
                                targetComment.ArrowPoint += targetComment.SnapVector2;
                                targetComment.SnapVector2 = OpenTK.Vector3.Zero;
                            }
                            else
                            {
                                // オブジェクトが中央吹き出しがスナップで移動
                                targetComment.LocationMove(targetComment.SnapVector);
                            }
                        }
                    }
                    else
                    {
                        // 部品選択が移動
                        target.LocationMove(target.SnapVector);
                    }
                }
            }

            // サイズ操作中か
            if (m_Manipulator.Mode == ModelingMode.eModelingSize)
            {
                foreach (_2xObject target in m_SelectedModels)
                {
                    // A size is committed only when SnapSize has a non-zero length. The target
                    // moves by SnapVector, takes SnapSize as its size, and both snap vectors are
                    // zeroed so a later release does not apply them again. Both X boxes get the
                    // same X value and both Z boxes the same Z value. With several models
                    // selected, the boxes end up showing the last committed model. Bounds are
                    // recomputed for every selected model, whether or not it was resized.
                    OpenTK.Vector3 mvSize = target.SnapSize;
                    if (mvSize.Length != 0)
                    {
                        target.LocationMove(target.SnapVector);
                        target.Size = target.SnapSize;
                        target.SnapVector = new OpenTK.Vector3();
                        target.SnapSize = new OpenTK.Vector3();
                        textBoxSizeX1.Text = _2xMath.f1mmStrFullmm(target.Size.X);
                        textBoxSizeX2.Text = _2xMath.f1mmStrFullmm(target.Size.X);
                        textBoxSizeZ1.Text = _2xMath.f1mmStrFullmm(target.Size.Z);
                        textBoxSizeZ2.Text = _2xMath.f1mmStrFullmm(target.Size.Z);
                    }
                    target.SetSurfaceArea_AABB(true, true);
                }

                m_Manipulator.IsVisible_AABB = true;
            }

            // 回転、カット、角丸中か
            if (m_Manipulator.Mode == ModelingMode.eModelingRotFree ||
                m_Manipulator.Mode == ModelingMode.eModelingCut ||
                m_Manipulator.Mode == ModelingMode.eModelingRound)
            {
                // Rotation, cut and round have no snapped value to commit here. They only
                // recompute each selected model's bounds and show the bounding box again.
                foreach (_2xObject target in m_SelectedModels)
                {
                    target.SetSurfaceArea_AABB(true, true);
                }

                m_Manipulator.IsVisible_AABB = true;
            }

            // 指定領域内検索中
            if (m_Manipulator.Mode == ModelingMode.eModelingAreaSelect)
            {
                // An area selection that ends where it started counts as a tap. If any scene model
                // is Hot, the tap runs SelectPickup at that point once and stops at the first hot
                // model. Either way, ManipulatorMode_Return then leaves the area-select mode.
                m_Tablet_MouseUp_Position = new System.Drawing.Point(mouseUpPosition.X, mouseUpPosition.Y);

                // タップ位置が始点位置と同じ
                if (m_Tablet_MouseDown_Position.Equals(m_Tablet_MouseUp_Position))
                {
                    foreach (_2xObject targetObj in m_SceneModels)
                    {
                        // モデルにヒットした
                        if (targetObj.Hot)
                        {
                            SelectPickup(m_Tablet_MouseUp_Position);
                            break;
                        }
                    }
                }

                ManipulatorMode_Return();
            }

            // キャプチャ範囲選択中か
            if (m_Manipulator.Mode == ModelingMode.eModelingCapture)
            {
                // Redraws the scene, then captures rct, the bottom-up copy of the drag rectangle
                // taken above.
                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
                CaptureExecute(rct);
            }

            // Stops the zoom scroll timer and releases the navigation control. Any zoom or
            // navigation started by the press ends with this release.
            m_ZoomScrollTimer.Enabled = false;
            m_Navigation.Selected = false;
            m_Navigation.IsControlExecute = false;

            // 再描画
            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);

            // An undo step is pushed only when some operation during the drag set m_Executed. The
            // flag is cleared so that the next release does not push the same step again.
            if (m_Executed)
            {
                UndoPushExecute(false);
                m_Executed = false;
            }
        }


        // マウスのスクロール処理
        private void glControl1_MouseWheelEvent(object sender, WinFormsSystem.MouseEventArgs e)
        {
            // Wheel handling has two paths. If the manipulator is hot, the wheel adjusts the
            // numeric value that matches the active handle. Otherwise it moves the camera. A zero
            // delta is ignored before the balloon is disabled.
            if (e.Delta == 0)
                return;

            // 吹き出しを無効化
            BalloonDisable();

            // 操作マニュピレータの機能位置又は移動中か
            if (m_Manipulator.IsHot)
            {
                // Locks balloon input and wraps the WinForms delta in a WPF wheel event, with
                // timestamp 0 and the routed event set, so the text box wheel handlers can be
                // reused unchanged.
                m_Balloon.InputModeLock = true;

                System.Windows.Input.MouseWheelEventArgs mouseWheelArgs =
                    new System.Windows.Input.MouseWheelEventArgs(InputManager.Current.PrimaryMouseDevice, 0, e.Delta);
                mouseWheelArgs.RoutedEvent = Mouse.MouseWheelEvent;

                // 移動マニュピレータ中か
                if (m_Manipulator.Mode == ModelingMode.eModelingManipulator)
                {
                    object target = null;
                    // In move mode, Operation 3 goes to the X box, 1 to the Z box and 2 to the Y
                    // box. Any other operation returns without a change or a redraw.
                    if (m_Manipulator.Operation == 3)
                    {
                        target = textBoxMoveX;
                    }
                    else if (m_Manipulator.Operation == 1)
                    {
                        target = textBoxMoveZ;
                    }
                    else if (m_Manipulator.Operation == 2)
                    {
                        target = textBoxMoveY;
                    }
                    else
                    {
                        return;
                    }
                    textBoxMove_MouseWheel(target, mouseWheelArgs);
                    return;
                }

                // 回転マニュピレータ中か
                else if (m_Manipulator.Mode == ModelingMode.eModelingRotFree)
                {
                    // The checks are independent ifs, so the last match wins. Operations 6, 4 and
                    // 5 reuse the X, Z and Y boxes that Operations 3, 1 and 2 use. The target is
                    // passed on to the rotation wheel handler whatever the result.
                    object target = null;
                    if (m_Manipulator.Operation == 3)
                    {
                        target = textBoxRotX;
                    }
                    if (m_Manipulator.Operation == 1)
                    {
                        target = textBoxRotZ;
                    }
                    if (m_Manipulator.Operation == 2)
                    {
                        target = textBoxRotY;
                    }
                    // 台形の傾斜変更
                    if (m_Manipulator.Operation == 6)
                    {
                        target = textBoxRotX;
                    }
                    if (m_Manipulator.Operation == 4)
                    {
                        target = textBoxRotZ;
                    }
                    if (m_Manipulator.Operation == 5)
                    {
                        target = textBoxRotY;
                    }
                    textBoxRot_MouseWheel(target, mouseWheelArgs);
                    return;
                }
                else if (m_Manipulator.Mode == ModelingMode.eModelingSize)
                {
                    // サイズ変更中のプロトラクターの角度変更か
                    if (m_Manipulator.Operation == 7 &&
                        m_SelectedModels[0].ModelType == ModelType.eModelTypeProtractor)
                    {
                        ProtoractorAngle_MouseWheel(mouseWheelArgs);
                        return;
                    }

                    object target = null;
                    if (m_Manipulator.Operation == 1)
                    {
                        target = textBoxSizeX1;
                    }
                    if (m_Manipulator.Operation == 2)
                    {
                        target = textBoxSizeX2;
                    }
                    if (m_Manipulator.Operation == 3)
                    {
                        target = textBoxSizeZ1;
                    }
                    if (m_Manipulator.Operation == 4)
                    {
                        target = textBoxSizeZ2;
                    }
                    textBoxSize_MouseWheel(target, mouseWheelArgs);
                    return;
                }

                // カット操作中か
                else if (m_Manipulator.Mode == ModelingMode.eModelingCut)
                {
                    // Cut mode maps Operations 1 to 4 onto the four cut text boxes in order.
                    object target = null;
                    if (m_Manipulator.Operation == 1)
                    {
                        target = textBoxCut1;
                    }
                    if (m_Manipulator.Operation == 2)
                    {
                        target = textBoxCut2;
                    }
                    if (m_Manipulator.Operation == 3)
                    {
                        target = textBoxCut3;
                    }
                    if (m_Manipulator.Operation == 4)
                    {
                        target = textBoxCut4;
                    }
                    textBoxCut_MouseWheel(target, mouseWheelArgs);
                    return;
                }

                // 角丸操作中か
                else if (m_Manipulator.Mode == ModelingMode.eModelingRound)
                {
                    // Round mode maps Operations 1 to 4 onto the four round text boxes in the same
                    // way. When the manipulator is hot but in none of these modes, the wheel does
                    // nothing and nothing is redrawn.
                    object target = null;
                    if (m_Manipulator.Operation == 1)
                    {
                        target = textBoxRound1;
                    }
                    if (m_Manipulator.Operation == 2)
                    {
                        target = textBoxRound2;
                    }
                    if (m_Manipulator.Operation == 3)
                    {
                        target = textBoxRound3;
                    }
                    if (m_Manipulator.Operation == 4)
                    {
                        target = textBoxRound4;
                    }
                    textBoxRound_MouseWheel(target, mouseWheelArgs);
                    return;
                }
            }

            // カメラズームアップ
            else
            {
                // Pans toward the cursor in proportion to its offset from the control centre. For
                // example, with a width of 800 and e.X of 500, x is (500 − 400) × 0.05 = 5.
                float cameraMove = 0.05f;
                float x = (e.X - this.glControl1.Width / 2f) * cameraMove;
                float y = (e.Y - this.glControl1.Height / 2f) * cameraMove;

                if (m_Camera.ViewingMode == ViewingMode.eViewingEye)
                {
                    // The walkthrough flag passed to Pan is true only while the object-add toolbar
                    // is visible and the replace button is hidden.
                    bool isWalkthrough = ToolBarObjectAdd.IsVisible && !spanelReplaxeButton.IsVisible;

                    // ズームアップ（前進）
                    if (0 < e.Delta)
                    {
                        // パンとズームアップを同時に行わない領域
                        if (m_Camera.dist > (0.25f + 0.25f * cameraMove))
                        {
                            // Above a distance of 0.2625 (0.25 + 0.25 × 0.05), a forward step pans
                            // the full amount.
                            m_Camera.Pan(x, y, (int)Left, (int)Top, isWalkthrough);

                        }
                        // パンとズームアップを近い場合は徐々にパンを含める
                        else if (m_Camera.dist > 0.25)
                        {
                            // Between 0.25 and 0.2625 the pan is scaled down linearly. For
                            // example, at a distance of 0.256 the rate is 1 − (0.2625 − 0.256) /
                            // 0.0125 = 0.48. At or below 0.25 there is no pan. The zoom-in step is
                            // applied in every case.
                            float rate = 1.0f - ((0.25f + 0.25f * cameraMove) -
                                                 (float)m_Camera.dist) / (0.25f * cameraMove);
                            m_Camera.Pan(x * rate, y * rate, (int)Left, (int)Top, isWalkthrough);
                        }
                        m_Camera.ZoomIn(0.05f);
                    }

                    // ズームアップ（後進）
                    else
                    {
                        // パンとズームアップを同時に行わない領域
                        if (m_Camera.dist < 500.0f - 500.0f * cameraMove)
                        {
                            // カメラを引くとき逆方向にカメラを移動
                            m_Camera.Pan(-x, -y, (int)Left, (int)Top, isWalkthrough);
                        }
                        // パンとズームアップを近い場合は徐々にパンを含める
                        else if (m_Camera.dist < 500)
                        {
                            // Zooming out pans the other way, at the full amount below a distance
                            // of 475 (500 − 25). Between 475 and 500 the pan tapers. For example,
                            // at 490 the rate is 1 − (490 − 475) / 25 = 0.4. At or above 500 there
                            // is no pan.
                            float rate = 1.0f - ((float)m_Camera.dist -
                                                 (500.0f - 500.0f * cameraMove)) / (500.0f * cameraMove);
                            m_Camera.Pan(-x * rate, -y * rate, (int)Left, (int)Top, isWalkthrough);
                        }
                        m_Camera.ZoomOut(0.05f);
                    }
                }
                else
                {
                    // In other viewing modes only a horizontal pan is used, with a factor of 0.01.
                    // For example, with a width of 800 and e.X of 500 the pan is 1. The pan has
                    // the same sign in both wheel directions, and walkthrough is off.
                    x = (e.X - this.glControl1.Width / 2f) * 0.01f;

                    // ズームアップ（前進）
                    if (0 < e.Delta)
                    {
                        m_Camera.Pan(x, 0.0f, (int)Left, (int)Top, false);
                        m_Camera.ZoomIn(0.05f);
                    }

                    // ズームアップ（後進）
                    else
                    {
                        m_Camera.Pan(x, 0.0f, (int)Left, (int)Top, false);
                        m_Camera.ZoomOut(0.05f);
                    }
                }
                // The camera path ends with the only redraw in this handler that passes true as
                // the last argument.
                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, true);
            }
        }


        // キー操作

        // キー押し操作（リピートも取る）
        private void glControl1_KeyDown(object sender, WinFormsSystem.KeyEventArgs e)
        {
            // While the stamp menu is shown, key presses are ignored completely, including redraws
            // and shortcuts.
            if (m_StumpMenuObject.IsVisibled)
            {
                return;
            }

            // 数値入力
            if ((e.KeyCode == WinFormsSystem.Keys.D0 || e.KeyCode == WinFormsSystem.Keys.D1 || e.KeyCode == WinFormsSystem.Keys.D2 ||
                e.KeyCode == WinFormsSystem.Keys.D3 || e.KeyCode == WinFormsSystem.Keys.D4 || e.KeyCode == WinFormsSystem.Keys.D5 ||
                e.KeyCode == WinFormsSystem.Keys.D6 || e.KeyCode == WinFormsSystem.Keys.D7 || e.KeyCode == WinFormsSystem.Keys.D8 ||
                e.KeyCode == WinFormsSystem.Keys.D9 || e.KeyCode == WinFormsSystem.Keys.NumPad0 || e.KeyCode == WinFormsSystem.Keys.NumPad1 ||
                e.KeyCode == WinFormsSystem.Keys.NumPad2 || e.KeyCode == WinFormsSystem.Keys.NumPad3 || e.KeyCode == WinFormsSystem.Keys.NumPad4 ||
                e.KeyCode == WinFormsSystem.Keys.NumPad5 || e.KeyCode == WinFormsSystem.Keys.NumPad6 ||
                e.KeyCode == WinFormsSystem.Keys.NumPad7 || e.KeyCode == WinFormsSystem.Keys.NumPad8 || e.KeyCode == WinFormsSystem.Keys.NumPad9 ||
                e.KeyCode == WinFormsSystem.Keys.OemMinus || e.KeyCode == WinFormsSystem.Keys.Subtract ||
                e.KeyCode == WinFormsSystem.Keys.OemPeriod || e.KeyCode == WinFormsSystem.Keys.Decimal ||
                e.KeyCode == WinFormsSystem.Keys.Oemplus || e.KeyCode == WinFormsSystem.Keys.Add ||
                e.KeyCode == WinFormsSystem.Keys.OemSemicolon || e.KeyCode == WinFormsSystem.Keys.Multiply ||
                e.KeyCode == WinFormsSystem.Keys.OemQuestion || e.KeyCode == WinFormsSystem.Keys.Divide ||
                e.KeyCode == WinFormsSystem.Keys.Return || e.KeyCode == WinFormsSystem.Keys.Back)
                )
            {
                // Digits, the operator keys, Enter and Backspace clear and focus the balloon text
                // box when balloon input mode is on. The first such key also stores the current
                // manipulator operation and marks the input as fixed. Later keys leave the stored
                // operation as it is.
                if (m_Balloon.InputMode)
                {
                    m_Balloon.InputTextBox.Text = "";
                    m_Balloon.InputTextBox.Focus();
                    m_Balloon.InputTextBox.CaretIndex = 1;

                    if (!m_Balloon.InputFixed)
                    {
                        m_ManipulatorOperation = m_Manipulator.Operation;
                        m_Balloon.InputFixed = true;
                    }
                }
            }

            // シフトキー単体押し
            if (e.KeyCode == WinFormsSystem.Keys.ShiftKey && !e.Control)
            {
                // When Shift is first pressed with the left button held in move or size mode, the
                // drag made since the last mouse point is applied at once. m_ShiftKey_Down stops
                // auto-repeated KeyDown events from doing this again. The delta is the old point
                // minus the current one. For example, (200,150) and (210,140) give moveX −10 and
                // moveY 10.
                if ((WinFormsSystem.Control.MouseButtons & WinFormsSystem.MouseButtons.Left) == WinFormsSystem.MouseButtons.Left &&
                    (m_Manipulator.Mode == ModelingMode.eModelingManipulator || m_Manipulator.Mode == ModelingMode.eModelingSize) &&
                    m_ShiftKey_Down == false)
                {
                    System.Drawing.Point screenPoint = WinFormsSystem.Cursor.Position;
                    System.Drawing.Point localpoint = this.glControl1.PointToClient(screenPoint);
                    int x = localpoint.X;
                    int y = localpoint.Y;

                    float moveX = m_MousePoint.X - x;
                    float moveY = m_MousePoint.Y - y;

                    if (moveX != 0 || moveY != 0)
                    {
                        // 移動処理
                        if (m_Manipulator.Mode == ModelingMode.eModelingManipulator)
                        {
                            // 座標部品の移動
                            ModelMove(moveX, moveY, true);
                        }
                        // サイズ操作中か
                        else if (m_Manipulator.Mode == ModelingMode.eModelingSize)
                        {
                            // 囲い寸法のサイズ変更
                            WinFormsSystem.MouseEventArgs wfMouseEvent = new WinFormsSystem.MouseEventArgs(
                                WinFormsSystem.MouseButtons.None, 0, 0, 0, 0);

                            SizeChange(moveX, moveY, wfMouseEvent, true);
                        }
                    }

                    // The current cursor point becomes the drag origin, so the next mouse move
                    // measures only the motion made after this press.
                    m_MousePoint.X = x;
                    m_MousePoint.Y = y;
                    m_ShiftKey_Down = true;

                    RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
                }
            }

            // 非操作時：ALT単体押下
            else if (e.KeyValue == 18 && e.Alt)
            {
                // A KeyValue of 18 with Alt held deliberately does nothing, not even a redraw. A
                // Shift press that fails the inner condition also ends without a redraw, because
                // this chain is an else-if.
                ;   // 何もしない
            }

            // 非操作時
            else
            {
                // 再描画
                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);

                // ショートカットキー
                if (ToolBarHome.IsEnabled && !ToolBarCutList.IsVisible && !ToolBarMaterial.IsVisible &&
                    !ToolBarObjectAdd.IsVisible && !ToolBarWalkthrough.IsVisible)
                {
                    // 部品追加
                    if (e.KeyCode == WinFormsSystem.Keys.A && !e.Control && tbButtonObjectAdd.IsEnabled)
                    {
                        // Each shortcut is a separate if that checks the modifiers and, for most,
                        // whether its button or menu item is enabled. This keeps keys such as C
                        // and Ctrl+C, or V and Ctrl+V, on different commands.
                        Command_AddObject();
                    }

                    // 作図部品
                    if (this.tbButtonEditDrawingParts.IsEnabled)
                    {
                        if (e.KeyCode == WinFormsSystem.Keys.D)
                        {
                            init_CommandDrawingParts(ModelingMode.eModelingDimension);
                        }

                        if (e.KeyCode == WinFormsSystem.Keys.P && !e.Control)
                        {
                            init_CommandDrawingParts(ModelingMode.eModelingProtractor);
                        }

                        if (e.KeyCode == WinFormsSystem.Keys.T)
                        {
                            init_CommandDrawingParts(ModelingMode.eModelingComment);
                        }

                        if (e.KeyCode == WinFormsSystem.Keys.W)
                        {
                            init_CommandDrawingParts(ModelingMode.eModelingScrew);
                        }

                        if (e.KeyCode == WinFormsSystem.Keys.I)
                        {
                            init_CommandDrawingParts(ModelingMode.eModelingPicture);
                        }
                    }

                    // 床に配置
                    if (e.KeyCode == WinFormsSystem.Keys.L && !e.Control && !e.Alt && toolBarHome_ListViewItem_PutFloor.IsEnabled)
                    {
                        Command_PutFloor();
                    }

                    // 落下配置
                    if (e.KeyCode == WinFormsSystem.Keys.L && e.Control && !e.Alt && toolBarHome_ListViewItem_PutDrop.IsEnabled)
                    {
                        Command_PutDrop();
                    }

                    // 全体を床に配置
                    if (e.KeyCode == WinFormsSystem.Keys.L && !e.Control && e.Alt && toolBarHome_ListViewItem_PutFloorAll.IsEnabled)
                    {
                        Command_PutFloorAll();
                    }

                    // 干渉部品検索
                    if (e.KeyCode == WinFormsSystem.Keys.O && !e.Control && MenuEdtiCheckOverlap.IsEnabled)
                    {
                        Command_CheckOverlap(m_SelectedModels, true);
                    }

                    // （移動）操作モード切り替え
                    if (e.KeyCode == WinFormsSystem.Keys.V && !e.Control)
                    {
                        Command_OperationMoveMode();
                        m_ModelingRotValue = const_DISABLE_VALUE;
                        // After the mode switch, a synthetic move event runs the mouse-move
                        // handler once for the new mode without any real mouse motion. The event
                        // has no button, clicks −1, X −1 and Y 0, and a dummy sender.
                        glControl1_MouseMove(new object(), new WinFormsSystem.MouseEventArgs(WinFormsSystem.MouseButtons.None, -1, -1, 0, 0));
                    }
                    // R resets m_ModelingMoveValue and runs the synthetic mouse move even when the
                    // rotation button is disabled. Only the mode switch itself depends on the
                    // button.
                    if (e.KeyCode == WinFormsSystem.Keys.R && !e.Alt)
                    {
                        // （自由回転）操作モード切り替え
                        if (tbButtonEditFreeRot.IsEnabled)
                        {
                            Command_OperationRotationMode();
                        }
                        m_ModelingMoveValue = 0;
                        glControl1_MouseMove(new object(), new WinFormsSystem.MouseEventArgs(WinFormsSystem.MouseButtons.None, -1, -1, 0, 0));
                    }

                    // （サイズ変更）操作モード切り替え
                    if (e.KeyCode == WinFormsSystem.Keys.S && !e.Control && tbButtonEditSize.IsEnabled)
                    {
                        Command_OperationSizeMode();
                        glControl1_MouseMove(new object(), new WinFormsSystem.MouseEventArgs(WinFormsSystem.MouseButtons.None, -1, -1, 0, 0));
                    }

                    // （カット）操作モード切り替え
                    if (e.KeyCode == WinFormsSystem.Keys.C && !e.Control && tbButtonEditCut.IsEnabled)
                    {
                        Command_OperationCutMode();
                        glControl1_MouseMove(new object(), new WinFormsSystem.MouseEventArgs(WinFormsSystem.MouseButtons.None, -1, -1, 0, 0));
                    }

                    // （角丸）操作モード切り替え
                    if (e.KeyCode == WinFormsSystem.Keys.E && !e.Control && tbButtonEditRound.IsEnabled)
                    {
                        Command_OperationRoundMode();
                        glControl1_MouseMove(new object(), new WinFormsSystem.MouseEventArgs(WinFormsSystem.MouseButtons.None, -1, -1, 0, 0));
                    }

                    // アンドゥ
                    if (e.KeyCode == WinFormsSystem.Keys.Z && e.Control && !e.Shift)
                    {
                        Command_EditUndo();
                    }

                    // リドゥ
                    if (e.KeyCode == WinFormsSystem.Keys.Z && e.Control && e.Shift)
                    {
                        Command_EditRedo();
                    }

                    // 削除
                    if (e.KeyCode == WinFormsSystem.Keys.Delete)
                    {
                        Command_EditDelete(true);
                    }

                    // 切り取り
                    if (e.KeyCode == WinFormsSystem.Keys.X && e.Control && tbButtonEditContentCut.IsEnabled)
                    {
                        Command_EditContentCut();
                    }

                    // コピー
                    if (e.KeyCode == WinFormsSystem.Keys.C && e.Control && tbButtonEditCopy.IsEnabled)
                    {
                        Command_EditCopy();
                    }

                    // 貼り付け
                    if (e.KeyCode == WinFormsSystem.Keys.V && e.Control)
                    {
                        Command_EditPaste();
                    }

                    // 部品を入れ替え
                    if (e.KeyCode == WinFormsSystem.Keys.R && e.Alt && MenuObjectReplace.IsEnabled)
                    {
                        Command_ReplaceObject();
                    }

                    // 選択部品の長さを合わせる
                    if (e.KeyCode == WinFormsSystem.Keys.E && e.Control && MenuEditAlignLength.IsEnabled)
                    {
                        Command_AlignLength();
                    }

                    // レイアウト表示
                    if (e.KeyCode == WinFormsSystem.Keys.M && e.Control)
                    {
                        // Ctrl+M toggles the layout view. It opens the layout when no layout
                        // dialog exists and closes it otherwise, by calling the toggle button's
                        // handlers directly.
                        if (m_LayoutDialog == null)
                        {
                            this.ToggleButtonLayout_Checked(new object(), new RoutedEventArgs());
                        }
                        else
                        {
                            this.ToggleButtonLayout_Unchecked(new object(), new RoutedEventArgs());
                        }
                    }

                    // 全部品を選択
                    if (e.KeyCode == WinFormsSystem.Keys.A && e.Control && MenuEditSelectAll.IsEnabled)
                    {
                        Command_EditSelectAll();
                    }

                    // 編集メニュー：グループ化
                    if (e.KeyCode == WinFormsSystem.Keys.G && !e.Control && MenuEditGrouping.IsEnabled)
                    {
                        Command_EditGrouping();
                    }

                    // 編集メニュー：グループ化解除
                    if (e.KeyCode == WinFormsSystem.Keys.U && MenuEditUnGrouping.IsEnabled)
                    {
                        Command_EditUnGrouping();
                    }

                    // 編集メニュー：非表示にする
                    if (e.KeyCode == WinFormsSystem.Keys.H && e.Control && MenuEditHide.IsEnabled)
                    {
                        Command_EditHide();
                    }

                    // 編集メニュー：表示する
                    if (e.KeyCode == WinFormsSystem.Keys.G && e.Control && MenuEditShow.IsEnabled)
                    {
                        Command_EditShow();
                    }

                    // 視点切り替え
                    if (e.KeyCode == WinFormsSystem.Keys.F2 && !e.Control && !e.Shift)
                    {
                        Command_ViewChange("top");
                    }
                    if (e.KeyCode == WinFormsSystem.Keys.F3 && !e.Control && !e.Shift)
                    {
                        Command_ViewChange("left");
                    }
                    if (e.KeyCode == WinFormsSystem.Keys.F4 && !e.Control && !e.Shift)
                    {
                        Command_ViewChange("front");
                    }
                    if (e.KeyCode == WinFormsSystem.Keys.F5 && !e.Control && !e.Shift)
                    {
                        Command_ViewChange("bottom");
                    }
                    if (e.KeyCode == WinFormsSystem.Keys.F6 && !e.Control && !e.Shift)
                    {
                        Command_ViewChange("right");
                    }
                    if (e.KeyCode == WinFormsSystem.Keys.F7 && !e.Control && !e.Shift)
                    {
                        Command_ViewChange("back");
                    }

                    // ウォークスルー視点
                    if (e.KeyCode == WinFormsSystem.Keys.F9)
                    {
                        Command_ChangeViewEye(true);
                    }

                    // 作図（寸法）で点配置解除
                    if (e.KeyCode == WinFormsSystem.Keys.Escape &&
                        m_Manipulator.Mode == ModelingMode.eModelingDimension &&
                        m_SnapDimension.Mode == DimSnapSearchMode.e_DimSearchEnd)
                    {
                        // Escape during dimension drawing, after the start point is placed, drops
                        // that point. It reinitializes the dimension snap and sets the cursor back
                        // to the start-point cursor.
                        m_SnapDimension.Initial();
                        SetCursor("dim_s");
                    }
                }

                // マテリアル画面表示中
                else if (ToolBarMaterial.IsVisible)
                {
                    // アンドゥ
                    if (e.KeyCode == WinFormsSystem.Keys.Z && e.Control && !e.Shift)
                    {
                        Command_EditUndo();
                    }

                    // リドゥ
                    if (e.KeyCode == WinFormsSystem.Keys.Z && e.Control && e.Shift)
                    {
                        Command_EditRedo();
                    }
                }

                // ショートカットによる制限
                if (e.KeyCode == WinFormsSystem.Keys.S && e.Control && !e.Shift)
                {
                    if (m_LimitMode)
                    {
                        CustomMessageBox.Show(this, Properties.Resources.mainmsgFileSaveRestriction,
                            Properties.Resources.mainmsgTtlConf
, MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                    else
                    {
                        OverwriteSaveExecute();
                    }
                }
                // Ctrl+Shift+S runs Save As. Ctrl+S without Shift, above, overwrites the current
                // file.
                if (e.KeyCode == WinFormsSystem.Keys.S && e.Control && e.Shift)
                {
                    if (m_LimitMode)
                    {
                        CustomMessageBox.Show(this, Properties.Resources.mainmsgFileSaveRestriction,
                            Properties.Resources.mainmsgTtlConf
, MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                    else
                    {
                        SaveAsExecute();
                    }
                }
                if (e.KeyCode == WinFormsSystem.Keys.N && e.Control && !e.Shift)
                {
                    MenuNewDrawing_Click(MenuNewDrawing, new RoutedEventArgs());
                }
                if (e.KeyCode == WinFormsSystem.Keys.O && e.Control && !e.Shift)
                {
                    MenuOpenModel_Click(MenuOpenModel, new RoutedEventArgs());
                }
                if (e.KeyCode == WinFormsSystem.Keys.P && e.Control && !e.Shift)
                {
                    if (m_LimitMode)
                    {
                        CustomMessageBox.Show(this, Properties.Resources.mainmsgPrintRestriction, Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                    else
                    {
                        PrinterWindow_Click(this.ButtonPrint, new RoutedEventArgs());
                    }
                }
                // F1 alone opens help and Alt+F1 opens the manual. F10 and F12 pass the key
                // event's sender to their menu handlers.
                if (e.KeyCode == WinFormsSystem.Keys.F1 && !e.Control && !e.Shift && !e.Alt)
                {
                    MenuToolHelp_Click(MenuToolHelp, new RoutedEventArgs());
                }
                if (e.KeyCode == WinFormsSystem.Keys.F1 && e.Alt)
                {
                    MenuToolManual_Click(MenuToolManual, new RoutedEventArgs());
                }
                if (e.KeyCode == WinFormsSystem.Keys.F10)
                {
                    MenuToolTutorial_Click(sender, new RoutedEventArgs());
                }
                if (e.KeyCode == WinFormsSystem.Keys.F12 && !e.Control && !e.Shift)
                {
                    MenuToolCalculater_Click(sender, new RoutedEventArgs());
                }
            }
        }

        // キー離し操作
        private void glControl1_KeyUp(object sender, WinFormsSystem.KeyEventArgs e)
        {
            // The handler acts only when Shift is no longer held. This covers releasing Shift
            // itself, or releasing any other key while Shift is up.
            if (!e.Shift)
            {
                // With the left button still held, the drag made since the last mouse point is
                // applied in the same way as on the Shift press. In move and size mode that motion
                // is not lost. m_MousePoint is updated in every mode while the button is held.
                if ((WinFormsSystem.Control.MouseButtons & WinFormsSystem.MouseButtons.Left) == WinFormsSystem.MouseButtons.Left)
                {
                    System.Drawing.Point screenPoint = WinFormsSystem.Cursor.Position;
                    System.Drawing.Point localpoint = this.glControl1.PointToClient(screenPoint);
                    int x = localpoint.X;
                    int y = localpoint.Y;

                    float moveX = m_MousePoint.X - x;
                    float moveY = m_MousePoint.Y - y;

                    if (moveX != 0 || moveY != 0)
                    {
                        // 移動処理
                        if (m_Manipulator.Mode == ModelingMode.eModelingManipulator)
                        {
                            // 座標部品の移動
                            ModelMove(moveX, moveY, true);
                        }
                        // サイズ操作中か
                        else if (m_Manipulator.Mode == ModelingMode.eModelingSize)
                        {
                            // 囲い寸法のサイズ変更
                            WinFormsSystem.MouseEventArgs wfMouseEvent = new WinFormsSystem.MouseEventArgs(
                                WinFormsSystem.MouseButtons.None, 0, 0, 0, 0);

                            SizeChange(moveX, moveY, wfMouseEvent, true);
                        }
                    }

                    m_MousePoint.X = x;
                    m_MousePoint.Y = y;
                }

                // Always redraws and clears m_ShiftKey_Down, so the next Shift press while
                // dragging is handled again.
                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
                m_ShiftKey_Down = false;
            }
        }
    }
}
