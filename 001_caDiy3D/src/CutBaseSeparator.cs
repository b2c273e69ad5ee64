/*
 * A user control for one separator entry that holds a 3D size vector, a model type and a brand
 * name next to its title and info text blocks. The copy constructor builds a new control from an
 * existing one, PrintedColor switches it to a white background with gray text, and GetLocation
 * reports its offset inside its parent StackPanel after scaling.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

using OpenTK;
using MaterialDesignThemes.Wpf;

namespace caDiy3D
{
    /// <summary>
    /// CutBaseSeparator.xaml の相互作用ロジック
    /// </summary>
    public partial class CutBaseSeparator : UserControl
    {
        /// <summary>
        /// Starts as the zero vector until Size is assigned.
        /// </summary>
        Vector3 m_Size = new Vector3(0);

        ModelType m_ModelType;

        public Vector3 Size
        {
            get { return m_Size; }
            set
            {
                m_Size = value;
            }
        }

        public ModelType ModelType
        {
            get { return m_ModelType; }
            set { m_ModelType = value; }
        }

        public string BrandName
        {
            get;
            set;
        }

        public CutBaseSeparator()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds a separate control instead of reusing the original, since a WPF element can have
        /// only one parent; InitializeComponent must run first so the named text blocks exist
        /// before their text is copied.
        /// </summary>
        public CutBaseSeparator(CutBaseSeparator copy)
        {
            InitializeComponent();

            Height = copy.Height;
            Width = copy.Width;
            m_Size = copy.m_Size;
            textBlockTitle.Text = copy.textBlockTitle.Text;
            textBlockInfo.Text = copy.textBlockInfo.Text;
            m_ModelType = copy.m_ModelType;
        }
        public void PrintedColor()
        {
            Background = Brushes.White;
            Foreground = Brushes.Gray;
        }

        /// <summary>
        /// 親StackPanel内のLocationを取得する
        /// </summary>
        public System.Windows.Point GetLocation()
        {
            System.Windows.Point point = new System.Windows.Point();

            // When the parent is not a StackPanel, the default point (0, 0) is returned.
            StackPanel panel = Parent as StackPanel;
            if (panel != null)
            {
                // Both screen points are divided by this factor before subtracting: with the
                // control at screen (300, 210), the panel at (120, 60) and a factor of 1.5 on each
                // axis, the result is (200, 140) minus (80, 40), giving (120, 100).
                var scale = _2xUtility.GetDpiScaleFactor(this);

                var spDevice = PointToScreen(new System.Windows.Point(0, 0));
                var spPanel = panel.PointToScreen(new System.Windows.Point(0, 0));

                spDevice.X = spDevice.X / scale.X;
                spDevice.Y = spDevice.Y / scale.Y;

                spPanel.X = spPanel.X / scale.X;
                spPanel.Y = spPanel.Y / scale.Y;

                point.X = spDevice.X - spPanel.X;
                point.Y = spDevice.Y - spPanel.Y;
            }
            return point;
        }
    }
}
