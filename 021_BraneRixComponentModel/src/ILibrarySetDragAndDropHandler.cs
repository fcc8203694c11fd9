/*
 * Decides the AddItemsEffect for library entries dragged in from another set, or for dropped file
 * locations.
 */
#region Namespaces

using System.Collections.Generic;


#endregion

namespace BraneRix.ComponentModel
{
    public interface ILibrarySetDragAndDropHandler
    {
        AddItemsEffect AcceptsItems(IEnumerable<RecordingEntry> entries, BaseLibrarySet fromSet);
        AddItemsEffect AcceptItemsFromLoction(string[] locations);
    }
}
