/*
 * Xamarin.Forms page whose content comes entirely from its compiled XAML markup.
 */
using Soltetia.BELVERIX.DorreRo.Converters;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Soltetia.BELVERIX.DorreRo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomeView : ContentPage
    {
        public HomeView()
        {
            // Must run first, because elements named in the XAML stay null until it does.
            InitializeComponent();
        }
    }
}
