/*
 * Connects a VLink data exchange to the host application. As a plugin it reports a fixed ID and a
 * localized name, and builds the exchange and its options control from a settings object. As a
 * workspace addin, Register resets a recording-indexer group and, only when the application's
 * exchange is a VLinkDataExchange, adds a VLinkLibraryGroup and tracks the workspace in an entry.
 * Each entry waits for its workspace's first LoadingFinished event and passes that recording's
 * subject to the exchange. Unregister drops the tracked entry.
 */
using System;
using System.Collections.Generic;
using BraneRix.ComponentModel;
using System.Windows.Forms;
using BraneRix.CommonStrings;

namespace BraneRix.VLINKInterface
{
    public class GDTDataExchangePlugin :  DataExchangePlugin, IWorkspaceAddin
    {
        public override string ID
        {
            get { return "BraneRix.VLinkInterface"; }
        }

        public override string Name
        {
            get { return Strings.VLink_InterfaceName; }
        }


        public override IDataExchange CreateExchangeInterface(BraneRix.ComponentModel.IApplication application, object properties)
        {
            // If properties is not a SettingsProperties, the as cast passes null to the exchange.
            return new VLinkDataExchange(application, properties as SettingsProperties);
        }

        public override Control CreateExchangeProperties(BraneRix.ComponentModel.IApplication application, object properties)
        {
            return new VLinkOptionsControl(properties as SettingsProperties);
        }


        #region IWorkspaceAddin Members
        public void Register(IWorkspace workspace, IMenuService menuService)
        {

            if (workspace != null)
            {
                // The group is removed before the type check below, so it is cleared even when the
                // exchange is not a VLinkDataExchange.
                workspace.Application.RecordingIndexer.RemoveGroup(new Guid("47278B43-8B93-4cc9-92F5-EAFDE16F1F20"));

                // Returning here leaves the workspace untracked, so Unregister later finds no
                // entry for it.
                if (workspace.Application.DataExchange == null ||
                    !(workspace.Application.DataExchange is VLinkDataExchange))
                    return;

                workspace.Application.RecordingIndexer.AddCustomGroup(new VLinkLibraryGroup(workspace.Application.DataExchange));

                WorkspaceEntry entry = new WorkspaceEntry(workspace);
                _workspaceEntries.Add(entry);
            }
        }

        public void Unregister(IWorkspace workspace)
        {
            // Entries are matched by reference, and a workspace with no entry is ignored.
            WorkspaceEntry entry = FindEntry(workspace);
            if (entry != null)
            {
                _workspaceEntries.Remove(entry);
            }

        }
        #endregion

        private WorkspaceEntry FindEntry(IWorkspace workspace)
        {
            foreach (WorkspaceEntry entry in _workspaceEntries)
            {
                if (workspace == entry.Workspace)
                    return entry;
            }

            return null;
        }

        List<WorkspaceEntry> _workspaceEntries = new List<WorkspaceEntry>();

        class WorkspaceEntry
        {
            IWorkspace _workspace;
            public  WorkspaceEntry(IWorkspace workspace)
            {
                _workspace = workspace;

                _workspace.LoadingFinished += new EventHandler<RecordingArgs>(_workspace_LoadingFinished);                
            }

            void _workspace_LoadingFinished(object sender, RecordingArgs e)
            {
                // Detaching first means the handler acts only on the first load after
                // registration.
                _workspace.LoadingFinished -= new EventHandler<RecordingArgs>(_workspace_LoadingFinished);

                // The exchange is checked again because it may have changed since Register ran.
                if (_workspace.Application.DataExchange == null || !(_workspace.Application.DataExchange is VLinkDataExchange))
                    return;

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
