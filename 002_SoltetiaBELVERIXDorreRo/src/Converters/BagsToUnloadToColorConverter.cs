/*
 * Colors a count of bags to unload red when it is above zero. While the active flight on the
 * scanner service is an arrival, the color is blue whatever the count. The service is looked up
 * from the FreshMvvm container on every conversion, so the color follows whichever flight is
 * active at that moment.
 */
using System;
using Xamarin.Forms;
using System.Globalization;
using FreshMvvm;
using Soltetia.BELVERIX.DorreRo.Services;
using Soltetia.BELVERIX.MessageHandler;

namespace Soltetia.BELVERIX.DorreRo.Converters
{
    public class BagsToUnloadToColorConverter:IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var service = FreshIOC.Container.Resolve<ITBRSScannerService>();
            BELVERIXFlightData flight = service?.ActiveFlightData;
            if(flight!=null && flight.IsArrival)
            {
                return Color.Blue;
            }
            if ((int)value>0)
            {
                return Color.Red;
            }
            return Color.Blue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
