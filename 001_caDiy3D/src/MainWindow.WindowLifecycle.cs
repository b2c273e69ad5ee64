/*
 * Event handlers and helpers of the main 3D editing window, from loading to closing. Timer ticks
 * drive the turntable rotation, the timed auto-play through folder cameras, the stamp menu
 * fade-in, the press-and-hold confirmation of manipulator buttons, and a poll that opens file
 * paths sent by another instance. Most handlers read or change the shared scene state
 * (m_SceneModels, m_SelectedModels, m_Camera) and then call RenderScene so the view matches. Edits
 * pass through UndoPushExecute or DrawingEdited, which refresh the title's unsaved mark and share
 * m_OperationCount to write the temporary scene file periodically. Folder list handlers keep the
 * toolbar, menu and combo box states in step with the current folder's lock, visibility and
 * camera.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using Net3dBool;
using OpenTK;
using WindowState = System.Windows.WindowState;
using OpenTK.Graphics.OpenGL;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Forms;
using System.Windows.Threading;
using System.Windows.Input;
using MahApps.Metro.Controls;
using Microsoft.Win32;
using System.Windows.Interop;
using System.ServiceModel;
using System.Management;
using Microsoft.Web.WebView2.Core;

using Application = System.Windows.Application;
using Cursor = System.Windows.Input.Cursor;
using Cursors = System.Windows.Input.Cursors;
using Clipboard = System.Windows.Clipboard;
using ContextMenu = System.Windows.Forms.ContextMenu;
using ContextMenuStrip = System.Windows.Forms.ContextMenuStrip;
using MenuItem = System.Windows.Forms.MenuItem;

using Line = System.Windows.Shapes.Line;
using MessageBox = System.Windows.MessageBox;
using MouseEventArgs = System.Windows.Input.MouseEventArgs;
using Path = System.IO.Path;
using Panel = System.Windows.Controls.Panel;
using Timer = System.Windows.Forms.Timer;
using TreeView = System.Windows.Controls.TreeView;
using TreeViewItem = System.Windows.Controls.TreeViewItem;
using ToolTip = System.Windows.Controls.ToolTip;
using Point = System.Windows.Point;
using Polygon = System.Windows.Shapes.Polygon;
using Rectangle = System.Windows.Shapes.Rectangle;
using TabItem = System.Windows.Controls.TabItem;

namespace caDiy3D
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindow : MetroWindow
    {
        /// <summary>
        /// TutorialWindow「閉じる」ウインドウにて実行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TutorialWindow_WindowClosing(object sender, EventArgs e)
        {
            // RibbonWindow_Closed also calls this handler directly, so the sender is checked
            // rather than assumed to be a TutorialWindow; any other sender is ignored and no
            // position is stored.
            TutorialWindow _frm = sender as TutorialWindow;
            if (_frm != null)
            {
                SetTutorialWindowPosition(_frm);
            }
        }

        /// <summary>
        /// キープして、次にスクリーンショットを撮ります
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PrintScreenKey_Push(object sender, EventArgs e)
        {
            // The application name is the executable's file name without extension, and it is used
            // both inside the formatted warning and as its caption.
            string _appName = Path.GetFileNameWithoutExtension(System.Windows.Forms.Application.ExecutablePath);
            string _msg = string.Format(caDiy3D.Properties.Resources.mainMsgPrintScreenKey_Push, _appName);
            CustomMessageBox.Show(this, _msg, _appName, MessageBoxButton.OK, MessageBoxImage.Warning);
            // After the modal box closes, the main window is activated and focused again so that
            // keyboard input returns to it.
            this.Activate();
            this.Focus();
            return;
        }

        /// <summary>
        /// Returns the current counter and then increments it, so consecutive calls yield
        /// consecutive IDs. SetObjectUniqueID seeds the counter one past the scene's highest ID, so
        /// new IDs start above every loaded object's ID.
        /// </summary>
        private int GetObjectUniqueID()
        {
            return m_ObjectUniqueID++;
        }
        private void SetObjectUniqueID(List<_2xObject> Scene)
        {
            // The search starts at 1, so the counter is never below 2. For example, IDs 3, 7 and 5
            // give a maximum of 7 and a counter of 8, while an empty scene, or one whose IDs are
            // all 1 or less, gives 2.
            int uniqueid = 1;
            foreach (_2xObject obj in Scene)
            {
                if (uniqueid < obj.UniqueID) 
                {
                    uniqueid = obj.UniqueID;
                }
            }
            uniqueid++;
            m_ObjectUniqueID = uniqueid;
        }

        /// <summary>
        /// Redraws the screen whenever the message manager reports that the information it draws
        /// has changed.
        /// </summary>
        private void MessageManager_MessageRenderingInfoUpdated(object sender, EventArgs e)
        {
            // リフレッシュ
            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
        }

        private void Navigation_FigureModeChanged(object sender, EventArgs e)
        {
            _ = m_Navigation.IsFigureMode;
        }

        #region コメント関係
        /// <summary>
        /// A comment edit refreshes the browser guidance text and then records an undo step.
        /// Passing false means the Edited flag is not cleared, as it would be for a start push.
        /// </summary>
        void CmtInputWindow_CommentChanged(object sender, System.EventArgs e)
        {
            textBoxComment_BrowserGuidance();
            UndoPushExecute(false);
        }
        #endregion

        /// <summary>
        /// One step of turntable playback. Each tick turns the camera by m_RotDivAngle until almost
        /// a full circle has been covered, then restores the starting angle and ends playback.
        /// </summary>
        void m_RotPlayTimer_Tick(object sender, EventArgs e)
        {
            double theta = m_Camera.theta;
            // m_RotAngle counts the degrees already turned. With a step of 30, ticks advance while
            // it is 0, 30, …, 300, which is eleven steps and reaches 330. The next tick sees 330,
            // which is not below 360 - 30, so it restores m_RotOrgTheta instead of taking a
            // twelfth step that would land back on the start.
            if (m_RotAngle < (360 - m_RotDivAngle))
            {
                theta += m_RotDivAngle;
                // Wraps theta back into range: 350 plus a step of 30 gives 380, which is stored as
                // 20. A result of exactly 360 is kept as it is.
                if (theta > 360)
                {
                    theta -= 360;
                }
                m_Camera.theta = theta;
                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
                m_RotAngle += m_RotDivAngle;
            }
            else
            {
                m_Camera.theta = m_RotOrgTheta;
                // The window is enabled again and the timer is stopped, so this restore branch
                // runs once per playback.
                this.IsEnabled = true;
                m_RotPlayTimer.Enabled = false;
                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
            }
            // Raised on every tick, including the final restore, so listeners of the camera angle
            // see each intermediate value and the restored one.
            MainWindow_CameraThetaChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Auto-play counts ticks for the chosen dwell time while showing a countdown. When the
        /// count runs out, it jumps to the next folder in the list that holds a stored camera,
        /// wrapping to the top. If no folder has a camera, auto-play ends.
        /// </summary>
        void AutoPlayTimer_Tick(object sender, EventArgs e)
        {
            //止まる時間の値を取得
            int tim = 2;
            // Dwell length is counted in ticks: index 1 gives 5, index 2 gives 10, and index 0 or
            // any other index keeps 2.
            if (comboPlay_StopTime.SelectedIndex == 1)
            {
                tim = 5;
            }
            if (comboPlay_StopTime.SelectedIndex == 2)
            {
                tim = 10;
            }

            m_AutoPlayTimerCounter++;
            // The countdown is tim minus the ticks counted so far. With tim 5, the message shows
            // 4, 3, 2 and 1, then 0 on the fifth tick, which switches folders instead of only
            // rendering. Line breaks in the message become spaces for the single-line status bar.
            m_ScreenText = string.Format(caDiy3D.Properties.Resources.mainRbtPlayAutoClick, (tim - m_AutoPlayTimerCounter));
            //画面のカウントダウンメッセージ表示を更新
            StatusBarText1.Text = m_ScreenText.Replace("\r\n", " ");
            if (m_AutoPlayTimerCounter < tim)
            {
                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
            }
            else
            {
                m_AutoPlayTimerCounter = 0;

                LayerListItem item = null;
                // The search starts one past the current folder. With no selection, or with the
                // last folder selected, it starts again at index 0. For example, with four folders
                // and index 1 selected, the search starts at index 2.
                int target_index = listBoxLayer.SelectedIndex;
                if (target_index < 0)
                {
                    target_index = 0;
                }
                else if (target_index == listBoxLayer.Items.Count - 1)
                {
                    target_index = 0;
                }
                else
                {
                    target_index++;
                }
                int cnt = 0;
                // Tries at most as many folders as the list holds, wrapping past the end. With
                // four folders, starting at 2, where only index 1 has a camera, it checks 2, 3 and
                // 0 and stops on 1. If no folder has a camera, item ends as the last one checked,
                // which has no camera, and the else branch below stops auto-play. An empty list
                // leaves item null, with the same result.
                while (cnt < listBoxLayer.Items.Count)
                {
                    cnt++;
                    item = (LayerListItem)listBoxLayer.Items[target_index];
                    if ((item != null) && (item.Camera != null))
                    {
                        break;
                    }
                    else
                    {
                        target_index++;
                        if (target_index >= listBoxLayer.Items.Count)
                        {
                            target_index = 0;
                        }
                    }
                }
                if ((item != null) && (item.Camera != null))
                {
                    //レイヤが持つカメラ情報のレイヤ色モード適用
                    SetLayerColorMode(item.Camera.LayerColorMode);
                    //	選択したレイヤ（リストボックスの項目）にカレントを設定する
                    listBoxLayer.SelectedIndex = target_index;
                    //	リストボックスを選択したレイヤ（リストボックスの項目）までスクロールする
                    listBoxLayer.ScrollIntoView(listBoxLayer.SelectedItem);

                    item.ResetVisibleLayer(listBoxLayer);
                    m_SoundManager.Play(SoundType.SoundTypeJump);
                    // A new camera object is built from the folder's camera before the limit
                    // check. Whatever the check changes through the ref parameter therefore
                    // applies to that new object and not to item.Camera itself.
                    _2xCamera camera = new _2xCamera(item.Camera);
                    DrawingOperationModeLimitCheck(ref camera, false);
                    CameraAnimation(camera);
                    listBoxLayerSelectionFolderChanged();
                }
                else
                {
                    //オートプレイ終了
                    m_AutoPlayTimer.Enabled = false;
                    // Clearing the screen text and the message manager's auto-play state removes
                    // the countdown from the display when playback ends.
                    m_ScreenText = "";
                    m_MessageManager.ClearAutoPlay();
                    m_AutoPlayTimerCounter = 0;
                }
                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
            }
        }

        /// <summary>
        /// スタンプメニューの時間｜タイマ処理
        /// </summary>
        void m_StumpMenuObjectTimer_Tick(object sender, EventArgs e)
        {
            // With nothing selected, the stamp menu is hidden and the timer is stopped. The rest
            // of this tick still runs once, including the opacity step and a render.
            if (m_SelectedModels.Count <= 0)
            {
                m_StumpMenuObject.IsVisibled = false;
                m_StumpMenuObjectTimer.Enabled = false;
            }

            //インターバルを変更
            m_StumpMenuObjectTimer.Interval = 10;
            // Each tick raises opacity by 20 after switching the interval to 10. Starting from 0,
            // it takes five ticks to reach 100, which stops the timer.
            m_StumpMenuObject.DrawOpacity += 20;

            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);

            if (m_StumpMenuObject.DrawOpacity >= 100)
            {
                //終了
                m_StumpMenuObjectTimer.Enabled = false;
            }
        }

        /// <summary>
        /// Press-and-hold confirmation for manipulator buttons. While the button is held, the
        /// animation frame advances by one per tick. When it reaches the last frame, the button's
        /// command runs and the animation resets. Releasing early cancels it and returns to frame
        /// 0.
        /// </summary>
        void m_ManipulatorButtonAnimationTimer_Tick(object sender, EventArgs e)
        {
            // The left button is read from the global mouse state at tick time rather than from an
            // event, so a release between ticks is noticed on the next tick.
            bool isBtnLeftDown = ((System.Windows.Forms.Control.MouseButtons & System.Windows.Forms.MouseButtons.Left) == System.Windows.Forms.MouseButtons.Left);
            bool isBtnRightDown = false;
            // The right button is known only when the event arguments carry mouse data; otherwise
            // it counts as not pressed.
            System.Windows.Forms.MouseEventArgs _mouseEvent = e as System.Windows.Forms.MouseEventArgs;
            if (_mouseEvent != null)
            {
                isBtnRightDown = ((_mouseEvent.Button & System.Windows.Forms.MouseButtons.Right) == System.Windows.Forms.MouseButtons.Right);
            }
            // In tablet mode, a right press completes the animation at once, so the command fires
            // on this same tick. Outside tablet mode, only the left button counts.
            if (m_IsTabletMode)
            {
                if (!isBtnRightDown && !isBtnLeftDown)
                {
                    m_ManipulatorButtonAnimationTimer.Enabled = false;
                    m_Manipulator.ButtonAnimationIndex = 0;
                }
                else if (isBtnRightDown)//右クリック時は、アニメーションを最終まで進める
                {
                    m_Manipulator.ButtonAnimationIndex = m_Manipulator.ButtonAnimationLastIndex;
                }
                else if (isBtnLeftDown && m_Manipulator.ButtonAnimationIndex < m_Manipulator.ButtonAnimationLastIndex)
                {
                    //タイマー枚数の数を増やす
                    m_Manipulator.ButtonAnimationIndex += 1;
                }
            }
            else
            {
                //ボタンが押されていない時は、ボタンアニメーションキャンセル
                if (!isBtnLeftDown)
                {
                    m_ManipulatorButtonAnimationTimer.Enabled = false;
                    m_Manipulator.ButtonAnimationIndex = 0;

                }
                else if (m_Manipulator.ButtonAnimationIndex < m_Manipulator.ButtonAnimationLastIndex)
                {
                    m_Manipulator.ButtonAnimationIndex += 1;
                }
            }
            // Reaching the last frame triggers the command. In select mode, operation 13 runs
            // Command_PutFloor and operation 14 runs Command_PutDrop. In free-rotation mode, 13
            // resets the rotation. Any other combination only resets the animation.
            if (m_Manipulator.ButtonAnimationIndex >= m_Manipulator.ButtonAnimationLastIndex)
            {
                if (m_Manipulator.Mode == ModelingMode.eModelingSelect)
                {
                    if (m_Manipulator.Operation == 13)
                    {
                        Command_PutFloor(); // 配置
                    }
                    else if (m_Manipulator.Operation == 14)
                    {
                        Command_PutDrop();// ドロップ
                    }
                }
                else if (m_Manipulator.Mode == ModelingMode.eModelingRotFree)
                {
                    if (m_Manipulator.Operation == 13)
                    {
                        // Calls the rotation reset button's click handler directly, just as a
                        // button press would.
                        btnRotationReset_Click(new Object(), new RoutedEventArgs());
                    }
                }
                // The frame is reset and the timer stopped, so holding the button does not repeat
                // the command within this timer run.
                m_Manipulator.ButtonAnimationIndex = 0;
                m_ManipulatorButtonAnimationTimer.Enabled = false;
            }
            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
        }

        /// <summary>
        /// Brings toolbars, menus, selection and cursor in line with the current camera after a
        /// scene is opened or merged. With NewFile true, as for a freshly opened scene in
        /// FileOpenSpecial, undo and redo are switched off.
        /// </summary>
        private void Controls_Initialized(bool NewFile)
        {
            if (NewFile)
            {
                tbButtonUndo.IsEnabled = false;
                MenuEditUndo.IsEnabled = false;
                tbButtonRedo.IsEnabled = false;
                MenuEditRedo.IsEnabled = false;
            }
            // The rotate-view menu items are enabled only for the top and bottom views.
            bool menuRotEnable = ((m_Camera.viewMode == ViewMode.eViewTop) || (m_Camera.viewMode == ViewMode.eViewBottom));
            MenuViewRotCCW.IsEnabled = menuRotEnable;
            MenuViewRotCW.IsEnabled = menuRotEnable;
            SelectModelsChanged(true);
            SetCursor("");
            Command_OperationMoveMode();
            // The toolbar follows the camera's viewing mode: eye view shows Home and walk-through
            // shows the Walkthrough toolbar. Any other mode leaves the toolbar as it is.
            if (m_Camera.ViewingMode == ViewingMode.eViewingEye)
            {
                ChangeToolBar(tbMenuHome);
            }
            else if (m_Camera.ViewingMode == ViewingMode.eViewingWalk)
            {
                ChangeToolBar(tbMenuWalkthrough);
            }
            m_ScreenText = "";
        }

        /// <summary>
        /// アプリ間でデータ幸先を入れ替えるときにファイルを開きます
        /// </summary>
        private void m_IpcRemoteTimer_Tick(object sender, EventArgs e)
        {
            #region チュートリアル起動中に最大化するとメンテナンスページの文字切れが発生する（チュートリアルかデータ開く起動中）
            // Nothing happens until the window has finished loading (m_Loaded). A path that
            // arrives during a tutorial or the initial file load therefore waits for a later tick.
            if (!m_Loaded)
            {
                return;
            }
            #endregion

            if (m_IpcServer == null)
            {
                return;
            }
            // Non-blank message text is treated as the path of a file to open; blank or whitespace
            // means there is no request.
            String value = m_IpcServer.RemoteMessage.Text;
            // The timer is stopped while the file opens, and opening can show dialogs. This keeps
            // further ticks from re-reading the same path. The text is cleared before the timer
            // restarts for the same reason.
            if (!String.IsNullOrWhiteSpace(value))
            {
                //タイマー停止
                m_IpcRemoteTimer.Enabled = false;

                //前面表示
                if (this.WindowState == WindowState.Minimized)
                {
                    // A minimized window is restored before activation so that the opened file is
                    // visible.
                    this.WindowState = WindowState.Normal;
                }
                this.Activate();

                //ファイルを取得して引きうれ
                FileOpenSpecial(value);

                // コミュニケーション領域を初期化
                m_IpcServer.RemoteMessage.Text = "";

                //タイマー起動
                m_IpcRemoteTimer.Enabled = true;
            }

            //タブレットモードの確認
            if (GetTabletModeFromRegistry())
            {
                // Once the registry reports tablet mode, the OS version is read through WMI's
                // Win32_OperatingSystem. The mode selection is shown only when the first two
                // characters of Version are "10" and m_IsTabletMode is set. This query repeats on
                // every tick while the registry reports tablet mode.
                string strOsVersion = "";
                ManagementClass osClass = new ManagementClass("Win32_OperatingSystem");
                ManagementObjectCollection objCol = osClass.GetInstances();
                foreach (ManagementObject obj in objCol)
                {
                    // If several instances are returned, the version of the last one is kept.
                    strOsVersion = obj["Version"].ToString().Substring(0, 2);
                }
                objCol.Dispose();
                osClass.Dispose();

                if ((strOsVersion == "10") && m_IsTabletMode)
                {
                    ModeSelection_VisibleChanged(true);
                }
                else
                {
                    ModeSelection_VisibleChanged(false);
                }
            }
        }

        /// <summary>
        /// ファイルを開く
        /// </summary>
        /// <param name="filename"></param>
        private void FileOpenSpecial(String filename)
        {
            // Opening is skipped when the path is already the current scene, unless the file was
            // dropped, because a drop merges into the scene instead of replacing it.
            if (filename != m_SceneName || m_FileDropMode)
            {
                //ロード
                this.Cursor = Cursors.Wait;
                // The current scene is written to m_SceneTemp before any prompt or load.
                SceneFileSave(m_SceneTemp);
                bool save_confirmation = true;
                // A dropped file skips the save prompt because the current scene stays open.
                // Opening another file asks first, and a false result leaves the scene unchanged
                // apart from the temporary save.
                if (!m_FileDropMode)
                {
                    save_confirmation = SaveConfirmation();
                }
                if (save_confirmation)
                {
                    //ツールバーをホームにする
                    ChangeToolBar(tbMenuHome);

                    //モード解除
                    foreach (_2xObject obj in m_SelectedModels) obj.Selected = false;
                    // The selection is cleared on both paths, including each object's Selected
                    // flag and the selection list.
                    m_SelectedModels.Clear();
                    if (!m_FileDropMode)
                    {
                        // On the replace path, the layer color index is reset to -1 and the
                        // temporary file is deleted before the new scene is loaded.
                        m_LayerColorIndex = -1;
                        File.Delete(m_SceneTemp);
                        //ファイルのオープン処理
                        if (SceneFileOpen(filename, ref m_SceneModels, ref m_Camera, false, false, false))
                        {
                            //フォーマットが間違ってないか
                            m_SceneName = filename;
                        }
                        else//ここに来たらフォーマット不正エラー
                        {
                            // A failed open leaves the name empty, so the title shows only the
                            // application part.
                            m_SceneName = "";
                        }
                        // Any viewing mode other than walk-through switches navigation to figure
                        // mode and shows the Home toolbar.
                        if (m_Camera.ViewingMode != ViewingMode.eViewingWalk)
                        {
                            m_Navigation.IsFigureMode = true;
                            ChangeToolBar(tbMenuHome);
                        }
                        else//ウォークスルー
                        {
                            m_Navigation.IsFigureMode = false;
                            ChangeToolBar(tbMenuWalkthrough);
                        }
                        SetWindowTitle(m_SceneName);

                        //アンドゥ初期化
                        m_UndoManag.Clear();
                        // The undo history restarts with the opened scene as its first entry,
                        // marked as unedited.
                        UndoPushExecute(true);

                        // This runs after the push above, which enabled undo. With NewFile true,
                        // it switches undo and redo off again, so a freshly opened file starts
                        // with nothing to undo.
                        Controls_Initialized(true);
                    }
                    else
                    {
                        // Drop path: the scene list is copied before the merge so that objects
                        // already present can be told apart afterwards.
                        List<_2xObject> oldObjects = new List<_2xObject>(m_SceneModels);

                        if (SceneFileOpen(filename, ref m_SceneModels, ref m_Camera, true, false, false))
                        {
                            // Everything is selected first and the earlier objects are then
                            // deselected. Only objects that were not in the scene before stay
                            // selected, ready to move in eModelingMove mode.
                            foreach (var obj in m_SceneModels)
                            {
                                obj.Selected = true;
                                m_SelectedModels.Add(obj);
                            }
                            foreach (var obj in oldObjects)
                            {
                                obj.Selected = false;
                                m_SelectedModels.Remove(obj);
                            }

                            Controls_Initialized(false);

                            m_Manipulator.Mode = ModelingMode.eModelingMove;

                            // The merge is recorded as an ordinary undoable edit, not as a new
                            // baseline.
                            UndoPushExecute(false);
                        }
                    }
                    RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);

                    string DownloadFilePass;
                    // A scene opened from the models download folder keeps only its file name as
                    // m_SceneName and is not added to the file history or saved settings. Any
                    // other path is recorded in both.
                    DownloadFilePass = Path.Combine(OpenListWindow.GetModelsDownloadFolder(), Path.GetFileName(m_SceneName));
                    if (m_SceneName.ToString() == DownloadFilePass.ToString())
                    {
                        m_SceneName = Path.GetFileName(m_SceneName);
                    }
                    else
                    {
                        //レジストリに記録
                        UpdateFileHistoryAndWorkingFolder(filename);
                        //設定クラスに記録
                        _2xSettings.Instance = m_Settings;
                        //設定情報の保存
                        m_Settings.SaveToXmlFile();
                    }

                    // Drop mode covers one open only.
                    m_FileDropMode = false;
                }
                this.Cursor = null;
                SetCursor("");
            }
        }
        private void SetWindowTitle(string SceneName)
        {
            string sTitle = "";
            // The title is the executable's name plus " for Windows  ", followed, for a named
            // scene, by its file name in 「」. A * is added when the undo manager or a drawing
            // change marks the scene edited, so an edited Room.dat shows as "… for Windows
            // 「Room*」".
            sTitle = Path.GetFileNameWithoutExtension(System.Windows.Forms.Application.ExecutablePath) + " for Windows  ";

            if (SceneName.Length != 0)
            {
                sTitle += "「";
                sTitle += Path.GetFileNameWithoutExtension(SceneName);
                if ((m_UndoManag.Edited) || (m_DrawingEdited))
                {
                    sTitle += "*";
                }
                sTitle += "」";
            }
            // Title is assigned only when it differs, since this runs after every edit.
            if (this.Title != sTitle)
            {
                this.Title = sTitle;
            }
        }
        /// <summary>
        /// Records a snapshot of the scene and selection, refreshes the title and the
        /// folder-contents check, turns undo on and redo off, and with isStart marks the snapshot
        /// as the unedited baseline.
        /// </summary>
        private void UndoPushExecute(bool isStart = false)
        {
            m_UndoManag.Push(m_SceneModels, m_SelectedModels);
            if (isStart)
            {
                m_UndoManag.Edited = false;
            }
            SetWindowTitle(m_SceneName);
            CheckFolderIncludeObject();
            tbButtonUndo.IsEnabled = true;
            MenuEditUndo.IsEnabled = true;
            tbButtonRedo.IsEnabled = false;
            MenuEditRedo.IsEnabled = false;
            // Each call counts one operation, and every eleventh call since the last reset writes
            // the scene to m_SceneTemp. Starting from 0, ten calls raise the count to 10, and the
            // eleventh saves and resets it. DrawingEdited shares this counter, so both kinds of
            // change add up.
            if (m_OperationCount >= 10)
            {
                SceneFileSave(m_SceneTemp);
                m_OperationCount = 0;
            }
            else
            {
                m_OperationCount++;
            }

        }
        /// <summary>
        /// Marks a change that is not recorded as an undo step, such as a folder's visibility, lock
        /// or name. m_DrawingEdited keeps the title's * even when the undo manager reports no edit.
        /// </summary>
        private void DrawingEdited()
        {
            m_DrawingEdited = true;
            SetWindowTitle(m_SceneName);
            CheckFolderIncludeObject();
            if (m_OperationCount >= 10)
            {
                SceneFileSave(m_SceneTemp);
                m_OperationCount = 0;
            }
            else
            {
                m_OperationCount++;
            }
        }

        #region "Layer"
        /// <summary>
        /// Resets the folder list to a single folder with the first layer color, attaches its event
        /// handlers, marks it current and mirrors it into the folder combo box. The auto-play
        /// buttons start disabled.
        /// </summary>
        private void InitializeLayerList()
        {
            //レイヤリストを初期化
            listBoxLayer.Items.Clear();

            LayerListItem layerlist = new LayerListItem();
            layerlist.LayerText = String.Format(caDiy3D.Properties.Resources.mainbtnAddFldrFldrName, "1");

            m_LayerColorIndex = 0;
            layerlist.LayerColor = LAYER_COLOR_LIST[m_LayerColorIndex];

            listBoxLayer.Items.Clear();
            listBoxLayer.Items.Add(layerlist);
            // Each folder item raises its own events, so every item added to the list needs these
            // handlers attached.
            layerlist.CheckedChanged += listItem_CheckedChanged;
            layerlist.LockedChanged += listItem_LockedChanged;
            layerlist.ViewClick += listItem_ViewClick;
            layerlist.NameChanging += listItem_NameChanging;
            layerlist.NameChanged += listItem_NameChanged;
            layerlist.LayerClick += listItem_LayerClick;
            layerlist.LayerDoubleClick += listItem_LayerDoubleClick;
            layerlist.LayerClickUp += listItem_LayerClickUp;

            layerlist.FontWeight = FontWeights.Bold;

            //フォルダ版
            layerlist.FolderColorClick += menuItemFolderColor_Click;

            listBoxLayer.SelectedIndex = 0;
            listBoxLayer.ScrollIntoView(listBoxLayer.SelectedItem);
            listBoxLayer.SelectionChanged += listBoxLayer_SelectionChanged;

            // With a single folder, there is no position above or below to move it to.
            buttonUpLayer.IsEnabled = false;
            buttonDownLayer.IsEnabled = false;
            buttonDeleteLayer.IsEnabled = false;


            ComboBoxItem comboLayer = new ComboBoxItem();
            comboLayer.Content = layerlist.LayerText;
            // The combo item's Tag carries the folder's LayerID next to its displayed name.
            comboLayer.Tag = layerlist.LayerID;
            comboBoxLayer.Items.Clear();
            comboBoxLayer.Items.Add(comboLayer);
            comboBoxLayer.SelectedIndex = 0;

            tbButtonPlayAuto.IsEnabled = false;
            tbButtonWalkthroughPlayAuto.IsEnabled = false;
        }
        #endregion

        #region 物品館
        /// <summary>
        /// Gallery setup consists only of building the cut-list context menu from the standard
        /// manager.
        /// </summary>
        public void InitializeObjectGallary(_2xStandardManager standardManager)
        {
            CreateContextMenuCutList(standardManager);
        }
        #endregion

        void listBoxLayer_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            listBoxLayerSelectionFolderChanged();
        }

        /// <summary>
        /// Brings the folder buttons, record toggle and add/draw controls in line with the current
        /// folder, and clears the selection when that folder is locked or hidden.
        /// </summary>
        private void listBoxLayerSelectionFolderChanged()
        {
            LayerListItem item = (LayerListItem)listBoxLayer.SelectedItem;
            if (item == null) return;

            // Only the current folder is shown in bold.
            foreach (Object obj in listBoxLayer.Items)
            {
                LayerListItem it = obj as LayerListItem;
                if (it != null)
                {
                    if (!it.Equals(item))
                    {
                        it.FontWeight = FontWeights.Normal;
                    }
                    else
                    {
                        it.FontWeight = FontWeights.Bold;
                    }
                }
            }

            //先頭の場合は副読ボタンを無効にする
            if (listBoxLayer.SelectedIndex == 0)
            {
                // With three folders, index 0 disables up and enables down, index 2 does the
                // reverse, and index 1 enables both. A single folder disables both.
                buttonUpLayer.IsEnabled = false;
            }
            else
            {
                buttonUpLayer.IsEnabled = true;
            }

            //末尾の場合は、↓ボタンを無効にする
            if (listBoxLayer.SelectedIndex == (listBoxLayer.Items.Count - 1))
            {
                buttonDownLayer.IsEnabled = false;
            }
            else
            {
                buttonDownLayer.IsEnabled = true;
            }

            //カメラレコーディングスイッチを反映させる
            if (item.buttonViewPlay.IsEnabled)
            {
                // The record toggle mirrors whether the current folder's view-play button is
                // enabled.
                buttonCameraRec.IsChecked = true;

            }
            else
            {
                buttonCameraRec.IsChecked = false;
            }

            // A locked or hidden folder cannot take new objects. Adding is disabled, drawing parts
            // are too unless in limit mode, the gallery toolbar closes and the selection is
            // cleared. Manipulator and snap state are reset only while the material toolbar is not
            // showing.
            if ((item.IsLocked == true) || (item.IsLayerVisible == false))
            {
                //2016.01.07 マテリアルデータのドラッグ・ドロップ追加 Start
                tbButtonObjectAdd.IsEnabled = false;
                menuItemHistory.IsEnabled = false;
                MenuObjectAdd.IsEnabled = false;
                disabledMenuItem(false);
                //2016.01.07 マテリアルデータのドラッグ・ドロップ追加 End
                if (m_LimitMode != true)
                {
                    DrawingPartsEnabled(false);
                }
                if (ToolBarObjectAdd.Visibility == Visibility.Visible)//物品館の表示チェック
                {
                    ChangeToolBar(tbMenuHome);
                }
                foreach (_2xObject obj in m_SceneModels) obj.Selected = false;
                m_SelectedModels.Clear();
                SelectModelsChanged(true);
                if (ToolBarMaterial.IsVisible != true)
                {
                    ManipulatorMode_Return();
                    SetCursor("");
                    m_SnapDimension.Initial();
                }
                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
            }
            else
            {
                tbButtonObjectAdd.IsEnabled = true;
                menuItemHistory.IsEnabled = true;
                MenuObjectAdd.IsEnabled = true;
                disabledMenuItem(true);
                if (m_LimitMode != true)
                {
                    DrawingPartsEnabled(true);
                }
            }
        }

        /// <summary>
        /// Visibility toggle: clears the selection and repaints. Add/draw controls change only when
        /// the toggled folder is the current one, since they follow the current folder.
        /// </summary>
        void listItem_CheckedChanged(object sender, System.EventArgs e)
        {
            foreach (_2xObject obj in m_SceneModels) obj.Selected = false;
            m_SelectedModels.Clear();
            SelectModelsChanged(true);
            //再描画
            glControl1_Paint(sender, null);
            LayerListItem item = sender as LayerListItem;
            // Enable is true only for an unlocked, visible folder, the same rule used by
            // listBoxLayerSelectionFolderChanged.
            bool Enable = ((item.IsLocked == false) && (item.IsLayerVisible));
            if (item == (LayerListItem)listBoxLayer.SelectedItem)
            {

                if ((Enable != true) && (ToolBarMaterial.IsVisible != true))
                {
                    ManipulatorMode_Return();
                    SetCursor("");
                    m_SnapDimension.Initial();
                }
                tbButtonObjectAdd.IsEnabled = Enable;
                menuItemHistory.IsEnabled = Enable;
                MenuObjectAdd.IsEnabled = Enable;
                disabledMenuItem(Enable);
                if (m_LimitMode != true)
                {
                    DrawingPartsEnabled(Enable);
                }
            }

            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
            // Counted as a drawing change rather than an undo step.
            DrawingEdited();
        }
        /// <summary>
        /// Lock toggle: unlike the visibility handler, the controls are updated from the toggled
        /// folder without checking whether it is the current one.
        /// </summary>
        void listItem_LockedChanged(object sender, System.EventArgs e)
        {
            LayerItemSelection(sender);
            foreach (_2xObject obj in m_SceneModels) obj.Selected = false;
            m_SelectedModels.Clear();
            SelectModelsChanged(true);
            LayerListItem item = sender as LayerListItem;
            bool Enable = ((item.IsLocked == false) && (item.IsLayerVisible));
            if (Enable != true)
            {
                if (ToolBarMaterial.IsVisible != true)
                {
                    ManipulatorMode_Return();
                    SetCursor("");
                    m_SnapDimension.Initial();
                }
            }
            tbButtonObjectAdd.IsEnabled = Enable;
            menuItemHistory.IsEnabled = Enable;
            MenuObjectAdd.IsEnabled = Enable;
            disabledMenuItem(Enable);
            if (m_LimitMode != true)
            {
                DrawingPartsEnabled(Enable);
            }

            // The folder combo box is rebuilt and left with no selection.
            ResetComboBoxLayer();
            comboBoxLayer.SelectedIndex = -1;
            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
            DrawingEdited();
        }
        /// <summary>
        /// Validates a folder rename. The new text is trimmed, and an empty name or one equal to
        /// another folder's trimmed name is rejected by setting e.Enabled to false after an error
        /// message.
        /// </summary>
        private void listItem_NameChanging(object sender, EventLayerTextArgs e)
        {
            LayerListItem _item = sender as LayerListItem;
            string _txt = e.Text.Trim();
            if (string.IsNullOrWhiteSpace(_txt) == true)
            {
                string _msg = caDiy3D.Properties.Resources.mainmsgFldrNameEmpty;
                CustomMessageBox.Show(this, _msg, caDiy3D.Properties.Resources.mainmsgTtlFldrCheck, MessageBoxButton.OK, MessageBoxImage.Error);
                e.Enabled = false;
                return;
            }
            foreach (var item in listBoxLayer.Items)
            {
                LayerListItem _lyrItem = item as LayerListItem;
                if ((_lyrItem != null) && (_lyrItem != _item))
                {
                    // The comparison is exact after trimming, so "Room " collides with "Room" but
                    // "room" does not.
                    if (_lyrItem.LayerText.Trim() == _txt)
                    {
                        string _msg = caDiy3D.Properties.Resources.mainmsgFldrNameDuplicate;
                        CustomMessageBox.Show(this, _msg, caDiy3D.Properties.Resources.mainmsgTtlFldrCheck, MessageBoxButton.OK, MessageBoxImage.Error);
                        e.Enabled = false;
                        return;
                    }
                }
            }
            // Renaming to the same trimmed text counts as no change. Otherwise the scene is marked
            // edited and, for a folder that has a camera, its camera information text is updated.
            if (_txt != _item.LayerText.Trim())
            {
                DrawingEdited();

                //カメラ情報表示用文字列を更新
                if (_item.Camera != null)
                {
                    setPrintingCamearaInformation(_item);
                }
            }

        }
        /// <summary>
        /// After a rename, the renamed folder becomes current and the combo box is rebuilt with the
        /// new name.
        /// </summary>
        private void listItem_NameChanged(object sender, System.EventArgs e)
        {
            listBoxLayer.SelectedItem = sender;
            listBoxLayer.ScrollIntoView(listBoxLayer.SelectedItem);

            ResetComboBoxLayer();
        }

        private void buttonCameraRec_Click(object sender, RoutedEventArgs e)
        {
            bool state = (bool)buttonCameraRec.IsChecked;
            Command_CameraRecordingClicked(state);
        }
        /// <summary>
        /// Clicking a folder's view button makes that folder current. When it holds a camera, the
        /// view animates to a copy of that camera and the folder's visible layers and color mode
        /// are applied.
        /// </summary>
        private void listItem_ViewClick(object sender, System.EventArgs e)
        {
            listBoxLayer.SelectedItem = sender;
            listBoxLayer.ScrollIntoView(listBoxLayer.SelectedItem);

            LayerListItem item = sender as LayerListItem;
            if ((item != null) && (item.Camera != null))
            {
                //可視レイヤを、該当フォルダのカメラ属性に設定し、軸移動ウィンドウに反映
                item.ResetVisibleLayer(listBoxLayer);

                //カメラアニメーション
                m_SoundManager.Play(SoundType.SoundTypeJump);
                _2xCamera tempCamera = new _2xCamera(item.Camera);

                //レイヤが持つカメラ情報のレイヤ色モード適用
                SetLayerColorMode(tempCamera.LayerColorMode);
                
                //テーブルメニューのレイヤ優先表示判定
                bool menuRotEnable = ((tempCamera.viewMode == ViewMode.eViewTop) || (tempCamera.viewMode == ViewMode.eViewBottom));
                // Same top/bottom rule as in Controls_Initialized, but taken from the target
                // camera.
                MenuViewRotCCW.IsEnabled = menuRotEnable;
                MenuViewRotCW.IsEnabled = menuRotEnable;

                DrawingOperationModeLimitCheck(ref tempCamera, false);
                CameraAnimation(tempCamera);
                //リストボックスで合った場合は、ナビゲーションを変更しない
                if ((tempCamera.ViewingMode == ViewingMode.eViewingEye) || (m_LimitMode == true))
                {
                    // Eye view, or limit mode with any camera, keeps figure navigation and leaves
                    // the Walkthrough toolbar. Any other mode enters walk-through, clears the
                    // selection and shows the Walkthrough toolbar if it is not already visible.
                    m_Navigation.IsFigureMode = true;
                    if (ToolBarWalkthrough.IsVisible)
                    {
                        ChangeToolBar(tbMenuHome);
                    }
                }
                else//ウォークスルー
                {
                    m_Navigation.IsFigureMode = false;

                    //モード解除
                    foreach (_2xObject obj in m_SceneModels) obj.Selected = false;
                    m_SelectedModels.Clear();

                    if (ToolBarWalkthrough.IsVisible == false)
                    {
                        ChangeToolBar(tbMenuWalkthrough);
                    }
                }
            }
            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
            // The folder controls are synced last, after the current folder and camera have
            // changed.
            listBoxLayerSelectionFolderChanged();
        }

        #region 初期化処理
        /// <summary>
        /// Runs once the window has loaded. It passes the display's DPI scale to the overlay
        /// helpers, makes the splash owned by this window and starts clipboard monitoring.
        /// </summary>
        private void RibbonWindow_Loaded(object sender, RoutedEventArgs e)
        {
            m_DpiScale = _2xUtility.GetDpiScaleFactor(this);
            m_MessageManager.SetDpiScale(m_DpiScale);
            m_StumpMenuObject.SetDpiScale(m_DpiScale);
            m_Balloon.SetDpiScale(m_DpiScale);
            m_CmtInputWindow.SetDpiScale(m_DpiScale);
            m_MakerLink.SetDpiScale(m_DpiScale);

            App _app = Application.Current as App;
            if (_app != null)
            {
                _app.Splash.Owner = this;
            }

            //クリップボード変更の監視を行う
            m_ClipboardWatcher = new ClipboardWatcher(new WindowInteropHelper(this).Handle);
            // The watcher is given this window's handle, which WindowInteropHelper provides once
            // the window has been created.
            m_ClipboardWatcher.DrawClipboard += ClipboardWatcher_DrawClipboard;

            m_Balloon.Owner = this;
        }

        /// <summary>
        /// After the first render, a process whose ID the App holds is ended forcibly, unless that
        /// ID is this process's own.
        /// </summary>
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            App _app = Application.Current as App;
            if (_app == null)
            {
                return;
            }

            if (_app.OldWindowProcessID > 0)
            {
                try
                {
                    // Only ArgumentException from the lookup is caught; exceptions from Kill are
                    // not handled here.
                    Process _process = Process.GetProcessById(_app.OldWindowProcessID);
                    if (_process.Id != Process.GetCurrentProcess().Id)
                    {
                        _process.Kill();   // 起動中のカバーを強制終了
                    }
                }
                catch (ArgumentException)
                {
                    // 起動元プロセスは既に終了している
                }
            }
        }

        /// <summary>
        /// Runs on each clipboard change. Paste is enabled whenever GetPasteDataFormat recognizes
        /// the content, that is, for anything other than e_pdfOther.
        /// </summary>
        private void ClipboardWatcher_DrawClipboard(object sender, EventArgs e)
        {
            bool enableName = false;
            if (GetPasteDataFormat() != PasteDataFormat.e_pdfOther)
            {
                enableName = true;
            }
            this.tbButtonEditPaste.IsEnabled = enableName;
            this.MenuEditContentPaste.IsEnabled = enableName;
        }

        /// <summary>
        /// Three checks run in order: the scene, the standard data and the paint set. The first
        /// that returns false cancels closing, and the later ones are not asked.
        /// </summary>
        private void RibbonWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if ( SaveConfirmation() == false ) {
                e.Cancel = true;
                return;
            }
            if (CheckStandardSaved(false, false) == false)
            {
                e.Cancel = true;
                return;
            }
            if (CheckPaintSetSaved() == false)
            {
                e.Cancel = true;
                return;
            }
        }

        /// <summary>
        /// Final cleanup after the window has closed. Play time, tutorial position and settings are
        /// saved, the updates object is applied and blog HTML files are removed before GL and GDI
        /// resources are freed.
        /// </summary>
        private void RibbonWindow_Closed(object sender, System.EventArgs e)
        {
            //プレヤ時間を保存
            _2xIceLens.Instance.SaveTime();
            if (m_TutorialWindow.IsLoaded)
            {
                TutorialWindow_WindowClosing(m_TutorialWindow, EventArgs.Empty);
            }
            SaveSettingsInfo();
            _2xUpdates.Instance = m_Updates;
            m_Updates.TakesPrecedenceLocalVersion();

            RemoveBlogHtmlFiles();

            // Frees the device context and the textures: four from m_Texture, one from m_Texture2
            // and one per paint texture file. The last loop takes its count from
            // m_ArrayPaintTextureFiles, so m_ArrayPaintTextureID must hold at least that many IDs.
            ReleaseDC(glControl1.Handle, m_ControlDC);
            for (int i = 0; i < 4; i++)
            {
                GL.DeleteTexture(m_Texture[i]);
            }
            GL.DeleteTexture(m_Texture2);
            for (int i = 0; i < m_ArrayPaintTextureFiles.Length; i++)
            {
                GL.DeleteTexture(m_ArrayPaintTextureID[i]);
            }
            m_MainMessageFont.Dispose();

            // ホットキー削除
            if (m_LimitMode)
            {
                // The Print Screen hotkeys are disposed only in limit mode.
                foreach (var p in m_PrtScHotKey)
                {
                    p.Dispose();
                }
            }

            // The temporary scene copy written during editing is removed on exit.
            if (File.Exists(m_SceneTemp))
            {
                File.Delete(m_SceneTemp);
            }

            if (m_IpcServer != null)
            {
                m_IpcServer = null;
            }
            // The clipboard watcher is disposed last, after every other resource.
            m_ClipboardWatcher.Dispose();
        }

        #endregion
    }
}
