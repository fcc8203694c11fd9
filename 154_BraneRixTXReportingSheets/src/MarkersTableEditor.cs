/*
 * Dialog for editing a MarkerTableData: the event group to list and whether only allowed entries
 * are shown. The constructor stores the data and workspace. On Load the group list is filled
 * before the saved values are applied, since the saved group can only be selected once it is in
 * the list. The caller shows the dialog and then calls Apply, which writes the choices back into
 * the same data object.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.CommonStrings;
using BraneRix.ComponentModel;

namespace BraneRix.TXReportingSheets
{
    internal class MarkersTableEditor : Form
    {
        private IWorkspace _workspace;
        private MarkerTableData _data;

        public MarkersTableEditor(MarkerTableData data, IWorkspace workspace)
        {
            _workspace = workspace;
            // The workspace may be null; PopulateMarkerGroups and FillInSavedValues both check for
            // that.
            _data = data;
            InitializeComponent();
        }

        public void Apply()
        {
            // Index 0 is the all-events text entry and is stored as an empty group name; every
            // other item is an IEventGroup, and its name is stored.
            if (_markerGroups.SelectedIndex == 0)
            {
                _data.MarkerGroup = String.Empty;
            }
            else
            {
                _data.MarkerGroup = ((IEventGroup)_markerGroups.SelectedItem).Name;
            }

            _data.OnlyShowAllowed = _onlyAllowValidCheckBox.Checked;
        }

        #region Event Handling

        private void SignalOverviewSubReportEditor_Load(object sender, EventArgs e)
        {
            this.SuspendLayout();
            PopulateMarkerGroups();
            this.ResumeLayout();
            FillInSavedValues();
        }

        #endregion

        private void PopulateMarkerGroups()
        {
            _markerGroups.Items.Clear();
            _markerGroups.Items.Add(Strings.AllEvents);
            // Without a workspace, only the all-events entry is listed.
            if (_workspace != null)
            {
                foreach (IEventGroup eventGroup in _workspace.Application.Events.Groups)
                {
                    _markerGroups.Items.Add(eventGroup);
                }
            }
        }

        private void FillInSavedValues()
        {
            var savedGroup = _data.MarkerGroup;
            // A null workspace, or a saved name that finds no group, falls back to index 0, the
            // all-events entry.
            var groupObj = _workspace != null ? _workspace.Application.Events.Groups[savedGroup] : null;
            if (groupObj != null)
            {
                // Selecting works because PopulateMarkerGroups filled the list from the same
                // Groups collection this object comes from.
                _markerGroups.SelectedItem = groupObj;
            }
            else
            {
                _markerGroups.SelectedIndex = 0;
            }

            _onlyAllowValidCheckBox.Checked = _data.OnlyShowAllowed;
        }

        #region Dispose And InitializeComponent

        private IContainer components;
        private ComboBox _markerGroups;
        private FlowLayoutPanel flowLayoutPanel1;
        private FlowLayoutPanel flowLayoutPanel2;
        private Button _okButton;
        private Button _cancelButton;
        private Label label1;
        private CheckBox _onlyAllowValidCheckBox;
        private CheckBox _drawLegends;
        private CheckBox _showValueAxis;
        private CheckBox _showTimeAxis;
        private CheckBox _drawBorder;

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MarkersTableEditor));
            this._markerGroups = new ComboBox();
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.label1 = new Label();
            this._onlyAllowValidCheckBox = new CheckBox();
            this._drawLegends = new CheckBox();
            this._showValueAxis = new CheckBox();
            this._showTimeAxis = new CheckBox();
            this._drawBorder = new CheckBox();
            this.flowLayoutPanel2 = new FlowLayoutPanel();
            this._cancelButton = new Button();
            this._okButton = new Button();
            this.flowLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // _markerGroups
            // 
            this._markerGroups.DropDownStyle = ComboBoxStyle.DropDownList;
            this.flowLayoutPanel1.SetFlowBreak(this._markerGroups, true);
            this._markerGroups.FormattingEnabled = true;
            resources.ApplyResources(this._markerGroups, "_markerGroups");
            this._markerGroups.Name = "_markerGroups";
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this.label1);
            this.flowLayoutPanel1.Controls.Add(this._markerGroups);
            this.flowLayoutPanel1.Controls.Add(this._onlyAllowValidCheckBox);
            this.flowLayoutPanel1.Controls.Add(this._showValueAxis);
            this.flowLayoutPanel1.Controls.Add(this._drawLegends);
            this.flowLayoutPanel1.Controls.Add(this._showTimeAxis);
            this.flowLayoutPanel1.Controls.Add(this._drawBorder);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _onlyAllowValidCheckBox
            // 
            resources.ApplyResources(this._onlyAllowValidCheckBox, "_onlyAllowValidCheckBox");
            this.flowLayoutPanel1.SetFlowBreak(this._onlyAllowValidCheckBox, true);
            this._onlyAllowValidCheckBox.Name = "_onlyAllowValidCheckBox";
            this._onlyAllowValidCheckBox.UseVisualStyleBackColor = true;
            // 
            // _drawLegends
            // 
            resources.ApplyResources(this._drawLegends, "_drawLegends");
            this.flowLayoutPanel1.SetFlowBreak(this._drawLegends, true);
            this._drawLegends.Name = "_drawLegends";
            this._drawLegends.UseVisualStyleBackColor = true;
            // 
            // _showValueAxis
            // 
            resources.ApplyResources(this._showValueAxis, "_showValueAxis");
            this.flowLayoutPanel1.SetFlowBreak(this._showValueAxis, true);
            this._showValueAxis.Name = "_showValueAxis";
            this._showValueAxis.UseVisualStyleBackColor = true;
            // 
            // _showTimeAxis
            // 
            resources.ApplyResources(this._showTimeAxis, "_showTimeAxis");
            this.flowLayoutPanel1.SetFlowBreak(this._showTimeAxis, true);
            this._showTimeAxis.Name = "_showTimeAxis";
            this._showTimeAxis.UseVisualStyleBackColor = true;
            // 
            // _drawBorder
            // 
            resources.ApplyResources(this._drawBorder, "_drawBorder");
            this.flowLayoutPanel1.SetFlowBreak(this._drawBorder, true);
            this._drawBorder.Name = "_drawBorder";
            this._drawBorder.UseVisualStyleBackColor = true;
            // 
            // flowLayoutPanel2
            // 
            resources.ApplyResources(this.flowLayoutPanel2, "flowLayoutPanel2");
            this.flowLayoutPanel2.Controls.Add(this._cancelButton);
            this.flowLayoutPanel2.Controls.Add(this._okButton);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            // 
            // _cancelButton
            // 
            resources.ApplyResources(this._cancelButton, "_cancelButton");
            this._cancelButton.DialogResult = DialogResult.Cancel;
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.UseVisualStyleBackColor = true;
            // 
            // _okButton
            // 
            resources.ApplyResources(this._okButton, "_okButton");
            this._okButton.DialogResult = DialogResult.OK;
            this._okButton.Name = "_okButton";
            this._okButton.UseVisualStyleBackColor = true;
            // 
            // MarkersTableEditor
            // 
            this.AcceptButton = this._okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.Controls.Add(this.flowLayoutPanel2);
            this.Controls.Add(this.flowLayoutPanel1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MarkersTableEditor";
            this.Load += new EventHandler(this.SignalOverviewSubReportEditor_Load);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
