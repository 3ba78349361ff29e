/*
 * One-way WPF converter that turns a variable's attribute flags into a small shell stock icon. It
 * returns a shield for Protected, a lock for Computed, and no image otherwise.
 */
using Eveditor.ViewModel;
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace Eveditor.Helpers
{
    [ValueConversion(typeof(VariableAttributes), typeof(ImageSource))]
    public class AttributesImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The cast requires a VariableAttributes value; null or any other type throws.
            var attributes = (VariableAttributes)value;

            // Protected is checked first, so a value that is both Protected and Computed shows only
            // the shield.
            if ((attributes & VariableAttributes.Protected) > 0)
                return StockIconProvider.GetIcon(StockIconProvider.Icon.SIID_SHIELD, StockIconProvider.IconOptions.SHGSI_ICON | StockIconProvider.IconOptions.SHGSI_SMALLICON);

            if ((attributes & VariableAttributes.Computed) > 0)
                return StockIconProvider.GetIcon(StockIconProvider.Icon.SIID_LOCK, StockIconProvider.IconOptions.SHGSI_ICON | StockIconProvider.IconOptions.SHGSI_SMALLICON);

            // Null leaves the bound image empty.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only one-way bindings can use this converter.
            throw new NotImplementedException();
        }
    }
}
