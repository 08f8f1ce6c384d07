/*
 * Builds a bag's title line from tag number, destination and passenger name joined by " - ".
 */
using System;
using Soltetia.BELVERIX.MessageHandler;
using Xamarin.Forms;

namespace Soltetia.BELVERIX.DorreRo.Converters {
  public class FormatBagTitle : IValueConverter {
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      BELVERIXBagData bag = value as BELVERIXBagData;
      if(bag!=null)
      {
        // Concatenation turns a null member into empty text, e.g. a null name gives a title ending
        // in " - ".
        return bag.TagNr+" - "+bag.Destination+" - "+bag.PaxName;
      }
      return "<null>";
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      throw new NotImplementedException();
    }
  }

}
