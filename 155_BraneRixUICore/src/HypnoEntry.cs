using System;
using Lorvitor.ComponentModel;

namespace BraneRix.UI.Core
{
    /// <summary>
    /// One stretch of the hypnogram: a sleep-stage marker type from From for Duration.
    /// Written from its caller, HypnogramMarkers.
    /// </summary>
    public struct HypnoEntry
    {
        public HypnoEntry(DateTime from, TimeSpan duration, MarkerType type)
        {
            From = from;
            Duration = duration;
            Type = type;
        }

        public DateTime From { get; set; }
        public TimeSpan Duration { get; set; }
        public MarkerType Type { get; set; }
    }
}
