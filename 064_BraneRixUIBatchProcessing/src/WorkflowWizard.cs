/*
 * Shows the tasks of a workspace's workflow runner as pages of a wizard control, with buttons to
 * step back and forth, reset a finished step and open a workflow editor. Setting Workspace
 * subscribes to its WorkflowSet event and pushes the current WorkflowInstance into the Workflow
 * property, which rebuilds the wizard's pages, each tagged with its WorkflowTask. The runner's
 * ActiveTaskChanged events are marshalled onto the UI thread to refresh each page's Active and
 * Done flags. Every workflow change, page change or task change ends in UpdateUI, which recomputes
 * which buttons are enabled. Workspace must be set before Workflow receives a runner, because
 * building pages looks up task plugins through _workspace.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using BraneRix.ApplicationModel;
using BraneRix.ComponentModel;
using BraneRix.UI.Forms;
using System.Linq;
using System.Xml.XPath;

namespace BraneRix.UI.BatchProcessing
{
    public class WorkflowWizard : UserControl
    {
        /// <summary>
        /// Source of the plugin lookup used when building pages, and of the runner via
        /// WorkflowInstance.
        /// </summary>
        IWorkspace _workspace = null;
        /// <summary>
        /// Runner whose ActiveTaskChanged event this control is subscribed to while it is current.
        /// </summary>
        IWorkflowRunner _workflow = null;
        private IContainer components;
        private Panel _controlPanel;
        private Button _nextPageButton;
        private Wizard _workflowWizard;
        private Button _previousStepButton;
        private Button _resetStepButton;
        private Button _editWorkflowButton;

        public WorkflowWizard()
        {
            InitializeComponent();
            // With no runner yet, this only runs UpdateUI, which disables all four buttons.
            Workflow = null;
            _workflowWizard.ActivePageChanged += OnWizardActivePageChanged;
        }

        
        IWorkflowRunner Workflow
        {
            get
            {
                return _workflow;
            }
            set
            {
                // A null value leaves the current runner and pages in place; only the button state
                // is refreshed below.
                if (value != null)
                {

                    if (_workflow != null)
                    {
                        // Detaching from the previous runner keeps its task events from updating
                        // pages that are about to be replaced.
                        _workflow.ActiveTaskChanged -= OnWorkflowActiveStepChanged;
                    }

                    _workflow = value;


                    WorkflowTask[] tasks = _workflow.Tasks;
                    List<WizardPage> pagesInOrder = new List<WizardPage>();

                    // Tab order counter; it advances for every task whose plugin is found,
                    // including tasks whose page is not added.
                    int c = 0;
                    foreach (WorkflowTask task in tasks)
                    {
                        // A task whose PluginID matches no plugin gets no page at all.
                        IWorkflowTaskPlugin plugin = _workspace.Application.WorkflowEngine.TaskPlugins.Find(task.PluginID);
                        if (plugin != null)
                        {

                            Control wizard = plugin.CreateWizard();




                            WorkflowWizardPage page = new WorkflowWizardPage();
                            page.TabIndex = c;
                            page.Size = new System.Drawing.Size(500, 500);
                            page.Dock = DockStyle.Fill;

                            page.Tag = task;


                            c += 1;

                            if (wizard != null)
                            {
                                wizard.Dock = DockStyle.Fill;
                                page.Controls.Add(wizard);
                            }

                            // Only controls exposing IWorkflowWizardPage provide the title,
                            // description, image and step binding, so only those pages are added
                            // to the wizard.
                            IWorkflowWizardPage iWorkflowWizardPage = (IWorkflowWizardPage)wizard;
                            if (iWorkflowWizardPage != null)
                            {
                                page.Visible = false;
                                pagesInOrder.Add(page);
                                iWorkflowWizardPage.Step = task;
                                page.Description = iWorkflowWizardPage.Description;
                                page.Title = iWorkflowWizardPage.Title;
                                page.SetImage(iWorkflowWizardPage.Image);
                                page.Tag = task;

                                // Initial flags mirror the task's state at load time; later state
                                // changes arrive through OnWorkflowActiveStepChanged.
                                page.Active = (task.Status == TaskState.Running);
                                page.Done = (task.Status == TaskState.Done);

                            }

                        }
                    }

                    _workflowWizard.Clear();

                    // After this reversal the pages are handed to AddWizardPage last task first,
                    // and index 0 holds the page of the last task with a page.
                    pagesInOrder.Reverse();
                    foreach (WizardPage page in pagesInOrder)
                    {
                        _workflowWizard.AddWizardPage(page);
                    }

                    // Subscribed after the pages exist, so a task event always finds the new page
                    // set.
                    _workflow.ActiveTaskChanged += OnWorkflowActiveStepChanged;

                    {
                        bool foundPageForExecutingTask = false;
                        // Only the first Running task is considered; the outer break stops the
                        // search there even when that task has no page.
                        foreach (WorkflowTask task in tasks)
                        {
                            if (task.Status == TaskState.Running)
                            {
                                foreach (WizardPage page in pagesInOrder)
                                {
                                    // Reference comparison against the Tag set while building, so
                                    // only the exact task instance matches.
                                    if (page.Tag == (object)task)
                                    {
                                        _workflowWizard.ActivatePage(page);
                                        foundPageForExecutingTask = true;
                                        break;
                                    }
                                }
                                break;
                            }
                        }
                        // Example: three pages and no task running, so the fallback activates
                        // pagesInOrder[0], which after the reversal is the third task's page.
                        if (foundPageForExecutingTask == false && pagesInOrder.Count > 0)
                        {
                            _workflowWizard.ActivatePage(pagesInOrder[0]);
                        }
                    }

                }
                UpdateUI();
            }
        }

        /// <summary>
        /// Derives all button states from the runner, the active page's task and the wizard's
        /// position; it keeps no state of its own.
        /// </summary>
        void UpdateUI()
        {
            if (_workflow == null)
            {
                _editWorkflowButton.Enabled = false;
                _resetStepButton.Enabled = false;
                _previousStepButton.Enabled = false;
                _nextPageButton.Enabled = false;
            }
            else
            {
                _editWorkflowButton.Enabled = true;
                // With a runner that yields no pages, ActivePage can be null here, and then no
                // task is taken.
                WorkflowTask task = _workflowWizard.ActivePage != null ? _workflowWizard.ActivePage.Tag as WorkflowTask : null;
                // Resetting is offered only for a step whose task has finished.
                if (task != null && (task.Status == TaskState.Done))
                {
                    _resetStepButton.Enabled = true;
                }
                else
                {
                    _resetStepButton.Enabled = false;
                }

                _previousStepButton.Enabled = true;
                _nextPageButton.Enabled = true;

                // Example: on the first of several pages with a Done task, Reset and Next are
                // enabled and Previous is disabled; with a single page both Previous and Next end
                // up disabled.
                if (_workflowWizard.IsAtBeginning)
                {
                    _previousStepButton.Enabled = false;
                }
                if (_workflowWizard.IsAtEnd)
                {
                    _nextPageButton.Enabled = false;
                }
            }
        }

        
        /// <summary>
        /// Runner events may be raised off the UI thread, so the handler re-invokes itself through
        /// Invoke and returns, and the page updates below run only on the UI thread.
        /// </summary>
        void OnWorkflowActiveStepChanged(Object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(OnWorkflowActiveStepChanged), this, e);
                return;
            }

            // Every page's Tag holds the WorkflowTask it was built for, which is what lets its
            // flags be read straight from the task status.
            foreach (WizardPage page in _workflowWizard.WizardPages)
            {
                WorkflowTask task = page.Tag as WorkflowTask;
                if (task.Status == TaskState.Running)
                {
                    page.Active = true;
                }
                else
                {
                    page.Active = false;
                }

                page.Active = (task.Status == TaskState.Running);
                page.Done = (task.Status == TaskState.Done);
            }

            UpdateUI();
        }

        /// <summary>
        /// Keeps the navigation and reset buttons in step with the page the user or code has moved
        /// to.
        /// </summary>
        void OnWizardActivePageChanged(Object sender, EventArgs e)
        {
            UpdateUI();
        }


        public IWorkspace Workspace
        {
            get
            {
                return _workspace;
            }
            set
            {
                // Assigning a workspace hooks its WorkflowSet event and loads its current runner
                // at once; null is ignored.
                if (value != null)
                {
                    _workspace = value;
                    _workspace.WorkflowSet += new EventHandler(OnWorkflowChanged);

                    Workflow = _workspace.WorkflowInstance;
                }
            }
        }

        /// <summary>
        /// Raised when the workspace gets a different workflow instance; the whole page set is
        /// rebuilt from it.
        /// </summary>
        void OnWorkflowChanged(Object sender, EventArgs e)
        {
            Workflow = _workspace.WorkflowInstance;
        }


        /// <summary>
        /// Draws a one-pixel light gray line across the top of the button panel as a separator from
        /// the wizard above.
        /// </summary>
        private void _controlPanel_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawLine(Pens.LightGray, 0, 1, _controlPanel.Width, 1);   
        }

        private void _previousStepButton_Click(object sender, EventArgs e)
        {
            _workflowWizard.Back();
        }

        private void _nextPageButton_Click(object sender, EventArgs e)
        {
            _workflowWizard.Next();
        }

        void OnResetStepClicked(object sender, EventArgs e)
        {
            // The task is touched only after the user confirms with OK; Cancel leaves it as it is.
            if (MessageBox.Show(this.FindForm(), "Are you sure you want to reset this step and loose the current information", "BraneRix", 
                MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                WizardPage page = _workflowWizard.ActivePage;
                if (page != null)
                {
                    WorkflowTask task = page.Tag as WorkflowTask;
                    if (task != null)
                    {
                        // The task is reset, then run again against the current runner; button
                        // state is not recomputed here but follows the next task or page change.
                        task.Reset();
                        task.Run(_workflow);
                    }
                }
            }
        }

        void OnEditWorkflowButton(object sender, EventArgs e)
        {
            // Opens a new editor sheet with an empty string argument and adds it to the
            // workspace's sheets.
            WorkflowEditorSheet sheet = new WorkflowEditorSheet(_workspace,string.Empty);
            sheet.SheetSaved += new EventHandler(OnSheetSaved);
            _workspace.Sheets.Add(sheet, true);
        }

        void OnSheetSaved(Object sender, EventArgs e)
        {
            WorkflowEditorSheet workflowEditorSheet = sender as WorkflowEditorSheet;
            // Unsubscribing with a new delegate works because delegates compare by target and
            // method, so each sheet notifies this control at most once.
            workflowEditorSheet.SheetSaved -= new EventHandler(OnSheetSaved);
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkflowWizard));
            this._controlPanel = new System.Windows.Forms.Panel();
            this._editWorkflowButton = new System.Windows.Forms.Button();
            this._resetStepButton = new System.Windows.Forms.Button();
            this._previousStepButton = new System.Windows.Forms.Button();
            this._nextPageButton = new System.Windows.Forms.Button();
            this._workflowWizard = new BraneRix.UI.Forms.Wizard();
            this._controlPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _controlPanel
            // 
            this._controlPanel.BackColor = System.Drawing.Color.White;
            this._controlPanel.Controls.Add(this._editWorkflowButton);
            this._controlPanel.Controls.Add(this._resetStepButton);
            this._controlPanel.Controls.Add(this._previousStepButton);
            this._controlPanel.Controls.Add(this._nextPageButton);
            resources.ApplyResources(this._controlPanel, "_controlPanel");
            this._controlPanel.Name = "_controlPanel";
            this._controlPanel.Paint += new System.Windows.Forms.PaintEventHandler(this._controlPanel_Paint);
            // 
            // _editWorkflowButton
            // 
            resources.ApplyResources(this._editWorkflowButton, "_editWorkflowButton");
            this._editWorkflowButton.Name = "_editWorkflowButton";
            this._editWorkflowButton.UseVisualStyleBackColor = true;
            this._editWorkflowButton.Click += new System.EventHandler(this.OnEditWorkflowButton);
            // 
            // _resetStepButton
            // 
            resources.ApplyResources(this._resetStepButton, "_resetStepButton");
            this._resetStepButton.Name = "_resetStepButton";
            this._resetStepButton.UseVisualStyleBackColor = true;
            this._resetStepButton.Click += new System.EventHandler(this.OnResetStepClicked);
            // 
            // _previousStepButton
            // 
            resources.ApplyResources(this._previousStepButton, "_previousStepButton");
            this._previousStepButton.Name = "_previousStepButton";
            this._previousStepButton.UseVisualStyleBackColor = true;
            this._previousStepButton.Click += new System.EventHandler(this._previousStepButton_Click);
            // 
            // _nextPageButton
            // 
            resources.ApplyResources(this._nextPageButton, "_nextPageButton");
            this._nextPageButton.Name = "_nextPageButton";
            this._nextPageButton.UseVisualStyleBackColor = true;
            this._nextPageButton.Click += new System.EventHandler(this._nextPageButton_Click);
            // 
            // _workflowWizard
            // 
            this._workflowWizard.ActivePage = null;
            this._workflowWizard.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this._workflowWizard, "_workflowWizard");
            this._workflowWizard.Name = "_workflowWizard";
            this._workflowWizard.ShowNumberedItems = true;
            this._workflowWizard.StepDescription = "A generic desription on what function this wizardstep performs. And how it affect" +
                "s the software in general.\r\n";
            // 
            // WorkflowWizard
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.Controls.Add(this._workflowWizard);
            this.Controls.Add(this._controlPanel);
            this.Name = "WorkflowWizard";
            this._controlPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }


    /// <summary>
    /// Wizard page whose Picture comes from the image given through SetImage instead of from a
    /// resource.
    /// </summary>
    public sealed class WorkflowWizardPage : WizardPage
    {

        Image _image;
        public void SetImage(Image image)
        {
            _image = image;
        }


        /// <summary>
        /// Returns null until SetImage has been called.
        /// </summary>
        public override Image Picture
        {
            get
            {
                return _image;
            }
        }
  
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // WorkflowWizardPage
            // 
            this.Name = "WorkflowWizardPage";
            this.ResumeLayout(false);

        }
        #endregion
    }

    /// <summary>
    /// Status values for an entry in a batch.
    /// </summary>
    public enum BatchEntryStatus
    {
        Pending,
        Running,
        Idle,
        Finished
    }
    /// <summary>
    /// Stages of a run, from choosing recordings through choosing and running a workflow.
    /// </summary>
    public enum RunningStatus
    {
        SelectingRecordings,
        SelectWorkflow,
        WorkflowReady,
        RunningWorkflow
    }
}
