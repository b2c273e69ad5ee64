using System.Collections.Generic;
using OpenTK;

namespace caDiy3D
{
    /// <summary>
    /// 複数選択（グループ）に対応するマニピュレータの基底。ハンドルの向き、複数選択の外形、ボタンのアニメーションを持つ。
    /// </summary>
    class ManipulatorMulti : ManipulatorBase
    {
        protected Quaternion m_QuatManipulator;     // ハンドルの向き（ワールド座標なら無回転）
        protected bool m_ModelMulti;                // 複数選択中
        protected List<Vector3> m_ModelAABB;        // 複数選択・ポリゴンの外形 8 頂点（ハンドル位置からの相対）
        protected float m_ButtonAnimationIndex;     // 0 ならアニメーションなし
        protected float m_ButtonAnimationLastIndex;

        public ManipulatorMulti()
        {
            // Identity rotation, so the handles start world-aligned.
            m_QuatManipulator = new Quaternion(0, 0, 0, 1);
            m_ModelAABB = new List<Vector3>();
        }

        public ModelType ModelType
        {
            get { return m_ModelType; }
            set { m_ModelType = value; }
        }
        public Quaternion ManipulatorQuate
        {
            get { return m_QuatManipulator; }
            set { m_QuatManipulator = value; }
        }
        public bool ModelMulti
        {
            get { return m_ModelMulti; }
            set { m_ModelMulti = value; }
        }
        public int ButtonAnimationIndex
        {
            // The step is stored as float but read back truncated.
            get { return (int)m_ButtonAnimationIndex; }
            set { m_ButtonAnimationIndex = value; }
        }
        public int ButtonAnimationLastIndex
        {
            get { return (int)m_ButtonAnimationLastIndex; }
            set { m_ButtonAnimationLastIndex = value; }
        }

        /// <summary>
        /// 外形の 8 頂点を差し替える。複数選択とポリゴンだけが使い、8 個でないときは ModelSize の箱を描く。
        /// </summary>
        public void SetModelAABB(List<Vector3> vertices)
        {
            // Copied so later changes to the caller's list don't alter the frame; null becomes
            // empty, which falls back to the ModelSize box.
            m_ModelAABB = (vertices != null) ? new List<Vector3>(vertices) : new List<Vector3>();
        }

        /// <summary>
        /// 位置切替キューブ（上・中・下）は、モデルの Z 方向の半分がハンドルの矢印（0.4 × m_Size）より
        /// 画面上で長いときだけ描く。短いとキューブがハンドルに重なって選べない。
        /// </summary>
        public bool IsDrawMovePositionCube(_2xCamera camera)
        {
            Vector3 size = m_Size;
            // SetCameraFixedSize overwrites m_Size, so it is saved and restored and the caller's
            // drawing scale stays as it was; a first call here also fixes the base size.
            SetCameraFixedSize(m_Location, camera);
            bool ret = m_ModelSize.Z / 2.0f > 0.4f * m_Size.Z;
            m_Size = size;
            return ret;
        }

        public override void DrawModelShape()
        {
            // A list that isn't exactly 8 points, a hidden frame, or a single model that isn't a
            // polygon uses the ModelSize box; the base method returns early when hidden.
            if (m_ModelAABB.Count != 8 || !m_IsVisibled_AABB || (!m_ModelMulti && m_ModelType != ModelType.eModelTypePolygon))
            {
                base.DrawModelShape();
                return;
            }
            // 呼び出し側の並び（+Z 面の 4 点 → -Z 面の 4 点）を、ビット並びに置き換える
            int[] order = { 7, 6, 4, 5, 3, 2, 0, 1 };
            Vector3[] v = new Vector3[8];
            for (int i = 0; i < 8; i++)
            {
                v[i] = m_ModelAABB[order[i]];
            }
            DrawShapeEdge(v);
        }
    }
}
