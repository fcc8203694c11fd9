/*
 * Toggles single-click scoring on the active signal sheet from a toolbar button, and keeps the
 * button's visibility and checked state in step with that sheet. A click goes through the
 * command's Invoke, and Execute flips the flag and refreshes the button. ActiveDocumentChanged
 * subscribes to the newly active sheet's change event and unsubscribes from the old one, so
 * changes made elsewhere also refresh the button. Visible, Enabled, Checked and Text read and
 * write the button directly.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.Dalbevik.Commands;
using BraneRix.UI.Core;
using BraneRix.UI.Forms;
using BraneRix.CommonStrings;

namespace BraneRix.Viewer
{
    public class SingleClickScoringCommand : Command
    {
        /// <summary>
        /// A hidden control whose window handle exists from construction, so BeginInvoke can queue
        /// calls to the given PlayFastCommand's UpdateUI. The queued call runs later on the thread
        /// that created the control, not inside UpdateUI itself.
        /// </summary>
        class mControl : Control
        {
            private PlayFastCommand _m;

            public mControl(PlayFastCommand c)
                : base()
            {
                // BeginInvoke requires a handle, so the handle is created before any UpdateUI call
                // can arrive.
                CreateHandle();
                _m = c;
            }

            public void UpdateUI()
            {
                BeginInvoke(new Action(OnUpdateUI));
            }
            private void OnUpdateUI()
            {
                _m.UpdateUI();
            }
        }

        private ToolStripButton _button;

        public SingleClickScoringCommand(ToolStripButton button) : this(null, button) { }

        /// <summary>
        /// The workspace argument is not kept; Execute and UpdateUI use the workspace passed to
        /// them or Manager.Workspace.
        /// </summary>
        public SingleClickScoringCommand(IWorkspace workspace, ToolStripButton button)
        {
            _button = button;

            _button.ToolTipText = Strings.SingleClickScoring;
            _button.Click += new EventHandler(OnButtonClick);
        }

        private void OnButtonClick(object sender, EventArgs e)
        {
            this.Invoke();
        }

        public override void Close()
        {
            _button.Click -= new EventHandler(OnButtonClick);
        }

        protected override System.Threading.Tasks.Task Execute(IWorkspace workspace)
        {
            // The button is visible only while a signal sheet is active (see UpdateUI), and that
            // is when clicks reach this method.
            ISignalSheet sheet = workspace.ActiveSignalSheet;
            sheet.SingleClickScoring = !sheet.SingleClickScoring;
            UpdateUI(Manager.Workspace);
            return System.Threading.Tasks.Task.CompletedTask;
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            ISignalSheet sheet = workspace.ActiveSignalSheet;
            // Both a signal sheet and a loaded workspace are needed. Otherwise the button is only
            // hidden, and its enabled and checked states keep their last values.
            if (sheet != null && workspace.IsLoaded)
            {
                _button.Visible = true;
                _button.Enabled = true;
                // Checked mirrors the sheet's flag, so the button appears pressed while
                // single-click scoring is on.
                _button.Checked = sheet.SingleClickScoring;
            }
            else
            {
                _button.Visible = false;
            }
        }

        public override bool Checked
        {
            get
            {
                return _button.Checked;
            }
            set
            {
                _button.Checked = value;
            }

        }

        public override bool Visible
        {
            get
            {
                return _button.Visible;
            }
            set
            {
                _button.Visible = value;
            }
        }

        public override bool Enabled
        {
            get
            {
                return _button.Enabled;
            }
            set
            {
                _button.Enabled = value;
            }
        }

        private void OnPlaymodeChanged(object sender, EventArgs e)
        {
            this.UpdateUI(Manager.Workspace);
        }

        public override void ActiveDocumentChanged(ISheet newDocument, ISheet oldDocument)
        {
            ISignalSheet newSheet = oldDocument as ISignalSheet;
            ISignalSheet analysis = newDocument as ISignalSheet;
            if (analysis != null)
            {
                analysis.SingleClickScoringChanged += new EventHandler(OnSingleClickScoringChanged);
            }
            // Detaching from the previously active sheet stops a no-longer-active sheet from
            // refreshing the button.
            if (newSheet != null)
            {
                newSheet.SingleClickScoringChanged -= new EventHandler(OnSingleClickScoringChanged);
            }
            // The parameterless base UpdateUI refreshes the button for the newly active sheet.
            base.UpdateUI();
        }

        private void OnSingleClickScoringChanged(object sender, EventArgs e)
        {
            this.UpdateUI(Manager.Workspace);
        }

        public override string Text
        {
            get
            {
                return _button.Text;
            }
            set
            {
                _button.Text = value;
            }
        }
    }
}
