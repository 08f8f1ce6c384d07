/*
 * Renders the same slash-separated flight line as FormatFlight. When counts are known, it appends
 * a done/total bag figure whose meaning depends on whether the flight is an arrival.
 */
using System;
using System.Collections.Generic;
using Soltetia.BELVERIX.MessageHandler;
using Xamarin.Forms;
using System.Globalization;

namespace Soltetia.BELVERIX.DorreRo.Converters
{
    public class FormatFlightAndBagCountsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var flight = value as BELVERIXFlightData;
            if (flight == null)
            {
                return "<null>";
            }

            // Counts are appended only when NotLoaded has a value; otherwise only the flight line
            // is returned, whatever the other counters hold.
            if(flight.BagCounts.NotLoaded.HasValue)
            {
                if (flight.IsArrival)
                {
                    // Arrivals show offloaded over all bags; for example, 4 offloaded, 0 loaded
                    // and 6 not loaded append "4/10" after a space.
                    return $"{flight.Flight}/{AirlineDateTimeConverter.ToAirlineDate(flight.DeptDate)}/{flight.Origin}/{flight.Destination} {flight.BagCounts.Offloaded.GetValueOrDefault()}/{flight.BagCounts.Loaded.GetValueOrDefault() + flight.BagCounts.NotLoaded.GetValueOrDefault() + flight.BagCounts.Offloaded.GetValueOrDefault()}";
                }
                else
                {
                    // Departures show loaded over loaded plus not loaded, the same figure
                    // FormatBagCounts gives in its default form; for example, 8 and 2 append
                    // "8/10".
                    return $"{flight.Flight}/{AirlineDateTimeConverter.ToAirlineDate(flight.DeptDate)}/{flight.Origin}/{flight.Destination} {flight.BagCounts.Loaded.GetValueOrDefault()}/{flight.BagCounts.Loaded.GetValueOrDefault() + flight.BagCounts.NotLoaded.GetValueOrDefault()}";
                }
            } else
            {
                return $"{flight.Flight}/{AirlineDateTimeConverter.ToAirlineDate(flight.DeptDate)}/{flight.Origin}/{flight.Destination}";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
