namespace BraneRix.SignalSheets {
    using System.Windows.Forms;

    partial class ScoringGroupSelectionControl {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScoringGroupSelectionControl));
            this._contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.select = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.delete = new System.Windows.Forms.ToolStripMenuItem();
            this._selectScoringsPanel = new BraneRix.UI.Forms.InfoPanel();
            this._list = new BraneRix.UI.Forms.ListViewX();
            this.option = new System.Windows.Forms.ColumnHeader();
            this._contextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // _contextMenu
            // 
            this._contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.select,
            this.toolStripSeparator1,
            this.delete});
            this._contextMenu.Name = "_contextMenu";
            resources.ApplyResources(this._contextMenu, "_contextMenu");
            this._contextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.OnContextMenuOpening);
            // 
            // select
            // 
            this.select.Name = "select";
            resources.ApplyResources(this.select, "select");
            this.select.Click += new System.EventHandler(this.OnSelectUnselectClick);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // delete
            // 
            this.delete.Image = global::Lorvitor.CommonImages.Images.Red_Delete_16;
            this.delete.Name = "delete";
            resources.ApplyResources(this.delete, "delete");
            this.delete.Click += new System.EventHandler(this.OnDeleteClick);
            // 
            // _selectScoringsPanel
            // 
            this._selectScoringsPanel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this._selectScoringsPanel, "_selectScoringsPanel");
            this._selectScoringsPanel.Name = "_selectScoringsPanel";
            // 
            // _list
            // 
            this._list.Activation = System.Windows.Forms.ItemActivation.TwoClick;
            resources.ApplyResources(this._list, "_list");
            this._list.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._list.CheckBoxes = true;
            this._list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.option});
            this._list.ContextMenuStrip = this._contextMenu;
            this._list.FullRowSelect = true;
            this._list.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this._list.MultiSelect = false;
            this._list.Name = "_list";
            this._list.OwnerDraw = true;
            this._list.ShowItemToolTips = true;
            this._list.UseCompatibleStateImageBehavior = false;
            this._list.View = System.Windows.Forms.View.Details;
            this._list.VirtualMode = true;
            this._list.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.OnDrawSubItem);
            this._list.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.OnRetrieveVirtualItem);
            // 
            // ScoringGroupSelectionControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._list);
            this.Controls.Add(this._selectScoringsPanel);
            this.Name = "ScoringGroupSelectionControl";
            this._contextMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private BraneRix.UI.Forms.InfoPanel _selectScoringsPanel;
        private BraneRix.UI.Forms.ListViewX _list;
        private ColumnHeader option;
        private ContextMenuStrip _contextMenu;
        private ToolStripMenuItem select;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem delete;
    }
}
