/*
 * Edits the scanner service's host address as a single "host:port" text and saves it when the
 * settings view is left. On activation, the text is filled from the service's current URI. On
 * deactivation, it is recombined with the existing scheme, stored on the service and in persisted
 * settings, and the highlight duration setting is clamped to a valid range.
 */
using System;
using Soltetia.BELVERIX.DorreRo.Services;
using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace Soltetia.BELVERIX.DorreRo.ViewModels
{
    public class SettingsViewModel : ViewModelBase
    {
        private string _HostPort;

        public string HostPort
        {
            get
            {
                return _HostPort;
            }
            set
            {
                if (value != _HostPort)
                {
                    _HostPort = value;
                    NotifyOfPropertyChange(nameof(HostPort));
                }
            }
        }

        public object Parameter { get; set; }

        public bool AllowLockSettings
        {
            get
            {
                // True only when the navigation parameter is a boxed bool holding true; any other
                // value, including null, gives false.
                return Parameter is bool && (bool)Parameter;
            }
        }

        public SettingsViewModel(IModalNavigationService navigationService, ITBRSScannerService scannerService) : base(navigationService, scannerService)
        {

        }

        protected override void OnActivate()
        {
            HostPort = string.Format("{0}:{1}", BELVERIXScannerService.HostUri.Host, BELVERIXScannerService.HostUri.Port);
            base.OnActivate();
        }

        protected override async void OnDeactivate(bool close)
        {
            try
            {
                var hostUrl = BELVERIXScannerService.HostUri.Scheme + "://" + HostPort;
                BELVERIXScannerService.HostUri = new Uri(hostUrl);
                Settings.HostUri = BELVERIXScannerService.HostUri.ToString();

                // Clamped to 100–8000 ms, e.g. 50 becomes 100 and 10000 becomes 8000. This step
                // sits in the same try, so it is skipped when the URI cannot be built.
                if (Settings.ResultHighLightTimeMs < 100)
                {
                    Settings.ResultHighLightTimeMs = 100;
                }
                else if (Settings.ResultHighLightTimeMs > 8 * 1000)
                {
                    Settings.ResultHighLightTimeMs = 8 * 1000;
                }
            }
            catch (Exception)
            {
                // A malformed host or port makes the Uri constructor throw, and the user sees an
                // invalid-URL alert; the service and stored settings keep their previous URI.
                await NavigationService.DisplayAlert(AppResources.strErrorTitle, AppResources.strInvalidUrl, AppResources.strOkButton);
            }
            // Because the method is async void, the base deactivation runs only after any awaited
            // alert completes, while the caller has already continued.
            base.OnDeactivate(close);
        }
    }
}
