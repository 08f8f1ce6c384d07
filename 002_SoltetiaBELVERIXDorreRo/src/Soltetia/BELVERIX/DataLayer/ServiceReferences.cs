namespace Soltetia.BELVERIX.DataLayer {
	using System.Runtime.Serialization;
	using System;
	
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
	[System.Runtime.Serialization.DataContractAttribute(Name="LocationTypeEnum", Namespace="http://schemas.datacontract.org/2004/07/Soltetia.BELVERIX.DataLayer")]
	public enum LocationTypeEnum : short {
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		ULD = 0,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		Pallet = 1,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		Bulk = 2,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		Trolley = 3,
	}
}
namespace Soltetia.BELVERIX.DataLayer {
	using System.Runtime.Serialization;
	using System;
	
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
	[System.Runtime.Serialization.DataContractAttribute(Name="LocationStateEnum", Namespace="http://schemas.datacontract.org/2004/07/Soltetia.BELVERIX.DataLayer")]
	public enum LocationStateEnum : short {
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		None = 0,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		Open = 1,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		Close = 2,
	}
}
namespace Soltetia.BELVERIX.DataLayer {
	using System.Runtime.Serialization;
	using System;
	
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
	[System.Runtime.Serialization.DataContractAttribute(Name="FlightLoadingModeEnum", Namespace="http://schemas.datacontract.org/2004/07/Soltetia.BELVERIX.DataLayer")]
	public enum FlightLoadingModeEnum : short {
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		Secure = 0,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		CheckFlight = 1,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		LoadAll = 2,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		ExtaSecure = 3,
	}
}
namespace Soltetia.BELVERIX.DataLayer {
	using System.Runtime.Serialization;
	using System;
	
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
	[System.Runtime.Serialization.DataContractAttribute(Name="FlightStateEnum", Namespace="http://schemas.datacontract.org/2004/07/Soltetia.BELVERIX.DataLayer")]
	public enum FlightStateEnum : short {
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		None = 0,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		Open = 1,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		Closed = 2,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		ReadyToOpen = 3,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		ReadyToClose = 4,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		Departed = 5,
	}
}
namespace Soltetia.BELVERIX.DataLayer {
	using System.Runtime.Serialization;
	using System;
	
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
	[System.Runtime.Serialization.DataContractAttribute(Name="BaggageTypeEnum", Namespace="http://schemas.datacontract.org/2004/07/Soltetia.BELVERIX.DataLayer")]
	public enum BaggageTypeEnum : short {
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		None = 0,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		Mixed = 1,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		Transfer = 2,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		ShortCon = 3,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		Terminating = 4,
	}
}
namespace Soltetia.BELVERIX.DataLayer {
	using System.Runtime.Serialization;
	using System;
	
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
	[System.Runtime.Serialization.DataContractAttribute(Name="BaggageSourceEnum", Namespace="http://schemas.datacontract.org/2004/07/Soltetia.BELVERIX.DataLayer")]
	public enum BaggageSourceEnum : short {
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		Local = 0,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		Transfer = 1,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		Terminating = 2,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		Remote = 3,
	}
}
namespace Soltetia.BELVERIX.DataLayer {
	using System.Runtime.Serialization;
	using System;
	
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
	[System.Runtime.Serialization.DataContractAttribute(Name="BagStateEnum", Namespace="http://schemas.datacontract.org/2004/07/Soltetia.BELVERIX.DataLayer")]
	public enum BagStateEnum : short {
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		None = 0,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		LoadNotAllowed = 1,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		LoadAllowed = 2,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		Loaded = 3,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		RequestUnload = 4,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		Unloaded = 5,
	}
}
namespace Soltetia.BELVERIX.DataLayer {
	using System.Runtime.Serialization;
	using System;
	
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
	[System.Runtime.Serialization.DataContractAttribute(Name="BELVERIXFlightTypeEnum", Namespace="http://schemas.datacontract.org/2004/07/Soltetia.BELVERIX.DataLayer")]
	public enum BELVERIXFlightTypeEnum : int {
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		Arrival = 0,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		Departure = 1,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		Onward = 2,
	}
}
namespace Soltetia.BELVERIX.DorreRo.Helpers {
	public interface IErrorHandler {
		/// <summary>
		/// Handle the exception that was thrown
		/// </summary>
		void HandleError(System.Exception ex);
	}
}
namespace Soltetia.BELVERIX.DorreRo.Models {
	public enum FlightStateEnumxx : short {
		None = 0,
		Open = 1,
		Closed = 2,
		ReadyToOpen = 3,
		ReadyToClose = 4,
		Departed = 5
	}
	public enum SortOrder : int {
		Ascending,
		Descending
	}
}
namespace Soltetia.BELVERIX.DorreRo.Services {
	public enum FlightModeEnum : int {
		None,
		Load,
		Unload
	}
	public interface IBarcodeDatasource {
		string Info { get; }
	}
	public enum IBarcodeDatasourceMessages : int {
		ScannerStarted,
		ScannerStopped,
		ScanData
	}
	public interface IBarcodeScannerInterface {
		void StartScanner();
		void StopScanner();
		System.Threading.Tasks.Task<string> Scan();
	}
	public interface IDeviceInfo {
		string GetDeviceName();
		string GetDeviceId(string appName);
		string GetDeviceOEMInfo();
		string ExternalStorageDirectory { get; }
		string ExternalDocumentsDirectory { get; }
	}
	public interface IPlatform {
		void StartBarcodeReader();
		void StopBarcodeReader();
		event System.EventHandler<BarcodeReadEventArgs> BarcodeRead;
		string PersistentStoragePath { get; }
		bool IsStarted { get; }
	}
}
namespace Soltetia.BELVERIX.DorreRo {
	public interface ISysLog {
		void Write(SysLogSeverity severity, string message);
	}
	public enum SysLogSeverity : int {
		Error,
		Warning,
		Info,
		Debug,
		Verbose
	}
}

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

	[System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IScannerService/GetBaggageSubTypes", ReplyAction="http://tempuri.org/IScannerService/GetBaggageSubTypesResponse")]
	System.IAsyncResult BeginGetBaggageSubTypes(ref string SecurityToken, string airlineCode, System.AsyncCallback callback, object asyncState);
	
	Soltetia.BELVERIX.MessageHandler.BELVERIXBaggageSubTypeData[] EndGetBaggageSubTypes(ref string SecurityToken, System.IAsyncResult result);

	[System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IScannerService/GetTodaysFlightsFromULD", ReplyAction="http://tempuri.org/IScannerService/GetTodaysFlightsFromULDResponse")]
	System.IAsyncResult BeginGetTodaysFlightsFromULD(ref string SecurityToken, System.Nullable<Soltetia.BELVERIX.DataLayer.BELVERIXFlightTypeEnum> FlightType, string ULDNr, System.AsyncCallback callback, object asyncState);
	
	Soltetia.BELVERIX.MessageHandler.BELVERIXFlightData[] EndGetTodaysFlightsFromULD(ref string SecurityToken, System.IAsyncResult result);
	
	[System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IScannerService/DeleteLocation", ReplyAction="http://tempuri.org/IScannerService/DeleteLocationResponse")]
	System.IAsyncResult BeginDeleteLocation(ref string SecurityToken, Soltetia.BELVERIX.MessageHandler.BELVERIXLocationData location, bool UnloadBags, System.AsyncCallback callback, object asyncState);
	
	void EndDeleteLocation(ref string SecurityToken, System.IAsyncResult result);
}
