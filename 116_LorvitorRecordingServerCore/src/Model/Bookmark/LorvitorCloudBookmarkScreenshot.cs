/*
 * Holds screenshot bytes together with the id of the bookmark they belong to; both are fixed at
 * construction.
 */
using Lorvitor.ComponentModel;

namespace Lorvitor.RecordingServerCore.Model.Bookmark
{
    public class LorvitorCloudBookmarkScreenshot : IBookmarkImage
    {
        private readonly byte[] _bytes;
        private readonly string _guid;

        public LorvitorCloudBookmarkScreenshot(byte[] bytes, string guid)
        {
            _bytes = bytes;
            _guid = guid;
        }

        /// <summary>
        /// Used when no image is available; the bytes stay null, so GetImageBytes returns null.
        /// </summary>
        public LorvitorCloudBookmarkScreenshot(string guid)
        {
            _guid = guid;
        }

        public byte[] GetImageBytes() => _bytes;
    }
}
