/*
 * Xamarin.Forms page whose layout is defined in XAML and compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Soltetia.BELVERIX.DorreRo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UnloadBagsView : ContentPage
    {
        public UnloadBagsView()
        {
            // Builds the XAML-declared controls; their named fields stay null until this runs.
            InitializeComponent();
        }
    }
}
