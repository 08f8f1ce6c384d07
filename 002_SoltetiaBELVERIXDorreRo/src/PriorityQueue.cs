using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Diagnostics;


namespace Soltetia.BELVERIX.DorreRo
{
    /// <summary>
    /// A simple priority queue. Internally implemented as a list of generic queues, indexed
    /// by priority. Internal handling uses locks to protect the internal structure.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class PriorityQueue<T>
    {
        /// <summary>
        /// The internal collection of priority queues
        /// </summary>
        private Queue<T>[] queues;
        /// <summary>
        /// Starts at zero and is released once per item put directly into a queue. After a replace
        /// its count can exceed the items held, so Dequeue still checks the queues after a
        /// successful wait.
        /// </summary>
        private readonly SemaphoreSlim lockSem = new SemaphoreSlim(0);
        private List<DelayedItem> delayedItems = new List<DelayedItem>();

        /// <summary>
        /// Guards both queues and delayedItems. Monitor locks are reentrant, so the nested locks
        /// taken by CheckDelayedItems, Queue and ReQueueDelayedItems do not deadlock.
        /// </summary>
        private readonly object lockObj = new object();
        /// <summary>
        /// Wrapper class for an item that is queued (either still in the queue or
        /// as a delayed item waiting to be put in the queue).
        /// </summary>
        public class QueueItem
        {
            /// <summary>
            /// The item that was queued
            /// </summary>
            public readonly T item;
            /// <summary>
            /// The queue priority for this item
            /// </summary>
            public readonly int prio;

            /// <summary>
            /// Constructor, initialized with the priority and item
            /// </summary>
            /// <param name="i">Item to queue</param>
            /// <param name="p">Queue priority</param>
            public QueueItem(T i, int p)
            {
                item = i;
                prio = p;
            }
        }

        /// <summary>
        /// Private class that holds an item delayed for queuing. 
        /// </summary>
        private class DelayedItem
        {

            public readonly T item;
            public readonly int prio;
            public readonly long delayMillisecond;
            Stopwatch sw;

            public DelayedItem(int priority, T it, long delayMilliseconds)
            {
                item = it;
                prio = priority;
                delayMillisecond = delayMilliseconds;
                sw = new Stopwatch();
                sw.Start();
            }


            public bool IsExpired()
            {
                // Strictly greater: with a delay of 1 the item becomes due once 2 ms have elapsed.
                if (sw.ElapsedMilliseconds > delayMillisecond)
                {
                    sw.Stop();
                    return true;
                }
                else
                {
                    return false;
                }
            }

        }

        /// <summary>
        /// Construct a new queue
        /// </summary>
        /// <param name="maxPriority">The number of queues</param>
        public PriorityQueue(int maxPriority)
        {
            //allocate the internal queues one for each priority
            lock (lockObj)
            {
                // Valid priorities are 0 to maxPriority-1; for example, 3 gives levels 0, 1 and 2.
                // With 0, every Queue call throws.
                queues = new Queue<T>[maxPriority];
                for (int i = 0; i < maxPriority; i++)
                {
                    queues[i] = new Queue<T>();
                }
            }
        }

        /// <summary>
        /// Total number of queued items
        /// </summary>
        public int Count
        {
            get
            {
                int retVal = 0;
                lock (lockObj)
                {
                    // Due delayed items are moved in first, so the total includes them but not
                    // items still waiting.
                    CheckDelayedItems();
                    for (int i=0; i<queues.Length; i++)
                    {
                        retVal += queues[i].Count;
                    }
                    
                }
                return retVal;
            }
        }


        /// <summary>
        /// Total number of queued items with a higher priority (a lower number) than the given one.
        /// </summary>
        public int HighPriorityCount(int priority)
        {
            int retVal = 0;
            lock (lockObj)
            {
                CheckDelayedItems();
                // A priority past the last level counts every queue; priority 0 always returns 0.
                for (int i = 0; i < priority && i<queues.Length; i++)
                {
                        retVal += queues[i].Count;
                }
            }
            return retVal;

        }

        /// <summary>
        /// The number of delayed items
        /// </summary>
        public int DelayedCount
        {
            // Read without the lock.
            get { return delayedItems.Count; }
        }

        /// <summary>
        /// Check the waiting list of delayed items to see if any are due to 
        /// be queued. This is a polling approach, and will most likely be called
        /// only while using the normal dequeue blocking.
        /// </summary>
        private void CheckDelayedItems()
        {
            lock (lockObj)
            {
                // Walks backwards so RemoveAt does not shift entries not yet visited.
                for (int i = delayedItems.Count-1; i>=0; i--)
                {
                    DelayedItem it = delayedItems[i];
                    if (it.IsExpired())
                    {
                        delayedItems.RemoveAt(i);
                        // Re-enters Queue with no delay, which enqueues the item and releases the
                        // semaphore.
                        Queue(it.prio, it.item, false, 0);
                    }
                }
            }
        }

        /// <summary>
        /// Remove any delayed items at the given priority level that are of the same type
        /// as the given item.
        /// </summary>
        /// <param name="prio"></param>
        /// <param name="item"></param>
        private void RemoveDelayedItemsWithPriority(int prio, T item)
        {
            lock (lockObj)
            {
                for (int i=delayedItems.Count-1; i>=0; i--)
                {
                    // Matches by runtime type, not by value; a null item throws here.
                    if (delayedItems[i].prio == prio && item.GetType()==delayedItems[i].item.GetType())
                    {
                        delayedItems.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// Put an item in the queue
        /// </summary>
        /// <param name="priority">The priority level. Lower is higher priority</param>
        /// <param name="item">The item to queue</param>
        /// <param name="replace">If true (1) the new item replaces all queued items of the
        /// same type at the same priority level. If false (0) any previous items
        /// are not removed from the list.</param>
        /// <param name="delayMilliseconds">Wait this many milliseconds before queueing.</param>
        public void Queue(int priority, T item, bool replace, int delayMilliseconds)
        {
            bool skipRelease = false;
            lock (lockObj)
            {
                if (priority < 0 || priority >= queues.Length)
                {
                    throw new ArgumentOutOfRangeException("priority");
                }

                if (replace)
                {
                    // Rotates exactly Count items, so the kept items stay in their original order.
                    for (int i = queues[priority].Count; i > 0; i--)
                    {
                        T o = queues[priority].Dequeue();
                        if (item.GetType()!=o.GetType())
                        {
                            queues[priority].Enqueue(o);
                        } 
                        else
                        {
                            //continue removing items, but we don't need to release the queue again as we just dequeue and enqueue
                            //and the semaphore count does not change
                            skipRelease = true;
                        }
                    }
                    // Replace also drops pending delayed items of the same type at this level.
                    RemoveDelayedItemsWithPriority(priority, item);
                }
                // A delayed item does not release the semaphore until CheckDelayedItems moves it
                // into a queue.
                if (delayMilliseconds>0)
                {
                    delayedItems.Add(new DelayedItem(priority, item, delayMilliseconds));
                } else
                {
                    queues[priority].Enqueue(item);
                    if (!skipRelease)
                    {
                        lockSem.Release(); //release one request for dequeue
                    }
                }


            }
        }


        /// <summary>
        /// Get the next item from the queue, either by waiting for it to be queued,
        /// getting a preexisting item or timing out.
        /// </summary>
        /// <param name="millisecondsTimeout">Max number of milliseconds to wait for an item</param>
        /// <param name="cancellationToken">Cancel the dequeue operation</param>
        /// <returns>The next item (based on queue priority), or null if nothing provided</returns>
        public async Task<QueueItem> Dequeue(int millisecondsTimeout, CancellationToken cancellationToken)
        {
            //use a stopwatch measured by the outer loop rather than resetting the semaphore wait
            Stopwatch sw = new Stopwatch();
            sw.Start();
            do
            {
                // The wait is capped at 500 ms so due delayed items are still polled when nothing
                // releases the semaphore. A 2000 ms timeout gives about four waits. A cancelled
                // token makes WaitAsync throw OperationCanceledException.
                if (await lockSem.WaitAsync(Math.Min(500, millisecondsTimeout), cancellationToken))
                {
                    lock (lockObj)
                    {
                        CheckDelayedItems();
                        // The lowest index wins; returning inside the lock releases it.
                        for (int i = 0; i < queues.Length; i++)
                        {
                                if (queues[i].Count > 0)
                                {
                                    return new QueueItem(queues[i].Dequeue(), i);
                                }
                        }
                    }
                } else
                {
                    // Moving a due item releases the semaphore, so the next wait succeeds.
                    CheckDelayedItems();
                }
            } while (sw.ElapsedMilliseconds < millisecondsTimeout  && !cancellationToken.IsCancellationRequested );
            // Reached on timeout or cancellation with nothing dequeued.
            return null;

        }

        /// <summary>
        /// Move the first matching delayed items to the main queue (handle the
        /// case when server goes down unexpectantly)
        /// </summary>
        /// <param name="type"></param>
        public void ReQueueDelayedItems(Type type, bool all)
        {
            lock (lockObj)
            {
                //put in list down to top
                for (int i=delayedItems.Count-1; i>=0; i--)
                {
                    DelayedItem item = delayedItems[i];
                    if (item.item.GetType()==type)
                    {
                        delayedItems.RemoveAt(i);
                        // Scanning from the end, so with all false only the most recently delayed
                        // matching item moves.
                        Queue(item.prio, item.item, false, 0);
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
