/*
 * Carries one flight as plain settable properties, using the data layer's enums for its state and
 * its loading mode.
 */
using System;
using Soltetia.BELVERIX.DataLayer;

namespace Soltetia.BELVERIX.DorreRo.Models
{
    public class FlightDto
    {
        public int Id { get; set; }

        public string Flight { get; set; }

        public DateTime DeptDate { get; set; }

        public FlightStateEnum State { get; set; }

        public byte[] RowVersion { get; set; }

        public string Origin { get; set; }

        public string Destination { get; set; }

        public string Via { get; set; }

        public FlightLoadingModeEnum LoadingMode { get; set; }

        /// <summary>
        /// Unlike DeptDate, these three times are nullable, so any of them may be absent.
        /// </summary>
        public DateTime? STD { get; set; }

        public DateTime? ETD { get; set; }

        public DateTime? ATD { get; set; }
    }
}
