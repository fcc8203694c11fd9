/*
 * Shows the workspace's recording periods as a tool strip drop-down whose text is the active
 * period's name. The menu is rebuilt each time it opens, with the active period checked and each
 * item tagged with its period; clicking an item makes that period active. Assigning Workspace
 * moves the ActivePeriodChanged subscription to the new workspace. If that workspace has not
 * finished loading, the button waits once for LoadingFinished to fill in the text.
 */
namespace BraneRix.Viewer.Controls {
    using System.Windows.Forms;
    using BraneRix.ComponentModel;
    using System.Collections.Generic;

    public class PeriodDropdownButton : ToolStripDropDownButton {
        IWorkspace _workspace;
        System.ComponentModel.IContainer components;

        public PeriodDropdownButton() {
            InitializeComponent();
            DropDownOpening += OnOpening;
        }

        /// <summary>
        /// Without a workspace the previous items are left in place.
        /// </summary>
        void OnOpening(object sender, System.EventArgs e) {
            if (_workspace != null) {
                DropDown.Items.Clear();
                List<ToolStripMenuItem> items = new List<ToolStripMenuItem>();
                foreach (RecordingPeriod period in _workspace.Periods) {
                    ToolStripMenuItem item = new ToolStripMenuItem(period.Name);
                    item.Tag = period;
                    // Matching uses CompareTo rather than reference equality.
                    if (period.CompareTo(_workspace.ActivePeriod) == 0) {
                        item.Checked = true;
                    }
                    item.Click += OnItemClick;
                    items.Add(item);
                }
                DropDown.Items.AddRange(items.ToArray());
            }
        }

        /// <summary>
        /// The period travels in the Tag that was set when the menu was built.
        /// </summary>
        void OnItemClick(object sender, System.EventArgs e) {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item != null) {
                RecordingPeriod period = item.Tag as RecordingPeriod;
                if (period != null && _workspace != null) {
                    _workspace.ActivePeriod = period;
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
        }

        /// <summary>
        /// Assigning the same workspace again does nothing. Unhooking the old workspace first keeps
        /// a replaced workspace from updating this button.
        /// </summary>
        public IWorkspace Workspace {
            get { return _workspace; }
            set {
                if (_workspace != value) {
                    if (_workspace != null) {
                        _workspace.ActivePeriodChanged -= _workspace_ActivePeriodChanged;
                        _workspace.LoadingFinished -= _workspace_LoadingFinished;
                    }

                    _workspace = value;

                    if (_workspace != null) {
                        _workspace.ActivePeriodChanged += _workspace_ActivePeriodChanged;

                        // Only a workspace that is still loading gets the one-shot LoadingFinished
                        // handler, which removes itself when it runs.
                        if (!_workspace.IsLoaded) {
                            _workspace.LoadingFinished += new System.EventHandler<RecordingArgs>(_workspace_LoadingFinished);
                        }
                        if (_workspace.ActivePeriod != null) {
                            Text = _workspace.ActivePeriod.Name;
                        } else {
                            Text = string.Empty;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unsubscribes itself so it runs once per assignment. Unlike the period-changed handler,
        /// it leaves Text alone when no period is active.
        /// </summary>
        void _workspace_LoadingFinished(object sender, RecordingArgs e) {
            _workspace.LoadingFinished -= _workspace_LoadingFinished;
            if (_workspace.ActivePeriod != null) {
                Text = _workspace.ActivePeriod.Name;
            }
        }

        void _workspace_ActivePeriodChanged(object sender, System.EventArgs e) {
            if (_workspace != null && _workspace.ActivePeriod != null) {
                Text = _workspace.ActivePeriod.Name;
            } else {
                Text = string.Empty;
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        void InitializeComponent() {
            components = new System.ComponentModel.Container();
        }
    }
}
