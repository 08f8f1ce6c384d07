/*
 * Code-behind for a Xamarin.Forms page whose layout comes from compiled XAML.
 */
using Xamarin.Forms.Xaml;

namespace Soltetia.BELVERIX.DorreRo.Views {

	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class DefineLoadLocationsView : Xamarin.Forms.ContentPage {
		public DefineLoadLocationsView() {
			// Builds the controls from the XAML, so named elements exist only after this call.
			InitializeComponent();
		}
	}
}
