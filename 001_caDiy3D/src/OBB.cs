/*
 * Describes an oriented box by its centre, three axis vectors and half edge lengths. Set fills it
 * from a position, a rotation and full edge sizes, optionally padded by MyDefine_OBB.OFFSET_SIZE,
 * and lenX, lenY and lenZ read the halves back.
 */
using OpenTK;

namespace caDiy3D
{
    public class OBB
    {
        ///	中心
        public Vector3 Position;

        private Vector3 m_X;
        private Vector3 m_Y;
        private Vector3 m_Z;
        /// <summary>
        /// Half of each edge length, filled only by Set; the default constructor leaves it zero.
        /// </summary>
        private Vector3 m_Size;

        ///	幅X ※ローカル軸値は保持（ワールド空間ではない）
        public Vector3 X
        {
            get
            {
                return m_X;
            }
            set
            {
                m_X = value;
            }
        }

        ///	高さY ※ローカル軸値は保持（ワールド空間ではない）
        public Vector3 Y
        {
            get
            {
                return m_Y;
            }
            set
            {
                m_Y = value;
            }
        }

        ///	奥行Z ※ローカル軸値は保持（ワールド空間ではない）
        public Vector3 Z
        {
            get
            {
                return m_Z;
            }
            set
            {
                m_Z = value;
            }
        }

        /// 各辺の長さの半分
        public float lenX
        {
            get
            {
                return m_Size.X;
            }
        }
        public float lenY
        {
            get
            {
                return m_Size.Y;
            }
        }
        public float lenZ
        {
            get
            {
                return m_Size.Z;
            }
        }

        /// <summary>
        /// @date 2017/11/1
        /// OBB クラスの初期設定変数
        /// </summary>
        public OBB()
        {
            // A new box sits at the origin with the world axes and zero size.
            Position = new Vector3();
            m_X = new Vector3(1.0f, 0.0f, 0.0f);
            m_Y = new Vector3(0.0f, 1.0f, 0.0f);
            m_Z = new Vector3(0.0f, 0.0f, 1.0f);
            m_Size = new Vector3();
        }

        public OBB(OBB obb)
        {
            // All members are structs, so the copy shares nothing with obb.
            Position = obb.Position;
            m_X = obb.m_X;
            m_Y = obb.m_Y;
            m_Z = obb.m_Z;
            m_Size = obb.m_Size;
        }

        public void Set(Vector3 pos, Quaternion q, Vector3 size, bool snap_offset = false)
        {

            float offset_size = 0;
            // 複数で選択移動しているオブジェクトか
            if (snap_offset)
            {
                offset_size = MyDefine_OBB.OFFSET_SIZE;
            }

            Position = pos;
            // Padding is added before halving; for a 1.0 edge with snap_offset true the half
            // length is (1.0 + 0.2) / 2 = 0.6.
            m_Size.X = (size.X + offset_size) / 2.0f;
            m_Size.Y = (size.Y + offset_size) / 2.0f;
            m_Size.Z = (size.Z + offset_size) / 2.0f;

            Matrix4 m = new Matrix4();
            m = Matrix4.CreateFromQuaternion(q);

            // Rotating the world unit vectors by the quaternion's matrix gives the box axes; the
            // matrix carries no translation, so pos does not enter them.
            m_X = Vector3.TransformPosition(new Vector3(1.0f, 0.0f, 0.0f), m);
            m_Y = Vector3.TransformPosition(new Vector3(0.0f, 1.0f, 0.0f), m);
            m_Z = Vector3.TransformPosition(new Vector3(0.0f, 0.0f, 1.0f), m);
         
        }

    }
}
