/*
 * Shows one row of an aggregated cut list: part type, size, unit price, count, cost and weight.
 * Cost and weight are derived from the private unit price, count and unit weight fields. Property
 * setters push each new value into the row's labels and text boxes and refresh the cost label. The
 * price and number text boxes parse user input on Enter or focus loss, store it, and raise
 * UnitPriceChanged or NumberChanged so the owner can react. AdjustControlWidth sizes the row's
 * cells from a header grid so they line up with its columns.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Text.RegularExpressions;

namespace caDiy3D
{
    /// <summary>
    /// CutAggregateListItem.xaml の相互作用ロジック
    /// </summary>
    public partial class CutAggregateListItem : UserControl
    {
        /// <summary>
        /// Parts linked to this row; the copy constructor fills a new list with the same part
        /// objects, so a copy shares the items but not the list.
        /// </summary>
        public List<CutBaseControl> LinkParts { get; set; }

        /// <summary>
        /// Backing fields read by Cost, Weight and the cost and weight labels; the text-box
        /// handlers write m_UnitPrice and m_Num directly, bypassing the property setters.
        /// </summary>
        private float m_UnitPrice;
        private float m_Num;
        private float m_UnitWeight;

        ///<summary>
        ///単価
        ///</summary>
        public float UnitPrice
        {
            get
            {
                return m_UnitPrice;
            }
            set
            {
                m_UnitPrice = value;
                // Cost is refreshed here too, so the label stays at price times count; e.g. price
                // 1200 and count 3 show 3600 in the culture's currency format.
                textBoxUnitPrice.Text = string.Format(CultureResources.JapanCulture, "{0:C}", m_UnitPrice);
                labelCost.Content = string.Format(CultureResources.JapanCulture, "{0:C}", m_UnitPrice * m_Num);
            }
        }

        ///<summary>
        ///数（カットリストでの自動カウント）
        ///</summary>
        public float Num
        {
            get
            {
                return m_Num;
            }
            set
            {
                // Shows the count in the read-only label; EditableNum writes the same field but
                // shows it in textBoxNumber instead.
                m_Num = value;
                labelNum.Content = m_Num.ToString();
                labelCost.Content = string.Format(CultureResources.JapanCulture, "{0:C}", m_UnitPrice * m_Num);
            }
        }

        ///<summary>
        ///数（編集用）
        ///</summary>
        public float EditableNum
        {
            get
            {
                return m_Num;
            }
            set
            {
                m_Num = value;
                // Only the number text box is updated here, so labelNum keeps its previous text.
                textBoxNumber.Text = m_Num.ToString();
                labelCost.Content = string.Format(CultureResources.JapanCulture, "{0:C}", m_UnitPrice * m_Num);
            }
        }

        ///<summary>
        ///金額
        ///</summary>
        public float Cost
        {
            get
            {
                // Computed on each read rather than stored, so it follows every change to price or
                // count, including those made by the text-box handlers.
                return m_UnitPrice * m_Num;
            }
        }

        ///<summary>
        ///Type
        ///</summary>
        public string TypeText
        {
            get
            {
                return ((string)labelType.Content).Replace("__", "_");
            }
            // A WPF Label treats a single underscore as an access-key marker, so the setter
            // doubles each one for display and the getter halves them back; e.g. "A_B" is stored
            // as "A__B", shown as "A_B" and returned as "A_B".
            set
            {
                labelType.Content = value.Replace("_", "__");
            }
        }

        ///<summary>
        ///Size
        ///</summary>
        public string SizeText
        {
            get
            {
                return (string)labelSize.Content;
            }
            set
            {
                labelSize.Content = value;
            }
        }

        ///<summary>
        ///単位重量(g)
        ///</summary>
        public float UnitWeight
        {
            get
            {
                return m_UnitWeight;
            }
            set
            {
                m_UnitWeight = value;
                // The label shows total weight divided by 1000 and rounded to one decimal: 1234 g
                // per unit times 2 is 2468, and 2468 / 1000 = 2.468 is shown as 2.5. It uses the
                // current count, so Num must be set before UnitWeight.
                labelWeight.Content = Math.Round(m_UnitWeight * m_Num / 1000, 1).ToString();
            }
        }

        ///<summary>
        ///重量(g)
        ///</summary>
        public float Weight
        {
            get
            {
                return m_UnitWeight * m_Num;
            }
        }

        /// <summary>
        /// 単価変更イベント
        /// </summary>
        protected virtual void OnUnitPriceChanged(EventArgs e)
        {
            EventHandler<EventArgs> handler = this.UnitPriceChanged;
            // Copies the delegate to a local so that a handler removed between the null check and
            // the call cannot lead to a call through null.
            if (null != handler) handler(this, e);
        }
        public event EventHandler<EventArgs> UnitPriceChanged;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CutAggregateListItem()
        {
            InitializeComponent();
            LinkParts = new List<CutBaseControl>();
        }

        /// <summary>
        /// コピー コンストラクタ
        /// </summary>
        public CutAggregateListItem(CutAggregateListItem copy)
        {
            InitializeComponent();
            LinkParts = new List<CutBaseControl>();
            // Order matters: Num is set before UnitWeight so the weight label is computed with the
            // copied count. Num rather than EditableNum is used, so only the label gets the count,
            // not textBoxNumber.
            UnitPrice = copy.UnitPrice;
            Num = copy.Num;
            UnitWeight = copy.UnitWeight;
            TypeText = copy.TypeText;
            SizeText = copy.SizeText;

            // Copies are drawn with dark grey text (ARGB 255, 51, 51, 51) on all five labels.
            var dimGray = new SolidColorBrush(Color.FromArgb(255, 51, 51, 51));
            labelType.Foreground = dimGray;
            labelSize.Foreground = dimGray;
            labelWeight.Foreground = dimGray;
            labelNum.Foreground = dimGray;
            labelCost.Foreground = dimGray;

            foreach (CutBaseControl linkPart in copy.LinkParts)
            {
                LinkParts.Add(linkPart);
            }
        }

        /// <summary>
        /// ユニットコントロール内テキストボックスのKeyDown
        /// </summary>
        private void textBoxUnitPrice_KeyDown(object sender, KeyEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (null != textBox && e.Key == Key.Return)
            {
                // Every non-digit is stripped, so a currency-formatted entry such as 1,200 with
                // its symbol becomes 1200. A minus sign is dropped too, so the parsed value is
                // never negative. Empty text, or a value beyond int range, fails to parse and
                // leaves the price unchanged.
                Regex regex = new Regex("[^0-9]");
                string result = regex.Replace(textBox.Text, "");
                int price;
                if (int.TryParse(result, out price))
                {
                    // Compares against the truncated stored price, so re-entering the displayed
                    // value does not raise UnitPriceChanged; the event receives the key arguments
                    // as its EventArgs.
                    if (0 <= price && (int)m_UnitPrice != price)
                    {
                        m_UnitPrice = price;
                        OnUnitPriceChanged(e);
                    }
                }

                // Reformats the box from the stored price, so rejected input is replaced by the
                // last valid value, and refreshes the cost label that the direct field write
                // skipped.
                if (textBox.IsReadOnly != true)
                {
                    if (textBoxUnitPrice.Text != "" || (string)labelCost.Content != "")
                    {
                        textBoxUnitPrice.Text = string.Format(CultureResources.JapanCulture, "{0:C}", m_UnitPrice);
                        labelCost.Content = string.Format(CultureResources.JapanCulture, "{0:C}", m_UnitPrice * m_Num);
                    }
                }
            }
        }

        /// <summary>
        /// ユニットコントロール内テキストボックスのLostFocus(フォーカスロスト)
        /// </summary>
        private void textBoxUnitPrice_LostFocus(object sender, RoutedEventArgs e)
        {
            // Same parsing and reformatting as the Enter handler, run when the box loses focus, so
            // leaving the field commits the entry without pressing Enter.
            TextBox textBox = sender as TextBox;
            if (null != textBox)
            {
                Regex regex = new Regex("[^0-9]");
                string result = regex.Replace(textBox.Text, "");
                int price;
                if (int.TryParse(result, out price))
                {
                    if (0 <= price && (int)m_UnitPrice != price)
                    {
                        m_UnitPrice = price;
                        OnUnitPriceChanged(e);
                    }
                }

                if (textBox.IsReadOnly != true)
                {
                    if (textBoxUnitPrice.Text != "" || (string)labelCost.Content != "")
                    {
                        textBoxUnitPrice.Text = string.Format(CultureResources.JapanCulture, "{0:C}", m_UnitPrice);
                        labelCost.Content = string.Format(CultureResources.JapanCulture, "{0:C}", m_UnitPrice * m_Num);
                    }
                }
            }
        }

        /// <summary>
        /// Matches this row's cell widths to header columns 0, 2, 4, 6, 8 and 10, less a 10-unit
        /// margin for type and size and 2 for the rest. A null grid does nothing, the grid needs at
        /// least 11 column definitions, and a non-positive result leaves that width unchanged.
        /// </summary>
        public void AdjustControlWidth(Grid gridHedder)
        {
            if (null == gridHedder)
                return;

            double width = gridHedder.ColumnDefinitions[0].Width.Value - 10;
            if (width > 0)
                labelType.Width = width;

            width = gridHedder.ColumnDefinitions[2].Width.Value - 10;
            if (width > 0)
                labelSize.Width = width;

            width = gridHedder.ColumnDefinitions[4].Width.Value - 2;
            if (width > 0)
                textBoxUnitPrice.Width = width;

            // The number label and number text box share one column, so both get the same width.
            width = gridHedder.ColumnDefinitions[6].Width.Value - 2;
            if (width > 0)
            {
                labelNum.Width = width;
                textBoxNumber.Width = width;
            }

            width = gridHedder.ColumnDefinitions[8].Width.Value - 2;
            if (width > 0)
                labelCost.Width = width;

            width = gridHedder.ColumnDefinitions[10].Width.Value - 2;
            if (width > 0)
                labelWeight.Width = width;
        } // AdjustControlWidth

        /// <summary>
        /// 数量テキストボックスのKeyDown
        /// </summary>
        private void textBoxNumber_KeyDown(object sender, KeyEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (null != textBox && e.Key == Key.Return)
            {
                // Digits only, as with the price: e.g. "12 pcs" becomes 12, and unparsable input
                // keeps the current count.
                Regex regex = new Regex("[^0-9]");
                string result = regex.Replace(textBox.Text, "");
                int number;
                if (int.TryParse(result, out number))
                {
                    // NumberChanged fires only when the whole-number count actually changes; the
                    // cost label is refreshed below rather than through EditableNum.
                    if (number >= 0 && (int)m_Num != number)
                    {
                        m_Num = number;
                        OnNumberChanged(e);
                    }
                }
                if (textBox.IsReadOnly != true)
                {
                    if (!string.IsNullOrWhiteSpace(textBoxNumber.Text) || !string.IsNullOrWhiteSpace((labelCost.Content.ToString())))
                    {
                        textBoxNumber.Text = m_Num.ToString();
                        labelCost.Content = string.Format(CultureResources.JapanCulture, "{0:C}", m_UnitPrice * m_Num);
                    }
                }
            }
        }

        /// <summary>
        /// 数量テキストボックスのLostFocus(フォーカスロスト)
        /// </summary>
        private void textBoxNumber_LostFocus(object sender, RoutedEventArgs e)
        {
            // Focus-loss counterpart of the Enter handler for the count, so tabbing away commits
            // the typed number.
            TextBox textBox = sender as TextBox;
            if (null != textBox)
            {
                Regex regex = new Regex("[^0-9]");
                string result = regex.Replace(textBox.Text, "");
                int number;
                if (int.TryParse(result, out number))
                {
                    if (number >= 0 && (int)m_Num != number)
                    {
                        m_Num = number;
                        OnNumberChanged(e);
                    }
                }
                if (textBox.IsReadOnly != true)
                {
                    if (!string.IsNullOrWhiteSpace(textBoxNumber.Text) || string.IsNullOrWhiteSpace((labelCost.Content.ToString())))
                    {
                        textBoxNumber.Text = m_Num.ToString();
                        labelCost.Content = string.Format(CultureResources.JapanCulture, "{0:C}", m_UnitPrice * m_Num);
                    }
                }
            }
        }

        /// <summary>
        /// 数量変更イベント
        /// </summary>
        protected virtual void OnNumberChanged(EventArgs e)
        {
            // With the null-conditional invoke, nothing happens when no handler is attached.
            NumberChanged?.Invoke(this, e);
        }
        public event EventHandler<EventArgs> NumberChanged;
    }
}
