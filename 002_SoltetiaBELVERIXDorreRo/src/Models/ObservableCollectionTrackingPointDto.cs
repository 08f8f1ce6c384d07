/*
 * Observable list of TrackingPointDto that also keeps a last update sequence number.
 */
namespace Soltetia.BELVERIX.DorreRo.Models
{
    public class ObservableCollectionTrackingPointDto : ObservableCollectionWithLastUpdateSequence<TrackingPointDto>
    {
        
    }
}
