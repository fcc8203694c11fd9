/*
 * One stored media segment with path, times and duration, whose start time can be changed.
 */
using System;

namespace Lorvitor.ComponentModel
{
    public interface IMediaPart
    {
        DateTime StartTime { get; }
        DateTime StopTime { get; }
        TimeSpan Duration { get; }
        string Path { get; }
        void UpdateStartTime(DateTime startTime);
        void StopUpdate();
    }
}
