using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace BraneRix.ComponentModel
{
	/// <summary>
	/// Class describing a single perspective chain. This is a simple list of Scoring rule identifiers.
	/// </summary>
	public class PerspectiveKey
	{
		// a simple collection of unique ruleset identifiers for the chain
		private List<ScoringKey> keys;

		/// <summary>
		/// Constructs a list of ruleset identifiers from the given keys
		/// </summary>
		public PerspectiveKey(ScoringKey[] keys)
		{
			// Copies the array, so later changes to the caller's array don't affect this key; a
			// null array throws here.
			this.keys = new List<ScoringKey>(keys);
		}

		/// <summary>
		/// Gets the <see cref="ScoringKey"/> at the specified index.
		/// </summary>
		/// <param name="index">The index.</param>
		/// <returns>The scoring key.</returns>
		public ScoringKey this[int index]
		{
			// Throws ArgumentOutOfRangeException outside 0 to Count - 1.
			get { return keys[index]; }
		}

		/// <summary>
		/// Gets the number of scoring keys in this instance.
		/// </summary>
		/// <value>The number of scoring keys.</value>
		public int Count
		{
			get { return keys.Count; }
		}

        /// <summary>
        /// Flattens a recorsive perspective chain list into a single one dimension rule identifier key list.
        /// </summary>
        /// <returns></returns>
		public Collection<ScoringKey> Flatten()
		{
			// Collection wraps this list rather than copying it, so adding or removing through the
			// result changes this key.
			return new Collection<ScoringKey>(keys);
		}
	}
}
