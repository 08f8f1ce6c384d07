/*
 * Code-behind for a XAML page whose scanner view, zxScannerView, is declared in the markup and
 * scans only while the page is on screen.
 */
using Xamarin;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Soltetia.BELVERIX.DorreRo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CameraScannerView : ContentPage
    {
        public CameraScannerView()
        {
            // This must run before OnAppearing uses zxScannerView, because it creates that field
            // from the markup.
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
