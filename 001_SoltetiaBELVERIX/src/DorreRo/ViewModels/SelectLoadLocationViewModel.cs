/*
 * Presents the active flight's locations for picking where bags are loaded or unloaded, and routes
 * the pick to the matching bag screen. The choice is stored on the shared scanner service as the
 * current load location, then navigation goes to the unload screen for arrivals or the load screen
 * otherwise. For departures, a barcode subscription runs while the view is active. Each scan is
 * matched against known ULD numbers. If there is no match, it can switch to today's single
 * departure flight carrying that ULD and match again. Editing and creating locations go through a
 * modal edit screen and are gated by the service's edit permission.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Soltetia.BELVERIX.DataLayer;
using Soltetia.BELVERIX.MessageHandler;
using Soltetia.BELVERIX.DorreRo.Services;
using Soltetia.BELVERIX.DorreRo.Views;
using Xamarin.Forms;

namespace Soltetia.BELVERIX.DorreRo.ViewModels
{
    public class SelectLoadLocationViewModel : ViewModelBase
    {
        /// <summary>
        /// A new Command is built on each read, so each binding gets its own instance; the tapped
        /// location is passed straight to the selection flow.
        /// </summary>
        public ICommand SelectCommand
        {
            get
            {
                return new Command<BELVERIXLocationData>(async (BELVERIXLocationData obj) => await SelectLocationAsync(obj));
            }
        }

        public ICommand FreeLoadingCommand
        {
            get
            {
                // Passing null leaves no current load location, which is how the free (un)loading
                // mode is expressed to the next screen.
                return new Command(async () => await SelectLocationAsync(null));
            }
        }

        public ICommand EditCommand
        {
            get
            {
                return new Command<BELVERIXLocationData>
                        (async (BELVERIXLocationData obj) => await NavigationService.NavigateModalToViewModelAsync<EditLoadLocationViewModel>(obj, true),
                         (BELVERIXLocationData obj) => BELVERIXScannerService.IsEditLocationsAllowed);
            }
        }

        public ICommand NewCommand
        {
            get
            {
                return new Command
                        (async () => await NavigationService.NavigateModalToViewModelAsync<EditLoadLocationViewModel>(new BELVERIXLocationData { LocationType = BELVERIXScannerService.ActiveFlightData.IsArrival ? LocationTypeEnum.Bulk : LocationTypeEnum.ULD, BaggageType = BaggageTypeEnum.None }, true),
                         () => BELVERIXScannerService.IsEditLocationsAllowed);
            }
        }

        public string SelectLocationTitle
        {
            get
            {
                return BELVERIXScannerService.ActiveFlightData.IsArrival ? "Select unload location" : "Select load location";
            }
        }

        public string FreeLoadUnloadButtonTitle
        {
            get
            {
                return BELVERIXScannerService.ActiveFlightData.IsArrival ? "Free unloading" : "Free loading";
            }
        }

        /// <summary>
        /// The location is written to the shared service before navigating, so the target view
        /// model can read it when it activates.
        /// </summary>
        private async Task SelectLocationAsync(BELVERIXLocationData obj)
        {
            BELVERIXScannerService.CurrentLoadLocation = obj;
            if (BELVERIXScannerService.ActiveFlightData.IsArrival)
            {
                await NavigationService.NavigateToViewModelAsync(typeof(UnloadBagsViewModel), "test", true);
            }
            else
            {
                await NavigationService.NavigateToViewModelAsync<LoadBagsViewModel>(null, true);
            }
        }

        public SelectLoadLocationViewModel(IModalNavigationService navigationService, ITBRSScannerService scannerService) : base(navigationService, scannerService)
        {
        }

        /// <summary>
        /// The search returns the first location whose ULD number equals the input, ignoring case
        /// under the current culture. Locations with an empty ULD number are skipped. It returns
        /// null when nothing matches or the list is empty.
        /// </summary>
        protected BELVERIXLocationData FindLoadLocation(string UldNr)
        {
            foreach (BELVERIXLocationData loc in BELVERIXScannerService.Locations)
            {
                if (!String.IsNullOrEmpty(loc.ULDNr) && String.Equals(loc.ULDNr, UldNr, StringComparison.CurrentCultureIgnoreCase))
                {
                    return loc;
                }
            }
            return null;
        }

        protected override void OnActivate()
        {
            // Scan handling is registered only for departures; arrivals rely on manual picking.
            if (!BELVERIXScannerService.ActiveFlightData.IsArrival)
            {
                MessagingCenter.Subscribe<IBarcodeDatasource, string>(this, IBarcodeDatasourceMessages.ScanData.ToString(), async (sender, arg) =>
                {
                    try
                    {
                        BELVERIXLocationData loc = FindLoadLocation(arg);
                        if (loc != null)
                        {
                            await SelectLocationAsync(loc);
                            return;
                        }

                        // An unknown code that matches the ULD pattern is looked up among today's
                        // departure flights.
                        if (Constants.ULDregEx.IsMatch(arg))
                        {
                            var matchedFlights = await ((Services.BELVERIXScannerService)BELVERIXScannerService).GetTodaysFlightsByULDNrAsync(BELVERIXFlightTypeEnum.Departure, arg);

                            // Exactly one matching flight is required. With zero or several
                            // matches, nothing is activated and the scan is dropped without a
                            // message.
                            if (matchedFlights.Length == 1)
                            {
                                await BELVERIXScannerService.ActivateFlight(matchedFlights[0], BELVERIXScannerService.FlightMode, true);
                                // The search is repeated after activation so that it runs against
                                // the locations as they stand for the newly active flight.
                                loc = FindLoadLocation(arg);
                                if (loc != null)
                                {
                                    await SelectLocationAsync(loc);
                                    return;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        SysLog.Write(SysLogSeverity.Error, string.Format("{0}.ScanData: {1}", GetType().Name, ex.Message));
                        await NavigationService.DisplayAlert(AppResources.strErrorTitle, ex.Message, AppResources.strOkButton);
                    }
                });
            }

            base.OnActivate();
        }

        protected override void OnDeactivate(bool close)
        {
            // Mirrors the departure-only subscription made on activation.
            if (!BELVERIXScannerService.ActiveFlightData.IsArrival)
            {
                MessagingCenter.Unsubscribe<IBarcodeDatasource, string>(this, IBarcodeDatasourceMessages.ScanData.ToString());
            }
            base.OnDeactivate(close);
        }
    }
}
