/*
 * Callback shape for indexing a recording: its info, its path and a library set.
 */
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel
{
    public delegate void IndexingEntryHandler(IRecordingInfo info, string path, BaseLibrarySet set);
}
