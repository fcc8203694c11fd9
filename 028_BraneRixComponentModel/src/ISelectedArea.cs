using System;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// One time range picked by the user; Duration is the span from From to To.
    /// </summary>
    public interface ISelectedArea
    {
        /// <summary>
        /// Raised when From or To changes, so listeners can re-read both.
        /// </summary>
        event EventHandler SelectionChanged;

        DateTime From { get; }
        DateTime To { get; }
        TimeSpan Duration { get; }

        /// <summary>
        /// Force a redraw of the area (needed when the TimeRuler changes for instance, since the area can be out of bounds)
        /// </summary>
        void Redraw();
    }
}
