using System;

namespace Lorvitor.ComponentModel
{
	/// <summary>
	/// Defines event-arguments used by the OpenedScoring
	/// event.
	/// </summary>
	public class ScoringOpenedEventArgs : EventArgs
	{
		#region Private Fields

		private IScoring _scoring;

		#endregion

		#region Constructors

		/// <summary>
		/// Constructs a new event argument instance using specified scoring.
		/// </summary>
		/// <param name="scoring">The scoring.</param>
		public ScoringOpenedEventArgs(IScoring scoring)
		{
			// The scoring is not checked for null.
			_scoring = scoring;
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Gets the scoring.
		/// </summary>
		public IScoring Scoring { get { return _scoring; } }

		#endregion


	}
}
