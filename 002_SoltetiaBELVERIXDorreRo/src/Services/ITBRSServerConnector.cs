/*
 * Declares the asynchronous contract for talking to a server: starting a run against a server URI,
 * login, logout and session checks, and reading or changing flights, bags, locations, settings,
 * baggage subtypes and tracking points. Every member returns a Task and takes a CancellationToken.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Soltetia.BELVERIX.DataLayer;
using Soltetia.BELVERIX.MessageHandler;
using Soltetia.BELVERIX.DorreRo.Models;

namespace Soltetia.BELVERIX.DorreRo.Services
{
    /// <summary>
    /// This interface abstracts functions that the serverconnector class needs
    /// </summary>
    public interface ITBRSServerConnector
    {
        /// <summary>
        /// Only this member takes the server address.
        /// </summary>
        Task RunAsync(Uri serverUri, CancellationToken cancelationToken);

        Task<string[]> GetAllowedUsersAsync(string DevName, string Version, CancellationToken cancelationToken);

        Task LogoutAsync(CancellationToken cancellationToken);

        Task LoginAsync(
            string DeviceName,
            string DeviceVersion,
            string UserName,
            string Password,
            CancellationToken cancellationToken);

        /// <summary>
        /// flightType is nullable, so callers may pass null.
        /// </summary>
        Task<BELVERIXFlightData[]> GetTodaysFlightsByTypeAsync(BELVERIXFlightTypeEnum? flightType, CancellationToken cancelationToken);
        
        Task<BELVERIXFlightData[]> GetTodaysFlightsByULDNrAsync(BELVERIXFlightTypeEnum? flightType, string ULDNr, CancellationToken cancelationToken);

        /// <summary>
        /// Both the flight id and a long updateId are passed for each request.
        /// </summary>
        Task<BELVERIXBagData[]> GetBagsByFlightIdAsync(
            int flightId,
            long updateId,
            CancellationToken cancelationToken);

        Task<BELVERIXLocationData[]> GetLocationsByFlightIdAsync(int flightId,
            long updateId, CancellationToken cancelationToken);

        Task UpdateLocationByFlightIdAsync(BELVERIXLocationData location, int flightId, CancellationToken cancelationToken);

        Task DeleteLocationAsync(BELVERIXLocationData location, Boolean UnloadBags, CancellationToken cancelationToken);

        Task<BELVERIXSettingData[]> GetSettingsAsync(CancellationToken cancellationToken);

        Task<BELVERIXBaggageSubTypeData[]> GetBaggageSubTypesAsync(string airline, CancellationToken cancellationToken);

        /// <summary>
        /// Returns a List, unlike the other getters, which return arrays.
        /// </summary>
        Task<List<TrackingPointDto>> GetTrackingPointsAsync(CancellationToken cancellationToken);

        /// <summary>
        /// Returns the bag record, unlike the location update, which returns no value.
        /// </summary>
        Task<BELVERIXBagData> UpdateBagByFlightIdAsync(
            BELVERIXBagData bag, int flightId, CancellationToken cancelationToken);

        /// <summary>
        /// ActivateFlight and DeactivateFlight lack the Async suffix but still return Task, so
        /// callers must await them too.
        /// </summary>
        Task ActivateFlight(int flightId, CancellationToken cancellationToken);

        Task DeactivateFlight(int flightId, CancellationToken cancellationToken);

        Task CheckSessionAsync(CancellationToken cancellationToken);
    }
}
