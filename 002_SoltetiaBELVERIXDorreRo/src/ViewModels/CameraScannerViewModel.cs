/*
 * Receives a barcode result from a camera scanner page and passes it on as scan data. The command
 * switches to the main thread, closes this page and then publishes the decoded text through
 * MessagingCenter under the ScanData message of IBarcodeDatasource.
 */
using MvvmHelpers.Commands;
using System.Threading.Tasks;
using System.Windows.Input;
using Soltetia.BELVERIX.DorreRo.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using ZXing;

namespace Soltetia.BELVERIX.DorreRo.ViewModels
{
    public class CameraScannerViewModel : ViewModelBase, IBarcodeDatasource
    {
       /// <summary>
       /// Exceptions raised while handling the scan, including those inside the main-thread call,
       /// go to HandleError.
       /// </summary>
       public ICommand ScanResultCommand => new AsyncCommand<Result?>(
                   (obj) => MainThread.InvokeOnMainThreadAsync(async () =>
                  {
                      await HandleScanResultAsync(obj);

                  }),
                   (obj) => true,
                   (ex) => HandleError(ex));

        async Task HandleScanResultAsync(Result? obj)
        {
            // The page is popped before the send, so the previous page is back on top when
            // subscribers get the text.
            await CoreMethods.PopPageModel();
            MessagingCenter.Send<IBarcodeDatasource, string>(this, IBarcodeDatasourceMessages.ScanData.ToString(), obj.Text);
        }

        public CameraScannerViewModel(ITBRSScannerService scannerService) : base(scannerService)
        {
        }

        public string Info => "Camera scanner";

    }
}
