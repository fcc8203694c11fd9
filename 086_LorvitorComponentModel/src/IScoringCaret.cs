/*
 * A scoring caret's start time and validity, with a change event.
 */
using System;

namespace Lorvitor.ComponentModel
{
    public interface IScoringCaret
    {
        event EventHandler CaretChanged;
        DateTime From { get; }
        bool IsValid { get; }
    }
}
