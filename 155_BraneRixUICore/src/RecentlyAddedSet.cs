using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.RecordingLibrary;
using XmlElementAttribute = System.Xml.Serialization.XmlElementAttribute;


namespace BraneRix.UI.Core
{
    /// <summary>
    /// A recently added set used to search the study library for recordings opened today.
    /// </summary>
    public class RecentlyAddedSet : StudyLibrarySet
    {
        /// <summary>
        /// Constructor for RecentlyAdded.
        /// </summary>
        /// <param name="id">The ID of the instance.</param>
        /// <param name="label">The label of the instance.</param>
        public RecentlyAddedSet( Guid id, string label ) : base( id, label ) { }

        /// <summary>
        /// The image that identifies the instance.
        /// </summary>
        public override Image Image
        {
            get { return Images.Document_Bookmark; }
        }

        /// <summary>
        /// A flag indicating if the instance is a system-defined instance or a user-defined instance.
        /// </summary>
        public override bool IsSystem
        {
            // Marks this set as built in rather than user-defined.
            get { return true; }
        }

        /// <summary>
        /// Finds set entries that were opened today.
        /// </summary>
        /// <param name="indexer">Instance of recording indexer that is called to search all recording entries
        /// based on a search filter.</param>
        /// <param name="searchFilter">Search filter used when searching for set entries.</param>
        /// <returns>An ienumerable of recording entries representing all entries for a set.</returns>
        public async override Task<IEnumerable<RecordingEntry>> FindEntries( IRecordingIndexer indexer, LibrarySetFilter searchFilter )
        {
            // Overwrites the caller's filter in place, so the same object passed in afterwards
            // carries today's midnight as its last-opened value. DateTime.Today has no time part,
            // so entries opened any time since local midnight qualify.
            searchFilter.LastOpenedTicks = DateTime.Today.Ticks;
            // The result is passed through unchanged. Whether an empty sequence comes back is up
            // to the indexer, and EmptyGroupLabel is what is shown when no entries are found.
            return await indexer.FindByFilter( searchFilter );
        }

        /// <summary>
        /// Category for beautification purposes in tree view.
        /// </summary>
        public override string Category
        {
            get { return Strings.SmartLists; }
        }

        /// <summary>
        /// Priority of the instance within its category.
        /// </summary>
        public override int CategoryTreePriority
        {
            // Fixed sort priority among the other sets in the same category.
            get { return 300; }
        }

        /// <summary>
        /// Gets the label that should be displayed when there are no entries found.
        /// </summary>
        public override string EmptyGroupLabel
        {
            get { return Strings.NoMatchingRecordings; }
        }
    }
}
