/*
 * Pairs a single ScoringKey with a MarkerContainer created empty for each instance; both are set
 * at construction and exposed through getter-only properties.
 */
using Lorvitor.ScoringEngine.Core;
using BraneRix.ComponentModel;

namespace BraneRix.ScoringEngine {
    public class KeyToMarkers {
        private ScoringKey key;
        private MarkerContainer markers;

        public KeyToMarkers(ScoringKey key) {
            this.key = key;
            this.markers = new MarkerContainer();
        }

        public ScoringKey Key {
            get { return key; }
        }

        public MarkerContainer Markers {
            get { return markers; }
        }
    }
}
