/*
 * Pairs a key selector with a sort order for one item type. The selector must not be null, and
 * neither value can change once the object is built.
 */
using System;

namespace Soltetia.BELVERIX.DorreRo.Models
{
    public class SortDescription<T>
    {
        public Func<T, IComparable> Property { get; private set; }

        public SortOrder Order { get; private set; }

        /// <summary>
        /// Order is ascending unless one is given.
        /// </summary>
        public SortDescription( Func<T, IComparable> property, SortOrder order = SortOrder.Ascending )
        {
            if( property == null )
                throw new ArgumentNullException( "property" );

            this.Property = property;
            this.Order = order;
        }
    }
}
