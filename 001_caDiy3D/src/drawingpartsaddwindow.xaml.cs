/*
 * Hosts a tool window whose radio buttons choose which kind of drawing part is being added:
 * dimension, protractor, comment, screw or picture. Each selection, the add-to-floor button and
 * the window's closing are forwarded to the owner as public events. The owner can push its current
 * mode back in through the mode constructor or DrawingPartsAddModeChanged. Both go through
 * DrawingPartsItemCheck, which checks the matching radio button and decides whether the
 * add-to-floor button can be used.
 */
using MahApps.Metro.Controls;
using System;
using System.Windows;
using System.Windows.Controls;

using MaterialDesignThemes.Wpf;


namespace caDiy3D
{
    /// <summary>
    /// DrawingPartsAddWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class DrawingPartsAddWindow : MetroWindow
    {
        /// <summary>
        /// Raised from MetroWindow_Closed after the window has closed, so subscribers learn the
        /// window is gone.
        /// </summary>
        public event EventHandler<EventArgs> DrawingPartsWindow_Closed;
        protected virtual void OnDrawingPartsWindow_Closed(EventArgs e)
        {
            DrawingPartsWindow_Closed?.Invoke(this, e);
        }

        /// <summary>
        /// The five radio-button events below pass on the radio button as sender and the original
        /// routed arguments, so a subscriber can inspect the source control.
        /// </summary>
        public event EventHandler<RoutedEventArgs> DimensionButton_Clicked;
        protected virtual void OnDimensionButton_Clicked(object sender, RoutedEventArgs e)
        {
            DimensionButton_Clicked?.Invoke(sender, e);
        }

        public event EventHandler<RoutedEventArgs> ProtractorButton_Clicked;
        protected virtual void OnProtractorButton_Clicked(object sender, RoutedEventArgs e)
        {
            ProtractorButton_Clicked?.Invoke(sender, e);
        }

        public event EventHandler<RoutedEventArgs> CommentButton_Clicked;
        protected virtual void OnCommentButton_Clicked(object sender, RoutedEventArgs e)
        {
            CommentButton_Clicked?.Invoke(sender, e);
        }

        public event EventHandler<RoutedEventArgs> ScrewButton_Clicked;
        protected virtual void OnScrewButton_Clicked(object sender, RoutedEventArgs e)
        {
            ScrewButton_Clicked?.Invoke(sender, e);
        }

        public event EventHandler<RoutedEventArgs> PictureButton_Clicked;
        protected virtual void OnPictureButton_Clicked(object sender, RoutedEventArgs e)
        {
            PictureButton_Clicked?.Invoke(sender, e);
        }

        public event EventHandler<RoutedEventArgs> PartsToFloorButton_Clicked;
        protected virtual void OnPartsToFloorButton_Clicked(object sender, RoutedEventArgs e)
        {
            PartsToFloorButton_Clicked?.Invoke(sender, e);
        }

        /// <summary>
        /// Used by new DrawingPartsAddWindow() with no arguments, because C# prefers this overload
        /// over the one whose only parameter is optional, so no radio button is checked by code
        /// here.
        /// </summary>
        public DrawingPartsAddWindow()
        {

            InitializeComponent();

        }

        /// <summary>
        /// Checks the item for the given mode right after InitializeComponent; the named controls
        /// exist only after that call, so the order matters.
        /// </summary>
        public DrawingPartsAddWindow(ModelingMode drawingPartsMode = ModelingMode.eModelingDimension)
        {
            InitializeComponent();
            DrawingPartsItemCheck(drawingPartsMode);
        }


        /// <summary>
        /// Setting IsChecked to true raises that button's Checked event only when it was unchecked.
        /// Through the tbRadio handlers below, this can also re-raise the matching *_Clicked event
        /// to subscribers. Passing the mode that is already shown raises nothing.
        /// </summary>
        public void DrawingPartsItemCheck(ModelingMode drawingPartsMode)
        {
            switch (drawingPartsMode)
            {
                case ModelingMode.eModelingDimension:
                    tbRadioAddDimensionLine.IsChecked = true;
                    break;

                case ModelingMode.eModelingProtractor:
                    tbRadioAddProtractor.IsChecked = true;
                    break;

                case ModelingMode.eModelingComment:
                    tbRadioAddComment.IsChecked = true;
                    break;

                case ModelingMode.eModelingScrew:
                    tbRadioAddScrew.IsChecked = true;
                    break;

                case ModelingMode.eModelingPicture:
                    tbRadioAddPicture.IsChecked = true;
                    break;

                // Any other ModelingMode value falls back to the dimension line item.
                default:
                    tbRadioAddDimensionLine.IsChecked = true;
                    break;
            }

            // The add-to-floor button is disabled only for screw mode; every other mode enables
            // it, including values that reach the default branch.
            if (drawingPartsMode == ModelingMode.eModelingScrew)
            {
                ButtonAddPartsToFloor.IsEnabled = false;
            }
            else
            {
                ButtonAddPartsToFloor.IsEnabled = true;
            }

        }

        private void ButttonClose_Clicked(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Forwards the window's own Closed event with its sender, whether the window was closed by
        /// the close button or some other way.
        /// </summary>
        private void MetroWindow_Closed(object sender, EventArgs e)
        {
            DrawingPartsWindow_Closed?.Invoke(sender, e);
        }


        private void tbRadioAddDimensionLine_Checked(object sender, RoutedEventArgs e)
        {

            OnDimensionButton_Clicked(sender, e);

        }

        private void tbRadioAddProtractor_Checked(object sender, RoutedEventArgs e)
        {

            OnProtractorButton_Clicked(sender, e);

        }

        private void tbRadioAddComment_Checked(object sender, RoutedEventArgs e)
        {

            OnCommentButton_Clicked(sender, e);

        }

        private void tbRadioAddScrew_Checked(object sender, RoutedEventArgs e)
        {

            OnScrewButton_Clicked(sender, e);

        }

        private void tbRadioAddPicture_Checked(object sender, RoutedEventArgs e)
        {

            OnPictureButton_Clicked(sender, e);

        }

        /// <summary>
        /// Lets the owner keep the radio selection in step when the mode changes outside this
        /// window.
        /// </summary>
        public void DrawingPartsAddModeChanged(ModelingMode drawingPartsMode)
        {
            DrawingPartsItemCheck(drawingPartsMode);
        }

        /// <summary>
        /// Forwards the add-to-floor click; while screw mode is selected this button is disabled,
        /// so no event comes from it then.
        /// </summary>
        private void ButtonAddPartsToFloor_Click(object sender, RoutedEventArgs e)
        {
            OnPartsToFloorButton_Clicked(sender, e);
        }
    }
}
