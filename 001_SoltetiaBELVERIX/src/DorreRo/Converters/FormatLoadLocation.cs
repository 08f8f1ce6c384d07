/*
 * Shows any bound value as its ToString text, and shows null as empty text. Only one-way use is
 * supported.
 */
using System;
using Xamarin.Forms;

namespace Soltetia.BELVERIX.DorreRo.Converters
{
  public class FormatLoadLocation : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      if (value == null)
        return "";
      return value.ToString();
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      throw new NotImplementedException();
    }
  }
}
