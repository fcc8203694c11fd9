/*
 * Lists device types a user can add and raises AddDevice with the chosen type's id. SetDeviceTypes
 * fills the list, and each row's Tag holds the id. Selecting exactly one row enables the button. A
 * button click, or a double-click on a row, reads the selected row's Tag and passes it to the
 * AddDevice subscribers.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.CommonStyles;
using Lorvitor.SystemUI;
using BraneRix.UI.Forms.Controls.DeviceManager;

namespace BraneRix.UI.Forms.Controls
{
    public class AddDeviceTypeControl : RoundedCornerControl
    {
        private System.ComponentModel.IContainer components;
        private ListView _addableDeviceTypesListView;
        private ColumnHeader _deviceTypeColumn;
        private Label label2;
        private Button _addAnotherDeviceButton;

        public AddDeviceTypeControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Appends to the list without clearing it, so a second call adds rows after the ones
        /// already there.
        /// </summary>
        public void SetDeviceTypes(List<DeviceType> addableDeviceTypes)
        {
            foreach (DeviceType type in addableDeviceTypes)
            {
                ListViewItem item = new ListViewItem(type.Name);
                // The click handler casts this Tag back to string, so the id must be a string.
                item.Tag = type.DeviceId;
                _addableDeviceTypesListView.Items.Add(item);
            }
        }

        private void _addableDeviceTypesListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // MultiSelect is off, so this is true whenever a row is selected and false when the
            // selection is cleared.
            _addAnotherDeviceButton.Enabled = _addableDeviceTypesListView.SelectedItems.Count == 1;
        }

        private void _addAnotherDeviceButton_Click(object sender, EventArgs e)
        {
            // With no subscribers a click does nothing.
            if (AddDevice != null)
            {
                string deviceId = (string)_addableDeviceTypesListView.SelectedItems[0].Tag;
                AddDevice(deviceId);
            }
        }

        public delegate void AddDeviceHandler(string deviceId);
        public event AddDeviceHandler AddDevice;

        private void _addableDeviceTypesListView_DoubleClick(object sender, EventArgs e)
        {
            // Reuses the button's enabled state, so a double-click acts only when exactly one row
            // is selected.
            if (_addAnotherDeviceButton.Enabled)
            {
                _addAnotherDeviceButton_Click(sender, e);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddDeviceTypeControl));
            this._addableDeviceTypesListView = new ListView();
            this._deviceTypeColumn = new ColumnHeader();
            this.label2 = new Label();
            this._addAnotherDeviceButton = new Button();
            this.SuspendLayout();
            // 
            // _addableDeviceTypesListView
            // 
            resources.ApplyResources(this._addableDeviceTypesListView, "_addableDeviceTypesListView");
            this._addableDeviceTypesListView.BorderStyle = BorderStyle.None;
            this._addableDeviceTypesListView.Columns.AddRange(new ColumnHeader[] { this._deviceTypeColumn });
            this._addableDeviceTypesListView.FullRowSelect = true;
            this._addableDeviceTypesListView.HeaderStyle = ColumnHeaderStyle.None;
            this._addableDeviceTypesListView.HideSelection = false;
            this._addableDeviceTypesListView.MultiSelect = false;
            this._addableDeviceTypesListView.Name = "_addableDeviceTypesListView";
            this._addableDeviceTypesListView.UseCompatibleStateImageBehavior = false;
            this._addableDeviceTypesListView.View = View.Details;
            this._addableDeviceTypesListView.SelectedIndexChanged += new EventHandler(this._addableDeviceTypesListView_SelectedIndexChanged);
            this._addableDeviceTypesListView.DoubleClick += new EventHandler(this._addableDeviceTypesListView_DoubleClick);
            // 
            // _deviceTypeColumn
            // 
            resources.ApplyResources(this._deviceTypeColumn, "_deviceTypeColumn");
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // _addAnotherDeviceButton
            // 
            resources.ApplyResources(this._addAnotherDeviceButton, "_addAnotherDeviceButton");
            this._addAnotherDeviceButton.Name = "_addAnotherDeviceButton";
            this._addAnotherDeviceButton.UseVisualStyleBackColor = true;
            this._addAnotherDeviceButton.Click += new EventHandler(this._addAnotherDeviceButton_Click);
            // 
            // AddDeviceTypeControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this._addableDeviceTypesListView);
            this.Controls.Add(this.label2);
            this.Controls.Add(this._addAnotherDeviceButton);
            this.Name = "AddDeviceTypeControl";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
