/*
 * Xamarin.Forms page code-behind whose constructor loads its compiled XAML layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Soltetia.BELVERIX.DorreRo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FlightDetailView : ContentPage
    {
        public FlightDetailView()
        {
            // Builds the XAML-defined elements; named controls are null before this call.
            InitializeComponent();
        }
    }
}
