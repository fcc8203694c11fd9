using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.RecordingLibrary;

namespace BraneRix.UI.Forms.Controls
{
    /// <summary>
    /// The recording library's list: shows the recordings of the active library set (found through the set
    /// and the recording indexer) in a list; the callers read the selection (ActiveEntry, SelectedRecordings)
    /// and are told of changes (SelectedRecordingChanged); a double click asks to load the entry (LoadRecording,
    /// not in BrowseOnly mode). Written from its callers.
    /// </summary>
    public class RecordingLibraryControl : UserControl
    {
        private readonly ListView _listView;
        private BaseLibrarySet _activeGroup;
        private bool _activeGroupVisible = true;

        public event EventHandler<LoadRecordingArgs> LoadRecording;
        public event EventHandler SelectedRecordingChanged;
        public event EventHandler ActiveGroupChanged;
        public event EventHandler UpdatedSearchLabel;

        public RecordingLibraryControl()
        {
            _listView = new ListView
            {
                Dock = DockStyle.Fill,
                View = View.Details,
                FullRowSelect = true,
                HideSelection = false,
            };
            _listView.Columns.Add("Subject", 140);
            _listView.Columns.Add("Subject ID", 90);
            _listView.Columns.Add("Recording date", 130);
            _listView.Columns.Add("Duration", 80);
            _listView.Columns.Add("Path", 260);
            _listView.SelectedIndexChanged += (s, e) => SelectedRecordingChanged?.Invoke(this, EventArgs.Empty);
            _listView.DoubleClick += OnListDoubleClick;
            Controls.Add(_listView);
        }

        /// <summary>The column the list is sorted by (recording date by default).</summary>
        [DefaultValue(2)]
        public int ActiveColumnIdx { get; set; } = 2;

        /// <summary>Only browsing and selecting: a double click does not load the recording.</summary>
        [DefaultValue(false)]
        public bool BrowseOnly { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IRecordingIndexer Indexer { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IWorkspace Workspace { get; private set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public BaseLibrarySet ActiveLibraryGroup
        {
            get => _activeGroup;
            set => _ = SetActiveLibraryGroup(value);
        }

        /// <summary>Number of recordings listed for the active set.</summary>
        public int ActiveCount => _listView.Items.Count;

        /// <summary>The first selected entry (null: none).</summary>
        public RecordingEntry ActiveEntry => SelectedRecordings.FirstOrDefault();

        public RecordingEntry[] SelectedRecordings =>
            _listView.SelectedItems.Cast<ListViewItem>().Select(i => (RecordingEntry)i.Tag).ToArray();

        /// <summary>Selects the listed entry of this recording (null: clears the selection).</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IRecordingStorage SelectedRecording
        {
            get => _selectedRecording;
            set
            {
                _selectedRecording = value;
                _listView.SelectedItems.Clear();
                if (value == null) return;
                foreach (ListViewItem item in _listView.Items)
                {
                    var entry = (RecordingEntry)item.Tag;
                    if (string.Equals(entry.Path, value.Directory, StringComparison.OrdinalIgnoreCase) && string.Equals(entry.RecordingName, value.RecordingName, StringComparison.OrdinalIgnoreCase))
                    {
                        item.Selected = true;
                        item.EnsureVisible();
                        break;
                    }
                }
            }
        }

        private IRecordingStorage _selectedRecording;

        public void Initialize(IWorkspace workspace)
        {
            Workspace = workspace;
        }

        /// <summary>The set panel beside the list (SelectRecordingControl's); its active set is passed in by the caller.</summary>
        public void SetGroupsControl(Control groupsControl)
        {
        }

        /// <summary>Makes the set active and lists its recordings (only while the control is visible).</summary>
        public async Task SetActiveLibraryGroup(BaseLibrarySet group)
        {
            var changed = !ReferenceEquals(_activeGroup, group);
            _activeGroup = group;
            if (changed) ActiveGroupChanged?.Invoke(this, EventArgs.Empty);
            if (_activeGroupVisible) await Reload(string.Empty);
        }

        public void SetActiveGroupVisible(bool visible)
        {
            var wasVisible = _activeGroupVisible;
            _activeGroupVisible = visible;
            if (visible && !wasVisible) _ = Reload(string.Empty);
        }

        /// <summary>Lists the active set's recordings that match the query (empty: all).</summary>
        public void SearchDocuments(string query)
        {
            _ = Reload(query);
        }

        private async Task Reload(string query)
        {
            IEnumerable<RecordingEntry> entries = Enumerable.Empty<RecordingEntry>();
            if (_activeGroup != null && Indexer != null)
            {
                // The repository needs a query (empty: all recordings).
                var filter = new LibrarySetFilter(LibrarySetFilterType.AnyField, query ?? string.Empty);
                entries = await _activeGroup.FindEntries(Indexer, filter) ?? entries;
            }

            Fill(entries);
        }

        private void Fill(IEnumerable<RecordingEntry> entries)
        {
            _listView.BeginUpdate();
            _listView.Items.Clear();
            foreach (var entry in Sort(entries))
            {
                var item = new ListViewItem(new[]
                {
                    entry.Subject ?? string.Empty,
                    entry.SubjectID ?? string.Empty,
                    entry.RecordingDate?.ToString("g") ?? string.Empty,
                    entry.RecordingDuration?.ToString(@"hh\:mm\:ss") ?? string.Empty,
                    entry.DisplayPath ?? entry.Path ?? string.Empty,
                }) { Tag = entry };
                _listView.Items.Add(item);
            }

            _listView.EndUpdate();
            UpdatedSearchLabel?.Invoke(this, EventArgs.Empty);
            SelectedRecordingChanged?.Invoke(this, EventArgs.Empty);
        }

        private IEnumerable<RecordingEntry> Sort(IEnumerable<RecordingEntry> entries)
        {
            switch (ActiveColumnIdx)
            {
                case 0: return entries.OrderBy(e => e.Subject);
                case 1: return entries.OrderBy(e => e.SubjectID);
                case 3: return entries.OrderByDescending(e => e.RecordingDuration);
                case 4: return entries.OrderBy(e => e.Path);
                default: return entries.OrderByDescending(e => e.RecordingDate);
            }
        }

        private void OnListDoubleClick(object sender, EventArgs e)
        {
            var entry = ActiveEntry;
            if (entry != null && !BrowseOnly)
            {
                LoadRecording?.Invoke(this, new LoadRecordingArgs(entry));
            }
        }

        /// <summary>Writes the listed recordings to a tab-separated text file, one line each under a header.</summary>
        public void ExportRecordingLibrary(string filename)
        {
            using (var writer = new StreamWriter(filename))
            {
                writer.WriteLine(string.Join("\t", _listView.Columns.Cast<ColumnHeader>().Select(c => c.Text)));
                foreach (ListViewItem item in _listView.Items)
                {
                    writer.WriteLine(string.Join("\t", item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text)));
                }
            }
        }
    }
}
