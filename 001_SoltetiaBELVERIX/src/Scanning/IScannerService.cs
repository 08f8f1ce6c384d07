/*
 * Declares the client-side contract for a remote scanning service, with each remote operation
 * written as a Begin/End pair under the asynchronous pattern. A caller starts an operation with
 * Begin, passing its arguments plus a callback and state object. It later calls the matching End
 * with the IAsyncResult that Begin returned, to get the reply. Most operations pass a security
 * token by ref in both halves, so the reply can hand back a different token than the one sent.
 * Login and GetAllowedUsers take a device name and version instead of a token, and Logout takes
 * the token by value.
 */
namespace Scanning {
    using System;
    using System.Xml.Serialization;
    using System.ServiceModel;
    using System.Collections.Generic;
    using Soltetia.BELVERIX.MessageHandler;


    /// <summary>
    /// The service contract attribute lets a client proxy or channel factory be built for this
    /// interface; only methods that carry the operation attribute become remote operations.
    /// </summary>
    [ServiceContractAttribute()]
    public interface IScannerService {
        
        /// <summary>
        /// AsyncPattern=true joins this Begin method and EndLogin into one operation. The Action
        /// and ReplyAction strings must match the service's own, or the request is not dispatched
        /// to the right operation.
        /// </summary>
        [OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/Login", ReplyAction="http://tempuri.org/LoginResponse")]
        System.IAsyncResult BeginLogin(string DeviceName, string Version, string userName, string Password, System.AsyncCallback callback, object asyncState);

        /// <summary>
        /// Returns Login's string reply. A fault or transport error from the call is raised here
        /// rather than in BeginLogin, so callers must catch around the End call.
        /// </summary>
        string EndLogin(System.IAsyncResult result);

        /// <summary>
        /// The token is passed by value here, so unlike the other token-bearing operations no
        /// replacement token comes back.
        /// </summary>
        [OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/Logout", ReplyAction="http://tempuri.org/LogoutResponse")]
        System.IAsyncResult BeginLogout(string SecurityToken, System.AsyncCallback callback, object asyncState);

        /// <summary>
        /// Yields no value; it only completes the call and raises any error from it.
        /// </summary>
        void EndLogout(System.IAsyncResult result);

        /// <summary>
        /// From here on the token is a ref parameter in both Begin and End. Callers should keep the
        /// value left in it after End, not the one they sent.
        /// </summary>
        [OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/GetTodaysFlights", ReplyAction="http://tempuri.org/GetTodaysFlightsResponse")]
        System.IAsyncResult BeginGetTodaysFlights(ref string SecurityToken, System.AsyncCallback callback, object asyncState);

        /// <summary>
        /// Must be given the IAsyncResult returned by BeginGetTodaysFlights; one from a different
        /// Begin call does not belong to this operation.
        /// </summary>
        BELVERIXFlightData[] EndGetTodaysFlights(ref string SecurityToken, System.IAsyncResult result);

        /// <summary>
        /// UpdateId is sent to the service unchanged; this contract puts no range on it.
        /// </summary>
        [OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/GetBags", ReplyAction="http://tempuri.org/GetBagsResponse")]
        System.IAsyncResult BeginGetBags(ref string SecurityToken, string flight, System.DateTime DeptDate, long UpdateId, System.AsyncCallback callback, object asyncState);

        BELVERIXBagData[] EndGetBags(ref string SecurityToken, System.IAsyncResult result);

        /// <summary>
        /// The bag object is serialized into the request together with flight and departure date,
        /// and EndUpdateBag returns a bag object read from the reply.
        /// </summary>
        [OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/UpdateBag", ReplyAction="http://tempuri.org/UpdateBagResponse")]
        System.IAsyncResult BeginUpdateBag(ref string SecurityToken, Soltetia.BELVERIX.MessageHandler.BELVERIXBagData bag, string flight, System.DateTime DeptDate, System.AsyncCallback callback, object asyncState);

        BELVERIXBagData EndUpdateBag(ref string SecurityToken, System.IAsyncResult result);
        
        /// <summary>
        /// Needs no token, taking only device name and version.
        /// </summary>
        [OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/GetAllowedUsers", ReplyAction="http://tempuri.org/GetAllowedUsersResponse")]
        System.IAsyncResult BeginGetAllowedUsers(string DeviceName, string Version, System.AsyncCallback callback, object asyncState);
        
        /// <summary>
        /// The reply is a plain string array.
        /// </summary>
        string[] EndGetAllowedUsers(System.IAsyncResult result);
        
        [OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/GetLocations", ReplyAction="http://tempuri.org/GetLocationsResponse")]
        System.IAsyncResult BeginGetLocations(ref string SecurityToken, string flight, System.DateTime DeptDate, long UpdateId, System.AsyncCallback callback, object asyncState);
        
        BELVERIXLocationData[] EndGetLocations(ref string SecurityToken, System.IAsyncResult result);
        
        [OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/UpdateLocation", ReplyAction="http://tempuri.org/UpdateLocationResponse")]
        System.IAsyncResult BeginUpdateLocation(ref string SecurityToken, Soltetia.BELVERIX.MessageHandler.BELVERIXLocationData location, string flight, System.DateTime DeptDate, System.AsyncCallback callback, object asyncState);
        
        void EndUpdateLocation(ref string SecurityToken, System.IAsyncResult result);
        
        /// <summary>
        /// No flight or date is sent here, only the token.
        /// </summary>
        [OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/GetSecuritySettings", ReplyAction="http://tempuri.org/GetSecuritySettingsResponse")]
        System.IAsyncResult BeginGetSecuritySettings(ref string SecurityToken, System.AsyncCallback callback, object asyncState);
        
        /// <summary>
        /// The reply is an array of key/flag pairs rather than a dictionary, so a caller wanting
        /// lookup by key has to build one.
        /// </summary>
        System.Collections.Generic.KeyValuePair<string, bool>[] EndGetSecuritySettings(ref string SecurityToken, System.IAsyncResult result);
        
        /// <summary>
        /// reportName and parameter travel as plain strings, and the report comes back as one
        /// string from EndGetFlightReport.
        /// </summary>
        [OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/GetFlightReport", ReplyAction="http://tempuri.org/GetFlightReportResponse")]
        System.IAsyncResult BeginGetFlightReport(ref string SecurityToken, string reportName, string flight, System.DateTime DeptDate, string parameter, System.AsyncCallback callback, object asyncState);
        
        string EndGetFlightReport(ref string SecurityToken, System.IAsyncResult result);
        
        /// <summary>
        /// FlightType is nullable, so a call can be made with no type at all; what the service
        /// returns then is decided by the service.
        /// </summary>
        [OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/GetTodaysFlightsByType", ReplyAction="http://tempuri.org/GetTodaysFlightsByTypeResponse")]
        System.IAsyncResult BeginGetTodaysFlightsByType(ref string SecurityToken, System.Nullable<Soltetia.BELVERIX.DataLayer.BELVERIXFlightTypeEnum> FlightType, System.AsyncCallback callback, object asyncState);
        
        Soltetia.BELVERIX.MessageHandler.BELVERIXFlightData[] EndGetTodaysFlightsByType(ref string SecurityToken, System.IAsyncResult result);
        
        /// <summary>
        /// The ByFlightId operations name a flight by an int id instead of a flight string plus
        /// departure date.
        /// </summary>
        [OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/GetBagsByFlightId", ReplyAction="http://tempuri.org/GetBagsByFlightIdResponse")]
        System.IAsyncResult BeginGetBagsByFlightId(ref string SecurityToken, int flightId, long updateId, System.AsyncCallback callback, object asyncState);
        
        BELVERIXBagData[] EndGetBagsByFlightId(ref string SecurityToken, System.IAsyncResult result);
        
        [OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/UpdateBagByFlightId", ReplyAction="http://tempuri.org/UpdateBagByFlightIdResponse")]
        System.IAsyncResult BeginUpdateBagByFlightId(ref string SecurityToken, Soltetia.BELVERIX.MessageHandler.BELVERIXBagData bag, int flightId, System.AsyncCallback callback, object asyncState);
        
        BELVERIXBagData EndUpdateBagByFlightId(ref string SecurityToken, System.IAsyncResult result);
        
        [OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/GetLocationsByFlightId", ReplyAction="http://tempuri.org/GetLocationsByFlightIdResponse")]
        System.IAsyncResult BeginGetLocationsByFlightId(ref string SecurityToken, int flightId, long UpdateId, System.AsyncCallback callback, object asyncState);
        
        BELVERIXLocationData[] EndGetLocationsByFlightId(ref string SecurityToken, System.IAsyncResult result);
        
        [OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/UpdateLocationByFlightId", ReplyAction="http://tempuri.org/UpdateLocationByFlightIdResponse")]
        System.IAsyncResult BeginUpdateLocationByFlightId(ref string SecurityToken, Soltetia.BELVERIX.MessageHandler.BELVERIXLocationData location, int flightId, System.AsyncCallback callback, object asyncState);
        
        /// <summary>
        /// Like EndUpdateLocation, this returns nothing beyond the refreshed token.
        /// </summary>
        void EndUpdateLocationByFlightId(ref string SecurityToken, System.IAsyncResult result);
        
        [OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/GetSettings", ReplyAction="http://tempuri.org/GetSettingsResponse")]
        System.IAsyncResult BeginGetSettings(ref string SecurityToken, long updateId, System.AsyncCallback callback, object asyncState);
        
        BELVERIXSettingData[] EndGetSettings(ref string SecurityToken, System.IAsyncResult result);
        
        [OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/GetBaggageSubTypes", ReplyAction="http://tempuri.org/GetBaggageSubTypesResponse")]
        System.IAsyncResult BeginGetBaggageSubTypes(ref string SecurityToken, string airlineCode, System.AsyncCallback callback, object asyncState);
        
        Soltetia.BELVERIX.MessageHandler.BELVERIXBaggageSubTypeData[] EndGetBaggageSubTypes(ref string SecurityToken, System.IAsyncResult result);
        
        /// <summary>
        /// Sends the nullable flight type together with the ULDNr string.
        /// </summary>
        [OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/GetTodaysFlightsFromULD", ReplyAction="http://tempuri.org/GetTodaysFlightsFromULDResponse")]
        System.IAsyncResult BeginGetTodaysFlightsFromULD(ref string SecurityToken, System.Nullable<Soltetia.BELVERIX.DataLayer.BELVERIXFlightTypeEnum> FlightType, string ULDNr, System.AsyncCallback callback, object asyncState);
        
        Soltetia.BELVERIX.MessageHandler.BELVERIXFlightData[] EndGetTodaysFlightsFromULD(ref string SecurityToken, System.IAsyncResult result);
        
        /// <summary>
        /// UnloadBags is sent as a flag alongside the location; the End half gives back only the
        /// token.
        /// </summary>
        [OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/DeleteLocation", ReplyAction="http://tempuri.org/DeleteLocationResponse")]
        System.IAsyncResult BeginDeleteLocation(ref string SecurityToken, Soltetia.BELVERIX.MessageHandler.BELVERIXLocationData location, bool UnloadBags, System.AsyncCallback callback, object asyncState);
        
        void EndDeleteLocation(ref string SecurityToken, System.IAsyncResult result);
    }
}
