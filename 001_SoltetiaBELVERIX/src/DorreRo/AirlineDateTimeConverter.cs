/*
 * Parses two-digit-day, three-letter-month airline dates such as "05MAR" into a DateTime near
 * today, formats dates back the same way, and cuts the carrier prefix off a flight number.
 */
using System;

namespace Soltetia.BELVERIX.DorreRo {
    public static class AirlineDateTimeConverter {
        static string Months = "JANFEBMARAPRMAYJUNJULAUGSEPOCTNOVDEC";

        public static DateTime FromAirlineDate(this string date) {
            var day = int.Parse(date.Substring(0, 2));
            var month = Months.IndexOf(date.Substring(2, 3));
            if (month < 0) {
                throw new Exception("Invalid date");
            }
            // IndexOf gives the letter offset in Months, so "MAR" at offset 6 becomes 6 / 3 + 1 =
            // 3.
            month = month / 3 + 1;
            var year = DateTime.Now.Year;
            // 29FEB exists only in a leap year, so it is built in the next one.
            while (month == 2 && day == 29 && !DateTime.IsLeapYear(year)) {
                year++;
            }
            var dt = new DateTime(year, month, day);
            // Dates over three months past move a year forward and those over nine months ahead
            // move a year back.
            if (dt < DateTime.Now.AddMonths(-3)) {
                return dt.AddYears(1);
            } 
            if (dt > DateTime.Now.AddMonths(9)) {
                return dt.AddYears(-1);
            }
            return dt;
        }
        public static string ToAirlineDate(this DateTime dt) => $"{dt.Day:00}{Months.Substring((dt.Month-1)*3,3)}";

        public static string Carrier(this string flight) {
            // Scanning starts at index 2, so "KL1234" gives "KL"; a string without such a digit
            // comes back whole.
            for (var i=2;i<flight.Length;i++)
                if (char.IsDigit(flight[i])) {
                    return flight.Substring(0, i);
                }
            return flight;
        }
    }
}
