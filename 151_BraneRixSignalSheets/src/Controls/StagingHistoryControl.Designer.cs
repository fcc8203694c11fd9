namespace BraneRix.SignalSheets.Controls
{
    partial class StagingHistoryControl
    {
        private System.ComponentModel.IContainer components;
        private BraneRix.UI.Forms.RibbonControl _ribbon;
        private System.Windows.Forms.ToolStripMenuItem propertiesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem informationToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip _contextMenu;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem copyGraphToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(StagingHistoryControl));
            _ribbon = new BraneRix.UI.Forms.RibbonControl();
            propertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            informationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            _contextMenu = new System.Windows.Forms.ContextMenuStrip(components);
            copyGraphToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            _contextMenu.SuspendLayout();
            SuspendLayout();
            // 
            // _ribbon
            // 
            _ribbon.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(_ribbon, "_ribbon");
            _ribbon.Name = "_ribbon";
            _ribbon.ItemHoover += _ribbon_ItemHoover;
            // 
            // propertiesToolStripMenuItem
            // 
            propertiesToolStripMenuItem.Image = Lorvitor.CommonImages.Images.Properties;
            propertiesToolStripMenuItem.Name = "propertiesToolStripMenuItem";
            resources.ApplyResources(propertiesToolStripMenuItem, "propertiesToolStripMenuItem");
            propertiesToolStripMenuItem.Click += propertiesToolStripMenuItem_Click;
            // 
            // informationToolStripMenuItem
            // 
            informationToolStripMenuItem.Image = Lorvitor.CommonImages.Images.Info_Round_Blue_16;
            informationToolStripMenuItem.Name = "informationToolStripMenuItem";
            resources.ApplyResources(informationToolStripMenuItem, "informationToolStripMenuItem");
            informationToolStripMenuItem.Click += informationToolStripMenuItem_Click;
            // 
            // _contextMenu
            // 
            _contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                propertiesToolStripMenuItem,
                informationToolStripMenuItem,
                copyGraphToolStripMenuItem,
                toolStripSeparator1,
                helpToolStripMenuItem});
            _contextMenu.Name = "_contextMenu";
            resources.ApplyResources(_contextMenu, "_contextMenu");
            // 
            // copyGraphToolStripMenuItem
            // 
            copyGraphToolStripMenuItem.Image = Lorvitor.CommonImages.Images.CopyImage;
            copyGraphToolStripMenuItem.Name = "copyGraphToolStripMenuItem";
            resources.ApplyResources(copyGraphToolStripMenuItem, "copyGraphToolStripMenuItem");
            copyGraphToolStripMenuItem.Click += copyGraphToolStripMenuItem_Click;
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(toolStripSeparator1, "toolStripSeparator1");
            // 
            // helpToolStripMenuItem
            // 
            helpToolStripMenuItem.Image = Lorvitor.CommonImages.Images.Help_Blue;
            helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            resources.ApplyResources(helpToolStripMenuItem, "helpToolStripMenuItem");
            helpToolStripMenuItem.Click += helpToolStripMenuItem_Click;
            // 
            // StagingHistoryControl
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            ContextMenuStrip = _contextMenu;
            Controls.Add(_ribbon);
            Name = "StagingHistoryControl";
            KeyUp += StagingHistoryControl_KeyUp;
            _contextMenu.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
