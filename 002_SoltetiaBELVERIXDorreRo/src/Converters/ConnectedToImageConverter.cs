/*
 * Picks a green or red circle image name from a connection flag, green for true; the value is
 * unboxed directly, so it must be a boxed bool.
 */
using System;
using Xamarin.Forms;
using System.Globalization;

namespace Soltetia.BELVERIX.DorreRo.Converters
{
    class ConnectedToImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(bool)value)
            {
                return "circle_red.png";
            }

            return "circle_green.png";

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
