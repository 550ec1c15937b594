/*
 * Maps a defined enum value to its member name for Xamarin.Forms bindings and returns null
 * otherwise; ConvertBack always returns 0.
 */
using System;
using Xamarin.Forms;

namespace lorrifen
{
    public class EnumToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The parameter must be a string but is never read; an undefined value, such as a cast
            // 99, fails IsDefined.
            if (parameter is string && value is System.Enum
                && Enum.IsDefined(value.GetType(), value) == true)
            {
                return Enum.GetName(value.GetType(), value);
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return 0;
        }
    }
}
