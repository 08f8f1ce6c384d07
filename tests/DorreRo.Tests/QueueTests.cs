/*
 * Exercises two queues in this process: a folder-backed message queue holding at most three items,
 * with a separate area for bad items, and an in-memory priority queue with delayed and replacing
 * entries. The persistent queue is checked again through a second instance opened on the same
 * folder, so what it finds must come from disk.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Soltetia.BELVERIX.DorreRo;
using Soltetia.BELVERIX.DorreRo.Services;
using Soltetia.BELVERIX.MessageHandler;
using Xunit;

namespace DorreRo.Tests
{
    public class QueueTests
    {
        /// <summary>
        /// The empty Init call forces TestDevice's static constructor to run, which sets the
        /// app-data folder and registers the device and log services before any test body.
        /// </summary>
        public QueueTests() => TestDevice.Init();

        static BELVERIXBagData Bag(string tag) => new BELVERIXBagData { TagNr = tag };

        [Fact]
        public async Task PersistentQueueKeepsOrderRemovesMovesToBadAndSurvivesRestart()
        {
            // A new folder per run keeps items left by earlier runs out of the counts.
            var dir = "q" + Guid.NewGuid().ToString("N");
            // The capacity of 3 is why CanQueue turns false after the third item and the fourth
            // call throws.
            var q = new PersistentMessageQueue<BELVERIXBagData>(dir, 3);
            await q.Initialize();
            await q.QueueObject(Bag("0001"));
            await q.QueueObject(Bag("0002"));
            await q.QueueObject(Bag("0003"));
            Assert.False(q.CanQueue);
            await Assert.ThrowsAsync<ScannerServiceException>(() => q.QueueObject(Bag("0004")));

            // Reading the top does not remove it: "0001" is then removed and "0002" moved to bad,
            // which leaves only "0003" and a Count of 1.
            Assert.Equal("0001", (await q.GetObjectFromTopOfQueue()).TagNr);
            Assert.True(await q.RemoveObjectFromTopOfQueue());
            Assert.True(await q.MoveFromTopOfQueueToBad());
            Assert.Single(await q.GetBadFiles());
            Assert.Equal(1, q.Count);

            // The second instance must rebuild its Count and order from the files left in the
            // folder.
            var restarted = new PersistentMessageQueue<BELVERIXBagData>(dir, 3);
            await restarted.Initialize();
            Assert.Equal(1, restarted.Count);
            Assert.Equal("0003", (await restarted.GetObjectFromTopOfQueue()).TagNr);
            Assert.True(await restarted.RemoveObjectFromTopOfQueue());
            // On an empty queue, remove returns false and a read returns null instead of throwing.
            Assert.False(await restarted.RemoveObjectFromTopOfQueue());
            Assert.Null(await restarted.GetObjectFromTopOfQueue());
        }

        [Fact]
        public async Task PriorityQueueServesLowerPriorityFirstAndHoldsDelayedItems()
        {
            var q = new PriorityQueue<object>(3);
            q.Queue(2, "late", false, 0);
            q.Queue(0, "urgent", false, 0);
            // A delay of 300 keeps this item out of Count (2) and in DelayedCount (1) until it is
            // due.
            q.Queue(1, "delayed", false, 300);
            Assert.Equal(2, q.Count);
            Assert.Equal(1, q.DelayedCount);

            // Priority 0 comes out before 2 even though it was queued later; the delayed item
            // comes last, and the 2000 wait gives it time to become due.
            var first = await q.Dequeue(1000, CancellationToken.None);
            Assert.Equal("urgent", first.item);
            Assert.Equal(0, first.prio);
            Assert.Equal("late", (await q.Dequeue(1000, CancellationToken.None)).item);
            Assert.Equal("delayed", (await q.Dequeue(2000, CancellationToken.None)).item);
            Assert.Null(await q.Dequeue(100, CancellationToken.None));
        }

        [Fact]
        public async Task PriorityQueueReplaceDropsQueuedItemsOfTheSameType()
        {
            var q = new PriorityQueue<object>(2);
            q.Queue(1, "old", false, 0);
            q.Queue(1, 42, false, 0);
            // The replace flag drops the queued string "old" but keeps the int 42, so two items
            // remain: 42, then "new".
            q.Queue(1, "new", true, 0);
            Assert.Equal(2, q.Count);
            Assert.Equal(42, (await q.Dequeue(1000, CancellationToken.None)).item);
            Assert.Equal("new", (await q.Dequeue(1000, CancellationToken.None)).item);
        }
    }
}
