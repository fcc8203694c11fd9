/*
 * Lists a workspace's recording periods in a drop-down button and lets the user pick the active
 * one. Setting Workspace subscribes to the workspace's period and loading events and shows the
 * active period's name as the button text. The menu is rebuilt from the period list on each
 * opening, with the active period checked. A click hands the chosen period back to the workspace,
 * whose ActivePeriodChanged event then updates the text.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using BraneRix.ComponentModel;

namespace BraneRix.Viewer.Controls
{
    public class PeriodDropdownButton : ToolStripDropDownButton
    {
        private IWorkspace _workspace;
        private IContainer components;

        public PeriodDropdownButton()
        {
            // Items are built on each opening rather than once, so the menu shows the period list
            // as it stands at that moment.
            this.DropDownOpening += new EventHandler(OnOpening);
        }

        private void OnOpening(object sender, EventArgs e)
        {
            if (_workspace != null)
            {
                // Clearing first stops items from a previous opening from piling up; with no
                // workspace the old items stay as they were.
                this.DropDown.Items.Clear();
                foreach (RecordingPeriod period in _workspace.Periods.Periods)
                {
                    ToolStripMenuItem item = new ToolStripMenuItem(period.Name);
                    // The period rides in Tag so OnItemClick can recover it from the clicked item.
                    item.Tag = period;
                    // A CompareTo result of zero marks the active period, and only that item gets
                    // a check mark.
                    if (period.CompareTo(_workspace.Periods.Active) == 0)
                    {
                        item.Checked = true;
                    }
                    item.Click += new EventHandler(OnItemClick);
                    this.DropDown.Items.Add(item);
                }
            }
        }

        private void OnItemClick(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item != null)
            {
                RecordingPeriod period = item.Tag as RecordingPeriod;
                // Both checks must pass: a foreign Tag or a workspace set to null since the menu
                // opened makes the click do nothing.
                if (period != null && _workspace != null)
                {
                    _workspace.Periods.SetActivePeriod(period);
                }
            }
        }

        public IWorkspace Workspace
        {
            get
            {
                return _workspace;
            }
            set
            {
                // Assigning the same workspace again does nothing, so handlers are not added twice
                // to it.
                if (_workspace != value)
                {
                    if (_workspace != null)
                    {
                        // Handlers come off the old workspace before the swap so it no longer
                        // drives this button's text.
                        _workspace.Periods.ActivePeriodChanged -= new EventHandler(_workspace_ActivePeriodChanged);
                        _workspace.LoadingFinished -= new EventHandler<RecordingArgs>(_workspace_LoadingFinished);
                    }
                    _workspace = value;
                    // Setting Workspace to null leaves the current Text unchanged.
                    if (_workspace != null)
                    {
                        _workspace.Periods.ActivePeriodChanged += new EventHandler(_workspace_ActivePeriodChanged);
                        // LoadingFinished is only watched while the workspace is still loading;
                        // the handler unsubscribes itself once it fires.
                        if (!_workspace.IsLoaded)
                        {
                            _workspace.LoadingFinished += new EventHandler<RecordingArgs>(_workspace_LoadingFinished);
                        }
                        if (_workspace.Periods.Active != null)
                        {
                            Text = _workspace.Periods.Active.Name;
                        }
                        else
                        {
                            Text = string.Empty;
                        }
                    }
                }
            }
        }

        void _workspace_LoadingFinished(object sender, RecordingArgs e)
        {
            _workspace.LoadingFinished -= new EventHandler<RecordingArgs>(_workspace_LoadingFinished);
            Text = _workspace.Periods.Active != null ? _workspace.Periods.Active.Name : string.Empty;
        }

        void _workspace_ActivePeriodChanged(object sender, EventArgs e)
        {
            Text = _workspace.Periods.Active.Name;
        }

        #region IDisposable Members

        /// <summary>
        /// Releases the unmanaged resources used by the object and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">Determines whether to release managed resources (<b>true</b>) or not (<b>false</b>).</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
