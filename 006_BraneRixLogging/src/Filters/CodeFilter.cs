using System;
using System.Collections.Generic;

namespace BraneRix.Logging.Filters
{
	/// <summary>
	/// Defines a code filter for <see cref="Event"/>s.
	/// </summary>
	public sealed class CodeFilter : Filter
	{
		private List<string> _codesList = new List<string>();
		private readonly object _monitor = new object();

		/// <summary>
		/// Initializes a new instance of the <see cref="CodeFilter"/> class.
		/// </summary>
		/// <param name="code">A code used by filter to determine which events to allow and which to deny.</param>
		public CodeFilter(string code) : this(code, true) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="CodeFilter"/> class.
		/// </summary>
		/// <param name="code">A code used by filter to determine which events to allow and which to deny.</param>
		/// <param name="inclusive">True if the filter uses code as inclusive (all matching events will pass); false if exclusive (all matching events won't pass).</param>
		public CodeFilter( string code, bool inclusive ) : base()
		{
			// AddCode ignores null, so CodeFilter(null) starts with no codes and matches nothing.
			AddCode(code);
			_isInclusive = inclusive;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CodeFilter"/> class.
		/// </summary>
		/// <param name="codes">A list of codes which filter will use to allow or deny events.</param>
		public CodeFilter(string[] codes) : this(codes, true) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="CodeFilter"/> class.
		/// </summary>
		/// <param name="codes">A list of codes which filter will use to allow or deny events.</param>
		/// <param name="inclusive">True if the filter uses codes as inclusive (all matching events will pass); false if exclusive (all matching events won't pass).</param>
		public CodeFilter(string[] codes, bool inclusive): base()
		{
			if( codes == null )
				throw new ArgumentNullException();

			// Null codes and duplicates are skipped, so the list holds distinct non-null codes.
			foreach( string code in codes )
				AddCode(code);

			_isInclusive = inclusive;
		}

		#region Methods
		/// <summary>
		/// Adds the new code to filter.
		/// </summary>
		/// <param name="code">code - The mesage code.</param>
		public void AddCode( string code )
		{
			if( code != null )
			{
				lock ( _monitor )
				{
					if( !_codesList.Contains( code ) ) _codesList.Add( code );
				}
			}
		}

		/// <summary>
		/// Removes the  code from filter.
		/// </summary>
		/// <param name="code">code - The mesage code.</param>
		public void RemoveCode( string code )
		{
			if( code != null )
			{
				// The last code cannot be removed, so the list never drops below one entry through
				// this method. The count is read before the lock.
				if( _codesList.Count <= 1 )
					return;
				
				lock ( _monitor )
				{
					if( _codesList.Contains( code ) ) _codesList.Remove(code);
				}
			}
		}
    
		/// <summary>
		/// Gets the codes this filter uses.
		/// </summary>
		public string[] Codes
		{
			get
			{
				// This returns a snapshot array taken under the lock.
				lock( _monitor )
					return _codesList.ToArray();
			}
		}
		#endregion
		
		/// <summary>
		/// Determines if event matches the code in the filter.
		/// </summary>
		/// <param name="eve">The Event to check.</param>
		/// <returns>True if code of the specified event matches code in the filter.</returns>
		protected override bool Matches(Event eve)
		{
			// Matching is exact and case-sensitive, and the list is read without the lock.
			return ( _codesList.Contains( eve.Code ) );
		}
	}
}
