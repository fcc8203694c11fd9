/*
 * Collects a comment from the user in a modal dialog owned by the main window, then reports it
 * through the feedback gateway together with the application name, version and standard time-zone
 * name. Cancelling the dialog sends nothing. A false result from the report and an exception
 * thrown by it both end in a warning message box.
 */
using System;
using System.Windows.Forms;

using BraneRix.ComponentModel;
using BraneRix.WebClients.Gateway;
using BraneRix.UI.Core;
using BraneRix.Viewer.Dialogs;
using BraneRix.Viewer.Resources;

    namespace BraneRix.Viewer
    {
	    /// <summary>
	    /// Implements a command that shows the feedback dialog and reports the feedback.
	    /// </summary>
	    public class GiveFeedbackCommand : MenuCommand
	    {
            /// <summary>
            /// Owner window for the feedback dialog and for every message box this command shows.
            /// </summary>
            private WorkspaceWindow _mainForm;
		    /// <summary>
		    /// Initializes a new instance of the command class.
		    /// </summary>
            public GiveFeedbackCommand(ToolStripMenuItem item, WorkspaceWindow mainForm) :
			    base(item)
		    {
                _mainForm = mainForm;
		    }

		    protected override void Execute(IWorkspace workspace)
		    {
                // The using block disposes the dialog only after reporting is done, so d.Comments
                // is still readable when the report is sent.
                using (GiveFeedbackDialog d = new GiveFeedbackDialog(workspace))
                {
                    DialogResult result = d.ShowDialog(_mainForm);

                    if (result == DialogResult.OK)
                    {
                        try
                        {
                            bool ok = Feedback.Report(ReportType.FeedbackReport,
                                Constants.SupplierInfo.ApplicationNameWithVersion,
                                Program.GetVersion(), TimeZone.CurrentTimeZone.StandardName, d.Comments);
                            // A false return, with no exception, is shown to the user as the
                            // generic feedback error text.
                            if (!ok)
                            {
                                MessageBox.Show(_mainForm,
                                    Strings.FeedbackError, Strings.Feedback,
                                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }
                        }
                        catch (Exception err)
                        {
                            MessageBox.Show(_mainForm, err.Message,
                                Strings.FeedbackError, MessageBoxButtons.OK,
                                MessageBoxIcon.Exclamation);
                        }
                    }
                }
		    }
	    }
    }
