namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Defines a screenshot of the region surrounding a bookmarks event 
    /// </summary>
    public interface IBookmarkImage
    {
        /// <summary>
        /// Returns the raw bytes of the bookmark screenshot.
        /// </summary>
        byte[] GetImageBytes();
    }
}
