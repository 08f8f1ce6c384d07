/*
 * Observable list of BELVERIXFlightData that also keeps a last update sequence number.
 */
using Soltetia.BELVERIX.MessageHandler;

namespace Soltetia.BELVERIX.DorreRo.Models
{
    public class ObservableCollectionBELVERIXFlightData : ObservableCollectionWithLastUpdateSequence<BELVERIXFlightData>
    {
        
    }
}
