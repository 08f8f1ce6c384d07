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
