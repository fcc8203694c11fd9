using System;
using System.Collections.Generic;

namespace BraneRix.Logging
{
	/// <summary>
	/// Defines the severity of an<see cref="Event"/>.
	/// </summary>
	public sealed class Level : IComparable<Level>
	{
		#region Variables

		/// <summary>
		/// Represents Debug severity.
		/// </summary>
		public static readonly Level			Debug = new Level( 1, 1, Resources.Strings.LevelDebug, "debug", "DEBUG", true );
		/// <summary>
		/// Represents the most detailed messaging information, uggested to 
		/// use with caution in a production environment.
		/// </summary>
		public static readonly Level			Verbose = new Level( 2, 8, Resources.Strings.LevelVerbose, "verbose", "VERBOSE", true );
		/// <summary>
		/// Represents static information about the configuration of system
		/// or application.
		/// </summary>
		public static readonly Level			Config = new Level( 3, 64, Resources.Strings.LevelConfig, "config", "CONFIG", true );
		/// <summary>
		/// Represents information that is important to runtime events.
		/// </summary>
		public static readonly Level			Info	= new Level( 4, 512, Resources.Strings.LevelInfo, "info", "INFO", true );
		/// <summary>
		/// Represents noncritical warning conditions in the system.
		/// </summary>
		public static readonly Level			Warning	= new Level( 5, 4096, Resources.Strings.LevelWarning, "warning", "WARNING", true );
		/// <summary>
		/// Represents an exceptional condition.
		/// </summary>
		public static readonly Level			Exception = new Level( 6, 32768, Resources.Strings.LevelException, "exception", "EXCEPTION", true );
		/// <summary>
		/// Represents the lowest priority, matching all messages.
		/// </summary>
		public static readonly Level			All		= new Level( 7, int.MinValue, Resources.Strings.LevelAll, "all", "ALL", false );
		/// <summary>
		/// Represents the highest priority, matching no messages.
		/// </summary>
		public static readonly Level			None		= new Level( 8, int.MaxValue, Resources.Strings.LevelNone, "none", "NONE", false );

		private int _id;
		private string _idString;

		/// <summary>
		/// Gets the priority of severity.
		/// </summary>
		public readonly int Priority;              //it's used to separate the level by severity
		/// <summary>
		/// Gets the priority of severity as a string.
		/// </summary>
		public readonly string PriorityString;
		/// <summary>
		/// Gets the name of severity.
		/// </summary>
		public readonly string Name;
		/// <summary>
		/// Gets the lowercased text of severity.
		/// </summary>
		public readonly string NameLowerCase;
		/// <summary>
		/// Gets the uppercased text of severity.
		/// </summary>
		public readonly string NameUpperCase;
		/// <summary>
		/// Gets the value that indicates whether this severity is predefined.
		/// </summary>
		public readonly bool IsPredefined;

    #endregion

		#region Properties

		/// <summary>
		/// Gets or sets the ID (pk value).
		/// </summary>
		/// <value>The ID.</value>
		public int ID
		{
			get 
			{
				return _id; 
			}
			// The string form is cached on every set, so IDString always matches ID.
			set 
			{
				_id = value;
				_idString = _id.ToString();
			}
		}

		/// <summary>
		/// Gets the ID as a string (pk value).
		/// </summary>
		/// <value>The ID as a string.</value>
		public string IDString
		{
			get 
			{
				return _idString; 
			}
		}
		#endregion
		#region Construction

		/// <summary>
		/// Initializes a new instance of the <see cref="Level"/> class.
		/// </summary>
		private Level()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Level"/> class.
		/// </summary>
		/// <param name="priority">The priority of severity.</param>
		/// <param name="name">The name of severity.</param>
		private Level( int priority, string name ) : this(0, priority, name, name.ToLower(), name.ToUpper(), false)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="Level"/> class.
		/// </summary>
		/// <param name="priority">The priority of severity.</param>
		/// <param name="name">The name of severity.</param>
		/// <param name="id">The id (pk value).</param>
		private Level( int priority, string name, int id ) : this(id, priority, name, name.ToLower(), name.ToUpper(), false)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Level"/> class.
		/// </summary>
		/// <param name="id">The id (pk value).</param>
		/// <param name="priority">The priority of severity.</param>
		/// <param name="name">The name of severity.</param>
		/// <param name="nameLowerCase">The name lowercased.</param>
		/// <param name="nameUpperCase">The name uppercased.</param>
		/// <param name="isPredefined">if set to <c>true</c> [is predefined].</param>
		private Level( int id, int priority, string name, string nameLowerCase, string nameUpperCase, bool isPredefined )
		{
			// The name is trimmed before the check, so whitespace-only names are rejected too. The
			// lower and upper case names are stored as given, untrimmed.
			if( name == null )
				throw new ArgumentNullException();
			name = name.Trim();
			if( string.IsNullOrEmpty(name) )
				throw new ApplicationException("Invalid name");

			_id = id;
			// This reads the ID property after _id has been set, so the cached string is the same
			// as the id argument.
			_idString = ID.ToString();

			Priority = priority;
			PriorityString = priority.ToString();
			Name = name;
			NameLowerCase = nameLowerCase;
			NameUpperCase = nameUpperCase;
			IsPredefined = isPredefined;
		}
		#endregion

		/// <summary>
		/// Returns the <see cref="Level"/> name.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return Name;
		}

		#region Methods for comparing severities

		/// <summary>
		/// Comparer for <see cref="Level"/> objects.
		/// </summary>
		/// <param name="_level1">The first <see cref="Level"/> to compare.</param>
		/// <param name="_level2">The second <see cref="Level"/> to compare.</param>
		/// <returns>True if the priority of the first is less than the second one; otherwise false.</returns>
		public static bool operator < ( Level _level1, Level _level2 )
		{
			// The comparison operators dereference both sides, so a null Level throws
			// NullReferenceException instead of comparing.
			return _level1.Priority < _level2.Priority;
		}
		/// <summary>
		/// Comparer for <see cref="Level"/> objects.
		/// </summary>
		/// <param name="level1">The first <see cref="Level"/> to compare.</param>
		/// <param name="level2">The second <see cref="Level"/> to compare.</param>
		/// <returns>True if the priority of the first is equal or less than the second one; otherwise false.</returns>
		public static bool operator <= ( Level level1, Level level2 )
		{
			return level1.Priority <= level2.Priority;
		}
		/// <summary>
		/// Comparer for <see cref="Level"/> objects.
		/// </summary>
		/// <param name="level1">The first <see cref="Level"/> to compare.</param>
		/// <param name="level2">The second <see cref="Level"/> to compare.</param>
		/// <returns>True if the priority of the first is greater than the second one; otherwise false.</returns>
		public static bool operator > ( Level level1, Level level2 )
		{
			return level1.Priority > level2.Priority;
		}
		/// <summary>
		/// Comparer for <see cref="Level"/> objects.
		/// </summary>
		/// <param name="level1">The first <see cref="Level"/> to compare.</param>
		/// <param name="level2">The second <see cref="Level"/> to compare.</param>
		/// <returns>True if the priority of the first is equal or greater than the second one; otherwise false.</returns>
		public static bool operator >= ( Level level1, Level level2 )
		{
			return level1.Priority >= level2.Priority;
		}

		/// <summary>
		/// Comparer for <see cref="Level"/> objects.
		/// </summary>
		/// <param name="other">The other <see cref="Level"/> to compare with.</param>
		/// <returns>A negative value, zero or a positive value as the priority is less than, equal to or greater than the other one.</returns>
		public int CompareTo(Level other)
		{
			// A null other throws. Levels with equal priority compare as 0 even when they are
			// different instances.
			return this.Priority.CompareTo(other.Priority);
		}

		#endregion
  }
}
