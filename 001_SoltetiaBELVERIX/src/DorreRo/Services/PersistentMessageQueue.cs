using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Newtonsoft.Json;

using PCLStorage;

namespace Soltetia.BELVERIX.DorreRo.Services
{
	public class NameValueCollection : List<KeyValuePair<string, string>>
	{
		/// <summary>
		/// This hides the base indexer and returns only the value at the position.
		/// </summary>
		public new string this[int index] { get { return base[index].Value; } }
		/// <summary>
		/// An unknown name gives null. Because Add merges duplicate names, SingleOrDefault never
		/// sees two entries with the same name.
		/// </summary>
		public string this[string name] { get { return this.SingleOrDefault(kv => kv.Key.Equals(name)).Value; } }

		public NameValueCollection() { }
		public NameValueCollection(int capacity) : base(capacity) { }

		public void Add(string name, string value)
		{
			List<KeyValuePair<string, string>> t = this;
			for (var i = Count - 1; i >= 0; i--)
			{
				if (string.Equals(t[i].Key, name))
				{
					// A repeated name joins its values with a comma. Adding "a"="1" and then
					// "a"="2" leaves one entry, "a"="1,2".
					t[i] = new KeyValuePair<string, string>(name, t[i].Value + "," + value);
					return;
				}
			}
			Add(new KeyValuePair<string, string>(name, value));
		}

		public IEnumerable<string> AllKeys { get { return this.Select(pair => pair.Key); } }
    }


	public class PersistentMessageQueue<T>
	{
		IFolder qroot; // root folder for the queue items
		IFolder qbad; // folder for bad queue items
		string QueueRootDir = ""; // directory for the queue items
		string QueueBadDir = "bad"; // directory for bad
		ulong QFirst; // NEXT Item to get from queue
		ulong QLast; // The next queue item to put to the queue
		public int Count { get { return (int)(QLast - QFirst); } }
		/// <summary>
		/// Uses the same limit test as QueueObject. A max of 0 or less means there is no limit.
		/// </summary>
		public bool CanQueue { get { if (QMax > 0 && (QLast - QFirst) >= (ulong)QMax) return false; return true; } }
		int QMax; // Maximum number of elements for the queue
		SemaphoreSlim Lock = new SemaphoreSlim(1); // To ensure we only have one access at a time to the directory
		long Qbad ; // Used to make a bad name unique if same file is written to the directory more than once.

		public async Task<System.Collections.Generic.IList<IFile>> GetQueuedFiles()
		{
			try
			{
				await Lock.WaitAsync().ConfigureAwait(false);
				return await qroot.GetFilesAsync();
			}
			finally
			{
				Lock.Release();
			}
		}

		public async Task<System.Collections.Generic.IList<IFile>> GetBadFiles()
		{
			try
			{
				await Lock.WaitAsync().ConfigureAwait(false);
				return await qbad.GetFilesAsync();
			}
			finally
			{
				Lock.Release();
			}
		}

		public PersistentMessageQueue(string rootDir, int max)
		{
			QueueRootDir = rootDir;
			QueueBadDir = Path.Combine(rootDir, "bad");
			QMax = max;

		}

		public async Task Initialize()
		{
			try
			{
				await Lock.WaitAsync().ConfigureAwait(false);

				var root = FileSystem.Current.LocalStorage;
				qroot = await root.CreateFolderAsync(QueueRootDir, CreationCollisionOption.OpenIfExists);
				qbad = await root.CreateFolderAsync(QueueBadDir, CreationCollisionOption.OpenIfExists);
				var files = await qroot.GetFilesAsync();

				// Determine the initial value of the queue by
				// checking the files in the directory -- and finding
				// the highest number
				QFirst = ulong.MaxValue;
				QLast = 0;
				if (files.Count > 0)
				{
					foreach (var file in files)
					{
						try
						{
							// Only numeric file names count. A name like "000042.json" gives 42,
							// and any other name is ignored.
							var num = ulong.Parse(Path.GetFileNameWithoutExtension(file.Name));
							if (num > QLast)
								QLast = num;
							if (num < QFirst)
								QFirst = num;
						}
						catch (FormatException)
						{
						}
					}
				}

				// Still at MaxValue only when no numeric file was found, so an empty queue starts
				// at 0.
				if (QFirst == ulong.MaxValue)
				{
					QFirst = 0;
					QLast = QFirst;
				}
				else
				{
					// QLast is one past the highest number found. With files 3, 4 and 7 this gives
					// QFirst 3, QLast 8 and Count 5, even though files 5 and 6 are missing.
					QLast = QLast + 1;
				}
				// Seeding with ticks keeps bad file names from this run apart from those of
				// earlier runs.
				Qbad = DateTime.Now.Ticks; // Used to give a name to a bad file
			}
			finally
			{
				Lock.Release();
			}
		}

		string GetNextQueueFileName()
		{
			return GetQueueFileName(QLast);
		}

		string GetQueueFileName(ulong qnum)
		{
			// The number is padded to at least six digits, so 42 becomes "000042.json". Larger
			// numbers simply grow longer.
			return string.Format("{0:000000}.json", qnum);
		}

		string GetBadFullPathName()
		{
			return Path.Combine(qbad.Path, string.Format("{0:000000000}.json", Qbad++));
		}

		public async Task<ulong> QueueObject(T o)
		{
			try
			{
				await Lock.WaitAsync().ConfigureAwait(false);
				if (QMax > 0 && (QLast - QFirst) >= (ulong)QMax)
					throw new ScannerServiceException(AppResources.strTooManyQueued);
				var file = await qroot.CreateFileAsync(GetNextQueueFileName(), CreationCollisionOption.ReplaceExisting);
				var json = JsonConvert.SerializeObject(o);
				await file.WriteAllTextAsync(json);
				// Returns the number just written, then advances QLast to the next free slot.
				return QLast++;
			}
			finally
			{
				Lock.Release();
			}
		}

		public async Task<T> GetObjectFromTopOfQueue()
		{
			try
			{
				await Lock.WaitAsync().ConfigureAwait(false);
				while (QFirst < QLast)
				{
					try
					{
						// A gap in the numbering, such as a file deleted outside the queue, raises
						// FileNotFoundException. That item is then skipped by advancing QFirst.
						var file = await qroot.GetFileAsync(GetQueueFileName(QFirst));
						var json = await file.ReadAllTextAsync();
						var result = JsonConvert.DeserializeObject<T>(json);
						// JSON that deserializes to null, such as "null", goes to the bad folder.
						// That also advances QFirst, so the loop moves on to the next item.
						if (result != null)
						{
							return result;
						}
						await InternalMoveFromTopOfQueueToBad();
					}
					catch (global::PCLStorage.Exceptions.FileNotFoundException)
					{
						QFirst++;// Try the next one
						continue;
					}
				}
				return default(T);
			}
			catch (Exception e)
			{
				SysLog.Write(SysLogSeverity.Error, $"GetObjectFromTopOfQueue ERROR: QFirst:{QFirst}, QLast:{QLast}, Msg:{e.Message}");
				throw;
			}
			finally
			{
				Lock.Release();
			}
		}

		/// <summary>
		/// Remove the object from the top of the queue
		/// </summary>
		/// <returns></returns>
		public async Task<bool> RemoveObjectFromTopOfQueue()
		{
			var OrgQFirst = QFirst; // Need to orginal QFirst to properly remove something from the queue.
			try
			{
				await Lock.WaitAsync().ConfigureAwait(false);
				if (QFirst < QLast)
				{
					try
					{
						// QFirst advances even when the file is already gone, and the call still
						// returns true.
						var file = await qroot.GetFileAsync(GetQueueFileName(QFirst++));
						await file.DeleteAsync();
					}
					catch (global::PCLStorage.Exceptions.FileNotFoundException)
					{
					}
					return true;
				}
				return false;
			}
			catch (Exception e)
			{
				SysLog.Write(SysLogSeverity.Error, $"RemoveObjectFromTopOfQueue ERROR: OrgFirst:{OrgQFirst}, QFirst:{QFirst}, QLast:{QLast}, Msg:{e.Message}");
				throw;
			}
			finally
			{
				Lock.Release();
			}
		}

		public async Task<bool> MoveFromTopOfQueueToBad()
		{
			try
			{
				await Lock.WaitAsync().ConfigureAwait(false);
				return await InternalMoveFromTopOfQueueToBad();
			}
			finally
			{
				Lock.Release();
			}
		}

		/// <summary>
		/// Runs only while the caller already holds Lock, so it must not wait on Lock itself.
		/// QFirst moves past the item even if the move fails, because all exceptions are swallowed,
		/// so a broken item can never block the head of the queue.
		/// </summary>
		async Task<bool> InternalMoveFromTopOfQueueToBad()
		{
			if (QFirst < QLast)
			{
				try
				{
					var file = await qroot.GetFileAsync(GetQueueFileName(QFirst++));
					await file.MoveAsync(GetBadFullPathName(), NameCollisionOption.ReplaceExisting);
				}
				catch (System.Exception)
				{
				}
				return true;
			}
			return false;
		}
	}
}
