/*
 * Drives the bag-loading screen, where scanned or typed text is tried as a load location, then as
 * a container number of another departure flight, and finally as a bag tag sent to the scanner
 * service. Each outcome is shown as a coloured result with an image and a sound, and the display
 * is cleared after a delay. Several read-only properties pass through service values, and service
 * PropertyChanged names are re-raised so bindings refresh. Activation sets load mode and
 * subscribes to scans and service changes; deactivation removes both. A bag tag can take several
 * rounds with the service, with the user confirming or choosing a location between rounds.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using FreshMvvm;
using MvvmHelpers;
using MvvmHelpers.Commands;
using System.Windows.Input;
using System.ComponentModel;
using Soltetia.BELVERIX.DorreRo.Models;
using Soltetia.BELVERIX.DorreRo.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Soltetia.BELVERIX.MessageHandler;
using Soltetia.BELVERIX.DataLayer;
using System.Threading;

namespace Soltetia.BELVERIX.DorreRo.ViewModels
{
    public class LoadBagsViewModel : ViewModelBase
    {

        /// <summary>
        /// Reentrancy counter for Completed(string): a scan that arrives while another is being
        /// processed is ignored.
        /// </summary>
        int _ProcessTagBusy;
        /// <summary>
        /// Source for the currently pending ClearResults delay; it is cancelled and replaced by
        /// each new result.
        /// </summary>
        CancellationTokenSource ClearResultsCancelationTokensource;
        /// <summary>
        /// These pass-through properties refresh in the view through the notifications re-raised in
        /// BELVERIXScannerService_PropertyChanged.
        /// </summary>
        public int BagsLoadedInCurrentLocation { get => BELVERIXScannerService.BagsLoadedInCurrentLocation; }
        public BELVERIXLocationData CurrentLoadLocation { get=> BELVERIXScannerService.CurrentLoadLocation; }

        public int BagsLoaded { get => BELVERIXScannerService.BagsLoaded; }
        public int BagsTotal { get => BELVERIXScannerService.BagsTotal; }
        public bool IsBusy { get => BELVERIXScannerService.IsBusy; }
        public CollectionViewBELVERIXBagData BagsInActiveLocationList { get => BELVERIXScannerService.BagsInActiveLocationList; }

        /// <summary>
        /// Opens the bag detail page for the tapped bag; the can-execute lambda returns true.
        /// </summary>
        public ICommand SelectCommand
        {
            get
            {
                return new AsyncCommand<BELVERIXBagData>(async (BELVERIXBagData obj) =>
                {
                    await CoreMethods.PushPageModel<BagDetailViewModel>(obj, false, true);
                }, (obj) =>
                {
                    return true;
                }, (ex) => { HandleError(ex); }, false);
            }
        }
        /// <summary>
        /// Processes the text currently in ScanEntryView, which is the path used for manual entry.
        /// </summary>
        public ICommand CompletedCommand
        {
            get
            {
                return new AsyncCommand(async () => { await Completed(); }, (obj) =>
                {
                    return true;
                }, (ex) => { HandleError(ex); }, false);
            }
        }

        string _ScanEntryView;

        /// <summary>
        /// Scanned values are also copied here before processing; ProcessTag empties it only on
        /// results it treats as good.
        /// </summary>
        public string ScanEntryView
        {
            get { return _ScanEntryView; }
            set
            {
                if (value != _ScanEntryView)
                {

                    _ScanEntryView = value;
                    RaisePropertyChanged("ScanEntryView");
                }

            }

        }

        string _ScanResult;

        public string ScanResult
        {
            get { return _ScanResult; }
            set
            {
                if (value != _ScanResult)
                {

                    _ScanResult = value;
                    RaisePropertyChanged("ScanResult");
                }

            }

        }

        /// <summary>
        /// Black until the first result; ClearResults resets it to Settings.TextColor.
        /// </summary>
        Color _ScanResultColor=Color.Black;

        public Color ScanResultColor
        {
            get { return _ScanResultColor; }
            set
            {
                if (value != _ScanResultColor)
                {
                    _ScanResultColor = value;
                    RaisePropertyChanged("ScanResultColor");
                }

            }

        }

        Color _BackgroundColor=Color.Default;

        public Color BackgroundColor
        {
            get { return _BackgroundColor; }
            set
            {
                if (value != _BackgroundColor)
                {
                    _BackgroundColor = value;
                    RaisePropertyChanged("BackgroundColor");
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
                    RaisePropertyChanged("ScanResultImageVisible");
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
                    RaisePropertyChanged("ScanResultImage");
                }

            }

        }

        public LoadBagsViewModel(ITBRSScannerService scannerService) : base(scannerService)
        {

        }



        protected override async Task OnActivateAsync()
        {
            BELVERIXScannerService.FlightMode = FlightModeEnum.Load;
            // Deployment scans are consumed first. Any other scan is shown in the entry and
            // processed fire-and-forget, so the messaging callback does not wait for dialogs.
            Xamarin.Forms.MessagingCenter.Subscribe<IBarcodeDatasource, string>(this, $"{IBarcodeDatasourceMessages.ScanData.ToString()}", async (sender, arg) =>
            {
                if (await CheckBarcodeForDeploymentScan(sender, arg))
                {
                    return;
                }
                ScanEntryView = arg;
                MvvmHelpers.Utils.SafeFireAndForget(Completed(arg), (ex) => { HandleError(ex); });
            });
            BELVERIXScannerService.PropertyChanged += BELVERIXScannerService_PropertyChanged;
            await base.OnActivateAsync();
        }

        /// <summary>
        /// Every service property name is re-raised on this view model, so the same-named
        /// pass-through properties update. A change of load location also triggers the check below.
        /// </summary>
        private void BELVERIXScannerService_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged(e.PropertyName);
            if (e.PropertyName == "CurrentLoadLocation")
            {
                MvvmHelpers.Utils.SafeFireAndForget(CheckLoadLocationAndGobackIfNotSet(), (ex) => { HandleError(ex); });
            }
        }
        private async Task CheckLoadLocationAndGobackIfNotSet()
        {
            // The page leaves only when the location is null while locations must be selected
            // before bags; in scan-bag-first mode a null location is expected.
            if (BELVERIXScannerService.CurrentLoadLocation == null && !BELVERIXScannerService.ScanBagBeforeSelectLocation)
            {
                // The sound, the alert and the pop are all started together, so the page is popped
                // without waiting for the user to dismiss the alert.
                await Task.WhenAll(AudioService.Instance.PlaySound(Constants.SoundNotOkToLoad,VibrateEnum.error),CoreMethods.DisplayAlert(AppResources.strConfirmTitle,AppResources.strLoadLocationDeleted,
                    AppResources.strOkButton), CoreMethods.PopPageModel(false, true));

            }

        }
        protected override Task OnDeactivateAsync(bool close)
        {
            BELVERIXScannerService.PropertyChanged -= BELVERIXScannerService_PropertyChanged;
            Xamarin.Forms.MessagingCenter.Unsubscribe<IBarcodeDatasource, string>(this, $"{IBarcodeDatasourceMessages.ScanData.ToString()}");
            return base.OnDeactivateAsync(close);
        }


        /// <summary>
        /// Cancelled sources wait here instead of being disposed at once, because the earlier
        /// ClearResults call that owns the token may still read it after its delay ends.
        /// </summary>
        Queue<CancellationTokenSource> disposableClearResultsCancelationTokenSources =
                     new Queue<CancellationTokenSource>();
      

        async Task Completed()
        {
               await  Completed(ScanEntryView);
        }

      
        /// <summary>
        /// Null or one-character text, or a call that overlaps a running one, leaves
        /// resultHighLightTimeMs at 0, so nothing is cleared. The guard is released before the
        /// clear delay, so a new scan can be processed while the last result is still on screen.
        /// Any exception is shown as an alert.
        /// </summary>
        async Task Completed(string Scan)
        {
            try
            {
                int resultHighLightTimeMs = 0;
                try
                {
                    if (Interlocked.Increment(ref _ProcessTagBusy) == 1)
                    {
                        if (Scan!=null && Scan.Length > 1)
                        {
                            resultHighLightTimeMs = await ProcessTag(Scan);
                        }
                    }
                }
                finally
                {
                    Interlocked.Decrement(ref _ProcessTagBusy);
                }
                if (resultHighLightTimeMs != 0)
                {
                    await ClearResults(resultHighLightTimeMs);
                }
            }
            catch (Exception e)
            {
                await CoreMethods.DisplayAlert(AppResources.strErrorTitle,e.Message, AppResources.strOkButton);
            }
        }
       
        /// <summary>
        /// Returns how long the result stays highlighted, in milliseconds. Text longer than two
        /// characters is tried first as a load location and then as a container number; otherwise,
        /// and when neither applies, it goes to the bag-tag loop.
        /// </summary>
        private async Task<int> ProcessTag(string ScanEntry)
        {
            bool confirm =false;
            try
            {
                if (ScanEntry.Length > 2)
                {
                    // An accepted location shows the normal text and background colours rather
                    // than the good-result colours, and clears the entry.
                    if (BELVERIXScannerService.TrySelectLoadLocation(ScanEntry))
                    {
                        BackgroundColor = Settings.BackgroundColor;
                        ScanResultImage = Settings.GoodResultImage;
                        ScanResultImageVisible = true;
                        ScanResult = AppResources.strNewLoadLocationSelected;
                        ScanResultColor = Settings.TextColor;
                        ScanEntryView = "";
                        return Settings.ResultHighLightTimeMs;
                    }
                    else
                    {
                        // A container number of exactly one departure flight switches to that
                        // flight in load mode and retries the location. If that fails, or the
                        // count is not one, the same text falls through to bag-tag processing.
                        if (Constants.ULDregEx.IsMatch(ScanEntry))
                        {
                            var otherFlight = await BELVERIXScannerService.GetTodaysFlightsByULDNrAsync(BELVERIXFlightTypeEnum.Departure, ScanEntry);
                            if (otherFlight.Length == 1)
                            {
                                await BELVERIXScannerService.ActivateFlight(otherFlight[0], FlightModeEnum.Load, true);

                                if (BELVERIXScannerService.TrySelectLoadLocation(ScanEntry))
                                {
                                    ScanResult = AppResources.strNewLoadLocationSelected;
                                    ScanResultColor = Settings.TextColor;
                                    ScanResultImage = Settings.GoodResultImage;
                                    ScanResultImageVisible = true;
                                    ScanEntryView = "";
                                    return Settings.ResultHighLightTimeMs;
                                }
                            }
                        }
                    }
                }
                // Each round sends the tag with the current confirm flag, and the loop repeats
                // while the result is one of the three confirm results. Rewriting r to a final
                // result ends the loop after the current round.
                ProcessTagResult r;
                do
                {
                    r = await BELVERIXScannerService.ProcessTag(ScanEntry, confirm);
                    SysLog.Write(SysLogSeverity.Info, string.Format("ProcessTag({0},{1}) result={2}", ScanEntry, confirm, r.Result.ToString()));
                    // Yes in scan-bag-first mode turns this into ConfirmLoadLocation, which is
                    // handled just below in the same round so the user picks a location. Yes
                    // otherwise resends the tag with confirm set. No becomes BagAlreadyLoaded.
                    if (r.Result == ProcessTagResultEnum.ConfirmMoveLocation)
                    {
                        await AudioService.Instance.PlaySound(Constants.SoundNotOkToLoad, VibrateEnum.error);
                        if (await CoreMethods.DisplayAlert(AppResources.strConfirmTitle,  Constants.ScanResultTexts[(int)r.Result], AppResources.strYesButton, AppResources.strNoButton))
                        {
                            if (BELVERIXScannerService.ScanBagBeforeSelectLocation)
                            {
                                r = new ProcessTagResult(ProcessTagResultEnum.ConfirmLoadLocation,r.Bag);
                            }
                            else
			{

                                confirm = true;
                            }
                        }
                        else
                        {
                            r =new ProcessTagResult(ProcessTagResultEnum.BagAlreadyLoaded, r.Bag);
                        }
                    }
                    // The user picks from the allowed location strings, and a pick is matched back
                    // to a location object by its text. A match sets confirm and resends the tag;
                    // cancel, no match or an empty list ends with NoLoadLocationForBag.
                    if (r.Result == ProcessTagResultEnum.ConfirmLoadLocation)
                    {                    
                        string[] al = BELVERIXScannerService.GetAllowedLocationsForBag(r.Bag);
                        if (al.Length >0)
                        {
                            await AudioService.Instance.PlaySound(Constants.SoundNotOkToLoad, VibrateEnum.error);
                            string action = await CoreMethods.DisplayActionSheet(AppResources.strConfirmLoadLocation, AppResources.strCancelButton, null, al);
                            if (action != AppResources.strCancelButton && TrySelectLoadLocationFromFullString(action))
                            {
                                confirm = true;
                            }
                            else
                            {
                                r = new ProcessTagResult(ProcessTagResultEnum.NoLoadLocationForBag,r.Bag);
                            }
                        }
                        else
                        {
                            r = new ProcessTagResult(ProcessTagResultEnum.NoLoadLocationForBag,r.Bag);
                        }
                    }
                    else if (r.Result == ProcessTagResultEnum.ConfirmSecurityCheck)
                    {
                        await AudioService.Instance.PlaySound(Constants.SoundNotOkToLoad, VibrateEnum.error);
                        if (await CoreMethods.DisplayAlert(AppResources.strConfirmTitle, Constants.ScanResultTexts[(int)r.Result], 
                            AppResources.strYesButton, AppResources.strNoButton))
                        {
                            confirm = true;
                        }
                        else
                        {
                            r = new ProcessTagResult(ProcessTagResultEnum.TagNotAllowed,r.Bag);
                        }
                    }
                    


                } while (r.Result == ProcessTagResultEnum.ConfirmMoveLocation || r.Result == ProcessTagResultEnum.ConfirmSecurityCheck
                || r.Result == ProcessTagResultEnum.ConfirmLoadLocation);
                // On the three good results, the result text is looked up by the enum's integer
                // value and formatted with the scanned text. The entry is cleared only on these
                // results, so a rejected tag stays in the entry.
                if (r.Result == ProcessTagResultEnum.OkToLoad
                    || r.Result == ProcessTagResultEnum.OkMovedLocation
                    || r.Result == ProcessTagResultEnum.OkToUnload)
                {
                    ScanResult = String.Format(Constants.ScanResultTexts[(int)r.Result], ScanEntry);
                    ScanResultColor = Settings.GoodResultColor;
                    BackgroundColor = Settings.GoodResultBackgroundColor;
                    ScanResultImage = Settings.GoodResultImage;
                    ScanResultImageVisible = true;
                    ScanEntryView = "";

                    await AudioService.Instance.PlaySound(Constants.SoundOkToLoad, VibrateEnum.good);
                }
                else
                {
                    ScanResultImage = Settings.ErrorResultImage;
                    ScanResultImageVisible = true;
                    ScanResult = Constants.ScanResultTexts[(int)r.Result];
                    // BagAlreadyLoaded has its own colours, which also apply when the user
                    // declines a move.
                    if (r.Result == ProcessTagResultEnum.BagAlreadyLoaded)
                    {
                        ScanResultColor = Settings.BagAlreadyLoadedResultColor;
                        BackgroundColor = Settings.BagAlreadyLoadedResultBackgroundColor;
                    }
                    else
                    {
                        ScanResultColor = Settings.ErrorResultColor;
                        BackgroundColor = Settings.ErrorResultBackgroundColor;
                    }

                    await AudioService.Instance.PlaySound(Constants.SoundNotOkToLoad, VibrateEnum.error);
                }

            }
            catch (AuthenticationException eLogin)
            {
                // A login failure is forwarded as a MustLogin message and shows no result, but the
                // highlight time is still returned, so a clear is scheduled.
                Xamarin.Forms.MessagingCenter.Send<ITBRSScannerService>(BELVERIXScannerService, ITBRSScannerServiceMessages.MustLogin.ToString());
            }
            catch (Exception e)
            {
                // Other failures are logged and shown in the result area with the exception type
                // and message.
                SysLog.Write(SysLogSeverity.Error, string.Format("ProcessTag({0},{1}) exception:{2} {3}", ScanEntry,confirm,e.GetType().Name,
                    e.Message));
                ScanResultImage = Settings.ErrorResultImage;
                ScanResultImageVisible = true;
                ScanResult = string.Format("Exception:{0} {1}", e.GetType().Name, e.Message);
                ScanResultColor = Settings.ErrorResultColor;
                BackgroundColor = Settings.ErrorResultBackgroundColor;
                await AudioService.Instance.PlaySound(Constants.SoundNotOkToLoad, VibrateEnum.error);
            }
            // The early returns above yield the same value, so every completed ProcessTag call
            // leads Completed to schedule a clear.
            return Settings.ResultHighLightTimeMs;
        }
        /// <summary>
        /// Linear search of the service's locations for the first one whose ToString() equals the
        /// chosen text; that location becomes current. Null entries are skipped, and no match
        /// returns false.
        /// </summary>
        bool TrySelectLoadLocationFromFullString(string locStr)
        {
            foreach (BELVERIXLocationData l in BELVERIXScannerService.Locations)
            {
                if (l != null && l.ToString() == locStr)
                {
                    BELVERIXScannerService.CurrentLoadLocation = l;
                    return true;
                }
            }
            return false;
        }
      

        /// <summary>
        /// Cancels the previous pending clear so only the newest result's timer resets the display.
        /// Example with 3000 ms: result A at t=0 waits until 3000, and result B at 1000 cancels A's
        /// wait. A's call then sees its token cancelled and skips the reset, and B's call clears
        /// the display at 4000.
        /// </summary>
        async Task ClearResults(int afterMilliSeconds)
        {
            if (ClearResultsCancelationTokensource != null)
            {
                ClearResultsCancelationTokensource.Cancel();
                disposableClearResultsCancelationTokenSources.Enqueue(ClearResultsCancelationTokensource);
                ClearResultsCancelationTokensource = null;
            }

            ClearResultsCancelationTokensource = new CancellationTokenSource();
            var token = ClearResultsCancelationTokensource.Token;
            try
            {
                // Cancellation ends the delay with an exception, which is ignored; the token check
                // below decides whether to reset.
                await Task.Delay(afterMilliSeconds, token);
            }
            catch (Exception e)
            {

            }
            if (!token.IsCancellationRequested)
            {
                ScanResult = "";
                ScanResultColor = Settings.TextColor;
                BackgroundColor = Settings.BackgroundColor;
                ScanResultImageVisible = false;
            }
            // Once this call's delay has ended, cancelled or not, every queued earlier source is
            // disposed.
            while (disposableClearResultsCancelationTokenSources.Count > 0)
            {
                disposableClearResultsCancelationTokenSources.Dequeue().Dispose();
            }

        }
    }

}
