namespace BraneRix.DataSpreadSheet
{
    partial class DerivedSignalPropertyControl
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._derivedSignals = new System.Windows.Forms.ListBox();
            this._derivedSignalPropertyGrid = new System.Windows.Forms.PropertyGrid();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            // 
            // _derivedSignals
            // 
            this._derivedSignals.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._derivedSignals.FormattingEnabled = true;
            this._derivedSignals.Location = new System.Drawing.Point(4, 4);
            this._derivedSignals.Name = "_derivedSignals";
            this._derivedSignals.Size = new System.Drawing.Size(298, 82);
            this._derivedSignals.TabIndex = 0;
            this._derivedSignals.SelectedIndexChanged += new System.EventHandler(this._derivedSignals_SelectedIndexChanged);
            // 
            // _derivedSignalPropertyGrid
            // 
            this._derivedSignalPropertyGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._derivedSignalPropertyGrid.CommandsVisibleIfAvailable = false;
            this._derivedSignalPropertyGrid.Enabled = false;
            this._derivedSignalPropertyGrid.HelpVisible = false;
            this._derivedSignalPropertyGrid.Location = new System.Drawing.Point(4, 93);
            this._derivedSignalPropertyGrid.Name = "_derivedSignalPropertyGrid";
            this._derivedSignalPropertyGrid.PropertySort = System.Windows.Forms.PropertySort.Alphabetical;
            this._derivedSignalPropertyGrid.Size = new System.Drawing.Size(298, 173);
            this._derivedSignalPropertyGrid.TabIndex = 1;
            this._derivedSignalPropertyGrid.ToolbarVisible = false;
            // 
            // DerivedSignalFormattingControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._derivedSignalPropertyGrid);
            this.Controls.Add(this._derivedSignals);
            this.Name = "DerivedSignalFormattingControl";
            this.Size = new System.Drawing.Size(305, 269);
            this.Load += new System.EventHandler(this.DerivedSignalFormattingControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ErrorProvider _errorProvider;
        private System.Windows.Forms.PropertyGrid _derivedSignalPropertyGrid;
        private System.Windows.Forms.ListBox _derivedSignals;
    }
}
