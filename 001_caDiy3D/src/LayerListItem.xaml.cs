/*
 * User control for one layer row: a visibility toggle, a lock toggle, a name that can be edited in
 * place, a colour swatch backed by a colour gallery, and a view button that is enabled when a
 * camera is set. Most user input is only forwarded as public events such as CheckedChanged,
 * LockedChanged and LayerClick, so the owning list carries the logic. Renaming swaps the name
 * TextBlock in dockPanelLayer for a TextBox built in code. Enter, or keyboard focus leaving the
 * box, raises NameChanging, and the text is committed and NameChanged raised only when a handler
 * sets Enabled to true. The item can also take a snapshot of the visibility of every LayerListItem
 * in a ListBox and later restore it by LayerID.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using System.Collections.Generic;

namespace caDiy3D
{
    /// <summary>
    /// LayerListItem.xaml の相互作用ロジック
    /// </summary>
    public partial class LayerListItem
    {
        #region プロパティ
        /// <summary>
        /// Reads IsChecked.Value, so the toggle is expected to hold true or false; a null
        /// (indeterminate) IsChecked would throw here and in IsLocked.
        /// </summary>
        public bool IsLayerVisible
        {
            get { return LayerVisible.IsChecked.Value; }
            set { LayerVisible.IsChecked = value; }
        }
        public bool IsLocked
        {
            get { return buttonLocked.IsChecked.Value; }
            set { buttonLocked.IsChecked = value; }
        }

        /// <summary>
        /// Identifier that the snapshot methods match against LayerVisibleInfo.LayerID; it is 0
        /// until set.
        /// </summary>
        private int m_LayerID;
        public int LayerID
        {
            get
            {
                return m_LayerID;
            }
            set
            {
                m_LayerID = value;
            }
        }

        /// <summary>
        /// Setting this updates both the swatch fill and the gallery's selected colour, so the two
        /// stay in step.
        /// </summary>
        private System.Windows.Media.Brush m_LayerColor;
        public System.Windows.Media.Brush LayerColor
        {
            get { return m_LayerColor; }
            set
            {
                m_LayerColor = value;
                rectFolderColor.Fill = value;
                // A null brush clears the swatch but leaves the gallery's SelectedColor as it was.
                if (m_LayerColor != null)
                {
                    // Non-null values are expected to be SolidColorBrush, because the gallery
                    // colour is read from brush.Color after this cast.
                    SolidColorBrush brush = m_LayerColor as SolidColorBrush;
                    m_FolderColorGallary.SelectedColor = brush.Color;
                }
            }
        }
        /// <summary>
        /// Only stored; within this class nothing reads it except the copy constructor.
        /// </summary>
        private bool m_LayerColorMode;
        public bool LayerColorMode
        {
            get { return m_LayerColorMode; }
            set
            {
                m_LayerColorMode = value;
            }
        }
        /// <summary>
        /// The setter never keeps the caller's instance. It builds a new _2xCamera from it the
        /// first time and calls Set on the existing object afterwards, so the field keeps the same
        /// object once created.
        /// </summary>
        private _2xCamera m_Camera = null;
        public _2xCamera Camera
        {
            get { return this.m_Camera; }
            set
            {
                if (value != null)
                {
                    if (m_Camera == null)
                        m_Camera = new _2xCamera(value);
                    else
                        m_Camera.Set(value);
                    // A camera enables the view button and fills its polygon red; null clears the
                    // field, disables the button and turns the polygon white.
                    buttonViewPlay.IsEnabled = true;
                    this.polygonViewPlay.Fill = System.Windows.Media.Brushes.Red;
                }
                else
                {
                    m_Camera = null;
                    buttonViewPlay.IsEnabled = false;
                    this.polygonViewPlay.Fill = System.Windows.Media.Brushes.White;
                }
            }
        }
        public string LayerText
        {
            get { return textBlockLayerName.Text; }
            // Setting also copies the string to the tooltip; getting reads only the text block.
            set 
            { 
                textBlockLayerName.Text = value;
                textBlockLayerName.ToolTip = value;
            }
        }

        /// <summary>
        /// Snapshot of (LayerID, visible) pairs filled by SetVisibleLayer or LoadLayerVisible. Null
        /// means there is no snapshot, which makes ResetVisibleLayer do nothing and
        /// SaveLayerVisible return null.
        /// </summary>
        private List<LayerVisibleInfo> m_LayerVisibles = null;
        #endregion
        #region イベント
        public event EventHandler<EventArgs> CheckedChanged;
        protected virtual void OnCheckedChanged(EventArgs e)
        {
            // The delegate is copied to a local before the null check, so a handler removed
            // between the check and the call cannot cause a NullReferenceException; every raiser
            // below follows the same pattern.
            EventHandler<EventArgs> handler = this.CheckedChanged;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        public event EventHandler<EventArgs> LockedChanged;
        protected virtual void OnLockedChanged(EventArgs e)
        {
            EventHandler<EventArgs> handler = this.LockedChanged;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Raised before a rename is committed; a handler must set EventLayerTextArgs.Enabled to
        /// true to accept the text, otherwise the edit is reverted.
        /// </summary>
        public event EventHandler<EventLayerTextArgs> NameChanging;
        protected virtual void OnNameChanging(EventLayerTextArgs e)
        {
            EventHandler<EventLayerTextArgs> handler = this.NameChanging;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        public event EventHandler<EventArgs> NameChanged;
        protected virtual void OnNameChanged(EventArgs e)
        {
            EventHandler<EventArgs> handler = this.NameChanged;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        public event EventHandler<MouseButtonEventArgs> LayerClick;
        protected virtual void OnLayerClick(MouseButtonEventArgs e)
        {
            EventHandler<MouseButtonEventArgs> handler = this.LayerClick;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        public event EventHandler<MouseButtonEventArgs> LayerDoubleClick;
        protected virtual void OnLayerDoubleClick(MouseButtonEventArgs e)
        {
            EventHandler<MouseButtonEventArgs> handler = this.LayerDoubleClick;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        public event EventHandler<MouseButtonEventArgs> LayerClickUp;
        protected virtual void OnLayerClickUp(MouseButtonEventArgs e)
        {
            EventHandler<MouseButtonEventArgs> handler = this.LayerClickUp;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        public event EventHandler<EventArgs> ViewClick;
        protected virtual void OnViewClick(EventArgs e)
        {
            EventHandler<EventArgs> handler = this.ViewClick;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        public event EventHandler<EventArgs> DropDownOpened;
        protected virtual void OnDropDownOpened(object sender, EventArgs e)
        {
            EventHandler<EventArgs> handler = this.DropDownOpened;

            if (handler != null)
            {
                // Unlike most raisers here, this one and OnColorSelectionChanged pass on the
                // original sender, so handlers receive the control that raised the event, not this
                // item.
                handler(sender, e);
            }
        }

        public event EventHandler<SelectionChangedEventArgs> ColorSelectionChanged;
        protected virtual void OnColorSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            EventHandler<SelectionChangedEventArgs> handler = this.ColorSelectionChanged;

            if (handler != null)
            {
                handler(sender, e);
            }
        }

        public event EventHandler<RoutedEventArgs> FolderColorClick;
        /// <summary>
        /// Raises FolderColorClick despite its own name.
        /// </summary>
        protected virtual void OnColorGallaryClick(RoutedEventArgs e)
        {
            EventHandler<RoutedEventArgs> handler = this.FolderColorClick;

            if (handler != null)
            {
                handler(this, e);
            }
        }
        #endregion

        /// <summary>
        /// The copy constructor shares this same instance with the source item, so SelectedColor
        /// changes made through either item's LayerColor are seen by both.
        /// </summary>
        private _2xColorGallary m_FolderColorGallary;
        public _2xColorGallary FolderColorGallary
        {
            get
            {
                return m_FolderColorGallary;
            }
        }

        /// <summary>
        /// Created in code, not in XAML; it is a child of dockPanelLayer only while a rename is in
        /// progress.
        /// </summary>
        private TextBox nameTextBox;
        public LayerListItem()
        {
            // Starts visible, with no camera (view button disabled), no snapshot and no colour;
            // the rename box starts Hidden and outside the panel.
            InitializeComponent();
            m_LayerID = 0;
            m_Camera = null;
            m_LayerVisibles = null;
            m_LayerColor = null;
            m_LayerColorMode = false;

            this.LayerVisible.Click += new RoutedEventHandler(this.LayerVisible_Click);
            this.LayerVisible.IsChecked = true;
            this.buttonViewPlay.IsEnabled = false;
            this.buttonLocked.Click += new RoutedEventHandler(this.LayerLocked_Click);

            this.nameTextBox = new TextBox();
            this.nameTextBox.KeyDown += new KeyEventHandler(nameTextBox_KeyDown);
            this.nameTextBox.PreviewLostKeyboardFocus += new KeyboardFocusChangedEventHandler(nameTextBox_PreviewLostKeyboardFocus);
            this.nameTextBox.LostFocus += new RoutedEventHandler(nameTextBox_LostFocus);
            this.nameTextBox.HorizontalAlignment = HorizontalAlignment.Left;
            // Hidden is the flag that MouseDoubleClick and the focus handlers test to tell whether
            // an edit is in progress.
            this.nameTextBox.Visibility = Visibility.Hidden;
            m_FolderColorGallary = new _2xColorGallary();
        }
        /// <summary>
        /// Copies ID, colour, colour mode, gallery, visibility, view-button state and name;
        /// subscribers to the source's events are not carried over.
        /// </summary>
        public LayerListItem(LayerListItem item)
        {
            InitializeComponent();
            m_LayerID = item.m_LayerID;
            m_Camera = new _2xCamera(item.m_Camera);
            // The copy starts with an empty, non-null snapshot, so ResetVisibleLayer on it hides
            // every layer until a snapshot is set or loaded.
            m_LayerVisibles = new List<LayerVisibleInfo>();
            m_LayerColor = item.m_LayerColor;
            rectFolderColor.Fill = m_LayerColor;
            m_LayerColorMode = item.m_LayerColorMode;
            m_FolderColorGallary = item.m_FolderColorGallary;

            this.LayerVisible.Click += new RoutedEventHandler(this.LayerVisible_Click);
            this.LayerVisible.IsChecked = item.LayerVisible.IsChecked;
            this.buttonViewPlay.IsEnabled = item.buttonViewPlay.IsEnabled;
            this.buttonLocked.Click += new RoutedEventHandler(this.LayerLocked_Click);
            this.nameTextBox = new TextBox();
            this.nameTextBox.KeyDown += new KeyEventHandler(nameTextBox_KeyDown);
            this.nameTextBox.PreviewLostKeyboardFocus += new KeyboardFocusChangedEventHandler(nameTextBox_PreviewLostKeyboardFocus);
            this.nameTextBox.LostFocus += new RoutedEventHandler(nameTextBox_LostFocus);
            this.nameTextBox.HorizontalAlignment = HorizontalAlignment.Left;
            this.nameTextBox.Visibility = Visibility.Hidden;
            this.nameTextBox.Text = item.nameTextBox.Text;
            this.LayerText = item.LayerText;
        }

        /// <summary>
        /// Replaces the snapshot with one entry per item in listBoxLayer, in list order, recording
        /// each item's current visibility; every entry in Items must be a LayerListItem or the
        /// foreach cast throws.
        /// </summary>
        public void SetVisibleLayer(System.Windows.Controls.ListBox listBoxLayer)
        {
            if( m_LayerVisibles != null )
            {
                m_LayerVisibles = null;
            }
            m_LayerVisibles = new List<LayerVisibleInfo>();
            foreach( LayerListItem item in listBoxLayer.Items)
            {
                LayerVisibleInfo layerinfo = new LayerVisibleInfo();
                layerinfo.Visibled = item.IsLayerVisible;
                layerinfo.LayerID = item.LayerID;
                m_LayerVisibles.Add(layerinfo);
            }
        }

        /// <summary>
        /// Each item is first hidden, then given the visibility of the first snapshot entry with
        /// the same LayerID. Items without an entry stay hidden: a snapshot {1:true, 2:false}
        /// applied to layers 1, 2 and 3 gives visible, hidden, hidden.
        /// </summary>
        public void ResetVisibleLayer(System.Windows.Controls.ListBox listBoxLayer)
        {
            if (m_LayerVisibles == null)
            {
                // not have information
                return;
            }
            foreach (LayerListItem item in listBoxLayer.Items)
            {
                // Setting IsLayerVisible in code does not raise the toggle's Click, so
                // CheckedChanged is not fired by this restore.
                item.IsLayerVisible = false;
                foreach (LayerVisibleInfo layerinfo in m_LayerVisibles)
                {
                    if(item.LayerID == layerinfo.LayerID)
                    {
                        item.IsLayerVisible = layerinfo.Visibled;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Hands back new LayerVisibleInfo objects, so the caller can change the list without
        /// touching the stored snapshot; the result is null when there is no snapshot.
        /// </summary>
        public void SaveLayerVisible(out List<LayerVisibleInfo> LayerVisibleList)
        {
            if (m_LayerVisibles == null)
            {
                LayerVisibleList = null;
                return;
            }
            LayerVisibleList = new List<LayerVisibleInfo>();
            foreach (LayerVisibleInfo layerinfo in m_LayerVisibles)
            {
                LayerVisibleInfo item = new LayerVisibleInfo();
                item.Visibled = layerinfo.Visibled;
                item.LayerID = layerinfo.LayerID;
                LayerVisibleList.Add(item);
            }
        }
        /// <summary>
        /// Counterpart of SaveLayerVisible: null clears the snapshot, otherwise copies of the
        /// entries are stored, so later edits to the passed list do not affect it.
        /// </summary>
        public void LoadLayerVisible(List<LayerVisibleInfo> LayerVisibleList)
        {
            if (LayerVisibleList == null)
            {
                m_LayerVisibles = null;
                return;
            }
            m_LayerVisibles = new List<LayerVisibleInfo>();
            foreach (LayerVisibleInfo layerinfo in LayerVisibleList)
            {
                LayerVisibleInfo item = new LayerVisibleInfo();
                item.Visibled = layerinfo.Visibled;
                item.LayerID = layerinfo.LayerID;
                m_LayerVisibles.Add(item);
            }
        }
        /// <summary>
        /// Enters rename mode only if no edit is already open. The TextBlock is removed from
        /// dockPanelLayer and the TextBox is added last in its place, prefilled with the trimmed
        /// name, fully selected and focused.
        /// </summary>
        public void MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (this.nameTextBox.Visibility == Visibility.Hidden)
            {
                this.textBlockLayerName.Visibility = Visibility.Hidden;
                this.nameTextBox.Visibility = Visibility.Visible;
                // Trimming here also trims the shown name, so the box and the text block start
                // with the same text.
                this.textBlockLayerName.Text = this.textBlockLayerName.Text.Trim();
                this.nameTextBox.Text = this.textBlockLayerName.Text;
                this.nameTextBox.VerticalContentAlignment = VerticalAlignment.Center;
                dockPanelLayer.Children.Remove(this.textBlockLayerName);
                dockPanelLayer.Children.Add(this.nameTextBox);
                this.nameTextBox.SelectAll();
                this.nameTextBox.Focus();
            }
        }

        #region event
        private void LayerVisible_Click(object sender, RoutedEventArgs e)
        {
            this.OnCheckedChanged(EventArgs.Empty);
        }
        private void LayerLocked_Click(object sender, RoutedEventArgs e)
        {
            this.OnLockedChanged(EventArgs.Empty);
        }

        /// <summary>
        /// If the box is still visible when it loses logical focus, the text block is put back
        /// without raising NameChanging or NameChanged, so the typed text is dropped.
        /// </summary>
        private void nameTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (this.nameTextBox.Visibility == Visibility.Visible)
            {
                textBlockLayerName.Visibility = Visibility.Visible;
                nameTextBox.Visibility = Visibility.Hidden;
                dockPanelLayer.Children.Remove(this.nameTextBox);
                dockPanelLayer.Children.Add(this.textBlockLayerName);
            }
        }

        /// <summary>
        /// Runs before keyboard focus leaves the box. On acceptance the trimmed text becomes the
        /// name while the tooltip keeps the untrimmed text ("  Wall " shows "Wall"), the box is
        /// swapped out and NameChanged fires.
        /// </summary>
        private void nameTextBox_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (this.nameTextBox.Visibility == Visibility.Visible)
            {
                EventLayerTextArgs txtarg = new EventLayerTextArgs();
                txtarg.Text = this.nameTextBox.Text;

                this.OnNameChanging(txtarg);
                if (txtarg.Enabled == true)
                {
                    textBlockLayerName.Visibility = Visibility.Visible;
                    this.textBlockLayerName.Text = this.nameTextBox.Text.Trim();
                    this.textBlockLayerName.ToolTip = this.nameTextBox.Text;
                    // Once the box is Hidden, the focus handlers, which test for Visible, ignore
                    // any focus loss that follows its removal, so NameChanging is not raised twice
                    // for one commit.
                    nameTextBox.Visibility = Visibility.Hidden;
                    dockPanelLayer.Children.Remove(this.nameTextBox);
                    dockPanelLayer.Children.Add(this.textBlockLayerName);
                    this.OnNameChanged(EventArgs.Empty);
                }
                else
                {
                    // On rejection the old name is put back and e.Handled = true cancels the focus
                    // change, which keeps the user in the box.
                    this.nameTextBox.Text = textBlockLayerName.Text;
                    this.nameTextBox.SelectAll();
                    e.Handled = true;
                }
            }
        }
        /// <summary>
        /// Enter commits the same way as losing focus; other keys pass through untouched.
        /// </summary>
        private void nameTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if ((sender is TextBox) && (e.Key == Key.Return))
            {
                EventLayerTextArgs txtarg = new EventLayerTextArgs();
                txtarg.Text = this.nameTextBox.Text;

                this.OnNameChanging(txtarg);
                if (txtarg.Enabled == true)
                {
                    textBlockLayerName.Visibility = Visibility.Visible;
                    this.textBlockLayerName.Text = this.nameTextBox.Text.Trim();
                    this.textBlockLayerName.ToolTip = this.nameTextBox.Text;
                    // Hidden is set before the removal for the same reason as in the preview
                    // handler, so the focus loss caused by removing the box does not start a
                    // second commit.
                    nameTextBox.Visibility = Visibility.Hidden;
                    dockPanelLayer.Children.Remove(this.nameTextBox);
                    dockPanelLayer.Children.Add(this.textBlockLayerName);
                    this.OnNameChanged(EventArgs.Empty);
                }
                else
                {
                    // On rejection the old name is restored and selected, and focus is set back in
                    // the box.
                    this.nameTextBox.Text = textBlockLayerName.Text;
                    this.nameTextBox.SelectAll();
                    this.nameTextBox.Focus();
                }
            }
        }


        /// <summary>
        /// The mouse handlers pass on the original MouseButtonEventArgs with this item as sender,
        /// so subscribers can read the button and position.
        /// </summary>
        private void textBlockLayerName_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.OnLayerClick(e);
        }

        private void textBlockLayerName_MouseUp(object sender, MouseButtonEventArgs e)
        {
            this.OnLayerClickUp(e);
        }

        /// <summary>
        /// The RoutedEventArgs is passed on to ViewClick as plain EventArgs.
        /// </summary>
        private void buttonViewPlay_Click(object sender, RoutedEventArgs e)
        {
            this.OnViewClick(e);
        }

        private void gallaryColor_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.OnColorSelectionChanged(sender, e);
        }

        private void menuItemColorGallary_Click(object sender, RoutedEventArgs e)
        {
            this.OnColorGallaryClick(e);
        }

        private void dropdownButtonFolderColor_DropDownOpened(object sender, EventArgs e)
        {
            this.OnDropDownOpened(sender, e);
        }

        /// <summary>
        /// Only raises LayerDoubleClick; renaming starts in the public MouseDoubleClick method, not
        /// here.
        /// </summary>
        private void textBlockLayerName_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            this.OnLayerDoubleClick(e);
        }
        #endregion
    }
}
