/*
 * Builds the start page from three docked parts: a detail list of recordings filling the space,
 * and two 120-pixel panels along the bottom for templates and reports. Assigning Workpspace passes
 * the workspace to both panels and, when it has an application, loads its templates and the
 * recordings. RefreshRecordings rebuilds the public Recordings list and the ListView rows
 * together, latest first, tagging each row with its entry. Activating exactly one selected row
 * opens that entry through the workspace.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.RecordingLibrary;

namespace BraneRix.UI.StartPageSheet
{
    /// <summary>
    /// The start page's view (written from StartPageSheet, its one caller): the recordings of the
    /// program's library (its recording index), the workspace's sheet templates and reports.
    /// </summary>
    public class StartPageControl : UserControl
    {
        private IWorkspace _workspace;
        private readonly ListView _recordings = new ListView();
        private readonly SheetTemplatePanel _templates = new SheetTemplatePanel();
        private readonly ReportListPanel _reports = new ReportListPanel();

        public StartPageControl()
        {
            _recordings.View = View.Details;
            _recordings.FullRowSelect = true;
            _recordings.Dock = DockStyle.Fill;
            _recordings.Columns.Add("Recording", 200);
            _recordings.Columns.Add("Date", 140);
            _recordings.Columns.Add("Subject", 140);
            _recordings.Columns.Add("Path", 300);
            _recordings.ItemActivate += OnRecordingActivate;
            _templates.Dock = DockStyle.Bottom;
            _templates.Height = 120;
            _reports.Dock = DockStyle.Bottom;
            _reports.Height = 120;
            // Docking works from the last added control: _reports takes the very bottom,
            // _templates the strip above it, and the list fills what remains. Reordering these
            // calls changes that layout.
            Controls.Add(_recordings);
            Controls.Add(_templates);
            Controls.Add(_reports);
        }

        /// <summary>Recordings listed, as the library gave them.</summary>
        public IList<RecordingEntry> Recordings { get; } = new List<RecordingEntry>();

        public IWorkspace Workpspace
        {
            get { return _workspace; }
            set
            {
                _workspace = value;
                _templates.SetWorkspace(value);
                _reports.SetWorkspace(value);
                // Without an application, neither templates nor recordings are loaded and the old
                // rows stay. A null Templates skips only the templates.
                if (value != null && value.Application != null)
                {
                    if (value.Application.Templates != null)
                        _templates.SetSheetTemplates(value.Application.Templates.SheetTemplates);
                    RefreshRecordings();
                }
            }
        }

        /// <summary>Lists the recordings the program's library holds.</summary>
        public void RefreshRecordings()
        {
            // Both lists are cleared first so they stay index for index in step. _workspace and
            // its Application are read below without a null check, so both must be set before
            // calling this.
            Recordings.Clear();
            _recordings.Items.Clear();
            IRecordingIndexer indexer = _workspace.Application.RecordingIndexer;
            if (indexer == null)
                return;
            // Entries are ordered by RecordingDate with the latest first, and each one goes into
            // Recordings and the ListView in that order.
            foreach (RecordingEntry entry in indexer.FindByFilter(new LibrarySetFilter()).Result.OrderByDescending(e => e.RecordingDate))
            {
                Recordings.Add(entry);
                ListViewItem item = new ListViewItem(entry.RecordingName);
                item.SubItems.Add(entry.RecordingDate.ToString());
                item.SubItems.Add(entry.Subject);
                item.SubItems.Add(entry.Path);
                // The Tag carries the entry back to OnRecordingActivate, which casts it to
                // RecordingEntry.
                item.Tag = entry;
                _recordings.Items.Add(item);
            }
        }

        private void OnRecordingActivate(object sender, EventArgs e)
        {
            // Only a single selection opens anything; with several rows selected, activation does
            // nothing.
            if (_recordings.SelectedItems.Count == 1)
                _workspace.Open((RecordingEntry)_recordings.SelectedItems[0].Tag);
        }
    }
}
