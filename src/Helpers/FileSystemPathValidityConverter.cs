/*
 * Colors path text by validity: true maps to a brush of the system control-text color, and false
 * maps to red.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace Eveditor.Helpers
{
    [ValueConversion(typeof(bool), typeof(Brush))]
    public class FileSystemPathValidityConverter : IValueConverter
    {
        /// <summary>
        /// Both brushes are created once and shared by every binding. The control-text color is
        /// read at type initialization, so later system color changes are not picked up.
        /// </summary>
        static readonly Brush Valid;
        static readonly Brush Invalid;

        static FileSystemPathValidityConverter()
        {
            var c = System.Drawing.SystemColors.ControlText;
            Valid = new SolidColorBrush(Color.FromArgb(c.A, c.R, c.G, c.B));
            Invalid = new SolidColorBrush(Colors.Red);
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a bool; null throws.
            var isValid = (bool)value;
            return isValid ? Valid : Invalid;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
