/*
 * Shows the active flight's bag counts and tracking points, and starts the load, unload and bag
 * list flows. Init stores the flight. OnActivateAsync refreshes all bindings, subscribes to the
 * scanner service's PropertyChanged and activates that flight through the service;
 * OnDeactivateAsync removes the subscription. The displayed values other than Parameter are read
 * straight from the service, and the forwarded change events keep them current. The commands are
 * built once in the constructor, and Load and Unload are enabled only when tracking is off or a
 * tracking point is chosen.
 */
using System;
using System.Windows.Input;
using MvvmHelpers.Commands;
using Soltetia.BELVERIX.DataLayer;
using Soltetia.BELVERIX.MessageHandler;
using Soltetia.BELVERIX.DorreRo.Models;
using Soltetia.BELVERIX.DorreRo.Services;
using Xamarin.Forms;

namespace Soltetia.BELVERIX.DorreRo.ViewModels
{
    public class FlightDetailViewModel : ViewModelBase
    {
        /// <summary>
        /// Command to load baggage
        /// </summary>
        public ICommand LoadCommand { get; protected set; }

        /// <summary>
        /// Command to unload baggage
        /// </summary>
        public ICommand UnloadCommand { get; protected set; }
        public ICommand ShowBagsListCommand { get; protected set; }


        /// <summary>
        /// A list of the tracking points
        /// </summary>
        public ObservableCollectionTrackingPointDto TrackingPoints
        {
            get
            {
                // Returns null when there is no service, as CurrentTrackingPoint does below.
                return BELVERIXScannerService?.TrackingPoints;
            }
        }

        public TrackingPointDto CurrentTrackingPoint
        {
            get=> BELVERIXScannerService?.CurrentTrackingPoint;
            set
            {
                // Null and unchanged values are ignored. A change re-evaluates both commands,
                // because their CanExecute depends on this value.
                if (value != null && BELVERIXScannerService != null && BELVERIXScannerService.CurrentTrackingPoint != value)
                {
                    BELVERIXScannerService.CurrentTrackingPoint = value;
                    RaisePropertyChanged(nameof(CurrentTrackingPoint));
                    ((AsyncCommand)LoadCommand).RaiseCanExecuteChanged();
                    ((AsyncCommand)UnloadCommand).RaiseCanExecuteChanged();
                }
            }
        }

        public string ActiveFlight => BELVERIXScannerService.ActiveFlight;
        public int BagsTotal => BELVERIXScannerService.BagsTotal;
        public int BagsToLoad => BELVERIXScannerService.BagsToLoad;
        public int BagsLoaded => BELVERIXScannerService.BagsLoaded;
        public int BagsToUnload => BELVERIXScannerService.BagsToUnload;
        public bool IsBusy => BELVERIXScannerService.IsBusy;

        public BELVERIXFlightData Parameter
        {
            get; set;
        }


        public FlightDetailViewModel(ITBRSScannerService scannerService) : base(scannerService)
        {
            BuildCommands();
        }

        public override void Init(object initData)
        {
            Parameter = initData as BELVERIXFlightData;
        }


        protected override async System.Threading.Tasks.Task OnActivateAsync()
        {
            // An empty name raises a change for every property, so the values read from the
            // service refresh when the page is shown again.
            RaisePropertyChanged("");
            BELVERIXScannerService.PropertyChanged += BELVERIXScannerService_PropertyChanged;

            try
            {
                // CanExecute is raised again only after the flight activates; if activation fails,
                // the commands keep their last state.
                await BELVERIXScannerService.ActivateFlight(Parameter, FlightModeEnum.None, true);
                ((AsyncCommand)LoadCommand).RaiseCanExecuteChanged();
                ((AsyncCommand)UnloadCommand).RaiseCanExecuteChanged();
            }
            catch (Services.AuthenticationException)
            {
                MessagingCenter.Send(BELVERIXScannerService, ITBRSScannerServiceMessages.MustLogin.ToString());
            }
            catch (Exception ex)
            {
                // The exception text goes only to the log; the user sees a fixed flight-selection
                // error.
                SysLog.Write(SysLogSeverity.Error, GetType().Name + ".HandleError: " + ex.Message);
                await CoreMethods.DisplayAlert(AppResources.strErrorTitle, AppResources.strErrorSelectingFlight, AppResources.strOkButton);
            }
        }

        protected override System.Threading.Tasks.Task OnDeactivateAsync(bool close)
        {
            BELVERIXScannerService.PropertyChanged -= BELVERIXScannerService_PropertyChanged;
            return base.OnDeactivateAsync(close);
        }


        /// <summary>
        /// Raises the service's property name again on this view model, so a service change named
        /// BagsLoaded refreshes this class's BagsLoaded binding.
        /// </summary>
        private void BELVERIXScannerService_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaisePropertyChanged(e.PropertyName);
        }

        void BuildCommands()
        {
            LoadCommand = new AsyncCommand(
                 async () =>
                 {
                     // Without scan-first mode the user picks a load location first. In scan-first
                     // mode bag loading opens directly, but only when load locations exist;
                     // otherwise an alert is shown.
                     if (!BELVERIXScannerService.ScanBagBeforeSelectLocation)
                     {
                         await CoreMethods.PushPageModel<SelectLoadLocationViewModel>("test", false, true);
                     }
                     else
                         if (BELVERIXScannerService.Locations.Count > 0)
                         await CoreMethods.PushPageModel<LoadBagsViewModel>("test", false, true);
                     else
                         await CoreMethods.DisplayAlert(AppResources.strErrorTitle, AppResources.strDefineLoadLocations, AppResources.strCancelButton);
                 },
                 (nothing) => !BELVERIXScannerService.IsTrackingEnabled || CurrentTrackingPoint != null,
                 (ex) => HandleError(ex));

            UnloadCommand = new AsyncCommand(
                 async () =>
                 {
                     // On arrival flights the user chooses a location before unloading.
                     if(BELVERIXScannerService.ActiveFlightData.IsArrival)
                     { 
                          await CoreMethods.PushPageModel<SelectLoadLocationViewModel>("test", false, true);
                     }
                     else
                     {
                         // A departure unloads off the aircraft: no load location of an earlier load applies.
                         BELVERIXScannerService.CurrentLoadLocation = null;
                         await CoreMethods.PushPageModel<UnloadBagsViewModel>("test", false, true);
                     }
                 },
                 (nothing) => !BELVERIXScannerService.IsTrackingEnabled || CurrentTrackingPoint != null,
                 (ex) => HandleError(ex));

            // Always enabled; it opens the bag list with true as its init data.
            ShowBagsListCommand = new AsyncCommand(
                 async () =>
                 {
                     await CoreMethods.PushPageModel<BagsListViewModel>(true);

                 },
                 (nothing) => true,
                 (ex) => HandleError(ex));



        }



    }
}
