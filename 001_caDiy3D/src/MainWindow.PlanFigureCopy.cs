/*
 * Implements an oriented-box overlap test using the separating axis theorem, a command that copies
 * the selected pieces into a new plan-figure folder and lays them out in a row, and several
 * toolbar and menu handlers. The copy command first filters and clones the selection and splits
 * the clones into ungrouped pieces and groups. It then orders the ungrouped pieces by
 * cross-section and length and gives each piece or group a centre offset. The copies join the
 * scene as the new selection; they are rotated, dropped to the floor, slid into place along Z in
 * five animated steps, and the undo history is reset. The remaining handlers mostly forward to
 * Command_ methods, and the open and new-drawing handlers save settings before calling
 * StartCadiyProcess.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Linq;
using System.Drawing;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Interop;
using System.Windows.Threading;
using System.Xml.Serialization;
using System.Drawing.Drawing2D;
using System.Management;

using OpenTK;
using Net3dBool;
using MahApps.Metro.Controls;
using PdfSharp.Pdf.IO;
using PdfSharp.Pdf;
using PdfSharp;
using PdfSharp.Drawing;
using Microsoft.VisualBasic.Logging;
using System.Windows.Media.Animation;

namespace caDiy3D
{
    public partial class MainWindow : MetroWindow
    {
        /// <summary>
        /// Returns true when the two boxes overlap and false as soon as one of the 15 candidate
        /// axes separates them: the three face axes of each box plus the nine cross products of
        /// their axes. Each test compares the centre distance projected on the axis with the sum of
        /// both boxes' projected radii, so lenX, lenY and lenZ act as half-extents measured from
        /// Position.
        /// </summary>
        bool CollisionOBB(OBB obb1,OBB obb2)
        {
            Vector3 NAe1 = obb1.X;
            Vector3 Ae1  = NAe1 * obb1.lenX;
            Vector3 NAe2 = obb1.Y;
            Vector3 Ae2  = NAe2 * obb1.lenY;
            Vector3 NAe3 = obb1.Z;
            Vector3 Ae3  = NAe3 * obb1.lenZ;
            Vector3 NBe1 = obb2.X;
            Vector3 Be1  = NBe1 * obb2.lenX;
            Vector3 NBe2 = obb2.Y;
            Vector3 Be2  = NBe2 * obb2.lenY;
            Vector3 NBe3 = obb2.Z;
            Vector3 Be3  = NBe3 * obb2.lenZ;
            // The centre-to-centre vector; only its absolute projection is used, so the direction
            // of subtraction does not matter.
            Vector3 Interval = obb1.Position - obb2.Position;

            // 分離軸 : Ae1
            float rA =  Ae1.Length;
            // The projected radius of box B on obb1's X axis is the sum of the absolute
            // projections of B's three scaled half-axes.
            float rB =  LenSegOnSeparateAxis(NAe1,Be1,Be2,Be3);
            if (Math.Abs(Vector3.Dot(Interval, NAe1)) > rA + rB)
            {
                return false;
            }
            // 分離軸 : Ae2
            rA = Ae2.Length;
            rB = LenSegOnSeparateAxis(NAe2, Be1, Be2, Be3);
            if (Math.Abs(Vector3.Dot(Interval, NAe2)) > rA + rB)
            {
                return false;
            }
            // 分離軸 : Ae3
            rA = Ae3.Length;
            rB = LenSegOnSeparateAxis(NAe3, Be1, Be2, Be3);
            if (Math.Abs(Vector3.Dot(Interval, NAe3)) > rA + rB)
            {
                return false;
            }
            // 分離軸 : Be1
            rA = LenSegOnSeparateAxis(NBe1, Ae1, Ae2, Ae3);
            // On B's own axis, B's radius is simply the length of that scaled half-axis.
            rB = Be1.Length;
            if (Math.Abs(Vector3.Dot(Interval, NBe1)) > rA + rB)
            {
                return false;
            }
            // 分離軸 : Be2
            rA = LenSegOnSeparateAxis(NBe2, Ae1, Ae2, Ae3);
            rB = Be2.Length;
            if (Math.Abs(Vector3.Dot(Interval, NBe2)) > rA + rB)
            {
                return false;
            }
            // 分離軸 : Be3
            rA = LenSegOnSeparateAxis(NBe3, Ae1, Ae2, Ae3);
            rB = Be3.Length;
            if (Math.Abs(Vector3.Dot(Interval, NBe3)) > rA + rB)
            {
                return false;
            }
            // 分離軸 : C11
            Vector3 Cross;
            // The cross product is not normalised, but the projected distance and both radii all
            // scale by its length, so the comparison still holds. When the two axes are parallel
            // the cross product is zero, both sides become 0 and the axis never separates.
            Vector3.Cross(ref NAe1, ref NBe1, out Cross);
            // Ae1 is omitted because it is perpendicular to NAe1 × NBe1 and projects to zero. The
            // same holds for Be1 on the next line, and for the matching pair in each cross-product
            // test below.
            rA = LenSegOnSeparateAxis(Cross, Ae2, Ae3);
            rB = LenSegOnSeparateAxis(Cross, Be2, Be3);
            if (Math.Abs(Vector3.Dot(Interval, Cross)) > rA + rB)
            {
                return false;
            }
            // 分離軸 : C12
            Vector3.Cross(ref NAe1, ref NBe2, out Cross);
            rA = LenSegOnSeparateAxis(Cross, Ae2, Ae3);
            rB = LenSegOnSeparateAxis(Cross, Be1, Be3);
            if (Math.Abs(Vector3.Dot(Interval, Cross)) > rA + rB)
            {
                return false;
            }
            // 分離軸 : C13
            Vector3.Cross(ref NAe1, ref NBe3, out Cross);
            rA = LenSegOnSeparateAxis(Cross, Ae2, Ae3);
            rB = LenSegOnSeparateAxis(Cross, Be1, Be2);
            if (Math.Abs(Vector3.Dot(Interval, Cross)) > rA + rB)
            {
                return false;
            }
            // 分離軸 : C21
            Vector3.Cross(ref NAe2, ref NBe1, out Cross);
            rA = LenSegOnSeparateAxis(Cross, Ae1, Ae3);
            rB = LenSegOnSeparateAxis(Cross, Be2, Be3);
            if (Math.Abs(Vector3.Dot(Interval, Cross)) > rA + rB)
            {
                return false;
            }
            // 分離軸 : C22
            Vector3.Cross(ref NAe2, ref NBe2, out Cross);
            rA = LenSegOnSeparateAxis(Cross, Ae1, Ae3);
            rB = LenSegOnSeparateAxis(Cross, Be1, Be3);
            if (Math.Abs(Vector3.Dot(Interval, Cross)) > rA + rB)
            {
                return false;
            }
            // 分離軸 : C23
            Vector3.Cross(ref NAe2, ref NBe3, out Cross );
            rA = LenSegOnSeparateAxis(Cross, Ae1, Ae3);
            rB = LenSegOnSeparateAxis(Cross, Be1, Be2);
            if (Math.Abs(Vector3.Dot(Interval, Cross)) > rA + rB)
            {
                return false;
            }
            // 分離軸 : C31
            Vector3.Cross(ref NAe3, ref NBe1, out Cross);
            rA = LenSegOnSeparateAxis(Cross, Ae1, Ae2);
            rB = LenSegOnSeparateAxis(Cross, Be2, Be3);
            if (Math.Abs(Vector3.Dot(Interval, Cross)) > rA + rB)
            {
                return false;
            }
            // 分離軸 : C32
            Vector3.Cross(ref NAe3, ref NBe2, out Cross);
            rA = LenSegOnSeparateAxis(Cross, Ae1, Ae2);
            rB = LenSegOnSeparateAxis(Cross, Be1, Be3);
            if (Math.Abs(Vector3.Dot(Interval, Cross)) > rA + rB)
            {
                return false;
            }
            // 分離軸 : C33
            Vector3.Cross(ref NAe3, ref NBe3, out Cross);
            rA = LenSegOnSeparateAxis(Cross, Ae1, Ae2);
            rB = LenSegOnSeparateAxis(Cross, Be1, Be2);
            if (Math.Abs(Vector3.Dot(Interval, Cross)) > rA + rB)
            {
                return false;
            }

            // No axis separated the boxes, so they overlap or touch.
            return true;
        }
        /// <summary>
        /// Half the width of a box's shadow on Sep, scaled by Sep's length: for a unit Sep and
        /// half-axes (1,0,0), (0,2,0), (0,0,3) with Sep = (0,1,0), the result is 0+2+0 = 2.
        /// </summary>
        float LenSegOnSeparateAxis(Vector3 Sep, Vector3 e1, Vector3 e2, Vector3 e3)
        {
            float r1 = Math.Abs(Vector3.Dot(Sep, e1));
            float r2 = Math.Abs(Vector3.Dot(Sep, e2));
            float r3 = Math.Abs(Vector3.Dot(Sep, e3));
            return r1 + r2 + r3;
        }
        /// <summary>
        /// The two-vector form is used for cross-product axes, where the third half-axis is
        /// perpendicular and would add zero.
        /// </summary>
        float LenSegOnSeparateAxis(Vector3 Sep, Vector3 e1, Vector3 e2)
        {
            float r1 = Math.Abs(Vector3.Dot(Sep, e1));
            float r2 = Math.Abs(Vector3.Dot(Sep, e2));
            return r1 + r2;
        }
        private void tbButtonPutFloorAll_Click(object sender, RoutedEventArgs e)
        {
            Command_PutFloorAll();
        }
        private void MenuObjectPutFigCopy_Click(object sender, RoutedEventArgs e)
        {
            // Stays zero; it is passed to the floor animation and later reused for the per-step Z
            // moves.
            Vector3 offset = new Vector3();

            List<_2xObject> put_objcts = new List<_2xObject>();
            foreach (var model in m_SelectedModels)
            {
                // Annotation-like types and polygons are never copied.
                if (model.ModelType == ModelType.eModelTypeDimension  || 
                    model.ModelType == ModelType.eModelTypeProtractor ||   
                    model.ModelType == ModelType.eModelTypeComment    || 
                    model.ModelType == ModelType.eModelTypeScrew      ||
                    model.ModelType == ModelType.eModelTypePicture    ||
                    model.ModelType == ModelType.eModelTypePolygon)
                {
                    continue;
                }
                if (model.Dummy == true)
                {
                    continue;
                }

                //多角形は配置不可
                if (model.ModelType == ModelType.eModelTypeBoolean)
                {
                    _2xBoolean bl = model as _2xBoolean;
                    if (bl != null)
                    {
                        // Boolean results built from a polygon are skipped in the same way as
                        // plain polygons.
                        if (bl.OriginalModelType == ModelType.eModelTypePolygon)
                        {
                            continue;
                        }
                    }
                }

                _2xObject p_InstObj = null;
                // Clones get a fresh UniqueID so they never collide with the originals.
                model.Clone(ref p_InstObj);
                p_InstObj.UniqueID    = GetObjectUniqueID();
                p_InstObj.NoAggregated = true;
                put_objcts.Add(p_InstObj);
            }

            // The empty check runs before PlanFigAddFolder, so no folder is created when nothing
            // is copied.
            if (put_objcts.Count == 0)
            {
                CustomMessageBox.Show(this, Properties.Resources.mainmsgPutFigCopyNoObject, Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            // Every clone is placed on the layer number returned for the new folder.
            int planFig_folder = PlanFigAddFolder();
            foreach (var model in put_objcts)
            {
                model.Layer = planFig_folder;
            }

            //グループ化されたオブジェクトの取り出し
            List<_2xObject> objcts1 = new List<_2xObject>();
            List<_2xObject> objcts2 = new List<_2xObject>();
            List<int> groups = new List<int>();
            foreach (var model in put_objcts)
            {
                // Grouped clones go to objcts2, and groups collects each distinct GroupID once, in
                // first-seen order. Ungrouped clones go to objcts1.
                if (model.GroupID > 0)
                {
                    objcts2.Add(model);
                    bool bFind = false;
                    foreach (int id in groups)
                    {
                        if (id == model.GroupID)
                            bFind = true;
                    }
                    if (bFind == false)
                    {
                        groups.Add(model.GroupID);
                    }
                }
                else
                {
                    objcts1.Add(model);
                }
            }

            //幅→厚さでソート
            objcts1.Sort(CompareWidthThickness);

            //配置オブジェクト用リスト初期化
            List<_2xObject> objcts = new List<_2xObject>();
            List<_2xObject> equObjcts = new List<_2xObject>();


            //同じ厚みと幅で配列
            foreach (var model in objcts1) { objcts.Add(model); }
            objcts1.Clear();
            int objct_num = objcts.Count;
            // Walks the sorted list and ends a run whenever the next piece's width+thickness
            // differs at 1e-4 resolution; each run is then sorted by length. For example, two
            // 0.089+0.038 pieces both give the key 1270 and stay in one run.
            for (int i = 0; i < objct_num; i++)
            {
                _2xObject o1 = objcts[i];
                // Reference comparison: on the final element the piece is added and the loop
                // stops, leaving its run in equObjcts for the flush below.
                if (o1 == objcts.Last()) //ラストの場合
                {
                    equObjcts.Add(o1);
                    break;
                }
                _2xObject o2 = objcts[i + 1];
                equObjcts.Add(o1);
                if (((int)Math.Truncate((o1.Size.X + o1.Size.Y) * 10000)) != ((int)Math.Truncate((o2.Size.X + o2.Size.Y) * 10000)))
                {
                    equObjcts.Sort(CompareLength);
                    foreach (var m in equObjcts) { objcts1.Add(m); }
                    equObjcts.Clear();
                }
            }
            // Flushes the last run, which the loop never closes itself.
            if (equObjcts.Count > 0)
            {
                equObjcts.Sort(CompareLength);
                foreach (var m in equObjcts) { objcts1.Add(m); }
            }

            //配置
            List<float> groupWidth = new List<float>();
            // Total row width is the widths of the ungrouped pieces, plus the widest member of
            // each group, plus a 0.005 gap between neighbouring items. With widths 0.1 and 0.2 and
            // no groups, that gives 0.305.
            float gAllWidth = 0;
            foreach (var model in objcts1)
            {
                gAllWidth += model.Size.X;
            }
            foreach (int groupId in groups)
            {
                float gw = 0;
                foreach (var model in objcts2)
                {
                    if (groupId == model.GroupID)
                    {
                        if (gw < model.Size.X)
                        {
                            gw = model.Size.X;
                        }
                    }
                }
                gAllWidth += gw;
                groupWidth.Add(gw);
            }
            gAllWidth = gAllWidth + (0.005f * (objcts1.Count + groups.Count - 1));

            List<float> offsetWorldXList = new List<float>();
            Vector3 offsetWorld = new Vector3();
            // Starts at minus half the row width so the row is centred on zero. For the 0.1/0.2
            // example, the centres come out at -0.1025 and 0.0525.
            offsetWorld.X = -gAllWidth / 2;
            // put_objcts is rebuilt in layout order so that it lines up index-for-index with
            // offsetWorldXList. That pairing is relied on when the Z positions are assigned
            // further down.
            put_objcts.Clear();

            foreach (var model in objcts1)
            {
                offsetWorld.X += (model.Size.X / 2);
                put_objcts.Add(model);
                offsetWorldXList.Add(offsetWorld.X);

                offsetWorld.X += (model.Size.X / 2);
                offsetWorld.X += 0.005f; //1Pitch
            }

            int groupNo = 0;
            int maxGroupID=0;
            // Finds the highest GroupID in the scene; each copied group then gets the next unused
            // ID, so copies never merge with existing groups.
            foreach (var model in m_SceneModels)
            {
                if (model.GroupID > 0)
                {
                    if (maxGroupID < model.GroupID)
                    {
                        maxGroupID = model.GroupID;
                    }
                }
            }
            maxGroupID += 1;

            foreach (int groupId in groups)
            {
                // Every member of a group shares the group's single centre offset, so the group
                // moves as one block.
                offsetWorld.X += groupWidth[groupNo] / 2;
                foreach (var model in objcts2)
                {
                    if (groupId == model.GroupID)
                    {
                        model.GroupID = maxGroupID;
                        put_objcts.Add(model);
                        offsetWorldXList.Add(offsetWorld.X);
                    }
                }
                offsetWorld.X += (groupWidth[groupNo] / 2);
                offsetWorld.X += 0.005f; //1Pitch
                groupNo++;
                maxGroupID++;
            }

            //配置済みのモデルを非選択
            m_SelectedModels.Clear();
            foreach (var model in m_SceneModels)
            {
                model.Selected = false;
            }

            //配置したモデルを選択
            foreach (var model in put_objcts)
            {
                model.Selected = true;
                m_SceneModels.Add(model);
                m_SelectedModels.Add(model);
            }
            SelectModelsChanged(true);

            //全てを移動モードに
            Command_OperationMoveMode();

            //全て90度回転
            foreach (var model in m_SelectedModels)
            {
                // Only ungrouped pieces are rotated. The quaternion is replaced outright, not
                // combined with the old one: 90° about Y, or about X for round boards.
                if (model.GroupID == 0)
                {
                    if (model.ModelType != ModelType.eModelTypeRoundBoard)
                    {
                        Vector3 rotAxis = new Vector3(0.0f, 1.0f, 0.0f);
                        model.Quaternion = Quaternion.FromAxisAngle(rotAxis, (float)(Math.PI / 2));
                    }
                    else
                    {
                        Vector3 rotAxis = new Vector3(1.0f, 0.0f, 0.0f);
                        model.Quaternion = Quaternion.FromAxisAngle(rotAxis, (float)(Math.PI / 2));
                    }
                }
            }

            // Holds one lowest-Y value per selected model, in selection order, for the floor
            // animation. For grouped models, the whole group's minimum is used.
            List<float> modelsHeight = new List<float>();
            foreach (var model in m_SelectedModels)
            {
                Vector3 min;
                if (model.GroupID > 0)
                {
                    min = GroupModelsWorldVertexMin(model, AxisType.eAxisY);
                }
                else
                {
                    min = model.GetWorldVertexMin(AxisType.eAxisY);
                }
                modelsHeight.Add(min.Y);
            }

            //全て床に
            Animation_CopyWoodConvAndPutAllFloor(offset, modelsHeight);

            SelectModelsArrangesRight();//右下にダミーと共に移動
            m_SoundManager.Play(SoundType.SoundTypeWind);
            SelectModelsArrangesCenterFB();//Fカメラ表示で奥に
            m_SoundManager.Play(SoundType.SoundTypeWind);

            //全て前後配置
            float baseZ = m_SelectedModels[0].Location.Z;
            float[] moveZLen = new float[m_SelectedModels.Count];
            // Five passes: passes 4 to 1 each move half the remaining distance, and pass 0 moves
            // the rest, rendering after each pass. A gap of 0.8 moves 0.4, 0.2, 0.1, 0.05, then
            // 0.05.
            for (int f = (4); f >= 0; f--)
            {
                //前後に配置
                int s = 0;
                foreach (var model in m_SelectedModels)
                {
                    Vector3 loc;
                    if (model.GroupID > 0)
                    {
                        // For grouped models, the distance is measured from the group's location.
                        // Every member therefore gets the same move and the group stays rigid.
                        loc = GroupModelsLocaion(model);
                    }
                    else
                    {
                        loc = model.Location;
                    }
                    float v = offsetWorldXList[s] + baseZ;

                    if (f > 0)
                    {
                        moveZLen[s] = (v - loc.Z) / 2;
                    }
                    else
                    {
                        moveZLen[s] = v - loc.Z;
                    }

                    s++;
                }

                int index = 0;
                offset = new Vector3();
                foreach (var model in m_SelectedModels)
                {
                    offset.Z = moveZLen[index++];
                    model.LocationMove(offset);
                }
                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, true);
            }
            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
            m_SoundManager.Play(SoundType.SoundTypeWind);

            //UNDOバッファクリア
            m_UndoManag.Clear();
            UndoPushExecute(true);

            tbButtonUndo.IsEnabled = false;
            MenuEditUndo.IsEnabled = false;
        }
        /// <summary>
        /// Orders by length (Size.Z) descending at 0.001 resolution. Returns 0 if either object is
        /// grouped.
        /// </summary>
        static int CompareLength(_2xObject a, _2xObject b)
        {
            if (b.GroupID > 0)
            {
                return 0;
            }
            if (a.GroupID > 0)
            {
                return 0;
            }
            return (int)((b.Size.Z - a.Size.Z) * 1000);
        }
        /// <summary>
        /// Orders by width+thickness descending at 0.001 resolution, e.g. a sum of 0.05 against
        /// 0.06 returns +10, so the larger sum comes first. Returns 0 if either object is grouped.
        /// </summary>
        static int CompareWidthThickness(_2xObject a, _2xObject b)
        {
            if (b.GroupID > 0)
            {
                return 0;
            }
            if (a.GroupID > 0)
            {
                return 0;
            }
            return (int)((b.Size.X + b.Size.Y - (a.Size.X + a.Size.Y)) * 1000);
        }
        private void tbButtonEditMove_Checked(object sender, RoutedEventArgs e)
        {
            Command_OperationMoveMode();
        }
        private void tbButtonEditRot_Checked(object sender, RoutedEventArgs e)
        {
            Command_OperationRotationMode();
        }
        private void tbButtonEditSize_Checked(object sender, RoutedEventArgs e)
        {
            Command_OperationSizeMode();
        }
        private void tbButtonEditCut_Checked(object sender, RoutedEventArgs e)
        {
            Command_OperationCutMode();
        }
        private void tbButtonEditRound_Checked(object sender, RoutedEventArgs e)
        {
            Command_OperationRoundMode();
        }
        private void tbRadioAxis_Checked(object sender, RoutedEventArgs e)
        {
            //ワールドと面ビューの場合でX,Y,Z座標を変更する　
            if (tbRadioAxisWorld.IsChecked == true)
            {
                Axis_ValueChange(true);
            }
            else
            {
                Axis_ValueChange(false);
            }
            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
        }
        private void MenuView_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.MenuItem mi = sender as System.Windows.Controls.MenuItem;
            System.Windows.Controls.Button bt = sender as System.Windows.Controls.Button;

            // The tag comes from whichever control raised the event. If it is neither a MenuItem
            // nor a Button, an empty string is passed on.
            string tag = "";
            if (mi != null)
            {
                tag = (string)mi.Tag;
            }
            if (bt != null)
            {
                tag = (string)bt.Tag;
            }
            Command_ViewChange(tag);
            // Raises the camera-angle change handler by hand, so whatever depends on the camera
            // angle is refreshed after the view changes.
            MainWindow_CameraThetaChanged(this, System.EventArgs.Empty);
        }
        private void ViewChangeAnimation(ViewMode mode)
        {
            // Animates toward a copy of the camera that has the new mode. The real camera's mode
            // is set only after CameraAnimation returns, then the scene is redrawn.
            _2xCamera save = new _2xCamera(m_Camera);
            m_SoundManager.Play(SoundType.SoundTypeJump);
            save.viewMode = mode;
            CameraAnimation(save);
            m_Camera.viewMode = mode;
            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
        }
        private void MenuNewDrawing_Click(object sender, RoutedEventArgs e)
        {
            _2xUpdates.Instance = m_Updates;
            m_Updates.TakesPrecedenceLocalVersion();

            CloseToolsWindows();

            // Settings are saved before StartCadiyProcess is called with an empty scene name.
            SaveTutorialWindowsettings(false);
            SaveSettingsInfo();
            StartCadiyProcess("");
        }
        private void MenuOpenModel_Click(object sender, RoutedEventArgs e)
        {
            CheckAndCloseDrawingPartsWindow();

            // Open tool windows are closed and their fields cleared before the file dialog is
            // shown.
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

            System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog();
            // If the current scene file still exists on disk, the dialog opens in its folder.
            if (m_SceneName != "" && File.Exists(m_SceneName))
            {
                m_DrawingFolder = System.IO.Path.GetDirectoryName(m_SceneName);
            }
            CheckAndCreateWorkingFolder();

            ofd.InitialDirectory = m_DrawingFolder;
            ofd.Filter = "caDIY3D Model|*.cadiy";
            // The dialog result is not checked. A cancelled dialog leaves FileName empty, which
            // the next test relies on.
            ofd.ShowDialog();

            if (ofd.FileName != "")
            {
                SaveTutorialWindowsettings(false);
                // The folder is updated before SaveSettingsInfo runs.
                m_DrawingFolder = System.IO.Path.GetDirectoryName(ofd.FileName);
                SaveSettingsInfo();
                StartCadiyProcess(ofd.FileName);
                _2xUpdates.Instance = m_Updates;
                m_Updates.TakesPrecedenceLocalVersion();
            }
        }
    }
}
