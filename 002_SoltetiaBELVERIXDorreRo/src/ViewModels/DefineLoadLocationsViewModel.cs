/*
 * Lets the user create, open, edit or delete load locations for the active flight. Every command
 * is enabled only while the service's IsEditLocationsAllowed is true. New, Edit and Select all
 * push EditLoadLocationViewModel with a location object. Delete refuses while bags are still
 * loaded in the location, asks for confirmation, and then asks the service to process the
 * deletion.
 */
using MvvmHelpers.Commands;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Soltetia.BELVERIX.DataLayer;
using Soltetia.BELVERIX.MessageHandler;
using Soltetia.BELVERIX.DorreRo.Models;
using Soltetia.BELVERIX.DorreRo.Services;
using Xamarin.Forms;

namespace Soltetia.BELVERIX.DorreRo.ViewModels
{
    public class DefineLoadLocationsViewModel : ViewModelBase
    {
        public ICommand DeleteCommand => new AsyncCommand<BELVERIXLocationData>(
                (obj) => DeleteLocationAsync(obj),
                (obj) => BELVERIXScannerService.IsEditLocationsAllowed,
                (ex) => HandleError(ex));

        public ICommand EditCommand => new AsyncCommand<BELVERIXLocationData>(
                async (obj) => await CoreMethods.PushPageModel<EditLoadLocationViewModel>(obj),
                (obj) => BELVERIXScannerService.IsEditLocationsAllowed,
                (ex) => HandleError(ex));

        /// <summary>
        /// An arrival flight gives the new location type Bulk, and any other flight gives ULD. A
        /// missing default tracking point leaves TrackingPoint null. If ActiveFlightData is null,
        /// the access throws and the exception goes to HandleError.
        /// </summary>
        public ICommand NewCommand => new AsyncCommand(
                async () => await CoreMethods.PushPageModel<EditLoadLocationViewModel>(new BELVERIXLocationData()
                {
                    TrackingPoint = BELVERIXScannerService.DefaultTrackingPoint?.TrackingLocation,
                    LocationType = BELVERIXScannerService.ActiveFlightData!.IsArrival ? LocationTypeEnum.Bulk : LocationTypeEnum.ULD,
                    BaggageType = BaggageTypeEnum.None
                }),
                (o) => BELVERIXScannerService.IsEditLocationsAllowed,
                (ex) => HandleError(ex));

        public ICommand SelectCommand => new AsyncCommand<BELVERIXLocationData>(
                     async (obj) => await SelectLocationAsync(obj),
                     (obj) => BELVERIXScannerService.IsEditLocationsAllowed,
                     (ex) => HandleError(ex));

        private async Task SelectLocationAsync(BELVERIXLocationData obj)
        {
            await CoreMethods.PushPageModel<EditLoadLocationViewModel>(obj);
        }

        private async Task DeleteLocationAsync(BELVERIXLocationData loc)
        {
            // Permission is checked again inside the method, so a call made after permission is
            // withdrawn does nothing.
            if (BELVERIXScannerService.IsEditLocationsAllowed)
            {
                try
                {
                    // A location with one or more bags loaded is not deleted; the user sees an
                    // error naming the location and nothing changes.
                    if (BELVERIXScannerService.BagsLoadedInLocation(loc) > 0)
                    {
                        await CoreMethods.DisplayAlert(AppResources.strErrorTitle, String.Format(AppResources.strCannotDeleteLocation, loc.ToString()), AppResources.strOkButton);
                        return;
                    }

                    // The two-button alert returns true only for the Yes button, so choosing No
                    // keeps the location.
                    if (await CoreMethods.DisplayAlert(AppResources.strConfirmTitle, String.Format(AppResources.fmtConfirmLocationDelete, loc.ToString()), AppResources.strYesButton, AppResources.strNoButton))
                    {
                        await BELVERIXScannerService.ProcessLocationDelete(loc);
                    }
                }
                catch (AuthenticationException)
                {
                    MessagingCenter.Send(BELVERIXScannerService, ITBRSScannerServiceMessages.MustLogin.ToString());
                }
                catch (Exception ex)
                {
                    await CoreMethods.DisplayAlert(AppResources.strErrorTitle, ex.Message, AppResources.strOkButton);
                }
            }
        }

        public DefineLoadLocationsViewModel(ITBRSScannerService scannerService) : base(scannerService)
        {
        }
    }
}
