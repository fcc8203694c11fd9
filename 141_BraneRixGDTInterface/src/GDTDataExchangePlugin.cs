/*
 * Plugs GDT data exchange into the application: it creates the GDT exchange and its options
 * control from settings, and manages one library group per workspace. On Register it first removes
 * any existing GDT library group by its fixed Guid. Only when the application's current exchange
 * is a GDTDataExchange does it add a new group and track the workspace in a WorkspaceEntry. That
 * entry waits for the workspace's first LoadingFinished; if a recording was loaded, it
 * re-initializes exchange input and reports the recording's subject as reviewed.
 */
using System.Collections.Generic;
using System.Linq;
using BraneRix.UI.Forms;
using Lorvitor.ApplicationModel;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using BraneRix.Statistics;

namespace BraneRix.GDTInterface
{
    /// <summary>
    /// Класс GDT.
    /// </summary>
    public class GDTDataExchangePlugin : DataExchangePlugin, IWorkspaceAddin
    {
        public override string ID { get { return "TelmeTec.GDTDataExchange"; } }
        public override string Name { get { return Strings.GDTDataExchange; } }


        /// <summary>
        /// The settings object is cast with "as", so any object that is not SettingsProperties
        /// reaches GDTDataExchange as null.
        /// </summary>
        public override IDataExchange CreateExchangeInterface(IApplication application, object properties)
        {
            return new GDTDataExchange(application, properties as SettingsProperties);
        }

        public override Control CreateExchangeProperties(IApplication application, object properties)
        {
            return new GDTOptionsControl(application, properties as SettingsProperties);
        }

        /// <summary>
        /// Holds one WorkspaceEntry per workspace that passed Register's GDT check; Unregister
        /// drops entries from it.
        /// </summary>
        private List<WorkspaceEntry> _workspaceEntries = new List<WorkspaceEntry>();

        private class WorkspaceEntry
        {
            private readonly IWorkspace _workspace;
            public IWorkspace Workspace { get { return _workspace; } }

            public WorkspaceEntry(IWorkspace workspace)
            {
                _workspace = workspace;
                _workspace.LoadingFinished += _workspace_LoadingFinished;
            }

            /// <summary>
            /// The handler detaches itself first, so it runs at most once per entry, for the first
            /// load after registration only.
            /// </summary>
            private void _workspace_LoadingFinished(object sender, RecordingArgs e)
            {
                _workspace.LoadingFinished -= _workspace_LoadingFinished;
                // The active exchange is checked again at load time, so input is only touched
                // while a GDTDataExchange is still active.
                if (_workspace.Application.DataExchange == null || !(_workspace.Application.DataExchange is GDTDataExchange)) return;
                if (e.Recording != null)
                {
                    _workspace.Application.DataExchange.InitializeInput();
                    _workspace.Application.DataExchange.SubjectReviewed(e.Recording.Info.SubjectInfo);

                }
            }

        }

        public void Register(IWorkspace workspace, IMenuService menuService)
        {
            if (workspace != null)
            {
                // Removal comes before the type check, so a GDT group from an earlier registration
                // disappears even when another exchange is now active, and repeated calls do not
                // stack groups.
                workspace.Application.RecordingIndexer.LibraryManager.RemoveGroup(GDTLibraryGroup.GdtLibraryGuid);

                if (workspace.Application.DataExchange == null || !(workspace.Application.DataExchange is GDTDataExchange)) return;
                
                workspace.Application.RecordingIndexer.LibraryManager.AddCustomGroup(new GDTLibraryGroup(workspace.Application.DataExchange));

                var entry = new WorkspaceEntry(workspace);

                _workspaceEntries.Add(entry);
            }
        }



        /// <summary>
        /// Matches by reference and removes only the first hit; an unknown or null workspace leaves
        /// the list unchanged.
        /// </summary>
        public void Unregister(IWorkspace workspace)
        {
            // 1. suche die workspace in den vorhandenen

            var entry = _workspaceEntries.FirstOrDefault(e => workspace == e.Workspace);

            // 2. entferne die gefundenen eintraege
            if (entry != null)
            {
                _workspaceEntries.Remove(entry);
            }
        }
    }
}
