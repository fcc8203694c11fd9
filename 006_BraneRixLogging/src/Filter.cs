namespace BraneRix.Logging
{
	/// <summary>
	/// Defines the filter for <see cref="Event"/>.
	/// </summary>
	public abstract class Filter
	{
		#region Variables

		/// <summary>
		/// Indicates whether instance of filter class is in inclusive mode or excluisive.
		/// </summary>
		protected bool _isInclusive = true;
		
		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the value that indicates whether filter in inclusive or exclusive mode.
		/// </summary>
		/// <value>True if Filter is in inclusive mode; false if in exclusive mode.</value>
		public virtual bool IsInclusive
		{
			get
			{
				return _isInclusive;
			}

			set
			{
				_isInclusive = value;
			}
		}

		#endregion
		#region Construction

		/// <summary>
		/// Initializes a new instance of the <see cref="Filter"/> class.
		/// </summary>
		protected Filter() : base() {}

		#endregion

		/// <summary>
		/// Determines if the specified event is accepted for logging.
		/// </summary>
		/// <param name="eventObject"><see cref="Event"/> to decide if it has to be accepted.</param>
		/// <returns>True if event is accepted, false otherwise.</returns>
		public virtual bool Accepts(Event eventObject)
		{
			// Matches gives the raw test. Inclusive mode passes matching events, and exclusive
			// mode inverts the result.
			bool result = this.Matches( eventObject );

			if( !_isInclusive ) 
				return !result;
			else
				return result;
		}
		
		/// <summary>
		/// Determines if the specified event matches the filter.
		/// </summary>
		/// <param name="eventObject">The event to check if it matches.</param>
		/// <returns>True if the event matches, false otherwise.</returns>
		protected virtual bool Matches(Event eventObject)
		{
			// By default every event matches, so an inclusive filter accepts everything and an
			// exclusive one rejects everything.
			return true;
		}
	}
}
