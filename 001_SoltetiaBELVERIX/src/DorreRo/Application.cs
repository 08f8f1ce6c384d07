using Soltetia.BELVERIX.DorreRo.Converters;
using Soltetia.BELVERIX.DorreRo.Services;
using Soltetia.BELVERIX.DorreRo.ViewModels;
using Soltetia.BELVERIX.DorreRo.Views;
using Xamarin.Forms;
using Caliburn.Micro;
using Caliburn.Micro.Xamarin.Forms;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;

namespace Soltetia.BELVERIX.DorreRo {
    public class Application : FormsApplication {
        readonly SimpleContainer container;
        public Application (SimpleContainer container) {
            this.container = container;

            Initialize();

            // Views and view models are paired by swapping these namespaces, with "View" as the
            // name suffix both ways.
            ViewModelLocator.AddNamespaceMapping("Soltetia.BELVERIX.DorreRo.Views",
                "Soltetia.BELVERIX.DorreRo.ViewModels", "View");
            ViewLocator.AddNamespaceMapping("Soltetia.BELVERIX.DorreRo.ViewModels",
                "Soltetia.BELVERIX.DorreRo.Views", "View");

            container.Instance<FormsApplication>(this);
            container.Singleton<ITBRSScannerService, BELVERIXScannerService>();

            // Each navigation gets a fresh view model, while the scanner service stays one shared
            // instance.
            container.PerRequest<HomeViewModel>()
                .PerRequest<FlightDetailViewModel>()
                .PerRequest<LoginViewModel>()
                .PerRequest<DefineLoadLocationsViewModel>()
                .PerRequest<SelectLoadLocationViewModel>()
                .PerRequest<UnloadBagsViewModel>()
                .PerRequest<BagsListViewModel>()
                .PerRequest<BagDetailViewModel>()
                .PerRequest<LoadBagsViewModel>()
                .PerRequest<EditLoadLocationViewModel>()
                .PerRequest<AboutViewModel>()
                .PerRequest<SettingsViewModel>()
                .PerRequest<CameraScannerViewModel>()
                .PerRequest<DiagnosticViewModel>()
                .PerRequest<MessageDetailViewModel>()
                .PerRequest<ReportProblemViewModel>();

            // Stays last, because showing the root view resolves its view model from the
            // container.
            DisplayRootView<HomeView>();
        }
        protected override void PrepareViewFirst(NavigationPage navigationPage) {
            var modalNavigationService = new ModalNavigationPageAdapter(navigationPage);

            // The bar colour follows BagsToUnload on the shared scanner service.
            navigationPage.BindingContext = container.GetInstance<ITBRSScannerService>();
            navigationPage.SetBinding(NavigationPage.BarBackgroundColorProperty, 
                new Binding("BagsToUnload", BindingMode.Default, new BagsToUnloadToColorConverter()));
            
            // One adapter is registered under both interfaces, so either resolves the same
            // navigation stack.
            container.Instance<INavigationService>(modalNavigationService);
            container.Instance<IModalNavigationService>(modalNavigationService);
        }

        protected override void OnStart() {
            base.OnStart();
            AppCenter.Start("android=APP_CENTER_SECRET_PLACEHOLDER;",
                   typeof(Analytics), typeof(Crashes));
        }
    }
}
