namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Iterator for navigating a marker container.
    /// </summary>
    public interface IMarkerIterator
    {
        /// <summary>
        /// Returns current marker pointed by the iterator
        /// </summary>
        Marker Value { get; }

        /// <summary>
        /// This is where the search of the next marker starts. 
        /// By default this is Period.Zero, which means iterator will search
        /// forwards in time.
        /// </summary>
        Period SearchPeriod { get; set;  }

        /// <summary>
        /// Moves the iterator to the next key.
        /// </summary>
        
        /// <returns>False if end is reached.</returns>
        bool MoveNext();

        /// <summary>
        /// Moves the iterator to the previous key.
        /// </summary>
        /// <returns>False if the beginning is reached.</returns>
        bool MovePrevious();
    }
}
