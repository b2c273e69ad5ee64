/*
 * Builds four outlined-text lists for one guidance string taken from the resources: regular and
 * bold-underlined variants at 12 points for comment text and at 60 points for picture text. A
 * _2xText helper does the work. SetHDC stores a device context on that helper. SetTextMng then
 * reloads the string and calls TextOutline once per font. Each call returns its list handle
 * through an out parameter and writes back the measured size.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace caDiy3D
{
    public class _2xHyperLink
    {
        /// <summary>
        /// Created once in the constructor and reused for all four TextOutline calls.
        /// </summary>
        _2xText m_TextMng;
        /// <summary>
        /// The four list handles stay 0 until SetTextMng assigns them. The Hot variants come from
        /// the bold, underlined fonts.
        /// </summary>
        uint m_CommentListText;
        uint m_PictureListText;
        uint m_CommentHotListText;
        uint m_PictureHotListText;
        string m_GuidanceText;
        int m_TextLength;
        /// <summary>
        /// Written back by ref from TextOutline. The regular and hot calls share it, so the
        /// bold-underlined measurement is the one that remains.
        /// </summary>
        PointF m_CommentTextSize;
        PointF m_PictureTextSize;
        /// <summary>
        /// Passed by ref to every call, so it holds whatever the last call left.
        /// </summary>
        List<PointF> m_TextOffsets;

        #region プロパティ処理

        public int TextLength
        {
            get { return m_TextLength; }
        }

        public PointF CommentTextSize
        {
            get { return m_CommentTextSize; }
            set { m_CommentTextSize = value; }
        }

        public PointF PictureTextSize
        {
            get { return m_PictureTextSize; }
            set { m_PictureTextSize = value; }
        }

        public uint CommentListText
        {
            get { return m_CommentListText; }
            set { m_CommentListText = value; }
        }

        public uint CommentHotListText
        {
            get { return m_CommentHotListText; }
            set { m_CommentHotListText = value; }
        }

        public uint PictureListText
        {
            get { return m_PictureListText; }
            set { m_PictureListText = value; }
        }

        public uint PictureHotListText
        {
            get { return m_PictureHotListText; }
            set { m_PictureHotListText = value; }
        }
        #endregion

        public _2xHyperLink()
        {
            m_TextMng = new _2xText();
            m_CommentListText = 0;
            m_CommentHotListText = 0;
            m_PictureListText = 0;
            m_PictureHotListText = 0;
            m_CommentTextSize = new PointF();
            m_PictureTextSize = new PointF();
            m_TextOffsets = new List<PointF>();
            // Read here as well so TextLength is valid before SetTextMng runs.
            m_GuidanceText = Properties.Resources.OpenLink;
            m_TextLength = m_GuidanceText.Length;
        }

        public void SetHDC(IntPtr hdc)
        {
            if(m_TextMng != null)
            {
                m_TextMng.hDC = hdc;
            }
        }

        public void SetTextMng()
        {
            // Reloaded so the lists and TextLength match the resource value at call time.
            m_GuidanceText = Properties.Resources.OpenLink;
            m_TextLength = m_GuidanceText.Length;
            // Each font is disposed right after its call, so TextOutline must finish using it
            // within that call.
            using (Font font0 = new Font("Meiryo UI", 12.0f,
                FontStyle.Regular))
            {
                m_TextMng.TextOutline(m_GuidanceText, font0, ref m_CommentTextSize, ref m_TextOffsets, out m_CommentListText);
            }
            using (Font font1 = new Font("Meiryo UI", 12.0f,
                FontStyle.Bold | FontStyle.Underline))
            {
                m_TextMng.TextOutline(m_GuidanceText, font1, ref m_CommentTextSize, ref m_TextOffsets, out m_CommentHotListText);
            }
            using (Font font2 = new Font("Meiryo UI", 60.0f,
                FontStyle.Regular))
            {
                m_TextMng.TextOutline(m_GuidanceText, font2, ref m_PictureTextSize, ref m_TextOffsets, out m_PictureListText);
            }
            using (Font font3 = new Font("Meiryo UI", 60.0f,
                FontStyle.Bold | FontStyle.Underline))
            {
                m_TextMng.TextOutline(m_GuidanceText, font3, ref m_PictureTextSize, ref m_TextOffsets, out m_PictureHotListText);
            }
        }
    }
}
