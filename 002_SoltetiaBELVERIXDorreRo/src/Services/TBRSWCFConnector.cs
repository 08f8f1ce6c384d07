/*
 * Serves ITBRSServerConnector by calling a SOAP scanner web service, turning each Begin/End pair
 * into a Task. RunAsync must run first, because it stores the server Uri that
 * GetScannerServiceClient reads to build a new client for every call; until then that Uri is null.
 * Each remote method waits on one shared single-slot semaphore, so calls run one at a time. They
 * also share the security token field, which LoginAsync fills and each later call passes by ref so
 * the service can replace it. Several members finish at once without contacting the server.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;
using System.Threading.Tasks;
using Soltetia.BELVERIX.DataLayer;
using Soltetia.BELVERIX.MessageHandler;
using Soltetia.BELVERIX.DorreRo.Helpers;
using Soltetia.BELVERIX.DorreRo.Models;
using Scanning;
using Scanning.ScannerService;

namespace Soltetia.BELVERIX.DorreRo.Services
{
    public class TBRSWCFConnector : ITBRSServerConnector
    {
        /// <summary>
        /// This is set only by RunAsync. While it is null, GetScannerServiceClient throws a
        /// NullReferenceException when it reads Scheme.
        /// </summary>
        Uri _server;
        readonly ITBRSScannerService _scannerService;
        /// <summary>
        /// Both timeouts are read from Settings.Current once, when the connector is built, so later
        /// changes to those settings do not reach an existing connector.
        /// </summary>
        readonly TimeSpan DefaultSendTimeout = TimeSpan.FromSeconds(Settings.Current.SendTimeoutSeconds);
        readonly TimeSpan DefaultOpenTimeout = TimeSpan.FromSeconds(Settings.Current.OpenTimeoutSeconds);
        /// <summary>
        /// Servers older than this version, or that send none, answer GetTodaysFlightsByULDNrAsync
        /// with an empty list instead of being called.
        /// </summary>
        readonly static Version serverGetTodaysFlightsByULDNrMinimumVersion = new Version("1.0.3.0");
        readonly static Version serverDeleteLocationMinimumVersion = new Version("1.0.3.3");
        /// <summary>
        /// This is empty until LoginAsync succeeds and again after LogoutAsync. Each service call
        /// receives it by ref, so the value the End method leaves in it becomes the token for the
        /// next call.
        /// </summary>
        string _SecurityToken = "";

        /// <summary>
        /// The semaphore has one slot and is not reentrant. Code that already holds it must use the
        /// Internal helpers rather than a public method such as GetSettingsAsync, or it would wait
        /// forever.
        /// </summary>
        readonly SemaphoreSlim _lock = new SemaphoreSlim(1, 1);

        public TBRSWCFConnector(ITBRSScannerService scannerService)
        {
            _scannerService = scannerService;
        }

        public async Task RunAsync(Uri serverUri, CancellationToken cancellationToken)
        {
            // Stores the address that every later client is built from; the loop only keeps this
            // task alive until it is cancelled.
            _server = serverUri;

            //We don't need to run anything continually.
            while (!cancellationToken.IsCancellationRequested)
            {
                // Task.Delay throws TaskCanceledException when the token fires during the wait, so
                // cancellation usually ends this task as cancelled rather than by leaving the
                // loop.
                await Task.Delay(1000, cancellationToken);
            }
        }

        public async Task<string[]> GetAllowedUsersAsync(string DevName, string Version, CancellationToken cancellationToken)
        {
            // The cancellation token only limits the wait for the lock. The service call itself is
            // not given the token and runs until its own timeout.
            await _lock.WaitAsync(cancellationToken);
            try
            {
                // Unlike the other service calls, this one sends no security token.
                IScannerService client = GetScannerServiceClient();
                string[] AllowedUsers =
                    await Task.Factory.FromAsync(
                    (callback, state) => client.BeginGetAllowedUsers(DevName, Version, callback, state),
                    ar => client.EndGetAllowedUsers(ar), null);

                return AllowedUsers;
            }
            finally
            {
                _lock.Release();
            }

        }

        public async Task LoginAsync(string DeviceName, string DeviceVersion, string UserName, string Password, CancellationToken cancellationToken)
        {
            await _lock.WaitAsync(cancellationToken);
            try
            {
                IScannerService client = GetScannerServiceClient();

                string token = await Task<string>.Factory.FromAsync(
                          client.BeginLogin(DeviceName, DeviceVersion, UserName, Password, null, null),
                          client.EndLogin);
                // The token is stored before the settings are fetched, so it stays set even if
                // GetServerSettings throws and LoginAsync fails.
                _SecurityToken = token;


                await GetServerSettings(client, cancellationToken);
            }
            finally
            {
                _lock.Release();
            }
        }

        /// <summary>
        /// Fetches the security settings, then the server settings, and hands each to the scanner
        /// service. A FaultException from either fetch becomes null for that part only, so the
        /// other part still gets its turn. Any other exception ends the method and skips whatever
        /// remains.
        /// </summary>
        private async Task GetServerSettings(IScannerService client, CancellationToken cancellationToken)
        {
            try
            {
                _scannerService.UpdateSecuritySettings(await InternalGetSecuritySettingsAsync(client));
            }
            catch (FaultException)
            {
                _scannerService.UpdateSecuritySettings(null);
            }
            try
            {
                _scannerService.UpdateServerSettings(await InternalGetSettingsAsync(client));
            }
            catch (FaultException)
            {
                _scannerService.UpdateServerSettings(null);
            }
        }


        public async Task LogoutAsync(CancellationToken cancellationToken)
        {
            await _lock.WaitAsync(cancellationToken);
            try
            {
                // Only the local token is cleared; nothing is sent to the server. Holding the lock
                // keeps this from happening while another call is passing the token by ref.
                _SecurityToken = "";
            }
            finally
            {
                _lock.Release();
            }
        }

        /// <summary>
        /// Finishes at once without contacting the server, as do DeactivateFlight,
        /// GetTrackingPointsAsync and CheckSessionAsync.
        /// </summary>
        public Task ActivateFlight(int flightId, CancellationToken cancellationToken)
        {
            return Task.CompletedTask;
        }

        public Task DeactivateFlight(int flightId, CancellationToken cancellationToken)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Gets Todays Flights list from Service
        /// </summary>
        public async Task<BELVERIXFlightData[]> GetTodaysFlightsByTypeAsync(BELVERIXFlightTypeEnum? flightType, CancellationToken cancellationToken)
        {
            await _lock.WaitAsync(cancellationToken);
            try
            {
                IScannerService client = GetScannerServiceClient();

                // Begin is called straight away with the token by ref. The End lambda writes the
                // returned token back into the same field once the reply arrives.
                return await Task<BELVERIXFlightData[]>.Factory.FromAsync(
                    client.BeginGetTodaysFlightsByType(ref _SecurityToken, flightType, null, null),
                    (ar) => client.EndGetTodaysFlightsByType(ref _SecurityToken, ar));
            }
            finally
            {
                _lock.Release();
            }
        }

        public async Task<BELVERIXFlightData[]> GetTodaysFlightsByULDNrAsync(BELVERIXFlightTypeEnum? flightType, string ULDNr, CancellationToken cancellationToken)
        {
            await _lock.WaitAsync(cancellationToken);
            try
            {
                if (!Version.TryParse(_scannerService.ServerVersion, out var serverVersion) || serverVersion < serverGetTodaysFlightsByULDNrMinimumVersion)
                {
                    //Server does not support method.
                    return new BELVERIXFlightData[0];
                }

                IScannerService client = GetScannerServiceClient();

                return await Task<BELVERIXFlightData[]>.Factory.FromAsync(
                    client.BeginGetTodaysFlightsFromULD(ref _SecurityToken, flightType, ULDNr, null, null),
                    (ar) => client.EndGetTodaysFlightsFromULD(ref _SecurityToken, ar));
            }
            finally
            {
                _lock.Release();
            }
        }


        public async Task<BELVERIXBagData[]> GetBagsByFlightIdAsync(int flightId, long updateId, CancellationToken cancellationToken)
        {
            await _lock.WaitAsync(cancellationToken);
            try
            {
                IScannerService client = GetScannerServiceClient();

                //Actual Bags
                return await Task<BELVERIXBagData[]>.Factory.FromAsync(
                    client.BeginGetBagsByFlightId(ref _SecurityToken, flightId, updateId, null, null),
                    (ar) => client.EndGetBagsByFlightId(ref _SecurityToken, ar));
            }
            finally
            {
                _lock.Release();
            }
        }

        public async Task<BELVERIXLocationData[]> GetLocationsByFlightIdAsync(int flightId, long updateId, CancellationToken cancellationToken)
        {
            await _lock.WaitAsync(cancellationToken);
            try
            {
                IScannerService client = GetScannerServiceClient();

                return await Task<BELVERIXLocationData[]>.Factory.FromAsync(
                    client.BeginGetLocationsByFlightId(ref _SecurityToken, flightId, updateId, null, null),
                    (ar) => client.EndGetLocationsByFlightId(ref _SecurityToken, ar));
            }
            finally
            {
                _lock.Release();
            }
        }

        public async Task UpdateLocationByFlightIdAsync(BELVERIXLocationData location, int flightId, CancellationToken cancellationToken)
        {
            await _lock.WaitAsync(cancellationToken);
            try
            {
                IScannerService client = GetScannerServiceClient();

                await Task.Factory.FromAsync(
                    client.BeginUpdateLocationByFlightId(ref _SecurityToken, location, flightId, null, null),
                    (ar) => client.EndUpdateLocationByFlightId(ref _SecurityToken, ar));
            }
            finally
            {
                _lock.Release();
            }
        }

        public async Task DeleteLocationAsync(BELVERIXLocationData location, bool UnloadBags, CancellationToken cancellationToken)
        {
            await _lock.WaitAsync(cancellationToken);
            try
            {
                IScannerService client = GetScannerServiceClient();

                await Task.Factory.FromAsync(
                    client.BeginDeleteLocation(ref _SecurityToken, location, UnloadBags, null, null),
                    (ar) => client.EndDeleteLocation(ref _SecurityToken, ar));
            }
            finally
            {
                _lock.Release();
            }
        }

        #region "Settings"

        /// <summary>
        /// Gets the latest server settings
        /// </summary>
        public async Task<BELVERIXSettingData[]> GetSettingsAsync(CancellationToken cancellationToken)
        {
            await _lock.WaitAsync(cancellationToken);
            try
            {
                IScannerService client = GetScannerServiceClient();

                return await InternalGetSettingsAsync(client);
            }
            finally
            {
                _lock.Release();
            }
        }

        /// <summary>
        /// Internal Get Settings utilises the base values.
        /// Set the LastKnownID version to 0 to always get the latest settings.
        /// </summary>
        private Task<BELVERIXSettingData[]> InternalGetSettingsAsync(IScannerService client)
        {
            // This helper takes no lock of its own, so callers must already hold _lock, as
            // GetSettingsAsync and LoginAsync do.
            return Task<BELVERIXSettingData[]>.Factory.FromAsync(client.BeginGetSettings(ref _SecurityToken, 0, null, null),
                (ar) => client.EndGetSettings(ref _SecurityToken, ar));
        }

        private Task<KeyValuePair<string, bool>[]> InternalGetSecuritySettingsAsync(IScannerService client)
        {
            // This helper is also lock-free. It returns the FromAsync task without awaiting it, so
            // a FaultException surfaces in the caller's try block when the caller awaits it.
            return Task<KeyValuePair<string, bool>[]>.Factory.FromAsync(client.BeginGetSecuritySettings(ref _SecurityToken, null, null),
                (ar) => client.EndGetSecuritySettings(ref _SecurityToken, ar));
        }
        #endregion

        public async Task<BELVERIXBaggageSubTypeData[]> GetBaggageSubTypesAsync(string airline, CancellationToken cancellationToken)
        {
            await _lock.WaitAsync(cancellationToken);
            try
            {
                IScannerService client = GetScannerServiceClient();

                return await Task<BELVERIXBaggageSubTypeData[]>.Factory.FromAsync(
                    client.BeginGetBaggageSubTypes(ref _SecurityToken, airline, null, null),
                    (ar) => client.EndGetBaggageSubTypes(ref _SecurityToken, ar));
            }
            finally
            {
                _lock.Release();
            }
        }

        public Task<List<TrackingPointDto>> GetTrackingPointsAsync(CancellationToken cancellationToken)
        {
            // Returns a new empty list on each call, without a server call.
            return Task.FromResult(new List<TrackingPointDto>());
        }

        public async Task<BELVERIXBagData> UpdateBagByFlightIdAsync(BELVERIXBagData bag, int flightId, CancellationToken cancellationToken)
        {
            await _lock.WaitAsync(cancellationToken);
            try
            {
                IScannerService client = GetScannerServiceClient();

                return await Task<BELVERIXBagData>.Factory.FromAsync(
                    client.BeginUpdateBagByFlightId(ref _SecurityToken, bag, flightId, null, null),
                    (ar) => client.EndUpdateBagByFlightId(ref _SecurityToken, ar));
            }
            finally
            {
                _lock.Release();
            }

        }

        /// <summary>
        /// Note that Web is stateless so no need to keep check for session
        /// </summary>
        /// <param name="cancellationToken"></param>
        public Task CheckSessionAsync(CancellationToken cancellationToken)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Builds a fresh binding and client on every call: SOAP 1.1 text encoding in UTF-8, then
        /// an HTTPS transport when the Uri scheme is https and a plain HTTP transport otherwise.
        /// </summary>
        private IScannerService GetScannerServiceClient()
        {
            CustomBinding myBinding = new CustomBinding();
            // The encoder is added before the transport because a custom binding's transport
            // element has to come last.
            myBinding.Elements.Add(new TextMessageEncodingBindingElement(MessageVersion.Soap11, System.Text.Encoding.UTF8));
            HttpTransportBindingElement httpTransportBinding;
            if (_server.Scheme == "https")
            {
                // Both transports cap a received message and its buffer at 1,000,000 bytes, so a
                // larger reply fails instead of being read.
                HttpsTransportBindingElement httpsTransportBinding = new HttpsTransportBindingElement
                {
#pragma warning disable CS0618 // Type or member is obsolete
                    MaxReceivedMessageSize = 1000000,
                    MaxBufferSize = 1000000
#pragma warning restore CS0618 // Type or member is obsolete
                };
                myBinding.Elements.Add(httpsTransportBinding);
            }
            else
            {
                httpTransportBinding = new HttpTransportBindingElement
                {
                    MaxReceivedMessageSize = 1000000,
                    MaxBufferSize = 1000000

                };
                myBinding.Elements.Add(httpTransportBinding);
            }

            //Set default timeouts
 
            myBinding.SendTimeout = DefaultSendTimeout;
            myBinding.OpenTimeout = DefaultOpenTimeout;

            EndpointAddress endpointAddress = new EndpointAddress(_server);
            
            // The client is not opened here; each caller uses it for a single Begin/End pair.
            return new ScannerServiceClient(myBinding, endpointAddress);
        }

        /// <summary>
        /// Marks the scanner service connected, clears its message, then adds the given flights,
        /// first emptying the list when clear is true. An active flight whose Id is missing from
        /// this batch is set to Closed. For example, with active Id 42 and flights 10 and 11, or
        /// with an empty array, flight 42 closes. Only this batch is checked, so when clear is
        /// false a match already in the list does not count.
        /// </summary>
        protected void UpdateTodaysFlightList(BELVERIXFlightData[] flights, bool clear)
        {
            _scannerService.IsConnected = true;
            _scannerService.Message = "";

            if (clear)
            {
                _scannerService.TodaysFlights.Clear();
            }

            //Check the active flight still exists.
            bool activeFlightExists = false;
            foreach (BELVERIXFlightData flight in flights)
            {
                _scannerService.TodaysFlights.Add(flight);

                if (_scannerService.ActiveFlightData != null && _scannerService.ActiveFlightData.Id == flight.Id)
                {
                    activeFlightExists = true;
                }
            }

            if (_scannerService.ActiveFlightData != null && !activeFlightExists)
            {
                _scannerService.ActiveFlightData.State = FlightStateEnum.Closed;
            }
        }


    }
}
