/*
 * Gathers what a scoring load produces: a list of revisions, the active content, and one marker
 * container per ScoringKey. Add replaces any container already stored under an equal key, and the
 * indexer throws KeyNotFoundException for a key that was never added.
 */
using System.Collections.Generic;

namespace BraneRix.ComponentModel
{
	public class ScoringLoadResults
	{
		private List<IRevision> _revs;

		private Dictionary<ScoringKey, IMarkerContainer> _markers;

		private IRevisionContent _active;

		public IRevisionContent Active
		{
			get
			{
				return this._active;
			}
			set
			{
				this._active = value;
			}
		}

		public List<IRevision> Revisions
		{
			get
			{
				return this._revs;
			}
		}

		public IEnumerable<ScoringKey> Keys
		{
			get
			{
				return this._markers.Keys;
			}
		}

		public IMarkerContainer this[ScoringKey key]
		{
			get
			{
				return this._markers[key];
			}
		}

		public ScoringLoadResults()
		{
			this._revs = new List<IRevision>();
			this._markers = new Dictionary<ScoringKey, IMarkerContainer>();
		}

		public void Add(ScoringKey key, IMarkerContainer markers)
		{
			this._markers[key] = markers;
		}
	}
}
