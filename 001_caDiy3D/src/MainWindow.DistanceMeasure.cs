/*
 * Builds the distance-measurement preview for the 3D view, and also holds other window tasks:
 * news-article bookkeeping, manual download, material data repair, drop and rotation animations,
 * and a runtime check before web content. A pointer pick in MeasureDistancePointPickup, or a
 * selection update through SetDistanceLineInfo, chooses a DistanceDrawMode on the shared
 * m_MeasureDistance object. Each then calls MakeViewMeasureDistance, which sizes, places and
 * rotates one or three preview dimensions. InitMeasurementMode clears that object and redraws.
 * Callers set m_Manipulator.Mode before calling it, because it reads the mode to pick the cursor,
 * the status text and whether lines are drawn.
 */
using Microsoft.Web.WebView2.Core;
using Net3dBool;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using MaterialDesignThemes.Wpf;
using Microsoft.VisualBasic;
using Application = System.Windows.Application;
using Clipboard = System.Windows.Clipboard;
using Cursor = System.Windows.Input.Cursor;
using Cursors = System.Windows.Input.Cursors;
using Graphics = System.Drawing.Graphics;
using Matrix4 = OpenTK.Matrix4;
using MessageBox = System.Windows.MessageBox;
using Quaternion = OpenTK.Quaternion;
using Timer = System.Windows.Forms.Timer;
using Vector3 = OpenTK.Vector3;
using VectorConcrete = System.Collections.Generic.List<OpenTK.Vector3>;
using UserControl = System.Windows.Controls.UserControl;
using Application1 = System.Windows.Forms.Application;
using Path = System.IO.Path;

namespace caDiy3D
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Leaving the distance command clears the measured points and preview state. It resets the
        /// cursor with an empty name, the same call InitMeasurementMode makes when it does not show
        /// the ruler.
        /// </summary>
        private void ToggleButtonDistanceCommand_Unchecked(object sender, RoutedEventArgs e)
        {
            m_MeasureDistance.Initial();
            SetCursor("");
        }
        /// <summary>
        /// Fills in the preview dimensions of m_MeasureDistance according to DrawMode.
        /// SpecificDirection uses one dimension between the stored Start and End. XYZDirection uses
        /// three: from vecStartPoint straight down to commonPointonFloor, then from that floor
        /// point along X to x = 0 and along Z to z = 0. Example: start (3,2,5) gives floor point
        /// (3,0,5) and lengths 2, 3 and 5. Each preview object has to be a _2xDimension; otherwise
        /// the cast yields null and the first member access throws.
        /// </summary>
        private void MakeViewMeasureDistance(Vector3 vecStartPoint, Vector3 commonPointonFloor)
        {
            DistanceDrawMode distanceViewMode = m_MeasureDistance.DrawMode;
            // Nothing is picked and nothing is selected, so the preview objects are left as they
            // are.
            if (distanceViewMode == DistanceDrawMode.NoMeasurementPoints)
            {
                return;
            }
            _2xObject[] dimensions = null;
            // The array length sets how many passes the loop below makes, and the pass index ii
            // picks the segment in the switch.
            if (distanceViewMode == DistanceDrawMode.SpecificDirection)
            {
                dimensions = new _2xObject[1];
                dimensions[0] = m_MeasureDistance.PreviewDimension1;
            }
            else
            {
                dimensions = new _2xObject[3];
                dimensions[0] = m_MeasureDistance.PreviewDimension1;
                dimensions[1] = m_MeasureDistance.PreviewDimension2;
                dimensions[2] = m_MeasureDistance.PreviewDimension3;
            }
            Vector3 startPoint = new Vector3();
            Vector3 endPoint = new Vector3();
            Vector3 distance = new Vector3();
            int ii = 0;
            foreach (_2xObject objdimension in dimensions)
            {
                _2xDimension dimension = objdimension as _2xDimension;
                dimension.SetHDC(this.m_ControlDC);
                // The rotation is reset to identity so the quaternion built below replaces, rather
                // than adds to, the one from an earlier call.
                dimension.Quaternion = new Quaternion(0.0f, 0.0f, 0.0f, 1.0f);
                switch (ii)
                {
                    case 0:
                        // In SpecificDirection the method arguments are ignored and the stored
                        // picked points are used instead.
                        if (distanceViewMode == DistanceDrawMode.SpecificDirection)
                        {
                            startPoint = m_MeasureDistance.Start;
                            endPoint = m_MeasureDistance.End;
                        }
                        else if (distanceViewMode == DistanceDrawMode.XYZDirection)
                        {
                            startPoint = vecStartPoint;
                            endPoint = commonPointonFloor;
                        }
                        break;
                    case 1:
                        // Segment parallel to X: from (X,0,Z) to (0,0,Z), so its length is |X|.
                        startPoint = commonPointonFloor;
                        endPoint = new Vector3(0, 0, vecStartPoint.Z);
                        break;
                    case 2:
                        // Segment parallel to Z: from (X,0,Z) to (X,0,0), so its length is |Z|.
                        startPoint = commonPointonFloor;
                        endPoint = new Vector3(vecStartPoint.X, 0, 0);
                        break;
                }
                // distance is start minus end. Its length becomes the dimension length along the
                // local Z axis, which the text below also reads back from Size.Z.
                distance = startPoint - endPoint;

                //Dimension length
                dimension.Size = new Vector3(0, 0, (float)distance.Length);
                // The single two-point dimension gets an X size of 0.3, where the XYZ lines get 0.
                if (distanceViewMode == DistanceDrawMode.SpecificDirection)
                {
                    dimension.Size = new Vector3(0.3f, 0, (float)distance.Length);
                }

                //Dimension location
                dimension.Location = startPoint - distance / 2;

                // Dimension rotation matrix
                Vector3 v1 = new Vector3(0.0f, 0.0f, 1.0f);
                Vector3 v2 = new Vector3(0.0f, 0.0f, 1.0f);
                // Size and Location above use the raw vector; it is normalized only now, for the
                // rotation. The location start - (start - end)/2 is the midpoint, so (3,2,5) and
                // (3,0,5) give (3,1,5).
                distance.Normalize();

                // Get axis of rotation with cross product
                Vector3 vRotationAxis = Vector3.Cross(v2, distance);
                // Angle of rotation
                double rotation_angle = Math.Acos((double)Vector3.Dot(v1, distance));
                // Turns local +Z onto the segment direction d, using axis = Z × d and angle =
                // acos(Z·d). For d = (-1,0,0) the axis is (0,-1,0) and the angle is 90 degrees.
                // For d along +Z the angle is 0.
                Quaternion quaternion = Quaternion.FromAxisAngle(vRotationAxis, (float)rotation_angle);
                dimension.Quaternion = quaternion * dimension.Quaternion;

                //dimension font
                dimension.FontStyle = m_Settings.DistanceLinesTextFontStyle;
                dimension.FontFamily = m_Settings.DistanceLinesTextFontFamily;

                //dimension text
                if (distanceViewMode == DistanceDrawMode.SpecificDirection)
                {
                    // A picked pair shows the total length followed by the absolute X, Y and Z
                    // differences. Each XYZ line shows only its own length.
                    dimension.CommentText = GetDistanceXYZValue(dimension);
                }
                else
                {
                    dimension.CommentText = _2xMath.f1mmStr(dimension.Size.Z);
                }

                //dimension up-down line settings
                dimension.LineEndType = ArrowType.eEndNon;

                dimension.LineWidth = m_Settings.DistanceLinesWidth;
                float alpha = 1.0f;
                // The alpha from settings is used only in move mode; in every other mode the lines
                // are drawn fully opaque.
                if (m_Manipulator.Mode == ModelingMode.eModelingMove)
                {
                    alpha = m_Settings.DistanceLinesColor.A;
                }
                dimension.LineColor = new Color4(m_Settings.DistanceLinesColor.R, m_Settings.DistanceLinesColor.G, m_Settings.DistanceLinesColor.B, alpha);
                // Runs last, once size, font and comment text are final.
                dimension.ResetText();
                ii++;
            }
        }
        /// <summary>
        /// Enters distance measurement. It closes the drawing-parts and layout windows, clears
        /// previews, checks the toolbar toggle and sets the mode. The mode must be set before
        /// InitMeasurementMode, which reads it to set the ruler cursor and status text and to draw
        /// lines for the current selection.
        /// </summary>
        private void Command_MeasureDistanceMode()
        {
            CheckAndCloseDrawingPartsWindow();
            if (m_LayoutDialog != null)
            {
                m_LayoutDialog.Close();
                m_LayoutDialog = null;
            }
            InitAllPreviewInfo();
            this.ToggoleButtonDistanceCommand.IsChecked = true;
            m_Manipulator.Mode = ModelingMode.eModelingMeasureDist;
            InitMeasurementMode();
        }
        /// <summary>
        /// Clears the measurement, rendering only when isNeedRendering is true, before switching to
        /// move mode through Command_OperationMoveMode.
        /// </summary>
        private void DistanceMeasureModetoMoveMode(bool isNeedRendering = true)
        {
            InitMeasurementMode(isNeedRendering);
            Command_OperationMoveMode();
        }
        /// <summary>
        /// Handles a pointer position in measure mode and returns true when there is anything to
        /// preview. It first hides everything, then tries to snap to a vertex. In start mode the
        /// vertex becomes Start, with three XYZ lines to the floor. In end mode, a vertex different
        /// from Start becomes End, with one direct dimension. When no usable vertex is found, start
        /// mode falls back to the selection position and end mode to XYZ lines from the stored
        /// Start.
        /// </summary>
        private bool MeasureDistancePointPickup(System.Drawing.Point pos, ref Vector3 hotVertex)
        {
            bool bResult = false;
            Vector3 objectModelPosition = new Vector3();
            Vector3 startPoint = new Vector3();
            Vector3 endPoint = new Vector3();
            // Read once up front; objectModelPosition is used only in the start-mode fallback.
            bool hasSelectedModels = HasSelectedModels(out objectModelPosition);
            // Visibility and mode are cleared first, so a pick that finds nothing leaves no stale
            // preview.
            m_MeasureDistance.Visible = false;
            m_MeasureDistance.DrawMode = DistanceDrawMode.NoMeasurementPoints;
            m_MeasureDistance.PreviewVisible = false;

            // Zeroed so the caller gets the zero vector unless HotScreenVertex sets it.
            hotVertex = new Vector3();
            if ((bResult = HotScreenVertex(pos, ref hotVertex)) == true)
            {
                if (m_MeasureDistance.Mode == MeasureDistSearchMode.MeasureEndPoint)
                {
                    // Picking Start again as the end point counts as a miss, so the fallback below
                    // shows XYZ lines from Start instead of a zero-length dimension.
                    if (m_MeasureDistance.Start != hotVertex)
                    {
                        m_MeasureDistance.Visible = true;
                        m_MeasureDistance.End = hotVertex;
                        startPoint = m_MeasureDistance.Start;
                        m_MeasureDistance.DrawMode = DistanceDrawMode.SpecificDirection;
                    }
                    else
                    {
                        bResult = false;
                    }
                }
                else
                {
                    m_MeasureDistance.Visible = true;
                    m_MeasureDistance.Start = hotVertex;
                    startPoint = hotVertex;
                    m_MeasureDistance.DrawMode = DistanceDrawMode.XYZDirection;
                    // endPoint is Start dropped to y = 0, the floor point MakeViewMeasureDistance
                    // uses for the three XYZ lines.
                    endPoint = new Vector3(startPoint.X, 0.0f, startPoint.Z);
                }
            }
            // In the fallback cases Visible stays false and only the preview is shown.
            if (!bResult)
            {
                switch (m_MeasureDistance.Mode)
                {
                    case MeasureDistSearchMode.MeasureStartPoint:
                        if (hasSelectedModels)
                        {
                            startPoint = objectModelPosition;
                            m_MeasureDistance.DrawMode = DistanceDrawMode.XYZDirection;
                            endPoint = new Vector3(startPoint.X, 0.0f, startPoint.Z);
                        }
                        else
                        {
                            m_MeasureDistance.DrawMode = DistanceDrawMode.NoMeasurementPoints;
                        }
                        break;
                    case MeasureDistSearchMode.MeasureEndPoint:
                        startPoint = m_MeasureDistance.Start;
                        m_MeasureDistance.DrawMode = DistanceDrawMode.XYZDirection;
                        endPoint = new Vector3(startPoint.X, 0.0f, startPoint.Z);
                        break;
                }
            }
            if (m_MeasureDistance.DrawMode != DistanceDrawMode.NoMeasurementPoints)
            {
                MakeViewMeasureDistance(startPoint, endPoint);
                m_MeasureDistance.PreviewVisible = true;
            }
            else
            {
                m_MeasureDistance.PreviewVisible = false;
            }
            // The return value matches whether a preview was built above.
            return m_MeasureDistance.DrawMode != DistanceDrawMode.NoMeasurementPoints;
        }
        /// <summary>
        /// Returns true when any model is selected, and writes the point that lines are measured
        /// from. That is the selection position from GetSelectedModelPos(false) when the world-axis
        /// radio is checked, or otherwise the first selected model's Location. With nothing
        /// selected, the output is the zero vector.
        /// </summary>
        private bool HasSelectedModels(out Vector3 modelSelectionPos)
        {
            modelSelectionPos = new Vector3();
            bool bResult = !(m_SelectedModels.Count == 0);
            if (bResult == true)
            {
                // IsChecked is nullable; null counts as not checked.
                if (tbRadioAxisWorld.IsChecked == true)
                {
                    modelSelectionPos = GetSelectedModelPos(false);
                    return bResult;
                }
                else
                {
                    modelSelectionPos = m_SelectedModels[0].Location;
                }
            }
            return bResult;
        }
        /// <summary>
        /// Builds text like "&lt;length&gt;( X:&lt;dx&gt; Y:&lt;dy&gt; Z:&lt;dz&gt; )". The length
        /// comes from Size.Z, and each component is the absolute difference between world vertices
        /// 1 and 5. All values are formatted by f1mmStr.
        /// </summary>
        private string GetDistanceXYZValue(_2xObject model)
        {
            string dist_str = _2xMath.f1mmStr(model.Size.Z) + "( ";
            Vector3 dist = new Vector3();

            dist = model.GetWorldVertex(1) - model.GetWorldVertex(5);
            dist_str += "X:" + _2xMath.f1mmStr(Math.Abs(dist.X));
            dist_str += " Y:" + _2xMath.f1mmStr(Math.Abs(dist.Y));
            dist_str += " Z:" + _2xMath.f1mmStr(Math.Abs(dist.Z));
            dist_str += " )";
            return dist_str;
        }
        /// <summary>
        /// Resets the measurement state. In measure mode it also sets the status text and the
        /// cursor: the ruler normally, or the empty-name cursor when called for a settings change.
        /// Distance lines for the selection are rebuilt in measure mode, or in move mode when
        /// m_ShowDistanceLines is set. Rendering is skipped when isNeedRendering is false, so a
        /// caller can render once itself.
        /// </summary>
        private void InitMeasurementMode(bool isNeedRendering= true, bool isSettingMode = false)
        {
            // m_MeasureDistance is reset only after the window has loaded.
            if (m_Loaded)
            {
                m_MeasureDistance.Initial();
            }
            if (m_Manipulator.Mode == ModelingMode.eModelingMeasureDist)
            {
                m_ScreenText = Properties.Resources.mainWSmsgSTDistanceCommand;
                if (!isSettingMode)
                {
                    SetCursor("ruler");
                }
                else
                {
                    SetCursor("");
                }
            }
            if ((m_Manipulator.Mode == ModelingMode.eModelingMove && m_ShowDistanceLines) ||
                 m_Manipulator.Mode == ModelingMode.eModelingMeasureDist)
            {
                // Lines are built only when something is selected, since SetDistanceLineInfo
                // measures from the selection.
                if (m_SelectedModels.Count > 0)
                {
                    SetDistanceLineInfo();
                }
            }
            if (isNeedRendering)
            {
                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
            }
        }
        /// <summary>
        /// Copies every distance display setting from the event. In move or measure mode it
        /// rebuilds the lines without rendering, passing isSettingMode so the measure-mode cursor
        /// is reset rather than set to the ruler. It then renders once for all modes.
        /// </summary>
        private void Window_DistanceDisplaySettingsChanged(object sender, EventArgsDistanceMeasureSettings e)
        {
            m_Settings.ShowDistanceLines = e.ShowDisplayLines;
            m_Settings.DistanceLinesTextSize = e.DistanceLinesTextSize;
            m_Settings.DistanceLinesTextFontFamily = e.DistanceLinesTextFontFamily;
            m_Settings.DistanceLinesColor = e.DistanceLinesColor;
            m_Settings.DistanceLinesTextFontStyle = e.DistanceLinesTextFontStyle;
            m_Settings.DistanceLinesWidth = e.DistanceLinesWidth;
            ModelingMode modelm = m_Manipulator.Mode;
            if (modelm == ModelingMode.eModelingMove || modelm == ModelingMode.eModelingMeasureDist)
            {
                InitMeasurementMode(false, true);
            }
            RenderScene(MainWindow.RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
        }
        /// <summary>
        /// Draws the three XYZ lines from the selection position down to the floor and along X and
        /// Z. It does nothing when nothing is selected or when the material, object-add, cut-list
        /// or walkthrough toolbar is visible. In move mode it needs m_ShowDistanceLines. In measure
        /// mode it runs only while the start point is being picked, so a two-point preview in end
        /// mode is left as it is.
        /// </summary>
        private void SetDistanceLineInfo()
        {
            if (ToolBar_Material.IsVisible ||
            m_SelectedModels.Count <= 0 ||
            ToolBarObjectAdd.IsVisible ||
            ToolBarCutList.IsVisible ||
            ToolBarWalkthrough.IsVisible)
            {
                return;
            }
            bool continue_too = false;
            Vector3 vecModelSelectionPos = new Vector3();
            bool hasSelectedModels = HasSelectedModels(out vecModelSelectionPos);
            switch (m_Manipulator.Mode)
            {
                case ModelingMode.eModelingMove:
                    if (m_ShowDistanceLines)
                    {
                        continue_too = true;
                    }
                    break;
                case ModelingMode.eModelingMeasureDist:
                    if (m_MeasureDistance.Mode == MeasureDistSearchMode.MeasureStartPoint)
                    {
                        if (hasSelectedModels)
                        {
                            continue_too = true;
                        }
                    }
                    break;
            }
            if (continue_too)
            {
                // The floor point is the selection position with Y set to 0. DrawMode is set
                // before the call because MakeViewMeasureDistance reads it to build three
                // dimensions.
                Vector3 commonPointonFloor = new Vector3(vecModelSelectionPos.X, 0, vecModelSelectionPos.Z);

                // three dimensions
                m_MeasureDistance.DrawMode = DistanceDrawMode.XYZDirection;

                MakeViewMeasureDistance(vecModelSelectionPos, commonPointonFloor);
                m_MeasureDistance.PreviewVisible = true;
            }
        }
        /// <summary>
        /// Takes the _2xUpdates singleton on first use, reloads local update info and opens the
        /// news display. The button is disabled here; ProcessAfterNotifyWindowDisplayed is the
        /// method that enables it again.
        /// </summary>
        private void CountingNewArticlesButton_OnClick(object sender, RoutedEventArgs e)
        {
            if (m_Updates == null)
                m_Updates = _2xUpdates.Instance;
            m_Updates.GetLocalUpdateInfo();
            buttonDisplayNews.IsEnabled = false;
            ProcessDisplayBlog(true);
        }
        /// <summary>
        /// Records what the user read in the news window. Checking already-read marks all articles
        /// read. Otherwise a clicked article moves the stored last-read ID forward, never back, and
        /// recounts the newer articles. With no click, the stored ID is written back unchanged. The
        /// do-not-notify checkbox is saved only when the window was not closed by cancel and the
        /// box is visible and enabled.
        /// </summary>
        private void ChangeParameterOfUpdateInfo(NotifyNewBlogArticlesWindow window)
        {
            if (window.IsArticleClicked)
            {
                if (window.HasCheckedAlreadyRead)
                {
                    // Already read flag has been checked
                    SetReadAllArticles();
                }
                else
                {
                    int clicked_articleID = window.ClickedArticleID;

                    // Search for IDs smaller than the clicked ID
                    List<int> largerIDs = m_Updates.ListArticleIDs.Where(ID => (clicked_articleID > ID)).ToList();
                    if (largerIDs.Count() >= 0)
                    {
                        int Local_BlogArticlesID = 0;
                        // A stored ID that fails to parse counts as 0, so any positive clicked ID
                        // is treated as newer.
                        int.TryParse(m_Updates.LocalVersion.BlogArticlesID, out Local_BlogArticlesID);

                        // Update only if it is larger than the previous setting
                        if (clicked_articleID > Local_BlogArticlesID)
                        {
                            m_Updates.LocalVersion.BlogArticlesID = clicked_articleID.ToString();
                            m_Updates.SetBlogArticlesID = clicked_articleID.ToString();
                            // New articles are those above the clicked ID. With IDs 10 to 14 and
                            // 12 clicked, two IDs are below, so 5 - 2 - 1 = 2 remain new (13 and
                            // 14). This holds when the clicked ID appears in the list once.
                            m_Updates.Number_NewArticles = m_Updates.ListArticleIDs.Count() - largerIDs.Count() - 1;
                        }
                    }
                    else
                    {
                        m_Updates.SetBlogArticlesID = m_Updates.LocalVersion.BlogArticlesID;
                    }
                }
            }
            else
            {
                if (window.HasCheckedAlreadyRead)
                {
                    SetReadAllArticles();
                }
                else
                {
                    m_Updates.SetBlogArticlesID = m_Updates.LocalVersion.BlogArticlesID;
                }
            }

            if (!window.IsCancelClose && window.checkBoxNotNotify.Visibility == Visibility.Visible && window.checkBoxNotNotify.IsEnabled)
            {
                if (m_Updates != null)
                {
                    bool flg = window.checkBoxNotNotify.IsChecked.Value;
                    m_Updates.LocalVersion.BlogArticlesNotNotify = flg;
                    m_Updates.SetNotNotify_BlogArticlesID = flg;
                }
            }
        }

        /// <summary>
        /// Applies the do-not-notify flag after the news window. The saved setting holds its
        /// negation and is copied to m_Settings. The badge shows the new-article count only when it
        /// is above zero and is null otherwise. The news button is enabled again.
        /// </summary>
        private void ProcessAfterNotifyWindowDisplayed()
        {
            Properties.Settings.Default.Not_NotifyWhatisNew = !m_Updates.GetNotNotify_BlogArticlesID;
            m_Settings.IsWhatisNewNotification = Properties.Settings.Default.Not_NotifyWhatisNew;
            CountingBadge_NewArticles.Badge = (m_Updates.Number_NewArticles > 0) ? (object)m_Updates.Number_NewArticles : null;
            buttonDisplayNews.IsEnabled = true;
        }
        /// <summary>
        /// Downloads a manual to file_path and opens it. It first closes any open viewer of that
        /// file. When the network check returns blank, it backs up the current file, shows a bare
        /// progress window and downloads on the calling thread. A passing checksum records the
        /// version and opens the file; a failed download or checksum sets an error text.
        /// RetriveManualFile then receives the incomplete flag, the backup path and whether a file
        /// existed before.
        /// </summary>
        private void DownloadManuals(string file_path, string downloadURL)
        {
            string dlmsg = "";
            string file_name = Path.GetFileName(file_path);
            // Recorded before the download, which writes to the same path.
            bool backup_for_failure = File.Exists(file_path);
            CloseManual(file_name);
            bool file_incomplete = false;
            string backup_file_path = "";
            using (var client = new WebClient())
            {
                // A blank result means the network check passed. Any other text is a reason, and
                // it is appended to the error message.
                string dummy = _2xUtility.IsNetworkAvailable();
                if (string.IsNullOrWhiteSpace(dummy))
                {
                    backup_file_path = ManualBackup(file_path);
                    ProgressWindow progressWindow = new ProgressWindow()
                    {
                        Owner = this,
                        Title = string.Empty,
                        Height = 80,
                        WindowStyle = WindowStyle.None,
                        WindowStartupLocation = WindowStartupLocation.CenterOwner,
                        AllowsTransparency = true
                    };
                    progressWindow.textBlock1.Content = Properties.Resources.ManualDownloadingNow;
                    progressWindow.ProgressBar1.Visibility = System.Windows.Visibility.Collapsed;
                    progressWindow.buttonCancel.Visibility = System.Windows.Visibility.Hidden;
                    progressWindow.buttonOK.Visibility = System.Windows.Visibility.Hidden;
                    progressWindow.Show();
                    // The short sleep and DoEvents let the progress window draw before the
                    // synchronous DownloadFile blocks this thread.
                    System.Threading.Thread.Sleep(300);
                    _2xUtility.DoEvents();
                    try
                    {
                        client.DownloadFile(new Uri(downloadURL), file_path);
                    }
                    catch (WebException wex)
                    {
                        if (wex.Status != WebExceptionStatus.Success)
                        {
                            dlmsg = Properties.Resources.ManualDownloadErrorTryAfter;
                        }
                        // Any WebException marks the file incomplete for RetriveManualFile.
                        file_incomplete = true;
                    }
                    if (progressWindow != null)
                    {
                        progressWindow.Close();
                    }
                }
                else
                {
                    dlmsg += string.Format(Properties.Resources.mainrbnButtonHelpPDFOpenFailedMsg) + "\n" + dummy;
                }
            }
            if (string.IsNullOrWhiteSpace(dlmsg))
            {
                // Reached only when no error text was set, so the checksum is checked only after a
                // download that set no error.
                if (CheckCheckSumValue(file_path))
                {
                    UpdateManualVersionInfo(file_path);
                    OpenManuals(file_path);
                }
                else
                {
                    // A file that fails the checksum is marked incomplete, and its version entry
                    // is updated with the failure flag.
                    file_incomplete = true;
                    dlmsg = Properties.Resources.ManualDownloadErrorTryAfter;
                    UpdateManualVersionInfo(file_path, true);
                }
            }
            RetriveManualFile(file_incomplete, backup_file_path, file_path, backup_for_failure);
            // With no file at the path, or no file before the download, only the error is shown.
            // Otherwise the user is asked whether to open the file that is there.
            if (!string.IsNullOrWhiteSpace(dlmsg))
            {
                if (!System.IO.File.Exists(file_path))
                {
                    CustomMessageBox.Show(this, dlmsg, Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                if (!backup_for_failure)
                {
                    CustomMessageBox.Show(this, dlmsg, Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                string cfmmsg = Properties.Resources.mainWindowManualOpenConfirmation;
                MessageBoxResult result = CustomMessageBox.Show(this, cfmmsg, Properties.Resources.mainmsgTtlConf, MessageBoxButton.OKCancel, MessageBoxImage.Question);
                if (result == MessageBoxResult.OK)
                {
                    OpenManuals(file_path);
                }
            }
        }
        private void OpenManuals(string file_path)
        {
            try
            {
                // The process name is kept so that CloseManual can find the viewer before a later
                // download. Process.Start returns null when an existing viewer handles the file;
                // the name kept before then stays.
                m_PDFProcessName = System.Diagnostics.Process.Start(file_path)?.ProcessName ?? m_PDFProcessName;
            }
            catch
            {
                CustomMessageBox.Show(this, Properties.Resources.mainrbnButtonHelpPDFOpenFailedMsg, Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Error);
                UpdateManualVersionInfo(file_path, true);
            }
        }
        /// <summary>
        /// Restores SpecificGravity and UnitPrice on a loaded model. It first looks in
        /// listSTDObject for an object of the model's original type with the same comment and
        /// standard size string. If none matches and the original type is not DIY material, it
        /// searches the standard list for that type, matching size string and text. When neither
        /// search matches, the model keeps its values.
        /// </summary>
        private void RepairSpecificGravityData(_2xBoolean model, List<_2xObject> listSTDObject)
        {
            ModelType modelType = model.ModelType;
            ModelType orginalModelType = model.OriginalModelType;
            string standardsizestr = model.StandardSizeStr;
            string comment = model.CommentText;
            bool found_same = false;
            foreach (_2xObject stdModel in listSTDObject)
            {
                ModelType stdModelType = stdModel.ModelType;
                string strCompare = stdModel.CommentText;
                if (orginalModelType == stdModelType && comment == strCompare)
                {
                    string _standardsizestr = stdModel.StandardSizeStr;
                    if (standardsizestr == _standardsizestr)
                    {
                        model.SpecificGravity = stdModel.SpecificGravity;
                        model.UnitPrice = stdModel.UnitPrice;
                        found_same = true;
                        break;
                    }
                }
            }
            if (!found_same && orginalModelType != ModelType.eModelTypeDiyMaterial)
            {
                // The lumber list is the default, so original types outside the five cases below
                // are searched in it.
                List<_2xStandard> searchStandardList = m_StandardManager.ListLumber;
                switch (orginalModelType)
                {
                    case ModelType.eModelTypeLumber:
                        searchStandardList = m_StandardManager.ListLumber;
                        break;
                    case ModelType.eModelTypePineBoard:
                        searchStandardList = m_StandardManager.ListPineBoard;
                        break;
                    case ModelType.eModelTypePlyWood:
                        searchStandardList = m_StandardManager.ListPlywood;
                        break;
                    case ModelType.eModelTypeCylinder:
                        searchStandardList = m_StandardManager.ListCylinder;
                        break;
                    case ModelType.eModelTypeRoundBoard:
                        searchStandardList = m_StandardManager.ListRoundBoard;
                        break;
                }
                foreach (_2xStandard std in searchStandardList)
                {
                    // The size key is built as "X,Y,Z" with the invariant culture's number format.
                    // It has to match the format of StandardSizeStr exactly.
                    string _standardsizestr = std.Size.X.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + std.Size.Y.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + std.Size.Z.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    // Both the size text and the standard text must match, and the first match
                    // wins.
                    if (standardsizestr == _standardsizestr && comment == std.Text)
                    {
                        model.SpecificGravity = std.SpecificGravity;
                        model.UnitPrice = std.UnitPrice;
                        found_same = true;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Collects the loaded objects usable as a repair source: those of the lumber, pine board,
        /// plywood, cylinder, round board or DIY material types. For file versions above 5.0 it
        /// returns an empty list, so RepairSpecificGravityData goes straight to the standard lists.
        /// </summary>
        private List<_2xObject> GetRepairSearchList(List<_2xObject> listObjectModels)
        {
            List<_2xObject> listSTDObject = new List<_2xObject>();

            if (m_FileVersion > 5.0)
                return listSTDObject;

            var filterData = listObjectModels.Where(x => x.ModelType == ModelType.eModelTypeLumber ||
                  x.ModelType == ModelType.eModelTypePineBoard ||
                  x.ModelType == ModelType.eModelTypePlyWood ||
                  x.ModelType == ModelType.eModelTypeCylinder ||
                  x.ModelType == ModelType.eModelTypeRoundBoard ||
                  x.ModelType == ModelType.eModelTypeDiyMaterial);

            if ((filterData != null) && (filterData.Any()))
            {
                listSTDObject = filterData.ToList();
            }

            return listSTDObject;
        }
        /// <summary>
        /// Drops the selected models by min_pos in Y over one to five steps, rendering after each.
        /// More steps are used only in perspective view with animation on: above 0.1 two, above 0.3
        /// three, above 0.5 four, above 1.0 five. Example: min_pos 0.4 gives 3 steps of about
        /// -0.133 each. Afterwards the distance lines follow the new position, and in perspective
        /// view a bump effect plays at the selection.
        /// </summary>
        private void ShowSpecialMoveAnimation(float min_pos, Vector3 v)
        {
            int i;
            int move_count = 1;
            if (m_Camera.viewMode == ViewMode.eViewPerspective && m_Settings.Animation)
            {
                if (min_pos > 0.1f)
                {
                    move_count = 2;
                }
                if (min_pos > 0.3f)
                {
                    move_count = 3;
                }
                if (min_pos > 0.5f)
                {
                    move_count = 4;
                }
                if (min_pos > 1.0f)
                {
                    move_count = 5;
                }
            }
            for (i = 0; i < move_count; i++)
            {
                // v is a struct copy, so setting Y here does not change the caller's vector. X and
                // Z are applied unchanged on every step.
                v.Y = -min_pos / move_count;
                foreach (_2xObject objMoveModel in m_SelectedModels)
                {
                    objMoveModel.LocationMove(v);
                }
                if (m_Settings.Animation == true)
                {
                    MinimumSleep(30);
                }
                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, m_Camera.viewMode == ViewMode.eViewPerspective);
            }
            SetDistanceLineInfo();
            if (m_Camera.viewMode == ViewMode.eViewPerspective)
            {
                ExecuteEffect(BalloonType.typeBump, GetSelectedModelPos(false), "");
            }
        }
        /// <summary>
        /// A null toggle state turns animation off.
        /// </summary>
        private void StatusBarToggleAnimationOnOff_Click(object sender, RoutedEventArgs e)
        {
            bool? isChecked = StatusBarToggleAnimationOnOff.IsChecked;
            bool check = isChecked == null ? false : isChecked.Value;
            m_Settings.Animation = check;
        }
        /// <summary>
        /// Turns the selected models 90 degrees, rendering after each step. With animation that is
        /// nine 10-degree steps; without it, one 90-degree step. Automatic calculation and the
        /// bounding box are off during the steps and back on afterwards, when each model's surface
        /// area is recomputed. Unlike RotationAnimation, it also restores hit testing and disables
        /// its timer, so each start of the timer runs one rotation.
        /// </summary>
        private void RotationAnimationTimer_Tick(object sender, EventArgs e)
        {
            // The wait cursor is shown only for more than 50 selected models and is cleared at the
            // end.
            if (m_SelectedModels.Count > 50)
            {
                Mouse.OverrideCursor = Cursors.Wait;
            }
            m_SoundManager.Play(SoundType.SoundTypeWind);
            foreach (_2xObject model in m_SelectedModels)
            {
                model.AutoCalculation = false;
            }
            m_Manipulator.IsVisible_AABB = false;
            float nRotate = 90.0f;
            const int nMax = 9;
            int nRotMax = m_Settings.Animation ? nMax : 1;
            float nUnitRotate = m_Settings.Animation ? nRotate / nRotMax : nRotate;
            for (int i = 0; i < nRotMax; i++)
            {
                // The axis passed is Operation minus 6, the same as in RotationAnimation.
                RotMultiModel(nUnitRotate, m_Manipulator.Operation - 6);
                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, true);
            }
            foreach (_2xObject model in m_SelectedModels)
            {
                model.AutoCalculation = true;

                // Re-evaluate the surface area of the entire model after rotation
                model.SetSurfaceArea_AABB(false, true);
            }
            m_Manipulator.IsVisible_AABB = true;
            // Shows a "90.0°" balloon at the zero vector once the rotation is done.
            ExecuteEffect(BalloonType.typeEmpty, new Vector3(), "90.0°");
            m_IsRotated = false;
            IsHitTestVisible = true;
            m_RotationAnimationTimer.Enabled = false;
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Moves each selected model down by its own distance in listPos, matched by selection
        /// order. It uses four steps in perspective view with animation and one step otherwise.
        /// listPos needs at least as many entries as m_SelectedModels, or the index throws.
        /// </summary>
        private void Animation_CopyWoodConvAndPutAllFloor(Vector3 v, List<float> listPos)
        {
            int i;
            int move_count = 1;
            if (m_Camera.viewMode == ViewMode.eViewPerspective && m_Settings.Animation)
            {
                move_count = 4;
            }
            for (i = 0; i < move_count; i++)
            {
                int idx = 0;
                foreach (_2xObject objMoveModel in m_SelectedModels)
                {
                    // With four steps, a distance of 2.0 gives -0.5 per step for that model.
                    v.Y = -listPos[idx] / move_count;
                    objMoveModel.LocationMove(v);
                    idx++;
                }
                if (m_Settings.Animation == true)
                {
                    MinimumSleep(30);
                }
                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, m_Camera.viewMode == ViewMode.eViewPerspective);
            }
            SetDistanceLineInfo();
            if (m_Camera.viewMode == ViewMode.eViewPerspective)
            {
                ExecuteEffect(BalloonType.typeBump, GetSelectedModelPos(false), "");
            }
        }
        /// <summary>
        /// Runs the same 90-degree rotation as RotationAnimationTimer_Tick directly, leaving hit
        /// testing and the timer untouched.
        /// </summary>
        private void RotationAnimation()
        {
            if (m_SelectedModels.Count > 50)
            {
                Mouse.OverrideCursor = Cursors.Wait;
            }
            m_SoundManager.Play(SoundType.SoundTypeWind);
            foreach (_2xObject model in m_SelectedModels)
            {
                model.AutoCalculation = false;
            }
            m_Manipulator.IsVisible_AABB = false;
            float nRotate = 90.0f;
            const int nMax = 9;
            int nRotMax = m_Settings.Animation ? nMax : 1;
            float nUnitRotate = m_Settings.Animation ? nRotate / nRotMax : nRotate;
            for (int i = 0; i < nRotMax; i++)
            {
                RotMultiModel(nUnitRotate, m_Manipulator.Operation - 6);
                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, true);
            }
            foreach (_2xObject model in m_SelectedModels)
            {
                model.AutoCalculation = true;

                // Re-evaluate the surface area of the entire model after rotation
                model.SetSurfaceArea_AABB(false, true);
            }
            m_Manipulator.IsVisible_AABB = true;
            ExecuteEffect(BalloonType.typeEmpty, new Vector3(), "90.0°");
            m_IsRotated = false;
            Mouse.OverrideCursor = null;
        }
        /// <summary>
        /// Returns true only when a pv value exists under a fixed EdgeUpdate client key in HKLM,
        /// using the WOW6432Node path on 64-bit Windows. It checks only while a network is
        /// available. When the value is missing, it asks with a message chosen by msgNo. Yes starts
        /// the setup program at a fixed path and leaves m_InstallingWebView2Flg set, so later calls
        /// return false without asking until a check finds the value. Errors are logged and give
        /// false.
        /// </summary>
        private bool CheckWebView2(WebView2InstallMsg msgNo)
        {
            try
            {
                if (NetworkInterface.GetIsNetworkAvailable())
                {
                    string currentProcess = System.IO.Path.GetFileNameWithoutExtension(Application1.ExecutablePath);
                    MessageBoxResult result = MessageBoxResult.Cancel;
                    string regImpPath = @"SOFTWARE\WOW6432Node\Microsoft\EdgeUpdate\Clients\{F3017226-FE2A-4295-8BDF-00C3A9A7E4C5}";

                    if (!Environment.Is64BitOperatingSystem)
                    {
                        regImpPath = @"SOFTWARE\Microsoft\EdgeUpdate\Clients\{F3017226-FE2A-4295-8BDF-00C3A9A7E4C5}";
                    }

                    Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine
                        .OpenSubKey(regImpPath);
                    if (rk != null && rk.GetValue("pv") != null)
                    {
                        m_InstallingWebView2Flg = false;
                        return true;
                    }
                    else
                    {
                        // A setup already started means no second prompt.
                        if (m_InstallingWebView2Flg)
                        {
                            return false;
                        }
                        m_InstallingWebView2Flg = true;

                        // Installing WebView2
                        switch (msgNo)
                        {
                            case MainWindow.WebView2InstallMsg.e_NotifyBrogArticles:
                                result = CustomMessageBox.Show(this, Properties.Resources.MainWindowCheckWebView2Blog, Properties.Resources.mainmsgTtlConf, MessageBoxButton.YesNo, MessageBoxImage.Question);
                                break;
                            case MainWindow.WebView2InstallMsg.e_NotifyUpdate:
                                result = CustomMessageBox.Show(this, Properties.Resources.MainWindowCheckWebView3Upd, Properties.Resources.mainmsgTtlConf, MessageBoxButton.YesNo, MessageBoxImage.Question);
                                break;
                            case MainWindow.WebView2InstallMsg.e_Kicoribin:
                                result = CustomMessageBox.Show(this, Properties.Resources.MainWindowCheckWebView3Kikori, Properties.Resources.mainmsgTtlConf, MessageBoxButton.YesNo, MessageBoxImage.Question);
                                break;
                            default:
                                result = CustomMessageBox.Show(this, Properties.Resources.MainWindowCheckWebView3Cmn, Properties.Resources.mainmsgTtlConf, MessageBoxButton.YesNo, MessageBoxImage.Question);
                                break;
                        }
                        // No or Cancel clears the flag, so the next call asks again.
                        switch (result)
                        {
                            case MessageBoxResult.Yes:
                                Process.Start(@"C:\Program Files (x86)\Example Vendor\caDIY3D-X\MicrosoftEdgeWebview2Setup.exe");
                                break;
                            case MessageBoxResult.Cancel:
                            case MessageBoxResult.No:
                                m_InstallingWebView2Flg = false;
                                break;
                        }
                    }

                }
            }
            catch (Exception error)
            {
                Log _errorLog = Log.GetInstance();
                _errorLog.WriteException(new Exception(error.ToString()));
            }
            return false;
        }
        /// <summary>
        /// Returns false only when a selected model is a DIY material of one of the three wire mesh
        /// types and the user does not confirm with OK; otherwise it returns true. The loop stops
        /// at the first wire mesh found.
        /// </summary>
        private bool IsContinueProcWithWireDiy()
        {
            bool findWireDIY = false;
            foreach (_2xObject m in m_SelectedModels)
            {
                if (findWireDIY == true)
                    break;
                if (m is _2xDiyMaterial)
                {
                    _2xDiyMaterial _2x_diy_mat = m as _2xDiyMaterial;
                    if (_2x_diy_mat != null)
                    {
                        DiyMaterialType matType = _2x_diy_mat.MaterialTypeStr;
                        if (matType == DiyMaterialType.diyMatTypeWireMesh1 || matType == DiyMaterialType.diyMatTypeWireMesh2 || matType == DiyMaterialType.diyMatTypeWireMesh3)
                        {
                            findWireDIY = true;
                        }
                    }
                }
            }
            if (findWireDIY)
            {
                // Confirmation Dialog Box
                string _msg = Properties.Resources.MsgMainWireMatIncluded;
                var result = CustomMessageBox.Show(this, _msg, Properties.Resources.mainmsgTtlConf, MessageBoxButton.OKCancel, MessageBoxImage.Question);
                if (MessageBoxResult.OK == result)
                    return true;
                return false;
            }
            return true;
        }
        /// <summary>
        /// For tube-type DIY materials, sets SpecificGravity on the boolean model from
        /// GetWeightDiyTubeMaterial, using the material's density, thickness and standard size.
        /// Other materials leave it unchanged.
        /// </summary>
        private void SetDiyBasedProcessMaterialWeight(_2xDiyMaterial diyMaterial, _2xBoolean bool_model)
        {
            if (_2xDiyMaterial.IsDiyTubeMaterial(diyMaterial.MaterialTypeStr))
            {
                float matDensity = _2xUtility.GetDiyTubeMaterialDensity(diyMaterial.MaterialTypeStr);
                bool_model.SpecificGravity = _2xUtility.GetWeightDiyTubeMaterial(matDensity, diyMaterial.Thickness, diyMaterial.StandardSize);
            }
        }
    }
}
