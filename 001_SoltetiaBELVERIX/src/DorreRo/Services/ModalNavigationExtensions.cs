/*
 * Builds modal navigation fluently: ModalFor creates a helper attached to a navigation service,
 * WithParam records view-model property values by property name, and Navigate hands the collected
 * dictionary to the service. Navigate throws unless AttachTo has run first, which ModalFor already
 * does.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using Caliburn.Micro;

namespace Soltetia.BELVERIX.DorreRo.Services
{
    public static class ModalNavigationExtensions
    {
        public static ModalNavigateHelper<TViewModel> ModalFor<TViewModel>(this IModalNavigationService navigationService)
        {
                return new ModalNavigateHelper<TViewModel>().AttachTo(navigationService);
        }
    }

    public class ModalNavigateHelper<TViewModel>
    {
        private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        private IModalNavigationService navigationService;

        public ModalNavigateHelper<TViewModel> WithParam<TValue>(Expression<System.Func<TViewModel, TValue>> property,
                                                                 TValue value)
        {
            // Null values are skipped; a non-null value replaces any earlier value recorded for
            // the same property name.
            if (value is System.ValueType || value != null)
                parameters[property.GetMemberInfo().Name] = value;
            return this;
        }

        public ModalNavigateHelper<TViewModel> AttachTo(IModalNavigationService navigationService)
        {
            this.navigationService = navigationService;
            return this;
        }

        public void Navigate(bool animated = true)
        {
            if (navigationService == null)
                throw new System.InvalidOperationException(
                    "Cannot navigate without attaching an INavigationService. Call AttachTo first.");
            // The returned task is not awaited, so Navigate returns before the modal page has been
            // pushed.
            navigationService.NavigateModalToViewModelAsync<TViewModel>(parameters, animated);
        }
    }
}
