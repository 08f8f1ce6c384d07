/*
 * Xamarin.Forms page whose layout comes entirely from its compiled XAML.
 */
using Soltetia.BELVERIX.DorreRo.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Soltetia.BELVERIX.DorreRo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DiagnosticView : ContentPage
    {
        public DiagnosticView()
        {
            // Loads the XAML layout; named controls are null until this runs.
            InitializeComponent();
        }
    }
}
