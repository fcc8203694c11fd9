namespace BraneRix.Devices.AlsaVia
{
    partial class AdditionalDevicesWizardPage
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdditionalDevicesWizardPage));
            this._deviceTaskListBox = new BraneRix.UI.Forms.TaskListBox();
            this.splitButton1 = new BraneRix.UI.Forms.SplitButton();
            this._devicesContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._instructionLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _deviceTaskListBox
            // 
            this._deviceTaskListBox.AllowDrop = true;
            resources.ApplyResources(this._deviceTaskListBox, "_deviceTaskListBox");
            this._deviceTaskListBox.CaptionBarColor = System.Drawing.Color.LightGray;
            this._deviceTaskListBox.Name = "_deviceTaskListBox";
            // 
            // _deviceTaskListBox.TaskPanes
            // 
            this._deviceTaskListBox.ShowSelection = false;
            this._deviceTaskListBox.ControlRemoved += new System.Windows.Forms.ControlEventHandler(this._deviceTaskListBox_ControlRemoved);
            // 
            // splitButton1
            // 
            this.splitButton1.AlwaysShowDropDown = true;
            resources.ApplyResources(this.splitButton1, "splitButton1");
            this.splitButton1.ContextMenuStrip = this._devicesContextMenu;
            this.splitButton1.Name = "splitButton1";
            this.splitButton1.SplitMenuStrip = this._devicesContextMenu;
            this.splitButton1.UseVisualStyleBackColor = true;
            // 
            // _devicesContextMenu
            // 
            this._devicesContextMenu.Name = "_devicesContextMenu";
            resources.ApplyResources(this._devicesContextMenu, "_devicesContextMenu");
            this._devicesContextMenu.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this._devicesContextMenu_ItemClicked);
            // 
            // _instructionLabel
            // 
            resources.ApplyResources(this._instructionLabel, "_instructionLabel");
            this._instructionLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this._instructionLabel.Name = "_instructionLabel";
            // 
            // AdditionalDevicesWizardPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this._instructionLabel);
            this.Controls.Add(this._deviceTaskListBox);
            this.Controls.Add(this.splitButton1);
            this.Name = "AdditionalDevicesWizardPage";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private BraneRix.UI.Forms.TaskListBox _deviceTaskListBox;
        private BraneRix.UI.Forms.SplitButton splitButton1;
        private System.Windows.Forms.ContextMenuStrip _devicesContextMenu;
        private System.Windows.Forms.Label _instructionLabel;
    }
}
