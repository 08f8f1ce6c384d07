using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;

namespace Soltetia.BELVERIX.DataLayer
{
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "LocationTypeEnum", Namespace = "http://schemas.datacontract.org/2004/07/Soltetia.BELVERIX.DataLayer")]
    public enum LocationTypeEnum : short
    {
        /// <summary>
        /// ULD or container type object.
        /// </summary>
        [EnumMember]
        ULD = 0,
        /// <summary>
        /// Pallet type location.
        /// </summary>
        [EnumMember]
        Pallet = 1,
        /// <summary>
        /// Bulk type locations
        /// </summary>
        [EnumMember]
        Bulk = 2,
        /// <summary>
        /// Trolley Type location
        /// </summary>
        [EnumMember]
        Trolley = 3,

    }
}
