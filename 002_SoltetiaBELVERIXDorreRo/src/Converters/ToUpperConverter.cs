/*
 * Upper-cases string values in both directions using the current culture's rules, so text typed
 * into a bound field is also stored in upper case; null passes through unchanged.
 */
using System;
using Xamarin.Forms;
using System.Globalization;

namespace Soltetia.BELVERIX.DorreRo.Converters
{
    public class ToUpperConverter:IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value!= null)
            {
                value = (value as string).ToUpper();
            }         
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                value = (value as string).ToUpper();
            }
            return value;
        }
    }
}
