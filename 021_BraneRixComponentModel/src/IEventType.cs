/*
 * Ties a marker type and name to its display template, event class and location groups, with flags
 * for scoring, periods and disabled drawing.
 */
using System;
using BraneRix.ComponentModel;


namespace BraneRix.ComponentModel
{
    public interface IEventType
    {
        string Name { get; }
        MarkerType Type { get; }
        IEventTemplate Properties { get; }
        string LocationGroup { get; }
        string SingleClickLocationGroup { get; set; }
        IEventClass Class { get; }
        bool IsScoring { get; }
        bool IsPeriod { get; }
        bool IsPeriodEvent { get; }
        bool NeverDrawDisabled { get; }
    }
}
