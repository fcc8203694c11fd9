/*
 * Lists the workflows held by the workspace's workflow engine in a details list view, tagging each
 * item with its protocol object. Selecting an item enables the edit and delete buttons. Delete
 * removes the protocol from the engine and rebuilds the list. Edit, by button or double-click,
 * opens a new workflow editor sheet on that protocol, adds it to the workspace and closes the
 * dialog with OK. Workspace must be assigned before the form loads, or the list stays empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.Licensing;

namespace BraneRix.UI.BatchProcessing
{
    public class ManageWorkflowsDialog : Form
    {
        private IContainer components;
        private ListView _workflowListView;
        private Button _closeWorkflowButton;
        private ImageList _smallIconsImageList;
        private ColumnHeader _nameHeader;
        private Button _deleteButton;
        private Button _editWorkflowButton;
        private ColumnHeader _descriptionHeader;

        public ManageWorkflowsDialog()
        {
            InitializeComponent();
        }

        public IWorkspace Workspace
        {
            get { return _workspace; }
            set { _workspace = value; }
        }

        public IWorkflowProtocol Protocol
        {
            get 
            {
                // Only the first selected item counts; with nothing selected, or a tag that is not
                // a protocol, the result is null.
                if (_workflowListView.SelectedItems.Count > 0)
                    return (_workflowListView.SelectedItems[0].Tag as IWorkflowProtocol);
                
                return null;   
            }
        }

        private void OpenWorkflowDialog_Load(object sender, EventArgs e)
        {
            // Clearing first means a repeated load never duplicates entries.
            _workflowListView.Items.Clear();
            if (_workspace != null)
            {
                foreach (IWorkflowProtocol protocol in _workspace.Application.WorkflowEngine.Workflows)
                {
                    // The string array fills both columns, name first and description second; the
                    // group comes from the designer resources and is looked up by its key.
                    ListViewItem item = new ListViewItem(new string[] { protocol.Info.Name, protocol.Info.Description });
                    item.Text = protocol.Info.Name;
                    item.Tag = protocol;
                    item.ToolTipText = protocol.Info.Description;
                    item.ImageIndex = 0;
                    item.Group = _workflowListView.Groups["Workflows"];
                    _workflowListView.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// Rebuilds the list after a delete; items made here carry only the name as text, with the
        /// description kept in the tooltip.
        /// </summary>
        private void PopulateProtoocls()
        {
            _workflowListView.Items.Clear();
            if (_workspace != null)
            {
                foreach (IWorkflowProtocol protocol in _workspace.Application.WorkflowEngine.Workflows)
                {
                    ListViewItem item = new ListViewItem();
                    item.Text = protocol.Info.Name;
                    item.Tag = protocol;
                    item.ToolTipText = protocol.Info.Description;
                    item.ImageIndex = 0;
                    item.Group = _workflowListView.Groups["Workflows"];
                    _workflowListView.Items.Add(item);
                }
            }
        }
        private void _workflowListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateButtonStates();
        }
        private IWorkspace _workspace;

        /// <summary>
        /// Also runs after a delete: rebuilding the list leaves no item selected, so both buttons
        /// end up disabled until the user picks again.
        /// </summary>
        private void UpdateButtonStates()
        {
            bool hasSelection = (_workflowListView.SelectedItems.Count > 0);

            // Update the workflow page
            _editWorkflowButton.Enabled = hasSelection;
            _deleteButton.Enabled = hasSelection;
        }

        private void _workflowListView_DoubleClick(object sender, EventArgs e)
        {
            
            EditSelected();
        }

        private void OnDeleteButtonClick(object sender, EventArgs e)
        {
            if (_workflowListView.SelectedItems.Count > 0)
            {
                IWorkflowProtocol protocol = _workflowListView.SelectedItems[0].Tag as IWorkflowProtocol;
                // The protocol is removed from the engine itself, not just from the list, and the
                // list is then reloaded from the engine.
                _workspace.Application.WorkflowEngine.Remove(protocol);
                PopulateProtoocls();
                UpdateButtonStates();
            }
        }

        private void OnEditSelectedWorkflow(object sender, EventArgs e)
        {
            EditSelected();
        }

        private void EditSelected()
        {
            if (_workflowListView.SelectedItems.Count > 0)
            {
                IWorkflowProtocol protocol = _workflowListView.SelectedItems[0].Tag as IWorkflowProtocol;
                
                WorkflowEditorSheet designerSheet = new WorkflowEditorSheet(_workspace, string.Empty);
                designerSheet.Protocol = protocol;
                
                _workspace.Sheets.Add(designerSheet, true);

                // The OK result tells the caller that an editor sheet was opened; the designer
                // gives the close button a Cancel result.
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManageWorkflowsDialog));
            this._workflowListView = new System.Windows.Forms.ListView();
            this._nameHeader = new System.Windows.Forms.ColumnHeader();
            this._descriptionHeader = new System.Windows.Forms.ColumnHeader();
            this._smallIconsImageList = new System.Windows.Forms.ImageList(this.components);
            this._closeWorkflowButton = new System.Windows.Forms.Button();
            this._deleteButton = new System.Windows.Forms.Button();
            this._editWorkflowButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _workflowListView
            // 
            this._workflowListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._nameHeader,
            this._descriptionHeader});
            this._workflowListView.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            ((System.Windows.Forms.ListViewGroup)(resources.GetObject("_workflowListView.Groups")))});
            this._workflowListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this._workflowListView.HideSelection = false;
            resources.ApplyResources(this._workflowListView, "_workflowListView");
            this._workflowListView.Name = "_workflowListView";
            this._workflowListView.ShowItemToolTips = true;
            this._workflowListView.SmallImageList = this._smallIconsImageList;
            this._workflowListView.UseCompatibleStateImageBehavior = false;
            this._workflowListView.View = System.Windows.Forms.View.Details;
            this._workflowListView.SelectedIndexChanged += new System.EventHandler(this._workflowListView_SelectedIndexChanged);
            this._workflowListView.DoubleClick += new System.EventHandler(this._workflowListView_DoubleClick);
            // 
            // _nameHeader
            // 
            resources.ApplyResources(this._nameHeader, "_nameHeader");
            // 
            // _smallIconsImageList
            // 
            this._smallIconsImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_smallIconsImageList.ImageStream")));
            this._smallIconsImageList.TransparentColor = System.Drawing.Color.Transparent;
            this._smallIconsImageList.Images.SetKeyName(0, "Copy 16 n p.png");
            // 
            // _closeWorkflowButton
            // 
            this._closeWorkflowButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this._closeWorkflowButton, "_closeWorkflowButton");
            this._closeWorkflowButton.Name = "_closeWorkflowButton";
            this._closeWorkflowButton.UseVisualStyleBackColor = true;
            // 
            // _deleteButton
            // 
            resources.ApplyResources(this._deleteButton, "_deleteButton");
            this._deleteButton.Name = "_deleteButton";
            this._deleteButton.UseVisualStyleBackColor = true;
            this._deleteButton.Click += new System.EventHandler(this.OnDeleteButtonClick);
            // 
            // _editWorkflowButton
            // 
            resources.ApplyResources(this._editWorkflowButton, "_editWorkflowButton");
            this._editWorkflowButton.Name = "_editWorkflowButton";
            this._editWorkflowButton.UseVisualStyleBackColor = true;
            this._editWorkflowButton.Click += new System.EventHandler(this.OnEditSelectedWorkflow);
            // 
            // ManageWorkflowsDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._editWorkflowButton);
            this.Controls.Add(this._deleteButton);
            this.Controls.Add(this._closeWorkflowButton);
            this.Controls.Add(this._workflowListView);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ManageWorkflowsDialog";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.OpenWorkflowDialog_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
