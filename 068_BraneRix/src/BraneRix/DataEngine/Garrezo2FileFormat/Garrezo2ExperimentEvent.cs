/*
 * Holds one named, timestamped experiment event and converts it into a technician note marker that
 * carries the event name.
 */
using System;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.Garrezo2FileFormat;

public class Garrezo2ExperimentEvent
{
    #region Properties

    public long EventId { get; set; }

    public long SubjectId { get; set; }

    public long EventIndex { get; set; }

    public string EventName { get; set; }

    public DateTime EventTime { get; set; }

    #endregion

    #region Methods

    public Marker ToMarker(SignalType type)
    {
        // The event has no duration of its own, so the marker is given a fixed one second from
        // EventTime. The name is stored under the legacy notes key.
        return new Marker(new Period(EventTime, EventTime.AddSeconds(1)), FullTypes.Technician.Note, type, new MarkerProperties(new[] { new MarkerProperty(MarkerProperties.LegacyNotesKey, EventName) }));
    }

    #endregion
}
