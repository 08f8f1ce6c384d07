/*
 * Fixes the generic CollectionViewSource to BELVERIXFlightData, so a view can only be built over
 * an ObservableCollectionBELVERIXFlightData. Each constructor passes its arguments to the base
 * unchanged.
 */
using System;
using Soltetia.BELVERIX.MessageHandler;

namespace Soltetia.BELVERIX.DorreRo.Models
{
    /// <summary>
    /// Type safe version of CollectionViewSource
    /// </summary>
    public class CollectionViewBELVERIXFlightData : CollectionViewSource<BELVERIXFlightData>
    {
        public CollectionViewBELVERIXFlightData(ObservableCollectionBELVERIXFlightData source)
            : base(source) { }

        public CollectionViewBELVERIXFlightData(ObservableCollectionBELVERIXFlightData source, params SortDescription<BELVERIXFlightData>[] sortDescriptions)
            : base(source, sortDescriptions) { }

        /// <summary>
        /// The filter comes before the params sort descriptions, which may also be left out
        /// entirely.
        /// </summary>
        public CollectionViewBELVERIXFlightData(ObservableCollectionBELVERIXFlightData source, Predicate<BELVERIXFlightData> filter, params SortDescription<BELVERIXFlightData>[] sortDescriptions)
            : base(source, filter, sortDescriptions) { }
    }
}
