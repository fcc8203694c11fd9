/*
 * Edits signal groups on a settings page by working on SignalGroupInfo copies rather than on the
 * workspace's groups. InitializeSettings copies each workspace group into _groups, sorts the
 * copies by name, fills the group list and preselects the group whose ID matches the constructor's
 * selectedGroup. Selecting a row loads its ID, name and ordered type list into the detail
 * controls. Edits, type additions, removals and reordering change only the selected copy, and
 * removing a group only sets its Deleted flag. OnApply then walks _groups and turns each copy into
 * a removal, a creation or an update on the workspace.
 */
#region Using Directives

using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using BraneRix.CommonStrings;
using BraneRix.UI.Forms.Properties;
using BraneRix.ComponentModel;
using System;

#endregion

namespace BraneRix.UI.Forms.Settings
{
    /// <summary>This class implements the interface for editing signal groups.</summary>
    public class SignalGroupEditor2 : SettingsPage
    {
        #region Instance Fields

        private System.ComponentModel.IContainer components;
        private ListViewX _signalGroupsListView;
        private ColumnHeader columnHeader1;
        private Button _removeGroupButton;
        private Button _addGroupButton;
        private GroupBox groupBox1;
        private TextBox _identifierTextBox;
        private Label label1;
        private ListView _typesListView;
        private ColumnHeader _numberColumn;
        private ColumnHeader _signalTypeHeader;
        private TextBox _nameTextBox;
        private Label label2;
        private Label label3;
        private Button _moveUpButton;
        private Button _moveDownButton;
        private Button _removeTypeButton;
        private Button _addTypeButton;
        private FlowLayoutPanel flowLayoutPanel1;
        private IWorkspace _workspace;
        /// <summary>
        /// Signal types offered by the type picker dialog when a type is added to a group.
        /// </summary>
        private List<SignalTypeInfo> _types;
        /// <summary>
        /// Working copies: one per workspace group plus one per group added on this page. Deleted
        /// groups stay in this list with Deleted set, so OnApply can still remove their originals.
        /// </summary>
        private List<SignalGroupInfo> _groups = new List<SignalGroupInfo>();
        /// <summary>
        /// ID of the group to preselect when the list is first filled; PopulateGroups clears it
        /// afterwards, so it applies once.
        /// </summary>
        private string _selectedGroup;

        #endregion

        #region Constructor

        /// <summary>Initializes a new instance of the <see cref="SignalGroupEditor2" /> class.</summary>
        public SignalGroupEditor2(IWorkspace workspace, List<SignalTypeInfo> types, string selectedGroup)
        {
            // The controls must exist before the fields and list settings below are applied to
            // them.
            InitializeComponent();

            _selectedGroup = selectedGroup;
            _workspace = workspace;
            _types = types;

            // Keeps the group rows in alphabetical order by their text, including rows appended by
            // the add button.
            _signalGroupsListView.Sorting = SortOrder.Ascending;
            // Every row joins this single list view group, which AddGroupToList looks up by its
            // "groups" key.
            _signalGroupsListView.Groups.Add(new ListViewGroup("groups", Strings.MarkerGroups));

            _addGroupButton.AutoSize = true;
            _removeGroupButton.AutoSize = true;
        }

        #endregion

        #region Properties

        /// <summary>This is the icon for this page.</summary>
        public override Image Image
        {
            get { return Properties.Resources.Options; }
        }

        /// <summary>This is the whats this help id for this page.</summary>
        public override int HelpID
        {
            get { return 1045; }
        }

        /// <summary>This is the heading for this page.</summary>
        public override string Heading
        {
            get { return Strings.SignalGroupsText; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Nothing is refreshed when the page becomes active; all state is built in
        /// InitializeSettings.
        /// </summary>
        public override void OnSetActive()
        {
        }

        /// <summary>
        /// Pushes the copies to the workspace in one pass. A deleted copy removes its original, and
        /// one created and deleted on this page has no original and is skipped. A copy without an
        /// original creates a new group, and any other copy overwrites its original's ID, label and
        /// types.
        /// </summary>
        public override async System.Threading.Tasks.Task OnApply()
        {
            foreach (var info in _groups)
            {
                if (info.Deleted)
                {
                    if (info.Original != null)
                    {
                        _workspace.Application.SignalTypes.Groups.Remove(info.Original);
                    }
                }
                else if (info.Original == null)
                {
                    info.CreateGroup(_workspace);
                }
                else
                {
                    info.ApplyChanges(_workspace);
                }
            }
        }

        /// <summary>Initialize settings for this page.</summary>
        protected override async System.Threading.Tasks.Task InitializeSettings()
        {
            // Order matters: the copies must exist before PopulateGroups lists them, and
            // UpdateControls then enables the details only if a group was preselected.
            CopyGroups();
            PopulateGroups();
            UpdateControls();
        }

        /// <summary>
        /// Loads the selected copy into the detail controls, or clears them when nothing is
        /// selected, so the boxes only show the selected group.
        /// </summary>
        private void _signalGroupsListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            var info = GetSelectedSignalGroup();
            if (info != null)
            {
                _identifierTextBox.Text = info.ID;
                _nameTextBox.Text = info.Name;
                UpdateTypeList(info);
            }
            else
            {
                _identifierTextBox.Text = string.Empty;
                _nameTextBox.Text = string.Empty;
                _typesListView.Items.Clear();
            }

            UpdateControls();
        }

        /// <summary>
        /// Enables both text boxes, the type list and its four buttons only while a group row is
        /// selected; the group add and remove buttons are not touched here.
        /// </summary>
        private void UpdateControls()
        {
            var info = GetSelectedSignalGroup();
            if (info != null)
            {
                _addTypeButton.Enabled = true;
                _identifierTextBox.Enabled = true;
                _nameTextBox.Enabled = true;
                _typesListView.Enabled = true;
                _removeTypeButton.Enabled = true;
                _moveDownButton.Enabled = true;
                _moveUpButton.Enabled = true;
            }
            else
            {
                _addTypeButton.Enabled = false;
                _identifierTextBox.Enabled = false;
                _nameTextBox.Enabled = false;
                _typesListView.Enabled = false;
                _removeTypeButton.Enabled = false;
                _moveDownButton.Enabled = false;
                _moveUpButton.Enabled = false;
            }
        }

        /// <summary>
        /// Creates a blank copy with no original, so OnApply will create it as a new group. Its row
        /// is selected, and focus moves to the identifier box so the user can fill it in.
        /// </summary>
        private void _addGroupButton_Click(object sender, EventArgs e)
        {
            var info = new SignalGroupInfo(null);
            _groups.Add(info);

            AddGroupToList(info, true);

            _identifierTextBox.Focus();
        }

        /// <summary>
        /// Marks the copy deleted rather than dropping it from _groups, so OnApply can still reach
        /// its original and remove it from the workspace; only the list row goes away now.
        /// </summary>
        private void _removeGroupButton_Click(object sender, EventArgs e)
        {
            var info = GetSelectedSignalGroup();
            if (info != null)
            {
                info.Deleted = true;

                if (_signalGroupsListView.SelectedItems.Count > 0)
                {
                    _signalGroupsListView.SelectedItems[0].Remove();
                }
            }
        }

        /// <summary>
        /// Returns the copy stored in the Tag of the first selected row, or null when nothing is
        /// selected; MultiSelect is off, so at most one row is selected.
        /// </summary>
        private SignalGroupInfo GetSelectedSignalGroup()
        {
            if (_signalGroupsListView.SelectedItems.Count > 0)
            {
                return (_signalGroupsListView.SelectedItems[0].Tag as SignalGroupInfo);
            }

            return null;
        }

        /// <summary>
        /// Writes the identifier back to the selected copy when the box is validated. An empty box
        /// is ignored and leaves the previous ID in place, and validation is never cancelled.
        /// </summary>
        private void _identifierTextBox_Validating(object sender, CancelEventArgs e)
        {
            var info = GetSelectedSignalGroup();
            if ((info != null) &&
                !string.IsNullOrEmpty(_identifierTextBox.Text))
            {
                info.ID = _identifierTextBox.Text;
            }
        }

        /// <summary>
        /// Works like the identifier handler and also renames the group's row, so the list shows
        /// the new name.
        /// </summary>
        private void _nameTextBox_Validating(object sender, CancelEventArgs e)
        {
            var info = GetSelectedSignalGroup();
            if ((info != null) &&
                !string.IsNullOrEmpty(_nameTextBox.Text))
            {
                info.Name = _nameTextBox.Text;

                var item = FindItemFromTag(info);
                if (item != null)
                {
                    item.Text = info.Name;
                }
            }
        }

        /// <summary>
        /// Linear search that compares each row's Tag to the copy by reference; returns null if no
        /// row holds it.
        /// </summary>
        private ListViewItem FindItemFromTag(SignalGroupInfo group)
        {
            foreach (ListViewItem item in _signalGroupsListView.Items)
            {
                if (item.Tag == group)
                {
                    return item;
                }
            }

            return null;
        }

        private void _moveDownButton_Click(object sender, EventArgs e)
        {
            MoveSelectedItemDown();
        }

        private void _moveUpButton_Click(object sender, EventArgs e)
        {
            MoveSelectedItemUp();
        }

        /// <summary>
        /// Moves the selected type one place down in both the list view and the copy's Types,
        /// keeping both in the same order so a row's index equals its list index. Example: with
        /// three types and the second selected, index 1 gives newIndex 2, which is below the count
        /// of 3, so the type moves to the end. With the last type selected, newIndex equals the
        /// count and nothing moves.
        /// </summary>
        private void MoveSelectedItemDown()
        {
            var group = GetSelectedSignalGroup();
            if ((group != null) &&
                (_typesListView.SelectedItems.Count > 0))
            {
                // first, copy the currently selected item
                var lvi = _typesListView.SelectedItems[0];

                var index = lvi.Index;
                var newIndex = Math.Min(index + 1, _typesListView.Items.Count);

                if (newIndex < _typesListView.Items.Count)
                {
                    // now remove the selected item ... as well as from the tag
                    _typesListView.Items.RemoveAt(index);
                    group.Types.RemoveAt(index);

                    // now add a new item where appropriate ... as well as to the tag
                    _typesListView.Items.Insert(newIndex, lvi);
                    // The row's Tag holds the type string, so the same value goes back into the
                    // copy at the new position.
                    group.Types.Insert(newIndex, lvi.Tag as string);

                    // update the type numbers
                    UpdateTypeNumbers();
                }
            }
        }

        /// <summary>
        /// Mirrors MoveSelectedItemDown, shifting the selected type one place up. Example: the
        /// third type, at index 2, moves to index 1. For the first type newIndex is 0, so it is
        /// removed and reinserted at the same place.
        /// </summary>
        private void MoveSelectedItemUp()
        {
            var group = GetSelectedSignalGroup();
            if ((group != null) &&
                (_typesListView.SelectedItems.Count > 0))
            {
                // first, copy the currently selected item
                var lvi = _typesListView.SelectedItems[0];

                var index = lvi.Index;
                var newIndex = Math.Max(0, index - 1);

                if (newIndex >= 0)
                {
                    // now remove the selected item ... as well as from the tag
                    _typesListView.Items.RemoveAt(index);
                    group.Types.RemoveAt(index);

                    // now add a new item where appropriate ... as well as to the tag
                    _typesListView.Items.Insert(newIndex, lvi);
                    group.Types.Insert(newIndex, lvi.Tag as string);

                    // update the type numbers
                    UpdateTypeNumbers();
                }
            }
        }

        /// <summary>
        /// Opens the type picker over the configured types and appends the chosen type unless the
        /// group already lists it, so this button adds no duplicates. The rows are then rebuilt to
        /// show the new type.
        /// </summary>
        private void _addTypeButton_Click(object sender, EventArgs e)
        {
            var info = GetSelectedSignalGroup();
            if (info != null)
            {
                var selector = new SelectSignalType2(_types);

                if ((selector.ShowDialog(this) == DialogResult.OK) && !info.Types.Contains(selector.SignalType))
                {
                    info.Types.Add(selector.SignalType);
                    UpdateTypeList(info);
                }

                // The dialog is disposed whether or not a type was chosen.
                selector.Dispose();
            }
        }

        /// <summary>
        /// Rebuilds the type rows from the copy's Types. The first column holds a 1-based position,
        /// and the second column and the Tag hold the type string.
        /// </summary>
        private void UpdateTypeList(SignalGroupInfo group)
        {
            _typesListView.Items.Clear();

            var index = 1;
            foreach (var signalType in group.Types)
            {
                var lvi = new ListViewItem(index.ToString());
                lvi.SubItems.Add(signalType);
                lvi.Tag = signalType;

                _typesListView.Items.Add(lvi);

                index++;
            }
        }

        /// <summary>
        /// Removes the selected type from the copy by value, which drops its first occurrence, then
        /// removes the row and renumbers the remaining rows.
        /// </summary>
        private void _removeTypeButton_Click(object sender, EventArgs e)
        {
            var info = GetSelectedSignalGroup();
            if ((info != null) &&
                (_typesListView.SelectedItems.Count > 0))
            {
                info.Types.Remove(_typesListView.SelectedItems[0].Tag as string);
                _typesListView.SelectedItems[0].Remove();

                UpdateTypeNumbers();
            }
        }

        /// <summary>
        /// Rewrites the first column as 1, 2, 3 and so on in the current row order after a move or
        /// removal.
        /// </summary>
        private void UpdateTypeNumbers()
        {
            var index = 1;
            foreach (ListViewItem lvi in _typesListView.Items)
            {
                lvi.SubItems[0].Text = index.ToString();
                index++;
            }
        }

        /// <summary>
        /// Wraps each workspace group in a copy, so edits stay local until OnApply.
        /// </summary>
        private void CopyGroups()
        {
            var groups = _workspace.Application.SignalTypes.Groups;
            foreach (var signalGroup in groups)
            {
                _groups.Add(new SignalGroupInfo(signalGroup));
            }
        }

        /// <summary>
        /// Fills the list from _groups sorted by name and selects the row whose ID equals
        /// _selectedGroup. BeginUpdate and EndUpdate stop the control redrawing for each row.
        /// </summary>
        private void PopulateGroups()
        {
            _signalGroupsListView.BeginUpdate();
            _signalGroupsListView.Items.Clear();
            _signalGroupsListView.SuspendLayout();

            // string.Compare orders names culture-sensitively and puts a null name before any
            // other.
            _groups.Sort(delegate(SignalGroupInfo group1, SignalGroupInfo group2)
            {
                return string.Compare(group1.Name, group2.Name);
            });

            foreach (var group in _groups)
            {
                var selected = false;

                if (!string.IsNullOrEmpty(_selectedGroup) &&
                    (group.ID == _selectedGroup))
                {
                    selected = true;
                }

                AddGroupToList(group, selected);
            }

            // Cleared so the preselection applies only to this first fill.
            _selectedGroup = string.Empty;

            _signalGroupsListView.ResumeLayout();
            _signalGroupsListView.EndUpdate();
        }

        /// <summary>
        /// Adds a row showing the group's name with the copy in its Tag, which
        /// GetSelectedSignalGroup and FindItemFromTag rely on.
        /// </summary>
        private void AddGroupToList(SignalGroupInfo group, bool select)
        {
            var lvi = _signalGroupsListView.Items.Add(group.Name);
            lvi.Tag = group;
            lvi.Group = _signalGroupsListView.Groups["groups"];

            if (select)
            {
                lvi.Selected = true;
            }
        }

        #endregion
        #region Base Class Overrides

        /// <summary>Releases the unmanaged resources used by the Component and optionally releases the managed resources.</summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer's components are disposed only on an explicit Dispose, not from a
            // finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Builds the controls and wires the list, button and text box events handled above; layout
        /// and text come from the form's resources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SignalGroupEditor2));
            this._signalGroupsListView = new BraneRix.UI.Forms.ListViewX();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this._removeGroupButton = new System.Windows.Forms.Button();
            this._addGroupButton = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._removeTypeButton = new System.Windows.Forms.Button();
            this._addTypeButton = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this._moveUpButton = new System.Windows.Forms.Button();
            this._moveDownButton = new System.Windows.Forms.Button();
            this._typesListView = new System.Windows.Forms.ListView();
            this._numberColumn = new System.Windows.Forms.ColumnHeader();
            this._signalTypeHeader = new System.Windows.Forms.ColumnHeader();
            this._nameTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this._identifierTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.groupBox1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _signalGroupsListView
            // 
            resources.ApplyResources(this._signalGroupsListView, "_signalGroupsListView");
            this._signalGroupsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this._signalGroupsListView.FullRowSelect = true;
            this._signalGroupsListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this._signalGroupsListView.HideSelection = false;
            this._signalGroupsListView.MultiSelect = false;
            this._signalGroupsListView.Name = "_signalGroupsListView";
            this._signalGroupsListView.OwnerDraw = true;
            this._signalGroupsListView.UseCompatibleStateImageBehavior = false;
            this._signalGroupsListView.View = System.Windows.Forms.View.Details;
            this._signalGroupsListView.SelectedIndexChanged += new System.EventHandler(this._signalGroupsListView_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // _removeGroupButton
            // 
            resources.ApplyResources(this._removeGroupButton, "_removeGroupButton");
            this._removeGroupButton.Name = "_removeGroupButton";
            this._removeGroupButton.UseVisualStyleBackColor = true;
            this._removeGroupButton.Click += new System.EventHandler(this._removeGroupButton_Click);
            // 
            // _addGroupButton
            // 
            resources.ApplyResources(this._addGroupButton, "_addGroupButton");
            this._addGroupButton.Name = "_addGroupButton";
            this._addGroupButton.UseVisualStyleBackColor = true;
            this._addGroupButton.Click += new System.EventHandler(this._addGroupButton_Click);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this._removeTypeButton);
            this.groupBox1.Controls.Add(this._addTypeButton);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this._moveUpButton);
            this.groupBox1.Controls.Add(this._moveDownButton);
            this.groupBox1.Controls.Add(this._typesListView);
            this.groupBox1.Controls.Add(this._nameTextBox);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this._identifierTextBox);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // _removeTypeButton
            // 
            resources.ApplyResources(this._removeTypeButton, "_removeTypeButton");
            this._removeTypeButton.Name = "_removeTypeButton";
            this._removeTypeButton.UseVisualStyleBackColor = true;
            this._removeTypeButton.Click += new System.EventHandler(this._removeTypeButton_Click);
            // 
            // _addTypeButton
            // 
            resources.ApplyResources(this._addTypeButton, "_addTypeButton");
            this._addTypeButton.Name = "_addTypeButton";
            this._addTypeButton.UseVisualStyleBackColor = true;
            this._addTypeButton.Click += new System.EventHandler(this._addTypeButton_Click);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // _moveUpButton
            // 
            resources.ApplyResources(this._moveUpButton, "_moveUpButton");
            this._moveUpButton.FlatAppearance.BorderSize = 0;
            this._moveUpButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.WhiteSmoke;
            this._moveUpButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this._moveUpButton.Image = global::BraneRix.UI.Forms.Properties.Resources.Blue_Arrow_Up_24_n_p;
            this._moveUpButton.Name = "_moveUpButton";
            this._moveUpButton.UseVisualStyleBackColor = true;
            this._moveUpButton.Click += new System.EventHandler(this._moveUpButton_Click);
            // 
            // _moveDownButton
            // 
            resources.ApplyResources(this._moveDownButton, "_moveDownButton");
            this._moveDownButton.FlatAppearance.BorderSize = 0;
            this._moveDownButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.WhiteSmoke;
            this._moveDownButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this._moveDownButton.Image = global::BraneRix.UI.Forms.Properties.Resources.Blue_Arrow_Down_24_n_p;
            this._moveDownButton.Name = "_moveDownButton";
            this._moveDownButton.UseVisualStyleBackColor = true;
            this._moveDownButton.Click += new System.EventHandler(this._moveDownButton_Click);
            // 
            // _typesListView
            // 
            resources.ApplyResources(this._typesListView, "_typesListView");
            this._typesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._numberColumn,
            this._signalTypeHeader});
            this._typesListView.FullRowSelect = true;
            this._typesListView.GridLines = true;
            this._typesListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this._typesListView.HideSelection = false;
            this._typesListView.MultiSelect = false;
            this._typesListView.Name = "_typesListView";
            this._typesListView.ShowGroups = false;
            this._typesListView.UseCompatibleStateImageBehavior = false;
            this._typesListView.View = System.Windows.Forms.View.Details;
            // 
            // _numberColumn
            // 
            resources.ApplyResources(this._numberColumn, "_numberColumn");
            // 
            // _signalTypeHeader
            // 
            resources.ApplyResources(this._signalTypeHeader, "_signalTypeHeader");
            // 
            // _nameTextBox
            // 
            resources.ApplyResources(this._nameTextBox, "_nameTextBox");
            this._nameTextBox.Name = "_nameTextBox";
            this._nameTextBox.Validating += new System.ComponentModel.CancelEventHandler(this._nameTextBox_Validating);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // _identifierTextBox
            // 
            resources.ApplyResources(this._identifierTextBox, "_identifierTextBox");
            this._identifierTextBox.Name = "_identifierTextBox";
            this._identifierTextBox.Validating += new System.ComponentModel.CancelEventHandler(this._identifierTextBox_Validating);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this._addGroupButton);
            this.flowLayoutPanel1.Controls.Add(this._removeGroupButton);
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // SignalGroupEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this._signalGroupsListView);
            this.Name = "SignalGroupEditor";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
