/*
 * Negates a bool binding value, for example to hide a view while a flag is true; the conversion is
 * one-way.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace CountDown.Validation
{
    public class InverseBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any non-bool value, including null, throws rather than converting.
            if (!(value is bool result))
                throw new InvalidOperationException("The target must be a boolean");

            return !result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
