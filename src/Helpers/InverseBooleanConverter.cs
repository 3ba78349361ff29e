/*
 * Negates a bool for one-way bindings.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Eveditor.Helpers
{
    [ValueConversion(typeof(bool), typeof(bool))]
    public class InverseBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The target type must be exactly bool. A bool? target, such as a ToggleButton's
            // IsChecked, throws here.
            if (targetType != typeof(bool))
                throw new InvalidOperationException("The target must be a boolean");
            return !(bool)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // ConvertBack throws, so a two-way binding fails when it writes back.
            throw new NotSupportedException();
        }
    }
}
