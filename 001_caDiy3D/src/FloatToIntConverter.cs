using System;
using System.Globalization;
using System.Windows.Data;

namespace caDiy3D
{
    /// <summary>
    /// DataContextのdouble値(100など)をUpDownのint値にbindする対策
    /// </summary>
    public class FloatToIntConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object objValue = value;
            int intValue = 0;
            if (objValue is IConvertible)
            {
                // IConvertible rounds to the nearest integer, with halves going to even, so 100.5
                // becomes 100 and 101.5 becomes 102. Values outside the int range throw
                // OverflowException.
                intValue = ((IConvertible)objValue).ToInt32(null);
            }

            // Values that are not convertible, including null, show as 0.
            return intValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Expects string or numeric input and returns a double. Text that cannot be parsed throws
            // FormatException.
            var paint = value is string ? double.Parse((string)value) : System.Convert.ToDouble(value);
            return paint;
        }
    }
}
