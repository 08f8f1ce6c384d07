/*
 * Formats a bag as its State and Location joined by " - ", with the enum's name used for State.
 */
using System;
using Soltetia.BELVERIX.MessageHandler;
using Xamarin.Forms;

namespace Soltetia.BELVERIX.DorreRo.Converters {
  public class FormatBagDetail : IValueConverter {
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      BELVERIXBagData bag = value as BELVERIXBagData;
      if(bag!=null)
      {
        return string.Format("{0} - {1}", bag.State, bag.Location);
      }
      // A null or non-bag value shows the literal "<null>" placeholder, not empty text.
      return "<null>";
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      throw new NotImplementedException();
    }
  }

}
