/*
 * ModelListItem variant for polygon items that carries an InportPartObject value and a
 * _2xStandardInportModel Property, which the base ImageBase64 setter writes into.
 */
using System.Windows.Controls;

namespace caDiy3D {
    public class ModelListItem_Polygon : ModelListItem {
        _2xBoolean m_InportPartObject;
        _2xStandardInportModel m_Property;

        public _2xBoolean InportPartObject {
            get {
                return m_InportPartObject;
            }
            set {
                this.m_InportPartObject = value;
            }
        }

        public _2xStandardInportModel Property {
            get {
                return m_Property;
            }
            set {
                this.m_Property = value;
            }
        }

        public ModelListItem_Polygon() {
            InitializeComponent();
            IsChecked = false;
            // Property is created in both constructors so the base class's ImageBase64 setter
            // finds an object to store the Base64 text on.
            Property = new _2xStandardInportModel();
        }

        public ModelListItem_Polygon(ModelListItemType type) {
            InitializeComponent();
            IsChecked = false;
            Type = type;
            Property = new _2xStandardInportModel();
        }
    }
}
