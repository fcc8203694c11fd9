/*
 * Shows modal dialogs owned by the application's main form. Setting Workspace gets MainForm from
 * the workspace's IAppService. With no workspace, or no service, there is no parent, and
 * ShowDialog returns DialogResult.None without showing anything. Called from a non-UI thread,
 * ShowDialog re-enters itself on the main form's thread through Invoke. Show(id) forwards to the
 * two-argument overload with null.
 */
using Lorvitor.ApplicationModel;
using BraneRix.UI.Core;
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Controls
{
    public partial class Dialogs : IDialogs
    {
        /// <summary>
        /// Matches ShowDialog's signature so that Invoke can call it back on the UI thread.
        /// </summary>
        private delegate DialogResult ShowDialogDelegate(Form dialog);

        private IWorkspace _workspace;
        private Form _parentForm;

        public IWorkspace Workspace
        {
            get
            {
                return _workspace;
            }
            set
            {
                if (_workspace != value)
                {
                    if(_workspace != null)
                    {
                        // The old workspace and parent are dropped first, so setting null leaves
                        // no parent behind.
                        _workspace = null;
                        _parentForm = null;
                    }
                    if (value != null)
                    {
                        _workspace = value;
                        IAppService service = _workspace.GetService(typeof(IAppService)) as IAppService;
                        _parentForm = service?.MainForm;
                    }

                }
            }
        }

        public DialogResult Show(DialogID id)
        {
            return Show(id, null);
        }

        private DialogResult ShowDialog(Form dialog)
        {
            if (_parentForm != null)
            {
                if (_parentForm.InvokeRequired)
                {
                    // Invoke blocks until the dialog closes on the UI thread, then hands back its
                    // result.
                    return (DialogResult)_parentForm.Invoke(new ShowDialogDelegate(ShowDialog), new object[] { dialog });
                }
                else
                {
                    // A null dialog falls through to DialogResult.None.
                    if (dialog != null)
                    {
                        Form currentOpenForm = _parentForm.FindForm();
                        return dialog.ShowDialog(currentOpenForm);
                    }
                }
            }

            return DialogResult.None;
        }
    }
}
