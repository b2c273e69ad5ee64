/*
 * Shows one estimate row with a type label, unit price, quantity and cost, and keeps the cost
 * label equal to unit price times quantity, formatted as currency in the Japanese culture. Setting
 * UnitPrice, Num or EditableNum stores the value and refreshes the matching display. Quantity
 * typed into the text box is committed on Enter or on losing focus, and only that path raises
 * NumberChanged. AdjustControlWidth lets a header grid drive the label widths so rows line up with
 * its columns.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace caDiy3D
{
    /// <summary>
    /// EstimateListItem.xaml の相互作用ロジック
    /// </summary>
    public partial class EstimateListItem
    {
        /// <summary>
        ///  単価の数値とプロパティがこんぐらがっていたので分けました。表示変更はこちらのセットでお願いします。05/23
        /// </summary>
        public float UnitPrice
        {
            get
            {
                return m_UnitPrice;
            }
            set
            {
                m_UnitPrice = value;
                labelUnitPrice.Content = string.Format(CultureResources.JapanCulture, "{0:C}", m_UnitPrice);
                // Cost is refreshed here as well so a price change shows at once; for example a
                // price of 150 and a quantity of 3 give 450 as yen currency.
                labelCost.Content = string.Format(CultureResources.JapanCulture, "{0:C}", m_UnitPrice * m_Num);
            }
        }
        private float m_UnitPrice;

        public event EventHandler<EventArgs> NumberChanged;

        public float Num
        {
            get
            {
                return m_Num;
            }
            set
            {
                // Setting the quantity in code does not raise NumberChanged; only commits from the
                // text box do.
                m_Num = value;
                labelNum.Content = m_Num.ToString();
                labelCost.Content = string.Format(CultureResources.JapanCulture, "{0:C}", m_UnitPrice * m_Num);
            }
        }
        private float m_Num;

        public float EditableNum
        {
            get
            {
                return m_Num;
            }
            set
            {
                m_Num = value;
                // Shares m_Num with Num, but shows the value in the editable text box instead of
                // labelNum.
                textBoxNumber.Text = m_Num.ToString();
                labelCost.Content = string.Format(CultureResources.JapanCulture, "{0:C}", m_UnitPrice * m_Num);
            }
        }

        public float Cost
        {
            get
            {
                // Computed on every read from the two stored fields rather than cached, so it
                // always matches the latest price and quantity.
                return m_UnitPrice * m_Num;
            }
        }

        public string TypeText
        {
            get
            {
                // A WPF Label treats a single underscore as an access-key marker and shows a
                // doubled one as a literal underscore, so the setter doubles underscores and the
                // getter folds them back.
                return ((string)labelType.Content).Replace("__", "_");
            }
            set
            {
                labelType.Content = value.Replace("_", "__");
            }
        }

        public EstimateListItem()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 列の幅が変更された場合に自分の横幅を変える
        /// 一番最後の勘定列に合わせて横幅をマイナス5
        /// </summary>
        /// <param name="gridHedder"></param>
        public void AdjustControlWidth(System.Windows.Controls.Grid gridHedder)
        {
            if (gridHedder == null)
                return;

            // The grid must have at least seven column definitions. Column 0 is used as is, while
            // columns 2, 4 and 6 lose 5 pixels each. A result of zero or less leaves that width
            // unchanged, so a 4-pixel column has no effect.
            double width = gridHedder.ColumnDefinitions[0].Width.Value;
            if (width > 0)
            {
                labelType.Width = width;
            }
            width = gridHedder.ColumnDefinitions[2].Width.Value - 5d;
            if (width > 0)
            {
                labelUnitPrice.Width = width;
            }
            width = gridHedder.ColumnDefinitions[4].Width.Value - 5d;
            if (width > 0)
            {
                labelNum.Width = width;
                textBoxNumber.Width = width;
            }
            width = gridHedder.ColumnDefinitions[6].Width.Value - 5d;
            if (width > 0)
            {
                labelCost.Width = width;
            }
        }

        private void textBoxNumber_KeyDown(object sender, KeyEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox != null)
            {
                if (e.Key == Key.Return)
                {
                    // Every non-digit is stripped, so "1,200個" parses as 1200 and "-3" as 3. Empty
                    // text or a number beyond int range fails TryParse and keeps the old quantity.
                    // The event fires only when the integer differs from the truncated stored
                    // value.
                    Regex regex = new Regex("[^0-9]");
                    int c;
                    if (int.TryParse(regex.Replace(textBox.Text, ""), out c)
                        && c >= 0 && (int)m_Num != c)
                    {
                        m_Num = c;
                        OnNumberChanged(e);
                    }
                    if (!textBox.IsReadOnly)
                    {
                        if (string.IsNullOrWhiteSpace(textBoxNumber.Text) == false
                            || string.IsNullOrWhiteSpace(labelCost.Content.ToString()) == false)
                        {
                            // Rewrites the box with the stored number so that stripped or rejected
                            // input is shown in its normalized form, and refreshes the cost to
                            // match.
                            textBoxNumber.Text = m_Num.ToString();
                            labelCost.Content = string.Format(CultureResources.JapanCulture, "{0:C}", m_UnitPrice * m_Num);
                        }
                    }
                }
            }
        }

        private void textBoxNumber_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox != null)
            {
                // Repeats the Enter logic so that clicking away from the box also commits the
                // typed quantity.
                Regex regex = new Regex("[^0-9]");
                int c;
                if (int.TryParse(regex.Replace(textBox.Text, ""), out c)
                    && c >= 0 && (int)m_Num != c)
                {
                    m_Num = c;
                    OnNumberChanged(e);
                }
                if (!textBox.IsReadOnly)
                {
                    if (string.IsNullOrWhiteSpace(textBoxNumber.Text) == false
                        || string.IsNullOrWhiteSpace(labelCost.Content.ToString()) == true)
                    {
                        textBoxNumber.Text = m_Num.ToString();
                        labelCost.Content = string.Format(CultureResources.JapanCulture, "{0:C}", m_UnitPrice * m_Num);
                    }
                }
            }
        }

        protected virtual void OnNumberChanged(EventArgs e)
        {
            // Copying the delegate to a local keeps it from turning null between the check and the
            // call if a handler unsubscribes meanwhile.
            var handler = NumberChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
