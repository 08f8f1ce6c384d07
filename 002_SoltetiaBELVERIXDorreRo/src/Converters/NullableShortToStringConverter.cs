/*
 * Binds a nullable short to text, showing null as an empty string and parsing edited text back.
 */
using System;
using Xamarin.Forms;
using System.Globalization;

namespace Soltetia.BELVERIX.DorreRo.Converters
{
    public class NullableShortToStringConverter:IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            short? p = (short?)value;
            if(value==null)
            {
                return "";
            }
            if (!p.HasValue)
            {
                return "";
            }
            return $"{p.Value}";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var v = value as string;
            // Empty, non-numeric or out-of-range text all give null and clear the bound value; for
            // example, "40000" is beyond short's limit of 32767.
            if(!string.IsNullOrEmpty(v))
            {
                if(short.TryParse(v, out var retv))
                {
                    return retv;
                }
            } 
            return null;
        }
    }
}
