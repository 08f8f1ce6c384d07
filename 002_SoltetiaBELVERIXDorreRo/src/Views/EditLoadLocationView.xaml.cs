/*
 * Code-behind for a Xamarin.Forms page whose XAML layout is compiled at build time.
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
            // Builds the XAML-declared controls; named elements are null until this runs.
            InitializeComponent();
                     
        }
    }
}
