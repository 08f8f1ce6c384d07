/*
 * Converts a nullable short to text and back, mapping null to empty text and mapping empty or
 * unparsable text to null.
 */
using System;
using Xamarin.Forms;

namespace Soltetia.BELVERIX.DorreRo.Converters {
	public class NullableShortToStringConverter : IValueConverter {

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The cast accepts null and a boxed short, but throws for other boxed types such as
            // int.
            short? shVal = (short?)value;
            if (value == null)
            {
                return "";
            }
            else if (!shVal.HasValue)
            {
                return "";
            }

            return shVal.Value.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string strValue = value as string;
            if (!String.IsNullOrEmpty(strValue))
            {
                short num;
                // TryParse rejects values outside -32768..32767, so "40000" gives null.
                if (short.TryParse(strValue, out num))
                {
                    return num;
                }
            }
            return null;
        }

    }
}
