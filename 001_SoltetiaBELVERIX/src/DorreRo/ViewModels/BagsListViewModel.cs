/*
 * Shows the scanner service's bag collection as a filterable view, narrowing it by tag number or
 * passenger name as the search text changes, and opens a bag's detail page when one is selected.
 * Both the SearchText setter and SearchCommand call DoSearch, which replaces the Filter predicate
 * on the same view source.
 */
namespace Soltetia.BELVERIX.DorreRo.ViewModels
{
    using System;
    using System.Windows.Input;
    using MessageHandler;
    using Services;
    using Xamarin.Forms;

    public class BagsListViewModel : ViewModelBase
    {
        private string _SearchText;
        private CollectionViewSource<BELVERIXBagData> _SearchableBagsList;

        public BagsListViewModel(IModalNavigationService navigationService, ITBRSScannerService scannerService) : base(navigationService, scannerService)
        {
            _SearchableBagsList = new CollectionViewSource<BELVERIXBagData>(BELVERIXScannerService.Bags);
            SearchCommand = new Command<string>(text => DoSearch(text));
        }

        public ICommand SelectCommand => new Command<BELVERIXBagData>(async obj => await SelectBagAsync(obj));
        public ICommand SearchCommand { get; private set; }

        public string SearchText
        {
            get { return _SearchText; }
            set
            {
                // Skipping equal values avoids a redundant change notification and a repeated
                // filter pass when the binding writes back the same text.
                if (_SearchText != value)
                {
                    _SearchText = value;
                    NotifyOfPropertyChange(() => SearchText);
                    DoSearch(value);
                }
            }
        }

        public CollectionViewSource<BELVERIXBagData> SearchableBagsList => _SearchableBagsList;

        private void DoSearch(string text)
        {
            // Null or empty text removes the filter, so every bag is shown again.
            if (string.IsNullOrEmpty(text))
            {
                _SearchableBagsList.Filter = null;
                return;
            }

            // Matching is a case-insensitive substring test: text "smi" keeps a bag whose PaxName
            // is "Smith" even if its tag number lacks it, while a bag with no PaxName can match
            // only by tag.
            _SearchableBagsList.Filter = item =>
            {
                return item.TagNr.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0 ||
                       //Maybe it's a PaxName?
                       (!string.IsNullOrEmpty(item.PaxName) && !(item.PaxName.IndexOf(text, StringComparison.OrdinalIgnoreCase) < 0));
            };
        }

        private System.Threading.Tasks.Task SelectBagAsync(BELVERIXBagData bag)
        {
            return NavigationService.NavigateToViewModelAsync<BagDetailViewModel>(bag);
        }
    }
}
