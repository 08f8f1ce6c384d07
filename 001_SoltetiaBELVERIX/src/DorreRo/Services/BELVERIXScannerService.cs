/*
 * Runs the scanner's client side against a baggage server. Start picks one of two connectors by
 * LegacyServer, then loops: it takes ScannerWorkItem objects from a priority queue, runs DoWork
 * and queues each again after the delay in milliseconds it returns. On the legacy server these
 * items poll today's flights, the active flight's bags and its locations; on both servers
 * SendUpdatesToServerWorkItem drains the persistent message queue. ProcessTag checks a scanned tag
 * against the flight, the mode and the chosen location, changes the local bag and writes it to
 * that queue, and the server's reply is merged back through UpdateBagsList. Login, ActivateFlight
 * and the work items share IsLoggedIn, IsConnected, ActiveFlightData and ServerSettings, and Start
 * must run first because it creates Connector, pMsgQueue and the run cancellation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Soltetia.BELVERIX.DataLayer;
using Soltetia.BELVERIX.MessageHandler;
using Soltetia.BELVERIX.DorreRo.Helpers;
using Soltetia.BELVERIX.DorreRo.Models;
using Caliburn.Micro;

namespace Soltetia.BELVERIX.DorreRo.Services
{
    /// <summary>
    /// Business/communications layer for the Belverix Scanner App.
    /// </summary>
    public class BELVERIXScannerService : PropertyChangedBase, ITBRSScannerService
    {
        /// <summary>
        /// The path to the BRString Service.
        /// </summary>
        public static readonly string ScannerServicePath = "/BELVERIX/Soltetia.BELVERIX.MessageHandler/ScannerService/";

        /// <summary>
        /// HostBaseUpdateUrl swaps this in for ScannerServicePath, so both paths share the server's
        /// scheme, host and port.
        /// </summary>
        public static readonly string wwwServicePath = "/BELVERIX/wwwservice/";

        // Version Soltetia.BELVERIX.DataLayer 1.3.0.22 has a change to GetTodaysFlightsFromULD to disable workaround to only get todays flights from ULD Nrs.
        private static Version serverGetTodaysFlightsByULDNrMinimumVersion = new Version("1.0.3.0");
        // Version Soltetia.BELVERIX.DataLayer 1.3.0.23 has a client action to send a 'Delete' as a LocationData message with IsDeleted true.
        private static Version serverDeleteLocationMinimumVersion = new Version("1.0.3.3");

        /// <summary>
        /// Holds the rebuilt service URI, never the value as handed to the setter.
        /// </summary>
        private Uri _HostUri;
        public Uri HostUri
        {
            get
            {
                return _HostUri;
            }
            set
            {
                // The change test compares the incoming URI with the stored, rebuilt one. Handing
                // in a bare host URI again therefore still rebuilds it and notifies again.
                if (_HostUri != value)
                {
                    string s = String.Format("{0}://{1}:{2}{3}", value.Scheme, value.Host, value.Port, ScannerServicePath);
                    _HostUri = new Uri(s);
                    NotifyOfPropertyChange("HostUri");
                }
            }
        }

        public string HostBaseUpdateUrl
        {
            get
            {
                return HostUri.ToString().Replace(ScannerServicePath, wwwServicePath);
            }
        }

        /// <summary>
        /// Start reads this as the authority part, "host:port" with no scheme; the scheme comes
        /// from SecureConnection.
        /// </summary>
        public string HostAndPort { get; set; }
        /// <summary>
        /// Must be set before Start. True builds TBRSWCFConnector and lets the polling work items
        /// run. False builds BELVERIXSignalRConnector, and those polling items return 0 at once, so
        /// they are not rescheduled.
        /// </summary>
        public bool LegacyServer { get; set; }
        public bool SecureConnection { get; set; }
        /// <summary>
        /// Picked by Start from LegacyServer; every server call goes through it.
        /// </summary>
        ITBRSServerConnector Connector;
        /// <summary>
        /// Created by Start and cancelled by Stop. Its token goes to the connector's RunAsync and,
        /// through RunToken, to every connector call.
        /// </summary>
        CancellationTokenSource RunCancellation;
        /// <summary>
        /// Falls back to CancellationToken.None before Start, so Stop cannot cancel connector calls
        /// made then.
        /// </summary>
        CancellationToken RunToken => RunCancellation == null ? CancellationToken.None : RunCancellation.Token;


        /// <summary>
        /// Counts non-fatal send faults across messages, and only a successful send resets it to 0.
        /// Once it passes MaxSendUpdatesRetryCount, the top message moves to the bad queue.
        /// </summary>
        private int SendUpdatesRetryCount = 0;
        private int MaxSendUpdatesRetryCount = 5;
        private TimeSpan DefaultSendTimeout = TimeSpan.FromSeconds(Soltetia.BELVERIX.DorreRo.Helpers.Settings.Current.SendTimeoutSeconds);
        private TimeSpan DefaultOpenTimeout = TimeSpan.FromSeconds(Soltetia.BELVERIX.DorreRo.Helpers.Settings.Current.OpenTimeoutSeconds);
        /// <summary>
        /// Start reads this field and QMax once, when it builds pMsgQueue, so changing either
        /// afterwards does not affect the running queue.
        /// </summary>
        public string QueueRootDir = "qdir";
        public int  QMax = Soltetia.BELVERIX.DorreRo.Helpers.Settings.Current.QMax;
        public string TimeServer = Soltetia.BELVERIX.DorreRo.Helpers.Settings.Current.TimeServer;

        /// <summary>
        /// Created and initialized in Start. It holds the bag updates written by ProcessTag until
        /// SendUpdatesToServerWorkItem sends them, so any member that touches it needs Start to
        /// have run.
        /// </summary>
        public PersistentMessageQueue<BELVERIXBagData> pMsgQueue { get; private set; }

        /// <summary>
        /// Each value is the priority slot an item is queued in, and Count is the number of slots
        /// the queue is built with. A new priority therefore needs Count raised above it.
        /// ActivateFlight uses AssignFlight for the location and bag polls.
        /// </summary>
        public class WorkPriorities
        {
            public const int AssignFlight = 0;
            public const int High = 1;
            public const int GetUpdates = 2;
            public const int TodaysFlight = 3; 
            public const int SendUpdates = 4;
            public const int Count = 5;
        }
        private PriorityQueue<ScannerWorkItem> WorkItems = new PriorityQueue<ScannerWorkItem>(WorkPriorities.Count);
        /// <summary>
        /// A unit of background work run by Start's loop; every subclass reads and writes the
        /// service's state through scannerService.
        /// </summary>
        abstract class ScannerWorkItem
        {
            protected readonly BELVERIXScannerService scannerService;
            public ScannerWorkItem(BELVERIXScannerService parent)
            {
                this.scannerService = parent;
            }
            /// <summary>
            /// Returns the delay in milliseconds before the item runs again. Start's loop requeues
            /// it only when the value is not 0, so returning 0 ends the item.
            /// </summary>
            public abstract Task<int> DoWork();
            /// <summary>
            /// The delay used when DoWork throws up to Start's loop; the default of 0 drops the
            /// item after an uncaught exception.
            /// </summary>
            public virtual int RescheduleAfterException
            {
                get { return 0; }
            }
            /// <summary>
            /// Start's loop passes this to WorkItems.Queue each time it reschedules the item.
            /// </summary>
            public virtual bool SingleInstance
            {
                get { return true; }
            }
            /// <summary>
            /// There are several special fault types handlded in this code.
            /// First we must Login (SecurityToken is not valid).
            /// Second thing not handled is a Handled Exception that is not invalid login but still fatal for this action. message is returned with just ShowMessage
            /// Third an Unhadnlded Exception - this should not happen on the server. For example a timeout, no connection. etc.
            /// If not handled here this exception SHOULD percolate upwards.
            /// </summary>
            /// <param name="faultex">A WCF FaultException</param>
            /// <returns>true if this exception was handled by this method.</returns>
            public bool HandleStandardFaultException(FaultException faultex)
            {
                // Fault code names are compared exactly. Both handled codes prove the server
                // answered, so IsConnected is set true while the login is dropped.
                if (faultex.Code.Name == "Client.Authentication")
                {
                    scannerService.IsLoggedIn = false;
                    scannerService.IsConnected = true;
                    // broadcast a general message that the server wants a login now.
                    MessagingCenter.Send<ITBRSScannerService>(scannerService, ITBRSScannerServiceMessages.MustLogin.ToString());
                    return true;
                }
                // NotAuthorized shows the code and reason as an error instead of asking for a
                // login. It still clears IsLoggedIn, which holds back SendUpdatesToServerWorkItem
                // and the bag and location polls until the next Login.
                if (faultex.Code.Name == "Client.NotAuthorized")
                {
                    scannerService.IsLoggedIn = false;
                    scannerService.IsConnected = true;
                    MessagingCenter.Send<ITBRSScannerService, string>(scannerService, ITBRSScannerServiceMessages.ShowErrorMessage.ToString(), String.Format("{0}:{1}", faultex.Code.Name, faultex.Reason));

                    return true;
                }
                return false;
            }

            /// <summary>
            /// Threshold for IsFatalFaultException: below this server version, a Server.Exception
            /// fault counts as non-fatal.
            /// </summary>
            static Version serverNonfatalExceptionsVersion = new Version("1.0.1.2");
            public bool IsFatalFaultException(FaultException faultex)
            {
                if (faultex.Code.Name == "Server.Exception" && (!System.Version.TryParse(scannerService.ServerVersion, out var serverVersion) || serverVersion < serverNonfatalExceptionsVersion))
                {
                    return false;
                }
                else if (faultex.Code.Name == "Server.NonfatalException")
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Legacy-only poll that replaces TodaysFlights with today's flights. It runs every 30 s
        /// while connected and every 2 s after a connection failure.
        /// </summary>
        private class GetTodaysFlightsWorkItem : ScannerWorkItem
        {
            public GetTodaysFlightsWorkItem(BELVERIXScannerService parent) : base( parent)
            {
            }
            public override async Task<int> DoWork()
            {
                // With SignalR the server pushes today's flights; only the legacy server is polled.
                if (scannerService.LegacyServer == false)
                    return 0;
                try
                {
                    // Passing clear true replaces the whole list. UpdateTodaysFlightList also
                    // swaps or closes the active flight depending on whether the result contains
                    // it.
                    scannerService.UpdateTodaysFlightList(await scannerService.GetTodaysFlightsByTypeAsync(null), true);
                    scannerService.IsConnected = true; // YESSS

                }
                catch (FaultException fex)
                {
                    // A fault still proves the server answered, so the next poll waits the
                    // connected delay.
                    scannerService.IsConnected = true; // YESSS

                    if (HandleStandardFaultException(fex) == false)
                    {
                        SysLog.Write(SysLogSeverity.Error, GetType().Name + ".DoWork() " + fex.GetType().Name + " Exception: " + fex.Message);
                        MessagingCenter.Send<ITBRSScannerService, string>(scannerService, ITBRSScannerServiceMessages.ShowErrorMessage.ToString(), String.Format("{0}:{1}", fex.Code.Name, fex.Reason));
                    }
                }
                catch (Exception ex)
                {
                    // Only the first failure after being connected is logged, so an unreachable
                    // server polled every 2 s does not fill the log.
                    if (scannerService.IsConnected)
                    {
                        SysLog.Write(SysLogSeverity.Error, GetType().Name + ".DoWork() " + ex.GetType().Name + " Exception: " + ex.Message);
                    }
                    scannerService.IsConnected = false;
                }
                // Worked delays: a success or a fault gives 30000 ms, and any other exception
                // gives 2000 ms.
                return scannerService.IsConnected ? 30 * 1000 : 2 * 1000;
            }
        }

        /// <summary>
        /// Sends the queued bag updates one at a time from the top of pMsgQueue. Each is removed
        /// only after the server accepted it, so a failed or interrupted send leaves it queued for
        /// the next run.
        /// </summary>
        private class SendUpdatesToServerWorkItem : ScannerWorkItem
        {
            public SendUpdatesToServerWorkItem(BELVERIXScannerService parent) : base(parent)
            {
            }
            public override async Task<int> DoWork()
            {
                BELVERIXBagData bag = null;
                // The loop peeks at the top message without removing it. It gives way as soon as
                // HighPriorityCount for SendUpdates is nonzero, and it also ends when the queue
                // returns no message.
                while (scannerService.WorkItems.HighPriorityCount(WorkPriorities.SendUpdates) == 0 && (bag = await scannerService.pMsgQueue.GetObjectFromTopOfQueue()) != null)
                {
                    FaultException fex = null;
                    try
                    {
                        // While logged out, the message stays queued and the item tries again in
                        // 10 s; Login also queues the sender again.
                        if (scannerService.IsLoggedIn == false)
                        {
                            return 10 * 1000;
                        }
                        SysLog.Write(SysLogSeverity.Info, String.Format("Calling UpdateBagByFlightId({0},{1})", bag.TagNr, bag.FlightId));
                        var nb = new BELVERIXBagData[1];
                        // The server's copy of the bag is wrapped in a one-element array for
                        // UpdateBagsList.
                        nb[0] = await scannerService.UpdateBagByFlightIdAsync(bag, bag.FlightId);
                        SysLog.Write(SysLogSeverity.Info, String.Format("Completed UpdateBagByFlightId({0},{1})", bag.TagNr, bag.FlightId));

                        // A success resets the shared retry count, so the next fault starts
                        // counting from 1 again.
                        scannerService.SendUpdatesRetryCount = 0;
                        scannerService.IsConnected = true; // YESSS
                        // The message is removed only after the server call returned, so a throw
                        // above leaves it to be sent again.
                        await scannerService.pMsgQueue.RemoveObjectFromTopOfQueue();
                        // Passing fromUpdateBag true lets the reply overwrite the local bag even
                        // while it holds a queued message id, and it leaves Bags.LastUpdateSeqNr
                        // where it was.
                        scannerService.UpdateBagsList(nb, false, true);
                        scannerService.NotifyOfPropertyChange("MsgQueueCount");
                        nb = null;
                    }
                    catch (FaultException ex)
                    {
                        // Kept for the shared handling below. SignalR refusals reach the same
                        // handling by being wrapped in a FaultException that carries their
                        // message.
                        fex = ex;
                    }
                    catch (AuthenticationException)
                    {
                        // SignalR: the token was refused, the server was reached.
                        scannerService.IsConnected = true;
                        MessagingCenter.Send<ITBRSScannerService>(scannerService, ITBRSScannerServiceMessages.MustLogin.ToString());
                        return 10 * 1000;
                    }
                    catch (Exception ex) when (ex is ClientArgsException || ex is Microsoft.AspNetCore.SignalR.HubException)
                    {
                        // SignalR: the server refused the update; handled below as a fault.
                        fex = new FaultException(ex.Message);
                    }
                    catch (Exception ex)
                    {
                        if (scannerService.IsConnected)
                        {
                            SysLog.Write(SysLogSeverity.Error, GetType().Name + ".DoWork() " + ex.GetType().Name + " Exception: " + ex.Message);
                        }
                        scannerService.IsConnected = false;
                        // The message stays queued, and the next try comes in 10 s.
                        return 10 * 1000;
                    }

                    if (fex != null)
                    {
                        // Login-type faults leave the message queued and retry in 10 s, which
                        // gives Login time to run again.
                        if (HandleStandardFaultException(fex))
                        {
                            return 10 * 1000;
                        }
                        else if (IsFatalFaultException(fex) || ++scannerService.SendUpdatesRetryCount > scannerService.MaxSendUpdatesRetryCount)
                        {
                            // The bag is found by Id when it has one, otherwise by tag number.
                            // Clearing QueudMessageId lets later polls overwrite the bag again,
                            // since UpdateBagsList skips bags still marked as queued.
                            var updbag = scannerService.Bags.FirstOrDefault(thisBag => (thisBag.Id != 0 && thisBag.Id == bag.Id) ||
                                                                                       (thisBag.Id == 0 && thisBag.TagNr == bag.TagNr));
                            if (updbag != null)
                                updbag.QueudMessageId = null;

                            // Reached when the fault is fatal or the retry count went past the
                            // limit of 5. The sixth non-fatal fault counted since the last success
                            // moves the top message aside, so it no longer holds back the messages
                            // behind it.
                            await scannerService.pMsgQueue.MoveFromTopOfQueueToBad();

                            SysLog.Write(SysLogSeverity.Warning, String.Format("SendUpdatesToServerWorkItem.DoWork() fault: {0} retry:{1} moved message to bad", fex.ToString(), scannerService.SendUpdatesRetryCount));
                            scannerService.NotifyOfPropertyChange("MsgQueueCount");
                            return 10 * 1000;
                        }
                        else
                        {
                            SysLog.Write(SysLogSeverity.Warning, String.Format("SendUpdatesToServerWorkItem.DoWork() fault: {0} retry:{1}", fex.ToString(), scannerService.SendUpdatesRetryCount));
                            // The fault is non-fatal and under the limit, so the same top message
                            // is retried in 3 s.
                            return 3 * 1000;
                        }
                    }
                }

                // Reached when the queue is empty or a higher-priority item is waiting.
                return 5 * 1000;
            }

            /// <summary>
            /// An uncaught exception from DoWork reschedules this item in 10 s instead of dropping
            /// it, as the base default would.
            /// </summary>
            public override int RescheduleAfterException
            {
                get { return 10 * 1000; }
            }
        }

        /// <summary>
        /// Legacy-only poll, every 10 s, that fetches the active flight's bags changed since
        /// Bags.LastUpdateSeqNr and merges them into Bags. It does nothing while logged out or when
        /// no flight is active.
        /// </summary>
        private class GetBagsWorkItem : ScannerWorkItem
        {
            public GetBagsWorkItem( BELVERIXScannerService parent) : base(parent)
            {
            }
            public override async Task<int> DoWork()
            {
                if (scannerService.LegacyServer == false)
                    return 0;
                try
                {
                    if (scannerService.IsLoggedIn)
                    {
                        BELVERIXFlightData afl = scannerService.ActiveFlightData;
                        if (afl != null)
                        {
                            // A value of 0 means nothing has been loaded for this flight yet; the
                            // result then replaces the whole list instead of being merged.
                            long lastUpdate = scannerService.Bags.LastUpdateSeqNr;
                            BELVERIXBagData[] ba = await scannerService.GetBagsByFlightIdAsync(afl.Id, lastUpdate);
                            scannerService.IsConnected = true;
                            // This is a reference check. If ActiveFlightData changed during the
                            // call, even to a new object with the same Id from
                            // UpdateTodaysFlightList, the result is discarded and fetched again on
                            // the next run. An empty delta is skipped unless this is the first
                            // load.
                            if (afl == scannerService.ActiveFlightData && (ba.Length > 0 || lastUpdate == 0))
                            {
                                lastUpdate = scannerService.UpdateBagsList(ba, lastUpdate == 0, false);
                            }
                        }
                    }
                }
                catch (FaultException fex)
                {
                    if (HandleStandardFaultException(fex) == false)
                    {
                        SysLog.Write(SysLogSeverity.Error, GetType().Name + ".DoWork() " + fex.GetType().Name + " Exception: " + fex.Message);
                        MessagingCenter.Send<ITBRSScannerService, string>(scannerService, ITBRSScannerServiceMessages.ShowErrorMessage.ToString(), String.Format("{0}:{1}", fex.Code.Name, fex.Reason));
                    }
                }
                catch (Exception ex)
                {
                    if (scannerService.IsConnected)
                    {
                        SysLog.Write(SysLogSeverity.Error, GetType().Name + ".DoWork() " + ex.GetType().Name + " Exception: " + ex.Message);
                    }
                    scannerService.IsConnected = false;
                }
                // The same 10 s delay applies after a success, a fault and a lost connection.
                return 10*1000;
            }
        }

        /// <summary>
        /// Legacy-only poll, every 10 s, that mirrors GetBagsWorkItem for Locations. On every run
        /// it also reloads the active flight's baggage subtypes for its carrier.
        /// </summary>
        private class GetLocationsWorkItem : ScannerWorkItem
        {
            public GetLocationsWorkItem(BELVERIXScannerService parent) : base(parent)
            {
            }
            public override async Task<int> DoWork()
            {
                if (scannerService.LegacyServer == false)
                    return 0;
                try
                {
                    if (scannerService.IsLoggedIn)
                    {
                        BELVERIXFlightData afl = scannerService.ActiveFlightData;
                        if (afl != null)
                        {
                            long lastUpdate = scannerService.Locations.LastUpdateSeqNr;
                            BELVERIXLocationData[] la = await scannerService.GetLocationsByFlightIdAsync(afl.Id, lastUpdate);
                            // The same reference check as in GetBagsWorkItem discards the result
                            // if the active flight object changed during the call.
                            if (afl == scannerService.ActiveFlightData)
                            {
                                if (la.Length > 0 || lastUpdate == 0)
                                {
                                    lastUpdate = scannerService.UpdateLocationsList(la, lastUpdate == 0);
                                }
                                // Reloaded on each poll even when no location changed. The carrier
                                // is taken from the flight's Flight string.
                                afl.BaggageSubTypesData = await scannerService.GetBaggageSubTypesAsync(AirlineDateTimeConverter.Carrier(afl.Flight));
                            }
                            // Set only after both calls succeed; a fault leaves IsConnected as it
                            // was.
                            scannerService.IsConnected = true;
                        }
                    }
                }
                catch (FaultException fex)
                {
                    if (HandleStandardFaultException(fex) == false)
                    {
                        SysLog.Write(SysLogSeverity.Error, GetType().Name + ".DoWork() " + fex.GetType().Name + " Exception: " + fex.Message);
                        MessagingCenter.Send<ITBRSScannerService, string>(scannerService, ITBRSScannerServiceMessages.ShowErrorMessage.ToString(), String.Format("{0}:{1}", fex.Code.Name, fex.Reason));
                    }
                }
                catch (Exception ex)
                {
                    if (scannerService.IsConnected)
                    {
                        SysLog.Write(SysLogSeverity.Error, GetType().Name + ".DoWork() " + ex.GetType().Name + " Exception: " + ex.Message);
                    }
                    scannerService.IsConnected = false;
                }
                return 10 * 1000;
            }
        }
        /// <summary>
        /// Switches the active flight. It leaves the old flight on the server, clears the local
        /// bags and locations, and reloads settings, baggage subtypes and tracking points. Then it
        /// either subscribes (SignalR) or queues the legacy location and bag polls. IsBusy is
        /// cleared by the finally, also on the early returns and when an exception is thrown.
        /// </summary>
        public async Task ActivateFlight(BELVERIXFlightData flightdata, FlightModeEnum mode, bool waitForAllServerData)
        {
            // Runs only when the Id changes or either side is null, so activating the flight
            // already active does not reload its lists.
            if (ActiveFlightData == null || flightdata == null || flightdata.Id != ActiveFlightData.Id)
            {
                try
                {
                    IsBusy = true;
                    if (ActiveFlightData != null)
                    {
                        // The old flight's channel is left; a failure here must not stop the change.
                        try
                        {
                            await Connector.DeactivateFlight(ActiveFlightData.Id, RunToken);
                        }
                        catch (Exception ex)
                        {
                            SysLog.Write(SysLogSeverity.Warning, "DeactivateFlight " + ex.GetType().Name + " Exception: " + ex.Message);
                        }
                    }
                    // The new flight is set before the server calls below, so a failing call
                    // leaves it active with empty lists.
                    ActiveFlightData = flightdata;
                    FlightMode = mode;
                    // The old flight's bags and locations must go before new data arrives, because
                    // the polls, the merges and both bag views share these collections.
                    Bags.Clear();
                    Locations.Clear();
                    RefreshFilteredBagsLists();
                    // A null flight (closed or deleted) leaves no flight active.
                    if (flightdata == null)
                        return;
                    // UpdateServerSettings also clears BaggageSubtypes, so the subtype rules are
                    // rebuilt from the newly loaded settings.
                    UpdateServerSettings(await GetSettingsAsync(0));

                    ActiveFlightData.BaggageSubTypesData = await GetBaggageSubTypesAsync(AirlineDateTimeConverter.Carrier(ActiveFlight));
                    // The tracking points for the flight's direction; the current one is kept by Id.
                    TrackingPoints.Clear();
                    foreach (TrackingPointDto tp in await Connector.GetTrackingPointsAsync(RunToken))
                    {
                        if (flightdata.IsArrival ? tp.Arrival : tp.Departure)
                            TrackingPoints.Add(tp);
                    }
                    // The lambda reads the previous CurrentTrackingPoint. The point stays selected
                    // only if one with the same Id is in the new list; otherwise it becomes null,
                    // and DefaultTrackingPoint falls back to the first point.
                    CurrentTrackingPoint = TrackingPoints.FirstOrDefault(tp => CurrentTrackingPoint != null && tp.Id == CurrentTrackingPoint.Id);
                    // IsTrackingEnabled is computed from TrackingPoints.Count and raises no change
                    // of its own, so it is announced here.
                    NotifyOfPropertyChange(() => IsTrackingEnabled);

                    // With SignalR the server pushes the flight's bags and locations once subscribed.
                    if (LegacyServer == false)
                    {
                        await Connector.ActivateFlight(flightdata.Id, RunToken);
                        return;
                    }

                    // Locations are handled before bags. With waitForAllServerData, each poll runs
                    // inline first and its returned 10 s becomes the delay of its queued copy.
                    // Without it, both are queued with delay 0 for Start's loop.
                    var lwi = new GetLocationsWorkItem(this);
                    int time = waitForAllServerData ? await lwi.DoWork() : 0;
                    WorkItems.Queue(WorkPriorities.AssignFlight, lwi, true, time);

                    var bwi = new GetBagsWorkItem(this);
                    time = waitForAllServerData ? await bwi.DoWork() : 0;
                    WorkItems.Queue(WorkPriorities.AssignFlight, bwi, true, time);

                }
                finally
                {
                    IsBusy = false;
                }
            }
        }

        /// <summary>
        /// Runs until Stop is called. It sets up device data, the persistent queue and the
        /// connector, and starts the connector in the background. It then runs the work loop and
        /// awaits the connector once the loop ends, so the returned task completes only after Stop
        /// or a queued null item.
        /// </summary>
        public async Task Start()
        {
            // DeviceName, DeviceId and DeviceOEMInfo feed DeviceInfo, which LoginAsync sends.
            // ProcessTag also writes DeviceName into each scanned bag as ScannerId.
            DeviceName = IoC.Get<IDeviceInfo>().GetDeviceName();
            DeviceId = IoC.Get<IDeviceInfo>().GetDeviceId("BRSScanner");
            DeviceOEMInfo = IoC.Get<IDeviceInfo>().GetDeviceOEMInfo();
            // The SignalR connector resumes the session of the user saved at the last login.
            CurrentUser = Soltetia.BELVERIX.DorreRo.Helpers.Settings.Current.CurrentUser;

            // The queue is initialized before any work item runs, because
            // SendUpdatesToServerWorkItem reads its top on its first run.
            pMsgQueue = new PersistentMessageQueue<BELVERIXBagData>(QueueRootDir, QMax);
            await pMsgQueue.Initialize();

            // https when SecureConnection is set; SignalR at scheme://HostAndPort, the legacy SOAP
            // service at scheme://host:port + ScannerServicePath (the HostUri setter).
            var cancellation = RunCancellation = new CancellationTokenSource();
            Uri serverUri = new Uri(String.Format("{0}://{1}", SecureConnection ? "https" : "http", HostAndPort));
            HostUri = serverUri;
            // Connector is fixed here for the rest of the run, and every server call of this class
            // goes through it.
            Connector = LegacyServer ? (ITBRSServerConnector)new TBRSWCFConnector(this)
                : new BELVERIXSignalRConnector(IoC.Get<AutoMapper.IMapper>(), this);
            // Not awaited here: the connector runs alongside the work loop and is awaited after
            // it, so a connector failure surfaces only when Start ends.
            Task connectorRun = Connector.RunAsync(LegacyServer ? HostUri : serverUri, cancellation.Token);

            // The flight poll and the sender are seeded with delay 0; Login queues them again.
            WorkItems.Queue(WorkPriorities.TodaysFlight, new GetTodaysFlightsWorkItem(this), true, 0);
            WorkItems.Queue(WorkPriorities.SendUpdates, new SendUpdatesToServerWorkItem( this)  , true, 0);

            IsRunning = true;
            // The loop checks both the flag and the token, so either part of Stop ends it.
            while (this.IsRunning && cancellation.IsCancellationRequested == false)
            {
                try
                {
                    // Waits with a 1000 ms timeout and the run token. Anything thrown here, a
                    // cancellation included, is swallowed by the outer catch, and the loop
                    // condition then ends the loop once Stop has run.
                    PriorityQueue<ScannerWorkItem>.QueueItem qi = await WorkItems.Dequeue( 1000, cancellation.Token);
                    if (qi != null)
                    {
                        int t = 0;
                        // A queued item that is null is the quit signal and leaves the loop at
                        // once.
                        if (qi.item == null)
                            break; // Quit
                        try
                        {
                            t = await qi.item.DoWork();
                        }
                        catch (Exception ex)
                        {
                            SysLog.Write(SysLogSeverity.Error, String.Format("{0}.DoWork() exception: {1}", qi.item.GetType().Name, ex.Message));
                            // Uses the item's own fallback delay; a value of 0 drops the item.
                            t = qi.item.RescheduleAfterException;
                        }
                        // The item is rescheduled at its original priority and with its
                        // SingleInstance flag.
                        if (t != 0)
                        {
                            WorkItems.Queue(qi.prio, qi.item, qi.item.SingleInstance, t);
                        }
                    }
                }
                catch (Exception)
                {
                    // Ignore it
                }
            }
            try
            {
                // A cancellation caused by Stop is expected and swallowed; any other exception
                // from the connector propagates out of Start.
                await connectorRun;
            }
            catch (OperationCanceledException)
            {
                // Stop cancelled the connector.
            }
        }

        /// <summary>
        /// Only signals: it clears IsRunning and cancels the run token, then returns at once
        /// without waiting for Start's loop or the connector to finish.
        /// </summary>
        public Task Stop()
        {
            IsRunning = false;
            RunCancellation?.Cancel();
            return Task.CompletedTask;
        }


        bool _IsRunning;
        string _Message;

        public bool IsRunning
        {
            get
            {
                return _IsRunning;
            }
            private set
            {
                if (_IsRunning != value)
                {
                    _IsRunning = value;
                    NotifyOfPropertyChange("IsRunning");
                }
            }
        }
        public string Message
        {
            get
            {
                return _Message;
            }
            // Unlike the other setters here, this one notifies even when the value is unchanged.
            set
            {
                _Message = value;
                NotifyOfPropertyChange("Message");
            }
        }

        BELVERIXLocationData _CurrentLoadLocation = null;
        /// <summary>
        /// Both bag views filter on this location, so a change refreshes them before the property
        /// change is announced.
        /// </summary>
        public BELVERIXLocationData CurrentLoadLocation
        {
            get
            {
                return _CurrentLoadLocation;
            }
            set
            {
                if (value != _CurrentLoadLocation)
                {
                    _CurrentLoadLocation = value;
                    RefreshFilteredBagsLists();
                    NotifyOfPropertyChange("CurrentLoadLocation");
                }
            }
        }
        bool _IsConnected;
        /// <summary>
        /// Set true by any server reply, faults included, and false by connection-type exceptions
        /// in the work items.
        /// </summary>
        public bool IsConnected
        {
            get
            {
                return _IsConnected;
            }
            set
            {
                if (value != _IsConnected)
                {
                    _IsConnected = value;
                    NotifyOfPropertyChange("IsConnected");
                }
            }
        }

        bool _IsBusy;
        public bool IsBusy
        {
            get
            {
                return _IsBusy;
            }
            set
            {
                if (value != _IsBusy)
                {
                    _IsBusy = value;
                    NotifyOfPropertyChange("IsBusy");
                }
            }
        }

        bool _IsLoggedIn;
        /// <summary>
        /// Filled by UpdateSecuritySettings. A key that is absent reads as false in the
        /// Is...Allowed properties.
        /// </summary>
        private Dictionary<string, bool> InternalSecuritySettings = new Dictionary<string, bool>();
        /// <summary>
        /// The token itself stays in the connector; this only says whether it is held.
        /// </summary>
        public bool IsLoggedIn
        {
            get
            {
                return _IsLoggedIn;
            }
            set
            {
                if (value != _IsLoggedIn)
                {
                    _IsLoggedIn = value;
                    NotifyOfPropertyChange(() => IsLoggedIn);
                }
            }
        }

        string _CurrentUser = "";
        /// <summary>
        /// Start sets this from the saved settings, Login sets it to the user name and Logout
        /// empties it. ProcessTag writes it into each bag as ScannedBy.
        /// </summary>
        public string CurrentUser
        {
            get
            {
                return _CurrentUser;
            }
            private set
            {
                if (value != _CurrentUser)
                {
                    _CurrentUser = value;
                    NotifyOfPropertyChange("CurrentUser");
                }
            }
        }

        BELVERIXFlightData _ActiveFlightData;
        /// <summary>
        /// ActiveFlight is derived from this value, so both changes are announced together.
        /// </summary>
        public BELVERIXFlightData ActiveFlightData
        {
            get
            {
                return _ActiveFlightData;
            }
            set
            {
                if (value != _ActiveFlightData)
                {
                    _ActiveFlightData = value;
                    NotifyOfPropertyChange("ActiveFlightData");
                    NotifyOfPropertyChange("ActiveFlight");
                }
            }
        }

        public string ActiveFlight
        {
            get
            {
                return (ActiveFlightData == null) ? "Select flight" : ActiveFlightData.ToString();
            }
        }

        FlightModeEnum _FlighMode;
        public FlightModeEnum FlightMode
        {
            get
            {
                return _FlighMode;
            }
            set
            {
                if (value != _FlighMode)
                {
                    _FlighMode = value;
                    NotifyOfPropertyChange("FlightMode");
                }
            }
        }

        string _Version;
        /// <summary>
        /// Computed once from this class's assembly version and cached. It is sent by LoginAsync
        /// and GetAllowedUsers.
        /// </summary>
        public string Version
        {
            get
            {
                if (_Version == null)
                {
                    _Version = GetVersion();
                }
                return _Version;
            }
        }

        private string GetVersion()
        {
            return new AssemblyName(typeof(BELVERIXScannerService).GetTypeInfo().Assembly.FullName).Version.ToString();
        }

        public string DeviceName { get; protected set; }

        string _DeviceId;
        public string DeviceId
        {
            get
            {
                return _DeviceId;
            }
            private set
            {
                if (value != _DeviceId)
                {
                    _DeviceId = value;
                    NotifyOfPropertyChange("DeviceId");
                }
            }
        }
        string _DeviceOEMInfo;
        public string DeviceOEMInfo
        {
            get
            {
                return _DeviceOEMInfo;
            }
            protected set
            {
                if (value != _DeviceOEMInfo)
                {
                    _DeviceOEMInfo = value;
                    NotifyOfPropertyChange("DeviceOEMInfo");
                }
            }
        }
        /// <summary>
        /// Sent at login as DeviceId|Name|DeviceOEMInfo, with the device name cut to 15 characters;
        /// an 18-character name, for example, keeps only its first 15.
        /// </summary>
        public string DeviceInfo
        {
            get
            {
                string Name = DeviceName;
                if (Name.Length > 15)
                {
                    Name = Name.Substring(0, 15);
                }
                return DeviceId + "|" + Name + "|" + DeviceOEMInfo;
            }
        }

        DateTime _LastBagsListUpdate;
        public DateTime LastBagsListUpdate
        {
            get
            {
                return _LastBagsListUpdate;
            }
            private set
            {
                if (value != _LastBagsListUpdate)
                {
                    _LastBagsListUpdate = value;
                    NotifyOfPropertyChange("LastBagsListUpdate");
                }
            }
        }

        #region SecuritySettings - Settings from the DATABASE definign what features are enabled for various access levels.
        /// <summary>
        /// True if the user has rights to edit Location data (such as bag tag ranges etc.)
        /// </summary>
        public bool IsEditLocationsAllowed
        {
            get
            {
                Boolean r;
                // TryGetValue leaves r false when the key is missing.
                InternalSecuritySettings.TryGetValue("IsEditLocationsAllowed", out r);
                return r;
            }
        }
        /// <summary>
        /// True if the user has rights to delete Location data.
        /// </summary>
        public bool IsDeleteLocationsAllowed
        {
            get
            {
                Boolean r;
                InternalSecuritySettings.TryGetValue("IsDeleteLocationsAllowed", out r);
                return r;
            }
        }
        public Dictionary<string, bool> SecuritySettings
        {
            get
            {
                return InternalSecuritySettings;
            }
        }
        /// <summary>
        /// Replaces all security settings at once, and a null list leaves them all false.
        /// Dictionary.Add throws ArgumentException on a duplicate key, which leaves the settings
        /// partly filled and the two properties not announced.
        /// </summary>
        public void UpdateSecuritySettings(IEnumerable<KeyValuePair<string,bool>> settings)
        {
            InternalSecuritySettings.Clear();
            if (settings != null)
            {
                foreach (KeyValuePair<string, bool> kv in settings)
                {
                    InternalSecuritySettings.Add(kv.Key, kv.Value);
                }
            }
            NotifyOfPropertyChange(() => IsEditLocationsAllowed);
            NotifyOfPropertyChange(() => IsDeleteLocationsAllowed);
        }
        #endregion

        #region ServerSettings - various settings in the Database, including those from Sitatex to determine how to use the system.

        /// <summary>
        /// ServerVersion may be an empty string, which the version comparisons take as older than
        /// any version; every version comparison depends on GetSettings having been loaded.
        /// </summary>
        NameValueCollection ServerSettings = new NameValueCollection();

        string _AirportCode = ""; // The 3L Location
        /// <summary>
        /// Cached only once the value is non-empty, so a missing setting is looked up again on
        /// every read; UpdateServerSettings empties the cache.
        /// </summary>
        public string AirportCode
        {
            get
            {
                if(String.IsNullOrEmpty(_AirportCode))
                { 
                    _AirportCode =  ServerSettings["AirportCode"];
                }
                return _AirportCode;
            }
        }

        public string ServerVersion
        {
            get
            {
                return ServerSettings["_Version"]??""; // if server is too old, return no version.
            }
        }

        public string BaggageSubtypeToExceptionData
        {
            get
            {
                return ServerSettings["BaggageSubtypeToExceptionData"] ?? "";
            }
        }

        /// <summary>
        /// Setting values are parsed with Boolean.TryParse, so a missing entry, or any text other
        /// than true or false (case ignored), reads as false.
        /// </summary>
        public bool ScanBagBeforeSelectLocation
        {
            get
            {
                Boolean b;
                Boolean.TryParse(ServerSettings["ScanBagBeforeSelectLocation"], out b);
                return b;
            }
        }
        public bool SeparateOnBagDestination
        {
            get
            {
                Boolean b;
                Boolean.TryParse(ServerSettings["SeparateOnBagDestination"], out b);
                return b;
            }
        }
        public string ArrivalUnloadLocations
        {
            get
            {
                return ServerSettings["ArrivalUnloadLocations"] ?? "";
            }
        }
        public bool AlwaysAllowFreeLoadUnload
        {
            get
            {
                Boolean b;
                Boolean.TryParse(ServerSettings["AlwaysAllowFreeLoadUnload"], out b);
                return b;
            }
        }
        public bool AlwaysAllowUnload
        {
            get
            {
                Boolean b;
                Boolean.TryParse(ServerSettings["AlwaysAllowUnload"], out b);
                return b;
            }
        }

        /// <summary>
        /// Replaces all server settings, and a null list clears them. It also drops the parsed
        /// baggage subtype rules, so CheckBaggageSubType rebuilds them from the new
        /// BaggageSubtypeToExceptionData on its next call.
        /// </summary>
        public void UpdateServerSettings(IEnumerable<BELVERIXSettingData> settings)
        {
            ServerSettings.Clear();
            BaggageSubtypes.Clear();
            if (settings != null)
            {
                foreach (BELVERIXSettingData  kv in settings)
                {
                    // NameValueCollection.Add keeps duplicate names by joining their values with
                    // commas. A boolean setting sent twice as true and false therefore reads
                    // "true,false" and parses as false.
                    ServerSettings.Add(kv.Name, kv.Value);
                }
            }
            // Emptying the AirportCode cache makes the next read take the new setting.
            _AirportCode = "";
            NotifyOfPropertyChange(()=> AirportCode);
            NotifyOfPropertyChange(() => ServerVersion);
            NotifyOfPropertyChange(() => BaggageSubtypeToExceptionData);
            NotifyOfPropertyChange(() => ScanBagBeforeSelectLocation);
            NotifyOfPropertyChange(() => SeparateOnBagDestination);
            NotifyOfPropertyChange(() => ArrivalUnloadLocations);
            NotifyOfPropertyChange(() => AlwaysAllowFreeLoadUnload);
            NotifyOfPropertyChange(() => AlwaysAllowUnload);
        }
        #endregion

        /// <summary>
        /// Shared by the polls, UpdateBagsList and ProcessTag, and watched by both bag views built
        /// in the constructor. The same object is kept for the service's whole life and is only
        /// ever cleared.
        /// </summary>
        ObservableCollectionBELVERIXBagData _Bags = new ObservableCollectionBELVERIXBagData();
        public ObservableCollectionBELVERIXBagData Bags
        {
            get
            {
                return _Bags;
            }
        }


        /// <summary>
        /// Bags in the current load location, newest scan first; built in the constructor.
        /// </summary>
        CollectionViewBELVERIXBagData _BagsInActiveLocationList;
        public CollectionViewBELVERIXBagData BagsInActiveLocationList
        {
            get
            {
                return _BagsInActiveLocationList;
            }
        }

        /// <summary>
        /// Built in the constructor with BagsToUnloadFilter and no sort.
        /// </summary>
        CollectionViewBELVERIXBagData _BagsToUnloadList;
        public CollectionViewBELVERIXBagData BagsToUnloadList
        {
            get
            {
                return _BagsToUnloadList;
            }
        }

        ObservableCollectionBELVERIXLocationData _Locations = new ObservableCollectionBELVERIXLocationData();
        public ObservableCollectionBELVERIXLocationData Locations
        {
            get
            {
                return _Locations;
            }
        }

        ObservableCollectionBELVERIXFlightData _TodaysFlights = new ObservableCollectionBELVERIXFlightData();
        public ObservableCollectionBELVERIXFlightData TodaysFlights
        {
            get
            {
                return _TodaysFlights;
            }
        }

        ObservableCollectionTrackingPointDto _TrackingPoints = new ObservableCollectionTrackingPointDto();
        /// <summary>
        /// Filled by ActivateFlight with the points for the flight's direction; none means no tracking.
        /// </summary>
        public ObservableCollectionTrackingPointDto TrackingPoints
        {
            get
            {
                return _TrackingPoints;
            }
        }
        /// <summary>
        /// Raises no change of its own; ActivateFlight announces it after refilling TrackingPoints.
        /// </summary>
        public bool IsTrackingEnabled
        {
            get
            {
                return TrackingPoints.Count > 0;
            }
        }
        TrackingPointDto _CurrentTrackingPoint;
        public TrackingPointDto CurrentTrackingPoint
        {
            get
            {
                return _CurrentTrackingPoint;
            }
            set
            {
                if (value != _CurrentTrackingPoint)
                {
                    _CurrentTrackingPoint = value;
                    NotifyOfPropertyChange("CurrentTrackingPoint");
                }
            }
        }
        /// <summary>
        /// The tracking point a new location gets: the current one, else the first.
        /// </summary>
        public TrackingPointDto DefaultTrackingPoint
        {
            get
            {
                return CurrentTrackingPoint ?? TrackingPoints.FirstOrDefault();
            }
        }
        /// <summary>
        /// Both views wrap the shared Bags collection. Their filters read CurrentLoadLocation,
        /// Locations and ActiveFlightData at the time they run, which is why changes to those call
        /// RefreshFilteredBagsLists.
        /// </summary>
        public BELVERIXScannerService()
        {
            _BagsInActiveLocationList = new CollectionViewBELVERIXBagData(Bags);
            // Shows the bags whose LocationId is the current location's Id. With no locations
            // defined for the flight, it shows every Loaded or RequestUnload bag instead. With
            // locations defined but none picked, it shows none.
            _BagsInActiveLocationList.SetFilterAndSort((item => {
                // If a location is picked - show only bags for this location.. 
                if ((CurrentLoadLocation != null &&
                    item.LocationId == CurrentLoadLocation.Id)
                    || // If no location is picked
                    (Locations.Count == 0 && (item.State == BagStateEnum.Loaded ||
                                                item.State == BagStateEnum.RequestUnload)))
                    return true;
                return false;
            }), new SortDescription<BELVERIXBagData>(a => { return (IComparable)a.ScanTime; }, SortOrder.Descending)  );


            _BagsToUnloadList = new CollectionViewBELVERIXBagData(Bags, BagsToUnloadFilter); // No sorts defined, sorted by UI (Sequence / Time ...)
        }
        /// <summary>
        /// For departures, and when no flight is active, this keeps only RequestUnload bags. For
        /// arrivals it keeps every bag not yet Unloaded and not LoadNotAllowed, limited to those
        /// BagAllowedForLocation accepts when a location is picked. Deleted bags never pass.
        /// </summary>
        bool BagsToUnloadFilter(BELVERIXBagData item)
        {
            if (item.IsDeleted) return false;
            if (ActiveFlightData == null || ActiveFlightData.IsArrival == false)
            {
                return (item.State == BagStateEnum.RequestUnload);
            }
            else
            {
                return ( item.State != BagStateEnum.Unloaded && item.State != BagStateEnum.LoadNotAllowed &&
                        (CurrentLoadLocation == null || BagAllowedForLocation(item, CurrentLoadLocation) == ProcessTagResultEnum.OkToLoad)
                       );
            }
        }

        /// <summary>
        /// Example: a departure with 3 Loaded, 2 LoadAllowed and 1 RequestUnload bag gives
        /// BagsToLoad 2, BagsLoaded 3, BagsTotal 5 and BagsToUnload 1. For an arrival, BagsToLoad
        /// is 0 and the others count by excluding the Unloaded and LoadNotAllowed states. All four
        /// leave out deleted bags.
        /// </summary>
        public int BagsToLoad
        {
            get
            {
                if (ActiveFlightData != null && ActiveFlightData.IsArrival)
                {
                    return 0; // Not used for Arrivals
                }
                return Bags.Count(b => b.IsDeleted == false && b.State == BagStateEnum.LoadAllowed);
            }
        }
        public int BagsLoaded
        {
            get
            {
                if (ActiveFlightData != null && ActiveFlightData.IsArrival)
                {
                    return Bags.Count(b => b.IsDeleted == false && (b.State != BagStateEnum.LoadNotAllowed && b.State != BagStateEnum.Unloaded));
                }
                return Bags.Count(b => b.IsDeleted == false && b.State == BagStateEnum.Loaded);
            }
        }
        public int BagsTotal
        {
            get
            {
                if (ActiveFlightData != null && ActiveFlightData.IsArrival)
                {
                    return Bags.Count(b => b.IsDeleted == false && b.State != BagStateEnum.LoadNotAllowed);
                }
                return Bags.Count(b => b.IsDeleted == false && (b.State == BagStateEnum.Loaded || b.State == BagStateEnum.LoadAllowed));
            }
        }

        public int BagsToUnload
        {
            get
            {
                if (ActiveFlightData != null && ActiveFlightData.IsArrival)
                {
                    return Bags.Count(b => b.IsDeleted == false && b.State != BagStateEnum.Unloaded && b.State != BagStateEnum.LoadNotAllowed);
                }
                return Bags.Count(b => b.IsDeleted == false && b.State == BagStateEnum.RequestUnload);
            }
        }
        /// <summary>
        /// Unload: the # of bags yet to be loaded onto the flight
        /// Load: the # of bags actually loaded onto the flight
        /// </summary>
        public int BagsLoadedInCurrentLocation
        {
            get
            {
                return BagsLoadedInLocation(CurrentLoadLocation);
            }
        }
        /// <summary>
        /// Unload: the # of bags yet to be loaded onto the flight
        /// Load: the # of bags actually loaded onto the flight
        /// </summary>
        public int BagsLoadedInLocation(BELVERIXLocationData loc)
        {
            int bag_count = 0;
            foreach (BELVERIXBagData b in Bags)
            {
                if (b.State == BagStateEnum.Loaded || b.State == BagStateEnum.RequestUnload)
                {
                    // && binds tighter than ||, so this matches a bag in loc or, when loc is null,
                    // a bag with no location. Unlike the totals above, deleted bags are not
                    // excluded here.
                    if (loc != null && loc.Id == b.LocationId || loc == null && b.LocationId == null)
                    {
                        bag_count++;
                    }
                }
            }
            return bag_count;
        }
        /// <summary>
        /// Reads pMsgQueue, which exists only after Start.
        /// </summary>
        public int MsgQueueCount
        {
            get
            {
                return pMsgQueue.Count;
            }
        }
        private void RefreshFilteredBagsLists()
        {
            // The views can be null only before the constructor has built them.
            if (_BagsInActiveLocationList != null)
                _BagsInActiveLocationList.NotifyItemsSourceChanged();
            if (_BagsToUnloadList != null)
                _BagsToUnloadList.NotifyItemsSourceChanged();
        }
        /// <summary>
        /// Announces the bag counts again, after bags were changed in place (pushed updates).
        /// </summary>
        public long UpdateBagCounts()
        {
            LastBagsListUpdate = DateTime.Now;
            RefreshFilteredBagsLists();
            NotifyOfPropertyChange("BagsTotal");
            NotifyOfPropertyChange("BagsLoaded");
            NotifyOfPropertyChange("BagsToLoad");
            NotifyOfPropertyChange("BagsToUnload");
            NotifyOfPropertyChange("BagsLoadedInCurrentLocation");
            // The return value is always 0 and carries no sequence number.
            return 0;
        }
        #region BaggageSubType Handling
        /// <summary>
        /// The rules parsed from BaggageSubtypeToExceptionData. The list is empty until first
        /// needed and is emptied by UpdateServerSettings.
        /// </summary>
        List<BaggageSubtypeToExtensionData> _BaggageSubtypes = new List<BaggageSubtypeToExtensionData>();
        public List<BaggageSubtypeToExtensionData> BaggageSubtypes
        {
            get
            {
                return _BaggageSubtypes;
            }
        }
        /// <summary>
        /// Decides whether a bag may go to a location with the given baggage subtype. The first
        /// rule whose airline fits the active flight and whose match text starts the subtype
        /// decides the answer; with no such rule the bag is allowed. It reads
        /// ActiveFlightData.Flight, so a flight must be active.
        /// </summary>
        private bool CheckBaggageSubType(string BaggageSubType, BELVERIXBagData bag)
        {
            // Built on the first check after the settings were (re)loaded.
            if (BaggageSubtypes.Count == 0)  // We need to build the baggae subtypes list.
            {
                string DataT = BaggageSubtypeToExceptionData;
                if (String.IsNullOrEmpty(DataT) == false)
                {
                    // Groups are split by '|'. Each group may start with an airline and ':',
                    // followed by comma-separated match=data pairs. For example,
                    // "WS:VB=KNSK,T1=X|SK=Y" gives WS/VB/KNSK, WS/T1/X and an any-airline SK/Y.
                    string[] Datas = DataT.Split('|');
                    foreach (string D in Datas)
                    {
                        string[] LeftRight = D.Split(':');
                        string Airline = null;
                        if (LeftRight.Length > 1)
                        {
                            Airline = LeftRight[0]; // Airline code such as "WS".
                        }
                        // A group with no ':' is the whole pair list and applies to every airline;
                        // with more than one ':', only the second part is read.
                        string[] Subtypes = LeftRight.Length == 1 ? LeftRight[0].Split(',') : LeftRight[1].Split(',');
                        foreach (string S in Subtypes)
                        {
                            string[] LR = S.Split('=');
                            // A pair without exactly one '=' is skipped silently.
                            if (LR.Length == 2)
                            {
                                BaggageSubtypes.Add(new BaggageSubtypeToExtensionData(Airline, LR[0], LR[1]));
                            }
                        }
                    }
                    SysLog.Write(SysLogSeverity.Info, String.Format("Loaded {0} baggage subtypes from: {1}", BaggageSubtypes.Count, DataT));
                }
            }
            foreach (BaggageSubtypeToExtensionData e in BaggageSubtypes)
            {
                // A rule with an airline applies when the flight string starts with it, ignoring
                // case; airline WS matches flight WS123, for example.
                if (e.Airline == null || ActiveFlightData.Flight.StartsWith(e.Airline, StringComparison.CurrentCultureIgnoreCase)) // <=== Match Airline to flight
                {
                    if (BaggageSubType.StartsWith(e.SubtypeMatch, StringComparison.CurrentCultureIgnoreCase)) // <<= We match the start of the baggage subtype to the Match pattern
                    {     
                        // We match the "SubtypeMatch" field with the baggage Subtype (such as VB or T1).
                        // Location Baggage Subtype (blank means go anywhere)
                        // Bag Exception Data might be 
                        // KNSK (Baggage subtype [Skies], exception data (bag) KNSK ...
                        // InvertMatch ("!" before the data) allows only bags without that data.
                        if (String.IsNullOrEmpty(bag.ExceptionData))
                        {
                            // A bag with no exception data fails a normal rule and passes an
                            // inverted one.
                            return e.InvertMatch; // Can't match
                        }
                        else
                        {
                            // Example: ExceptionData "XY,KNSK" checked against rule data KNSK
                            // matches its second item, so the bag is allowed unless the rule is
                            // inverted.
                            var p = bag.ExceptionData.Split(',');
                            foreach (string s in p)
                            {
                                if (s.Equals(e.ExceptionData, StringComparison.CurrentCultureIgnoreCase))
                                    return !e.InvertMatch;
                            }
                            return e.InvertMatch;
                        }
                    }
                }
            }
            // No rule fitted this flight and subtype, so the location takes the bag.
            return true;
        }
        #endregion        
        /// <summary>
        /// IsBusy is cleared on both success and failure, and the exception is passed on unchanged.
        /// </summary>
        public async Task<string[]> GetAllowedUsers( )
        {
            try
            {
                IsBusy = true;
                string[] users = await Connector.GetAllowedUsersAsync(DeviceName, Version, RunToken);

                IsBusy = false;
                return users;
            }
            catch (Exception)
            {
                IsBusy = false;
                throw;
            }
        }
        /// <summary>
        /// The order is: connector login, then IsLoggedIn and CurrentUser, then settings, then the
        /// flight poll and the sender queued again so pending updates go out; the LoggedIn message
        /// comes last. If the connector login throws, IsLoggedIn and CurrentUser keep their old
        /// values.
        /// </summary>
        public async Task Login(string UserName, string Password)
        {
            try
            {
                IsBusy = true;
                // The connector holds the token and its login loads the settings too. A fault
                // in those calls is ignored, leaving empty settings, but the login itself still
                // succeeds.
                await LoginAsync(UserName, Password);
                IsLoggedIn = true;
                CurrentUser = UserName;
                try
                {
                    UpdateServerSettings(await GetSettingsAsync(0));
                }
                catch (FaultException )
                {
                    UpdateServerSettings(null);
                }
                // Both are queued with delay 0; while logged out, the sender had rescheduled
                // itself for 10 s.
                WorkItems.Queue(WorkPriorities.TodaysFlight, new GetTodaysFlightsWorkItem(this), true, 0);
                WorkItems.Queue(WorkPriorities.SendUpdates, new SendUpdatesToServerWorkItem(this), true, 0);
                IsBusy = false;
                Xamarin.Forms.MessagingCenter.Send<ITBRSScannerService>(this, Services.ITBRSScannerServiceMessages.LoggedIn.ToString());
            }
            catch (Exception)
            {
                IsBusy = false;
                throw;
            }
        }
        /// <summary>
        /// The connector logout runs first. If it throws, the local login state is kept and
        /// MustLogin is not sent.
        /// </summary>
        public async Task Logout()
        {
            await Connector.LogoutAsync(RunToken);
            IsLoggedIn = false;
            CurrentUser = "";
            Xamarin.Forms.MessagingCenter.Send<ITBRSScannerService>(this, Services.ITBRSScannerServiceMessages.MustLogin.ToString());
        }


        /// <summary>
        /// Persists the bag, stores the queue id on it and queues the sender with delay 0. While
        /// QueudMessageId is set, UpdateBagsList does not let polled server data overwrite the bag.
        /// </summary>
        async Task WriteUpdateToServerQueue(BELVERIXBagData bag)
        {
            bag.QueudMessageId = await pMsgQueue.QueueObject(bag);
            WorkItems.Queue(WorkPriorities.SendUpdates, new SendUpdatesToServerWorkItem(this), true, 0);
            NotifyOfPropertyChange("MsgQueueCount");
        }
        /// <summary>
        /// Appends the flights, after clearing the list when asked. It swaps ActiveFlightData for
        /// the incoming object with the same Id, so the active flight carries the server's current
        /// state.
        /// </summary>
        void UpdateTodaysFlightList(BELVERIXFlightData[] flights, bool clear)
        {
            IsConnected = true;
            Message = "";
            if (clear)
                TodaysFlights.Clear();
            bool activeFlightWasUpdated = false;
            // Without clear, the flights are appended with no duplicate check.
            foreach (BELVERIXFlightData f in flights)
            {
                TodaysFlights.Add(f);
                if (ActiveFlightData != null && ActiveFlightData.Id == f.Id)
                {
                    // Replacing the object also makes bag and location polls running at that
                    // moment discard their results, since they compare flight references.
                    ActiveFlightData = f;
                    activeFlightWasUpdated = true;
                }
            }
            // Once the old object is marked Closed, ProcessTag answers FlightClosed for every tag.
            if (ActiveFlightData != null && activeFlightWasUpdated == false)
            {
                // Flight was not in the list - mark it as closed.
                ActiveFlightData.State = FlightStateEnum.Closed;
            }
        }
        /// <summary>
        /// Merges bags into Bags. With clear true the list is replaced; otherwise each incoming bag
        /// is matched to a local one by Id, or by tag number when the local bag has Id 0.
        /// fromUpdateBag true marks the reply to this device's own send, and false marks a poll
        /// result. Returns Bags.LastUpdateSeqNr.
        /// </summary>
        long UpdateBagsList(BELVERIXBagData[] bags, bool clear, bool fromUpdateBag)
        {
            LastBagsListUpdate = DateTime.Now;
            Message = "";
            if (clear)
                Bags.Clear();

            foreach (BELVERIXBagData b in bags)
            {
                // Only polls move the sequence number, up to the highest UpdateVersion seen.
                // Example: LastUpdateSeqNr 40 with incoming versions 41 and 43 gives 43, which
                // becomes the updateId of the next poll.
                if (fromUpdateBag == false && b.UpdateVersion > Bags.LastUpdateSeqNr)
                    Bags.LastUpdateSeqNr = b.UpdateVersion;

                if (clear == false)
                {
                    // A local bag with Id 0 has no server Id yet, so its tag number is the only
                    // key.
                    BELVERIXBagData  foundBag = Bags.Where(thisBag =>   (thisBag.Id != 0 && thisBag.Id == b.Id) || 
                                                                    (thisBag.Id == 0 && thisBag.TagNr == b.TagNr)).FirstOrDefault();
                    if (foundBag != null )
                    {
                        // A poll does not overwrite a bag that still has a queued message, so a
                        // pending local scan is not replaced by the server's earlier state; a send
                        // reply always applies.
                        if (fromUpdateBag || foundBag.QueudMessageId == null)
                        {
                            // The Id is copied even for deleted bags, so a bag created locally
                            // with Id 0 takes its server Id.
                            foundBag.Id = b.Id;
                            if (b.IsDeleted == false)
                            {
                                foundBag.LoadData = b.LoadData;
                                foundBag.State = b.State;
                                foundBag.TagNr = b.TagNr;
                                if (foundBag.LocationId != b.LocationId)
                                {
                                    foundBag.LocationId = b.LocationId;
                                }
                                // UpdateVersion is taken only from polls, matching the sequence
                                // number above.
                                if (fromUpdateBag == false)
                                    foundBag.UpdateVersion = b.UpdateVersion;
                                foundBag.Destination = b.Destination;
                                foundBag.BaggageClass = b.BaggageClass;
                                foundBag.BaggageSource = b.BaggageSource;
                                foundBag.ScannedBy = b.ScannedBy;
                                foundBag.ScannerId = b.ScannerId;
                                foundBag.ScanTime = b.ScanTime;
                                foundBag.SecurityChecked = b.SecurityChecked;
                                foundBag.PaxName = b.PaxName;
                                foundBag.LoadSeqNr = b.LoadSeqNr;
                                foundBag.FromSafeCity = b.FromSafeCity;
                                foundBag.ExceptionData = b.ExceptionData;
                                // Passes null as the property name, which by the PropertyChanged
                                // convention stands for all of the bag's properties.
                                foundBag.RaisePropertyChanged(null);
                            }
                            else
                            {
                                // A bag the server reports deleted leaves the list, even one that
                                // was created locally.
                                Bags.Remove(foundBag);
                            }
                        }
                        else
                        {
                            SysLog.Write(SysLogSeverity.Info, String.Format("Bag id {0} tag {1} update conflict", foundBag.Id, foundBag.TagNr));
                        }
                        // Cleared on every match, including the conflict case, so a later poll
                        // result for this bag overwrites it.
                        foundBag.QueudMessageId = null;
                    }
                    else if (b.IsDeleted == false)
                    {
                        // An unknown bag is added unless the server reports it deleted.
                        Bags.Add(b);
                    }
                }
                else
                {
                    if (b.IsDeleted == false)
                    {
                        Bags.Add(b);
                    }
                }
            }
            RefreshFilteredBagsLists();

            NotifyOfPropertyChange("BagsTotal");
            NotifyOfPropertyChange("BagsLoaded");
            NotifyOfPropertyChange("BagsToLoad");
            NotifyOfPropertyChange("BagsToUnload");
            NotifyOfPropertyChange("BagsLoadedInCurrentLocation");
            return Bags.LastUpdateSeqNr;
        }

        /// <summary>
        /// Merges locations the same way UpdateBagsList merges bags, but matches by Id only and has
        /// no queued-message protection. Returns Locations.LastUpdateSeqNr.
        /// </summary>
        long UpdateLocationsList(BELVERIXLocationData[] locations, bool clear)
        {
            Message = "";
            if (clear)
                Locations.Clear();
            foreach (BELVERIXLocationData b in locations)
            {
                if (b.UpdateVersion > Locations.LastUpdateSeqNr)
                    Locations.LastUpdateSeqNr = b.UpdateVersion;

                if (clear == false)
                {
                    // Locations have no tag-number fallback, so the Id alone decides the match.
                    var locs = Locations.Where(thisLocation => thisLocation.Id == b.Id);
                    BELVERIXLocationData fnd = locs.FirstOrDefault();
                    if (fnd != null)
                    {
                        if (b.IsDeleted == false)
                        {
                            fnd.BaggageSubType = b.BaggageSubType;
                            fnd.BaggageType = b.BaggageType;
                            fnd.Classes = b.Classes;
                            fnd.Comment = b.Comment;
                            fnd.CompartmentNr = b.CompartmentNr;
                            fnd.Destination = b.Destination;
                            fnd.LocationType = b.LocationType;
                            fnd.MaxCount = b.MaxCount;
                            fnd.MaxWeight = b.MaxWeight;
                            fnd.State = b.State;
                            fnd.ULDNr = b.ULDNr;
                            fnd.UpdateVersion = b.UpdateVersion;
                        }
                        else
                        {
                            // Removing the current location deselects it through the
                            // CurrentLoadLocation setter, which also refreshes both bag views.
                            Locations.Remove(fnd);
                            if (CurrentLoadLocation != null && fnd.Id == CurrentLoadLocation.Id)
                            {
                                CurrentLoadLocation = null; // Deselect
                            }
                        }
                    }
                    else if (b.IsDeleted == false)
                    {
                        Locations.Add(b);
                    }
                }
                else
                {
                    if (b.IsDeleted == false)
                    {
                        Locations.Add(b);
                    }
                }
            }
            return Locations.LastUpdateSeqNr;
        }

        /// <summary>
        /// Sends DeviceInfo and Version along with the credentials.
        /// </summary>
        protected Task LoginAsync(string UserName, string Password)
        {
            return Connector.LoginAsync(DeviceInfo, Version, UserName, Password, RunToken);
        }
        public Task<BELVERIXFlightData[]> GetTodaysFlightsByTypeAsync(BELVERIXFlightTypeEnum? flightType)
        {
            return Connector.GetTodaysFlightsByTypeAsync(flightType, RunToken);
        }


        public Task<BELVERIXFlightData[]> GetTodaysFlightsByULDNrAsync(BELVERIXFlightTypeEnum? flightType, string ULDNr)
        {
            if (LegacyServer && (!System.Version.TryParse(ServerVersion, out var serverVersion) || serverVersion < serverGetTodaysFlightsByULDNrMinimumVersion))
            {   // Dont call the Interface, it will crash if the server is not updated to the latest dlls.
                return Task.FromResult<BELVERIXFlightData[]>(new BELVERIXFlightData[0]);
            }
            return Connector.GetTodaysFlightsByULDNrAsync(flightType, ULDNr, RunToken);
        }


        protected Task<BELVERIXBagData[]> GetBagsByFlightIdAsync(int flightId, long updateId)
        {
            return Connector.GetBagsByFlightIdAsync(flightId, updateId, RunToken);
        }
        protected Task<BELVERIXLocationData[]> GetLocationsByFlightIdAsync(int flightId, long updateId)
        {
            return Connector.GetLocationsByFlightIdAsync(flightId, updateId, RunToken);
        }

        /// <summary>
        /// Needs an active flight, and sends the location for that flight. The local list is not
        /// changed here; on the legacy server it changes only when GetLocationsWorkItem, whose
        /// queued entry is passed to ReQueueDelayedItems, merges the server's data.
        /// </summary>
        public async Task  ProcessLocationUpdate(BELVERIXLocationData location)
        {
            try
            {
                IsBusy = true;
                // It is assumed the user has set up the Location.Id to the correct Id from the server
                await UpdateLocationByFlightIdAsync(location, ActiveFlightData.Id);
                WorkItems.ReQueueDelayedItems(typeof(GetLocationsWorkItem), false);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Marks the location deleted and sends it as an update. If the send throws, IsDeleted
        /// stays true on the object and the exception is passed on.
        /// </summary>
        public async Task ProcessLocationDelete(BELVERIXLocationData location)
        {
            try
            {
                IsBusy = true;
                if (LegacyServer && (!System.Version.TryParse(ServerVersion, out var serverVersion) || serverVersion < serverDeleteLocationMinimumVersion))
                {
                    throw new ScannerServiceException((String.Format(AppResources.fmtServerVersion, serverDeleteLocationMinimumVersion)));
                }
                location.IsDeleted = true;
                // It is assumed the user has set up the Location.Id to the correct Id from the server
                await UpdateLocationByFlightIdAsync(location, ActiveFlightData.Id);
                // Removed by reference only after the server accepted the delete, so the object
                // passed in must be the one held in Locations.
                Locations.Remove(location);
                WorkItems.ReQueueDelayedItems(typeof(GetLocationsWorkItem), false);
            }
            finally
            {
                IsBusy = false;
            }
        }


        protected Task UpdateLocationByFlightIdAsync(BELVERIXLocationData location, int flightId)
        {
            return Connector.UpdateLocationByFlightIdAsync(location, flightId, RunToken);
        }

        protected Task DeleteLocationAsync(BELVERIXLocationData location, bool UnloadBags)
        {
            return Connector.DeleteLocationAsync(location, UnloadBags, RunToken);
        }

        /// <summary>
        /// updateId is not passed on; callers give 0.
        /// </summary>
        protected Task<BELVERIXSettingData []> GetSettingsAsync(long updateId)
        {
            return Connector.GetSettingsAsync(RunToken);
        }
        protected Task<BELVERIXBaggageSubTypeData []> GetBaggageSubTypesAsync(string airline)
        {
            return Connector.GetBaggageSubTypesAsync(airline, RunToken);
        }

        protected Task<BELVERIXBagData> UpdateBagByFlightIdAsync(BELVERIXBagData  bag, int flightId)
        {
            return Connector.UpdateBagByFlightIdAsync(bag, flightId, RunToken);
        }

        /// <summary>
        /// Checks a scanned tag and, when it passes, records the load or unload locally and queues
        /// it for the server. Checks run in order, and the first failure is returned with nothing
        /// changed. A Confirm... result also changes nothing; the caller must call again with
        /// confirmed true, which accepts every confirmation of that call at once.
        /// </summary>
        public async Task<ProcessTagResult> ProcessTag(string TagNr, bool confirmed)
        {
            // A tag number is 1 to 10 characters, all digits.
            if (TagNr.Length > 10 || TagNr.Length < 1)
                return new ProcessTagResult(ProcessTagResultEnum.InvalidTagNumber);

            foreach (Char c in TagNr.ToCharArray())
            {
                if (Char.IsDigit(c) == false) // We can simply toss it us a TryParse Fails or we get an illegal value
                    return new ProcessTagResult(ProcessTagResultEnum.InvalidTagNumber);
            }

            // Shorter numbers get leading zeros up to 10 digits; 12345 becomes 0000012345, which
            // is then compared with the stored TagNr.
            if (TagNr.Length < 10)
            {
                TagNr = TagNr.PadLeft(10, '0');
            }

            // The flight checks come after tag validation, so a bad tag is reported even when no
            // flight is active.
            if (ActiveFlightData == null)
                return new ProcessTagResult(ProcessTagResultEnum.NoFlight);

            if (ActiveFlightData.State == FlightStateEnum.Closed ||
                ActiveFlightData.State == FlightStateEnum.Departed)
                return new ProcessTagResult(ProcessTagResultEnum.FlightClosed);

            // Only Open and ReadyToClose pass here; Closed and Departed were already answered
            // above with FlightClosed.
            if (ActiveFlightData.State != FlightStateEnum.Open &&
                ActiveFlightData.State != FlightStateEnum.ReadyToClose)
                return new ProcessTagResult(ProcessTagResultEnum.FlightNotOpen);

            // The scan is refused before any change when the persistent queue cannot take another
            // message.
            if (pMsgQueue.CanQueue == false)
                return new ProcessTagResult(ProcessTagResultEnum.TooManyQueued);

            BELVERIXBagData bag = Bags.FirstOrDefault(b => b.TagNr == TagNr);
            if (bag == null)
            {
                // An unknown tag is accepted only in LoadAll mode, as a new bag with Id 0 and
                // state None.
                if (ActiveFlightData.LoadingMode != FlightLoadingModeEnum.LoadAll)
                    return new ProcessTagResult(ProcessTagResultEnum.TagNotFound);

                bag = new BELVERIXBagData()
                {
                    State = BagStateEnum.None,
                    FlightId = ActiveFlightData.Id,
                    TagNr = TagNr
                };
            }

            if (FlightMode == FlightModeEnum.Load)
            {
                ProcessTagResultEnum LoadResult = ProcessTagResultEnum.OkToLoad;
                if (bag.IsDeleted)
                    return new ProcessTagResult(ProcessTagResultEnum.TagDeleted, bag);

                // The secure modes accept only bags already LoadAllowed or Loaded; a RequestUnload
                // bag gets its own answer.
                if (ActiveFlightData.LoadingMode == FlightLoadingModeEnum.Secure ||
                    ActiveFlightData.LoadingMode == FlightLoadingModeEnum.ExtaSecure)
                {
                    if (bag.State != BagStateEnum.LoadAllowed && bag.State != BagStateEnum.Loaded)
                    {
                        if (bag.State == BagStateEnum.RequestUnload)
                            return new ProcessTagResult(ProcessTagResultEnum.BagMustBeOffloaded, bag);
                        return new ProcessTagResult(ProcessTagResultEnum.TagNotAllowed, bag);
                    }
                }
                // To Enable "BagsLoadedInLocation" you need to look here
                if ((ScanBagBeforeSelectLocation == false || confirmed == true) && CurrentLoadLocation != null)
                {   // These checks assume the location has been selected.
                    ProcessTagResultEnum locOk = BagAllowedForLocation(bag, CurrentLoadLocation);
                    if (locOk != ProcessTagResultEnum.OkToLoad) // <== The various reasons the bag does not fit in the specific location								
                    {
                        return new ProcessTagResult(locOk, bag);
                    }
                }
                // A bag already Loaded in the same place (both without a location, or the same
                // location Id) is a repeat scan. In another place it is a move that needs
                // confirmation.
                if (bag.State == BagStateEnum.Loaded)
                {
                    if (CurrentLoadLocation == null && bag.LocationId == null || CurrentLoadLocation != null && CurrentLoadLocation.Id == bag.LocationId)
                    {
                        return new ProcessTagResult(ProcessTagResultEnum.BagAlreadyLoaded, bag);
                    }
                    if (!confirmed)
                    {
                        return new ProcessTagResult(ProcessTagResultEnum.ConfirmMoveLocation, bag);
                    }
                    LoadResult = ProcessTagResultEnum.OkMovedLocation;
                }
                // With ScanBagBeforeSelectLocation set, the first scan only asks for a location,
                // and the location check above runs on the confirmed second call.
                if (ScanBagBeforeSelectLocation && !confirmed)
                {
                    return new ProcessTagResult(ProcessTagResultEnum.ConfirmLoadLocation, bag);
                }
                // In ExtaSecure mode, a Transfer bag not yet Loaded whose FromSafeCity is not true
                // needs a confirmed security check. The confirmation is then recorded in
                // SecurityChecked.
                if (ActiveFlightData.LoadingMode == FlightLoadingModeEnum.ExtaSecure &&
                    bag.BaggageSource == BaggageSourceEnum.Transfer && bag.State != BagStateEnum.Loaded)
                {   // In ExtaSecure mode we must check newly added Transfer bags (SecurityChecked is null)
                    if (bag.FromSafeCity != true)
                    {
                        if (!confirmed)
                        {
                            return new ProcessTagResult(ProcessTagResultEnum.ConfirmSecurityCheck, bag);
                        }
                        bag.SecurityChecked = true;
                    }
                }
                // From here the bag is changed in memory before it is queued, so the lists show
                // the scan while the send is still pending.
                bag.State = BagStateEnum.Loaded;
                if (CurrentLoadLocation == null)
                    bag.LocationId = null;
                else
                    bag.LocationId = CurrentLoadLocation.Id;

                bag.ScannerId = DeviceName;
                bag.ScanTime = DateTime.Now;
                bag.ScannedBy = CurrentUser;

                // Also sets QueudMessageId, which keeps later polls from overwriting this scan
                // until the server replies.
                await WriteUpdateToServerQueue(bag);

                if (bag.Id == 0)
                    Bags.Add(bag);
                RefreshFilteredBagsLists();
                bag.RaisePropertyChanged("Location");
                bag.RaisePropertyChanged("State");
                NotifyOfPropertyChange("BagsToLoad");
                NotifyOfPropertyChange("BagsLoaded");
                return new ProcessTagResult(LoadResult, bag);
            }
            if (FlightMode == FlightModeEnum.Unload)
            {
                if (bag.IsDeleted)
                    return new ProcessTagResult(ProcessTagResultEnum.TagDeleted, bag);

                // On an arrival, a bag already unloaded elsewhere can be moved after confirmation,
                // and the location check runs before asking. On a departure it is simply already
                // unloaded.
                if (bag.State == BagStateEnum.Unloaded)
                {
                    if (ActiveFlightData.IsArrival == true)
                    {  // For some reason in Transfer mode we need this - otherwise you cant move a Tag from location to location.
                        if ((CurrentLoadLocation == null && bag.LocationId == null) ||
                             (CurrentLoadLocation != null && CurrentLoadLocation.Id == bag.LocationId))
                            return new ProcessTagResult(ProcessTagResultEnum.BagAlreadyUnloaded, bag);

                        if (!confirmed)
                        {
                            if (CurrentLoadLocation != null)
                            {
                                ProcessTagResultEnum locOk = BagAllowedForLocation(bag, CurrentLoadLocation);
                                if (locOk != ProcessTagResultEnum.OkToLoad) // <== The various reasons the bag does not fit in the specific location								
                                {
                                    return new ProcessTagResult(locOk, bag);
                                }
                            }
                            return new ProcessTagResult(ProcessTagResultEnum.ConfirmMoveUnloadLocation, bag);
                        }
                    }
                    else
                    {
                        return new ProcessTagResult(ProcessTagResultEnum.BagAlreadyUnloaded, bag);
                    }
                }

                // On a departure in LoadAll mode, only RequestUnload bags may be unloaded, so a
                // new bag created above is refused here.
                if (ActiveFlightData.LoadingMode == FlightLoadingModeEnum.LoadAll &&
                    ActiveFlightData.IsArrival == false && bag.State != BagStateEnum.RequestUnload)
                {
                    return new ProcessTagResult(ProcessTagResultEnum.UnloadNotRequested, bag);
                }

                // The bag takes the current location, or no location when none is picked.
                if (CurrentLoadLocation != null)
                {
                    ProcessTagResultEnum locOk = BagAllowedForLocation(bag, CurrentLoadLocation);
                    if (locOk != ProcessTagResultEnum.OkToLoad) // <== The various reasons the bag does not fit in the specific location								
                    {
                        return new ProcessTagResult(locOk, bag);
                    }
                    bag.LocationId = CurrentLoadLocation.Id;
                }
                else
                {
                    bag.LocationId = null;
                }

                // Unloading clears LoadData and stamps the scanner, time and user, then queues the
                // bag the same way a load does.
                bag.State = BagStateEnum.Unloaded;
                bag.LoadData = "";
                bag.ScannerId = DeviceName;
                bag.ScanTime = DateTime.Now;
                bag.ScannedBy = CurrentUser;

                await WriteUpdateToServerQueue(bag);

                if (bag.Id == 0)
                    Bags.Add(bag);
                RefreshFilteredBagsLists();
                bag.RaisePropertyChanged("Location");
                bag.RaisePropertyChanged("State");
                NotifyOfPropertyChange("BagsLoaded");
                NotifyOfPropertyChange("BagsToUnload");
                return new ProcessTagResult(ProcessTagResultEnum.OkToUnload, bag);
            }

            // Reached only when FlightMode is neither Load nor Unload; nothing was changed.
            throw new ScannerServiceException(AppResources.strUnkFlightMode);
        }
        /// <summary>
        /// Lists the names of locations the bag fits. Locations with a baggage subtype are tried
        /// first; only when none of them accepts the bag are the locations without a subtype
        /// listed. For example, a bag refused by every subtype location but accepted by two plain
        /// ones returns those two.
        /// </summary>
        public string[] GetAllowedLocationsForBag(BELVERIXBagData bag)
        {
            List<String> Locs = new List<string>();
            foreach (BELVERIXLocationData l in Locations)
            {
                if (l != null && String.IsNullOrEmpty(l.BaggageSubType) == false)
                {
                    if (BagAllowedForLocation(bag, l) == ProcessTagResultEnum.OkToLoad)
                    {
                        Locs.Add(l.ToString() ?? "");
                    }
                }
            }
            if (Locs.Count == 0)
            {
                // Only if NO subtype locations fit the Bag - list the full "Side" locations.
                foreach (BELVERIXLocationData l in Locations)
                {
                    if (l != null && String.IsNullOrEmpty(l.BaggageSubType))
                    {
                        if (BagAllowedForLocation(bag, l) == ProcessTagResultEnum.OkToLoad)
                        {
                            Locs.Add(l.ToString() ?? "");
                        }
                    }
                }
            }
            return Locs.ToArray();
        }
        /// <summary>
        /// Selects the first location, in Locations order, whose ULD number equals one part of the
        /// entry split on '/', ignoring case. When none matches it returns false and keeps the
        /// current selection. For example, "abc1/def2" selects a location with ULDNr DEF2.
        /// </summary>
        public bool TrySelectLoadLocation(string locEntry)
        {
            var locarray = locEntry.ToLower().Split('/');
            foreach (BELVERIXLocationData l in Locations)
            {
                if (l != null && String.IsNullOrEmpty(l.ULDNr) == false)
                {
                    if(  locarray.Contains(l.ULDNr.ToLower()))
                    {
                        CurrentLoadLocation = l;
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Returns the first reason the bag may not go to loc, checking baggage type and
        /// destination, then subtype, then class, then bag count; OkToLoad means every check
        /// passed. The destination checks apply only when SeparateOnBagDestination is on and loc
        /// has a destination.
        /// </summary>
        private ProcessTagResultEnum BagAllowedForLocation(BELVERIXBagData bag, BELVERIXLocationData loc)
        {
            /// Bag A B SH
            /// Location A SH - OK
            /// L Destination "";  C subtype = "", T subtype = "A"
            ///  LA Mixed = A transfer = A Terminating = A
            ///  LB Transfer "A"
            ///  LC Terminating "A"
            ///  LCC Transfer = 
            ///  LT Terminating = "B"
            /// apply filters
            /// MixedAll OK
            /// TransferA OK
            /// TerminatingA OK
            if (loc.BaggageType == BaggageTypeEnum.Transfer || loc.BaggageType == BaggageTypeEnum.ShortCon)
            {   // Bag must have an onward flight set
                // Transfer and ShortCon locations take only bags with an onward flight.
                if (String.IsNullOrEmpty(bag.LastOnward))
                    return ProcessTagResultEnum.OnlyTransferAllowed;

                // This is a substring test, not an exact match: the destination must appear
                // somewhere in LastOnward, ignoring case.
                if (SeparateOnBagDestination && !String.IsNullOrEmpty(loc.Destination) &&
                    bag.LastOnward.IndexOf(loc.Destination, StringComparison.CurrentCultureIgnoreCase) < 0)
                {
                    return ProcessTagResultEnum.WrongDestination;
                }
            }
            if (loc.BaggageType == BaggageTypeEnum.Terminating)
            {   // Bag may not have an onward flight set this means the bag is terminating at that airport.
                // Terminating locations refuse bags with an onward flight. With destination
                // separation on, they also need the bag's Destination to equal the location's.
                if (String.IsNullOrEmpty(bag.LastOnward) == false)
                    return ProcessTagResultEnum.TransferNotAllowed;

                if (SeparateOnBagDestination && !String.IsNullOrEmpty(loc.Destination) &&
                    bag.Destination.Equals(loc.Destination, StringComparison.CurrentCultureIgnoreCase) == false)
                {
                    return ProcessTagResultEnum.WrongDestination;
                }
            }
            if (loc.BaggageType == BaggageTypeEnum.Mixed)
            {   // we can take any bag
                // A Mixed location accepts a bag whose Destination equals the location's or whose
                // LastOnward contains it; only when both tests fail is the answer
                // WrongDestination.
                if (SeparateOnBagDestination && !String.IsNullOrEmpty(loc.Destination) &&
                    bag.Destination.Equals(loc.Destination, StringComparison.CurrentCultureIgnoreCase) == false &&
                    (String.IsNullOrEmpty(bag.LastOnward) || bag.LastOnward.IndexOf(loc.Destination, StringComparison.CurrentCultureIgnoreCase) < 0))
                {
                    return ProcessTagResultEnum.WrongDestination;
                }
            }
            // Applies the subtype rules from the server settings through CheckBaggageSubType.
            if (!String.IsNullOrEmpty(loc.BaggageSubType) && CheckBaggageSubType(loc.BaggageSubType, bag) == false)
            {
                return ProcessTagResultEnum.TagNotAllowedAtLocation;
            }
            if (!String.IsNullOrEmpty(loc.Classes))
            {
                // The bag's class is searched for in loc.Classes as a substring, ignoring case,
                // and a bag with no class is refused. For example, Classes "CY" takes class Y and
                // refuses class F.
                if (String.IsNullOrEmpty(bag.BaggageClass) || loc.Classes.IndexOf(bag.BaggageClass, StringComparison.CurrentCultureIgnoreCase) < 0)
                    return ProcessTagResultEnum.TagClassNotAllowed;
            }
            if (loc.MaxCount.HasValue)
            {
                // Counts the Loaded and RequestUnload bags already at loc, including the bag being
                // checked if it is there. With MaxCount 30 and 30 counted, for example, the scan
                // is refused.
                if (BagsLoadedInLocation(loc) >= loc.MaxCount.Value)
                {
                    return ProcessTagResultEnum.ToManyBagsForLocation;
                }
            }
            return ProcessTagResultEnum.OkToLoad;
        }
    }

    
}
