/*
 * Abstract library set whose entries live in the recording indexer, keyed by this set's ID.
 * Deleting, searching and moving are forwarded to the indexer with the ID or the set itself.
 * ActivateEntry opens an entry in the workspace, passes it on to its own group when that group is
 * another set, and writes the outcome back as the entry's availability. UI, column and menu hooks
 * are empty and drop handling answers None, so subclasses override only what they need.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using BraneRix.Statistics;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.CommonStyles;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.RecordingLibrary;

namespace Lorvitor.ApplicationModel
{
    public abstract class StudyLibrarySet : BaseLibrarySet, ILibrarySetDragAndDropHandler
    {
        /// <summary>
        /// ID is what the indexer calls below use to find this set's recordings.
        /// </summary>
        protected StudyLibrarySet(Guid id, string label) : base()
        {
            this.ID = id;
            this.Label = label;
        }

        protected StudyLibrarySet() : base() {}

        public override void DeleteGroup(IRecordingIndexer indexer)
        {
            indexer.ClearGroup(ID);
        }

        /// <summary>
        /// Completes synchronously; the returned count is the number of entries enumerated, 0 for
        /// an empty sequence, not a value reported by Remove.
        /// </summary>
        public override Task<int> DeleteEntries(
            IWorkspace workspace,
            IEnumerable<RecordingEntry> entries)
        {
            int removedCount = 0;
            foreach (var entry in entries)
            {
                workspace.Application.RecordingIndexer.Remove(entry, this, false);
                removedCount++;
            }

            return Task.FromResult(removedCount);
        }

        public override async Task ActivateEntry(IWorkspace workspace, RecordingEntry entry)
        {
            try
            {
                // The finally block puts the default cursor back on every path, including the
                // early return and exceptions from Open.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                if (entry.RecordingGroupId != Guid.Empty)
                {
                    var group = workspace.Application.RecordingIndexer.LibraryManager.LibraryItemGroups
                        .FirstOrDefault(g => g.ID == entry.RecordingGroupId);

                    // Comparing IDs keeps an entry of this very set from being handed back to
                    // itself, which would recurse without end.
                    if (group != null && group.ID != this.ID)
                    {
                        await group.ActivateEntry(workspace, entry);
                        return;
                    }
                }

                // If the folder is gone, nothing is opened and the indexer is not updated.
                if (Directory.Exists(entry.Path))
                {
                    LoadRecordingArgs args = new LoadRecordingArgs(entry);
                    await workspace.Open(args.Entry);
                    if (workspace != null)
                    {
                        // A failed open always writes IsAvailable false; a successful open writes
                        // only when the flag flips back to true, so an ordinary open does not
                        // touch the indexer.
                        if (workspace.OpenStatus == OpenStatus.NotOpen)
                        {
                            entry.IsAvailable = false;
                            workspace.Application.RecordingIndexer.Update(entry, this);
                        }
                        else if (!entry.IsAvailable)
                        {
                            entry.IsAvailable = true;
                            workspace.Application.RecordingIndexer.Update(entry, this);
                        }
                    }
                }
                else
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default; 
                }

            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        public override async Task<IEnumerable<RecordingEntry>> FindEntries(IRecordingIndexer indexer, LibrarySetFilter searchFilter)
        {
            return await indexer.FindInSetByFilter(ID, searchFilter);
        }

        public virtual String Path => String.Empty;

        public override string NoItemsFoundLabel
        {
            get { return Strings.NoMatchingRecordings; }
            // The setter discards the value, so the label always comes from Strings.
            set { }
        }

        public virtual AddItemsEffect AcceptsItems(IEnumerable<RecordingEntry> entries, BaseLibrarySet fromSet)
        {
            return AddItemsEffect.None;
        }

        public virtual AddItemsEffect AcceptItemsFromLocation(string[] locations)
        {
            return AddItemsEffect.None;
        }

        /// <summary>
        /// Moving is a reassignment: the entries are updated in the indexer against this set.
        /// </summary>
        public override void MoveRecordings(IWorkspace workspace, List<RecordingEntry> entries, BaseLibrarySet fromSet)
        {
            workspace.Application.RecordingIndexer.Update(entries, this);
        }

        public virtual String InfoText => String.Empty;

        public override string EmptyGroupLabel
        {
            get { return Strings.NoRecordingsInList; }
            set { }
        }

        public override string Category => String.Empty;

        public override void SetupUI(IWorkspace workspace, Control control) { }

        public override void TearDownUI(Control control) { }

        public override void SetupColumns(List<XColumnHeader> columns) {}

        public override void TearDownColumns(List<XColumnHeader> columns) { }

        public override void GetContextMenuItems(List<ToolStripItem> items) { }
        
        public override void GetEntryContextMenuItems(List<ToolStripItem> items) { }
    }
}
