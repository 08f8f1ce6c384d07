/*
 * Code-behind for a XAML-defined Xamarin.Forms page, adding no logic of its own.
 */
using System.CodeDom.Compiler;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Soltetia.BELVERIX.DorreRo.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ReportProblemView : ContentPage
	{
		public ReportProblemView ()
		{
			// Loads the compiled XAML so the page's controls exist.
			InitializeComponent ();
		}
	}
}
