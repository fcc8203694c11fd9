/*
 * Adds a system library group that lists recordings tied to the subjects scheduled for review by
 * the data exchange. Each search reloads the exchange input, takes each review subject's
 * StudyNumber custom field and asks the recording indexer for entries with the same value. A
 * Refresh context-menu item reloads the exchange input on demand.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using BraneRix.VLINKInterface.Properties;

namespace BraneRix.VLINKInterface
{
    public class VLinkLibraryGroup : StudyLibrarySet
    {
        private readonly IDataExchange _dataExchange;

        /// <summary>
        /// The group always uses the fixed GUID below and a localized title.
        /// </summary>
        public VLinkLibraryGroup(IDataExchange dataExchange)
            : base(VLinkLibraryGuid, Strings.VLink_ScheduledForReview)
        {
            _dataExchange = dataExchange;

        }

        static public Guid VLinkLibraryGuid
        {
            // A new Guid is built on each read, but it always has the same value, which gives the
            // group a stable identity.
            get { return new Guid("47278B43-8B93-4cc9-92F5-EAFDE16F1F20"); }
        }

        /// <summary>
        /// Reloads the exchange input first, so the review subjects are current. Subjects without a
        /// StudyNumber field add nothing. The result is computed synchronously and wrapped in a
        /// completed task.
        /// </summary>
        public override Task<IEnumerable<Lorvitor.ComponentModel.RecordingLibrary.RecordingEntry>> FindEntries(IRecordingIndexer indexer, LibrarySetFilter searchFilter)
        {
            var entries = new List<Lorvitor.ComponentModel.RecordingLibrary.RecordingEntry>();
            _dataExchange.InitializeInput();
            foreach(var subject in _dataExchange.ReviewSubjects)
            {
                var field = subject.Subject.CustomFields.FindField(VLinkConstants.StudyNumber);
                if(field != null)
                {
                    var studyNumber = field.Value;
                    entries.AddRange(indexer.CustomFields.GetEntries(VLinkConstants.StudyNumber, studyNumber));
                }
            }

            return Task.FromResult<IEnumerable<Lorvitor.ComponentModel.RecordingLibrary.RecordingEntry>>(entries.ToArray());
        }

        public override Image Image
        {
            get { return Resources.dataExchangeGroup; }
        }

        public override bool IsSystem
        {
            get { return true; }
        }

        /// <summary>
        /// Appends a separator and a Refresh item to the menu items passed in.
        /// </summary>
        public override void GetContextMenuItems(List<ToolStripItem> items)
        {
            items.Add(new ToolStripSeparator());
            ToolStripMenuItem refreshItem = new ToolStripMenuItem(Strings.Refresh);
            refreshItem.Click += button_Click;
            items.Add(refreshItem);
        }


        /// <summary>
        /// Refresh only reloads the exchange input; the entries are rebuilt the next time
        /// FindEntries runs.
        /// </summary>
        private void button_Click(object sender, EventArgs e)
        {
            if(_dataExchange != null)
            {
                _dataExchange.InitializeInput();
            }
        }

        public override string Category
        {
            get { return Strings.DataExchange; }
        }

        public override int CategoryTreePriority
        {
            get
            {
                return 1000;
            }
        }

        public override string EmptyGroupLabel
        {
            get { return Strings.NoDataExchangeRecordings; }
        }
    }
}
