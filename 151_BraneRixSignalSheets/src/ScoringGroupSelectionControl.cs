/*
 * A virtual list of scoring groups and import keys, drawn with radio buttons. A row's radio is on
 * when its name matches the active group's name. Initialize stores the recording and controller,
 * subscribes to the selection's Refreshed event and the active group's Updated event, then sizes
 * the list. Close must be called to drop those subscriptions. Rows are built on demand in
 * OnRetrieveVirtualItem. Name rows keep the raw group name in ToolTipText and leave Tag null,
 * while import-key rows carry their ScoringKey in Tag. Activation, clearing and deletion are
 * handed to the controller.
 */
namespace BraneRix.SignalSheets {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Lorvitor.ComponentModel;
    using Lorvitor.ComponentModel.Mode;
    using Lorvitor.CommonStrings;

    [DesignTimeVisible(false)]
    public partial class ScoringGroupSelectionControl : UserControl {
        private ScoringsUIController _controller;
        private ScoringGroupSelection _selection;
        private IRecording _recording;
        /// <summary>
        /// Read once at construction; while set, the context menu never opens.
        /// </summary>
        private readonly bool _inCloudMode;

        public ScoringGroupSelectionControl() {
            InitializeComponent();
            _list.MouseDown += OnListViewMouseDown;
            _inCloudMode = Constants.Settings.CloudMode != CloudMode.None;
        }

        /// <summary>
        /// A click left of x = 20 lands on the radio drawn at x + 4, before the text, which starts
        /// at x + 20. On an unchecked row it activates that row's raw name.
        /// </summary>
        private void OnListViewMouseDown(object sender, MouseEventArgs e) {
            var item = _list.GetItemAt(e.X, e.Y);
            if (item != null && e.X < 20 && !item.Checked) {
                _controller.ActivateGroup(item.ToolTipText);
            }
        }

        public void Close() {
            UnWire();
        }

        public void Initialize(IRecording recording, ScoringsUIController controller, ScoringGroupSelection selection) {
            _recording = recording;
            _controller = controller;
            Wire(selection);
            UpdateList();
        }

        private void UnWire() {
            if (_recording?.Scorings != null) {
                _recording.Scorings.Active.Group.Updated -= OnActiveGroupUpdated;
            }

            if (_selection != null) {
                _selection.Refreshed -= OnRefresh;
            }
        }

        /// <summary>
        /// The previous selection is unsubscribed before the new one is stored, so calling this
        /// again for another selection leaves one Refreshed handler attached.
        /// </summary>
        private void Wire(ScoringGroupSelection selection) {
            if (_recording?.Scorings != null) {
                _recording.Scorings.Active.Group.Updated += OnActiveGroupUpdated;
            }

            if (_selection != null) {
                _selection.Refreshed -= OnRefresh;
            }

            _selection = selection;
            _selection.Refreshed += OnRefresh;

            // Groups are shown only when the selection includes import keys.
            _list.ShowGroups = _selection.IncludeImportKeys;
        }

        /// <summary>
        /// Events may arrive off the UI thread. BeginInvoke re-posts this handler to the UI thread
        /// without blocking the sender. A repaint is enough here, because the radio states and the
        /// "modified" suffix are read from the active group each time a row is built.
        /// </summary>
        private void OnActiveGroupUpdated(object sender, EventArgs e) {
            if (InvokeRequired) {
                BeginInvoke(new EventHandler(OnActiveGroupUpdated), new[] {sender, e});
                return;
            }

            Invalidate();
        }

        private void OnRefresh(object sender, EventArgs e) {
            if (InvokeRequired) {
                BeginInvoke(new EventHandler(OnRefresh), new[] {sender, e});
                return;
            }

            UpdateList();
        }

        /// <summary>
        /// In virtual mode the row count is all the list knows: 3 names and 2 import keys give 5
        /// rows. Width -2 is the WinForms value for sizing a column to its header.
        /// </summary>
        private void UpdateList() {
            if (_list.Columns.Count > 0) {
                _list.VirtualListSize = _selection.Names.Length + _selection.ImportKeys.Length;
                _list.Columns[0].Width = -2;
                Refresh();
            }
        }

        /// <summary>
        /// An empty name shows as the untitled label. A name equal to the active group's name,
        /// while that group is modified, gets the localized "modified" word in parentheses, such as
        /// "Sleep (…)".
        /// </summary>
        private string DisplayName(string name) {
            if (name == string.Empty) {
                return Strings.UntitledScoring;
            }

            if (name == _recording.Scorings.Active.Group.Name && _recording.Scorings.Active.Group.IsModified) {
                name = name + " (" + Strings.modified + ")";
            }
            return name;
        }

        private void UncheckOtherItems(int index) {
            for (var i = 0; i < _list.Items.Count; ++i) {
                if (i != index) {
                    _list.Items[i].Checked = false;
                }
            }
        }

        /// <summary>
        /// A null Tag marks a name row, which is activated by its raw name. Otherwise the Tag's key
        /// is activated as a single scoring. The result is the controller's return value.
        /// </summary>
        private bool ActivateItem(ListViewItem item) {
            var result = false;

            if (item.Tag == null) {
                result = _controller.ActivateGroup(item.ToolTipText);
            } else {
                result = _controller.ActivateScoring((ScoringKey) item.Tag);
            }

            return result;
        }

        /// <summary>
        /// SelectedItem is null for import-key rows, so the menu opens only over a group-name row.
        /// It then reads Unselect if that group is already active, and Select if not.
        /// </summary>
        private void OnContextMenuOpening(object sender, CancelEventArgs e) {
            var item = SelectedItem;
            if (_inCloudMode || item == null) {
                e.Cancel = true;
            } else {
                var menu = (ToolStripMenuItem) _contextMenu.Items["select"];

                if (IsActive(item)) {
                    menu.Checked = true;
                    menu.Text = Strings.Unselect;
                } else {
                    menu.Checked = false;
                    menu.Text = Strings.Select;
                }
            }
        }

        private bool IsActive(ListViewItem item) {
            return (item != null && _recording.Scorings.Active.Group.Name == item.ToolTipText);
        }

        /// <summary>
        /// Returns the single selected row only when its raw name equals one of the selection's group
        /// names. Otherwise it returns null.
        /// </summary>
        public ListViewItem SelectedItem {
            get {
                if (_list.SelectedIndices.Count == 1) {
                    var item = _list.Items[_list.SelectedIndices[0]];
                    var found = false;
                    foreach (var name in _selection.Names) {
                        if (name == item.ToolTipText) {
                            found = true;
                            break;
                        }
                    }
                    if (found) {
                        return item;
                    }
                    return null;
                }
                return null;
            }
        }

        /// <summary>
        /// An active group is cleared. Any other row is activated and the list is refreshed so the
        /// radios move.
        /// </summary>
        private void OnSelectUnselectClick(object sender, EventArgs e) {
            if (IsActive(SelectedItem)) {
                _controller.Clear();
            } else {
                ActivateItem(SelectedItem);
                UpdateList();
            }
        }

        private void OnDeleteClick(object sender, EventArgs e) {
            _controller.DeleteGroup(SelectedItem.ToolTipText);
        }

        /// <summary>
        /// The text is offset 20 px right and 2 px down, leaving room for the radio drawn at 4 px.
        /// The radio is checked when the row is checked.
        /// </summary>
        private void OnDrawSubItem(object sender, DrawListViewSubItemEventArgs e) {
            e.DrawBackground();

            var bounds = e.Bounds;
            bounds.X += 20;
            bounds.Y += 2;
            bounds.Width -= 20;
            e.Graphics.DrawString(e.Item.Text, _list.Font, Brushes.Black, bounds);


            var state = System.Windows.Forms.VisualStyles.RadioButtonState.UncheckedNormal;
            var location = e.Bounds.Location;
            location.Y += 2;
            location.X += 4;

            if (e.Item.Checked) {
                state = System.Windows.Forms.VisualStyles.RadioButtonState.CheckedNormal;
            }

            RadioButtonRenderer.DrawRadioButton(e.Graphics, location, state);
        }

        private void OnRetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e) {
            // With 3 names and 2 keys, index 0–2 are group names, 3–4 map to ImportKeys[0] and
            // ImportKeys[1], and 5 or more throws.
            if (e.ItemIndex < _selection.Names.Length) {
                var name = _selection.Names[e.ItemIndex];
                // Only the group whose name equals the active group's name is checked, so at most
                // one row shows a filled radio when names are unique.
                var isChecked = (name == _recording.Scorings.Active.Group.Name);
                var item = new ListViewItem();
                item.ToolTipText = name;
                item.ImageIndex = 0;
                item.StateImageIndex = 1;
                item.Checked = isChecked;
                item.Text = DisplayName(name);
                e.Item = item;
            } else if (e.ItemIndex < _selection.Names.Length + _selection.ImportKeys.Length) {
                // The rows after the names are the import keys; Tag holds the key for ActivateItem.
                var key = _selection.ImportKeys[e.ItemIndex - _selection.Names.Length];
                var item = new ListViewItem(new ScoringRepresentation(key).FullName);
                item.ToolTipText = ScoringRepresentation.ToolTipFrom(key);
                item.Tag = key;
                e.Item = item;
            } else {
                throw new InvalidOperationException();
            }
        }
    }
}
