/*
 * Lists message files from the scanner service's message queue, either the pending files or the
 * rejected ones, chosen by the string passed at navigation. Init stores that string in Parameter.
 * Only "Pending" selects the pending queue; any other value, including null, shows the rejected
 * files. Activation and the refresh command reload the list, and selecting a file pushes
 * MessageDetailViewModel with it. The two clear commands are enabled only in pending mode; they
 * move files from the top of the queue to the bad files and then reload.
 */
using MvvmHelpers.Commands;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Input;
using Soltetia.BELVERIX.DorreRo.Services;

namespace Soltetia.BELVERIX.DorreRo.ViewModels
{
    public class DiagnosticViewModel : ViewModelBase
    {
        /// <summary>
        /// This property raises no notification itself; LoadMessageQueues raises it by hand after
        /// each change.
        /// </summary>
        public bool IsRefreshing { get; set; }
        public ObservableCollection<FileInfo> MessageQueue { get; private set; } = new ObservableCollection<FileInfo>();
        /// <summary>
        /// Only LoadMessageQueues sets this, and it raises the change notification after filling
        /// the list.
        /// </summary>
        public string HeaderText { get; private set; }

        public string? Parameter { get; set; } 
        public ICommand SelectCommand => new AsyncCommand<FileInfo>(
                    async (obj) => await SelectMessageAsync(obj),
                    (obj) => true,
                    (ex) => HandleError(ex));


        public ICommand RefreshCommand => new AsyncCommand(
                    async () => await LoadMessageQueues(),
                    (obj) => true,
                    (ex) => HandleError(ex));

        public ICommand ClearTopCommand => new AsyncCommand(
                    async () => await ClearTop(),
                    (obj) => Parameter=="Pending",
                    (ex) => HandleError(ex));

        public ICommand ClearAllCommand => new AsyncCommand(
                    async () => await ClearAll(),
                    (obj) => Parameter == "Pending",
                    (ex) => HandleError(ex));

        public DiagnosticViewModel(ITBRSScannerService scannerService) : base(scannerService)
        {
        }

        private Task SelectMessageAsync(FileInfo f)
        {
            return CoreMethods.PushPageModel<MessageDetailViewModel>(f);
        }

        public override void Init(object initData)
        {
            Parameter = initData as string;
        }

        protected override Task OnActivateAsync()
        {
            return LoadMessageQueues();
        }

        /// <summary>
        /// Moves a single top entry and ignores the result of the move, so an empty queue just
        /// leads to a reload.
        /// </summary>
        private async Task ClearTop()
        {
            await BELVERIXScannerService.pMsgQueue.MoveFromTopOfQueueToBad();
            await LoadMessageQueues();
        }

        private async Task ClearAll()
        {
            // The loop repeats until the move returns false, then reloads the list once.
            while (await BELVERIXScannerService.pMsgQueue.MoveFromTopOfQueueToBad())
            { }
            await LoadMessageQueues();
        }

        private async Task LoadMessageQueues()
        {

            try
            {
                // The flag is cleared before loading and again in finally, so a refresh indicator
                // bound to it stops whether the load succeeds or fails.
                IsRefreshing = false;
                RaisePropertyChanged(nameof(IsRefreshing));
                if (Parameter == "Pending")
                {
                    IList<FileInfo> fileInfos = await BELVERIXScannerService.pMsgQueue.GetQueuedFiles();
                    // The list is cleared only after the files have been fetched, so a failed
                    // fetch leaves the previous entries in place.
                    MessageQueue.Clear();
                    foreach (var fi in fileInfos)
                    {
                        MessageQueue.Add(fi);
                    }
                    HeaderText = "Pending messages";
                }
                else
                {
                    IList<FileInfo> badInfos = await BELVERIXScannerService.pMsgQueue.GetBadFiles();
                    MessageQueue.Clear();
                    foreach (var fi in badInfos)
                    {
                        MessageQueue.Add(fi);
                    }
                    HeaderText = "Rejected messages";
                }
                RaisePropertyChanged(nameof(HeaderText));
                // The finally block still runs after this return.
                return;
            }
            catch (Exception ex)
            {
                // Errors are passed to HandleError and are also shown to the user as an alert.
                HandleError(ex);
                await CoreMethods.DisplayAlert(AppResources.strErrorTitle, ex.Message, AppResources.strOkButton);
            }
            finally
            {
                IsRefreshing = false;
                RaisePropertyChanged(nameof(IsRefreshing));
            }
        }
    }
}
