/*
 * Holds the bag record passed in by navigation so a detail page can bind to it. Init stores the
 * argument, and the Parameter setter raises a change notification for bindings.
 */
using Soltetia.BELVERIX.MessageHandler;
using Soltetia.BELVERIX.DorreRo.Services;

namespace Soltetia.BELVERIX.DorreRo.ViewModels
{
    public class BagDetailViewModel : ViewModelBase
    {
        private BELVERIXBagData _Parameter;

        public BELVERIXBagData Parameter
        {
            get { return _Parameter; }
            // Only this class and its subclasses can replace the bag, and each replacement
            // notifies bound views.
            protected set
            {
                _Parameter = value;
                RaisePropertyChanged(nameof(Parameter));
            }
        }
        public BagDetailViewModel(ITBRSScannerService scannerService) : base(scannerService)
        {
        }

        public override void Init(object initData)
        {
            // A navigation argument that is not a BELVERIXBagData leaves Parameter null instead of
            // throwing.
            Parameter = initData as BELVERIXBagData;
        }
    }
}
