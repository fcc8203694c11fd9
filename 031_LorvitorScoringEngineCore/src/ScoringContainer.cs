using System.Collections.Generic;
using System.Linq;
using BraneRix.ComponentModel;

namespace Lorvitor.ScoringEngine.Core {
    
    /// <summary>
    /// Presents a data-structure over read only score containers.
    /// </summary>
    public class ScoringContainer {
        
        /// <summary>
        /// Internal container of the saved scores.
        /// </summary>
        private readonly Dictionary<ScoringKey, IMarkerContainer> _content;

        public ScoringContainer() {
            _content = new Dictionary<ScoringKey, IMarkerContainer>();
        }

        /// <summary>
        /// Import all of the saved scores from <paramref name="other"/>.
        /// </summary>
        /// <param name="other">The other container with scorings to be imported.</param>
        public void Import(ScoringContainer other, IScoringWriter writer) {
            // Keys already present here are skipped, so an existing scoring is never overwritten
            // or written twice; each imported scoring is passed to the writer before it is stored.
            foreach (var key in other._content.Keys.Where(key => !_content.ContainsKey(key))) {
                var scoring = other._content[key];
                writer.Add(key, scoring);
                _content[key] = scoring;
            }
        }

        /// <summary>
        /// Gets the collection of all of the saved scoring keys.
        /// </summary>
        public ICollection<ScoringKey> Keys {
            get { return _content.Keys; }
        }

        /// <summary>
        /// Associate the scoring with <paramref name="key"/> from the scoring container.
        /// </summary>
        /// <param name="key">Key to associate this scoring under.</param>
        /// <param name="markers">The source of markers to associate with <paramref name="key"/>.</param>
        public void Add(ScoringKey key, IMarkerContainer markers) {
            // A duplicate key is rejected instead of replacing the stored container.
            if (_content.ContainsKey(key)) throw new System.ArgumentException("Scoring Key is invalid, database already contains scoring key");
            _content[key] = markers;
        }

        /// <summary>
        /// Get the scoring container for the associated <paramref name="key"/>.
        /// </summary>
        /// <param name="key">Key associated with the desired markers.</param>
        /// <returns>All of the markers associated with <paramref name="key"/></returns>
        public IMarkerContainer this[ScoringKey key] {
            get { return _content[key]; }
        }

        /// <summary>
        /// Create a new container associated with the scoring key.
        /// </summary>
        /// <param name="key">The key to assosciate the container.</param>
        /// <returns>An empty container.</returns>
        public MarkerContainer New(ScoringKey key) {
            // Fails on an existing key so a saved scoring cannot be swapped for an empty one.
            if (_content.ContainsKey(key)) throw new System.ArgumentException("Cannot create markers, key already exists", "key");

            var container = new MarkerContainer();
            _content.Add(key, container);
            return container;
        }

        public bool Exists(ScoringKey key) {
            return _content.ContainsKey(key);
        }

        /// <summary>
        /// Throws KeyNotFoundException for an unknown key, as the indexer does.
        /// </summary>
        public bool IsSaved(ScoringKey key) {
            return this[key].IsReadOnly;
        }

        /// <summary>
        /// Saves the scoring.
        /// </summary>
        /// <param name="key">The scoring key to be saved.</param>
        /// <param name="writer">The writer to save the scoring to, pass null do not save</param>
        /// <returns>If the scoring was written successfully</returns>
        public bool Write(ScoringKey key, IScoringWriter writer) {
            return Save(key, writer, (k, w, m) => w.Add(k, m));
        }

        /// <summary>
        /// The saver returns false, so a temporary save never marks the scoring read-only and it
        /// can be saved again later.
        /// </summary>
        public bool WriteTemporarily(ScoringKey key, IScoringWriter writer) {
            return Save(key, writer, (k, w, m) => {
                                         w.AddToTemporary(k, m);
                                         return false;
                                     });
        }

        /// <summary>
        /// Returns false without saving for an empty scoring. A null writer counts as success and
        /// only marks the scoring read-only.
        /// </summary>
        private bool Save(ScoringKey key, IScoringWriter writer, System.Func<ScoringKey, IScoringWriter, IMarkerContainer, bool> saver) {
            if (!Exists(key)) throw new System.ArgumentException("Trying to save a scoring that does not exist", "key");

            var markers = this[key];
            // A read-only container is treated as already saved, so each scoring is written
            // permanently at most once.
            if (markers == null || markers.IsReadOnly) throw new System.ArgumentException("Scoring already saved", "key");
            if (markers.IsEmpty) return false;

            bool successful = writer == null || saver(key, writer, markers);
            if (successful)
                markers.IsReadOnly = true;

            return successful;
        }

        /// <summary>
        /// Remove a saved scoring from the scoring container.
        /// </summary>
        /// <param name="key">The key of the scoring to remove.</param>
        public void Remove(ScoringKey key) {
            _content.Remove(key);
        }
    }
}
