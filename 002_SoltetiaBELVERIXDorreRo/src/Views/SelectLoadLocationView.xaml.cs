/*
 * Code-behind for a Xamarin.Forms page whose layout comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Soltetia.BELVERIX.DorreRo.Views {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectLoadLocationView : ContentPage {
        public SelectLoadLocationView() {
            // Builds the XAML-declared controls; named elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
