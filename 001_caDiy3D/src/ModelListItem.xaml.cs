/*
 * List entry control showing a model's name, a thumbnail, a visibility checkbox and a color
 * switcher. Its property setters push values straight into the XAML elements. ImagePath loads a
 * file thumbnail, or a fallback image, for every type except imported polygons, which take their
 * image from ImageBase64. Checkbox clicks and color-switcher changes are raised again as
 * CheckBoxClick and ColorSwitherSelectionChanged, with this item as sender. Set Type before
 * ImagePath or ImageBase64, since both branch on it.
 */
using System;
using System.IO;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows;

namespace caDiy3D {
    /// <summary>
    /// Interaction logic for ModelListItem.xaml
    /// </summary>
    public partial class ModelListItem : System.Windows.Controls.UserControl {

        string m_ModelName;
        string m_ImagePath;
        string m_ImageBase64;
        bool m_IsChecked = false;

        public ModelListItemType Type { get; set; }

        public string ModelName {
            get {
                return this.m_ModelName;
            }
            set {
                this.m_ModelName = value;
                this.textBlockModelName.Text = this.m_ModelName;
            }
        }

        public string ImagePath {
            get {
                return this.m_ImagePath;
            }
            set {
                this.m_ImagePath = value;
                // Imported polygons skip file loading here and keep whatever image ImageBase64
                // set.
                if (Type != ModelListItemType.eTypePolygonInport) {
                    if (File.Exists(value)) {
                        BitmapImage bitmap = new BitmapImage();
                        bitmap.BeginInit();
                        // OnLoad reads the whole file during EndInit, so the image file is not
                        // kept open afterwards.
                        bitmap.CacheOption = BitmapCacheOption.OnLoad;
                        bitmap.UriSource = new Uri(value);
                        bitmap.EndInit();

                        this.imageModelList.Source = bitmap;
                    } else {
                        // A missing or nonexistent path shows the bundled NoImage picture instead.
                        BitmapImage bitmap = new BitmapImage(new Uri("../Image/NoImage.png", UriKind.Relative));
                        this.imageModelList.Source = bitmap;
                    }
                }
            }
        }

        public string ImageBase64 {
            get {
                return this.m_ImageBase64;
            }
            set {
                m_ImageBase64 = value;
                var polygon = this as ModelListItem_Polygon;
                // The value is also stored on the polygon item's Property, which both
                // ModelListItem_Polygon constructors create.
                polygon.Property.ImageBase64 = value;

                try {
                    // eTypePolygon keeps its current image, imported polygons decode the Base64
                    // text, and every other type gets the default image for its Type.
                    switch (this.Type) {
                        case ModelListItemType.eTypePolygon:
                            break;
                        case ModelListItemType.eTypePolygonInport:
                            this.imageModelList.Source = _2xPartsModelImageManager.GetImageSourceFromBase64(value, Type);
                            break;
                        default:
                            this.imageModelList.Source = _2xPartsModelImageManager.DefaultImageSource(Type);
                            break;
                    }
                } catch {
                    // When decoding throws, the copy on Property is cleared and the default image
                    // is shown, while m_ImageBase64 still holds the rejected value.
                    polygon.Property.ImageBase64 = "";
                    this.imageModelList.Source = _2xPartsModelImageManager.DefaultImageSource(Type);
                }
            }
        }

        public bool IsChecked {
            get {
                return this.m_IsChecked;
            }
            set {
                // A checked item is highlighted in gold, and an unchecked one returns to
                // WhiteSmoke.
                if (value) {
                    this.spanelModelList.Background = new SolidColorBrush(Colors.Gold);
                } else {
                    this.spanelModelList.Background = new SolidColorBrush(Colors.WhiteSmoke);
                }
                this.m_IsChecked = value;
            }
        }

        public event EventHandler CheckBoxClick;
        protected virtual void OnCheckBoxClick(EventArgs e) {
            if (CheckBoxClick != null) {
                CheckBoxClick(this, e);
            }
        }

        protected virtual void OnColorSwitcher_SelectionChanged(EventArgs e) {
            if (ColorSwitherSelectionChanged != null) {
                ColorSwitherSelectionChanged(this, e);
            }
        }
        public event EventHandler ColorSwitherSelectionChanged;

        public ModelListItem() {
            InitializeComponent();
            IsChecked = false;
        }

        public ModelListItem(ModelListItemType type) {
            InitializeComponent();
            // Setting IsChecked here, rather than relying on the field default, paints the
            // background from the start.
            IsChecked = false;
            Type = type;
        }

        private void checkboxVisibled_Click(object sender, RoutedEventArgs e) {
            OnCheckBoxClick(new EventArgs());
        }

        private void ModelColorSwitcher_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            OnColorSwitcher_SelectionChanged(new EventArgs());
        }
    }
}
