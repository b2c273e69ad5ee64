// Stand-in for MaterialDesignThemes.Wpf (not served by NuGet here): the controls and attached property the program names.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Shapes;

namespace MaterialDesignThemes.Wpf
{
    public static class HintAssist
    {
        public static readonly DependencyProperty HintProperty =
            DependencyProperty.RegisterAttached("Hint", typeof(object), typeof(HintAssist), new PropertyMetadata(null, OnHintChanged));

        public static void SetHint(DependencyObject element, object value) { element.SetValue(HintProperty, value); }

        public static object GetHint(DependencyObject element) { return element.GetValue(HintProperty); }

        // Shown as the tool tip of the element, the plainest place a hint can be seen.
        static void OnHintChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var fe = d as FrameworkElement;
            if (fe != null) fe.ToolTip = e.NewValue;
        }
    }

    /// <summary>A button that opens its content in a popup; raises Opened when it opens.</summary>
    public class PopupBox : ContentControl
    {
        public static readonly RoutedEvent OpenedEvent =
            EventManager.RegisterRoutedEvent("Opened", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(PopupBox));

        public event RoutedEventHandler Opened { add { AddHandler(OpenedEvent, value); } remove { RemoveHandler(OpenedEvent, value); } }

        public static readonly DependencyProperty ToggleContentProperty =
            DependencyProperty.Register("ToggleContent", typeof(object), typeof(PopupBox));

        public object ToggleContent { get { return GetValue(ToggleContentProperty); } set { SetValue(ToggleContentProperty, value); } }

        readonly Popup popup = new Popup { StaysOpen = false, Placement = PlacementMode.Bottom };
        readonly ContentPresenter popupContent = new ContentPresenter();

        public PopupBox()
        {
            popup.Child = new Border { Background = SystemColors.ControlBrush, BorderBrush = SystemColors.ActiveBorderBrush, BorderThickness = new Thickness(1), Child = popupContent };
            popup.PlacementTarget = this;
            var toggle = new Button { Content = "…", Background = Brushes.Transparent, BorderThickness = new Thickness(0) };
            toggle.SetBinding(ContentControl.ContentProperty, new System.Windows.Data.Binding("ToggleContent") { Source = this, TargetNullValue = "…" });
            toggle.Click += (s, e) => Open();
            var grid = new Grid();
            grid.Children.Add(toggle);
            grid.Children.Add(popup);
            AddVisualChild(grid);
            panel = grid;
        }

        readonly Grid panel;

        protected override int VisualChildrenCount { get { return 1; } }

        protected override Visual GetVisualChild(int index) { return panel; }

        protected override Size MeasureOverride(Size constraint) { panel.Measure(constraint); return panel.DesiredSize; }

        protected override Size ArrangeOverride(Size arrangeBounds) { panel.Arrange(new Rect(arrangeBounds)); return arrangeBounds; }

        protected override void OnContentChanged(object oldContent, object newContent)
        {
            popupContent.Content = newContent;
        }

        void Open()
        {
            if (!IsEnabled) return;
            popup.IsOpen = true;
            RaiseEvent(new RoutedEventArgs(OpenedEvent, this));
        }
    }

    /// <summary>Content with a small badge (a count) at its top right; no badge when Badge is null.</summary>
    public class Badged : ContentControl
    {
        public static readonly DependencyProperty BadgeProperty =
            DependencyProperty.Register("Badge", typeof(object), typeof(Badged), new PropertyMetadata(null, (d, e) => ((Badged)d).UpdateBadge()));

        public object Badge { get { return GetValue(BadgeProperty); } set { SetValue(BadgeProperty, value); } }

        readonly Grid panel = new Grid();
        readonly ContentPresenter presenter = new ContentPresenter();
        /// <summary>
        /// The badge colours here are fixed, whereas MaterialDesignThemes takes them from its
        /// BadgeBackground and BadgeForeground properties.
        /// </summary>
        readonly Border badge = new Border { Background = Brushes.OrangeRed, CornerRadius = new CornerRadius(8), MinWidth = 16, Padding = new Thickness(3, 0, 3, 0), HorizontalAlignment = HorizontalAlignment.Right, VerticalAlignment = VerticalAlignment.Top, Visibility = Visibility.Collapsed };
        readonly TextBlock badgeText = new TextBlock { Foreground = Brushes.White, FontSize = 10, HorizontalAlignment = HorizontalAlignment.Center };

        public Badged()
        {
            badge.Child = badgeText;
            panel.Children.Add(presenter);
            panel.Children.Add(badge);
            AddVisualChild(panel);
        }

        void UpdateBadge()
        {
            badgeText.Text = Badge == null ? "" : Badge.ToString();
            badge.Visibility = Badge == null ? Visibility.Collapsed : Visibility.Visible;
        }

        protected override void OnContentChanged(object oldContent, object newContent) { presenter.Content = newContent; }

        protected override int VisualChildrenCount { get { return 1; } }

        protected override Visual GetVisualChild(int index) { return panel; }

        protected override Size MeasureOverride(Size constraint) { panel.Measure(constraint); return panel.DesiredSize; }

        protected override Size ArrangeOverride(Size arrangeBounds) { panel.Arrange(new Rect(arrangeBounds)); return arrangeBounds; }
    }

    /// <summary>
    /// Only these five kinds exist here, while MaterialDesignThemes defines thousands. Any value
    /// outside the four named cases in PathOf is drawn with the pin path.
    /// </summary>
    public enum PackIconKind { Pin, Alert, Information, CloseCircle, HelpCircle }

    /// <summary>A 24x24 icon drawn from a path per kind, scaled to the control's size.</summary>
    public class PackIcon : Control
    {
        public static readonly DependencyProperty KindProperty =
            DependencyProperty.Register("Kind", typeof(PackIconKind), typeof(PackIcon), new FrameworkPropertyMetadata(PackIconKind.Pin, FrameworkPropertyMetadataOptions.AffectsRender));

        public PackIconKind Kind { get { return (PackIconKind)GetValue(KindProperty); } set { SetValue(KindProperty, value); } }

        static string PathOf(PackIconKind kind)
        {
            switch (kind)
            {
                case PackIconKind.Alert: return "M12,2 L1,21 H23 Z M11,10 V15 H13 V10 Z M11,17 V19 H13 V17 Z";
                case PackIconKind.Information: return "M12,2 A10,10 0 1 0 12.01,2 Z M11,7 V9 H13 V7 Z M11,11 V17 H13 V11 Z";
                case PackIconKind.CloseCircle: return "M12,2 A10,10 0 1 0 12.01,2 Z M8,7 L7,8 11,12 7,16 8,17 12,13 16,17 17,16 13,12 17,8 16,7 12,11 Z";
                case PackIconKind.HelpCircle: return "M12,2 A10,10 0 1 0 12.01,2 Z M11,16 V18 H13 V16 Z M12,6 A4,4 0 0 0 8,10 H10 A2,2 0 1 1 12,12 H11 V14 H13 V13.8 A4,4 0 0 0 12,6 Z";
                default: return "M16,12 V4 H17 V2 H7 V4 H8 V12 L6,14 V16 H11.2 V22 H12.8 V16 H18 V14 Z";
            }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            var geometry = Geometry.Parse(PathOf(Kind)).Clone();
            double scale = System.Math.Min(ActualWidth, ActualHeight) / 24.0;
            geometry.Transform = new ScaleTransform(scale, scale);
            drawingContext.DrawGeometry(Foreground ?? Brushes.Black, null, geometry);
        }
    }
}
