using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace caDiy3D
{
    /// <summary>
    /// ObjectAggregateWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class ObjectAggregateWindow : Window
    {
        public ObjectAggregateWindow()
        {
            InitializeComponent();
        }

        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            // Recomputes the total from the whole list on every click instead of adjusting by the
            // clicked item, so the label always matches the current checked state.
            var aggregates = listViewAggregate.ItemsSource as List<AggregateItem>;

            int sum = 0;
            foreach(var item in aggregates)
            {
                // Only checked items count, so an empty list or no checks gives zero.
                if (item.Aggregated)
                {
                    sum += item.Price;
                }
            }

            // Formats with CultureResources.JapanCulture; checked prices 1200 and 300 show 1500 as
            // currency.
            labelPriceAll.Content = string.Format(CultureResources.JapanCulture, "{0:C}", sum);
        }
    }
}
