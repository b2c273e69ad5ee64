/*
 * Shows a half-transparent snapshot of an element above it in the adorner layer and moves it by
 * LeftOffset and TopOffset. Setting either offset asks the adorner layer to update. WPF then calls
 * GetDesiredTransform again, which appends the new translation to the layer's own transform.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;

namespace caDiy3D {
    /// <summary>
    /// Draws a translucent copy of a cut part over the cut list while it is dragged. The offsets are
    /// the mouse travel since the drag started.
    /// </summary>
    public class AdornerCutParts : Adorner {
        private readonly Rectangle _child;

        public AdornerCutParts(UIElement owner) : base(owner) {
            // The snapshot size is taken from the owner's RenderSize once, here; later size
            // changes of the owner are not followed.
            _child = new Rectangle {
                Width = owner.RenderSize.Width,
                Height = owner.RenderSize.Height,
                Fill = new VisualBrush(owner) { Opacity = 0.5 },
            };
            AddVisualChild(_child);
            // Not hit-testable, so mouse input during the drag goes to the elements under the
            // copy.
            IsHitTestVisible = false;
        }

        public double LeftOffset {
            get { return _leftOffset; }
            set {
                _leftOffset = value;
                UpdatePosition();
            }
        }
        private double _leftOffset;

        public double TopOffset {
            get { return _topOffset; }
            set {
                _topOffset = value;
                UpdatePosition();
            }
        }
        private double _topOffset;

        private void UpdatePosition() {
            // Parent is the AdornerLayer only after the adorner has been added to one; before
            // that, offsets are stored but nothing is redrawn.
            var layer = Parent as AdornerLayer;
            if (layer != null) {
                layer.Update(AdornedElement);
            }
        }

        protected override Visual GetVisualChild(int index) {
            return _child;
        }

        protected override int VisualChildrenCount {
            get { return 1; }
        }

        protected override Size MeasureOverride(Size constraint) {
            _child.Measure(constraint);
            return _child.DesiredSize;
        }

        protected override Size ArrangeOverride(Size finalSize) {
            _child.Arrange(new Rect(_child.DesiredSize));
            return finalSize;
        }

        public override GeneralTransform GetDesiredTransform(GeneralTransform transform) {
            var result = new GeneralTransformGroup();
            result.Children.Add(base.GetDesiredTransform(transform));
            result.Children.Add(new TranslateTransform(_leftOffset, _topOffset));
            return result;
        }
    }
}
