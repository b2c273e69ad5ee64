/*
 * A selectable user control that paints itself with an accent brush while selected and reports its
 * top-left offset from a parent StackPanel.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;

namespace caDiy3D
{
    public partial class CutBaseNewPage : UserControl
    {
        private bool m_IsSelected;
        public bool IsSelected
        {
            get => m_IsSelected;
            set
            {
                m_IsSelected = value;
                // Selecting looks the brush up with FindResource, which throws if no
                // SecondaryAccentBrush is in scope; deselecting sets a transparent background.
                if (m_IsSelected)
                    Background = (SolidColorBrush)FindResource("SecondaryAccentBrush");
                else
                    Background = Brushes.Transparent;
            }
        }
        public CutBaseNewPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns (0,0) when the parent is not a StackPanel.
        /// </summary>
        public Point GetLocation()
        {
            Point loc = new Point();
            StackPanel panel = Parent as StackPanel;
            if (panel != null)
            {
                Point dpiScale = _2xUtility.GetDpiScaleFactor(this);
                Point btnPointToScreen = PointToScreen(new Point(0, 0));
                Point stplPointToScreen = panel.PointToScreen(new Point(0, 0));
                // Both screen points are divided by the scale factor before subtracting, so the
                // offset is in scaled units rather than screen pixels; e.g. X 300 and 150 at
                // factor 1.5 give 200 − 100 = 100.
                btnPointToScreen.X = btnPointToScreen.X / dpiScale.X;
                btnPointToScreen.Y = btnPointToScreen.Y / dpiScale.Y;
                stplPointToScreen.X = stplPointToScreen.X / dpiScale.X;
                stplPointToScreen.Y = stplPointToScreen.Y / dpiScale.Y;
                loc.X = btnPointToScreen.X - stplPointToScreen.X;
                loc.Y = btnPointToScreen.Y - stplPointToScreen.Y;
            }
            return loc;
        }
    }
}
