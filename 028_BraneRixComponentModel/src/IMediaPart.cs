/*
 * One media segment: start, stop, duration, path and a property bag exposed without a setter.
 */
using System;

namespace BraneRix.ComponentModel
{
    public interface IMediaPart
    {
        DateTime StartTime { get; }

        DateTime StopTime { get; }

        TimeSpan Duration { get; }

        string Path { get; }

        PropertyBag Properties { get; }
    }
}
