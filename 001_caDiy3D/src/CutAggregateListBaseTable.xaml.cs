/*
 * A WPF user control that shows a header label with total cost and total weight text, sized to
 * match the header columns of a CutAggregateList. The second constructor copies the source totals
 * and column widths, then runs the size handler once so each element spans its columns.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace caDiy3D
{
    public partial class CutAggregateListBaseTable : UserControl
    {
        public string CostText
        {
            get { return this.textBlockTotalCost.Text; }
            set { this.textBlockTotalCost.Text = value; }
        }
        public string WeightText
        {
            get { return this.textBlockTotalWeight.Text; }
            set { this.textBlockTotalWeight.Text = value; }
        }
        
        public CutAggregateListBaseTable()
        {
            InitializeComponent();
        }

        public CutAggregateListBaseTable(CutAggregateList AggregateList)
        {
            InitializeComponent();

            this.labelHeadder.Foreground = new SolidColorBrush(Color.FromArgb(255, 68, 68, 68));

            this.CostText = AggregateList.CostText;
            this.WeightText = AggregateList.WeightText;

            // The source grid is indexed using this grid's column count, so it needs at least as
            // many columns.
            for (int i = 0; i < this.gridHeadder.ColumnDefinitions.Count(); i++)
            {
                this.gridHeadder.ColumnDefinitions[i].Width = AggregateList.gridHeadder.ColumnDefinitions[i].Width;
            }

            // The handler ignores its arguments, so passing null works here.
            TextBlock_SizeChanged(this, null);
        }


        private void TextBlock_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Each width adds Width.Value of selected columns plus 5 per step; columns 0 and 2 at
            // 100 and 60 give 170.
            this.labelHeadder.Width = this.gridHeadder.ColumnDefinitions[0].Width.Value + 5 + this.gridHeadder.ColumnDefinitions[2].Width.Value + 5;
            this.textBlockTotalCost.Width = this.gridHeadder.ColumnDefinitions[4].Width.Value + 5d + this.gridHeadder.ColumnDefinitions[6].Width.Value + 5 + this.gridHeadder.ColumnDefinitions[8].Width.Value;
            this.textBlockTotalWeight.Width = this.gridHeadder.ColumnDefinitions[10].Width.Value + 5d;
        }
    }
}
