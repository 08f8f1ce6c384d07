/*
 * Converts between int and text. On write-back it parses the text and clamps it with a string
 * parameter of the form "min|max" or a single "max".
 */
using System;
using Xamarin.Forms;

namespace Soltetia.BELVERIX.DorreRo.Converters {
	public class IntToStringConverter : IValueConverter {
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      // Any failure, such as a null or non-int value, yields null instead of throwing.
      try
      {
        int num = (int)value;
        return num.ToString();
      }
      catch (Exception)
      {
        return null;
      }
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      try
      {
        int newVal = int.Parse((string)value);
        if (parameter is string)
        {
          var paramString = (string)parameter;
          // Splitting with a count of 2 keeps everything after the first bar in the max part, so
          // "1|5" gives min 1 and max 5, and 0 becomes 1.
          var minMax = paramString.Split(new char[] { '|' }, 2);
          if(minMax.Length == 2)
          {
            int min = int.Parse(minMax[0]);
            int max = int.Parse(minMax[1]);
            if (newVal < min)
            {
              newVal = min;
            }
            else if (newVal > max)
            {
              newVal = max;
            }
          }
          else
          {
            // With no bar the parameter is only an upper limit, e.g. "10" turns 25 into 10 and
            // leaves -3 unchanged.
            int limit = int.Parse(minMax[0]);
            if(newVal > limit)
            {
              newVal = limit;
            }
          }
        }
        return newVal;
      }
      catch (Exception)
      {
        // Unparsable text and a non-numeric parameter both return null.
        return null;
      }
    }
  }
}
