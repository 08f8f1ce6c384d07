/*
 * Fixes the generic CollectionViewSource to BELVERIXBagData, so a view can only be built over an
 * ObservableCollectionBELVERIXBagData. Each constructor passes its arguments to the base
 * unchanged.
 */
using System;
using Soltetia.BELVERIX.MessageHandler;

namespace Soltetia.BELVERIX.DorreRo.Models
{
    /// <summary>
    /// Type safe version of CollectionViewSource
    /// </summary>
    public class CollectionViewBELVERIXBagData : CollectionViewSource<BELVERIXBagData>
    {
        public CollectionViewBELVERIXBagData( ObservableCollectionBELVERIXBagData source )
            : base( source ) { }

        public CollectionViewBELVERIXBagData( ObservableCollectionBELVERIXBagData source, params SortDescription<BELVERIXBagData>[] sortDescriptions )
            : base( source, sortDescriptions ) { }

        /// <summary>
        /// The filter comes before the params sort descriptions, which may also be left out
        /// entirely.
        /// </summary>
        public CollectionViewBELVERIXBagData( ObservableCollectionBELVERIXBagData source, Predicate<BELVERIXBagData> filter, params SortDescription<BELVERIXBagData>[] sortDescriptions )
            : base( source, filter, sortDescriptions ) { }
    }
}
