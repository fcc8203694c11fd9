/*
 * Provides the system library set that stands for every recording in the library, created with
 * Guid.Empty and a fixed label. Its entries come from the indexer's filter search, and a failed
 * search yields an empty list. Deleting only removes index entries for recordings that no other
 * set refers to. It accepts items by copy or move from any location and from any set that is not
 * locked.
 */
using BraneRix.UI.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using System.Drawing;
using Lorvitor.ComponentModel.RecordingLibrary;
using Lorvitor.CommonStrings;
using System.Threading.Tasks;
using Lorvitor.CommonImages;

namespace BraneRix.UI.Core
{
    /// <summary>
    /// Library set containing all recordings in the library
    /// </summary>
    public class AllStudiesLibrarySet : StudyLibrarySet
    {
        /// <summary>
        /// Create the set
        /// </summary>
        public AllStudiesLibrarySet() : base(Guid.Empty,Strings.AllRecordings)
        { }
        
        /// <summary>
        /// Is a system group
        /// </summary>
        public override bool IsSystem
        {
            get { return true; }
        }

        /// <summary>
        /// Image for tree node
        /// </summary>
        public override Image Image
        {
            get
            {
                return Images.FolderGroup;
            }
        }

        /// <summary>
        /// Label for empty group
        /// </summary>
        public override string EmptyGroupLabel
        {
            get
            {
                return Strings.NoRecordingsInLocation;
            }
        }

        /// <summary>
        /// Allow deletion of content
        /// </summary>
        public override bool CanDeleteContent
        {
            get { return true; }
        }

        /// <summary>
        /// Category for tree
        /// </summary>
        public override string Category
        {
            get { return Strings.Library; }
        }

        /// <summary>
        /// Always at top of category
        /// </summary>
        public override int CategoryTreePriority
        {
            get { return 0; }
        }

        public override async Task<IEnumerable<RecordingEntry>> FindEntries(IRecordingIndexer indexer, LibrarySetFilter searchFilter)
        {
            IEnumerable<RecordingEntry> entries;

            try
            {
                // Any exception from the indexer is swallowed and turned into an empty result, so
                // the library view shows nothing rather than failing.
                entries = await indexer.FindByFilter(searchFilter);
            
            }
            catch { entries = new RecordingEntry[] { }; }

            return entries;
        }

        public override Task<int> DeleteEntries(IWorkspace workspace, IEnumerable<RecordingEntry> entries)
        {
            int deleted = 0;

            foreach (RecordingEntry entry in entries)
            {
                // A recording is dropped from the index only if no set other than this one lists
                // it. For example, a recording also held by a study location is skipped and not
                // counted in the returned total.
                if (!workspace.Application.RecordingIndexer.FindSetByRecordingId(entry.Guid, entry.Path).Where(e => e.ListGuid != this.ID.ToString()).Any())
                {
                    deleted++;
                    // Only the index entry is removed here; no files are touched.
                    workspace.Application.RecordingIndexer.Remove(entry,this,false);
                }
            }
            // The work is synchronous, so the count is wrapped in an already completed task.
            return Task.FromResult(deleted);
        }
            
        /// <summary>
        /// Accepts items from anywhere
        /// </summary>
        public override AddItemsEffect AcceptItemsFromLocation(string[] locations)
        {
            return AddItemsEffect.Copy | AddItemsEffect.Move;
        }

        public override AddItemsEffect AcceptsItems(IEnumerable<RecordingEntry> entries, BaseLibrarySet fromSet)
        {
            if (fromSet != null)
            {
                // A locked source set refuses both copy and move; a null source set, as from
                // outside the library, is accepted.
                if (fromSet.LockedGroup)
                    return AddItemsEffect.None;
            }
            return AddItemsEffect.Copy | AddItemsEffect.Move;
        }
    }
}
