using System;
using System.Collections.Generic;

namespace BraneRix.Logging
{
	/// <summary>
	/// Represents the collection of all predefined levels.
	/// </summary>
	public class Levels
	{
		private List<Level> _levels = new List<Level>();
		/// <summary>
		/// The lock object is static but never used in the shown code. The instance list is only
		/// changed in the constructor.
		/// </summary>
		private static readonly object _monitor = new object();

		/// <summary>
		/// Initializes a new instance of the <see cref="Levels"/> class.
		/// </summary>
		public Levels()
		{
			// The order here decides which level Find returns first when names or priorities are
			// the same.
			_levels.Add( Level.Debug );
			_levels.Add( Level.Verbose );
            _levels.Add( Level.Config );
			_levels.Add( Level.Info );
            _levels.Add( Level.Warning );
			_levels.Add( Level.Exception );
			_levels.Add( Level.All );
			_levels.Add( Level.None );
		}

		/// <summary>
	    /// Gets the level.
	    /// </summary>
	    /// <param name="name">The name of desired <see cref="Level"/>.</param>
	    /// <returns>Desired <see cref="Level"/> or null if didn't find.</returns>
		public Level GetLevel(string name)
		{
			Level level = _levels.Find( delegate (Level a)
													  {
														// Names are compared case-insensitively using the
														// current culture, so the result can vary with the
														// thread's culture.
														return ( string.Compare(name, a.Name, StringComparison.CurrentCultureIgnoreCase) == 0 );
													  }
						 );
			return level;
		}

		/// <summary>
		/// Gets the level by priority.
		/// </summary>
		/// <param name="priority">The priority of the level.</param>
		/// <returns>Desired <see cref="Level"/> or null if didn't find.</returns>
		public Level GetLevel(int priority)
		{
			Level level = _levels.Find( delegate (Level a)
                         {
                          // Only an exact priority match is found, and any value between the
                          // predefined ones returns null.
                          return ( a.Priority == priority );
                         }
             			 );
			return level;
		}
	} 
}
