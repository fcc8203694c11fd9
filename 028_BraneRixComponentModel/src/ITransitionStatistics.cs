using System.Linq;

namespace BraneRix.ComponentModel
{
	/// <summary>
	/// Represents statistics about state transitions
	/// </summary>
	public interface ITransitionStatistics
	{
		/// <summary>
		/// Gets the number of transitions between states.
		/// </summary>
		/// <value>
		/// The number of transitions.
		/// </value>
		int Count { get; }

		/// <summary>
		/// Gets a list of statistics describing from and to states.
		/// </summary>
		/// <value>
		/// The transition statistics between the given states.
		/// </value>
		ITransitionStatistics this[Expression from, Expression to] { get; }


	}
}
