using Soltetia.BELVERIX.DorreRo.ViewModels;
using Soltetia.BELVERIX.DorreRo.ViewModels.Base;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Soltetia.BELVERIX.DorreRo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutView : ContentPage
    {
        public AboutView()
        {
            // BindingContext must expose BELVERIXScannerService and both commands; this view never
            // sets it.
            InitializeComponent();
        }
    }
}
