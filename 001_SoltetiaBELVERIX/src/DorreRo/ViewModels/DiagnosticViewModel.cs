/*
 * Lists message files from the scanner service's queue, either queued ones or bad ones depending
 * on Parameter, and opens a file's detail page when one is selected. Loading runs on activation
 * and on each refresh command. It refills the bound collection, sets the header, and on an
 * exception logs it and shows an alert. Parameter must be set before activation, because it is
 * read only when loading.
 */
namespace Soltetia.BELVERIX.DorreRo.ViewModels
{
    using PCLStorage;
    using Services;
    using System.Collections.ObjectModel;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using Xamarin.Forms;

    public class DiagnosticViewModel : ViewModelBase
    {
        public DiagnosticViewModel(IModalNavigationService navigationService, ITBRSScannerService scannerService) : base(navigationService, scannerService)
        {
        }

        public ICommand SelectCommand => new Command<IFile>(async obj => await SelectMessageAsync(obj));

        public ICommand RefreshCommand => new Command(async () => await LoadMessageQueues());

        /// <summary>
        /// This auto-property raises no change notification itself, so LoadMessageQueues notifies
        /// after each write.
        /// </summary>
        public bool IsRefreshing
        {
            get;
            set;
        }

        public ObservableCollection<IFile> MessageQueue { get; private set; } = new ObservableCollection<IFile>();
        /// <summary>
        /// Like IsRefreshing, this is announced explicitly after it is set during loading.
        /// </summary>
        public string HeaderText
        {
            get;
            private set;
        }
        /// <summary>
        /// Determines if we list Pending messages, or Rejected ones
        /// </summary>
        public string Parameter
        {
            get;
            set;
        }

        private Task SelectMessageAsync(IFile f)
        {
            return NavigationService.NavigateToViewModelAsync<MessageDetailViewModel>(f);
        }

        /// <summary>
        /// LoadMessageQueues catches its own exceptions, so none escape this async void method
        /// through that call.
        /// </summary>
        protected override async void OnActivate()
        {
            base.OnActivate();
            await LoadMessageQueues();
        }

        private async Task LoadMessageQueues()
        {
            try
            {
                IsRefreshing = false;
                NotifyOfPropertyChange(() => IsRefreshing);
                // Only the exact, case-sensitive value "Pending" selects queued files; any other
                // value, including null, lists rejected ones.
                if (Parameter == "Pending")
                {
                    var messages = await BELVERIXScannerService.pMsgQueue.GetQueuedFiles();
                    // Clearing after the await keeps the old entries visible until the new list
                    // arrives, and leaves them in place if fetching throws.
                    MessageQueue.Clear();
                    foreach (var msg in messages)
                        MessageQueue.Add(msg);
                    HeaderText = "Pending messages";
                }
                else
                {
                    var messages = await BELVERIXScannerService.pMsgQueue.GetBadFiles();
                    MessageQueue.Clear();
                    foreach (var msg in messages)
                        MessageQueue.Add(msg);
                    HeaderText = "Rejected messages";
                }
                NotifyOfPropertyChange(() => HeaderText);
            }
            catch (System.Exception ex)
            {
                SysLog.Write(SysLogSeverity.Error, string.Format("{0}.LoadMessageQueues: {1}", GetType().Name, ex.Message));
                await NavigationService.DisplayAlert(AppResources.strErrorTitle, ex.Message, AppResources.strOkButton);
            }
            finally
            {
                // Resetting here stops the refresh indicator whether loading succeeded or failed.
                IsRefreshing = false;
                NotifyOfPropertyChange(() => IsRefreshing);
            }
        }
    }
}
