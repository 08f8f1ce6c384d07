/*
 * Defines a Xamarin.Forms page whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Soltetia.BELVERIX.DorreRo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsView : ContentPage
    {
		public SettingsView()
		{
			// Builds the XAML-defined content; named elements are usable only afterward.
			InitializeComponent();
		}

	}
}
