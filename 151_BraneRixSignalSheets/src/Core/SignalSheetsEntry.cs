/*
 * Per-workspace state for the signal sheet plugin. It holds the workspace and menu service. It
 * listens to LoadingFinished until the first load completes, and its handlers open the signal
 * management dialogs and the signal selection task window by their ids.
 */
using Lorvitor.ApplicationModel;


namespace BraneRix.SignalSheets.Core
{
    internal class SignalSheetsEntry 
    {
        public SignalSheetsEntry(IWorkspace workspace, IMenuService menuService)
        {
            _workspace = workspace;
            _workspace.LoadingFinished += new System.EventHandler<RecordingArgs>(OnSettingsLoad);
            _menuService = menuService;
        }

        public IWorkspace Workspace => _workspace;

        public void Unregister()
        {
            // A new delegate over the same instance and method compares equal to the one
            // subscribed, so this removes the handler. Afterward the entry no longer holds its
            // workspace.
            _workspace.LoadingFinished -= new System.EventHandler<RecordingArgs>(OnSettingsLoad);
            _workspace = null;
            _menuService = null;
        }

        private void OnSettingsLoad(object sender, RecordingArgs e)
        {
            // The handler unsubscribes itself, so it runs for only the first load.
            _workspace.LoadingFinished -= new System.EventHandler<RecordingArgs>(OnSettingsLoad);
        }

        private void OnAddReferencedSignal(object sender, System.EventArgs e)
        {
            _workspace.Dialogs.Show(DialogID.ManageSignals);
        }

        private void OnAddDerivedSignal(object sender, System.EventArgs e)
        {
            _workspace.Dialogs.Show(DialogID.AddDerivedSignal, null);
        }

        private void OnManageSignals(object sender, System.EventArgs e)
        {
            _workspace.TaskWindows.Show("BraneRix.SelectSignals");
        }

        private IWorkspace _workspace;
        private IMenuService _menuService;
    }
}
