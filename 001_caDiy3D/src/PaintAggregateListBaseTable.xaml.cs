/*
 * A header-and-total control built from a PaintAggregateList that shows the same column layout and
 * grand total but holds no item rows. The copy constructor takes the source's Cost and copies each
 * column width, then runs TextBlock_SizeChanged once to size the header label and total text from
 * those columns.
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
    /// PaintAggregateListBaseTable.xaml の相互作用ロジック
    /// </summary>
    public partial class PaintAggregateListBaseTable : UserControl
    {
        float m_Cost = 0;

        public float Cost
        {
            get { return m_Cost; }
            set
            {
                m_Cost = value;
                textBlockTotalCost.Text = caDiy3D.Properties.Resources.CutAggregateListGrandTotal + string.Format(CultureResources.JapanCulture, "{0:C}", m_Cost);
            }
        }

        public PaintAggregateListBaseTable()
        {
            InitializeComponent();
        }

        public PaintAggregateListBaseTable(PaintAggregateList copy)
        {
            InitializeComponent();
           
            labelHeadder.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 68, 68, 68));

            // Takes the source total as stored, without re-summing any rows.
            Cost = copy.Cost;

            for (int i = 0; i < gridHedder.ColumnDefinitions.Count(); i++)
            {
                gridHedder.ColumnDefinitions[i].Width = copy.gridHedder.ColumnDefinitions[i].Width;
            }
            TextBlock_SizeChanged(this, null);

        }

        private void TextBlock_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Like the list's handler, this needs at least eleven column definitions and adds a
            // 5-unit gap after each of columns 0, 2, 4 and 6.
            labelHeadder.Width = gridHedder.ColumnDefinitions[0].Width.Value + 5
                + gridHedder.ColumnDefinitions[2].Width.Value + 5
                + gridHedder.ColumnDefinitions[4].Width.Value + 5
                + gridHedder.ColumnDefinitions[6].Width.Value + 5;

            // Spans columns 8 and 10 plus one 5-unit gap, so widths 90 and 110 give 205.
            textBlockTotalCost.Width = gridHedder.ColumnDefinitions[8].Width.Value + 5
                + gridHedder.ColumnDefinitions[10].Width.Value;

        }

    }
}
