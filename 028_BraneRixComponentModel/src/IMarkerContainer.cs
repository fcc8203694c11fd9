namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Defines a container for Marker objects. Supports seeking of Marker objects in a limited or unlimited period.
    /// </summary>
    public interface IMarkerContainer : IClearable, IFinder, IMarkerQuery
    {
        /// <summary>
        /// A container set to IsReadOnly is not meant to accept Add or Remove calls.
        /// </summary>
        bool IsEmpty { get; }

        bool IsReadOnly { get; set; }

        void Add(Marker marker);

        /// <summary>
        /// Passing false for notify removes the marker without raising the change events.
        /// </summary>
        void Remove(Marker marker, bool notify);

        void Remove(Marker marker);

        void Clear();

        IFindResult Find (ScoreAction action, Periods periods, Period.Relation relation, Expression expression);
    }
}
