using System.Collections.Generic;
using Lorvitor.ComponentModel.RecordingLibrary;

namespace Lorvitor.ApplicationModel
{
	public interface ILibrarySetDragAndDropHandler
    {

		/// <summary>
		/// This interface is responsible for reporting is the Plugin accepts the dragged objects and, if accepted, the effect
		/// If rejected, the plugin should return effect None.  It needs to report the in effect in case the user is holding the Control key to Link instead of Copy
		/// </summary>
		AddItemsEffect AcceptsItems(IEnumerable<RecordingEntry> entries, BaseLibrarySet fromSet);

        /// <summary>
        /// Same decision as AcceptsItems, for paths dropped from the file system.
        /// </summary>
        AddItemsEffect AcceptItemsFromLocation(string[] locations);
    }
}
