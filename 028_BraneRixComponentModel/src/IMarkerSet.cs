/*
 * A searchable marker set with keys, Add and Remove, forward and backward iterators from a time,
 * and Invalidate, which maps a Period to a Period.
 */
namespace BraneRix.ComponentModel
{
    public interface IMarkerSet : IFinder
    {
        bool IsEmpty { get; }

        MarkerKey[] Keys { get; }

        void Add(Marker marker);

        bool Remove(Marker marker);

        Period Invalidate(Period period);

        IMarkerIterator NextIteratorAt(Expression expression, System.DateTime time);

        IMarkerIterator PreviousIteratorAt(Expression expression, System.DateTime time);
    }
}
