/*
 * Plain holder for a template's name and raw blob bytes.
 */
using Lorvitor.ComponentModel;

namespace Lorvitor.RecordingServerCore.Model.Bookmark
{
    public class LorvitorCloudBookmarkDescription : IBookmarkTemplateDescription
    {
        public byte[] Blob { get; set; }
        public string Name { get; set; }
    }
}
