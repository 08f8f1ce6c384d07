/*
 * Code-behind for a Xamarin.Forms page whose layout comes from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Soltetia.BELVERIX.DorreRo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditLoadLocationView : ContentPage
	{
        public EditLoadLocationView()
		{
			// Builds the XAML-defined controls; the page shows nothing without it.
			InitializeComponent ();
		}
	}
}
