/*
 * Adds no state or commands beyond ViewModelBase; the constructor only hands the navigation and
 * scanner services to the base class.
 */
using Xamarin.Forms;
using Soltetia.BELVERIX.DataLayer;
using Soltetia.BELVERIX.MessageHandler;
using Soltetia.BELVERIX.DorreRo.Controls;
using Soltetia.BELVERIX.DorreRo.Helpers;
using Xamarin.Forms.PlatformConfiguration;
using Soltetia.BELVERIX.DorreRo.Services;

namespace Soltetia.BELVERIX.DorreRo.ViewModels
{ 
    /// <summary>
    /// Declares no fields or members, so any behaviour comes from ViewModelBase and the two
    /// services passed in.
    /// </summary>
    public class AboutViewModel : ViewModelBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="navigationService"></param>
        /// <param name="scannerService"></param>
        public AboutViewModel(IModalNavigationService navigationService, ITBRSScannerService scannerService)
            : base(navigationService, scannerService)
        {
             
        }
    }
}
