/*
 * Negates a bool in both directions, so a two-way binding stays the inverse of its source. A null
 * or non-bool value throws on the cast.
 */
using System;
using Xamarin.Forms;

namespace Soltetia.BELVERIX.DorreRo.Converters {
	public class InvertBoolConverter : IValueConverter {
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      return !(bool)value;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      return !(bool)value;
    }
  }
}
