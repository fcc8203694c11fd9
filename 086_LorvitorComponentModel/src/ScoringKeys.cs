using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Lorvitor.ComponentModel
{
	/// <summary>
	/// Provides support for sorting a collection of <see cref="ScoringKey"/> instances.
	/// </summary>
	public class ScoringKeys
	{
		#region Constructors

		/// <summary>
		/// Constructs a new collection using specified keys.
		/// </summary>
		/// <param name="keys">The keys.</param>
		public ScoringKeys(IEnumerable<ScoringKey> keys)
		{
			// Copies the sequence, so later changes to the source do not affect this collection; a
			// null argument throws.
			_keys = new List<ScoringKey>(keys);
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Gets the keys at a specific index.
		/// </summary>
		/// <param name="index">The index.</param>
		/// <returns></returns>
		public ScoringKey this[int index] { get { return _keys[index]; } }

		/// <summary>
		/// Gets the number of keys in this collection.
		/// </summary>
		/// <value>The count.</value>
		public int Count { get { return _keys.Count; } }

		#endregion

		#region Public Methods

		/// <summary>
		/// Flattens the keys. Currently this method does nothing, but may be useful in
		/// cases where two scorings are identical except for the type, in which case only
		/// a single scoring should be shown. (Still not supported)
		/// </summary>
		/// <returns></returns>
		public Collection<ScoringKey> Flatten()
		{
			// Wraps the internal list instead of copying it, so changes made through the returned
			// Collection change this instance.
			return new Collection<ScoringKey>(_keys);
		}

		#endregion

		/// <summary>
		/// Gets the keys.
		/// </summary>
		/// <value>The keys.</value>
		private List<ScoringKey>	_keys;

	}
}
