/*
 * Holds one bag-data object for a detail view and raises a property-change notification each time
 * it is replaced, so bound controls reread it.
 */
using Soltetia.BELVERIX.MessageHandler;
using Soltetia.BELVERIX.DorreRo.Services;

namespace Soltetia.BELVERIX.DorreRo.ViewModels
{
    /// <summary>
    /// ViewModel for Bag Detail form
    /// </summary>
    public class BagDetailViewModel : ViewModelBase
    {
        /// <summary>
        /// Stays null until the setter runs, because the constructor never assigns it.
        /// </summary>
        private BELVERIXBagData _Parameter;
        /// <summary>
        /// BELVERIXBagData 
        /// </summary>
        public BELVERIXBagData Parameter
        {
            get => _Parameter;
            // Protected, so only this class or a subclass can replace the bag; other code can only
            // read it.
            protected set
            {
                _Parameter = value;
                // Raised after the field is assigned, so listeners that read Parameter in response
                // see the new value.
                NotifyOfPropertyChange(nameof(Parameter));
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="navigationService"></param>
        /// <param name="scannerService"></param>
        public BagDetailViewModel(IModalNavigationService navigationService, ITBRSScannerService scannerService)
            : base(navigationService, scannerService)
        {
        }
    }
}
