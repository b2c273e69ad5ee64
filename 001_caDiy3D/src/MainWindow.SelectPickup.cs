/*
 * Handles selection and the manipulator in the 3D view. RenderManipulator runs each frame and
 * draws the dimension, protractor and distance overlays and their previews. It then sets up the
 * shared manipulator from m_SelectedModels, where the first entry is the primary model, and draws
 * it. SelectPickup uses legacy OpenGL selection mode to find the scene model under a click. It
 * then adds, removes or replaces entries in m_SelectedModels, copies that into each model's
 * Selected flag, and pulls in whole groups through GroupModelOperation. SetCriteriaModel marks one
 * selected model as the reference and moves a group reference to the front of the list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using MaterialDesignThemes.Wpf;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;

namespace caDiy3D
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : MahApps.Metro.Controls.MetroWindow
    {
        /// <summary>
        /// The draw rate is passed to the dimension, protractor, screw and comment previews. The
        /// status bar hint is cleared first, so every early return leaves it blank; it is filled
        /// again from the manipulator only after the manipulator is drawn.
        /// </summary>
        private void RenderManipulator(float drawRate)
        {
            StatusBarText2.Text = "";

            // The stump menu takes priority: while it is open nothing is drawn, not even the
            // overlays.
            if (m_StumpMenuObject.IsVisibled)
            {
                m_Manipulator.Visible = false;
                return;
            }

            // While the cut list or object-add toolbar is showing, the method stops here with the
            // manipulator hidden. An open drawing-parts dialog also hides the manipulator but
            // falls through, so the measurement overlays and previews still render; the selection
            // check below then returns.
            if (ToolBarCutList.IsVisible || ToolBarObjectAdd.IsVisible || m_DrawingPartsDialog != null)
            {
                m_Manipulator.Visible = false;
                if (m_DrawingPartsDialog == null)
                {
                    return;
                }
            }

            //Dimension
            m_SnapDimension.Draw(glControl1.Width, glControl1.Height);    //カメラを更新する
            // SetupAmbient is applied again after each overlay Draw, so each later drawing step
            // starts from the screen setup for the current camera and control size. Without these
            // calls, a later step would run with whatever state the overlay left behind.
            SetupAmbient(RenderMode.RENDER_SCREEN, glControl1.Width, glControl1.Height, m_Camera);

            //Protractor
            m_SnapProtractor.Draw(glControl1.Width, glControl1.Height);    //カメラを更新する
            SetupAmbient(RenderMode.RENDER_SCREEN, glControl1.Width, glControl1.Height, m_Camera);

            //MeasureDistance
            m_MeasureDistance.Draw(glControl1.Width, glControl1.Height);    //カメラを更新する
            SetupAmbient(RenderMode.RENDER_SCREEN, glControl1.Width, glControl1.Height, m_Camera);

            // A preview is drawn only when its tool reports it visible. The picture preview takes
            // no draw rate, and the distance preview takes its text size from settings.
            if (m_SnapDimension.PreviewVisible)
            {
                m_SnapDimension.DrawPreview(m_Camera, drawRate);
            }
            if (m_SnapProtractor.PreviewVisible)
            {
                m_SnapProtractor.DrawPreview(m_Camera, drawRate);
            }
            if (m_SnapScrew.PreviewVisible)
            {
                m_SnapScrew.DrawPreview(m_Camera, drawRate);
            }
            if (m_SnapComment.PreviewVisible)
            {
                m_SnapComment.DrawPreview(m_Camera, drawRate);
            }
            if (m_SnapPicture.PreviewVisible)
            {
                m_SnapPicture.DrawPreview(m_Camera);
            }
            if (m_MeasureDistance.PreviewVisible)
            {
                m_MeasureDistance.DrawPreview(m_Camera, m_Settings.DistanceLinesTextSize);
            }

            // Everything below reads m_SelectedModels[0], so an empty selection must return here.
            // An open drawing-parts dialog also ends here, after its overlays were drawn.
            if (m_SelectedModels.Count == 0 || m_DrawingPartsDialog != null)
            {
                m_Manipulator.Visible = false;
                return;
            }

            // Edit
            m_Manipulator.IsWorldCrd = (bool)tbRadioAxisWorld.IsChecked;
            // The first selected model is the primary one: its size, rotation and location drive
            // the manipulator. This is why SelectPickup and SetCriteriaModel move models to index
            // 0.
            _2xObject obj = m_SelectedModels[0];
            OpenTK.Vector3 ManiLocate = new OpenTK.Vector3();
            OpenTK.Vector3 pos = new OpenTK.Vector3();
            OpenTK.Vector3 size = new OpenTK.Vector3();

            // マニピュレータ表示
            if (m_SelectedModels.Count >= 1)
            {
                m_Manipulator.CriteriaModelSize = obj.Size;
                // With one model selected, a polygon passes its own bounding-box vertex list to
                // ModelAABB instead of a size; every other type passes its Size.
                if (m_SelectedModels.Count == 1)
                {
                    if (obj.ModelType != ModelType.eModelTypePolygon)
                        m_Manipulator.ModelSize = obj.Size;
                    else
                    {
                        _2xPolygon poly = obj as _2xPolygon;
                        m_Manipulator.ModelAABB(poly.AABBVertex);
                    }
                    m_Manipulator.ModelQuate = obj.Quaternion;

                    m_Manipulator.ModelType = obj.ModelType;
                }
                else
                {
                    // For several models, GetSelectedModelSize returns the size of the whole
                    // selection and fills pos, which is used below as the centre of the rebuilt
                    // box. The rotation is the identity quaternion (0,0,0,1), so the combined box
                    // stays axis-aligned.
                    size = GetSelectedModelSize(ref pos);
                    m_Manipulator.ModelSize = size;
                    m_Manipulator.ModelQuate = new Quaternion(0,0,0,1);

                    m_Manipulator.ModelType = obj.ModelType;
                }
                // The as casts give null for other types. So Location2nd is set only for comments,
                // from their arrow point, and Edited only for DIY materials.
                _2xComment comment = obj as _2xComment;
                _2xDiyMaterial dm = obj as _2xDiyMaterial;
                if (comment != null)
                {
                    m_Manipulator.Location2nd = comment.ArrowPoint;
                }
                if (dm != null)
                {
                    m_Manipulator.Edited = dm.Edit;
                }

                // World axes use the identity rotation and place the manipulator at
                // GetSelectedModelPos(false). Size mode, or local axes, use the primary model's
                // rotation and location instead.
                if ((bool)tbRadioAxisWorld.IsChecked == true && m_Manipulator.Mode != ModelingMode.eModelingSize)
                {
                    m_Manipulator.ManipulatorQuate = new Quaternion(0, 0, 0, 1);
                    ManiLocate = GetSelectedModelPos(false);
                }
                else
                {
                    m_Manipulator.ManipulatorQuate = obj.Quaternion;
                    ManiLocate = obj.Location;
                }

                //複数選択時にAABBを再構築する
                if (m_SelectedModels.Count > 1)
                {
                    // Builds the eight corners of the selection box relative to the manipulator
                    // location: each corner is pos - ManiLocate plus or minus half the size on
                    // each axis. Example: size (2,4,6), pos (10,0,0) and ManiLocate (8,0,0) give
                    // an offset of (2,0,0), so X spans 1 to 3, Y -2 to 2 and Z -3 to 3.
                    List<Vector3> vertices = new List<Vector3>();

                    Vector3 hSize = size / 2.0f;
                    Vector3 aabb1 = pos - ManiLocate;

                    vertices.Add(new Vector3(-hSize.X + aabb1.X, hSize.Y + aabb1.Y, hSize.Z + aabb1.Z));
                    vertices.Add(new Vector3(hSize.X + aabb1.X, hSize.Y + aabb1.Y, hSize.Z + aabb1.Z));
                    vertices.Add(new Vector3(hSize.X + aabb1.X, -hSize.Y + aabb1.Y, hSize.Z + aabb1.Z));
                    vertices.Add(new Vector3(-hSize.X + aabb1.X, -hSize.Y + aabb1.Y, hSize.Z + aabb1.Z));
                    vertices.Add(new Vector3(-hSize.X + aabb1.X, hSize.Y + aabb1.Y, -hSize.Z + aabb1.Z));
                    vertices.Add(new Vector3(hSize.X + aabb1.X, hSize.Y + aabb1.Y, -hSize.Z + aabb1.Z));
                    vertices.Add(new Vector3(hSize.X + aabb1.X, -hSize.Y + aabb1.Y, -hSize.Z + aabb1.Z));
                    vertices.Add(new Vector3(-hSize.X + aabb1.X, -hSize.Y + aabb1.Y, -hSize.Z + aabb1.Z));

                    m_Manipulator.ModelAABB(vertices);
                }

                // Round mode copies the primary model's four round sizes, indices 0 to 3, into the
                // manipulator.
                if (m_Manipulator.Mode == ModelingMode.eModelingRound)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        m_Manipulator.SetRound(i, obj.GetRoundSize(i));
                    }
                }
                else if (m_Manipulator.Mode == ModelingMode.eModelingCut)
                {
                    // Cut mode starts with every CuttingMode and CutType visible, one flag per
                    // enum name. The arrays are indexed by casting the enum value, which relies on
                    // the values running from zero without gaps. The material's shape then hides
                    // some entries.
                    int idx = System.Enum.GetNames(typeof(CuttingMode)).Length;
                    bool[] modes = new bool[idx];
                    for (int i = 0; i < idx; i++)
                        modes[i] = true;

                    idx = System.Enum.GetNames(typeof(CutType)).Length;
                    bool[] types = new bool[idx];
                    for (int i = 0; i < idx; i++)
                        types[i] = true;
                    if (dm != null)
                    {
                        DiyMaterialShapeType shape = dm.GetShapeType();
                        // Wave boards and materials with no shape lose the left and right cut
                        // types. Any shape other than these, square bars and tubes keeps every
                        // option.
                        if (shape == DiyMaterialShapeType.waveBoard || shape == DiyMaterialShapeType.eNone )
                        {
                            types[(int)CutType.left] = false;
                            types[(int)CutType.right] = false;
                        }
                        else if (shape == DiyMaterialShapeType.squareBar || shape == DiyMaterialShapeType.tube)
                        {
                            modes[(int)CuttingMode.eCutTop] = false;
                            modes[(int)CuttingMode.eCutBottom] = false;

                            // Bars and tubes hide top and bottom, and a top or bottom cutting mode
                            // switches to front so a hidden mode is never left active.
                            if (m_CuttingMode == CuttingMode.eCutTop || m_CuttingMode == CuttingMode.eCutBottom)
                            {
                                m_CuttingMode = CuttingMode.eCutFront;
                                m_Manipulator.Type(m_CuttingMode);

                                // SetCutProperty is called with a new zero-filled four-element
                                // array right after the mode switches to front.
                                float[] cuttings = new float[4];
                                SetCutProperty(obj, ref cuttings);
                            }
                        }
                    }
                    // The flags are handed over after any shape-based changes, so a model that is
                    // not a DIY material shows every mode and type.
                    m_Manipulator.VisibledCuttingModes = modes;
                    m_Manipulator.VisibledCutTypes = types;
                }
            }

            // bSingleSelected is true when the count is not one, which at this point means more
            // than one model is selected. LastSelected is true while Shift is held during the
            // draw. Both are passed to the manipulator draw calls.
            var bSingleSelected = !(m_SelectedModels.Count == 1);
            var LastSelected = (System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Shift) == System.Windows.Forms.Keys.Shift;

            // When the balloon input is fixed, the free-rotation and cut manipulators are drawn in
            // select operation, with the current operation index as the hot index. The
            // free-rotation one uses the manipulator's own ManiLocate rather than the local value
            // computed above. Other modes, and every mode without fixed input, use the normal
            // Draw.
            if (m_Balloon.InputFixed)
            {
                switch (m_Manipulator.Mode)
                {
                    case ModelingMode.eModelingRotFree:
                        m_Manipulator.ManipulatorRotFree.HotIndex = m_ManipulatorOperation;
                        m_Manipulator.ManipulatorRotFree.Draw(ModelDrawOperation.eOperationSelect, m_Manipulator.ManiLocate, bSingleSelected, m_Camera,LastSelected);
                        break;
                    case ModelingMode.eModelingCut:
                        m_Manipulator.ManipulatorCut.HotIndex = m_ManipulatorOperation;
                        m_Manipulator.ManipulatorCut.Draw(ModelDrawOperation.eOperationSelect, m_Camera);
                        break;
                    default:
                        m_Manipulator.Draw(m_Camera, ManiLocate, bSingleSelected, LastSelected);
                        break;
                }
            }
            else
            {
                m_Manipulator.Draw(m_Camera, ManiLocate, bSingleSelected, LastSelected);
            }

            // Visible becomes true only here; every early return above sets it false first.
            m_Manipulator.Visible = true;

            // スナップエフェクト
            m_SnapObject.Draw(glControl1.Width, glControl1.Height);

            // Replaces the blank hint set at entry with the manipulator's hint for this frame.
            StatusBarText2.Text = m_Manipulator.Hint;
        }

        /// <summary>
        /// Hit-tests the scene at a window point and updates the selection from the result. Returns
        /// true when a model was hit or an existing selection was cleared. Returns false when
        /// picking is disabled, when a click on empty space changed nothing, or when the click
        /// opened a guidance link; the link path returns before SelectModelsChanged is called.
        /// </summary>
        private bool SelectPickup(System.Drawing.Point pos)
        {
            bool ret = false;
            float aspect;
            int hits;
            int[] viewport = new int[4];

            // Picking is disabled while the cut list or object-add toolbar is open, and in the
            // zoom, pan and camera-rotate tools.
            if (ToolBarCutList.IsVisible || ToolBarObjectAdd.IsVisible)
            {
                return false;
            }

            if (m_SidePanel_ModeSelection == SP_ModeSelection.e_Zoom ||
               m_SidePanel_ModeSelection == SP_ModeSelection.e_Pan ||
               m_SidePanel_ModeSelection == SP_ModeSelection.e_CameraRotate)
            {
                return false;
            }

            // SetupAmbient runs before the viewport is read back. That viewport feeds both the
            // pick region and the aspect ratio.
            SetupAmbient(RenderMode.RENDER_SCREEN, glControl1.Width, glControl1.Height, m_Camera);

            GL.GetInteger(GetPName.Viewport, viewport);

            // Prepare the selection buffer
            GL.SelectBuffer(SelectionBuffSize, m_SelectionBuff);

            // Enter selection mode
            GL.RenderMode(RenderingMode.Select);

            // Clear the name stack
            GL.InitNames();

            // Setup the selection projection matrix
            GL.MatrixMode(MatrixMode.Projection);
            GL.Enable(EnableCap.DepthTest);
            // The projection saved here is restored by PopMatrix before RenderMode(Render), so
            // picking leaves the normal projection in place.
            GL.PushMatrix();
            GL.LoadIdentity();
            // PickMatrix must be loaded before ViewSet so that it narrows the camera projection to
            // a 5 by 5 pixel region around the cursor. The aspect comes from the viewport; for
            // example, 1200 by 800 gives 1.5.
            PickMatrix(pos.X, pos.Y, 5, 5, viewport);
            aspect = (float)viewport[2] / (float)viewport[3];
            m_Camera.ViewSet(aspect);

            //Setup the current modelview matrix
            GL.MatrixMode(MatrixMode.Modelview);
            GL.LoadIdentity();
            // The modelview is reset to identity and then set from the camera's look-at matrix, so
            // the models are tested where they appear on screen.
            OpenTK.Matrix4 lookat = m_Camera.LookAt();
            GL.MultMatrix(ref lookat);

            // Render into the selection buffer
            int n = 1;
            // With the material toolbar open, comments, dimensions, protractors and screws are
            // left out of the pick pass and cannot be picked. Otherwise every model on an
            // unlocked, visible layer that is not hidden takes part. Each drawn model gets TagID
            // n, which is its 1-based position in m_SceneModels, and is drawn faces only in select
            // operation.
            if (ToolBarMaterial.IsVisible)
            {
                foreach (_2xObject obj in m_SceneModels)
                {
                    if (CheckLockedLayer(obj.Layer) == false && CheckVisibleLayer(obj.Layer) == true
                        && obj.Hide == false && obj.ModelType != ModelType.eModelTypeComment
                        && obj.ModelType != ModelType.eModelTypeDimension && obj.ModelType != ModelType.eModelTypeProtractor
                        && obj.ModelType != ModelType.eModelTypeScrew)
                    {
                        obj.TagID = n;
                        obj.Draw(ModelDrawMode.eDrawFaceOnly, ModelDrawOperation.eOperationSelect, m_Camera, false, new Color4(0, 0, 0, 0.0f), ToolBarMaterial.IsVisible);
                    }
                    else
                    {
                        obj.TagID = -1;
                    }
                    // n advances for every scene part, including skipped ones, whose TagIDs are
                    // cleared so they never match a hit from the current pass.
                    n++;
                }
            }
            else
            {
                foreach (_2xObject obj in m_SceneModels)
                {
                    if (CheckLockedLayer(obj.Layer) == false && CheckVisibleLayer(obj.Layer) == true  && obj.Hide == false)
                    {
                        obj.TagID = n;
                        obj.Draw(ModelDrawMode.eDrawFaceOnly, ModelDrawOperation.eOperationSelect, m_Camera, false, new Color4(0, 0, 0, 0.0f), false);
                    }
                    else
                    {
                        obj.TagID = -1;
                    }
                    n++;
                }
            }

            // Collect the hits
            GL.MatrixMode(MatrixMode.Projection);
            GL.PopMatrix();

            // Switching back to render mode ends selection and returns the number of hit records
            // in m_SelectionBuff. A negative count, which OpenGL reports on buffer overflow, skips
            // both the hit handling and the empty-space handling below.
            hits = GL.RenderMode(RenderingMode.Render);

            GL.MatrixMode(MatrixMode.Modelview);
            if (hits > 0)
            {
                uint buff;
                int stackNum = 0;
                int minTag = -1;
                // The 99999.9 start values are far above any normalised depth, so the first hit
                // record that has names always passes the depth test.
                double minDiv = 99999.9;
                double div = 0;
                double divsize = 99999.9;
                double size = 0;
                double minsize = 99999.9;
                double minarea = 0;
                double area = 0;
                bool minAreaSize = false;
                bool bEraseSelected = false;
                _2xObject pickedObj = null;
                int minTagVisibled = -1;
                for (int i = 0; i < hits; i++)
                {
                    // Each hit record holds a name count, the minimum depth, the maximum depth,
                    // then the names. stackNum indexes the start of the current record.
                    buff = m_SelectionBuff[stackNum];
                    if (buff > 0)
                    {
                        // The minimum depth is scaled to 0..1 by dividing by uint.MaxValue, then
                        // cut to five decimals. Hits that round to the same value count as equal
                        // and go to the tie rules below. Example: 0.1234567 and 0.1234512 both
                        // become 0.12345.
                        div = ((double)m_SelectionBuff[stackNum + 1] / uint.MaxValue);
                        div = (int)(div * 100000) / (double)100000;
                        // The first name in the record is matched against the TagIDs set in the
                        // drawing pass; models skipped there carry TagID -1.
                        minTag = (int)m_SelectionBuff[stackNum + 3];

                        // Only hits at least as near as the nearest so far are considered. minDiv
                        // is updated even when no model carries the tag.
                        if ((div <= minDiv))
                        {
                            _2xObject obj = SearchModelbyTag(m_SceneModels, minTag);
                        
                            if( obj != null)
                            {
                                // The first hit found, or a strictly nearer one, replaces the pick
                                // outright. A model with a positive pseudo-volume X*Y*Z stores it
                                // in divsize; a flat model stores its area in minsize and sets
                                // minAreaSize.
                                if (pickedObj == null || div < minDiv )
                                {

                                    pickedObj = obj;

                                    size = obj.Size.X * obj.Size.Z * (float)obj.Size.Y;
                                    if (size > 0)
                                    {
                                        divsize = size;

                                    }
                                    else
                                    {
                                        // Areas of flat models: a dimension uses X*Z/2. A
                                        // protractor uses a circular sector of radius Size.X/2
                                        // over Angle degrees; for example, Size.X 10 and Angle 90
                                        // give 25π/4, about 19.6. Other models multiply the two
                                        // non-zero axes: Y*Z when X is zero, X*Z when Y is zero,
                                        // otherwise X*Y.
                                        if (obj.ModelType == ModelType.eModelTypeDimension)
                                        {
                                            minsize = obj.Size.X * obj.Size.Z / 2.0f;
                                        }
                                        else if (obj.ModelType == ModelType.eModelTypeProtractor)
                                        {
                                            _2xProtractor temp = (_2xProtractor)obj;
                                            minsize = Math.Pow(temp.Size.X / 2.0f, 2) * Math.PI * temp.Angle / 360.0f;
                                        }
                                        else if (obj.Size.X == 0)
                                        {
                                            minsize = obj.Size.Y * obj.Size.Z;
                                        }
                                        else if (obj.Size.Y == 0)
                                        {
                                            minsize = obj.Size.X * obj.Size.Z;
                                        }
                                        else
                                        {
                                            minsize = obj.Size.X * obj.Size.Y;
                                        }
                                        minAreaSize = true;
                                    }
                                }
                                else //疑似3D体積が同じ物体はAreaが最小値の物体を探す
                                {
                                    // At equal depth, volume and area are both computed. While no
                                    // flat model is held, a flat one (volume zero) takes the pick;
                                    // otherwise the smaller volume wins, so boxes of volume 8 then
                                    // 2 leave the second one picked. Once a flat model is held,
                                    // only a flat model with a smaller area replaces it.
                                    size = obj.Size.X * obj.Size.Z * (float)obj.Size.Y;
                                    if (obj.ModelType == ModelType.eModelTypeDimension)
                                    {
                                        area = obj.Size.X * obj.Size.Z / 2.0f;
                                    }
                                    else if (obj.ModelType == ModelType.eModelTypeProtractor)
                                    {
                                        _2xProtractor temp = (_2xProtractor)obj;
                                        area = Math.Pow(temp.Size.X / 2.0f, 2) * Math.PI * temp.Angle / 360.0f;
                                    }
                                    else if (obj.Size.X == 0)
                                    {
                                        area = obj.Size.Y * obj.Size.Z;
                                    }
                                    else if (obj.Size.Y == 0)
                                    {
                                        area = obj.Size.X * obj.Size.Z;
                                    }
                                    else
                                    {
                                        area = obj.Size.X * obj.Size.Y;
                                    }

                                    if (minAreaSize == false)
                                    {
                                        if (size == 0)
                                        {
                                            pickedObj = obj;
                                            minTag = obj.TagID;

                                            minsize = area;
                                            minAreaSize = true;
                                        }
                                        else if (size < divsize)//2020/1/10 pickobjの一番近いと選択されるオブジェクトが異なるため
                                        {
                                            pickedObj = obj;
                                            minTag = obj.TagID;
                                            divsize = size;
                                        }
                                    }
                                    else if (size == 0 && area < minsize)
                                    {
                                        pickedObj = obj;
                                        minTag = obj.TagID;

                                        minsize = area;
                                    }
                                }
                                // For a model with a guidance URL, the second name in the record
                                // is kept. After the loop it is compared with the picked model's
                                // TagID + 2 to decide whether the click opens the link.
                                if (obj.HasGuidanceURL)
                                {
                                    minTagVisibled = (int)m_SelectionBuff[stackNum + 4];
                                }
                            }
                            minDiv = div;
                        }
                    }
                    // Records with no names are not evaluated but are still stepped over: the next
                    // record starts 3 + name count entries later.
                    stackNum += 3 + (int)buff;
                }

                bool isSelectExec = true;//誘導リンクを開く処理用
                // No hit matched any model, so the click is handled as a click on empty space
                // below.
                if (pickedObj == null)
                {
                    hits = 0;
                }
                else
                {
                    // Following a link returns false before SelectModelsChanged, leaving the
                    // selection as it was. The confirmation box appears only when the setting asks
                    // for it; otherwise the link is followed directly.
                    if (pickedObj.HasGuidanceURL && minTagVisibled == (pickedObj.TagID + 2))
                    {
                        string message = Properties.Resources.OpenLinkInBrowser;
                        MessageBoxResult isOpen = MessageBoxResult.Cancel;
                        if (m_Settings.ShowGuidanceMessageBox == true)
                        {                           
                            isOpen = CustomMessageBox.Show(this, message, Properties.Resources.mainmsgTtlConf, MessageBoxButton.OKCancel, MessageBoxImage.Question, pickedObj.GuidanceURL);
                        }
                        else
                        {
                            isOpen = MessageBoxResult.OK;
                        }

                        if (isOpen == MessageBoxResult.OK)
                        {
                            //誘導リンクを開く
                            Uri guidanceUri;
                            // Only absolute http and https addresses are passed to Process.Start;
                            // any other value is dropped without a message.
                            if (Uri.TryCreate(pickedObj.GuidanceURL, UriKind.Absolute, out guidanceUri)
                                && (guidanceUri.Scheme == Uri.UriSchemeHttp || guidanceUri.Scheme == Uri.UriSchemeHttps))
                            {
                                System.Diagnostics.Process.Start(guidanceUri.AbsoluteUri);
                            }
                        }

                        return false;
                    }

                    // Clicking an already selected model does not rebuild the selection. With
                    // Shift held, or in multiple-selection mode on a tablet, the model and its
                    // group are deselected. Otherwise the model moves to index 0 and becomes the
                    // primary model for the manipulator.
                    if (pickedObj.Selected)
                    {
                        isSelectExec = false;
                        if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Shift) == System.Windows.Forms.Keys.Shift || (m_IsMultipleSelectionMode && MainWindow.m_IsTabletMode))
                        {
                            pickedObj.Selected = false;
                            m_SelectedModels.Remove(pickedObj);
                            if (pickedObj.GroupID > 0)
                            {
                                GroupModelOperation(pickedObj.GroupID, false);
                            }
                        }
                        else
                        {
                            m_SelectedModels.Remove(pickedObj);
                            m_SelectedModels.Insert(0, pickedObj);
                        }
                    }
                    else
                    {
                        // An unselected model is added with its group when Shift is held or
                        // multiple-selection mode is on. Otherwise nothing happens here, and the
                        // replacement below applies.
                        if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Shift) == System.Windows.Forms.Keys.Shift || m_IsMultipleSelectionMode)
                        {
                            pickedObj.Selected = true;
                            m_SelectedModels.Add(pickedObj);

                            if (pickedObj.GroupID > 0)
                            {
                                GroupModelOperation(pickedObj.GroupID, true);
                            }
                        }
                    }
                    // A plain click on an unselected model replaces the whole selection: every
                    // scene model is cleared, then the picked model and its group are selected.
                    // isSelectExec stops this after a click on an already selected model.
                    if (isSelectExec == true && (System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Shift) != System.Windows.Forms.Keys.Shift && !m_IsMultipleSelectionMode)
                    {
                        foreach (_2xObject model in m_SceneModels)
                        {
                            model.Selected = false;
                        }

                        m_SelectedModels.Clear();

                        pickedObj.Selected = true;
                        m_SelectedModels.Add(pickedObj);
                        if (pickedObj.GroupID > 0)
                        {
                            GroupModelOperation(pickedObj.GroupID, true);
                        }
                    }

                    ret = true;
                }
            }

            // hits is zero here either because nothing was hit or because no hit matched a model.
            // On the desktop, a click without Shift clears any existing selection.
            if (hits == 0)
            {
                if (m_IsTabletMode == false)
                {
                    if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Shift) != System.Windows.Forms.Keys.Shift && m_SelectedModels.Count > 0)
                    {
                        // Deselect everything when clicking blank space
                        foreach (_2xObject model in m_SceneModels)
                        {
                            model.Selected = false;
                        }
                        m_SelectedModels.Clear();
                        ret = true;
                    }
                }
                else
                {
                    // In tablet mode without multiple selection, any existing selection is
                    // cleared. With multiple selection, it is cleared only when the press and
                    // release positions are equal, so a drag over empty space keeps it.
                    if (m_IsMultipleSelectionMode == false)
                    {
                        if (m_SelectedModels.Count > 0)
                        {
                            // Keep it deselected if you select the space
                            foreach (_2xObject model in m_SceneModels)
                            {
                                model.Selected = false;
                            }
                            m_SelectedModels.Clear();
                            ret = true;
                        }
                    }
                    else
                    {
                        // If clicking blank space, make selection in release
                        if (m_Tablet_MouseDown_Position.Equals(m_Tablet_MouseUp_Position) && m_SelectedModels.Count > 0)
                        {
                            // Deselect if you select the space
                            foreach (_2xObject model in m_SceneModels)
                            {
                                model.Selected = false;
                            }
                            m_SelectedModels.Clear();
                            ret = true;
                        }
                    }
                }
            }

            // Reached on every path except the early returns and the link path, with ret telling
            // whether the selection was touched.
            SelectModelsChanged(ret);

            // m_Executed is set whenever anything is still selected, whether or not this click
            // changed the selection.
            if (m_SelectedModels.Count() >= 1)
            {
                m_Executed = true;
            }
            return ret;
        }

        /// <summary>
        /// Linear search that returns the first model whose TagID equals tag, or null. Drawn models
        /// have distinct tags within a pick pass because each takes its own list position.
        /// </summary>
        private _2xObject SearchModelbyTag(List<_2xObject> list, int tag)
        {
            foreach (_2xObject obj in list)
            {
                if (obj.TagID == tag)
                    return obj;
            }
            return null;
        }
        //グループID指定でグループ化されたオブジェクトを選択・未選択化する
        private void GroupModelOperation(int GroupID, bool selected)
        {
            // All scene models sharing GroupID are gathered first, including the clicked one.
            // Deselecting clears Selected only on those in the selection and removes them.
            // Selecting adds only those not yet listed, so the list gains no duplicates. Callers
            // pass only positive IDs.
            List<_2xObject> gmodel = new List<_2xObject>();
            foreach (_2xObject obj in m_SceneModels)
            {
                if (obj.GroupID == GroupID)
                {
                    gmodel.Add(obj);
                }
            }

            if (selected == false)
            {
                foreach (_2xObject obj in gmodel)
                {
                    int i = m_SelectedModels.IndexOf(obj);
                    if (i >= 0)
                    {
                        obj.Selected = false;
                        m_SelectedModels.Remove(obj);
                    }
                }
            }
            else
            {
                foreach (_2xObject obj in gmodel)
                {
                    int i = m_SelectedModels.IndexOf(obj);
                    if (i < 0)
                    {
                        obj.Selected = true;
                        m_SelectedModels.Add(obj);
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing for a null or empty selection. The first selected model with GroupCriteria
        /// becomes the reference and is moved to index 0. Every other selected model has Criteria
        /// cleared, including any later GroupCriteria models.
        /// </summary>
        private void SetCriteriaModel()
        {
            if (m_SelectedModels == null || m_SelectedModels.Count <= 0)
                return;

            bool findCriteria = false;
            _2xObject target = null;
            foreach( var model in m_SelectedModels)
            {
                if( model.GroupCriteria && !findCriteria)
                {
                    model.Criteria = true;
                    target = model;
                    findCriteria = true;
                }
                else
                {
                    model.Criteria = false;
                }
            }
            // Without a group reference, the loop above has already cleared every Criteria flag,
            // so at most one model gets it here and the list order stays as it is.
            if (!findCriteria)//グループの重心が選択されていなければ最初に見つかった物体を重心に設定する。
            {

                foreach (var model in m_SelectedModels)
                {
                    // Only solid items (up to eModelTypeBoolean) can become the reference part, so
                    // comments, geotags and screws are skipped; if none qualify, no part is
                    // marked.
                    if( (int)(model.ModelType) <= (int) ModelType.eModelTypeBoolean)//コメント、ジオタグスクリュー以外の物体を重心にする
                    {
                        model.Criteria = true;
                        return;
                    }
                }
            }
            else if( target != null )
            {
                m_SelectedModels.Remove(target);
                m_SelectedModels.Insert(0, target);
            }
        }
    }
}
