/*
 * Dialog that edits a colour through three sliders: hue (0–360), and saturation and brightness
 * (0–100). Setting SelectColor moves the sliders with m_Updating raised, so their change handler
 * does not recompute the colour. Moving a slider rebuilds the colour from the three slider values
 * and keeps the old alpha.
 */
using MahApps.Metro.Controls;
using System;
using System.Windows;
using System.Windows.Media;

namespace caDiy3D
{
    /// <summary>
    /// 色相・彩度・明度で色を選ぶダイアログ。OK で閉じたときの色が SelectColor。
    /// </summary>
    public partial class ColorPickerWindow : MetroWindow
    {
        private Color m_SelectColor = Colors.White;
        private bool m_Updating;

        public Color SelectColor
        {
            get { return m_SelectColor; }
            set
            {
                m_SelectColor = value;
                HSVColor hsv = value.ToHSV();
                m_Updating = true;
                sliderH.Value = hsv.H;
                sliderS.Value = hsv.S * 100;
                sliderB.Value = hsv.V * 100;
                m_Updating = false;
                rectColor.Fill = new SolidColorBrush(m_SelectColor);
            }
        }

        public ColorPickerWindow()
        {
            InitializeComponent();
            // Runs the setter once so the sliders and preview match the initial white.
            SelectColor = m_SelectColor;
        }

        // HSV（H:0～360、S・V:0～1）から RGB へ。アルファは今の色のまま。
        private static Color FromHSV(byte alpha, double h, double s, double v)
        {
            double c = v * s;
            double x = c * (1 - Math.Abs((h / 60) % 2 - 1));
            double m = v - c;
            double r = 0, g = 0, b = 0;
            // Each 60° of hue is one sector, and h = 360 gives sector 0 again. Example: h = 30
            // with s = v = 1 gives c = 1 and x = 0.5 in sector 0, so the colour is (255, 128, 0),
            // since Math.Round(127.5) rounds to the even 128.
            switch ((int)(h / 60) % 6)
            {
                case 0: r = c; g = x; break;
                case 1: r = x; g = c; break;
                case 2: g = c; b = x; break;
                case 3: g = x; b = c; break;
                case 4: r = x; b = c; break;
                default: r = c; b = x; break;
            }
            return Color.FromArgb(alpha, (byte)Math.Round((r + m) * 255), (byte)Math.Round((g + m) * 255), (byte)Math.Round((b + m) * 255));
        }

        private void slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // SelectColor の設定中と、初期化でスライダーがそろう前は何もしない
            if (m_Updating || sliderH == null || sliderS == null || sliderB == null || rectColor == null)
            {
                return;
            }
            m_SelectColor = FromHSV(m_SelectColor.A, sliderH.Value, sliderS.Value / 100, sliderB.Value / 100);
            rectColor.Fill = new SolidColorBrush(m_SelectColor);
        }

        private void buttonOk_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the dialog.
            DialogResult = true;
        }
    }
}
