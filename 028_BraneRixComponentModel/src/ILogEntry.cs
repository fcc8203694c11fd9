/*
 * A read-only log record: time stamp, message, category, numeric level and its name, data and
 * user.
 */
using System;

namespace BraneRix.ComponentModel
{
    public interface ILogEntry
    {
        DateTime TimeStamp { get; }
        string Message { get; }
        string Category { get; }
        int Level { get; }
        string LevelName { get; }
        string Data { get; }
        string User { get; }
    }
}
