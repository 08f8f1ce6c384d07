/*
 * Xamarin.Forms page whose layout comes from compiled XAML, built when constructed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Soltetia.BELVERIX.DorreRo.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SelectLoadLocationView : ContentPage
	{
        public SelectLoadLocationView ()
		{
			// Creates the controls declared in the paired XAML markup.
			InitializeComponent ();
		}
	}
}
