/*
 * Turns a binding's collection of validation errors into one display string, one error message per
 * line.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using GalaSoft.MvvmLight;

namespace Eveditor.Helpers {
    [ValueConversion(typeof(ReadOnlyObservableCollection<ValidationError>), typeof(String))]
    public class ValidationErrorsToStringConverter : IValueConverter {
        public Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture) {
            // In design mode a fixed sample text is returned instead of real errors.
            if (ViewModelBase.IsInDesignModeStatic)
                return "Error notification";
            var errors = value as ReadOnlyObservableCollection<ValidationError>;
            if (errors == null)
                return String.Empty;
            // Messages are joined with newlines, so "A" and "B" give "A\nB"; non-string content
            // becomes an empty line, and an empty collection gives an empty string.
            return String.Join("\n", errors.Select(e => e.ErrorContent as String).ToArray());
        }

        public Object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture) {
            // Only one-way conversion is supported; any write-back throws.
            throw new System.NotImplementedException();
        }
    }
}
