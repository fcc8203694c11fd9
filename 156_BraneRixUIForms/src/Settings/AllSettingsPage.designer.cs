namespace BraneRix.UI.Forms.Settings
{
    partial class AllSettingsPage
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AllSettingsPage));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            this._allSettingsDataGridView = new System.Windows.Forms.DataGridView();
            this._editOptionsContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.resetToDefaultToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this._categoryComboBox = new System.Windows.Forms.ComboBox();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this._searchTextBox = new BraneRix.UI.Forms.SearchBox();
            this._searchTimer = new System.Windows.Forms.Timer(this.components);
            this.flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
            this._removeSettingButton = new System.Windows.Forms.Button();
            this._unlockSettingsButton = new System.Windows.Forms.Button();
            this._lockSettingButton = new System.Windows.Forms.Button();
            this._resetToDefaultButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this._allSettingsDataGridView)).BeginInit();
            this._editOptionsContextMenu.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.flowLayoutPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // _allSettingsDataGridView
            // 
            this._allSettingsDataGridView.AllowUserToAddRows = false;
            this._allSettingsDataGridView.AllowUserToDeleteRows = false;
            this._allSettingsDataGridView.AllowUserToResizeRows = false;
            resources.ApplyResources(this._allSettingsDataGridView, "_allSettingsDataGridView");
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this._allSettingsDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this._allSettingsDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._allSettingsDataGridView.ContextMenuStrip = this._editOptionsContextMenu;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this._allSettingsDataGridView.DefaultCellStyle = dataGridViewCellStyle5;
            this._allSettingsDataGridView.Name = "_allSettingsDataGridView";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this._allSettingsDataGridView.RowHeadersDefaultCellStyle = dataGridViewCellStyle6;
            this._allSettingsDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._allSettingsDataGridView.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this._allSettingsDataGridView_CellBeginEdit);
            this._allSettingsDataGridView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this._allSettingsDataGridView_CellContentClick);
            this._allSettingsDataGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this._allSettingsDataGridView_CellValueChanged);
            this._allSettingsDataGridView.RowStateChanged += new System.Windows.Forms.DataGridViewRowStateChangedEventHandler(this._allSettingsDataGridView_RowStateChanged);
            this._allSettingsDataGridView.KeyDown += new System.Windows.Forms.KeyEventHandler(this._allSettingsDataGridView_KeyDown);
            // 
            // _editOptionsContextMenu
            // 
            this._editOptionsContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editToolStripMenuItem,
            this.toolStripMenuItem1,
            this.resetToDefaultToolStripMenuItem,
            this.removeToolStripMenuItem});
            this._editOptionsContextMenu.Name = "_editOptionsContextMenu";
            resources.ApplyResources(this._editOptionsContextMenu, "_editOptionsContextMenu");
            this._editOptionsContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this._editOptionsContextMenu_Opening);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.Image = global::Lorvitor.CommonImages.Images.Edit_16;
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            resources.ApplyResources(this.editToolStripMenuItem, "editToolStripMenuItem");
            this.editToolStripMenuItem.Click += new System.EventHandler(this.editToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // resetToDefaultToolStripMenuItem
            // 
            this.resetToDefaultToolStripMenuItem.Name = "resetToDefaultToolStripMenuItem";
            resources.ApplyResources(this.resetToDefaultToolStripMenuItem, "resetToDefaultToolStripMenuItem");
            this.resetToDefaultToolStripMenuItem.Click += new System.EventHandler(this.resetToDefaultToolStripMenuItem_Click);
            // 
            // removeToolStripMenuItem
            // 
            this.removeToolStripMenuItem.Image = global::Lorvitor.CommonImages.Images.Red_Delete_16;
            this.removeToolStripMenuItem.Name = "removeToolStripMenuItem";
            resources.ApplyResources(this.removeToolStripMenuItem, "removeToolStripMenuItem");
            this.removeToolStripMenuItem.Click += new System.EventHandler(this.removeToolStripMenuItem_Click);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel2, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this.label1);
            this.flowLayoutPanel1.Controls.Add(this._categoryComboBox);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _categoryComboBox
            // 
            this._categoryComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._categoryComboBox.FormattingEnabled = true;
            resources.ApplyResources(this._categoryComboBox, "_categoryComboBox");
            this._categoryComboBox.Name = "_categoryComboBox";
            this._categoryComboBox.SelectedIndexChanged += new System.EventHandler(this._categoryComboBox_SelectedIndexChanged);
            // 
            // flowLayoutPanel2
            // 
            resources.ApplyResources(this.flowLayoutPanel2, "flowLayoutPanel2");
            this.flowLayoutPanel2.Controls.Add(this._searchTextBox);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            // 
            // _searchTextBox
            // 
            resources.ApplyResources(this._searchTextBox, "_searchTextBox");
            this._searchTextBox.BackColor = System.Drawing.Color.Transparent;
            this._searchTextBox.Name = "_searchTextBox";
            this._searchTextBox.SearchActive = false;
            this._searchTextBox.SearchTerm = "";
            this._searchTextBox.TextChanged += new System.EventHandler(this.searchBox1_TextChanged);
            // 
            // _searchTimer
            // 
            this._searchTimer.Interval = 1000;
            this._searchTimer.Tick += new System.EventHandler(this._searchTimer_Tick);
            // 
            // flowLayoutPanel3
            // 
            resources.ApplyResources(this.flowLayoutPanel3, "flowLayoutPanel3");
            this.flowLayoutPanel3.Controls.Add(this._removeSettingButton);
            this.flowLayoutPanel3.Controls.Add(this._unlockSettingsButton);
            this.flowLayoutPanel3.Controls.Add(this._lockSettingButton);
            this.flowLayoutPanel3.Controls.Add(this._resetToDefaultButton);
            this.flowLayoutPanel3.Name = "flowLayoutPanel3";
            // 
            // _removeSettingButton
            // 
            resources.ApplyResources(this._removeSettingButton, "_removeSettingButton");
            this._removeSettingButton.Name = "_removeSettingButton";
            this._removeSettingButton.UseVisualStyleBackColor = true;
            this._removeSettingButton.Click += new System.EventHandler(this._removeSettingButton_Click);
            // 
            // _unlockSettingsButton
            // 
            resources.ApplyResources(this._unlockSettingsButton, "_unlockSettingsButton");
            this._unlockSettingsButton.Name = "_unlockSettingsButton";
            this._unlockSettingsButton.UseVisualStyleBackColor = true;
            this._unlockSettingsButton.Click += new System.EventHandler(this._unlockSettingsButton_Click);
            // 
            // _lockSettingButton
            // 
            resources.ApplyResources(this._lockSettingButton, "_lockSettingButton");
            this._lockSettingButton.Name = "_lockSettingButton";
            this._lockSettingButton.UseVisualStyleBackColor = true;
            this._lockSettingButton.Click += new System.EventHandler(this._lockSettingButton_Click);
            // 
            // _resetToDefaultButton
            // 
            resources.ApplyResources(this._resetToDefaultButton, "_resetToDefaultButton");
            this._resetToDefaultButton.Name = "_resetToDefaultButton";
            this._resetToDefaultButton.UseVisualStyleBackColor = true;
            this._resetToDefaultButton.Click += new System.EventHandler(this._resetToDefaultButton_Click);
            // 
            // AllSettingsPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel3);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this._allSettingsDataGridView);
            this.Name = "AllSettingsPage";
            this.Load += new System.EventHandler(this.AllSettingsPage_Load);
            ((System.ComponentModel.ISupportInitialize)(this._allSettingsDataGridView)).EndInit();
            this._editOptionsContextMenu.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel3.ResumeLayout(false);
            this.flowLayoutPanel3.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView _allSettingsDataGridView;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox _categoryComboBox;
        private SearchBox _searchTextBox;
        private System.Windows.Forms.Timer _searchTimer;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel3;
        private System.Windows.Forms.Button _removeSettingButton;
        private System.Windows.Forms.Button _unlockSettingsButton;
        private System.Windows.Forms.Button _lockSettingButton;
        private System.Windows.Forms.Button _resetToDefaultButton;
        private System.Windows.Forms.ContextMenuStrip _editOptionsContextMenu;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem resetToDefaultToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeToolStripMenuItem;
    }
}
