/*
 * Keeps one block of text display lists for a label and deletes it on request, so the next draw
 * has to rebuild it. The text helper gets its device context through SetHDC.
 */
using System;
using OpenTK.Graphics.OpenGL;

namespace caDiy3D
{
    /// <summary>
    /// 部品名ラベル。文字の表示リストはモデルごとに持ち、文字が変わったら ResetText で作り直させる。
    /// </summary>
    public class _2xMarker
    {
        private _2xText m_TextMng;
        private uint m_ListText;
        private int m_ListCount;

        public _2xMarker()
        {
            m_TextMng = new _2xText();
            m_ListText = 0;
            m_ListCount = 0;
        }

        public void SetHDC(IntPtr hdc)
        {
            m_TextMng.hDC = hdc;
        }

        // 表示リストを捨て、次の描画で作り直させる
        public void ResetText()
        {
            FinalizeGL();
        }

        public void FinalizeGL()
        {
            // 0 means no block is held. Both fields are reset after deletion, so a second call
            // does nothing.
            if (m_ListText != 0)
            {
                GL.DeleteLists(m_ListText, m_ListCount);
                m_ListText = 0;
                m_ListCount = 0;
            }
        }
    }
}
