/*
 * Turns a boolean into green for true and red for everything else, including false, null and
 * values that are not booleans; ConvertBack throws.
 */
using System;
using Xamarin.Forms;
using System.Globalization;

namespace Soltetia.BELVERIX.DorreRo.Converters
{
    public class BoolToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool && ((bool)value))
            {
                return Color.Green;
            }
            return Color.Red;
            

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
