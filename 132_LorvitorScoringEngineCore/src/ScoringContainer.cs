/*
 * Maps each scoring key to its marker container and tracks saved state through the container's
 * IsReadOnly flag. Add and New refuse a key that is already present, while Import skips such keys
 * without error. Write hands a container to the writer once and marks it read-only on success, so
 * a second save of the same key throws.
 */
using System.Collections.Generic;
using Lorvitor.ComponentModel;
using System;
using System.Linq;

namespace Lorvitor.ScoringEngine.Core
{
	public class ScoringContainer
	{
		public ScoringContainer()
		{
			_content = new Dictionary<ScoringKey, IMarkerContainer>();
		}

		public void Import(ScoringContainer other, IScoringWriter writer)
		{
			// Only keys new to this container are written and adopted. The same container instance
			// ends up shared with the other ScoringContainer.
			foreach (ScoringKey key in other._content.Keys.Where(key => !_content.ContainsKey(key)))//do not import if scoring has already been imported
			{
				IMarkerContainer markers = other._content[key];
				writer.Add(key, markers);
				_content[key] = markers;
			}
		}

		public ICollection<ScoringKey> Keys
		{
			get { return _content.Keys; }
		}

		public void Add(ScoringKey key, IMarkerContainer markers)
		{
			if (_content.ContainsKey(key))
			{
                throw new ArgumentException("Scoring Key is invalid, database already contains scoring key");
			}
			_content[key] = markers;
		}

		public IMarkerContainer this [ScoringKey key]
		{
			get { return _content[key]; }
		}

		public MarkerContainer New(ScoringKey key)
		{
			if (_content.ContainsKey(key))
			{
				throw new ArgumentException("Cannot create markers, key already exists", "key");
			}
			var markers = new MarkerContainer();
			_content.Add(key, markers);
			return markers;
		}

		public bool Exists(ScoringKey key)
		{
			return _content.ContainsKey(key);
		}

		public bool IsSaved(ScoringKey key)
		{
			// An unknown key makes the Dictionary indexer throw KeyNotFoundException.
			return this[key].IsReadOnly;
		}

		public void Write(ScoringKey key, IScoringWriter writer)
		{
			Save(key, writer, (k, w, m) => w.Add(k, m));
		}

		private void Save(ScoringKey key, IScoringWriter writer, Func<ScoringKey, IScoringWriter, IMarkerContainer, bool> saver)
		{
			if (!Exists(key))
			{
				throw new ArgumentException("Trying to save a scoring that does not exist", "key");
			}
			IMarkerContainer markers = this[key];
			if (markers == null || markers.IsReadOnly)
			{
				throw new ArgumentException("Scoring already saved", "key");
			}
			// An empty scoring is left writable and nothing is written. With a null writer the
			// container is still marked read-only; otherwise it is marked only when the saver
			// returns true.
			if (markers.IsEmpty)
			{
				return;
			}
			if ((writer == null) || saver(key, writer, markers))
			{
				markers.IsReadOnly = true;
			}
		}
		
		public void Remove(ScoringKey key)
		{
			_content.Remove(key);
		}

		private readonly Dictionary<ScoringKey, IMarkerContainer> _content;
	}
}
