/*
 * Copies one file, a list of files into a folder, or files to matching destination paths, and
 * reports combined progress as a percentage through the Progress event, where a handler can
 * cancel. Each public Copy takes the lock, resets the shared byte counter and progress, and checks
 * that all sources exist before copying. It then streams each file through CopyFile, which adds to
 * the byte count for the whole batch.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace BraneRix.ComponentModel
{
	public class FileCopy
	{
		/// <summary>
		/// Serialises Copy calls, because _progress and _bytesCopied are shared by all files of one
		/// batch.
		/// </summary>
		private object _copyLock = new object();
		private double _progress;
		private long _bytesCopied;
		private EventHandler<FileCopyArgs> _fileCopyChanged;

		public FileCopy()
		{

		}

		/// <summary>
		/// Custom accessors add and remove handlers with a compare-and-swap loop, retrying when
		/// another thread changed the delegate in between, so no lock is needed.
		/// </summary>
		public event EventHandler<FileCopyArgs> Progress
		{
			add
			{
				var handler = _fileCopyChanged;
				EventHandler<FileCopyArgs> previous;
				do
				{
					previous = handler;
					var current = (EventHandler<FileCopyArgs>) Delegate.Combine(previous, value);
					handler = System.Threading.Interlocked.CompareExchange(ref _fileCopyChanged, current, previous);
				} while (handler != previous);
			}
			remove
			{
				var handler = _fileCopyChanged;
				EventHandler<FileCopyArgs> previous;
				do
				{
					previous = handler;
					var current = (EventHandler<FileCopyArgs>)Delegate.Remove(previous, value);
					handler = System.Threading.Interlocked.CompareExchange(ref _fileCopyChanged, current, previous);
				} while (handler != previous);
			}
		}

		/// <summary>
		/// Returns false on any exception or on cancellation; on cancellation the partial
		/// destination is closed and deleted first. totalBytes is the batch total, so progress runs
		/// across files; e.g. two equal files reach 50% at the end of the first.
		/// </summary>
		private bool CopyFile(string source, string destination, long totalBytes)
		{
			FileStream sourceStream = null;
			FileStream destinationStream = null;
			try
			{
				sourceStream = new FileStream(source, FileMode.Open, FileAccess.Read, FileShare.Read);
				destinationStream = new FileStream(destination, FileMode.Create, FileAccess.Write, FileShare.None);

				sourceStream.Seek(0, SeekOrigin.Begin);

				var sourceBytes = sourceStream.Length;
				var sourceBytesTransferd = 0L;


				var buffer = new byte[0xfa00]; // ~64 KB buffer
				// An empty source never enters the loop, so it raises no progress event.
				while (sourceBytesTransferd < sourceBytes)
				{
					var read = sourceStream.Read(buffer, 0, buffer.Length);
					destinationStream.Write(buffer, 0, read);

					sourceBytesTransferd += read;
					_bytesCopied += read;

					// notify!
					var currentProgress = (_bytesCopied / (double) totalBytes) * 100;
					if ((_fileCopyChanged != null) && (Math.Abs(currentProgress - _progress) >= 0.01))
					{
						_progress = currentProgress;
						var @event = new FileCopyArgs(_progress, source);
						_fileCopyChanged(this, @event);

						if (@event.Cancel)
						{
							destinationStream.Close();
							// Nulled so the finally block does not close it a second time.
							destinationStream = null;

							File.Delete(destination);
							return false;
						}
					}
				}
				return true;
			}
			catch
			{
				return false;
			}
			finally
			{
				if (sourceStream != null)
					sourceStream.Close();

				if (destinationStream != null)
					destinationStream.Close();
			}
		}

		/// <summary>
		/// Returns false without copying when the source is missing; a missing destination folder
		/// surfaces as an exception inside CopyFile and becomes false.
		/// </summary>
		public bool Copy(string source, string destination)
		{
			lock (_copyLock)
			{
				var sourceFile = new FileInfo(source);
				_progress = 0.0;
				_bytesCopied = 0L;

				if (sourceFile.Exists)
					return CopyFile(source, destination, sourceFile.Length);

				return false;
			}
		}

		/// <summary>
		/// The destination must be an existing folder, and each file keeps its own name inside it.
		/// If any source is missing nothing is copied, and a failure part-way returns false and
		/// leaves earlier copies in place.
		/// </summary>
		public bool Copy(string[] sourceFiles, string destination)
		{
			lock (_copyLock)
			{
				if (!Directory.Exists(destination))
					return false;

				var totalFileSize = 0L;
				var sourceList = new List<FileInfo>();
				foreach (var source in sourceFiles)
				{
					var sourceFile = new FileInfo(source);
					if (sourceFile.Exists)
					{
						totalFileSize += sourceFile.Length;
						sourceList.Add(sourceFile);
					}
					else // one source file doesn't exist...gtfo outta here, no biggie
						return false;
				}

				// now we know its going to work...do it !
				_progress = 0.0;
				_bytesCopied = 0L;
				foreach (var source in sourceList)
				{
					var destTarget = Path.Combine(destination, source.Name);
					if (!CopyFile(source.FullName, destTarget, totalFileSize))
						return false;
				}
				return true;
			}
		}

		/// <summary>
		/// Pairs sources and destinations by index; unequal lengths return false before any source
		/// is checked.
		/// </summary>
		public bool Copy(string[] sourceFiles, string[] destinationFiles)
		{
			lock (_copyLock)
			{
				if (sourceFiles.Length != destinationFiles.Length)
					return false;

				var totalFileSize = 0L;

				// validate sources
				var sourceList = new List<FileInfo>();
				foreach (var source in sourceFiles)
				{
					var sourceFile = new FileInfo(source);
					if (sourceFile.Exists)
					{
						totalFileSize += sourceFile.Length;
						sourceList.Add(sourceFile);
					}
					else // one source file doesn't exist...gtfo outta here, no biggie
						return false;
				}

				// now we know its going to work...do it !
				_progress = 0.0;
				_bytesCopied = 0L;
				for (var i = 0; i < sourceFiles.Length; i++)
				{
					if (!CopyFile(sourceFiles[i], destinationFiles[i], totalFileSize))
						return false;
				}

				return true;
			}
		}
	}
}
