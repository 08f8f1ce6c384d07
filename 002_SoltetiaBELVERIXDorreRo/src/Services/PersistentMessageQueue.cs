using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Xamarin.Essentials;

namespace Soltetia.BELVERIX.DorreRo.Services
{
    // Implements a queue where the items are stored in the file system.
    //
    // Each message/object is stored in a separated file.
    // The file name contains incremental ULONG numbers for sorting in FIFO order (queue).
    public class PersistentMessageQueue<T>
    {
        private string QueueRootDir = "";
        private string QueueBadDir = "bad";
        private DirectoryInfo qroot;
        private DirectoryInfo qbad;
        /// <summary>
        /// This is used as an async mutex. Every public operation takes it, and the private helpers
        /// assume it is already held.
        /// </summary>
        private SemaphoreSlim Lock = new SemaphoreSlim(1);
        private ulong QFirst;
        private ulong QLast;
        private int QMax;
        private long Qbad;
        public int Count => (int)(QLast - QFirst);
        /// <summary>
        /// A QMax of zero or less means the queue has no limit.
        /// </summary>
        public bool CanQueue => (QMax <= 0 || (QLast - QFirst) < (ulong)QMax) ? true : false;

        public async Task<IList<FileInfo>> GetQueuedFiles()
        {
            try
            {
                await Lock.WaitAsync().ConfigureAwait(false);
                return qroot.GetFiles();
            }
            finally
            {
                Lock.Release();
            }
        }
        public async Task<IList<FileInfo>> GetBadFiles()
        {
            try
            {
                await Lock.WaitAsync().ConfigureAwait(false);
                return qbad.GetFiles();
            }
            finally
            {
                Lock.Release();
            }
        }

        // constructor of PeristentMessageQueue class.
        public PersistentMessageQueue(String rootDir, int max)
        {
            QueueRootDir = rootDir;
            // The bad directory sits under the queue root. GetFiles lists only files, so the scan
            // in Initialize does not include it.
            QueueBadDir = Path.Combine(rootDir, "bad");
            QMax = max;
        }

        // Initializes the queue.
        public async Task Initialize()
        {
            try
            {
                await Lock.WaitAsync().ConfigureAwait(false);

                // Determine the root path
                String RootPath = Path.Combine(FileSystem.AppDataDirectory, QueueRootDir);

                // Create a directory if necessary
                qroot = Directory.CreateDirectory(RootPath);
                qbad = Directory.CreateDirectory(Path.Combine(FileSystem.AppDataDirectory, QueueBadDir));

                // Get the files
                var files = qroot.GetFiles();

                // Initialize the First and Last
                QFirst = UInt64.MaxValue;
                QLast = 0;

                // Loop through the files and determine the max and min, use the exception to determine whether the
                // file name was invalid (not numeric)
                if (files.Length > 0)
                {
                    foreach (var fi in files)
                    {
                        try
                        {
                            // Names that are not numeric are ignored and never become part of the
                            // queue range.
                            ulong x = UInt64.Parse(Path.GetFileNameWithoutExtension(fi.Name));
                            if (x > QLast)
                            {
                                QLast = x;
                            }
                            if (x < QFirst)
                            {
                                QFirst = x;
                            }
                        }
                        catch (FormatException)
                        {
                        }
                    }
                }

                // If we found no messages then zero both First and Last.
                // If we found messages, adjust last to point to the next slot to use as we add messages.
                if (QFirst == UInt64.MaxValue)
                {
                    QFirst = 0;
                    QLast = QFirst;
                }
                else
                {
                    // QLast is exclusive. For example, files 000003 to 000007 give QFirst 3 and
                    // QLast 8, so Count is 5. Gaps in that range are counted and are skipped later
                    // when the file is not found.
                    QLast++;
                }

                // Initialize last available badfile name
                Qbad = DateTime.Now.Ticks;
            }
            finally
            {
                Lock.Release();
            }
        }

        // Gets the next queue file name (for yet to be added file)
        private string GetNextQueueFileName()
        {
            return (GetQueueFileName(QLast));
        }

        // Gets the queue file name for a specific queue index.
        private string GetQueueFileName(ulong qnum)
        {
            // The index is zero-padded to six digits. For example, 42 becomes 000042.json, and
            // larger indexes simply get longer names. Order comes from the parsed number, not from
            // the name.
            return (String.Format("{0:000000}.json", qnum));
        }

        // Gets the queue file name for a BAD file
        private string GetBadFullPathName()
        {
            // Get first part of bad queue path+directory name
            var ret = qbad.FullName;

            // Use the creation date/time for the file name
            ret = Path.Combine(ret, String.Format("{0:000000000}.json", Qbad++));

            // Return full path
            return ret;
        }
        // Queues an object and returns the queue sequence.
        // If the queue is full, raises an exception.
        public async Task<ulong> QueueObject(T o)
        {
            try
            {
                await Lock.WaitAsync().ConfigureAwait(false);

                // This is the same test as CanQueue, repeated under the lock so that concurrent
                // callers cannot exceed QMax.
                if (QMax > 0 && (QLast - QFirst) >= (ulong)QMax)
                {
                    // If the queue cannot accept any more objects, raise an exception
                    throw new ScannerServiceException(AppResources.strTooManyQueued);
                }

                // Write the object to the queue file
                using (StreamWriter file = File.CreateText(Path.Combine(qroot.FullName, GetNextQueueFileName())))
                {
                    String s = JsonConvert.SerializeObject(o);
                    await file.WriteAsync(s);
                }

                // QLast advances only after the file has been written, so a failed write leaves
                // the slot to be used again.
                return QLast++;
            }
            finally
            {
                Lock.Release();
            }
        }

        // Gets the object at the top of the queue (but keeps the file around) 
        public async Task<T> GetObjectFromTopOfQueue()
        {
            try
            {
                await Lock.WaitAsync().ConfigureAwait(false);

                //
                // We're going to use a loop here to try to guard against invalid JSON (such as an empty file)
                //
                // If there's an exception, we're going to try to move that file to the BAD queue
                // If there's a missing file (for whatever reason), we're just schoing the next file
                // 
                // By having a loop, I'm trying to guard against weird failures, such as timeouts, network unavailability, etc.
                // where we want to continue processing instead of clogging up the queue with valid data if there's an error
                //
                while (QFirst < QLast)
                {
                    try
                    {
                        // Read the message from the queue
                        using (StreamReader file = File.OpenText(Path.Combine(qroot.FullName, GetQueueFileName(QFirst))))
                        {
                            T m = JsonConvert.DeserializeObject<T>(await file.ReadToEndAsync());
                            // A null result, for example from a JSON null, is treated as invalid
                            // and the file is moved to the bad directory.
                            if (m != null)
                            {
                                return (m);
                            }
                        }
                        // Invalid file, move it to the bad queue
                        InternalMoveFromTopOfQueueToBad();
                    }
                    catch (FileNotFoundException)
                    {
                        // In case the file is not found, move to the next available range
                        QFirst++;
                    }
                }
            }
            catch (Exception e)
            {
                SysLog.Write(SysLogSeverity.Error, String.Format("GetObjectFromTopOfQueue ERROR: QFirst:{0}, QLast:{1}, Msg:{2}", QFirst, QLast, e.Message));
                throw;
            }
            finally
            {
                Lock.Release();
            }
            // Reached when every remaining entry was missing or moved to the bad directory, so the
            // queue is now empty.
            return (default(T));
        }

        // Removes the object from the top of the queue (and deletes the queue file)
        public async Task<bool> RemoveObjectFromTopOfQueue()
        {
            // Read before the lock is taken and used only in the error log, to show where QFirst
            // was before this call advanced it.
            var OrgQFirst = QFirst;

            try
            {
                await Lock.WaitAsync().ConfigureAwait(false);

                if (QFirst < QLast)
                {
                    try
                    {
                        // QFirst++ is evaluated before File.Delete runs, so the index has already
                        // advanced if the delete throws, and that exception is logged and
                        // rethrown.
                        File.Delete(Path.Combine(qroot.FullName, GetQueueFileName(QFirst++)));
                    }
                    catch (FileNotFoundException)
                    {
                    }
                    return (true);
                }
            }
            catch (Exception e)
            {
                SysLog.Write(SysLogSeverity.Error, String.Format("RemoveObjectFromTopOfQueue ERROR: OrgFirst:{0}, QFirst:{1}, QLast:{2}, Msg:{3}", OrgQFirst, QFirst, QLast, e.Message));
                throw;
            }
            finally
            {
                Lock.Release();
            }
            return (false);
        }

        // Retires the object from the top of the queue.
        // Returns true if successful, false if no more items. Doesn't raise exceptions, so it's
        // safe to call without having to place a try block.
        public async Task<bool> MoveFromTopOfQueueToBad()
        {
            try
            {
                await Lock.WaitAsync().ConfigureAwait(false);

                // Internal function does all the dirty work
                return (InternalMoveFromTopOfQueueToBad());
            }
            finally
            {
                Lock.Release();
            }
        }

        // Does the busywork for moving a bad file to the "BAD" queue
        // This is an internal subroutine, takes care of all the "dirty work"
        private bool InternalMoveFromTopOfQueueToBad()
        {
            if (QFirst < QLast)
            {
                try
                {
                    // Both arguments are evaluated before File.Move runs, so QFirst and Qbad both
                    // advance even when the move fails and the entry is dropped. The caller must
                    // already hold Lock.
                    File.Move(Path.Combine(qroot.FullName, GetQueueFileName(QFirst++)), GetBadFullPathName());
                }
                catch (Exception)
                {
                    // We eat the exception because we don't care whether the move fails.
                    // If successful, the file will be in the BAD retirement queue.
                    // Otherwise, it is skipped and will be dropped from the queue.
                }
                return (true);
            }
            return (false);
        }
    }
}
