/*
 * Xamarin.Forms page whose markup is compiled at build time and loaded by its constructor.
 */
using Soltetia.BELVERIX.DorreRo.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Soltetia.BELVERIX.DorreRo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BagDetailView : ContentPage
    {
        public BagDetailView()
        {
            // Builds the XAML-declared controls, so named elements exist only after this call.
            InitializeComponent();
        }
    }
}
