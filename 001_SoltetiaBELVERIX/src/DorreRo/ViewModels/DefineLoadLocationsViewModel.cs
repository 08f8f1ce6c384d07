/*
 * Exposes list commands for load locations: new, edit, select and delete. New, edit and select
 * open the same location editor as a modal, and delete removes a location after checks. Each
 * command's can-execute test reads the scanner service's edit-permission flag. New entries are
 * pre-filled from the active flight's arrival flag. Deletion stops if bags are still loaded in the
 * location, then asks for confirmation before the scanner service processes it.
 */
using System;
using System.Windows.Input;

using Xamarin.Forms;

using Soltetia.BELVERIX.DataLayer;
using Soltetia.BELVERIX.MessageHandler;
using System.Threading.Tasks;

using Soltetia.BELVERIX.DorreRo.Services;
using Soltetia.BELVERIX.DorreRo.Controls;

namespace Soltetia.BELVERIX.DorreRo.ViewModels
{
    /// <summary>
    /// ViewModel for Define Load Locations form
    /// </summary>
    public class DefineLoadLocationsViewModel : ViewModelBase
    {
        /// <summary>
        /// Command to delete the selected location
        /// </summary>
        public ICommand DeleteCommand
        {
            get
            {
                // Each read of the property builds a new Command, so the permission flag is read
                // from the scanner service whenever a binder asks the new instance.
                return new Command<BELVERIXLocationData>(async (obj) => { await DeleteLocationAsync(obj); }, (obj) => { return BELVERIXScannerService.IsEditLocationsAllowed; });
            }
        }

        /// <summary>
        /// Command to edit the selected location
        /// </summary>
        public ICommand EditCommand
        {
            get
            {
                return new Command<BELVERIXLocationData>(async (obj) => 
                { 
                    // Passes the list item itself to the editor, so edits apply to that object
                    // rather than to a copy made here.
                    await NavigationService.NavigateModalToViewModelAsync<EditLoadLocationViewModel>(obj, true);
                }, (obj) => 
                {
                    return BELVERIXScannerService.IsEditLocationsAllowed;
                });
            }
        }

        /// <summary>
        /// Command to add a new location
        /// </summary>
        public ICommand NewCommand
        {
            get
            {
                return new Command(async() =>
                {
                    // Example: if the active flight is an arrival, the new location starts as
                    // Bulk; otherwise it starts as ULD. Baggage type always starts as None.
                    await NavigationService.NavigateModalToViewModelAsync<EditLoadLocationViewModel>(new BELVERIXLocationData()
                        {
                            LocationType = BELVERIXScannerService.ActiveFlightData.IsArrival? LocationTypeEnum.Bulk : LocationTypeEnum.ULD,
                            BaggageType = BaggageTypeEnum.None
                        }, true);
                }, () => { return BELVERIXScannerService.IsEditLocationsAllowed; });
            }
        }

        /// <summary>
        /// Command to select a location
        /// </summary>
        public ICommand SelectCommand
        {
            get
            {
                // Behaves the same as EditCommand and opens the same editor with the same
                // arguments.
                return new Command<BELVERIXLocationData>(async (obj) => { await SelectLocationAsync(obj); }, (obj) => { return BELVERIXScannerService.IsEditLocationsAllowed; });
            }
        }

        /// <summary>
        /// Processes when location is selected
        /// </summary>
        /// <param name="obj"></param>
        private async Task SelectLocationAsync(BELVERIXLocationData obj)
        {
            // The location is handed on unchanged; the editor receives whatever item the list
            // supplied.
            await NavigationService.NavigateModalToViewModelAsync<EditLoadLocationViewModel>(obj, true);
        }

        /// <summary>
        /// Processes when location is selected for deletion
        /// </summary>
        /// <param name="loc"></param>
        private async Task DeleteLocationAsync(BELVERIXLocationData loc)
        {
            // The permission is checked again when the delete runs, so a call made while editing
            // is not allowed does nothing and shows no alert.
            if (BELVERIXScannerService.IsEditLocationsAllowed)
            {
                try
                {
                    //Stop if bags are loaded
                    if (BELVERIXScannerService.BagsLoadedInLocation(loc) > 0)
                    {
                        // If the location still holds at least one loaded bag, an error is shown
                        // and the method returns before any confirmation prompt or delete.
                        await NavigationService.DisplayAlert(AppResources.strErrorTitle,
                            AppResources.strCannotDeleteLocation, AppResources.strOkButton);
                        return;
                    }

                    //Confirming delete
                    if (await NavigationService.DisplayAlert(AppResources.strConfirmTitle,
                        string.Format(AppResources.fmtConfirmLocationDelete, loc.ToString()),
                        AppResources.strYesButton, AppResources.strNoButton))
                        await BELVERIXScannerService.ProcessLocationDelete(loc);
                }
                catch(Exception ex)
                {
                    // Any exception from the bag count, the prompt or the delete call is shown to
                    // the user as its message, so it does not escape the command.
                    await NavigationService.DisplayAlert(AppResources.strErrorTitle,
                         ex.Message, AppResources.strOkButton);
                }
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="navigationService"></param>
        /// <param name="scannerService"></param>
        public DefineLoadLocationsViewModel(IModalNavigationService navigationService, ITBRSScannerService scannerService ) 
            : base(navigationService, scannerService)
        {
        }
    }
}
