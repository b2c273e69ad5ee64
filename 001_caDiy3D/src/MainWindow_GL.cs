/*
 * Turns mouse drags on the 3D manipulator into edits of the selected models: rotation about a
 * world or model axis, linear resizing, protractor angle, edge cut angles and corner rounding.
 * Each drag handler reads shared state from m_SelectedModels and m_Manipulator (its Operation,
 * SubIndex and recorded start values) and quantizes the drag to a step chosen by the modifier
 * keys. It then writes the model, sets m_Executed, and copies the result into the side-panel text
 * boxes and m_Manipulator.Infomation. ModelRotation passes only the change since the last applied
 * angle to RotMultiModel. SizeChange drives the first selected model and hands the length
 * difference to MultiSizeChange for the others. EdgeCut reads and re-reads cut angles through
 * SetCutProperty, and each handler returns whether it applied an edit.
 */
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using System;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Windows.Forms;

namespace caDiy3D
{
    public partial class MainWindow
    {
        /// <summary>
        /// Handles a rotation drag. The screen angle from the manipulator's projected centre to the
        /// mouse is subtracted from m_RotationStartAngle, snapped, and compared with m_TotalAngle,
        /// so only the part not yet applied reaches RotMultiModel. Returns false with no selection
        /// or when the snapped angle has not moved since the last call.
        /// </summary>
        private bool ModelRotation(System.Drawing.Point mouse)
        {
            if (m_SelectedModels.Count == 0)
                return false;

            OpenTK.Vector3 sub_location = m_Manipulator.DrawLocation();
            Point pnt = WorldToScreen(sub_location);
            // start and end are the horizontal and vertical offsets of the mouse from the
            // manipulator centre, in screen pixels.
            double start = mouse.X - pnt.X;
            double end = mouse.Y - pnt.Y;
            double manie_angle = 0;
            double angle_snap = 0;

            if (start != 0)
            {
                // Atan only covers (-90, 90), so the left half-plane is shifted by -180 and
                // anything below -180 is wrapped by +360, giving a result in (-180, 180]. Example:
                // offset (-10, 10) gives atan(-1) = -45, then -225, then 135; offset (-10, -10)
                // gives 45, then -135, which is kept.
                manie_angle = Math.Atan(end / start) * 180 / Math.PI;

                if (start < 0)
                    manie_angle -= 180;

                if (manie_angle < -180.0)
                {
                    manie_angle = manie_angle + 360;
                }
            }
            else
            {
                // A purely vertical offset would divide by zero, so it maps straight to 90 or -90
                // by the sign of the vertical offset; a zero offset lands on -90.
                if (end > 0)
                    manie_angle = 90;
                else
                    manie_angle = -90;
            }

            // Operations 1 to 3 reverse the measured angle, so the same drag turns them the
            // opposite way to operations 4 to 6.
            if (m_Manipulator.Operation <= 3)
                manie_angle *= -1;

            // The angle is relative to the one captured when the drag started, so new_angle is the
            // total rotation of this drag, not of this mouse move.
            double new_angle = m_RotationStartAngle - manie_angle;

            // SubIndex selects the snap step in degrees: 1 gives 15, 2 gives 5, anything else 1.
            // Holding Shift overrides all of them with 0.1.
            if (m_Manipulator.SubIndex == 1)
                angle_snap = 15;
            else if (m_Manipulator.SubIndex == 2)
                angle_snap = 5;
            else
                angle_snap = 1;

            if ((Control.ModifierKeys & System.Windows.Forms.Keys.Shift) == System.Windows.Forms.Keys.Shift)
                angle_snap = 0.1;

            // Snapping is done on tenths with integer division, which truncates toward zero.
            // Example: 37.46 with a 15 step gives (int)374.6 = 374, 374 / 150 = 2, times 15 = 30.
            // With Shift it gives 374 / 1 = 374, times 0.1 = 37.4.
            new_angle = (int)(new_angle * 10) / (int)(angle_snap * 10);
            new_angle *= angle_snap;
            // Subtracting the total already applied turns the snapped target into an increment.
            // RotMultiModel rotates by increments, so passing the total again would compound the
            // rotation.
            manie_angle = new_angle - m_TotalAngle;

            if (manie_angle != 0)
            {
                RotMultiModel(manie_angle, m_Manipulator.Operation);

                m_TotalAngle = (float)new_angle;
                float disp_angle = m_TotalAngle;

                // m_TotalAngle itself is not wrapped; only the displayed value is brought into
                // [-180, 180] by one shift of 360.
                if (disp_angle > 180)
                {
                    disp_angle -= 360.0f;
                }

                if (disp_angle < -180)
                {
                    disp_angle += 360.0f;
                }
                m_Manipulator.Infomation = string.Format("{0:0.0}°", disp_angle);

                Vector3 wrdAngle = new Vector3();

                // Operations 1 and 4 rotate about Z, 2 and 5 about Y, 3 and 6 about X, matching
                // the axis chosen in RotMultiModel. The other two rotation boxes show 0.
                switch (m_Manipulator.Operation)
                {
                    case 1:
                        wrdAngle.Z = m_TotalAngle;
                        break;
                    case 2:
                        wrdAngle.Y = m_TotalAngle;
                        break;
                    case 3:
                        wrdAngle.X = m_TotalAngle;
                        break;
                    case 4:
                        wrdAngle.Z = m_TotalAngle;
                        break;
                    case 5:
                        wrdAngle.Y = m_TotalAngle;
                        break;
                    case 6:
                        wrdAngle.X = m_TotalAngle;
                        break;
                }

                textBoxRotX.Text = string.Format("{0:0.0}°", wrdAngle.X);
                textBoxRotY.Text = string.Format("{0:0.0}°", wrdAngle.Y);
                textBoxRotZ.Text = string.Format("{0:0.0}°", wrdAngle.Z);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Rotates every selected model by angle degrees about the axis picked by mode, moving each
        /// model's location around a shared pivot and composing the same rotation into its
        /// orientation. With the world-axis radio checked the axis is a world axis; otherwise it is
        /// that axis expressed in the first selected model's orientation. Assumes at least one
        /// selected model, which ModelRotation guarantees.
        /// </summary>
        private void RotMultiModel(double angle, int mode)
        {
            OpenTK.Vector3d axis;
            // pos first holds the unit direction for the mode (1 and 4 Z, 2 and 5 Y, 3 and 6 X)
            // and is later reused for each model's rotated offset. Any other mode leaves it zero.
            OpenTK.Vector3d pos = new OpenTK.Vector3d(0, 0, 0);

            m_Executed = true;

            switch (mode)
            {
                case 1:
                    pos.Z = 1;
                    break;
                case 2:
                    pos.Y = 1;
                    break;
                case 3:
                    pos.X = 1;
                    break;
                case 4:
                    pos.Z = 1;
                    break;
                case 5:
                    pos.Y = 1;
                    break;
                case 6:
                    pos.X = 1;
                    break;
            }

            if (tbRadioAxisWorld.IsChecked == true)
            {
                // Degrees are converted to radians for the quaternion.
                OpenTK.Quaterniond q = OpenTK.Quaterniond.FromAxisAngle(pos, angle * Math.PI / 180);

                // Pivot for a multi-selection: the group criteria model's location, or the average
                // location when none is marked.
                if (m_SelectedModels.Count > 1)
                {
                    OpenTK.Vector3 pos_crt = GetSelectedModelPos(false);

                    axis.X = pos_crt.X;
                    axis.Y = pos_crt.Y;
                    axis.Z = pos_crt.Z;
                }
                else
                {
                    Matrix4d matrix = new Matrix4d();
                    Vector3d offset = new Vector3d(0, 0, 0);
                    _2xObject model = m_SelectedModels[0];

                    // For a single model of any other type, ManiLocate 0 moves the pivot half the
                    // model's height along +Z and ManiLocate 2 along -Z; other values keep the
                    // centre. The offset is turned by the model's own orientation so it follows
                    // its local Z. Dimension, protractor, polygon and screw models always pivot on
                    // their location.
                    if (model.ModelType != ModelType.eModelTypeDimension &&
                        model.ModelType != ModelType.eModelTypeProtractor &&
                        model.ModelType != ModelType.eModelTypePolygon &&
                        model.ModelType != ModelType.eModelTypeScrew)
                    {
                        if (m_Manipulator.ManiLocate == 0)
                            offset.Z = model.Size.Z / 2;
                        else if (m_Manipulator.ManiLocate == 2)
                            offset.Z = model.Size.Z / -2.0f;
                    }
                    matrix = Matrix4d.CreateFromQuaternion(new Quaterniond(model.Quaternion.X, model.Quaternion.Y, model.Quaternion.Z, model.Quaternion.W));
                    offset = Vector3d.Transform(offset, matrix);

                    axis.X = offset.X + model.Location.X;
                    axis.Y = offset.Y + model.Location.Y;
                    axis.Z = offset.Z + model.Location.Z;
                }

                Matrix4d m = new Matrix4d();

                m = Matrix4d.CreateFromQuaternion(q);

                foreach (_2xObject model in m_SelectedModels)
                {
                    Vector3d pos2 = new Vector3d();

                    pos2.X = model.Location.X;
                    pos2.Y = model.Location.Y;
                    pos2.Z = model.Location.Z;

                    // Each model is rotated about the pivot by translating to it, rotating, and
                    // translating back in the lines below.
                    pos = Vector3d.Transform(pos2 - axis, m);

                    _2xComment cmnt = model as _2xComment;

                    // A comment's arrow point is carried around the pivot only in multi-selection;
                    // a single comment rotates with its arrow point left where it is.
                    if (cmnt != null && m_SelectedModels.Count > 1)
                    {
                        Vector3d arrPos = Vector3d.Transform(new Vector3d(cmnt.ArrowPoint.X, cmnt.ArrowPoint.Y, cmnt.ArrowPoint.Z) - axis, m);

                        Vector3 ttt = new Vector3((float)(axis.X + arrPos.X), (float)(axis.Y + arrPos.Y), (float)(axis.Z + arrPos.Z));
                        cmnt.ArrowPoint = ttt;
                    }

                    Vector3 sd = new Vector3((float)(axis.X + pos.X), (float)(axis.Y + pos.Y), (float)(axis.Z + pos.Z));

                    Quaterniond q2 = new Quaterniond(model.Quaternion.X, model.Quaternion.Y, model.Quaternion.Z, model.Quaternion.W);
                    // Multiplying the new rotation on the left applies it after the model's
                    // existing orientation, that is, in world space.
                    Quaterniond q3 = q * q2;

                    model.Quaternion = new Quaternion((float)q3.X, (float)q3.Y, (float)q3.Z, (float)q3.W);
                    model.Location = sd;
                }
            }
            else
            {
                Matrix4d m;
                m = new Matrix4d();
                // Pivot model for local mode: the first selected model marked as group criteria,
                // otherwise the first selected model.
                _2xObject base_crt = null;
                OpenTK.Vector3d offset = new OpenTK.Vector3d(0, 0, 0);

                foreach (_2xObject model_end in m_SelectedModels)
                {
                    if (model_end.GroupCriteria == true)
                    {
                        base_crt = model_end;
                        break;
                    }
                }

                if (base_crt == null)
                {
                    base_crt = m_SelectedModels[0];
                }

                // The half-height offset only applies with one model selected; with several, the
                // pivot is the base model's location. Unlike world mode, polygons are not excluded
                // here.
                if (m_SelectedModels.Count == 1)
                {
                    if (base_crt.ModelType != ModelType.eModelTypeDimension &&
                        base_crt.ModelType != ModelType.eModelTypeProtractor &&
                        base_crt.ModelType != ModelType.eModelTypeScrew)
                    {
                        if (m_Manipulator.ManiLocate == 0)
                            offset.Z = base_crt.Size.Z / 2;
                        if (m_Manipulator.ManiLocate == 2)
                            offset.Z = base_crt.Size.Z / -2.0f;
                    }
                    m = Matrix4d.CreateFromQuaternion(new Quaterniond(base_crt.Quaternion.X, base_crt.Quaternion.Y, base_crt.Quaternion.Z, base_crt.Quaternion.W));
                    offset = Vector3d.Transform(offset, m);
                }

                axis.X = offset.X + base_crt.Location.X;
                axis.Y = offset.Y + base_crt.Location.Y;
                axis.Z = offset.Z + base_crt.Location.Z;

                // The mode axis is rotated into the first selected model's frame, so in local mode
                // every selected model turns about that model's local axis, even when the pivot is
                // a different model.
                Quaterniond q1 = new Quaterniond(m_SelectedModels[0].Quaternion.X, m_SelectedModels[0].Quaternion.Y, m_SelectedModels[0].Quaternion.Z, m_SelectedModels[0].Quaternion.W);

                m = Matrix4d.CreateFromQuaternion(q1);

                pos = Vector3d.Transform(pos, m);

                Quaterniond q = OpenTK.Quaterniond.FromAxisAngle(pos, angle * Math.PI / 180);

                m = Matrix4d.CreateFromQuaternion(q);

                foreach (_2xObject model in m_SelectedModels)
                {
                    Vector3d pos2 = new Vector3d();

                    pos2.X = model.Location.X;
                    pos2.Y = model.Location.Y;
                    pos2.Z = model.Location.Z;

                    pos = pos2 - axis;

                    pos = Vector3d.Transform(pos, m);

                    _2xComment cmnt = model as _2xComment;

                    if (cmnt != null && m_SelectedModels.Count > 1)
                    {
                        Vector3d arrPos = Vector3d.Transform(new Vector3d(cmnt.ArrowPoint.X, cmnt.ArrowPoint.Y, cmnt.ArrowPoint.Z) - axis, m);
                        Vector3 ttt = new Vector3((float)(axis.X + arrPos.X), (float)(axis.Y + arrPos.Y), (float)(axis.Z + arrPos.Z));

                        cmnt.ArrowPoint = ttt;
                    }

                    Vector3 sd = new Vector3((float)(axis.X + pos.X), (float)(axis.Y + pos.Y), (float)(axis.Z + pos.Z));

                    Quaterniond q2 = new Quaterniond(model.Quaternion.X, model.Quaternion.Y, model.Quaternion.Z, model.Quaternion.W);
                    Quaterniond q3 = q * q2;

                    model.Quaternion = new Quaternion((float)q3.X, (float)q3.Y, (float)q3.Z, (float)q3.W);
                    model.Location = sd;
                }
            }
        }

        /// <summary>
        /// Handles a resize drag. Operations below 5 change a length of the first selected model (1
        /// and 2 its X size, 3 and 4 its Z size) and pass the change on to the other recorded
        /// objects. Operation 5 and above set the angle of a protractor. snap_cancel forces the
        /// length to be applied even when the drag is below one step. Returns true when a length or
        /// angle was set.
        /// </summary>
        private bool SizeChange(float divX, float divY, System.Windows.Forms.MouseEventArgs e , bool snap_cancel = false)
        {
            bool changeSize = false;

            if (m_SelectedModels.Count == 0)
                return changeSize;

            if (m_Manipulator.Operation < 5)
            {
                float size;
                float sizeMove;
                
                // The raw drag is scaled by coneDragStandardValue and converted with _2xMath.f1mm,
                // once for each screen direction.
                float gageChipSize = coneDragStandardValue();

                float sizeMoveX = divX * gageChipSize;
                float sizeMoveY = divY * gageChipSize;

                float beforeX = _2xMath.f1mm(sizeMoveX);
                float beforeY = _2xMath.f1mm(sizeMoveY);

                int posi = 0;
                float height = m_SelectedModels[0].Size.Z;
                float width = m_SelectedModels[0].Size.X;

                // Step for the length: Shift gives 0.5, Alt gives 10, otherwise 1, in the same
                // units as the converted drag.
                if ((Control.ModifierKeys & System.Windows.Forms.Keys.Shift) == System.Windows.Forms.Keys.Shift)
                    sizeMove = 0.5f;
                else if ((Control.ModifierKeys & System.Windows.Forms.Keys.Alt) == System.Windows.Forms.Keys.Alt)
                    sizeMove = 10;
                else
                    sizeMove = 1;

                OpenTK.Vector2 vector = m_Manipulator.ScreenVector;

                // The manipulator's screen vector decides which mouse component drives the resize:
                // the horizontal one when the handle points more sideways, otherwise the vertical
                // one. A negative component along that direction sets posi, so the drag shrinks
                // the length instead of growing it.
                if (Math.Abs(vector.X) > Math.Abs(vector.Y))
                {
                    sizeMoveY = beforeX;
                    if (vector.X < 0)
                        posi = 1;
                }
                else
                {
                    sizeMoveY = beforeY;
                    if (vector.Y < 0)
                        posi = 1;
                }

                if (Math.Abs(sizeMoveY) >= sizeMove || snap_cancel == true)
                {
                    m_Executed = true;
                    // The drag is truncated to whole steps and scaled by 1/1000. Example: 7.6 with
                    // step 1 gives 7, then 0.007. With Shift, 7.6 / 0.5 = 15.2 gives 15, then 7.5,
                    // then 0.0075. With Alt, 7.6 is below the threshold unless snap_cancel is set,
                    // and then it truncates to 0.
                    size = (int)(sizeMoveY / sizeMove);
                    size *= sizeMove;
                    size /= 1000.0f;

                    float size_back = 0;

                    // Operation - 1 is the length index passed to SetLength: 0 or 1 for width, 2
                    // or 3 for height.
                    if (m_Manipulator.Operation < 3)
                    {
                        if (posi != 0)
                            width -= size;
                        else
                            width += size;
                        m_SelectedModels[0].SetLength(width, m_Manipulator.Operation - 1);
                        // size_back is the difference from the length recorded when the drag
                        // began. MultiSizeChange adds it to each other object's own starting size.
                        size_back = width - m_Manipulator.CriteriaBeforeLength;
                    }
                    else
                    {
                        if (posi != 0)
                            height -= size;
                        else
                            height += size;
                        m_SelectedModels[0].SetLength(height, m_Manipulator.Operation - 1);
                        size_back = height - m_Manipulator.CriteriaBeforeLength;
                    }

                    MultiSizeChange(size_back);

                    int op = m_Manipulator.Operation - 1;
                    // SearchSizeSnap decides whether the new length snaps. When it does, SnapSize
                    // replaces Size for display, and the other objects are resized again below
                    // from the snapped difference.
                    bool snap = SearchSizeSnap(op);
                    Vector3 snap_size = new Vector3();

                    if (m_Manipulator.Operation < 3)
                    {
                        if (m_SelectedModels[0].ModelType != ModelType.eModelTypeDimension)
                        {
                            if (snap == false)
                                snap_size.X = m_SelectedModels[0].Size.X;
                            else
                                snap_size.X = m_SelectedModels[0].SnapSize.X;
                        }
                        else
                        {
                            // Dimension models show half of their X size in the width boxes.
                            if (snap == false)
                                snap_size.X = m_SelectedModels[0].Size.X / 2.0f;
                            else
                                snap_size.X = m_SelectedModels[0].SnapSize.X / 2.0f;
                        }
                        textBoxSizeX1.Text = _2xMath.f1mmStrFullmm(snap_size.X);
                        textBoxSizeX2.Text = _2xMath.f1mmStrFullmm(snap_size.X);
                    }
                    else
                    {
                        if (snap == false)
                            snap_size.Z = m_SelectedModels[0].Size.Z;
                        else
                            snap_size.Z = m_SelectedModels[0].SnapSize.Z;
                        textBoxSizeZ1.Text = _2xMath.f1mmStrFullmm(snap_size.Z);
                        textBoxSizeZ2.Text = _2xMath.f1mmStrFullmm(snap_size.Z);
                    }

                    if (snap == true)
                    {
                        if (m_Manipulator.Operation < 3)
                        {
                            size_back = m_SelectedModels[0].SnapSize.X - m_Manipulator.CriteriaBeforeLength;
                        }
                        else
                        {
                            size_back = snap_size.Z - m_Manipulator.CriteriaBeforeLength;
                        }
                        // MultiSizeChange sets sizes from the recorded before-sizes, so this
                        // second call replaces the first call's result rather than adding to it.
                        MultiSizeChange(size_back);
                    }

                    if (snap == false)
                    {
                        if (m_Manipulator.Operation < 3)
                            m_Manipulator.Infomation = string.Format("{0:F1}", _2xMath.f1mm(snap_size.X));
                        else
                            m_Manipulator.Infomation = string.Format("{0:F1}", _2xMath.f1mm(snap_size.Z));
                    }
                    else
                    {
                        m_Manipulator.Infomation = "Snap!";
                    }
                    changeSize = true;
                }
            }
            else
            {
                Vector2 vector;
                Vector2 vector2;
                Point cntPnt = m_Manipulator.CenterPoint;
                Point bsPnt = m_Manipulator.BasePoint;

                // The centre and base points are flipped vertically by the control height before
                // being compared with the mouse position.
                cntPnt.Y = glControl1.Height - cntPnt.Y;
                bsPnt.Y = glControl1.Height - bsPnt.Y;

                vector.X = bsPnt.X - cntPnt.X;
                vector.Y = bsPnt.Y - cntPnt.Y;

                vector2.X = e.X - cntPnt.X;
                vector2.Y = e.Y - cntPnt.Y;

                double d1 = vector.Length;
                double d2 = vector2.Length;

                // Cosine of the angle between the centre-to-base and centre-to-mouse vectors.
                // Clamping to [-1, 1] keeps Acos defined when rounding pushes the ratio just
                // outside, and the result is an unsigned 0 to 180 degrees.
                double cost = (vector.X * vector2.X + vector.Y * vector2.Y) / (d1 * d2);

                if (cost > 1)
                    cost = 1;
                else if (cost < -1)
                    cost = -1;

                double ang = Math.Acos(cost);

                ang = ang * 180 / Math.PI;

                // Without Shift the angle is rounded to whole degrees, or to multiples of 5 with
                // Alt. Math.Round uses banker's rounding, so 37.5 becomes 40 but 32.5 becomes 30.
                // Shift keeps the exact angle.
                if ((Control.ModifierKeys & System.Windows.Forms.Keys.Shift) != System.Windows.Forms.Keys.Shift)
                {
                    if ((Control.ModifierKeys & Keys.Alt) == Keys.Alt)
                    {
                        ang = Math.Round((ang / 5.0), 0);
                        ang *= 5;
                    }
                    else
                        ang = Math.Round(ang, 0);
                }

                // A zero-length vector makes the cosine 0/0, which is NaN. The clamping
                // comparisons above do not catch NaN, so it is rejected here.
                if (double.IsNaN(ang))
                    return false;

                // In this branch the first selected model is used as a protractor.
                _2xProtractor prt = m_SelectedModels[0] as _2xProtractor;
                prt.Angle = (float)ang;
                prt.ResetText();
                m_Manipulator.Angle = ang;
                m_Manipulator.Infomation = string.Format("{0:0.0}°", ang);
                changeSize = true;
            }
            return changeSize;
        }

        /// <summary>
        /// Resizes the other objects recorded for the current operation. Each entry names an index
        /// into m_SelectedModels, its own length index and its size at the start of the drag, and
        /// that object receives its start size plus diffSize. Does nothing when Operation is 0 or
        /// less.
        /// </summary>
        private void MultiSizeChange(float diffSize)
        {
            if (m_Manipulator.Operation <= 0)
                return;

            int op = m_Manipulator.Operation - 1;
            int chop = 0;

            for (int i = 0; i < m_Manipulator.SizeChangeObject[op].Count(); i++)
            {
                int sltIdx = m_Manipulator.SizeChangeObject[op][i].ObjectSelectIndex;
                chop = m_Manipulator.SizeChangeObject[op][i].SizeChangeOperation;
                float size = m_Manipulator.SizeChangeObject[op][i].ObjectBeforeSize + diffSize;
                _2xObject obj = m_SelectedModels[sltIdx];

                if (obj != null)
                {
                    obj.SetLength(size, chop);
                }
            }
        }

        /// <summary>
        /// Handles an edge-cut drag on a single selected model. The drag angle is measured as in
        /// ModelRotation, taken relative to m_CutStartAngle, snapped and clamped to 0 to 89
        /// degrees. It is then written to the cut slot chosen by Operation (1 to 4) with the sign
        /// that slot uses. Returns true when a cut angle was written, and false for no change or a
        /// selection other than exactly one model.
        /// </summary>
        private bool EdgeCut(System.Drawing.Point mouse)
        {
            bool cut = false;
            float cutAngle = 0;
            float[] arrAngles = new float[4] { 0, 0, 0, 0 };

            if (m_SelectedModels.Count != 0 && m_SelectedModels.Count == 1)
            {
                OpenTK.Vector3 pos = m_Manipulator.DrawLocation();
                Point pnt = WorldToScreen(pos);
                double start = mouse.X - pnt.X;
                double end = mouse.Y - pnt.Y;
                double manie_angle = 0;
                double angle_snap = 1;

                if (start != 0)
                {
                    manie_angle = Math.Atan(end / start) * 180 / Math.PI;

                    if (start < 0)
                        manie_angle -= 180;

                    if (manie_angle < -180.0)
                    {
                        manie_angle = manie_angle + 360;
                    }
                }
                else
                {
                    if (end > 0)
                        manie_angle = 90;
                    else
                        manie_angle = -90;
                }
                double new_angle = m_CutStartAngle - manie_angle;

                // The default snap step is 1 degree; Shift gives 0.1 and Alt gives 5. The tenths
                // truncation works as in ModelRotation.
                if ((Control.ModifierKeys & System.Windows.Forms.Keys.Shift) == System.Windows.Forms.Keys.Shift)
                    angle_snap = 0.1;
                else if ((Control.ModifierKeys & Keys.Alt) == Keys.Alt)
                    angle_snap = 5;

                new_angle = (int)(new_angle * 10) / (int)(angle_snap * 10);
                new_angle *= angle_snap;
                // SubIndex 2 reverses the drag direction.
                if (m_Manipulator.SubIndex == 2)
                    new_angle *= -1;

                if (new_angle > 180)
                {
                    new_angle -= 360;
                }

                if (new_angle < -180)
                {
                    new_angle += 360;
                }

                // A snapped angle of exactly 0 writes nothing and returns false, so the model
                // keeps the last non-zero cut that was written.
                if (new_angle != 0)
                {
                    _2xObject model = m_SelectedModels[0];

                    m_Executed = true;

                    // Loads the model's current cut angles as positive magnitudes, so the slots
                    // not being dragged keep their values.
                    SetCutProperty(model, ref arrAngles);

                    cutAngle = arrAngles[m_Manipulator.Operation - 1];
                    cutAngle = (float)new_angle;
                    // Cut angles are held between 0 and 89 degrees; a negative drag clamps to 0.
                    if (cutAngle > 89)
                        cutAngle = 89;
                    if (cutAngle < 0)
                        cutAngle = 0;
                    arrAngles[m_Manipulator.Operation - 1] = cutAngle;

                    // Front and back write end 0, while left and the remaining mode write end 1.
                    // Operations 1 and 2 write the Y cut type and 3 and 4 the XZ type. Two
                    // operations share each cut type and are told apart only by sign, and each
                    // writes the sign that SetCutProperty keeps for that slot.
                    if (m_CuttingMode == CuttingMode.eCutFront)
                    {
                        switch (m_Manipulator.Operation)
                        {
                            case 1:
                                model.SetCutAngle(0, CutType.eCutPlusY, -arrAngles[0]);
                                break;
                            case 2:
                                model.SetCutAngle(0, CutType.eCutPlusY, arrAngles[1]);
                                break;
                            case 3:
                                model.SetCutAngle(0, CutType.eCutPlusXZ, arrAngles[2]);
                                break;
                            case 4:
                                model.SetCutAngle(0, CutType.eCutPlusXZ, -arrAngles[3]);
                                break;
                        }
                    }
                    else if (m_CuttingMode == CuttingMode.eCutBack)
                    {
                        switch (m_Manipulator.Operation)
                        {
                            case 1:
                                model.SetCutAngle(0, CutType.eCutMinusY, -arrAngles[0]);
                                break;
                            case 2:
                                model.SetCutAngle(0, CutType.eCutMinusY, arrAngles[1]);
                                break;
                            case 3:
                                model.SetCutAngle(0, CutType.eCutMinusXZ, -arrAngles[2]);
                                break;
                            case 4:
                                model.SetCutAngle(0, CutType.eCutMinusXZ, arrAngles[3]);
                                break;
                        }
                    }
                    else if (m_CuttingMode == CuttingMode.eCutLeft)
                    {
                        switch (m_Manipulator.Operation)
                        {
                            case 1:
                                model.SetCutAngle(1, CutType.eCutPlusY, arrAngles[0]);
                                break;
                            case 2:
                                model.SetCutAngle(1, CutType.eCutPlusY, -arrAngles[1]);
                                break;
                            case 3:
                                model.SetCutAngle(1, CutType.eCutPlusXZ, -arrAngles[2]);
                                break;
                            case 4:
                                model.SetCutAngle(1, CutType.eCutPlusXZ, arrAngles[3]);
                                break;
                        }
                    }
                    else
                    {
                        switch (m_Manipulator.Operation)
                        {
                            case 1:
                                model.SetCutAngle(1, CutType.eCutMinusY, arrAngles[0]);
                                break;
                            case 2:
                                model.SetCutAngle(1, CutType.eCutMinusY, -arrAngles[1]);
                                break;
                            case 3:
                                model.SetCutAngle(1, CutType.eCutMinusXZ, -arrAngles[2]);
                                break;
                            case 4:
                                model.SetCutAngle(1, CutType.eCutMinusXZ, arrAngles[3]);
                                break;
                        }
                    }
                    cut = true;

                    // Re-reading from the model refreshes m_Manipulator.CutAngles and the boxes
                    // with what SetCutAngle actually stored.
                    SetCutProperty(model, ref arrAngles);

                    cutAngle = arrAngles[m_Manipulator.Operation - 1];
                    textBoxCut1.Text = string.Format("{0:0.0}°", arrAngles[0]);
                    textBoxCut2.Text = string.Format("{0:0.0}°", arrAngles[1]);
                    textBoxCut3.Text = string.Format("{0:0.0}°", arrAngles[2]);
                    textBoxCut4.Text = string.Format("{0:0.0}°", arrAngles[3]);
                    m_Manipulator.Infomation = string.Format("{0:0.0}°", cutAngle);
                }
            }
            return cut;
        }

        /// <summary>
        /// Reads the four cut angles of the current cutting mode from model into angles, keeps each
        /// only if its sign matches its slot, and stores the magnitudes in m_Manipulator.CutAngles
        /// and the cut boxes. Example in front mode: a stored +Y cut of -30 leaves angles[0] at -30
        /// and clamps angles[1] to 0, giving 30 and 0. Does nothing when model is null, and angles
        /// needs at least four elements.
        /// </summary>
        private void SetCutProperty(_2xObject model, ref float[] angles)
        {
            if (model == null)
                return;

            if (m_CuttingMode == CuttingMode.eCutFront)
            {
                angles[0] = model.GetCutAngle(0, CutType.eCutPlusY);
                angles[1] = model.GetCutAngle(0, CutType.eCutPlusY);
                angles[2] = model.GetCutAngle(0, CutType.eCutPlusXZ);
                angles[3] = model.GetCutAngle(0, CutType.eCutPlusXZ);

                if (angles[0] > 0)
                    angles[0] = 0;
                if (angles[1] < 0)
                    angles[1] = 0;
                if (angles[2] < 0)
                    angles[2] = 0;
                if (angles[3] > 0)
                    angles[3] = 0;
            }
            else if (m_CuttingMode == CuttingMode.eCutBack)
            {
                angles[0] = model.GetCutAngle(0, CutType.eCutMinusY);
                angles[1] = model.GetCutAngle(0, CutType.eCutMinusY);
                angles[2] = model.GetCutAngle(0, CutType.eCutMinusXZ);
                angles[3] = model.GetCutAngle(0, CutType.eCutMinusXZ);

                if (angles[0] > 0)
                    angles[0] = 0;
                if (angles[1] < 0)
                    angles[1] = 0;
                if (angles[2] > 0)
                    angles[2] = 0;
                if (angles[3] < 0)
                    angles[3] = 0;
            }
            else if (m_CuttingMode == CuttingMode.eCutLeft)
            {
                angles[0] = model.GetCutAngle(1, CutType.eCutPlusY);
                angles[1] = model.GetCutAngle(1, CutType.eCutPlusY);
                angles[2] = model.GetCutAngle(1, CutType.eCutPlusXZ);
                angles[3] = model.GetCutAngle(1, CutType.eCutPlusXZ);

                if (angles[0] < 0)
                    angles[0] = 0;
                if (angles[1] > 0)
                    angles[1] = 0;
                if (angles[2] > 0)
                    angles[2] = 0;
                if (angles[3] < 0)
                    angles[3] = 0;
            }
            else
            {
                angles[0] = model.GetCutAngle(1, CutType.eCutMinusY);
                angles[1] = model.GetCutAngle(1, CutType.eCutMinusY);
                angles[2] = model.GetCutAngle(1, CutType.eCutMinusXZ);
                angles[3] = model.GetCutAngle(1, CutType.eCutMinusXZ);

                if (angles[0] < 0)
                    angles[0] = 0;
                if (angles[1] > 0)
                    angles[1] = 0;
                if (angles[2] > 0)
                    angles[2] = 0;
                if (angles[3] < 0)
                    angles[3] = 0;
            }

            // Only magnitudes are kept; the sign was used above to decide which slot of each pair
            // holds the value.
            for (int i = 0; i < 4; i++)
            {
                if (angles[i] < 0)
                    angles[i] *= -1;
                m_Manipulator.CutAngles[i] = angles[i];
            }

            textBoxCut1.Text = string.Format("{0:0.0}°", angles[0]);
            textBoxCut2.Text = string.Format("{0:0.0}°", angles[1]);
            textBoxCut3.Text = string.Format("{0:0.0}°", angles[2]);
            textBoxCut4.Text = string.Format("{0:0.0}°", angles[3]);
        }

        /// <summary>
        /// Handles a corner-rounding drag on a single selected model, with Operation 1 to 4 picking
        /// the corner. The drag is stepped as in SizeChange but amplified three times and applied
        /// in the opposite sense. The radius is then clamped so it never goes below 0 and two
        /// corners that share a side never fill that side's whole length. Returns true when a
        /// radius was set.
        /// </summary>
        private bool EdgeRound(float divX, float divY)
        {
            bool round = false;
            float roundSize = 0;

            _2xObject model = m_SelectedModels[0];

            if (m_SelectedModels.Count != 0 && m_SelectedModels.Count == 1)
            {
                float size;
                float sizeMove;
                // roundSet is the gap always kept between the sum of two adjacent radii and the
                // side they share.
                float roundSet = 0.00001f;
                
                float gageChipSize = coneDragStandardValue();

                float chipSize = 3.0f;

                float sizeMoveX = divX * gageChipSize * chipSize;
                float sizeMoveY = divY * gageChipSize * chipSize;

                float beforeX = _2xMath.f1mm(sizeMoveX);
                float beforeY = _2xMath.f1mm(sizeMoveY);

                int posi = 0;

                if ((Control.ModifierKeys & System.Windows.Forms.Keys.Shift) == System.Windows.Forms.Keys.Shift)
                    sizeMove = 0.5f;
                else if ((Control.ModifierKeys & System.Windows.Forms.Keys.Alt) == System.Windows.Forms.Keys.Alt)
                    sizeMove = 10;
                else
                    sizeMove = 1;

                OpenTK.Vector2 vector = m_Manipulator.ScreenVector;

                if (Math.Abs(vector.X) > Math.Abs(vector.Y))
                {
                    sizeMoveY = beforeX;
                    if (vector.X < 0)
                        posi = 1;
                }
                else
                {
                    sizeMoveY = beforeY;
                    if (vector.Y < 0)
                        posi = 1;
                }

                if (Math.Abs(sizeMoveY) >= sizeMove)
                {
                    m_Executed = true;
                    size = (int)(sizeMoveY / sizeMove);
                    size *= sizeMove;
                    size /= 1000.0f;

                    int op = m_Manipulator.Operation - 1;

                    roundSize = model.GetRoundSize(op);

                    // Here a drag against the handle direction grows the radius, the reverse of
                    // SizeChange.
                    if (posi != 0)
                        roundSize += size;
                    else
                        roundSize -= size;

                    if (roundSize < 0 )
                        roundSize = 0;
                    else
                    {
                        // Each corner is checked against one neighbour along Size.X and two along
                        // Size.Z, lowering roundSize in turn; corners 0 and 1 share X, as do 2 and
                        // 3. Example: with Size.X 0.1 and corner 1 at 0.06, a new 0.05 sums to
                        // 0.11, above 0.09999, so it becomes 0.1 - 0.06 - 0.00001 = 0.03999.
                        if (op == 0)
                        {
                            if (roundSize + model.GetRoundSize(1) > model.Size.X - roundSet)
                                roundSize = model.Size.X - model.GetRoundSize(1) - roundSet;
                            if (roundSize + model.GetRoundSize(3) > model.Size.Z - roundSet)
                                roundSize = model.Size.Z - model.GetRoundSize(3) - roundSet;
                            if (roundSize + model.GetRoundSize(2) > model.Size.Z - roundSet)
                                roundSize = model.Size.Z - model.GetRoundSize(2) - roundSet;
                        }
                        if (op == 1)
                        {
                            if (roundSize + model.GetRoundSize(0) > model.Size.X - roundSet)
                                roundSize = model.Size.X - model.GetRoundSize(0) - roundSet;
                            if (roundSize + model.GetRoundSize(2) > model.Size.Z - roundSet)
                                roundSize = model.Size.Z - model.GetRoundSize(2) - roundSet;
                            if (roundSize + model.GetRoundSize(3) > model.Size.Z - roundSet)
                                roundSize = model.Size.Z - model.GetRoundSize(3) - roundSet;
                        }
                        if (op == 2)
                        {
                            if (roundSize + model.GetRoundSize(3) > model.Size.X - roundSet)
                                roundSize = model.Size.X - model.GetRoundSize(3) - roundSet;
                            if (roundSize + model.GetRoundSize(1) > model.Size.Z - roundSet)
                                roundSize = model.Size.Z - model.GetRoundSize(1) - roundSet;
                            if (roundSize + model.GetRoundSize(0) > model.Size.Z - roundSet)
                                roundSize = model.Size.Z - model.GetRoundSize(0) - roundSet;
                        }
                        if (op == 3)
                        {
                            if (roundSize + model.GetRoundSize(2) > model.Size.X - roundSet)
                                roundSize = model.Size.X - model.GetRoundSize(2) - roundSet;
                            if (roundSize + model.GetRoundSize(0) > model.Size.Z - roundSet)
                                roundSize = model.Size.Z - model.GetRoundSize(0) - roundSet;
                            if (roundSize + model.GetRoundSize(1) > model.Size.Z - roundSet)
                                roundSize = model.Size.Z - model.GetRoundSize(1) - roundSet;
                        }
                    }

                    model.SetRoundSize(op, roundSize);
                    round = true;

                    // Radii are shown multiplied by 1000 with an mm suffix.
                    textBoxRound1.Text = string.Format("{0:F1}mm", model.GetRoundSize(0) * 1000);
                    textBoxRound2.Text = string.Format("{0:F1}mm", model.GetRoundSize(1) * 1000);
                    textBoxRound3.Text = string.Format("{0:F1}mm", model.GetRoundSize(2) * 1000);
                    textBoxRound4.Text = string.Format("{0:F1}mm", model.GetRoundSize(3) * 1000);
                    m_Manipulator.Infomation = string.Format("{0:F1}", _2xMath.f1mm(roundSize));
                }
            }
            return round;
        }

        /// <summary>
        /// Pivot position for the selection: the group criteria model's location when one is
        /// marked. Otherwise it is the mean of all locations, each including SnapVector when snap
        /// is true. An empty selection gives the zero vector.
        /// </summary>
        private OpenTK.Vector3 GetSelectedModelPos(bool snap = false)
        {
            OpenTK.Vector3 ret;
            ret = new Vector3();

            if (GetGroupCriteriaModelPos(ref ret) == true)
                return ret;

            if (m_SelectedModels.Count > 0)
            {
                foreach (_2xObject model in m_SelectedModels)
                {
                    ret += model.Location;

                    if (snap == true)
                        ret += model.SnapVector;
                }

                ret = ret / m_SelectedModels.Count;
            }
            return ret;
        }

        /// <summary>
        /// Writes the location of the first selected model marked as group criteria into pos and
        /// returns true. Otherwise it leaves pos unchanged and returns false, which also happens
        /// for an empty selection.
        /// </summary>
        private bool GetGroupCriteriaModelPos(ref OpenTK.Vector3 pos)
        {
            if (m_SelectedModels.Count == 0)
                return false;

            foreach (_2xObject model in m_SelectedModels)
            {
                if (model.GroupCriteria)
                {
                    pos = model.Location;
                    return true;
                }
            }
            return false;
        }
    }
}
