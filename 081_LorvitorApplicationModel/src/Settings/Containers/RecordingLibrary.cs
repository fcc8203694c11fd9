/*
 * Keeps the recording library's view state: the active group, the filter index, the sort column
 * and direction, and a layout for each column keyed by column name.
 */
using System.Collections.Generic;

namespace Lorvitor.ApplicationModel.Settings.Containers
{
    public class RecordingLibrary
    {
        public RecordingLibrary()
        {
            Columns = new Dictionary<string, RecordingLibraryColumn>();
        }
        public string ActiveLibraryGroupId { get; set; }
        public int RecordingStatusFilterIndex { get; set; }
        public int ActiveLibraryColumn { get; set; }
        public bool LibrarySortAscending { get; set; }
        public IDictionary<string, RecordingLibraryColumn> Columns { get; set; }

        /// <summary>
        /// Returns null when no column is stored under the name, so callers must supply their own
        /// default layout. A null name throws from the dictionary lookup.
        /// </summary>
        public RecordingLibraryColumn GetColumn(string columnName)
        {
            Columns.TryGetValue(columnName, out RecordingLibraryColumn column);
            return column;
        } 

        /// <summary>
        /// Adds the entry or overwrites it, so setting the same name twice keeps only the last
        /// layout.
        /// </summary>
        public void SetColumn(string columnName, RecordingLibraryColumn recordingLibraryColumn)
        {
            Columns[columnName] = recordingLibraryColumn;
        }
    }

    public class RecordingLibraryColumn
    {
        public RecordingLibraryColumn(bool visible, int displayIndex, int width)
        {
            Visible = visible;
            DisplayIndex = displayIndex;
            Width = width;
        }

        public bool Visible { get; set; }
        public int DisplayIndex { get; set; }
        public int Width { get; set;  }
    }
}
