/*
 * Shows one flight, activates it on the scanner service each time the page is shown, and offers
 * three commands that each open a further page. Where load and unload lead depends on the
 * service's scan-first setting and on whether the active flight is an arrival.
 */
using System;
using System.Windows.Input;
using Soltetia.BELVERIX.DataLayer;
using Soltetia.BELVERIX.MessageHandler;
using Soltetia.BELVERIX.DorreRo.Services;
using Xamarin.Forms;


namespace Soltetia.BELVERIX.DorreRo.ViewModels
{
    public class FlightDetailViewModel : ViewModelBase
    {
        public ICommand LoadCommand { get; protected set; }
        public ICommand UnloadCommand { get; protected set; }
        public ICommand ShowBagsListCommand { get; protected set; }


        /// <summary>
        /// The flight passed in when navigating here; OnActivate hands it to ActivateFlight.
        /// </summary>
        public BELVERIXFlightData Parameter { get; set; }

        public FlightDetailViewModel(IModalNavigationService navigationService, ITBRSScannerService scannerService) :
            base(navigationService, scannerService)
        {
            BuildCommands();
        }


        protected override async void OnActivate()
        {
            base.OnActivate();
            try
            {
                // async void: any error from activating the flight is logged and shown here, as
                // nothing awaits this method.
                await BELVERIXScannerService.ActivateFlight(Parameter);
            }
            catch (Exception ex)
            {
                SysLog.Write(SysLogSeverity.Error, string.Format("{0}.OnActivate: {1}", GetType().Name, ex.Message));
                await NavigationService.DisplayAlert(AppResources.strErrorTitle, ex.Message, AppResources.strOkButton);
            }

        }

        private void BuildCommands()
        {
            // Without scan-first, a load location is picked before bags are scanned. With
            // scan-first, bag loading opens directly, but only when at least one load location
            // exists; otherwise an error alert is shown instead.
            LoadCommand = new Command(async (nothing) =>
            {
                if (!BELVERIXScannerService.ScanBagBeforeSelectLocation)
                {
                    await NavigationService.NavigateToViewModelAsync(typeof(SelectLoadLocationViewModel), "test", true);
                }
                else
                {
                    if (BELVERIXScannerService.Locations.Count > 0)
                        await NavigationService.NavigateToViewModelAsync(typeof(LoadBagsViewModel), "test", true);
                    else
                    {
                        await
                            NavigationService.DisplayAlert(AppResources.strErrorTitle,
                                AppResources.strDefineLoadLocations,
                                AppResources.strCancelButton);
                    }
                }
            }, (nothing) => { return true; });
            // Arrival flights unload through location selection, while departures go straight to
            // unloading bags.
            UnloadCommand = new Command(async (nothing) =>
            {
                if (BELVERIXScannerService.ActiveFlightData.IsArrival)
                {
                    await NavigationService.NavigateToViewModelAsync(typeof(SelectLoadLocationViewModel), "test", true);
                }
                else
                {
                    await NavigationService.NavigateToViewModelAsync(typeof(UnloadBagsViewModel), "test", true);
                }
            }, (nothing) => { return true; });
            ShowBagsListCommand = new Command(async (nothing) =>
            {
                // The bag list is opened with no navigation parameter.
                await NavigationService.NavigateToViewModelAsync(typeof(BagsListViewModel), null, true);
            }, (nothing) => { return true; });
        }
    }
}
