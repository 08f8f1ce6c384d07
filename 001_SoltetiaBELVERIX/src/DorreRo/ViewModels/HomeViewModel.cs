/*
 * Lists today's flights through a filtered view that re-runs its filter when the search text or
 * the arrival/departure choice changes, and opens a flight's detail page on selection. On
 * activation it subscribes to barcode scans and starts the scanner service if it is not running;
 * closing the page stops it. A ULD scan here can jump straight to loading on the matching
 * departure flight. A rise in bags to unload plays a sound unless an arrival flight is active.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Soltetia.BELVERIX.DataLayer;
using Soltetia.BELVERIX.MessageHandler;
using Soltetia.BELVERIX.DorreRo.Services;
using Xamarin.Forms;

namespace Soltetia.BELVERIX.DorreRo.ViewModels
{
    public class HomeViewModel : ViewModelBase
    {
        private string _SearchText;
        /// <summary>
        /// 0 shows departures only and 1 arrivals only; any other index shows both.
        /// </summary>
        private int _ADSelectedIndex;
        private CollectionViewSource<BELVERIXFlightData> _SearchableFlightsList;
        public ICommand SelectCommand => new Command<BELVERIXFlightData>(async (BELVERIXFlightData obj) => await SelectFlightAsync(obj));

        private Task SelectFlightAsync(BELVERIXFlightData flight)
        {
            return NavigationService.NavigateToViewModelAsync(typeof(FlightDetailViewModel), flight, true);
        }

        public string SearchText
        {
            get { return _SearchText; }
            set
            {
                if (value != _SearchText)
                {
                    _SearchText = value;
                    DoSearch();
                    NotifyOfPropertyChange(() => SearchText);
                }
            }
        }

        public int ADSelectedIndex
        {
            get { return _ADSelectedIndex; }
            set
            {
                if (value != _ADSelectedIndex)
                {
                    _ADSelectedIndex = value;
                    DoSearch();
                    NotifyOfPropertyChange(() => ADSelectedIndex);
                }
            }
        }

        public CollectionViewSource<BELVERIXFlightData> SearchableFlightsList => _SearchableFlightsList;

        /// <summary>
        /// Last seen BagsToUnload value, so that only increases trigger the sound.
        /// </summary>
        private int LastBagsToUnload;
        /// <summary>
        /// Count of scan handlers in progress; only the first one does any work.
        /// </summary>
        private int LockScan;

        public HomeViewModel(IModalNavigationService navigationService, ITBRSScannerService scannerService) :
            base(navigationService, scannerService)
        {
            SysLog.Write(SysLogSeverity.Info, $"BELVERIXScanner version {scannerService.Version} starting");
            // The view wraps today's flights from the service and filters them with SearchFilter.
            _SearchableFlightsList = new CollectionViewSource<BELVERIXFlightData>(BELVERIXScannerService.TodaysFlights,
                SearchFilter);

            BELVERIXScannerService.PropertyChanged += BELVERIXScannerService_PropertyChanged;
        }

        /// <summary>
        /// Plays the sound only when the count rises, e.g. 3 to 5 but not 5 to 4. The last value is
        /// always stored, so the next rise is measured from it.
        /// </summary>
        private async void BELVERIXScannerService_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(BELVERIXScannerService.BagsToUnload))
            {
                var bu = BELVERIXScannerService.BagsToUnload;
                if (bu > LastBagsToUnload)
                {
                    if (BELVERIXScannerService.ActiveFlightData == null || !BELVERIXScannerService.ActiveFlightData.IsArrival)
                    {
                        await AudioService.Instance.PlaySound(Constants.SoundUnloadNotify);
                    }
                }
                LastBagsToUnload = bu;
            }
        }

        private void DoSearch()
        {
            // Re-applies SearchFilter to the source list.
            _SearchableFlightsList.NotifyItemsSourceChanged();
        }

        private bool SearchFilter(BELVERIXFlightData item)
        {
            if (ADSelectedIndex == 0 && item.IsArrival)
            {
                return false;
            }
            if (ADSelectedIndex == 1 && !item.IsArrival)
            {
                return false;
            }
            // Matches anywhere in the flight's ToString text, ignoring case; e.g. "lh" finds a
            // flight whose text contains "LH". An empty search shows all flights of the chosen
            // kind.
            return (string.IsNullOrEmpty(SearchText) || (item.ToString().IndexOf(SearchText, StringComparison.CurrentCultureIgnoreCase) >= 0));
        }

        protected override async void OnActivate()
        {
            base.OnActivate();

            MessagingCenter.Subscribe<IBarcodeDatasource, string>(this, IBarcodeDatasourceMessages.ScanData.ToString(),
             async (sender, arg) =>
            {
                // Interlocked.Increment returns 1 only when no other scan is being handled, so
                // overlapping scans are skipped, and the finally block always undoes the
                // increment. Work also needs scan-first off and text matching the ULD pattern, and
                // any failure drops the scan silently.
                try
                {
                    // Allow for scanning a bag while on this screen that is an unknown flightt
                    if (Interlocked.Increment(ref LockScan) == 1 && !BELVERIXScannerService.ScanBagBeforeSelectLocation && Constants.ULDregEx.IsMatch(arg))
                    {
                        // Needs the concrete service class; looks up today's departures carrying
                        // this ULD number, and only a single match is followed.
                        var otherFlight = await ((Services.BELVERIXScannerService)BELVERIXScannerService).GetTodaysFlightsByULDNrAsync(BELVERIXFlightTypeEnum.Departure, arg);
                        if (otherFlight.Length == 1)
                        {
                            // Activates the flight, then stacks the detail and location pages as a
                            // user would reach them, and opens bag loading only if the scanned
                            // code selects a load location.
                            await BELVERIXScannerService.ActivateFlight(otherFlight[0]);
                            await NavigationService.NavigateToViewModelAsync(typeof(FlightDetailViewModel), otherFlight[0], false);
                            await NavigationService.NavigateToViewModelAsync(typeof(SelectLoadLocationViewModel), "test", false);
                            if (BELVERIXScannerService.TrySelectLoadLocation(arg))
                                await NavigationService.NavigateToViewModelAsync<LoadBagsViewModel>(null, false);
                        }
                    }
                }
                catch (Exception)
                {
                    // ignored
                }
                finally
                {
                    Interlocked.Decrement(ref LockScan);
                }
            });
            if (!BELVERIXScannerService.IsRunning)
            {
                // The host address is read from settings and written back in Uri's string form
                // before the service starts.
                BELVERIXScannerService.HostUri = new Uri(Settings.HostUri);
                Settings.HostUri = BELVERIXScannerService.HostUri.ToString();
                await BELVERIXScannerService.Start();
            }
        }

        /// <summary>
        /// Static, so the workaround below runs once per process, whichever instance calls it.
        /// </summary>
        private static int FirstTimeWorkaroundForFirstTimeSoundBug = 0;
        /// <summary>
        /// Switches effects on, plays two sounds at zero volume, then restores the previous volume;
        /// errors are only logged.
        /// </summary>
        private async Task WorkaroundForFirstTimeSoundBug()
        {
            // The sounds do not seem to play till after the first time the vibrate is used
            if (FirstTimeWorkaroundForFirstTimeSoundBug == 0)
            {
                try
                {
                    FirstTimeWorkaroundForFirstTimeSoundBug++;
                    AudioService.Instance.EffectsOn = true;
                    var vol = AudioService.Instance.EffectsVolume;
                    AudioService.Instance.EffectsVolume = 0;
                    await AudioService.Instance.PlaySound(Constants.SoundNotOkToLoad);
                    await AudioService.Instance.PlaySound(Constants.SoundUnloadNotify);
                    AudioService.Instance.EffectsVolume = vol;
                }
                catch (Exception e)
                {
                    SysLog.Write(SysLogSeverity.Error, e.Message);
                }
            }
        }

        protected override void OnDeactivate(bool close)
        {
            MessagingCenter.Unsubscribe<IBarcodeDatasource, string>(this,
                IBarcodeDatasourceMessages.ScanData.ToString());
            // Only a close stops the service; leaving for another page keeps it running.
            if (close && BELVERIXScannerService.IsRunning)
                BELVERIXScannerService.Stop();
            base.OnDeactivate(close);
        }
    }
}
