namespace BraneRix.Logging.Loggers {
	#region using

	using System;
	using System.IO;
	using System.Text;
    using BraneRix.Logging.Resources;
    using System.Collections.Generic;

	#endregion

	/// <summary>
	/// A light weight file logger implementation. This logger appends logging 
	/// information to a file.
	/// </summary> 
	
	public sealed class SimpleFileLogger : Logger {

        private string _filePath = string.Empty;

		#region constructors

		/// <summary>
		/// Creates a new instance of the SimpleFileLogger class.
		/// </summary>
		/// <param name="path">The file path of the log file.</param>
		public SimpleFileLogger(string path) {
			// Each event becomes one line: date, time, one-word level, category, message and data.
			this._eventFormatter = new BraneRix.Logging.EventFormatters.PatternEventFormatter ("{date} {h}:{m}:{s}  [{ln:1w}] [{cat}] {msg} {data}");
			// The suffix ends every formatted event with a line break, so appended events never
			// run together.
			this._eventFormatter.Suffix = "\r\n";
			BraneRix.Logging.DataFormatters.FlatDataFormatter _df = new BraneRix.Logging.DataFormatters.FlatDataFormatter();
			_df.Prefix ="(";
			_df.Suffix = ")";
			this._eventFormatter.DataFormatter = _df;
            _filePath = path;
		}
		#endregion


		#region overrides

		/// <summary>
		/// Called when an event is forwarded to this logger.
		/// </summary>
		/// <remarks>
		/// This method is called exactly once per event.
		/// </remarks>
		/// <param name="eve">The event to log.</param>
		protected override void Write(Event eve) {
            // A single event is wrapped in a list so that one path owns opening and closing the
            // encrypted file.
            List<Event> list = new List<Event>();
            list.Add(eve);
            Write(list);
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
            // Returns before the file is opened, so an empty batch never creates or touches the
            // log file.
            if (events.Count <= 0)
            {
                return;
            }
            StreamWriter sw = null;
            try
            {
                // Opened in append mode and with read sharing, so other readers can watch the file
                // while it is written.
                EncryptedStream es = new EncryptedStream(_filePath, FileMode.Append, FileAccess.Write, FileShare.Read);
                // The writer owns the encrypted stream; closing the writer in the finally block
                // also closes the stream.
                sw = new StreamWriter(es, System.Text.Encoding.Unicode);
                foreach (Event eve in events)
                {
                    sw.Write(this._eventFormatter.Format(eve));
                }
            }
            finally
            {
                // Null when opening the stream failed; the exception still reaches the caller.
                if (sw != null)
                {
                sw.Close();
                }
            }
        }
		#endregion
	}
}
