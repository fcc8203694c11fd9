/*
 * Shows a modal feedback dialog owned by the main window. When the user confirms with OK, it sends
 * the entered comments to Server.ReportFeedback, together with a fixed product name, the program
 * version and the local standard time zone name. A null or empty reply, or any exception from the
 * call, is reported in a warning box; a successful send shows nothing.
 */
using System;
using System.Windows.Forms;
using BraneRix.UI.Core;
using BraneRix.UI.Data;
using BraneRix.UI.Forms;
using BraneRix.ComponentModel;
using BraneRix.WebClients.S1;
using BraneRix.DataEngine;
using log4net;
using CommandManager = BraneRix.UI.Core.CommandManager;
using Command = BraneRix.UI.Core.Command;
using BraneRix.Viewer.Dialogs;
using ViewerConstants = BraneRix.UI.Core.UIConstants;

namespace BraneRix.Viewer
{
    public class GiveFeedbackCommand : MenuCommand
    {
        private WorkspaceWindow _mainForm;

        public GiveFeedbackCommand(ToolStripMenuItem item, WorkspaceWindow mainForm) : base(item)
        {
            _mainForm = mainForm;
        }

        protected override void Execute(IWorkspace workspace)
        {
            // The using block disposes the dialog after its Comments are read, including when
            // reporting throws.
            using (GiveFeedbackDialog info = new GiveFeedbackDialog(workspace))
            {
                DialogResult result = info.ShowDialog(_mainForm);
                if (result == DialogResult.OK)
                {
                    try
                    {
                        string status = Server.ReportFeedback("NeuroScore", Program.GetVersion(), System.TimeZone.CurrentTimeZone.StandardName, info.Comments);
                        // Success means only that the reply string is non-empty; its content is
                        // not inspected.
                        bool success = !String.IsNullOrEmpty(status);

                        if (!success)
                        {
                            MessageBox.Show(_mainForm, Resources.Strings.FeedbackError, Resources.Strings.Feedback, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Here the exception text becomes the message and the feedback-error
                        // resource becomes the caption, the reverse of the empty-reply box above.
                        MessageBox.Show(_mainForm, ex.Message, Resources.Strings.FeedbackError, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
            }

        }
    }
}
