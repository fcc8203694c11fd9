namespace BraneRix.SignalSheets {
    using System.Windows.Forms;

    partial class EditActiveScoringGroup {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditActiveScoringGroup));
            this._okButton = new System.Windows.Forms.Button();
            this._cancelButton = new System.Windows.Forms.Button();
            this._items = new BraneRix.UI.Forms.ListViewX();
            this.name = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // _okButton
            // 
            resources.ApplyResources(this._okButton, "_okButton");
            this._okButton.Name = "_okButton";
            this._okButton.UseVisualStyleBackColor = true;
            this._okButton.Click += new System.EventHandler(this.OnOkButtonClick);
            // 
            // _cancelButton
            // 
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this._cancelButton, "_cancelButton");
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.UseVisualStyleBackColor = true;
            // 
            // _items
            // 
            this._items.CheckBoxes = true;
            this._items.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.name});
            resources.ApplyResources(this._items, "_items");
            this._items.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this._items.MultiSelect = false;
            this._items.Name = "_items";
            this._items.OwnerDraw = true;
            this._items.UseCompatibleStateImageBehavior = false;
            this._items.View = System.Windows.Forms.View.Details;
            this._items.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(OnItemChecked);
            // 
            // name
            // 
            resources.ApplyResources(this.name, "name");
            // 
            // EditActiveScoringGroup
            // 
            this.AcceptButton = this._okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.Controls.Add(this._items);
            this.Controls.Add(this._cancelButton);
            this.Controls.Add(this._okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditActiveScoringGroup";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button _okButton;
        private System.Windows.Forms.Button _cancelButton;
        private BraneRix.UI.Forms.ListViewX _items;
        private ColumnHeader name;
    }
}
