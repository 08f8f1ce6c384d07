// Stand-in for the FreshMvvm package (not served here): the NavigationPage that page models push
// onto and pop from; it registers itself in FreshIOC as the navigation service.
using System.Threading.Tasks;
using Xamarin.Forms;

namespace FreshMvvm
{
    public interface IFreshNavigationService
    {
        string NavigationServiceName { get; }
        Task PushPage(Page page, bool modal = false, bool animate = true);
        Task PopPage(bool modal = false, bool animate = true);
        Task PopToRoot(bool animate = true);
    }

    public class FreshNavigationContainer : NavigationPage, IFreshNavigationService
    {
        public FreshNavigationContainer(Page page, string navigationServiceName = "DefaultNavigationServiceName") : base(page)
        {
            NavigationServiceName = navigationServiceName;
            FreshIOC.Container.Register<IFreshNavigationService>(this);
        }

        public string NavigationServiceName { get; }

        public Task PushPage(Page page, bool modal = false, bool animate = true)
        {
            return modal ? Navigation.PushModalAsync(page, animate) : Navigation.PushAsync(page, animate);
        }

        public Task PopPage(bool modal = false, bool animate = true)
        {
            return modal ? Navigation.PopModalAsync(animate) : Navigation.PopAsync(animate);
        }

        public Task PopToRoot(bool animate = true)
        {
            return Navigation.PopToRootAsync(animate);
        }
    }
}
