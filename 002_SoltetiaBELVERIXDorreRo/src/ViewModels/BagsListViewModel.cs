/*
 * Shows the scanner service's bag collection through a filterable view and opens a bag's detail
 * page on selection. Activation binds the view to the service's Bags collection, and deactivation
 * swaps in an empty collection. Setting SearchText or running SearchCommand replaces the filter.
 * Empty text clears the filter; other text matches the tag number, an "s"-prefixed sequence number
 * or the passenger name. Selecting a bag pushes BagDetailViewModel with that bag as its Init
 * argument.
 */
using MvvmHelpers.Commands;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Soltetia.BELVERIX.MessageHandler;
using Soltetia.BELVERIX.DorreRo.Models;
using Soltetia.BELVERIX.DorreRo.Services;

namespace Soltetia.BELVERIX.DorreRo.ViewModels
{
    public class BagsListViewModel : ViewModelBase
    {
        /// <summary>
        /// A new command object is built on each read of this property, and the selected bag goes
        /// straight to navigation.
        /// </summary>
        public ICommand SelectCommand => new AsyncCommand<BELVERIXBagData>(
                (obj) => SelectBagAsync(obj),
                (obj) => true,
                (ex) => HandleError(ex));

        public ICommand SearchCommand { get; private set; }
        private string _SearchText;
        public string SearchText
        {
            get { return _SearchText; }
            set
            {
                // The equality check stops a repeated value from rebuilding the filter and raising
                // a redundant notification.
                if (_SearchText != value)
                {
                    _SearchText = value;
                    RaisePropertyChanged(nameof(SearchText));
                    DoSearch(value);
                }
            }
        }


        private Task SelectBagAsync(BELVERIXBagData bag)
        {
            return CoreMethods.PushPageModel<BagDetailViewModel>(bag);
        }

        public CollectionViewBELVERIXBagData SearchableBagsList { get; private set; } = new CollectionViewBELVERIXBagData(new ObservableCollectionBELVERIXBagData());

        public BagsListViewModel(ITBRSScannerService scannerService) : base(scannerService)
        {
            SearchCommand = new AsyncCommand<string>(
                (text) => DoSearch(text));
        }

        protected override Task OnActivateAsync()
        {
            SearchableBagsList.Source = BELVERIXScannerService.Bags;
            return base.OnActivateAsync();
        }

        protected override Task OnDeactivateAsync(bool close)
        {
            // After this the view no longer refers to the service's collection while the page is
            // inactive; OnActivateAsync rebinds it on the next activation.
            SearchableBagsList.Source = new ObservableCollectionBELVERIXBagData();
            return base.OnDeactivateAsync(close);
        }

        private Task DoSearch(string? text)
        {
            if (string.IsNullOrEmpty(text))
            {
                SearchableBagsList.Filter = null;
            }
            else
            {
                // The filter runs once per item and returns true at the first of its three
                // matches.
                SearchableBagsList.Filter = (item) =>
                {
                    
                    if (item.TagNr.IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0)
                    {
                        return true;
                    }
                    // For the text "s12", Substring(1) is "12", so an item with SeqNr 12 matches.
                    // The prefix check is case-sensitive, so "S12" can match only through the tag
                    // or name.
                    if (text.StartsWith("s") && int.TryParse(text.Substring(1), out int seqnr))
                    {
                        if (item.SeqNr.HasValue && item.SeqNr.Value == seqnr) 
                            return true;
                    }
                    // When PaxName is null or empty, the bag can match only by tag or sequence
                    // number.
                    if (!string.IsNullOrEmpty(item.PaxName) && (item.PaxName.IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0))
                    {
                        return true;
                    }
                    return false;
                };
            }
            // Filtering happens synchronously; the completed task satisfies the AsyncCommand
            // signature.
            return Task.CompletedTask;
        }
    }
}
