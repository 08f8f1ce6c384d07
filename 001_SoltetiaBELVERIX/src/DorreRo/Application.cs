/*
 * Builds the Xamarin.Forms application. FreshMvvm's container is filled with the mapper, the
 * scanner service and the view models, and Caliburn's IoC is pointed at that same container. The
 * root navigation page then opens on HomeViewModel and takes the scanner service as its binding
 * context. App Center analytics and crash reporting start when the app starts.
 */
using System;
using Soltetia.BELVERIX.DorreRo.Converters;
using Soltetia.BELVERIX.DorreRo.Helpers;
using Soltetia.BELVERIX.DorreRo.Services;
using Soltetia.BELVERIX.DorreRo.ViewModels;
using Soltetia.BELVERIX.DorreRo.Views;
using Xamarin.Forms;
using AutoMapper;
using Caliburn.Micro;
using FreshMvvm;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;

namespace Soltetia.BELVERIX.DorreRo {
    public class Application : Xamarin.Forms.Application {
        readonly IFreshIOC container = FreshIOC.Container;
        public Application () {
            // The mapper must be in place before ResolvePageModel runs below, since resolving a
            // page model uses it to find the page type.
            FreshPageModelResolver.PageModelMapper = new ViewLocator();

            // MessageHandler's data classes resolve the scanner service through Caliburn's IoC.
            IoC.GetInstance = (type, key) => container.Resolve(type);
            container.Register<IMapper>(new MapperConfiguration(cfg => cfg.AddProfile<MapperProfile>()).CreateMapper());
            // Unlike the view models, this is not marked AsMultiInstance, so the navigation bar
            // binding and the data classes reach the same service.
            container.Register<ITBRSScannerService, BELVERIXScannerService>();

            // AsMultiInstance gives every resolve a new view model, so each page navigated to
            // starts with its own state.
            container.Register<HomeViewModel, HomeViewModel>().AsMultiInstance();
            container.Register<FlightDetailViewModel, FlightDetailViewModel>().AsMultiInstance();
            container.Register<LoginViewModel, LoginViewModel>().AsMultiInstance();
            container.Register<DefineLoadLocationsViewModel, DefineLoadLocationsViewModel>().AsMultiInstance();
            container.Register<SelectLoadLocationViewModel, SelectLoadLocationViewModel>().AsMultiInstance();
            container.Register<UnloadBagsViewModel, UnloadBagsViewModel>().AsMultiInstance();
            container.Register<BagsListViewModel, BagsListViewModel>().AsMultiInstance();
            container.Register<BagDetailViewModel, BagDetailViewModel>().AsMultiInstance();
            container.Register<LoadBagsViewModel, LoadBagsViewModel>().AsMultiInstance();
            container.Register<EditLoadLocationViewModel, EditLoadLocationViewModel>().AsMultiInstance();
            container.Register<AboutViewModel, AboutViewModel>().AsMultiInstance();
            container.Register<SettingsViewModel, SettingsViewModel>().AsMultiInstance();
            container.Register<CameraScannerViewModel, CameraScannerViewModel>().AsMultiInstance();
            container.Register<DiagnosticViewModel, DiagnosticViewModel>().AsMultiInstance();
            container.Register<MessageDetailViewModel, MessageDetailViewModel>().AsMultiInstance();
            container.Register<ReportProblemViewModel, ReportProblemViewModel>().AsMultiInstance();

            // HomeViewModel is resolved through the ViewLocator mapping and wrapped as the root of
            // the navigation stack.
            var navigationPage = new FreshNavigationContainer(FreshPageModelResolver.ResolvePageModel<HomeViewModel>());
            PrepareViewFirst(navigationPage);
            MainPage = navigationPage;
        }
        protected void PrepareViewFirst(NavigationPage navigationPage) {
            // The bar colour follows the service's BagsToUnload value through
            // BagsToUnloadToColorConverter, so it updates on every page shown in this container.
            navigationPage.BindingContext = container.Resolve<ITBRSScannerService>();
            navigationPage.SetBinding(NavigationPage.BarBackgroundColorProperty, 
                new Binding("BagsToUnload", BindingMode.Default, new BagsToUnloadToColorConverter()));
        }

        protected override void OnStart() {
            base.OnStart();
            // Analytics and Crashes are started from OnStart rather than the constructor.
            AppCenter.Start("android=APP_CENTER_SECRET_PLACEHOLDER;",
                   typeof(Analytics), typeof(Crashes));
        }

        class ViewLocator : IFreshPageModelMapper {
            public string GetPageTypeName(Type pageModelType) {
                // For example, Soltetia.BELVERIX.DorreRo.ViewModels.HomeViewModel becomes
                // Soltetia.BELVERIX.DorreRo.Views.HomeView once "Model" is trimmed off. Names not
                // ending in ViewModel keep only the namespace swap.
                var name = pageModelType.FullName.Replace("Soltetia.BELVERIX.DorreRo.ViewModels", "Soltetia.BELVERIX.DorreRo.Views");
                return name.EndsWith("ViewModel") ? name.Substring(0, name.Length - "Model".Length) : name;
            }
        }
    }
}
