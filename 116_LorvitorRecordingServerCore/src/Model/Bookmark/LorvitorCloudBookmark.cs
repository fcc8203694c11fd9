/*
 * Domain bookmark whose InReports and Notes setters raise Edited only when the value really
 * changes, so a batch save can send just the bookmarks that differ. The constructor writes the
 * backing fields directly, so a new bookmark starts with Edited false.
 */
using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;

namespace Lorvitor.RecordingServerCore.Model.Bookmark
{
    public class LorvitorCloudBookmark : IBookmark
    {
        private bool _inReports;
        private string _notes;

        public bool InReports
        {
            get => _inReports;
            set
            {
                // Assigning an equal value returns early. Re-applying identical server values
                // therefore leaves Edited untouched.
                if (value == _inReports)
                    return;
                _inReports = value;
                Edited = true;
            }
        }

        public string Notes
        {
            get => _notes;
            set
            {
                if (value == _notes)
                    return;
                _notes = value;
                Edited = true;
            }
        }

        public string Guid { get; }
        public DateTime Time { get; set; }
        public string SheetID { get; set; }
        /// <summary>
        /// Only the two setters above set this flag; nothing in this class clears it.
        /// </summary>
        public bool Edited { get; set; }
        public IBookmarkImage Screenshot { get; set; }
        public IBookmarkTemplateDescription TemplateDescription { get; set; }
        public List<IBookmarkSignalMetaData> Metadata { get; set; }

        public LorvitorCloudBookmark(DateTime time, string message, bool showInReports, string guid, string bookmarkId)
        {
            Time = time;
            Guid = guid;
            SheetID = bookmarkId;
            _notes = message;
            _inReports = showInReports;
        }
    }
}
