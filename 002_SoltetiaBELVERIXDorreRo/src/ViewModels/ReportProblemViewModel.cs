/*
 * Backs the problem-report page with fixed placeholder text. Its send command only shows an alert
 * and sends nothing.
 */
using System;
using System.Windows.Input;
using MvvmHelpers.Commands;
using Soltetia.BELVERIX.DorreRo.Services;
using Xamarin.Forms;
using System.Threading.Tasks;

namespace Soltetia.BELVERIX.DorreRo.ViewModels
{
    public class ReportProblemViewModel : ViewModelBase
    {
        public ReportProblemViewModel(ITBRSScannerService scannerService)
        : base(scannerService)
        {
            // The feedback text is set once at construction and is raised through the notifying
            // setter below.
            FeedbackText = "This function is not yet implemented. Contact support@scanner-vendor.example";
        }

        string _FeedbackText;

        public string FeedbackText
        {
            get => _FeedbackText;
            set
            {
                _FeedbackText = value;
                RaisePropertyChanged("FeedbackText");
            }
        }

        public ICommand SendCommand
        {
            get
            {
                // Each read of SendCommand builds a new command, so the command is not shared
                // across bindings. It can always execute and passes errors to HandleError.
                return new MvvmHelpers.Commands.AsyncCommand(
                    async () => await HandleSendCommandAsync(),
                    (obj) => true,
                    (ex) => HandleError(ex));
            }
        }

        private Task HandleSendCommandAsync()
        {
            return CoreMethods.DisplayAlert("Report problem", "This function is not yet implemented. Contact support@scanner-vendor.example", AppResources.strCancelButton);
        }
    }
}
