using System;
using System.Collections;

namespace BraneRix.Logging.Exceptions
{
	/// <summary>
	/// Represents all errors which occur during the process
	/// of logging <see cref="Event"/>s.
	/// </summary>
	public sealed class LoggerException : ApplicationException
	{
		#region Constants

		private const string Exception_DESCRIPTION = "Logging exception";
		private const string BATCH_Exception_DESCRIPTION = "Batch logging exception";

		#endregion

		#region Variables

		/// <summary>
		/// Represents a flag of exception.
		/// </summary>
		/// <value>If this value is true, this object contains an array
		/// of exceptions, rather than just a single exception.</value>
		public readonly bool IsBatchException;
		/// <summary>
		/// Gets the logger that was logging the <see cref="Event"/>.
		/// </summary>
		/// <value>The logger of <see cref="Event"/>.</value>
		public readonly Logger Logger;
		/// <summary>
		/// Gets the <see cref="Event"/> which logging failed.
		/// </summary>
		/// <value>The <see cref="Event"/> which logging failed.</value>
		public readonly Event Event;
		/// <summary>
		/// Gets the exception.
		/// </summary>
		/// <value>The exception.</value>
		public readonly Exception Exception;
		/// <summary>
		/// Gets the array of exceptions.
		/// </summary>
		/// <value>The array of exceptions that happened during logging.</value>
		public LoggerException[] Exceptions
		{
			get
			{
				// The list is copied under the same lock AddException uses, so callers get a
				// snapshot and cannot change the internal list.
				lock( exceptionsList )
				{
					LoggerException[] arr = new LoggerException[ exceptionsList.Count ];
					exceptionsList.CopyTo( arr );
					return arr;
				}
			}
		}

		private ArrayList exceptionsList = new ArrayList();

		#endregion


		#region Construction

		/// <summary>
		/// Initializes a new instance of the <see cref="LoggerException"/> class.
		/// </summary>
		/// <param name="_logger">The logger.</param>
		/// <param name="_event">The event.</param>
		/// <param name="_exception">The exception.</param>
		public LoggerException(Logger _logger, Event _event, Exception _exception) : base( Exception_DESCRIPTION, _exception )
		{
			// A single exception always has all three parts. Only the batch constructors leave
			// Logger, Event and Exception null.
			if( _logger == null || _event == null || _exception == null )
				throw new ArgumentNullException();

			this.Logger = _logger;
			this.Event = _event;
			Exception = _exception;
			IsBatchException = false;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LoggerException"/> class.
		/// </summary>
		/// <param name="exceptions">The list of exceptions.</param>
		public LoggerException(LoggerException[] exceptions) : base( BATCH_Exception_DESCRIPTION )
		{
			Exception = null;
			IsBatchException = true;

			// A null array gives an empty batch. Null entries are dropped, so Exceptions never
			// contains null.
			if( exceptions != null )
				foreach( LoggerException le in exceptions )
					if( le != null )
						exceptionsList.Add( le );
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LoggerException"/> class.
		/// </summary>
		public LoggerException() : base( BATCH_Exception_DESCRIPTION )
		{
			Exception = null;
			IsBatchException = true;
		}
		#endregion

		/// <summary>
		/// Creates the new instance of <see cref="LoggerException"/>.
		/// </summary>
		/// <param name="_logger">The logger which tries to log the event.</param>
		/// <param name="_events">The events which was logging.</param>
		/// <param name="_exception">The exception.</param>
		/// <returns></returns>
		public static LoggerException CreateBatchException(Logger _logger, Event[] _events, Exception _exception)
		{
			if( _logger == null || _events == null || _exception == null )
				throw new ArgumentNullException();

			// An empty or all-null event array still returns a batch exception, with no children.
			LoggerException loggerException = new LoggerException();

			// Each non-null event gets its own child entry, and every child shares the same inner
			// exception.
			foreach( Event eve in _events )
				if( eve != null )
					loggerException.AddException( _logger, eve, _exception );

			return loggerException;
		}

		/// <summary>
		/// Adds the exception to the list of exceptions.
		/// </summary>
		/// <param name="_logger">The logger.</param>
		/// <param name="_event">The event.</param>
		/// <param name="_exception">The exception.</param>
		public void AddException(Logger _logger, Event _event, Exception _exception)
		{
			if( _logger == null || _event == null || _exception == null )
				throw new ArgumentNullException();

			lock( exceptionsList )
				exceptionsList.Add( new LoggerException( _logger, _event, _exception) );
		}
	}
}
