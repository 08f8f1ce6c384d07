/*
 * Binds an integer to editable text. Toward the view it formats the number; back from the view it
 * parses the text and clamps it to limits given in the converter parameter.
 */
using System;
using Xamarin.Forms;
using System.Globalization;

namespace Soltetia.BELVERIX.DorreRo.Converters
{
    public class IntToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                int p = (int)value;
                return p.ToString();
            }
            catch (Exception)
            {
                // A null or non-int value returns null instead of throwing.
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                var ret = int.Parse((string)value);
                if(parameter is string)
                {
                    // The parameter is either "min|max" or a single maximum. With "1|99", "0"
                    // becomes 1 and "150" becomes 99; with "50", only values above 50 are cut and
                    // there is no lower limit.
                    var param = ((string)parameter).Split(new[] { '|' }, 2);
                    if(param.Length==2)
                    {
                        var min = int.Parse(param[0]);
                        var max = int.Parse(param[1]);
                        if(ret<min)
                        {
                            ret = min;
                        }
                        else if (ret > max)
                        {
                            ret = max;
                        }
                    }
                    else
                    {
                        var max = int.Parse(param[0]);
                        if (ret > max)
                        {
                            ret = max;
                        }
                    }

                }
                return ret;
            }
            catch (Exception)
            {
                // Text that does not parse, or a limit that does not parse, yields null rather
                // than an exception.
                return null;
            }
        }
    }
}
