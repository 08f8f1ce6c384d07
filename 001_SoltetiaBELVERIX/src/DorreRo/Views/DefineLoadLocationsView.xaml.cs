using Soltetia.BELVERIX.DorreRo.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Soltetia.BELVERIX.DorreRo.Views
{
    /// <summary>
    /// View for the define load locations page
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DefineLoadLocationsView : ContentPage
    {
        /// <summary>
        /// Setup the control
        /// </summary>
        public DefineLoadLocationsView()
        {
            // Builds the controls declared in the XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
