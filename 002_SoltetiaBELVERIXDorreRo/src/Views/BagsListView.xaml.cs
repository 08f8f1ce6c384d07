/*
 * Code-behind for a Xamarin.Forms page whose XAML layout is compiled at build time.
 */
using Soltetia.BELVERIX.DorreRo.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Soltetia.BELVERIX.DorreRo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BagsListView : ContentPage
    {
        public BagsListView()
        {
            // Builds the controls from the XAML; named elements are null until this runs.
            InitializeComponent();
        }
    }
}
