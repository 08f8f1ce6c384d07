/*
 * Xamarin.Forms page whose content comes entirely from its build-time compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;

namespace Soltetia.BELVERIX.DorreRo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutView : Xamarin.Forms.ContentPage
    {
        public AboutView()
        {
            // Builds the XAML-defined controls; named elements are unusable until this runs.
            InitializeComponent();
        }
    }
}
