[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[System.ServiceModel.ServiceContractAttribute(ConfigurationName="IScannerService")]
public interface IScannerService {
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IScannerService/Login", ReplyAction="http://tempuri.org/IScannerService/LoginResponse")]
    System.IAsyncResult BeginLogin(string DeviceName, string Version, string userName, string Password, System.AsyncCallback callback, object asyncState);
    
    string EndLogin(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IScannerService/Logout", ReplyAction="http://tempuri.org/IScannerService/LogoutResponse")]
    System.IAsyncResult BeginLogout(string SecurityToken, System.AsyncCallback callback, object asyncState);
    
    void EndLogout(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IScannerService/GetTodaysFlights", ReplyAction="http://tempuri.org/IScannerService/GetTodaysFlightsResponse")]
    System.IAsyncResult BeginGetTodaysFlights(ref string SecurityToken, System.AsyncCallback callback, object asyncState);
    
    Soltetia.BELVERIX.MessageHandler.BELVERIXFlightData[] EndGetTodaysFlights(ref string SecurityToken, System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IScannerService/GetBags", ReplyAction="http://tempuri.org/IScannerService/GetBagsResponse")]
    System.IAsyncResult BeginGetBags(ref string SecurityToken, string flight, System.DateTime DeptDate, long UpdateId, System.AsyncCallback callback, object asyncState);
    
    Soltetia.BELVERIX.MessageHandler.BELVERIXBagData[] EndGetBags(ref string SecurityToken, System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IScannerService/UpdateBag", ReplyAction="http://tempuri.org/IScannerService/UpdateBagResponse")]
    System.IAsyncResult BeginUpdateBag(ref string SecurityToken, Soltetia.BELVERIX.MessageHandler.BELVERIXBagData bag, string flight, System.DateTime DeptDate, System.AsyncCallback callback, object asyncState);
    
    Soltetia.BELVERIX.MessageHandler.BELVERIXBagData EndUpdateBag(ref string SecurityToken, System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IScannerService/GetAllowedUsers", ReplyAction="http://tempuri.org/IScannerService/GetAllowedUsersResponse")]
    System.IAsyncResult BeginGetAllowedUsers(string DeviceName, string Version, System.AsyncCallback callback, object asyncState);
    
    string[] EndGetAllowedUsers(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IScannerService/GetLocations", ReplyAction="http://tempuri.org/IScannerService/GetLocationsResponse")]
    System.IAsyncResult BeginGetLocations(ref string SecurityToken, string flight, System.DateTime DeptDate, long UpdateId, System.AsyncCallback callback, object asyncState);
    
    Soltetia.BELVERIX.MessageHandler.BELVERIXLocationData[] EndGetLocations(ref string SecurityToken, System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IScannerService/UpdateLocation", ReplyAction="http://tempuri.org/IScannerService/UpdateLocationResponse")]
    System.IAsyncResult BeginUpdateLocation(ref string SecurityToken, Soltetia.BELVERIX.MessageHandler.BELVERIXLocationData location, string flight, System.DateTime DeptDate, System.AsyncCallback callback, object asyncState);
    
    void EndUpdateLocation(ref string SecurityToken, System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IScannerService/GetSecuritySettings", ReplyAction="http://tempuri.org/IScannerService/GetSecuritySettingsResponse")]
    System.IAsyncResult BeginGetSecuritySettings(ref string SecurityToken, System.AsyncCallback callback, object asyncState);
    
    System.Collections.Generic.KeyValuePair<string, bool>[] EndGetSecuritySettings(ref string SecurityToken, System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IScannerService/GetFlightReport", ReplyAction="http://tempuri.org/IScannerService/GetFlightReportResponse")]
    System.IAsyncResult BeginGetFlightReport(ref string SecurityToken, string reportName, string flight, System.DateTime DeptDate, string parameter, System.AsyncCallback callback, object asyncState);
    
    string EndGetFlightReport(ref string SecurityToken, System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IScannerService/GetTodaysFlightsByType", ReplyAction="http://tempuri.org/IScannerService/GetTodaysFlightsByTypeResponse")]
    System.IAsyncResult BeginGetTodaysFlightsByType(ref string SecurityToken, System.Nullable<Soltetia.BELVERIX.DataLayer.BELVERIXFlightTypeEnum> FlightType, System.AsyncCallback callback, object asyncState);
    
    Soltetia.BELVERIX.MessageHandler.BELVERIXFlightData[] EndGetTodaysFlightsByType(ref string SecurityToken, System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IScannerService/GetBagsByFlightId", ReplyAction="http://tempuri.org/IScannerService/GetBagsByFlightIdResponse")]
    System.IAsyncResult BeginGetBagsByFlightId(ref string SecurityToken, int flightId, long updateId, System.AsyncCallback callback, object asyncState);
    
    Soltetia.BELVERIX.MessageHandler.BELVERIXBagData[] EndGetBagsByFlightId(ref string SecurityToken, System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IScannerService/UpdateBagByFlightId", ReplyAction="http://tempuri.org/IScannerService/UpdateBagByFlightIdResponse")]
    System.IAsyncResult BeginUpdateBagByFlightId(ref string SecurityToken, Soltetia.BELVERIX.MessageHandler.BELVERIXBagData bag, int flightId, System.AsyncCallback callback, object asyncState);
    
    Soltetia.BELVERIX.MessageHandler.BELVERIXBagData EndUpdateBagByFlightId(ref string SecurityToken, System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IScannerService/GetLocationsByFlightId", ReplyAction="http://tempuri.org/IScannerService/GetLocationsByFlightIdResponse")]
    System.IAsyncResult BeginGetLocationsByFlightId(ref string SecurityToken, int flightId, long UpdateId, System.AsyncCallback callback, object asyncState);
    
    Soltetia.BELVERIX.MessageHandler.BELVERIXLocationData[] EndGetLocationsByFlightId(ref string SecurityToken, System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IScannerService/UpdateLocationByFlightId", ReplyAction="http://tempuri.org/IScannerService/UpdateLocationByFlightIdResponse")]
    System.IAsyncResult BeginUpdateLocationByFlightId(ref string SecurityToken, Soltetia.BELVERIX.MessageHandler.BELVERIXLocationData location, int flightId, System.AsyncCallback callback, object asyncState);
    
    void EndUpdateLocationByFlightId(ref string SecurityToken, System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IScannerService/GetSettings", ReplyAction="http://tempuri.org/IScannerService/GetSettingsResponse")]
    System.IAsyncResult BeginGetSettings(ref string SecurityToken, long updateId, System.AsyncCallback callback, object asyncState);
    
    Soltetia.BELVERIX.MessageHandler.BELVERIXSettingData[] EndGetSettings(ref string SecurityToken, System.IAsyncResult result);

    [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://tempuri.org/IScannerService/GetBaggageSubTypes", ReplyAction = "http://tempuri.org/IScannerService/GetBaggageSubTypesResponse")]
    System.IAsyncResult BeginGetBaggageSubTypes(ref string SecurityToken, string airlineCode, System.AsyncCallback callback, object asyncState);

    Soltetia.BELVERIX.MessageHandler.BELVERIXBaggageSubTypeData[] EndGetBaggageSubTypes(ref string SecurityToken, System.IAsyncResult result);

    [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://tempuri.org/IScannerService/GetTodaysFlightsFromULD", ReplyAction = "http://tempuri.org/IScannerService/GetTodaysFlightsFromULDResponse")]
    System.IAsyncResult BeginGetTodaysFlightsFromULD(ref string SecurityToken, System.Nullable<Soltetia.BELVERIX.DataLayer.BELVERIXFlightTypeEnum> FlightType, string ULDNr, System.AsyncCallback callback, object asyncState);

    Soltetia.BELVERIX.MessageHandler.BELVERIXFlightData[] EndGetTodaysFlightsFromULD(ref string SecurityToken, System.IAsyncResult result);

    [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://tempuri.org/IScannerService/DeleteLocation", ReplyAction = "http://tempuri.org/IScannerService/DeleteLocationResponse")]
    System.IAsyncResult BeginDeleteLocation(ref string SecurityToken, Soltetia.BELVERIX.MessageHandler.BELVERIXLocationData location, bool UnloadBags, System.AsyncCallback callback, object asyncState);

    void EndDeleteLocation(ref string SecurityToken, System.IAsyncResult result);
}
