/*
 * Keeps a SignalR hub connection to the scanner server and mirrors pushed server data into the
 * scanner service's flight, location and bag lists. RunAsync owns the connection: it builds the
 * hub once, then polls its state and calls StartConnection whenever it is not connected, which
 * validates the stored token, loads settings on the first pass and resubscribes to the push
 * channels. Public request methods check the connection, revalidate the token at most every 150
 * seconds and call hub methods through the InvokeAsync wrappers, which turn hub errors marked
 * "Authentication:" or "Client:" into typed exceptions. Pushed "Update" messages are applied on
 * the main thread by ProcessUpdates, which dispatches each entry by its type name. The access
 * token lives both in a field and in the shared Settings, and each change to it writes both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.SignalR;
using Microsoft.AspNetCore.SignalR.Client;
using Soltetia.BELVERIX.DataLayer;
using Soltetia.BELVERIX.MessageHandler;
using Soltetia.BELVERIX.DorreRo.Helpers;
using Soltetia.BELVERIX.DorreRo.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using AutoMapper;
using System.Resources;
using Newtonsoft.Json;

namespace Soltetia.BELVERIX.DorreRo.Services
{
    /// <summary>
    /// Serves as the server connector for the scanner service and as the IErrorHandler for its own
    /// fire-and-forget update handling. Every public call except LogoutAsync needs RunAsync to have
    /// built and connected the hub first.
    /// </summary>
    public class BELVERIXSignalRConnector : ITBRSServerConnector, IErrorHandler
    {
        /// <summary>
        /// Starts at MinValue so the first ValidateToken call with ifNeeded set always reaches the
        /// server.
        /// </summary>
        DateTime LastTokenCheck = DateTime.MinValue;
        private Uri _server;
        private HubConnection hubConnection;
        private readonly ITBRSScannerService _scannerService;
        private readonly IMapper _mapper;
        /// <summary>
        /// Copy of the token kept in Settings.Current; an empty value makes ValidateToken throw
        /// before any server call.
        /// </summary>
        private string _accessToken;
        /// <summary>
        /// Stays true until GetServerSettings has succeeded once inside StartConnection.
        /// </summary>
        private bool _justStarted = true;
        /// <summary>
        /// Replaced by each ActivateFlight call and completed by ProcessUpdates when a pushed
        /// message names a flight channel.
        /// </summary>
        private TaskCompletionSource<bool> _flightDataApplied;

        public BELVERIXSignalRConnector(
            IMapper mapper,
            ITBRSScannerService scannerService)
        {
            _mapper = mapper;
            _scannerService = scannerService;
        }

        /// <summary>
        /// No token check is made here, unlike the other data calls; hub errors still pass through
        /// HandleStandardExceptions.
        /// </summary>
        public Task DeleteLocationAsync(BELVERIXLocationData location, bool UnloadBags, CancellationToken cancellationToken)
        {
            ThrowIfNotConnected();
            return InvokeAsync("DeleteLocation", location, UnloadBags, cancellationToken);
        }

        public Task<String[]> GetAllowedUsersAsync(string DevName, string Version, CancellationToken cancellationToken)
        {

            throw new NotImplementedException();
        }

        public Task<BELVERIXBaggageSubTypeData[]> GetBaggageSubTypesAsync(string airline, CancellationToken cancellationToken)
        {
            ThrowIfNotConnected();
            // Uses the one-argument generic wrapper; the airline string is sent as the hub
            // method's only argument.
            return InvokeAsync <BELVERIXBaggageSubTypeData[]> ("GetBaggageSubTypes", airline, cancellationToken);
        }

        public Task<List<TrackingPointDto>> GetTrackingPointsAsync(CancellationToken cancellationToken)
        {
            ThrowIfNotConnected();
            return InvokeAsync<List<TrackingPointDto>>("GetTrackingPoints", cancellationToken);
        }

        public Task<BELVERIXBagData[]> GetBagsByFlightIdAsync(int flightId, long updateId, CancellationToken cancellationToken)
        {
            ThrowIfNotConnected();
            throw new NotImplementedException(); ;
        }

        public Task<BELVERIXLocationData[]> GetLocationsByFlightIdAsync(int flightId, long updateId, CancellationToken cancellationToken)
        {
            ThrowIfNotConnected();
            throw new NotImplementedException();
        }

        public async Task<BELVERIXSettingData[]> GetSettingsAsync(CancellationToken cancellationToken)
        {
            ThrowIfNotConnected();
            // Passing true limits the server round trip to once per 150 seconds across all calls
            // that share LastTokenCheck.
            await ValidateToken(cancellationToken, true);
            return await InvokeAsync<BELVERIXSettingData[]>("GetSettings", cancellationToken);
        }

        public async Task<BELVERIXFlightData[]> GetTodaysFlightsByTypeAsync(BELVERIXFlightTypeEnum? flightType, CancellationToken cancellationToken)
        {
            ThrowIfNotConnected();
            await ValidateToken(cancellationToken, true);
            // A null flightType is still sent as an argument, so the hub receives null for it.
            return await InvokeAsync<BELVERIXFlightData[]>("GetTodaysFlightsByType", flightType, cancellationToken);
        }

        public async Task<BELVERIXFlightData[]> GetTodaysFlightsByULDNrAsync(BELVERIXFlightTypeEnum? flightType, string ULDNr, CancellationToken cancellationToken)
        {
            ThrowIfNotConnected();
            await ValidateToken(cancellationToken, true);
            return await InvokeAsync<BELVERIXFlightData[]>("GetTodaysFlightsByULDNr", flightType, ULDNr, cancellationToken);
        }

        public async Task LoginAsync(string DeviceName, string DeviceVersion, string UserName, string Password, CancellationToken cancellationToken)
        {
            // Login needs a live connection but no token, so ValidateToken is not called before
            // the Login hub method.
            ThrowIfNotConnected();
            var settings = Soltetia.BELVERIX.DorreRo.Helpers.Settings.Current;
            // The server's returned token replaces both the field and the persisted setting in one
            // assignment chain.
            settings.AccessToken = _accessToken = await InvokeAsync<string>("Login", DeviceName, DeviceVersion, UserName, Password, cancellationToken);
            Soltetia.BELVERIX.DorreRo.Helpers.Settings.Current.CurrentUser = UserName;
            // Settings load after the token is stored because GetSettingsAsync may validate the
            // token again if more than 150 seconds passed since the last check.
            await GetServerSettings(cancellationToken);
            // Subscriptions are restarted here because a connection that failed token validation
            // in StartConnection stays up without subscriptions.
            await StartSubscriptions(cancellationToken);
        }

        public async Task LogoutAsync(CancellationToken cancellationToken)
        {
            // The token and user are cleared before anything else, so the local logout takes
            // effect even when the server call is skipped or fails.
            Soltetia.BELVERIX.DorreRo.Helpers.Settings.Current.AccessToken = _accessToken = "";
            Soltetia.BELVERIX.DorreRo.Helpers.Settings.Current.CurrentUser = "";
            // No ThrowIfNotConnected here: when offline or not logged in, only the local state is
            // cleared and the method returns normally.
            if (this.hubConnection.State == HubConnectionState.Connected && _scannerService.IsLoggedIn)
            {
                await InvokeAsync("Logout", cancellationToken);
            }
        }

        public async Task ActivateFlight(int flightId, CancellationToken cancellationToken)
        {
            ThrowIfNotConnected();
            await ValidateToken(cancellationToken, true);

            // Joining "Flight:{id}" makes later pushes on this channel carry the flight id that
            // bag updates are matched against. Its initial data is pushed as an Update that may be
            // applied after the call returns, so the flight's lists are awaited (a while at most).
            _flightDataApplied = new TaskCompletionSource<bool>();
            await InvokeAsync("SubscribeAndGetInitialData", $"Flight:{flightId}", cancellationToken);
            // Returns after at most 5000 ms either way, without telling the caller which task
            // finished; a cancelled delay also ends the wait without throwing. The completion is
            // set by the first Update carrying any nonzero flight id, not compared to flightId.
            await Task.WhenAny(_flightDataApplied.Task, Task.Delay(5000, cancellationToken));
        }

        public async Task DeactivateFlight(int flightId, CancellationToken cancellationToken)
        {
            ThrowIfNotConnected();
            await ValidateToken(cancellationToken, true);

            // Only leaves the channel; the bag and location lists filled for this flight are not
            // cleared here.
            await InvokeAsync("Unsubscribe", $"Flight:{flightId}", cancellationToken);
        }

        public async Task<BELVERIXBagData> UpdateBagByFlightIdAsync(BELVERIXBagData bag, int flightId, CancellationToken cancellationToken)
        {
            ThrowIfNotConnected();
            await ValidateToken(cancellationToken, true);

            // Returns the bag as the server sends it back; for a bag changed by this scanner, that
            // response is what updates it, since pushes for such changes arrive only for other
            // users' edits.
            return await InvokeAsync<BELVERIXBagData >("UpdateBagByFlightId", bag, flightId, cancellationToken);
        }

        public async Task UpdateLocationByFlightIdAsync(BELVERIXLocationData location, int flightId, CancellationToken cancellationToken)
        {
            ThrowIfNotConnected();
            await ValidateToken(cancellationToken, true);
            await InvokeAsync("UpdateLocationByFlightId", location, flightId, cancellationToken);
        }

        public async Task CheckSessionAsync(CancellationToken cancellationToken)
        {
            ThrowIfNotConnected();
            // Only refreshes the token when the 150-second window has passed; within it the call
            // succeeds without contacting the server.
            await ValidateToken(cancellationToken, true);
        }

        public async Task RunAsync(Uri serverUri, CancellationToken cancellationToken)
        {
            _server = serverUri;
            // Picks up a token saved by an earlier run, so a restart can reconnect without logging
            // in again.
            _accessToken = Soltetia.BELVERIX.DorreRo.Helpers.Settings.Current.AccessToken;

            // The hub is built once per RunAsync call, and the Closed handler and dispose
            // registration both capture this cancellationToken.
            InitSignalRClient(cancellationToken);
            // Stop leaves the server, so no more pushes reach the service from this connection.
            cancellationToken.Register(() => _ = hubConnection.DisposeAsync());

            // Polls the connection instead of reacting to Closed; HubConnection_Closed only
            // updates IsConnected.
            while (!cancellationToken.IsCancellationRequested)
            {
                if (hubConnection.State != HubConnectionState.Connected)
                {
                    await StartConnection(cancellationToken);
                }
                // Random.Next(0, 2) yields 0 or 1, so each pass waits either 0 ms or 1000 ms
                // before checking the state again.
                await Task.Delay(new Random().Next(0, 2) * 1000, cancellationToken);
            }
        }

        private async Task StartConnection(CancellationToken cancellationToken)
        {
            try
            {
                // A hub still Connecting or Reconnecting is neither started nor treated as
                // connected on this pass, so nothing happens until a later pass.
                if (hubConnection.State == HubConnectionState.Disconnected)
                {
                    await hubConnection.StartAsync(cancellationToken);
                    SysLog.Write(SysLogSeverity.Info, "Connection established");
                    _scannerService.IsConnected = true;
                }

                if (hubConnection.State == HubConnectionState.Connected)
                {
                    // ifNeeded is false here, so every new connection validates the token with the
                    // server regardless of LastTokenCheck.
                    await ValidateToken(cancellationToken);

                    // Security and server settings load only on the first connection that loads
                    // them. Later reconnects skip them, while LoginAsync always reloads them.
                    if (_justStarted)
                    {
                        await GetServerSettings(cancellationToken);
                        _justStarted = false;
                    }
                        
                    // Runs on every successful connection, because a new connection has no
                    // server-side subscriptions.
                    await StartSubscriptions(cancellationToken);
                }

            }
            catch (AuthenticationException)
            {
                // A missing or rejected token asks the UI to log in. Any other failure is
                // logged and ends the connection, so RunAsync retries on its next pass.
                MessagingCenter.Send(_scannerService, ITBRSScannerServiceMessages.MustLogin.ToString());
            }
           catch (Exception ex)
            {
                // ex is never null inside a catch, so the message is always logged.
                SysLog.Write(SysLogSeverity.Error, $"StartConnection:{ex?.Message}");
                if (!cancellationToken.IsCancellationRequested)
                {
                    // Stopping returns the hub to Disconnected, so the next RunAsync pass calls
                    // StartAsync again; during cancellation the stop is left to the disposal
                    // registered in RunAsync.
                    await hubConnection.StopAsync();
                }
            }
        }

        private async Task GetServerSettings(CancellationToken cancellationToken)
        {
            // Security settings are fetched first, so the scanner service has them before the
            // server settings arrive.
            var securitySettigns = await InvokeAsync<KeyValuePair<string, bool>[]>("GetSecuritySettings", cancellationToken);
 
            _scannerService.UpdateSecuritySettings(securitySettigns);

            
            // Goes through GetSettingsAsync and so through its connection check and rate-limited
            // token validation.
            var settings  = await GetSettingsAsync(cancellationToken);

            _scannerService.UpdateServerSettings(settings);
        }

        private async Task StartSubscriptions(CancellationToken cancellationToken)
        {
            // The lists are cleared on the main thread, the same thread ProcessUpdates uses to
            // fill them, so the initial-data pushes that follow repopulate them without leftover
            // entries from before a reconnect.
            await MainThread.InvokeOnMainThreadAsync(() =>
            {
                _scannerService.TodaysFlights.Clear();
                _scannerService.Locations.Clear();
                _scannerService.Bags.Clear();
            });

            // SubscribeAndGetInitialData also has the server push the channel's current data,
            // while plain Subscribe for FlightSummary only receives later changes.
            await InvokeAsync("SubscribeAndGetInitialData", "ActiveFlights", cancellationToken);
            await InvokeAsync("Subscribe", "FlightSummary", cancellationToken);

            if (_scannerService.ActiveFlightData != null)
            {
                // A remembered active flight that is no longer Open or ReadyToClose is not
                // rejoined, so its bags and locations stay empty after the reset above.
                if (_scannerService.ActiveFlightData.State == FlightStateEnum.Open || _scannerService.ActiveFlightData.State == FlightStateEnum.ReadyToClose)
                {
                    await InvokeAsync("SubscribeAndGetInitialData", $"Flight:{_scannerService.ActiveFlightData.Id}", cancellationToken);
                }
            }
        }

        private void InitSignalRClient(CancellationToken cancellationToken)
        {
            // No automatic reconnect is configured on the builder; RunAsync's loop restarts the
            // connection instead.
            hubConnection = new HubConnectionBuilder().WithUrl(_server).Build();
            hubConnection.Closed += error => HubConnection_Closed(error, cancellationToken);
            // Each pushed message is queued onto the main thread and not awaited; exceptions from
            // ProcessUpdates go to HandleError, which logs them.
            hubConnection.On<UpdateSetDto>("Update", (message) =>
            {
                TaskUtilities.FireAndForgetSafeAsync(
                MainThread.InvokeOnMainThreadAsync(() =>
                {
                    ProcessUpdates(message);
                })
                , this);
            });
        }

        private Task HubConnection_Closed(Exception ex, CancellationToken cancellationToken)
        {
            return MainThread.InvokeOnMainThreadAsync(() =>
            {
                // Marshalled to the main thread so IsConnected changes on the thread that other
                // updates to the scanner service use.
                SysLog.Write(SysLogSeverity.Info, $"Connection closed:{ex?.Message}");
                _scannerService.IsConnected = false;
            });
            //reconnect loop is handled in StartConnection (processed by Run)
        }


        /// <summary>
        /// With ifNeeded false the check always runs; with true it runs only after more than 150
        /// seconds, e.g. a call 120 seconds after the last check skips it, one 151 seconds after
        /// validates again.
        /// </summary>
        private async Task ValidateToken(CancellationToken cancellationToken, bool ifNeeded = false)
        {
            if (!ifNeeded || DateTime.Now - LastTokenCheck > TimeSpan.FromSeconds(150))
            {
                // The timestamp is set before the server call, so a failed or throwing check still
                // starts a new 150-second window.
                LastTokenCheck = DateTime.Now;
                if (string.IsNullOrEmpty(_accessToken))
                {
                    throw new AuthenticationException("Invalid token");
                }

                try
                {
                    var settings = Soltetia.BELVERIX.DorreRo.Helpers.Settings.Current;

                    // The server may hand back a different token, which replaces the stored one; a
                    // success also marks the scanner as logged in.
                    settings.AccessToken = _accessToken = await InvokeAsync<string>("ValidateToken", _accessToken, cancellationToken);
                    _scannerService.IsLoggedIn = true;
                }
                catch (Exception ex)
                {
                    // An AuthenticationException from the wrapper passes through unchanged, since
                    // HandleStandardExceptions returns anything that is not a HubException as is.
                    throw this.HandleStandardExceptions(ex);
                }

            }
        }

        /// <summary>
        /// Runs on the main thread for each pushed message; the message type names the channel and
        /// each entry's Type names the DTO it carries.
        /// </summary>
        private void ProcessUpdates(UpdateSetDto message)
        {
            try
            {
                // Any status message shown by the scanner service is cleared as soon as a new push
                // arrives.
                _scannerService.Message = "";
                int updCnt = 0;
                // Splits into at most two parts, so "Flight:42" gives ["Flight", "42"] and
                // flightId 42, while "ActiveFlights" gives one part and flightId stays 0.
                var typ = message.Type.Split(":".ToCharArray(), 2);
                int flightId = 0;
                if (typ.Length == 2)
                    int.TryParse(typ[1], out flightId);

                foreach (var upd in message.Updates)
                {
                    switch (upd.Type)
                    {
                        // Bag-with-details entries carry no flight id of their own, so the
                        // channel's flightId decides whether they apply.
                        case nameof(BagWithDetailsDto):
                            ProcessBagWithDetailsUpdate(upd, flightId);
                            // Only bag entries are counted, so bag totals are recomputed once per
                            // message instead of once per bag.
                            updCnt++;
                            break;
                        case nameof(FlightSummaryDto):
                            {
                                var obj = JsonConvert.DeserializeObject<FlightSummaryDto>(upd.Data.ToString());
                                var flt = _mapper.Map<BELVERIXFlightData>(obj);

                                // Matches by Id; f is null when the flight is not in today's list,
                                // for instance after it was removed as closed.
                                var f = _scannerService.TodaysFlights.Where(x => x.Id == obj.Id).FirstOrDefault();

                                if (upd.Action == UpdateDto.ActionEnum.Update)
                                {
                                    if (f != null)
                                    {
                                        _mapper.Map(obj, f);

                                        // A summary moving the flight out of Open or ReadyToClose
                                        // drops it from the list, and if it is the active flight
                                        // the scanner is told it closed.
                                        if (f.State != FlightStateEnum.Open && f.State != FlightStateEnum.ReadyToClose)
                                        {
                                            _scannerService.TodaysFlights.Remove(f);
                                            if (IsActiveFlight(f))
                                            {
                                                _scannerService.ActiveFlightData.State = FlightStateEnum.Closed;
                                                MessagingCenter.Send(_scannerService, ITBRSScannerServiceMessages.ActiveFlightClosed.ToString());
                                            }
                                        }
                                        else
                                        {
                                            // Only the bag counts are announced as changed, since
                                            // a summary carries counts and state.
                                            f.RaisePropertyChanged("BagCounts");
                                        }

                                     }
                                    else if (obj.State == FlightStateEnum.Open || obj.State == FlightStateEnum.ReadyToClose)
                                        _scannerService.TodaysFlights.Add(_mapper.Map<BELVERIXFlightData>(obj));
                                }
                                else if (upd.Action == UpdateDto.ActionEnum.Create)
                                {
                                    //mabye was temp loaded because of a upd on an blag etc
                                    if (f != null)
                                        _scannerService.TodaysFlights.Remove(f);

                                    // A Create replaces any existing entry with a fresh mapped
                                    // copy, so the list holds one entry per id.
                                    if (obj.State == FlightStateEnum.Open || obj.State == FlightStateEnum.ReadyToClose)
                                        _scannerService.TodaysFlights.Add(_mapper.Map<BELVERIXFlightData>(obj));
                                }
                                else if (upd.Action == UpdateDto.ActionEnum.Delete)
                                {
                                    if (f != null)
                                        _scannerService.TodaysFlights.Remove(f);

                                    // f is null when the flight was not in the list, and
                                    // IsActiveFlight then returns false, so no deleted notice is
                                    // sent.
                                    if (IsActiveFlight(f))
                                    {
                                        _scannerService.ActiveFlightData.State = FlightStateEnum.Closed;
                                        MessagingCenter.Send(_scannerService, ITBRSScannerServiceMessages.ActiveFlightDeleted.ToString());
                                    }
                                }
                            }
                            break;

                        case nameof(FlightDto):
                            {
                                var obj = JsonConvert.DeserializeObject<FlightDto>(upd.Data.ToString());

                                var f = _scannerService.TodaysFlights.Where(x => x.Id == obj.Id).FirstOrDefault();

                                // Only Update and Delete are handled for FlightDto; other actions
                                // leave the lists as they are.
                                if (upd.Action == UpdateDto.ActionEnum.Update)
                                {
                                    if (f != null)
                                    {
                                        _mapper.Map(obj, f);

                                        // Full flight data reaches ActiveFlightData only for the
                                        // active flight; other flights get the mapped list entry
                                        // and no change notice.
                                        if (IsActiveFlight(f))
                                        {
                                            // Mapped separately because ActiveFlightData and the
                                            // list entry can be different objects.
                                            _mapper.Map(obj, _scannerService.ActiveFlightData);
                                            if (f.State != FlightStateEnum.Open && f.State != FlightStateEnum.ReadyToClose)
                                            {
                                                _scannerService.TodaysFlights.Remove(f);
                                                _scannerService.ActiveFlightData.State = FlightStateEnum.Closed;
                                                MessagingCenter.Send(_scannerService, ITBRSScannerServiceMessages.ActiveFlightClosed.ToString());
                                            }
                                            else
                                            {
                                                f.RaisePropertyChanged("");
                                            }
                                        }

                                    }
                                }
                                else if (upd.Action == UpdateDto.ActionEnum.Delete)
                                {
                                    if (f != null)
                                        _scannerService.TodaysFlights.Remove(f);

                                    // Same rule as for summaries: only a flight found in the list
                                    // can raise the deleted notice.
                                    if (IsActiveFlight(f))
                                    {
                                        _scannerService.ActiveFlightData.State = FlightStateEnum.Closed;
                                        MessagingCenter.Send(_scannerService, ITBRSScannerServiceMessages.ActiveFlightDeleted.ToString());
                                    }
                                }
                            }
                            break;
                        case nameof(LocationDto):
                            {
                                // Location entries decide by their own FlightId, not by the
                                // channel's flightId.
                                ProcessLocationUpdate(upd);
                            }
                            break;
                        case nameof(LocationSummaryDto):
                            {
                                var obj = JsonConvert.DeserializeObject<LocationSummaryDto>(upd.Data.ToString());

                                break;
                            }
                        case nameof(PaxSummaryDto):
                            {
                                var obj = JsonConvert.DeserializeObject<PaxSummaryDto>(upd.Data.ToString());

                                break;
                            }
                        case nameof(BELVERIXBagData):
                            // Plain bag entries carry their own FlightId, so they apply regardless
                            // of the channel.
                            ProcessBagUpdate(upd);
                            updCnt++;
                            break;
                    }
                }

                if (updCnt > 0)
                {
                    // Runs after all entries so counts reflect the whole message.
                    _scannerService.UpdateBagCounts();
                }
                if (flightId != 0)
                {
                    // TrySetResult lets repeated flight messages complete the same waiter without
                    // throwing; the null check covers pushes arriving before any ActivateFlight.
                    _flightDataApplied?.TrySetResult(true);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Compares by Id only, so a list entry and ActiveFlightData count as the same flight even
        /// as distinct objects; false whenever either side is null.
        /// </summary>
        private bool IsActiveFlight(BELVERIXFlightData? obj)
        {
            return (obj != null && _scannerService.ActiveFlightData != null && _scannerService.ActiveFlightData.Id == obj.Id);
        }

        private void ProcessLocationUpdate(UpdateDto upd)
        {
            // Changes for flights other than the active one are ignored, since only its locations
            // are kept.
            var obj = JsonConvert.DeserializeObject<LocationDto>(upd.Data.ToString());
            if (_scannerService.ActiveFlightData != null && obj.FlightId == _scannerService.ActiveFlightData.Id)
            {
                if (upd.Action == UpdateDto.ActionEnum.Create)
                {
                    var b = _mapper.Map<BELVERIXLocationData>(obj);
                    _scannerService.Locations.Add(b);
                }
                else if (upd.Action == UpdateDto.ActionEnum.Delete)
                {
                    var tmp = _scannerService.Locations.Where(x => x.Id == obj.Id).FirstOrDefault();
                    _scannerService.Locations.Remove(tmp);
                }
                else if (upd.Action == UpdateDto.ActionEnum.Update)
                {
                    var tmp = _scannerService.Locations.Where(x => x.Id == obj.Id).FirstOrDefault();
                    if (tmp != null)
                    {
                        // An Update can delete by flag, handled like a Delete action.
                        if (obj.IsDeleted)
                        {
                            _scannerService.Locations.Remove(tmp);
                        }
                        else
                        {
                            _mapper.Map(obj, tmp);
                            // Raised after mapping so bindings see the location's new values at
                            // once.
                            tmp.RaisePropertyChangedEvent();
                        }
                    }
                }
            }
        }

        private void ProcessBagWithDetailsUpdate(UpdateDto upd, int flightId)
        {
            var data = JsonConvert.DeserializeObject<BagWithDetailsDto>(upd.Data.ToString());

            // Uses the channel's flight id, so details arriving on "ActiveFlights" (flightId 0)
            // are ignored unless an active flight had Id 0.
            if (_scannerService.ActiveFlightData != null && flightId == _scannerService.ActiveFlightData.Id)
            {
                if (upd.Action == UpdateDto.ActionEnum.Create)
                {
                    // A Create is matched by TagNr rather than Id, so a bag already present with
                    // the same tag is merged into instead of duplicated.
                    var b = _scannerService.Bags.Where(x => x.TagNr == data.TagNr).FirstOrDefault();
                    if (b != null)
                    {
                        //just update detailsField
                        _mapper.Map(data, b);
                        b.RaisePropertyChanged();
                    }
                    else
                    {
                        var b2 = _mapper.Map<BELVERIXBagData>(data);
                        // The DTO has no flight id, so the new bag takes the channel's.
                        b2.FlightId = flightId;
                        _scannerService.Bags.Add(b2);
                    }
                }
                else if (upd.Action == UpdateDto.ActionEnum.Delete)
                {
                    // Delete matches by Id, unlike Create.
                    var tmp = _scannerService.Bags.Where(x => x.Id == data.Id).FirstOrDefault();
                    _scannerService.Bags.Remove(tmp);
                }
                else if (upd.Action == UpdateDto.ActionEnum.Update)
                {
                    //recievinLocation bags are created, data is only send, if by aniother user (if not this scanner is updted by response)
                    var b = _scannerService.Bags.Where(x => x.Id == data.Id).FirstOrDefault();
                    // Updates for bags not in the list are dropped rather than added.
                    if (b != null)
                    {
                        _mapper.Map(data, b);
                        b.RaisePropertyChanged();
                    }
                }

            }
        }

        private void ProcessBagUpdate(UpdateDto upd)
        {
            // The whole bag object is deserialized, and on Create it is stored directly without
            // going through the mapper.
            var data = JsonConvert.DeserializeObject<BELVERIXBagData>(upd.Data.ToString());

            // Filters by the bag's own FlightId, so these entries apply on any channel.
            if (_scannerService.ActiveFlightData != null && data.FlightId == _scannerService.ActiveFlightData.Id)
            {
                if (upd.Action == UpdateDto.ActionEnum.Create)
                {
                    var b = _scannerService.Bags.Where(x => x.TagNr == data.TagNr).FirstOrDefault();
                    if (b != null)
                    {
                        //just update detailsField
                        _mapper.Map(data, b);
                        b.RaisePropertyChanged();
                    }
                    else
                    {
                        _scannerService.Bags.Add(data);
                    }
                }
                else if (upd.Action == UpdateDto.ActionEnum.Delete)
                {
                    var tmp = _scannerService.Bags.Where(x => x.Id == data.Id).FirstOrDefault();
                    _scannerService.Bags.Remove(tmp);
                }
                else if (upd.Action == UpdateDto.ActionEnum.Update)
                {
                    //recievinLocation bags are created, data is only send, if by aniother user (if not this scanner is updted by response)
                    var b = _scannerService.Bags.Where(x => x.Id == data.Id).FirstOrDefault();
                    if (b != null)
                    {
                        // An Update flagged IsDeleted removes the bag, as in
                        // ProcessLocationUpdate; the with-details path has no such check.
                        if (data.IsDeleted)
                        {
                            _scannerService.Bags.Remove(b);
                        }
                        else
                        {
                            _mapper.Map(data, b);
                            b.RaisePropertyChanged();
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Checked before any token work, so calls made while offline fail at once with a
        /// ScannerServiceException instead of a hub error.
        /// </summary>
        private void ThrowIfNotConnected()
        {
            if (hubConnection.State != HubConnectionState.Connected)
            {
                throw new ScannerServiceException("Connection lost");
            }
        }
        /// <summary>
        /// Receives exceptions from the fire-and-forget update handling set up in InitSignalRClient
        /// and only logs them, so a failed push does not stop later ones.
        /// </summary>
        public void HandleError(Exception ex)
        {
            SysLog.Write(SysLogSeverity.Error, $"{GetType().Name}.HandleError: {ex.Message}");
        }

    #region Invoke

    /// <summary>
    /// Each wrapper forwards to the hub with the same arguments and routes every failure through
    /// HandleStandardExceptions, so callers see AuthenticationException or ClientArgsException for
    /// marked server errors.
    /// </summary>
    private async Task<TResult> InvokeAsync<TResult>(string methodName, CancellationToken cancellationToken = default)
    {
        try
        {
            return await hubConnection.InvokeAsync<TResult>(methodName, cancellationToken);
        }
        catch (Exception ex)
            {
            throw this.HandleStandardExceptions(ex);
        }
    }

    private async Task<TResult> InvokeAsync<TResult>(string methodName, object? arg1, CancellationToken cancellationToken = default)
    {
        try
        {
            return await hubConnection.InvokeAsync<TResult>(methodName, arg1, cancellationToken);
        }
        catch (Exception ex)
        {
            throw this.HandleStandardExceptions(ex);
        }
    }

    private async Task<TResult> InvokeAsync<TResult>(string methodName, object? arg1, object? arg2, CancellationToken cancellationToken = default)
    {
        try
        {
            return await hubConnection.InvokeAsync<TResult>(methodName, arg1, arg2, cancellationToken);
        }
        catch (Exception ex)
        {
            throw this.HandleStandardExceptions(ex);
        }
    }

    private async Task<TResult> InvokeAsync<TResult>(string methodName, object? arg1, object? arg2, object? arg3, CancellationToken cancellationToken = default)
    {
        try
        {
            return await hubConnection.InvokeAsync<TResult>(methodName, arg1, arg2, arg3, cancellationToken);
        }
        catch (Exception ex)
        {
            throw this.HandleStandardExceptions(ex);
        }
    }

    private async Task<TResult> InvokeAsync<TResult>(string methodName, object? arg1, object? arg2, object? arg3, object? arg4, CancellationToken cancellationToken = default)
    {
        try
        {
            return await hubConnection.InvokeAsync<TResult>(methodName, arg1, arg2, arg3, arg4, cancellationToken);
        }
        catch (Exception ex)
        {
            throw this.HandleStandardExceptions(ex);
        }
    }

    /// <summary>
    /// Non-generic wrappers exist for zero, one and two arguments and ignore any hub result.
    /// </summary>
    private async Task InvokeAsync(string methodName, object? arg1, object? arg2, CancellationToken cancellationToken = default)
    {
        try
        {
            await hubConnection.InvokeAsync(methodName, arg1, arg2, cancellationToken);
        }
        catch (Exception ex)
        {
            throw this.HandleStandardExceptions(ex);
        }
    }

    private async Task InvokeAsync(string methodName, CancellationToken cancellationToken = default)
        {
            try
            {
                await this.hubConnection.InvokeAsync(methodName, cancellationToken);
            }
            catch (Exception ex)
            {
                throw this.HandleStandardExceptions(ex);
            }
        }

        private async Task InvokeAsync(string methodName, object? arg1, CancellationToken cancellationToken = default)
        {
            try
            {
                await this.hubConnection.InvokeAsync(methodName, arg1, cancellationToken);
            }
            catch (Exception ex)
            {
                throw this.HandleStandardExceptions(ex);
            }
        }
        #endregion

        /// <summary>
        /// Looks for markers in a HubException message; "Authentication:" is 15 characters, so "x
        /// Authentication: expired" gives " expired", and "Client:" is 7. An authentication error
        /// also clears the token everywhere and logs the scanner out.
        /// </summary>
        private Exception HandleStandardExceptions(Exception ex)
        {
            if (ex is HubException)
            {
                var ind = ex.Message.IndexOf("Authentication:");
                if (ind >= 0)
                {
                    Soltetia.BELVERIX.DorreRo.Helpers.Settings.Current.AccessToken = _accessToken = "";
                    _scannerService.IsLoggedIn = false;
                    return new AuthenticationException(ex.Message.Substring(ind + 15));
                }

                // Checked only when no authentication marker was found, so a message with both
                // becomes an AuthenticationException.
                ind = ex.Message.IndexOf("Client:");
                if (ind >= 0)
                {
                    return new ClientArgsException(ex.Message.Substring(ind + 7));
                }
            }
            // Hub errors without a marker and every other exception type come back unchanged for
            // the caller to rethrow.
            return ex;
        }
    }
}
