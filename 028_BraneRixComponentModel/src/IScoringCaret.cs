/*
 * A caret with a From time, a validity flag and a CaretChanged event.
 */
using System;

namespace BraneRix.ComponentModel
{
    public interface IScoringCaret
    {
        event EventHandler CaretChanged;

        DateTime From { get; }

        bool IsValid { get; }
    }
}
