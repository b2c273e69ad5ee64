using System;
using OpenTK.Graphics;

namespace caDiy3D
{
    /// <summary>
    /// Event data for distance measurement display settings. ShowDisplayLines governs both lines
    /// and text; the remaining fields describe appearance. DistanceLinesWidth is an unchecked
    /// float, so zero or negative widths pass through unchanged.
    /// </summary>
    public class EventArgsDistanceMeasureSettings : EventArgs
    {
        /// <summary>
        /// 線と文字の描画のフラグ
        /// </summary>
        public bool ShowDisplayLines;

        /// <summary>
        /// テキストのサイズ
        /// </summary>
        public TextSize DistanceLinesTextSize;

        /// <summary>
        /// テキストのフォントスタイル
        /// </summary>
        public System.Drawing.FontStyle DistanceLinesTextFontStyle;

        /// <summary>
        /// テキストのフォント
        /// </summary>
        public string DistanceLinesTextFontFamily;

        /// <summary>
        /// 線の色
        /// </summary>
        public Color4 DistanceLinesColor;

        /// <summary>
        /// 線の幅
        /// </summary>
        public float DistanceLinesWidth;

        /// <summary>
        /// billboard
        /// </summary>
        public bool DistanceLinesTextBillboard;
    }
}
