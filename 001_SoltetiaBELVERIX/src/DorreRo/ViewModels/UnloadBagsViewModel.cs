/*
 * Drives the unload screen: while active it puts the scanner service into unload mode and listens
 * for scanned barcodes, each of which passes through Completed into ProcessTag. ProcessTag asks
 * the scanner service about the tag, asks the user to confirm a location move when needed, and
 * shows a colored result with image and sound. The returned delay then starts ClearResults, which
 * resets the display unless a later scan restarts the timer. _ProcessTagBusy lets only one scan be
 * processed at a time.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Soltetia.BELVERIX.DorreRo.Services;
using Soltetia.BELVERIX.MessageHandler;
using Soltetia.BELVERIX.DorreRo.ViewModels;
using Xamarin.Forms;
using Soltetia.BELVERIX.DorreRo;

namespace Soltetia.BELVERIX.DorreRo.ViewModels
{
    public class UnloadBagsViewModel : ViewModelBase
    {
        private CancellationTokenSource ClearResultsCancelationTokensource;
        /// <summary>
        /// Cancelled token sources wait here and are disposed after the current clear delay ends,
        /// not at the moment they are cancelled.
        /// </summary>
        private Queue<CancellationTokenSource> disposableClearResultsCancelationTokenSources = new Queue<CancellationTokenSource>();

        public ICommand SelectCommand
        {
            get
            {
                // A new command object is built on each read; selecting a bag opens its detail
                // view with the bag as parameter.
                return new Command<BELVERIXBagData>(async (obj) =>
                {
                    await NavigationService.NavigateToViewModelAsync<BagDetailViewModel>(obj);
                });
            }
        }

        public string ScanEntryView
        {
            get
            {
                return _ScanEntryView;
            }
            set
            {
                if (value != _ScanEntryView)
                {
                    _ScanEntryView = value;
                    NotifyOfPropertyChange(() => ScanEntryView);
                }
            }
        }

        private string _ScanEntryView;

        public string ScanResult
        {
            get
            {
                return _ScanResult;
            }
            set
            {
                if (value != _ScanResult)
                {
                    _ScanResult = value;
                    NotifyOfPropertyChange(() => ScanResult);
                }
            }
        }
        private string _ScanResult;

        public Color ScanResultColor
        {
            get
            {
                return _ScanResultColor;
            }
            set
            {
                if (value != _ScanResultColor)
                {
                    _ScanResultColor = value;
                    NotifyOfPropertyChange(() => ScanResultColor);
                }
            }
        }
        private Color _ScanResultColor = Color.Black;

        public Color BackgroundColor
        {
            get
            {
                return _BackgroundColor;
            }
            set
            {
                if (value != _BackgroundColor)
                {
                    _BackgroundColor = value;
                    NotifyOfPropertyChange(() => BackgroundColor);
                }
            }
        }
        private Color _BackgroundColor = Color.White;

        public bool ScanResultImageVisible
        {
            get
            {
                return _ScanResultImageVisible;
            }
            set
            {
                if (value != _ScanResultImageVisible)
                {
                    _ScanResultImageVisible = value;
                    NotifyOfPropertyChange(() => ScanResultImageVisible);
                }
            }
        }
        private bool _ScanResultImageVisible;

        public string ScanResultImage
        {
            get
            {
                return _ScanResultImage;
            }
            set
            {
                if (value != _ScanResultImage)
                {
                    _ScanResultImage = value;
                    NotifyOfPropertyChange(() => ScanResultImage);
                }
            }
        }
        private string _ScanResultImage;

        /// <summary>
        /// Count of overlapping Completed calls; only the call that raises it from 0 to 1 processes
        /// its scan.
        /// </summary>
        private int _ProcessTagBusy = 0;


        public UnloadBagsViewModel(IModalNavigationService navigationService, ITBRSScannerService scannerService) : base(navigationService, scannerService) { }

        protected override void OnActivate()
        {
            base.OnActivate();
            // Puts the shared scanner service into unload mode every time this screen becomes
            // active.
            this.BELVERIXScannerService.FlightMode = FlightModeEnum.Unload;
            // Subscribed per activation and removed in OnDeactivate, so scans reach this screen
            // only while it is active; each scan is shown in the entry field before it is
            // processed.
            MessagingCenter.Subscribe<IBarcodeDatasource, string>(this, IBarcodeDatasourceMessages.ScanData.ToString(), async (sender, arg) =>
            {
                ScanEntryView = arg;
                await Completed(arg);
            });
        }
        protected override void OnDeactivate(bool close)
        {
            MessagingCenter.Unsubscribe<IBarcodeDatasource, string>(this, IBarcodeDatasourceMessages.ScanData.ToString());
            base.OnDeactivate(close);
        }

        public async Task Completed()
        {
            await Completed(this.ScanEntryView);
        }

        public async Task Completed(string Scan)
        {
            try
            {
                int timeMsClear = 0;
                try
                {
                    // A scan arriving while another is processed is dropped, not queued. Example:
                    // scan A raises the counter to 1 and processes; scan B arriving meanwhile
                    // raises it to 2, skips, and the finally block brings it back to 1.
                    if (Interlocked.Increment(ref this._ProcessTagBusy) == 1)
                    {
                        // Null, empty and one-character input is ignored, leaving timeMsClear at 0
                        // so no clear is scheduled.
                        if (Scan != null && Scan.Length > 1)
                        {

                            timeMsClear = await ProcessTag(Scan);
                        }
                    }
                }
                finally
                {
                    Interlocked.Decrement(ref this._ProcessTagBusy);
                }
                // Clearing starts after the busy counter is released, so a new scan can be
                // processed while the result is still shown.
                if (timeMsClear != 0)
                {
                    await ClearResults(timeMsClear);

                }
            }
            catch (Exception ex)
            {
                // Exceptions from processing or clearing end in an alert instead of escaping the
                // message handler.
                await NavigationService.DisplayAlert(AppResources.strErrorTitle, ex.Message, AppResources.strOkButton);
            }
        }


        /// <summary>
        /// Matches by each location's ToString text, skipping null entries; the first match becomes
        /// the current load location, and false means none matched.
        /// </summary>
        bool TrySelectLoadLocationFromFullString(string locStr)
        {
            foreach (BELVERIXLocationData locData in this.BELVERIXScannerService.Locations)
            {
                if (locData != null && locData.ToString() == locStr)
                {
                    this.BELVERIXScannerService.CurrentLoadLocation = locData;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the highlight time from settings on every path, including after an exception, so
        /// each processed tag schedules a clear.
        /// </summary>
        private async Task<int> ProcessTag(string ScanEntry)
        {
            Boolean confirm = false;
            try
            {
                ProcessTagResult result;
                // Loops only while the service asks to confirm moving the unload location: a yes
                // answer repeats the call with confirm set to true, a no answer becomes
                // BagAlreadyUnloaded and ends the loop.
                do
                {
                    result = await this.BELVERIXScannerService.ProcessTag(ScanEntry, confirm);
                    SysLog.Write(SysLogSeverity.Info, string.Format("Unload ProcessTag({0},{1}) result:{2}", ScanEntry, confirm, result.Result.ToString()));

                    if (result.Result == ProcessTagResultEnum.OkToUnload)
                    {
                        // Result texts are indexed by the enum's integer value and formatted with
                        // the scanned text as argument {0}.
                        this.ScanResult = string.Format(Constants.ScanResultTexts[(int)result.Result], ScanEntry);
                        this.ScanResultColor = this.Settings.GoodResultColor;
                        this.BackgroundColor = this.Settings.GoodResultBackgroundColor;
                        this.ScanResultImage = this.Settings.GoodResultImage;
                        ScanResultImageVisible = true;
                        this.ScanEntryView = "";
                    }

                    if (result.Result == ProcessTagResultEnum.ConfirmMoveUnloadLocation)
                    {
                        await AudioService.Instance.PlaySound(Constants.SoundNotOkToLoad);
                        // The warning sound plays before the question, and the result display is
                        // not changed until the service answers again.
                        if (await this.NavigationService.DisplayAlert(AppResources.strConfirmTitle, Constants.ScanResultTexts[(int)result.Result], AppResources.strYesButton, AppResources.strNoButton))
                        {
                            confirm = true;
                        }
                        else
                        {
                            // Keeps the bag but reports BagAlreadyUnloaded, so the error branch
                            // below shows that text and the loop stops.
                            result = new ProcessTagResult(ProcessTagResultEnum.BagAlreadyUnloaded, result.Bag);
                        }
                    }

                    // Every outcome other than success or a pending confirmation is shown as an
                    // error, including a declined move.
                    if (result.Result != ProcessTagResultEnum.ConfirmMoveUnloadLocation && result.Result != ProcessTagResultEnum.OkToUnload)
                    {
                        this.ScanResultImage = this.Settings.ErrorResultImage;
                        ScanResultImageVisible= true;
                        this.ScanResult = string.Format(Constants.ScanResultTexts[(int)result.Result], ScanEntry);
                        this.ScanResultColor = this.Settings.ErrorResultColor;
                        this.BackgroundColor = this.Settings.ErrorResultBackgroundColor;
                        await AudioService.Instance.PlaySound(Constants.SoundNotOkToLoad);
                    }
                } while (result.Result == ProcessTagResultEnum.ConfirmMoveUnloadLocation);

            }
            catch (Exception ex)
            {
                // Errors are logged and shown with the exception type and message in place of a
                // result text.
                SysLog.Write(SysLogSeverity.Error, string.Format("ProcessUnloadTag:{0} {1}", ex.GetType().Name, ex.Message));
                this.ScanResultImage = this.Settings.ErrorResultImage;
                ScanResultImageVisible = true;
                this.ScanResult = string.Format("Exception:{0} {1}", ex.GetType().Name, ex.Message);
                this.ScanResultColor = this.Settings.ErrorResultColor;
                this.BackgroundColor = this.Settings.ErrorResultBackgroundColor;
                await AudioService.Instance.PlaySound(Constants.SoundNotOkToLoad);
            }
            return Settings.ResultHighLightTimeMs;
        }
        async Task ClearResults(int afterMilliSeconds)
        {
            // A pending clear from an earlier scan is cancelled so its delay cannot wipe the newer
            // result early.
            if (ClearResultsCancelationTokensource != null)
            {
                ClearResultsCancelationTokensource.Cancel();
                this.disposableClearResultsCancelationTokenSources.Enqueue(this.ClearResultsCancelationTokensource);
                this.ClearResultsCancelationTokensource = null;
            }
            this.ClearResultsCancelationTokensource = new CancellationTokenSource();
            var token = this.ClearResultsCancelationTokensource.Token;


            try
            {
                // Cancellation makes Delay throw; the exception is swallowed and the token check
                // below decides whether to clear.
                await Task.Delay(afterMilliSeconds, token);
            }
            catch (Exception) { }
            // Example: a result shown with a 3000 ms delay, then a second scan 1000 ms later,
            // cancels the first delay, so only the second clears the display, about 4000 ms after
            // the first.
            if (token.IsCancellationRequested == false)
            {
                this.ScanResult = "";
                this.ScanResultColor = this.Settings.TextColor;
                this.BackgroundColor = this.Settings.BackgroundColor;
                this.ScanResultImageVisible = false;
            }
            // Disposes every source cancelled so far, whether or not this call's own delay was
            // cancelled.
            while (this.disposableClearResultsCancelationTokenSources.Count > 0)
            {
                this.disposableClearResultsCancelationTokenSources.Dequeue().Dispose();
            }
        }
    }
}
