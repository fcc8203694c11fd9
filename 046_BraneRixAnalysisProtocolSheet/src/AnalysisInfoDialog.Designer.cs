namespace BraneRix.AnalysisProtocolSheet
{
    partial class AnalysisInfoDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AnalysisInfoDialog));
            this._closeButton = new System.Windows.Forms.Button();
            this._analysisPropertiesTreeView = new System.Windows.Forms.TreeView();
            this._treeViewImages = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // _closeButton
            // 
            resources.ApplyResources(this._closeButton, "_closeButton");
            this._closeButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._closeButton.Name = "_closeButton";
            this._closeButton.UseVisualStyleBackColor = true;
            // 
            // _analysisPropertiesTreeView
            // 
            resources.ApplyResources(this._analysisPropertiesTreeView, "_analysisPropertiesTreeView");
            this._analysisPropertiesTreeView.ImageList = this._treeViewImages;
            this._analysisPropertiesTreeView.Name = "_analysisPropertiesTreeView";
            // 
            // _treeViewImages
            // 
            this._treeViewImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_treeViewImages.ImageStream")));
            this._treeViewImages.TransparentColor = System.Drawing.Color.Transparent;
            this._treeViewImages.Images.SetKeyName(0, "ClosedFolder.ico");
            this._treeViewImages.Images.SetKeyName(1, "OpenFolder.ico");
            this._treeViewImages.Images.SetKeyName(2, "Property.ico");
            // 
            // AnalysisInfoDialog
            // 
            this.AcceptButton = this._closeButton;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this._closeButton;
            this.Controls.Add(this._closeButton);
            this.Controls.Add(this._analysisPropertiesTreeView);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "AnalysisInfoDialog";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.AnalysisProtocolInfoDialog_Load);
            this.ResumeLayout(false);
        }

        #endregion
        private System.Windows.Forms.Button _closeButton;
        private System.Windows.Forms.TreeView _analysisPropertiesTreeView;
        private System.Windows.Forms.ImageList _treeViewImages;
    }
}
