using System.CodeDom.Compiler;
using System.Runtime.Serialization;

namespace Soltetia.BELVERIX.DataLayer
{
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "FlightLoadingModeEnum", Namespace = "http://schemas.datacontract.org/2004/07/Soltetia.BELVERIX.DataLayer")]
    public enum FlightLoadingModeEnum : short
    {
        /// <summary>
        /// Default Secure loading mode where all tags must be explicitly loaded to the flight with the scanner and the destination cross checked.
        /// </summary>
        [EnumMember]
        Secure = 0,
        /// <summary>
        /// mode that all bag tags are scanned and it checked if they were loaded on the flight and not the destination - best for testing.
        /// </summary>
        [EnumMember]
        CheckFlight = 1,
        /// <summary>
        /// Accepts All Bags no checking done - good in test mode.
        /// </summary>
        [EnumMember]
        LoadAll = 2,
        /// <summary>
        /// Acts like secure but also a check of the actual location of the baggage can be done.
        /// </summary>
        [EnumMember]
        ExtaSecure = 3,
    }
}
