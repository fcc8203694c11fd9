namespace BraneRix.Logging
{
	/// <summary>
	/// Pairs a context with an event so both can be held together until formatted; both references
	/// are stored as given, including null.
	/// </summary>
	internal class BufferDataEntry
	{
		private Context _context;
		private Event _event;

		/// <summary>
		/// Initializes a new instance of this class with the specified context object and event object.
		/// </summary>
		/// <param name="context">context object to use for initialization.</param>
		/// <param name="ev">Event object to use for initialization.</param>
		public BufferDataEntry(Context context, Event ev)
		{
			_context = context;
			_event = ev;
		}

		///  Gets the context object of this object.
		public Context Context
		{
			get
			{
				return _context;
			}
		}

		/// Gets the Event object of this object.
		public Event Event
		{
			get
			{
				return _event;
			}
		}
	}
}
