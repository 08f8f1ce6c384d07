/*
 * Shows who scanned a bag and when, as "ScannedBy - ScanTime", using the default string forms of
 * both values; it gives an empty string when the value is not a BELVERIXBagData.
 */
using System;
using System.Globalization;
using Soltetia.BELVERIX.MessageHandler;
using Xamarin.Forms;

namespace Soltetia.BELVERIX.DorreRo.Converters
{
    public class FormatBagScanDetail : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var tag = value as BELVERIXBagData;
            if (tag != null)
            {
                return $"{tag.ScannedBy} - {tag.ScanTime}";
            }
            return "";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
