/*
 * Chooses the text color for a bag from its BagStateEnum state, for one-way display bindings.
 */
using System;
using Xamarin.Forms;
using System.Globalization;
using Soltetia.BELVERIX.MessageHandler;
using Soltetia.BELVERIX.DataLayer;

namespace Soltetia.BELVERIX.DorreRo.Converters
{
    public class BagStateToTextColorConverter : IValueConverter
    {
        /// <summary>
        /// Unloaded and LoadNotAllowed share gray and __Init is light gray. Any other state, or a
        /// value that is not BELVERIXBagData, gives black.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var tag = value as BELVERIXBagData;
            if(tag != null)
            {
                // States are compared one by one and the first equal one wins, so each state
                // matches at most one branch; a state listed nowhere, such as Loaded, falls
                // through to black.
                if(tag.State == BagStateEnum.RequestUnload)
                {
                    return Color.Red;
                }
                else if (tag.State == BagStateEnum.LoadAllowed)
                {
                    return Color.Green;
                }
                else if (tag.State == BagStateEnum.Unloaded)
                {
                    return Color.Gray;
                }
                else if (tag.State == BagStateEnum.LoadNotAllowed)
                {
                    return Color.Gray;
                }
                else if (tag.State == BagStateEnum.None)
                {
                    return Color.LightGray;
                }
            }
            return Color.Black;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Display only: converting a color back into a bag is not supported and throws.
            throw new NotImplementedException();
        }
    }
}
