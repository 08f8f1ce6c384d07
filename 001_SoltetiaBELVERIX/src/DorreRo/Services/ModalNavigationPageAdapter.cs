/*
 * Extends Caliburn.Micro's NavigationPageAdapter with modal pushing and alert dialogs over one
 * NavigationPage. NavigateModalToViewModelAsync locates the view for a view-model type, then
 * PushModalAsync finds and binds its view model, injects the parameters, ties activation to the
 * page's appearing and disappearing events and pushes the page onto the modal stack. The alert and
 * action-sheet methods forward straight to the wrapped page.
 */
using System;
using System.Threading.Tasks;
using Caliburn.Micro;
using Caliburn.Micro.Xamarin.Forms;
using Xamarin.Forms;

namespace Soltetia.BELVERIX.DorreRo.Services
{
    public class ModalNavigationPageAdapter : NavigationPageAdapter, IModalNavigationService
    {
        private readonly NavigationPage _navigationPage;

        public ModalNavigationPageAdapter(NavigationPage navigationPage) : base(navigationPage)
        {
            _navigationPage = navigationPage;
        }

        public async Task NavigateModalToViewModelAsync<TViewModel>(object parameter = null, bool animated = true)
        {
            var view = ViewLocator.LocateForModelType(typeof(TViewModel), null, null);
            await PushModalAsync(view, parameter, animated);
        }
        
        public Task DisplayAlert(string title, string message, string cancel)
        {
            return _navigationPage.DisplayAlert(title, message, cancel);
        }

        public Task<bool> DisplayAlert(string title, string message, string accept, string cancel)
        {
            return _navigationPage.DisplayAlert(title, message, accept, cancel);
        }

        public Task<string> DisplayActionSheet(string title, string cancel, string destruction, params string[] buttons)
        {
            return this._navigationPage.DisplayActionSheet(title, cancel, destruction, buttons);
        }

        private Task PushModalAsync(Element view, object parameter, bool animated)
        {
            var page = view as Page;

            // Only a Page can be pushed modally; any other Element located for the view model is
            // rejected here.
            if (page == null)
                throw new NotSupportedException(string.Format("{0} does not inherit from {1}.", view.GetType(), typeof(Page)));

            var viewModel = ViewModelLocator.LocateForView(view);

            if (viewModel != null)
            {
                // Parameters are injected before Bind, so the view's bindings start from the
                // passed values.
                TryInjectParameters(viewModel, parameter);
                ViewModelBinder.Bind(viewModel, view, null);
            }

            // Every Appearing activates the view model and every Disappearing deactivates it
            // without closing, so it can switch back and forth as other modals cover and uncover
            // it.
            page.Appearing += (s, e) => ActivateView(page);
            page.Disappearing += (s, e) => DeactivateView(page);

            return _navigationPage.Navigation.PushModalAsync(page, animated);
        }
        public Task GoBackModalAsync(bool animated = true)
        {
            // Pops whatever modal page is on top, regardless of which view model pushed it.
            return _navigationPage.Navigation.PopModalAsync(animated);
        }

        private static void DeactivateView(BindableObject view)
        {
            if (view == null)
                return;

            var deactivatableViewModel = view.BindingContext as IDeactivate;
            if (deactivatableViewModel != null)
                deactivatableViewModel.Deactivate(false);
        }

        private static void ActivateView(BindableObject view)
        {
            if (view == null)
                return;

            var activatableViewModel = view.BindingContext as IActivate;
            if (activatableViewModel != null)
                activatableViewModel.Activate();
        }
    }
}
