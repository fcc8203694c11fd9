using System;
using System.Collections.Generic;

namespace BraneRix.Logging.Filters
{
	/// <summary>
	/// Defines a composite filter for <see cref="Event"/>s.
	/// </summary>
	public sealed class CompositeFilter : Filter
	{
		private List<Filter> _filterList = new List<Filter>();
		private readonly object _monitor = new object();

		/// <summary>
		/// Initializes a new instance of the <see cref="CompositeFilter"/> class.
		/// </summary>
		public CompositeFilter () :	base()
		{
			_isInclusive = true;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CompositeFilter"/> class.
		/// </summary>
		/// <param name="filter1">First filter to compose.</param>
		/// <param name="filter2">Second filter to compose.</param>
		public CompositeFilter( Filter filter1, Filter filter2 ): this(new Filter[2] {filter1, filter2}) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="CompositeFilter"/> class.
		/// </summary>
		/// <param name="filters">A list of filters to compose.</param>
		public CompositeFilter( Filter[] filters ) :	base()
		{
			// A null array gives an empty composite. Duplicate references are added once, and a
			// null element throws.
			if( filters != null )
				foreach( Filter filter in filters )
					AddChild( filter );
			
			_isInclusive = true;
		}

		#region Methods
		/// <summary>
		/// Adds the child filter.
		/// </summary>
		/// <param name="filter">The filter.</param>
		public void AddChild( Filter filter )
		{
			if( filter == null )
				throw new ArgumentNullException();

			lock ( _monitor )
			{
				// Duplicates are detected by Filter's default equality, which is reference
				// equality.
				if( !_filterList.Contains( filter ) )
					_filterList.Add( filter );
			}
		}

		/// <summary>
		/// Removes the child filter.
		/// </summary>
		/// <param name="filter">The filter to remove.</param>
		public void RemoveChild( Filter filter )
		{
			if( filter == null )
				throw new ArgumentNullException();

			lock ( _monitor )
			{
				if( _filterList.Contains( filter ) )
					_filterList.Remove( filter );
			}
		}

		/// <summary>
		/// Clears all child filters.
		/// </summary>
		public void ClearChildren()
		{
			lock ( _monitor )
			{
				_filterList.Clear();
			}
		}
    
		/// <summary>
		/// Gets the children filter aggregated by this filter.
		/// </summary>
		/// <value>The filters list.</value>
		public Filter[] Children
		{
			get
			{
				lock( _monitor )
					return _filterList.ToArray();
			}
		}
		#endregion
		
		/// <summary>
		/// Determines if event matches the filter.
		/// </summary>
		/// <param name="eve">The Event to check.</param>
		/// <returns>True if code of the specified event matches code in the filter.</returns>
		protected override bool Matches(Event eve)
		{
			// The lock is held while children run, so adding or removing children waits until
			// evaluation finishes.
			lock( _monitor )
			{
				// Every child must accept, so this is a logical AND. An empty composite accepts
				// every event.
				foreach( Filter filter in _filterList )
					if( filter.Accepts( eve ) == false )
						return false;
			}

			return true;
		}
	}
}
