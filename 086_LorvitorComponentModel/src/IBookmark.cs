using System.Collections.Generic;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// A base type for all bookmarks. 
    /// </summary>
    public interface IBookmark
    {
        /// <summary>
        /// The versatile GUID
        /// </summary>
        string Guid { get; }

        /// <summary>
        /// Flag for reporting purposes
        /// </summary>
        bool InReports { get; set; }

        /// <summary>
        /// Free-text notes on the bookmark.
        /// </summary>
        string Notes { get; set; }

        /// <summary>
        /// Time of creation of bookmark
        /// <para>Time is UTC Absolute Time (UTC time with fixed -11ms offset applied)</para>
        /// </summary>
        System.DateTime Time { get; set; }

        /// <summary>
        /// What Sheet the bookmark has been added to
        /// </summary>
        string SheetID { get; set; }

        /// <summary>
        /// Flag used to indicate is a Bookmark has changed edited state
        /// </summary>
        bool Edited { get; set; }

        /// <summary>
        /// Metadata storing a screenshot of a bookmark being added
        /// </summary>
        IBookmarkImage Screenshot { get; set; }
        
        /// <summary>
        /// Metadata that describe the layout of an individual bookmark being added in Lorvitor Viewer
        /// </summary>
        IBookmarkTemplateDescription TemplateDescription { get; set; }

        /// <summary>
        /// Axis ranges per signal, used to restore the plot scale when the bookmark is viewed.
        /// </summary>
        List<IBookmarkSignalMetaData> Metadata { get; set; }
    }
}
