/*
 * Shows a frame that moves when dragged with the left mouse button and offers capture and close
 * buttons. Capturing raises CaptureExecute and then closes the window, and every close raises
 * WindowClosed from the Closed handler.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Runtime.CompilerServices;
using Point = System.Windows.Point;

namespace caDiy3D
{
    public partial class CaptureFrame : Window
    {
        public event EventHandler<EventArgs> WindowClosed;

        protected virtual void OnWindowClosed(EventArgs e)
        {
            WindowClosed?.Invoke(this, e);
        }

        public event EventHandler<EventArgs> CaptureExecute;

        protected virtual void OnCaptureExecute( EventArgs e)
        {
            CaptureExecute?.Invoke(this, e);
        }

        public CaptureFrame()
        {
            InitializeComponent();
            MouseLeftButtonDown += (sender, e) => { DragMove(); };
        }

        private void buttonCapture_Click(object sender, RoutedEventArgs e)
        {

            // CaptureExecute runs while the window is still open, before Close leads to
            // WindowClosed.
            OnCaptureExecute(EventArgs.Empty);
            Close();
        }

        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void CaptureFrame_Closed(object sender, EventArgs e)
        {
            OnWindowClosed(EventArgs.Empty);
        }
    }
}
