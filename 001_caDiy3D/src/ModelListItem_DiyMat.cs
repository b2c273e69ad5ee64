/*
 * ModelListItem variant that hides the color switcher in both constructors and carries
 * DiyMatInfoIndex, an int set by whoever creates the item.
 */
namespace caDiy3D {
    public class ModelListItem_DiyMat : ModelListItem {
        public int DiyMatInfoIndex { get; set; }

        public ModelListItem_DiyMat() {
            InitializeComponent();
            IsChecked = false;
            this.ModelColorSwitcher.Visibility = System.Windows.Visibility.Collapsed;
        }

        public ModelListItem_DiyMat(ModelListItemType type) {
            InitializeComponent();
            IsChecked = false;
            Type = type;
            this.ModelColorSwitcher.Visibility = System.Windows.Visibility.Collapsed;
        }
    }
}
