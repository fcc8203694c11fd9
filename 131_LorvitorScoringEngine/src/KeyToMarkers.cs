/*
 * Pairs a scoring key with a new, empty marker container that is created when the pair is
 * constructed.
 */
using Lorvitor.ComponentModel;
using Lorvitor.ScoringEngine.Core;

namespace Lorvitor.ScoringEngine
{
    public class KeyToMarkers
    {
        public ScoringKey Key { get; }
        public MarkerContainer Markers { get; }


        public KeyToMarkers(ScoringKey key)
        {
            Key = key;
            Markers = new MarkerContainer();
        }
    }
}
