/*
 * Code-behind for a page whose content is declared in XAML and compiled at build time.
 */
namespace Soltetia.BELVERIX.DorreRo.Views {
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    using Xamarin.Forms.Internals;
    using Soltetia.BELVERIX.DorreRo.Behaviors;
    
    
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class LoadBagsView : global::Xamarin.Forms.ContentPage {
        
        public LoadBagsView() {
            // Builds the XAML-declared elements; without this call, the page stays empty.
            InitializeComponent();
        }
    }
}
