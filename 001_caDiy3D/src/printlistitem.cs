/*
 * A print-list entry control that shows an editable title and an optional print checkbox, and
 * holds its own camera and a snapshot of layer visibility. SetVisibleLayer records each layer's
 * visibility from a layer ListBox, SaveLayerVisible hands out a copy of that record, and
 * ResetVisibleLayer applies it back to a ListBox. Until SetVisibleLayer has run, SaveLayerVisible
 * returns null and ResetVisibleLayer does nothing. Clicking the checkbox raises CheckClick.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace caDiy3D
{
    /// <summary>
    /// Interaction logic for PrintListItem.xaml
    /// </summary>
    public partial class PrintListItem : UserControl
    {
        private string m_Title;
        /// <summary>
        /// Created once in the constructor; the Camera setter passes values to Set on this instance
        /// instead of replacing the field.
        /// </summary>
        private _2xCamera m_Camera;
        public List<LayerVisibleInfo> m_LayerVisibles;

        public string Title
        {
            get { return m_Title; }
            set
            {
                m_Title = value;
                textBoxTitle.Text = m_Title;
            }
        }
        public _2xCamera Camera
        {
            get
            {
                return this.m_Camera;
            }
            set
            {
                this.m_Camera.Set(value);
            }
        }
        public bool CheckedVisible
        {
            get
            {
                // IsVisible is also false while the control itself is not shown, so this can read
                // false after being set to true.
                return PrintEnabled.IsVisible;
            }
            set
            {
                if (value)
                {
                    PrintEnabled.Visibility = Visibility.Visible;
                }
                else
                {
                    // Hidden, unlike Collapsed, still reserves the checkbox's layout space.
                    PrintEnabled.Visibility = Visibility.Hidden;
                    textBoxTitle.Margin = new Thickness(4, 0, 0, 0);
                }
            }
        }
        public bool Checked
        {
            // IsChecked is a nullable bool, so Value throws if the checkbox is ever in the
            // indeterminate state.
            get { return PrintEnabled.IsChecked.Value; }
            set { PrintEnabled.IsChecked = value; }
        }
        public event EventHandler<EventArgs> CheckClick;
        protected virtual void OnCheckClick(EventArgs e)
        {
            // Copying to a local keeps an unsubscribe between the null check and the call from
            // invoking null.
            EventHandler<EventArgs> handler = CheckClick;
            if (handler != null)
            {
                handler(this, e);
            }
        }
        public PrintListItem()
        {
            InitializeComponent();
            this.m_Camera = new _2xCamera();
            this.m_LayerVisibles = null;
            this.m_Title = "";
        }
        public void SetVisibleLayer(ListBox listBoxLayer)
        {
            if(m_LayerVisibles != null)
            {
                m_LayerVisibles = null;
            }
            m_LayerVisibles = new List<LayerVisibleInfo>();
            // Every item must be a LayerListItem, or the cast in foreach throws.
            foreach (LayerListItem li in listBoxLayer.Items)
            {
                LayerVisibleInfo item = new LayerVisibleInfo();
                item.Visibled = li.IsLayerVisible;
                item.LayerID = li.LayerID;
                m_LayerVisibles.Add(item);
            }
        }
        public void SaveLayerVisible(out List<LayerVisibleInfo> LayerVisibleList)
        {
            if(m_LayerVisibles == null)
            {
                LayerVisibleList = null;
                return;
            }

            // New entries are built so the caller's changes cannot alter the stored snapshot.
            LayerVisibleList = new List<LayerVisibleInfo>();
            foreach(LayerVisibleInfo lv in m_LayerVisibles)
            {
                LayerVisibleInfo item = new LayerVisibleInfo();
                item.Visibled = lv.Visibled;
                item.LayerID = lv.LayerID;
                LayerVisibleList.Add(item);
            }
        }
        public void ResetVisibleLayer(ListBox listBoxLayer)
        {
            if(m_LayerVisibles == null)
            {
                return;
            }
            // Clearing first hides layers missing from the snapshot: with snapshot {1 visible, 2
            // hidden} and layers 1, 2, 3, only layer 1 ends visible.
            foreach(LayerListItem li in listBoxLayer.Items)
            {
                li.IsLayerVisible = false;
            }
            foreach(LayerVisibleInfo lv in m_LayerVisibles)
            {
                foreach (LayerListItem li in listBoxLayer.Items)
                {
                    if (li.LayerID == lv.LayerID)
                    {
                        li.IsLayerVisible = lv.Visibled;
                        // Only the first item with a matching ID is updated.
                        break;
                    }
                }
            }
        }

        private void PrintEnabled_Click(object sender, RoutedEventArgs e)
        {
            OnCheckClick(e);
        }
    }
}
