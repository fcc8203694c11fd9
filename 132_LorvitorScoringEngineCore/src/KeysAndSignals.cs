/*
 * Keeps a registry of marker keys and signal locations so that markers passed through
 * CentralizeMarkerKey share key and location objects. Clear empties both collections.
 */
using System.Collections.Generic;
using Lorvitor.ComponentModel;

namespace Lorvitor.ScoringEngine.Core
{
    class KeysAndSignals
    {
        public KeysAndSignals()
        {
            Keys = new MarkerKeys();
            Locations = new List<SignalType>();
        }

        public MarkerKeys Keys { get; private set; }

        public List<SignalType> Locations { get; private set; }

        public void Clear()
        {
            Keys.Clear();
            Locations.Clear();
        }

        /// <summary>
        /// Takes a registered key matching the marker's key or a new copy of it, replaces its
        /// location with a registered one for which IsSame holds when there is one, records the key
        /// through AddOrIncrement and returns a copy of the marker carrying that key; the input
        /// marker keeps its own key.
        /// </summary>
        internal Marker CentralizeMarkerKey(Marker marker)
        {
            MarkerKey finalKey = Keys.Matching(marker.Key) ?? new MarkerKey(marker.Key);
            finalKey.Location = Locations.Find(t => t.IsSame(marker.Key.Location)) ?? marker.Key.Location;
            Keys.AddOrIncrement(finalKey);
            return new Marker(marker) { Key = finalKey };
        }
    }
}
