// Stand-in for the FreshMvvm package (not served here): navigation and dialogs for a page model,
// pushing and popping through the registered FreshNavigationContainer.
using System.Threading.Tasks;
using Xamarin.Forms;

namespace FreshMvvm
{
    public interface IPageModelCoreMethods
    {
        Task PushPageModel<T>() where T : FreshBasePageModel;
        Task PushPageModel<T>(object data, bool modal = false, bool animate = true) where T : FreshBasePageModel;
        Task PopPageModel(bool modal = false, bool animate = true);
        Task PopToRoot(bool animate);
        Task DisplayAlert(string title, string message, string cancel);
        Task<bool> DisplayAlert(string title, string message, string accept, string cancel);
        Task<string> DisplayActionSheet(string title, string cancel, string destruction, params string[] buttons);
    }

    public class PageModelCoreMethods : IPageModelCoreMethods
    {
        readonly Page currentPage;

        public PageModelCoreMethods(Page currentPage)
        {
            this.currentPage = currentPage;
        }

        // Looked up at each call, because the root page model exists before its container.
        static IFreshNavigationService Navigation => FreshIOC.Container.Resolve<IFreshNavigationService>();

        public Task PushPageModel<T>() where T : FreshBasePageModel
        {
            return PushPageModel<T>(null);
        }

        public Task PushPageModel<T>(object data, bool modal = false, bool animate = true) where T : FreshBasePageModel
        {
            // The navigation service is whichever FreshNavigationContainer registered last,
            // whatever its NavigationServiceName; FreshMvvm instead resolves it by the service
            // name kept on the current page model, so several named containers can be used side by
            // side.
            return Navigation.PushPage(FreshPageModelResolver.ResolvePageModel<T>(data), modal, animate);
        }

        public Task PopPageModel(bool modal = false, bool animate = true)
        {
            return Navigation.PopPage(modal, animate);
        }

        public Task PopToRoot(bool animate)
        {
            return Navigation.PopToRoot(animate);
        }

        public Task DisplayAlert(string title, string message, string cancel)
        {
            return currentPage.DisplayAlert(title, message, cancel);
        }

        public Task<bool> DisplayAlert(string title, string message, string accept, string cancel)
        {
            return currentPage.DisplayAlert(title, message, accept, cancel);
        }

        public Task<string> DisplayActionSheet(string title, string cancel, string destruction, params string[] buttons)
        {
            return currentPage.DisplayActionSheet(title, cancel, destruction, buttons);
        }
    }
}
