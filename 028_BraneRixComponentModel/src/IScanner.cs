namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Defines an object that examines a directory and builds a list of scanned results, without loading the actual physical data. Call the LoadRecording method of a ScanResult to get the actual physical data object. The data objects are not registered anywhere in the application so the calling code is the only owner and is responsible for disposing of the resulting data.
    /// </summary>
    public interface IScanner
    {
        /// <summary>
        /// Returns an empty array when nothing is found; the caller owns any recordings it then
        /// loads and must dispose of them.
        /// </summary>
        IScanResult [] ScanPath(string path);
    }
}
