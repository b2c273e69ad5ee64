using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace caDiy3D
{
    /// <summary>
    /// 塗装集計の 1 行（塗料名・容量・面積・単価・缶数・金額）
    /// </summary>
    public partial class PaintAggregateListItem : UserControl
    {
        private float m_UnitPrice;
        private float m_Num;

        public float UnitPrice
        {
            get { return m_UnitPrice; }
            set
            {
                m_UnitPrice = value;
                // Currency is always formatted with the Japanese culture, whatever the UI
                // language.
                textBoxUnitPrice.Text = string.Format(CultureResources.JapanCulture, "{0:C}", m_UnitPrice);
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
            get { return m_UnitPrice * m_Num; }
        }

        public string NameText
        {
            get { return (string)labelName.Content; }
            set { labelName.Content = value; }
        }

        public string InfoText
        {
            get { return (string)labelInfo.Content; }
            set { labelInfo.Content = value; }
        }

        public string AreaText
        {
            get { return (string)labelArea.Content; }
            set { labelArea.Content = value; }
        }

        /// <summary>
        /// 単価変更イベント
        /// </summary>
        public event EventHandler<EventArgs> UnitPriceChanged;

        public PaintAggregateListItem()
        {
            InitializeComponent();
        }

        /// <summary>
        /// コピー コンストラクタ（印刷用）
        /// </summary>
        public PaintAggregateListItem(PaintAggregateListItem copy)
        {
            InitializeComponent();
            // UnitPriceChanged handlers are not copied.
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
            textBoxUnitPrice.Visibility = copy.textBoxUnitPrice.Visibility;
            labelNum.Visibility = copy.labelNum.Visibility;
            labelCost.Visibility = copy.labelCost.Visibility;
        }

        /// <summary>
        /// 見出しの列（0, 2, 4, 6, 8, 10）の幅に合わせる
        /// </summary>
        public void AdjustControlWidth(Grid gridHedder)
        {
            if (null == gridHedder)
                return;

            FrameworkElement[] cells = { labelName, labelInfo, labelArea, textBoxUnitPrice, labelNum, labelCost };
            for (int i = 0; i < cells.Length; i++)
            {
                // Odd columns are skipped; the first three cells are 10 narrower than their column
                // and the rest 2, so a 120 column gives a 110 name label. The header needs at
                // least 11 columns.
                double width = gridHedder.ColumnDefinitions[i * 2].Width.Value - (i < 3 ? 10 : 2);
                // A non-positive result keeps the current width.
                if (width > 0)
                    cells[i].Width = width;
            }
        }

        // Return キーまたはフォーカスを外したときに単価を確定する（数字以外は取り除く）
        private void commitUnitPrice()
        {
            int price;
            // Every non-digit is dropped: "¥1,200" gives 1200, but "12.5" gives 125 and "-5" gives
            // 5. Empty text or a number past the int range fails to parse and the old price stays.
            if (int.TryParse(new Regex("[^0-9]").Replace(textBoxUnitPrice.Text, ""), out price))
            {
                // Compared as integers, so a fractional old price raises no event when its whole
                // part matches.
                if ((int)m_UnitPrice != price)
                {
                    // Set through the field so the event fires before the text is reformatted
                    // below.
                    m_UnitPrice = price;
                    UnitPriceChanged?.Invoke(this, EventArgs.Empty);
                }
            }
            // Always reapplied to rewrite the box in currency form, which also restores the old
            // price after invalid input.
            UnitPrice = m_UnitPrice;
        }

        private void textBoxUnitPrice_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                commitUnitPrice();
            }
        }

        private void textBoxUnitPrice_LostFocus(object sender, RoutedEventArgs e)
        {
            commitUnitPrice();
        }
    }
}
