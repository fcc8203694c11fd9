namespace BraneRix.UI.Forms.Controls
{
    partial class ParametersControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ParametersControl));
            this._listImages = new System.Windows.Forms.ImageList(this.components);
            this._findTextBox = new System.Windows.Forms.TextBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this._filterMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.panel2 = new System.Windows.Forms.Panel();
            this._updateTimer = new System.Windows.Forms.Timer(this.components);
            this._parametersListView = new ListViewX();
            this._labelColumn = new System.Windows.Forms.ColumnHeader();
            this._descriptionCategory = new System.Windows.Forms.ColumnHeader();
            this._filterButton = new SplitButton();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // _listImages
            // 
            this._listImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_listImages.ImageStream")));
            this._listImages.TransparentColor = System.Drawing.Color.Transparent;
            this._listImages.Images.SetKeyName(0, "field.png");
            // 
            // _findTextBox
            // 
            resources.ApplyResources(this._findTextBox, "_findTextBox");
            this._findTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._findTextBox.Name = "_findTextBox";
            this._findTextBox.TextChanged += new System.EventHandler(this.FindTextBoxTextChanged);
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this._filterButton);
            this.panel1.Controls.Add(this.panel2);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // _filterMenuStrip
            // 
            this._filterMenuStrip.Name = "_filterMenuStrip";
            resources.ApplyResources(this._filterMenuStrip, "_filterMenuStrip");
            this._filterMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.OnFilterMenuStripOpening);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.Controls.Add(this.pictureBox1);
            this.panel2.Controls.Add(this._findTextBox);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            this.panel2.Paint += new System.Windows.Forms.PaintEventHandler(this.OnTextPanelPaint);
            // 
            // _updateTimer
            // 
            this._updateTimer.Interval = 500;
            this._updateTimer.Tick += new System.EventHandler(this._updateTimer_Tick);
            // 
            // _parametersListView
            // 
            this._parametersListView.AutoSizeLastColumn = true;
            this._parametersListView.CheckBoxes = true;
            this._parametersListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._labelColumn,
            this._descriptionCategory});
            resources.ApplyResources(this._parametersListView, "_parametersListView");
            this._parametersListView.HideSelection = false;
            this._parametersListView.Name = "_parametersListView";
            this._parametersListView.OwnerDraw = true;
            this._parametersListView.SmallImageList = this._listImages;
            this._parametersListView.UseCompatibleStateImageBehavior = false;
            this._parametersListView.View = System.Windows.Forms.View.Details;
            this._parametersListView.SelectedIndexChanged += new System.EventHandler(this.OnSelectedParameterIndexChanged);
            // 
            // _labelColumn
            // 
            resources.ApplyResources(this._labelColumn, "_labelColumn");
            // 
            // _descriptionCategory
            // 
            resources.ApplyResources(this._descriptionCategory, "_descriptionCategory");
            // 
            // _filterButton
            // 
            this._filterButton.AlwaysShowDropDown = false;
            resources.ApplyResources(this._filterButton, "_filterButton");
            this._filterButton.ContextMenuStrip = this._filterMenuStrip;
            this._filterButton.FlatAppearance.BorderColor = System.Drawing.Color.DarkGray;
            this._filterButton.FlatAppearance.BorderSize = 0;
            this._filterButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this._filterButton.Name = "_filterButton";
            this._filterButton.SplitMenuStrip = this._filterMenuStrip;
            this._filterButton.UseVisualStyleBackColor = true;
            // 
            // ParametersControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._parametersListView);
            this.Controls.Add(this.panel1);
            this.Name = "ParametersControl";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private ListViewX _parametersListView;
        private System.Windows.Forms.ColumnHeader _labelColumn;
        private System.Windows.Forms.ColumnHeader _descriptionCategory;
        private System.Windows.Forms.TextBox _findTextBox;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ImageList _listImages;
        private System.Windows.Forms.ContextMenuStrip _filterMenuStrip;
        private SplitButton _filterButton;
        private System.Windows.Forms.Timer _updateTimer;
    }
}
