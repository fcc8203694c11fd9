/*
 * Defines commands and filters offered for entries in a recording library. A command carries a
 * label and ID and decides per entry whether it is visible. The base Execute only raises
 * OnExecute, so subclasses either override it or depend on handlers attached to that event. A
 * filter holds a query with an ordering, and CreateStatusFilter builds one matching a single
 * recording status.
 */
using System;
using BraneRix.Statistics;
using BraneRix.CommonStrings;
using System.IO;

namespace BraneRix.ComponentModel
{
    public abstract class LibrarySetCommand
    {
        public string Label { get; set; }
        public string ID { get; set; }
        public bool LocationCommand { get; set; }

        public event EventHandler OnExecute;
        /// <summary>
        /// The workspace, entry and set arguments are not used here; nothing happens when no
        /// handler is attached.
        /// </summary>
        public virtual void Execute(IWorkspace workspace, RecordingEntry entry, BaseLibrarySet set)
        {
            if (OnExecute != null)
            {
                OnExecute(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// By default a command is visible whenever an entry is given.
        /// </summary>
        public virtual Boolean IsVisible(RecordingEntry entry)
        {
            if (entry != null)
            {
                return true;
            }

            return false;
        }
        
        public virtual Boolean Divider
        {
            get
            {
                return false;
            }
        }
 
    } // LibrarySetCommand


    public class OpenRecordingLibrarySetCommand : LibrarySetCommand
    {
        public OpenRecordingLibrarySetCommand()
        {
            this.Label = Strings.Open;
            this.ID = "OpenRecording";
        }

        /// <summary>
        /// Shown only when the recording's folder exists on disk at the moment of the check, so the
        /// result can change between calls.
        /// </summary>
        public override bool IsVisible(RecordingEntry entry)
        {
            return entry != null && Directory.Exists(entry.Path);
        }
    } // OpenRecordingLibrarySetCommand

    public class ArchiveRecordingLibrarySetCommand : LibrarySetCommand
    { 
        public ArchiveRecordingLibrarySetCommand()
        {
            this.Label = Strings.Archive;
            this.ID = "ArchiveRecording";
        }

        public override bool IsVisible(RecordingEntry entry)
        {
            return entry != null && Directory.Exists(entry.Path);
        }
    } // ArchiveRecordingLibrarySetCommand

    public class LibrarySetFilter
    {
        public string Label { get; set; }
        public string Query { get; set; }
        public string OrderByColumn { get; set; }
        public Boolean Ascending { get; set; }
        public int OrderPriority { get; set; }

        /// <summary>
        /// Builds a query of the form Table.Status=N using the status's integer value; with a table
        /// named Recordings and a status whose value is 3, this gives Recordings.Status=3.
        /// OrderByColumn is empty and Ascending stays false.
        /// </summary>
        public static LibrarySetFilter CreateStatusFilter(String label, RecordingStatus status, int orderPriority)
        {
            return new LibrarySetFilter()
            {
                Label = label,
                OrderByColumn = String.Empty,
                Query = String.Format("{2}.{0}={1}", "Status", (int)status, RecordingEntry.Schema.TableName),
                OrderPriority = orderPriority
            };
        }//CreateStatusFilter
    }
    
}
