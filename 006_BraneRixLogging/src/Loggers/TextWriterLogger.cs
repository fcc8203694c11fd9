namespace BraneRix.Logging.Loggers {
	#region using

	using System.IO;
	using BraneRix.Logging.Resources;

	#endregion

	/// <summary>
	/// A lightweight logger implementation that write logger events to a TextWriter.
	/// </summary> 
	
	public sealed class TextWriterLogger : Logger {

		#region data members
		private TextWriter _writer;
		#endregion

		#region constructors

		/// <summary>
		/// Creates a new instance of the TextWriterLogger class.
		/// </summary>
		/// <param name="writer">The text writer.</param>
		/// <param name="pattern">The event format.</param>
		public TextWriterLogger(TextWriter writer , string pattern) {
			// Not checked for null; a null writer fails on the first event.
			this._writer = writer;
			this._eventFormatter = new BraneRix.Logging.EventFormatters.PatternEventFormatter(pattern);
			// Each event ends with CRLF, unlike FileLogger's "\n".
			this._eventFormatter.Suffix = "\r\n";
			BraneRix.Logging.DataFormatters.FlatDataFormatter df = new BraneRix.Logging.DataFormatters.FlatDataFormatter();
			df.Prefix = "(";
			df.Suffix = ")";
			this._eventFormatter.DataFormatter = df;
		}
		#endregion

		/// <summary>
		/// Called when an event is forwarded to this logger.
		/// </summary>
		/// <remarks>
		/// This method is called exactly once per event.
		/// </remarks>
		/// <param name="_event">The event to log.</param>
		protected override void Write(Event _event) {
			// Writes synchronously on the caller's writer; this logger does not flush or close it.
			this._writer.Write(this._eventFormatter.Format(_event));
		}
	}
}
