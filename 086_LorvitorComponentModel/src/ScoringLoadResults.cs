using System.Collections.Generic;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Contains the results from loading data from a scoring using a datasource. This
    /// is divided into two parts; Scorings and Content.
    /// </summary>
    /// <remarks></remarks>
    public class ScoringLoadResults
    {
        private readonly Dictionary<ScoringKey, IMarkerContainer> _markers;

        /// <summary>
        /// Constructor for ScoringLoadResults.
        /// Note the initialization of the _markers.
        /// </summary>
        public ScoringLoadResults()
        {
            Revisions = new List<IRevision>();
            _markers = new Dictionary<ScoringKey, IMarkerContainer>();
        }

        /// <summary>
        /// Gets or sets the active scoring.
        /// </summary>
        /// <value>The active scoring.</value>
        public IRevisionContent Active { get; set; }

        /// <summary>
        /// The paramter revisions.
        /// </summary>
        /// <value>The revisions</value>
        public List<IRevision> Revisions { get; }

        /// <summary>
        /// Gets the scoring keys.
        /// </summary>
        /// <value>The keys.</value>
        public IEnumerable<ScoringKey> Keys => _markers.Keys;

        /// <summary>
        /// The dictionary containing the markers.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>The IMarkerContainer by the specific key. </returns>
        public IMarkerContainer this[ScoringKey key] => _markers[key];

        /// <summary>
        /// Adds the specified key and markers.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="markers">Scoring markers.</param>
        public void Add(ScoringKey key, IMarkerContainer markers)
        {
            // Adding the same key again replaces its markers instead of throwing. The key is
            // matched by value, using Equals and GetHashCode.
            _markers[key] = markers;
        }
    }
}
