using System;
using System.Globalization;
using Xamarin.Forms;

namespace CountDown.Converters
{
    /// <summary>
    /// Whole days from today to the expiration date; a past date gives a negative count.
    /// </summary>
    public class ExpirationToDayConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (int)(((DateTime)value).Date - DateTime.Today).TotalDays;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
