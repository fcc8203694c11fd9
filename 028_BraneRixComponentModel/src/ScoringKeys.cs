/*
 * Read-only indexed view over a copy of the given keys; Flatten wraps that internal list in a
 * Collection, so edits made through the result change this instance.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace BraneRix.ComponentModel
{
	public class ScoringKeys
	{
		private List<ScoringKey> _keys;

		public ScoringKey this[int index]
		{
			get
			{
				return this._keys[index];
			}
		}

		public int Count
		{
			get
			{
				return this._keys.Count;
			}
		}

		public ScoringKeys(IEnumerable<ScoringKey> keys)
		{
			this._keys = new List<ScoringKey>(keys);
		}

		public Collection<ScoringKey> Flatten()
		{
			return new Collection<ScoringKey>(this._keys);
		}
	}
}
