using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.SignalR.Client;
using Soltetia.BELVERIX.MessageHandler;

namespace Soltetia.BELVERIX.DorreRo.Services
{
    public struct ProcessTagResult
    {
        public readonly ProcessTagResultEnum Result;
        public readonly BELVERIXBagData Bag;

        public ProcessTagResult(ProcessTagResultEnum result, BELVERIXBagData bag){
            this.Result = result;
            this.Bag = bag;
        }

        public ProcessTagResult(ProcessTagResultEnum result)
        {
            this.Result = result;
            this.Bag = null;
        }
    }

    public enum FlightModeEnum
    {
        Any,
        Load,
        Unload
    }

    public enum ITBRSScannerServiceMessages
    {
        MustLogin
    }

    public interface ITBRSScannerService : System.ComponentModel.INotifyPropertyChanged
    {
        bool IsLoggedIn { get; }
        bool IsRunning { get; }
        bool IsKeepAliveOn { get; set; }
        bool IsScannerRunning { get; }
        bool IsEditLocationsAllowed { get; }
        bool CanSave { get; }
        bool FailedStart { get; set; }
        HubConnection hubMessages { get; set; }
        int LastKeepAliveResult { get; set; }
        ConnectionStateEnum ConnectionState { get; }
        TimeSpan KeepAliveLatency { get; set; }
        string HostAndPort { get; set; }
        bool LegacyServer { get; set; }
        bool SecureConnection { get; set; }

        string CurrentUserName { get; }

        int TagCountLocal { get; }
        int TagCountOther { get; }
        int NonetMsgQueueCount { get; }

        Task Login(string username, string password);
        Task Logout();
        Task Start();
        Task<bool> AreYouThere();
        Task<bool?> CheckServerConnection();
        Task Stop();
        Task<TimeSpan> RefreshAutoCompleteData();
        Task<ServiceStatusData> GetServiceStatus();

        FlightModeEnum FlightMode { get; set; }

        /// <summary>
        /// TRUE if there are more than 1 toplocation to select from
        /// </summary>
        bool IsMultipleLoadLocations { get; }

        BELVERIXLocationData GetCurrentLoadLocation(ProcessTagResultEnum TagResult);
        /// <summary>
        /// List (Enumerable) of load locations, aka TopLocations
        /// </summary>
        IEnumerable<BELVERIXLocationData> Locations { get; }
        BELVERIXWeightUnitEnum DefaultWeightUnit{get;set;}

        /// <summary>
        /// Other litems logic
        /// </summary>
        BELVERIXLocationData CurrentOtherLocation { get; set; }
        IEnumerable<BELVERIXOtherData> OtherItems { get; }

        KeyValuePair<int, string> GetOtherSelectedItem();
        void UpdateOtherSelectedItem();
        void SetOtherSelectedItem(string[] items);
        void ChangeOtherSelectedItems(string text, int COLUMN, KeyValuePair<int, string> otherSelected);
        void UpdateOtherItemsCount(string text, KeyValuePair<int, string> otherSelected);

        Task<ProcessTagResult> ProcessTag(string Scan, bool confirm);

        BELVERIXLocationData CurrentLoadLocation { get; set; }

        BELVERIXLocationData DefaultLoadLocation
        {
            get;
            set;
        }

        PrimaryView DefaultStartView
        {
            get; set;
        }

        string DefaultFlightNumber
        {
            get; set;
        }

        BELVERIXLocationData DefaultUnloadLocation
        {
            get;
            set;
        }

        Task<bool> SaveBag(BELVERIXBagData bagIn);
        Task<bool> DeleteBag(BELVERIXBagData bagIn);
        Task<bool> SaveOther(BELVERIXOtherData otherDataIn);
        Task<bool> DeleteOther(BELVERIXOtherData otherDataIn);
        Task<bool> ClearOthers();
        bool SetDefaultValuesChanges(bool value);
        void HandleNonetQueueing();
    }
}
