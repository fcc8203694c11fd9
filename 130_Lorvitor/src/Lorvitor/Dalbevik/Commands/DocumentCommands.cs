/*
 * Builds the workspace-layout drop-down on a tab panel's new-tab button each time it opens, tears
 * it down when it closes, and handles the layout actions chosen from it. Opening fills a list with
 * a new-layout entry, the saved layouts (locked ones first), an optional As Loaded entry and the
 * shared rename, save, delete and reset items, which hang under whichever entry is current.
 * Closing removes exactly that list from the drop-down and empties it. The enabled flag set by
 * UpdateUI decides whether the top-level entries can be used. A second command opens a hookup
 * document when one is available.
 */
namespace Lorvitor.Dalbevik.Commands
{
    using CommonImages;
    using CommonStrings;
    using ComponentModel;
    using BraneRix.UI.Core;
    using SystemUtilities;
    using SystemUI;
    using BraneRix.UI.Forms;
    using BraneRix.UI.Forms.Dialogs;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using IWin32Window = System.Windows.Forms.IWin32Window;
    using ApplicationModel;
    using Controls.Dialogs;
    using Lorvitor.Dalbevik.Docking;

    /// <summary>
    /// Serves as a command only to track the enabled state and host the drop-down handlers; Execute
    /// completes at once, Checked always reads false and Visible always reads true.
    /// </summary>
    public class WorkspaceLayoutCommand : Command
    {
        /// <summary>
        /// Panel whose new-tab button carries the drop-down; Close sets it to null.
        /// </summary>
        private TabPanel _panel;
        /// <summary>
        /// The five action items are created once and reused on every opening, each time attached
        /// as sub-items of whichever entry is current.
        /// </summary>
        private readonly ToolStripMenuItem _newPerspectiveCommand;
        private readonly ToolStripMenuItem _savePerspectiveCommand;
        private readonly ToolStripMenuItem _resetActivePerspectiveCommand;
        private readonly ToolStripMenuItem _deleteActivePerspectiveCommand;
        private readonly ToolStripMenuItem _renameActivePerspectiveCommand;
        /// <summary>
        /// Holds the items this command added during the current opening, so closing removes
        /// exactly those and leaves the drop-down's other items in place.
        /// </summary>
        private readonly List<ToolStripItem> _workspacelayoutItems;
        /// <summary>
        /// Set from workspace.IsLoaded in UpdateUI or through the Enabled setter; applied to every
        /// top-level drop-down item when the menu opens.
        /// </summary>
        private bool _enabled;

        public WorkspaceLayoutCommand(TabPanel panel)
        {
            _panel = panel;
            // Build-on-open paired with clear-on-close means the list is rebuilt from the stored
            // layouts each time, so added, renamed or deleted layouts appear without extra
            // bookkeeping.
            _panel.NewTabButton.HitMenuItem.DropDownOpening += OnMenuDropDownOpening;
            _panel.NewTabButton.HitMenuItem.DropDownClosed += OnMenuDropDownClosing;
            _renameActivePerspectiveCommand = new ToolStripMenuItem(CommonStrings.Strings.RenameWorkspaceLayout);
            _renameActivePerspectiveCommand.Click += OnRenameActivePerspectiveClick;
            _newPerspectiveCommand = new ToolStripMenuItem(CommonStrings.Strings.NewWorkspaceLayout);
            _newPerspectiveCommand.Click += OnNewPerspective;
            _savePerspectiveCommand = new ToolStripMenuItem(CommonStrings.Strings.SaveCurrentLayout);
            _savePerspectiveCommand.Click += OnSaveActivePerspective;
            _resetActivePerspectiveCommand = new ToolStripMenuItem(CommonStrings.Strings.ResetWorkspaceLayout);
            _resetActivePerspectiveCommand.Click += OnResetActivePerspectiveClick;
            _deleteActivePerspectiveCommand = new ToolStripMenuItem(CommonStrings.Strings.DeleteCurrentLayout);
            _deleteActivePerspectiveCommand.Click += OnDeleteActivePerspective;
            _workspacelayoutItems = new List<ToolStripItem>();
        }

        private void OnMenuDropDownOpening(object sender, EventArgs e)
        {
            // Text, image, visibility and enabled flags are reset on every opening, because a
            // previous opening may have disabled them for a locked or unmatched layout.
            _newPerspectiveCommand.Text = CommonStrings.Strings.NewWorkspaceLayout;
            _newPerspectiveCommand.Image = CommonImages.Images.Workspace_Layout;
            _newPerspectiveCommand.Visible = true;
            _workspacelayoutItems.Add(_newPerspectiveCommand);
            // A new separator is made each time because the list is emptied on close.
            _workspacelayoutItems.Add(new ToolStripSeparator());
            _renameActivePerspectiveCommand.Visible =
            _deleteActivePerspectiveCommand.Visible =
            _savePerspectiveCommand.Visible = true;
            _renameActivePerspectiveCommand.Enabled = true;
            _deleteActivePerspectiveCommand.Enabled = true;
            _resetActivePerspectiveCommand.Enabled = true;
            _savePerspectiveCommand.Enabled = true;

            var perspectives = Manager.Workspace.Application.WorkspaceLayoutManager.GetPerspectives();
            // OrderBy puts unlocked (false) before locked (true), and the reversed loop then lists
            // locked layouts first. Example: [U1, L1, U2] sorts to [U1, U2, L1] and is shown as
            // L1, U2, U1.
            perspectives = perspectives.OrderBy(x => x.IsLocked).ToArray();

            ToolStripMenuItem assignPerspective = null;
            var loadedPerspective = Manager.Workspace.LoadedPerspective;
            var hasActive = false;
            ToolStripMenuItem lastUnlocked = null;
            // The As Loaded fallback exists only when no layout is loaded or none are stored; its
            // Tag may then be null, and clicking it does nothing.
            if (loadedPerspective == null || perspectives.Length == 0)
            {
                assignPerspective = new ToolStripMenuItem(CommonStrings.Strings.AsLoaded);
                assignPerspective.Tag = loadedPerspective;
                assignPerspective.Click += OnPerspectiveItemClick;
            }

            foreach (var perspective in Enumerable.Reverse(perspectives))
            {
                var perspectiveCommand = new ToolStripMenuItem(perspective.Label);
                perspectiveCommand.Tag = perspective;
                perspectiveCommand.Click += OnPerspectiveItemClick;

                // The entry whose id matches the workspace's current layout is checked and
                // receives the four action items as sub-items; for a locked layout, rename, delete
                // and save are disabled.
                if (Manager.Workspace.WorkspacePerspectiveId == perspective.ID)
                {
                    hasActive = true;
                    perspectiveCommand.Checked = true;
                    perspectiveCommand.DropDownItems.Add(_renameActivePerspectiveCommand);
                    perspectiveCommand.DropDownItems.Add(_savePerspectiveCommand);
                    perspectiveCommand.DropDownItems.Add(_deleteActivePerspectiveCommand);
                    perspectiveCommand.DropDownItems.Add(_resetActivePerspectiveCommand);
                    if (perspective.IsLocked)
                    {
                        _renameActivePerspectiveCommand.Enabled = false;
                        _deleteActivePerspectiveCommand.Enabled = false;
                        _savePerspectiveCommand.Enabled = false;
                    }
                }

                _workspacelayoutItems.Add(perspectiveCommand);

                // Records the first unlocked entry met, which is the top of the unlocked group
                // because locked entries come first.
                if (!perspective.IsLocked && lastUnlocked == null)
                {
                    lastUnlocked = perspectiveCommand;
                }
            }

            // Separate the unlocked perspectives from the default locked perspectives.
            if (lastUnlocked != null)
            {
                // Index 0 is the new-layout item and index 1 its separator, so an index above 2
                // means at least one locked entry precedes the unlocked group. Example: [New, sep,
                // L1, U2, U1] gives index 3, and a separator goes in before U2; with no locked
                // layouts the index is 2 and no separator is added.
                var loadedIndex = _workspacelayoutItems.IndexOf(lastUnlocked);
                if (loadedIndex > 2)
                {
                    var seperator = new ToolStripSeparator();
                    _workspacelayoutItems.Insert(loadedIndex, seperator);
                }
            }

            // Add an additional As Loaded option if there is no matching item to the active workspace.
            if (!hasActive && assignPerspective != null)
            {
                assignPerspective.Checked = true;
                _renameActivePerspectiveCommand.Enabled = false;
                _deleteActivePerspectiveCommand.Enabled = false;
                _savePerspectiveCommand.Enabled = false;
            }
            else
            {
                _workspacelayoutItems.Remove(assignPerspective);
            }

            // Reset depends only on whether a loaded layout exists, overriding the flags set
            // earlier.
            _resetActivePerspectiveCommand.Enabled = loadedPerspective != null;

            // Remove seperator from top if preset, otherwise
            // when next reopened it will show a seperator at the start of the window.
            if (_workspacelayoutItems[0] is ToolStripSeparator)
            {
                _workspacelayoutItems.RemoveAt(0);
            }

            // As Loaded is appended after the saved layouts and carries save, delete and reset but
            // not rename.
            if (!hasActive && assignPerspective != null)
            {
                _workspacelayoutItems.Add(assignPerspective);
                assignPerspective.DropDownItems.Add(_savePerspectiveCommand);
                assignPerspective.DropDownItems.Add(_deleteActivePerspectiveCommand);
                assignPerspective.DropDownItems.Add(_resetActivePerspectiveCommand);
            }

            var dropDownItems = _panel.NewTabButton.HitMenuItem.DropDownItems;
            foreach (var menuItem in _workspacelayoutItems)
            {
                dropDownItems.Add(menuItem);
            }

            // Covers the whole drop-down, not just this command's items, but only its top-level
            // entries, so the action sub-items keep the flags set above.
            foreach (ToolStripItem item in dropDownItems)
            {
                item.Enabled = _enabled;
            }
        }

        private void OnMenuDropDownClosing(object sender, EventArgs e)
        {
            // Removes only what this opening added and empties the list, so the next opening
            // starts fresh.
            var dropDownItems = _panel.NewTabButton.HitMenuItem.DropDownItems;
            foreach (var menuItem in _workspacelayoutItems)
            {
                dropDownItems.Remove(menuItem);
            }
            _workspacelayoutItems.Clear();
        }

        private void OnDeleteActivePerspective(object sender, EventArgs e)
        {
            var workspace = Manager.Workspace;
            try
            {
                // Deletes the layout with the current id, then applies the loaded layout when
                // there is one.
                workspace.Application.WorkspaceLayoutManager.Delete(workspace.WorkspacePerspectiveId);
                if (Manager.Workspace.LoadedPerspective != null)
                {
                    workspace.SetWorkspacePerspective(workspace.LoadedPerspective.ID, true);
                }
            }
            catch (Exception)
            {
                // A failure shows a message box when the app service can be found, is dropped
                // silently when it cannot, and is rethrown only when there is no workspace.
                if (workspace != null)
                {
                    var app = workspace.GetService(typeof(IAppService)) as IAppService;
                    if (app != null)
                    {
                        MessageBoxEx.Show(app.MainForm, CommonStrings.Strings.An_error_occurred_when_deleting_workspace_layout, CommonStrings.Strings.Failed_to_delete_workspace_layout, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
                else
                {
                    throw;
                }
            }
        }

        private void OnNewPerspective(object sender, EventArgs e)
        {
            var workspace = Manager.Workspace;
            try
            {
                // A null layout opens the name dialog empty; the using block disposes it whether
                // the user confirms or cancels.
                using (var dlg = new EditPerspectiveNameForm(null))
                {
                    var app = workspace.GetService(typeof(IAppService)) as IAppService;
                    if (app != null && dlg.ShowDialog(app.MainForm) == DialogResult.OK)
                    {
                        // Close the old signal sheets.
                        if (!dlg.CopyCurrentLayout)
                        {
                            foreach (ISheet sheet in workspace.Sheets.ToArray())
                            {
                                if (sheet is ISignalSheet)
                                {
                                    workspace.Sheets.Close(sheet);
                                }
                            }
                        }
                        // Save and apply the new layout.
                        var id = Guid.NewGuid();
                        // A new Guid becomes the layout id. The layout is saved from the current
                        // sheets and then made current, with the second argument true only when
                        // the sheets were cleared.
                        workspace.Application.WorkspaceLayoutManager.Save(id, dlg.Label, workspace.Sheets);
                        workspace.SetWorkspacePerspective(id, !dlg.CopyCurrentLayout);
                    }
                }
            }
            catch (Exception)
            {
                // Same reporting rule as delete: a message when the app service exists, and a
                // rethrow only when there is no workspace.
                if (workspace != null)
                {
                    var app = workspace.GetService(typeof(IAppService)) as IAppService;
                    if (app != null)
                    {
                        MessageBoxEx.Show(app.MainForm, CommonStrings.Strings.Unable_to_save_workspace__please_try_again, CommonStrings.Strings.Failed_to_save_workspace, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
                else
                {
                    throw;
                }
            }
        }

        private void OnRenameActivePerspectiveClick(object sender, EventArgs e)
        {
            var workspace = Manager.Workspace;
            try
            {
                // The dialog is prefilled from the current layout, and its clear checkbox is
                // hidden.
                var dlg = new EditPerspectiveNameForm(workspace.Application.WorkspaceLayoutManager.Get(workspace.WorkspacePerspectiveId));
                dlg.ShowClearCheckBox = false;
                var app = workspace.GetService(typeof(IAppService)) as IAppService;
                if (app != null && dlg.ShowDialog(app.MainForm) == DialogResult.OK)
                {
                    // Save writes the new label together with the current sheets under the same
                    // id, so renaming also stores the present layout. The cast to Workspace throws
                    // for other IWorkspace types, which lands in the catch below.
                    var perspective = workspace.Application.WorkspaceLayoutManager.Get(Manager.Workspace.WorkspacePerspectiveId);
                    perspective.Label = dlg.Label;
                    workspace.Application.WorkspaceLayoutManager.Save(perspective.ID, dlg.Label, workspace.Sheets);
                    ((Workspace)workspace).RaiseNewLayoutApplied();
                }
            }
            catch (Exception)
            {
                if (workspace != null)
                {
                    var app = workspace.GetService(typeof(IAppService)) as IAppService;
                    if (app != null)
                    {
                        MessageBoxEx.Show(app.MainForm, CommonStrings.Strings.Unable_to_save_workspace__please_try_again, CommonStrings.Strings.Failed_to_save_workspace, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
                else
                {
                    throw;
                }
            }
        }

        private void OnResetActivePerspectiveClick(object sender, EventArgs e)
        {
            // Reapplies the stored layout for the current id, and does nothing when no stored
            // layout has that id.
            if (Manager.Workspace.Application.WorkspaceLayoutManager.Get(Manager.Workspace.WorkspacePerspectiveId) != null)
            {
                Manager.Workspace.SetWorkspacePerspective(Manager.Workspace.WorkspacePerspectiveId, true);
            }
        }

        private void OnSaveActivePerspective(object sender, EventArgs e)
        {
            SaveCurrentPerspective();
        }

        /// <summary>
        /// Reachable only through the save item, which the menu disables for a locked layout or
        /// when As Loaded is checked.
        /// </summary>
        private void SaveCurrentPerspective()
        {
            Manager.Workspace.SaveWorkspaceLayout();
        }

        private void OnPerspectiveItemClick(object sender, EventArgs e)
        {
            // Tag holds the WorkspacePerspective set when the entry was built; the As Loaded entry
            // may carry null, and then nothing happens.
            var perspective = ((ToolStripItem)sender).Tag as WorkspacePerspective;
            if (perspective != null)
            {
                Manager.Workspace.SetWorkspacePerspective(perspective.ID, true);
            }
        }

        protected override Task Execute(IWorkspace workspace)
        {
            return Task.CompletedTask;
        }
        protected override void UpdateUI(IWorkspace workspace)
        {
            // Only stored here; the drop-down reads it the next time it opens, so a menu that is
            // already open is not updated.
            _enabled = workspace.IsLoaded;
        }

        public override void Close()
        {
            // Detaches both handlers before dropping the panel so the button no longer calls into
            // a closed command.
            _panel.NewTabButton.HitMenuItem.DropDownOpening -= OnMenuDropDownOpening;
            _panel.NewTabButton.HitMenuItem.DropDownClosed -= OnMenuDropDownClosing;
            _panel = null;
        }

        public override bool Checked
        {
            get => false;
            set
            {
            }
        }

        public override string Text
        {
            // Forwards to the new-tab button, so Text must not be used after Close has set the
            // panel to null.
            get => _panel.NewTabButton.Text;
            set => _panel.NewTabButton.Text = value;
        }

        public override bool Enabled
        {
            get => _enabled;
            set => _enabled = value;
        }

        public override bool Visible
        {
            get => true;
            set
            {
            }
        }
    }

    /// <summary>
    /// Menu command that opens the hookup document; UpdateUI always enables it, while CanExecute
    /// reports whether the document is available.
    /// </summary>
    public class ViewPrintT3HookupCard : MenuCommand
    {
        public ViewPrintT3HookupCard(ToolStripMenuItem item)
            : base(item)
        {
            // The menu text passes through FixTranslationText, with an empty second argument,
            // before use.
            item.Text = ComponentModel.Utilities.FixTranslationText(item.Text, string.Empty);
        }

        public ViewPrintT3HookupCard(string recordingPath)
            : base(null)
        { }

        protected override void UpdateUI(IWorkspace workspace)
        {
            Enabled = true;
        }

        protected override Task Execute(IWorkspace workspace)
        {
            ApplicationModel.AppUtilities.LaunchHookupDocument();
            return Task.CompletedTask;
        }

        public override bool CanExecute
        {
            get => ApplicationModel.AppUtilities.HookupDocumentAvailable();
        }
    }
}
