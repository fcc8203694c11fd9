/*
 * Registers the VLink exchange as a data-exchange plugin and hooks workspaces so that, once a
 * recording finishes loading, its subject is removed from the VLink schedule. Register drops the
 * VLink library group and, only when the active exchange is a VLinkDataExchange, adds a new group
 * and tracks the workspace. Unregister stops tracking the workspace.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.UI.Core;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Windows.Forms;
using Lorvitor.CommonStrings;

namespace BraneRix.VLINKInterface
{
    public class VLinkDataExchangePlugin : DataExchangePlugin, IWorkspaceAddin
    {
        /// <summary>
        /// One entry per registered workspace; FindEntry matches entries by reference.
        /// </summary>
        private List<WorkspaceEntry> _workspaceEntries = new List<WorkspaceEntry>();

        public override string ID
        {
            get
            {
                return "BraneRix.VLinkInterface";
            }
        }

        public override string Name
        {
            get { return Strings.VLink_InterfaceName; }
        }

        public override IDataExchange CreateExchangeInterface(IApplication application, object properties)
        {
            // Properties that are not SettingsProperties are passed on as null.
            return new VLinkDataExchange(application,properties as SettingsProperties);
        }

        public override Control CreateExchangeProperties(IApplication application, object properties)
        {
            return new VLinkOptionsControl(properties as SettingsProperties);
        }

        public void Register(IWorkspace workspace, IMenuService menuService)
        {
            if (workspace != null)
            {
                // Remove existing library group
                workspace.Application.RecordingIndexer.LibraryManager.RemoveGroup(VLinkLibraryGroup.VLinkLibraryGuid);

                // The old group has already been removed for every workspace; a new one is added
                // only for a VLink exchange.
                if (workspace.Application.DataExchange == null)
                    return;
                if (!(workspace.Application.DataExchange is VLinkDataExchange))
                    return;

                workspace.Application.RecordingIndexer.LibraryManager.AddCustomGroup(new VLinkLibraryGroup(workspace.Application.DataExchange));

                WorkspaceEntry entry = new WorkspaceEntry(workspace);
                _workspaceEntries.Add(entry);
            }
        }

        public void Unregister(IWorkspace workspace)
        {
            WorkspaceEntry entry = FindEntry(workspace);
            if (entry != null)
            {
                _workspaceEntries.Remove(entry);
            }
        }

        private WorkspaceEntry FindEntry(IWorkspace workspace)
        {
            foreach (WorkspaceEntry entry in _workspaceEntries)
            {
                if (workspace == entry.Workspace)
                    return entry;
            }
            return null;
        }

        private class WorkspaceEntry
        {
            private IWorkspace _workspace;

            public WorkspaceEntry(IWorkspace workspace)
            {
                _workspace = workspace;
                // The handler unsubscribes itself on its first call, so each entry acts on one
                // load only.
                _workspace.LoadingFinished += _workspace_LoadingFinished;
            }

            private void _workspace_LoadingFinished(object sender, RecordingArgs e)
            {
                _workspace.LoadingFinished -= _workspace_LoadingFinished;
                if (_workspace.Application.DataExchange == null)
                    return;
                if (!(_workspace.Application.DataExchange is VLinkDataExchange))
                    return;

                // Only a load that produced a recording rebuilds the subject lists and then
                // deletes that subject's schedule entry by study number.
                if (e.Recording != null)
                {
                    _workspace.Application.DataExchange.InitializeInput();
                    _workspace.Application.DataExchange.SubjectReviewed(e.Recording.Info.SubjectInfo);
                }
            }

            public IWorkspace Workspace
            {
                get { return _workspace; }
            }
        }
    }
}
