/*
 * A clearable, searchable marker source with events for added, deleted and modified markers. It
 * hands out forward or backward iterators for an expression from a given time.
 */
using System;

namespace BraneRix.ComponentModel
{
    public interface IMarkerQuery : IClearable, IFinder
    {
        event EventHandler<MarkerEventArgs> MarkerAdded;
        event EventHandler<MarkerEventArgs> MarkerDeleted;
        event EventHandler<MarkerEventArgs> MarkerModified;

        IMarkerIterator NextIteratorAt(Expression expression, DateTime time);

        IMarkerIterator PreviousIteratorAt(Expression expression, DateTime time);

        bool HasLoaded { get; }

        MarkerKey[] MarkerKeys { get; }

        void Close();
    }
}
