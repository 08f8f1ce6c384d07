/*
 * Observable collection that carries a sequence number. Clear empties it and raises the reset
 * event first, then sets the number to zero.
 */
using System.Collections.ObjectModel;

namespace Soltetia.BELVERIX.DorreRo.Models
{
    public  class ObservableCollectionWithLastUpdateSequence<T>:ObservableCollection<T>
    {
        public long LastUpdateSeqNr { get; set; }

        protected override void ClearItems()
        {
            base.ClearItems();
            LastUpdateSeqNr = 0;
        }
    }
}
