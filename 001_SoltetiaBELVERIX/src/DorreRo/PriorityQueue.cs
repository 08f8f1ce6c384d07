/*
 * Keeps one FIFO queue per priority level, where index 0 is served first. Items queued with a
 * delay wait in a separate list and move into their level's queue only when CheckDelayedItems
 * runs. That happens from Count, HighPriorityCount and each pass of Dequeue. A semaphore gets one
 * release for each item that enters a queue without replacing another, and Dequeue waits on it in
 * 500 ms slices. All state is guarded by lockObj; because lock is re-entrant, CheckDelayedItems
 * can call Queue while it already holds the lock.
 */
namespace Soltetia.BELVERIX.DorreRo
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Queue that supports multiple priorities.  Thread safe.
    /// </summary>
    public class PriorityQueue<T>
    {
        /// <summary>
        /// Index equals priority; the array length set in the constructor is the number of levels.
        /// </summary>
        private Queue<T>[] queues;

        /// <summary>
        /// Starts at zero, so Dequeue waits until the first release from Queue.
        /// </summary>
        private readonly System.Threading.SemaphoreSlim lockSem = new System.Threading.SemaphoreSlim(0);
        private readonly object lockObj = new object();

        /// <summary>An item taken from the queue, with the priority it was queued at.</summary>
        public class QueueItem
        {
            public readonly T item;
            public readonly int prio;

            public QueueItem(T i, int p)
            {
                this.item = i;
                this.prio = p;
            }
        }

        private class DelayedItem
        {
            public readonly T item;
            public readonly int prio;
            public readonly long delayMillisecond;
            private Stopwatch sw;

            public DelayedItem(int priority, T it, long delayMilliseconds)
            {
                this.item = it;
                this.prio = priority;
                this.delayMillisecond = delayMilliseconds;
                this.sw = new Stopwatch();
                this.sw.Start();
            }

            public bool IsExpired()
            {
                if (this.sw.ElapsedMilliseconds > this.delayMillisecond)
                {
                    this.sw.Stop();
                    return true;
                }

                return false;
            }
        }

        private List<DelayedItem> delayedItems = new List<DelayedItem>();

        /// <summary>
        ///  Initializes a new instance of the <see cref="PriorityQueue{T}"/> class.
        /// </summary>
        public PriorityQueue(int maxPriority)
        {
            lock (this.lockObj)
            {
                // Valid priorities are 0 to maxPriority-1; with 0 levels every Queue call throws.
                this.queues = new Queue<T>[maxPriority];
                for (var i = 0; i < maxPriority; i++)
                {
                    this.queues[i] = new Queue<T>();
                }
            }
        }

        /// <summary>
        /// Expired delayed items are moved in first, so they are counted; items still waiting are
        /// not.
        /// </summary>
        public int Count
        {
            get
            {
                lock (this.lockObj)
                {
                    this.CheckDelayedItems();
                    int result = 0;
                    for (int i = 0; i < this.queues.Length; i++)
                    {
                        result += this.queues[i].Count;
                    }

                    return result;
                }
            }
        }

        /// <summary>
        /// Counts only levels strictly above the given one: priority 2 sums queues 0 and 1. A value
        /// beyond the level count is capped at the array length.
        /// </summary>
        public int HighPriorityCount(int priority)
        {
            lock (this.lockObj)
            {
                this.CheckDelayedItems();

                int result = 0;
                for (int i = 0; i < priority && i < this.queues.Length; i++)
                {
                    result += this.queues[i].Count;
                }

                return result;
            }
        }

        public int DelayedCount
        {
            get
            {
                // Read without the lock and without moving expired items, so it can include items
                // whose delay has already passed.
                return this.delayedItems.Count;
            }
        }

        /// <summary>Check delayed items and reinsert then after their delay</summary>
        private void CheckDelayedItems()
        {
            lock (this.lockObj)
            {
                // Walking backwards keeps RemoveAt from shifting entries that are not yet visited.
                for (int i = this.delayedItems.Count - 1; i >= 0; i--)
                {
                    var di = this.delayedItems[i];
                    if (di.IsExpired())
                    {
                        this.delayedItems.RemoveAt(i);
                        // With no delay and no replace, the item goes straight into its queue and
                        // releases the semaphore.
                        this.Queue(di.prio, di.item, false, 0);
                    }
                }
            }
        }

        /// <summary>
        /// Matches on priority and exact runtime type, not equality, so every pending item of that
        /// type at that level is dropped.
        /// </summary>
        private void RemoveDelayedItemsWithPriority(int prio, T item)
        {
            lock (this.lockObj)
            {
                for (int i = this.delayedItems.Count - 1; i >= 0; i--)
                {
                    if (this.delayedItems[i].prio == prio)
                    {
                        var itemType = item.GetType();
                        var diType = this.delayedItems[i].item.GetType();
                        if (itemType == diType)
                        {
                            this.delayedItems.RemoveAt(i);
                        }
                    }
                }
            }
        }

        /// <summary>Adds an item to the queue at a certain priority</summary>
        /// <param name="priority">The priority to add this item at.  0 is highest,  MaxPriority-1 is lowest.</param>
        /// <param name="item">The item.</param>
        /// <param name="replace">if set to <c>true</c> [replace] or add.</param>
        /// <param name="delayMilliseconds">The delay in milliseconds before this item can be dequeued.  0 for no delay.</param>
        public void Queue(int priority, T item, bool replace, int delayMilliseconds)
        {
            bool alreadyExisted = false;
            lock (this.lockObj)
            {
                if (priority < 0 || priority >= this.queues.Length)
                {
                    throw new ArgumentOutOfRangeException(nameof(priority));
                }

                if (replace)
                {
                    // Rotates the queue exactly Count times, putting back items of other types, so
                    // the survivors keep their order. For example, [A1, B, A2] with a new A leaves
                    // [B], then the new A is appended.
                    for (int i = this.queues[priority].Count; i > 0; i--)
                    {
                        T existingItem = this.queues[priority].Dequeue();
                        if (item.GetType() != existingItem.GetType())
                        {
                            this.queues[priority].Enqueue(existingItem);
                        }
                        else
                        {
                            alreadyExisted = true;
                        }
                    }

                    // Pending delayed items of the same type at this level are discarded too, so
                    // they cannot reappear later.
                    this.RemoveDelayedItemsWithPriority(priority, item);
                }

                // No release here; the release comes when CheckDelayedItems later moves the item
                // into its queue.
                if (delayMilliseconds > 0)
                {
                    this.delayedItems.Add(new DelayedItem(priority, item, delayMilliseconds));
                }
                else
                {
                    this.queues[priority].Enqueue(item);
                    // When a same-type item was replaced, no new release is made for the item that
                    // takes its place.
                    if (!alreadyExisted)
                    {
                        this.lockSem.Release(1);
                    }
                }
            }
        }

        /// <summary>Waits until an item shows up in the queue or the number of milliseconds timeout has passed.
        /// Dequeues the oldest highest-priority object from the queue.</summary>
        /// <param name="millisecondsTimeout">The milliseconds timeout.</param>
        /// <returns>The dequeued item, or null if timeout occurred</returns>
        public async Task<QueueItem> Dequeue(int millisecondsTimeout)
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();

            do
            {
                // Waiting happens outside the lock so other threads can still call Queue.
                if (await this.lockSem.WaitAsync(500)) // short wait so delayed items get checked regularly.
                {
                    lock (this.lockObj)
                    {
                        this.CheckDelayedItems();
                        // Scanning from index 0 takes the oldest item of the highest nonempty
                        // level. If a permit is taken but every queue is empty, the loop simply
                        // waits again.
                        for (int i = 0; i < this.queues.Length; i++)
                        {
                            if (this.queues[i].Count > 0)
                            {
                                var result = new QueueItem(this.queues[i].Dequeue(), i);
                                return result;
                            }
                        }
                    }
                }
                else // we timed out, use this opportunity to check delayed items and start over again.
                {
                    // Moving expired items here releases the semaphore for them, so the next wait
                    // can succeed.
                    this.CheckDelayedItems();
                    continue;
                }
            }
            while (sw.ElapsedMilliseconds < millisecondsTimeout);

            // Time is checked only after each wait, so a call can run up to about 500 ms past the
            // timeout, and a timeout of 0 still waits one slice.
            return null;
        }

        /// <summary>
        /// Moves delayed items of exactly this runtime type into their queues, ignoring any
        /// remaining delay. With all false, only the last matching item in the list is moved.
        /// </summary>
        public void ReQueueDelayedItems(Type type, bool all)
        {
            lock (this.lockObj)
            {
                for (int i = this.delayedItems.Count - 1; i >= 0; i--)
                {
                    var di = this.delayedItems[i];
                    if (di.item.GetType() == type)
                    {
                        this.delayedItems.RemoveAt(i);
                        this.Queue(di.prio, di.item, false, 0);

                        if (!all)
                        {
                            break;
                        }
                    }
                }
            }
        }
    }
}
