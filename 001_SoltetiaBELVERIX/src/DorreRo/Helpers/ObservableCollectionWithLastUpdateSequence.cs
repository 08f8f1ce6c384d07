/*
 * An observable collection that carries a last update sequence number, which is reset to 0
 * whenever the collection is cleared.
 */
using System.Collections.ObjectModel;

namespace Soltetia.BELVERIX.DorreRo.Helpers
{
    public class ObservableCollectionWithLastUpdateSequence<T> : ObservableCollection<T>
    {
        public long LastUpdateSeqNr { get; set; }

        protected override void ClearItems()
        {
            base.ClearItems();
            LastUpdateSeqNr = 0;
        }
    }
}
