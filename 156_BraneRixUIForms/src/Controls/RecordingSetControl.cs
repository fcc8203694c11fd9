/*
 * Shows the recording library's groups in a two-level tree and lets the user select, add, rename,
 * remove and drag onto them. The groups come from the workspace's RecordingIndexer.LibraryManager:
 * each root node is a category, and each child node is a group whose Tag holds the group ID as a
 * string. SetApplication attaches a workspace, subscribes to the manager's events and builds the
 * tree, and a GroupsChanged event rebuilds it from scratch. Changes made from this control
 * unsubscribe around the manager call and then add the node themselves. Selecting a node raises
 * ActiveGroupChanged and records the group ID in a static field, which is saved to the local
 * settings when the workspace is detached. SelectActiveGroup restores that selection once.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.RecordingLibrary;
using Lorvitor.SystemUI;
using Lorvitor.ApplicationModel.Settings;
using System.Linq;
using System.IO;
using BraneRix.UI.Forms.Dialogs;

namespace BraneRix.UI.Forms.Controls
{
    /// <summary>
    /// Derives from AskUserAboutDragOperations, whose static
    /// AskUserAboutDragggingRecordingsToLibrary chooses what happens when files are dropped.
    /// </summary>
    public sealed class RecordingSetControl : BraneRix.UI.Forms.Controls.AskUserAboutDragOperations
    {
        /// <summary>
        /// Stays null until SetApplication receives a workspace. Every manager call, and every
        /// wiring or unwiring of events, goes through it.
        /// </summary>
        private IWorkspace _workspace;
        /// <summary>
        /// Filled on DragEnter from a ListViewX payload and null for any other payload. At drop
        /// time, a non-null value means the dropped items are recordings to move rather than files.
        /// </summary>
        private List<RecordingEntry> _dragRecordingItems;
        /// <summary>
        /// Static, so every instance shares it. It holds the ID of the group last selected through
        /// ChangeActiveGroup. SetApplication(null) writes it to LocalAppSettings.
        /// </summary>
        private static Guid _activeGroupGuid = Guid.Empty;
        /// <summary>
        /// Set by the AfterExpand handler and cleared by ChangeActiveGroup when it next handles a
        /// LibrarySetFilter node.
        /// </summary>
        private bool _isExpanding;
        /// <summary>
        /// Guards SelectActiveGroup so that its body runs once per instance.
        /// </summary>
        private bool _activated;
        private static log4net.ILog _logger = log4net.LogManager.GetLogger(typeof(RecordingSetControl));

        /// <summary>
        /// Applies runtime overrides to the designer settings. For example, AlwaysShowDropDown
        /// becomes true and LabelEdit becomes false, so renaming only starts where the code enables
        /// it explicitly.
        /// </summary>
        public RecordingSetControl()
        {
            InitializeComponent();
            this.DoubleBuffered = true;

            _addFolderButton.AlwaysShowDropDown = true;
            // Centres the button using integer division. With the designer sizes, width 191 and
            // button 115 give 95 - 57 = 38.
            _addFolderButton.Location = new System.Drawing.Point(this.Width/2 - _addFolderButton.Width/2, _addFolderButton.Top);
            _recordingSetTreeView.LabelEdit = false;
            _recordingSetTreeView.ShowNodeToolTips = true;
            _recordingSetTreeView.CollapseAll();

            _addLiveFolderMenuItem.Visible = true;
            addStudyFolderToolStripMenuItem.Text = Strings.AddRecordingList;
            _addFolderMenuItem.Text = Strings.AddRecordingList;
            _removeFolderMenuItem.Text = Strings.Remove;
            _renameFolderMenuItem.Text = Strings.RenameFolder;
            _addFolderButton.Text = Strings.Add;
            addLocationToolStripMenuItem.Text = Strings.AddLocation;
            _addLiveFolderMenuItem.Text = Strings.AddLocation;
            addRecordingsToolStripMenuItem.Text = Strings.AddRecordingsToLibrary;
            _addFolderMenuItem.Text = Strings.AddList;
            addStudyFolderToolStripMenuItem.Text = Strings.AddList;
            _addFolderButton.Image = Lorvitor.CommonImages.Images.AddFolder;
            // Grows the button by 1 pixel and then moves it up by 2.
            _addFolderButton.Height += 1;
            _addFolderButton.Top -= 2;
            _addFolderButton.AutoSize = true;
            _addFolderButton.BringToFront();
            _recordingSetTreeView.Scrollable = true;

            // OnContextMenuOpening clears the item list each time the menu opens, so this
            // separator only lasts until the first opening.
            _treeContextMenu.Items.Add(new ToolStripSeparator());

            _recordingSetTreeView.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.Cursor = System.Windows.Forms.Cursors.Arrow;

            // Opening rebuilds the dynamic "possible group" entries. Disposed unhooks the drop
            // support and the manager events.
            _addFolderMenuStrip.Opening += AddFolderMenuStripOpening;
            this.Disposed += RecordingSetControlDisposed;
            this.AllowDrop = true;
            _recordingSetTreeView.AllowDrop = true;
        }

        /// <summary>
        /// Turns drag and drop off and, if a workspace is attached, detaches from the manager's
        /// events so they stop calling into this control.
        /// </summary>
        void RecordingSetControlDisposed(object sender, EventArgs e)
        {
            this.AllowDrop = false;
            _recordingSetTreeView.AllowDrop = false;

            if (_workspace != null)
                UnWireRecordingIndexer();
        }


        /// <summary>
        /// SelectActiveGroup - select the active group
        /// </summary>
        public void SelectActiveGroup()
        {
            // Returns early after the first completed run, and also while no workspace is
            // attached. In that second case, a later call can still do the work.
            if (_activated)
                return;

            if (_workspace == null)
                return;

            // Order of preference for the ID: first the stored setting, then the selected node's
            // Tag (only when the setting is empty), then the main group's ID.
            string activeGroupGuid = LocalAppSettings.RecordingLibrary.ActiveLibraryGroupId;
            if (_recordingSetTreeView.SelectedNode != null && _recordingSetTreeView.SelectedNode.Tag != null && string.IsNullOrEmpty(activeGroupGuid))
                activeGroupGuid = _recordingSetTreeView.SelectedNode.Tag.ToString();

            Guid id;
            // For example, a stored value that is not a GUID, or one equal to Guid.Empty's text,
            // falls back to the main group.
            if (string.IsNullOrEmpty(activeGroupGuid) || !Guid.TryParse(activeGroupGuid, out id) || id == Guid.Empty)
                activeGroupGuid = _workspace.Application.RecordingIndexer.LibraryManager.MainGroup.ID.ToString();

            // Only the child nodes are compared. A root's Tag holds the ID of the first group
            // added to its category, so comparing roots as well could match a category instead of
            // a group.
            foreach (TreeNode rootNode in _recordingSetTreeView.Nodes.OfType<TreeNode>())
            {
                bool found = false;
                foreach (TreeNode node in rootNode.Nodes.OfType<TreeNode>())
                {
                    if (node.Tag != null && node.Tag.ToString() == activeGroupGuid)
                    {
                        _recordingSetTreeView.SelectedNode = node;
                        ChangeActiveGroup(node);
                        found = true;

                        break;
                    }
                }

                if (found)
                    break;
            }

            // Set even when no node matched, so later calls return straight away.
            _activated = true;
        }

        /// <summary>
        /// Draws a gray line across the top edge and a light-blue line down the right edge at x =
        /// Width - 1.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.DrawLine(Pens.Gray, 0, 0, this.Width - 1, 0);
            
            using(Pen p = new Pen(Color.FromArgb(204, 219, 245)))
                e.Graphics.DrawLine(p, this.Width - 1, 0, this.Width - 1, this.Height);

            e.Graphics.DrawLine(Pens.Gray, 0, 0, this.Width - 1, 0);

        }

        /// <summary>
        /// Root (category) nodes cannot be collapsed, so every category always stays visible.
        /// </summary>
        private void OnBeforeTreeNodeCollapse(object sender, TreeViewCancelEventArgs e)
        {
            if (e.Node.Parent == null)
                e.Cancel = true;
        }

        private void OnTreeSelectionChanged(object sender, TreeViewEventArgs e)
        {
            ChangeActiveGroup(e.Node);
        }

        /// <summary>
        /// Does nothing while ActiveGroupChanged has no subscribers. Nodes with a string Tag (every
        /// node AddGroup creates) collapse the whole tree first and then expand the chosen node.
        /// </summary>
        private void ChangeActiveGroup(TreeNode node)
        {
            if (ActiveGroupChanged == null || node == null)
                return;

            if (node.Tag is string)
                _recordingSetTreeView.CollapseAll();
            else if (node.Tag is LibrarySetFilter)
            {
                // Right after an expand, the filter node is not taken. The selection moves to its
                // parent instead, and no event is raised from this call.
                if (_isExpanding)
                {
                    _recordingSetTreeView.SelectedNode = node.Parent;
                    _isExpanding = false;
                    return;
                }
            }
            node.Expand();
            _recordingSetTreeView.SelectedNode = node;

            // _activeGroupGuid only changes when the node resolves to a group, so an unresolvable
            // node keeps the previous ID.
            var set = GetRecordingGroupFromNode(node);
            if (set != null)
                _activeGroupGuid = set.ID;

            ActiveGroupChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler ActiveGroupChanged;

        /// <summary>
        /// Re-centres the add button on every layout pass, using the same formula as the
        /// constructor.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);

            _addFolderButton.Left = this.Width/2 - _addFolderButton.Width/2;
        }

        /// <summary>
        /// Keeps the RecordingEntry objects from the Tags of the dragged list items, so that
        /// DragOver and DragDrop can pass them to the target group. Each Tag is cast directly to
        /// RecordingEntry.
        /// </summary>
        private void OnDragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(ListViewX.DragItemData).ToString()))
            {
                var dragItemData = (ListViewX.DragItemData) e.Data.GetData(typeof(ListViewX.DragItemData).ToString());
                var list = new List<RecordingEntry>();

                foreach (ListViewItem item in dragItemData.DragItems)
                {
                    var rec = (RecordingEntry) item.Tag;
                    list.Add(rec);
                }

                _dragRecordingItems = list;
            }
            else
            {
                _dragRecordingItems = null;
            }

            this.Focus();
        }

        /// <summary>
        /// Clears the drag payload and the tree's drop highlight when the pointer leaves.
        /// </summary>
        private void OnDragLeave(object sender, EventArgs e)
        {
            _dragRecordingItems = null;
            DragOverNode = null;
        }

        /// <summary>
        /// Picks the drop effect for the node under the pointer. It starts from Scroll, and only
        /// file drops or a non-empty recording list are considered. Every path that does not return
        /// an effect ends at None.
        /// </summary>
        private void OnDragOver(object sender, DragEventArgs e)
        {
            bool isFileDragDrop = e.Data.GetDataPresent("FileDrop");
            bool isRecordingSource = _dragRecordingItems != null && _dragRecordingItems.Count > 0;

            e.Effect = DragDropEffects.Scroll;

            if (isFileDragDrop || isRecordingSource)
            {
               var mposition = new Point(e.X, e.Y);

                // e.X and e.Y are screen coordinates, so they are converted before the hit test.
                TreeNode node = _recordingSetTreeView.GetNodeAt(PointToClient(mposition));
                DragOverNode = node;

                // Root nodes also carry a group ID in their Tag, so they resolve to a group here
                // too.
                var target = GetRecordingGroupFromNode(node) as ILibrarySetDragAndDropHandler;
                if (target != null)
                {
                    // A root node that resolves to a handler always gets Copy, whatever the
                    // payload. On drop, recordings released on a root are not moved.
                    if (node?.Parent == null)
                    {
                        e.Effect = DragDropEffects.Copy;
                        return;
                    }
                    if (isFileDragDrop)
                    {
                        var files = (string[])e.Data.GetData("FileDrop");

                        // Maps AddItemsEffect one to one onto DragDropEffects. A value outside the
                        // four cases falls through to the recording check below.
                        switch (target.AcceptItemsFromLocation(files))
                        {
                            case AddItemsEffect.None:
                                e.Effect = DragDropEffects.None;
                                return;
                            case AddItemsEffect.Copy:
                                e.Effect = DragDropEffects.Copy;
                                return;
                            case AddItemsEffect.Move:
                                e.Effect = DragDropEffects.Move;
                                return;
                            case AddItemsEffect.Link:
                                e.Effect = DragDropEffects.Link;
                                return;
                        }
                    }
                    if (isRecordingSource)
                    {
                        // The currently selected group is passed as the group the dragged
                        // recordings come from.
                        switch (target.AcceptsItems(_dragRecordingItems, ActiveGroup))
                        {
                            case AddItemsEffect.None:
                                e.Effect = DragDropEffects.None;
                                return;
                            case AddItemsEffect.Copy:
                                e.Effect = DragDropEffects.Copy;
                                return;
                            case AddItemsEffect.Move:
                                e.Effect = DragDropEffects.Move;
                                return;
                            case AddItemsEffect.Link:
                                e.Effect = DragDropEffects.Link;
                                return;
                        }
                    }
                }
                else
                    DragOverNode = null;
            }
            e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// Reads the highlighted node and then clears it. Recordings are moved only onto a child
        /// node. Files go through the user prompt. Any exception raised while handling the drop is
        /// caught and discarded.
        /// </summary>
        private void OnDragDropItem(object sender, DragEventArgs e)
        {
            try
            {

                var target = DragOverNode;
                DragOverNode = null;

                if (_dragRecordingItems != null)
                {
                    var set = GetRecordingGroupFromNode(target);
                    if (target.Parent != null)
                        set.MoveRecordings(_workspace, _dragRecordingItems, ActiveGroup);
                }
                else if (e.Data.GetDataPresent("FileDrop"))
                {
                    string[] paths = (string[])e.Data.GetData("FileDrop");
                    // The handler passed is the one of the group under the pointer.
                    // It is null when the drop landed on no node.
                    BraneRix.UI.Forms.Controls.AskUserAboutDragOperations.HowToHandleDraggedRecordgs decision = BraneRix.UI.Forms.Controls.AskUserAboutDragOperations.AskUserAboutDragggingRecordingsToLibrary(paths, GetRecordingGroupFromNode(target) as ILibrarySetDragAndDropHandler, this);
                     
                     switch (decision)
                     {
                         case BraneRix.UI.Forms.Controls.AskUserAboutDragOperations.HowToHandleDraggedRecordgs.DoNothing:
                             break;
                         case BraneRix.UI.Forms.Controls.AskUserAboutDragOperations.HowToHandleDraggedRecordgs.AddLocation:
                             // Each dropped path becomes its own location through AddNewLocation,
                             // which only selects the existing node when a matching path is found.
                             foreach (string path in paths)
                                AddNewLocation(path);
                             break;
                         case BraneRix.UI.Forms.Controls.AskUserAboutDragOperations.HowToHandleDraggedRecordgs.AddReference:
                             // Uses the main group when the drop landed on no group node.
                             var group = GetRecordingGroupFromNode(target) ??  _workspace.Application.RecordingIndexer.LibraryManager.MainGroup;
                             _workspace.Application.RecordingIndexer.LibraryManager.AddReferenceToRecordingsFromLocations(paths, group);
                             break;
                     }
                }
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Events are unhooked around AddFolderGroup so that the manager's GroupsChanged does not
        /// rebuild the tree here. The node is then added locally and opened for renaming;
        /// OnTreeAfterLabelEdit stores the final name.
        /// </summary>
        private void AddFolder()
        {
            UnWireRecordingIndexer();
            var recordingGroup = _workspace.Application.RecordingIndexer.LibraryManager.AddFolderGroup(Strings.Untitled);
            WireRecordingIndexer();

            TreeNode node = AddGroup(recordingGroup);
            _recordingSetTreeView.SelectedNode = node;
            _recordingSetTreeView.LabelEdit = true;
            node.BeginEdit();
        }


        /// <summary>
        /// Forwards to the tree's DragOverNode, the node it highlights during a drag. Setting it to
        /// null removes the highlight.
        /// </summary>
        private TreeNode DragOverNode
        {
            get
            {
                return _recordingSetTreeView.DragOverNode;
            }
            set { _recordingSetTreeView.DragOverNode = value; }
        }

        #region implementation

        /// <summary>
        /// Detaches from any previous workspace (clearing the nodes and unhooking the events), then
        /// attaches the new one. Passing null only detaches. Any exception from building the tree
        /// is caught and discarded.
        /// </summary>
        public void SetApplication(IWorkspace workspace)
        {
            if (_workspace != null)
            {
                ClearNodes();
                UnWireRecordingIndexer();
            }

            // Checked before _workspace is overwritten. If no group was ever selected,
            // Guid.Empty's text is stored, which SelectActiveGroup later treats as missing and
            // replaces with the main group.
            if (workspace == null && _workspace != null)
                LocalAppSettings.RecordingLibrary.ActiveLibraryGroupId = _activeGroupGuid.ToString();

            _workspace = workspace;

            if (_workspace != null)
            {
                // Gives the tree the indexer before the nodes are built.
                _recordingSetTreeView.Indexer = _workspace.Application.RecordingIndexer;

                WireRecordingIndexer();

                try
                {
                    InitializeGroups();
                }
                catch
                {
                    // ignored
                }
            }
        }

        /// <summary>
        /// Skipped once the control is disposed. Clearing also drops the selection.
        /// </summary>
        private void ClearNodes()
        {
            if (!this.IsDisposed)
            {
                _recordingSetTreeView.Nodes.Clear();
                _recordingSetTreeView.SelectedNode = null;
            }
        }

        /// <summary>
        /// Each call must be matched by one UnWireRecordingIndexer. Calling this twice without
        /// unwiring subscribes both handlers twice.
        /// </summary>
        private void WireRecordingIndexer()
        {
            _workspace.Application.RecordingIndexer.LibraryManager.GroupStatusChanged += OnIndexerGroupStatusChanged;
            _workspace.Application.RecordingIndexer.LibraryManager.GroupsChanged += OnIndexerGroupsChanged;
        }

        /// <summary>
        /// A status change only repaints, because the set of groups is unchanged.
        /// </summary>
        private void OnIndexerGroupStatusChanged(object sender, EventArgs e)
        {
            InvaldateTreeDrawing();
        }

        private void UnWireRecordingIndexer()
        {
            _workspace.Application.RecordingIndexer.LibraryManager.GroupStatusChanged -= OnIndexerGroupStatusChanged;
            _workspace.Application.RecordingIndexer.LibraryManager.GroupsChanged -= OnIndexerGroupsChanged;
        }

        /// <summary>
        /// Any change to the group list rebuilds the whole tree. ClearNodes discards the current
        /// selection.
        /// </summary>
        private void OnIndexerGroupsChanged(object sender, EventArgs e)
        {
            InitializeGroups();
        }

        /// <summary>
        /// BeginUpdate and EndUpdate hold back repainting while every group is re-added. The tree
        /// is fully expanded afterwards.
        /// </summary>
        private void InitializeGroups()
        {
            _recordingSetTreeView.BeginUpdate();
            ClearNodes();

            foreach (BaseLibrarySet set in _workspace.Application.RecordingIndexer.LibraryManager.LibraryItemGroups)
                AddGroup(set);

            _recordingSetTreeView.EndUpdate();
            _recordingSetTreeView.ExpandAll();
        }

        /// <summary>
        /// Finds the root whose text equals the group's Category, creating the root if none exists,
        /// and appends a child for the group. For example, two groups in category "X" share one
        /// root, whose Tag is the first group's ID.
        /// </summary>
        private TreeNode AddGroup(BaseLibrarySet newGroup)
        {
            TreeNode Root = null;

            foreach (TreeNode node in _recordingSetTreeView.Nodes)
            {
                if (node.Text == newGroup.Category)
                {
                    Root = node;
                    break;
                }
            }
            if (Root == null)
            {
                Root = new TreeNode(newGroup.Category);
                Root.Tag = newGroup.ID.ToString();

                _recordingSetTreeView.Nodes.Add(Root);
            }

            TreeNode node2 = Root.Nodes.Add(newGroup.Label);
            node2.Tag = newGroup.ID.ToString();
            node2.ImageIndex = 0;

            string errorText;
            // A group the manager reports as in error shows the error text as its tooltip instead
            // of its normal tooltip.
            if (_workspace.Application.RecordingIndexer.LibraryManager.IsGroupInError(newGroup, out errorText))
                node2.ToolTipText = errorText;
            else
                node2.ToolTipText = newGroup.Tooltip;

            // Re-sorts after every insert, so nodes stay ordered by text.
            _recordingSetTreeView.Sort();

            return node2;
        }

        /// <summary>
        /// When called off the UI thread, it reposts itself with BeginInvoke and returns. On the UI
        /// thread, Invalidate followed by Update repaints at once.
        /// </summary>
        private void InvaldateTreeDrawing()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action(InvaldateTreeDrawing));
                return;
            }

            _recordingSetTreeView.Invalidate();
            _recordingSetTreeView.Update();
        }

        private void OnTreeBeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            BaseLibrarySet set = GetRecordingGroupFromNode(e.Node);

            // The root test comes first, so set is only read for child nodes. Editing is refused
            // for groups that cannot be edited and for global groups.
            if (e.Node?.Parent == null || !set.CanEditFolder || set.IsGlobal)
                e.CancelEdit = true;
        }

        /// <summary>
        /// Switches LabelEdit off again. An empty or null label cancels the edit. A name already in
        /// use shows a message and reopens the editor. Otherwise the node and the group take the
        /// new name, and serializable groups are saved through UpdateGroup.
        /// </summary>
        private void OnTreeAfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            _recordingSetTreeView.LabelEdit = false;

            if (string.IsNullOrEmpty(e.Label))
            {
                e.CancelEdit = true;
            }
            else
            {
                // CheckIfGroupNameIsUsed returns false when another node already carries the name.
                // Category roots count too, so renaming a group to a category's text is refused.
                if (!CheckIfGroupNameIsUsed(e.Label, _recordingSetTreeView.Nodes))
                {
                    MessageBoxEx.Show(Strings.FolderNameExists, Strings.InvalidName);
                    e.CancelEdit = true;
                    _recordingSetTreeView.LabelEdit = true;
                    _recordingSetTreeView.SelectedNode.BeginEdit();
                    return;
                }

                BaseLibrarySet set = GetRecordingGroupFromNode(e.Node);

                // Node.Text is set here so that the Sort below already sees the new name.
                e.Node.Text = e.Label;
                set.Label = e.Label;

                if (set is IDbSerializable)
                    _workspace.Application.RecordingIndexer.LibraryManager.UpdateGroup(set);
            }

            _recordingSetTreeView.SuspendDrawing();
            // Sort can change SelectedNode, so the selection is saved and restored around it while
            // drawing is suspended.
            TreeNode selectedNode = _recordingSetTreeView.SelectedNode;
            _recordingSetTreeView.Sort(); // sort invalidates / re-draw the entire tree many times, disable redrawing until sort is done
            _recordingSetTreeView.SelectedNode = selectedNode;
            _recordingSetTreeView.ResumeDrawing(); // resume the redrawing after sort is complete
        }

        /// <summary>
        /// Root nodes can never be selected, so SelectedNode is a group node (or one of its
        /// children) or null.
        /// </summary>
        private void OnTreeBeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            if (e.Node.Parent == null)
                e.Cancel = true;
        }

        /// <summary>
        /// Walks all levels recursively, skipping the selected node, with an exact case-sensitive
        /// comparison. Returns true only when no other node's text equals the name.
        /// </summary>
        private bool CheckIfGroupNameIsUsed(string name, TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                if (node != _recordingSetTreeView.SelectedNode && node.Text == name)
                    return false;

                if (!CheckIfGroupNameIsUsed(name, node.Nodes))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// The group of the selected node, or null when nothing is selected or the node does not
        /// resolve.
        /// </summary>
        public BaseLibrarySet ActiveGroup
        {
            get
            {
                if (_recordingSetTreeView.SelectedNode == null)
                    return null;

                return GetRecordingGroupFromNode(_recordingSetTreeView.SelectedNode);
            }
        }

        /// <summary>
        /// Rebuilds the menu for the node under the cursor each time it opens. The group's own
        /// items go first, then rename, remove and a separator for editable child nodes, then the
        /// two add items. For example, with two group items the order is: g1, g2, separator,
        /// rename, remove, separator, add, add location.
        /// </summary>
        private void OnContextMenuOpening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            _treeContextMenu.Items.Clear();

            _treeContextMenu.Items.AddRange(new ToolStripItem[]{_addFolderMenuItem, _addLiveFolderMenuItem});
           
            // OnTreeViewMouseDown selects the node under the pointer for any button, so rename and
            // remove, which act on SelectedNode, normally target this same node.
            var selected = _recordingSetTreeView.GetNodeAt(_recordingSetTreeView.PointToClient(Cursor.Position));
          
            if (selected != null)
            {
                BaseLibrarySet set = GetRecordingGroupFromNode(selected);

                if (selected.Parent != null && set.CanEditFolder && !set.IsGlobal)
                {
                    _treeContextMenu.Items.Insert(0, _renameFolderMenuItem);
                    _treeContextMenu.Items.Insert(1, _removeFolderMenuItem);
                    _treeContextMenu.Items.Insert(2, new ToolStripSeparator());
                }

                var contextItems = new List<ToolStripItem>();

                if (set != null)
                {
                    set.GetContextMenuItems(contextItems);

                    if (contextItems.Count > 0)
                        contextItems.Add(new ToolStripSeparator());

                    IRecordingLibraryUIServices ui = ((IServiceProvider) _workspace).GetService(typeof (IRecordingLibraryUIServices)) as IRecordingLibraryUIServices;
                    
                    for (int i = 0; i < contextItems.Count; i++)
                    {
                        // Each group-supplied item gets the workspace's
                        // IRecordingLibraryUIServices as its Tag, so its handler can reach it.
                        contextItems[i].Tag = ui;
                        _treeContextMenu.Items.Insert(i, contextItems[i]);
                    }
                }
            }
        }

        private void OnPaintInParentControl(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawLine(Pens.LightGray, 0, _recordingSetTreeView.Bottom + 1, this.Width - 1, _recordingSetTreeView.Bottom + 1);
        }

        #endregion
        #region Events

        /// <summary>
        /// Global groups only get a message. Otherwise only an editable child node with a non-empty
        /// ID, whose group is not busy, is deleted, after a Yes answer. Location groups (anything
        /// that is not a StudyLibrarySet) get different wording.
        /// </summary>
        private void DeleteSelectedFolder()
        {
            TreeNode node = _recordingSetTreeView.SelectedNode;
            if (node != null)
            {
                BaseLibrarySet set = GetRecordingGroupFromNode(node);
                if (set.IsGlobal)
                {
                    MessageBoxEx.Show(Strings.SharedLocationCantBeDeleted, Strings.CantEditLocationUnlessInAdminMode, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                if (node.Parent != null && set.ID != Guid.Empty && set.CanEditFolder)
                {
                    if (!_workspace.Application.RecordingIndexer.LibraryManager.GetIsGroupBusy(set.ID.ToString()))
                    {
                        DialogResult  result;
                        if (set is StudyLibrarySet)
                            result = MessageBoxEx.Show(Strings.AreYouSureYouWantToDeleteTheFolder, Strings.DeleteFolder, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        else 
                            result = MessageBoxEx.Show(Strings.AreYouSureYouWantToDeleteLocation, Strings.DeleteLocationQuestion, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                        if (result == DialogResult.Yes)
                        {
                            // Unhooked so that RemoveGroup's GroupsChanged does not rebuild the
                            // tree. The node is removed locally, and an emptied category root is
                            // removed as well.
                            UnWireRecordingIndexer();
                            TreeNode parent = node.Parent;
                            node.Remove();
                            _workspace.Application.RecordingIndexer.LibraryManager.RemoveGroup(set);
                            WireRecordingIndexer();

                            if (parent.Nodes.Count == 0)
                                parent.Remove();
                        }
                    }
                }

                // Falls back to the first group of the first root. This needs at least one root
                // with a child.
                if (_recordingSetTreeView.SelectedNode == null)
                    _recordingSetTreeView.SelectedNode = _recordingSetTreeView.Nodes[0].Nodes[0];
            }
        }

        private void OnDeleteFolderItemclick(object sender, EventArgs e)
        {
            DeleteSelectedFolder();
        }

        private void _addFolderMenuItem_Click(object sender, EventArgs e)
        {
            AddFolder();
        }

        /// <summary>
        /// Enter starts a rename (BeforeLabelEdit can still refuse). Up on a category's first group
        /// and Down on its last group jump across the unselectable root. For example, with roots
        /// A(a1, a2) and B(b1), Down on a2 gives index 0 + 1 = 1 and selects b1. Delete removes the
        /// selected group.
        /// </summary>
        private void OnTreeViewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return && _recordingSetTreeView.SelectedNode != null)
            {
                _recordingSetTreeView.LabelEdit = true;
                _recordingSetTreeView.SelectedNode.BeginEdit();
            }

            if(e.KeyCode == Keys.Up && _recordingSetTreeView.SelectedNode != null && _recordingSetTreeView.SelectedNode.Parent.Nodes.IndexOf(_recordingSetTreeView.SelectedNode) == 0)
            {
                // For the first root this gives -1, so nothing moves and the key is handled
                // normally.
                int index = _recordingSetTreeView.Nodes.IndexOf(_recordingSetTreeView.SelectedNode.Parent) - 1;
                if (index >= 0)
                {
                    TreeNode node = _recordingSetTreeView.Nodes[index];
                    _recordingSetTreeView.SelectedNode = node.Nodes[node.Nodes.Count-1];
                    e.SuppressKeyPress = true;
                }
            }

            if (e.KeyCode == Keys.Down && _recordingSetTreeView.SelectedNode != null && _recordingSetTreeView.SelectedNode.Parent.Nodes.IndexOf(_recordingSetTreeView.SelectedNode) == _recordingSetTreeView.SelectedNode.Parent.Nodes.Count - 1)
            {
                int index = _recordingSetTreeView.Nodes.IndexOf(_recordingSetTreeView.SelectedNode.Parent) + 1;
                if (index >= 0 && index < _recordingSetTreeView.Nodes.Count)
                {
                    TreeNode node = _recordingSetTreeView.Nodes[index];
                    // A next root with no children is not entered.
                    if (node.Nodes.Count > 0)
                    {
                        _recordingSetTreeView.SelectedNode = node.Nodes[0];
                        e.SuppressKeyPress = true;
                    }
                }
            }

            if (e.KeyCode == Keys.Delete)
            {
                DeleteSelectedFolder();
                e.SuppressKeyPress = true;
            }
        }
        
        /// <summary>
        /// Adds recordings from the given folders into the selected group, which may be null.
        /// </summary>
        private void AddRecordings(string[] pathsToScan)
        {
            _workspace.Application.RecordingIndexer.LibraryManager.AddReferenceToRecordingsFromLocations(pathsToScan, ActiveGroup);
        }

        private void OnRenameFolderItemClick(object sender, EventArgs e)
        {
            if (_recordingSetTreeView.SelectedNode?.Tag != null)
            {
                _recordingSetTreeView.LabelEdit = true;
                _recordingSetTreeView.SelectedNode.BeginEdit();
            }
        }

        /// <summary>
        /// Refuses when the selected group is a StudyLibrarySet with a non-empty Path. Otherwise it
        /// asks for one folder, starting in the user's Personal folder, and adds it.
        /// </summary>
        private void AddRecordings()
        {
            var dialog = new FolderSelectDialog();

            dialog.Title = Strings.RecordingLocation;
            dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            if (ActiveGroup is StudyLibrarySet && ((StudyLibrarySet)ActiveGroup).Path.Length > 0)
            {
                MessageBoxEx.Show(this, Strings.UnableToAddRecordingToGroup, Strings.UnableToAddRecordingToGroupCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (dialog.ShowDialog(Handle))
            {
                string directory = dialog.FileName;
                AddRecordings(new[] { directory });
            }
        }

        /// <summary>
        /// Clicking another node selects it with editing off. Clicking the node that is already
        /// selected turns LabelEdit on, so the tree's own click-to-edit can start on it. Nodes
        /// without a Tag are ignored.
        /// </summary>
        private void OnTreeViewMouseDown(object sender, MouseEventArgs e)
        {
            var point = new Point(e.X, e.Y);
            var node = _recordingSetTreeView.GetNodeAt(point);

            if ((node != null) && (node.Tag != null))
            {
                if (_recordingSetTreeView.SelectedNode != node)
                {
                    _recordingSetTreeView.LabelEdit = false;
                    _recordingSetTreeView.SelectedNode = node;
                }
                else
                {
                    _recordingSetTreeView.LabelEdit = true;
                }
            }
        }

        private void addRecordingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddRecordings();
        }
        private void addStudyFolderToolStripMenuItem_Click(Object sender, EventArgs e)
        {
            AddFolder();
        }

        public string DownloadPath { get; set; }

        /// <summary>
        /// If the path already has a node, that node is selected and nothing is added. Otherwise
        /// the manager creates a location group with events unhooked, and the new node is opened
        /// for renaming. Wiring and StartMonitoringFolders run whether or not the add failed.
        /// </summary>
        public void AddNewLocation(string path)
        {
            TreeNode existingNode = FindNodeWithPath(path);
            if (existingNode != null)
            {
                _recordingSetTreeView.SelectedNode = existingNode;
                return;
            }
            UnWireRecordingIndexer();

            try
            {
                var recordingGroup = _workspace.Application.RecordingIndexer.LibraryManager.AddLocationGroup(path);
                TreeNode node = AddGroup(recordingGroup);
                // An empty label is shown as Strings.Untitled.
                if (node.Text == string.Empty)
                    node.Text = Strings.Untitled;
                _recordingSetTreeView.SelectedNode = node;
                _recordingSetTreeView.LabelEdit = true;
                node.BeginEdit();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception thrown while adding new location: " + ex.Message);
                // Only the tree's top-level nodes are searched by Remove, using the node found for
                // this path.
                TreeNode nodeWithPath = FindNodeWithPath(path);
                if (nodeWithPath != null)
                {
                    _recordingSetTreeView.Nodes.Remove(nodeWithPath);
                }

                MessageBoxEx.Show(this, Strings.ProblemEncounteredAddingLocation, Strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            WireRecordingIndexer();
            _workspace.Application.RecordingIndexer.LibraryManager.StartMonitoringFolders();
        }

        /// <summary>
        /// The first step compares fully qualified paths, so different spellings of one folder
        /// match a group. The node scan then compares StudyLibrarySet.Path with the given path as
        /// plain strings. Returns null when either step finds nothing.
        /// </summary>
        private TreeNode FindNodeWithPath(string path)
        {
            foreach (var studyLibrarySet in _workspace.Application.RecordingIndexer.LibraryManager.LibraryItemGroups.OfType<StudyLibrarySet>())
            {
                if (!string.IsNullOrEmpty(studyLibrarySet.Path) && Path.GetFullPath(path).Equals(Path.GetFullPath(studyLibrarySet.Path)))
                {
                    foreach (TreeNode rootNode in _recordingSetTreeView.Nodes)
                    {
                        foreach (TreeNode node in rootNode.Nodes)
                        {
                            if (node.Parent != null)
                            {
                                var nodeStudy = GetRecordingGroupFromNode(node) as StudyLibrarySet;
                                if (nodeStudy != null && nodeStudy.Path == path)
                                {
                                    return node;
                                }
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Asks for a folder, starting in the user's Personal folder. A cancelled dialog does
        /// nothing.
        /// </summary>
        private void OnAddNewLocation(object sender, EventArgs e)
        {
            var dialog = new FolderSelectDialog();
            dialog.Title = Strings.RecordingLocation;
            dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            if (!dialog.ShowDialog(Handle))
                return;

            string path = dialog.FileName;
            AddNewLocation(path);
        }

        #endregion

        /// <summary>
        /// A string Tag is used as the group ID. A LibrarySetFilter node uses its parent's Tag.
        /// Returns null for a null node, for any other Tag, or when the manager finds no group.
        /// </summary>
        private BaseLibrarySet GetRecordingGroupFromNode(TreeNode node)
        {
            if (node != null)
            {
                string id = node.Tag as string;

                if (string.IsNullOrEmpty(id) && node.Tag is LibrarySetFilter && node.Parent != null)
                    id = node.Parent.Tag as string;

                if (id != null)
                    return _workspace.Application.RecordingIndexer.LibraryManager.GetRecordingGroup(id);
            }

            return null;
        }
        /// <summary>
        /// Removes the entries added by an earlier opening, found by their non-null Tag (designer
        /// items have none), and unhooks them. It then appends one entry per PossibleGroups
        /// prototype, with that prototype as its Tag.
        /// </summary>
        private void AddFolderMenuStripOpening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var itemsToRemove = new List<ToolStripItem>();

            foreach(ToolStripItem item in _addFolderMenuStrip.Items.OfType<ToolStripItem>())
            {
                if(item.Tag != null)
                {
                    item.Click -= OnPossibleGroupClicked;
                    itemsToRemove.Add(item);
                }
            }

            foreach(var item in itemsToRemove)
                _addFolderMenuStrip.Items.Remove(item);

            foreach(BaseLibrarySet possibleGroup in _workspace.Application.RecordingIndexer.LibraryManager.PossibleGroups)
            {
                var menuItem = new ToolStripMenuItem(possibleGroup.Label){Tag = possibleGroup};

                menuItem.Click += OnPossibleGroupClicked;
                menuItem.Image = possibleGroup.Image;

                _addFolderMenuStrip.Items.Add(menuItem);
            }
        }
        /// <summary>
        /// Clones the prototype so it stays reusable for later clicks. OnAddingGroup can veto the
        /// add by returning false. The group is added and then saved with events unhooked, and its
        /// node is opened for renaming. A Tag that is not ICloneable does nothing.
        /// </summary>
        private void OnPossibleGroupClicked(object sender, EventArgs e)
        {
            var possibleGroup = ((ToolStripMenuItem)sender).Tag as ICloneable;

            if(possibleGroup != null)
            {
                BaseLibrarySet newGroup = (BaseLibrarySet)possibleGroup.Clone();

                if (!newGroup.OnAddingGroup(_workspace, newGroup))
                    return;

                UnWireRecordingIndexer();
                _workspace.Application.RecordingIndexer.LibraryManager.AddCustomGroup(newGroup);
                _workspace.Application.RecordingIndexer.LibraryManager.UpdateGroup(newGroup);

                WireRecordingIndexer();
                
                TreeNode node = AddGroup(newGroup);
                _recordingSetTreeView.SelectedNode = node;
                _recordingSetTreeView.LabelEdit = true;
                node.BeginEdit();
            }
        }

        //The expansion event in our code would automatically call ActiveGroup_Changed, causing system to auto select
        //the first item in result folder. Use this to avoid this.
        private void _recordingSetTreeView_AfterExpand(object sender, TreeViewEventArgs e)
        {
            // Stays true until ChangeActiveGroup next handles a LibrarySetFilter node.
            _isExpanding = true;
        }

        /// <summary>
        /// Answers the tree's busy query for the group being drawn. Without a workspace, IsBusy is
        /// left unchanged.
        /// </summary>
        private void _recordingSetTreeView_IsGroupBusy(object sender, RecordingSetTreeView.GroupEventArgs e)
        {
            if (_workspace != null)
                e.IsBusy = _workspace.Application.RecordingIndexer.LibraryManager.GetIsGroupBusy(e.Group.ID.ToString());
        }

        #region Disposing


        /// <summary>
        /// Disposes the designer's component container (menus and the image list) before the base
        /// disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The custom tree exposes DragOverNode, Indexer and the IsGroupBusy event.
        /// InitializeComponent connects its selection, label, drag, key and mouse events to the
        /// handlers above.
        /// </summary>
        private RecordingSetTreeView _recordingSetTreeView;
        private System.Windows.Forms.ImageList _recordingSetImages;
        private System.Windows.Forms.ContextMenuStrip _treeContextMenu;
        private System.Windows.Forms.ToolStripMenuItem _removeFolderMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _renameFolderMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _addFolderMenuItem;
        private DividerLine dividerLine2;
        private SplitButton _addFolderButton;
        private System.Windows.Forms.ContextMenuStrip _addFolderMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem addStudyFolderToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem addRecordingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _addLiveFolderMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addLocationToolStripMenuItem;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecordingSetControl));
            this._recordingSetTreeView = new RecordingSetTreeView();
            this._treeContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._recordingSetImages = new System.Windows.Forms.ImageList(this.components);
            this._renameFolderMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._removeFolderMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._addFolderMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._addLiveFolderMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._addFolderMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addStudyFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addLocationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.addRecordingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._addFolderButton = new SplitButton();
            this.dividerLine2 = new DividerLine();
            this._addFolderMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _recordingSetTreeView
            // 
            this._recordingSetTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._recordingSetTreeView.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(254)))), ((int)(((byte)(252)))));
            this._recordingSetTreeView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._recordingSetTreeView.ContextMenuStrip = this._treeContextMenu;
            this._recordingSetTreeView.DragOverNode = null;
            this._recordingSetTreeView.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawAll;
            this._recordingSetTreeView.FullRowSelect = true;
            this._recordingSetTreeView.HideSelection = false;
            this._recordingSetTreeView.ImageIndex = 0;
            this._recordingSetTreeView.ImageList = this._recordingSetImages;
            this._recordingSetTreeView.Indent = 20;
            this._recordingSetTreeView.ItemHeight = 20;
            this._recordingSetTreeView.LabelEdit = true;
            this._recordingSetTreeView.Location = new System.Drawing.Point(0, 1);
            this._recordingSetTreeView.Name = "_recordingSetTreeView";
            this._recordingSetTreeView.SelectedImageIndex = 0;
            this._recordingSetTreeView.ShowLines = false;
            this._recordingSetTreeView.ShowRootLines = false;
            this._recordingSetTreeView.Size = new System.Drawing.Size(188, 250);
            this._recordingSetTreeView.Sorted = true;
            this._recordingSetTreeView.TabIndex = 3;
            this._recordingSetTreeView.IsGroupBusy += new System.EventHandler<RecordingSetTreeView.GroupEventArgs>(this._recordingSetTreeView_IsGroupBusy);
            this._recordingSetTreeView.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.OnTreeBeforeLabelEdit);
            this._recordingSetTreeView.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.OnTreeAfterLabelEdit);
            this._recordingSetTreeView.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this.OnBeforeTreeNodeCollapse);
            this._recordingSetTreeView.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this._recordingSetTreeView_AfterExpand);
            this._recordingSetTreeView.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.OnTreeBeforeSelect);
            this._recordingSetTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.OnTreeSelectionChanged);
            this._recordingSetTreeView.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnDragDropItem);
            this._recordingSetTreeView.DragEnter += new System.Windows.Forms.DragEventHandler(this.OnDragEnter);
            this._recordingSetTreeView.DragOver += new System.Windows.Forms.DragEventHandler(this.OnDragOver);
            this._recordingSetTreeView.DragLeave += new System.EventHandler(this.OnDragLeave);
            this._recordingSetTreeView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnTreeViewKeyDown);
            this._recordingSetTreeView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnTreeViewMouseDown);
            // 
            // _treeContextMenu
            // 
            this._treeContextMenu.Name = "_treeContextMenu";
            this._treeContextMenu.Size = new System.Drawing.Size(61, 4);
            this._treeContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.OnContextMenuOpening);
            // 
            // _recordingSetImages
            // 
            this._recordingSetImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_recordingSetImages.ImageStream")));
            this._recordingSetImages.TransparentColor = System.Drawing.Color.Transparent;
            this._recordingSetImages.Images.SetKeyName(0, "Folder Closed Flat 16 n p.png");
            this._recordingSetImages.Images.SetKeyName(1, "dateGroup.png");
            this._recordingSetImages.Images.SetKeyName(2, "dateAndTime.png");
            this._recordingSetImages.Images.SetKeyName(3, "folder.png");
            this._recordingSetImages.Images.SetKeyName(4, "View 16 n p.png");
            // 
            // _renameFolderMenuItem
            // 
            this._renameFolderMenuItem.Name = "_renameFolderMenuItem";
            this._renameFolderMenuItem.Size = new System.Drawing.Size(67, 22);
            this._renameFolderMenuItem.Click += new System.EventHandler(this.OnRenameFolderItemClick);
            // 
            // _removeFolderMenuItem
            // 
            this._removeFolderMenuItem.Name = "_removeFolderMenuItem";
            this._removeFolderMenuItem.Size = new System.Drawing.Size(67, 22);
            this._removeFolderMenuItem.Click += new System.EventHandler(this.OnDeleteFolderItemclick);
            // 
            // _addFolderMenuItem
            // 
            this._addFolderMenuItem.Name = "_addFolderMenuItem";
            this._addFolderMenuItem.Size = new System.Drawing.Size(67, 22);
            this._addFolderMenuItem.Click += new System.EventHandler(this._addFolderMenuItem_Click);
            // 
            // _addLiveFolderMenuItem
            // 
            this._addLiveFolderMenuItem.Name = "_addLiveFolderMenuItem";
            this._addLiveFolderMenuItem.Size = new System.Drawing.Size(67, 22);
            this._addLiveFolderMenuItem.Click += new System.EventHandler(this.OnAddNewLocation);
            // 
            // _addFolderMenuStrip
            // 
            this._addFolderMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addStudyFolderToolStripMenuItem,
            this.addLocationToolStripMenuItem,
            this.toolStripMenuItem1,
            this.addRecordingsToolStripMenuItem});
            this._addFolderMenuStrip.Name = "contextMenuStrip1";
            this._addFolderMenuStrip.Size = new System.Drawing.Size(68, 98);
            // 
            // addStudyFolderToolStripMenuItem
            // 
            this.addStudyFolderToolStripMenuItem.Name = "addStudyFolderToolStripMenuItem";
            this.addStudyFolderToolStripMenuItem.Size = new System.Drawing.Size(67, 22);
            this.addStudyFolderToolStripMenuItem.Click += new System.EventHandler(this.addStudyFolderToolStripMenuItem_Click);
            // 
            // addLocationToolStripMenuItem
            // 
            this.addLocationToolStripMenuItem.Name = "addLocationToolStripMenuItem";
            this.addLocationToolStripMenuItem.Size = new System.Drawing.Size(67, 22);
            this.addLocationToolStripMenuItem.Click += new System.EventHandler(this.OnAddNewLocation);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(64, 6);
            // 
            // addRecordingsToolStripMenuItem
            // 
            this.addRecordingsToolStripMenuItem.Name = "addRecordingsToolStripMenuItem";
            this.addRecordingsToolStripMenuItem.Size = new System.Drawing.Size(67, 22);
            this.addRecordingsToolStripMenuItem.Click += new System.EventHandler(this.addRecordingsToolStripMenuItem_Click);
            // 
            // _addFolderButton
            // 
            this._addFolderButton.AlwaysShowDropDown = false;
            this._addFolderButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._addFolderButton.AutoSize = true;
            this._addFolderButton.ContextMenuStrip = this._addFolderMenuStrip;
            this._addFolderButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._addFolderButton.ImageKey = "Normal";
            this._addFolderButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._addFolderButton.Location = new System.Drawing.Point(38, 266);
            this._addFolderButton.Name = "_addFolderButton";
            this._addFolderButton.Size = new System.Drawing.Size(115, 23);
            this._addFolderButton.SplitMenuStrip = this._addFolderMenuStrip;
            this._addFolderButton.TabIndex = 5;
            this._addFolderButton.UseVisualStyleBackColor = true;
            // 
            // dividerLine2
            // 
            this.dividerLine2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dividerLine2.BackColor = System.Drawing.Color.Transparent;
            this.dividerLine2.LineColor = System.Drawing.Color.LightGray;
            this.dividerLine2.Location = new System.Drawing.Point(0, 258);
            this.dividerLine2.Margin = new System.Windows.Forms.Padding(4);
            this.dividerLine2.Name = "dividerLine2";
            this.dividerLine2.PenWidth = 1;
            this.dividerLine2.Size = new System.Drawing.Size(189, 10);
            this.dividerLine2.TabIndex = 4;
            this.dividerLine2.UseGradient = false;
            // 
            // RecordingSetControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(254)))), ((int)(((byte)(252)))));
            this.Controls.Add(this._recordingSetTreeView);
            this.Controls.Add(this.dividerLine2);
            this.Controls.Add(this._addFolderButton);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.Name = "RecordingSetControl";
            this.Padding = new System.Windows.Forms.Padding(0, 1, 2, 0);
            this.Size = new System.Drawing.Size(191, 295);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaintInParentControl);
            this._addFolderMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #endregion
    }
}
