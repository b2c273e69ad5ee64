/*
 * Dialog for choosing a length. The user takes the shown maximum or minimum, or enters any length,
 * optionally through a Calculator dialog opened beside the calculator button, and OK or Cancel
 * sets DialogResult. Picking max or min copies that value and locks the entry box and calculator
 * button, and checking the any-length option unlocks them. The calculator's OK copies a parsed
 * number into the entry box.
 */
using MahApps.Metro.Controls;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;

namespace caDiy3D {
    /// <summary>
    /// LengthWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class LengthWindow : MetroWindow {
        Calculator calcDialog;

        public LengthWindow() {
            InitializeComponent();
        }

        /// <summary>
        /// Selecting all and focusing on hover lets typed input replace the current value at once.
        /// </summary>
        private void textBoxLength_MouseEnter(object sender, MouseEventArgs e) {
            AnyLengthText.SelectAll();
            AnyLengthText.Focus();
        }

        private void buttonOK_Click(object sender, RoutedEventArgs e) {
            DialogResult = true;
        }

        private void buttonCancel_Click(object sender, RoutedEventArgs e) {
            DialogResult = false;
        }

        private void SetMaxLength_Click(object sender, RoutedEventArgs e) {
            AnyLengthText.Text = MaxLengthText.Text;
            AnyLengthText.IsEnabled = buttonCalculator.IsEnabled = false;
        }

        private void SetMinLength_Click(object sender, RoutedEventArgs e) {
            AnyLengthText.Text = MinLengthText.Text;
            AnyLengthText.IsEnabled = buttonCalculator.IsEnabled = false;
        }

        private void buttonCalculator_Click(object sender, RoutedEventArgs e) {
            // Passed to Calculator as its starting value.
            float resultValue = 0.0f; // 필요할 경우 값 설정 가능! 일단은 0으로 시작.
            // The button's top-left corner in screen pixels is the calculator's starting position,
            // adjusted below using this window's Height and Width.
            Point calcPoint = buttonCalculator.PointToScreen(new Point(0, 0));

            WindowInteropHelper helper = new WindowInteropHelper(this);
            // Bounds of the monitor holding this window; the working-area sizes below come from
            // the primary screen instead.
            System.Drawing.Rectangle screenRect = System.Windows.Forms.Screen.FromHandle(helper.Handle).Bounds;


            double screenHeight = screenRect.Height;
            double screenWidth = screenRect.Width;
            double workingHeight = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height;
            double workingWidth = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width;

            // Height 설정

            if (calcPoint.Y < 0 && calcPoint.Y + workingHeight > Height)
            {
                // On a monitor above the primary (negative Y), the point ends up well above the
                // button. For example, Y=-100 and Height=300 give 200>0, so Y becomes -300, then
                // -600.
                if (calcPoint.Y + Height > 0)
                    calcPoint.Y -= (calcPoint.Y + Height); // 현재 창에 의한 보정.
                calcPoint.Y -= Height; // 버튼 영역으로 올려 줌.
            }
            if (calcPoint.Y <= workingHeight)
            {
                // Inside the primary's working height, the point moves up only when more than
                // Height lies above it. For example, Y=700, Height=300 and screenHeight=900 give
                // 1000>900, so Y becomes 600, then 300.
                if (calcPoint.Y > Height)
                {
                    if (calcPoint.Y + Height > screenHeight)
                        calcPoint.Y -= (calcPoint.Y + Height - screenHeight); // 현재 창에 의한 보정.
                    calcPoint.Y -= this.Height; // 버튼 영역으로 올려줌.
                }
            }
            else
            {
                // Below the primary screen, the same rule applies with every bound offset by
                // workingHeight.
                if (calcPoint.Y - workingHeight > Height)
                {
                    if (calcPoint.Y + Height > screenHeight + workingHeight)
                        calcPoint.Y -= (calcPoint.Y + Height - (screenHeight + workingHeight)); // 현재 창에 의한 보정.
                    calcPoint.Y -= Height; // 버튼 영역으로 올려줌.
                }
            }

            // Width 설정

            if (calcPoint.X < 0)
            {
                // Horizontally, the point shifts left by Width when the window would cross zero,
                // the screen width, or screenWidth plus workingWidth, depending on which region X
                // lies in.
                if (calcPoint.X + Width > 0)
                    calcPoint.X -= Width;
            }
            else if (calcPoint.X <= workingWidth)
            {
                if (calcPoint.X + Width > screenWidth)
                    calcPoint.X -= Width;
            }
            else
            {
                if (calcPoint.X + Width > screenWidth + workingWidth)
                    calcPoint.X -= Width;
            }

            // A new Calculator is built on each click, and its handlers are attached before
            // ShowDialog, which blocks until a handler sets DialogResult.
            calcDialog = new Calculator(resultValue);
            calcDialog.OKCancel.Visibility = Visibility.Visible;
            calcDialog.WindowStyle = WindowStyle.ToolWindow;
            calcDialog.Title = caDiy3D.Properties.Resources.mainmenurbtBtnAlignLength;
            calcDialog.Left = calcPoint.X;
            calcDialog.Top = calcPoint.Y;
            calcDialog.ButtonCancel.Click += Calculator_Cancel_Click;
            calcDialog.ButtonOk.Click += Calculator_OK_Click;
            calcDialog.ShowDialog();
        }

        void Calculator_Cancel_Click(object sender, RoutedEventArgs e) {
            // Cancel closes the calculator and leaves AnyLengthText unchanged.
            calcDialog.OKCancel.Visibility = Visibility.Collapsed;
            calcDialog.DialogResult = true;
        }

        void Calculator_OK_Click(object sender, RoutedEventArgs e) {
            float value = 0.0f;
            // Any text float.TryParse accepts, including zero or negative values, is copied as
            // typed. Unparsable text leaves the box as it was.
            if (calcDialog.Calculation.Text != null && float.TryParse(calcDialog.Calculation.Text, out value)) {
                if (value > 0.0f)
                    AnyLengthText.Text = calcDialog.Calculation.Text;
                else
                    AnyLengthText.Text = calcDialog.Calculation.Text;
            }
            calcDialog.OKCancel.Visibility = Visibility.Collapsed;
            calcDialog.DialogResult = true;
        }

        private void SetAnyLength_Click(object sender, RoutedEventArgs e) {
            // Unchecking does not disable the box again; only the max and min buttons do that.
            if (SetAnyLength.IsChecked == true) {
                AnyLengthText.IsEnabled = buttonCalculator.IsEnabled = true;
            }
        }
    }
}
