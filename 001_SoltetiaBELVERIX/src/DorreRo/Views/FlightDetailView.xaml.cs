/*
 * Xamarin.Forms page whose content comes entirely from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Soltetia.BELVERIX.DorreRo.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class FlightDetailView : ContentPage
	{
		public FlightDetailView ()
		{
			// Builds the XAML-declared controls; named elements stay unset until this runs.
			InitializeComponent ();
		}
	}
}
