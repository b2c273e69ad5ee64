/*
 * Routes drawing and mouse-over picking to one of five handle sets (move, free rotate, size,
 * round, cut), chosen by Mode, and copies shared state such as location, model size and rotation
 * to them through its property setters. Draw and HotSelection both call Prepare first, so the
 * picking pass uses the same parameters as the visible pass. HotSelection reuses the location
 * stored by the last Prepare, so Draw should run with the current location before it. PickHit
 * chooses one handle from the GL hit records, and SetHot stores it as Operation and SubIndex and
 * raises the hover events.
 */
using System;
using System.Collections.Generic;
using OpenTK;
using OpenTK.Graphics.OpenGL;

namespace caDiy3D
{
    /// <summary>
    /// 画面上のマニピュレータの窓口。Mode で選ばれた移動・回転・サイズ・角丸・カットの各マニピュレータに
    /// 状態を配り、描画とホット判定（GL の選択モード）を受け持つ。Operation は操作中のハンドル番号（0 はなし）。
    /// </summary>
    internal class _2xManipulator
    {
        /// <summary>
        /// Size in ints of the array handed to GL.SelectBuffer. Each hit record takes three header
        /// ints plus its names, so this limits how many records one pick can return.
        /// </summary>
        private const int SelectionBuffSize = 256;

        private ModelingMode m_Mode;
        /// <summary>
        /// Number of the handle being operated, 0 for none. The Operation setter copies it into
        /// every manipulator's Index.
        /// </summary>
        private int m_Operation;
        private int m_SubIndex;
        /// <summary>
        /// Last nonzero handle that was hot. SetHot leaves it unchanged when the mouse moves off,
        /// so it still names that handle after the hover ends.
        /// </summary>
        private int m_LastHotIndex;
        private bool m_IsHot;
        private Vector3 m_Location;
        private Vector3 m_Location2nd;
        private Vector3 m_CriteriaModelSize;
        /// <summary>
        /// Window position of m_Location from the last size-mode Draw. It stays the same in other
        /// modes or when projection fails.
        /// </summary>
        private System.Drawing.Point m_CenterPoint;
        /// <summary>
        /// Every HotSelection passes this same array to GL, so its length must match
        /// SelectionBuffSize.
        /// </summary>
        private int[] m_SelectionBuff;

        public event EventHandler<EventArgs> HotChanged;
        public event EventHandler<EventArgs> HotMouseEnter;
        public event EventHandler<EventArgs> HotMouseLeave;

        public _2xManipulator()
        {
            ManipulatorMove = new ManipulatorMove();
            ManipulatorRotFree = new ManipulatorRotFree();
            ManipulatorSize = new ManipulatorSize();
            ManipulatorRound = new ManipulatorRound();
            ManipulatorCut = new ManipulatorCut();
            m_Mode = ModelingMode.eModelingMove;
            m_Operation = 0;
            ManiLocate = 1;     // 中央
            Infomation = "";
            Visible = false;
            m_SelectionBuff = new int[SelectionBuffSize];
            // 操作ハンドル 1～4 ごとに、連動してサイズを変える相手
            SizeChangeObject = new List<MultiSizeChangeObject>[4];
            // Each of the four slots gets an empty list, so callers can add to any slot without a
            // null check.
            for (int i = 0; i < SizeChangeObject.Length; i++)
            {
                SizeChangeObject[i] = new List<MultiSizeChangeObject>();
            }
        }

        public ManipulatorMove ManipulatorMove { get; set; }
        public ManipulatorRotFree ManipulatorRotFree { get; set; }
        public ManipulatorSize ManipulatorSize { get; set; }
        public ManipulatorRound ManipulatorRound { get; set; }
        public ManipulatorCut ManipulatorCut { get; set; }

        /// <summary>
        /// All five manipulators. Setters whose value every mode needs loop over this.
        /// </summary>
        private IEnumerable<ManipulatorBase> All
        {
            get
            {
                yield return ManipulatorMove;
                yield return ManipulatorRotFree;
                yield return ManipulatorSize;
                yield return ManipulatorRound;
                yield return ManipulatorCut;
            }
        }
        /// <summary>
        /// Only move, free rotate and size. ManipulatorQuate, ModelType, the AABB and ModelMulti go
        /// only to these three.
        /// </summary>
        private IEnumerable<ManipulatorMulti> Multis
        {
            get
            {
                yield return ManipulatorMove;
                yield return ManipulatorRotFree;
                yield return ManipulatorSize;
            }
        }

        /// <summary>
        /// Mode に対応するマニピュレータ。マニピュレータを持たないモードでは null。
        /// </summary>
        public ManipulatorBase Current
        {
            get
            {
                switch (m_Mode)
                {
                    case ModelingMode.eModelingMove: return ManipulatorMove;
                    case ModelingMode.eModelingRotFree: return ManipulatorRotFree;
                    case ModelingMode.eModelingSize: return ManipulatorSize;
                    case ModelingMode.eModelingRound: return ManipulatorRound;
                    case ModelingMode.eModelingCut: return ManipulatorCut;
                    default: return null;
                }
            }
        }

        public ModelingMode Mode
        {
            get { return m_Mode; }
            set
            {
                // When the mode changes, hover state in all manipulators is cleared first, so a
                // handle number from the old mode does not stay hot. Setting the same mode keeps
                // the current hover state.
                if (m_Mode != value)
                {
                    ClearHot();
                }
                m_Mode = value;
            }
        }
        public int Operation
        {
            get { return m_Operation; }
            set
            {
                // The value goes to every manipulator, not only Current, so a later Mode switch
                // finds the same Index in the new one.
                m_Operation = value;
                foreach (ManipulatorBase m in All)
                {
                    m.Index = value;
                }
            }
        }
        public string Infomation { get; set; }
        public string Hint
        {
            get
            {
                switch (m_Mode)
                {
                    case ModelingMode.eModelingMove: return ManipulatorMove.Hint;
                    case ModelingMode.eModelingRotFree: return ManipulatorRotFree.Hint;
                    case ModelingMode.eModelingSize: return ManipulatorSize.Hint;
                    case ModelingMode.eModelingRound: return ManipulatorRound.Hint;
                    case ModelingMode.eModelingCut: return ManipulatorCut.Hint;
                    default: return "";
                }
            }
        }
        public int ManiLocate { get; set; }
        public bool Visible { get; set; }
        public bool IsHot
        {
            get { return m_IsHot; }
            set { m_IsHot = value; }
        }
        public int LastHotIndex
        {
            get { return m_LastHotIndex; }
            set { m_LastHotIndex = value; }
        }
        public int SubIndex
        {
            get { return m_SubIndex; }
            set
            {
                m_SubIndex = value;
                // Only free rotate and cut take a sub index. It is the second selection name
                // PickHit found, or 0 when there is none.
                ManipulatorRotFree.SubIndex = value;
                ManipulatorCut.SubIndex = value;
            }
        }

        public Vector3 Location
        {
            get { return m_Location; }
            set
            {
                m_Location = value;
                // m_Location is also the value HotSelection passes back to Prepare for the picking
                // pass.
                foreach (ManipulatorBase m in All)
                {
                    m.Location = value;
                }
            }
        }
        public Vector3 Location2nd
        {
            get { return m_Location2nd; }
            set { m_Location2nd = value; ManipulatorMove.Location2nd = value; }
        }
        public Vector3 ModelSize
        {
            // This getter and the similar ones below read ManipulatorMove alone, because their
            // setters write the same value to every manipulator in the set.
            get { return ManipulatorMove.ModelSize; }
            set
            {
                foreach (ManipulatorBase m in All)
                {
                    m.ModelSize = value;
                }
            }
        }
        public Vector3 CriteriaModelSize
        {
            get { return m_CriteriaModelSize; }
            set { m_CriteriaModelSize = value; ManipulatorSize.CriteriaModelSize = value; }
        }
        public float CriteriaBeforeLength { get; set; }
        public Quaternion ModelQuate
        {
            get { return ManipulatorMove.ModelQuate; }
            set
            {
                foreach (ManipulatorBase m in All)
                {
                    m.ModelQuate = value;
                }
            }
        }
        public Quaternion ManipulatorQuate
        {
            get { return ManipulatorMove.ManipulatorQuate; }
            set
            {
                foreach (ManipulatorMulti m in Multis)
                {
                    m.ManipulatorQuate = value;
                }
            }
        }
        public ModelType ModelType
        {
            get { return ManipulatorMove.ModelType; }
            set
            {
                foreach (ManipulatorMulti m in Multis)
                {
                    m.ModelType = value;
                }
            }
        }
        public bool IsWorldCrd
        {
            // Stored here and copied only to ManipulatorMove by Prepare, so a change takes effect
            // at the next Draw or HotSelection.
            get; set;
        }
        public bool IsVisible_AABB
        {
            get { return ManipulatorMove.IsVisibled_AABB; }
            set
            {
                foreach (ManipulatorBase m in All)
                {
                    m.IsVisibled_AABB = value;
                }
            }
        }
        public void ModelAABB(List<Vector3> vertices)
        {
            foreach (ManipulatorMulti m in Multis)
            {
                m.SetModelAABB(vertices);
            }
        }
        public Vector3 Edited
        {
            // Like Angle, this value is copied to the size and round manipulators by Prepare, not
            // when it is set.
            get; set;
        }
        public double Angle
        {
            get; set;
        }
        public int ButtonAnimationIndex
        {
            get { return ManipulatorMove.ButtonAnimationIndex; }
            // Only move and free rotate have button animations, so only they receive these
            // indexes.
            set { ManipulatorMove.ButtonAnimationIndex = value; ManipulatorRotFree.ButtonAnimationIndex = value; }
        }
        public int ButtonAnimationLastIndex
        {
            get { return ManipulatorMove.ButtonAnimationLastIndex; }
            set { ManipulatorMove.ButtonAnimationLastIndex = value; ManipulatorRotFree.ButtonAnimationLastIndex = value; }
        }

        // 角丸・カット
        public void SetRound(int index, float size)
        {
            ManipulatorRound.SetRoundSize(index, size);
        }
        public void SetRoundType(int index, int value)
        {
            ManipulatorRound.SetRoundType(index, value);
        }
        public int GetRoundType(int index)
        {
            return ManipulatorRound.GetRoundType(index);
        }
        public void Type(CuttingMode mode)
        {
            ManipulatorCut.CuttingMode = mode;
        }
        public float[] CutAngles
        {
            get { return ManipulatorCut.CutAngles; }
            set { ManipulatorCut.CutAngles = value; }
        }
        public bool[] VisibledCuttingModes
        {
            get; set;
        }
        public bool[] VisibledCutTypes
        {
            get; set;
        }

        public List<MultiSizeChangeObject>[] SizeChangeObject { get; set; }
        public void SizeChangeObjectClear()
        {
            // Empties each list but keeps the four-slot array, so the slots stay usable
            // afterwards.
            foreach (List<MultiSizeChangeObject> list in SizeChangeObject)
            {
                list.Clear();
            }
        }

        /// <summary>
        /// 操作中ハンドルの位置（値の吹き出しを出す所）。
        /// </summary>
        public Vector3 DrawLocation()
        {
            switch (m_Mode)
            {
                case ModelingMode.eModelingMove: return ManipulatorMove.DrawLocation;
                case ModelingMode.eModelingRotFree: return ManipulatorRotFree.DrawLocation;
                case ModelingMode.eModelingSize: return ManipulatorSize.DrawLocation;
                case ModelingMode.eModelingRound: return ManipulatorRound.DrawLocation;
                case ModelingMode.eModelingCut: return ManipulatorCut.DrawLocation;
                // Modes without a manipulator fall back to the shared location.
                default: return m_Location;
            }
        }
        public Vector3 GetDrawLocation(int index)
        {
            // Uses the same fallback as DrawLocation when no manipulator matches the mode.
            return Current != null ? Current.GetDrawLocation(index) : m_Location;
        }
        public Vector3 OrgLocation()
        {
            return ManipulatorCut.OrgLocation;
        }
        public System.Drawing.Point BasePoint
        {
            get { return ManipulatorSize.BasePoint; }
        }
        /// <summary>
        /// サイズ変更（分度器の角度）用。最後の描画でのハンドル中心の窓座標。
        /// </summary>
        public System.Drawing.Point CenterPoint
        {
            get { return m_CenterPoint; }
        }
        public Vector2 ScreenVector
        {
            get
            {
                switch (m_Mode)
                {
                    case ModelingMode.eModelingMove: return ManipulatorMove.ScreenVector;
                    case ModelingMode.eModelingSize: return ManipulatorSize.ScreenVector;
                    case ModelingMode.eModelingRound: return ManipulatorRound.ScreenVector;
                    // Free rotate, cut and modes without a manipulator give a zero vector.
                    default: return new Vector2();
                }
            }
        }

        public void ClearHot()
        {
            // Resets every manipulator, not just Current, because Mode also calls this when it
            // changes. Operation and SubIndex are left as they are.
            foreach (ManipulatorBase m in All)
            {
                m.HotIndex = -1;
            }
            bool wasHot = m_IsHot;
            m_IsHot = false;
            // HotMouseLeave fires only on a change from hot to not hot, so repeated calls raise it
            // at most once.
            if (wasHot)
            {
                HotMouseLeave?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 描画の前に呼ぶ。各マニピュレータに位置と描画パラメータを渡す。
        /// </summary>
        private void Prepare(Vector3 location, bool multi)
        {
            // The Location setter passes the point on to all five manipulators.
            Location = location;
            foreach (ManipulatorMulti m in Multis)
            {
                m.ModelMulti = multi;
            }
            ManipulatorMove.IsWorldCrd = IsWorldCrd;
            ManipulatorSize.Edited = Edited;
            ManipulatorSize.Angle = Angle;
            ManipulatorRound.Edited = Edited;
            ManipulatorRound.Angle = Angle;
            // A null array leaves the cut manipulator's current arrays in place.
            if (VisibledCuttingModes != null) ManipulatorCut.VisibledCuttingModes = VisibledCuttingModes;
            if (VisibledCutTypes != null) ManipulatorCut.VisibledCutTypes = VisibledCutTypes;
        }

        private void DrawCurrent(ModelDrawOperation operation, _2xCamera camera, bool multi, bool shift)
        {
            // ManiLocate goes only to move and free rotate. Round and cut draw from the camera
            // alone, and other modes draw nothing.
            switch (m_Mode)
            {
                case ModelingMode.eModelingMove:
                    ManipulatorMove.Draw(operation, ManiLocate, multi, camera, shift);
                    break;
                case ModelingMode.eModelingRotFree:
                    ManipulatorRotFree.Draw(operation, ManiLocate, multi, camera, shift);
                    break;
                case ModelingMode.eModelingSize:
                    ManipulatorSize.Draw(operation, multi, camera, shift);
                    break;
                case ModelingMode.eModelingRound:
                    ManipulatorRound.Draw(operation, camera);
                    break;
                case ModelingMode.eModelingCut:
                    ManipulatorCut.Draw(operation, camera);
                    break;
            }
        }

        public void Draw(_2xCamera camera, Vector3 location, bool multi, bool shift)
        {
            Prepare(location, multi);
            DrawCurrent(ModelDrawOperation.eOperationDraw, camera, multi, shift);

            // Only size mode needs the handle centre on screen, for the protractor angle. It reads
            // the modelview, projection and viewport that are current after drawing, so the
            // caller's camera matrices must still be set.
            if (m_Mode == ModelingMode.eModelingSize)
            {
                float[] modelview = new float[16];
                float[] projection = new float[16];
                int[] viewport = new int[4];
                GL.GetFloat(GetPName.ModelviewMatrix, modelview);
                GL.GetFloat(GetPName.ProjectionMatrix, projection);
                GL.GetInteger(GetPName.Viewport, viewport);
                Vector3 pos = m_Location;
                Vector3 screen;
                // If projection fails, the previous CenterPoint stays.
                if (_2xMath.Project(ref pos, ref modelview, ref projection, ref viewport, out screen))
                {
                    m_CenterPoint = new System.Drawing.Point((int)screen.X, (int)screen.Y);
                }
            }
        }

        public void LoadTexture()
        {
            ManipulatorMove.LoadTexture(ResourceImage.MovePut, ResourceImage.MoveDrop);
            ManipulatorRotFree.LoadTexture(ResourceImage.RotateReset);
        }

        /// <summary>
        /// mouse（GL の窓座標、Y は下から）の下にあるハンドルを選択モードで調べ、HotIndex・Operation・SubIndex に入れる。
        /// ハンドルの上なら true。ホットの出入りで HotMouseEnter / HotMouseLeave、変化で HotChanged を通知する。
        /// </summary>
        public bool HotSelection(_2xCamera camera, System.Drawing.Point mouse, bool multi, bool shift)
        {
            ManipulatorBase current = Current;
            // For a mode without a manipulator, or when the handles are hidden, any hover is
            // cleared and no handle is reported.
            if (current == null || !Visible)
            {
                ClearHot();
                return false;
            }

            int[] viewport = new int[4];
            GL.GetInteger(GetPName.Viewport, viewport);
            // GL requires the selection buffer to be set before the switch to select mode.
            GL.SelectBuffer(SelectionBuffSize, m_SelectionBuff);
            GL.RenderMode(RenderingMode.Select);
            GL.InitNames();

            GL.MatrixMode(MatrixMode.Projection);
            GL.PushMatrix();
            GL.LoadIdentity();
            // マウス位置の 5×5 ピクセルに絞る
            GL.Translate((viewport[2] - 2 * (mouse.X - viewport[0])) / 5.0, (viewport[3] - 2 * (mouse.Y - viewport[1])) / 5.0, 0.0);
            GL.Scale(viewport[2] / 5.0, viewport[3] / 5.0, 1.0);
            // Runs with the projection stack current and after the pick transform, so the camera
            // projection stays inside the pick region.
            camera.ViewSet((float)viewport[2] / (float)viewport[3]);

            GL.MatrixMode(MatrixMode.Modelview);
            GL.PushMatrix();
            // The modelview starts from the camera look-at alone, so handles are picked in the
            // same view that Draw uses.
            GL.LoadIdentity();
            Matrix4 lookat = camera.LookAt();
            GL.MultMatrix(ref lookat);

            // Reuses the location kept from the last Prepare, so the picked handles sit where they
            // were last drawn.
            Prepare(m_Location, multi);
            DrawCurrent(ModelDrawOperation.eOperationSelect, camera, multi, shift);

            // Both stacks are popped before leaving select mode, which restores the caller's
            // matrices. RenderMode then returns the number of hit records, and the matrix mode is
            // left as Modelview.
            GL.PopMatrix();
            GL.MatrixMode(MatrixMode.Projection);
            GL.PopMatrix();
            int hits = GL.RenderMode(RenderingMode.Render);
            GL.MatrixMode(MatrixMode.Modelview);

            int sub;
            int hot = PickHit(current, m_SelectionBuff, hits, out sub);
            return SetHot(current, hot, sub);
        }

        /// <summary>
        /// 選択バッファ（名前の数、最小深度、最大深度、名前…）から採るハンドルを決める。
        /// JudgeHit を持つマニピュレータはその優先順位で、ほかは最も手前のものを採る。ないときは 0。
        /// </summary>
        internal static int PickHit(ManipulatorBase current, int[] buff, int hits, out int sub)
        {
            int hot = 0;
            double nearest = double.MaxValue;
            sub = 0;
            // Called before the loop, so the current manipulator's JudgeHit works only with this
            // pass's hits.
            current.ResetHit();
            int ptr = 0;
            // The ptr+3 check stops reads past the buffer. A negative hits count, which GL returns
            // when the buffer overflows, skips the loop and yields 0.
            for (int i = 0; i < hits && ptr + 3 < buff.Length; i++)
            {
                int n = buff[ptr];
                // Records with no names are skipped, but ptr still steps over their three header
                // ints.
                if (n > 0)
                {
                    int name = buff[ptr + 3];
                    // Minimum depth of the record, read as unsigned and scaled to 0..1.
                    double depth = (uint)buff[ptr + 1] / (double)uint.MaxValue;
                    bool taken;
                    // For move, free rotate and cut, a hit is taken when JudgeHit returns that
                    // same name, so a later record can replace an earlier one under their own
                    // rule. For any other manipulator, a hit wins when it is nearer than every
                    // earlier record.
                    if (current is ManipulatorMove)
                        taken = ((ManipulatorMove)current).JudgeHit(name) == name;
                    else if (current is ManipulatorRotFree)
                        taken = ((ManipulatorRotFree)current).JudgeHit(name) == name;
                    else if (current is ManipulatorCut)
                        taken = ((ManipulatorCut)current).JudgeHit(name) == name;
                    else
                        taken = depth < nearest;

                    if (taken)
                    {
                        hot = name;
                        // 2 番目の名前は目盛りの輪などの副番号
                        sub = (n >= 2) ? buff[ptr + 4] : 0;
                    }
                    // nearest is updated for every named record, including those judged by
                    // JudgeHit, so the depth comparison covers all records.
                    if (depth < nearest)
                    {
                        nearest = depth;
                    }
                }
                // Each record is three header ints plus n names. Example: a buffer starting {2,
                // d1, d2, 5, 1, …} gives name 5, sub 1, and moves ptr to 5.
                ptr += 3 + n;
            }
            return hot;
        }

        /// <summary>
        /// ホットのハンドルを hot（0 はなし）にする。ハンドルの上なら true。
        /// </summary>
        internal bool SetHot(ManipulatorBase current, int hot, int sub)
        {
            // Read before the change, so HotChanged fires only when the index actually differs.
            int before = current.HotIndex;
            bool wasHot = m_IsHot;

            // Manipulators use -1 for "no hot handle", while Operation uses 0.
            current.HotIndex = (hot > 0) ? hot : -1;
            // Sets Operation to 0 when nothing is hot, and copies the value to every manipulator's
            // Index.
            Operation = hot;
            SubIndex = sub;
            m_IsHot = hot > 0;
            if (m_IsHot)
            {
                // Updated only for a real handle, so LastHotIndex survives leaving the handles.
                m_LastHotIndex = hot;
            }

            if (before != current.HotIndex)
            {
                HotChanged?.Invoke(this, EventArgs.Empty);
            }
            // Enter and leave fire only on a change between hot and not hot; moving from one
            // handle to another raises only HotChanged.
            if (m_IsHot && !wasHot)
            {
                HotMouseEnter?.Invoke(this, EventArgs.Empty);
            }
            else if (!m_IsHot && wasHot)
            {
                HotMouseLeave?.Invoke(this, EventArgs.Empty);
            }
            return m_IsHot;
        }
    }
}
