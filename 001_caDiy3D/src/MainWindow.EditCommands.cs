/*
 * Implements the main window's edit, view and insertion commands, which read and change the shared
 * scene list m_SceneModels and the selection list m_SelectedModels: aligning lengths, selecting
 * all, grouping, hiding and showing, retargeting the camera, and adding screws and pictures.
 * Commands that change models usually end by re-rendering through RenderScene and recording an
 * undo snapshot with UndoPushExecute. Picking works in two ways: ObbFaceSelect draws eligible
 * models in OpenGL selection mode around the cursor and decodes the hit records, while
 * HotScreenVertex compares projected vertices in screen pixels. The screw and picture mode
 * commands switch m_Manipulator.Mode and pass that mode to the drawing-parts dialog when it is
 * open.
 */
using MaterialDesignThemes.Wpf;
using Microsoft.VisualBasic.FileIO;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.Wpf;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Forms = System.Windows.Forms;
using MahApps.Metro.Controls;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using caDiy3D.Properties;

namespace caDiy3D
{
  /// <summary>   Main window. </summary>
  public partial class MainWindow : MetroWindow
  {
    #region  "Method"

    /// <summary>
    /// Sets every eligible selected model's Z size to one length chosen in LengthWindow. It first
    /// scans the selection for the longest and shortest Z sizes to fill the dialog. If the dialog
    /// is confirmed, it animates toward the new length and then sets it exactly.
    /// </summary>
    private void Command_AlignLength()
    {
      InitMeasurementMode(true);
      LengthWindow dlg = new LengthWindow();
      dlg.Owner = this;

      // If no selected model qualifies, the maximum stays 0 and the minimum stays
      // const_DISABLE_VALUE, and the dialog shows those values.
      float fMaxLength = 0.0f;
      float fMinLength = const_DISABLE_VALUE;
      foreach (_2xObject Model in m_SelectedModels)
      {
        // Grouped models and these annotation-like or special types are excluded. The same filter
        // is repeated in the delta pass and the final pass below, so all three copies must stay
        // identical.
        if (Model.GroupID > 0 ||
        Model.ModelType == ModelType.eModelTypeComment ||
        Model.ModelType == ModelType.eModelTypeDimension ||
        Model.ModelType == ModelType.eModelTypeProtractor ||
        Model.ModelType == ModelType.eModelTypeScrew ||
        Model.ModelType == ModelType.eModelTypePicture ||
        Model.ModelType == ModelType.eModelTypePolygon ||
        Model.ModelType == ModelType.eModelTypeBoolean) {
          continue;
        }

        if (Model.GroupID <= 0)
        {
          if (fMaxLength < Model.Size.Z)
          {
            fMaxLength = Model.Size.Z;
          }
          if (fMinLength > Model.Size.Z)
          {
            fMinLength = Model.Size.Z;
          }
        }
      }
      dlg.MaxLengthText.Text = _2xMath.f1mmStrFullmm(fMaxLength);
      dlg.MinLengthText.Text = _2xMath.f1mmStrFullmm(fMinLength);
      // The suggested length is the midpoint. For example, Z sizes of 0.4 and 0.8 give a
      // suggestion of 0.6, shown in millimetres.
      dlg.AnyLengthText.Text = _2xMath.f1mmStrFullmm((fMaxLength + fMinLength) / 2.0f);

      // The undo snapshot and re-render below run whenever the dialog returns true, even if the
      // text cannot be parsed and no model changes.
      if (dlg.ShowDialog() == true)
      {
        float fAnyLength = 0;
        if (_2xMath.GetText2Float(dlg.AnyLengthText.Text, ref fAnyLength))
        {
          // The entered text is in millimetres. Dividing by 1000 brings it to the scale of Size,
          // as the screw length labels are converted further down.
          fAnyLength /= 1000.0f;
          // delta_size holds one entry per selected model, at the same index as m_SelectedModels.
          // The animation loop depends on this, so the selection must not change between these
          // loops.
          List<float> delta_size = new List<float>();

          float fDelta = 0.0f;

          m_SoundManager.Play(SoundType.SoundTypeWind);

          foreach (_2xObject Model in m_SelectedModels)
          {
            if (Model.GroupID > 0 ||
            Model.ModelType == ModelType.eModelTypeComment ||
            Model.ModelType == ModelType.eModelTypeDimension ||
            Model.ModelType == ModelType.eModelTypeProtractor ||
            Model.ModelType == ModelType.eModelTypeScrew ||
            Model.ModelType == ModelType.eModelTypePicture ||
            Model.ModelType == ModelType.eModelTypePolygon ||
            Model.ModelType == ModelType.eModelTypeBoolean) {
              // A zero delta marks a skipped model, which the animation leaves alone.
              fDelta = 0.0f;
            } else {
              fDelta = Model.Size.Z - fAnyLength;
            }
            delta_size.Add(fDelta);
          }

          // With animation on, three passes each move a model by a quarter of its delta. This
          // covers three quarters of the distance, and the final pass below snaps to the exact
          // target. For example, Z 0.8 with target 0.6 gives delta 0.2 and sizes 0.75, 0.70, 0.65,
          // then 0.6. With animation off, a single pass applies the full delta.
          int nRoopCount = m_Settings.Animation ? 3 : 1;
          {
            //アニメーション
            for (int nCount = 0; nCount < nRoopCount; nCount++)
            {
              for (var i = 0; i < m_SelectedModels.Count; i++)
              {
                _2xObject Model_ = m_SelectedModels[i];
                fDelta = delta_size[i];
                // A zero delta means the model was filtered out, or it already has the target
                // length, so it is skipped either way.
                if (fDelta == 0.0f)
                {
                  continue;
                }
                float zDelta = m_Settings.Animation ? fDelta / 4.0f : fDelta;
                Model_.SetLength(Model_.Size.Z - zDelta, 2);
              }
              // Each pass pauses and redraws so the intermediate sizes are visible.
              MinimumSleep(30);
              RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
            }
          }

          foreach (_2xObject Model in m_SelectedModels)
          {
            if (Model.GroupID > 0 ||
            Model.ModelType == ModelType.eModelTypeComment ||
            Model.ModelType == ModelType.eModelTypeDimension ||
            Model.ModelType == ModelType.eModelTypeProtractor ||
            Model.ModelType == ModelType.eModelTypeScrew ||
            Model.ModelType == ModelType.eModelTypePicture ||
            Model.ModelType == ModelType.eModelTypePolygon ||
            Model.ModelType == ModelType.eModelTypeBoolean) {
              continue;
            }

            // Sets the exact target length, removing any float drift left by the stepwise changes.
            Model.SetLength(fAnyLength, 2);

            // Switches the model back to automatic calculation and recomputes its surface area
            // from the bounding box after the resize.
            Model.AutoCalculation = true;
            Model.SetSurfaceArea_AABB();
          }
        }

        UndoPushExecute();
        RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
      }
    }

    /// <summary>
    /// Adds every visible, unlocked, unhidden model to the selection. Models that are already
    /// selected are skipped so they are not added to m_SelectedModels twice.
    /// </summary>
    private void Command_EditSelectAll()
    {
      foreach (_2xObject Model in m_SceneModels)
      {
        if (CheckLockedLayer(Model.Layer) ||
            CheckVisibleLayer(Model.Layer) == false ||
            Model.Hide ||
            Model.Selected)
        {
          continue;
        }

        Model.Selected = true;
        m_SelectedModels.Add(Model);
      }

      // The count includes models that were selected before, so the "nothing to select" message
      // appears only when the selection is still empty.
      if (m_SelectedModels.Count > 0)
      {
        InitMeasurementMode(true);
        SelectModelsChanged();
        RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
        UndoPushExecute();
      }
      else
      {
        string message = Properties.Resources.mainmsgEditAllSelectObjectEmpty;
        CustomMessageBox.Show(this, message, Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Information);
      }
    }

    /// <summary>
    /// Puts two or more selected models into a new group on the current layer, then clears the
    /// selection.
    /// </summary>
    private void Command_EditGrouping()
    {
      int nCurrentGroup = 0;
      if (m_SelectedModels == null || m_SelectedModels.Count < 2)
      {
        return;
      }

      InitMeasurementMode(true);

      // The new group ID is one more than the largest ID in the scene. For example, existing
      // groups 1 and 3 give 4, and a scene with no groups gives 1.
      foreach (_2xObject Obj in m_SceneModels)
      {
        if (Obj.GroupID > 0 && nCurrentGroup < Obj.GroupID)
        {
          nCurrentGroup = Obj.GroupID;
        }
      }
      nCurrentGroup++;

      // The question is asked once, at the first model found on another layer. OK moves the whole
      // selection to the current layer below. Cancel leaves without any change, although
      // measurement mode has already been reset.
      foreach(var obj in m_SelectedModels)
      {
        if(obj.Layer != NowLayerID())
        {
          string message = string.Format(Properties.Resources.mainmsgFldrGrouping, NowLayerName());
          if (CustomMessageBox.Show(this, message, Properties.Resources.mainmsgTtlConf,
              MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK)
          {
            break;
          }
          else
          {
            return;
          }
        }
      }

      // Grouped models are deselected here, so the selection list is cleared afterwards to stay
      // consistent with the flags.
      foreach(var obj in m_SelectedModels)
      {
        obj.GroupID = nCurrentGroup;
        obj.Selected = false;
        obj.Layer = NowLayerID();
      }

      ExecuteEffect(BalloonType.typeGrouping, new Vector3());

      m_SelectedModels.Clear();
      SelectModelsChanged();

      RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
      UndoPushExecute();

      // While the drawing-parts dialog is open, control returns to its continuous-add flow.
      if (m_DrawingPartsDialog != null)
      {
        DrawingPartsContinuousAdd_Return();
      }
    }

    /// <summary>
    /// Sets GroupID to 0 for the selected models only. Group members that are not in the selection
    /// keep their group.
    /// </summary>
    private void Command_EditUnGrouping()
    {
      if (m_SelectedModels == null || m_SelectedModels.Count < 1)
      {
        return;
      }

      InitMeasurementMode(true);

      foreach (_2xObject Obj in m_SelectedModels)
      {
        Obj.GroupID = 0;
        Obj.Selected = false;
      }

      ExecuteEffect(BalloonType.typeGoodby, new Vector3());

      m_SelectedModels.Clear();
      SelectModelsChanged();

      RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
      UndoPushExecute();
    }

    private void Command_EditHide()
    {
      Vector3 voVectorWorld = new Vector3();

      // Measurement mode is reset even when nothing is selected and the method returns early.
      InitMeasurementMode(true);

      if (m_SelectedModels == null || m_SelectedModels.Count < 1)
      {
        return;
      }

      foreach (_2xObject Obj in m_SelectedModels)
      {
        Obj.Hide = true;
      }
      // The effect position is read after hiding but before the selection is cleared.
      voVectorWorld = GetSelectedModelPos();

      foreach (_2xObject obj in m_SceneModels)
      {
        obj.Selected = false;
      }
      // Enables the show commands and disables the commands that need a selection, because the
      // selection is now empty.
      MenuEditShow.IsEnabled = true;
      toolBarHome_ListViewItem_ShowAll.IsEnabled = true;
      m_SelectedModels.Clear();

      toolBarHome_ListViewItem_SelectedHide.IsEnabled = false;
      MenuEditHide.IsEnabled = false;
      toolBarHome_ListViewItem_Grouping.IsEnabled = false;
      MenuEditGrouping.IsEnabled = false;

      UndoPushExecute();
      SelectModelsChanged();
      ExecuteEffect(BalloonType.typeHide, voVectorWorld);
      RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);

      if (m_DrawingPartsDialog != null)
      {
        DrawingPartsContinuousAdd_Return();
      }
    }

    /// <summary>
    /// Unhides every model in the scene and disables the show commands until something is hidden
    /// again.
    /// </summary>
    private void Command_EditShow()
    {
      foreach (_2xObject Obj in m_SceneModels)
      {
        Obj.Hide = false;
      }
      MenuEditShow.IsEnabled = false;
      toolBarHome_ListViewItem_ShowAll.IsEnabled = false;

      UndoPushExecute();
      ExecuteEffect(BalloonType.typeHi, new Vector3());
      RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);

      if (m_DrawingPartsDialog != null)
      {
        DrawingPartsContinuousAdd_Return();
      }
      InitMeasurementMode(true);
    }

    /// <summary>
    /// Maps a toolbar tag to a view animation. An unknown tag animates nothing, but it still
    /// disables the rotate commands and raises the theta-changed notification.
    /// </summary>
    private void Command_ViewChange(string tag)
    {
      if (tag == "front")
      {
        ViewChangeAnimation(ViewMode.eViewFront);
      }
      if (tag == "left")
      {
        ViewChangeAnimation(ViewMode.eViewLeft);
      }
      if (tag == "top")
      {
        ViewChangeAnimation(ViewMode.eViewTop);
      }
      if (tag == "back")
      {
        ViewChangeAnimation(ViewMode.eViewBack);
      }
      if (tag == "right")
      {
        ViewChangeAnimation(ViewMode.eViewRight);
      }
      if (tag == "bottom")
      {
        ViewChangeAnimation(ViewMode.eViewBottom);
      }

      // Rotating the view clockwise or counterclockwise is offered only for the top and bottom
      // views.
      if (tag == "top" ||
          tag == "bottom")
      {
        MenuViewRotCCW.IsEnabled = true;
        MenuViewRotCW.IsEnabled = true;
      }
      else
      {
        MenuViewRotCCW.IsEnabled = false;
        MenuViewRotCW.IsEnabled = false;
      }

      MainWindow_CameraThetaChanged(this, EventArgs.Empty);
    }

    /// <summary>
    /// Moves the camera centre to a point of interest in the selection. With several models
    /// selected, it uses GetSelectedModelPos. With one, it uses a point that depends on the
    /// manipulator mode. With none, it uses the origin. The move is animated in up to 20 steps.
    /// </summary>
    private void Command_ChangeViewEye(bool sound = false)
    {
      var objTargetPos = new OpenTK.Vector3d();
      if (m_SelectedModels.Count > 1)
      {
        objTargetPos = (Vector3d)GetSelectedModelPos();
      }
      else if (m_SelectedModels.Count == 1)
      {
        _2xObject Obj = m_SelectedModels[0];
        // For move and rotate modes, the target is the end of the model's local Z axis that the
        // manipulator is attached to. ManiLocate 0 selects the +Z face centre, 2 the -Z face
        // centre, and any other value the model centre. Dimensions, protractors and screws always
        // use the centre.
        if (m_Manipulator.Mode == ModelingMode.eModelingMove ||
            m_Manipulator.Mode == ModelingMode.eModelingRotFix ||
            m_Manipulator.Mode == ModelingMode.eModelingRotFree)
        {
          Matrix4d qMatrix = new Matrix4d();
          var objTargetPos2 = new OpenTK.Vector3d(0, 0, 0);
          if (Obj.ModelType != ModelType.eModelTypeDimension &&
              Obj.ModelType != ModelType.eModelTypeProtractor &&
              Obj.ModelType != ModelType.eModelTypeScrew)
          {
            if (m_Manipulator.ManiLocate == 0)
            {
              objTargetPos2.Z = Obj.Size.Z / 2.0f;
            }
            if (m_Manipulator.ManiLocate == 2)
            {
              objTargetPos2.Z = -Obj.Size.Z / 2.0f;
            }
          }
          // A local offset is rotated by the model's quaternion and added to its location to get a
          // world position. The same pattern is repeated in each mode branch.
          qMatrix = Matrix4d.CreateFromQuaternion(new OpenTK.Quaterniond(Obj.Quaternion.X, Obj.Quaternion.Y, Obj.Quaternion.Z, Obj.Quaternion.W));
          objTargetPos2 = Vector3d.Transform(objTargetPos2, qMatrix);
          objTargetPos.X = objTargetPos2.X + Obj.Location.X;
          objTargetPos.Y = objTargetPos2.Y + Obj.Location.Y;
          objTargetPos.Z = objTargetPos2.Z + Obj.Location.Z;
        }
        else if (m_Manipulator.Mode == ModelingMode.eModelingCut)
        {
          Matrix4d qMatrix = new Matrix4d();
          var objTargetPos2 = new OpenTK.Vector3d(0, 0, 0);
          if (Obj.ModelType != ModelType.eModelTypeDimension &&
              Obj.ModelType != ModelType.eModelTypeProtractor &&
              Obj.ModelType != ModelType.eModelTypeScrew)
          {
            // In cut mode, the active cutting side selects a face centre along local Z or X. Other
            // cutting modes leave the offset at zero, which gives the model centre.
            if (m_CuttingMode == CuttingMode.eCutFront)
            {
              objTargetPos2.Z = Obj.Size.Z / 2.0f;
            }
            if (m_CuttingMode == CuttingMode.eCutBack)
            {
              objTargetPos2.Z = -Obj.Size.Z / 2.0f;
            }
            if (m_CuttingMode == CuttingMode.eCutLeft)
            {
              objTargetPos2.X = Obj.Size.X / 2.0f;
            }
            if (m_CuttingMode == CuttingMode.eCutRight)
            {
              objTargetPos2.X = -Obj.Size.X / 2.0f;
            }
            qMatrix = Matrix4d.CreateFromQuaternion(new OpenTK.Quaterniond(Obj.Quaternion.X, Obj.Quaternion.Y, Obj.Quaternion.Z, Obj.Quaternion.W));
            objTargetPos2 = Vector3d.Transform(objTargetPos2, qMatrix);
            objTargetPos.X = objTargetPos2.X + Obj.Location.X;
            objTargetPos.Y = objTargetPos2.Y + Obj.Location.Y;
            objTargetPos.Z = objTargetPos2.Z + Obj.Location.Z;
          }
          else
          {
            objTargetPos = (Vector3d)Obj.Location;
          }
        }
        else if (m_Manipulator.Mode == ModelingMode.eModelingSize)
        {
          Matrix4d qMatrix = new Matrix4d();
          var objTargetPos2 = new OpenTK.Vector3d(0, 0, 0);
          // In size mode, the last grabbed handle (1 to 4) selects an edge centre. Dimensions
          // ignore handle 2, protractors ignore handle 4, and any other index falls back to the
          // centre.
          switch (m_Manipulator.LastHotIndex)
          {
            case 1:
              objTargetPos2.X = Obj.Size.X / 2.0f;
              break;
            case 2:
              if (Obj.ModelType != ModelType.eModelTypeDimension)
              {
                objTargetPos2.X = -Obj.Size.X / 2.0f;
              }
              break;
            case 3:
              objTargetPos2.Z = Obj.Size.Z / 2.0f;
              break;
            case 4:
              if (Obj.ModelType != ModelType.eModelTypeProtractor)
              {
                objTargetPos2.Z = -Obj.Size.Z / 2.0f;
              }
              break;
          }
          qMatrix = Matrix4d.CreateFromQuaternion(new OpenTK.Quaterniond(Obj.Quaternion.X, Obj.Quaternion.Y, Obj.Quaternion.Z, Obj.Quaternion.W));
          objTargetPos2 = Vector3d.Transform(objTargetPos2, qMatrix);
          objTargetPos.X = objTargetPos2.X + Obj.Location.X;
          objTargetPos.Y = objTargetPos2.Y + Obj.Location.Y;
          objTargetPos.Z = objTargetPos2.Z + Obj.Location.Z;
        }
        else if (m_Manipulator.Mode == ModelingMode.eModelingRound)
        {
          Matrix4d qMatrix = new Matrix4d();
          var objTargetPos2 = new OpenTK.Vector3d(0, 0, 0);
          double fDelta = 0;
          switch (m_Manipulator.LastHotIndex)
          {
            case 1:
              // The target is the point at 45 degrees on a rounded corner's arc. It is inset from
              // the box corner by r(1 - sin 45°), about 0.293r. For example, a radius of 0.1
              // insets the point by about 0.0293 on both X and Z.
              fDelta = Obj.RoundSizes[0] * (1 - Math.Sin(Math.PI / 4));
              objTargetPos2.X = Obj.Size.X / 2.0f - fDelta;
              objTargetPos2.Z = Obj.Size.Z / 2.0f - fDelta;
              break;
            case 2:
              fDelta = Obj.RoundSizes[1] * (1 - Math.Sin(Math.PI / 4));
              objTargetPos2.X = -Obj.Size.X / 2.0f + fDelta;
              objTargetPos2.Z = Obj.Size.Z / 2.0f - fDelta;
              break;
            case 3:
              fDelta = Obj.RoundSizes[2] * (1 - Math.Sin(Math.PI / 4));
              objTargetPos2.X = -Obj.Size.X / 2.0f + fDelta;
              objTargetPos2.Z = -Obj.Size.Z / 2.0f + fDelta;
              break;
            case 4:
              fDelta = Obj.RoundSizes[3] * (1 - Math.Sin(Math.PI / 4));
              objTargetPos2.X = Obj.Size.X / 2.0f - fDelta;
              objTargetPos2.Z = -Obj.Size.Z / 2.0f + fDelta;
              break;
          }
          qMatrix = Matrix4d.CreateFromQuaternion(new OpenTK.Quaterniond(Obj.Quaternion.X, Obj.Quaternion.Y, Obj.Quaternion.Z, Obj.Quaternion.W));
          objTargetPos2 = Vector3d.Transform(objTargetPos2, qMatrix);
          objTargetPos.X = objTargetPos2.X + Obj.Location.X;
          objTargetPos.Y = objTargetPos2.Y + Obj.Location.Y;
          objTargetPos.Z = objTargetPos2.Z + Obj.Location.Z;
        }
        else
        {
          objTargetPos = (Vector3d)Obj.Location;
        }
      }

      if (ToolBarObjectAdd.IsVisible)
      {
        // While the object-add toolbar is shown, the target height is fixed at 0.10.
        objTargetPos.Y = 0.10f;   //少し距離が足りないが、補正ださない
      }

      //視点移動
      var objVector = m_Camera.vCenter - objTargetPos;
      // The step vector goes from the target to the current centre and is subtracted each step.
      // The skip test is made on one step, so with 20 steps a total move below about 0.002
      // produces no animation and leaves the centre unchanged.
      int nCountMax = m_Settings.Animation ? 20 : 1;
      double fXDelta = objVector.X / nCountMax;
      double fYDelta = objVector.Y / nCountMax;
      double fZDelta = objVector.Z / nCountMax;

      if (Math.Abs(fXDelta) + Math.Abs(fYDelta) + Math.Abs(fZDelta) < 0.0001)
      {
        return;
      }

      var camera_vCenter = m_Camera.vCenter;
      {
        //アニメーション
        if (sound)
        {
          m_SoundManager.Play(SoundType.SoundTypeJump);
        }

        // Each step redraws with the extra RenderScene flag set to true.
        for (int nCount = 0; nCount < nCountMax; nCount++)
        {
          camera_vCenter.X -= fXDelta;
          camera_vCenter.Y -= fYDelta;
          camera_vCenter.Z -= fZDelta;
          m_Camera.vCenter = camera_vCenter;
          MinimumSleep(20);
          RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, true);
        }
      }

      // Assigns the exact target so rounding from the repeated step subtraction does not remain.
      m_Camera.vCenter = objTargetPos;
      RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
    }

    /// <summary>
    /// Closes the main window.
    /// </summary>
    private void MenuItem_Click(object sender, RoutedEventArgs e)
    {
      this.Close();
    }

    /// <summary>
    /// Selects the tree item under a right click before any context menu opens. The event is marked
    /// handled so parent items do not select themselves as it bubbles up.
    /// </summary>
    private void treeView_Paint_MouseRightButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
      TreeViewItem treeViewItem = sender as TreeViewItem;
      if (treeViewItem != null)
      {
        treeViewItem.IsSelected = true;
        e.Handled = true;
      }
    }

    /// <summary>
    /// Enters screw placement mode. The selection and hot flags are cleared, the status text is
    /// set, and the mode is passed to the drawing-parts dialog when it is open. It leaves early
    /// when CheckObjectAddLayerLocked returns false.
    /// </summary>
    private void Command_AddScrewMode()
    {
      // 現在のレイヤーがロックしている場合はモード切り替え抑止
      if (!CheckObjectAddLayerLocked())
      {
        return;
      }

      SetCursor("screw");
      m_SnapDimension.Initial();
      m_Manipulator.Mode = ModelingMode.eModelingScrew;
      foreach (_2xObject Model in m_SceneModels)
      {
        Model.Selected = false;
        Model.Hot = false;
      }
      m_SelectedModels.Clear();
      SelectModelsChanged();
      m_ScreenText = Properties.Resources.mainWindowStatusMsg_ScrewAdd;
      RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);

      m_drawingPartsMode = m_Manipulator.Mode;
      activatedDrawer();
      if (m_DrawingPartsDialog != null)
      {
        MainWindow_DrawingPartsAddModeChanged(this, m_drawingPartsMode);
      }
    }

    /// <summary>
    /// Finds the face under the cursor using OpenGL selection mode. It returns true when any hit
    /// maps to a model and sets objHotModelFace, and that model's HotFaceIndex, to the nearest hit.
    /// It returns false without picking while the cut list or object-add toolbar is visible.
    /// </summary>
    private bool ObbFaceSelect(System.Drawing.Point pos, ref _2xObject objHotModelFace)
    {
      bool hot = false;
      if (ToolBarCutList.IsVisible || ToolBarObjectAdd.IsVisible) {
        return false;
      }

      SetupAmbient(RenderMode.RENDER_SCREEN, glControl1.Width, glControl1.Height, m_Camera);
      int[] viewport = new int[4];
      GL.GetInteger(GetPName.Viewport, viewport);
      // The selection buffer must be set before switching to Select mode. GL.RenderMode(Render)
      // later returns the hit count and ends the pass.
      GL.SelectBuffer(SelectionBuffSize, m_SelectionBuff);
      GL.RenderMode(RenderingMode.Select);
      GL.InitNames();

      GL.MatrixMode(MatrixMode.Projection);
      GL.Enable(EnableCap.DepthTest);

      try
      {
        GL.PushMatrix();
        GL.LoadIdentity();
        // The projection is narrowed to a 5x5 pixel window around the cursor, so only geometry
        // drawn there produces hits.
        PickMatrix((double)pos.X, (double)pos.Y, (double)5, (double)5, viewport);   //指定の座標5x5
        float ratio = (float)viewport[2] / viewport[3];
        m_Camera.ViewSet(ratio);

        GL.MatrixMode(MatrixMode.Modelview);
        GL.LoadIdentity();

        Matrix4 camera_lookat = m_Camera.LookAt();
        GL.MultMatrix(ref camera_lookat);

        //格納されているオブジェクトの向き面の当たり判定を調査
        int nIndex = 1;

        // リボンツールバーの状態を調査
        if (!ToolBarMaterial.IsVisible)
        {
          // Nothing is drawn while the material toolbar is visible, so that pass finds no hits.
          foreach (var objModel in m_SceneModels)
          {
            // The ModelType comparison relies on enum order: only types declared up to
            // eModelTypePictureStockShape take part. Models that are locked, hidden or on an
            // invisible layer get TagID -1 and are not drawn.
            if (!CheckLockedLayer(objModel.Layer) && CheckVisibleLayer(objModel.Layer) &&
                !objModel.Hide && objModel.ModelType <= ModelType.eModelTypePictureStockShape)
            {
              // TagID is the model's 1-based position in m_SceneModels, and it is read back from
              // the hit records. Every model's hot face is cleared first.
              objModel.TagID = nIndex;
              objModel.DrawObbFaceSelect();
            }else {
              objModel.TagID = -1;
            }
            objModel.HotFaceIndex = FaceIndex.Non;
            nIndex++;
          }
        }

        // The picking projection is popped before GL.RenderMode(Render) ends selection mode and
        // returns the number of hit records.
        GL.MatrixMode(MatrixMode.Projection);
        GL.PopMatrix();

        GL.Flush();

        int hits = GL.RenderMode(RenderingMode.Render);

        {
          //作成したSELECTION BUFFERを渡す処理

          int nHotIndex = -1;   //Hit 優先　ObbHotIndex より　　PlaneHotFaceIndex
          FaceIndex nHotFaceIndex = FaceIndex.Non;
          int ptr = 0;
          double _zmin = 0;
          double ndz = double.MaxValue;
          float af = float.MaxValue;
          for (int i = 0; i < hits; i++)
          {
            // Each hit record holds a name count, then the minimum and maximum depths, then the
            // names. Here the names are the tag ID at ptr+3 and the face index at ptr+4.
            uint nameSize = m_SelectionBuff[ptr];

            if (nameSize > 0)
            {
              //みっつ名前がのっかる ポインタ0 - 2 これをvoidに格納する
              _zmin = (double)m_SelectionBuff[ptr + 1] / 0xffffffff;
              // Depths are truncated to 6 decimals so nearly equal faces count as a tie. For
              // example, 0.4999991 and 0.4999994 both become 0.499999.
              _zmin = (int)(_zmin * 1000000f) / (double)1000000;

              //最も手前であるオブジェクトのゾーンを取得し、それに該当するIndexを記録する
              if (_zmin <= ndz)
              {
                // A hit at the same or a nearer depth is considered, so later records can replace
                // earlier ones.
                int nTagID = (int)m_SelectionBuff[ptr + 3];
                FaceIndex nFaceIndex = (FaceIndex)(int)m_SelectionBuff[ptr + 4];
                _2xObject Model = SearchModelbyTag(m_SceneModels, nTagID);
                if (Model != null)
                {
                  float afTmp = Model.GetAreaSelectFace(nFaceIndex);

                  // On a depth tie, the face with the smaller selected area wins. A strictly
                  // nearer hit always replaces the current choice.
                  if (_zmin == ndz)
                  {
                    if (af > afTmp)
                    {
                      af = afTmp;
                      nHotIndex = nTagID;
                      nHotFaceIndex = nFaceIndex;
                    }
                  }
                  else
                  {
                    af = afTmp;
                    nHotIndex = nTagID;
                    nHotFaceIndex = nFaceIndex;
                  }
                  hot = true;
                }
                // The nearest depth is updated even when no model matches the tag.
                ndz = _zmin;
              }
            }
            // Moves past this record: three fixed words plus its names.
            ptr += 3 + (int)nameSize;
          }

          GL.MatrixMode(MatrixMode.Modelview);
          // The winning tag is looked up again to return the model and mark its hot face.
          if (nHotIndex >= 0)
          {
            objHotModelFace = SearchModelbyTag(m_SceneModels, nHotIndex);
            objHotModelFace.HotFaceIndex = nHotFaceIndex;
          }
        }
      }
      catch (TypeInitializationException) {
      }

      return hot;
    }

    /// <summary>
    /// Adds a copy of the snapped preview screw to the scene on the current layer, selected on its
    /// own. Its settings come from the screw panel controls. Nothing happens when the layer check
    /// fails or no preview exists.
    /// </summary>
    private void AddScrewToFace(_2xObject objHotModelFace)
    {
      // 現在のレイヤーがロックしている場合はスクリュー挿入を抑止
      if (!CheckObjectAddLayerLocked())
      {
        return;
      }

      if (m_SnapScrew.PreviewScrew == null) return;

      //選択を解除する
      foreach (_2xObject Model in m_SceneModels)
      {
        Model.Selected = false;
      }
      m_SelectedModels.Clear(); //一度選択を解除する

      //add screw
      {
        // The preview screw is copied rather than added directly, so the snap preview stays
        // separate from the new scene model.
        _2xObject newObj = new _2xScrew((_2xObject)m_SnapScrew.PreviewScrew);
        newObj.SetHDC(m_ControlDC);

        newObj.CommentText = Properties.Resources.MainWindow_ComboItem_Screw;
        newObj.ResetText();

        var screw_object = (_2xScrew)newObj;

        //画面の設定によるもの
        {
          //色
          screw_object.ScrewColor = new Color4(m_ScrewColor.R / (float)255,
         m_ScrewColor.G / (float)255, m_ScrewColor.B / (float)255, 1.0f);
          //直径
          SetScrewDiameter(ref screw_object);
        }

        float length = 0;
        float diff_leng = (float)screw_object.Size.Y;
        // The length combo items are labels such as "NNmm". Each is converted to the model scale
        // and compared with the screw's Size.Y, and the closest item is chosen and selected in the
        // combo. For example, Size.Y 0.047 against 40mm and 50mm gives differences 0.007 and
        // 0.003, so 50mm is chosen.
        Dictionary<ComboBoxItem, float> DiffScrewLength = new Dictionary<ComboBoxItem, float>();
        foreach (ComboBoxItem item in comboScrewLength.Items)
        {
          float scr_co = float.Parse(((Label)item.Content).Content.ToString().Replace("mm", "")) / 1000;
          float scr_diff_leng = diff_leng - scr_co;
          DiffScrewLength.Add(item, Math.Abs(scr_diff_leng));
        }
        if (DiffScrewLength.Count > 0)
        {
          // OrderBy is stable, so on equal differences the earlier combo item wins.
          var newColorItem = DiffScrewLength.OrderBy(x => x.Value).ElementAt(0);
          var item = newColorItem.Key;
          length = float.Parse(((Label)item.Content).Content.ToString().Replace("mm", "")) / 1000;
          screw_object.ScrewLength = length;
          comboScrewLength.SelectedItem = item;
        }
        else {
          // 該当なし
          ComboBoxItem item = (ComboBoxItem)comboScrewLength.SelectedItem;
          if (item != null)
          {
            length = float.Parse(((Label)item.Content).Content.ToString().Replace("mm", "")) / 1000;
            screw_object.ScrewLength = length;
          }
          else {
            length = screw_object.ScrewLength;
          }
        }
        screw_object.DispDimension = CheckBoxScrewDispDimension.IsChecked == true;
        screw_object.LineColor = new Color4(m_ScrewPropertyColor.R / (float)255,
             m_ScrewPropertyColor.G / (float)255, m_ScrewPropertyColor.B / (float)255, 1.0f);
        if (comboScrewLineType2.SelectedIndex >= 0)
        {
          screw_object.LinePattern2 = comboScrewLineType2.SelectedIndex;
        }
        if (comboScrewLineType.SelectedIndex >= 0)
        {
          screw_object.LinePattern1 = comboScrewLineType.SelectedIndex;
        }
        if (comboScrewLineWidth.SelectedIndex >= 0)
        {
          // Width index 0 gives 0.5, index 1 gives 1.0, and so on in steps of 0.5.
          screw_object.LineWidth = (comboScrewLineWidth.SelectedIndex + 1) * 0.5f;
        }
        if (comboScrewLayout.SelectedIndex >= 0)
        {
          screw_object.ScrewLayout = (ScrewLayout)comboScrewLayout.SelectedIndex;
        }
        {
          // The position slider spans from -1.5 to +0.5 times the screw length, scaled by
          // const_CUT_SIDE_PANEL_MIN_W, and is reset to 0 for the new screw.
          scrollScrewPosition.Minimum = -(int)(length * 1.5 * const_CUT_SIDE_PANEL_MIN_W);
          scrollScrewPosition.Maximum = (int)(length * 0.5 * const_CUT_SIDE_PANEL_MIN_W);
          scrollScrewPosition.Value = 0;
        }
        if (comboScrewType.SelectedIndex >= 0)
        {
          screw_object.ScrewType = (ScrewType)comboScrewType.SelectedIndex;
        }
        // The name is built after the combo selection above, so it reflects the snapped length.
        screw_object.CommentText = getScrewName(screw_object, (ComboBoxItem)comboScrewLength.SelectedItem);
        screw_object.ResetText();

        newObj.Layer = NowLayerID();
        newObj.UniqueID = GetObjectUniqueID();

        newObj.Selected = true;
        // The new screw is added to both lists and flagged selected, so the flag and the lists
        // agree.
        m_SceneModels.Add(newObj);
        m_SelectedModels.Add(newObj);
      }

      SelectModelsChanged();
      m_SoundManager.Play(SoundType.SoundTypeDim);
      RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
      UndoPushExecute();
    }

    //スクリュー名を作る
    private string getScrewName(_2xScrew screw_obj, ComboBoxItem Item = null)
    {
      // Builds "Nail(length)" or "Screw(length)" from resource labels. The length is the combo
      // label text when an item with a label is given. Otherwise it is ScrewLength multiplied by
      // 1000, with "mm" appended.
      string name = "";
      string leng = "";
      if (Item != null)
      {
        Label label = (Label)Item.Content;
        if (label != null)
        {
          leng = label.Content.ToString();
        }
        else {
          leng = (screw_obj.ScrewLength * 1000).ToString() + "mm";
        }
      }
      else {
        leng = (screw_obj.ScrewLength * 1000).ToString() + "mm";
      }
      if (screw_obj.ScrewType == ScrewType.Nail)
      {
        name = Properties.Resources.MainWindow_ComboItem_Nail + "(" + leng + ")";
      }
      else {
        name = Properties.Resources.MainWindow_ComboItem_Screw + "(" + leng + ")";
      }

      return name;
    }

    /// <summary>
    /// Finds the model vertex whose screen projection is nearest the cursor within 20 pixels and
    /// returns its world position in hotVertex. Only visibility and hiding are checked here, so
    /// vertices on locked layers can still be hit.
    /// </summary>
    private bool HotScreenVertex(System.Drawing.Point pos, ref Vector3 hotVertex)
    {
      bool hot = false;
      float minDistance = float.MaxValue;
      float distanceZ = float.MaxValue;
      foreach (_2xObject objModel in m_SceneModels)
      {
        if (CheckVisibleLayer(objModel.Layer) == false || objModel.Hide)
        {
          continue;
        }
        var vVertexPoint = new List<Vector2>();
        objModel.GetScreenVertex(ref vVertexPoint);

        for (int i = 0; i < vVertexPoint.Count; i++)
        {
          var _pos = vVertexPoint[i];

          float distance = (float)Math.Sqrt(((_pos.X - pos.X) * (_pos.X - pos.X)) + ((_pos.Y - pos.Y) * (_pos.Y - pos.Y)));
          if (distance < 20 && distance <= minDistance)
          {
            // When two vertices lie at the same screen distance, the one nearer the camera
            // position wins. A strictly nearer screen distance always replaces the current choice
            // and resets the depth used for tie comparisons.
            if (distance == minDistance)
            {
              var vHot = objModel.GetWorldVertex(i);
              float zDistance = (vHot - (Vector3)m_Camera.vPosition).Length;

              if (zDistance < distanceZ)
              {
                hotVertex = vHot;
                distanceZ = zDistance;
              }
            }
            else {
              hotVertex = objModel.GetWorldVertex(i);
              distanceZ = (hotVertex - (Vector3)m_Camera.vPosition).Length;
              minDistance = distance;
            }
            hot = true;
          }
        }
      }
      return hot;
    }

    /// <summary>
    /// Enters picture placement mode. It clears selection and hot flags, sets the status text, and
    /// passes the mode to the drawing-parts dialog. It leaves early when CheckObjectAddLayerLocked
    /// returns false.
    /// </summary>
    private void Command_AddPictureMode()
    {
      // 現在のレイヤーがロックしている場合はモード切り替え抑止
      if (!CheckObjectAddLayerLocked())
      {
        return;
      }

      SetCursor("picture");
      m_SnapDimension.Initial();
      m_Manipulator.Mode = ModelingMode.eModelingPicture;
      foreach (_2xObject Model in m_SceneModels)
      {
        Model.Selected = false;
        Model.Hot = false;
      }
      m_SelectedModels.Clear();
      SelectModelsChanged();
      m_ScreenText = Properties.Resources.mainWindowStatusMsg_PictureAdd;
      RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);

      m_drawingPartsMode = m_Manipulator.Mode;
      activatedDrawer();
      if (m_DrawingPartsDialog != null)
      {
        MainWindow_DrawingPartsAddModeChanged(this, m_drawingPartsMode);
      }
    }

    /// <summary>
    /// Adds a picture built from the snapped preview, or a default picture when there is no
    /// preview. Properties are set by setNewlyAddedPictureProperty. The snap state is reset on both
    /// the locked path and the normal path so no preview remains.
    /// </summary>
    private void AddPictureObjectToFace(_2xObject objHotModelFace)
    {
      // 現在のレイヤーがロックしている場合はピクチャー挿入を抑止
      if (!CheckObjectAddLayerLocked())
      {
        m_SnapPicture.Initial();
        return;
      }

      _2xPicture picture = new _2xPicture();
      if (m_SnapPicture.PreviewPicture != null)
      {
        picture = new _2xPicture((_2xObject)m_SnapPicture.PreviewPicture);
      }

      setNewlyAddedPictureProperty(picture);

      m_SnapPicture.Initial();
    }

    #endregion  "Method"
  }
}
