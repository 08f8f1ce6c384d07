/*
 * Formats a flight's bag counters as a done/total pair; null counts are taken as zero, and a
 * missing counter object gives an empty string.
 */
using System;
using System.Collections.Generic;
using Soltetia.BELVERIX.MessageHandler;
using System.Globalization;
using Xamarin.Forms;

namespace Soltetia.BELVERIX.DorreRo.Converters
{
   public class FormatBagCounts : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool includeAll = false;
            // The parameter is a Label whose text, parsed as a boolean, selects the form; anything
            // else keeps the loaded form.
            var param = parameter as Label;
            if (param!=null && bool.TryParse(param.Text, out var include))
            {
                includeAll = include;
            }
            var count = value as BELVERIXBagCounters;
            if (count == null)
            {
                return "";
            }
            if(includeAll)
            {
                // Offloaded form: offloaded over all three counts; for example, 3 offloaded, 10
                // loaded and 2 not loaded give "3/15".
                return $"{count.Offloaded.GetValueOrDefault()}/{count.Loaded.GetValueOrDefault() + count.NotLoaded.GetValueOrDefault() + count.Offloaded.GetValueOrDefault()}";
            } else
            {
                // Loaded form: loaded over loaded plus not loaded; for example, 10 and 2 give
                // "10/12".
                return $"{count.Loaded.GetValueOrDefault()}/{count.Loaded.GetValueOrDefault() + count.NotLoaded.GetValueOrDefault()}";
            }
                
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
