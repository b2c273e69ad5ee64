/*
 * Handles a mixed set of main-window tasks. It recolors selected screws and redraws the OpenGL
 * view when it changes size, and it stores a camera per layer, enabling the auto-play controls
 * while any layer has one. It sizes and places the on-screen info balloon. It orients dimension,
 * protractor and comment models from cycled display patterns; RotDimension does the per-axis turns
 * for the dimension setters. It also fetches, verifies and launches an update installer, which
 * runs in order: downloadInstaller starts an asynchronous WebClient download,
 * WebClient_DownloadFileCompleted checks the file with isInstallerUptodate and opens the hidden
 * update window, and startInstallation checks the file again before closing the window and running
 * it. The parts share window fields such as m_SelectedModels, m_Camera, the m_*Pattern cycle
 * fields, m_Updates and m_InstallerDownloading.
 */
using caDiy3D.Properties;
using MahApps.Metro.Controls;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.Wpf;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Management;
using System.Printing;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.IO.Compression;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.IO.Ports;
using Mouse = System.Windows.Input.Mouse;

namespace caDiy3D
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : MahApps.Metro.Controls.MetroWindow, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector {

        /// Screw色変更Click処理
        private void buttonScrewColor_Click(object sender, RoutedEventArgs e)
        {
            // The handler expects a Button sender with a SolidColorBrush background. color starts
            // from that brush, and iconImage stays null unless a color is accepted below, which is
            // what gates the repaint at the end.
            System.Windows.Controls.Button button = sender as System.Windows.Controls.Button;
            SolidColorBrush bb = button.Background as SolidColorBrush;
            System.Windows.Media.Color color = System.Windows.Media.Color.FromArgb(bb.Color.A, bb.Color.R, bb.Color.G, bb.Color.B);
            Canvas iconImage = null;

            // Setting Owner to this window ties the modal picker to the main window, so it stays
            // in front of it while open.
            ColorPickerWindow cpw = new ColorPickerWindow();
            cpw.Owner = this;

            // Only the button named buttonScrewColor is handled. Any other sender name leaves
            // iconImage null, so nothing is applied or repainted.
            if (button.Name == "buttonScrewColor")
            {
                // The picker opens on the last accepted screw color, not on the button's brush.
                cpw.SelectColor = m_ScrewColor;

                // ShowDialog returns true only when the user accepts. On cancel m_ScrewColor and
                // the selected screws keep their colors.
                if (cpw.ShowDialog() == true)
                {
                    // The new color goes to the selected screws through the parameter, then is
                    // stored in m_ScrewColor. The picker reads that value the next time it opens.
                    ApplyScrewColor(cpw.SelectColor);
                    m_ScrewColor = cpw.SelectColor;
                    iconImage = iconScrewColor;
                    color = m_ScrewColor;
                }
            }

            // 色の更新
            if (iconImage != null)
            {
                // The button background and the fill of the icon canvas's first child, which is
                // cast to a Path, both get a fresh brush of the chosen color, so the swatch and
                // the icon match.
                button.Background = new System.Windows.Media.SolidColorBrush(color);
                (iconImage.Children[0] as System.Windows.Shapes.Path).Fill = new System.Windows.Media.SolidColorBrush(color);
            }
        }

        /// <summary>
        /// Recolors every _2xScrew in the current selection and ignores the other selected objects.
        /// It returns early when there is no selection list. An undo step is pushed only if at
        /// least one screw changed, and the scene is redrawn in every case that gets past the null
        /// check.
        /// </summary>
        void ApplyScrewColor(System.Windows.Media.Color ApplyColor)
        {
            if (null == m_SelectedModels)
            {
                return;
            }

            bool changed = false;

            try
            {
                foreach (_2xObject m in m_SelectedModels)
                {
                    // The as-cast yields null for non-screw objects, and those are skipped.
                    _2xScrew g = m as _2xScrew;

                    if (g != null)
                    {
                        // WPF byte channels of 0 to 255 become OpenTK floats of 0 to 1, and alpha
                        // is forced to fully opaque. For example R=255, G=128, B=0 becomes (1.0,
                        // about 0.502, 0.0, 1.0).
                        g.ScrewColor = new Color4(ApplyColor.R / 255.0f, ApplyColor.G / 255.0f, ApplyColor.B / 255.0f, 1.0f);
                        changed = true;
                    }
                }
            }
            finally
            {
                // Sits in finally so the undo push and redraw still run if the loop throws. A
                // selection with no screws records no undo entry but is still redrawn.
                if (changed)
                {
                    UndoPushExecute(false);
                }
                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
            }
        }

        /// <summary>
        /// Passes the new OpenGL control size to m_MakerLink and m_Navigation so both work in the
        /// current viewport, then redraws the scene.
        /// </summary>
        private void glControl1_SizeChanged(object sender, EventArgs e)
        {
            m_MakerLink.ViewWidth = glControl1.Width;
            m_MakerLink.ViewHeight = glControl1.Height;
            m_Navigation.ViewWidth = glControl1.Width;
            m_Navigation.ViewHeight = glControl1.Height;
            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);

            // Blocks the calling UI thread for 100 ms before forcing a layout pass on the WinForms
            // host.
            Thread.Sleep(100);
            WinFormsHost.UpdateLayout();
        }

        /// <summary>
        /// Toggles the recorded camera of the selected layer and does nothing when no LayerListItem
        /// is selected. Checking stores a new camera and always enables the auto-play controls.
        /// Unchecking clears the camera and enables the controls only if another layer still has
        /// one. Both paths mark the drawing as edited.
        /// </summary>
        private void Command_CameraRecordingClicked(bool blnIsChecked)
        {
            LayerListItem item = listBoxLayer.SelectedItem as LayerListItem;
            if (item == null)
            {
                return;
            }

            if (blnIsChecked)
            {
                // The stored camera is built from the current m_Camera. In real print frame mode
                // it is first sized from the current print area, direction and layout.
                _2xCamera pCam = new _2xCamera(m_Camera);
                if (pCam.RealPrintFrameMode)
                {
                    pCam.SetRealSize(m_PrintArea, m_PrintDirection, m_PrintLayout);
                }

                m_SoundManager.Play(SoundType.SoundTypeCamera);
                // Assigning the camera here lets the following calls see it:
                // setPrintingCamearaInformation only adds a dictionary entry when item.Camera is
                // not null.
                item.Camera = pCam;

                //表示レイヤーを変更する。
                item.SetVisibleLayer(listBoxLayer);
                updatePlayButtonsAndPrintingCameraInfo(item, blnIsChecked);
            }
            else
            {
                m_SoundManager.Play(SoundType.SoundTypeDelete);
                item.Camera = null;

                // Runs after item.Camera is set to null, so the scan only finds cameras that other
                // layers still hold.
                bool blnBtnEnabled = isAutoPlayButtonEnabled();
                updatePlayButtonsAndPrintingCameraInfo(item, blnIsChecked, blnBtnEnabled);
            }
            DrawingEdited();
        }

        /// <summary>
        /// Updates the four auto-play controls and syncs the print-camera dictionary entry for the
        /// layer. The enabled flag defaults to true because the checked path has just given a layer
        /// a camera.
        /// </summary>
        private void updatePlayButtonsAndPrintingCameraInfo(LayerListItem item, bool blnIsCheced, bool blnBtnEnabled = true)
        {
            setAutoPlayButton(blnBtnEnabled);
            setPrintingCamearaInformation(item);
        }

        /// <summary>
        /// Keeps m_DicCameraInfoNormalPrinting in step with the layer's camera, keyed by the
        /// layer's text. An entry is added from the layer's camera only when that key is absent, so
        /// an existing entry with the same text is kept rather than replaced. Layers that share a
        /// text share one entry, and clearing either camera removes it.
        /// </summary>
        private void setPrintingCamearaInformation(LayerListItem item)
        {
            string CameraIndex = item.LayerText;
            int IntCam = item.Camera == null ? 0 : 1;

            if (IntCam != 0)
            {
                if (!m_DicCameraInfoNormalPrinting.ContainsKey(CameraIndex))
                    m_DicCameraInfoNormalPrinting.Add(CameraIndex, new _2xCamera(item.Camera));

            }
            else
            {
                if (m_DicCameraInfoNormalPrinting.ContainsKey(CameraIndex))
                    m_DicCameraInfoNormalPrinting.Remove(CameraIndex);

            }
        }

        /// <summary>
        /// Returns true at the first layer item that holds a camera. An empty list, or items that
        /// are not LayerListItem, give false.
        /// </summary>
        private bool isAutoPlayButtonEnabled()
        {
            bool blnBtnEnabled = false;

            foreach(object objLayer in listBoxLayer.Items)
            {
                LayerListItem item = objLayer as LayerListItem;
                if(( item != null) && (item.Camera != null ))
                {
                    blnBtnEnabled = true;
                    break;
                }
            }
            return blnBtnEnabled;
        }

        /// <summary>
        /// The normal and walkthrough auto-play buttons and their stop-time combos are always
        /// enabled or disabled together.
        /// </summary>
        private void setAutoPlayButton(bool blnEnabled)
        {
            tbButtonPlayAuto.IsEnabled = blnEnabled;
            comboPlay_StopTime.IsEnabled = blnEnabled;

            tbButtonWalkthroughPlayAuto.IsEnabled = blnEnabled;
            comboPlay_WalkthroughStopTime.IsEnabled = blnEnabled;
        }

        /// <summary>
        /// Maps the status-bar perspective combo to a PersMode. Index 2 gives Medium and 3 gives
        /// Strong; every other index, including 0, 1 and -1 for no selection, gives Weak.
        /// </summary>
        private PersMode getPresentPerspective()
        {
            PersMode perspectiveMode = PersMode.e_PersWeak;

            switch (cmbStatusBarPers.SelectedIndex)
            {
                case 2:
                    perspectiveMode = PersMode.e_PersMedium;
                    break;

                case 3:
                    perspectiveMode = PersMode.e_PersStrong;
                    break;

                default:
                    perspectiveMode = PersMode.e_PersWeak;
                    break;
            }

            return perspectiveMode;
        }

        /// <summary>
        /// Returns a scale factor from the height of the working area of the screen that holds the
        /// window's top-left corner. That height turns into a per-pixel value, which is multiplied
        /// by the camera distance in the orthographic case.
        /// </summary>
        private float coneDragStandardValue()
        {
            float ret = 1.0f;

            // Confirm the screen size
            Rectangle rect = System.Windows.Forms.Screen.GetWorkingArea(new System.Drawing.Point((int)this.Left, (int)this.Top));
            int intScreenHeight = rect.Height;

            // calculate the size of pixel per 1 mm.
            float pixel = 0.364f / intScreenHeight;

            // In perspective view outside real-print-frame mode, the factor grows with the field
            // of view and the manipulator's distance from the camera. For example, fov 45,
            // distance 200 and a 1000-pixel-high screen give 45 × 200 × 0.000364 × 0.048 ≈ 0.157.
            if ((m_Camera.viewMode == ViewMode.eViewPerspective) && (m_Camera.RealPrintFrameMode == false))
            {//透視図モードかつ、現物表示モードでない時
                OpenTK.Vector3 v = new OpenTK.Vector3();
                v = m_Manipulator.DrawLocation() - (OpenTK.Vector3)m_Camera.vPosition;

                ret = (float)(m_Camera.fov * v.Length) * pixel * 0.048f;
            }
            else
            {//正投影図モード時
                // In every other view only the camera distance counts. For example, dist 500 on a
                // 1000-pixel-high screen gives 500 × 0.000364 = 0.182.
                ret = (float)m_Camera.dist * pixel;
            }
  
            return ret;
        }
        
        /// <summary>
        /// Draws the balloon that shows the manipulator's information text. With text present, it
        /// draws only while a manipulator operation is active, either the manipulator's own or the
        /// recorded m_ManipulatorOperation. With no text it draws the plain balloon. Text with no
        /// active operation draws nothing.
        /// </summary>
        private void drawBalloonInformation()
        {
            if (m_Manipulator.Infomation.Length > 0)
            {
                if ((m_Manipulator.Operation > 0) || (m_ManipulatorOperation > 0))
                {
                    OpenTK.Vector3 tempDrawPointInWorld = new Vector3();
                    System.Drawing.Point tempDrawPointForGL = new System.Drawing.Point();
                    string tempUnit = "";
                    switch (m_Manipulator.Mode)
                    {
                        case ModelingMode.eModelingMove:
                        case ModelingMode.eModelingSize:
                        case ModelingMode.eModelingRound:
                            {
                                // With fixed input, the anchor comes from the location of the
                                // recorded m_ManipulatorOperation instead of the manipulator's
                                // current draw location.
                                if (true == m_Balloon.InputFixed)
                                {
                                    tempDrawPointInWorld = m_Manipulator.GetDrawLocation(m_ManipulatorOperation);
                                }
                                else
                                {
                                    tempDrawPointInWorld = m_Manipulator.DrawLocation();
                                }

                                // WorldToScreen gives a window point that is then moved 5 pixels
                                // in X and flipped for OpenGL's bottom-up Y with a further 5-pixel
                                // shift. For example, a control height of 600 and Y=100 give 600 −
                                // 100 − 5 = 495.
                                tempDrawPointForGL = WorldToScreen(tempDrawPointInWorld);
                                tempDrawPointForGL.X += 5;
                                tempDrawPointForGL.Y = this.glControl1.Height - tempDrawPointForGL.Y - 5;
                                
                                double tempLen;
                                // The unit mm is added only when the information text parses as a
                                // number with the current culture. For example "12.5" gets mm,
                                // while non-numeric text gets no unit.
                                if (double.TryParse(m_Manipulator.Infomation, out tempLen))
                                {
                                    tempUnit = "mm";
                                }
                            }
                            break;
                        case ModelingMode.eModelingCut:
                            {
                                // Cut mode always anchors at the current draw location, with the
                                // same 5-pixel offsets, and never adds a unit.
                                tempDrawPointInWorld = m_Manipulator.DrawLocation();
                                tempDrawPointForGL = WorldToScreen(tempDrawPointInWorld);
                                tempDrawPointForGL.X += 5;
                                tempDrawPointForGL.Y = this.glControl1.Height - tempDrawPointForGL.Y - 5;
                            }
                            break;
                        default:
                            // Other modes anchor at the manipulator's location for index 13, apply
                            // only the Y flip with no 5-pixel offsets, and show no unit.
                            tempDrawPointInWorld = m_Manipulator.GetDrawLocation(13);
                            tempDrawPointForGL = WorldToScreen(tempDrawPointInWorld);
                            tempDrawPointForGL.Y = this.glControl1.Height - tempDrawPointForGL.Y;
                            break;
                    }
                    m_Balloon.DrawPoint = tempDrawPointForGL;
                    m_Balloon.DrawBalloonInfo(this.glControl1.Width, this.glControl1.Height,
                        m_Manipulator.Infomation, tempUnit);
                }
            }
            else
            {
                m_Balloon.DrawBalloon(this.glControl1.Width, this.glControl1.Height);
            }
        }

        /// <summary>
        /// Moving the main window disables the balloon and redraws the scene.
        /// </summary>
        private void MetroWindow_LocationChanged(object sender, EventArgs e)
        {
            BalloonDisable();
            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
        }

        /// <summary>
        /// Turns a model about one of its own local axes by angle degrees. Modes 1 and 4 use Z, 2
        /// and 5 use Y, and 3 and 6 use X. Mode −1, an angle of exactly 0 or any other mode returns
        /// without a change. The current orientation is read from the model, so successive calls
        /// build on each other.
        /// </summary>
        private void RotDimension(_2xObject objDim, int mode = -1, float angle = 0.00f)
        {
            OpenTK.Vector3d v;
            OpenTK.Vector3d ev = new OpenTK.Vector3d(0.00f, 0.00f, 0.00f);

            // 回転角度が 0度の場合は、回転しない。
            if (mode == -1 || angle == 0.00f)
            {
                return;
            }

            switch (mode)
            {
                case 1:
                    ev.Z = 1.00f;
                    break;
                case 2:
                    ev.Y = 1.00f;
                    break;
                case 3:
                    ev.X = 1.00f;
                    break;
                case 4:
                    ev.Z = 1.00f;
                    break;
                case 5:
                    ev.Y = 1.00f;
                    break;
                case 6:
                    ev.X = 1.00f;
                    break;
                default:
                    return;
            }

            OpenTK.Matrix4d M1 = new OpenTK.Matrix4d();
            {
                // A zero vector stays zero under any rotation, so the pivot v computed here equals
                // the model's own location.
                _2xObject model = objDim;
                OpenTK.Vector3d vVector = new OpenTK.Vector3d(0.00f, 0.00f, 0.00f);

                M1 = OpenTK.Matrix4d.CreateFromQuaternion(
                    new Quaterniond(model.Quaternion.X, model.Quaternion.Y, model.Quaternion.Z, model.Quaternion.W));

                vVector = Vector3d.Transform(vVector, M1);

                v.X = vVector.X + model.Location.X;
                v.Y = vVector.Y + model.Location.Y;
                v.Z = vVector.Z + model.Location.Z;           
            }
            // 自分の軸方向をベクトルに変換
            Quaterniond Q = new Quaterniond(objDim.Quaternion.X,
                                            objDim.Quaternion.Y,
                                            objDim.Quaternion.Z,
                                            objDim.Quaternion.W);

            OpenTK.Matrix4d M = new OpenTK.Matrix4d();
            M = OpenTK.Matrix4d.CreateFromQuaternion(Q);

            // Converts the chosen local axis into world space with the model's current
            // orientation, so the turn is about the model's axis rather than the world axis.
            ev = Vector3d.Transform(ev, M);

            // 回転クォータニオン生成
            Quaterniond newRot = Quaterniond.FromAxisAngle(ev, (angle * Math.PI / 180));
            Matrix4d M2 = new Matrix4d();
            M2 = Matrix4d.CreateFromQuaternion(newRot);

            Vector3d vPos = new Vector3d();
            vPos.X = objDim.Location.X;
            vPos.Y = objDim.Location.Y;
            vPos.Z = objDim.Location.Z;

            // Because v equals the location, this offset is zero and newPos works out to the
            // existing location; only the orientation changes.
            ev = vPos - v;
            ev = Vector3d.Transform(ev, M2);

            Vector3 newPos = new Vector3((float)(v.X + ev.X), 
                                         (float)(v.Y + ev.Y), 
                                         (float)(v.Z + ev.Z));

            Quaterniond tempQ = new Quaterniond(objDim.Quaternion.X,
                                            objDim.Quaternion.Y,
                                            objDim.Quaternion.Z,
                                            objDim.Quaternion.W);
            // Putting newRot on the left applies the new world-space rotation after the model's
            // existing orientation.
            Quaterniond newQ = newRot * tempQ;

            _2xObject model1 = objDim;
            model1.Quaternion = new Quaternion((float)newQ.X, (float)newQ.Y, (float)newQ.Z, (float)newQ.W);
            model1.Location = newPos;
        }

        /// <summary>
        /// Fits a dimension model between two points. Its length Z is the distance, its width X is
        /// 0.3 and its Y size is 0. It sits at the midpoint, and its local Z is turned onto the
        /// direction from End to Start. For example, Start (10,0,0) and End (0,0,0) give length 10,
        /// location (5,0,0) and a 90° turn about Y.
        /// </summary>
        private void setPointSelectedDimensionValue(_2xObject model, Vector3 Start, Vector3 End)
        {
            Vector3 vector = Start - End;
            model.Size = new Vector3(0.3f, 0.00f, (float)vector.Length);
            model.Location = Start - (vector / 2);

            // Z軸を基準にしたオプジェクトの3D回転
            vector.Normalize();

            int intDimPtrnFst = -1;
            float fltDimPtrnFstDegree = 0.00f;
            int intDimPtrnScd = -1;
            float fltDimPtrnScdDegree = 0.00f;

            // When X or Y of the direction is zero, a single axis-angle turn from Z is used. The
            // axis is Z × direction and the angle comes from acos of the dot product. For (1,0,0)
            // that is axis (0,1,0) and angle π/2, which maps Z onto X.
            if ((vector.X == 0) || (vector.Y == 0))
            {
                Vector3 axis = Vector3.Cross(Vector3.UnitZ, vector);
                float angle = (float)Math.Acos(Vector3.Dot(Vector3.UnitZ, vector));
                model.Quaternion = Quaternion.FromAxisAngle(axis, angle);
            }
            else
            {
                //Z軸を2D上に射影したベクトルを求める。 
                Vector3 v = new Vector3(vector.X, 0, vector.Z);

                //Z軸を基準としたY軸を中心に射影した角度を求める。
                float Ay = (float)Math.Acos(Vector3.Dot(Vector3.UnitZ, v.Normalized()));

                // Screwの向きによりY回転角度を調整する。
                if (v.X < 0) Ay *= -1;

                // Y軸を回転軸とした軸の回転
                Quaternion Q2 = Quaternion.FromAxisAngle(Vector3.UnitY, Ay);

                // 上記で作成した軸にM_Startを回転した時の傾き方を求める。
                Vector3 axv = Vector3.TransformPosition(Vector3.UnitZ, Matrix4.CreateFromQuaternion(Q2));

                // d is the cosine between the direction and the yawed Z axis, capped at 1 because
                // float rounding can push it above 1, and acos of that would be NaN. For the
                // direction (1,1,1)/√3 the yaw is 45° and d ≈ 0.816, so the tilt is about 35.3°.
                double d;
                d = (Vector3.Dot(vector, axv.Normalized()));
                if (d > (double)1) d = (double)1;

                //ラインを終点をＸ軸上の垂直線の射影するベクトルを求める。
                float Ax = (float)Math.Acos(d);
                Quaternion Q3 = Quaternion.FromAxisAngle(Vector3.UnitX, Ax);

                model.Quaternion = Q2 * Q3;
            }

            // Dimension値の向きを調整する。
            if (m_DimDirPtrnPointSelected != eDimensionPointSelectedPattern.Right)
            {
                switch (m_DimDirPtrnPointSelected)
                {
                    case eDimensionPointSelectedPattern.Left:
                        intDimPtrnFst = 1;
                        fltDimPtrnFstDegree = 180;
                        intDimPtrnScd = 3;
                        fltDimPtrnScdDegree = 180;
                        break;
                    case eDimensionPointSelectedPattern.Left_Reverse:
                        intDimPtrnFst = 1;
                        fltDimPtrnFstDegree = 180;
                        break;
                    case eDimensionPointSelectedPattern.Top:
                        intDimPtrnFst = 1;
                        fltDimPtrnFstDegree = 90;
                        intDimPtrnScd = 3;
                        fltDimPtrnScdDegree = 180;
                        break;
                    case eDimensionPointSelectedPattern.Top_Reverse:
                        intDimPtrnFst = 1;
                        fltDimPtrnFstDegree = 90;
                        break;
                    case eDimensionPointSelectedPattern.Bottom_Reverse:
                        intDimPtrnFst = 1;
                        fltDimPtrnFstDegree = 270;
                        break;
                    case eDimensionPointSelectedPattern.Bottom:
                        intDimPtrnFst = 1;
                        fltDimPtrnFstDegree = -90;
                        break;
                    case eDimensionPointSelectedPattern.Right_Reverse:
                        intDimPtrnFst = 3;
                        fltDimPtrnFstDegree = 180;
                        break;
                }
            }

            // A turn runs only when both a mode and a non-zero angle were set. The first turn
            // changes the model's axes before the second reads them, so swapping the order gives a
            // different result.
            if ((intDimPtrnFst != -1) && (fltDimPtrnFstDegree != 0))
            {
                RotDimension(model, intDimPtrnFst, fltDimPtrnFstDegree);
            }
            if ((intDimPtrnScd != -1) && (fltDimPtrnScdDegree != 0))
            {
                RotDimension(model, intDimPtrnScd, fltDimPtrnScdDegree);
            }
        }

        /// <summary>
        /// Orients and places a face-selected dimension model. intDimPos picks which of the face's
        /// dimensions is meant, 0 or 1. The result depends on that and on m_FaceSelectedPattern:
        /// first an optional flip, then a move by one of the hot face model's sizes. Pattern1 and
        /// any unmatched position change nothing.
        /// </summary>
        private void setFaceSelectedDimensionValue(_2xObject objDimensionModel, _2xObject objHotFaceModel, int intDimPos)
        {
            int intDimPattnFst = -1;
            float fltDimPattnFstDegree = 0;

            int intDimPattnScd = -1;
            float fltDimPattnScdDegree = 0;

            OpenTK.Vector3 v;
            // Pattern2 at position 1, Pattern4 at position 0 and Pattern3 at either position flip
            // the dimension by 180° about its Z axis and then 180° about its X axis.
            switch (m_FaceSelectedPattern)
            {
                case eFaceSelectedPattern.Pattern2:
                    {
                        {
                            if (intDimPos == 1)
                            {
                                intDimPattnFst = 1;
                                fltDimPattnFstDegree = 180;
                                intDimPattnScd = 3;
                                fltDimPattnScdDegree = 180;
                            }
                        }
                    }
                    break;
                case eFaceSelectedPattern.Pattern4:
                    {
                        if (intDimPos == 0)
                        {
                            intDimPattnFst = 1;
                            fltDimPattnFstDegree = 180;
                            intDimPattnScd = 3;
                            fltDimPattnScdDegree = 180;
                        }
                    }
                    break;
                case eFaceSelectedPattern.Pattern3:
                    {
                        switch (intDimPos)
                        {
                            case 0:
                                {
                                    intDimPattnFst = 1;
                                    fltDimPattnFstDegree = 180;
                                    intDimPattnScd = 3;
                                    fltDimPattnScdDegree = 180;
                                }
                                break;
                            case 1:
                                {
                                    intDimPattnFst = 1;
                                    fltDimPattnFstDegree = 180;
                                    intDimPattnScd = 3;
                                    fltDimPattnScdDegree = 180;
                                }
                                break;
                        }
                    }
                    break;
            }

            if ((intDimPattnFst != -1) && (fltDimPattnFstDegree != 0))
            {
                RotDimension(objDimensionModel, intDimPattnFst, fltDimPattnFstDegree);
            }
            if ((intDimPattnScd != -1) && (fltDimPattnScdDegree != 0))
            {
                RotDimension(objDimensionModel, intDimPattnScd, fltDimPattnScdDegree);
            }

            v = new Vector3(0.00f, 0.00f, 0.00f);
            // Picks one signed size of the hot face model as an offset, by pattern, face and
            // position. For example, Pattern4 on the Top face at position 0 with Size.Z = 20 gives
            // (0,0,20), and Pattern4 on Right, Left, Front or Back gives −Size.Y.
            switch (m_FaceSelectedPattern)
            {
                case eFaceSelectedPattern.Pattern2:
                    {
                        switch (objHotFaceModel.HotFaceIndex)
                        {
                            case FaceIndex.Top:
                            case FaceIndex.Bottom:
                                if (intDimPos == 1)
                                {
                                    v.X = -(objHotFaceModel.Size.X);
                                }
                                break;
                            case FaceIndex.Right:
                                if (intDimPos == 1)
                                {
                                    v.Z = objHotFaceModel.Size.Z;
                                }
                                break;
                            case FaceIndex.Left:
                                if (intDimPos == 1)
                                {
                                    v.Z = -(objHotFaceModel.Size.Z);
                                }
                                break;
                            case FaceIndex.Front:
                                if (intDimPos == 1)
                                {
                                    v.X = -(objHotFaceModel.Size.X);
                                }
                                break;
                            case FaceIndex.Back:
                                if (intDimPos == 1)
                                {
                                    v.X = (objHotFaceModel.Size.X);
                                }
                                break;
                        }
                    }
                    break;
                case eFaceSelectedPattern.Pattern4:
                    {
                        switch (objHotFaceModel.HotFaceIndex)
                        {
                            case FaceIndex.Top:
                                if (intDimPos == 0)
                                {
                                    v.Z = objHotFaceModel.Size.Z;
                                }
                                break;
                            case FaceIndex.Bottom:
                                if (intDimPos == 0)
                                {
                                    v.Z = -(objHotFaceModel.Size.Z);
                                }
                                break;
                            case FaceIndex.Right:
                                if (intDimPos == 0)
                                {
                                    v.Y = -(objHotFaceModel.Size.Y);
                                }
                                break;
                            case FaceIndex.Left:
                                if (intDimPos == 0)
                                {
                                    v.Y = -(objHotFaceModel.Size.Y);
                                }
                                break;
                            case FaceIndex.Front:
                                if (intDimPos == 0)
                                {
                                    v.Y = -(objHotFaceModel.Size.Y);
                                }
                                break;
                            case FaceIndex.Back:
                                if (intDimPos == 0)
                                {
                                    v.Y = -(objHotFaceModel.Size.Y);
                                }
                                break;
                        }
                    }
                    break;
                case eFaceSelectedPattern.Pattern3:
                    {
                        switch (objHotFaceModel.HotFaceIndex)
                        {
                            case FaceIndex.Top:
                                switch (intDimPos)
                                {
                                    case 0:
                                        {
                                            v.Z = objHotFaceModel.Size.Z;
                                        }
                                        break;
                                    case 1:
                                        {
                                            v.X = (-objHotFaceModel.Size.X);
                                        }
                                        break;
                                }
                                break;
                            case FaceIndex.Bottom:
                                switch (intDimPos)
                                {
                                    case 0:
                                        {
                                            v.Z = (-objHotFaceModel.Size.Z);
                                        }
                                        break;
                                    case 1:
                                        {
                                            v.X = (-objHotFaceModel.Size.X);
                                        }
                                        break;
                                }
                                break;
                            case FaceIndex.Right:
                                switch (intDimPos)
                                {
                                    case 0:
                                        {
                                            v.Y = (-objHotFaceModel.Size.Y);
                                        }
                                        break;
                                    case 1:
                                        {
                                            v.Z = objHotFaceModel.Size.Z;
                                        }
                                        break;
                                }
                                break;
                            case FaceIndex.Left:
                                switch (intDimPos)
                                {
                                    case 0:
                                        {
                                            v.Y = (-objHotFaceModel.Size.Y);
                                        }
                                        break;
                                    case 1:
                                        {
                                            v.Z = (-objHotFaceModel.Size.Z);
                                        }
                                        break;
                                }
                                break;
                            case FaceIndex.Front:
                                switch (intDimPos)
                                {
                                    case 0:
                                        {
                                            v.Y = (-objHotFaceModel.Size.Y);
                                        }
                                        break;
                                    case 1:
                                        {
                                            v.X = (-objHotFaceModel.Size.X);
                                        }
                                        break;
                                }
                                break;
                            case FaceIndex.Back:
                                {
                                    switch (intDimPos)
                                    {
                                        case 0:
                                            {
                                                v.Y = (-objHotFaceModel.Size.Y);
                                            }
                                            break;
                                        case 1:
                                            {
                                                v.X = (objHotFaceModel.Size.X);
                                            }
                                            break;
                                    }
                                }
                                break;
                        }
                    }
                    break;
            }
            // A zero offset skips the move, which also covers a selected size component that is 0.
            // Otherwise the offset is rotated by the hot face model's orientation into world space
            // before LocationMove.
            if ((v.X != 0.00f) || (v.Y != 0.00f) || (v.Z != 0.00f))
            {
                v = Vector3.Transform(v, objHotFaceModel.Quaternion);
                objDimensionModel.LocationMove(v);
            }
        }

        /// <summary>
        /// The increment steps through the enum's numeric order, and after Right_Reverse the
        /// pattern restarts at Right, so each call advances the point-selected direction by one
        /// step.
        /// </summary>
        private void ChangePointSelectedDimensionDirection()
        {
            m_DimDirPtrnPointSelected++;
            if (m_DimDirPtrnPointSelected > eDimensionPointSelectedPattern.Right_Reverse)
            {
                m_DimDirPtrnPointSelected = eDimensionPointSelectedPattern.Right;
            }
        }

        /// <summary>
        /// Cycles the face pattern in numeric order and wraps after Pattern4 to Pattern1, which
        /// setFaceSelectedDimensionValue leaves unflipped and unmoved.
        /// </summary>
        private void ChangeFaceSelectedDimensionDirection()
        {
            m_FaceSelectedPattern++;
            if (m_FaceSelectedPattern > eFaceSelectedPattern.Pattern4)
            {
                m_FaceSelectedPattern = eFaceSelectedPattern.Pattern1;
            }
        }

        /// <summary>
        /// Escape in the balloon closes it and redraws the scene.
        /// </summary>
        private void Balloon_EscapeKeyDown(object sender, EventArgs e)
        {
            BalloonDisable();
            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
        }

        /// <summary>
        /// Focus moving into the balloon itself or onto the OpenGL control keeps the balloon open.
        /// Only focus leaving both of them disables it and redraws.
        /// </summary>
        private void Balloon_LostFocus(object sender, EventArgs e)
        {
            if (m_Balloon.IsFocus || this.glControl1.Focused)
            {
                return;
            }

            BalloonDisable();
            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
        }

        /// <summary>
        /// Cycles through twelve protractor patterns and wraps back to the first after
        /// dispPattern12.
        /// </summary>
        private void ChangeProtractorDispDirection()
        {
            m_ProtractorDispPattern++;
            if (m_ProtractorDispPattern > eProtractorDispPattern.dispPattern12)
            {
                m_ProtractorDispPattern = eProtractorDispPattern.dispPattern1;
            }
        }

        /// <summary>
        /// Cycles through eight comment patterns and wraps after dispPattern8.
        /// </summary>
        private void ChangeCommentDispDirection()
        {
            m_CommentDispPattern++;
            if (m_CommentDispPattern > eCommentDispPattern.dispPattern8)
            {
                m_CommentDispPattern = eCommentDispPattern.dispPattern1;
            }
        }

        /// <summary>
        /// Cycles through four screw patterns and wraps after dispPattern4.
        /// </summary>
        private void ChangeScrewDispDirection()
        {
            m_ScrewDispPattern++;
            if (m_ScrewDispPattern > eScrewDispPattern.dispPattern4)
            {
                m_ScrewDispPattern = eScrewDispPattern.dispPattern1;
            }
        }

        /// <summary>
        /// Cycles through four picture patterns and wraps after dispPattern4.
        /// </summary>
        private void ChangePictureDispDirection()
        {
            m_PictureDispPattern++;
            if (m_PictureDispPattern > ePictureDispPattern.dispPattern4)
            {
                m_PictureDispPattern = ePictureDispPattern.dispPattern1;
            }
        }

        /// <summary>
        /// Replaces the preview protractor's orientation with one built from the current pattern; a
        /// null model is ignored. Patterns come in groups of four. Patterns 1 to 4 have no base
        /// tilt, 5 to 8 tilt +90° about X, and 9 to 12 turn −90° about Z.
        /// </summary>
        private void RotPreviewedProtractor(_2xObject model)
        {
            if (model == null)
            {
                return;
            }

            double cDegree = 0;
            Vector3 V = new Vector3();

            Quaternion qRot = new Quaternion(0.00f, 0.00f, 0.00f, 1.00f);
            switch (m_ProtractorDispPattern)
            {
                case eProtractorDispPattern.dispPattern5:
                case eProtractorDispPattern.dispPattern6:
                case eProtractorDispPattern.dispPattern7:
                case eProtractorDispPattern.dispPattern8:
                    {
                        V = Vector3.UnitX;
                        cDegree = 90;
                        qRot = Quaternion.FromAxisAngle(V, (float)(cDegree * Math.PI / 180));
                    }
                    break;
                case eProtractorDispPattern.dispPattern9:
                case eProtractorDispPattern.dispPattern10:
                case eProtractorDispPattern.dispPattern11:
                case eProtractorDispPattern.dispPattern12:
                    {
                        V = Vector3.UnitZ;
                        cDegree = -90;
                        qRot = Quaternion.FromAxisAngle(V, ((float)(cDegree * Math.PI / 180)));
                    }
                    break;
            }

            // The position inside the group picks a spin of 0°, 90°, 180° or 270° about Y,
            // multiplied after the base tilt. For example, dispPattern7 is +90° about X combined
            // with 180° about Y, and dispPattern1 stays the identity.
            switch (m_ProtractorDispPattern)
            {
                case eProtractorDispPattern.dispPattern1:
                case eProtractorDispPattern.dispPattern5:
                case eProtractorDispPattern.dispPattern9:
                    {
                        cDegree = 0;
                    }
                    break;
                case eProtractorDispPattern.dispPattern2:
                case eProtractorDispPattern.dispPattern6:
                case eProtractorDispPattern.dispPattern10:
                    {
                        cDegree = 90;
                    }
                    break;
                case eProtractorDispPattern.dispPattern3:
                case eProtractorDispPattern.dispPattern7:
                case eProtractorDispPattern.dispPattern11:
                    {
                        cDegree = 180;
                    }
                    break;
                case eProtractorDispPattern.dispPattern4:
                case eProtractorDispPattern.dispPattern8:
                case eProtractorDispPattern.dispPattern12:
                    {
                        cDegree = 270;
                    }
                    break;
            }
            if (cDegree != 0)
            {
                V = Vector3.UnitY;
                qRot = qRot * Quaternion.FromAxisAngle(V, (float)(cDegree * Math.PI / 180));
            }

            model.Quaternion = qRot;
        }

        /// <summary>
        /// Replaces the preview comment's orientation with one built from the current pattern; a
        /// null model is ignored. Patterns 1 to 4 spin about Y by 0°, 90°, 180° or 270°. Patterns 5
        /// to 8 first tilt −90° about X and then spin about Z by the same steps, so dispPattern5 is
        /// the tilt alone.
        /// </summary>
        private void RotPreviewedComment(_2xObject model)
        {
            if (model == null)
            {
                return;
            }

            double cDegree = 0;
            Vector3 V = new Vector3();

            Quaternion qRot = new Quaternion(0.00f, 0.00f, 0.00f, 1.00f);
            switch (m_CommentDispPattern)
            {
                case eCommentDispPattern.dispPattern5:
                case eCommentDispPattern.dispPattern6:
                case eCommentDispPattern.dispPattern7:
                case eCommentDispPattern.dispPattern8:
                    {
                        V = Vector3.UnitX;
                        cDegree = -90;
                        qRot = Quaternion.FromAxisAngle(V, (float)(cDegree * Math.PI / 180));
                    }
                    break;
            }

            switch (m_CommentDispPattern)
            {
                case eCommentDispPattern.dispPattern1:
                    {
                        cDegree = 0;
                    }
                    break;
                case eCommentDispPattern.dispPattern2:
                    {
                        V = Vector3.UnitY;
                        cDegree = 90;
                    }
                    break;
                case eCommentDispPattern.dispPattern3:
                    {
                        V = Vector3.UnitY;
                        cDegree = 180;
                    }
                    break;
                case eCommentDispPattern.dispPattern4:
                    {
                        V = Vector3.UnitY;
                        cDegree = 270;
                    }
                    break;
                case eCommentDispPattern.dispPattern5:
                    {
                        V = Vector3.UnitZ;
                        cDegree = 0;
                    }
                    break;
                case eCommentDispPattern.dispPattern6:
                    {
                        V = Vector3.UnitZ;
                        cDegree = 90;
                    }
                    break;
                case eCommentDispPattern.dispPattern7:
                    {
                        V = Vector3.UnitZ;
                        cDegree = 180;
                    }
                    break;
                case eCommentDispPattern.dispPattern8:
                    {
                        V = Vector3.UnitZ;
                        cDegree = 270;
                    }
                    break;
            }
            if (cDegree != 0)
            {
                qRot = qRot * Quaternion.FromAxisAngle(V, (float)(cDegree * Math.PI / 180));
            }
            model.Quaternion = qRot;
        }

        /// <summary>
        /// Gives File.Exists's answer, which is false for a missing file and also for a null, empty
        /// or invalid path.
        /// </summary>
        bool exitsInstaller(string installerPath)
        {
            if (System.IO.File.Exists(installerPath) == true)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns null for an empty name, ".", "..", or any character invalid in a file name,
        /// which includes the directory separators and the drive colon. Accepted names are joined
        /// onto _2xUtility.TempPath as a bare file name.
        /// </summary>
        private static string getInstallerPath(string installerName)
        {
            if (string.IsNullOrEmpty(installerName) ||
                installerName == "." || installerName == ".." ||
                installerName.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) >= 0)
            {
                return null;
            }

            return System.IO.Path.Combine(_2xUtility.TempPath, installerName);
        }

        /// <summary>
        /// Checks the installer in the temp folder against the latest-version record. A missing
        /// record, a rejected name, a missing file or any error while reading or hashing gives
        /// false. True needs both the byte length and the SHA-256 text to match, and the text is
        /// compared with exact, case-sensitive string equality.
        /// </summary>
        bool isInstallerUptodate(_2xUpdates updateInfos)
        {
            if (updateInfos.LatestVersion == null)
            {
                return false;
            }

            var installerName = updateInfos.LatestVersion.InstallerName;
            var installerPath = getInstallerPath(installerName);

            if (installerPath == null || !exitsInstaller(installerPath))
            {
                return false;
            }

            long installerSize = 0;
            string installerSha256 = "";
            try
            {
                var fileInfo = new System.IO.FileInfo(installerPath);
            
                installerSize = fileInfo.Length;
                installerSha256 = _2xUtility.GetSHA256Checksum(installerPath);
            }
            catch
            {
                return false;
            }
            if ((updateInfos.LatestVersion.InstallerSize == installerSize) &&
                (updateInfos.LatestVersion.InstallerChecksum == installerSha256))
            {
                return true;
            }

            return false;
        }

        private void WebClient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
        }


        private void WebClient_DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            // UserState carries the _2xUpdates object passed as the third argument of
            // DownloadFileAsync. Installing is offered only when the download reported no error
            // and the saved file passes the size and checksum check.
            var updateInfo = (_2xUpdates)e.UserState;
            bool blnIsEnabled = false;
            
            if ((e.Error == null) && (updateInfo != null) && (updateInfo.LatestVersion != null) && isInstallerUptodate(updateInfo))
            {
                blnIsEnabled = true;
            }

            // Enable the download button
            m_InstallerDownloading = false;

            // Popup the WebView2 for update information.
            displayUpdateWindow(updateInfo, blnIsEnabled);
        }
        
        /// <summary>
        /// The toolbar install button shows only when the latest version is newer than the running
        /// one and its installer file on disk is verified; otherwise it is collapsed.
        /// </summary>
        private void setUpdateButton(_2xUpdates updateInfo)
        {
            // Shown while the downloaded installer of a newer version is ready, to install it later.
            tbInstaller.Visibility = (updateInfo.IsLatestVersionNewer() && isInstallerUptodate(updateInfo)) ? Visibility.Visible : Visibility.Collapsed;
        }
        
        /// <summary>
        /// Runs after the save prompt and continues only if that save, the standard-data save check
        /// and the paint-set check all succeed. With blnInstall true, it checks the installer
        /// again, closes the window and runs the installer. With blnInstall false, it only closes
        /// the window. Any failed step calls ProcessDisplayBlog(false) instead.
        /// </summary>
        private void startInstallation(_2xUpdates updateInfo, bool blnInstall)
        {
            // Confirm save drawing data
            bool blnSaveSuccess = SaveConfirmation();

            bool result = false;
            bool blnPaintSaved = false;
            if (blnSaveSuccess == true)
            {
                // These edited flags on the window and on the undo manager are cleared only after
                // a successful save confirmation, before the remaining saved-state checks run.
                m_DrawingEdited = false;
                m_UndoManag.Edited = false;
                result = CheckStandardSaved(true, false);

                // Evaluate if the paint sets did aut save.
                blnPaintSaved = CheckPaintSetSaved(); ;
            }

            // When a particular process ends indicating that the update screen must appear because the data were saved, the update confirmation is stopped.
            bool blnNext = blnSaveSuccess & result & blnPaintSaved;
            if (blnNext)
            {
                closeOpenedManuals();

                if (blnInstall)
                {
                    // Is the installer there?
                    if (!isInstallerUptodate(updateInfo))
                    {
                        //mark for enabling all buttons and dispaly web window
                        ProcessDisplayBlog(false);
                        
                        return;
                    }

                    // In the installer's side close the application
                    base.Close();

                    // Start the installer in the download folder
                    String exePath = getInstallerPath(updateInfo.LatestVersion.InstallerName);
                    using (var process = new Process())
                    {
                        process.StartInfo.UseShellExecute = false;
                        process.StartInfo.FileName = exePath;
                        process.Start();
                    }
                }
                else
                {
                    base.Close();
                    return;
                }

            }
            else
            {
                //mark for enabling all buttons and display web window
                ProcessDisplayBlog(false);
            }
        }

        /// <summary>
        /// Opens the update-information window once the WebView2 runtime check passes, and calls
        /// ProcessDisplayBlog(false) when it fails. The window object is kept in
        /// m_NotifyUpdateWindow, and its Closed and NavigationCompleted handlers are attached
        /// before initialization begins.
        /// </summary>
        private void displayUpdateWindow(_2xUpdates updateInfo, bool blnInstall)
        {
            // Check and install WebView2 runtime(Evergreen) if WebView2 runtime in your PC is not enough Ver.
            if (!CheckWebView2(WebView2InstallMsg.e_NotifyUpdate))
            {
                //mark for enabling all buttons and display web window
                ProcessDisplayBlog(false);

                return;
            }


            m_NotifyUpdateWindow = new NotifyUpdateWindow(updateInfo, blnInstall);
            m_NotifyUpdateWindow.Closed += NotifyUpdateWindow_Closed;
            m_NotifyUpdateWindow.webView2.NavigationCompleted += NotifyUpdate_NavigationCompleted;
            m_NotifyUpdateWindow.InitializeAsync();   //Be sure to do at first.

            (m_NotifyUpdateWindow as Window).Show();
            (m_NotifyUpdateWindow as Window).Hide();

        }


        /// <summary>
        /// Starts an asynchronous download of the latest installer into the temp folder and returns
        /// before it finishes. isDownLoadFailed stays true on every early return: no network, no
        /// update or version, an empty URL or name, a rejected name or a malformed URL. It becomes
        /// false only once the download has been started, and the result arrives later in
        /// WebClient_DownloadFileCompleted.
        /// </summary>
        private void downloadInstaller(_2xUpdates update, out bool isDownLoadFailed)
        {
            isDownLoadFailed = true;

            if (!System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable())
            {
                return;
            }

            if (update == null)
            {
                return;
            }

            var latestVersion = update.LatestVersion;
            if (latestVersion == null)
            {
                return;
            }

            var uri = latestVersion.InstallerURL;
            var fileName = latestVersion.InstallerName;

            if (string.IsNullOrEmpty(uri) || string.IsNullOrEmpty(fileName))
            {
                return;
            }

            // The file name is appended to the base URL with exactly one slash, so a base "a/b" or
            // "a/b/" with name "x.exe" both give "a/b/x.exe".
            if (!uri.EndsWith("/"))
            {
                uri += "/";
            }
            uri += fileName;

            var tmpDir = _2xUtility.TempPath;
            var fullPath = getInstallerPath(fileName);
            if (fullPath == null)
            {
                return;
            }

            // Delete installer caDIY3D-X_Setup_*.exe in the DL folder
            var files = System.IO.Directory.GetFiles(tmpDir, @"caDIY3D-X_Setup*.exe", System.IO.SearchOption.TopDirectoryOnly);
            if (files.Length > 0)
            {
                foreach (var f in files)
                {
                    try
                    {
                        if (System.IO.File.Exists(f))
                        {
                            System.IO.File.Delete(f);
                        }
                    }
                    catch
                    {
                    }
                }
            }

            // A relative string passes this check, but new Uri then throws a UriFormatException
            // for it, which ends in the catch block below with the error message box.
            if (System.Uri.IsWellFormedUriString(uri, System.UriKind.RelativeOrAbsolute) == true)
            {

                try
                {
                    var source = new Uri(uri);
                    using (var myWebClient = new WebClient())
                    {
                        // Encoding uses UTF-8.
                        myWebClient.Encoding = System.Text.Encoding.UTF8;

                        if (System.IO.File.Exists(fullPath))
                        {
                            System.IO.File.Delete(fullPath);
                        }

                        myWebClient.DownloadProgressChanged += WebClient_DownloadProgressChanged;
                        myWebClient.DownloadFileCompleted += WebClient_DownloadFileCompleted;
                        // The downloading flag is raised and the failure flag cleared just before
                        // DownloadFileAsync. The update object is passed as user state so the
                        // completion handler can verify the right version.
                        m_InstallerDownloading = true;
                        isDownLoadFailed = false;

                        myWebClient.DownloadFileAsync(source, fullPath, update);
                    }
                }
                catch (Exception ex)
                {
                    // When starting the download throws, the flag is reset and the resource error
                    // text is shown together with the exception message.
                    m_InstallerDownloading = false;

                    // error
                    string str1 = Properties.Resources.MainWindow_ErrorDL_ST;
                    string str2 = str1 + Environment.NewLine + Environment.NewLine + ex.Message;
                    CustomMessageBox.Show(this, str2, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
            }
        }

        /// <summary>
        /// Acts only when the installer for m_Updates is on disk and verified. After a Yes in the
        /// warning dialog it runs the save checks and installs through startInstallation.
        /// </summary>
        private void tbInstaller_click(object sender, RoutedEventArgs e)
        {
            // The installer has not been downloaded
            if(isInstallerUptodate(m_Updates) != true)
            {
                return;
            }

            string strMessage = Properties.Resources.UpdatebuttonInstallMsgConfirm;
            string strTitle = Properties.Resources.UpdatebuttonInstallTtlConfirm;
            if (CustomMessageBox.Show(this, strMessage, strTitle, MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
            {
                startInstallation(m_Updates, true);
            }
        }

    }
}
