/*
 * Holds the same location properties as LocationDto except FlightId, so it carries no reference to
 * a flight.
 */
using Soltetia.BELVERIX.DataLayer;
using System;

namespace Soltetia.BELVERIX.DorreRo.Models
{
    public class LocationSummaryDto
    {
        #region properties

        public int Id { get; set; }
        public string CompartmentNr { get; set; }
        public LocationTypeEnum LocationType { get; set; }
        public string ULDNr { get; set; }
        public Int16? MaxCount { get; set; }
        public Int16? MaxWeight { get; set; }
        /// <summary>
        /// Stays a raw byte array. Converters.RowVersionToLong turns it into a long, and null gives
        /// 0.
        /// </summary>
        public Byte[] RowVersion { get; set; }

        /// <summary>
        /// A plain flag that defaults to false. Setting it removes nothing from any collection.
        /// </summary>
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
