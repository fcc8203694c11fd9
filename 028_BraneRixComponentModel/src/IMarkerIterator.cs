namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Defines an iterator object for scoring markers, primarily used in displaying scoring.
    /// </summary>
    public interface IMarkerIterator
    {
        /// <summary>
        /// Holds the marker most recently fetched by MoveNext or MovePrevious.
        /// </summary>
        Marker Value { get; }

        /// <summary>
        /// Fetch the value at the current indexPosition and move the index to the next suitable item. Return false if there are no further items available.
        /// </summary>
        /// <returns>
        /// A <see cref="System.Boolean"/>
        /// </returns>
        bool MoveNext();

        /// <summary>
        /// Move the index position to previous position and fetch the value at that position. Return false if there are no previous items available.
        ///
        /// After SearchPeriod has been set, the iterator must look ahead to determine if MoveNext should immediately return false before any items are found to fit the search.
        /// </summary>
        /// <returns>
        /// A <see cref="System.Boolean"/>
        /// </returns>
        bool MovePrevious();

        /// <summary>
        /// Limits iteration to this period; after it is set, MoveNext can return false at once if
        /// no marker fits.
        /// </summary>
        Period SearchPeriod { get; set; }
    }
}
