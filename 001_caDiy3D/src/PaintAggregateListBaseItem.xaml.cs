/*
 * A row control showing one paint entry's name, info, area, unit price, count and cost. UnitPrice
 * and Num each store their value and rewrite the cost label from both fields, while Cost is
 * recomputed on every read. The copy constructor rebuilds a row from a PaintAggregateListItem,
 * carrying over its values and column widths and applying a darker text color.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace caDiy3D
{
    /// <summary>
    /// PaintAggregateListBaseItem.xaml の相互作用ロジック
    /// </summary>
    public partial class PaintAggregateListBaseItem : UserControl
    {
        float m_UnitPrice = 0;
        float m_Num = 0;

        public float UnitPrice
        {
            get { return m_UnitPrice; }
            set
            {
                m_UnitPrice = value;
                textBoxUnitPrice.Content = string.Format(CultureResources.JapanCulture, "{0:C}", m_UnitPrice);
                // Both setters recompute the cost label, so it is right whichever of UnitPrice and
                // Num is set last; a unit price of 1500 with a count of 3 shows 4500 in currency
                // format.
                labelCost.Content = string.Format(CultureResources.JapanCulture, "{0:C}", m_UnitPrice * m_Num);
            }
        }

        public float Num
        {
            get { return m_Num; }
            set
            {
                m_Num = value;
                labelNum.Content = m_Num.ToString();
                labelCost.Content = string.Format(CultureResources.JapanCulture, "{0:C}", m_UnitPrice * m_Num);
            }
        }

        public float Cost
        {
            get
            {
                // Not cached: a unit price of 250.5 and a count of 2 return 501.
                return m_UnitPrice * m_Num;
            }
        }

        public string NameText
        {
            get { return (string)labelName.Content; }
            set { labelName.Content = value; }
        }

        public string InfoText
        {
            get { return (string)labelInfo.Content; }
            set {   labelInfo.Content = value; }
        }

        public string AreaText
        {
            get { return (string)labelArea.Content; }
            set { labelArea.Content = value; }
        }

        public PaintAggregateListBaseItem()
        {
            InitializeComponent();
        }
        public PaintAggregateListBaseItem(PaintAggregateListItem copy)
        {
            InitializeComponent();

            // Going through the properties instead of the fields also fills the price, count and
            // cost labels.
            UnitPrice = copy.UnitPrice;
            Num = copy.Num;
            NameText = copy.NameText;
            InfoText = copy.InfoText;
            AreaText = copy.AreaText;

            labelName.Width = copy.labelName.Width;
            labelInfo.Width = copy.labelInfo.Width;
            labelArea.Width = copy.labelArea.Width;
            textBoxUnitPrice.Width = copy.textBoxUnitPrice.Width;
            labelNum.Width = copy.labelNum.Width;
            labelCost.Width = copy.labelCost.Width;


            // One brush colors every text label except the unit-price box.
            SolidColorBrush br = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 51, 51, 51));
            labelName.Foreground = br;
            labelInfo.Foreground = br;
            labelArea.Foreground = br;
            labelNum.Foreground = br;
            labelCost.Foreground = br;

        }
    }
}
