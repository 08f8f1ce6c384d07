/*
 * Applies settings when the user leaves the settings page. Init stores the navigation parameter,
 * and AllowLockSettings reads it. On deactivation, the highlight time is clamped and, if the
 * connection settings differ from the service's, the service is restarted with the new values.
 */
using System;
using System.Threading.Tasks;
using Soltetia.BELVERIX.DorreRo.Services;

namespace Soltetia.BELVERIX.DorreRo.ViewModels
{
    public class SettingsViewModel : ViewModelBase
    {
        public object Parameter
        {
            get; set;
        }
        public bool AllowLockSettings
        {
            get
            {
                // The value is true only when the parameter is a boxed true. Null or any other
                // type gives false.
                return Parameter is bool && (bool)Parameter;
            }
        }
        public SettingsViewModel(ITBRSScannerService scannerService)
        :base(scannerService)
        {

        }

        public override void Init(object initData)
        {
            this.Parameter = initData;
        }

        protected override async Task OnDeactivateAsync(bool close)
        {
            try
            {
                // This clamps the highlight time to the range 100 to 8000 ms. For example, 50
                // becomes 100, 9000 becomes 8000, and 500 is left unchanged.
                if (Settings.ResultHighLightTimeMs < 100)
                {
                    Settings.ResultHighLightTimeMs = 100;
                }
                else if (Settings.ResultHighLightTimeMs > 8000)
                {
                    Settings.ResultHighLightTimeMs = 8000;
                }

                // The service is restarted only when the host and port, the legacy flag or the
                // secure flag differs. The order of steps is to stop the service, copy the values,
                // start it without awaiting, and return to the root page.
                if (this.BELVERIXScannerService.HostAndPort != Settings.HostAndPort ||
                    this.BELVERIXScannerService.LegacyServer != Settings.LegacyServer ||
                    this.BELVERIXScannerService.SecureConnection != Settings.SecureConnection)
                {
                    await this.BELVERIXScannerService.Stop();
                    this.BELVERIXScannerService.HostAndPort = Settings.HostAndPort;
                    this.BELVERIXScannerService.LegacyServer = Settings.LegacyServer;
                    this.BELVERIXScannerService.SecureConnection = Settings.SecureConnection;
                    // Start is not awaited, so its failures go to HandleError rather than the
                    // catch below.
                    MvvmHelpers.Utils.SafeFireAndForget(
                        this.BELVERIXScannerService.Start(),
                        (ex) => this.HandleError(ex));
                    await CoreMethods.PopToRoot(false);
                }

            }
            catch (Exception)
            {
                // Any exception thrown while stopping, assigning or navigating is shown as an
                // invalid-URL error, and the page is still left.
                await this.CoreMethods.DisplayAlert(
                    AppResources.strErrorTitle,
                    AppResources.strInvalidUrl,
                    AppResources.strOkButton);
            }
        }
    }
}
