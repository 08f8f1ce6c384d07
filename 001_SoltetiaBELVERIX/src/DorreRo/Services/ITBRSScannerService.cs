/*
 * Defines the contract for the scanner client service. Connection, login, active-flight and
 * bag-counter state are exposed as read-mostly properties, and login, flight activation, tag
 * processing and location edits are exposed as asynchronous operations. Because the interface
 * extends INotifyPropertyChanged, implementers can notify bound views when any of these properties
 * change. Bags, locations and today's flights are held in observable collections, and bag data
 * also appears in a persistent message queue. The enums describe the flight direction, service
 * message kinds and the outcomes of processing a scanned tag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using Soltetia.BELVERIX.MessageHandler;
using Soltetia.BELVERIX.DorreRo.Helpers;

namespace Soltetia.BELVERIX.DorreRo.Services
{
    /// <summary>
    /// None is the first member and has the value 0, so default(FlightModeEnum) means no mode; the
    /// FlightMode property and ActivateFlight both use this type.
    /// </summary>
    public enum FlightModeEnum {None, Load, Unload};

    public enum ITBRSScannerServiceMessages
    {
        MustLogin,
        LoggedIn,
        ShowErrorMessage
    }

    /// <summary>
    /// Member values are implicit and start at 0, so OkToLoad is also
    /// default(ProcessTagResultEnum); inserting or reordering members shifts the number of every
    /// later member.
    /// </summary>
    public enum ProcessTagResultEnum
    {
        OkToLoad,
        OkMovedLocation,
        OkToUnload,
        InvalidTagNumber,
        TagNotFound,
        NoFlight,
        FlightClosed,
        FlightNotOpen,
        TagDeleted,
        BagMustBeOffloaded,
        TagNotAllowed,
        OnlyTransferAllowed,
        TransferNotAllowed,
        ToManyBagsForLocation,
        BagAlreadyLoaded,
        BagAlreadyUnloaded,
        UnloadNotRequested,
        ConfirmMoveLocation,
        TagClassNotAllowed,
        TooManyQueued,
        TagNotAllowedAtLocation,
        ConfirmSecurityCheck,
        ConfirmLoadLocation,
        NoLoadLocationForBag,
        WrongDestination,
        ConfirmMoveUnloadLocation,
    }

    /// <summary>
    /// Besides its declared members, the interface also carries the PropertyChanged event inherited
    /// from INotifyPropertyChanged.
    /// </summary>
    public interface ITBRSScannerService : INotifyPropertyChanged
    {
        Uri HostUri { get; set; }
        string HostBaseUpdateUrl { get; }
        bool IsRunning { get; }
        string Message { get; set; }
        BELVERIXLocationData CurrentLoadLocation { get; set; }
        bool IsConnected { get; }
        bool IsLoggedIn { get; }
        bool IsBusy { get; }
        string CurrentUser { get; }
        BELVERIXFlightData ActiveFlightData { get; }
        string ActiveFlight { get; }
        FlightModeEnum FlightMode { get; set; }
        string Version { get; }
        string DeviceName { get; }
        string DeviceId { get; }
        string DeviceInfo { get; }
        DateTime LastBagsListUpdate { get; }
        bool IsEditLocationsAllowed { get; }
        bool IsDeleteLocationsAllowed { get; }
        string AirportCode { get; }
        string ServerVersion { get; }
        string BaggageSubtypeToExceptionData { get; }
        bool ScanBagBeforeSelectLocation { get; }
        bool SeparateOnBagDestination { get; }
        string ArrivalUnloadLocations { get; }
        /// <summary>
        /// Collection of Todays Bags Data
        /// </summary>
        ObservableCollectionWithLastUpdateSequence<BELVERIXBagData> Bags { get; }
        /// <summary>
        /// Collection of Todays Locations
        /// </summary>
        ObservableCollectionWithLastUpdateSequence<BELVERIXLocationData> Locations { get; }
        /// <summary>
        /// Collection of Todays Flight Data
        /// </summary>
        ObservableCollectionWithLastUpdateSequence<BELVERIXFlightData> TodaysFlights { get; }
        PersistentMessageQueue<BELVERIXBagData> pMsgQueue { get; }
        int BagsToLoad { get; }
        int BagsLoaded { get; }
        int BagsTotal { get; }
        int BagsToUnload { get; }
        int BagsLoadedInCurrentLocation { get; }
        int MsgQueueCount { get; }
        List<BaggageSubtypeToExtensionData> BaggageSubtypes { get; }

        /// <summary>
        /// Gets a list of users that are visible/availible in this client.
        /// </summary>
        /// <returns></returns>
        Task<string[]> GetAllowedUsers();

        /// <summary>
        /// Logs into the server and saves the current user in the Current User Property.
        /// </summary>
        /// <param name="UserName"></param>
        /// <param name="Password"></param>
        /// <returns></returns>
        Task Login(string UserName, string Password);

        /// <summary>
        /// Logs out the current user.
        /// </summary>
        void Logout();

        /// <summary>
        /// The mode argument selects the load or unload direction, and the WaitForAllServerData
        /// flag is passed through as given.
        /// </summary>
        Task ActivateFlight(BELVERIXFlightData flightdata, FlightModeEnum mode, bool WaitForAllServerData);

        /// <summary>
        /// Start returns a Task and Stop returns void, so callers can await startup but not
        /// shutdown.
        /// </summary>
        Task Start();
        void Stop();

        Task ProcessLocationUpdate(BELVERIXLocationData location);
        Task ProcessLocationDelete(BELVERIXLocationData location);

        /// <summary>
        /// Returns a ProcessTagResult object rather than the enum itself; the confirmed flag is the
        /// second argument, and the enum has several Confirm outcomes.
        /// </summary>
        Task<ProcessTagResult> ProcessTag(string TagNr,bool confirmed);

        string[] GetAllowedLocationsForBag(BELVERIXBagData bag);

        /// <summary>
        /// Takes a raw location entry string and reports through its bool result whether a location
        /// was selected.
        /// </summary>
        bool TrySelectLoadLocation(string locEntry);

        /// <summary>
        /// Counts loaded bags for any given location, whereas BagsLoadedInCurrentLocation covers
        /// only the current one.
        /// </summary>
        int BagsLoadedInLocation(BELVERIXLocationData loc);

    }
}
