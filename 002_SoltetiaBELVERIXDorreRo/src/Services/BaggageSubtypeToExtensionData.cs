using System;

namespace Soltetia.BELVERIX.DorreRo.Services
{
    /// <summary>
    /// All matching exceptions for a certain airline
    /// </summary>
    public class BaggageSubtypeToExtensionData
    {
        public BaggageSubtypeToExtensionData(string airline, string subtypematch, string exceptiondata)
        {
            Airline = airline;
            SubtypeMatch = subtypematch;
            // A leading "!" sets InvertMatch and is stripped, so "!X" stores ExceptionData "X". A
            // null exceptiondata throws here.
            if (exceptiondata.StartsWith("!"))
            {
                InvertMatch = true;
                ExceptionData = exceptiondata.Substring(1);
            }
            else
            {
                ExceptionData = exceptiondata;
            }
        }

        public string Airline { get; private set; }

        /// <summary>
        /// Starred item match (*) at the start and/or at the end
        /// </summary>
        public string SubtypeMatch { get; private set; }
        public string ExceptionData { get; private set; }
        /// <summary>
        /// Stays false unless the exception data began with "!".
        /// </summary>
        public bool InvertMatch {
            get;
            private set;
        }
    }

}
