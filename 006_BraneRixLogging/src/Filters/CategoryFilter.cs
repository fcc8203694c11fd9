using System;
using System.Collections.Generic;

namespace BraneRix.Logging.Filters
{
	/// <summary>
	/// Defines a category filter for <see cref="Event"/>s.
	/// </summary>
	public sealed class CategoryFilter : Filter
	{
		private List<string> _categories = new List<string>();
		private readonly object _monitor = new object();
		/// <summary>
		/// Initializes a new instance of the <see cref="CategoryFilter"/> class.
		/// </summary>
		/// <param name="category">A category which filter will use to allow or deny events.</param>
		public CategoryFilter( string category ) : this(category, true) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="CategoryFilter"/> class.
		/// </summary>
		/// <param name="category">A category which filter will use to allow or deny events.</param>
		/// <param name="inclusive"></param>
		public CategoryFilter( string category, bool inclusive ) : base()
		{
			// The single-category constructor adds the value directly. A null category is stored
			// here, and AddCategory would have skipped it.
			_categories.Add(category);
			_isInclusive = inclusive;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CategoryFilter"/> class.
		/// </summary>
		/// <param name="categories">A list of categories which filter will use to allow or deny events.</param>
		public CategoryFilter( string[] categories ) : this(categories, true) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="CategoryFilter"/> class.
		/// </summary>
		/// <param name="categories">A list of categories which filter will use to allow or deny events.</param>
		/// <param name="inclusive">True if the filter uses categories as inclusive (all matching events will pass); false if exclusive (all matching events won't pass).</param>
		public CategoryFilter(string[] categories, bool inclusive) : base()
		{
			if( categories == null )
				throw new ArgumentNullException();

			// Null entries and duplicates are skipped by AddCategory, so an array of nulls gives
			// an empty filter.
			foreach( string cat in categories )
				this.AddCategory( cat );

			_isInclusive = inclusive;
		}

		#region Methods
		/// <summary>
		/// Adds the new category to filter.
		/// </summary>
		/// <param name="category">The category.</param>
		public void AddCategory( string category )
		{
			if( category != null )
			{
				lock ( _monitor )
				{
					if( !_categories.Contains( category ) )
						_categories.Add( category );
				}
			}
		}

		/// <summary>
		/// Removes the  category from filter.
		/// </summary>
		/// <param name="category">The category to remove.</param>
		public void RemoveCategory( string category )
		{
			if( category != null )
			{
				// The last category is never removed, so the filter keeps at least one. This count
				// check runs outside the lock.
				if( _categories.Count <= 1 )
					return;
				
				lock ( _monitor )
				{
					if( _categories.Contains( category ) )
						_categories.Remove(category);
				}
			}
		}

		/// <summary>
		/// Gets the categories this filter use.
		/// </summary>
		/// <value>The categories.</value>
		public string[] Categories
		{
			get
			{
				// Callers get a copy, so changing the array does not change the filter.
				lock( _monitor )
					return _categories.ToArray();
			}
		}
		#endregion
		
		/// <summary>
		/// Determines if the event matches on of the category in the filter.
		/// </summary>
		/// <param name="eve">The event to check.</param>
		/// <returns>True if code of the specified event matches code in the filter.</returns>
		protected override bool Matches(Event eve)
		{
			// Matching uses ordinal, case-sensitive List.Contains, and it reads the list without
			// taking _monitor.
			return ( _categories.Contains( eve.Category ) );
		}
	}
}
