/*
 * Page model with no behaviour of its own; it only passes the scanner service to ViewModelBase.
 */
using Soltetia.BELVERIX.DorreRo.Services;

namespace Soltetia.BELVERIX.DorreRo.ViewModels
{
    public class AboutViewModel : ViewModelBase
    {
        public AboutViewModel(ITBRSScannerService scannerService) : base(scannerService)
        {
        }
    }
}
