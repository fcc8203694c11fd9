/*
 * A modal chooser that lists the protocols passed in and enables OK only while one is selected.
 * The caller reads SelectedProtocol after the dialog returns OK. Items are added as protocol
 * objects, so the list box decides how each one is shown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.ComponentModel;

namespace BraneRix.UI.BatchProcessing
{
    public class SelectWorkflowDialog : Form
    {
        private IContainer components;
        private Label label1;
        private ListBox _protocolsListBox;
        private Button _cancelButton;
        private Button _okButton;

        public SelectWorkflowDialog(IWorkspace workspace, IWorkflowProtocol[] protocols)
        {
            InitializeComponent();
            _workspace = workspace;
            _protocols = protocols;
        }
        private void SelectProtocolDialog_Load(object sender, EventArgs e)
        {
            // The protocol array must not be null; an empty array gives an empty list with OK left
            // disabled.
            foreach (IWorkflowProtocol protocol in _protocols)
            {
                _protocolsListBox.Items.Add(protocol);
            }
            // Nothing is selected right after loading, so this starts OK disabled.
            UpdateControlStatus();
        }

        private void UpdateControlStatus()
        {
            _okButton.Enabled = _protocolsListBox.SelectedIndex >= 0;
        }

        private void _protocolsListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateControlStatus();
        }

        public IWorkflowProtocol SelectedProtocol 
        {
            get
            {
                // Returns null when no item is selected.
                if (_protocolsListBox.SelectedIndex >= 0)
                    return _protocolsListBox.SelectedItem as IWorkflowProtocol;
                
                return null;
            }
        }

        private readonly IWorkflowProtocol[] _protocols;

        private readonly IWorkspace _workspace;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectWorkflowDialog));
            this.label1 = new System.Windows.Forms.Label();
            this._protocolsListBox = new System.Windows.Forms.ListBox();
            this._cancelButton = new System.Windows.Forms.Button();
            this._okButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _protocolsListBox
            // 
            this._protocolsListBox.FormattingEnabled = true;
            resources.ApplyResources(this._protocolsListBox, "_protocolsListBox");
            this._protocolsListBox.Name = "_protocolsListBox";
            this._protocolsListBox.SelectedIndexChanged += new System.EventHandler(this._protocolsListBox_SelectedIndexChanged);
            // 
            // _cancelButton
            // 
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this._cancelButton, "_cancelButton");
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.UseVisualStyleBackColor = true;
            // 
            // _okButton
            // 
            this._okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this._okButton, "_okButton");
            this._okButton.Name = "_okButton";
            this._okButton.UseVisualStyleBackColor = true;
            // 
            // SelectProtocolDialog
            // 
            this.AcceptButton = this._okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.Controls.Add(this._okButton);
            this.Controls.Add(this._cancelButton);
            this.Controls.Add(this._protocolsListBox);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectProtocolDialog";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.SelectProtocolDialog_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
