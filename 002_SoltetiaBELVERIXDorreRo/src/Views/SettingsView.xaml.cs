/*
 * Code-behind for a Xamarin.Forms settings page whose layout is compiled from its XAML markup.
 */
using Soltetia.BELVERIX.DorreRo.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Soltetia.BELVERIX.DorreRo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsView : ContentPage
    {
        public SettingsView()
        {
            // Builds the controls declared in XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
