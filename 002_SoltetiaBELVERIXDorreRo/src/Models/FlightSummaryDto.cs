/*
 * Carries one flight's summary as plain settable properties: its identity, departure date, state,
 * route, loading mode, three nullable departure times and one count per bag state.
 */
using System;
using Soltetia.BELVERIX.DataLayer;

namespace Soltetia.BELVERIX.DorreRo.Models
{
    public class FlightSummaryDto
    {

        public int Id { get; set; }
        public string Flight { get; set; }
        public DateTime DeptDate { get; set; }
        public FlightStateEnum State { get; set; }
        /// <summary>
        /// Converters.RowVersionToLong can turn this raw array into a long, and a null array gives
        /// 0.
        /// </summary>
        public Byte[] RowVersion { get; set; }

        public string Origin { get; set; }
        public string Destination { get; set; }
        public string Via { get; set; }
        public FlightLoadingModeEnum LoadingMode { get; set; }

        /// <summary>
        /// Nullable, so a time that was never given stays null rather than DateTime.MinValue.
        /// </summary>
        public DateTime? STD { get; set; }
        public DateTime? ETD { get; set; }
        public DateTime? ATD { get; set; }

        /// <summary>
        /// Each bag state has its own integer rather than a collection, and each count is 0 until
        /// set.
        /// </summary>
        public int BagCounts_None { get; set; }
        public int BagCounts_LoadNotAllowed { get; set; }
        public int BagCounts_LoadAllowed { get; set; }
        public int BagCounts_Loaded { get; set; }
        public int BagCounts_RequestUnload { get; set; }
        public int BagCounts_Unloaded { get; set; }
        public int BagCounts_RushBags { get; set; }
        public string CodeShare { get; set; }

    }
}
