/*
 * Tracks two WPF colors and opens a picker dialog for them, and maps an RGB triple to a 1-based
 * position in a fixed 255-row RGB table by comparing colors in HSL space. _2xHslColor is the HSL
 * value type both directions of conversion go through. GetDxfColorIndex converts the input and
 * every table row with _2xHslColor.FromRgb, then filters by hue and ranks by saturation plus
 * lightness. The gallery instance keeps state in its two color fields, and SelectedColor also
 * repaints SelectedColorRect whenever it is set.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Shapes;

namespace caDiy3D
{
    /// <summary>
    /// 색상에 대한 관리하는 클래스
    /// </summary>
    public class _2xColorGallary
    {
        /// <summary>
        /// Written both by the ObjectColor setter and directly by ShowColorDialog when the user
        /// confirms a pick.
        /// </summary>
        private System.Windows.Media.Color m_ObjectColor;
        private System.Windows.Media.Color m_SelectedColor;
        /// <summary>
        /// Optional swatch that SelectedColor repaints. It stays null until a caller assigns it,
        /// and assigning it later does not repaint it.
        /// </summary>
        public Rectangle SelectedColorRect { get; set; }
        public System.Windows.Media.Color ObjectColor
        {
            get
            {
                return m_ObjectColor;
            }
            set
            {
                m_ObjectColor = value;
            }
        }
        public System.Windows.Media.Color SelectedColor
        {
            get
            {
                return m_SelectedColor;
            }
            set
            {
                // The field is stored first so the brush below is built from the new value. A null
                // SelectedColorRect is skipped, so setting the color before a swatch is attached
                // only changes the field.
                m_SelectedColor = value;
                if (SelectedColorRect != null)
                    SelectedColorRect.Fill = new SolidColorBrush(m_SelectedColor);
            }
        }

        byte[,] Color1Array = new byte[10, 3] { { 255, 255, 255 }, { 0, 0, 0 }, { 231, 230, 230 }, { 68, 84, 106 }, { 91, 155, 213 },
                                                { 237, 125, 49 }, { 165, 165, 165 }, { 255, 192, 0 }, { 68, 114, 196 }, { 112, 173, 71 } };
        byte[,] Color2Array = new byte[50, 3] { { 242, 242, 242 }, { 128, 128, 128 }, { 208, 206, 206 }, { 214, 220, 228 }, { 221, 235, 247 },
                                                { 252, 228, 214 }, { 237, 237, 237 }, { 255, 242, 204 }, { 217, 225, 242 }, { 226, 239, 218 },
                                                { 217, 217, 217 }, { 89, 89, 89 }, { 174, 170, 170 }, { 172, 185, 202 }, { 189, 215, 238 }, { 248, 203, 173 },
                                                { 219, 219, 219 }, { 255, 230, 153 }, { 180, 198, 231 }, { 198, 224, 180 }, { 191, 191, 191 }, { 64, 64, 64 },
                                                { 117, 113, 113 }, { 132, 151, 176 }, { 155, 194, 230 }, { 244, 176, 132 }, { 201, 201, 201 }, { 255, 217, 102 },
                                                { 142, 169, 219 }, { 169, 208, 142 }, { 166, 166, 166 }, { 38, 38, 38 }, { 58, 56, 56 }, { 51, 63, 79 },
                                                { 47, 117, 181 }, { 198, 89, 17 }, { 123, 123, 123 }, { 191, 143, 0 }, { 48, 84, 150 }, { 84, 130, 53 },
                                                { 128, 128, 128 }, { 13, 13, 13 }, { 22, 22, 22 }, { 34, 43, 53 }, { 31, 78, 120 }, { 131, 60, 12 }, 
                                                { 82, 82, 82 }, { 128, 96, 0 }, { 32, 55, 100 }, { 55, 86, 35 } };
        byte[,] Color3Array = new byte[10, 3] { { 192, 0, 0 }, { 255, 0, 0 }, { 255, 192, 0 }, { 255, 255, 0 }, { 146, 208, 80 },
                                                { 0, 176, 80 }, { 0, 176, 240 }, { 0, 112, 192 }, { 0, 32, 96 }, { 112, 48, 160 } };
        public _2xColorGallary()
        {
            // Starting with no swatch makes the SelectedColor setter skip painting until a caller
            // provides one.
            SelectedColorRect = null;
        }

        /// <summary>
        /// 색상 팔레트 생성
        /// </summary>
        public void InitializeColorGarally()
        {
        }

        /// <summary>
        /// 선택한 색상으로 변경시
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        public bool ShowColorDialog(object sender, RoutedEventArgs e)
        {
            // Stays false unless the dialog reports an explicit true, so both a cancelled dialog
            // and a null result leave ObjectColor unchanged.
            bool bValidColorSelect = false;
            ColorPickerWindow colorDialog_2 = new ColorPickerWindow();
            // The dialog opens showing the selected color, but a confirmed choice goes into the
            // object color. SelectedColor and its swatch are left as they were.
            colorDialog_2.SelectColor = m_SelectedColor;
            if (colorDialog_2.ShowDialog() == true)
            {
                m_ObjectColor = colorDialog_2.SelectColor;
                bValidColorSelect = true;
            }
            return bValidColorSelect;
        }

        /// <summary>
        /// Returns the 1-based position in ColorDxfArray of the closest entry, from 1 to 255.
        /// First, entries within 7.5 degrees of hue are kept. Among those, the one with the
        /// smallest summed saturation and lightness difference wins.
        /// </summary>
        public static byte GetDxfColorIndex(byte r, byte g, byte b)
        {
            // Stays 0 when no row passes the hue filter, so the method then returns 1, the first
            // row.
            byte select_color = 0;
            float minimum;
            float color_difference;
            var similar_color = new List<byte>();

            // FromRgb reads only R, G and B, so the zero alpha given here has no effect on the
            // result.
            _2xHslColor hsl_input = _2xHslColor.FromRgb(System.Drawing.Color.FromArgb(0, r, g, b));

            // Each table row is converted once into this parallel array of hue, saturation and
            // lightness, so both passes below read the same converted values.
            float[,] dxf_hsl = new float[ColorDxfArray.GetLength(0), ColorDxfArray.GetLength(1)];
            for (int i = 0; i < ColorDxfArray.GetLength(0); i++)
            {
                _2xHslColor dxf_color = _2xHslColor.FromRgb(System.Drawing.Color.FromArgb(0, ColorDxfArray[i, 0], ColorDxfArray[i, 1], ColorDxfArray[i, 2]));
                dxf_hsl[i, 0] = dxf_color.H;
                dxf_hsl[i, 1] = dxf_color.S;
                dxf_hsl[i, 2] = dxf_color.L;
            }
            // First pass keeps every row whose hue lies within 7.5 of the input hue. The
            // difference is a plain absolute value with no wrap at 360, so hues 359 and 1 count as
            // 358 apart.
            color_difference = 7.5f;
            // A byte counter fits because the table has 255 rows, so it stops at 255 without
            // overflowing. A table of 256 or more rows would make this loop wrap and never end.
            for(byte i = 0; i < dxf_hsl.GetLength(0); i++)
            {
                minimum = Math.Abs(hsl_input.H - dxf_hsl[i, 0]);
                if(minimum <= color_difference)
                {
                    similar_color.Add(i);
                }
            }
            // Saturation and lightness both lie in 0..1, so a summed difference is at most 2 and
            // is always below this starting limit. The first candidate is therefore always
            // accepted, and after that a row must be strictly closer to replace the current
            // choice, so the earliest row wins a tie.
            color_difference = 10.0f;
            foreach(byte b_color in similar_color)
            {
                // Example: input (128,128,128) gives H 0, S 0 and L about 0.502. Row 0 (255,0,0)
                // has S 1 and L 0.5, so it is first taken with a distance of about 1.002. Row 6
                // (255,255,255) then gives 0.498, and row 7 (128,128,128) gives 0, which wins.
                minimum = Math.Abs(hsl_input.S - dxf_hsl[b_color, 1]) + Math.Abs(hsl_input.L - dxf_hsl[b_color, 2]);
                if(minimum < color_difference)
                {
                    select_color = b_color;
                    color_difference = minimum;
                }
            }

            // Turns the zero-based row into the 1-based result. In the gray example, row 7 becomes
            // 8, and the full range is 1 to 255.
            return ++select_color;
        }

        public bool ShowColorDialog2(object sender, RoutedEventArgs e)
        {
            return false;
        }

        /// <summary>
        /// 255 rows of R, G, B. A row's position plus one is the index GetDxfColorIndex returns, so
        /// reordering or inserting rows changes every index after it.
        /// </summary>
        static byte[,] ColorDxfArray = new byte[255, 3]
        {
            {255,0,0},
            {255,255,0},
            {0,255,0},
            {0,255,255},
            {0,0,255},
            {255,0,255},
            {255,255,255},
            {128,128,128},
            {192,192,192},
            {255,0,0},
            {255,127,127},
            {204,0,0},
            {204,102,102},
            {153,0,0},
            {153,76,76},
            {127,0,0},
            {127,63,63},
            {76,0,0},
            {76,38,38},
            {255,63,0},
            {255,159,127},
            {204,51,0},
            {204,127,102},
            {153,38,0},
            {153,95,76},
            {127,31,0},
            {127,79,63},
            {76,19,0},
            {76,47,38},
            {255,127,0},
            {255,191,127},
            {204,102,0},
            {204,153,102},
            {153,76,0},
            {153,114,76},
            {127,63,0},
            {127,95,63},
            {76,38,0},
            {76,57,38},
            {255,191,0},
            {255,223,127},
            {204,153,0},
            {204,178,102},
            {153,114,0},
            {153,133,76},
            {127,95,0},
            {127,111,63},
            {76,57,0},
            {76,66,38},
            {255,255,0},
            {255,255,127},
            {204,204,0},
            {204,204,102},
            {153,153,0},
            {153,153,76},
            {127,127,0},
            {127,127,63},
            {76,76,0},
            {76,76,38},
            {191,255,0},
            {223,255,127},
            {153,204,0},
            {78,204,102},
            {114,153,0},
            {133,153,76},
            {95,127,0},
            {111,127,63},
            {57,76,0},
            {66,76,38},
            {127,255,0},
            {191,255,127},
            {102,204,0},
            {153,204,102},
            {76,153,0},
            {114,153,76},
            {63,127,0},
            {95,127,63},
            {38,76,0},
            {57,76,38},
            {63,255,0},
            {159,255,127},
            {51,204,0},
            {127,204,102},
            {38,153,0},
            {95,153,76},
            {31,127,0},
            {79,127,63},
            {19,76,0},
            {47,76,38},
            {0,255,0},
            {127,255,127},
            {0,204,0},
            {102,204,102},
            {0,153,0},
            {76,153,76},
            {0,127,0},
            {63,127,63},
            {0,76,0},
            {38,76,38},
            {0,255,63},
            {127,255,159},
            {0,204,51},
            {102,204,127},
            {0,153,38},
            {76,153,95},
            {0,127,31},
            {63,127,79},
            {0,76,19},
            {38,76,47},
            {0,255,127},
            {127,255,191},
            {0,204,102},
            {102,204,153},
            {0,153,76},
            {76,153,114},
            {0,127,63},
            {63,127,95},
            {0,76,38},
            {38,76,57},
            {0,255,191},
            {127,255,223},
            {0,204,153},
            {102,204,178},
            {0,153,114},
            {76,153,133},
            {0,127,95},
            {63,127,111},
            {0,76,57},
            {38,76,66},
            {0,255,255},
            {127,255,255},
            {0,204,204},
            {102,204,204},
            {0,153,153},
            {76,153,153},
            {0,127,127},
            {63,127,127},
            {0,76,76},
            {38,76,76},
            {0,191,255},
            {127,223,255},
            {0,153,204},
            {102,178,204},
            {0,114,153},
            {76,133,153},
            {0,95,127},
            {63,111,127},
            {0,57,76},
            {38,66,76},
            {0,127,255},
            {127,191,255},
            {0,102,204},
            {102,153,204},
            {0,76,153},
            {76,114,153},
            {0,63,127},
            {63,95,127},
            {0,38,76},
            {38,57,76},
            {0,63,255},
            {127,159,255},
            {0,51,204},
            {102,127,204},
            {0,38,153},
            {76,95,153},
            {0,31,127},
            {63,79,127},
            {0,19,76},
            {38,47,76},
            {0,0,255},
            {127,127,255},
            {0,0,204},
            {102,102,204},
            {0,0,153},
            {76,76,153},
            {0,0,127},
            {63,63,127},
            {0,0,76},
            {38,38,76},
            {63,0,255},
            {159,127,255},
            {51,0,204},
            {127,102,204},
            {38,0,153},
            {95,76,153},
            {31,0,127},
            {79,63,127},
            {19,0,76},
            {47,38,76},
            {127,0,255},
            {191,127,255},
            {102,0,204},
            {153,102,204},
            {76,0,153},
            {114,76,153},
            {63,0,127},
            {95,63,127},
            {38,0,76},
            {57,38,76},
            {191,0,255},
            {223,127,255},
            {153,0,204},
            {178,102,204},
            {114,0,153},
            {133,76,153},
            {95,0,127},
            {111,63,127},
            {57,0,76},
            {66,38,76},
            {255,0,255},
            {255,127,255},
            {204,0,204},
            {204,102,204},
            {153,0,153},
            {153,76,153},
            {127,0,127},
            {127,63,127},
            {76,0,76},
            {76,38,76},
            {255,0,191},
            {255,127,223},
            {204,0,153},
            {204,102,178},
            {153,0,114},
            {153,76,133},
            {127,0,95},
            {127,63,111},
            {76,0,57},
            {76,38,66},
            {255,0,127},
            {255,127,191},
            {204,0,102},
            {204,102,153},
            {153,0,76},
            {153,76,114},
            {127,0,63},
            {127,63,95},
            {76,0,38},
            {76,38,57},
            {255,0,63},
            {255,127,159},
            {204,0,51},
            {204,102,127},
            {153,0,38},
            {153,76,95},
            {127,0,31},
            {127,63,79},
            {76,0,19},
            {76,38,47},
            {51,51,51},
            {91,91,91},
            {132,132,132},
            {173,173,173},
            {214,214,214},
            {255,255,255}
        };
    }

    /// <summary>
    /// Immutable hue, saturation and lightness triple, with hue in degrees 0 up to but not
    /// including 360 and saturation and lightness in 0..1, plus static conversions to and from
    /// System.Drawing.Color.
    /// </summary>
    public class _2xHslColor
    {
        float _h;
        float _s;
        float _l;
        
        public float H 
        {
            get { return _h; }
        }

        public float S
        {
            get { return _s; }
        }

        public float L
        {
            get { return _l; }
        }

        public _2xHslColor(float hue, float saturation, float lightness)
        {
            // Hue 360 is rejected, so every instance has a hue that ToRgb can place in sectors 0
            // to 5.
            if (hue < 0 || 360 <= hue)
                throw new ArgumentException(Properties.Resources._2xHslColorHue, "hue");

            if (saturation < 0 || 1 < saturation)
                throw new ArgumentException(Properties.Resources._2xHslColorsaturation, "saturation");

            if (lightness < 0 || 1 < lightness)
                throw new ArgumentException(Properties.Resources._2xHslColorLightness, "lightness");

            _h = hue;
            _s = saturation;
            _l = lightness;
        }

        /// <summary>
        /// RGB(r,g,b) -> HSL(h,s,l)
        /// </summary>
        /// <param name="rgb"></param>
        /// <returns></returns>
        public static _2xHslColor FromRgb(System.Drawing.Color rgb)
        {
            // Channels are scaled to 0..1. Example: (255,0,0) gives r 1, g 0, b 0, so max is 1,
            // min is 0 and l is 0.5.
            float r = rgb.R / 255.0f;
            float g = rgb.G / 255.0f;
            float b = rgb.B / 255.0f;

            float max = Math.Max(r, Math.Max(g, b));
            float min = Math.Min(r, Math.Min(g, b));

            float l = (max + min) / 2;

            float h, s;

            // Equal channels mean a gray with no hue, so hue and saturation are both set to 0 and
            // only lightness carries information.
            if (max == min)
            {
                h = 0;
                s = 0;
            }
            else
            {
                // Chroma, the spread between the largest and smallest channel. It is nonzero here
                // because max differs from min.
                float c = max - min;

                // The channel that holds the maximum picks the 60-degree sector. Example:
                // (0,255,0) has max equal to g, so h = (0 - 0) / 1 + 2 = 2, which becomes 120
                // degrees after scaling.
                if (max == r)
                {
                    h = (g - b) / c;
                }
                else if (max == g)
                {
                    h = (b - r) / c + 2;
                }
                else
                {
                    h = (r - g) / c + 4;
                }

                h *= 60f;

                // When red is the maximum, (g - b) / c can be as low as -1, which gives -60
                // degrees, so 360 is added to keep the hue inside the constructor's accepted
                // range.
                if (h < 0f)
                {
                    h += 360;
                }

                // Saturation divides chroma by a denominator that depends on whether lightness is
                // below one half. For (255,0,0), l is 0.5, so s = 1 / (2 - 1 - 0) = 1.
                if (l < 0.5)
                {
                    s = c / (max + min);
                }
                else
                {
                    s = c / (2 - max - min);
                }
            }

            return new _2xHslColor(h, s, l);
        }

        /// <summary>
        /// HSL(h,s,l) -> RGB(r,g,b)
        /// </summary>
        /// <param name="hsl"></param>
        /// <returns></returns>
        public static System.Drawing.Color ToRgb(_2xHslColor hsl)
        {
            float s = hsl.S;
            float l = hsl.L;

            float r;
            float g;
            float b;

            // Zero saturation is a gray, so all three channels equal the lightness and the hue is
            // ignored.
            if (s == 0)
            {
                r = l;
                g = l;
                b = l;
            }
            else
            {
                // Splits the hue into a sector i from 0 to 5 and a fraction f within that sector.
                // Example: hue 120 gives H 2, i 2 and f 0.
                float H = hsl.H / 60f;
                int i = (int)Math.Floor(H);
                float f = H - i;
                float p, q;

                // q is the chroma rebuilt from saturation and lightness. For s 1 and l 0.5, the
                // else branch gives 2 * 1 * 0.5 = 1.
                if (l < 0.5f)
                {
                    q = 2f * s * l;
                }
                else
                {
                    q = 2f * s * (1.0f - l);
                }

                // p is the smallest channel and t1 = p + q is the largest. With l 0.5 and q 1, p
                // is 0 and t1 is 1.
                p = l - q / 2f;
                float t1 = q + p;
                float t2;

                // t2 is the middle channel. It rises with f in even sectors and falls with f in
                // odd ones, so the channels join smoothly at sector edges. In the hue 120 example,
                // t2 = 0.5 + 1 * (0 - 0.5) = 0.
                if (i % 2 == 0)
                {
                    t2 = l + q * (f - 0.5f);
                }
                else
                {
                    t2 = l - q * (f - 0.5f);
                }

                // Each sector assigns the largest, middle and smallest values to a different
                // channel order. Sector 2 gives r = p = 0, g = t1 = 1 and b = t2 = 0, which is
                // (0,255,0).
                switch (i)
                {
                    case 0:
                        r = t1;
                        g = t2;
                        b = p;
                        break;

                    case 1:
                        r = t2;
                        g = t1;
                        b = p;
                        break;

                    case 2:
                        r = p;
                        g = t1;
                        b = t2;
                        break;

                    case 3:
                        r = p;
                        g = t2;
                        b = t1;
                        break;

                    case 4:
                        r = t2;
                        g = p;
                        b = t1;
                        break;

                    case 5:
                        r = t1;
                        g = p;
                        b = t2;
                        break;

                    // Reached only when the hue falls outside 0 up to 360, which the constructor
                    // prevents for instances built through it.
                    default:
                        throw new ArgumentException(Properties.Resources._2xHslColorInvalidHue, "hsl");
                }
            }

            // The three-argument FromArgb gives an opaque color. Math.Round uses
            // round-half-to-even by default, so a gray with l 0.5 gives 127.5, which becomes 128.
            return System.Drawing.Color.FromArgb((int)Math.Round(r * 255), (int)Math.Round(g * 255), (int)Math.Round(b * 255));
        }
    }
}
