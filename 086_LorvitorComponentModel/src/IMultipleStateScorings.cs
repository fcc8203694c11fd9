/*
 * Scorings that also raise Opened, Imported and Saved events.
 */
using System;

namespace Lorvitor.ComponentModel
{
    public interface IMultipleStateScorings : IScorings
    {
        event ScoringOpenedEventHandler Opened;
        event EventHandler Imported;
        event EventHandler Saved;
    }
}
