/*
 * Returns true when a bound integer equals the number given as the string converter parameter; for
 * example, value 2 with parameter "2" gives true, and a null or non-int value is read as 0, so it
 * matches "0".
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using System.Globalization;

namespace Soltetia.BELVERIX.DorreRo.Converters
{
    public class ConvertIntToBool : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int? intValue = value as int?;
            int parameterValue = int.Parse((string)parameter);
            return intValue.GetValueOrDefault() == parameterValue;
       }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
