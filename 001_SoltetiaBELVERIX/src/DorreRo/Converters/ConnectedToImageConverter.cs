/*
 * Turns a connection flag into a status image file name: false gives the red circle and true the
 * green one.
 */
using System;
using Xamarin.Forms;

namespace Soltetia.BELVERIX.DorreRo.Converters {
  internal class ConnectedToImageConverter : IValueConverter {
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
		// The value must be a boxed bool, so a null value throws on the cast.
		if (!(bool)value) return "circle_red.png";
        return "circle_green.png";
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      throw new NotImplementedException();
    }
  }

}
