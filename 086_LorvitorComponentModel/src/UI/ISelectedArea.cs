/*
 * Declares one selected time range with start, end, duration, a change event and redraw.
 */
using System;

namespace Lorvitor.ComponentModel.UI
{
    public interface ISelectedArea
    {
        event EventHandler SelectionChanged;

        DateTime From { get; }
        DateTime To { get; }
        TimeSpan Duration { get; }
        void Redraw();
    }
}
