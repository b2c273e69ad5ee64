/*
 * Draws a semi-transparent snapshot of an element in the adorner layer and moves it with the
 * pointer during a drag. The constructor paints a rectangle with a VisualBrush of the element and
 * remembers where it was grabbed. Setting LeftOffset or TopOffset stores the position minus that
 * grab point and asks the AdornerLayer to update, which then calls GetDesiredTransform to add the
 * translation.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace caDiy3D {
    internal class DragAdorner : Adorner {
        protected UIElement _child;
        protected double XCenter;
        protected double YCenter;

        public DragAdorner(UIElement owner) : base(owner) { }

        public DragAdorner( UIElement owner, UIElement adornElement, double opacity, Point dragPos ) : base( owner ) {
            var brush = new VisualBrush( adornElement ) { Opacity = opacity };
            var size = VisualTreeHelper.GetDescendantBounds( adornElement );
            var rect = new System.Windows.Shapes.Rectangle(){Width=size.Width, Height=size.Height};
            // dragPos is the grab point inside the element; the offset setters subtract it so that
            // point stays under the pointer. Example: grabbing at X 20 and setting LeftOffset to
            // 100 moves the copy by 80.
            XCenter = dragPos.X;
            YCenter = dragPos.Y;
            rect.Fill = brush;
            _child = rect;
        }

        public double LeftOffset {
            get { return _leftOffset; }
            set {
                _leftOffset = value - XCenter;
                UpdatePosition();
            }
        }
        private double _leftOffset;

        public double TopOffset {
            get { return _topOffset; }
            set {
                _topOffset = value - YCenter;
                UpdatePosition();
            }
        }
        private double _topOffset;

        private void UpdatePosition() {
            var adorner = Parent as AdornerLayer;
            if( adorner != null ) {
                adorner.Update( AdornedElement );
            }
        }

        /// <summary>
        /// The rectangle is the adorner's single visual child, which matches a VisualChildrenCount
        /// of 1.
        /// </summary>
        protected override Visual GetVisualChild( int index ) {
            return _child;
        }

        protected override int VisualChildrenCount {
            get { return 1; }
        }

        protected override Size MeasureOverride( Size finalSize ) {
            _child.Measure( finalSize );
            return _child.DesiredSize;
        }
        protected override Size ArrangeOverride( Size finalSize ) {
            // The rectangle is arranged at the origin with its measured size; its position comes
            // only from GetDesiredTransform.
            _child.Arrange( new Rect( _child.DesiredSize ) );
            return finalSize;
        }
        
        
        /// <summary>
        /// Keeps the layer's own transform and appends the stored offsets after it.
        /// </summary>
        public override GeneralTransform GetDesiredTransform( GeneralTransform transform ) {
            var result = new GeneralTransformGroup();
            result.Children.Add(base.GetDesiredTransform(transform));
            result.Children.Add( new TranslateTransform( _leftOffset, _topOffset ) );
            return result;
        }
    }    
}
