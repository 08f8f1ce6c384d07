/*
 * Shared base for screens: the constructor stores the navigation and scanner services and builds
 * the menu commands, most of which navigate to another view model. While active, a screen watches
 * the scanner service's login state and the must-login message and refreshes the settings and
 * logout commands, dropping both subscriptions on deactivation. CanClose asks for confirmation
 * only when a subclass reports unsaved data through CheckDirty.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Soltetia.BELVERIX.DorreRo.Helpers;
using Xamarin.Forms;

using Xamarin.Forms.Xaml;
using Soltetia.BELVERIX.DorreRo.Services;
using Caliburn.Micro;

namespace Soltetia.BELVERIX.DorreRo.ViewModels
{
    public abstract class ViewModelBase : Screen
    {
        #region Public Properties

        public ICommand AboutCommand { get; protected set; }

        public ICommand SettingsCommand { get; protected set; }

        public ICommand LogoutCommand { get; protected set; }

        public ICommand CameraScanCommand { get; protected set; }

        public ICommand DefineLocationsCommand { get; protected set; }

        public ICommand DiagnosticsCommand { get; protected set; }

        public ICommand ReportProblemCommand { get; protected set; }



        /// <summary>
        /// Reads Settings.Current on each access instead of keeping its own reference.
        /// </summary>
        public Settings Settings
        {
            get
            {
                return Settings.Current;
            }
        }


        #endregion
        #region Ctor

        public ViewModelBase(IModalNavigationService navigationService, ITBRSScannerService scannerService)
        {

            SysLog.Write(SysLogSeverity.Info, string.Format("{0} Constructed", GetType().Name));
            this._NavigationService = navigationService;
            this._BELVERIXScannerService = scannerService;
            BuildCommands();
        }
        /// <summary>
        /// Detaches the property-changed handler when the object is finalized; any exception raised
        /// there is ignored.
        /// </summary>
        ~ViewModelBase()
        {
            try
            {
                this.BELVERIXScannerService.PropertyChanged -= BELVERIXScannerService_PropertyChanged;
            }
            catch (Exception) { }
        }

        private void BuildCommands()
        {
            this.AboutCommand = new Command(async (obj) => { await NavigationService.NavigateToViewModelAsync<AboutViewModel>(obj); }, (obj) => { return true; });

            // Locked settings are refused both by CanExecute and again inside the action, so a
            // direct Execute call is refused too.
            this.SettingsCommand = new Command(async () =>
            {
                if (!Settings.LockSettings)
                    await this.NavigationService.NavigateToViewModelAsync<SettingsViewModel>(null);
            }, () => { return !Settings.LockSettings; });

            // Returns to the root page first, then logs out; the command is enabled only while the
            // scanner service reports a login.
            this.LogoutCommand = new Command(async (obj) =>
            {
                await this.NavigationService.GoBackToRootAsync(false);
                BELVERIXScannerService.Logout();

            }, (obj) => { return this.BELVERIXScannerService.IsLoggedIn; });

            // A failure to open the camera scanner is only logged, not shown to the user.
            this.CameraScanCommand = new Command(async () =>
            {
                try
                {
                    await this.NavigationService.NavigateToViewModelAsync<CameraScannerViewModel>(null);
                }
                catch (Exception ex)
                {
                    SysLog.Write(SysLogSeverity.Error, string.Format("{0}.CameraScan: {1}", GetType().Name, ex.Message));
                }
            }, () => { return true; });

            // Enabled only while the scanner service allows editing locations; this class
            // re-evaluates CanExecute only for the settings and logout commands.
            this.DefineLocationsCommand = new Command(
                                        async (nothing) => { await this.NavigationService.NavigateToViewModelAsync(typeof(DefineLoadLocationsViewModel), null); },
                                        (nothing) => { return this.BELVERIXScannerService.IsEditLocationsAllowed; });

            this.DiagnosticsCommand = new Command(async (p) => { await this.NavigationService.NavigateToViewModelAsync<DiagnosticViewModel>(p); },
                                                    (p) => { return true; });

            this.ReportProblemCommand = new Command(async () => { await this.NavigationService.NavigateToViewModelAsync<ReportProblemViewModel>(); }, () => { return true; });

        }

        #endregion

        #region Overrides

        protected override void OnActivate()
        {
            SysLog.Write(SysLogSeverity.Info, string.Format("{0}.OnActivate", GetType().Name));
            // Subscribed only while active and removed in OnDeactivate, so the long-lived service
            // does not keep this view model alive.
            this.BELVERIXScannerService.PropertyChanged += BELVERIXScannerService_PropertyChanged;

            // Every screen except login, settings and about goes to login when the scanner service
            // reports that a login is required; that navigation is not awaited.
            MessagingCenter.Subscribe<ITBRSScannerService>(this, ITBRSScannerServiceMessages.MustLogin.ToString(), (sender) =>
            {
                if (!(this is LoginViewModel) && !(this is SettingsViewModel) && !(this is AboutViewModel))
                {
                    this.NavigationService.NavigateToViewModelAsync<LoginViewModel>();
                }
            });






            ((Command)this.SettingsCommand).ChangeCanExecute();
            ((Command)this.LogoutCommand).ChangeCanExecute();

            base.OnActivate();
        }

        void BELVERIXScannerService_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // A null or empty property name means all properties changed, so the logout command is
            // re-evaluated then as well.
            if (e.PropertyName == "IsLoggedIn" || String.IsNullOrEmpty(e.PropertyName))
            {
                ((Command)this.LogoutCommand).ChangeCanExecute();
            }
        }

        protected override void OnDeactivate(bool close)
        {
            SysLog.Write(SysLogSeverity.Info, string.Format("{0}.OnDeactivate", GetType().Name));
            MessagingCenter.Unsubscribe<ITBRSScannerService>(this, ITBRSScannerServiceMessages.MustLogin.ToString());
            // Pairs with the subscription in OnActivate, so repeated activations do not stack
            // handlers.
            this.BELVERIXScannerService.PropertyChanged -= BELVERIXScannerService_PropertyChanged;

            base.OnDeactivate(close);
        }
        #endregion

        #region navigation interfaces helper properties

        public IModalNavigationService NavigationService
        {
            get { return _NavigationService; }
        }

        public ITBRSScannerService BELVERIXScannerService
        {
            get { return _BELVERIXScannerService; }
        }
        #endregion

        private IModalNavigationService _NavigationService;
        private ITBRSScannerService _BELVERIXScannerService;
        /// <summary>
        /// Because this override is async void, the callback runs only after the user answers the
        /// dialog, possibly after CanClose has returned.
        /// </summary>
        public override async void CanClose(Action<bool> callback)
        {
            if (CheckDirty())
            {
                await DoCloseCheck(callback);
            }
            else
            {
                callback(true);
            }
        }

        private async Task DoCloseCheck(Action<bool> callback)
        {
            // OK lets the screen close and Cancel keeps it open; the answer goes straight to the
            // callback.
            var result = await NavigationService.DisplayAlert("Unsaved data", "You have unsaved data. Are you sure you want to close this screen? All changes will be lost.", "OK", "Cancel");
            callback(result);

        }

        /// <summary>
        /// Subclasses return true to make CanClose ask before closing.
        /// </summary>
        protected virtual bool CheckDirty()
        {
            return false;
        }
    }
}
