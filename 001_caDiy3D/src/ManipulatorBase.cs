using System;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;

namespace caDiy3D
{
    /// <summary>
    /// マニピュレータ共通の状態（位置、モデルのサイズと回転、ホット番号、テクスチャ、描画部品）。
    /// ハンドル番号は 1 から始まり、-1 はどれもホットでないことを表す。
    /// </summary>
    class ManipulatorBase
    {
        protected Vector3 m_Location;       // ハンドルの位置（ワールド）
        protected Vector3 m_Size;           // ハンドルの描画スケール（SetCameraFixedSize で更新）
        protected Vector3 m_ModelSize;      // 対象モデルのサイズ
        protected Quaternion m_QuatModel;   // 対象モデルの回転
        protected ModelType m_ModelType;
        protected int m_HotIndex;           // マウスが乗っているハンドル
        protected int m_Index;              // 操作中のハンドル
        protected int m_PriHitIndex;        // JudgeHit が選んだハンドル
        protected Vector3[] m_DrawLocation; // Draw が記録したハンドル位置（ワールド）
        protected int[] m_TextureID;
        protected bool m_IsVisibled_AABB;   // モデルの外形枠を描くか
        protected _2xPrimitive m_Primitive;
        protected float m_Ambient;
        protected float m_Specular;

        private Vector3 m_BaseSize;         // 画面上の大きさの基準（最初の m_Size）
        private bool m_BaseSizeSet;

        public Vector3 Location
        {
            get { return m_Location; }
            set { m_Location = value; }
        }
        public Vector3 ModelSize
        {
            get { return m_ModelSize; }
            set { m_ModelSize = value; }
        }
        public Quaternion ModelQuate
        {
            get { return m_QuatModel; }
            set { m_QuatModel = value; }
        }
        public int HotIndex
        {
            get { return m_HotIndex; }
            set { m_HotIndex = value; }
        }
        public int Index
        {
            get { return m_Index; }
            set { m_Index = value; }
        }
        public bool IsVisibled_AABB
        {
            get { return m_IsVisibled_AABB; }
            set { m_IsVisibled_AABB = value; }
        }

        /// <summary>
        /// 選択前に呼ぶ。JudgeHit は最初の候補を必ず採る。
        /// </summary>
        public void ResetHit()
        {
            m_PriHitIndex = -1;
        }

        /// <summary>
        /// Draw が記録したハンドル index（1 始まり）の位置。0 以下はハンドルの位置、記録枠を超える番号は
        /// 最後の枠（サイズ変更の分度器の角度ハンドル、角丸の角マーカー）を返す。
        /// </summary>
        public Vector3 GetDrawLocation(int index)
        {
            if (m_DrawLocation == null || m_DrawLocation.Length == 0 || index < 1)
            {
                return m_Location;
            }
            // With four recorded positions, index 6 returns the fourth.
            return m_DrawLocation[Math.Min(index, m_DrawLocation.Length) - 1];
        }

        /// <summary>
        /// pos に描くハンドルが画面上で同じ大きさになるよう m_Size を決める。
        /// 透視図では視点からの距離 × tan(画角/2)、正投影図では ViewSet と同じ半高さ dist / 5.5 に比例する。
        /// 既定カメラ（距離 5、画角 20°）で基準サイズの約 0.88 倍。
        /// </summary>
        public void SetCameraFixedSize(Vector3 pos, _2xCamera camera)
        {
            // The first call fixes the base, so later calls scale from it instead of compounding;
            // change m_Size only before that first call.
            if (!m_BaseSizeSet)
            {
                m_BaseSize = m_Size;
                m_BaseSizeSet = true;
            }
            m_Size = m_BaseSize * CameraFixedRate(pos, camera);
        }

        protected static float CameraFixedRate(Vector3 pos, _2xCamera camera)
        {
            // Print-frame mode uses the distance-based rate even in perspective view.
            if (camera.viewMode == ViewMode.eViewPerspective && !camera.RealPrintFrameMode)
            {
                Vector3 v = pos - (Vector3)camera.vPosition;
                // fov is in degrees; a handle 10 units from the eye with fov 20 gets 10 × tan 10°
                // ≈ 1.76.
                return (float)(v.Length * Math.Tan(camera.fov / 2.0 * Math.PI / 180.0));
            }
            // 10 - 90/20 is 5.5, so dist 11 gives a rate of 2.
            return (float)(camera.dist / (10.0 - 90.0 / 20.0));
        }

        /// <summary>
        /// 対象モデルの外形（m_ModelSize の直方体）を m_Location・m_QuatModel で線描きする。
        /// </summary>
        public virtual void DrawModelShape()
        {
            if (!m_IsVisibled_AABB)
            {
                return;
            }
            Vector3 h = m_ModelSize / 2.0f;
            Vector3[] v = new Vector3[8];
            for (int i = 0; i < 8; i++)
            {
                // Bits 0, 1 and 2 of i pick the positive X, Y and Z side: i = 0 is (-,-,-), i = 5
                // is (+,-,+).
                v[i] = new Vector3((i & 1) == 0 ? -h.X : h.X, (i & 2) == 0 ? -h.Y : h.Y, (i & 4) == 0 ? -h.Z : h.Z);
            }
            DrawShapeEdge(v);
        }

        /// <summary>
        /// 8 頂点（ビット 0:X、1:Y、2:Z が正側）の箱の 12 辺をモデル座標で描く。
        /// </summary>
        protected void DrawShapeEdge(Vector3[] v)
        {
            GL.PushMatrix();
            GL.Translate(m_Location.X, m_Location.Y, m_Location.Z);
            Matrix4 mat = Matrix4.CreateFromQuaternion(m_QuatModel);
            GL.MultMatrix(ref mat);

            // Lighting is off so the lines keep their flat color; it is switched back on
            // afterwards whatever its earlier state was.
            GL.Disable(EnableCap.Lighting);
            GL.LineWidth(1.0f);
            GL.Color4(new Color4(0.3f, 0.5f, 1.0f, 0.8f));
            GL.Begin(PrimitiveType.Lines);
            for (int i = 0; i < 8; i++)
            {
                // Each corner with a bit clear is joined to the corner with that bit set, so every
                // edge is drawn once: 8 corners × 3 axes / 2 = 12 lines.
                for (int bit = 1; bit < 8; bit <<= 1)
                {
                    if ((i & bit) == 0)
                    {
                        GL.Vertex3(v[i]);
                        GL.Vertex3(v[i | bit]);
                    }
                }
            }
            GL.End();
            GL.Enable(EnableCap.Lighting);
            GL.PopMatrix();
        }

        /// <summary>
        /// images[k] を m_TextureID[k] のテクスチャにする。GL コンテキストが必要。
        /// </summary>
        public void LoadTexture(params System.Drawing.Bitmap[] images)
        {
            // Extra images, or slots beyond the images given, are left untouched.
            for (int k = 0; k < images.Length && k < m_TextureID.Length; k++)
            {
                m_TextureID[k] = GL.GenTexture();
                GL.BindTexture(TextureTarget.Texture2D, m_TextureID[k]);
                // The 32bpp ARGB copy gives a fixed layout whose bytes lie in B, G, R, A order,
                // matching Bgra below; the caller's bitmap is never locked.
                using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(images[k]))
                {
                    System.Drawing.Imaging.BitmapData data = bmp.LockBits(new System.Drawing.Rectangle(0, 0, bmp.Width, bmp.Height),
                        System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                    GL.TexImage2D(TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba, data.Width, data.Height, 0,
                        OpenTK.Graphics.OpenGL.PixelFormat.Bgra, PixelType.UnsignedByte, data.Scan0);
                    bmp.UnlockBits(data);
                }
                // Only level 0 is uploaded, so the min filter must not use mipmaps or OpenGL
                // treats the texture as incomplete.
                GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)TextureMagFilter.Linear);
                GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMinFilter.Linear);
            }
        }
    }
}
