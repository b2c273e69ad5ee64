/*
 * Converts a WPF Color to an HSVColor by scaling each 8-bit channel to 0..1 and taking hue,
 * saturation and value from the largest and smallest channel.
 */
using System.Linq;
using System.Windows.Media;

namespace caDiy3D
{
    /// <summary>
    /// HSV色系をWindows.Mediaで扱えるように拡張するクラス
    /// </summary>
    public static class ColorExtension
    {
        /// <summary>
        /// Windows.MediaのColor構造体をHSVColorに変換(拡張メソッド)
        /// </summary>
        /// <param name="c">Color構造体</param>
        /// <returns></returns>
        public static HSVColor ToHSV(this Color c)
        {
            // ColorをHSVに変換
            float r = c.R / 255f;
            float g = c.G / 255f;
            float b = c.B / 255f;
            float[] rgbs = { r, g, b };
            float max = rgbs.Max();
            float min = rgbs.Min();

            // Hue is in degrees; grey (max equals min) gets 0, pure red (1,0,0) gives (0+360)%360
            // = 0 and pure blue (0,0,1) gives 0+240 = 240.
            float h;
            if (max == min){ h = 0; }
            else if (max == r){ h = (60 * (g - b) / (max - min) + 360) % 360;}
            else if (max == g){ h = 60 * (b - r) / (max - min) + 120;}
            else{ h = 60 * (r - g) / (max - min) + 240;}

            float s;
            // Black has max 0, so saturation is set to 0 instead of dividing by zero.
            if (max == 0){ s = 0;}
            else//max!=0
            { s = (max - min) / max; }
            
            float v = max;
            return new HSVColor { H = h, S = s, V = v };
        }
    }
}
