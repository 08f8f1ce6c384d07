/*
 * Holds one bag's data as plain settable properties, with the passenger and the location nested as
 * summary objects. The class checks, fills and defaults nothing, so its reference and nullable
 * members can arrive null.
 */
using System;

namespace Soltetia.BELVERIX.DorreRo.Models
{
    public class BagWithDetailsDto
    {
        public int Id { get; set; }

        public short State { get; set; }

        public string TagNr { get; set; }

        public PaxSummaryDto Pax { get; set; }

        public string LoadData { get; set; }

        public byte[] RowVersion { get; set; }

        public bool IsDeleted { get; set; }

        public string ScannerId { get; set; }

        public DateTime? ScanTime { get; set; }

        public int? LoadSeqNr { get; set; }

        public string ScannedBy { get; set; }

        public bool PendingDelete { get; set; }

        public short? BaggageSource { get; set; }

        public bool? FromSafeCity { get; set; }

        public bool? SecurityChecked { get; set; }

        /// <summary>
        /// LocationId and Location are independent properties, and nothing here keeps the id and
        /// the nested object in agreement.
        /// </summary>
        public int? LocationId { get; set; }

        public LocationSummaryDto Location { get; set; }

        public string Inbound { get; set; }

        public string Onward { get; set; }

        public string[] Exceptions { get; set; }

        public float? WeightKg { get; set; }

        public string SubType { get; set; }

    }
}
