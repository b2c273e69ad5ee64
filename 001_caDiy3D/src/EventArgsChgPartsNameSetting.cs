using System;
using OpenTK.Graphics;

namespace caDiy3D
{
    /// <summary>
    /// Event data for a change in part label appearance. TextFontFamily is a plain string and
    /// TextSize is not validated here, so consumers must handle null or unknown family names.
    /// </summary>
    public class EventArgsChgPartsNameSetting : EventArgs
    {
        /// <summary>
        /// テキストのサイズ
        /// </summary>
        public TextSize TextSize;

        /// <summary>
        /// テキストのフォント
        /// </summary>
        public string TextFontFamily;

        /// <summary>
        /// テキストの色
        /// </summary>
        public Color4 TextColor;

        /// <summary>
        /// Font style（テキストのフォントスタイル）
        /// </summary>
        public System.Drawing.FontStyle TextFontStyle;
    }
}
