using System;
using System.Collections.Generic;

namespace BraneRix.Logging.Filters
{
  /// <summary>
  /// Defines a type filter for <see cref="Event"/>s.
  /// </summary>
  public sealed class LevelFilter : Filter
  {
    private List<Level> _levelsList = new List<Level>();
		private readonly object _monitor = new object();
    /// <summary>
    /// Initializes a new instance of the <see cref="LevelFilter"/> class.
    /// </summary>
    /// <param name="level">A level used by filter to determine which events to allow and which to deny.</param>
    public LevelFilter(Level level) : this(level, true) { }

		/// <summary>
    /// Initializes a new instance of the <see cref="LevelFilter"/> class.
    /// </summary>
		/// <param name="level">A level used by filter to determine which events to allow and which to deny.</param>
    /// <param name="inclusive">True if the filter uses levels as inclusive (all matching events will pass); false if exclusive (all matching events won't pass).</param>
    public LevelFilter(Level level, bool inclusive) : base()
    {
      // A null level is ignored, leaving an empty filter that matches nothing.
      AddLevel(level);
      _isInclusive = inclusive;
    }

		/// <summary>
    /// Initializes a new instance of the <see cref="LevelFilter"/> class.
    /// </summary>
    /// <param name="levels">A list of levels which filter will use to allow or deny events.</param>
    public LevelFilter(Level[] levels) : this(levels, true) { }

		/// <summary>
    /// Initializes a new instance of the <see cref="LevelFilter"/> class.
    /// </summary>
    /// <param name="levels">A list of levels which filter will use to allow or deny events.</param>
    /// <param name="inclusive">True if the filter uses levels as inclusive (all matching events will pass); false if exclusive (all matching events won't pass).</param>
		public LevelFilter(Level[] levels, bool inclusive): base()
    {
			if( levels == null )
				throw new ArgumentNullException();
			
      // Null levels and duplicate references are skipped.
      foreach( Level level in levels)
              	AddLevel(level);
              
              _isInclusive = inclusive;
    }

    #region Methods
		/// <summary>
		/// Adds the new level to filter.
		/// </summary>
		/// <param name="level">The level.</param>
		public void AddLevel( Level level )
    {
			if( level != null )
			{
				lock ( _monitor )
				{
					if( !_levelsList.Contains( level ) ) _levelsList.Add( level );
				}
			}
    }

		/// <summary>
		/// Removes the  level from filter.
		/// </summary>
		/// <param name="level">The level to remove.</param>
		public void RemoveLevel( Level level )
    {
			if( level != null )
			{
       	// Unlike the category and code filters, this allows removing the last level, which leaves
       	// a filter that matches nothing.
       	lock ( _monitor )
          {
						if( _levelsList.Contains( level ) ) _levelsList.Remove(level);
    			}
			}
    }
    
		/// <summary>
		/// Gets the levels this filter use.
		/// </summary>
		/// <value>The levels.</value>
		public Level[] Levels
    {
      get
      {
      	lock( _monitor )
        	return _levelsList.ToArray();
      }
    }
    #endregion

		/// <summary>
    /// Determines if event has one of the level in the filter.
    /// </summary>
    /// <param name="eve">The Event to check.</param>
    /// <returns>True if the code of the specified event matches the code in the filter.</returns>
    protected override bool Matches(Event eve)
    {
    	// Levels are compared by reference, not by Priority, so only the same Level instance
    	// matches. The list is read without the lock.
    	foreach( Level level in _levelsList )
        if( object.ReferenceEquals(level, eve.Level) )
        	return true;
          
      // An empty level list matches nothing, so an exclusive LevelFilter with no levels accepts
      // every event.
      return false;
    }
	}
}
