/*
 * A marker search result that is itself an IFinder, so it can be searched again; it converts to a
 * Marker array or Periods and can be edited in place with Add, Remove, RemoveIf and merges.
 */
using System;

namespace BraneRix.ComponentModel
{
    public interface IFindResult: IFinder
    {
        bool IsEmpty { get; }

        int Count { get; }

        Marker[] ToMarkers();

        Periods ToPeriods();

        bool RelatesTo(Marker marker, Period.Relation relation);

        Marker First { get; }

        Marker Last { get; }

        void MergeAdjacent();

        void Add(Marker marker);

        bool Remove(Marker marker);

        void DirtyMergeWith(IFindResult other);

        void RemoveIf(Predicate<Marker> comparison);

        void RemoveMatching(IFindResult comparison);
    }
}
