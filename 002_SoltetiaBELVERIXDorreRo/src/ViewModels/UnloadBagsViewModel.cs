/*
 * Drives the unload screen. A scan arrives either as a MessagingCenter ScanData message or as text
 * typed into the entry and confirmed through CompletedCommand, and goes to Completed. Completed
 * lets only one tag be processed at a time and hands it to ProcessTag, which asks the shared
 * scanner service and loops through yes/no confirmations. ProcessTag then sets the result text,
 * colours, image and sound. ClearResults resets the display after the configured highlight time
 * and cancels any reset still pending from an earlier scan.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using FreshMvvm;
using MvvmHelpers;
using MvvmHelpers.Commands;
using Soltetia.BELVERIX.MessageHandler;
using Soltetia.BELVERIX.DorreRo.Services;
using Xamarin.Forms;

namespace Soltetia.BELVERIX.DorreRo.ViewModels
{
    public class UnloadBagsViewModel : ViewModelBase
    {
        /// <summary>
        /// A new command is built on each read; it opens the bag detail page with the tapped bag as
        /// init data and sends any exception to HandleError.
        /// </summary>
        public ICommand SelectCommand
        {
            get
            {
                return new AsyncCommand<BELVERIXBagData>(async (obj) =>
                {
                    await CoreMethods.PushPageModel<BagDetailViewModel>(obj);
                }, null, (ex) => { HandleError(ex); });
            }
        }

        /// <summary>
        /// Processes whatever text is currently in ScanEntryView, for tags entered by hand rather
        /// than by a scanner.
        /// </summary>
        public ICommand CompletedCommand
        {
            get
            {
                return new AsyncCommand(async () =>
                {
                    await Completed();
                }, (obj) => { return true; }, (ex) => { HandleError(ex); });
            }
        }

        private string _ScanEntryView;

        /// <summary>
        /// Bound to the scan entry text; the ScanData subscription writes the scanned value here,
        /// and a successful unload clears it.
        /// </summary>
        public string ScanEntryView
        {
            get { return _ScanEntryView; }
            set
            {
                if (value != _ScanEntryView)
                {
                    _ScanEntryView = value;
                    RaisePropertyChanged(nameof(ScanEntryView));
                }
            }
        }

        private string _ScanResult;

        public string ScanResult
        {
            get { return _ScanResult; }
            set
            {
                if (value != _ScanResult)
                {
                    _ScanResult = value;
                    RaisePropertyChanged(nameof(ScanResult));
                }
            }
        }


        Color _ScanResultColor = Color.Black;
        public Color ScanResultColor
        {
            get { return _ScanResultColor; }
            set
            {
                if (value != _ScanResultColor)
                {
                    _ScanResultColor = value;
                    RaisePropertyChanged(nameof(ScanResultColor));
                }
            }
        }


        Color _BackgroundColor = Color.White;
        public Color BackgroundColor
        {
            get { return _BackgroundColor; }
            set
            {
                if (value != _BackgroundColor)
                {
                    _BackgroundColor = value;
                    RaisePropertyChanged(nameof(BackgroundColor));
                }
            }
        }

        bool _ScanResultImageVisible;
        public bool ScanResultImageVisible
        {
            get { return _ScanResultImageVisible; }
            set
            {
                if (value != _ScanResultImageVisible)
                {
                    _ScanResultImageVisible = value;
                    RaisePropertyChanged(nameof(ScanResultImageVisible));
                }
            }
        }

        string _ScanResultImage;
        public string ScanResultImage
        {
            get { return _ScanResultImage; }
            set
            {
                if (value != _ScanResultImage)
                {
                    _ScanResultImage = value;
                    RaisePropertyChanged(nameof(ScanResultImage));
                }
            }
        }

        /// <summary>
        /// Re-entry guard used only through Interlocked: zero means no tag is being processed.
        /// </summary>
        private int _ProcessTagBusy;

        public UnloadBagsViewModel(ITBRSScannerService scannerService)
            : base(scannerService)
        {
        }

        /// <summary>
        /// Puts the shared scanner service into Unload mode, then subscribes to scans. Each scan is
        /// copied into the entry and processed without being awaited, so errors reach HandleError
        /// instead of the caller. Runs from ViewModelBase.ViewIsAppearing.
        /// </summary>
        protected override Task OnActivateAsync()
        {
            // Subscribe to auto barcode scanned event
            BELVERIXScannerService.FlightMode = FlightModeEnum.Unload;
            MessagingCenter.Subscribe<IBarcodeDatasource, string>(this, IBarcodeDatasourceMessages.ScanData.ToString(),
                (sender, arg) =>
                {
                    ScanEntryView = arg;
                    Completed(arg).SafeFireAndForget(ex => { HandleError(ex); });
                });
            return base.OnActivateAsync();
        }

        /// <summary>
        /// Removes the same subscription so that a page that is no longer visible stops reacting to
        /// scans.
        /// </summary>
        protected override Task OnDeactivateAsync(bool close)
        {
            // UnSubscribe to auto barcode scanned event
            MessagingCenter.Unsubscribe<IBarcodeDatasource, string>(this, IBarcodeDatasourceMessages.ScanData.ToString());
            return base.OnDeactivateAsync(close);
        }

        private async Task Completed()
        {
            await Completed(ScanEntryView);
        }

        /// <summary>
        /// Only the call that raises the counter from 0 to 1 processes its tag. A second scan that
        /// arrives while the first is still running gets 2, is dropped rather than queued, and
        /// decrements back to 1. Null scans and scans of one character are ignored. The decrement
        /// sits in finally so that an exception cannot leave the guard stuck.
        /// </summary>
        private async Task Completed(string Scan)
        {
            try
            {
                int ResultHighLightTimeMs = 0;
                int busy = Interlocked.Increment(ref _ProcessTagBusy);
                try
                {
                    if (busy == 1 && Scan != null && Scan.Length > 1)
                    {
                        ResultHighLightTimeMs = await ProcessTag(Scan);
                    }
                }
                finally
                {
                    Interlocked.Decrement(ref _ProcessTagBusy);
                }

                // The value stays 0 when the scan was skipped, so an ignored scan does not clear
                // the result of the previous one.
                if (ResultHighLightTimeMs != 0)
                {
                    // Awaited after the guard has been released, so a new scan can be processed
                    // during the highlight delay, and that scan's own ClearResults cancels this
                    // one.
                    await ClearResults(ResultHighLightTimeMs);
                }
            }
            catch (Exception ex)
            {
                // Any exception that escapes processing or clearing is shown to the user as an
                // alert instead of propagating.
                await CoreMethods.DisplayAlert(AppResources.strErrorTitle, ex.Message, AppResources.strOkButton);
            }
        }

        /// <summary>
        /// Returns true after making the first location whose ToString equals the string exactly
        /// the current load location; returns false when none matches and leaves the selection
        /// unchanged.
        /// </summary>
        private bool TrySelectLoadLocationFromFullString(string locStr)
        {
            foreach (BELVERIXLocationData loc in BELVERIXScannerService.Locations)
            {
                if (loc != null && loc.ToString() == locStr)
                {
                    BELVERIXScannerService.CurrentLoadLocation = loc;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Calls the service first with confirm false. For ConfirmMoveUnloadLocation or
        /// ConfirmUnload it asks the user. Yes repeats the call with confirm true. No replaces the
        /// result with BagAlreadyUnloaded or UnloadNotRequested, which the error branch then
        /// displays and which ends the loop. The highlight time is returned whatever the outcome.
        /// </summary>
        private async Task<int> ProcessTag(string ScanEntry)
        {
            bool confirm = false; //Whether or not the user has confirmed their change in case of extra confirmation steps
            try
            {
                ProcessTagResult result;
                do
                {
                    result = await BELVERIXScannerService.ProcessTag(ScanEntry,confirm);
                    SysLog.Write(SysLogSeverity.Info, string.Format("Unload ProcessTag({0},{1}) result:{2}", ScanEntry, confirm, result.Result.ToString()));

                    if (result.Result == ProcessTagResultEnum.OkToUnload)
                    {
                        // The text table is indexed by the numeric enum value, and {0} is filled
                        // with the scanned tag.
                        ScanResult = String.Format(Constants.ScanResultTexts[(int)result.Result], ScanEntry);
                        ScanResultColor = Settings.GoodResultColor;
                        BackgroundColor = Settings.GoodResultBackgroundColor;
                        ScanResultImage = Settings.GoodResultImage;
                        ScanResultImageVisible = true;
                        // Only success clears the entry; after an error the tag text stays
                        // visible.
                        ScanEntryView = "";
                    }

                    if(result.Result == ProcessTagResultEnum.ConfirmMoveUnloadLocation){
                        await AudioService.Instance.PlaySound(Constants.SoundNotOkToLoad, VibrateEnum.error);
                        if (await CoreMethods.DisplayAlert(AppResources.strConfirmTitle, Constants.ScanResultTexts[(int)result.Result],AppResources.strYesButton, AppResources.strNoButton))
                        {
                            confirm = true;
                        } else
                        {
                            // Keeps the bag but turns the refusal into an ordinary error result,
                            // so the error branch below handles it in this same pass.
                            result = new ProcessTagResult(ProcessTagResultEnum.BagAlreadyUnloaded, result.Bag);
                        }
                    }

                    if (result.Result == ProcessTagResultEnum.ConfirmUnload)
                    {
                        await AudioService.Instance.PlaySound(Constants.SoundNotOkToLoad, VibrateEnum.error);
                        if (await CoreMethods.DisplayAlert(AppResources.strConfirmTitle, Constants.ScanResultTexts[(int)result.Result], AppResources.strYesButton, AppResources.strNoButton))
                        {
                            confirm = true;
                        } else
                        {
                            result = new ProcessTagResult(ProcessTagResultEnum.UnloadNotRequested, result.Bag);
                        }
                    }

                    // Covers every result that is neither success nor a pending confirmation,
                    // including the results substituted after a user says no.
                    if(result.Result != ProcessTagResultEnum.ConfirmMoveUnloadLocation && result.Result != ProcessTagResultEnum.ConfirmUnload && result.Result != ProcessTagResultEnum.OkToUnload)
                    {
                        ScanResultImage = Settings.ErrorResultImage;
                        ScanResultImageVisible = true;
                        ScanResult = String.Format(Constants.ScanResultTexts[(int)result.Result], ScanEntry);
                        ScanResultColor = Settings.ErrorResultColor;
                        BackgroundColor = Settings.ErrorResultBackgroundColor;
                        await AudioService.Instance.PlaySound(Constants.SoundNotOkToLoad, VibrateEnum.error);
                    }
                } while (result.Result == ProcessTagResultEnum.ConfirmMoveUnloadLocation || result.Result == ProcessTagResultEnum.ConfirmUnload);

              
            }
            catch (Exception ex)
            {
                // A failure is shown as a result, with the exception type and message, in the
                // error style; it still returns the highlight time so that the message is cleared
                // later.
                SysLog.Write(SysLogSeverity.Error, string.Format("ProcessUnloadTag:{0} {1}", ex.GetType().Name, ex.Message));
                ScanResultImage = Settings.ErrorResultImage;
                ScanResultImageVisible = true;
                ScanResult = string.Format("Exception:{0} {1}", ex.GetType().Name, ex.Message);
                ScanResultColor = Settings.ErrorResultColor;
                BackgroundColor = Settings.ErrorResultBackgroundColor;
                await AudioService.Instance.PlaySound(Constants.SoundNotOkToLoad, VibrateEnum.error);
            }
            return Settings.ResultHighLightTimeMs;
        }

        /// <summary>
        /// Cancelled sources are parked here and disposed at the end of a ClearResults run instead
        /// of at the moment they are cancelled.
        /// </summary>
        private Queue<CancellationTokenSource> disposableClearResultsCancelationTokenSources = new Queue<CancellationTokenSource>();
        private CancellationTokenSource ClearResultsCancelationTokensource;

        /// <summary>
        /// Cancels any pending reset and starts a new one. For example, scan A at 0 ms and scan B
        /// at 1000 ms, both with 4000 ms: B cancels A's source, A's delay ends early, A sees the
        /// cancellation and skips the reset, and B resets the display at 5000 ms.
        /// </summary>
        private async Task ClearResults(int afterMilliSeconds)
        {
            // Save CancelationToken for possible Cancel
            if (ClearResultsCancelationTokensource != null)
            {
                ClearResultsCancelationTokensource.Cancel();
                disposableClearResultsCancelationTokenSources.Enqueue(ClearResultsCancelationTokensource);
                ClearResultsCancelationTokensource = null;
            }
            ClearResultsCancelationTokensource = new CancellationTokenSource();
            var token = ClearResultsCancelationTokensource.Token;


            // Allow a little delay so we can see what we scanned
            try
            {
                // A cancelled delay throws TaskCanceledException; it is swallowed, and the token
                // check below decides whether to reset.
                await Task.Delay(afterMilliSeconds, token);
            }
            catch (Exception) { }
            // The image path is left as it is; hiding the image is enough.
            if (!token.IsCancellationRequested)
            {
                ScanResult = "";
                ScanResultColor = Settings.TextColor;
                BackgroundColor = Settings.BackgroundColor;
                ScanResultImageVisible = false;
            }

            // Cleanup
            while (disposableClearResultsCancelationTokenSources.Count > 0)
            {
                // Disposes every cancelled source; the current source stays so that the next call
                // can cancel it.
                disposableClearResultsCancelationTokenSources.Dequeue().Dispose();
            }
        }

    }
}
