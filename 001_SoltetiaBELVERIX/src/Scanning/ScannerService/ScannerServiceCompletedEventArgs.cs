// The completed-event arguments that ScannerServiceClient raises; the generator writes them beside
// the client. Nothing reads their results, so they keep none.
namespace Scanning.ScannerService {

    /// <summary>
    /// A handler sees only Error, Cancelled and UserState from AsyncCompletedEventArgs: the
    /// constructor hands exception, cancelled and userState to the base and drops the results
    /// array.
    /// </summary>
    public class LoginCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        /// <summary>
        /// Any results array, null or empty, is accepted and ignored, and nothing checks its
        /// length.
        /// </summary>
        public LoginCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    /// <summary>
    /// Nothing here holds the flight list, so a handler of a today's-flights call can only check
    /// Error and Cancelled.
    /// </summary>
    public class GetTodaysFlightsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        public GetTodaysFlightsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    /// <summary>
    /// A failure arrives as Error and a cancelled call as Cancelled; the bags are not kept.
    /// </summary>
    public class GetBagsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        public GetBagsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    /// <summary>
    /// After a bag update only success or failure can be read here; the returned value is
    /// discarded.
    /// </summary>
    public class UpdateBagCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        public UpdateBagCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    /// <summary>
    /// The allowed user names are not carried, so a handler that needs them gets nothing from this
    /// class.
    /// </summary>
    public class GetAllowedUsersCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        public GetAllowedUsersCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    /// <summary>
    /// UserState gives back whatever object the caller passed, which can tell concurrent location
    /// requests apart.
    /// </summary>
    public class GetLocationsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        public GetLocationsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    /// <summary>
    /// Error is null when no exception was passed in.
    /// </summary>
    public class UpdateLocationCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        public UpdateLocationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    /// <summary>
    /// The rights returned by the call cannot be reached through this object.
    /// </summary>
    public class GetSecuritySettingsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        public GetSecuritySettingsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    /// <summary>
    /// Carries no report, only the status of the call.
    /// </summary>
    public class GetFlightReportCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        public GetFlightReportCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    /// <summary>
    /// Like the others, it adds no members to AsyncCompletedEventArgs.
    /// </summary>
    public class GetTodaysFlightsByTypeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        public GetTodaysFlightsByTypeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    /// <summary>
    /// Because the results array is not stored, nothing here keeps a reference to the bags.
    /// </summary>
    public class GetBagsByFlightIdCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        public GetBagsByFlightIdCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    /// <summary>
    /// Cancelled tells a cancelled bag update apart from one that ran.
    /// </summary>
    public class UpdateBagByFlightIdCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        public UpdateBagByFlightIdCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    /// <summary>
    /// Status only; the locations are dropped with the results array.
    /// </summary>
    public class GetLocationsByFlightIdCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        public GetLocationsByFlightIdCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    /// <summary>
    /// A failed location update is read from Error.
    /// </summary>
    public class UpdateLocationByFlightIdCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        public UpdateLocationByFlightIdCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    /// <summary>
    /// A settings list returned by the call is discarded.
    /// </summary>
    public class GetSettingsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        public GetSettingsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    /// <summary>
    /// Only the exception, the cancel flag and userState survive construction.
    /// </summary>
    public class GetBaggageSubTypesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        public GetBaggageSubTypesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    /// <summary>
    /// No flights are kept, only the call's status.
    /// </summary>
    public class GetTodaysFlightsFromULDCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        public GetTodaysFlightsFromULDCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    /// <summary>
    /// As with every class here, a handler learns whether the delete failed or was cancelled,
    /// nothing more.
    /// </summary>
    public class DeleteLocationCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        public DeleteLocationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }
}
