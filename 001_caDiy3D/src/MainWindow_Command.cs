/*
 * Handles the main window's editing commands: adding comment labels and pictures, lowering the
 * selection to the floor or dropping it onto objects below, finding and selecting congruent
 * overlapping objects, switching the manipulator between move, rotate, resize, cut and round
 * modes, undo and redo, delete, cut, copy and paste, and entering object-replace mode. The scene
 * is held in m_SceneModels and the selection in m_SelectedModels. Each object's Selected flag is
 * kept in step with membership in the selection list, and SelectModelsChanged is called after the
 * list changes. The add, move, delete and cut commands end with UndoPushExecute, so the undo stack
 * gets a snapshot taken after the change.
 */
using Microsoft.Win32;
using OpenTK;
using OpenTK.Graphics;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Printing;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using Application = System.Windows.Application;
using Button = System.Windows.Controls.Button;
using Cursor = System.Windows.Input.Cursor;
using Image = System.Windows.Controls.Image;
using MenuItem = System.Windows.Controls.MenuItem;
using MessageBox = System.Windows.MessageBox;
using Orientation = System.Windows.Controls.Orientation;
using Point = System.Windows.Point;
using Quaternion = OpenTK.Quaternion;
using TextBox = System.Windows.Controls.TextBox;
using TreeView = System.Windows.Controls.TreeView;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Windows.Ink;

namespace caDiy3D
{
    public partial class MainWindow
    {
        #region Command

        #region AddComment
        /// <summary>
        /// Creates a comment label whose arrow points at the first selected model's location or,
        /// with nothing selected, at the camera centre projected onto Y = 0. The label body is
        /// offset from that point and turned to face the current view. The new label then becomes
        /// the only selection, and the method switches to move mode.
        /// </summary>
        private void Command_AddComment ()
        {
            // Returns before anything is created when CheckObjectAddLayerLocked reports false.
            if (!CheckObjectAddLayerLocked()) { return; }

            Vector3 arrowPoint = new Vector3();
            // Only the first selected model is used, even when several are selected.
            if (m_SelectedModels.Count > 0)
                arrowPoint = m_SelectedModels[0].Location;
            else
                arrowPoint = new Vector3(
                    (float)m_Camera.vCenter.X,
                    0.0f,
                    (float)m_Camera.vCenter.Z);

            // Only the Selected flags are cleared here; m_SelectedModels itself is cleared further
            // down, just before the comment is added to it.
            foreach (_2xObject model in m_SceneModels)
                model.Selected = false;

            _2xComment comment = new _2xComment();
            // The device context is set before the first ResetText. ResetText runs again after the
            // font and line fields are set below, so the text is rebuilt with the final style.
            comment.SetHDC(m_ControlDC);
            comment.CommentText = "Text";
            comment.ResetText();

            // baseAxis is reused: first as the X axis for the tilt that lays the text flat, then
            // cleared and set to the Y axis for the turn that follows camera theta.
            Vector3 baseAxis = new Vector3(0.0f, 0.0f, 0.0f);
            // Each case places the label 0.05 away from the arrow point on every axis, with signs
            // chosen per view, and sets the rotation. Front view and the default case leave
            // Quaternion as the _2xComment constructor set it.
            switch (m_Camera.viewMode)
            {
                // Top view: tilt 3π/2 about X. Theta, in degrees, then picks one of four bands:
                // below 45 or from 315 up adds no turn; 45–135 adds π/2, 135–225 adds π, 225–315
                // adds 3π/2 about Y. For example, theta 100 falls in 45–135, so X is offset by
                // −0.05 and a 90° Y turn is multiplied on the left, which applies it after the
                // tilt.
                case ViewMode.eViewTop:
                    comment.Location = new Vector3(arrowPoint.X + 0.05f, arrowPoint.Y + 0.05f, arrowPoint.Z - 0.05f);
                    baseAxis.X = 1.0f;
                    comment.Quaternion = Quaternion.FromAxisAngle(baseAxis, (float)(3.0 * Math.PI / 2.0));

                    // Clearing X before setting Y keeps baseAxis a unit Y axis rather than the
                    // diagonal (1,1,0).
                    baseAxis.X = 0.0f;
                    baseAxis.Y = 1.0f;
                    if (m_Camera.theta >= 45.0 && m_Camera.theta < 135.0)
                    {
                        comment.Location = new Vector3(arrowPoint.X - 0.05f, arrowPoint.Y + 0.05f, arrowPoint.Z - 0.05f);
                        Quaternion q = Quaternion.FromAxisAngle(baseAxis, (float)Math.PI / 2.0f);
                        comment.Quaternion = q * comment.Quaternion;
                    }
                    else if (m_Camera.theta >= 135.0 && m_Camera.theta < 225.0)
                    {
                        comment.Location = new Vector3(arrowPoint.X - 0.05f, arrowPoint.Y + 0.05f, arrowPoint.Z + 0.05f);
                        Quaternion q = Quaternion.FromAxisAngle(baseAxis, (float)Math.PI);
                        comment.Quaternion = q * comment.Quaternion;
                    }
                    else if (m_Camera.theta >= 225.0 && m_Camera.theta < 315.0)
                    {
                        comment.Location = new Vector3(arrowPoint.X + 0.05f, arrowPoint.Y + 0.05f, arrowPoint.Z + 0.05f);
                        Quaternion q = Quaternion.FromAxisAngle(baseAxis, (float)(3.0 * Math.PI / 2.0));
                        comment.Quaternion = q * comment.Quaternion;
                    }
                    break;
                // Bottom view mirrors the top view with a +π/2 tilt about X and a −0.05 Y offset.
                // It uses the same theta bands but different X/Z offset signs.
                case ViewMode.eViewBottom:
                    comment.Location = new Vector3(arrowPoint.X + 0.05f, arrowPoint.Y - 0.05f, arrowPoint.Z + 0.05f);
                    baseAxis.X = 1.0f;
                    comment.Quaternion = Quaternion.FromAxisAngle(baseAxis, (float)Math.PI / 2.0f);

                    baseAxis.X = 0.0f;
                    baseAxis.Y = 1.0f;
                    if (m_Camera.theta >= 45.0 && m_Camera.theta < 135.0)
                    {
                        comment.Location = new Vector3(arrowPoint.X + 0.05f, arrowPoint.Y - 0.05f, arrowPoint.Z - 0.05f);
                        Quaternion q = Quaternion.FromAxisAngle(baseAxis, (float)Math.PI / 2.0f);
                        comment.Quaternion = q * comment.Quaternion;
                    }
                    else if (m_Camera.theta >= 135.0 && m_Camera.theta < 225.0)
                    {
                        comment.Location = new Vector3(arrowPoint.X - 0.05f, arrowPoint.Y - 0.05f, arrowPoint.Z - 0.05f);
                        Quaternion q = Quaternion.FromAxisAngle(baseAxis, (float)Math.PI);
                        comment.Quaternion = q * comment.Quaternion;
                    }
                    else if (m_Camera.theta >= 225.0 && m_Camera.theta < 315.0)
                    {
                        comment.Location = new Vector3(arrowPoint.X - 0.05f, arrowPoint.Y - 0.05f, arrowPoint.Z + 0.05f);
                        Quaternion q = Quaternion.FromAxisAngle(baseAxis, (float)(3.0 * Math.PI / 2.0));
                        comment.Quaternion = q * comment.Quaternion;
                    }
                    break;
                // Side and back views only turn about Y (π/2, 3π/2 or π) and ignore theta.
                case ViewMode.eViewLeft:
                    comment.Location = new Vector3(arrowPoint.X + 0.05f, arrowPoint.Y + 0.05f, arrowPoint.Z - 0.05f);
                    baseAxis.Y = 1.0f;
                    comment.Quaternion = Quaternion.FromAxisAngle(baseAxis, (float)Math.PI / 2.0f);
                    break;
                case ViewMode.eViewRight:
                    comment.Location = new Vector3(arrowPoint.X - 0.05f, arrowPoint.Y + 0.05f, arrowPoint.Z + 0.05f);
                    baseAxis.Y = 1.0f;
                    comment.Quaternion = Quaternion.FromAxisAngle(baseAxis, (float)(3.0 * Math.PI / 2.0));
                    break;
                case ViewMode.eViewFront:
                    comment.Location = new Vector3(arrowPoint.X + 0.05f, arrowPoint.Y + 0.05f, arrowPoint.Z + 0.05f);
                    break;
                case ViewMode.eViewBack:
                    comment.Location = new Vector3(arrowPoint.X - 0.05f, arrowPoint.Y + 0.05f, arrowPoint.Z - 0.05f);
                    baseAxis.Y = 1.0f;
                    comment.Quaternion = Quaternion.FromAxisAngle(baseAxis, (float)Math.PI);
                    break;
                default:
                    comment.Location = new Vector3(arrowPoint.X + 0.05f, arrowPoint.Y + 0.05f, arrowPoint.Z - 0.05f);
                    break;
            }

            // The arrow keeps the un-offset point, so the arrow tip sits exactly on the model or
            // floor point while the text sits 0.05 away.
            comment.ArrowPoint = arrowPoint;
            comment.LineEndType = ArrowType.eEndQube;

            comment.Layer = NowLayerID();
            comment.UniqueID = GetObjectUniqueID();

            // Line and font settings are copied from the toolbar only when both combo boxes have a
            // selection; otherwise the comment keeps its defaults. Colour bytes are scaled to 0–1
            // with opaque alpha. Width is half the one-based index, so index 0 gives 0.5 and index
            // 3 gives 2.0.
            if (comboLineType.SelectedIndex >= 0 && comboLineWidth.SelectedIndex >= 0)
            {
                comment.LineColor = new Color4(m_LineColor.R / 255.0f, m_LineColor.G / 255.0f, m_LineColor.B / 255.0f, 1.0f);
                comment.LinePattern = comboLineType.SelectedIndex;
                comment.LineWidth = (comboLineWidth.SelectedIndex + 1) * 0.5f;
                comment.FontStyle = m_Settings.ObjectTextStyle;
                comment.FontFamily = m_Settings.ObjectTextFont;
                comment.ResetText();
            }

            foreach (_2xObject model in m_SceneModels)
                model.Selected = false;

            // The comment is in the scene before it becomes the selection, so SelectModelsChanged
            // sees it as a scene member.
            m_SceneModels.Add(comment);

            comment.Selected = true;
            m_SelectedModels.Clear();
            m_SelectedModels.Add(comment);
            SelectModelsChanged();

            Command_OperationMoveMode();
            m_SoundManager.Play(SoundType.SoundTypeDim);

            Command_ChangeViewEye(false);
            textboxPartsName.Focus();

            ChangeToolBar(tbMenuHome);
            // The undo snapshot is taken last, after the comment is in the scene and selected, so
            // undo removes it as one step.
            UndoPushExecute();
        }
        #endregion

        #region AddPicture
        // add picture to the scene
        private void Command_AddPicture ()
        {
            // A locked target layer stops the command before any picture object is created.
            if (!CheckObjectAddLayerLocked()) { return; }

            _2xPicture picture = AddPictureObject();
            // When the path is null or empty, the picture created just above stays in the scene
            // without an image, and the remaining steps still run and push an undo state.
            string strFilePath = getPictureImageFilePath();
            if (!String.IsNullOrEmpty(strFilePath))
            {
                setImagePitureObject(picture, strFilePath, true);
            }

            SelectModelsChanged();
            m_SoundManager.Play(SoundType.SoundTypeDim);

            Command_ChangeViewEye(false);
            UndoPushExecute();

            RenderScene();
        }
        #endregion

        #region PuttheFloor
        // move the selected objects down onto the floor
        private void Command_PutFloor ()
        {
            // Empty selection: nothing to lower, so no measurement reset, animation or undo push
            // happens.
            if (m_SelectedModels.Count == 0)
                return;

            InitMeasurementMode(true);

            // The large starting value is replaced by the first vertex's Y. The loop leaves the
            // lowest world-space Y over every vertex of every selected model, e.g. models whose
            // lowest vertices are at 0.3 and 1.2 give 0.3.
            float fFloorHeight = 999999.9f;

            // moveDist stays the zero vector here and is handed on unchanged.
            Vector3 moveDist = new Vector3();
            foreach (_2xObject model in m_SelectedModels)
            {
                // SetOutlineFaceInfo is called on the clone rather than on the selected model. For
                // non-polygon models the vertex count is then read back from the clone, because
                // that call can change how many vertices there are to scan.
                _2xObject modelClone = new _2xObject(model);

                int vertexCount = model.VertexCount;
                if (model.ModelType != ModelType.eModelTypePolygon)
                {
                    modelClone.SetOutlineFaceInfo();
                    vertexCount = modelClone.VertexCount;
                }

                for (int j = 0; j < vertexCount; j++)
                {
                    Vector3 pVert = modelClone.GetWorldVertex(j);
                    if (fFloorHeight > pVert.Y)
                        fFloorHeight = pVert.Y;
                }
            }

            // The lowest height found is passed on; the animation does the actual lowering.
            ShowSpecialMoveAnimation(fFloorHeight, moveDist);
            UndoPushExecute();
        }
        #endregion



        #region PuttheDrop
        // drop  
        private void Command_PutDrop ()
        {
            if (m_SelectedModels.Count == 0)
                return;

            InitMeasurementMode(true);

            // Same large starting value as the floor command; after the loop it holds the lowest Y
            // among the selected models' minimum points.
            float fFloorHeight = 999999.9f;

            Vector3 moveDist = new Vector3();
            _2xObject obj = new _2xObject();
            // exceptModels is never filled in this method, so the collision search gets an empty
            // exclusion list.
            List<_2xObject> exceptModels = new List<_2xObject>();
            foreach (_2xObject model in m_SelectedModels)
            {
                Vector3 p = model.GetWorldVertexMin(AxisType.eAxisY);
                if (fFloorHeight > p.Y)
                    fFloorHeight = p.Y;
                
            }

            // When even the lowest point is above const_DISABLE_VALUE, the command ends before the
            // wait cursor, the animation or the undo push.
            if(fFloorHeight > const_DISABLE_VALUE)
            {
                return;
            }

            // The wait cursor covers only the collision search and is cleared once it finishes.
            Mouse.OverrideCursor = Cursors.Wait;

            float fDropHeight = fFloorHeight;

            // Each selected model gets an oriented box built from RealLocation, Quaternion and
            // SizeOBB. GetCollisionDist is asked, starting from the lowest point, and the smallest
            // answer over all models is kept.
            foreach (_2xObject model in m_SelectedModels)
            {
                OBB obb = new OBB();
                obb.Set(model.RealLocation, model.Quaternion, model.SizeOBB);

                float tempDropHeight = GetCollisionDist(fFloorHeight, obb, exceptModels);
                if (fDropHeight > tempDropHeight)
                {
                    fDropHeight = tempDropHeight;
                }
            }
            // fDropHeight starts at fFloorHeight and only ever decreases, so this leaves
            // fFloorHeight equal to the smallest collision result. For example, a lowest point of
            // 1.0 with results 0.4 and 0.7 gives 0.4.
            if (fFloorHeight > fDropHeight)
            {
                fFloorHeight = fDropHeight;
            }

            Mouse.OverrideCursor = null;

            ShowSpecialMoveAnimation(fFloorHeight, moveDist);
            UndoPushExecute();
        }
    #endregion

        #region PuttheFloor for All
    // put each selected object on the floor together
    private void Command_PutFloorAll ()
        {
            if (m_SelectedModels.Count == 0)
                return;

            InitMeasurementMode(true);

            var moveDist = new Vector3();

            // One height per selected model, in selection order, so index k in floorHeights
            // belongs to m_SelectedModels[k].
            var floorHeights = new List<float>();
            foreach (var model in m_SelectedModels)
            {
                Vector3 p;
                // A grouped model reports the lowest Y of its whole group rather than its own, so
                // group members share one floor height.
                if (model.GroupID > 0)
                    p = GroupModelsWorldVertexMin(model, AxisType.eAxisY);
                else
                    p = model.GetWorldVertexMin(AxisType.eAxisY);

                floorHeights.Add(p.Y);
            }

            // The list of per-model heights goes to the animation, which lowers each model by its
            // own height rather than by one shared minimum.
            Animation_CopyWoodConvAndPutAllFloor(moveDist, floorHeights);
            UndoPushExecute();
        }
        #endregion

        #region CheckOverlap()--> new(2020/7/13)

        // looking for the overlapped objects and select them
        private void Command_CheckOverlap(List<_2xObject> models, bool notOverlapMessage)
        {
            // Measurement mode is reset even when the early return below is taken.
            InitMeasurementMode(true);

            List<_2xObject> selectedModels = new List<_2xObject>();

            // Returns without searching or showing any message while m_CreatingKicoribinWindow is
            // set.
            if (m_CreatingKicoribinWindow)
                return;

            // Compares every pair i < j, so the work grows with the square of models.Count. Models
            // on locked or hidden layers are skipped on both sides of a pair.
            for (int i = 0; i < models.Count(); i++)
            {
                if (CheckLockedLayer(models[i].Layer))
                    continue;

                if (!CheckVisibleLayer(models[i].Layer))
                    continue;

                // A model whose TagID was already collected as a duplicate is not used again as
                // the base of a comparison.
                bool executeNextLoop = false;
                foreach (_2xObject mdl in selectedModels)
                {
                    if (models[i].TagID == mdl.TagID)
                    {
                        executeNextLoop = true;
                        break;
                    }
                }
                if (executeNextLoop)
                    continue;

                for (int j = (i + 1); j < models.Count(); j++)
                {
                    if (CheckLockedLayer(models[j].Layer))
                        continue;

                    if (!CheckVisibleLayer(models[j].Layer))
                        continue;

                    // Centres are the model location plus the midpoint of its axis-aligned box.
                    // For example, location (1,0,0) with box (−0.5,0,−0.5)–(0.5,1,0.5) gives
                    // centre (1,0.5,0). A pair counts as overlapping when the centres are within
                    // 0.0001, the rotations are equal by IsCadiyQuaternionEqual, and each size
                    // axis differs by at most 0.0001.
                    var loc1 = models[i].Location + ((models[i].AABB_Max + models[i].AABB_Min) / 2.0f);
                    var loc2 = models[j].Location + ((models[j].AABB_Max + models[j].AABB_Min) / 2.0f);
                    if ((loc1 - loc2).Length <= 0.0001f &&
                        _2xMath.IsCadiyQuaternionEqual(models[i].Quaternion, models[j].Quaternion) &&
                        Math.Abs(models[i].Size.X - models[j].Size.X) <= 0.0001f &&
                        Math.Abs(models[i].Size.Y - models[j].Size.Y) <= 0.0001f &&
                        Math.Abs(models[i].Size.Z - models[j].Size.Z) <= 0.0001f)
                    {
                        //第2の条件 2つが合同なら(オーバーラップ状態なら）グループをまとめて選択するようにする。
                        if (models[i].GroupID == 0 && models[j].GroupID > 0)
                        {
                            // When the base model is ungrouped and its twin is grouped, the
                            // ungrouped base is collected and scanning for that base stops.
                            // Otherwise the later model j is collected and the scan continues, so
                            // one base can collect several twins.
                            selectedModels.Add(models[i]);
                            break; // add 2012/09/09
                        }
                        selectedModels.Add(models[j]);
                    }
                }
            }

            string strMessage = "";
            if (selectedModels.Count() > 0)
            {
                // For each collected model, its scene entry is selected and every other scene
                // entry is deselected. The final Selected flags are therefore set by the loop that
                // rebuilds m_SelectedModels below.
                foreach (var m in selectedModels)
                {
                    foreach (var sceneM in m_SceneModels)
                    {
                        if (sceneM.TagID == m.TagID)
                        {
                            sceneM.Selected = true;
                            // The collected model leaves its group. The remaining members are then
                            // counted, and if only one is left its GroupID is cleared too, so no
                            // one-member group survives. A group of two becomes two ungrouped
                            // models; a group of three leaves two grouped.
                            if (sceneM.GroupID > 0)
                            {
                                int gID = sceneM.GroupID;
                                int gModelCnt = 0;
                                _2xObject lastGModel = new _2xObject();
                                sceneM.GroupID = 0;
                                foreach (_2xObject gM in m_SceneModels)
                                {
                                    if (gM.GroupID == gID)
                                    {
                                        gModelCnt += 1;
                                        lastGModel = gM;
                                    }
                                }
                                if (gModelCnt == 1)
                                    lastGModel.GroupID = 0;
                            }
                        }
                        else
                        {
                            sceneM.Selected = false;
                        }
                    }
                }

                // The selection is replaced by the collected duplicates only, leaving one of each
                // congruent set unselected.
                m_SelectedModels.Clear();
                foreach (var selModel in selectedModels)
                {
                    selModel.Selected = true;
                    m_SelectedModels.Add(selModel);
                }

                Command_OperationMoveMode();
                SelectModelsChanged();
                RenderScene();

                // Yes calls delete with its own confirmation turned off; that delete also pushes
                // its own undo state.
                strMessage = String.Format(Properties.Resources.mainmsgmnuOverLaped, m_SelectedModels.Count);
                if (CustomMessageBox.Show(this, strMessage, Properties.Resources.mainmsgTtlConf, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    Command_EditDelete(false);
                }
            }
            else if (notOverlapMessage)
            {
                strMessage = Properties.Resources.mainmsgmnuNotOverlaped;
                CustomMessageBox.Show(this, strMessage, Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }

        #endregion

        #region CheckOverlap() --> NG Code backup for 2020/07/10

        // looking for the overlapped objects and select them
        private void Command_CheckOverlap_back ()
        {
            // Works only within the current selection and reuses each selected model's Selected
            // flag as a "duplicate found" mark, so every flag is cleared first.
            foreach (_2xObject model in m_SelectedModels)
                model.Selected = false;

            for (int i = 0; i < m_SelectedModels.Count(); i++)
            {
                // Models already marked as duplicates are not used as the base of a comparison.
                if (!m_SelectedModels[i].Selected)
                {
                    for (int j = i + 1; j < m_SelectedModels.Count(); j++)
                    {
                        // This variant compares raw Location values rather than box centres and
                        // uses the == operator on the quaternions.
                        if (m_SelectedModels[i].Quaternion == m_SelectedModels[j].Quaternion
                            && (float)Math.Sqrt(Math.Pow(m_SelectedModels[i].Location.X - m_SelectedModels[j].Location.X, 2) + Math.Pow(m_SelectedModels[i].Location.Y - m_SelectedModels[j].Location.Y, 2) + Math.Pow(m_SelectedModels[i].Location.Z - m_SelectedModels[j].Location.Z, 2)) <= 0.0001f
                            && m_SelectedModels[i].Size.X - m_SelectedModels[j].Size.X <= 0.0001f
                            && m_SelectedModels[i].Size.Y - m_SelectedModels[j].Size.Y <= 0.0001f
                            && m_SelectedModels[i].Size.Z - m_SelectedModels[j].Size.Z <= 0.0001f)
                        {
                            //第2の条件 2つが合同なら(オーバーラップ状態なら）グループをまとめて選択するようにする。
                            if (m_SelectedModels[i].GroupID == 0 && m_SelectedModels[j].GroupID > 0)
                            {
                                // Same group rule as above: an ungrouped base with a grouped twin
                                // marks the base and stops scanning for it.
                                m_SelectedModels[i].Selected = true;
                                break; // add 2012/09/09
                            }
                            m_SelectedModels[j].Selected = true;
                        }
                    }
                }
            }

            // Walks backwards so removing entry i does not shift entries not yet visited. Unmarked
            // models are deselected in the scene and dropped from the selection. Marked ones stay
            // selected and leave their group, using the same one-member-group cleanup as above.
            for (int i = m_SelectedModels.Count() - 1; i >= 0; i--)
            {
                foreach (_2xObject model in m_SceneModels)
                {
                    if (model.TagID == m_SelectedModels[i].TagID)
                    {
                        if (!m_SelectedModels[i].Selected)
                        {
                            model.Selected = false;
                            m_SelectedModels.Remove(m_SelectedModels[i]);
                        }
                        else
                        {
                            //オーバーラップしているもののみがグループ化されている場合
                            //選択解除してもグループが残ってしまうので作業用にマークしてたものからグループを1つ解除するように修正2012/09/09
                            if (model.GroupID > 0)
                            {
                                int gID = model.GroupID;
                                int gModelCnt = 0;
                                _2xObject lastGModel = new _2xObject();
                                model.GroupID = 0;
                                foreach (_2xObject gM in m_SceneModels)
                                {
                                    if (gM.GroupID == gID)
                                    {
                                        gModelCnt += 1;
                                        lastGModel = gM;
                                    }
                                }
                                if (gModelCnt == 1)
                                    lastGModel.GroupID = 0;
                            }

                        }
                        // Stops after the first scene entry with the matching TagID.
                        break;
                    }
                }
            }

            Command_OperationMoveMode();
            SelectModelsChanged();
            RenderScene();

            string strMessage = string.Empty;
            if (m_SelectedModels.Count() > 0)
            {
                strMessage = String.Format(Properties.Resources.mainmsgmnuOverLaped, m_SelectedModels.Count);
                if (CustomMessageBox.Show(this, strMessage, Properties.Resources.mainmsgTtlConf, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // Passes true, so the delete confirmation is also shown when the
                    // delete-message setting is on.
                    Command_EditDelete(true);
                }
            }
            else
            {
                strMessage = Properties.Resources.mainmsgmnuNotOverlaped;
                CustomMessageBox.Show(this, strMessage, Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }

        #endregion

        #region OperationMove
        /// <summary>
        /// Shared pattern for the mode commands: check the toolbar toggle, clear the on-screen
        /// text, reset snapping, set the manipulator mode, reset measurement and redraw.
        /// </summary>
        private void Command_OperationMoveMode ()
        {
            tbButtonEditMove.IsChecked = true;
            m_ScreenText = "";

            // The cursor is left unchanged while the material toolbar is visible.
            if (ToolBarMaterial.Visibility != Visibility.Visible)
                SetCursor();

            // Snap reset is skipped until m_Loaded is set; the other mode commands reset it
            // unconditionally.
            if (m_Loaded)
                m_SnapDimension.Initial();

            m_Manipulator.Mode = ModelingMode.eModelingMove;
            InitMeasurementMode();
            RenderScene();
        }
        #endregion

        #region OperationFreeRot
        private void Command_OperationRotationMode ()
        {
            tbButtonEditFreeRot.IsChecked = true;
            m_ScreenText = "";

            SetCursor();

            m_SnapDimension.Initial();

            m_Manipulator.Mode = ModelingMode.eModelingRotFree;

            InitMeasurementMode();
            RenderScene();
        }
        #endregion

        #region OperationResize
        private void Command_OperationSizeMode ()
        {
            tbButtonEditSize.IsChecked = true;
            m_ScreenText = "";

            SetCursor();

            m_SnapDimension.Initial();

            m_Manipulator.Mode = ModelingMode.eModelingSize;

            InitMeasurementMode();

            // With exactly one protractor selected, its current angle is copied to the manipulator
            // so resizing starts from that value.
            if (m_SelectedModels.Count == 1 && m_SelectedModels[0].ModelType == ModelType.eModelTypeProtractor)
            {
                _2xProtractor protractor = m_SelectedModels[0] as _2xProtractor;
                m_Manipulator.Angle = protractor.Angle;
            }

            RenderScene();
        }
        #endregion

        #region OperationCut
        private void Command_OperationCutMode ()
        {
            tbButtonEditCut.IsChecked = true;
            m_ScreenText = "";

            SetCursor();

            m_SnapDimension.Initial();

            m_Manipulator.Mode = ModelingMode.eModelingCut;
            // The stored cutting sub-mode is applied after the mode switch so the manipulator
            // starts in the cutting type last chosen.
            m_Manipulator.Type(m_CuttingMode);
            InitMeasurementMode();

            RenderScene();
        }
        #endregion

        #region OperationRound
        private void Command_OperationRoundMode ()
        {
            tbButtonEditRound.IsChecked = true;
            m_ScreenText = "";

            SetCursor();

            m_SnapDimension.Initial();

            m_Manipulator.Mode = ModelingMode.eModelingRound;
            InitMeasurementMode();

            RenderScene();
        }
        #endregion

        #region EditUndo
        private void Command_EditUndo ()
        {
            // Pop restores both the scene list and the selection list. The dependent state is
            // rebuilt afterwards: paint usage, window title, dummy model position and folder
            // contents.
            if (m_UndoManag.IsUndoPossible())
            {
                m_UndoManag.Pop(m_SceneModels, m_SelectedModels);
                SelectModelsChanged();
                RenderScene();

                SetWindowTitle(m_SceneName);
                updateUndoRedoMaterialPaintInfo();
                UpdateUsingPaintList(m_SceneModels, true, true);
                m_DummyModel.Location = m_Manipulator.Location;

                CheckFolderIncludeObject();

                // After an undo, redo is always possible; undo controls are disabled only when the
                // stack has no more states.
                tbButtonRedo.IsEnabled = true;
                MenuEditRedo.IsEnabled = true;
                if (!m_UndoManag.IsUndoPossible())
                {
                    tbButtonUndo.IsEnabled = false;
                    MenuEditUndo.IsEnabled = false;
                }

                // The mode to return to is chosen in order: the drawing-parts dialog takes
                // priority, then distance measuring goes back to move mode, and otherwise
                // measurement is simply reset.
                if (m_DrawingPartsDialog != null)
                {
                    DrawingPartsContinuousAdd_Return();
                }
                else if (m_Manipulator.Mode == ModelingMode.eModelingMeasureDist)
                {
                    DistanceMeasureModetoMoveMode(true);
                }
                else
                {
                    InitMeasurementMode(true);
                }
            }
        }
        #endregion

        #region EditRedo
        private void Command_EditRedo ()
        {
            if (m_UndoManag.IsRedoPossible())
            {
                // Mirror of undo: Redo restores both lists, and redo controls turn off once
                // nothing is left to redo. Unlike undo, the paint lists are updated before the
                // scene is redrawn.
                m_UndoManag.Redo(m_SceneModels, m_SelectedModels);
                SelectModelsChanged();
                updateUndoRedoMaterialPaintInfo();
                UpdateUsingPaintList(m_SceneModels, true, true);
                RenderScene();

                SetWindowTitle(m_SceneName);
                m_DummyModel.Location = m_Manipulator.Location;

                CheckFolderIncludeObject();

                tbButtonUndo.IsEnabled = true;
                MenuEditUndo.IsEnabled = true;
                if (!m_UndoManag.IsRedoPossible())
                {
                    tbButtonRedo.IsEnabled = false;
                    MenuEditRedo.IsEnabled = false;
                }

                if (m_DrawingPartsDialog != null)
                {
                    DrawingPartsContinuousAdd_Return();
                }
                else if (m_Manipulator.Mode == ModelingMode.eModelingMeasureDist)
                {
                    DistanceMeasureModetoMoveMode(true);
                }
                else
                {
                    InitMeasurementMode(true);
                }
            }
        }
        #endregion EditRedo

        #region EditDelete
        /// <summary>
        /// showMessage false skips the prompt; so does turning off ShowDeleteMessageBox. The Cancel
        /// starting value is always replaced before it is tested.
        /// </summary>
        private void Command_EditDelete (bool showMessage = true)
        {
            InitMeasurementMode(true);

            if (m_SelectedModels.Count > 0)
            {
                string strMessage = string.Format(Properties.Resources.mainmsgrbnButtonEditDelete, m_SelectedModels.Count);
                MessageBoxResult msgResult = MessageBoxResult.Cancel;
                if (m_Settings.ShowDeleteMessageBox && showMessage == true)
                    msgResult = CustomMessageBox.Show(this, strMessage, Properties.Resources.mainmsgTtlConf, MessageBoxButton.OKCancel, MessageBoxImage.Question);
                else
                    msgResult = MessageBoxResult.OK;

                if (msgResult == MessageBoxResult.OK)
                {
                    // The effect position is taken before anything is removed, while the selection
                    // still has its models.
                    Vector3 pos = GetSelectedModelPos();
                    // Each SameSetID is handled once. The first selected model of a set removes
                    // every scene model sharing that ID, and later selected models of the same set
                    // hit the continue below and are skipped.
                    HashSet<int> delete_SameSetID = new HashSet<int>(); //同時削除対象グループ格納変数

                    foreach (_2xObject model in m_SelectedModels)
                    {
                        // The attached name label is finalized and detached before the model
                        // itself, and the linked cut-parts text is cleared with it.
                        if (model.PartsName != null)
                        {
                            model.PartsName.FinalizeGL();
                            model.PartsName = null;
                            model.LinkedCutPartsText = "";
                        }

                        //関連パーツ(SameSetID同一)も削除する
                        if (model.SameSetID > 0)
                        {
                            if (!delete_SameSetID.Contains(model.SameSetID))
                            {
                                delete_SameSetID.Add(model.SameSetID);

                                foreach (_2xObject delModel in m_SceneModels)
                                {
                                    // The test uses every ID gathered so far, not only the new
                                    // one, so earlier sets are matched again.
                                    if (delete_SameSetID.Contains(delModel.SameSetID))
                                    {
                                        if (delModel.PartsName != null)
                                        {
                                            delModel.PartsName.FinalizeGL();
                                            delModel.PartsName = null;
                                            delModel.LinkedCutPartsText = "";
                                        }
                                        delModel.FinalizeGL();
                                    }
                                }
                                m_SceneModels.RemoveAll(sameIDmodel => delete_SameSetID.Contains(sameIDmodel.SameSetID));
                            }
                            else
                                continue;
                        }

                        model.FinalizeGL();
                        m_SceneModels.Remove(model);

                        //UsingPaintListに無いと本来はAssertだが、過去にUsingPaintListを追加し忘れたバグがあったのを考慮して。
                        //UsingPaintList情報は、UsingPaintListにSameInstanceCount==1の時だけ消せばいい。MirrorWood等システム素材色等が追加ある場合確認もれに対する保険でPaintID優先に条件追加
                        if (model.PaintID < 50000)
                            RemovePaintFromUsingPaintSet(model.PaintID);
                    }
                    // The selection list is cleared only after the loop, because the loop iterates
                    // over it.
                    m_SelectedModels.Clear();
                    SelectModelsChanged();
                    RenderScene();

                    ExecuteEffect(BalloonType.typeDelete, pos);

                    UndoPushExecute();

                    if (m_DrawingPartsDialog != null)
                    {
                        DrawingPartsContinuousAdd_Return();
                    }
                }
            }
        }
        #endregion

        #region EditContentCut
        private void Command_EditContentCut ()
        {
            // Copies to the clipboard first, while the selection is still intact, then removes the
            // models. There is no confirmation, no SameSetID expansion and no name-label cleanup.
            // The paint list is rebuilt from the remaining scene rather than per removed model.
            InitMeasurementMode(true);

            EditClipboardCopy();

            Vector3 pos = GetSelectedModelPos();
            for (int i = 0; i < m_SelectedModels.Count; i++)
            {
                m_SelectedModels[i].FinalizeGL();
                m_SceneModels.Remove(m_SelectedModels[i]);
            }
            m_SelectedModels.Clear();
            SelectModelsChanged();
            UpdateUsingPaintList(m_SceneModels, false, true);
            RenderScene();

            ExecuteEffect(BalloonType.typeCut, pos);

            UndoPushExecute();

            if (m_DrawingPartsDialog != null)
            {
                DrawingPartsContinuousAdd_Return();
            }
        }
        #endregion

        #region EditCopy
        /// <summary>
        /// Copy also ends the selection: every model is deselected and the list cleared after the
        /// clipboard copy. The effect is shown at the origin.
        /// </summary>
        private void Command_EditCopy ()
        {
            EditClipboardCopy();
            InitMeasurementMode(true);

            ExecuteEffect(BalloonType.typeCopy, new Vector3());

            foreach (_2xObject model in m_SceneModels)
                model.Selected = false;
            m_SelectedModels.Clear();

            SelectModelsChanged();
            RenderScene();

            if (m_DrawingPartsDialog != null)
            {
                DrawingPartsContinuousAdd_Return();
            }
        }
        #endregion

        #region EditPaste
        private void Command_EditPaste ()
        {
            if (!CheckObjectAddLayerLocked()) { return; }

            // Dispatches on clipboard content; any other format returns without a paste.
            PasteDataFormat pdf = GetPasteDataFormat();

            if (pdf == PasteDataFormat.e_pdfModel)
            {
                EditPasteModel();
            }
            else if (pdf == PasteDataFormat.e_pdfBitmap)
            {
                EditPastePictureFromBitmap();
            }
            else if (pdf == PasteDataFormat.e_pdfFile)
            {
                EditPastePictureFromFile();
            }
        }
        #endregion EditPaste

        #region ReplaceObject
        private void Command_ReplaceObject ()
        {
            // Counts the selected models whose ModelType is at or below eModelTypeConvex, relying
            // on the enum's order to separate replaceable types from the rest.
            intModelToReplaced = m_SelectedModels.Count(n => n.ModelType <= ModelType.eModelTypeConvex);
            // A new list holding the same object references as the scene, not clones, taken before
            // the selection is changed.
            m_CopySceneModels = new List<_2xObject>();

            foreach (_2xObject model in m_SceneModels)
            {
                m_CopySceneModels.Add(model);
            }

            foreach (_2xObject model in m_SceneModels)
            {
                if (model.ModelType > ModelType.eModelTypeConvex)
                {
                    model.Selected = false;
                }
            }

            //2021/03/27 置換を押した瞬間にセット選択するように修正
            var sameIDdlist = new HashSet<int>();
            var selectModelLst = new List<_2xObject>();
            foreach (_2xObject selModel in m_SelectedModels)
            {
                if (selModel.SameSetID > 0)
                {
                    sameIDdlist.Add(selModel.SameSetID);
                    foreach (_2xObject mdl in m_SceneModels)
                    {
                        if (!m_SelectedModels.Contains(mdl)
                            && sameIDdlist.Contains(mdl.SameSetID)
                            && mdl.UniqueID != selModel.UniqueID
                            && !selectModelLst.Contains(mdl))
                        {
                            selectModelLst.Add(mdl);
                        }
                    }
                }
            }

            foreach (_2xObject selectMdl in selectModelLst)
            {
                selectMdl.Selected = true;
            }
            m_SelectedModels.AddRange(selectModelLst);


            // Walks backwards so RemoveAt does not shift entries not yet checked; types above
            // eModelTypeConvex leave the selection.
            for (int i = m_SelectedModels.Count -1; i>= 0; i--)
            {
                if (m_SelectedModels[i].ModelType > ModelType.eModelTypeConvex)
                {
                    m_SelectedModels.RemoveAt(i);
                }
            }

            // Clears tree selection two levels deep: top items and their direct children.
            TreeView selecetdTreeview = GetSelectedTreeView();
            if (selecetdTreeview != null)
            {
                foreach (TreeViewItem tvi in selecetdTreeview.Items)
                {
                    tvi.IsSelected = false;

                    foreach (TreeViewItem ti in tvi.Items)
                    {
                        ti.IsSelected = false;
                    }
                }
            }

            // Unchecks every item in the material and polygon lists. The casts assume each child
            // is an Expander whose content is a StackPanel whose first child is a WrapPanel of
            // ModelListItem; any other layout throws InvalidCastException here.
            foreach (object spanel in spanelDiyMaterialList.Children)
            {
                Expander dME = (Expander)spanel;
                StackPanel dMStackPanel = (StackPanel)dME.Content;

                WrapPanel diyMaterialList = (WrapPanel)dMStackPanel.Children[0];
                foreach (object diyProductMaterial in diyMaterialList.Children)
                {
                    ModelListItem modelListItem = (ModelListItem)diyProductMaterial;
                    modelListItem.IsChecked = false;
                }
            }

            foreach (object spanel in spanelPolygonList.Children)
            {
                Expander dME = (Expander)spanel;
                StackPanel dMStackPanel = (StackPanel)dME.Content;

                WrapPanel diyMaterialList = (WrapPanel)dMStackPanel.Children[0];
                foreach (object diyProductMaterial in diyMaterialList.Children)
                {
                    ModelListItem modelListItem = (ModelListItem)diyProductMaterial;
                    modelListItem.IsChecked = false;
                }
            }

            m_AddPreModel = new List<_2xObject>();

            // Swaps the standard add buttons for the replace buttons and shows only the object-add
            // toolbar.
            spanelStandardAddButton.Visibility = Visibility.Hidden;
            spanelReplaxeButton.Visibility = Visibility.Visible;
            stackPanelStandardShape.Visibility = Visibility.Hidden;

            ToolBarObjectAdd.Visibility = System.Windows.Visibility.Visible;
            ToolBarHome.Visibility = System.Windows.Visibility.Collapsed;
            ToolBarView.Visibility = Visibility.Collapsed;
            ToolBarMaterial.Visibility = Visibility.Collapsed;

            // Selects the toolbar entry whose text equals the replace-menu resource string. Items
            // that are not ComboBoxItem, or whose Content is not a string, throw inside the try
            // and are skipped.
            for (int i = 0; i < ToolBarSelection.Items.Count; i++)
            {
                try
                {
                    ComboBoxItem cbim = (ComboBoxItem)ToolBarSelection.Items[i];
                    if (cbim != null && (string)cbim.Content == Properties.Resources.MainWindow_tbMenuObjectReplace)
                    {
                        ToolBarSelection.SelectedIndex = i;
                        break;
                    }
                }
                catch { }
            }

            // The edit, operation and object menus stay disabled while replace mode is active.
            MenuEdit.IsEnabled = false;
            MenuOperation.IsEnabled = false;
            MenuObject.IsEnabled = false;

            // Open layout, drawing-parts and pre-cut windows are closed, and distance measuring is
            // ended, before replace mode finishes setting up.
            if (m_LayoutDialog != null)
            {
                m_LayoutDialog.Close();
                m_LayoutDialog = null;
            }

            CheckAndCloseDrawingPartsWindow();

            if (m_Manipulator.Mode == ModelingMode.eModelingMeasureDist)
            {
                DistanceMeasureModetoMoveMode(true);
            }
            else
            {
                InitMeasurementMode();
            }

            if (m_EPreCutServiceWindow != null)
            {
                m_EPreCutServiceWindow.Close();
                m_EPreCutServiceWindow = null;
            }

            groupStandardEdit.Visibility = Visibility.Collapsed;
            separatorStandardHome.Visibility = Visibility.Collapsed;

            // Menu items and preserve check boxes are refreshed last, after all toolbar visibility
            // changes.
            SetStandardMenuItem();
            setPreserveCheckBoxes();
        }
        #endregion

        #endregion
    }
}
