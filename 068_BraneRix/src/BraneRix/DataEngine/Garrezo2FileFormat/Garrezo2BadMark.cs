/*
 * Holds one bad-data interval on a subject channel and converts it into a low-quality signal
 * marker that spans the interval.
 */
using System;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.Garrezo2FileFormat;

public class Garrezo2BadMark
{
    #region Properties

    public long BadDataMarkId { get; set; }

    public long SubjectChannelId { get; set; }

    public DateTime StartTime { get; set; }

    public DateTime EndTime { get; set; }

    #endregion

    #region Methods

    internal Marker ToMarker(SignalType type)
    {
        // The marker covers StartTime to EndTime unchanged, and the caller supplies the signal
        // type.
        return new Marker(new Period(StartTime, EndTime), FullTypes.Signal.LowQuality, type);
    }

    #endregion
}
