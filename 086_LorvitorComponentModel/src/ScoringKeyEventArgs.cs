using System;

namespace Lorvitor.ComponentModel
{
	/// <summary>
	/// Describes event-arguments used when a specific scoring is to be created, renamed
	/// or deleted.
	/// </summary>
	public class ScoringKeyEventArgs : EventArgs
	{
		#region Private Fields

		/// <summary>
		/// The key is not checked for null.
		/// </summary>
		private ScoringKey _key;

		#endregion

		#region Public Constructors

		/// <summary>
		/// Constructs an instance using specific scoring key.
		/// </summary>
		/// <param name="key">The key.</param>
		public ScoringKeyEventArgs(ScoringKey key)
		{
			_key = key;
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Gets the scoring key.
		/// </summary>
		public ScoringKey Key { get { return _key; } }

		#endregion


	}
}
