using System.CodeDom.Compiler;
using System.Linq;
using System.Runtime.Serialization;

namespace Soltetia.BELVERIX.DataLayer
{
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "BagStateEnum", Namespace = "http://schemas.datacontract.org/2004/07/Soltetia.BELVERIX.DataLayer")]
    public enum BagStateEnum : short
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        LoadNotAllowed = 1,
        [EnumMember]
        LoadAllowed = 2,
        [EnumMember]
        Loaded = 3,
        [EnumMember]
        RequestUnload = 4,
        [EnumMember]
        Unloaded = 5,
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "BaggageSourceEnum", Namespace = "http://schemas.datacontract.org/2004/07/Soltetia.BELVERIX.DataLayer")]
    public enum BaggageSourceEnum : short
    {
        /// <summary>
        /// Local Bag.  Created at the Current Airport.
        /// </summary>
        [EnumMember]
        Local = 0,
        /// <summary>
        /// Is a baggage transferring from another airport.
        /// </summary>
        [EnumMember]
        Transfer = 1,
        /// <summary>
        /// Baggage that terminates at this airport.
        /// </summary>
        [EnumMember]
        Terminating = 2,
        /// <summary>
        /// Remote Baggage. not created at this airport
        /// </summary>
        [EnumMember]
        Remote =3,
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "BaggageTypeEnum", Namespace = "http://schemas.datacontract.org/2004/07/Soltetia.BELVERIX.DataLayer")]
    public enum BaggageTypeEnum : short
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        Mixed = 1,
        [EnumMember]
        Transfer = 2,
        [EnumMember]
        ShortCon = 3,
        [EnumMember]
        Terminating = 4,
    }
}
