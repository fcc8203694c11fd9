using System;

namespace BraneRix.ComponentModel
{
	/// <summary>
	/// Interface for scoring rules
	/// </summary>
	public interface IScoringRule : IComparable<IScoringRule>
	{
        /// <summary>
        /// Gets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
		string Identifier { get; }

        /// <summary>
        /// Apply scoring rule to source perspective.
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
		IPerspective ApplyTo(IPerspective source);
	}
}
