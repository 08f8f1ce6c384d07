/*
 * Runs the login screen, where a user signs in either by typing a user name and password or by
 * scanning barcodes. Typed input goes through LoginCommand and scans go through ProcessBarcode,
 * and both end in DoLogin. Scans are received through a MessagingCenter subscription that is added
 * when the page activates and removed when it deactivates. ScanState and LockScan are shared
 * between these handlers. The special settings user name with the settings password opens the
 * settings page instead of logging in.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmHelpers.Commands;
using Soltetia.BELVERIX.DorreRo.Services;
using Xamarin.Forms;
using Soltetia.BELVERIX.DorreRo.Views;

namespace Soltetia.BELVERIX.DorreRo.ViewModels
{
    public class LoginViewModel : ViewModelBase
    {
        public ICommand LoginCommand { get; protected set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        /// <summary>
        /// Step of the two-scan login: 0 means the next single-token scan is taken as the user
        /// name, and any other value means it is taken as the password. It is reset to 0 on
        /// activation and at the start of every DoLogin call.
        /// </summary>
        int ScanState;

        /// <summary>
        /// Count of scans being processed at once. Only the scan that raises it from 0 to 1 is
        /// handled; scans that arrive meanwhile are dropped.
        /// </summary>
        int LockScan;

        string _Message;

        public string Message
        {
            get => _Message;
            set
            {
                _Message = value;
                RaisePropertyChanged("Message");
            }
        }
        
        public LoginViewModel(ITBRSScannerService scannerService)
        :base(scannerService)
        {
            

            // The command can always execute and reads UserName and Password when it runs, not
            // when it is built. Exceptions that escape DoLogin go to HandleError.
            LoginCommand = new AsyncCommand(
                    () => DoLogin(UserName, Password),
                    (nothing) => true,
                    (ex) => HandleError(ex));
        }

        private async Task DoLogin(string user, string pw)
        {
            try
            {
                // Resetting here means a failed login always restarts the scan sequence at the
                // user name.
                ScanState = 0;
                Message = "";
                // The settings page is pushed with true, which SettingsViewModel.AllowLockSettings
                // reads back. The fields are then cleared and change is raised by hand, because
                // these auto-properties do not notify bindings.
                if (user == "#settings" && pw == Settings.SettingsPassword)
                {
                    await CoreMethods.PushPageModel<SettingsViewModel>(true);
                    UserName = "";
                    Password = "";
                    RaisePropertyChanged("UserName");
                    RaisePropertyChanged("Password");
                    ((AsyncCommand)SettingsCommand).RaiseCanExecuteChanged();
                }
                else
                {
                    // Only a login that succeeds pops this page. Any failure keeps the page open
                    // and shows the error message with the error sound.
                    await BELVERIXScannerService.Login(user, pw);
                    await CoreMethods.PopPageModel(false, true);
                }
            }
            catch (AuthenticationException)
            {
                // An authentication failure shows the localized text; any other exception shows
                // its own message.
                Message = AppResources.strAuthenticationError;
                await AudioService.Instance.PlaySound(Constants.SoundNotOkToLoad, VibrateEnum.error);
            }
            catch (Exception e)
            {
                Message = e.Message;
                await AudioService.Instance.PlaySound(Constants.SoundNotOkToLoad, VibrateEnum.error);
            }
        }

        protected override Task OnActivateAsync()
        {
            ScanState = 0;
            // The handler does not await ProcessBarcode, so a scan runs in the background and its
            // errors reach HandleError.
            MessagingCenter.Subscribe<IBarcodeDatasource, string>(this,
                    IBarcodeDatasourceMessages.ScanData.ToString(),
                    (IBarcodeDatasource sender, string arg) =>
                    {
                        MvvmHelpers.Utils.SafeFireAndForget(
                            ProcessBarcode(sender, arg),
                            (ex) => this.HandleError(ex));
                    },
                   null);

            ((AsyncCommand)SettingsCommand).RaiseCanExecuteChanged();

            return base.OnActivateAsync();
        }

        private async Task ProcessBarcode(IBarcodeDatasource sender, string arg)
        {
            try
            {
                // A scan used as a deployment scan is not treated as credentials. An exception at
                // this step also ends processing before the scan lock is taken.
                if (await CheckBarcodeForDeploymentScan(sender, arg)) return;
            }
            catch (Exception e)
            {
                HandleError(e);
                return;
            }

            try
            {
                // The return is inside the try, so the finally still decrements the counter for
                // dropped scans and keeps it balanced.
                if (Interlocked.Increment(ref LockScan) != 1) return;

                // The scan is split into at most two tokens. For example, "alice pw x" gives
                // ["alice", "pw x"], and a blank scan gives an empty array, which is ignored.
                var scanData = arg.Trim().Split(new char[] { ' ', '\r', '\n' }, 2, StringSplitOptions.RemoveEmptyEntries);

                if (scanData.Length == 2)
                {
                    await DoLogin(scanData[0], scanData[1]);
                }
                else if (scanData.Length == 1)
                {
                    // For example, the first scan "alice" stores the user name, and a second scan
                    // "secret" logs in as alice/secret, after which DoLogin sets the step back to
                    // 0.
                    if (ScanState == 0)
                    {
                        UserName = scanData[0];
                        ScanState = ScanState + 1;
                    }
                    else
                    {
                        await DoLogin(UserName, scanData[0]);
                    }
                }
            }
            catch (Exception e)
            {
                HandleError(e);
            }
            finally
            {
                Interlocked.Decrement(ref LockScan);
            }
        }

        protected override Task OnDeactivateAsync(bool close)
        {
            // Once the page is inactive, scans are no longer routed to it and cannot trigger a
            // login.
            MessagingCenter.Unsubscribe<IBarcodeDatasource, string>(this, IBarcodeDatasourceMessages.ScanData.ToString());

            return base.OnDeactivateAsync(close);
        }
    }
}
