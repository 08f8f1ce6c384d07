namespace Scanning.ScannerService {
    using System.Diagnostics;
    using System.ComponentModel;
    using System;
    using System.Xml.Serialization;
    using System.ServiceModel;
    using Soltetia.BELVERIX.MessageHandler;
    using System.Collections.Generic;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ScannerServiceClient : System.ServiceModel.ClientBase<Scanning.IScannerService>, Scanning.IScannerService {
        private System.ServiceModel.ClientBase<Scanning.IScannerService>.BeginOperationDelegate onBeginLoginDelegate;
        
        private System.ServiceModel.ClientBase<Scanning.IScannerService>.EndOperationDelegate onEndLoginDelegate;
        
        private System.Threading.SendOrPostCallback onLoginCompletedDelegate;
        
        private System.ServiceModel.ClientBase<Scanning.IScannerService>.BeginOperationDelegate onBeginLogoutDelegate;
        
        private System.ServiceModel.ClientBase<Scanning.IScannerService>.EndOperationDelegate onEndLogoutDelegate;
        
        private System.Threading.SendOrPostCallback onLogoutCompletedDelegate;
        
        private System.ServiceModel.ClientBase<Scanning.IScannerService>.BeginOperationDelegate onBeginGetTodaysFlightsDelegate;
        
        private System.ServiceModel.ClientBase<Scanning.IScannerService>.EndOperationDelegate onEndGetTodaysFlightsDelegate;
        
        private System.Threading.SendOrPostCallback onGetTodaysFlightsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<Scanning.IScannerService>.BeginOperationDelegate onBeginGetBagsDelegate;
        
        private System.ServiceModel.ClientBase<Scanning.IScannerService>.EndOperationDelegate onEndGetBagsDelegate;
        
        private System.Threading.SendOrPostCallback onGetBagsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<Scanning.IScannerService>.BeginOperationDelegate onBeginUpdateBagDelegate;
        
        private System.ServiceModel.ClientBase<Scanning.IScannerService>.EndOperationDelegate onEndUpdateBagDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateBagCompletedDelegate;
        
        private System.ServiceModel.ClientBase<Scanning.IScannerService>.BeginOperationDelegate onBeginGetAllowedUsersDelegate;
        
        private System.ServiceModel.ClientBase<Scanning.IScannerService>.EndOperationDelegate onEndGetAllowedUsersDelegate;
        
        private System.Threading.SendOrPostCallback onGetAllowedUsersCompletedDelegate;
        
        private System.ServiceModel.ClientBase<Scanning.IScannerService>.BeginOperationDelegate onBeginGetLocationsDelegate;
        
        private System.ServiceModel.ClientBase<Scanning.IScannerService>.EndOperationDelegate onEndGetLocationsDelegate;
        
        private System.Threading.SendOrPostCallback onGetLocationsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<Scanning.IScannerService>.BeginOperationDelegate onBeginUpdateLocationDelegate;
        
        private System.ServiceModel.ClientBase<Scanning.IScannerService>.EndOperationDelegate onEndUpdateLocationDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateLocationCompletedDelegate;
        
        private System.ServiceModel.ClientBase<Scanning.IScannerService>.BeginOperationDelegate onBeginGetSecuritySettingsDelegate;
        
        private System.ServiceModel.ClientBase<Scanning.IScannerService>.EndOperationDelegate onEndGetSecuritySettingsDelegate;
        
        private System.Threading.SendOrPostCallback onGetSecuritySettingsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<Scanning.IScannerService>.BeginOperationDelegate onBeginGetFlightReportDelegate;
        
        private System.ServiceModel.ClientBase<Scanning.IScannerService>.EndOperationDelegate onEndGetFlightReportDelegate;
        
        private System.Threading.SendOrPostCallback onGetFlightReportCompletedDelegate;
        
        private System.ServiceModel.ClientBase<Scanning.IScannerService>.BeginOperationDelegate onBeginGetTodaysFlightsByTypeDelegate;
        
        private System.ServiceModel.ClientBase<Scanning.IScannerService>.EndOperationDelegate onEndGetTodaysFlightsByTypeDelegate;
        
        private System.Threading.SendOrPostCallback onGetTodaysFlightsByTypeCompletedDelegate;
        
        private System.ServiceModel.ClientBase<Scanning.IScannerService>.BeginOperationDelegate onBeginGetBagsByFlightIdDelegate;
        
        private System.ServiceModel.ClientBase<Scanning.IScannerService>.EndOperationDelegate onEndGetBagsByFlightIdDelegate;
        
        private System.Threading.SendOrPostCallback onGetBagsByFlightIdCompletedDelegate;
        
        private System.ServiceModel.ClientBase<Scanning.IScannerService>.BeginOperationDelegate onBeginUpdateBagByFlightIdDelegate;
        
        private System.ServiceModel.ClientBase<Scanning.IScannerService>.EndOperationDelegate onEndUpdateBagByFlightIdDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateBagByFlightIdCompletedDelegate;
        
        private System.ServiceModel.ClientBase<Scanning.IScannerService>.BeginOperationDelegate onBeginGetLocationsByFlightIdDelegate;
        
        private System.ServiceModel.ClientBase<Scanning.IScannerService>.EndOperationDelegate onEndGetLocationsByFlightIdDelegate;
        
        private System.Threading.SendOrPostCallback onGetLocationsByFlightIdCompletedDelegate;
        
        private System.ServiceModel.ClientBase<Scanning.IScannerService>.BeginOperationDelegate onBeginUpdateLocationByFlightIdDelegate;
        
        private System.ServiceModel.ClientBase<Scanning.IScannerService>.EndOperationDelegate onEndUpdateLocationByFlightIdDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateLocationByFlightIdCompletedDelegate;
        
        private System.ServiceModel.ClientBase<Scanning.IScannerService>.BeginOperationDelegate onBeginGetSettingsDelegate;
        
        private System.ServiceModel.ClientBase<Scanning.IScannerService>.EndOperationDelegate onEndGetSettingsDelegate;
        
        private System.Threading.SendOrPostCallback onGetSettingsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<Scanning.IScannerService>.BeginOperationDelegate onBeginGetBaggageSubTypesDelegate;
        
        private System.ServiceModel.ClientBase<Scanning.IScannerService>.EndOperationDelegate onEndGetBaggageSubTypesDelegate;
        
        private System.Threading.SendOrPostCallback onGetBaggageSubTypesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<Scanning.IScannerService>.BeginOperationDelegate onBeginGetTodaysFlightsFromULDDelegate;
        
        private System.ServiceModel.ClientBase<Scanning.IScannerService>.EndOperationDelegate onEndGetTodaysFlightsFromULDDelegate;
        
        private System.Threading.SendOrPostCallback onGetTodaysFlightsFromULDCompletedDelegate;
        
        private System.ServiceModel.ClientBase<Scanning.IScannerService>.BeginOperationDelegate onBeginDeleteLocationDelegate;
        
        private System.ServiceModel.ClientBase<Scanning.IScannerService>.EndOperationDelegate onEndDeleteLocationDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteLocationCompletedDelegate;
        
        private System.ServiceModel.ClientBase<Scanning.IScannerService>.BeginOperationDelegate onBeginOpenDelegate;
        
        private System.ServiceModel.ClientBase<Scanning.IScannerService>.EndOperationDelegate onEndOpenDelegate;
        
        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;
        
        private System.ServiceModel.ClientBase<Scanning.IScannerService>.BeginOperationDelegate onBeginCloseDelegate;
        
        private System.ServiceModel.ClientBase<Scanning.IScannerService>.EndOperationDelegate onEndCloseDelegate;
        
        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;

        public ScannerServiceClient() {
        }
        
        public ScannerServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        public System.Net.CookieContainer CookieContainer {
            get {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    return httpCookieContainerManager.CookieContainer;
                }
                else {
                    return null;
                }
            }
            set {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    httpCookieContainerManager.CookieContainer = value;
                }
                else {
                    throw new System.InvalidOperationException("Unable to set the CookieContainer. Please make sure the binding contains an " +
                            "HttpCookieContainerBindingElement.");
                }
            }
        }
        
        public event System.EventHandler<LoginCompletedEventArgs> LoginCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> LogoutCompleted;

        public event System.EventHandler<GetTodaysFlightsCompletedEventArgs> GetTodaysFlightsCompleted;
        
        public event System.EventHandler<GetBagsCompletedEventArgs> GetBagsCompleted;
        
        public event System.EventHandler<UpdateBagCompletedEventArgs> UpdateBagCompleted;
        
        public event System.EventHandler<GetAllowedUsersCompletedEventArgs> GetAllowedUsersCompleted;
        
        public event System.EventHandler<GetLocationsCompletedEventArgs> GetLocationsCompleted;
        
        public event System.EventHandler<UpdateLocationCompletedEventArgs> UpdateLocationCompleted;
        
        public event System.EventHandler<GetSecuritySettingsCompletedEventArgs> GetSecuritySettingsCompleted;
        
        public event System.EventHandler<GetFlightReportCompletedEventArgs> GetFlightReportCompleted;
        
        public event System.EventHandler<GetTodaysFlightsByTypeCompletedEventArgs> GetTodaysFlightsByTypeCompleted;
        
        public event System.EventHandler<GetBagsByFlightIdCompletedEventArgs> GetBagsByFlightIdCompleted;
        
        public event System.EventHandler<UpdateBagByFlightIdCompletedEventArgs> UpdateBagByFlightIdCompleted;
        
        public event System.EventHandler<GetLocationsByFlightIdCompletedEventArgs> GetLocationsByFlightIdCompleted;
        
        public event System.EventHandler<UpdateLocationByFlightIdCompletedEventArgs> UpdateLocationByFlightIdCompleted;
        
        public event System.EventHandler<GetSettingsCompletedEventArgs> GetSettingsCompleted;
        
        public event System.EventHandler<GetBaggageSubTypesCompletedEventArgs> GetBaggageSubTypesCompleted;
        
        public event System.EventHandler<GetTodaysFlightsFromULDCompletedEventArgs> GetTodaysFlightsFromULDCompleted;
        
        public event System.EventHandler<DeleteLocationCompletedEventArgs> DeleteLocationCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Scanning.IScannerService.BeginLogin(string DeviceName, string Version, string userName, string Password, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLogin(DeviceName, Version, userName, Password, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string Scanning.IScannerService.EndLogin(System.IAsyncResult result) {
            return base.Channel.EndLogin(result);
        }
        
        private System.IAsyncResult OnBeginLogin(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string DeviceName = ((string)(inValues[0]));
            string Version = ((string)(inValues[1]));
            string userName = ((string)(inValues[2]));
            string Password = ((string)(inValues[3]));
            return ((Scanning.IScannerService)(this)).BeginLogin(DeviceName, Version, userName, Password, callback, asyncState);
        }
        
        private object[] OnEndLogin(System.IAsyncResult result) {
            string retVal = ((Scanning.IScannerService)(this)).EndLogin(result);
            return new object[] {
                    retVal};
        }
        
        private void OnLoginCompleted(object state) {
            if ((this.LoginCompleted != null)) {
                System.ServiceModel.ClientBase<Scanning.IScannerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Scanning.IScannerService>.InvokeAsyncCompletedEventArgs)(state));
                this.LoginCompleted(this, new LoginCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void LoginAsync(string DeviceName, string Version, string userName, string Password) {
            this.LoginAsync(DeviceName, Version, userName, Password, null);
        }
        
        public void LoginAsync(string DeviceName, string Version, string userName, string Password, object userState) {
            if ((this.onBeginLoginDelegate == null)) {
                this.onBeginLoginDelegate = new System.ServiceModel.ClientBase<Scanning.IScannerService>.BeginOperationDelegate(this.OnBeginLogin);
            }
            if ((this.onEndLoginDelegate == null)) {
                this.onEndLoginDelegate = new System.ServiceModel.ClientBase<Scanning.IScannerService>.EndOperationDelegate(this.OnEndLogin);
            }
            if ((this.onLoginCompletedDelegate == null)) {
                this.onLoginCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLoginCompleted);
            }
            base.InvokeAsync(this.onBeginLoginDelegate, new object[] {
                        DeviceName,
                        Version,
                        userName,
                        Password}, this.onEndLoginDelegate, this.onLoginCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Scanning.IScannerService.BeginLogout(string SecurityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLogout(SecurityToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void Scanning.IScannerService.EndLogout(System.IAsyncResult result) {
            base.Channel.EndLogout(result);
        }
        
        private System.IAsyncResult OnBeginLogout(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string SecurityToken = ((string)(inValues[0]));
            return ((Scanning.IScannerService)(this)).BeginLogout(SecurityToken, callback, asyncState);
        }
        
        private object[] OnEndLogout(System.IAsyncResult result) {
            ((Scanning.IScannerService)(this)).EndLogout(result);
            return null;
        }
        
        private void OnLogoutCompleted(object state) {
            if ((this.LogoutCompleted != null)) {
                System.ServiceModel.ClientBase<Scanning.IScannerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Scanning.IScannerService>.InvokeAsyncCompletedEventArgs)(state));
                this.LogoutCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void LogoutAsync(string SecurityToken) {
            this.LogoutAsync(SecurityToken, null);
        }
        
        public void LogoutAsync(string SecurityToken, object userState) {
            if ((this.onBeginLogoutDelegate == null)) {
                this.onBeginLogoutDelegate = new System.ServiceModel.ClientBase<Scanning.IScannerService>.BeginOperationDelegate(this.OnBeginLogout);
            }
            if ((this.onEndLogoutDelegate == null)) {
                this.onEndLogoutDelegate = new System.ServiceModel.ClientBase<Scanning.IScannerService>.EndOperationDelegate(this.OnEndLogout);
            }
            if ((this.onLogoutCompletedDelegate == null)) {
                this.onLogoutCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLogoutCompleted);
            }
            base.InvokeAsync(this.onBeginLogoutDelegate, new object[] {
                        SecurityToken}, this.onEndLogoutDelegate, this.onLogoutCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Scanning.IScannerService.BeginGetTodaysFlights(ref string SecurityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetTodaysFlights(ref SecurityToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BELVERIXFlightData[] Scanning.IScannerService.EndGetTodaysFlights(ref string SecurityToken, System.IAsyncResult result) {
            return base.Channel.EndGetTodaysFlights(ref SecurityToken, result);
        }
        
        private System.IAsyncResult OnBeginGetTodaysFlights(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string SecurityToken = ((string)(inValues[0]));
            return ((Scanning.IScannerService)(this)).BeginGetTodaysFlights(ref SecurityToken, callback, asyncState);
        }
        
        private object[] OnEndGetTodaysFlights(System.IAsyncResult result) {
            string SecurityToken = this.GetDefaultValueForInitialization<string>();
            Soltetia.BELVERIX.MessageHandler.BELVERIXFlightData[] retVal = ((Scanning.IScannerService)(this)).EndGetTodaysFlights(ref SecurityToken, result);
            return new object[] {
                    SecurityToken,
                    retVal};
        }
        
        private void OnGetTodaysFlightsCompleted(object state) {
            if ((this.GetTodaysFlightsCompleted != null)) {
                System.ServiceModel.ClientBase<Scanning.IScannerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Scanning.IScannerService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetTodaysFlightsCompleted(this, new GetTodaysFlightsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetTodaysFlightsAsync(string SecurityToken) {
            this.GetTodaysFlightsAsync(SecurityToken, null);
        }
        
        public void GetTodaysFlightsAsync(string SecurityToken, object userState) {
            if ((this.onBeginGetTodaysFlightsDelegate == null)) {
                this.onBeginGetTodaysFlightsDelegate = new System.ServiceModel.ClientBase<Scanning.IScannerService>.BeginOperationDelegate(this.OnBeginGetTodaysFlights);
            }
            if ((this.onEndGetTodaysFlightsDelegate == null)) {
                this.onEndGetTodaysFlightsDelegate = new System.ServiceModel.ClientBase<Scanning.IScannerService>.EndOperationDelegate(this.OnEndGetTodaysFlights);
            }
            if ((this.onGetTodaysFlightsCompletedDelegate == null)) {
                this.onGetTodaysFlightsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTodaysFlightsCompleted);
            }
            base.InvokeAsync(this.onBeginGetTodaysFlightsDelegate, new object[] {
                        SecurityToken}, this.onEndGetTodaysFlightsDelegate, this.onGetTodaysFlightsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Scanning.IScannerService.BeginGetBags(ref string SecurityToken, string flight, System.DateTime DeptDate, long UpdateId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetBags(ref SecurityToken, flight, DeptDate, UpdateId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BELVERIXBagData[] Scanning.IScannerService.EndGetBags(ref string SecurityToken, System.IAsyncResult result) {
            return base.Channel.EndGetBags(ref SecurityToken, result);
        }
        
        private System.IAsyncResult OnBeginGetBags(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string SecurityToken = ((string)(inValues[0]));
            string flight = ((string)(inValues[1]));
            System.DateTime DeptDate = ((System.DateTime)(inValues[2]));
            long UpdateId = ((long)(inValues[3]));
            return ((Scanning.IScannerService)(this)).BeginGetBags(ref SecurityToken, flight, DeptDate, UpdateId, callback, asyncState);
        }
        
        private object[] OnEndGetBags(System.IAsyncResult result) {
            string SecurityToken = this.GetDefaultValueForInitialization<string>();
            Soltetia.BELVERIX.MessageHandler.BELVERIXBagData[] retVal = ((Scanning.IScannerService)(this)).EndGetBags(ref SecurityToken, result);
            return new object[] {
                    SecurityToken,
                    retVal};
        }
        
        private void OnGetBagsCompleted(object state) {
            if ((this.GetBagsCompleted != null)) {
                System.ServiceModel.ClientBase<Scanning.IScannerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Scanning.IScannerService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetBagsCompleted(this, new GetBagsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetBagsAsync(string SecurityToken, string flight, System.DateTime DeptDate, long UpdateId) {
            this.GetBagsAsync(SecurityToken, flight, DeptDate, UpdateId, null);
        }
        
        public void GetBagsAsync(string SecurityToken, string flight, System.DateTime DeptDate, long UpdateId, object userState) {
            if ((this.onBeginGetBagsDelegate == null)) {
                this.onBeginGetBagsDelegate = new System.ServiceModel.ClientBase<Scanning.IScannerService>.BeginOperationDelegate(this.OnBeginGetBags);
            }
            if ((this.onEndGetBagsDelegate == null)) {
                this.onEndGetBagsDelegate = new System.ServiceModel.ClientBase<Scanning.IScannerService>.EndOperationDelegate(this.OnEndGetBags);
            }
            if ((this.onGetBagsCompletedDelegate == null)) {
                this.onGetBagsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetBagsCompleted);
            }
            base.InvokeAsync(this.onBeginGetBagsDelegate, new object[] {
                        SecurityToken,
                        flight,
                        DeptDate,
                        UpdateId}, this.onEndGetBagsDelegate, this.onGetBagsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Scanning.IScannerService.BeginUpdateBag(ref string SecurityToken, Soltetia.BELVERIX.MessageHandler.BELVERIXBagData bag, string flight, System.DateTime DeptDate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateBag(ref SecurityToken, bag, flight, DeptDate, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BELVERIXBagData Scanning.IScannerService.EndUpdateBag(ref string SecurityToken, System.IAsyncResult result) {
            return base.Channel.EndUpdateBag(ref SecurityToken, result);
        }
        
        private System.IAsyncResult OnBeginUpdateBag(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string SecurityToken = ((string)(inValues[0]));
            Soltetia.BELVERIX.MessageHandler.BELVERIXBagData bag = ((Soltetia.BELVERIX.MessageHandler.BELVERIXBagData)(inValues[1]));
            string flight = ((string)(inValues[2]));
            System.DateTime DeptDate = ((System.DateTime)(inValues[3]));
            return ((Scanning.IScannerService)(this)).BeginUpdateBag(ref SecurityToken, bag, flight, DeptDate, callback, asyncState);
        }
        
        private object[] OnEndUpdateBag(System.IAsyncResult result) {
            string SecurityToken = this.GetDefaultValueForInitialization<string>();
            Soltetia.BELVERIX.MessageHandler.BELVERIXBagData retVal = ((Scanning.IScannerService)(this)).EndUpdateBag(ref SecurityToken, result);
            return new object[] {
                    SecurityToken,
                    retVal};
        }
        
        private void OnUpdateBagCompleted(object state) {
            if ((this.UpdateBagCompleted != null)) {
                System.ServiceModel.ClientBase<Scanning.IScannerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Scanning.IScannerService>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateBagCompleted(this, new UpdateBagCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UpdateBagAsync(string SecurityToken, Soltetia.BELVERIX.MessageHandler.BELVERIXBagData bag, string flight, System.DateTime DeptDate) {
            this.UpdateBagAsync(SecurityToken, bag, flight, DeptDate, null);
        }
        
        public void UpdateBagAsync(string SecurityToken, Soltetia.BELVERIX.MessageHandler.BELVERIXBagData bag, string flight, System.DateTime DeptDate, object userState) {
            if ((this.onBeginUpdateBagDelegate == null)) {
                this.onBeginUpdateBagDelegate = new System.ServiceModel.ClientBase<Scanning.IScannerService>.BeginOperationDelegate(this.OnBeginUpdateBag);
            }
            if ((this.onEndUpdateBagDelegate == null)) {
                this.onEndUpdateBagDelegate = new System.ServiceModel.ClientBase<Scanning.IScannerService>.EndOperationDelegate(this.OnEndUpdateBag);
            }
            if ((this.onUpdateBagCompletedDelegate == null)) {
                this.onUpdateBagCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateBagCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateBagDelegate, new object[] {
                        SecurityToken,
                        bag,
                        flight,
                        DeptDate}, this.onEndUpdateBagDelegate, this.onUpdateBagCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Scanning.IScannerService.BeginGetAllowedUsers(string DeviceName, string Version, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAllowedUsers(DeviceName, Version, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string[] Scanning.IScannerService.EndGetAllowedUsers(System.IAsyncResult result) {
            return base.Channel.EndGetAllowedUsers(result);
        }
        
        private System.IAsyncResult OnBeginGetAllowedUsers(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string DeviceName = ((string)(inValues[0]));
            string Version = ((string)(inValues[1]));
            return ((Scanning.IScannerService)(this)).BeginGetAllowedUsers(DeviceName, Version, callback, asyncState);
        }
        
        private object[] OnEndGetAllowedUsers(System.IAsyncResult result) {
            string[] retVal = ((Scanning.IScannerService)(this)).EndGetAllowedUsers(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetAllowedUsersCompleted(object state) {
            if ((this.GetAllowedUsersCompleted != null)) {
                System.ServiceModel.ClientBase<Scanning.IScannerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Scanning.IScannerService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetAllowedUsersCompleted(this, new GetAllowedUsersCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetAllowedUsersAsync(string DeviceName, string Version) {
            this.GetAllowedUsersAsync(DeviceName, Version, null);
        }
        
        public void GetAllowedUsersAsync(string DeviceName, string Version, object userState) {
            if ((this.onBeginGetAllowedUsersDelegate == null)) {
                this.onBeginGetAllowedUsersDelegate = new System.ServiceModel.ClientBase<Scanning.IScannerService>.BeginOperationDelegate(this.OnBeginGetAllowedUsers);
            }
            if ((this.onEndGetAllowedUsersDelegate == null)) {
                this.onEndGetAllowedUsersDelegate = new System.ServiceModel.ClientBase<Scanning.IScannerService>.EndOperationDelegate(this.OnEndGetAllowedUsers);
            }
            if ((this.onGetAllowedUsersCompletedDelegate == null)) {
                this.onGetAllowedUsersCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAllowedUsersCompleted);
            }
            base.InvokeAsync(this.onBeginGetAllowedUsersDelegate, new object[] {
                        DeviceName,
                        Version}, this.onEndGetAllowedUsersDelegate, this.onGetAllowedUsersCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Scanning.IScannerService.BeginGetLocations(ref string SecurityToken, string flight, System.DateTime DeptDate, long UpdateId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetLocations(ref SecurityToken, flight, DeptDate, UpdateId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BELVERIXLocationData[] Scanning.IScannerService.EndGetLocations(ref string SecurityToken, System.IAsyncResult result) {
            return base.Channel.EndGetLocations(ref SecurityToken, result);
        }
        
        private System.IAsyncResult OnBeginGetLocations(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string SecurityToken = ((string)(inValues[0]));
            string flight = ((string)(inValues[1]));
            System.DateTime DeptDate = ((System.DateTime)(inValues[2]));
            long UpdateId = ((long)(inValues[3]));
            return ((Scanning.IScannerService)(this)).BeginGetLocations(ref SecurityToken, flight, DeptDate, UpdateId, callback, asyncState);
        }
        
        private object[] OnEndGetLocations(System.IAsyncResult result) {
            string SecurityToken = this.GetDefaultValueForInitialization<string>();
            Soltetia.BELVERIX.MessageHandler.BELVERIXLocationData[] retVal = ((Scanning.IScannerService)(this)).EndGetLocations(ref SecurityToken, result);
            return new object[] {
                    SecurityToken,
                    retVal};
        }
        
        private void OnGetLocationsCompleted(object state) {
            if ((this.GetLocationsCompleted != null)) {
                System.ServiceModel.ClientBase<Scanning.IScannerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Scanning.IScannerService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetLocationsCompleted(this, new GetLocationsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetLocationsAsync(string SecurityToken, string flight, System.DateTime DeptDate, long UpdateId) {
            this.GetLocationsAsync(SecurityToken, flight, DeptDate, UpdateId, null);
        }
        
        public void GetLocationsAsync(string SecurityToken, string flight, System.DateTime DeptDate, long UpdateId, object userState) {
            if ((this.onBeginGetLocationsDelegate == null)) {
                this.onBeginGetLocationsDelegate = new System.ServiceModel.ClientBase<Scanning.IScannerService>.BeginOperationDelegate(this.OnBeginGetLocations);
            }
            if ((this.onEndGetLocationsDelegate == null)) {
                this.onEndGetLocationsDelegate = new System.ServiceModel.ClientBase<Scanning.IScannerService>.EndOperationDelegate(this.OnEndGetLocations);
            }
            if ((this.onGetLocationsCompletedDelegate == null)) {
                this.onGetLocationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetLocationsCompleted);
            }
            base.InvokeAsync(this.onBeginGetLocationsDelegate, new object[] {
                        SecurityToken,
                        flight,
                        DeptDate,
                        UpdateId}, this.onEndGetLocationsDelegate, this.onGetLocationsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Scanning.IScannerService.BeginUpdateLocation(ref string SecurityToken, Soltetia.BELVERIX.MessageHandler.BELVERIXLocationData location, string flight, System.DateTime DeptDate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateLocation(ref SecurityToken, location, flight, DeptDate, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void Scanning.IScannerService.EndUpdateLocation(ref string SecurityToken, System.IAsyncResult result) {
            base.Channel.EndUpdateLocation(ref SecurityToken, result);
        }
        
        private System.IAsyncResult OnBeginUpdateLocation(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string SecurityToken = ((string)(inValues[0]));
            Soltetia.BELVERIX.MessageHandler.BELVERIXLocationData location = ((Soltetia.BELVERIX.MessageHandler.BELVERIXLocationData)(inValues[1]));
            string flight = ((string)(inValues[2]));
            System.DateTime DeptDate = ((System.DateTime)(inValues[3]));
            return ((Scanning.IScannerService)(this)).BeginUpdateLocation(ref SecurityToken, location, flight, DeptDate, callback, asyncState);
        }
        
        private object[] OnEndUpdateLocation(System.IAsyncResult result) {
            string SecurityToken = this.GetDefaultValueForInitialization<string>();
            ((Scanning.IScannerService)(this)).EndUpdateLocation(ref SecurityToken, result);
            return new object[] {
                    SecurityToken};
        }
        
        private void OnUpdateLocationCompleted(object state) {
            if ((this.UpdateLocationCompleted != null)) {
                System.ServiceModel.ClientBase<Scanning.IScannerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Scanning.IScannerService>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateLocationCompleted(this, new UpdateLocationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UpdateLocationAsync(string SecurityToken, Soltetia.BELVERIX.MessageHandler.BELVERIXLocationData location, string flight, System.DateTime DeptDate) {
            this.UpdateLocationAsync(SecurityToken, location, flight, DeptDate, null);
        }
        
        public void UpdateLocationAsync(string SecurityToken, Soltetia.BELVERIX.MessageHandler.BELVERIXLocationData location, string flight, System.DateTime DeptDate, object userState) {
            if ((this.onBeginUpdateLocationDelegate == null)) {
                this.onBeginUpdateLocationDelegate = new System.ServiceModel.ClientBase<Scanning.IScannerService>.BeginOperationDelegate(this.OnBeginUpdateLocation);
            }
            if ((this.onEndUpdateLocationDelegate == null)) {
                this.onEndUpdateLocationDelegate = new System.ServiceModel.ClientBase<Scanning.IScannerService>.EndOperationDelegate(this.OnEndUpdateLocation);
            }
            if ((this.onUpdateLocationCompletedDelegate == null)) {
                this.onUpdateLocationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateLocationCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateLocationDelegate, new object[] {
                        SecurityToken,
                        location,
                        flight,
                        DeptDate}, this.onEndUpdateLocationDelegate, this.onUpdateLocationCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Scanning.IScannerService.BeginGetSecuritySettings(ref string SecurityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSecuritySettings(ref SecurityToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.KeyValuePair<string, bool>[] Scanning.IScannerService.EndGetSecuritySettings(ref string SecurityToken, System.IAsyncResult result) {
            return base.Channel.EndGetSecuritySettings(ref SecurityToken, result);
        }
        
        private System.IAsyncResult OnBeginGetSecuritySettings(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string SecurityToken = ((string)(inValues[0]));
            return ((Scanning.IScannerService)(this)).BeginGetSecuritySettings(ref SecurityToken, callback, asyncState);
        }
        
        private object[] OnEndGetSecuritySettings(System.IAsyncResult result) {
            string SecurityToken = this.GetDefaultValueForInitialization<string>();
            System.Collections.Generic.KeyValuePair<string, bool>[] retVal = ((Scanning.IScannerService)(this)).EndGetSecuritySettings(ref SecurityToken, result);
            return new object[] {
                    SecurityToken,
                    retVal};
        }
        
        private void OnGetSecuritySettingsCompleted(object state) {
            if ((this.GetSecuritySettingsCompleted != null)) {
                System.ServiceModel.ClientBase<Scanning.IScannerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Scanning.IScannerService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSecuritySettingsCompleted(this, new GetSecuritySettingsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetSecuritySettingsAsync(string SecurityToken) {
            this.GetSecuritySettingsAsync(SecurityToken, null);
        }
        
        public void GetSecuritySettingsAsync(string SecurityToken, object userState) {
            if ((this.onBeginGetSecuritySettingsDelegate == null)) {
                this.onBeginGetSecuritySettingsDelegate = new System.ServiceModel.ClientBase<Scanning.IScannerService>.BeginOperationDelegate(this.OnBeginGetSecuritySettings);
            }
            if ((this.onEndGetSecuritySettingsDelegate == null)) {
                this.onEndGetSecuritySettingsDelegate = new System.ServiceModel.ClientBase<Scanning.IScannerService>.EndOperationDelegate(this.OnEndGetSecuritySettings);
            }
            if ((this.onGetSecuritySettingsCompletedDelegate == null)) {
                this.onGetSecuritySettingsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSecuritySettingsCompleted);
            }
            base.InvokeAsync(this.onBeginGetSecuritySettingsDelegate, new object[] {
                        SecurityToken}, this.onEndGetSecuritySettingsDelegate, this.onGetSecuritySettingsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Scanning.IScannerService.BeginGetFlightReport(ref string SecurityToken, string reportName, string flight, System.DateTime DeptDate, string parameter, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetFlightReport(ref SecurityToken, reportName, flight, DeptDate, parameter, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string Scanning.IScannerService.EndGetFlightReport(ref string SecurityToken, System.IAsyncResult result) {
            return base.Channel.EndGetFlightReport(ref SecurityToken, result);
        }
        
        private System.IAsyncResult OnBeginGetFlightReport(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string SecurityToken = ((string)(inValues[0]));
            string reportName = ((string)(inValues[1]));
            string flight = ((string)(inValues[2]));
            System.DateTime DeptDate = ((System.DateTime)(inValues[3]));
            string parameter = ((string)(inValues[4]));
            return ((Scanning.IScannerService)(this)).BeginGetFlightReport(ref SecurityToken, reportName, flight, DeptDate, parameter, callback, asyncState);
        }
        
        private object[] OnEndGetFlightReport(System.IAsyncResult result) {
            string SecurityToken = this.GetDefaultValueForInitialization<string>();
            string retVal = ((Scanning.IScannerService)(this)).EndGetFlightReport(ref SecurityToken, result);
            return new object[] {
                    SecurityToken,
                    retVal};
        }
        
        private void OnGetFlightReportCompleted(object state) {
            if ((this.GetFlightReportCompleted != null)) {
                System.ServiceModel.ClientBase<Scanning.IScannerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Scanning.IScannerService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetFlightReportCompleted(this, new GetFlightReportCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetFlightReportAsync(string SecurityToken, string reportName, string flight, System.DateTime DeptDate, string parameter) {
            this.GetFlightReportAsync(SecurityToken, reportName, flight, DeptDate, parameter, null);
        }
        
        public void GetFlightReportAsync(string SecurityToken, string reportName, string flight, System.DateTime DeptDate, string parameter, object userState) {
            if ((this.onBeginGetFlightReportDelegate == null)) {
                this.onBeginGetFlightReportDelegate = new System.ServiceModel.ClientBase<Scanning.IScannerService>.BeginOperationDelegate(this.OnBeginGetFlightReport);
            }
            if ((this.onEndGetFlightReportDelegate == null)) {
                this.onEndGetFlightReportDelegate = new System.ServiceModel.ClientBase<Scanning.IScannerService>.EndOperationDelegate(this.OnEndGetFlightReport);
            }
            if ((this.onGetFlightReportCompletedDelegate == null)) {
                this.onGetFlightReportCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetFlightReportCompleted);
            }
            base.InvokeAsync(this.onBeginGetFlightReportDelegate, new object[] {
                        SecurityToken,
                        reportName,
                        flight,
                        DeptDate,
                        parameter}, this.onEndGetFlightReportDelegate, this.onGetFlightReportCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Scanning.IScannerService.BeginGetTodaysFlightsByType(ref string SecurityToken, System.Nullable<Soltetia.BELVERIX.DataLayer.BELVERIXFlightTypeEnum> FlightType, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetTodaysFlightsByType(ref SecurityToken, FlightType, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BELVERIXFlightData[] Scanning.IScannerService.EndGetTodaysFlightsByType(ref string SecurityToken, System.IAsyncResult result) {
            return base.Channel.EndGetTodaysFlightsByType(ref SecurityToken, result);
        }
        
        private System.IAsyncResult OnBeginGetTodaysFlightsByType(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string SecurityToken = ((string)(inValues[0]));
            System.Nullable<Soltetia.BELVERIX.DataLayer.BELVERIXFlightTypeEnum> FlightType = ((System.Nullable<Soltetia.BELVERIX.DataLayer.BELVERIXFlightTypeEnum>)(inValues[1]));
            return ((Scanning.IScannerService)(this)).BeginGetTodaysFlightsByType(ref SecurityToken, FlightType, callback, asyncState);
        }
        
        private object[] OnEndGetTodaysFlightsByType(System.IAsyncResult result) {
            string SecurityToken = this.GetDefaultValueForInitialization<string>();
            Soltetia.BELVERIX.MessageHandler.BELVERIXFlightData[] retVal = ((Scanning.IScannerService)(this)).EndGetTodaysFlightsByType(ref SecurityToken, result);
            return new object[] {
                    SecurityToken,
                    retVal};
        }
        
        private void OnGetTodaysFlightsByTypeCompleted(object state) {
            if ((this.GetTodaysFlightsByTypeCompleted != null)) {
                System.ServiceModel.ClientBase<Scanning.IScannerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Scanning.IScannerService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetTodaysFlightsByTypeCompleted(this, new GetTodaysFlightsByTypeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetTodaysFlightsByTypeAsync(string SecurityToken, System.Nullable<Soltetia.BELVERIX.DataLayer.BELVERIXFlightTypeEnum> FlightType) {
            this.GetTodaysFlightsByTypeAsync(SecurityToken, FlightType, null);
        }
        
        public void GetTodaysFlightsByTypeAsync(string SecurityToken, System.Nullable<Soltetia.BELVERIX.DataLayer.BELVERIXFlightTypeEnum> FlightType, object userState) {
            if ((this.onBeginGetTodaysFlightsByTypeDelegate == null)) {
                this.onBeginGetTodaysFlightsByTypeDelegate = new System.ServiceModel.ClientBase<Scanning.IScannerService>.BeginOperationDelegate(this.OnBeginGetTodaysFlightsByType);
            }
            if ((this.onEndGetTodaysFlightsByTypeDelegate == null)) {
                this.onEndGetTodaysFlightsByTypeDelegate = new System.ServiceModel.ClientBase<Scanning.IScannerService>.EndOperationDelegate(this.OnEndGetTodaysFlightsByType);
            }
            if ((this.onGetTodaysFlightsByTypeCompletedDelegate == null)) {
                this.onGetTodaysFlightsByTypeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTodaysFlightsByTypeCompleted);
            }
            base.InvokeAsync(this.onBeginGetTodaysFlightsByTypeDelegate, new object[] {
                        SecurityToken,
                        FlightType}, this.onEndGetTodaysFlightsByTypeDelegate, this.onGetTodaysFlightsByTypeCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Scanning.IScannerService.BeginGetBagsByFlightId(ref string SecurityToken, int flightId, long updateId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetBagsByFlightId(ref SecurityToken, flightId, updateId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BELVERIXBagData[] Scanning.IScannerService.EndGetBagsByFlightId(ref string SecurityToken, System.IAsyncResult result) {
            return base.Channel.EndGetBagsByFlightId(ref SecurityToken, result);
        }
        
        private System.IAsyncResult OnBeginGetBagsByFlightId(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string SecurityToken = ((string)(inValues[0]));
            int flightId = ((int)(inValues[1]));
            long updateId = ((long)(inValues[2]));
            return ((Scanning.IScannerService)(this)).BeginGetBagsByFlightId(ref SecurityToken, flightId, updateId, callback, asyncState);
        }
        
        private object[] OnEndGetBagsByFlightId(System.IAsyncResult result) {
            string SecurityToken = this.GetDefaultValueForInitialization<string>();
            Soltetia.BELVERIX.MessageHandler.BELVERIXBagData[] retVal = ((Scanning.IScannerService)(this)).EndGetBagsByFlightId(ref SecurityToken, result);
            return new object[] {
                    SecurityToken,
                    retVal};
        }
        
        private void OnGetBagsByFlightIdCompleted(object state) {
            if ((this.GetBagsByFlightIdCompleted != null)) {
                System.ServiceModel.ClientBase<Scanning.IScannerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Scanning.IScannerService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetBagsByFlightIdCompleted(this, new GetBagsByFlightIdCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetBagsByFlightIdAsync(string SecurityToken, int flightId, long updateId) {
            this.GetBagsByFlightIdAsync(SecurityToken, flightId, updateId, null);
        }
        
        public void GetBagsByFlightIdAsync(string SecurityToken, int flightId, long updateId, object userState) {
            if ((this.onBeginGetBagsByFlightIdDelegate == null)) {
                this.onBeginGetBagsByFlightIdDelegate = new System.ServiceModel.ClientBase<Scanning.IScannerService>.BeginOperationDelegate(this.OnBeginGetBagsByFlightId);
            }
            if ((this.onEndGetBagsByFlightIdDelegate == null)) {
                this.onEndGetBagsByFlightIdDelegate = new System.ServiceModel.ClientBase<Scanning.IScannerService>.EndOperationDelegate(this.OnEndGetBagsByFlightId);
            }
            if ((this.onGetBagsByFlightIdCompletedDelegate == null)) {
                this.onGetBagsByFlightIdCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetBagsByFlightIdCompleted);
            }
            base.InvokeAsync(this.onBeginGetBagsByFlightIdDelegate, new object[] {
                        SecurityToken,
                        flightId,
                        updateId}, this.onEndGetBagsByFlightIdDelegate, this.onGetBagsByFlightIdCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Scanning.IScannerService.BeginUpdateBagByFlightId(ref string SecurityToken, Soltetia.BELVERIX.MessageHandler.BELVERIXBagData bag, int flightId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateBagByFlightId(ref SecurityToken, bag, flightId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BELVERIXBagData Scanning.IScannerService.EndUpdateBagByFlightId(ref string SecurityToken, System.IAsyncResult result) {
            return base.Channel.EndUpdateBagByFlightId(ref SecurityToken, result);
        }
        
        private System.IAsyncResult OnBeginUpdateBagByFlightId(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string SecurityToken = ((string)(inValues[0]));
            Soltetia.BELVERIX.MessageHandler.BELVERIXBagData bag = ((Soltetia.BELVERIX.MessageHandler.BELVERIXBagData)(inValues[1]));
            int flightId = ((int)(inValues[2]));
            return ((Scanning.IScannerService)(this)).BeginUpdateBagByFlightId(ref SecurityToken, bag, flightId, callback, asyncState);
        }
        
        private object[] OnEndUpdateBagByFlightId(System.IAsyncResult result) {
            string SecurityToken = this.GetDefaultValueForInitialization<string>();
            Soltetia.BELVERIX.MessageHandler.BELVERIXBagData retVal = ((Scanning.IScannerService)(this)).EndUpdateBagByFlightId(ref SecurityToken, result);
            return new object[] {
                    SecurityToken,
                    retVal};
        }
        
        private void OnUpdateBagByFlightIdCompleted(object state) {
            if ((this.UpdateBagByFlightIdCompleted != null)) {
                System.ServiceModel.ClientBase<Scanning.IScannerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Scanning.IScannerService>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateBagByFlightIdCompleted(this, new UpdateBagByFlightIdCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UpdateBagByFlightIdAsync(string SecurityToken, Soltetia.BELVERIX.MessageHandler.BELVERIXBagData bag, int flightId) {
            this.UpdateBagByFlightIdAsync(SecurityToken, bag, flightId, null);
        }
        
        public void UpdateBagByFlightIdAsync(string SecurityToken, Soltetia.BELVERIX.MessageHandler.BELVERIXBagData bag, int flightId, object userState) {
            if ((this.onBeginUpdateBagByFlightIdDelegate == null)) {
                this.onBeginUpdateBagByFlightIdDelegate = new System.ServiceModel.ClientBase<Scanning.IScannerService>.BeginOperationDelegate(this.OnBeginUpdateBagByFlightId);
            }
            if ((this.onEndUpdateBagByFlightIdDelegate == null)) {
                this.onEndUpdateBagByFlightIdDelegate = new System.ServiceModel.ClientBase<Scanning.IScannerService>.EndOperationDelegate(this.OnEndUpdateBagByFlightId);
            }
            if ((this.onUpdateBagByFlightIdCompletedDelegate == null)) {
                this.onUpdateBagByFlightIdCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateBagByFlightIdCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateBagByFlightIdDelegate, new object[] {
                        SecurityToken,
                        bag,
                        flightId}, this.onEndUpdateBagByFlightIdDelegate, this.onUpdateBagByFlightIdCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Scanning.IScannerService.BeginGetLocationsByFlightId(ref string SecurityToken, int flightId, long UpdateId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetLocationsByFlightId(ref SecurityToken, flightId, UpdateId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BELVERIXLocationData[] Scanning.IScannerService.EndGetLocationsByFlightId(ref string SecurityToken, System.IAsyncResult result) {
            return base.Channel.EndGetLocationsByFlightId(ref SecurityToken, result);
        }
        
        private System.IAsyncResult OnBeginGetLocationsByFlightId(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string SecurityToken = ((string)(inValues[0]));
            int flightId = ((int)(inValues[1]));
            long UpdateId = ((long)(inValues[2]));
            return ((Scanning.IScannerService)(this)).BeginGetLocationsByFlightId(ref SecurityToken, flightId, UpdateId, callback, asyncState);
        }
        
        private object[] OnEndGetLocationsByFlightId(System.IAsyncResult result) {
            string SecurityToken = this.GetDefaultValueForInitialization<string>();
            Soltetia.BELVERIX.MessageHandler.BELVERIXLocationData[] retVal = ((Scanning.IScannerService)(this)).EndGetLocationsByFlightId(ref SecurityToken, result);
            return new object[] {
                    SecurityToken,
                    retVal};
        }
        
        private void OnGetLocationsByFlightIdCompleted(object state) {
            if ((this.GetLocationsByFlightIdCompleted != null)) {
                System.ServiceModel.ClientBase<Scanning.IScannerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Scanning.IScannerService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetLocationsByFlightIdCompleted(this, new GetLocationsByFlightIdCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetLocationsByFlightIdAsync(string SecurityToken, int flightId, long UpdateId) {
            this.GetLocationsByFlightIdAsync(SecurityToken, flightId, UpdateId, null);
        }
        
        public void GetLocationsByFlightIdAsync(string SecurityToken, int flightId, long UpdateId, object userState) {
            if ((this.onBeginGetLocationsByFlightIdDelegate == null)) {
                this.onBeginGetLocationsByFlightIdDelegate = new System.ServiceModel.ClientBase<Scanning.IScannerService>.BeginOperationDelegate(this.OnBeginGetLocationsByFlightId);
            }
            if ((this.onEndGetLocationsByFlightIdDelegate == null)) {
                this.onEndGetLocationsByFlightIdDelegate = new System.ServiceModel.ClientBase<Scanning.IScannerService>.EndOperationDelegate(this.OnEndGetLocationsByFlightId);
            }
            if ((this.onGetLocationsByFlightIdCompletedDelegate == null)) {
                this.onGetLocationsByFlightIdCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetLocationsByFlightIdCompleted);
            }
            base.InvokeAsync(this.onBeginGetLocationsByFlightIdDelegate, new object[] {
                        SecurityToken,
                        flightId,
                        UpdateId}, this.onEndGetLocationsByFlightIdDelegate, this.onGetLocationsByFlightIdCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Scanning.IScannerService.BeginUpdateLocationByFlightId(ref string SecurityToken, Soltetia.BELVERIX.MessageHandler.BELVERIXLocationData location, int flightId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateLocationByFlightId(ref SecurityToken, location, flightId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void Scanning.IScannerService.EndUpdateLocationByFlightId(ref string SecurityToken, System.IAsyncResult result) {
            base.Channel.EndUpdateLocationByFlightId(ref SecurityToken, result);
        }
        
        private System.IAsyncResult OnBeginUpdateLocationByFlightId(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string SecurityToken = ((string)(inValues[0]));
            Soltetia.BELVERIX.MessageHandler.BELVERIXLocationData location = ((Soltetia.BELVERIX.MessageHandler.BELVERIXLocationData)(inValues[1]));
            int flightId = ((int)(inValues[2]));
            return ((Scanning.IScannerService)(this)).BeginUpdateLocationByFlightId(ref SecurityToken, location, flightId, callback, asyncState);
        }
        
        private object[] OnEndUpdateLocationByFlightId(System.IAsyncResult result) {
            string SecurityToken = this.GetDefaultValueForInitialization<string>();
            ((Scanning.IScannerService)(this)).EndUpdateLocationByFlightId(ref SecurityToken, result);
            return new object[] {
                    SecurityToken};
        }
        
        private void OnUpdateLocationByFlightIdCompleted(object state) {
            if ((this.UpdateLocationByFlightIdCompleted != null)) {
                System.ServiceModel.ClientBase<Scanning.IScannerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Scanning.IScannerService>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateLocationByFlightIdCompleted(this, new UpdateLocationByFlightIdCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UpdateLocationByFlightIdAsync(string SecurityToken, Soltetia.BELVERIX.MessageHandler.BELVERIXLocationData location, int flightId) {
            this.UpdateLocationByFlightIdAsync(SecurityToken, location, flightId, null);
        }
        
        public void UpdateLocationByFlightIdAsync(string SecurityToken, Soltetia.BELVERIX.MessageHandler.BELVERIXLocationData location, int flightId, object userState) {
            if ((this.onBeginUpdateLocationByFlightIdDelegate == null)) {
                this.onBeginUpdateLocationByFlightIdDelegate = new System.ServiceModel.ClientBase<Scanning.IScannerService>.BeginOperationDelegate(this.OnBeginUpdateLocationByFlightId);
            }
            if ((this.onEndUpdateLocationByFlightIdDelegate == null)) {
                this.onEndUpdateLocationByFlightIdDelegate = new System.ServiceModel.ClientBase<Scanning.IScannerService>.EndOperationDelegate(this.OnEndUpdateLocationByFlightId);
            }
            if ((this.onUpdateLocationByFlightIdCompletedDelegate == null)) {
                this.onUpdateLocationByFlightIdCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateLocationByFlightIdCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateLocationByFlightIdDelegate, new object[] {
                        SecurityToken,
                        location,
                        flightId}, this.onEndUpdateLocationByFlightIdDelegate, this.onUpdateLocationByFlightIdCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Scanning.IScannerService.BeginGetSettings(ref string SecurityToken, long updateId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSettings(ref SecurityToken, updateId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BELVERIXSettingData[] Scanning.IScannerService.EndGetSettings(ref string SecurityToken, System.IAsyncResult result) {
            return base.Channel.EndGetSettings(ref SecurityToken, result);
        }
        
        private System.IAsyncResult OnBeginGetSettings(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string SecurityToken = ((string)(inValues[0]));
            long updateId = ((long)(inValues[1]));
            return ((Scanning.IScannerService)(this)).BeginGetSettings(ref SecurityToken, updateId, callback, asyncState);
        }
        
        private object[] OnEndGetSettings(System.IAsyncResult result) {
            string SecurityToken = this.GetDefaultValueForInitialization<string>();
            Soltetia.BELVERIX.MessageHandler.BELVERIXSettingData[] retVal = ((Scanning.IScannerService)(this)).EndGetSettings(ref SecurityToken, result);
            return new object[] {
                    SecurityToken,
                    retVal};
        }
        
        private void OnGetSettingsCompleted(object state) {
            if ((this.GetSettingsCompleted != null)) {
                System.ServiceModel.ClientBase<Scanning.IScannerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Scanning.IScannerService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSettingsCompleted(this, new GetSettingsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetSettingsAsync(string SecurityToken, long updateId) {
            this.GetSettingsAsync(SecurityToken, updateId, null);
        }
        
        public void GetSettingsAsync(string SecurityToken, long updateId, object userState) {
            if ((this.onBeginGetSettingsDelegate == null)) {
                this.onBeginGetSettingsDelegate = new System.ServiceModel.ClientBase<Scanning.IScannerService>.BeginOperationDelegate(this.OnBeginGetSettings);
            }
            if ((this.onEndGetSettingsDelegate == null)) {
                this.onEndGetSettingsDelegate = new System.ServiceModel.ClientBase<Scanning.IScannerService>.EndOperationDelegate(this.OnEndGetSettings);
            }
            if ((this.onGetSettingsCompletedDelegate == null)) {
                this.onGetSettingsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSettingsCompleted);
            }
            base.InvokeAsync(this.onBeginGetSettingsDelegate, new object[] {
                        SecurityToken,
                        updateId}, this.onEndGetSettingsDelegate, this.onGetSettingsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Scanning.IScannerService.BeginGetBaggageSubTypes(ref string SecurityToken, string airlineCode, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetBaggageSubTypes(ref SecurityToken, airlineCode, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BELVERIXBaggageSubTypeData[] Scanning.IScannerService.EndGetBaggageSubTypes(ref string SecurityToken, System.IAsyncResult result) {
            return base.Channel.EndGetBaggageSubTypes(ref SecurityToken, result);
        }
        
        private System.IAsyncResult OnBeginGetBaggageSubTypes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string SecurityToken = ((string)(inValues[0]));
            string airlineCode = ((string)(inValues[1]));
            return ((Scanning.IScannerService)(this)).BeginGetBaggageSubTypes(ref SecurityToken, airlineCode, callback, asyncState);
        }
        
        private object[] OnEndGetBaggageSubTypes(System.IAsyncResult result) {
            string SecurityToken = this.GetDefaultValueForInitialization<string>();
            Soltetia.BELVERIX.MessageHandler.BELVERIXBaggageSubTypeData[] retVal = ((Scanning.IScannerService)(this)).EndGetBaggageSubTypes(ref SecurityToken, result);
            return new object[] {
                    SecurityToken,
                    retVal};
        }
        
        private void OnGetBaggageSubTypesCompleted(object state) {
            if ((this.GetBaggageSubTypesCompleted != null)) {
                System.ServiceModel.ClientBase<Scanning.IScannerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Scanning.IScannerService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetBaggageSubTypesCompleted(this, new GetBaggageSubTypesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetBaggageSubTypesAsync(string SecurityToken, string airlineCode) {
            this.GetBaggageSubTypesAsync(SecurityToken, airlineCode, null);
        }
        
        public void GetBaggageSubTypesAsync(string SecurityToken, string airlineCode, object userState) {
            if ((this.onBeginGetBaggageSubTypesDelegate == null)) {
                this.onBeginGetBaggageSubTypesDelegate = new System.ServiceModel.ClientBase<Scanning.IScannerService>.BeginOperationDelegate(this.OnBeginGetBaggageSubTypes);
            }
            if ((this.onEndGetBaggageSubTypesDelegate == null)) {
                this.onEndGetBaggageSubTypesDelegate = new System.ServiceModel.ClientBase<Scanning.IScannerService>.EndOperationDelegate(this.OnEndGetBaggageSubTypes);
            }
            if ((this.onGetBaggageSubTypesCompletedDelegate == null)) {
                this.onGetBaggageSubTypesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetBaggageSubTypesCompleted);
            }
            base.InvokeAsync(this.onBeginGetBaggageSubTypesDelegate, new object[] {
                        SecurityToken,
                        airlineCode}, this.onEndGetBaggageSubTypesDelegate, this.onGetBaggageSubTypesCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Scanning.IScannerService.BeginGetTodaysFlightsFromULD(ref string SecurityToken, System.Nullable<Soltetia.BELVERIX.DataLayer.BELVERIXFlightTypeEnum> FlightType, string ULDNr, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetTodaysFlightsFromULD(ref SecurityToken, FlightType, ULDNr, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BELVERIXFlightData[] Scanning.IScannerService.EndGetTodaysFlightsFromULD(ref string SecurityToken, System.IAsyncResult result) {
            return base.Channel.EndGetTodaysFlightsFromULD(ref SecurityToken, result);
        }
        
        private System.IAsyncResult OnBeginGetTodaysFlightsFromULD(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string SecurityToken = ((string)(inValues[0]));
            System.Nullable<Soltetia.BELVERIX.DataLayer.BELVERIXFlightTypeEnum> FlightType = ((System.Nullable<Soltetia.BELVERIX.DataLayer.BELVERIXFlightTypeEnum>)(inValues[1]));
            string ULDNr = ((string)(inValues[2]));
            return ((Scanning.IScannerService)(this)).BeginGetTodaysFlightsFromULD(ref SecurityToken, FlightType, ULDNr, callback, asyncState);
        }
        
        private object[] OnEndGetTodaysFlightsFromULD(System.IAsyncResult result) {
            string SecurityToken = this.GetDefaultValueForInitialization<string>();
            Soltetia.BELVERIX.MessageHandler.BELVERIXFlightData[] retVal = ((Scanning.IScannerService)(this)).EndGetTodaysFlightsFromULD(ref SecurityToken, result);
            return new object[] {
                    SecurityToken,
                    retVal};
        }
        
        private void OnGetTodaysFlightsFromULDCompleted(object state) {
            if ((this.GetTodaysFlightsFromULDCompleted != null)) {
                System.ServiceModel.ClientBase<Scanning.IScannerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Scanning.IScannerService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetTodaysFlightsFromULDCompleted(this, new GetTodaysFlightsFromULDCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetTodaysFlightsFromULDAsync(string SecurityToken, System.Nullable<Soltetia.BELVERIX.DataLayer.BELVERIXFlightTypeEnum> FlightType, string ULDNr) {
            this.GetTodaysFlightsFromULDAsync(SecurityToken, FlightType, ULDNr, null);
        }
        
        public void GetTodaysFlightsFromULDAsync(string SecurityToken, System.Nullable<Soltetia.BELVERIX.DataLayer.BELVERIXFlightTypeEnum> FlightType, string ULDNr, object userState) {
            if ((this.onBeginGetTodaysFlightsFromULDDelegate == null)) {
                this.onBeginGetTodaysFlightsFromULDDelegate = new System.ServiceModel.ClientBase<Scanning.IScannerService>.BeginOperationDelegate(this.OnBeginGetTodaysFlightsFromULD);
            }
            if ((this.onEndGetTodaysFlightsFromULDDelegate == null)) {
                this.onEndGetTodaysFlightsFromULDDelegate = new System.ServiceModel.ClientBase<Scanning.IScannerService>.EndOperationDelegate(this.OnEndGetTodaysFlightsFromULD);
            }
            if ((this.onGetTodaysFlightsFromULDCompletedDelegate == null)) {
                this.onGetTodaysFlightsFromULDCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTodaysFlightsFromULDCompleted);
            }
            base.InvokeAsync(this.onBeginGetTodaysFlightsFromULDDelegate, new object[] {
                        SecurityToken,
                        FlightType,
                        ULDNr}, this.onEndGetTodaysFlightsFromULDDelegate, this.onGetTodaysFlightsFromULDCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Scanning.IScannerService.BeginDeleteLocation(ref string SecurityToken, Soltetia.BELVERIX.MessageHandler.BELVERIXLocationData location, bool UnloadBags, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteLocation(ref SecurityToken, location, UnloadBags, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void Scanning.IScannerService.EndDeleteLocation(ref string SecurityToken, System.IAsyncResult result) {
            base.Channel.EndDeleteLocation(ref SecurityToken, result);
        }
        
        private System.IAsyncResult OnBeginDeleteLocation(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string SecurityToken = ((string)(inValues[0]));
            Soltetia.BELVERIX.MessageHandler.BELVERIXLocationData location = ((Soltetia.BELVERIX.MessageHandler.BELVERIXLocationData)(inValues[1]));
            bool UnloadBags = ((bool)(inValues[2]));
            return ((Scanning.IScannerService)(this)).BeginDeleteLocation(ref SecurityToken, location, UnloadBags, callback, asyncState);
        }
        
        private object[] OnEndDeleteLocation(System.IAsyncResult result) {
            string SecurityToken = this.GetDefaultValueForInitialization<string>();
            ((Scanning.IScannerService)(this)).EndDeleteLocation(ref SecurityToken, result);
            return new object[] {
                    SecurityToken};
        }
        
        private void OnDeleteLocationCompleted(object state) {
            if ((this.DeleteLocationCompleted != null)) {
                System.ServiceModel.ClientBase<Scanning.IScannerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Scanning.IScannerService>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteLocationCompleted(this, new DeleteLocationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DeleteLocationAsync(string SecurityToken, Soltetia.BELVERIX.MessageHandler.BELVERIXLocationData location, bool UnloadBags) {
            this.DeleteLocationAsync(SecurityToken, location, UnloadBags, null);
        }
        
        public void DeleteLocationAsync(string SecurityToken, Soltetia.BELVERIX.MessageHandler.BELVERIXLocationData location, bool UnloadBags, object userState) {
            if ((this.onBeginDeleteLocationDelegate == null)) {
                this.onBeginDeleteLocationDelegate = new System.ServiceModel.ClientBase<Scanning.IScannerService>.BeginOperationDelegate(this.OnBeginDeleteLocation);
            }
            if ((this.onEndDeleteLocationDelegate == null)) {
                this.onEndDeleteLocationDelegate = new System.ServiceModel.ClientBase<Scanning.IScannerService>.EndOperationDelegate(this.OnEndDeleteLocation);
            }
            if ((this.onDeleteLocationCompletedDelegate == null)) {
                this.onDeleteLocationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteLocationCompleted);
            }
            base.InvokeAsync(this.onBeginDeleteLocationDelegate, new object[] {
                        SecurityToken,
                        location,
                        UnloadBags}, this.onEndDeleteLocationDelegate, this.onDeleteLocationCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginOpen(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(callback, asyncState);
        }
        
        private object[] OnEndOpen(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndOpen(result);
            return null;
        }
        
        private void OnOpenCompleted(object state) {
            if ((this.OpenCompleted != null)) {
                System.ServiceModel.ClientBase<Scanning.IScannerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Scanning.IScannerService>.InvokeAsyncCompletedEventArgs)(state));
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void OpenAsync() {
            this.OpenAsync(null);
        }
        
        public void OpenAsync(object userState) {
            if ((this.onBeginOpenDelegate == null)) {
                this.onBeginOpenDelegate = new System.ServiceModel.ClientBase<Scanning.IScannerService>.BeginOperationDelegate(this.OnBeginOpen);
            }
            if ((this.onEndOpenDelegate == null)) {
                this.onEndOpenDelegate = new System.ServiceModel.ClientBase<Scanning.IScannerService>.EndOperationDelegate(this.OnEndOpen);
            }
            if ((this.onOpenCompletedDelegate == null)) {
                this.onOpenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnOpenCompleted);
            }
            base.InvokeAsync(this.onBeginOpenDelegate, null, this.onEndOpenDelegate, this.onOpenCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginClose(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginClose(callback, asyncState);
        }
        
        private object[] OnEndClose(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndClose(result);
            return null;
        }
        
        private void OnCloseCompleted(object state) {
            if ((this.CloseCompleted != null)) {
                System.ServiceModel.ClientBase<Scanning.IScannerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Scanning.IScannerService>.InvokeAsyncCompletedEventArgs)(state));
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CloseAsync() {
            this.CloseAsync(null);
        }
        
        public void CloseAsync(object userState) {
            if ((this.onBeginCloseDelegate == null)) {
                this.onBeginCloseDelegate = new System.ServiceModel.ClientBase<Scanning.IScannerService>.BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.onEndCloseDelegate == null)) {
                this.onEndCloseDelegate = new System.ServiceModel.ClientBase<Scanning.IScannerService>.EndOperationDelegate(this.OnEndClose);
            }
            if ((this.onCloseCompletedDelegate == null)) {
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }
        
        protected override Scanning.IScannerService CreateChannel() {
            return new ScannerServiceClientChannel(this);
        }
        
        private class ScannerServiceClientChannel : System.ServiceModel.ClientBase<Scanning.IScannerService>.ChannelBase<Scanning.IScannerService>, Scanning.IScannerService {
            
            public ScannerServiceClientChannel(System.ServiceModel.ClientBase<Scanning.IScannerService> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginLogin(string DeviceName, string Version, string userName, string Password, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = DeviceName;
                _args[1] = Version;
                _args[2] = userName;
                _args[3] = Password;
                System.IAsyncResult _result = base.BeginInvoke("Login", _args, callback, asyncState);
                return _result;
            }
            
            public string EndLogin(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("Login", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginLogout(string SecurityToken, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = SecurityToken;
                System.IAsyncResult _result = base.BeginInvoke("Logout", _args, callback, asyncState);
                return _result;
            }
            
            public void EndLogout(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("Logout", _args, result);
            }
            
            public System.IAsyncResult BeginGetTodaysFlights(ref string SecurityToken, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = SecurityToken;
                System.IAsyncResult _result = base.BeginInvoke("GetTodaysFlights", _args, callback, asyncState);
                SecurityToken = ((string)(_args[0]));
                return _result;
            }
            
            public BELVERIXFlightData[] EndGetTodaysFlights(ref string SecurityToken, System.IAsyncResult result) {
                object[] _args = new object[1];
                _args[0] = SecurityToken;
                BELVERIXFlightData[] _result = ((BELVERIXFlightData[])(base.EndInvoke("GetTodaysFlights", _args, result)));
                SecurityToken = ((string)(_args[0]));
                return _result;
            }
            
            public System.IAsyncResult BeginGetBags(ref string SecurityToken, string flight, System.DateTime DeptDate, long UpdateId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = SecurityToken;
                _args[1] = flight;
                _args[2] = DeptDate;
                _args[3] = UpdateId;
                System.IAsyncResult _result = base.BeginInvoke("GetBags", _args, callback, asyncState);
                SecurityToken = ((string)(_args[0]));
                return _result;
            }
            
            public BELVERIXBagData[] EndGetBags(ref string SecurityToken, System.IAsyncResult result) {
                object[] _args = new object[1];
                _args[0] = SecurityToken;
                BELVERIXBagData[] _result = ((BELVERIXBagData[])(base.EndInvoke("GetBags", _args, result)));
                SecurityToken = ((string)(_args[0]));
                return _result;
            }
            
            public System.IAsyncResult BeginUpdateBag(ref string SecurityToken, Soltetia.BELVERIX.MessageHandler.BELVERIXBagData bag, string flight, System.DateTime DeptDate, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = SecurityToken;
                _args[1] = bag;
                _args[2] = flight;
                _args[3] = DeptDate;
                System.IAsyncResult _result = base.BeginInvoke("UpdateBag", _args, callback, asyncState);
                SecurityToken = ((string)(_args[0]));
                return _result;
            }
            
            public BELVERIXBagData EndUpdateBag(ref string SecurityToken, System.IAsyncResult result) {
                object[] _args = new object[1];
                _args[0] = SecurityToken;
                BELVERIXBagData _result = ((BELVERIXBagData)(base.EndInvoke("UpdateBag", _args, result)));
                SecurityToken = ((string)(_args[0]));
                return _result;
            }
            
            public System.IAsyncResult BeginGetAllowedUsers(string DeviceName, string Version, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = DeviceName;
                _args[1] = Version;
                System.IAsyncResult _result = base.BeginInvoke("GetAllowedUsers", _args, callback, asyncState);
                return _result;
            }

            public string[] EndGetAllowedUsers(System.IAsyncResult result) {
                object[] _args = new object[0];
                string[] _result = ((string[])(base.EndInvoke("GetAllowedUsers", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetLocations(ref string SecurityToken, string flight, System.DateTime DeptDate, long UpdateId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = SecurityToken;
                _args[1] = flight;
                _args[2] = DeptDate;
                _args[3] = UpdateId;
                System.IAsyncResult _result = base.BeginInvoke("GetLocations", _args, callback, asyncState);
                SecurityToken = ((string)(_args[0]));
                return _result;
            }
            
            public BELVERIXLocationData[] EndGetLocations(ref string SecurityToken, System.IAsyncResult result) {
                object[] _args = new object[1];
                _args[0] = SecurityToken;
                BELVERIXLocationData[] _result = ((BELVERIXLocationData[])(base.EndInvoke("GetLocations", _args, result)));
                SecurityToken = ((string)(_args[0]));
                return _result;
            }
            
            public System.IAsyncResult BeginUpdateLocation(ref string SecurityToken, Soltetia.BELVERIX.MessageHandler.BELVERIXLocationData location, string flight, System.DateTime DeptDate, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = SecurityToken;
                _args[1] = location;
                _args[2] = flight;
                _args[3] = DeptDate;
                System.IAsyncResult _result = base.BeginInvoke("UpdateLocation", _args, callback, asyncState);
                SecurityToken = ((string)(_args[0]));
                return _result;
            }
            
            public void EndUpdateLocation(ref string SecurityToken, System.IAsyncResult result) {
                object[] _args = new object[1];
                _args[0] = SecurityToken;
                base.EndInvoke("UpdateLocation", _args, result);
                SecurityToken = ((string)(_args[0]));
            }
            
            public System.IAsyncResult BeginGetSecuritySettings(ref string SecurityToken, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = SecurityToken;
                System.IAsyncResult _result = base.BeginInvoke("GetSecuritySettings", _args, callback, asyncState);
                SecurityToken = ((string)(_args[0]));
                return _result;
            }
            
            public System.Collections.Generic.KeyValuePair<string, bool>[] EndGetSecuritySettings(ref string SecurityToken, System.IAsyncResult result) {
                object[] _args = new object[1];
                _args[0] = SecurityToken;
                System.Collections.Generic.KeyValuePair<string, bool>[] _result = ((System.Collections.Generic.KeyValuePair<string, bool>[])(base.EndInvoke("GetSecuritySettings", _args, result)));
                SecurityToken = ((string)(_args[0]));
                return _result;
            }
            
            public System.IAsyncResult BeginGetFlightReport(ref string SecurityToken, string reportName, string flight, System.DateTime DeptDate, string parameter, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[5];
                _args[0] = SecurityToken;
                _args[1] = reportName;
                _args[2] = flight;
                _args[3] = DeptDate;
                _args[4] = parameter;
                System.IAsyncResult _result = base.BeginInvoke("GetFlightReport", _args, callback, asyncState);
                SecurityToken = ((string)(_args[0]));
                return _result;
            }
            
            public string EndGetFlightReport(ref string SecurityToken, System.IAsyncResult result) {
                object[] _args = new object[1];
                _args[0] = SecurityToken;
                string _result = ((string)(base.EndInvoke("GetFlightReport", _args, result)));
                SecurityToken = ((string)(_args[0]));
                return _result;
            }
            
            public System.IAsyncResult BeginGetTodaysFlightsByType(ref string SecurityToken, System.Nullable<Soltetia.BELVERIX.DataLayer.BELVERIXFlightTypeEnum> FlightType, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = SecurityToken;
                _args[1] = FlightType;
                System.IAsyncResult _result = base.BeginInvoke("GetTodaysFlightsByType", _args, callback, asyncState);
                SecurityToken = ((string)(_args[0]));
                return _result;
            }
            
            public BELVERIXFlightData[] EndGetTodaysFlightsByType(ref string SecurityToken, System.IAsyncResult result) {
                object[] _args = new object[1];
                _args[0] = SecurityToken;
                BELVERIXFlightData[] _result = ((BELVERIXFlightData[])(base.EndInvoke("GetTodaysFlightsByType", _args, result)));
                SecurityToken = ((string)(_args[0]));
                return _result;
            }
            
            public System.IAsyncResult BeginGetBagsByFlightId(ref string SecurityToken, int flightId, long updateId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = SecurityToken;
                _args[1] = flightId;
                _args[2] = updateId;
                System.IAsyncResult _result = base.BeginInvoke("GetBagsByFlightId", _args, callback, asyncState);
                SecurityToken = ((string)(_args[0]));
                return _result;
            }
            
            public BELVERIXBagData[] EndGetBagsByFlightId(ref string SecurityToken, System.IAsyncResult result) {
                object[] _args = new object[1];
                _args[0] = SecurityToken;
                BELVERIXBagData[] _result = ((BELVERIXBagData[])(base.EndInvoke("GetBagsByFlightId", _args, result)));
                SecurityToken = ((string)(_args[0]));
                return _result;
            }
            
            public System.IAsyncResult BeginUpdateBagByFlightId(ref string SecurityToken, Soltetia.BELVERIX.MessageHandler.BELVERIXBagData bag, int flightId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = SecurityToken;
                _args[1] = bag;
                _args[2] = flightId;
                System.IAsyncResult _result = base.BeginInvoke("UpdateBagByFlightId", _args, callback, asyncState);
                SecurityToken = ((string)(_args[0]));
                return _result;
            }
            
            public BELVERIXBagData EndUpdateBagByFlightId(ref string SecurityToken, System.IAsyncResult result) {
                object[] _args = new object[1];
                _args[0] = SecurityToken;
                BELVERIXBagData _result = ((BELVERIXBagData)(base.EndInvoke("UpdateBagByFlightId", _args, result)));
                SecurityToken = ((string)(_args[0]));
                return _result;
            }
            
            public System.IAsyncResult BeginGetLocationsByFlightId(ref string SecurityToken, int flightId, long UpdateId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = SecurityToken;
                _args[1] = flightId;
                _args[2] = UpdateId;
                System.IAsyncResult _result = base.BeginInvoke("GetLocationsByFlightId", _args, callback, asyncState);
                SecurityToken = ((string)(_args[0]));
                return _result;
            }
            
            public BELVERIXLocationData[] EndGetLocationsByFlightId(ref string SecurityToken, System.IAsyncResult result) {
                object[] _args = new object[1];
                _args[0] = SecurityToken;
                BELVERIXLocationData[] _result = ((BELVERIXLocationData[])(base.EndInvoke("GetLocationsByFlightId", _args, result)));
                SecurityToken = ((string)(_args[0]));
                return _result;
            }
            
            public System.IAsyncResult BeginUpdateLocationByFlightId(ref string SecurityToken, Soltetia.BELVERIX.MessageHandler.BELVERIXLocationData location, int flightId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = SecurityToken;
                _args[1] = location;
                _args[2] = flightId;
                System.IAsyncResult _result = base.BeginInvoke("UpdateLocationByFlightId", _args, callback, asyncState);
                SecurityToken = ((string)(_args[0]));
                return _result;
            }
            
            public void EndUpdateLocationByFlightId(ref string SecurityToken, System.IAsyncResult result) {
                object[] _args = new object[1];
                _args[0] = SecurityToken;
                base.EndInvoke("UpdateLocationByFlightId", _args, result);
                SecurityToken = ((string)(_args[0]));
            }
            
            public System.IAsyncResult BeginGetSettings(ref string SecurityToken, long updateId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = SecurityToken;
                _args[1] = updateId;
                System.IAsyncResult _result = base.BeginInvoke("GetSettings", _args, callback, asyncState);
                SecurityToken = ((string)(_args[0]));
                return _result;
            }
            
            public BELVERIXSettingData[] EndGetSettings(ref string SecurityToken, System.IAsyncResult result) {
                object[] _args = new object[1];
                _args[0] = SecurityToken;
                BELVERIXSettingData[] _result = ((BELVERIXSettingData[])(base.EndInvoke("GetSettings", _args, result)));
                SecurityToken = ((string)(_args[0]));
                return _result;
            }
            
            public System.IAsyncResult BeginGetBaggageSubTypes(ref string SecurityToken, string airlineCode, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = SecurityToken;
                _args[1] = airlineCode;
                System.IAsyncResult _result = base.BeginInvoke("GetBaggageSubTypes", _args, callback, asyncState);
                SecurityToken = ((string)(_args[0]));
                return _result;
            }
            
            public BELVERIXBaggageSubTypeData[] EndGetBaggageSubTypes(ref string SecurityToken, System.IAsyncResult result) {
                object[] _args = new object[1];
                _args[0] = SecurityToken;
                BELVERIXBaggageSubTypeData[] _result = ((BELVERIXBaggageSubTypeData[])(base.EndInvoke("GetBaggageSubTypes", _args, result)));
                SecurityToken = ((string)(_args[0]));
                return _result;
            }
            
            public System.IAsyncResult BeginGetTodaysFlightsFromULD(ref string SecurityToken, System.Nullable<Soltetia.BELVERIX.DataLayer.BELVERIXFlightTypeEnum> FlightType, string ULDNr, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = SecurityToken;
                _args[1] = FlightType;
                _args[2] = ULDNr;
                System.IAsyncResult _result = base.BeginInvoke("GetTodaysFlightsFromULD", _args, callback, asyncState);
                SecurityToken = ((string)(_args[0]));
                return _result;
            }
            
            public BELVERIXFlightData[] EndGetTodaysFlightsFromULD(ref string SecurityToken, System.IAsyncResult result) {
                object[] _args = new object[1];
                _args[0] = SecurityToken;
                BELVERIXFlightData[] _result = ((BELVERIXFlightData[])(base.EndInvoke("GetTodaysFlightsFromULD", _args, result)));
                SecurityToken = ((string)(_args[0]));
                return _result;
            }
            
            public System.IAsyncResult BeginDeleteLocation(ref string SecurityToken, Soltetia.BELVERIX.MessageHandler.BELVERIXLocationData location, bool UnloadBags, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = SecurityToken;
                _args[1] = location;
                _args[2] = UnloadBags;
                System.IAsyncResult _result = base.BeginInvoke("DeleteLocation", _args, callback, asyncState);
                SecurityToken = ((string)(_args[0]));
                return _result;
            }
            
            public void EndDeleteLocation(ref string SecurityToken, System.IAsyncResult result) {
                object[] _args = new object[1];
                _args[0] = SecurityToken;
                base.EndInvoke("DeleteLocation", _args, result);
                SecurityToken = ((string)(_args[0]));
            }
        }
    }
}
