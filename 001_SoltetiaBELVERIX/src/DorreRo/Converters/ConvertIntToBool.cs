/*
 * Returns true when the bound int equals the integer given as the converter parameter.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Soltetia.BELVERIX.DorreRo.Converters
{
  public class ConvertIntToBool : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // A null or non-int value becomes null here and then 0, so with parameter "0" it yields
      // true.
      var intValue = value as int?;
      // The parameter must be a numeric string, or this throws.
      var processValue = Int32.Parse((string)parameter);
      return intValue.GetValueOrDefault()==processValue;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new NotImplementedException();
    }
  }
}
