/*
 * Lets the user pick the load location for the active flight: they tap a location, scan a ULD
 * barcode, or choose free loading. The choice leads to the unload page for arrivals or the load
 * page for departures. Before that, a location that belongs to another tracking point is moved to
 * the current one first. Most properties read straight through to the scanner service. While the
 * page is active, the service's PropertyChanged events are forwarded so bindings refresh. Barcode
 * scanning is subscribed for departures only.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmHelpers.Commands;
using Soltetia.BELVERIX.MessageHandler;
using Soltetia.BELVERIX.DorreRo.Models;
using Soltetia.BELVERIX.DorreRo.Services;
using Xamarin.Forms;

namespace Soltetia.BELVERIX.DorreRo.ViewModels
{
    public class SelectLoadLocationViewModel : ViewModelBase
    {
        public ICommand SelectCommand
        {
            get
            {
                // Each read builds a new command. The tapped BELVERIXLocationData is passed as the
                // command parameter.
                return new MvvmHelpers.Commands.AsyncCommand<BELVERIXLocationData>(
                    (obj) => SelectLocationAsync(obj),
                    (obj) => true,
                    (ex) => HandleError(ex));
            }
        }

        public ICommand FreeLoadingCommand
        {
            get
            {
                // A null location means free loading or unloading with no location chosen, which
                // SelectLocationAsync sends straight to navigation.
                return new MvvmHelpers.Commands.AsyncCommand(
                    () => SelectLocationAsync(null),
                    (obj) => true,
                    (ex) => HandleError(ex));
            }
        }

        public ICommand EditCommand
        {
            get
            {
                // The command is enabled only when the service allows editing locations. The
                // location to edit is passed as the init data of the edit page.
                return new MvvmHelpers.Commands.AsyncCommand<BELVERIXLocationData>(
                   (obj) => CoreMethods.PushPageModel<Soltetia.BELVERIX.DorreRo.ViewModels.EditLoadLocationViewModel>(obj),
                   (obj) => BELVERIXScannerService.IsEditLocationsAllowed,
                   (ex) => HandleError(ex));
            }
        }

        public ICommand NewCommand
        {
            get
            {
                // The new location starts as Bulk for an arrival flight and as ULD for a
                // departure, with no baggage type. It is then handed to the edit page.
                return new MvvmHelpers.Commands.AsyncCommand(
                   () => CoreMethods.PushPageModel<Soltetia.BELVERIX.DorreRo.ViewModels.EditLoadLocationViewModel>(new BELVERIXLocationData() { LocationType = BELVERIXScannerService.ActiveFlightData.IsArrival ? Soltetia.BELVERIX.DataLayer.LocationTypeEnum.Bulk : Soltetia.BELVERIX.DataLayer.LocationTypeEnum.ULD, BaggageType = Soltetia.BELVERIX.DataLayer.BaggageTypeEnum.None }),
                   (obj) => BELVERIXScannerService.IsEditLocationsAllowed,
                   (ex) => HandleError(ex));
            }
        }

        public ObservableCollectionBELVERIXLocationData Locations
        {
            get
            {
                return BELVERIXScannerService?.Locations;
            }
        }

        public bool IsBusy
        {
            get
            {
                return this.BELVERIXScannerService.IsBusy;
            }
        }

        public string ActiveFlight
        {
            get
            {
                return this.BELVERIXScannerService.ActiveFlight;
            }
        }

        public TrackingPointDto CurrentTrackingPoint
        {
            get
            {
                return this.BELVERIXScannerService?.CurrentTrackingPoint;
            }
        }

        public bool AllowFreeLoading
        {
            get
            {
                // Free loading is offered when there are no locations at all, or when the service
                // flag always allows it. The value is re-raised on every service property change.
                return BELVERIXScannerService.Locations.Count == 0 || BELVERIXScannerService.AlwaysAllowFreeLoadUnload;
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

        private async Task SelectLocationAsync(BELVERIXLocationData obj)
        {
            try
            {
                // The choice is stored before any check, so it remains set even if the user
                // declines the move below.
                BELVERIXScannerService.CurrentLoadLocation = obj;

                if (obj != null)//We have selected an existing location
                {
                    // A location without a tracking point gets the current one and is sent to the
                    // service. It then goes on to navigation like a matching location.
                    if (String.IsNullOrEmpty(obj.TrackingPoint))//This is a new location so just add it
                    {
                        obj.TrackingPoint = BELVERIXScannerService.CurrentTrackingPoint?.TrackingLocation;
                        obj.RaisePropertyChangedEvent("TrackingPoint");
                        await BELVERIXScannerService.ProcessLocationUpdate(obj);
                    }
                    else if (obj.TrackingPoint != BELVERIXScannerService.CurrentTrackingPoint?.TrackingLocation)//Not the correct tracking point, so first move it to current tracking point
                    {
                        // Non-bulk locations can be moved after confirmation, and the method
                        // returns without opening the bag page. Bulk locations are refused with an
                        // error.
                        if (obj.LocationType != Soltetia.BELVERIX.DataLayer.LocationTypeEnum.Bulk)
                        {
                            if (!await CoreMethods.DisplayAlert(
                                AppResources.strConfirmTitle,
                                string.Format(AppResources.fmtConfirmMoveLocationTrackingPoint, obj.TrackingPoint, BELVERIXScannerService.CurrentTrackingPoint?.TrackingLocation),
                                AppResources.strYesButton, AppResources.strNoButton)) return;

                            obj.TrackingPoint = BELVERIXScannerService.CurrentTrackingPoint?.TrackingLocation;
                            obj.RaisePropertyChangedEvent("TrackingPoint");
                            await BELVERIXScannerService.ProcessLocationUpdate(obj);
                            return;
                        }
                        else
                        {
                            await CoreMethods.DisplayAlert(AppResources.strErrorTitle,
                                AppResources.strErrorMovingBulkLocation,
                                AppResources.strOkButton);
                            return;
                        }

                    }
                }
                // This point is reached for free loading, for a location already at the current
                // tracking point, and for a newly assigned one.
                if (BELVERIXScannerService.ActiveFlightData.IsArrival)
                {
                    await CoreMethods.PushPageModel<Soltetia.BELVERIX.DorreRo.ViewModels.UnloadBagsViewModel>("test");
                }
                else
                {
                    await CoreMethods.PushPageModel<Soltetia.BELVERIX.DorreRo.ViewModels.LoadBagsViewModel>();
                }
            }
            catch (AuthenticationException e)
            {
                // An authentication failure sends MustLogin through MessagingCenter with the
                // service as sender. The login flow is expected to handle that message.
                MessagingCenter.Send<ITBRSScannerService>(this.BELVERIXScannerService, ITBRSScannerServiceMessages.MustLogin.ToString());
            }
            catch (Exception ex)
            {
                // Any other failure is logged and then shown as a generic location-selection
                // error.
                SysLog.Write(SysLogSeverity.Error, $"{this.GetType().Name}.HandleError: {ex.Message}");//log errors
                await CoreMethods.DisplayAlert(AppResources.strErrorTitle,
                    AppResources.strErrorSelectingLocation,
                    AppResources.strOkButton);
            }
        }

        public SelectLoadLocationViewModel(ITBRSScannerService scannerService)
        :base(scannerService)
        {


        }

        /// <summary>
        /// Finds the first location whose non-empty ULDNr matches, ignoring case under the current
        /// culture, and returns null when there is none. For example, a scan of "akE12345" matches
        /// a ULDNr of "AKE12345".
        /// </summary>
        protected BELVERIXLocationData FindLoadLocation(string UldNr)
        {
            foreach (var l in this.BELVERIXScannerService.Locations)
            {
                if (!string.IsNullOrEmpty(l.ULDNr) && string.Compare(l.ULDNr, UldNr, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    return l;
                }
            }
            return null;
        }

        protected override Task OnActivateAsync()
        {
            // Only departure flights take scans here, and OnDeactivateAsync checks the same
            // condition so the subscribe and unsubscribe calls pair up.
            if (!BELVERIXScannerService.ActiveFlightData.IsArrival)
            {
                MessagingCenter.Subscribe<IBarcodeDatasource, string>(this,
                                 IBarcodeDatasourceMessages.ScanData.ToString(),
                                 (IBarcodeDatasource sender, string arg) =>
                                 {
                                     MvvmHelpers.Utils.SafeFireAndForget(
                                         ProcessBarcode(sender, arg),
                                         (ex) => this.HandleError(ex));
                                 },
                                null);
            }
            // This handler is detached in OnDeactivateAsync, so the service does not keep raising
            // events into an inactive page.
            this.BELVERIXScannerService.PropertyChanged += BELVERIXScannerService_PropertyChanged;
            return base.OnActivateAsync();
        }

        private async Task ProcessBarcode(IBarcodeDatasource sender, string arg)
        {
            try
            {
                // A scan that matches a known ULD selects that location directly. Otherwise, a
                // scan in ULD format is used to find the departure flight that carries it.
                var loc = this.FindLoadLocation(arg);
                if (loc != null)
                {
                    await this.SelectLocationAsync(loc);
                    return;
                }
                else if (Constants.ULDregEx.IsMatch(arg))
                {
                    var flights = await this.BELVERIXScannerService.GetTodaysFlightsByULDNrAsync(Soltetia.BELVERIX.DataLayer.BELVERIXFlightTypeEnum.Departure, arg);
                    // The flight is switched only when exactly one departure today has this ULD.
                    // With zero or several matches the scan is ignored, and so is a ULD still not
                    // found after activation.
                    if (flights.Length == 1)
                    {
                        //Activate departure flight
                        await this.BELVERIXScannerService.ActivateFlight(flights[0], this.BELVERIXScannerService.FlightMode, true);
                        //try to find ULD again
                        loc = this.FindLoadLocation(arg);
                        if (loc != null)
                        {
                            await this.SelectLocationAsync(loc);
                            return;
                        }
                    }
                }
            }
            catch (AuthenticationException e)
            {
                MessagingCenter.Send<ITBRSScannerService>(this.BELVERIXScannerService, ITBRSScannerServiceMessages.MustLogin.ToString());
            }
            catch (Exception ex)
            {
                HandleError(ex);
                await CoreMethods.DisplayAlert(AppResources.strErrorTitle, AppResources.strErrorSelectingLocation, AppResources.strOkButton);
            }
        }

        private void BELVERIXScannerService_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Forwarding the service's property name re-raises properties with the same name here,
            // such as IsBusy or Locations. AllowFreeLoading depends on other values, so it is
            // always raised as well.
            RaisePropertyChanged(e.PropertyName);
            RaisePropertyChanged("AllowFreeLoading");
        }

        protected override Task OnDeactivateAsync(bool close)
        {
            if (!BELVERIXScannerService.ActiveFlightData.IsArrival)
            {
                MessagingCenter.Unsubscribe<IBarcodeDatasource, string>(this, IBarcodeDatasourceMessages.ScanData.ToString());
            }
            this.BELVERIXScannerService.PropertyChanged -= BELVERIXScannerService_PropertyChanged;
            return base.OnDeactivateAsync(close);
        }
    }
}
