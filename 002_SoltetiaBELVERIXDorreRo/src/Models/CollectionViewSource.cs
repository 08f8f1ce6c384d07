/*
 * Keeps a filtered, sorted ObservableCollection view of a source ObservableCollection and keeps
 * the view current as the source, the filter or the sort descriptions change. Source changes,
 * filter changes and explicit calls go through EnsureView, which works out which items to add and
 * which to remove. PerformAddAndRemove then applies them, either in place or by swapping in a
 * rebuilt View once ResetThreshold is passed. Changes to the sort descriptions go through ReSort,
 * which moves items to their sorted positions. Listeners must watch PropertyChanged for "View" as
 * well as the collection's own events, because a rebuild replaces the collection object.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Soltetia.BELVERIX.DorreRo.Models
{
    public class CollectionViewSource<T> : INotifyPropertyChanged, IEnumerable<T>
    {
        /// <summary>
        /// Watched by SortDescriptionsOnCollectionChanged only after Init runs, so descriptions
        /// added in the constructors do not trigger ReSort.
        /// </summary>
        private readonly ObservableCollection<SortDescription<T>> _sortDescriptions = new ObservableCollection<SortDescription<T>>();
        private ObservableCollection<T> _source;
        private Predicate<T> _filter;
        private ObservableCollection<T> _view = new ObservableCollection<T>();
        /// <summary>
        /// Largest number of adds plus removes, or of moves in ReSort, that is still applied item
        /// by item. With the default of 5, six changes rebuild the view.
        /// </summary>
        private int _resetThreshold = 5;

        public ObservableCollection<T> Source
        {
            get { return _source; }

            set
            {
                // A null source on a fresh instance returns here, so the view stays empty and
                // EnsureView is not called.
                if (_source == value)
                {
                    return;
                }

                if (_source != null)
                {
                    _source.CollectionChanged -= SourceOnCollectionChanged;
                }

                _source = value;

                if (_source != null)
                {
                    _source.CollectionChanged += SourceOnCollectionChanged;
                }

                OnSourceChanged();
            }
        }

        public Predicate<T> Filter
        {
            get { return _filter; }

            set
            {
                if (_filter == value)
                {
                    return;
                }

                _filter = value;
                OnFilterChanged();
            }
        }

        public ICollection<SortDescription<T>> SortDescriptions { get { return _sortDescriptions; } }

        /// <summary>
        /// Subscribers to this collection's CollectionChanged miss rebuilds, because a rebuild
        /// assigns a new instance and raises PropertyChanged "View" instead.
        /// </summary>
        public virtual ObservableCollection<T> View
        {
            get { return _view; }
            private set
            {
                _view = value; 
                NotifyPropertyChanged();
            }
        }

        public int Count { get { return _view == null ? 0 : _view.Count; } }

        public virtual int ResetThreshold
        {
            get { return _resetThreshold; }
            set { _resetThreshold = value; }
        }

        /// <summary>
        /// Unlike the other constructors, this one accepts a null source, which leaves an empty
        /// view until Source is set.
        /// </summary>
        public CollectionViewSource(ObservableCollection<T> source)
        {
            Init(source);
        }

        public CollectionViewSource(ObservableCollection<T> source, params SortDescription<T>[] sortDescriptions)
        {
            if (source == null) throw new ArgumentNullException("source");
            if (sortDescriptions == null) throw new ArgumentNullException("sortDescriptions");
            foreach (var sortDescription in sortDescriptions)
            {
                SortDescriptions.Add(sortDescription);
            }

            Init(source);
        }

        public CollectionViewSource(ObservableCollection<T> source, Predicate<T> filter, params SortDescription<T>[] sortDescriptions)
        {
            if (source == null) throw new ArgumentNullException("source");
            if (filter == null) throw new ArgumentNullException("filter");
            // Set through the field so the Filter setter's EnsureView does not run before a source
            // is attached.
            this._filter = filter;
            foreach (var sortDescription in sortDescriptions)
            {
                SortDescriptions.Add(sortDescription);
            }

            Init(source);
        }

        private void Init(ObservableCollection<T> source)
        {
            // Assigning Source runs EnsureView, which inserts through AddSorted, so any
            // descriptions already added give an initially sorted view.
            Source = source;
            _sortDescriptions.CollectionChanged += SortDescriptionsOnCollectionChanged;
        }

        public void SetFilterAndSort(Predicate<T> filter, params SortDescription<T>[] sortDescriptions)
        {
            // Unhooked so that Clear and each Add do not each run ReSort. The Filter setter below
            // brings the view in line with the new filter, and one ReSort then orders it by the
            // new descriptions.
            _sortDescriptions.CollectionChanged -= SortDescriptionsOnCollectionChanged;
            _sortDescriptions.Clear();
            foreach (var sortDescription in sortDescriptions)
            {
                _sortDescriptions.Add(sortDescription);
            }

            // When the filter is unchanged the setter does nothing, but ReSort still calls
            // EnsureView.
            Filter = filter;
            ReSort();
            _sortDescriptions.CollectionChanged += SortDescriptionsOnCollectionChanged;
        }

        private void SourceOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            var toAdd = new List<T>();
            var toRemove = new List<T>();
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // Only new items passing the filter are added. Their position in the source is
                    // ignored, and AddSorted picks the place.
                    foreach (T item in e.NewItems.Cast<T>().Where(MatchFilter))
                    {
                        toAdd.Add(item);
                    }
                    break;
                case NotifyCollectionChangedAction.Replace:
                    // Old items are removed without a filter check. An item that was never in the
                    // view makes Remove a no-op.
                    toRemove.AddRange(e.OldItems.Cast<T>());
                    foreach (T item in e.NewItems.Cast<T>().Where(MatchFilter))
                    {
                        toAdd.Add(item);
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    foreach (T item in e.OldItems.Cast<T>())
                    {
                        toRemove.Add(item);
                    }
                    break;
                // For Reset, EnsureView applies the changes itself, so the lists stay empty and
                // the call below only raises Count. Move falls through in the same way and changes
                // nothing.
                case NotifyCollectionChangedAction.Reset:
                    EnsureView();
                    break;
            }

            PerformAddAndRemove(toAdd, toRemove);
        }

        private void OnSourceChanged()
        {
            EnsureView();
        }

        private void OnFilterChanged()
        {
            EnsureView();
        }

        private void SortDescriptionsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            ReSort();
        }

        private void EnsureView()
        {
            // Items already in the view stay where they are. Only missing matches are added, and
            // items gone from the source or failing the filter are removed. No source empties it.
            var source = Source ?? new ObservableCollection<T>();
            // Each Contains check scans the whole view or source and compares items with Equals.
            var toAdd = source.Where(MatchFilter).Where(item => !View.Contains(item)).ToList();
            var toRemove = _view.Where(x => !source.Contains(x) || !MatchFilter(x)).ToList();
            PerformAddAndRemove(toAdd, toRemove);
        }

        private void PerformAddAndRemove(IList<T> toAdd, IList<T> toRemove)
        {
            // For example, 4 adds and 2 removes make 6, which is more than 5, so the view is
            // rebuilt. Exactly 5 changes are applied in place, each raising its own
            // CollectionChanged event.
            if ((toAdd.Count + toRemove.Count) > ResetThreshold)
            {
                // Adds and removes work on a copy, so listeners see a single View replacement.
                var temp = _view.ToList();
                foreach (var item in toAdd)
                {
                    AddSorted(item, temp);
                }
                foreach (var item in toRemove)
                {
                    temp.Remove(item);
                }

                View = ToObservableCollection(temp);
            }
            else
            {
                foreach (var item in toAdd)
                {
                    AddSorted(item);
                }
                foreach (var item in toRemove)
                {
                    View.Remove(item);
                }
            }

            // Raised even when both lists are empty.
            NotifyPropertyChanged("Count");
        }

        private ObservableCollection<T> ToObservableCollection(IList<T> source)
        {
            var newCollection = new ObservableCollection<T>();
            foreach (var item in source)
            {
                newCollection.Add(item);
            }

            return newCollection;
        }

        /// <summary>
        /// Notifies the CollectionViewSource that it should recreate the view.
        /// </summary>
        public void NotifyItemsSourceChanged()
        {
            // Only membership is reconciled here. Items whose sort values have changed keep their
            // position until ReSort runs.
            EnsureView();
        }

        public void ReSort()
        {
            // The view is first brought in line with the source and filter, as items may have
            // changed since, so it holds exactly the items sorted below.
            EnsureView();
            // Sort the source view
            var newSortedCollection = _view.ToList();
            // Sort is List<T>.Sort, which is not stable, so items the comparison treats as equal
            // may come out in any relative order.
            newSortedCollection.Sort(SortComparison);

            var updateCount = 0;

            // iterate over the sorted items, so each move leaves the items placed before it in place.
            foreach (T item in newSortedCollection)
            {
                // Items before this one are already in their final places, so this item sits at
                // index i or later. Removing it leaves that prefix alone, and inserting at i
                // places it. For example, view [b,c,a] sorted to [a,b,c]: a moves to 0, and then b
                // and c already match.
                var i = newSortedCollection.IndexOf(item);
                if (i != _view.IndexOf(item))
                {
                    _view.Remove(item);
                    _view.Insert(i, item);

                    updateCount++;
                    // Moves made before the break stay applied, and their events have already been
                    // raised. The replacement below then sets the final order.
                    if (updateCount > ResetThreshold) break;
                }
            }
            
            if (updateCount > this.ResetThreshold)
            {
                // Replace all items with new sorted collection
                View = ToObservableCollection(newSortedCollection);
            }
        }

        private bool MatchFilter(T obj)
        {
            // A null filter lets every item through.
            return Filter == null || Filter(obj);
        }
        
        private Comparison<T> SortComparison
        {
            get
            {
                return (x, y) =>
                {
                    var comparer = 0;
                    foreach (SortDescription<T> sortDescription in SortDescriptions)
                    {
                        var xComp = sortDescription.Property(x);
                        var yComp = sortDescription.Property(y);

                        // With ascending order, a null value sorts after any non-null one. The
                        // sign flip below puts nulls first when the order is descending.
                        if (xComp == null && yComp == null)
                            comparer = 0;
                        else if (xComp == null)
                            comparer = 1;
                        else if (yComp == null)
                            comparer = -1;
                        else
                            comparer = sortDescription.Property(x).CompareTo(sortDescription.Property(y));

                        if (sortDescription.Order == SortOrder.Descending)
                        {
                            comparer *= -1;
                        }

                        // Later descriptions only break ties left by earlier ones. With no
                        // descriptions, or when every value ties, this returns 0.
                        if (comparer != 0)
                        {
                            return comparer;
                        }
                    }

                    return comparer;
                };
            }
        }

        private int AddSorted(T item, IList<T> collection = null)
        {
            // Works on a copy so the target is not reordered. Example: view [1,3,5] ascending plus
            // 4 gives [1,3,4,5], so 4 is inserted at index 2.
            var temp = (collection ?? View).ToList();
            temp.Add(item);
            temp.Sort(SortComparison);
            // IndexOf finds the first element equal to the item, so an item equal to one already
            // present takes that element's index.
            var index = temp.IndexOf(item);

            (collection ?? View).Insert(index, item);

            return index;
        }

        /// <summary>
        /// Exposed to binding through the explicit INotifyPropertyChanged implementation below,
        /// while subclasses can override it.
        /// </summary>
        protected virtual event PropertyChangedEventHandler PropertyChanged;

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { PropertyChanged += value; }
            remove { PropertyChanged -= value; }
        }

        protected virtual void NotifyPropertyChanged([CallerMemberName]string propertyName = null)
        {
            // Copied to a local so a handler removed on another thread between the null check and
            // the call cannot cause a null invocation.
            var copy = PropertyChanged;
            if (copy != null)
            {
                copy(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public IEnumerator<T> GetEnumerator()
        {
            // Enumerates whichever View instance is current when this is called.
            return View.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
