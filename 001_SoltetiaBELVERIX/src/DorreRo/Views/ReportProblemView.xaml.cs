/*
 * Code-behind for a XAML problem-report page; its constructor only loads the markup and adds no
 * logic.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Soltetia.BELVERIX.DorreRo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReportProblemView : ContentPage
    {
        public ReportProblemView()
        {
            InitializeComponent();
        }
    }
}
