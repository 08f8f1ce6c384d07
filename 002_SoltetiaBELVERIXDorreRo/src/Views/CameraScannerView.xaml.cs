/*
 * Page that turns on scanning in the XAML-defined scanner view while shown and off once hidden.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZXing.Net.Mobile.Forms;

namespace Soltetia.BELVERIX.DorreRo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CameraScannerView : ContentPage
    {
        public CameraScannerView()
        {
            // Creates the XAML-named zxScannerView field that OnAppearing and OnDisappearing use.
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            zxScannerView.IsScanning = true;
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            zxScannerView.IsScanning = false;
            base.OnDisappearing();
        }
    }
}
