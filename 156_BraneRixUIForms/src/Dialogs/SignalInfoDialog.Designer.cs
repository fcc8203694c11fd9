namespace BraneRix.UI.Forms.Dialogs
{
    partial class SignalInfoDialog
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SignalInfoDialog));
            this._closeButton = new System.Windows.Forms.Button();
            this._signalPropertiesTreeView = new System.Windows.Forms.TreeView();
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
            // _signalPropertiesTreeView
            // 
            resources.ApplyResources(this._signalPropertiesTreeView, "_signalPropertiesTreeView");
            this._signalPropertiesTreeView.ImageList = this._treeViewImages;
            this._signalPropertiesTreeView.Name = "_signalPropertiesTreeView";
            this._signalPropertiesTreeView.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this._signalPropertiesTreeView_AfterCollapse);
            this._signalPropertiesTreeView.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this._signalPropertiesTreeView_AfterExpand);
            // 
            // _treeViewImages
            // 
            this._treeViewImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_treeViewImages.ImageStream")));
            this._treeViewImages.TransparentColor = System.Drawing.Color.Transparent;
            this._treeViewImages.Images.SetKeyName(0, "ClosedFolder.ico");
            this._treeViewImages.Images.SetKeyName(1, "OpenFolder.ico");
            this._treeViewImages.Images.SetKeyName(2, "Property.ico");
            // 
            // SignalInfoDialog
            // 
            this.AcceptButton = this._closeButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._closeButton;
            this.Controls.Add(this._signalPropertiesTreeView);
            this.Controls.Add(this._closeButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SignalInfoDialog";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.SignalInfoDialog_Load);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button _closeButton;
        private System.Windows.Forms.TreeView _signalPropertiesTreeView;
        private System.Windows.Forms.ImageList _treeViewImages;
    }
}
