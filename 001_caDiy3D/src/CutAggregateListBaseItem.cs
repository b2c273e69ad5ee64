/*
 * A WPF user control showing one aggregated cut-list row with unit price, quantity, cost, type,
 * size and weight, where each setter writes its value straight into a label or text box. Cost and
 * the shown weight are derived from the stored price, quantity and weight, so the order of
 * assignments matters. The copy constructor builds a row from a CutAggregateListItem, taking its
 * values, column widths and linked parts.
 */
using System.Windows.Controls;
using System.Collections.Generic;
using System.Windows.Media;
using System.Windows;
using System;

namespace caDiy3D
{
    public partial class CutAggregateListBaseItem : UserControl
    {
        #region プロパティ

        /// <summary>
        /// Starts empty in both constructors; the copy constructor appends each of the source's
        /// parts in order.
        /// </summary>
        public List<CutBaseControl> LinkParts { get; set; }

        // 単価
        private float m_UnitPrice = 0.0f;

        public float UnitPrice
        {
            get { return m_UnitPrice; }

            set
            {
                m_UnitPrice = value;
                this.textBoxUnitPrice.Text = string.Format(CultureResources.JapanCulture, "{0:C}", m_UnitPrice);
                // Cost depends on both price and quantity, so it is reformatted here as well as in
                // the Num setter; price 150 and Num 4 show 600 in the JapanCulture currency
                // format.
                this.labelCost.Content = string.Format(CultureResources.JapanCulture, "{0:C}", m_UnitPrice * m_Num);
            }
        }

        // 数量
        private float m_Num = 0.0f;

        public float Num
        {
            get { return m_Num; }
            set
            {
                m_Num = value;
                this.labelNum.Content = m_Num.ToString();
                this.labelCost.Content = string.Format(CultureResources.JapanCulture, "{0:C}", m_UnitPrice * m_Num);
            }
        }

        // 金額
        public float Cost
        {
            get { return m_UnitPrice * m_Num; }
        }

        // 形状情報
        public string TypeText
        {
            // A WPF Label treats a single underscore as an access-key marker, so the setter
            // doubles each one ("L_50" is stored as "L__50") and the getter undoes this.
            get { return ((string)this.labelType.Content).Replace("__", "_"); }
            set { this.labelType.Content = value.Replace("_", "__"); }
        }

        // 形状情報
        public string SizeText
        {
            get { return (string)this.labelSize.Content; }
            set { this.labelSize.Content = value; }
        }

        // 総重量
        private float m_Weight = 0.0f;

        public float Weight
        {
            get { return m_Weight; }
            set {
                m_Weight = value;
                // The label shows weight times quantity divided by 1000, rounded to one decimal;
                // weight 2350 with Num 2 gives 4.7.
                this.labelWeight.Content = Math.Round(m_Weight * m_Num / 1000.0f, 1).ToString();
            }
        }

        // 総重量(単位なし)
        public string WeightTextWithOutUnit
        {
            get
            {
                // Same calculation as the weight label, recomputed from the current fields.
                return Math.Round(m_Weight * m_Num / 1000.0f, 1).ToString();
            }
        }
        #endregion


        #region パブリック関数

        // コンストラクタ
        public CutAggregateListBaseItem()
        {
            this.InitializeComponent();
            this.LinkParts = new List<CutBaseControl>();
        }

        //コピーコンストラクタ
        public CutAggregateListBaseItem(CutAggregateListItem copy)
        {
            this.InitializeComponent();
            this.LinkParts = new List<CutBaseControl>();
            this.UnitPrice = copy.UnitPrice;
            this.Num = copy.Num;
            // Set after Num so that the weight label is computed with the copied quantity.
            this.Weight = copy.UnitWeight;

            this.TypeText = copy.TypeText;
            this.SizeText = copy.SizeText;

            this.labelType.Width = copy.labelType.Width;
            this.labelSize.Width = copy.labelSize.Width;
            this.labelWeight.Width = copy.labelWeight.Width;
            this.textBoxUnitPrice.Width = copy.textBoxUnitPrice.Width;
            this.labelNum.Width = copy.labelNum.Width;
            this.labelCost.Width = copy.labelCost.Width;

            SolidColorBrush solidColorBrush = new SolidColorBrush(Color.FromArgb(255, 51, 51, 51));
            labelType.Foreground = solidColorBrush;
            labelSize.Foreground = solidColorBrush;
            labelWeight.Foreground = solidColorBrush;
            labelNum.Foreground = solidColorBrush;
            labelCost.Foreground = solidColorBrush;

            foreach (CutBaseControl part in copy.LinkParts)
            {
                LinkParts.Add(part);
            }
        }
        #endregion
    }
}
