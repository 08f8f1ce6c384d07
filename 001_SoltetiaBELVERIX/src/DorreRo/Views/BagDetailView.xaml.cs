using Soltetia.BELVERIX.DorreRo.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Soltetia.BELVERIX.DorreRo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BagDetailView : ContentPage
    {
        /// <summary>
        /// Bindings expect a context exposing Parameter, BELVERIXScannerService and the toolbar
        /// commands.
        /// </summary>
        public BagDetailView ()
		{
			InitializeComponent ();
		}
	}
}
