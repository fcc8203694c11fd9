/*
 * A savable sheet that owns the workflow protocol edited by WorkflowEditor. It builds the editor
 * UI, keeps the sheet name and the protocol name in step, and mirrors the protocol's dirty state
 * onto the sheet. Through IPersist it loads a protocol picked in a dialog, and on save it
 * registers a newly created protocol with the workflow engine.
 */
using System;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.UI.BatchProcessing.Resources;
using BraneRix.UI.Core;
using System.Drawing;

namespace BraneRix.UI.BatchProcessing
{
    /// <summary>
    /// This sheet represents workflow sheet that will run in an application.
    /// </summary>
    public class WorkflowEditorSheet : SavableSheet, IPersist
    {
        private IWorkflowProtocol _workflowProtocol;
        /// <summary>
        /// Set when the constructor created a fresh protocol; IPersist.Save then adds that protocol
        /// to the engine. Callers can change it through NewSheet.
        /// </summary>
        private bool _newSheet;

        #region Constructors
        private WorkflowEditorSheet()
            : base()
        {
        }

        public WorkflowEditorSheet(IWorkspace workspace, string name)
            : base(workspace, name)
        {
            this.SheetTabColor = Color.Silver;

            // With a workspace, a new protocol is created and assigned through Protocol, which
            // hooks its dirty events and copies its name back to the sheet. The "New Workflow"
            // fallback is written to base.Name, so it does not reach the protocol.
            if (null != this.Workspace)
            {
                _newSheet = true;
                Protocol = Workspace.Application.WorkflowEngine.CreateWorkflow(Name);
            }
            if (string.IsNullOrEmpty(Name))
            { base.Name = "New Workflow"; }
        }
        #endregion

        /// <summary>
        /// Create the UI for this sheet.
        /// </summary>
        public override Control CreateUI()
        {
            // A protocol created here is stored directly in the field, bypassing the Protocol
            // setter, so its dirty changes are not subscribed.
            if (null == _workflowProtocol)
                _workflowProtocol = this.Workspace.Application.WorkflowEngine.CreateWorkflow(Name);
            WorkflowEditor editor = new WorkflowEditor(this);
            Control = editor;
            return editor;
        }

        public override string Name
        {
            get { return base.Name; }
            set
            {
                // Only a different value is stored and passed on to the protocol info, so setting
                // the same name again does nothing.
                if (base.Name != value)
                {
                    base.Name = value;
                    if (null != _workflowProtocol)
                        _workflowProtocol.Info.SetName(value);
                }
            }
        }

        /// <summary>
        /// The module protocol that is being edited.
        /// </summary>
        public IWorkflowProtocol Protocol
        {
            get { return _workflowProtocol; }
            set
            {
                // A non-null protocol must be a BusinessObject for the cast to succeed. Assigning
                // null clears the field and leaves the name unchanged.
                _workflowProtocol = value;
                if (null != _workflowProtocol)
                {
                    ((BusinessObject)_workflowProtocol).IsDirtyChanged += this.OnProtocolIsDirtyChanged;
                    Name = _workflowProtocol.Info.Name;
                }
            }
        }

        #region EventHandlers
        private void OnProtocolIsDirtyChanged(object sender, EventArgs e)
        {
            // The sheet's dirty flag follows the protocol's IsDirty value each time that value
            // changes.
            if (((BusinessObject)_workflowProtocol).IsDirty)
                MarkDirty();
            else
                ClearDirtyFlag();
        }
        #endregion

        #region IPersist Members
        void IPersist.Load()
        {
            // Loading needs IAppService to supply the dialog's owner window; without it nothing
            // happens. On OK the chosen protocol is assigned and the sheet is added to the
            // workspace, and the dialog is disposed after either result.
            IAppService app = this.Workspace.GetService(typeof(IAppService)) as IAppService;
            if (null != app)
            {
                ManageWorkflowsDialog dialog = new ManageWorkflowsDialog();
                dialog.Workspace = Workspace;
                if (dialog.ShowDialog(app.MainForm) == DialogResult.OK)
                {
                    // Assigned through the property, so the loaded protocol's dirty state is tracked
                    // and the sheet name is updated.
                    Protocol = dialog.Protocol;
                    Workspace.Sheets.Add(this, true);
                }
                dialog.Dispose();
            }
        }

        void IPersist.Load(string path)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        void IPersist.Save()
        {
            // Only a sheet that created its own protocol adds it to the engine; a protocol loaded
            // from the dialog is not added again here.
            if (_newSheet)
                Workspace.Application.WorkflowEngine.Add(_workflowProtocol);
        }

        public bool NewSheet
        {
            get { return _newSheet; }
            set { _newSheet = value; }
        }

        void IPersist.Save(string path)
        {
            throw new Exception("The method or operation is not implemented.");
        }
        #endregion

        #region ISheetBase Members
        /// <summary>
        /// Each read of GroupCategory or Plugin constructs a new WorkflowEditorSheetPlugin.
        /// </summary>
        public override int GroupCategory { get { return new WorkflowEditorSheetPlugin().GroupCategory; } }

        public override ISheetPlugin Plugin
        {
            get { return new WorkflowEditorSheetPlugin(); }
        }

        public override bool IsLoaded
        {
            get { return true; }
        }
        #endregion
    }
}
