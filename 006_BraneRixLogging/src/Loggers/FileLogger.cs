namespace BraneRix.Logging.Loggers {
	#region using

	using System;
	using System.IO;
	using System.Text;
	using System.Resources;
	using BraneRix.Logging.Common.Pattern.Patterns;
	using BraneRix.Logging.Exceptions;
	using BraneRix.Logging.Resources;
	using BraneRix.Logging.Loggers;
	using System.Collections.Generic;

	#endregion

	/// <summary>
	/// A logging implementation that append logging information to a file or a set of files.
	/// </summary> 
	
	public sealed class FileLogger : Logger {

		#region factory methods

		/// <summary>
		/// Creates a new instance of the <see cref="FileLogger" /> class.
		/// </summary>
		/// <param name="path">The file path.</param>
		/// <returns>A new instance of the FileLogger class the speciefied file path.</returns>
		public static FileLogger CreateFileLogger(string path) {
			return new FileLogger(path);
		}


		/// <summary>
		/// Creates a new instance of the <see cref="FileLogger" /> class.
		/// </summary>
		/// <param name="path">The file path.</param>
		/// <param name="outputPattern">The event formatting pattern.</param>
		/// <returns>A new instance of the FileLogger class the speciefied file path.</returns>
		public static FileLogger CreateFileLogger(string path , string outputPattern) {
			return new FileLogger(path , outputPattern);
		}

		#endregion


		#region data members

		private string _filePath;
        /// <summary>
        /// 10 MB default; the setter keeps this at 5 KB or more.
        /// </summary>
        private int _maximumFileSize = 10 * 1024 * 1024;
		private BraneRix.Logging.Common.Pattern.Patterns.FilePathPattern _pattern;
		private bool _isFilePathStatic;
		private bool _isDirectoryPathNonStatic;
		private bool _isFilePathVolatile;
		private bool _isArchivingEnabled;
		private string _archiveDirectoryPath;
		private string _archiveFileExtension = ".txt";
		
		/// <summary>
		/// Shared across all FileLogger instances; it caches directories already created so they
		/// are not created again for each event.
		/// </summary>
		private static List<string> validDirectories = new List<string>();

		private System.Random random = new System.Random();

		/// <summary>
		/// Slots for the batch writer in the non-static, non-volatile case. Index 0 holds the most
		/// recently used file.
		/// </summary>
		private StreamWriter[] openStreams;
		private string[] openFilePaths;
		private int maximumOpenFileCount = 10;
		private bool isFileClosingEnabled;
		private StreamWriter streamWriter;
		private string lastFilePath;
		private FileInfo file;
		#endregion


		#region constructors

		/// <summary>
		/// Creates a new instance of the <see cref="FileLogger" /> class.
		/// </summary>
		public FileLogger() {
			// Each event is a line with timestamp, zone, one-word level, message and data.
			this._eventFormatter = new BraneRix.Logging.EventFormatters.PatternEventFormatter("{ts}{z}  [{ln:1w}]  {msg}  {data}");
			this._eventFormatter.Suffix = "\n";
			BraneRix.Logging.DataFormatters.FlatDataFormatter df = new BraneRix.Logging.DataFormatters.FlatDataFormatter();
			df.Prefix = "(";
			df.Suffix = ")";
			this._eventFormatter.DataFormatter = df;
			//enable buffering to increase logger performance
			this.IsBufferingEnabled = true;
			// Up to 1000 events are buffered and reach the list overload of Write together.
			this.BufferSize = 1000;
			this.AutoFlushInterval = 10000;
		}


		/// <summary>
		/// Creates a new instance of the <see cref="FileLogger" /> class.
		/// </summary>
		/// <param name="path">Path of the log file.</param>
		public FileLogger(string path) {
			// Runs the FilePath setter, which rejects blank paths and works out whether the path
			// is static, volatile or has a non-static directory.
			this.FilePath = path;
			this._eventFormatter = new BraneRix.Logging.EventFormatters.PatternEventFormatter("{ts}{z}  [{ln:1w}]  {msg}  {data}");
			this._eventFormatter.Suffix = "\n";
			BraneRix.Logging.DataFormatters.FlatDataFormatter df = new BraneRix.Logging.DataFormatters.FlatDataFormatter();
			df.Prefix = "(";
			df.Suffix = ")";
			this._eventFormatter.DataFormatter = df;
			//enable buffering to increase logger performance
			this.IsBufferingEnabled = true;
			this.BufferSize = 1000;
			this.AutoFlushInterval = 10000;
		}


		/// <summary>
		/// Creates a new instance of the <see cref="FileLogger" /> class.
		/// </summary>
		/// <param name="path">File path.</param>
		/// <param name="outputPattern">Event formatting pattern.</param>
		public FileLogger(string path , string outputPattern) {
			// Checked before FilePath is set, so a null pattern leaves the object unchanged.
			if (outputPattern == null) {
				throw new ArgumentNullException();
			}
			this.FilePath = path;
			this._eventFormatter = new BraneRix.Logging.EventFormatters.PatternEventFormatter(outputPattern);
			this._eventFormatter.Suffix = "\n";
			BraneRix.Logging.DataFormatters.FlatDataFormatter df = new BraneRix.Logging.DataFormatters.FlatDataFormatter();
			df.Prefix = "(";
			df.Suffix = ")";
			this._eventFormatter.DataFormatter = df;
			//enable buffering to increase logger performance
			this.IsBufferingEnabled = true;
			this.BufferSize = 1000;
			this.AutoFlushInterval = 10000;
		}
		#endregion


		#region public interface

		/// <summary>
		/// Gets or sets the boolean value that determines whether the file must be closed after an event has been written.
		/// </summary>
		/// <exception cref="System.ApplicationException">Thrown when this method is called while the logger is opened.</exception>
		public bool IsFileClosingEnabled {
			get {
				return this.isFileClosingEnabled;
			}
			set {
				lock (this._monitor) {
					if (this.IsOpen) {
						throw new ApplicationException(Strings.CannotSetProperty);
					}
					this.isFileClosingEnabled = value;
				}
			}
		}


		/// <summary>
		/// Gets or sets the boolean value that determines whether log files are archived.
		/// </summary>
		/// <exception cref="System.ApplicationException">Thrown when this method is called while the logger is opened.</exception>
		public bool IsArchivingEnabled {
			get {
				return this._isArchivingEnabled;
			}
			set {
				lock (this._monitor) {
					if (this.IsOpen) {
						throw new ApplicationException(Strings.CannotSetProperty);
					}
					this._isArchivingEnabled = value;
				}
			}
		}


		/// <summary>
		/// Gets or sets the maximum size of a log file.
		/// </summary>
		/// <remarks>
		/// This setting must be used with the <see cref="IsArchivingEnabled" /> setting.
		/// If the size of a log file exceeds the speciefied size, the file is moved to the archive directory.
		/// The minimum value is 5K byte, the default value is 10M byte.
		/// </remarks>
		/// <exception cref="System.ApplicationException">Thrown when this method is called while the logger is opened.</exception>
		public int MaximumFileSize {
			get {
				return this._maximumFileSize;
			}
			set {
				lock (this._monitor) {
					if (this.IsOpen) {
						throw new ApplicationException(Strings.CannotSetProperty);
					}
					// Values below 5 KB are raised: 1000 becomes 5120.
					this._maximumFileSize = Math.Max(5 * 1024, value);
				}
			}
		}


		/// <summary>
		/// Gets or sets the archive directory.
		/// </summary>
		/// <exception cref="System.ApplicationException">Thrown when this method is called while the logger is opened.</exception>
		public string ArchiveDirectoryPath {
			get {
				return this._archiveDirectoryPath;
			}
			set {
				lock (this._monitor) {
					if (this.IsOpen) {
						throw new ApplicationException(Strings.CannotSetProperty);
					}
					// A null value throws here. Whitespace-only clears the path, and then opening
					// with archiving enabled throws.
					value = value.Trim();
					if (value.Length == 0) {
						this._archiveDirectoryPath = null;
						return;
					}
					this._archiveDirectoryPath = value;
				}
			}
		}


		/// <summary>
		/// Gets or sets the archive file extension.
		/// If null or empty, the archived file will contain no extension.
		/// Otherwise, the archived file will have this extension.
		/// The default value is "txt".
		/// </summary>
		/// <exception cref="System.ApplicationException">Thrown when this method is called while the logger is opened.</exception>
		public string ArchiveFileExtension {
			get {
				return this._archiveFileExtension;
			}
			set {
				lock (this._monitor) {
					if (this.IsOpen) {
						throw new ApplicationException(Strings.CannotSetProperty);
					}
					if (value == null) {
						this._archiveFileExtension = null;
						return;
					}
					// Only letters and digits are kept, and the result is lowercased: ".TxT!"
					// becomes ".txt". If nothing is left, there is no extension.
					StringBuilder sb = new StringBuilder();
					for (int i = 0; i < value.Length; ++i) {
						if (char.IsLetterOrDigit(value , i)) {
							sb.Append(value[i]);
						}
					}
					value = sb.ToString().ToLower();
					if (value.Length == 0) {
						this._archiveFileExtension = null;
						return;
					}
					this._archiveFileExtension = "." + value;
				}
			}
		}


		/// <summary>
		/// Gets or sets the maximum number of open files.
		/// </summary>
		/// <exception cref="System.ApplicationException">Thrown when this method is called while the logger is opened.</exception>
		public int MaximumOpenFileCount {
			get {
				return this.maximumOpenFileCount;
			}
			set {
				lock (this._monitor) {
					if (this.IsOpen) {
						throw new ApplicationException(Strings.CannotSetProperty);
					}
					// Kept at 1 or more so the open-stream arrays are never empty.
					this.maximumOpenFileCount =Math.Max(1, value);
				}
			}
		}


		/// <summary>
		/// Gets or sets the file path.
		/// </summary>
		/// <exception cref="System.ApplicationException">Thrown when this method is called while the logger is opened.</exception>
		public string FilePath {
			get {
				return this._filePath;
			}
			set {
				// Checked outside the lock; only the state change below needs the monitor.
				if (value == null || value.Trim().Equals(string.Empty)) {
					throw new ArgumentException(Strings.InvalidFilePath);
				}
				lock (this._monitor) {
					if (this.IsOpen) {
						throw new ApplicationException(Strings.CannotSetProperty);
					}
					this._filePath = value;
					this._pattern = new FilePathPattern(this._filePath);
					this._isFilePathStatic = this._pattern.IsFilePathStatic;
					if (this._isFilePathStatic) {
						// A FileInfo is kept only for a static path; the archive size check reads
						// its Length.
						this.file = new FileInfo(this._filePath);
					} else {
						this.file = null;
					}
					this._isDirectoryPathNonStatic = !this._pattern.IsDirectoryPathStatic;
					this._isFilePathVolatile = this._pattern.IsFilePathVolatile;
				}
			}
		}
		#endregion



		#region overrides

		/// <summary>
		/// Acquire all unmanaged resources used by this appender.
		/// </summary>
		protected override void AcquireResources() {
			if (this._isArchivingEnabled) {
				if (this._archiveDirectoryPath == null) {
					throw new ApplicationException(Strings.ArchivingError);
				}
				DirectoryInfo dir = new DirectoryInfo(this._archiveDirectoryPath);
				if (!dir.Exists) {
					dir.Create();
				}
				// Stored as the full path with a trailing separator, so CreateArchiveFilePath can
				// append the file name directly.
				this._archiveDirectoryPath = dir.FullName + Path.DirectorySeparatorChar;
			}
			// The arrays are sized when the logger opens, which is why MaximumOpenFileCount can
			// only change while closed.
			this.openStreams = new StreamWriter[this.maximumOpenFileCount];
			this.openFilePaths = new string[this.maximumOpenFileCount];
			if (this._pattern.IsDirectoryPathStatic) {
				Event eve = new Event(BraneRix.Logging.Level.Info, "dummy"  , null , null , null);
				new FileInfo(this._pattern.Format(eve)).Directory.Create();
			}
			// The long-lived writer exists only for unbuffered static paths. Buffered writes open
			// their own writer for each batch.
			if (this._isFilePathStatic && !IsBufferingEnabled) {
				this.streamWriter = new StreamWriter(this._filePath , true , this._encoding , 4096);
			}
		}


		/// <summary>
		/// Release all unmanaged resources claimed by this appender.
		/// </summary>
		protected override void ReleaseResources() {
			if (this.streamWriter != null) {
				try {
					this.streamWriter.Close();
				} catch { }
				this.streamWriter = null;
			}
			// The shared cache is cleared so directories deleted while closed are created again
			// after the next open.
			validDirectories.Clear();
		}


		/// <summary>
		/// Creates a new name string for an archived log file.
		/// </summary>
		/// <param name="name">The original file name.</param>
		/// <returns>A new name string.</returns>
		private string CreateArchiveFilePath(string name) {
			DateTime dt = DateTime.Now;
			StringBuilder builder;
			string directoryPath = this._archiveDirectoryPath;
			string extension = this._archiveFileExtension;
			if (extension == null) {
				// The 21 extra characters leave room for the dot, the date and time parts, and the
				// random suffix.
				builder = new StringBuilder(directoryPath.Length + name.Length + 21);
				builder.Append(directoryPath);
				builder.Append(name);
				builder.Append('.');
				// Parts are not zero-padded: 2024-03-05 09:07:01.004 with random 12 gives
				// "20243597147" + "12". Names can collide, and a failed move is ignored.
				builder.Append(dt.Year);
				builder.Append(dt.Month);
				builder.Append(dt.Day);
				builder.Append(dt.Hour);
				builder.Append(dt.Minute);
				builder.Append(dt.Second);
				builder.Append(dt.Millisecond);
				// The random suffix makes collisions within the same millisecond less likely.
				builder.Append(this.random.Next(1000));
			} else {
				builder = new StringBuilder(directoryPath.Length + name.Length + 21 + extension.Length);
				builder.Append(directoryPath);
				builder.Append(name);
				builder.Append('.');
				builder.Append(dt.Year);
				builder.Append(dt.Month);
				builder.Append(dt.Day);
				builder.Append(dt.Hour);
				builder.Append(dt.Minute);
				builder.Append(dt.Second);
				builder.Append(dt.Millisecond);
				builder.Append(this.random.Next(1000));
				builder.Append(extension);
			}
			return builder.ToString();
		}


        private void WriteVolatile(Event _event)
        {
            // The path depends on the event, so it is worked out again for each write.
            string filePath = _pattern.Format(_event);
            if (_isDirectoryPathNonStatic)
            {
                ValidateDirectory(filePath);
            }
            StreamWriter w = new StreamWriter(filePath, true, _encoding, 256);
            w.Write(_eventFormatter.Format(_event));
            w.Close();
        }

        /// <summary>
        /// Called when an event is forwarded to this logger.
        /// </summary>
        /// <remarks>
        /// This method is called exactly once per event.
        /// </remarks>
        /// <param name="_event">The event to log.</param>
        protected override void Write(Event _event)
        {
            if (this._isFilePathStatic)
            {
                if (this.isFileClosingEnabled)
                {
                    StreamWriter writer = new StreamWriter(this._filePath, true, this._encoding, 256);
                    writer.Write(this._eventFormatter.Format(_event));
                    writer.Close();
                    if (this._isArchivingEnabled)
                    {
                        this.ArchiveFile(this._filePath);
                        return;
                    }
                    return;
                }
                // This path assumes streamWriter exists; AcquireResources creates it only when
                // buffering is off.
                this.streamWriter.Write(this._eventFormatter.Format(_event));
                if (this._isArchivingEnabled)
                {
                    // Flushed first so the file length below counts the event just written.
                    this.streamWriter.Flush();
                    // FileInfo may cache the length from an earlier read.
                    this.file.Refresh();
                    if (this.file.Length > this._maximumFileSize)
                    {
                        try
                        {
                            this.streamWriter.Close();
                        }
                        catch
                        {
                        }
                        // Cleared before the move so a failed reopen does not leave a closed
                        // writer in place.
                        this.streamWriter = null;
                        string archivePath = this.CreateArchiveFilePath(this.file.Name);
                        try
                        {
                            this.file.MoveTo(archivePath);
                        }
                        catch
                        {
                        }
                        this.file = new FileInfo(this._filePath);
                        // Reopened at the original path. If the move failed, writing continues
                        // into the old, oversized file.
                        this.streamWriter = new StreamWriter(this._filePath, true, this._encoding, 0x1000);
                    }
                }
            }
            else if (this._isFilePathVolatile)
            {
                string path = this._pattern.Format(_event);
                if (this._isDirectoryPathNonStatic)
                {
                    this.ValidateDirectory(path);
                }
                StreamWriter volatileWriter = new StreamWriter(path, true, this._encoding, 0x100);
                volatileWriter.Write(this._eventFormatter.Format(_event));
                volatileWriter.Close();
            }
            else
            {
                string filePath = this._pattern.Format(_event);
                if (this._isDirectoryPathNonStatic)
                {
                    this.ValidateDirectory(filePath);
                }
                if (this.isFileClosingEnabled)
                {
                    StreamWriter closingWriter = new StreamWriter(filePath, true, this._encoding, 0x100);
                    closingWriter.Write(this._eventFormatter.Format(_event));
                    closingWriter.Close();
                    if (this._isArchivingEnabled)
                    {
                        this.ArchiveFile(filePath);
                    }
                }
                else
                {
                    // One writer is kept open and reused while events keep going to the same path.
                    if (this.streamWriter == null)
                    {
                        this.streamWriter = new StreamWriter(filePath, true, this._encoding, 0x1000);
                        this.lastFilePath = filePath;
                    }
                    else if (!filePath.Equals(this.lastFilePath))
                    {
                        // The previous file is closed before it is archived, because an open file
                        // cannot be moved.
                        this.streamWriter.Close();
                        if (this._isArchivingEnabled)
                        {
                            this.ArchiveFile(this.lastFilePath);
                        }
                        this.streamWriter = new StreamWriter(filePath, true, this._encoding, 0x1000);
                        this.lastFilePath = filePath;
                    }
                    this.streamWriter.Write(this._eventFormatter.Format(_event));
                }
            }
        }
        /// <summary>
        /// Called when a list of events is forwarded to this logger.
        /// </summary>
        /// <remarks>
        /// This method is called exactly once per group of events.
        /// </remarks>
        /// <param name="events">The list of events to log.</param>
        protected override void Write(List<Event> events)
        {
            if (events.Count == 0)
            {
                return;
            }
            if (this._isFilePathStatic)
            {
                // Each batch opens and closes its own writer, so no handle is kept between
                // flushes; the file is checked for archiving after each batch.
                StreamWriter writer = new StreamWriter(this._filePath, true, this._encoding, 0x2000);
                foreach (Event _event in events)
                {
                    writer.Write(this._eventFormatter.Format(_event));
                }
                writer.Close();
                if (this._isArchivingEnabled)
                {
                    this.ArchiveFile(this._filePath);
                }
            }
            else if (this._isFilePathVolatile)
            {
                foreach (Event _event in events)
                {
                    try
                    {
                        this.Write(_event);
                    }
                    catch (Exception exception)
                    {
                        // Failures are reported for each event, so one bad path does not drop the
                        // rest of the batch.
                        ExceptionHandler.Handle(new LoggerException(this, _event, exception));
                    }
                }
            }
            else
            {
                // The open-file cache lasts only for this batch and is emptied at the end.
                int openCount = 0;
                foreach (Event _event in events)
                {
                    StreamWriter fileWriter = null;
                    string path = this._pattern.Format(_event);
                    bool found = false;
                    for (int j = 0; j < openCount; j++)
                    {
                        if (this.openFilePaths[j].Equals(path))
                        {
                            try
                            {
                                fileWriter = this.openStreams[j];
                                fileWriter.Write(this._eventFormatter.Format(_event));
                                // Moves the match one slot toward the front, so often-used paths
                                // are kept when the oldest is closed.
                                if (j > 0)
                                {
                                    this.openStreams[j] = this.openStreams[j - 1];
                                    this.openFilePaths[j] = this.openFilePaths[j - 1];
                                    this.openStreams[j - 1] = fileWriter;
                                    this.openFilePaths[j - 1] = path;
                                }
                                found = true;
                            }
                            catch
                            {
                                try
                                {
                                    fileWriter.Close();
                                }
                                catch
                                {
                                }
                                // A failed stream is closed and taken out; the event is not
                                // retried, so it is lost.
                                for (int k = j; k < (openCount - 1); k++)
                                {
                                    this.openStreams[k] = this.openStreams[k + 1];
                                    this.openFilePaths[k] = this.openFilePaths[k + 1];
                                }
                                this.openStreams[openCount - 1] = null;
                                this.openFilePaths[openCount - 1] = null;
                                openCount--;
                            }
                            break;
                        }
                    }
                    if (!found)
                    {
                        if (!this._pattern.IsDirectoryPathStatic)
                        {
                            this.ValidateDirectory(path);
                        }
                        try
                        {
                            fileWriter = new StreamWriter(path, true, this._encoding, 0x2000);
                            fileWriter.Write(this._eventFormatter.Format(_event));
                        }
                        catch (Exception exception)
                        {
                            try
                            {
                                // fileWriter may still be null if the constructor threw; that
                                // NullReferenceException is swallowed.
                                fileWriter.Close();
                            }
                            catch
                            {
                            }
                            ExceptionHandler.Handle(new LoggerException(this, _event, exception));
                            continue;
                        }
                        // When full, the last slot (least recently used) is closed and archived
                        // before the new writer goes in at the front.
                        if (openCount == this.maximumOpenFileCount)
                        {
                            try
                            {
                                this.openStreams[openCount - 1].Close();
                            }
                            catch
                            {
                            }
                            if (this._isArchivingEnabled)
                            {
                                this.ArchiveFile(this.openFilePaths[openCount - 1]);
                            }
                            for (int m = openCount - 1; m > 0; m--)
                            {
                                this.openStreams[m] = this.openStreams[m - 1];
                                this.openFilePaths[m] = this.openFilePaths[m - 1];
                            }
                            this.openStreams[0] = fileWriter;
                            this.openFilePaths[0] = path;
                        }
                        else
                        {
                            // Shifts every entry back one slot so the new writer goes to index 0;
                            // slot openCount is still free.
                            for (int n = openCount; n > 0; n--)
                            {
                                this.openStreams[n] = this.openStreams[n - 1];
                                this.openFilePaths[n] = this.openFilePaths[n - 1];
                            }
                            this.openStreams[0] = fileWriter;
                            this.openFilePaths[0] = path;
                            openCount++;
                        }
                    }
                }
                if (this._isArchivingEnabled)
                {
                    for (int index = 0; index < openCount; index++)
                    {
                        try
                        {
                            this.openStreams[index].Close();
                        }
                        catch
                        {
                        }
                        this.ArchiveFile(this.openFilePaths[index]);
                    }
                }
                else
                {
                    // Goes by event count rather than openCount, so with more events than slots
                    // the index can pass the array; the empty catch swallows those errors.
                    int index = 0;
                    foreach (Event _event in events)
                    {
                        try
                        {
                            this.openStreams[index].Close();
                        }
                        catch
                        {
                        }
                        index++;
                    }
                }
                Array.Clear(this.openStreams, 0, openCount);
                Array.Clear(this.openFilePaths, 0, openCount);
            }
        }


		/// <summary>
		/// Checks whether the speciefied directory is created.
		/// </summary>
		/// <param name="filePath">The file path.</param>
		private void ValidateDirectory(string filePath) {
			DirectoryInfo dir = new FileInfo(filePath).Directory;
			// Volatile directories change per event, so caching them would only grow the shared
			// list.
			if (this._pattern.IsDirectoryPathVolatile) {
				dir.Create();
				return;
			}
			string str = dir.FullName;
			// The list is not locked; it is shared by all instances.
			if (!validDirectories.Contains(str)) {
				dir.Create();
				validDirectories.Add(str);
			}
		}


		/// <summary>
		/// Archive the speciefied log file.
		/// </summary>
		/// <param name="filePath">The file path.</param>
		private void ArchiveFile(string filePath) {
			FileInfo file = new FileInfo(filePath);
            // Files at or below the limit stay where they are; the check runs after every close,
            // so archiving happens only after growth.
            if (file.Length > this._maximumFileSize)
            {
				string path = this.CreateArchiveFilePath(file.Name);
				try { 
					file.MoveTo(path);
				} catch { }
			}
		}
		#endregion	   

	}
}
