/*
 * Formats a flight as flight/date/origin/destination, with the date text from
 * AirlineDateTimeConverter, and appends bag counts only when the NotLoaded count is known.
 */
using System;
using Soltetia.BELVERIX.MessageHandler;
using Xamarin.Forms;

namespace Soltetia.BELVERIX.DorreRo.Converters
{
    public class FormatFlightAndBagCountsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            BELVERIXFlightData flight = value as BELVERIXFlightData;

            if (flight==null)
            {
                return "<null>";
            }

            // A null NotLoaded is taken to mean the counts are absent. BagCounts itself must be
            // non-null here.
            if (  flight.BagCounts.NotLoaded !=null ) 
            {
                // Arrivals show offloaded over the sum of all three counts, e.g. 2 offloaded, 5
                // loaded and 3 not loaded give " 2/10". Null counts count as zero.
                if (flight.IsArrival)
                {
                    return $"{flight.Flight}/{AirlineDateTimeConverter.ToAirlineDate(flight.DeptDate)}/{flight.Origin}/{flight.Destination} {flight.BagCounts.Offloaded.GetValueOrDefault()}/{flight.BagCounts.Loaded.GetValueOrDefault() + flight.BagCounts.NotLoaded.GetValueOrDefault() + flight.BagCounts.Offloaded.GetValueOrDefault()}";
                }
                // Departures show loaded over loaded plus not loaded, e.g. 5 loaded and 3 not
                // loaded give " 5/8".
                return $"{flight.Flight}/{AirlineDateTimeConverter.ToAirlineDate(flight.DeptDate)}/{flight.Origin}/{flight.Destination} {flight.BagCounts.Loaded.GetValueOrDefault()}/{flight.BagCounts.Loaded.GetValueOrDefault() + flight.BagCounts.NotLoaded.GetValueOrDefault()}";
            }
            else
            {
                return flight.Flight + "/" + AirlineDateTimeConverter.ToAirlineDate(flight.DeptDate) + "/" + flight.Origin + "/" + flight.Destination;
            }
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

}
