namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Interface to a marker loading utility for single state scoring.
    /// </summary>
    public interface IMarkerLoader
    {
        /// <summary>
        /// Loads markers of a scoring.
        /// </summary>
        /// <param name="scoringId">ID of scoring to be loaded.</param>
        /// <returns>Container for event markers.</returns>
        IMarkerContainer Load(long scoringId);
    }
}
