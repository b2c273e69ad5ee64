/*
 * Handles the main window's tool menu and toolbar actions. These include opening and closing the
 * cut-list side panel, opening the modal tool dialogs (deflection, printing, product info, export,
 * user account), driving the modeless alignment window through its events, building a compressed
 * Base64 thumbnail, applying a texture choice to the selection, and entering the add-object,
 * dimension and protractor modes. Most handlers follow the same order: close the floating drawer,
 * alignment and pre-cut windows, clear the selection shared in m_SelectedModels, then show the
 * dialog. Afterwards they re-enable the edit buttons and menus and re-render m_Camera's view of
 * m_SceneModels.
 */
using MahApps.Metro.Controls;
using PdfSharp.Pdf.Security;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Windows;
using OpenTK.Graphics.OpenGL;
using System.Windows.Media;
using System.Windows.Media.Animation;
using OpenTK;
using WindowState = System.Windows.WindowState;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Forms = System.Windows.Forms;
using Microsoft.VisualBasic.Devices;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Controls;
using Point = System.Windows.Point;
using System.Xml.Serialization;
using System.Runtime.Remoting.Contexts;
using System.Windows.Annotations;
using System.Windows.Threading;
using System.Windows.Forms.Integration;
using System.Windows.Media.TextFormatting;
using System.Management;
using System.Windows.Automation.Peers;
using System.ServiceModel;
using Microsoft.Web.WebView2.Core;
using System.Media;
using System.Windows.Forms.VisualStyles;
using Button = System.Windows.Controls.Button;
using ToggleButton = System.Windows.Controls.Primitives.ToggleButton;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using Image = System.Drawing.Image;
using System.Drawing.Imaging;

namespace caDiy3D
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindow : MetroWindow
	{
		/// <summary>
		/// カットリスト側パネルのサイズの変更
		/// </summary>
		private void ToolBarCutList_VisibleChange()
		{
			//カットリストを閉じる時
			if (ToolBarCutList.IsVisible == false)
			{
				// The width is remembered only when it is positive. Closing a panel that is
				// already collapsed therefore keeps the last real width, which the opening branch
				// reuses when it sets column 2's width.
				if (MainGrid.ColumnDefinitions[2].Width.Value > 0)
				{
					m_CutListPanelWidth = MainGrid.ColumnDefinitions[2].Width.Value;
				}
				// Both Width and MinWidth go to 0. While MinWidth stays at the cut-list minimum,
				// the grid would keep the column at that size.
				MainGrid.ColumnDefinitions[2].Width = new GridLength(0);
				MainGrid.ColumnDefinitions[2].MinWidth = 0;
				if (gridSplitterCutListPanel != null)
				{
					gridSplitterCutListPanel.Width = 0;
				}
                // The remembered cut-list width is also stored in the settings object, so it
                // outlives this session's field.
                m_Settings.LayoutPanelWidth = m_CutListPanelWidth;
				gridCutListSidePanel.Visibility = Visibility.Hidden;
				gridSplitterCutListPanel.Visibility = Visibility.Hidden;
				_2xUtility.DoEvents();
                //選択状態を解除する
                foreach (_2xObject model in m_SelectedModels)
                {
                    model.Selected = false;
                }
                // Each model's Selected flag is reset before the list is emptied. Clearing only
                // the list would leave the models still flagged as selected.
                m_SelectedModels.Clear();
                SetProperty();  //MainWindow上のプロパティボタンを有効にする

                //カットリストを閉じる場合、ボタンを有効にする
                tbButtonEditMove.IsEnabled = true;
				tbButtonEditFreeRot.IsEnabled = true;
				tbButtonEditSize.IsEnabled = true;
				tbButtonEditCut.IsEnabled = true;
				tbButtonEditRound.IsEnabled = true;
				MenuEditMove.IsEnabled = true;
				MenuEditFreeRot.IsEnabled = true;
				MenuEditSize.IsEnabled = true;
				MenuEditCut.IsEnabled = true;
				MenuEditRound.IsEnabled = true;
				// On closing, the camera's layer-colour mode follows the main toolbar switch. On
				// opening, it follows the cut-list folder-colour toggle, so the mode always
				// matches the panel that is visible.
				m_Camera.LayerColorMode = (bool)buttonLayerColorSwich.IsChecked;

                // The right-hand column 10 is restored: to the saved m_SidePanelWidth with its
                // minimum and a 5-pixel splitter when the expander is open, or to a fixed 48-pixel
                // strip when it is collapsed.
                if (ExpanderSidePanel.IsExpanded == true)
                {
                    //右側パネルのサイズ変更
                    MainGrid.ColumnDefinitions[10].Width = new GridLength(m_SidePanelWidth);
                    MainGrid.ColumnDefinitions[10].MinWidth = const_RIGHT_SIDE_PANEL_MIN_W;
                    if (gridSplitterSidePanel != null)
                    {
                        gridSplitterSidePanel.Width = 5;
                    }
                    gridSplitterSidePanel.Visibility = Visibility.Visible;
                }
                else
                {
                    // Width and MinWidth are both 48, so the collapsed strip cannot be dragged
                    // narrower or wider.
                    MainGrid.ColumnDefinitions[10].Width = new GridLength(48);
                    MainGrid.ColumnDefinitions[10].MinWidth = 48;
                }
                SideDockPanel.Visibility = Visibility.Visible;
			}
			else    //カットリストを開く時
			{
				//右側パネルのサイズ変更
				MainGrid.ColumnDefinitions[10].Width = new GridLength(0);
				// Opening the cut list first collapses column 10 to zero, so the right side panel
				// and the cut-list panel are never shown together.
				MainGrid.ColumnDefinitions[10].MinWidth = 0;
				if (gridSplitterSidePanel != null)
				{
					gridSplitterSidePanel.Width = 0;
				}
				_2xUtility.DoEvents();

				gridCutListSidePanel.Visibility = Visibility.Visible;
				gridSplitterCutListPanel.Visibility = Visibility.Visible;
				// The cut list reopens at the width saved the last time it was closed, but never
				// below const_CUT_SIDE_PANEL_MIN_W.
				MainGrid.ColumnDefinitions[2].Width = new GridLength(m_CutListPanelWidth);
				MainGrid.ColumnDefinitions[2].MinWidth = const_CUT_SIDE_PANEL_MIN_W;
				if (gridSplitterCutListPanel != null)
				{
					gridSplitterCutListPanel.Width = 5;
				}
				_2xUtility.DoEvents();

				// The drag source, the cut-list selection and the scene selection are all cleared,
				// so the match check below starts with nothing selected.
				m_dragsourceUIElement = null;
				m_CutListManager.Select(null);
                foreach (_2xObject model in m_SelectedModels)
                {
                    model.Selected = false;
                }
                m_SelectedModels.Clear();

                //*****************************
                //チェック開始
                //*****************************
                tbButtonCutListPartsRot.IsEnabled = false;
				// During the match check the whole window is disabled and the pre-model timer is
				// paused. This stops input and timer ticks from acting while m_SceneModels is
				// being checked. The busy bar is given a width of 200 here and shrunk back to 0
				// afterwards.
				IsEnabled = false;
				progressBar_Busy.Width = 200;
				m_AddPreModelTimer.Enabled = false;
				_2xUtility.DoEvents();
				this.StatusBarText1.Text = Properties.Resources.MainWindowstsMsgWoodCheck;
				// The offset and zoom are pushed to the manager before MatchCheck runs. The slider
				// value is truncated by the int cast, so for example 1.7 becomes 1.
				m_CutListManager.CutOffset = (float)spinnerCutOffset.Value;
				m_CutListManager.Zoom((int)sliderCutListZoom.Value);
				// The check receives the scene models, the camera's part-name mode and the
				// progress bar to advance.
				m_CutListManager.MatchCheck(m_SceneModels, m_Camera.ScenePartsNameMode, progressBar_Busy);
				progressBar_Busy.Width = 0;
				this.StatusBarText1.Text = "";
				IsEnabled = true;
				m_AddPreModelTimer.Enabled = true;
				//*****************************
				//チェック終了
				//*****************************

				m_CutListManager.LayerColorChange();
				// The folder-colour toggle drives both the cut-list manager and the 3D camera, so
				// the two views colour layers the same way.
				m_CutListManager.LayerColorMode(tbButtonCutListFolderColor.IsChecked.Value);
                m_Camera.LayerColorMode = tbButtonCutListFolderColor.IsChecked.Value;
            }
			// Both branches end with a screen render, so the changed column layout and colour mode
			// are drawn immediately.
			RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
		}
		#region Menu ツール
		/// <summary>
		/// Closes the floating tool windows first, then opens the deflection dialog modally.
		/// </summary>
		private void MenuToolSimpleDeflection_Click(object sender, RoutedEventArgs e)
		{
			CheckAndCloseDrawingPartsWindow();
            if (m_LayoutDialog != null)
            {
                m_LayoutDialog.Close();
                m_LayoutDialog = null;
            }
            if (m_EPreCutServiceWindow != null)
            {
                m_EPreCutServiceWindow.Close();
                m_EPreCutServiceWindow = null;
            }

            _2xObject selectedModel = null;
			// The dialog gets a model only when exactly one is selected. With none or with two or
			// more selected it receives null.
			if (m_SelectedModels.Count == 1)
			{
                selectedModel = m_SelectedModels[0];
            }

			var dlg = new DeflectionWindow(selectedModel);
			dlg.Owner = this;
			dlg.ShowDialog();
        }

        private void PrinterWindow_Click(object sender, RoutedEventArgs e)
        {
            CheckAndCloseDrawingPartsWindow();
            if (m_LayoutDialog != null)
            {
                m_LayoutDialog.Close();
                m_LayoutDialog = null;
            }
            if (m_EPreCutServiceWindow != null)
            {
                m_EPreCutServiceWindow.Close();
                m_EPreCutServiceWindow = null;
            }

            int toolbarselectedIndex = ToolBarSelection.SelectedIndex;
            // Selector indexes 0, 1 and 4 are kept and any other index resets to 0. For example, 3
            // becomes 0 while 4 stays 4.
            if (toolbarselectedIndex > 1 && toolbarselectedIndex != 4)
            {
                ToolBarSelection.SelectedIndex = 0;
            }
            ManipulatorMode_Return();
            SetCursor();
            m_SnapDimension.Initial();
            ButtonCapture.IsChecked = false;
            MenuEditCapture.IsChecked = false;
            ButtonWalkthroughCapture.IsChecked = false;

            //印刷シーンにカメラを移動
            if (m_DicCameraInfoNormalPrinting.ContainsKey(string.Empty)) m_DicCameraInfoNormalPrinting.Remove(string.Empty);
            // Only one entry lives under the empty key. It is removed first because Dictionary.Add
            // throws on a duplicate key, and is then replaced by a new _2xCamera built from the
            // current camera.
            m_DicCameraInfoNormalPrinting.Add(string.Empty, new _2xCamera(m_Camera));

            //フォーカス解除
            foreach (_2xObject model in m_SelectedModels)
            {
                model.Selected = false;
            }
            m_SelectedModels.Clear();
            SetProperty();  //MainWindow上のプロパティボタンを有効にする
            InitMeasurementMode(true, false);

            //印刷
            PrinterWindow dlg = new PrinterWindow
            {
                Owner = this,
                PrintDocument = m_PrintDocument,
                PrintDirection = m_PrintDirection,
                PrintLayout = m_PrintLayout,
                CameraPosition = m_CameraPosition,
                PrintTarget = m_PrintTarget,
                PrintArea = m_PrintArea,
                PrintPaperSize = m_PrintPaperSize,
                SceneName = m_SceneName,
                SceneModels = m_SceneModels,
                PrintSize = m_PrintSize,
                Camera = m_Camera,
                LimitMode = m_LimitMode,
                Settings = m_Settings,
                AddPreModel = m_AddPreModel,
                CaptureWindowVisibled = m_CaptureWindowVisibled,
                GLControl = glControl1,
                DicCameraInfoNormalPrinting = m_DicCameraInfoNormalPrinting,
                MainWindowListBoxLayer = listBoxLayer
            };
            // A true Tag marks an account text that the user entered through
            // ButtonUserAccount_Click. Only then is the label text handed to the printer dialog.
            if ((bool)labelUserAccount.Tag)
            {
                dlg.UserAccount = (string)labelUserAccount.Content;
            }
            // Both initializers run after every property has been assigned and before the dialog
            // is shown, so they see the full print context.
            dlg.PrintFunctionInitialize();
            dlg.PrinterWindowInitialize();
            // In tablet mode the dialog opens maximized and topmost, with the max/restore button
            // hidden.
            if (m_IsTabletMode)
            {
                dlg.Activate();
                dlg.WindowState = WindowState.Maximized;
                dlg.Topmost = true;
                dlg.ShowMaxRestoreButton = false;
            }

            //印刷ダイアログ表示
            dlg.ShowDialog();
            // After the modal dialog closes, only direction, layout, area and camera position are
            // read back. The next print dialog starts from these, while the other settings passed
            // in are not updated from the dialog.
            m_PrintDirection = dlg.PrintDirection;
            m_PrintLayout = dlg.PrintLayout;
            m_PrintArea = dlg.PrintArea;
            m_CameraPosition = dlg.CameraPosition;

            //ボタンを有効にする
            tbButtonEditMove.IsEnabled = true;
            tbButtonEditFreeRot.IsEnabled = true;
            tbButtonEditSize.IsEnabled = true;
            tbButtonEditCut.IsEnabled = true;
            tbButtonEditRound.IsEnabled = true;
            MenuEditMove.IsEnabled = true;
            MenuEditFreeRot.IsEnabled = true;
            MenuEditSize.IsEnabled = true;
            MenuEditCut.IsEnabled = true;
            MenuEditRound.IsEnabled = true;

            //印刷フレームの表示
            if (m_Camera.RealPrintFrameMode)
            {
                // A repaint is needed only when the real print frame is drawn in the scene, so the
                // frame reflects the settings just read back.
                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
            }
        }

        /// <summary>
        /// Closes the floating tool windows, then shows the product information dialog modally,
        /// maximized in tablet mode.
        /// </summary>
        private void MenuToolProductInfo_Click(object sender, RoutedEventArgs e)
        {
            CheckAndCloseDrawingPartsWindow();
            if (m_LayoutDialog != null)
            {
                m_LayoutDialog.Close();
                m_LayoutDialog = null;
            }
            if (m_EPreCutServiceWindow != null)
            {
                m_EPreCutServiceWindow.Close();
                m_EPreCutServiceWindow = null;
            }

            ProductInfoWindow dlg = new ProductInfoWindow();
            dlg.Owner = this;
            if (m_IsTabletMode)
            {
                dlg.Activate();
                dlg.WindowState = WindowState.Maximized;
                dlg.Topmost = true;
                dlg.ShowMaxRestoreButton = false;
            }
            dlg.ShowDialog();
        }
        #endregion Menu ツール
        /// <summary>
        /// CutListのButtonクリック(カットリスト)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonCutList_Click(object sender, RoutedEventArgs e)
		{
            // Switches the ribbon-style toolbar to the cut-list menu.
            ChangeToolBar(this.tbMenuCutList);
        }
		#region Tool Bar Export
		/// <summary>
		/// Follows the same preparation as printing (close floating windows, reset the toolbar
		/// selector and manipulator, clear the selection), but takes no camera snapshot. The export
		/// dialog also receives this window itself.
		/// </summary>
		private void ExportWindow_Click(object sender, RoutedEventArgs e)
		{

            CheckAndCloseDrawingPartsWindow();
            if (m_LayoutDialog != null)
            {
                m_LayoutDialog.Close();
                m_LayoutDialog = null;
            }
            if (m_EPreCutServiceWindow != null)
            {
                m_EPreCutServiceWindow.Close();
                m_EPreCutServiceWindow = null;
            }
            int toolbarselectedIndex = ToolBarSelection.SelectedIndex;
            if (toolbarselectedIndex > 1 && toolbarselectedIndex != 4)
            {
                ToolBarSelection.SelectedIndex = 0;
            }
            ManipulatorMode_Return();
            SetCursor();
            m_SnapDimension.Initial();
            InitMeasurementMode(true, false);
            ButtonCapture.IsChecked = false;
            MenuEditCapture.IsChecked = false;
            ButtonWalkthroughCapture.IsChecked = false;

            //フォーカス解除
            foreach (_2xObject model in m_SelectedModels)
            {
                model.Selected = false;
            }
            m_SelectedModels.Clear();
            SetProperty();  //MainWindow上のプロパティボタンを有効にする

            ExportWindow dlg = new ExportWindow(this)
            {
                Owner = this,
                SceneName = m_SceneName,
                SceneModels = m_SceneModels,
                MeshModelMng = m_MeshModelMng,
                PrintSize = m_PrintSize,
                GLControl = glControl1,
                AddPreModel = m_AddPreModel,
                Settings = m_Settings,
                CaptureWindowVisibled = m_CaptureWindowVisibled,
                Camera = m_Camera
            };
            // Initialization runs after the object initializer has set every property the export
            // uses.
            dlg.ExportInitialize();
            if (m_IsTabletMode)
            {
                dlg.Activate();
                dlg.WindowState = WindowState.Maximized;
                dlg.Topmost = true;
                dlg.ShowMaxRestoreButton = false;
            }

            dlg.ShowDialog();

            //ボタンを有効にする
            tbButtonEditMove.IsEnabled = true;
			tbButtonEditFreeRot.IsEnabled = true;
			tbButtonEditSize.IsEnabled = true;
			tbButtonEditCut.IsEnabled = true;
			tbButtonEditRound.IsEnabled = true;
			MenuEditMove.IsEnabled = true;
			MenuEditFreeRot.IsEnabled = true;
			MenuEditSize.IsEnabled = true;
			MenuEditCut.IsEnabled = true;
			MenuEditRound.IsEnabled = true;
		}
        #endregion Tool Bar Export

        /// <summary>
        /// When the material-replace panel is visible and a copy of the scene models exists, the
        /// pending replacement is cancelled before returning to the Home toolbar.
        /// </summary>
        private void tbButtonReturnHome_Click(object sender, RoutedEventArgs e)
        {
            if(spanelReplaxeButton.Visibility == Visibility.Visible && m_CopySceneModels.Count > 0)
            {
                materialReplaceCanceled();
            }
            ChangeToolBar(tbMenuHome);
		}

        #region 計測と寸法線と指定アライン

        /// <summary>
        /// 整列ButtonがCheckedになった時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToggleButtonLayout_Checked(object sender, RoutedEventArgs e)
		{
            // An active distance measurement is ended and switched to manual move before the
            // alignment window opens.
            if (m_Manipulator.Mode == ModelingMode.eModelingMeasureDist)
            {
                DistanceMeasureModetoMoveMode(true);  //手動操作に切り替えて、距離計測は終了
            }

			// Only one alignment window exists at a time. Checking the toggle again while it is
			// open does nothing.
			if (m_LayoutDialog == null)
			{
				m_LayoutDialog = new LayoutObjectWindow(m_Camera);
				m_LayoutDialog.Owner = this;
                // The window reports closing, button clicks and undo requests back to the handlers
                // below.
                m_LayoutDialog.LayoutObjectWindow_Closed += LayoutObjectWindow_Closed;
                m_LayoutDialog.LayoutObjectWindow_Clicked += LayoutObjectWindow_ButtonClicked;
                m_LayoutDialog.LayoutObjectWindow_Undo += m_LayoutDialog_LayoutObjectWindow_Undo;

                //選択状態を確認する
                int nSelectedObj = CountSlectedModelsNum();
                // The window is told how many models are selected, so its buttons start in a state
                // that matches the selection.
                m_LayoutDialog.ModelSelectionChange(nSelectedObj);
                // Camera rotation is forwarded to the alignment window through
                // MainWindow_CameraThetaChanged.
                m_Camera.CameraThetaChanged += MainWindow_CameraThetaChanged;

                // The saved position is passed by reference to CheckUtilityWindowsPosition, which
                // may adjust it. The possibly adjusted point is written back to the settings
                // before the window is placed there.
                System.Drawing.Point layoutWndPoint = Properties.Settings.Default.LayoutToolPos;
                CheckUtilityWindowsPosition(ref layoutWndPoint);
                Properties.Settings.Default.LayoutToolPos = layoutWndPoint;
                m_LayoutDialog.Left = layoutWndPoint.X;
                m_LayoutDialog.Top = layoutWndPoint.Y;
                m_LayoutDialog.Show();
            }
		}
        private void MainWindow_CameraThetaChanged(object sender, EventArgs e)
        {
            // The null check lets this handler run harmlessly when no alignment window exists.
            if (m_LayoutDialog != null)
            {
                m_LayoutDialog.CameraThetaChanged(m_Camera);
            }
        }

        private void m_LayoutDialog_LayoutObjectWindow_Undo(object sender, EventArgs e)
        {
            Command_EditUndo();
        }

        private void LayoutObjectWindow_ButtonClicked(object sender, EventArgs e)
        {
            if (sender is Button button)
            {
                m_SoundManager.Play(SoundType.SoundTypeWind);
                // The clicked button's Tag selects the action. Tags 0–3 work on the front/back
                // axis, 4–7 on right/left and 8–11 on lower/upper, each as end, center, pitch,
                // end. Convert.ToInt32 turns a null Tag into 0. Any other value does nothing, yet
                // the sound still plays and an undo step is still pushed.
                switch (Convert.ToInt32(button.Tag))
                {
                    case 0:
                        SelectModelsArrangesFront();
                        break;
                    case 1:
                        SelectModelsArrangesCenterFB();
                        break;
                    case 2:
                        SelectModelsArrangesPitchFB();
                        break;
                    case 3:
                        SelectModelsArrangesBack();
                        break;
                    case 4:
                        SelectModelsArrangesRight();
                        break;
                    case 5:
                        SelectModelsArrangesCenterLR();
                        break;
                    case 6:
                        SelectModelsArrangesPitchLR();
                        break;
                    case 7:
                        SelectModelsArrangesLeft();
                        break;
                    case 8:
                        SelectModelsArrangesLower();
                        break;
                    case 9:
                        SelectModelsArrangesCenterUL();
                        break;
                    case 10:
                        SelectModelsArrangesPitchUL();
                        break;
                    case 11:
                        SelectModelsArrangesUpper();
                        break;
                    default:
                        break;
                }

                //計測モードの場合、距離無表示にする
                if (m_Manipulator.Mode == ModelingMode.eModelingNone || m_Manipulator.Mode == ModelingMode.eModelingMeasureDist)
                {
                    // In no-operation or distance-measure mode, the measurement display is reset
                    // after the models move.
                    InitMeasurementMode(true, false);
                }
                UndoPushExecute();
            }
        }

        /// <summary>
        /// The window position is saved (truncated to whole pixels) both to the application
        /// settings and to m_Settings.
        /// </summary>
        private void LayoutObjectWindow_Closed(object sender, EventArgs e)
        {
            if (sender is LayoutObjectWindow layoutWindow)
            {
                Properties.Settings.Default.LayoutToolPos = new System.Drawing.Point((int)layoutWindow.Left, (int)layoutWindow.Top);
                m_Settings.LayoutToolWndPos = Properties.Settings.Default.LayoutToolPos;
            }
            // Unchecking the toggle raises its Unchecked event, so closing the window itself also
            // runs ToggleButtonLayout_Unchecked, which sets m_LayoutDialog to null.
            ToggleButtonLayout.IsChecked = false;
        }

		/// <summary>
		/// 整列ButtonがUncheckedになった時の処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ToggleButtonLayout_Unchecked(object sender, RoutedEventArgs e)
		{
			// After Close the field is nulled, so the next Checked event builds a fresh window.
			if (m_LayoutDialog != null)
			{
				m_LayoutDialog.Close();
				m_LayoutDialog = null;
			}
		}
		#endregion

		#region ダミー
		private void ToolBarWarkthrough_Click(object sender, RoutedEventArgs e)
		{
			// The camera is passed by ref, so the mode change may replace the m_Camera instance.
			DrawingOperationModeChange(DrawingOperationMode.WalkthroughMode, ref m_Camera);

		}

		#endregion

		#region 写真貼付け
		private void radioButtonPicture_Checked(object sender, RoutedEventArgs e)
		{
			RadioButton rb = sender as RadioButton;
			if (rb != null)
			{
				// Only the button named radioButtonPictureImage selects tab 0. Any other radio
				// button routed here selects tab 1.
				if( rb.Name=="radioButtonPictureImage" )
				{
					tabPictureMode.SelectedIndex = 0;
				}
				else
				{
					tabPictureMode.SelectedIndex = 1;
				}
			}
		}
		#endregion

		#region 設定
		private void rbPartsProperty_Clicked(object sender, RoutedEventArgs e)
		{
			var button = sender as Button;
			if (button != null)
			{
				// Each tab can be reached from a toolbar button and from its drawer counterpart.
				// The three checks are independent, so an unmatched button changes nothing.
				if (button == rbLineStyle || button == rbLineStyleOnDrawer)
				{
					tabItemLineStyle.IsSelected = true;
				}

				if (button == rbScrewStyle || button == rbScrewStyleOnDrawer)
				{
					tabItemScrewStyle.IsSelected = true;
				}
				if (button == rbPictureStyle || button == rbPictureStyleOnDrawer)
				{
					tabItemPictureStyle.IsSelected = true;
				}
			}
		}
		#endregion

		#region ユーザー情報
		private void ButtonUserAccount_Click(object sender, RoutedEventArgs e)
		{
            //ユーザー情報ウィンドウ表示
            UserExtentionWindow dlg = new UserExtentionWindow();
            dlg.Owner = this;
            string nowInfomation = string.Empty;
            if((bool)labelUserAccount.Tag)
            {
                // The label stores underscores doubled, because a WPF Label treats a single
                // underscore as an access-key marker. For example, content "a__b" is shown to the
                // user as "a_b", and the dialog gets "a_b" to edit.
                dlg.Infomation = ((string)labelUserAccount.Content).Replace("__", "_");
                nowInfomation = (string)labelUserAccount.Content;
            }

            if (dlg.ShowDialog() == true)
            {
                // A non-empty entry becomes the custom account (Tag true). An empty entry reverts
                // to _2xIceLens's user name (Tag false). In both cases underscores are doubled
                // again for display.
                if( dlg.Infomation.Count() > 0 )
                {
                    string newInfomation = dlg.Infomation.Replace("_", "__");
                    labelUserAccount.Content = newInfomation;
                    labelUserAccount.Tag = true;

                    // The drawing is marked edited only when the stored text really changes.
                    // Re-saving the same name leaves it untouched.
                    if (nowInfomation != newInfomation)
                    {
                        DrawingEdited();
                    }
                }
                else
                {
                    string account = _2xIceLens.Instance.UserName.Replace("_", "__");
                    labelUserAccount.Content = account;
                    labelUserAccount.Tag = false;

                    // nowInfomation stays empty when no custom account existed, so reverting from
                    // the default name does not mark the drawing edited.
                    if (nowInfomation != string.Empty)
                    {
                        DrawingEdited();
                    }
                }
            }
        }
		#endregion

		#region サムネイル
		/// <summary>
		/// サムネイル作成
		/// </summary>
		private void CreateThumbnail()
		{
			// Renders a 512×512 ARGB image off screen through a printer window that is never
			// shown. The image is saved as a BMP file, read back as raw bytes, Deflate-compressed
			// in memory and stored as Base64 in m_ThumbnailBase64.
			Bitmap bmp = new Bitmap(512, 512, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			//オフスクリーンで描画する
			PrinterWindow printerWindow = new PrinterWindow()
			{
				PrintDocument = m_PrintDocument,
				SceneModels = m_SceneModels,
				Settings = m_Settings,
				GLControl = glControl1,
				Camera = m_Camera,
				MainWindowListBoxLayer = listBoxLayer
			};

			printerWindow.PrintFunctionInitialize();
			printerWindow.CreateOffScreenRender(ref bmp, m_Camera);

			// The process ID is added to the temporary file name, so for process 1234 the file is
			// "<base name>_1234.bmp". This keeps separate running instances from writing to the
			// same file.
			string tmpfile1 = Path.GetFileNameWithoutExtension(THUMBNAIL_TMP_FILE) + "_" + Process.GetCurrentProcess().Id.ToString() + ".bmp";
			string tmpfile2 = Path.Combine(_2xUtility.TempPath, tmpfile1);
			bmp.Save(tmpfile2, ImageFormat.Bmp);

			//ビットマップをバイナリ配列に読み込み
			FileStream fs = new FileStream(tmpfile2, FileMode.Open, FileAccess.Read);
			byte[] bmpBuf = new byte[fs.Length];
			// The whole file is read with one Read call into a buffer sized to the file length.
			fs.Read(bmpBuf, 0, (int)fs.Length);
			fs.Close();

			//圧縮
			MemoryStream zipMemory = new MemoryStream();

			// leaveOpen is true, so closing the DeflateStream flushes the final compressed block
			// without closing zipMemory. ToArray must follow that Close, or the output would be
			// incomplete.
			DeflateStream zipStream = new DeflateStream(zipMemory,
				System.IO.Compression.CompressionMode.Compress, true);

			zipStream.Write(bmpBuf, 0, bmpBuf.Length);
			zipStream.Close();

			byte[] buf2 = zipMemory.ToArray();

			zipMemory.Close();

			//BASE64で文字列化
			m_ThumbnailBase64 = Convert.ToBase64String(buf2);
		}
		#endregion


        private void cmbMainTexture_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            bool bChanged = false;

            int comboBoxIndex = cmbMainTexture.SelectedIndex;
            // SelectedIndex is -1 when nothing is chosen in the combo box, so nothing is applied.
            if (comboBoxIndex < 0) return;

            if (m_SelectedModels == null) return;
            if (m_SelectedModels.Count == 0) return;

            //選択移行をチェック
            foreach (_2xObject model in m_SelectedModels)
            {
                // テクスチャ設定対象のModelType以外は、テクスチャ設定を行わない
                if (model.ModelType > ModelType.eModelTypePlyWood) continue;

                // A model is updated when either ID differs from the choice. If its two IDs were
                // equal, both move together. For example, 2/2 with choice 5 becomes 5/5. If they
                // differed, only ObjectTextureID changes, so 3/2 becomes 3/5.
                if (model.TextureID != comboBoxIndex || model.ObjectTextureID != comboBoxIndex)
                {
                    if (model.TextureID == model.ObjectTextureID)
                    {
                        model.ObjectTextureID = comboBoxIndex;
                        model.TextureID = comboBoxIndex;
                    }
                    else
                    {
                        model.ObjectTextureID = comboBoxIndex;
                    }

                    bChanged = true;
                }
            }

            // An undo step is pushed only when at least one model changed, but the scene is
            // redrawn in every case.
            if (bChanged)
            {
                UndoPushExecute();
            }

            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
        }

        /// <summary>
        /// テクスチャの種類のインデックスを取得する
        /// </summary>
        /// <returns></returns>
        private int GetTextureComboIndex()
        {
            // This returns -1 for mixed textures, for an empty selection, or when any model without
            // a texture (cylinder and later types) is selected. Otherwise it returns the one shared ObjectTextureID.
            int selectTextureIndex = -1;
            foreach (_2xObject model in m_SelectedModels)
            {
                // テクスチャ設定対象のModelTypeのみ、テクスチャ取得を行う
                if (model.ModelType <= ModelType.eModelTypePlyWood)
                {
                    if (selectTextureIndex == -1)
                    {
                        selectTextureIndex = model.ObjectTextureID;
                    }
                    else
                    {
                        if (selectTextureIndex != model.ObjectTextureID)
                        {
                            return -1;
                        }
                    }
                }
                else if (model.ModelType >= ModelType.eModelTypeCylinder && model.ModelType <= ModelType.eModelTypeDrawFreeCurve)
                {   //丸棒以降のタイプは、テクスチャ取得を行わない
                    return -1;
                }
            }
            // Types above eModelTypePlyWood that lie outside the Cylinder–DrawFreeCurve range are
            // passed over without affecting the result.
            return selectTextureIndex;
        }

        /// <summary>
        /// 直交トップビュー配置シーンに切り替えて、基本オブジェクト追加モード
        /// </summary>
        private void Command_AddObject()
        {
            // Nothing happens when the target layer for new objects is locked.
            if (!CheckObjectAddLayerLocked())
            {
                return;
            }

            //フローティングされているドローワーを閉じる
            CheckAndCloseDrawingPartsWindow();

            //カメラ動作
            m_CameraBackup = m_Camera;
            _2xCamera camera = new _2xCamera(m_Camera);
            var center = m_Camera.vCenter;
            center.Y = 0.1f;
            if (camera.viewMode == ViewMode.eViewPerspective)
                camera.phai = 10f;
            camera.vCenter = center;
            camera.Position();
            CameraAnimation(camera);

            //選択解除
            foreach (_2xObject model in m_SceneModels)
            {
                // Selected and hot flags are cleared on every scene model, not only the selected
                // ones, and the hot-model tracking is reset with them.
                model.Selected = false;
                model.Hot = false;
            }
            m_nHotModelGroupMember = 0;
            m_HotModel = null;
            m_SelectedModels.Clear();
            SelectModelsChanged(true);

            //描画（カーソルも"none"にする）
            SetCursor();
            m_SnapDimension.Initial();
            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);

            //標準オブジェクトを追加するためのパネルを展開
            spanelStandardAddButton.Visibility = Visibility.Visible;   //星型　円柱　四角柱など表示
            // The add panel shows the standard shapes and hides the replacement shapes, which are
            // used only when replacing material.
            spanelReplaxeButton.Visibility = Visibility.Hidden;  //点　マルなどの表示　置き換えのときだけ表示
            stackPanelStandardShape.Visibility = Visibility.Visible;

            ToolBarObjectAdd.Visibility = Visibility.Visible;
            ToolBarHome.Visibility = Visibility.Collapsed;
            ToolBarView.Visibility = Visibility.Collapsed;
            ToolBarMaterial.Visibility = Visibility.Collapsed;


            //標準オブジェクトツールバーの表示に変更
            for (int i = 0; i < ToolBarSelection.Items.Count; i++)
            {
                try
                {
                    // The selector item is found by comparing its content with the localized menu
                    // title. The try/catch skips items that are not ComboBoxItems or whose content
                    // is not a string, and the first match is used.
                    ComboBoxItem cbi = (ComboBoxItem)ToolBarSelection.Items[i];
                    if (cbi != null)
                    {
                        if ((string)cbi.Content == Properties.Resources.MainWindow_tbMenuObjectAdd)
                        {
                            ToolBarSelection.SelectedIndex = i;
                            break;
                        }
                    }
                }
                catch
                {
                }
            }
            // The Edit, Operation and Object menus stay disabled while the add-object toolbar is
            // active.
            MenuEdit.IsEnabled = false;
            MenuOperation.IsEnabled = false;
            MenuObject.IsEnabled = false;

            // 編集ツールが開いてるなら締める
            if (m_LayoutDialog != null)
            {
                m_LayoutDialog.Close();
                m_LayoutDialog = null;
            }
            if (m_EPreCutServiceWindow != null)
            {
                m_EPreCutServiceWindow.Close();
                m_EPreCutServiceWindow = null;
            }

            // キャプチャを消す
            ButtonCapture.IsChecked = false;
            MenuEditCapture.IsChecked = false;
            ButtonWalkthroughCapture.IsChecked = false;

            // スタンダード編集モード展開
            groupStandardEdit.Visibility = Visibility.Visible;
            separatorStandardHome.Visibility = Visibility.Visible;
            if(HasAddableMaterial() == false)
            {
                // 番兵が必要な EventArgs を用いない関係上、先にセットしておく必要がある
                ToggleButtonStandardEditMode.IsChecked = true;
            }
            // A plain object and a new RoutedEventArgs stand in for the sender and event of the
            // real click, so the handler runs the standard-edit setup directly.
            ToggleButtonStandardEditMode_Click(new object(), new RoutedEventArgs());
            
            SetStandardMenuItem();
        }
        /// <summary>
        /// 寸法線の追加
        /// </summary>
        private void Command_AddDimension()
        {
            if (!CheckObjectAddLayerLocked())
            {
                return;
            }

            // Sets the dimension cursor and resets snapping before the manipulator switches into
            // dimension-placing mode.
            SetCursor("dim_s");
            m_SnapDimension.Initial();
            m_Manipulator.Mode = ModelingMode.eModelingDimension;    //寸法線追加用の操作に入る

            //選択の解除
            foreach (_2xObject model in m_SceneModels)
            {
                model.Selected = false;
            }
            // The selection is cleared in both the model flags and the list, then
            // SelectModelsChanged updates the UI.
            m_SelectedModels.Clear();
            SelectModelsChanged(true);

            //寸法線追加用の操作に入るため、再描画する
            m_ScreenText = Properties.Resources.mainWSmsgStDimLine;
            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);

            //ドローワモード
            m_drawingPartsMode = m_Manipulator.Mode;
            activatedDrawer();
            if (m_DrawingPartsDialog != null)
            {
                MainWindow_DrawingPartsAddModeChanged(this, m_drawingPartsMode);
            }
        }
        /// <summary>
        /// 寸法円の追加
        /// </summary>
        private void Command_AddProtractor()
        {
            if (!CheckObjectAddLayerLocked())
            {
                return;
            }

            // Follows the same steps as Command_AddDimension, but with the protractor cursor, the
            // protractor mode and its own prompt.
            SetCursor("prot");
            m_SnapDimension.Initial();
            m_Manipulator.Mode = ModelingMode.eModelingProtractor;   //寸法円追加用の操作に入る

            //選択の解除
            foreach (_2xObject model in m_SceneModels)
            {
                model.Selected = false;
            }
            m_SelectedModels.Clear();
            SelectModelsChanged(true);

            //寸法円追加用の操作に入るため、再描画する
            m_ScreenText = Properties.Resources.mainWSmsgProtratSel;
            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);

            //ドローワモード
            m_drawingPartsMode = m_Manipulator.Mode;
            activatedDrawer();
            if (m_DrawingPartsDialog != null)
            {
                MainWindow_DrawingPartsAddModeChanged(this, m_drawingPartsMode);
            }
        }
    }
}
