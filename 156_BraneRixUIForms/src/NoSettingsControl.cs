using System;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel.UI;

namespace BraneRix.UI.Forms
{
    /// <summary>
    /// The pane the protocol editor shows for a detector without settings, as BraneRix.UI.Forms.NoSettingsControl:
    /// NoSettingsControl, built in Core. The editor wraps each pane in its
    /// DetectorPropertyPageHost, which hands its task and pane members on to the page: this page has no settings to
    /// apply or close, keeps what it is given, and may be removed from the protocol like any step.
    /// </summary>
    public class NoSettingsControl : BraneRix.ReportingSheets.NoSettingsControl, ITaskControl, ITaskPaneActions
    {
        public event EventHandler DataSourceChanged;

        public object DataSource { get; set; }

        public IWorkspace Workspace { get; set; }

        public bool Closing() => true;

        public void Apply()
        {
        }

        public void RaiseDataSourceChangedEvent() => DataSourceChanged?.Invoke(this, EventArgs.Empty);

        public bool CanClose => true;

        public bool HasInfo => false;

        public int HelpID => 0;

        public bool ShowNumber => true;

        public bool CanCollapse => true;
    }
}
