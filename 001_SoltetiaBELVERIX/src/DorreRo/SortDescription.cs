using System;

namespace Soltetia.BELVERIX.DorreRo
{
    /// <summary>Describes a sort on a property of <typeparamref name="T"/>.</summary>
    public class SortDescription<T>
    {
        /// <summary>Gets the specified property.</summary>
        /// <value>The property.</value>
        public Func<T, IComparable> Property { get; private set; }

        /// <summary>Gets the order.</summary>
        /// <value>The order.</value>
        public SortOrder Order { get; private set; }

        /// <summary>Constructs an instance of the <see cref="SortDescription{T}"/> class.</summary>
        /// <param name="property">The property.</param>
        /// <param name="order">Specification of the order of the sort (ascending, descending).</param>
        /// <exception cref="ArgumentNullException">Thrown when required argument <paramref name="property"/> is <see langword="null"/>.</exception>
        public SortDescription(Func<T, IComparable> property, SortOrder order = SortOrder.Ascending)
        {
            // Checked here so a missing selector fails at construction, naming the argument,
            // instead of later when the sort applies it to each element.
            if (property is null)
            {
                throw new ArgumentNullException(nameof(property));
            }

            Property = property;
            // Ascending unless the caller passes another order.
            Order = order;
        }
    }
}
