/*
 * Holds the state of one button in the stump menu: its type, texture and size, enabled and visible
 * flags, display texts and the diffuse colours for its normal, selected, disabled and framed
 * states. The constructor gives a visible, enabled 40×40 close button with no texture yet.
 */
using System;
using System.Drawing;



namespace caDiy3D
{
    #region _2xStumpItem
    ///////////////////////////////////////////////////////////////////////
    // 切り株メニュー用オブジェクト
    ///////////////////////////////////////////////////////////////////////
    public class _2xStumpItem
    {
        public StumpItemType_Object ItemType; // ボタン種別
        public Bitmap TextureImage; // テクスチャ
        public Int32 TextureID; // テクスチャID
        public Int32 TextureWidth; // 幅
        public Int32 TextureHeight; // 高さ
        /// <summary>
        /// Button number; it starts at zero.
        /// </summary>
        public Int32 ItemNo;

        public bool IsEnabled;

        public bool IsVisibed;

        public string Message; // 表示メッセージ

        public string CommandDescription; // コマンド説明



        /// <summary>
        /// The normal and selected arrays start out empty, so any code that reads them must allow a
        /// length of zero.
        /// </summary>
        public float[] DiffuseNormal; // 通常時の反射光
        public float[] DiffuseSelect; // 選択時の反射光
        public float[] DiffuseDisable; // 押下不能時の反射光

        public float[] DiffuseFrame; // フレーム表示時の反射光

        /// <summary>
        /// Backing field for ToolTip; the property only reads and writes it.
        /// </summary>
        private string m_ToolTip;
        public string ToolTip // ツールチップ
        {
            get { return m_ToolTip; }
            set { m_ToolTip = value; }
        }

        ///////////////////////////////////////////////////////////////////////
        //  コンストラクタ
        ///////////////////////////////////////////////////////////////////////
        public _2xStumpItem()
        {
            ItemType = StumpItemType_Object.Close; // Xボタン
            // -1 means no texture has been assigned; a real ID must be set after the image is
            // loaded.
            TextureID = -1; // テクスチャIDは未テクスチャ
            TextureWidth = 40; // 幅40
            TextureHeight = 40; // 高さ40
            ItemNo = 0; // ボタンNo
            IsEnabled = true; // 押下可能
            IsVisibed = true; // 表示
            ToolTip = ""; // ツールチップを消去
            Message = ""; // メッセージパネルも消去
            CommandDescription = ""; // コマンド説明を消去
            DiffuseNormal = new float[0]; // 通常は反射なし
            DiffuseSelect = new float[0]; // 選択時は 反射なし
            // The disabled and frame colours hold four components each, unlike the empty normal
            // and selected arrays.
            DiffuseDisable = new float[] { 0.5f, 0.5f, 0.5f, 0.5f }; // 押下不能は半反射灰色
            DiffuseFrame = new float[] { 0.6f, 0.6f, 0.6f, 0.8f }; // そのほかも
        }

    } // _2xStumpItem
    #endregion

}
