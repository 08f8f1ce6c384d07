/*
 * Code-behind for a Xamarin.Forms page whose layout comes from compiled XAML.
 */
using System.CodeDom.Compiler;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Soltetia.BELVERIX.DorreRo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MessageDetailView : ContentPage
    {
		public MessageDetailView ()
		{
			// Builds the XAML-declared controls; named elements exist only afterward.
			InitializeComponent ();
		}
	}
}
