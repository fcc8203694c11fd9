namespace BraneRix.UI.Forms.Settings
{
    partial class EditPeriodsPage
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem(new string[] {
            "Analysis"}, -1, System.Drawing.SystemColors.WindowText, System.Drawing.SystemColors.Window, new System.Drawing.Font("Microsoft Sans Serif", 8.25F));
            System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem(new string[] {
            "Room Air"}, -1, System.Drawing.SystemColors.WindowText, System.Drawing.SystemColors.Window, new System.Drawing.Font("Microsoft Sans Serif", 8.25F));
            System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem(new string[] {
            "CPAP Titration"}, -1, System.Drawing.SystemColors.WindowText, System.Drawing.SystemColors.Window, new System.Drawing.Font("Microsoft Sans Serif", 8.25F));
            System.Windows.Forms.ListViewItem listViewItem4 = new System.Windows.Forms.ListViewItem(new string[] {
            "CPAP Optimal"}, -1, System.Drawing.SystemColors.WindowText, System.Drawing.SystemColors.Window, new System.Drawing.Font("Microsoft Sans Serif", 8.25F));
            this._periodList = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this._removeBandButton = new System.Windows.Forms.Button();
            this._editBandButton = new System.Windows.Forms.Button();
            this._addBandButton = new System.Windows.Forms.Button();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _periodList
            // 
            this._periodList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._periodList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this._periodList.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1,
            listViewItem2,
            listViewItem3,
            listViewItem4});
            this._periodList.Location = new System.Drawing.Point(3, 3);
            this._periodList.Name = "_periodList";
            this._periodList.Size = new System.Drawing.Size(371, 355);
            this._periodList.TabIndex = 1;
            this._periodList.UseCompatibleStateImageBehavior = false;
            this._periodList.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Period";
            this.columnHeader1.Width = 270;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel1.Controls.Add(this._removeBandButton);
            this.flowLayoutPanel1.Controls.Add(this._editBandButton);
            this.flowLayoutPanel1.Controls.Add(this._addBandButton);
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(73, 364);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(301, 31);
            this.flowLayoutPanel1.TabIndex = 3;
            // 
            // _removeBandButton
            // 
            this._removeBandButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._removeBandButton.Enabled = false;
            this._removeBandButton.Image = Lorvitor.CommonImages.Images.Red_Delete_16;
            this._removeBandButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._removeBandButton.Location = new System.Drawing.Point(223, 3);
            this._removeBandButton.Name = "_removeBandButton";
            this._removeBandButton.Size = new System.Drawing.Size(75, 23);
            this._removeBandButton.TabIndex = 0;
            this._removeBandButton.Text = "Remove";
            this._removeBandButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._removeBandButton.UseVisualStyleBackColor = true;
            // 
            // _editBandButton
            // 
            this._editBandButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._editBandButton.Enabled = false;
            this._editBandButton.Image = Lorvitor.CommonImages.Images.Edit_16;
            this._editBandButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._editBandButton.Location = new System.Drawing.Point(142, 3);
            this._editBandButton.Name = "_editBandButton";
            this._editBandButton.Size = new System.Drawing.Size(75, 23);
            this._editBandButton.TabIndex = 1;
            this._editBandButton.Text = "Edit";
            this._editBandButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._editBandButton.UseVisualStyleBackColor = true;
            // 
            // _addBandButton
            // 
            this._addBandButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._addBandButton.Image = Lorvitor.CommonImages.Images.Green_Plus;
            this._addBandButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._addBandButton.Location = new System.Drawing.Point(61, 3);
            this._addBandButton.Name = "_addBandButton";
            this._addBandButton.Size = new System.Drawing.Size(75, 23);
            this._addBandButton.TabIndex = 2;
            this._addBandButton.Text = "Add";
            this._addBandButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._addBandButton.UseVisualStyleBackColor = true;
            this._addBandButton.Click += new System.EventHandler(this._addBandButton_Click);
            // 
            // EditPeriodsPage
            // 
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this._periodList);
            this.Name = "EditPeriodsPage";
            this.Size = new System.Drawing.Size(377, 398);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ListView _periodList;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button _removeBandButton;
        private System.Windows.Forms.Button _editBandButton;
        private System.Windows.Forms.Button _addBandButton;
    }
}
