namespace BraneRix.Logging.Exceptions
{
	/// <summary>
	/// Silently handles an exception on logging an <see cref="Event"/>.
	/// </summary>
	public sealed class SilentExceptionHandler : IExceptionHandler
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="SilentExceptionHandler"/> class.
		/// </summary>
		public SilentExceptionHandler() : base() { }

		/// <summary>
		/// Handle the exception
		/// </summary>
		/// <param name="exception">The exception to handle</param>
		public void Handle(LoggerException exception) {}

		/// <summary>
		/// Initializes exception handler
		/// </summary>
		public void Open() {}

		/// <summary>
		/// Deinitializes exception handler
		/// </summary>
		public void Close() {}
	}
}
