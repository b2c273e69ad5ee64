/*
 * Hosts a layout tool window with canvases and buttons for front/back and left/right placement,
 * and reports closing, undo and layout-button clicks to its owner as events. The owner keeps the
 * window in step with the camera by calling CameraSetting or CameraThetaChanged, which rotate the
 * canvases to match the view angle. When the number of selected models changes, the owner calls
 * ModelSelectionChange, which enables the front/back buttons according to that count.
 */
using MahApps.Metro.Controls;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using MaterialDesignThemes.Wpf;

using System.Windows.Threading;
using System.Windows.Interop;

namespace caDiy3D
{
    /// <summary>
    /// LayoutObjectWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class LayoutObjectWindow : MetroWindow
    {
        public event EventHandler<EventArgs> LayoutObjectWindow_Closed;
        protected virtual void OnLayoutObjectWindow_Closed(EventArgs e)
        {
            LayoutObjectWindow_Closed?.Invoke(this, e);
        }

        public event EventHandler<EventArgs> LayoutObjectWindow_Undo;
        protected virtual void OnLayoutObjectWindow_Undo(EventArgs e)
        {
            LayoutObjectWindow_Undo?.Invoke(this, e);
        }
        /// <summary>
        /// Raised for the layout buttons with the clicked button as sender, so one subscriber can
        /// tell the actions apart by the source control.
        /// </summary>
        public event EventHandler<EventArgs> LayoutObjectWindow_Clicked;
        protected virtual void OnLayoutObjectWindow_Clicked(object sender, EventArgs e)
        {
            LayoutObjectWindow_Clicked?.Invoke(sender, e);
        }

        public LayoutObjectWindow()
        {

            InitializeComponent();

        }

        /// <summary>
        /// Applies the camera's angles right after InitializeComponent, since the canvases exist
        /// only from then on.
        /// </summary>
        public LayoutObjectWindow(_2xCamera camera)
        {
            InitializeComponent();
            CameraSetting(camera);
        }

        /// <summary>
        /// The sign of phai picks the rotation direction. With phai &gt; 0 and theta = 30, the
        /// front/back canvases turn -60 degrees and the left/right ones turn 30. With phai zero or
        /// below they turn 60 and 330, which is -30, so the rotation is mirrored. Each arrange
        /// canvas takes the angle used by the other axis's group.
        /// </summary>
        public void CameraSetting(_2xCamera camera)
        {
            if (camera.phai > 0)
            {
                canvasFront.LayoutTransform = new RotateTransform(-90 + camera.theta);
                canvasBack.LayoutTransform = new RotateTransform(-90 + camera.theta);
                canvasFBCenter.LayoutTransform = new RotateTransform(-90 + camera.theta);
                canvasFBArrange.LayoutTransform = new RotateTransform(camera.theta);

                canvasLeft.LayoutTransform = new RotateTransform(camera.theta);
                canvasRight.LayoutTransform = new RotateTransform(camera.theta);
                canvasLRCenter.LayoutTransform = new RotateTransform(camera.theta);
                canvasLRArrange.LayoutTransform = new RotateTransform(-90 + camera.theta);
            }
            else
            {
                canvasFront.LayoutTransform = new RotateTransform(+90 - camera.theta);
                canvasBack.LayoutTransform = new RotateTransform(+90 - camera.theta);
                canvasFBCenter.LayoutTransform = new RotateTransform(+90 - camera.theta);
                canvasFBArrange.LayoutTransform = new RotateTransform(360 - camera.theta);

                canvasLeft.LayoutTransform = new RotateTransform(360 - camera.theta);
                canvasRight.LayoutTransform = new RotateTransform(360 - camera.theta);
                canvasLRCenter.LayoutTransform = new RotateTransform(360 - camera.theta);
                canvasLRArrange.LayoutTransform = new RotateTransform(+90 - camera.theta);
            }
        }

        public void CameraThetaChanged(_2xCamera camera)
        {
            CameraSetting(camera);
        }

        /// <summary>
        /// With count below 2, including zero or negative values, all four buttons are disabled.
        /// Exactly 2 enables every button except buttonFBArrange, and 3 or more enables all four.
        /// Only these four buttons are changed here.
        /// </summary>
        public void ModelSelectionChange(int count)
        {
            if (count < 2)
            {
                buttonFront.IsEnabled = false;
                buttonFBCenter.IsEnabled = false;
                buttonFBArrange.IsEnabled = false;

                buttonBack.IsEnabled = false;
            }
            else if (count < 3)
            {
                buttonFront.IsEnabled = true;
                buttonFBCenter.IsEnabled = true;
                buttonFBArrange.IsEnabled = false;

                buttonBack.IsEnabled = true;
            }
            else
            {
                buttonFront.IsEnabled = true;
                buttonFBCenter.IsEnabled = true;
                buttonFBArrange.IsEnabled = true;

                buttonBack.IsEnabled = true;
            }
        }

        private void ButttonClose_Clicked(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Undo is only announced, with this window as sender; the subscriber has to carry it out.
        /// </summary>
        private void ButtonUndo_Click(object sender, RoutedEventArgs e)
        {
            OnLayoutObjectWindow_Undo(EventArgs.Empty);
        }

        /// <summary>
        /// Raised after the window has closed, whether through the close button or some other way.
        /// </summary>
        private void MetroWindow_Closed(object sender, EventArgs e)
        {
            OnLayoutObjectWindow_Closed(EventArgs.Empty);
        }

        private void ButtonLayout_Click(object sender, RoutedEventArgs e)
        {
            OnLayoutObjectWindow_Clicked(sender, EventArgs.Empty);
        }

    }
}
