using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.DataEngine;
using BraneRix.ReportEngine;
using BraneRix.UI.Core;

using BraneRix.UI.Forms;
using BraneRix.TXReportingSheets;
namespace BraneRix.ReportingSheets
{
    /// <summary>
    /// The report menu: one menu Entry per registered workspace.
    /// </summary>
    public partial class ReportViewerSheetPlugin : IWorkspaceAddin
    {
        #region Contents

        /// <summary>
        /// One Entry per Register call; Unregister finds and removes an entry by matching its
        /// workspace reference.
        /// </summary>
        private readonly List<Entry> _entries = new List<Entry>();
        
        #endregion

        #region Register - Unregister

        /// <summary>
        /// The Register method is called after the Workspace has been created and the UI is
        /// ready to add additional UI elements for this plugin.
        /// </summary>
        /// <param name="workspace">
        /// A reference to the workspace. To read the current file, you can query the Workspace.
        /// FilePath and IsLoaded.
        /// </param>
        /// <param name="menuService"></param>
        public void Register(IWorkspace workspace, IMenuService menuService)
        {
            Entry entry = new Entry(workspace, menuService);
            _entries.Add(entry);
        }

        /// <summary>
        /// Called prior to disposing a workspace.
        /// </summary>
        /// <param name="workspace"></param>
        public void Unregister(IWorkspace workspace)
        {
            // The break right after Remove is required, because continuing to enumerate a List
            // after modifying it throws; only the first matching entry is removed.
            foreach (Entry item in _entries)
            {
                if (item.Workspace == workspace)
                {
                    item.Unregister();
                    _entries.Remove(item);
                    break;
                }
            }
        }

        #endregion

    }
}
