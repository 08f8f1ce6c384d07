/*
 * Builds a bag's detail line as its state followed by a location or an exception text; a value
 * that is not a bag shows "<null>".
 */
using System;
using System.Globalization;
using Soltetia.BELVERIX.MessageHandler;
using Soltetia.BELVERIX.DataLayer;
using Xamarin.Forms;

namespace Soltetia.BELVERIX.DorreRo.Converters
{
    public class FormatBagDetail : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var tag = value as BELVERIXBagData;
            if (tag != null)
            {
                // Loaded and RequestUnload bags show their location. Every other state shows its
                // exception text, or nothing after the dash when that text is null, as in
                // "Unloaded - ".
                if (tag.State==BagStateEnum.Loaded||
                    tag.State == BagStateEnum.RequestUnload)
                {
                    return $"{tag.State} - {tag.Location}";
                }
                return $"{tag.State} - {tag.ExceptionData??""}";
            }
            return "<null>";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
