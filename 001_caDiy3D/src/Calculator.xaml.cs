/*
 * Drives a calculator window. Digits, operators, the decimal point, sign change, backspace and
 * equals arrive from button clicks or key presses. ConvertToNumString turns them into text tokens,
 * which are written into the Calculation box. Operators are written as the operator with a space
 * on each side, and the regexes that replace, strip or split operators depend on that spacing.
 * OutputResult passes the text to DataTable.Compute, moves the evaluated expression into Formula
 * and shows the value in Calculation. Three flags shared by all handlers decide whether the next
 * digit appends or replaces, whether a decimal point is still allowed, and whether a result is on
 * screen.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Text.RegularExpressions;

using caDiy3D;

namespace caDiy3D
{
    /// <summary>
    /// Calculator.xaml の相互作用ロジック
    /// </summary>
    public partial class Calculator : MahApps.Metro.Controls.MetroWindow
    {
        /// <summary>
        /// True once the number being typed has a decimal point, so a second one is refused; it is
        /// cleared when a new number starts (operator, result, clear) or when the point is
        /// backspaced away.
        /// </summary>
        bool hasDecimal;
        /// <summary>
        /// When true, digits are appended to Calculation; when false, the next digit replaces its
        /// contents and sets this back to true.
        /// </summary>
        bool inputStatus;
        /// <summary>
        /// Set by OutputResult whenever a result is shown; while set, InputDecimal does nothing and
        /// the next digit starts a new number instead of extending the result.
        /// </summary>
        bool chkresult;

        public Calculator()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Opens with a starting value; inputStatus is set so digits typed next are appended to
        /// that value instead of replacing it.
        /// </summary>
        public Calculator(float num)
        {
            InitializeComponent();
            this.Calculation.Text = num.ToString();
            inputStatus = true;
        }

        void buttonOk_Click(Object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        void buttonCancel_Click(Object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        static Calculator _instance = new Calculator();
        /// <summary>
        /// Hands out one shared window: a new one is created when the current one is missing or not
        /// visible (for example after it was closed), otherwise the visible one is brought to the
        /// front.
        /// </summary>
        public static Calculator Instance
        {
            get
            {
                if (_instance == null || !_instance.IsVisible)
                {
                    _instance = new Calculator();
                }
                else
                {
                    _instance.Activate();
                }
                return _instance;
            }
        }

        private void Numpad_Click(object sender, RoutedEventArgs e)
        {
            // The button's Name, not its caption, selects the input; e.g. a button named Numpad_7
            // becomes "7".
            string key = ((Button)sender).Name.ToString();
            ConvertToNumString(ref key);
            this.InputNumpad(key);
        }

        private void InputNumpad(string num)
        {
            // A digit typed right after a result (both boxes filled, result flag set) clears both
            // flags, so the branch below replaces the result with the new digit instead of
            // appending to it.
            if (Formula.Text != string.Empty && Calculation.Text != string.Empty)
            {
                if (inputStatus && chkresult)
                {
                    inputStatus = false;
                    chkresult = false;
                }
            }

            if (inputStatus)
            {
                Calculation.Text += num;
            }
            else
            {
                // When replacing, the Numpad_10 caption is swapped for the Numpad_0 caption, so a
                // fresh number does not begin with that key's text.
                if (num == Numpad_10.Content.ToString())
                {
                    num = Numpad_0.Content.ToString();
                }

                Calculation.Text = num;
                inputStatus = true;
            }
        }

        private void Functionpad_Click(object sender, RoutedEventArgs e)
        {
            string key = ((Button)sender).Name.ToString();
            ConvertToNumString(ref key);
            this.InputFunctionpad(key);

        }

        private void InputFunctionpad(string func)
        {
            // Matches an operator token (space, one of the listed characters, space) at the end of
            // the text; e.g. "5 + " followed by * becomes "5 * " rather than "5 +  * ".
            string reg = @" [-|+|*|/|.] $";
            // Clearing the result flag lets a shown result become the left operand: after "8" is
            // shown, + gives "8 + " and the next digit is appended to it.
            chkresult = false;

            // With an empty Calculation the operator is dropped, so no operator is written into an
            // empty box.
            if (Calculation.Text.Length != 0)
            {
                if (Regex.IsMatch(Calculation.Text, reg))
                {
                    Calculation.Text = Regex.Replace(Calculation.Text, reg, "");
                }

                Calculation.Text += func;
                hasDecimal = false;
            }
        }

        private void Numpad_Sum_Click(object sender, RoutedEventArgs e)
        {
            this.OutputResult();
        }

        /// <summary>
        /// Picks the expression to evaluate from the cases below, evaluates it and shows formula
        /// and result; when no case applies (e.g. the text ends with an operator) nothing changes.
        /// </summary>
        private void OutputResult()
        {
            string formula;

            // First evaluation: no earlier formula, and Calculation ends with a number, e.g. "5 +
            // 3".
            if (Formula.Text == string.Empty && Regex.IsMatch(Calculation.Text, @"([-]?\d+(.\d+)?)$"))
            {
                formula = Calculation.Text;
            }
            else if (Formula.Text != string.Empty)
            {
                // A result is on screen and Calculation holds a single number, so the last
                // operation is repeated on it. E.g. Formula "5 + 3" and Calculation "8" give " +
                // 3" from the formula, prefixed with "8", so "8 + 3" is evaluated and 11 is shown.
                if (Regex.IsMatch(Calculation.Text, @"^[-]?\d+(.\d+)?$"))
                {
                    formula = Formula.Text;

                    // Only a whole-number last operand matches (\d+), so "5 + 2.5" does not; in
                    // that case the stored formula is evaluated again as it stands.
                    if (Regex.IsMatch(formula, @"(.+)( [-|+|*|/] )(\d+)$"))
                    {
                        formula = Regex.Replace(formula, @"(.+)( [-|+|*|/] )(\d+)$", "$2$3");
                        formula = Calculation.Text + formula;
                    }
                }
                else if (Regex.IsMatch(Calculation.Text, @"^(.+)( [-|+|*|/] )([-]?\d+(.\d+)?)"))
                {
                    // A full expression typed after a result, e.g. "8 * 2", is evaluated as it is.
                    formula = Calculation.Text;
                }
                else
                {
                    return;
                }
            }
            else
            {
                return;
            }

            // DataTable.Compute evaluates the string as a DataColumn expression, so the
            // space-padded operator tokens are read as ordinary arithmetic.
            DataTable dt = new DataTable();

            try
            {
                var result = dt.Compute(formula, "").ToString();
                double num_result = 0;

                // A value that does not parse as a double is shown as "Error", and so is any
                // exception thrown by Compute; in both cases the expression still moves into
                // Formula.
                if (!double.TryParse(result, out num_result))
                {
                    Formula.Text = formula;
                    Calculation.Text = "Error";
                }
                else
                {
                    Formula.Text = formula;
                    Calculation.Text = num_result.ToString();
                }
            }
            catch
            {
                Formula.Text = formula;
                Calculation.Text = "Error";
            }
            finally
            {
                // Runs after success and failure alike, so the next digit replaces what is shown
                // and a decimal point is allowed again.
                chkresult = true;
                hasDecimal = false;
            }
        }

        private void Numpad_Decimal_Click(object sender, RoutedEventArgs e)
        {
            string Decimal = ".";
            this.InputDecimal(Decimal);
        }

        private void InputDecimal(string Decimal)
        {
            // Ignored while digits would replace the text, when the number already has a point, or
            // right after a result.
            if (inputStatus && hasDecimal == false && chkresult == false)
            {
                if (Calculation.Text.Length != 0)
                {
                    // Since both groups are optional, this matches any text ending in a digit:
                    // "12" becomes "12.".
                    if (Regex.IsMatch(Calculation.Text, @"(.+)?( [-|+|*|/] )?(\d)$"))
                    {
                        Calculation.Text += Decimal;
                        hasDecimal = true;
                    }
                    else if (Regex.IsMatch(Calculation.Text, @"[-+*/] $"))
                    {
                        // The text ends with an operator token, as in "5 + ", so a leading zero is
                        // added, giving "5 + 0.".
                        Calculation.Text += "0.";
                        hasDecimal = true;
                    }
                }
                else
                {
                    // An empty box starts the number as "0.".
                    Calculation.Text = "0.";
                    hasDecimal = true;
                }
            }
        }

        private void Numpad_plusminus_Click(object sender, RoutedEventArgs e)
        {
            // pattern1 is a single number, possibly followed by an operator; pattern2 is an
            // expression ending in its last operand. Only that number is negated: "12 + " becomes
            // "-12 + " and "5 + 3" becomes "5 + -3".
            string pattern1 = @"^([-]?\d+(.\d+)?)( [-|+|*|/] )?$";
            string pattern2 = @"^(.+)( [-|+|*|/] )([-]?\d+(.\d+)?)$";

            string num;

            if (inputStatus && Calculation.Text.Length > 0)
            {
                if (Regex.IsMatch(Calculation.Text, pattern1))
                {
                    num = Regex.Replace(Calculation.Text, pattern1, "$1");
                    num = (-1 * double.Parse(num)).ToString();
                    Calculation.Text = Regex.Replace(Calculation.Text, pattern1, num + "$3");
                }
                else if (Regex.IsMatch(Calculation.Text, pattern2))
                {
                    string opt = Regex.Replace(Calculation.Text, pattern2, "$1$2");
                    num = Regex.Replace(Calculation.Text, pattern2, "$3");
                    num = (-1 * double.Parse(num)).ToString();
                    Calculation.Text = opt + num;
                }
            }
        }

        private void Functionpad_ClearAll_Click(object sender, RoutedEventArgs e)
        {
            Calculation.Text = string.Empty;
            Formula.Text = string.Empty;
            // With inputStatus false, the next digit replaces the text, and decimal input is
            // ignored until a digit has been typed.
            inputStatus = false;
            hasDecimal = false;
            chkresult = false;
        }

        private void Functionpad_BackSpace_Click(object sender, RoutedEventArgs e)
        {
            this.InputBackspace();
        }

        private void InputBackspace()
        {
            if (Calculation.Text.Length > 0)
            {
                // Removing a "." allows a decimal point again.
                if (Calculation.Text.Substring(Calculation.Text.Length - 1) == ".")
                {
                    hasDecimal = false;
                }

                int len = Calculation.Text.Length;
                Calculation.Text = Calculation.Text.Remove(len - 1, 1);

                // Deleting the trailing space of an operator token leaves " +" behind, which is
                // removed as well, so "5 + " becomes "5" in one press.
                if (Regex.IsMatch(Calculation.Text, @" [-|+|*|/]$"))
                {
                    Calculation.Text = Regex.Replace(Calculation.Text, @" [-|+|*|/]$", string.Empty);
                }
            }
        }

        private void Calculator_KeyDown(object sender, KeyEventArgs e)
        {
            // The Key enum name goes through the same mapping as button names, e.g. NumPad3 and D3
            // both become "3".
            var key = e.Key.ToString();
            ConvertToNumString(ref key);

            //Numpad
            if ((Key.NumPad0 <= e.Key && e.Key <= Key.NumPad9) ||
                (Key.D0 <= e.Key && e.Key <= Key.D9))
            {
                this.InputNumpad(key);
            }
            //Functionpad
            else if (e.Key == Key.OemMinus || e.Key == Key.Subtract ||
                     e.Key == Key.OemPlus  || e.Key == Key.Add ||
                     e.Key == Key.Oem1     || e.Key == Key.Multiply ||
                     e.Key == Key.Oem2     || e.Key == Key.Divide)
            {
                this.InputFunctionpad(key);
            }
            //Decimal
            else if (e.Key == Key.OemPeriod || e.Key == Key.Decimal)
            {
                this.InputDecimal(key);
            }
            //Answer
            else if (e.Key == Key.Enter || e.Key == Key.Return)
            {
                this.OutputResult();
            }
            //Backspace
            else if (e.Key == Key.Back || e.Key == Key.Delete)
            {
                // Delete acts the same as Backspace; both remove characters from the end of the
                // text.
                this.InputBackspace();
            }
        }

        private void Calculator_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Preview events tunnel before KeyDown, so Enter moves keyboard focus to Numpad_Sum,
            // whose click runs OutputResult, before the key is handled further.
            if (e.Key == Key.Enter || e.Key == Key.Return)
            {
                Keyboard.Focus(Numpad_Sum);
            }
        }

        private void ConvertToNumString(ref string key)
        {
            // Maps a key or button name to the text it inserts. Digits map to themselves,
            // Numpad_10 to "00", operators to the operator with a space on each side, and the
            // period keys to "."; any other name is left unchanged.
            switch (key)
            {
                case "NumPad0":
                case "Numpad_0":
                case "D0":
                    key = "0";
                    break;
                case "NumPad1":
                case "Numpad_1":
                case "D1":
                    key = "1";
                    break;
                case "NumPad2":
                case "Numpad_2":
                case "D2":
                    key = "2";
                    break;
                case "NumPad3":
                case "Numpad_3":
                case "D3":
                    key = "3";
                    break;
                case "NumPad4":
                case "Numpad_4":
                case "D4":
                    key = "4";
                    break;
                case "NumPad5":
                case "Numpad_5":
                case "D5":
                    key = "5";
                    break;
                case "NumPad6":
                case "Numpad_6":
                case "D6":
                    key = "6";
                    break;
                case "NumPad7":
                case "Numpad_7":
                case "D7":
                    key = "7";
                    break;
                case "NumPad8":
                case "Numpad_8":
                case "D8":
                    key = "8";
                    break;
                case "NumPad9":
                case "Numpad_9":
                case "D9":
                    key = "9";
                    break;
                case "Numpad_10":
                    key = "00";
                    break;
                case "OemMinus":
                case "Subtract":
                case "Functionpad_Subtraction":
                    key = " - ";
                    break;
                case "OemPlus":
                case "Add":
                case "Functionpad_Addition":
                    key = " + ";
                    break;
                case "OemSemicolon":
                case "Multiply":
                case "Functionpad_Multiplication":
                    key = " * ";
                    break;
                case "OemQuestion":
                case "Divide":
                case "Functionpad_Division":
                    key = " / ";
                    break;
                case "OemPeriod":
                case "Decimal":
                    key = ".";
                    break;
            }
        }
    }
}
