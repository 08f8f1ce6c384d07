/*
 * Shows who scanned a bag and when, as "ScannedBy - ScanTime", using String.Format's default text
 * for each value under the current culture.
 */
using System;
using Soltetia.BELVERIX.MessageHandler;
using Xamarin.Forms;

namespace Soltetia.BELVERIX.DorreRo.Converters
{
    public class FormatBagScanDetail : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            BELVERIXBagData bag = value as BELVERIXBagData;
            if (bag != null)
            {
                return String.Format("{0} - {1}", bag.ScannedBy, bag.ScanTime);
            }
            // A missing bag yields empty text, unlike the title and detail converters, which show
            // "<null>".
            return "";
        }
        
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

}
