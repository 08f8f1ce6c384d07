using System.CodeDom.Compiler;
using System.Runtime.Serialization;

namespace Soltetia.BELVERIX.DataLayer
{
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "FlightStateEnum", Namespace = "http://schemas.datacontract.org/2004/07/Soltetia.BELVERIX.DataLayer")]
    public enum FlightStateEnum : short
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        Open = 1,
        [EnumMember]
        Closed = 2,
        [EnumMember]
        ReadyToOpen = 3,
        [EnumMember]
        ReadyToClose = 4,
        [EnumMember]
        Departed = 5,
    }
}
