/*
 * Picks a color for a bags-to-unload count. It reads the active flight from the scanner service,
 * which it resolves through Caliburn's IoC container, not from the binding, so a flight change
 * alone does not re-run the converter.
 */
using System;
using Caliburn.Micro;
using Soltetia.BELVERIX.DataLayer;
using Soltetia.BELVERIX.MessageHandler;
using Soltetia.BELVERIX.DorreRo.Services;
using Xamarin.Forms;

namespace Soltetia.BELVERIX.DorreRo.Converters
{
    public class BagsToUnloadToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            ITBRSScannerService scannerService = IoC.Get<ITBRSScannerService>();
            // A null service or no active flight counts as not arrival, so the count alone
            // decides.
            BELVERIXFlightData flight = scannerService?.ActiveFlightData;
            bool isArrival = flight != null && flight.IsArrival;

            // if arrival - then UnloadCount means bags that are onboard at the start of the flight
            // always view this as offload
            if (isArrival) return Color.Blue; 

            // otherwise - 
            int bagsToUnload = (int)value;
            // For departures, any positive count, e.g. 3, gives red, and zero or a negative count
            // gives blue. The value must be a boxed int, or the cast above throws.
            if (bagsToUnload > 0)
            {
                return Color.Red;
            }
            else
            {
                return Color.Blue;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
