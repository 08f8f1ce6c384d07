/*
 * Drives the home page's flight list by wrapping the scanner service's list of today's flights in
 * a filtered collection view. The filter reads the arrival/departure selector and the search text,
 * and the view is refreshed whenever either of them changes. On activation the page subscribes to
 * barcode scans, binds the list, and starts the service with the stored settings if it is not
 * running. On deactivation it unsubscribes, swaps in an empty list and, when closing, stops the
 * service. Service messages that the active flight was deleted or closed return navigation to the
 * root, deactivate the flight and show an alert.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using FreshMvvm;
using MvvmHelpers;
using MvvmHelpers.Commands;
using System.Windows.Input;
using Xamarin.Essentials;
using Soltetia.BELVERIX.DorreRo;
using Soltetia.BELVERIX.DorreRo.Services;
using Soltetia.BELVERIX.DorreRo.Models;
using Soltetia.BELVERIX.MessageHandler;
using Soltetia.BELVERIX.DataLayer;
using System.ComponentModel;

namespace Soltetia.BELVERIX.DorreRo.ViewModels
{
    public class HomeViewModel : ViewModelBase
    {
        /// <summary>
        /// A new command is built on every read of this property. Its can-execute lambda returns
        /// true, and exceptions from the action go to HandleError.
        /// </summary>
        public ICommand SelectCommand
        {
            get
            {
                return new AsyncCommand<BELVERIXFlightData>(async (BELVERIXFlightData obj) => await SelectFlightAsync(obj), (obj) =>
                {
                    return true;
                }, (ex) => { HandleError(ex); }, false);
            }
        }
        /// <summary>
        /// Pushes the flight detail page with the tapped flight as its init data. A navigation
        /// failure is logged and shown as an alert here instead of being rethrown, so the command's
        /// error handler never receives it.
        /// </summary>
        private async Task SelectFlightAsync(BELVERIXFlightData flight)
        {
            try
            {
                await CoreMethods.PushPageModel<FlightDetailViewModel>(flight, false, true);
            }
            catch (Exception e)
            {
                SysLog.Write(SysLogSeverity.Error, string.Concat(this.GetType().Name, ".HandleError: ", e.Message));
                await CoreMethods.DisplayAlert(AppResources.strErrorTitle, AppResources.strErrorSelectingFlight, AppResources.strOkButton);
            }

        }
        string _SearchText;

        public string SearchText
        {
            get { return _SearchText; }
            set
            {
                // Only a real change re-runs the filter, and the view is refreshed before the
                // binding is notified.
                if (value != _SearchText)
                {
                    _SearchText = value;
                    DoSearch();
                    RaisePropertyChanged("SearchText");
                }

            }

        }


        /// <summary>
        /// Read by SearchFilter: 0 hides arrivals, 1 hides departures, and any other value lets
        /// both through.
        /// </summary>
        int _ADSelectedIndex;

        public int ADSelectedIndex
        {
            get { return _ADSelectedIndex; }
            set
            {
                if (value != _ADSelectedIndex)
                {
                    _ADSelectedIndex = value;
                    DoSearch();
                    RaisePropertyChanged("ADSelectedIndex");
                }

            }

        }


        CollectionViewBELVERIXFlightData _SearchableFlightsList;

        public CollectionViewBELVERIXFlightData SearchableFlightsList
        {
            get { return _SearchableFlightsList; }

        }



        public HomeViewModel(ITBRSScannerService scannerService) : base(scannerService)
        {

            SysLog.Write(SysLogSeverity.Info, "BELVERIXScanner version " + scannerService.Version + " starting");

            // The view starts over an empty collection with SearchFilter as its predicate; the
            // service's list is assigned later, in OnActivateAsync.
            _SearchableFlightsList = new CollectionViewBELVERIXFlightData(new ObservableCollectionBELVERIXFlightData(), SearchFilter);
            BELVERIXScannerService.PropertyChanged += BELVERIXScannerService_PropertyChanged;
            // Each message handler starts its work fire-and-forget, so the messaging callback
            // returns at once and exceptions are routed to HandleError.
            Xamarin.Forms.MessagingCenter.Subscribe<ITBRSScannerService>(this, ITBRSScannerServiceMessages.ActiveFlightDeleted.ToString(), (s) =>
            {
                MvvmHelpers.Utils.SafeFireAndForget(HandleActiveFlightDeleted(), (ex) => { HandleError(ex); });
            });
            Xamarin.Forms.MessagingCenter.Subscribe<ITBRSScannerService>(this, ITBRSScannerServiceMessages.ActiveFlightClosed.ToString(), (s) =>
            {
                MvvmHelpers.Utils.SafeFireAndForget(HandleActiveFlightClosed(), (ex) => { HandleError(ex); });
            });
            Xamarin.Forms.MessagingCenter.Subscribe<ITBRSScannerService,string>(this, ITBRSScannerServiceMessages.ShowErrorMessage.ToString(), (s,m) =>
            {
                MvvmHelpers.Utils.SafeFireAndForget(CoreMethods.DisplayAlert(AppResources.strErrorTitle, m, AppResources.strOkButton), (ex) => { HandleError(ex); });
            });

        }
        /// <summary>
        /// Detaches the handler that the constructor attached to the service's PropertyChanged
        /// event.
        /// </summary>
        ~HomeViewModel()
        {
            BELVERIXScannerService.PropertyChanged -= BELVERIXScannerService_PropertyChanged;
        }

        /// <summary>
        /// Reentrancy counter: only the call that raises it from 0 to 1 does the work. For example,
        /// if two messages overlap, the first call gets 1 and runs, and the second gets 2 and
        /// skips. Each call's finally brings the counter back down.
        /// </summary>
        int _InHandleActiveFlightDeleted;
        private async Task HandleActiveFlightDeleted()
        {
            try
            {
                if (Interlocked.Increment(ref _InHandleActiveFlightDeleted) == 1)
                {
                    // The flight is read before ActivateFlight(null) clears it, so the alert can
                    // still name the flight and its date. With no active flight, both format
                    // arguments are null.
                    var flight = BELVERIXScannerService.ActiveFlightData;
                    await CoreMethods.PopToRoot(false);
                    await BELVERIXScannerService.ActivateFlight(null, FlightModeEnum.None, false);
                    await CoreMethods.DisplayAlert(AppResources.strErrorTitle, String.Format(AppResources.strActiveFlightDeleted, flight?.Flight, flight?.DeptDate.ToAirlineDate()), AppResources.strOkButton);
                }
            }
            finally
            {
                Interlocked.Decrement(ref _InHandleActiveFlightDeleted);
            }
        }
        /// <summary>
        /// Same guard as _InHandleActiveFlightDeleted, kept separately for the closed message.
        /// </summary>
        int _InHandleActiveFlightClosed;
        private async Task HandleActiveFlightClosed()
        {
            try
            {
                if (Interlocked.Increment(ref _InHandleActiveFlightClosed) == 1)
                {
                    var flight = BELVERIXScannerService.ActiveFlightData;
                    await CoreMethods.PopToRoot(false);
                    await BELVERIXScannerService.ActivateFlight(null, FlightModeEnum.None, false);
                    await CoreMethods.DisplayAlert(AppResources.strErrorTitle, String.Format(AppResources.strActiveFlightClosed, flight?.Flight, flight?.DeptDate.ToAirlineDate()), AppResources.strOkButton);
                }
            }
            finally
            {
                Interlocked.Decrement(ref _InHandleActiveFlightClosed);
            }
        }

        /// <summary>
        /// Last bag count seen from the service; it starts at 0.
        /// </summary>
        int LastBagsToUnload;
        /// <summary>
        /// Plays the unload sound only when the count rises (3 to 5 plays, 5 to 4 does not), and
        /// only when no flight is active or the active flight is a departure. The stored count is
        /// updated on every change, so the next rise is measured from the latest value.
        /// </summary>
        private async void BELVERIXScannerService_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "BagsToUnload")
            {
                int newBagsToUnload = BELVERIXScannerService.BagsToUnload;
                if (newBagsToUnload > LastBagsToUnload)
                {
                    if (BELVERIXScannerService.ActiveFlightData == null || !BELVERIXScannerService.ActiveFlightData.IsArrival)
                    {
                        await AudioService.Instance.PlaySound(Constants.SoundUnloadNotify, VibrateEnum.none);
                    }
                }
                LastBagsToUnload = newBagsToUnload;
            }
        }

        private void DoSearch()
        {
            _SearchableFlightsList.NotifyItemsSourceChanged();
        }
        /// <summary>
        /// An item must pass the direction check and then contain the search text as a
        /// case-insensitive, current-culture substring of its ToString(). Null or empty text
        /// matches every item of the chosen direction.
        /// </summary>
        private bool SearchFilter(Soltetia.BELVERIX.MessageHandler.BELVERIXFlightData item)
        {
            if (ADSelectedIndex == 0 && item.IsArrival)
                return false;
            if (ADSelectedIndex == 1 && !item.IsArrival)
                return false;
            return String.IsNullOrEmpty(SearchText) || !(item.ToString().IndexOf(SearchText, StringComparison.CurrentCultureIgnoreCase) < 0);
        }


        protected override Task OnActivateAsync()
        {
            // Scans are handled only while this page is active; OnDeactivateAsync removes the
            // subscription.
            Xamarin.Forms.MessagingCenter.Subscribe<IBarcodeDatasource, string>(this, $"{IBarcodeDatasourceMessages.ScanData.ToString()}", (sender, arg) =>
            {
                MvvmHelpers.Utils.SafeFireAndForget(ProcessBarcode(sender, arg), (ex) => { HandleError(ex); });
            });

            _SearchableFlightsList.Source = BELVERIXScannerService.TodaysFlights;
            // The connection settings are copied only when the service is not running. Start runs
            // fire-and-forget, so activation returns immediately.
            if (!(BELVERIXScannerService.IsRunning))
            {
                BELVERIXScannerService.HostAndPort = Settings.HostAndPort;
                BELVERIXScannerService.LegacyServer = Settings.LegacyServer;
                BELVERIXScannerService.SecureConnection = Settings.SecureConnection;
                MvvmHelpers.Utils.SafeFireAndForget(BELVERIXScannerService.Start(), (ex) => { HandleError(ex); });
            }

            return Task.CompletedTask;
        }


        /// <summary>
        /// Reentrancy counter for ProcessBarcode, used like _InHandleActiveFlightDeleted.
        /// </summary>
        int LockScan;
        private async Task ProcessBarcode(IBarcodeDatasource sender, string arg)
        {
            // Scans consumed by the deployment check return before the counter is touched.
            if (await CheckBarcodeForDeploymentScan(sender, arg))
            {
                return;
            }
            try
            {
                // The increment comes first so that every path through the try reaches the
                // matching decrement. The remaining checks are skipped when another scan is
                // already running. Only a container-number scan, in the mode where a location is
                // chosen before bags, is handled here.
                if (Interlocked.Increment(ref LockScan) == 1
                    && !BELVERIXScannerService.ScanBagBeforeSelectLocation
                    && Constants.ULDregEx.IsMatch(arg))
                {
                    var otherFlight = await BELVERIXScannerService.GetTodaysFlightsByULDNrAsync(BELVERIXFlightTypeEnum.Departure, arg);
                    // With zero matches or more than one, nothing happens.
                    if (otherFlight.Length == 1)
                    {
                        // Activates the flight, then stacks the detail and location pages so that
                        // back navigation passes through them. If the scanned container is
                        // accepted as the load location, the load-bags page is pushed on top.
                        await BELVERIXScannerService.ActivateFlight(otherFlight[0], FlightModeEnum.None,true);
                        await CoreMethods.PushPageModel<FlightDetailViewModel>(otherFlight[0], false, false);
                        await CoreMethods.PushPageModel<SelectLoadLocationViewModel>("test", false, false);
                        if (BELVERIXScannerService.TrySelectLoadLocation(arg))
                        {
                            await CoreMethods.PushPageModel<LoadBagsViewModel>(null, false, false);
                        }
                    }
                }
            }
            catch (AuthenticationException eLogin)
            {
                // A login failure is forwarded as a message. All other exceptions are logged and
                // shown as a flight-selection error.
                Xamarin.Forms.MessagingCenter.Send<ITBRSScannerService>(BELVERIXScannerService, ITBRSScannerServiceMessages.MustLogin.ToString());
            }
            catch (Exception e)
            {
                HandleError(e);
                await CoreMethods.DisplayAlert(AppResources.strErrorTitle, AppResources.strErrorSelectingFlight, AppResources.strOkButton);
            }
            finally
            {
                Interlocked.Decrement(ref LockScan);
            }
        }

        /// <summary>
        /// Replacing the source with an empty collection detaches the view from the service's list
        /// while the page is inactive. The service is stopped only when the page is closing.
        /// </summary>
        protected override async Task OnDeactivateAsync(bool close)
        {
            Xamarin.Forms.MessagingCenter.Unsubscribe<IBarcodeDatasource, string>(this, $"{IBarcodeDatasourceMessages.ScanData.ToString()}");


            _SearchableFlightsList.Source = new ObservableCollectionBELVERIXFlightData();
            if (close && BELVERIXScannerService.IsRunning)
            {
                await BELVERIXScannerService.Stop();
            }
        }

    }
}
