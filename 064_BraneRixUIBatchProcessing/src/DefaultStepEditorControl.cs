using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.ComponentModel;

namespace BraneRix.UI.BatchProcessing
{
    /// <summary>
    /// Summary description for DefaultStepEditorControl.
    /// </summary>
    public class DefaultStepEditorControl : UserControl, ITaskPaneActions, IWorkflowTaskEditor
    {
        /// <summary>
        /// Null until Task is set.
        /// </summary>
        private WorkflowTask _step;
        private IContainer components;

        /// <summary>
        /// Create an instance of DefaultStepEditorControl.
        /// </summary>
        public DefaultStepEditorControl()
        {
            InitializeComponent();
        }

        public bool ShowNumber { get { return false; } }
        public bool CanCollapse { get { return false; } }

        /// <summary>
        /// Determine if this plug-in can close.
        /// </summary>
        public bool CanClose
        {
            // This editor holds no unsaved state, so it never blocks closing.
            get { return true; }
        }

        /// <summary>
        /// Last chance to modify the application before the object is closed.
        /// </summary>
        /// <returns>True means the plugin can close, false otherwise.</returns>
        public bool Closing()
        {
            return true;
        }

        /// <summary>
        /// Determine if this plug-in has help information in the shell help system.
        /// </summary>
        public bool HasInfo
        {
            get { return true; }
        }

        /// <summary>
        /// The zero-based HTML help file page to display when the user clicks on the help button.
        /// </summary>
        public int HelpID
        {
            get { return 0; }
        }

        /// <summary>
        /// Gets/sets the workflow protocol step.
        /// </summary>
        public WorkflowTask Task
        {
            get { return _step; }
            set
            {
                _step = value;
                // A null task, or one with an empty description, leaves the label unchanged. The
                // label then keeps the previous step's text or its designer default.
                if ((_step != null) && (!string.IsNullOrEmpty(_step.Description)))
                {
                    label1.Text = _step.Description;
                }
            }
        }

        /// <summary>
        /// Sets the workspace associated with the workflow protocol designer.
        /// </summary>
        public IWorkspace Workspace
        {
            // The default editor does not use the workspace, so the value is discarded.
            set { /* ignored */}
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components stays null because InitializeComponent never creates a container, so only
            // the base disposal does work here.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DefaultStepEditorControl));
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.SystemColors.GrayText;
            this.label1.Name = "label1";
            // 
            // DefaultStepEditorControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Name = "DefaultStepEditorControl";
            this.ResumeLayout(false);
        }

        private Label label1;

        #endregion
    }
}
