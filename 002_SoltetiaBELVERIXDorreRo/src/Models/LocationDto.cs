/*
 * Holds one location's data as settable properties: its flight Id, compartment, type, optional
 * count and weight limits, deleted flag, baggage filters and transfer details.
 */
using Soltetia.BELVERIX.DataLayer;
using System;

namespace Soltetia.BELVERIX.DorreRo.Models
{
    public class LocationDto
    {
        #region properties

        public int Id { get; set; }
        /// <summary>
        /// FlightId is the only property that LocationSummaryDto lacks. The other properties match
        /// it name for name.
        /// </summary>
        public int FlightId { get; set; }
        public string CompartmentNr { get; set; }
        public LocationTypeEnum LocationType { get; set; }
        public string ULDNr { get; set; }
        /// <summary>
        /// Null means no limit value was given. A set value must fit Int16, from -32768 to 32767.
        /// </summary>
        public Int16? MaxCount { get; set; }
        public Int16? MaxWeight { get; set; }
        public Byte[] RowVersion { get; set; }

        public bool IsDeleted { get; set; }

        public BaggageTypeEnum BaggageType { get; set; }
        public string Classes { get; set; }
        public string Destination { get; set; }

        public string Comment { get; set; }
        public LocationStateEnum State { get; set; }
        public string BaggageSubType { set; get; }
        public string TrackingPoint { get; set; }
        public string TransferAt { get; set; }
        public string TransferFlight { get; set; }
        public string TransferCompartmentNr { get; set; }

        #endregion

    }
}
