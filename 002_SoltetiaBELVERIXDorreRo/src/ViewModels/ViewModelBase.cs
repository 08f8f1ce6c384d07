/*
 * Base for the page view models on FreshMvvm. The constructor stores the shared scanner service
 * and builds the menu commands. ViewIsAppearing hooks the service's PropertyChanged event and the
 * MustLogin message, refreshes command state and starts the derived OnActivateAsync.
 * ViewIsDisappearing removes those hooks and starts OnDeactivateAsync.
 * CheckBarcodeForDeploymentScan lets a derived model apply connection settings from a checksummed
 * "set:" barcode. Errors from commands and fire-and-forget tasks go to HandleError, which only
 * logs them.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Soltetia.BELVERIX.DorreRo.Helpers;
using Soltetia.BELVERIX.DorreRo.Services;
using Soltetia.BELVERIX.DorreRo.Views;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using FreshMvvm;
using Xamarin.Forms;
using MvvmHelpers;
using MvvmHelpers.Commands;
using Microsoft.AppCenter.Distribute;

namespace Soltetia.BELVERIX.DorreRo.ViewModels
{
    /// <summary>
    /// Viewmodel close to .Net SIG model
    /// </summary>
    public abstract class ViewModelBase : FreshBasePageModel
    {
        /// <summary>
        /// The setters are protected so derived view models may replace a command; BuildCommands
        /// assigns all eight in the constructor.
        /// </summary>
        public ICommand AboutCommand { get; protected set; }
        public ICommand SettingsCommand { get; protected set; }
        public ICommand LogoutCommand { get; protected set; }
        public ICommand CameraScanCommand { get; protected set; }
        public ICommand DefineLocationsCommand { get; protected set; }
        public ICommand DiagnosticsCommand { get; protected set; }
        public ICommand ReportProblemCommand { get; protected set; }
        public ICommand CheckUpdatesCommand { get; protected set; }
        /// <summary>
        /// Returns the shared Settings.Current instance, so changes made here are seen by every
        /// view model.
        /// </summary>
        public Helpers.Settings Settings
        {
            get
            {
                return Helpers.Settings.Current;
            }
        }
        public ITBRSScannerService BELVERIXScannerService { get; private set; }

        public ViewModelBase(ITBRSScannerService scannerService)
        {
            // The hash code is added to the log name so that separate instances of the same view
            // model can be told apart in the log.
            string vmname = string.Format("{0}-{1}", this.GetType().Name, this.GetHashCode());
            SysLog.Write(SysLogSeverity.Info, string.Format("{0} Constructed", vmname));
            this.BELVERIXScannerService = scannerService;
            // Runs in the base constructor, so the commands exist before any derived constructor
            // body runs.
            BuildCommands();
        }

        private void BuildCommands()
        {
            AboutCommand = new AsyncCommand(() =>
            {
                return CoreMethods.PushPageModel<AboutViewModel>(null); 
            }, (obj) => { return true; }, (ex) => { HandleError(ex); });

            // LockSettings is checked in the body as well as in can-execute, because the
            // can-execute state is only refreshed when the view appears.
            SettingsCommand = new AsyncCommand(() =>
            {
                if (!Settings.LockSettings)
                {
                    return CoreMethods.PushPageModel<SettingsViewModel>(null);
                }
                return Task.CompletedTask; 
            }, (obj) => { return !Settings.LockSettings; }, (ex) => { HandleError(ex); });

            // Pops to root before logging out. Can-execute follows IsLoggedIn and is refreshed
            // through BELVERIXScannerService_PropertyChanged.
            LogoutCommand = new AsyncCommand(async () =>
            {
                await CoreMethods.PopToRoot(false);
                await BELVERIXScannerService.Logout();
            }, (obj) => { return BELVERIXScannerService.IsLoggedIn; }, (ex) => { HandleError(ex); });

            CameraScanCommand = new AsyncCommand(async () =>
            {
                try
                {
                    await CoreMethods.PushPageModel<CameraScannerViewModel>();
                }
                catch (Exception ex) { HandleError(ex); }
            }, (obj) => { return true; }, (ex) => { HandleError(ex); });

            DefineLocationsCommand = new AsyncCommand(() =>
            {
                return CoreMethods.PushPageModel<DefineLoadLocationsViewModel>();
            }, (nothing) => { return BELVERIXScannerService.IsEditLocationsAllowed; }, 
            (ex) => { HandleError(ex); }
            );

            // The string argument is passed on as init data for the diagnostics page.
            DiagnosticsCommand = new AsyncCommand<string>((detail) =>
            {
                return CoreMethods.PushPageModel<DiagnosticViewModel>(detail);
            }, (obj) => { return true; }, (ex) => { HandleError(ex); });

            ReportProblemCommand = new AsyncCommand(() =>
            {
                return CoreMethods.PushPageModel<ReportProblemViewModel>();
            }, (obj) => { return true; }, (ex) => { HandleError(ex); });

            CheckUpdatesCommand = new AsyncCommand(() =>
             {
                 // Asks the App Center Distribute SDK to check for an update and returns
                 // immediately without waiting for the result.
                 Distribute.CheckForUpdate();
                 return Task.CompletedTask;
             }, (obj) => { return true; }, (ex) => { HandleError(ex); });
        }

        /// <summary>
        /// The hooks are set up before OnActivateAsync starts, so derived activation code such as
        /// the ScanData subscription runs with them in place; OnActivateAsync is not awaited, so
        /// base.ViewIsAppearing may run before it finishes.
        /// </summary>
        protected override void ViewIsAppearing(object sender, EventArgs e)
        {
            SysLog.Write(SysLogSeverity.Info, string.Format("{0}.OnActivate", this.GetType().Name));
            this.BELVERIXScannerService.PropertyChanged += BELVERIXScannerService_PropertyChanged;

            //Listen for events from the service that will indicate that we have to show the login
            MessagingCenter.Subscribe<ITBRSScannerService>(this, ITBRSScannerServiceMessages.MustLogin.ToString(), s =>
            {
                //No need to handle login if login is already on the stack
                if (!(this is LoginViewModel))
                {
                    // Clears the stored user and token before showing login. LoginViewModel skips
                    // this step, because it is the page that is already showing.
                    Helpers.Settings.Current.CurrentUser = "";
                    Helpers.Settings.Current.AccessToken = "";
                    ShowLoginPage().SafeFireAndForget(ex => { HandleError(ex); });
                }
            });

            ((AsyncCommand)SettingsCommand).RaiseCanExecuteChanged();
            ((AsyncCommand)LogoutCommand).RaiseCanExecuteChanged();
          
            OnActivateAsync().SafeFireAndForget(ex => { HandleError(ex); });
            base.ViewIsAppearing(sender, e);
        }

        /// <summary>
        /// Pops to root without animation, then pushes the login page on top, so that login is
        /// always the second page.
        /// </summary>
        protected async Task ShowLoginPage()
        {
            await CoreMethods.PopToRoot(false);
            await CoreMethods.PushPageModel<LoginViewModel>();
        }

        private void BELVERIXScannerService_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // An empty or null property name means that all properties changed, so the logout
            // state is refreshed in that case too.
            if(e.PropertyName == nameof(ITBRSScannerService.IsLoggedIn) || string.IsNullOrEmpty(e.PropertyName))
            {
                ((AsyncCommand)LogoutCommand).RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Undoes what ViewIsAppearing set up; close is always passed as false from here.
        /// </summary>
        protected override void ViewIsDisappearing(object sender, EventArgs e)
        {
            SysLog.Write(SysLogSeverity.Info, string.Format("{0}.OnDeactivate", this.GetType().Name));
            MessagingCenter.Unsubscribe<ITBRSScannerService>(this, ITBRSScannerServiceMessages.MustLogin.ToString());
            this.BELVERIXScannerService.PropertyChanged -= BELVERIXScannerService_PropertyChanged;
            OnDeactivateAsync(false).SafeFireAndForget(ex => { HandleError(ex); });
            base.ViewIsDisappearing(sender, e);
        }

        /// <summary>
        /// Base handling of deployment barcode scan. 
        /// Assume derived viewmodels will unsubscribe and subscribe to barcode events onActivate/onDeactivate
        /// If event handling is delegated to a derived model, this method needs to called with base.
        /// </summary>
        protected virtual async Task<bool> CheckBarcodeForDeploymentScan(IBarcodeDatasource sender, string arg)
        {
            // Returns true for any input that starts with "set:", even when it is rejected with
            // the error sound, so the caller should not process it as a tag; returns false
            // otherwise. arg must not be null.
            bool HandledCode = false;
            //Simple existence check.
            if (arg.StartsWith("set:"))
            {
                //Unpack and set variables. Use variable names very similar to URL parameters
                string HostAndPort = null;
                // These defaults apply to any name missing from the payload. A failed TryParse
                // sets its variable to false or 0, not to the default, so "ht=abc" gives a
                // highlight time of 0.
                bool LegacyServer = false;
                bool SecureConnection = true;
                bool LockSettings = false;
                int ResultHighLightTimeMs = 4000;
                int QMax = 5;
                int SendTimeoutSeconds = 20;
                int OpenTimeoutSeconds = 20;
                bool EnableCamera = false;
                bool CheckForUpdates = false;

                //Check structure (set:CRC32hex:PAYLOAD);
                string[] parts = arg.Split(new char[] { ':' }, 3);
                // The split is limited to three parts, so colons inside the payload survive:
                // "set:HEX:host=srv:443 ht=3000" gives the payload "host=srv:443 ht=3000".
                if (parts.Length != 3)
                {
                    await AudioService.Instance.PlaySound(Constants.SoundNotOkToLoad, VibrateEnum.error);
                    return true;
                }

                //Verify CRC
                CRC32 crc = new CRC32();
                // The checksum covers the payload followed by a fixed suffix. The given value must
                // parse as hexadecimal and match, or the code is rejected.
                crc.Add(parts[2]);
                crc.Add("Dachthetniet");
                if (!uint.TryParse(parts[1], System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out UInt32 CRCGiven)
                    || CRCGiven != crc.Value)
                {
                    await AudioService.Instance.PlaySound(Constants.SoundNotOkToLoad, VibrateEnum.error);
                    return true;
                }

                //Set variables
                foreach (string param in parts[2].Split(new char[] { ' ' }))
                {
                    // Every space-separated item must be exactly name=value; a double space or an
                    // extra '=' rejects the whole code. Unknown names are ignored.
                    var kvp = param.Split(new char[] { '=' });
                    if (kvp.Length != 2)
                    {
                        await AudioService.Instance.PlaySound(Constants.SoundNotOkToLoad, VibrateEnum.error);
                        return true;
                    }
                    switch (kvp[0])
                    {
                        case "host": HostAndPort = kvp[1]; break;
                        case "leg": bool.TryParse(kvp[1], out LegacyServer); break;
                        case "sec": bool.TryParse(kvp[1], out SecureConnection); break;
                        case "lck": bool.TryParse(kvp[1], out LockSettings); break;
                        case "ec": bool.TryParse(kvp[1], out EnableCamera); break;
                        case "cu": bool.TryParse(kvp[1], out CheckForUpdates); break;
                        case "ht": int.TryParse(kvp[1], out ResultHighLightTimeMs); break;
                        case "st": int.TryParse(kvp[1], out SendTimeoutSeconds); break;
                        case "ot": int.TryParse(kvp[1], out OpenTimeoutSeconds); break;
                        case "qm": int.TryParse(kvp[1], out QMax); break;
                    }
                }

                //At least this payload should be correct. Asked to verify.
                if (!string.IsNullOrWhiteSpace(HostAndPort))
                {
                    // The sound and the dialog start together, and WhenAll waits for both before
                    // the answer is read.
                    Task<bool> TaskPlaySound = AudioService.Instance.PlaySound(Constants.SoundOkToLoad, VibrateEnum.good);
                    Task<bool> TaskAskYesNo = this.CoreMethods.DisplayAlert(AppResources.strChangeCfgTitle, AppResources.strChangeCfg, AppResources.strOkButton, AppResources.strCancelButton);
                    await Task.WhenAll(TaskPlaySound, TaskAskYesNo);
                    if (TaskAskYesNo.Result)
                    {
                        //Yes. Set values and restart
                        Settings.HostAndPort = HostAndPort;
                        Settings.LegacyServer = LegacyServer;
                        Settings.SecureConnection = SecureConnection;
                        Settings.LockSettings = LockSettings;
                        Settings.ResultHighLightTimeMs = ResultHighLightTimeMs;
                        Settings.QMax = QMax;
                        Settings.SendTimeoutSeconds = SendTimeoutSeconds;
                        Settings.OpenTimeoutSeconds = OpenTimeoutSeconds;
                        Settings.EnableCamera = EnableCamera;
                        Settings.CheckForUpdates = CheckForUpdates;

                        //Restart BELVERIXScannerService if necessary
                        if (BELVERIXScannerService.HostAndPort != Settings.HostAndPort
                            || BELVERIXScannerService.LegacyServer != Settings.LegacyServer
                            || BELVERIXScannerService.SecureConnection != Settings.SecureConnection)
                        {
                            await BELVERIXScannerService.Stop();
                            BELVERIXScannerService.HostAndPort = Settings.HostAndPort;
                            BELVERIXScannerService.LegacyServer = Settings.LegacyServer;
                            BELVERIXScannerService.SecureConnection = Settings.SecureConnection;
                            await CoreMethods.PopToRoot(false);
                            BELVERIXScannerService.Start().SafeFireAndForget(ex => { HandleError(ex); });
                        }
                    }
                }
                else
                {
                    // A payload with no host plays the error sound but still counts as handled.
                    await AudioService.Instance.PlaySound(Constants.SoundNotOkToLoad, VibrateEnum.error);
                }
                HandledCode = true;
            }

            return HandledCode;
        }

        /// <summary>
        /// Shows the unsaved-data alert and passes the user's choice, true for OK, to the callback.
        /// </summary>
        private async Task DoCloseCheck(Action<bool> callback)
        {
            var result = await CoreMethods.DisplayAlert(
                title: "Unsaved data",
                message: "You have unsaved data. Are you sure " +
                    "you want to close this screen? All changes will be lost.",
                accept: "OK",
                cancel: "Cancel");

            callback(result);
        }
        /// <summary>
        /// Defaults to not dirty; derived view models override it when they hold unsaved edits.
        /// </summary>
        protected virtual bool CheckDirty()
        {
            return false;
        }

        /// <summary>
        /// No-op hook; UnloadBagsViewModel overrides it and the matching OnDeactivateAsync to
        /// subscribe and unsubscribe for scans.
        /// </summary>
        protected virtual Task OnActivateAsync()
        {
             return Task.CompletedTask;
        }

        protected virtual Task OnDeactivateAsync(bool close)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Only writes the type name and message to SysLog; the user sees nothing.
        /// </summary>
        protected void HandleError(Exception ex)
        {
            SysLog.Write(SysLogSeverity.Error, this.GetType().Name + ".HandleError: " + ex.Message);
        }

    }
}
