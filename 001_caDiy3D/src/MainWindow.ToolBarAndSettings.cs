/*
 * Switches the main window's toolbars, runs the settings dialog, and holds a few helpers for
 * backup copies, status bar blinking and the numeric readout of the active manipulator.
 * ChangeToolBar shows the toolbar for the chosen menu item and resets state held by the
 * manipulator, the material panel and the pre-cut window. It then syncs ToolBarSelection by its
 * localized label and picks draw or walkthrough operation. ToolBar_IsVisibleChanged follows each
 * visibility change and resizes grid columns 4 and 10. MenuToolSettings_Click opens
 * SettingsWindow, whose change events edit the shared m_Settings for live preview, then writes
 * back the accepted or original values and saves them.
 */
#define RENDERTOTEXTURE
#define unuse_helper
#define unuse_dimension
#define use_qb3d
#define CAD_ROOM_0325
#define Action_20210810
#define DATABASE
#define BillBoard_Test
#define NewMaterial
#define READ_CATALOG
#define USE_DEBUG_DOOR
#define use_WI6598
#define Japanese_view
#define DRAW_BEFORE_MEM_CHECK
using caDiy3D.Properties;
using System;
using System.Linq;
using System.Windows;
using System.Data;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Threading;
using OpenTK;
using System.IO;
using System.Diagnostics.Tracing;
using Microsoft.Win32;
using System.Windows.Resources;
using Microsoft.VisualBasic.FileIO;
using OpenTK.Graphics.OpenGL;
using System.Timers;
using OpenTK.Input;
using ToolTip = System.Windows.Controls.ToolTip;
using System.Security.Policy;
using EW = caDiy3D.Properties.Resources;

namespace caDiy3D
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : MahApps.Metro.Controls.MetroWindow
    {
        #region メンバ関数

        /// <summary>
        /// ファイル名末尾に"prefex"を付けたファイルへコピーし、そのファイル名を返す
        /// </summary>
        private string SaveAndGetBackFileName(string filename, string prefex = "_old")
        {
            // Splits the path so the prefix goes before the extension, e.g. "dir/plan.xml" with
            // the default prefix becomes "dir/plan_old.xml".
            string dir = System.IO.Path.GetDirectoryName(filename);
            string name = System.IO.Path.GetFileNameWithoutExtension(filename);
            string ext = System.IO.Path.GetExtension(filename);
            string saveName = System.IO.Path.Combine(dir, name + prefex + ext);

            try
            {
                // An existing read-only backup would make the overwriting copy throw, so its flag
                // is cleared for the copy and set again afterwards.
                if (System.IO.File.Exists(saveName))
                {
                    System.IO.FileInfo fi = new System.IO.FileInfo(saveName);
                    if (fi.IsReadOnly)
                    {
                        fi.IsReadOnly = false;
                        System.IO.File.Copy(filename, saveName, true);
                        fi.IsReadOnly = true;
                    }
                    else
                    {
                        System.IO.File.Copy(filename, saveName, true);
                    }
                }
                else
                {
                    // No backup exists yet, so the copy creates it; the overwrite flag only
                    // matters in the branches above.
                    System.IO.File.Copy(filename, saveName, true);
                }
            }
            catch
            { // 既存ファイルにコピーできなかった
            }
            // Any failure in the copies is swallowed, so the backup name is returned whether or
            // not the copy succeeded; callers cannot tell from the result alone.
            return saveName;
        }

        /// <summary>
        /// サイズや角度の単位寸法を取得する
        /// </summary>
        private float Get_SelectedSize()
        {
            // Stays 0 when the mode or operation matches none of the cases below, so an unhandled
            // operation reads as zero.
            float st_Size = 0.0f;

            // Every branch below reads only the first selected model, so an empty or null
            // selection must return before any indexing.
            if (m_SelectedModels == null || m_SelectedModels.Count == 0)
            {
                return 0.0f;
            }

            if (m_Manipulator.Mode == ModelingMode.eModelingNon)
            {
                return 0.0f;
            }

            if (m_Manipulator.Mode == ModelingMode.eModelingRotFree)
                return 0.0f;

            if (m_Manipulator.Mode == ModelingMode.eModelingSize)
            {
                // Operations come in pairs that share one axis: 1 and 2 read X, 3 and 4 read Z, 5
                // and 6 read Y. Any other operation leaves the result at 0.
                switch (m_Manipulator.Operation)
                {
                    case 1:
                    case 2:
                        if (m_SelectedModels[0].ModelType != ModelType.eModelTypeDimension)
                        {
                            st_Size = m_SelectedModels[0].Size.X;
                        }
                        else
                        {
                            // Dimension models report half their X size, e.g. a Size.X of 600 is
                            // shown as 300.
                            st_Size = m_SelectedModels[0].Size.X / 2;
                        }
                        break;

                    case 3:
                    case 4:
                        st_Size = m_SelectedModels[0].Size.Z;
                        break;

                    case 5:
                    case 6:
                        st_Size = m_SelectedModels[0].Size.Y;
                        break;
                }
            }

            if (m_Manipulator.Mode == ModelingMode.eModelingCut)
            {
                //木端加工の角度をセットする
                if (m_CuttingMode == CuttingMode.eCutFront)
                {
                    if (m_Manipulator.Operation == 1)
                    {
                        st_Size = m_SelectedModels[0].GetCutAngle(0, CutType.eCutPlusY);
                    }
                    if (m_Manipulator.Operation == 2)
                    {
                        st_Size = m_SelectedModels[0].GetCutAngle(0, CutType.eCutPlusY);
                    }

                    if (m_Manipulator.Operation == 3)
                    {
                        st_Size = m_SelectedModels[0].GetCutAngle(0, CutType.eCutPlusXZ);
                    }
                    if (m_Manipulator.Operation == 4)
                    {
                        st_Size = m_SelectedModels[0].GetCutAngle(0, CutType.eCutPlusXZ);
                    }
                }
                else if (m_CuttingMode == CuttingMode.eCutBack)
                {
                    if (m_Manipulator.Operation == 1)
                    {
                        st_Size = m_SelectedModels[0].GetCutAngle(0, CutType.eCutMinusY);
                    }
                    if (m_Manipulator.Operation == 2)
                    {
                        st_Size = m_SelectedModels[0].GetCutAngle(0, CutType.eCutMinusY);
                    }

                    if (m_Manipulator.Operation == 3)
                    {
                        st_Size = m_SelectedModels[0].GetCutAngle(0, CutType.eCutMinusXZ);
                    }
                    if (m_Manipulator.Operation == 4)
                    {
                        st_Size = m_SelectedModels[0].GetCutAngle(0, CutType.eCutMinusXZ);
                    }

                }
                else if (m_CuttingMode == CuttingMode.eCutLeft)
                {
                    if (m_Manipulator.Operation == 1)
                    {
                        st_Size = m_SelectedModels[0].GetCutAngle(1, CutType.eCutPlusY);
                    }
                    if (m_Manipulator.Operation == 2)
                    {
                        st_Size = m_SelectedModels[0].GetCutAngle(1, CutType.eCutPlusY);
                    }

                    if (m_Manipulator.Operation == 3)
                    {
                        st_Size = m_SelectedModels[0].GetCutAngle(1, CutType.eCutPlusXZ);
                    }
                    if (m_Manipulator.Operation == 4)
                    {
                        st_Size = m_SelectedModels[0].GetCutAngle(1, CutType.eCutPlusXZ);
                    }
                }
                else
                {
                    if (m_Manipulator.Operation == 1)
                    {
                        st_Size = m_SelectedModels[0].GetCutAngle(1, CutType.eCutMinusY);
                    }
                    if (m_Manipulator.Operation == 2)
                    {
                        st_Size = m_SelectedModels[0].GetCutAngle(1, CutType.eCutMinusY);
                    }

                    if (m_Manipulator.Operation == 3)
                    {
                        st_Size = m_SelectedModels[0].GetCutAngle(1, CutType.eCutMinusXZ);
                    }
                    if (m_Manipulator.Operation == 4)
                    {
                        st_Size = m_SelectedModels[0].GetCutAngle(1, CutType.eCutMinusXZ);
                    }
                }

                // The stored angle may be negative depending on the cut side; only its magnitude
                // is shown.
                if (st_Size < 0)
                {
                    st_Size = st_Size * (-1);
                }

                // The angle comes back scaled by 1000, e.g. a stored -45000 becomes 45000 and then
                // 45.
                st_Size = st_Size / 1000;
            }

            // Operations 1 to 4 pick RoundSizes[0] to [3] in order; RoundSizes must hold at least
            // four entries when those operations are active.
            if (m_Manipulator.Mode == ModelingMode.eModelingRound)
            {
                if (m_Manipulator.Operation == 1)
                {
                    st_Size = m_SelectedModels[0].RoundSizes[0];
                }
                if (m_Manipulator.Operation == 2)
                {
                    st_Size = m_SelectedModels[0].RoundSizes[1];
                }
                if (m_Manipulator.Operation == 3)
                {
                    st_Size = m_SelectedModels[0].RoundSizes[2];
                }
                if (m_Manipulator.Operation == 4)
                {
                    st_Size = m_SelectedModels[0].RoundSizes[3];
                }
            }
            return st_Size;
        }

        private void StatusBarTextEffect()
        {
            // Recolors the status text before blinking it; the color is not reset here.
            StatusBarText1.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(255-8, 255-1, 255-209));
            // Fades opacity from 1 to 0 in 0.3 seconds. With AutoReverse and two repeats this
            // gives two fade-out-and-back cycles, about 1.2 seconds in all.
            DoubleAnimation d_a = new DoubleAnimation();
            d_a.From = 1.0;
            d_a.To = 0.0;
            d_a.Duration = new Duration(TimeSpan.FromSeconds(0.3));
            Storyboard.SetTargetProperty(d_a, new PropertyPath("Opacity"));
            Storyboard.SetTarget(d_a, StatusBarText1);
            // m_animation is a shared storyboard, and each call adds another child animation to it
            // before starting it. HoldEnd keeps the last value, which is back at 1 because of
            // AutoReverse.
            m_animation.FillBehavior = FillBehavior.HoldEnd;
            m_animation.AutoReverse = true;
            m_animation.RepeatBehavior = new RepeatBehavior(2);
            // Storyboard.SetTarget points the child at StatusBarText1 directly, so no name scope
            // lookup is needed.
            m_animation.Children.Add(d_a);
            m_animation.Begin();
        }

        /// <summary>
        /// Copies the two notification choices from m_Settings into the update checker and into the
        /// persisted application settings, then saves them. Each flag pair takes opposite values:
        /// when a notification option is on, the update checker's "not notify" flag is false while
        /// the stored setting is true.
        /// </summary>
        private void CheckNotificationChecked()
        {
            // Lazily takes the shared update instance the first time this runs.
            if (m_Updates == null)
                m_Updates = _2xUpdates.Instance;

            if (m_Settings.IsWhatisNewNotification == true)
            {
                m_Updates.SetNotNotify_BlogArticlesID = false;
                Properties.Settings.Default.Not_NotifyWhatisNew = true;
            }
            else
            {
                m_Updates.SetNotNotify_BlogArticlesID = true;
                Properties.Settings.Default.Not_NotifyWhatisNew = false;
            }

            if (m_Settings.IsVersionNotification == true)
            {
                m_Updates.SetNotNotify = false;
                Properties.Settings.Default.Not_NotifyVersion = true;
            }
            else
            {
                m_Updates.SetNotNotify = true;
                Properties.Settings.Default.Not_NotifyVersion = false;
            }


            // Writes the possibly just-fetched instance back so other users of _2xUpdates.Instance
            // see the same flags.
            _2xUpdates.Instance = m_Updates;

            Properties.Settings.Default.Save();
        }

        //文字の表示タイプ変更
        #region ToolBar

        private void tbCheckBoxTextBillboard_Checked(object sender, RoutedEventArgs e)
        {
            // The handler reads IsChecked.Value, so the checkbox is expected to be two-state; a
            // null IsChecked would throw here.
            m_Settings.ObjectTextBillboard = tbCheckBoxTextBillboard.IsChecked.Value;

            // Re-renders at once so billboard text switches orientation without waiting for
            // another redraw.
            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
        }

        private void ChangeToolBar_Click(object sender, RoutedEventArgs e)
        {
            ComboBoxItem item = (ComboBoxItem)sender;
            if (item == null)
                return;

            // Leaves distance-measure mode before switching, so the measure state does not carry
            // over into another toolbar.
            if (m_Manipulator.Mode == ModelingMode.eModelingMeasureDist)
                DistanceMeasureModetoMoveMode(true);

            ChangeToolBar(item);
        }

        /// <summary>
        /// Shared by the combo box click handler and by MenuToolSettings_Click, which passes
        /// tbMenuHome to force the home toolbar.
        /// </summary>
        private void ChangeToolBar(Object sender)
        {
            ComboBoxItem item = (ComboBoxItem)sender;
            // Toolbar switching is ignored while the auto-play timer runs.
            if (m_AutoPlayTimer.Enabled)
                return;

            // Leaving for any toolbar other than Home or View drops the drawing parts window, the
            // special cursor and the snap dimension state; the snap reset is skipped until the
            // window has finished loading.
            if (item.Name.CompareTo("tbMenuHome") != 0 && item.Name.CompareTo("tbMenuView") != 0)
            {
                CheckAndCloseDrawingPartsWindow();
                SetCursor("");
                if (m_Loaded)
                    m_SnapDimension.Initial();
            }
            else
            {
                // メニューをホームorビューに整える
                ComboBoxItem item2 = ToolBarSelection.SelectedItem as ComboBoxItem;
                // Switching back to Home or View from another toolbar returns the manipulator to
                // its normal mode. Switching between Home and View keeps the current mode.
                if (item2 != null)
                {
                    string str = (string)item2.Content;
                    if (str != EW.MainWindow_tbMenuHome && str != EW.MainWindow_tbMenuView)
                    {
                        // マニピュレータを通常モードに戻して操作できるようにする
                        ManipulatorMode_Return();
                    }
                }
            }
            // The material panel, the pre-cut window and a pending material replacement belong to
            // their own toolbars, so each is closed or cancelled when any other toolbar is picked.
            if (item.Name.CompareTo("tbMenuMaterial") != 0)
                setMaterialPanel(false);
            if (item.Name.CompareTo("tbMenuCutList") != 0 && m_EPreCutServiceWindow != null)
            {
                m_EPreCutServiceWindow.Close();
                m_EPreCutServiceWindow = null;
            }


            // A replacement is pending when the replace button is shown and copies of the scene
            // exist; cancelling here restores the scene before the toolbar changes.
            if (spanelReplaxeButton.Visibility == Visibility.Visible && m_CopySceneModels.Count != 0)
            {
                materialReplaceCanceled();
            }

            // Capture toggles are cleared on every switch, including when the same toolbar is
            // picked again.
            ButtonCapture.IsChecked = false;
            MenuEditCapture.IsChecked = false;
            ButtonWalkthroughCapture.IsChecked = false;

            // Holds the localized label of the chosen toolbar; it stays empty for names not
            // handled below, and then the combo box sync below finds no match.
            string mode = "";

            switch (item.Name)
            {
                case "tbMenuHome":
                    ToolBarHome.Visibility = Visibility.Visible;
                    ToolBarView.Visibility = Visibility.Collapsed;
                    ToolBarMaterial.Visibility = Visibility.Collapsed;
                    ToolBarCutList.Visibility = Visibility.Collapsed;
                    ToolBarObjectAdd.Visibility = Visibility.Collapsed;
                    ToolBarWalkthrough.Visibility = Visibility.Collapsed;
                    mode = EW.MainWindow_tbMenuHome;
                    break;

                case "tbMenuView":
                    ToolBarHome.Visibility = Visibility.Collapsed;
                    ToolBarView.Visibility = Visibility.Visible;
                    ToolBarMaterial.Visibility = Visibility.Collapsed;
                    ToolBarCutList.Visibility = Visibility.Collapsed;
                    ToolBarObjectAdd.Visibility = Visibility.Collapsed;
                    ToolBarWalkthrough.Visibility = Visibility.Collapsed;
                    mode = EW.MainWindow_tbMenuView;
                    break;

                case "tbMenuMaterial":
                    ToolBarHome.Visibility = Visibility.Collapsed;
                    ToolBarView.Visibility = Visibility.Collapsed;
                    ToolBarMaterial.Visibility = Visibility.Visible;
                    ToolBarCutList.Visibility = Visibility.Collapsed;
                    ToolBarObjectAdd.Visibility = Visibility.Collapsed;
                    ToolBarWalkthrough.Visibility = Visibility.Collapsed;
                    mode = EW.MainWindow_tbMenuMaterial;
                    setMaterialPanel(true);
                    // The material toolbar puts the manipulator into paint mode and syncs the
                    // radio button and cursor with it. Cut list and walkthrough set the
                    // manipulator to no mode.
                    m_Manipulator.Mode = ModelingMode.eModelingPaint;
                    tbRadioPaintMode.IsChecked = true;
                    SetCursor("paint");
                    break;

                case "tbMenuCutList":
                    ToolBarHome.Visibility = Visibility.Collapsed;
                    ToolBarView.Visibility = Visibility.Collapsed;
                    ToolBarMaterial.Visibility = Visibility.Collapsed;
                    ToolBarCutList.Visibility = Visibility.Visible;
                    ToolBarObjectAdd.Visibility = Visibility.Collapsed;
                    ToolBarWalkthrough.Visibility = Visibility.Collapsed;
                    mode = EW.MainWindow_tbMenuCutList;
                    m_Manipulator.Mode = ModelingMode.eModelingNon;
                    break;

                case "tbMenuWalkthrough":
                    ToolBarHome.Visibility = Visibility.Collapsed;
                    ToolBarView.Visibility = Visibility.Collapsed;
                    ToolBarMaterial.Visibility = Visibility.Collapsed;
                    ToolBarCutList.Visibility = Visibility.Collapsed;
                    ToolBarObjectAdd.Visibility = Visibility.Collapsed;
                    ToolBarWalkthrough.Visibility = Visibility.Visible;
                    mode = EW.MainWindow_tbMenuWalkthrough;
                    m_Manipulator.Mode = ModelingMode.eModelingNon;
                    break;

                default:
                    break;
            }

            // Selects the combo box entry whose displayed text equals the localized label, so the
            // combo box matches even when the switch came from code rather than the combo box
            // itself.
            for (int i = 0; i < ToolBarSelection.Items.Count; i++)
            {
                try
                {
                    // Casting failures from non-ComboBoxItem entries are caught and that entry is
                    // skipped.
                    ComboBoxItem cmbItem = (ComboBoxItem)ToolBarSelection.Items[i];
                    if (cmbItem != null)
                    {
                        if ((string)cmbItem.Content == mode)
                        {
                            ToolBarSelection.SelectedIndex = i;
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                }
            }

            // Only the walkthrough toolbar uses walkthrough operation; every other name, including
            // unhandled ones, goes back to draw mode with the current camera.
            if (item.Name == "tbMenuWalkthrough")
            {
                DrawingOperationModeChange(DrawingOperationMode.WalkthroughMode, ref m_Camera);
            }
            else
            {
                DrawingOperationModeChange(DrawingOperationMode.DrawMode, ref m_Camera);
            }
}
        #endregion

        /// <summary>
        /// 設定クリック時イベント.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuToolSettings_Click(object sender, RoutedEventArgs e)
        {
            // Measurement mode is switched off while the dialog is open and restored after it
            // closes.
            InitMeasurementMode(true);

            CheckAndCloseDrawingPartsWindow();

            // 住宅部材プレカット設定ウィンドウを閉じる
            if (m_EPreCutServiceWindow != null)
            {
                m_EPreCutServiceWindow.Close();
                m_EPreCutServiceWindow = null;
            }

            // 設定メニューはexpanderがあると見えなくなるため、転送するToolBarTrayをリセットする必要があるが、
            // 現状expanderがあるのは住宅部材プレカットでだけなので無理に転送せず住宅部材プレカットだったら一度ホームに戻る
            if (!ToolBarHome.IsVisible)
                ChangeToolBar(tbMenuHome);

            SettingsWindow window = new SettingsWindow(m_Settings, m_FontFamilies);
            window.Owner = this;
            window.StumpMenuObject = m_StumpMenuObject;
            // These handlers write into m_Settings and re-render while the dialog is still open,
            // giving a live preview of each change.
            window.BackgroundChanged += SettingWnd_BackgroundChanged;
            window.FloorGridChanged += window_FloorGridChanged;
            window.TextSettingChanged += window_TextSettingChanged;
            window.ManipulatorSettingChanged += window_ManipulatorSettingChanged;
            window.PartsNameSettingChanged += window_PartsNameSettingChanged;
            window.DistanceDisplaySettingsChanged += new System.EventHandler<EventArgsDistanceMeasureSettings>(Window_DistanceDisplaySettingsChanged);

            StumpItemType_Object[] stumpMenuItemType = null;

            // Because the preview handlers already edited m_Settings, cancelling must write the
            // dialog's original snapshot back to undo them; OK applies the final result instead.
            if (window.ShowDialog() == true)
            {
                window.ResultSetting.GetSettingData(m_Settings);
            }
            else
            {
                window.OriginalSetting.GetSettingData(m_Settings);
            }

            // メッセージボックス背景装飾変更
            m_Balloon.Background = m_Settings.IsDark ? ((System.Windows.Media.Brush)new BrushConverter().ConvertFrom("#dd333333")) : new SolidColorBrush(Colors.White);
            // Comment text color follows the dark theme setting: white when dark, black otherwise.
            m_CmtInputWindow.CommentForeground = (m_Settings.IsDark) ? new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White) : new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Black);

            // Measurement mode is restored only after the theme colors are applied, then the scene
            // is redrawn with the settled settings.
            InitMeasurementMode(false);

            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);

            // Combo box indices run from large to small: Large is 0, Medium is 1, Small is 2.
            // Other sizes leave the selection unchanged.
            switch (m_Settings.ObjectTextSize)
            {
                case TextSize.e_TextSizeLarge:
                    tbComboBoxTextSize.SelectedIndex = 0;
                    break;

                case TextSize.e_TextSizeMedium:
                    tbComboBoxTextSize.SelectedIndex = 1;
                    break;

                case TextSize.e_TextSizeSmall:
                    tbComboBoxTextSize.SelectedIndex = 2;
                    break;

                default:
                    break;
            }
            tbCheckBoxTextBillboard.IsChecked = m_Settings.ObjectTextBillboard;
    

            // Pushes the notification choices made in the dialog to the update checker and saves
            // them.
            CheckNotificationChecked();

            if (m_Settings.IsCulture)
            {
                LanguageSettingsChanged();
            }
            // The stump menu always has nine slots, filled by the dialog.
            stumpMenuItemType = new StumpItemType_Object[9];
            window.GetStumpMenuSetting(ref stumpMenuItemType);

            //設定メニューは閉じる
            stumpMenuItemType[0] = StumpItemType_Object.Close;

            // The menu items are set first, then their textures are loaded, then the menu layout
            // is saved into m_Settings, before m_Settings itself is saved below.
            m_StumpMenuObject.SetStumpMenuItem(stumpMenuItemType);
            m_StumpMenuObject.LoadTexture();
            m_StumpMenuObject.Save(ref m_Settings);

            // The manipulator preview handler changed the manipulator directly, so the values in
            // m_Settings are reapplied here, undoing the preview when the dialog was cancelled.
            m_Manipulator.ManipulatorMove.DirectionalMove = m_Settings.DirectionalMove;
            m_Manipulator.ManipulatorMove.ChangeMovePosition = m_Settings.ChangeMovePosition;
            m_Manipulator.ManipulatorMove.PutDropToFloor = m_Settings.PutDropToFloor;
            m_Manipulator.ManipulatorRotFree.RotationHandle = m_Settings.RotationHandle;
            m_Manipulator.ManipulatorRotFree.ChangeRotationPosition = m_Settings.ChangeRotationPosition;
            m_Manipulator.ManipulatorRotFree.ResetRotation = m_Settings.ResetRotation;
            // The current drawing folder is stored as the working folder before the settings are
            // published to the shared instance and saved to XML.
            m_Settings.WorkingFolder = m_DrawingFolder;
            _2xSettings.Instance = m_Settings;
            m_Settings.SaveToXmlFile();

            // Text-bearing models (dimension, protractor, comment, screw) take the final font
            // family and style and rebuild their text; other model types are skipped.
            foreach (var model in m_SceneModels)
            {
                switch (model.ModelType)
                {
                    case ModelType.eModelTypeDimension:
                        var dimension = model as _2xDimension;
                        if (dimension != null)
                        {
                            dimension.FontFamily = m_Settings.ObjectTextFont;
                            dimension.FontStyle = m_Settings.ObjectTextStyle;
                            dimension.ResetText();
                        }
                        break;
                    case ModelType.eModelTypeProtractor:
                        var protractor = model as _2xProtractor;
                        if (protractor != null)
                        {
                            protractor.FontFamily = m_Settings.ObjectTextFont;
                            protractor.FontStyle = m_Settings.ObjectTextStyle;
                            protractor.ResetText();
                        }
                        break;
                    case ModelType.eModelTypeComment:
                        var comment = model as _2xComment;
                        if (comment != null)
                        {
                            comment.FontFamily = m_Settings.ObjectTextFont;
                            comment.FontStyle = m_Settings.ObjectTextStyle;
                            comment.ResetText();
                        }
                        break;
                    case ModelType.eModelTypeScrew:
                        var screw = model as _2xScrew;
                        if (screw != null)
                        {
                            screw.FontFamily = m_Settings.ObjectTextFont;
                            screw.FontStyle = m_Settings.ObjectTextStyle;
                            screw.ResetText();
                        }
                        break;
                    default:
                        break;
                }
            }
            // A second render shows the rebuilt text; the earlier render ran before the fonts were
            // updated.
            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
        }

        /// <summary>
        /// 背景モード変更時.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SettingWnd_BackgroundChanged(object sender, EventArgsChgBackground e)
        {
            // Live preview only; whether the change is kept is decided when the dialog closes.
            m_Settings.SceneBackgroundMode = e.mode;
            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
        }

        /// <summary>
        /// 床グリッド設定変更時.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void window_FloorGridChanged(Object sender, EventArgsChgGridSetting e)
        {
            // Copies the main and sub grid brightness, pitch and division into the shared settings
            // so the next render draws the new floor grid.
            m_Settings.FloorMainGridBrightness = e.MainGridBrightness;
            m_Settings.FloorSubGridBrightness = e.SubGridBrightness;
            m_Settings.FloorGridPitch = e.MainGridPitch;
            m_Settings.FloorGridDiv = e.SubGridDiv;
            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
        }

        /// <summary>
        /// テキスト設定変更時.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void window_TextSettingChanged(Object sender, EventArgsChgTextSetting e)
        {
            // Text size is stored here, but only font family and style are pushed to the models
            // below before their text is rebuilt.
            m_Settings.ObjectTextSize = e.TextSize;
            m_Settings.ObjectTextStyle = e.TextStyle;
            m_Settings.ObjectTextFont = e.TextFont;
            m_Settings.ObjectTextBillboard = e.TextBillboard;

            // Same per-type update as at the end of MenuToolSettings_Click, run during the dialog
            // so the preview shows the new font.
            foreach (var model in m_SceneModels)
            {
                switch (model.ModelType)
                {
                    case ModelType.eModelTypeDimension:
                        var dimension = model as _2xDimension;
                        if (dimension != null)
                        {
                            dimension.FontFamily = m_Settings.ObjectTextFont;
                            dimension.FontStyle = m_Settings.ObjectTextStyle;
                            dimension.ResetText();
                        }
                        break;
                    case ModelType.eModelTypeProtractor:
                        var protractor = model as _2xProtractor;
                        if (protractor != null)
                        {
                            protractor.FontFamily = m_Settings.ObjectTextFont;
                            protractor.FontStyle = m_Settings.ObjectTextStyle;
                            protractor.ResetText();
                        }
                        break;
                    case ModelType.eModelTypeComment:
                        var comment = model as _2xComment;
                        if (comment != null)
                        {
                            comment.FontFamily = m_Settings.ObjectTextFont;
                            comment.FontStyle = m_Settings.ObjectTextStyle;
                            comment.ResetText();
                        }
                        break;
                    case ModelType.eModelTypeScrew:
                        var screw = model as _2xScrew;
                        if (screw != null)
                        {
                            screw.FontFamily = m_Settings.ObjectTextFont;
                            screw.FontStyle = m_Settings.ObjectTextStyle;
                            screw.ResetText();
                        }
                        break;
                    default:
                        break;
                }
            }
            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
        }

        /// <summary>
        /// マニピュレータ操作設定変更時.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void window_ManipulatorSettingChanged(Object sender, EventArgsChgManipulatorSetting e)
        {
            // Changes the manipulator but not m_Settings; MenuToolSettings_Click later overwrites
            // these flags from m_Settings.
            m_Manipulator.ManipulatorMove.DirectionalMove = e.isDirectionalMove;
            m_Manipulator.ManipulatorMove.ChangeMovePosition = e.isChangeMovePosition;
            m_Manipulator.ManipulatorMove.PutDropToFloor = e.isPutDropToFloor;
            m_Manipulator.ManipulatorRotFree.RotationHandle = e.isRotationHandle;
            m_Manipulator.ManipulatorRotFree.ChangeRotationPosition = e.isChangeRotationPosition;
            m_Manipulator.ManipulatorRotFree.ResetRotation = e.isResetRotation;
            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
        }

        /// <summary>
        /// 部品名設定変更時.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void window_PartsNameSettingChanged(Object sender, EventArgsChgPartsNameSetting e)
        {
            // Stores part name size, color, font family and style in the shared settings; the
            // render below picks them up.
            m_Settings.PartsNameSize = e.TextSize;
            m_Settings.PartsNameColor = e.TextColor;
            m_Settings.PartsNameFontFamily = e.TextFontFamily;
            m_Settings.PartsNameFontStyle = e.TextFontStyle;
            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
        }

        private void gridSplitterSidePanel_LayoutUpdated(object sender, EventArgs e)
        {
            // 48 is the width the side column keeps when collapsed, so the inner panel gets the
            // rest, e.g. a dock width of 300 gives 252. Widths of 48 or less leave the panel width
            // unchanged.
            if (SideDockPanel.ActualWidth > 48)
            {
                gridSidePanel.Width = SideDockPanel.ActualWidth - 48;
            }
        }

        /// <summary>
        /// ツールバーの可視状態が変更されたとき
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolBar_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Pairs each preview model with its index so polygon previews can be placed by
            // position in the list.
            var previewFullArray = m_AddPreModel.Select((value, index) => new { value, index });
            foreach (var addPreObjectIndex in previewFullArray)
            {
                switch (addPreObjectIndex.value.ModelType)
                {
                    case ModelType.eModelTypeRoundBoard:
                        // Places the round board at the camera's center in X and Z. After the
                        // 90-degree turn about X, its Z size becomes its height, so half of Z plus
                        // 0.1 lifts it just above the floor.
                        addPreObjectIndex.value.Location = new Vector3((float)m_Camera.vCenter.X, (addPreObjectIndex.value.Size.Z / 2 + 0.1f), (float)m_Camera.vCenter.Z);
                        Vector3 vz_axis = new Vector3(1.0f, 0.0f, 0.0f);
                        addPreObjectIndex.value.Quaternion = Quaternion.FromAxisAngle(vz_axis, (float)(Math.PI / 2));
                        break;

                    case ModelType.eModelTypeLumber:
                    case ModelType.eModelTypePineBoard:
                    case ModelType.eModelTypePlyWood:
                    case ModelType.eModelTypeCylinder:
                    case ModelType.eModelTypeDiyMaterial:
                        // These types are lifted by half their Y size plus 0.1, e.g. a Size.Y of
                        // 40 gives a height of 20.1.
                        addPreObjectIndex.value.Location = new Vector3((float)m_Camera.vCenter.X, (addPreObjectIndex.value.Size.Y / 2 + 0.1f), (float)m_Camera.vCenter.Z);
                        break;
                    case ModelType.eModelTypePolygon:
                        // Polygons are reset to the identity rotation before
                        // AdjustPreviewModelPlacement places them.
                        addPreObjectIndex.value.Quaternion = new Quaternion(0.0f, 0.0f, 0.0f, 1.0f);
                        AdjustPreviewModelPlacement(addPreObjectIndex.value, addPreObjectIndex.index);
                        break;
                }
            }


            // Column 4 holds the standard panel, which is shown only with the object-add toolbar.
            if (!ToolBarObjectAdd.IsVisible)
            {
                // The width is remembered only while it is above zero, so repeated hide events do
                // not overwrite the saved width with 0.
                if (MainGrid.ColumnDefinitions[4].Width.Value > 0)
                    m_StandardPanelWidth = MainGrid.ColumnDefinitions[4].Width.Value;
                MainGrid.ColumnDefinitions[4].Width = new GridLength(0);
                MainGrid.ColumnDefinitions[4].MinWidth = 0;
                if (gridSplitterStandardPanel != null)
                {
                    gridSplitterStandardPanel.Width = 0;
                }
                gridStandardPanel.Visibility = Visibility.Hidden;
                gridSplitterStandardPanel.Visibility = Visibility.Hidden;
                ToggleButtonStandardEditMode.IsChecked = false;
                // Calls the click handler directly so edit mode is fully turned off, not just
                // unchecked.
                ToggleButtonStandardEditMode_Click(new object(), new RoutedEventArgs());

                // While a part replacement is pending, the selected scene models are dropped and
                // the saved selection is added back, discarding the replacement.
                if (spanelReplaxeButton.IsVisible)
                {
                    // 部材差し替え中ここまで来た場合は破棄
                    for (int i = m_SceneModels.Count - 1; i >= 0; i--)
                    {
                        if (m_SceneModels[i].Selected)
                            m_SceneModels.RemoveAt(i);
                    }
                    foreach (_2xObject model in m_SelectedModels)
                        m_SceneModels.Add(model);
                }
            }
            else if (ToolBarObjectAdd.IsVisible)
            {
                // Restores the remembered width and the minimum width when the object-add toolbar
                // shows again.
                MainGrid.ColumnDefinitions[4].Width = new GridLength(m_StandardPanelWidth);
                MainGrid.ColumnDefinitions[4].MinWidth = const_STD_SIDE_PANEL_MIN_W;
                if (gridSplitterStandardPanel != null)
                {
                    gridSplitterStandardPanel.Width = 5;
                }
                gridStandardPanel.Visibility = Visibility.Visible;
                gridSplitterStandardPanel.Visibility = Visibility.Visible;
            }

            if (ExpanderSidePanel.IsExpanded)
            {
                // Records the expanded side panel width in settings, except when the column is
                // already at zero.
                if (MainGrid.ColumnDefinitions[10].Width.Value != 0)
                {
                    m_SidePanelWidth = MainGrid.ColumnDefinitions[10].Width.Value;
                    m_Settings.SidePanelWidth = m_SidePanelWidth;
                }
            }
            // The side dock is shown only when neither the object-add nor the cut-list toolbar is
            // visible. Expanded, it uses the saved width; collapsed, it keeps a fixed 48.
            if (!ToolBarObjectAdd.IsVisible && !ToolBarCutList.IsVisible)
            {
                if (ExpanderSidePanel.IsExpanded)
                {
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
                    MainGrid.ColumnDefinitions[10].Width = new GridLength(48);
                    MainGrid.ColumnDefinitions[10].MinWidth = 48;
                }
                SideDockPanel.Visibility = Visibility.Visible;
            }
            else
            {
                // The side column is shrunk to nothing here, but SideDockPanel's Visibility is not
                // changed.
                MainGrid.ColumnDefinitions[10].Width = new GridLength(0);
                MainGrid.ColumnDefinitions[10].MinWidth = 0;
                if (gridSplitterSidePanel != null)
                {
                    gridSplitterSidePanel.Width = 0;
                }
            }

            // Each toolbar's overflow popup is closed so none stays open over a toolbar that was
            // just hidden.
            if (ToolBar_Home.IsOverflowOpen)
            {
                ToolBar_Home.IsOverflowOpen = false;
            }
            if (ToolBar_View.IsOverflowOpen)
            {
                ToolBar_View.IsOverflowOpen = false;
            }
            if (ToolBar_Material.IsOverflowOpen)
            {
                ToolBar_Material.IsOverflowOpen = false;
            }
            if (ToolBar_CutList.IsOverflowOpen)
            {
                ToolBar_CutList.IsOverflowOpen = false;
            }
            if (ToolBar_ObjectAdd.IsOverflowOpen)
            {
                ToolBar_ObjectAdd.IsOverflowOpen = false;
            }
            if (ToolBar_Walkthrough.IsOverflowOpen)
            {
                ToolBar_Walkthrough.IsOverflowOpen = false;
            }
            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
        }

        private void ToolBarCutList_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Cut-list-specific visibility handling is kept in ToolBarCutList_VisibleChange.
            ToolBarCutList_VisibleChange();
        }
        #endregion
    }
}
