/*
 * A view model for the camera scanner page that, on each scan result, goes back from this view and
 * then broadcasts the scanned text through MessagingCenter under the ScanData message key.
 * Listeners subscribe by IBarcodeDatasource, so the sender is typed as that interface.
 */
using System;
using System.Windows.Input;
using Soltetia.BELVERIX.DorreRo.Services;
using Xamarin.Forms;
using ZXing;

namespace Soltetia.BELVERIX.DorreRo.ViewModels
{
    public class CameraScannerViewModel : ViewModelBase, IBarcodeDatasource
    {
        public ICommand ScanResultCommand
        {
            get
            {
                // Each read of the property builds a new Command. The Result passed in supplies
                // the Text that is sent, and the send happens only after the back navigation has
                // been awaited.
                return new Command<Result>((obj) =>
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        //Close this View
                        await NavigationService.GoBackAsync(true);
                        //All messages on Main thread...iOS no likey otherwise.
                        MessagingCenter.Send<IBarcodeDatasource, string>(this, IBarcodeDatasourceMessages.ScanData.ToString(), obj.Text);
                    });
                });
            }
        }

        public CameraScannerViewModel(IModalNavigationService navigationService, ITBRSScannerService scannerService) : base(navigationService, scannerService)
        {
        }

        public string Info { get { return "Camera scanner"; } }
    }
}
