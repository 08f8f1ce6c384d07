/*
 * Code-behind for a Xamarin.Forms page whose XAML is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Soltetia.BELVERIX.DorreRo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DiagnosticView : ContentPage
    {
        public DiagnosticView()
        {
            // Creates the controls declared in the page's XAML, so they exist before the page is
            // used.
            InitializeComponent();
        }
    }
}
