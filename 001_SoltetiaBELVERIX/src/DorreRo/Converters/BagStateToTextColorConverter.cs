/*
 * Maps a bag's State to a text color for display bindings: RequestUnload is red, LoadAllowed is
 * green, Unloaded and LoadNotAllowed are both gray, and Default is light gray.
 */
using System;
using Soltetia.BELVERIX.DataLayer;
using Soltetia.BELVERIX.MessageHandler;
using Xamarin.Forms;

namespace Soltetia.BELVERIX.DorreRo.Converters
{
    public class BagStateToTextColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            BELVERIXBagData bag = value as BELVERIXBagData;
            if (bag != null)
            {
                if (bag.State == BagStateEnum.RequestUnload)
                {
                    return Color.Red;
                }
                else if(bag.State == BagStateEnum.LoadAllowed)
                {
                    return Color.Green;
                }
                else if (bag.State == BagStateEnum.Unloaded)
                {
                    return Color.Gray;
                }
                else if (bag.State == BagStateEnum.LoadNotAllowed)
                {
                    return Color.Gray;
                }
                else if (bag.State == BagStateEnum.Default)
                {
                    return Color.LightGray;
                }
                
            }
            // Black is returned for a null or non-bag value, and for any state value not tested
            // above.
            return Color.Black;  //everything else
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only one-way use is supported, so a two-way binding that writes back throws here.
            throw new NotImplementedException();
        }
    }
}
