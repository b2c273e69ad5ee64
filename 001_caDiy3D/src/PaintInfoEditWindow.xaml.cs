/*
 * Edits one paint entry, a name from a combo box plus capacity, area and price text boxes, and
 * works in either register or update mode. The caller fills the combo with AddPaintName and sets
 * the typed properties, which format the text boxes; the getters parse the text back and return 0
 * for anything unparsable. Both OK buttons run ErrorCheck first: OK closes the dialog with a true
 * result, while OK-and-continue, shown only in register mode, raises OkContinue_Clicked and keeps
 * the window open for the next entry.
 */
using caDiy3D.Properties;
using MahApps.Metro.Controls;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace caDiy3D
{
    public partial class PaintInfoEditWindow : MetroWindow
    {
        private _2xPaintings m_Paintings;

        public string PaintName
        {
            set
            {
                comboPaintName.Text = value;
            }
        }
        /// <summary>
        /// The getter returns 0 for empty or unparsable text, which ErrorCheck then rejects as
        /// below 1.
        /// </summary>
        public float Capacity
        {
            get
            {
                float value = 0f;
                if (!float.TryParse(textBoxCapacity.Text, out value))
                {
                    return 0f;
                }
                return value;
            }
            set
            {
                // The "#" format rounds to a whole number and writes nothing for zero, for example
                // 1.6 becomes "2" and 0 leaves the box empty.
                textBoxCapacity.Text = string.Format("{0:#}", value);
            }
        }
        public float Area
        {
            get
            {
                float value = 0f;
                if (!float.TryParse(textBoxArea.Text, out value))
                {
                    return 0f;
                }
                return value;
            }
            set
            {
                // Shows at most two decimals and no trailing zeros, for example 12.5 becomes
                // "12.5" and 3 becomes "3".
                textBoxArea.Text = string.Format("{0:0.##}", value);
            }
        }
        public float Price
        {
            get
            {
                float value = 0f;
                if (!float.TryParse(textBoxPrice.Text, out value))
                {
                    return 0f;
                }
                return value;
            }
            set
            {
                // Adds group separators, for example 12345 becomes "12,345"; float.TryParse
                // accepts thousands separators, so the getter reads it back as 12345.
                textBoxPrice.Text = string.Format("{0:#,0}", value);
            }
        }

        public int SelectPaintIndex
        {
            get
            {
                return comboPaintName.SelectedIndex;
            }
            set
            {
                // Out-of-range indexes are ignored and the current selection is kept.
                if (value >= 0 && value < comboPaintName.Items.Count)
                {
                    comboPaintName.SelectedIndex = value;
                }
            }
        }

        /// <summary>
        /// Stored for the caller; nothing in this window reads it.
        /// </summary>
        public _2xPaintings Paintings
        {
            get
            {
                return m_Paintings;
            }
            set
            {
                m_Paintings = value;
            }
        }
        public event EventHandler<EventArgs> ComboPaintSelectionChanged;

        protected virtual void OnComboPaintSelectionChanged(EventArgs e)
        {
            var h = ComboPaintSelectionChanged;
            if (h != null)
            {
                h(this, e);
            }
        }
        public event EventHandler<EventArgs> OkContinue_Clicked;

        protected virtual void OnOkContinue_Clicked(EventArgs e)
        {
            var h = OkContinue_Clicked;
            if (h != null)
            {
                h(this, e);
            }
        }

        public PaintInfoEditWindow()
        {
            InitializeComponent();
        }
        public PaintInfoEditWindow(PaintInfoEditWindowMode mode)
        {
            InitializeComponent();
            // Register mode shows the continue button and labels OK as register; any other mode
            // hides it and labels OK as update.
            if (mode == PaintInfoEditWindowMode.e_Regist)
            {
                this.ButtonOkContinue.Visibility = Visibility.Visible;
                this.ButtonOk.Content = caDiy3D.Properties.Resources.PaintInfoEditWindow_Regist;
            }
            else
            {
                this.ButtonOkContinue.Visibility = Visibility.Collapsed;
                this.ButtonOk.Content = caDiy3D.Properties.Resources.PaintInfoEditWindow_Update;
            }
        }



        public void AddPaintName(string name)
        {
            var cbi = new ComboBoxItem();
            cbi.Content = name;
            // Each name is wrapped in a ComboBoxItem, so SelectedItem is the item and not the
            // string.
            comboPaintName.Items.Add(cbi);
        }


        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            if (ErrorCheck() == false)
            {
                return;
            }
            DialogResult = true;
        }

        private void ButtonOkContinue_Click(object sender, RoutedEventArgs e)
        {
            if (ErrorCheck() == false)
            {
                return;
            }
            // Raises the event without setting DialogResult, so the window stays open.
            OnOkContinue_Clicked(EventArgs.Empty);
        }

        private void comboPaintName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            OnComboPaintSelectionChanged(EventArgs.Empty);
        }

        private void textBox_MouseEnter(object sender, MouseEventArgs e)
        {
            var textBox = sender as TextBox;
            if (textBox != null)
            {
                // Hovering over a field selects its text and focuses it, so typing replaces the
                // value.
                textBox.SelectAll();
                textBox.Focus();
            }
        }

        private void textBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                UIElement element = sender as UIElement;
                if (element != null)
                {
                    // Enter moves focus to the next control, and marking the key handled keeps it
                    // from going further.
                    element.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Parses like the property getters, returning 0 for empty or unparsable text.
        /// </summary>
        private float getFloatvalue(string strValue)
        {
            float value = 0f;
            if (!float.TryParse(strValue, out value))
            {
                return 0f;
            }
            return value;
        }

        /// <summary>
        /// Checks the fields in a fixed order (capacity at least 1, area at least 0.01, price not
        /// negative, area at most 100000); the first failure shows its message, focuses that box
        /// and returns false, so an empty capacity fails first while an empty price passes as 0.
        /// </summary>
        private bool ErrorCheck()
        {
            float capacity = getFloatvalue(textBoxCapacity.Text.Trim());
            float area= getFloatvalue(textBoxArea.Text.Trim());
            float price = getFloatvalue(textBoxPrice.Text.Trim());
            TextBox target = null;
            if (capacity<1f) {
                CustomMessageBox.Show(this, caDiy3D.Properties.Resources.PaintInfoEditWindow_ErrorMsg_CapacityLowerLimit
                   , caDiy3D.Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Hand);
                target = this.textBoxCapacity;
                if (target.Focusable)
                {
                    target.Focus();
                }
                return false;
            }
            if (area < 0.01f)
            {
                CustomMessageBox.Show(this, caDiy3D.Properties.Resources.PaintInfoEditWindow_ErrorMsg_AreaLowerLimit
                   , caDiy3D.Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Hand);
                target = this.textBoxArea;
                if (target.Focusable)
                {
                    target.Focus();
                }
                return false;
            }
            if (price<0f)
            {
                CustomMessageBox.Show(this, caDiy3D.Properties.Resources.PaintInfoEditWindow_ErrorMsg_PriceLowerLimit
                   , caDiy3D.Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Hand);
                target = this.textBoxPrice;
                if (target.Focusable)
                {
                    target.Focus();
                }
                return false;
            }
            if (area > 100000)
            {
                CustomMessageBox.Show(this, caDiy3D.Properties.Resources.PaintInfoEditWindow_ErrorMsg_AreaUpperLimit
                   , caDiy3D.Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Hand);
                target = this.textBoxArea;
                if (target.Focusable)
                {
                    target.Focus();
                }
                return false;
            }

            return true;
        }
    }
}
