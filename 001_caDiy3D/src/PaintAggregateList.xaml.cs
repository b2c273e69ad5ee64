/*
 * A user control that lists paint rows with unit price, count and cost, and shows a grand total
 * under a header grid whose column widths set every row's layout. Add creates rows and subscribes
 * to their unit-price change, and item_UnitPriceChanged then re-sums all rows into Cost, whose
 * setter refreshes the total text. The copy constructor clones a list with its rows, column widths
 * and a darker text color. TextBlock_SizeChanged keeps the header, the total and the rows in step
 * with the grid columns.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace caDiy3D
{
    /// <summary>
    /// PaintAggregateList.xaml の相互作用ロジック
    /// </summary>
    public partial class PaintAggregateList : UserControl
    {
        float m_Cost = 0;

        public float Cost
        {
            get { return m_Cost; }
            set
            {
                m_Cost = value;
                // Each assignment rebuilds the total text as the grand-total resource string
                // followed by the amount in currency format of the Japan culture.
                textBlockTotalCost.Text = caDiy3D.Properties.Resources.CutAggregateListGrandTotal + string.Format(CultureResources.JapanCulture, "{0:C}", m_Cost);
            }
        }

        public PaintAggregateList()
        {
            InitializeComponent();
        }

        public PaintAggregateList(PaintAggregateList copy)
        {
            InitializeComponent();

            int allsize = 0;
            
            labelHeadder.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 68, 68, 68));

            foreach (var paint in copy.listPaint.Children)
            {
                PaintAggregateListItem item = paint as PaintAggregateListItem;
                if (item != null)
                {
                    PaintAggregateListItem add = new PaintAggregateListItem(item);
                    add.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 68, 68, 68));

                    listPaint.Children.Add(add);
                    // Each item's cost is truncated to a whole number before summing, so costs of
                    // 120.7 and 80.5 give a total of 200.
                    allsize += (int)item.Cost;
                }
            }

            Cost = allsize;

            // The same index reads both grids, so the source grid needs at least as many column
            // definitions as this one.
            for (int i = 0; i < gridHedder.ColumnDefinitions.Count(); i++)
            {
                gridHedder.ColumnDefinitions[i].Width = copy.gridHedder.ColumnDefinitions[i].Width; 
            }
            // Called directly with null arguments because copying the widths raises no
            // size-changed event here; the handler does not read its arguments.
            TextBlock_SizeChanged(this, null);

        }

        /// <summary>
        /// 作成した塗装リストをクリアします。
        /// </summary>
        public void Clear()
        {
            listPaint.Children.Clear();
        }

        /// <summary>
        /// 塗装リストに項目を追加します。
        /// </summary>
        public float Add(string name, string info, string area, float price, int num, bool EditUnitPrice)
        {
            var item = new PaintAggregateListItem();
            item.NameText = name;
            item.InfoText = info;
            item.AreaText = area;
            item.UnitPrice = price;
            item.Num = num;
           
            item.AdjustControlWidth(gridHedder);

            item.UnitPriceChanged += item_UnitPriceChanged;
           
            // Unpainted material with a zero price hides the price, count and cost columns,
            // leaving only name, info and area visible.
            if(price == 0 && item.NameText == Properties.Resources.CutListManager_UnpaintedMat)
            {
                item.textBoxUnitPrice.Visibility = Visibility.Hidden;
                item.labelNum.Visibility = Visibility.Hidden;
                item.labelCost.Visibility = Visibility.Hidden;
            }

            listPaint.Children.Add(item);

            // Add leaves Cost unchanged; the return value is the new row's unit price times count,
            // before any truncation.
            return item.Cost;
        }

        private void item_UnitPriceChanged(object sender, EventArgs e)
        {
            int allsize = 0;

            foreach(var it in listPaint.Children)
            {
                PaintAggregateListItem item = it as PaintAggregateListItem;
                if (item != null)
                {
                    allsize += (int)item.Cost;
                }
            }

            Cost = allsize;
        }

        private void TextBlock_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Requires at least eleven column definitions, of which only even-indexed ones are
            // read. Columns 0, 2, 4 and 6 with widths 100, 80, 60 and 40 make the header label 100
            // + 5 + 80 + 5 + 60 + 5 + 40 + 5 = 300.
            labelHeadder.Width = gridHedder.ColumnDefinitions[0].Width.Value + 5
                + gridHedder.ColumnDefinitions[2].Width.Value + 5
                + gridHedder.ColumnDefinitions[4].Width.Value + 5
                + gridHedder.ColumnDefinitions[6].Width.Value + 5;

            textBlockTotalCost.Width = gridHedder.ColumnDefinitions[8].Width.Value + 5
                + gridHedder.ColumnDefinitions[10].Width.Value;

            foreach (var it in listPaint.Children)
            {
                PaintAggregateListItem item = it as PaintAggregateListItem;
                // Children that are not list items are skipped by the null-conditional call.
                item?.AdjustControlWidth(gridHedder);
            }
        }
        /// <summary>
        /// スクリーン上のLocationを取得する
        /// </summary>
        public System.Windows.Point GetLocation()
        {
            System.Windows.Point point = new System.Windows.Point();
            // Unlike CutBaseSeparator.GetLocation, this gives the control's own screen position
            // divided by the scale factor, not an offset within a parent.
            var scale = _2xUtility.GetDpiScaleFactor(this);

            var sp = PointToScreen(new System.Windows.Point(0, 0));

            sp.X = sp.X / scale.X;
            sp.Y = sp.Y / scale.Y;

            point.X = sp.X;
            point.Y = sp.Y;
            return point;
        }
    }
}
