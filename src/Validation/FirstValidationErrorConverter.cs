/*
 * Converts a collection of validation messages into its first message for display, so a label
 * shows one error at a time; the conversion is one-way.
 */
using System.Collections.Generic;
using System.Linq;

namespace CountDown.Validation
{
    public class FirstValidationErrorConverter : Xamarin.Forms.IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Returns null for an empty collection or for any value that is not an
            // ICollection<string>, e.g. no errors gives null.
            return value is ICollection<string> errors && errors.Count > 0 ? errors.ElementAt(0) : null;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
