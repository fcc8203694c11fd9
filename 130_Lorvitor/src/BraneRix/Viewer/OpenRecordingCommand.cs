/*
 * Lets the user pick a recording through the workspace's IRecordingBrowser service and opens it:
 * into this workspace when none is loaded, or through the application when one already is. A
 * recording locked by another user produces a warning. Any exception during browsing or opening
 * shows a generic warning and is logged with its message and stack trace. The menu item is always
 * enabled.
 */
using System;
using System.Windows.Forms;
using System.Security.Permissions;
using BraneRix.UI.Core;
using BraneRix.ComponentModel;
using BraneRix.UI.Forms.Pages;
using BraneRix.UI.Forms;
using BraneRix.Viewer.Properties;
using System.Windows.Forms.Design;
using BraneRix.Statistics.AssessmentEngine;
using BraneRix.UI.Forms.Dialogs;
using BraneRix.DataEngine;
using BraneRix.WebClients.Gateway.Models;
using BraneRix.UI.Forms.Wizards;
using BraneRix.Statistics.SummaryEngine;
using BraneRix.Viewer.Reports.Types;

namespace BraneRix.Viewer
{
    public class OpenRecordingCommand : MenuCommand
    {
        public OpenRecordingCommand(ToolStripMenuItem item) : base(item) { }
     
        protected override void UpdateUI(IWorkspace workspace)
        {
            Enabled = true;
        }

        protected override void Execute(IWorkspace workspace)
        {
            try
            {
                
                IRecordingBrowser browser = (IRecordingBrowser)workspace.GetService(typeof(IRecordingBrowser));
                IScanResult result = browser.BrowseForRecording();
                
                // A null result from the browser opens nothing but still reaches the lock check
                // below.
                if (result != null)
                {
                    if (workspace.IsLoaded)
                        workspace.Application.Open(result);
                    else
                        workspace.Open(result);

                }
                if (workspace.OpenStatus == OpenStatus.LockedByUser)
                {
                    System.Windows.Forms.MessageBox.Show(null, global::BraneRix.CommonStrings.Strings.CantOpenRecordingBecauseInUseElseWhere,global::BraneRix.CommonStrings.Strings.CantOpenRecording, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Resources.Strings.CouldNotOpenRecording,Resources.Strings.WarningCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Logging goes through the workspace's Logger, so it runs only when a workspace is
                // present.
                if (workspace != null)
                    workspace.Logger.Error(ex.Message, "workspace", ex.StackTrace);
            }
          
        }
    }
}
