namespace BraneRix.SignalSheets.Controls
{
  partial class TechnicianNotesControl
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TechnicianNotesControl));
      this.toolStrip1 = new System.Windows.Forms.ToolStrip();
      this._addNoteButton = new System.Windows.Forms.ToolStripButton();
      this._techNotesFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
      this._notesContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
      this._propertiesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this._deleteNoteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this._infoPanel = new BraneRix.UI.Forms.InfoPanel();
      this.toolStrip1.SuspendLayout();
      this._notesContextMenuStrip.SuspendLayout();
      this.SuspendLayout();
      // 
      // toolStrip1
      // 
      this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._addNoteButton});
      this.toolStrip1.Location = new System.Drawing.Point(0, 0);
      this.toolStrip1.Name = "toolStrip1";
      this.toolStrip1.Size = new System.Drawing.Size(230, 25);
      this.toolStrip1.TabIndex = 0;
      this.toolStrip1.Text = "toolStrip1";
      // 
      // _addNoteButton
      // 
      this._addNoteButton.Enabled = false;
      this._addNoteButton.Image = ((System.Drawing.Image)(resources.GetObject("_addNoteButton.Image")));
      this._addNoteButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this._addNoteButton.Name = "_addNoteButton";
      this._addNoteButton.Size = new System.Drawing.Size(78, 22);
      this._addNoteButton.Text = "Add Note";
      this._addNoteButton.ToolTipText = "Add note";
      this._addNoteButton.Click += new System.EventHandler(this.OnAddNoteMarkerClick);
      // 
      // _techNotesFlowLayoutPanel
      // 
      this._techNotesFlowLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this._techNotesFlowLayoutPanel.AutoScroll = true;
      this._techNotesFlowLayoutPanel.BackColor = System.Drawing.SystemColors.Window;
      this._techNotesFlowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
      this._techNotesFlowLayoutPanel.Location = new System.Drawing.Point(5, 54);
      this._techNotesFlowLayoutPanel.Name = "_techNotesFlowLayoutPanel";
      this._techNotesFlowLayoutPanel.Size = new System.Drawing.Size(221, 359);
      this._techNotesFlowLayoutPanel.TabIndex = 2;
      this._techNotesFlowLayoutPanel.WrapContents = false;
      this._techNotesFlowLayoutPanel.SizeChanged += new System.EventHandler(this._techNotesFlowLayoutPanel_SizeChanged);
      // 
      // _notesContextMenuStrip
      // 
      this._notesContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._propertiesMenuItem,
            this.toolStripSeparator1,
            this._deleteNoteMenuItem});
      this._notesContextMenuStrip.Name = "_notesContextMenuStrip";
      this._notesContextMenuStrip.Size = new System.Drawing.Size(128, 54);
      // 
      // _propertiesMenuItem
      // 
      this._propertiesMenuItem.Image = global::BraneRix.SignalSheets.Properties.Resources.Properties_16;
      this._propertiesMenuItem.Name = "_propertiesMenuItem";
      this._propertiesMenuItem.Size = new System.Drawing.Size(127, 22);
      this._propertiesMenuItem.Text = "Properties";
      this._propertiesMenuItem.Click += new System.EventHandler(this._propertiesMenuItem_Click);
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      this.toolStripSeparator1.Size = new System.Drawing.Size(124, 6);
      // 
      // _deleteNoteMenuItem
      // 
      this._deleteNoteMenuItem.Image = global::BraneRix.SignalSheets.Properties.Resources.Red_Delete_16;
      this._deleteNoteMenuItem.Name = "_deleteNoteMenuItem";
      this._deleteNoteMenuItem.Size = new System.Drawing.Size(127, 22);
      this._deleteNoteMenuItem.Text = "Delete";
      this._deleteNoteMenuItem.Click += new System.EventHandler(this._deleteNoteMenuItem_Click);
      // 
      // _infoPanel
      // 
      this._infoPanel.BackColor = System.Drawing.Color.Transparent;
      this._infoPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this._infoPanel.Location = new System.Drawing.Point(0, 25);
      this._infoPanel.Name = "_infoPanel";
      this._infoPanel.Size = new System.Drawing.Size(230, 391);
      this._infoPanel.TabIndex = 1;
      this._infoPanel.Title = "Notes";
      // 
      // TechnicianNotesControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this._techNotesFlowLayoutPanel);
      this.Controls.Add(this._infoPanel);
      this.Controls.Add(this.toolStrip1);
      this.Name = "TechnicianNotesControl";
      this.Size = new System.Drawing.Size(230, 416);
      this.toolStrip1.ResumeLayout(false);
      this.toolStrip1.PerformLayout();
      this._notesContextMenuStrip.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.ToolStrip toolStrip1;
    private BraneRix.UI.Forms.InfoPanel _infoPanel;
    private System.Windows.Forms.FlowLayoutPanel _techNotesFlowLayoutPanel;
    private System.Windows.Forms.ContextMenuStrip _notesContextMenuStrip;
    private System.Windows.Forms.ToolStripMenuItem _propertiesMenuItem;
    private System.Windows.Forms.ToolStripMenuItem _deleteNoteMenuItem;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    private System.Windows.Forms.ToolStripButton _addNoteButton;
  }
}
