/*
 * Code-behind for a Xamarin.Forms page whose layout comes from XAML compiled at build time.
 */
namespace Soltetia.BELVERIX.DorreRo.Views {
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class UnloadBagsView : global::Xamarin.Forms.ContentPage {
        public UnloadBagsView() {
            // Builds the page's controls from that XAML, so it must run before they are used.
            this.InitializeComponent();
        }
    }
}
