// Stand-in for ZXing.Net.Mobile.Forms.ZXingScannerView: there is no camera here, so the host hands
// it the decoded result through RaiseScanResult, as the camera would.
using System.Windows.Input;
using Xamarin.Forms;
using ZXing;

namespace ZXing.Net.Mobile.Forms
{
    public class ZXingScannerView : View
    {
        public static readonly BindableProperty IsScanningProperty =
            BindableProperty.Create(nameof(IsScanning), typeof(bool), typeof(ZXingScannerView), false);

        public static readonly BindableProperty ScanResultCommandProperty =
            BindableProperty.Create(nameof(ScanResultCommand), typeof(ICommand), typeof(ZXingScannerView));

        public bool IsScanning
        {
            get => (bool)GetValue(IsScanningProperty);
            set => SetValue(IsScanningProperty, value);
        }

        public ICommand ScanResultCommand
        {
            get => (ICommand)GetValue(ScanResultCommandProperty);
            set => SetValue(ScanResultCommandProperty, value);
        }

        /// <summary>
        /// A decoded barcode; ignored while the view is not scanning.
        /// </summary>
        public void RaiseScanResult(Result result)
        {
            var command = ScanResultCommand;
            if (IsScanning && command != null && command.CanExecute(result))
            {
                command.Execute(result);
            }
        }
    }
}
