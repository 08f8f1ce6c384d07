using System.Collections.Generic;
using System;
using System.ComponentModel.Design;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Linq;
using System.Net.Http;

using Xamarin.Forms;
using FreshMvvm;
using Soltetia.BELVERIX.DorreRo.Models;
using System.ComponentModel;
using Soltetia.BELVERIX.MessageHandler;
using Soltetia.BELVERIX.DataLayer;

namespace Soltetia.BELVERIX.DorreRo.Services
{
    /// <summary>
    /// Message keys for notifications from the scanner service, covering login state, errors and
    /// the active flight.
    /// </summary>
    public enum ITBRSScannerServiceMessages
    {
        /// <summary>
        /// These names are used as message keys through ToString(). ViewModelBase subscribes to
        /// MustLogin by that text, so renaming a member breaks the subscription without a compile
        /// error.
        /// </summary>
        MustLogin,
        LoggedIn,
        ShowErrorMessage,
        ActiveFlightDeleted,
        ActiveFlightClosed
    }

    /// <summary>
    /// Extends INotifyPropertyChanged so pages can bind to the connection state, bag counters and
    /// lists exposed here.
    /// </summary>
    public interface ITBRSScannerService : INotifyPropertyChanged
    {
        /// <summary>
        /// HostAndPort, LegacyServer and SecureConnection are written by ViewModelBase between
        /// Stop() and Start(). A change to any of the three triggers a restart there.
        /// </summary>
        string HostAndPort { get; set; }
        bool LegacyServer { get; set; }
        bool SecureConnection { get; set; }
        string HostBaseUpdateUrl { get; }
        bool IsTrackingEnabled { get; }
        bool IsRunning { get; }
        string Message { get; set; }
        BELVERIXLocationData CurrentLoadLocation { get; set; }
        bool IsConnected { get; set; }
        /// <summary>
        /// ViewModelBase refreshes the logout button only when PropertyChanged names IsLoggedIn, or
        /// has an empty name. Implementations must raise it on change.
        /// </summary>
        bool IsLoggedIn { get; set; }
        bool IsBusy { get; set; }
        string CurrentUser { get; }
        BELVERIXFlightData ActiveFlightData { get; }
        string ActiveFlight { get; }
        /// <summary>
        /// UnloadBagsViewModel sets this to Unload each time it activates.
        /// </summary>
        FlightModeEnum FlightMode { get; set; }
        string Version { get; }
        string DeviceName { get; }
        string DeviceId { get; }
        string DeviceInfo { get; }
        DateTime LastBagsListUpdate { get; }
        Dictionary<string, bool> SecuritySettings { get; }
        /// <summary>
        /// Read as the CanExecute of DefineLocationsCommand. The value is only re-read when that
        /// command's CanExecuteChanged fires.
        /// </summary>
        bool IsEditLocationsAllowed { get; }
        bool IsDeleteLocationsAllowed { get; }
        string AirportCode { get; }
        string ServerVersion { get; }
        string BaggageSubtypeToExceptionData { get; }
        bool ScanBagBeforeSelectLocation { get; }

        /// <summary>
        /// Allow user to select a locationas the destination for a single scan
        /// Useful in Offload from arrival with one final destination
        /// </summary>
        bool SeparateOnBagDestination { get; }
        /// <summary>
        /// Default list of locations assigned to a bag when it is selected
        /// should be set on the server, client can choose to add more or change with the
        /// SeparateOnBagDesitination.
        /// </summary>
        string ArrivalUnloadLocations { get; }

        /// <summary>
        /// if true lets the user unload/reload a bag when only load/unload button pressed.
        /// </summary>
        bool AlwaysAllowFreeLoadUnload { get; }
        bool AlwaysAllowUnload { get; }

        ObservableCollectionBELVERIXBagData Bags { get; }
        ObservableCollectionBELVERIXLocationData Locations { get; }
        CollectionViewBELVERIXBagData BagsInActiveLocationList { get; }
        CollectionViewBELVERIXBagData BagsToUnloadList { get; }
        ObservableCollectionBELVERIXFlightData TodaysFlights { get; }


        /// <summary>
        /// Holds bag messages queued while the device is offline.
        /// </summary>
        PersistentMessageQueue<BELVERIXBagData> pMsgQueue { get; }
        /// <summary>
        /// Counters for the active flight, exposed for binding. Consumers learn of changes only
        /// through PropertyChanged.
        /// </summary>
        int BagsToLoad { get; }
        int BagsLoaded { get; }
        int BagsTotal { get; }
        int BagsToUnload { get; }
        int BagsLoadedInCurrentLocation { get; }
        int MsgQueueCount { get; }

        TrackingPointDto CurrentTrackingPoint { get; set; }
        TrackingPointDto DefaultTrackingPoint { get; }
        ObservableCollectionTrackingPointDto TrackingPoints { get; }
        Task<string[]> GetAllowedUsers();

        Task Login(string UserName, string Password);
        Task Logout();

        /// <summary>
        /// WaitForAllServerData chooses whether activation waits for the full server data before
        /// the task completes.
        /// </summary>
        Task ActivateFlight(BELVERIXFlightData flightdata, FlightModeEnum mode, bool WaitForAllServerData);
        /// <summary>
        /// ViewModelBase does not await Start. Its failures reach only the caller's error handler.
        /// </summary>
        Task Start();
        Task Stop();

        Task ProcessLocationUpdate(BELVERIXLocationData location);
        Task ProcessLocationDelete(BELVERIXLocationData location);
        /// <summary>
        /// The outcome comes back as a ProcessTagResult for the caller to act on.
        /// </summary>
        Task<ProcessTagResult> ProcessTag(string TagNr, bool confirmed);
        string[] GetAllowedLocationsForBag(BELVERIXBagData bag);
        /// <summary>
        /// Follows the Try pattern, returning whether locEntry selected a load location instead of
        /// throwing.
        /// </summary>
        bool TrySelectLoadLocation(string locEntry);
        int BagsLoadedInLocation(BELVERIXLocationData loc);

        /// <summary>
        /// Takes key/value pairs, so a caller can pass a dictionary like SecuritySettings or any
        /// sequence of named flags.
        /// </summary>
        void UpdateSecuritySettings(IEnumerable<KeyValuePair<string, bool>> settings);
        void UpdateServerSettings(IEnumerable<BELVERIXSettingData> settings);

        /// <summary>
        /// Call CloseAisleOffload for flights If offaloding with Aisle states
        /// returns seconds until aisle values can be updated.
        /// </summary>
        long UpdateBagCounts();
        /// <summary>
        /// flightType is nullable, so callers may pass null here.
        /// </summary>
        Task<BELVERIXFlightData[]> GetTodaysFlightsByTypeAsync(BELVERIXFlightTypeEnum? flightType);
        /// <summary>
        /// flightType may be null here too, as in the by-type query.
        /// </summary>
        Task<BELVERIXFlightData[]> GetTodaysFlightsByULDNrAsync(BELVERIXFlightTypeEnum? flightType, string ULDNr);
    }
}
