/*
 * Renders a flight as flight number, departure date, origin and destination separated by slashes,
 * with the date written by AirlineDateTimeConverter.ToAirlineDate; any value that is not
 * BELVERIXFlightData shows "<null>".
 */
using System;
using Soltetia.BELVERIX.MessageHandler;
using Xamarin.Forms;
using System.Globalization;

namespace Soltetia.BELVERIX.DorreRo.Converters
{
    public class FormatFlight : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var flight = value as BELVERIXFlightData;
            if(flight ==null)
            {
                return "<null>";
            }
            return $"{flight.Flight}/{AirlineDateTimeConverter.ToAirlineDate(flight.DeptDate)}/{flight.Origin}/{flight.Destination}";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
