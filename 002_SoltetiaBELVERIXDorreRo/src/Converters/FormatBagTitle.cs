/*
 * Builds a bag's title line from tag number, sequence number, destination and passenger name,
 * joined by dashes; a value that is not a bag shows "<null>".
 */
using System;
using Soltetia.BELVERIX.MessageHandler;
using Xamarin.Forms;
using System.Globalization;

namespace Soltetia.BELVERIX.DorreRo.Converters
{
    public class FormatBagTitle : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var tag = value as BELVERIXBagData;
            if(tag!=null)
            {
                // The d3 format pads an integral sequence number to three digits, so 7 shows as
                // 007.
                return $"{tag.TagNr} - {tag.SeqNr:d3} - {tag.Destination} - {tag.PaxName}";
            }
            return "<null>";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
