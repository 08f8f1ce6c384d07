/*
 * Describes a tracking location with an Id, arrival and departure flags and a raw row-version byte
 * array.
 */
using System;

namespace Soltetia.BELVERIX.DorreRo.Models
{
    public class TrackingPointDto
    {
        public int Id { get; set; }
        public bool Arrival { get; set; }
        public bool Departure { get; set; }

        public string TrackingLocation { get; set; }
        public Byte[] RowVersion { get; set; }
    }
}
