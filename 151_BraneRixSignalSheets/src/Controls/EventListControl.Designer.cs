namespace BraneRix.SignalSheets.Controls
{
    partial class EventListControl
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
            if (disposing)
            {
                SetWorkspace(null);
                _findTextBox.TextChanged -= new System.EventHandler(_findTextBox_TextChanged);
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EventListControl));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this._findTextBox = new System.Windows.Forms.ToolStripTextBox();
            this._findLabel = new System.Windows.Forms.ToolStripLabel();
            this._showActiveSignalButton = new System.Windows.Forms.ToolStripButton();
            this._showScoringButton = new System.Windows.Forms.ToolStripButton();
            this._markersInfoPanel = new BraneRix.UI.Forms.InfoPanel();
            this.label6 = new System.Windows.Forms.Label();
            this._markerList = new BraneRix.SignalSheets.Controls.EventListControl.GummiListView();
            this._colorHeader = new System.Windows.Forms.ColumnHeader();
            this._markerColumn = new System.Windows.Forms.ColumnHeader();
            this._timeHeader = new System.Windows.Forms.ColumnHeader();
            this._durationHeader = new System.Windows.Forms.ColumnHeader();
            this._locationHeader = new System.Windows.Forms.ColumnHeader();
            this._markerActionsContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._propertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._changeMarkerToToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._changeLocationToToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._deleteMarkerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._addMarkersTimer = new System.Windows.Forms.Timer(this.components);
            this._countLabel = new System.Windows.Forms.Label();
            this.toolStrip1.SuspendLayout();
            this._markerActionsContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this._findTextBox,
            this._findLabel,
            this._showActiveSignalButton,
            this._showScoringButton});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.toolStrip1.Size = new System.Drawing.Size(352, 25);
            this.toolStrip1.Stretch = true;
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(0, 22);
            // 
            // _findTextBox
            // 
            this._findTextBox.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this._findTextBox.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._findTextBox.Name = "_findTextBox";
            this._findTextBox.Size = new System.Drawing.Size(120, 25);
            this._findTextBox.TextChanged += new System.EventHandler(this._findTextBox_TextChanged);
            // 
            // _findLabel
            // 
            this._findLabel.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this._findLabel.Name = "_findLabel";
            this._findLabel.Size = new System.Drawing.Size(33, 22);
            this._findLabel.Text = "Find:";
            // 
            // _showActiveSignalButton
            // 
            this._showActiveSignalButton.CheckOnClick = true;
            this._showActiveSignalButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._showActiveSignalButton.Image = ((System.Drawing.Image)(resources.GetObject("_showActiveSignalButton.Image")));
            this._showActiveSignalButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._showActiveSignalButton.Name = "_showActiveSignalButton";
            this._showActiveSignalButton.Size = new System.Drawing.Size(23, 22);
            this._showActiveSignalButton.ToolTipText = "Show only markers on active signal";
            this._showActiveSignalButton.CheckedChanged += new System.EventHandler(this._showActiveSignalButton_CheckedChanged);
            // 
            // _showScoringButton
            // 
            this._showScoringButton.CheckOnClick = true;
            this._showScoringButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._showScoringButton.Image = ((System.Drawing.Image)(resources.GetObject("_showScoringButton.Image")));
            this._showScoringButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._showScoringButton.Name = "_showScoringButton";
            this._showScoringButton.Size = new System.Drawing.Size(23, 22);
            this._showScoringButton.Text = "_showScoringButton";
            this._showScoringButton.ToolTipText = "Show scoring markers";
            this._showScoringButton.CheckedChanged += new System.EventHandler(this._showScoringButton_CheckedChanged);
            // 
            // _markersInfoPanel
            // 
            this._markersInfoPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._markersInfoPanel.BackColor = System.Drawing.Color.Transparent;
            this._markersInfoPanel.Location = new System.Drawing.Point(0, 26);
            this._markersInfoPanel.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this._markersInfoPanel.Name = "_markersInfoPanel";
            this._markersInfoPanel.Size = new System.Drawing.Size(352, 271);
            this._markersInfoPanel.TabIndex = 13;
            this._markersInfoPanel.Title = "Events";
            // 
            // label6
            // 
            this.label6.AutoEllipsis = true;
            this.label6.AutoSize = true;
            this.label6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label6.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.label6.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label6.Location = new System.Drawing.Point(0, 25);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(0, 13);
            this.label6.TabIndex = 14;
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _markerList
            // 
            this._markerList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._markerList.AutoSizeLastColumn = true;
            this._markerList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._markerList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._colorHeader,
            this._markerColumn,
            this._timeHeader,
            this._durationHeader,
            this._locationHeader});
            this._markerList.ContextMenuStrip = this._markerActionsContextMenu;
            this._markerList.FullRowSelect = true;
            this._markerList.HideSelection = false;
            this._markerList.Location = new System.Drawing.Point(4, 55);
            this._markerList.Name = "_markerList";
            this._markerList.OwnerDraw = true;
            this._markerList.Size = new System.Drawing.Size(344, 231);
            this._markerList.TabIndex = 15;
            this._markerList.UseCompatibleStateImageBehavior = false;
            this._markerList.View = System.Windows.Forms.View.Details;
            this._markerList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this._markerList_ColumnClick);
            this._markerList.KeyUp += new System.Windows.Forms.KeyEventHandler(this._markerList_KeyUp);
            this._markerList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this._markerList_MouseDoubleClick);
            // 
            // _colorHeader
            // 
            this._colorHeader.Text = "";
            this._colorHeader.Width = 20;
            // 
            // _markerColumn
            // 
            this._markerColumn.Text = "Marker";
            this._markerColumn.Width = 100;
            // 
            // _timeHeader
            // 
            this._timeHeader.Text = "Time";
            this._timeHeader.Width = 80;
            // 
            // _durationHeader
            // 
            this._durationHeader.Text = "Duration";
            this._durationHeader.Width = 80;
            // 
            // _locationHeader
            // 
            this._locationHeader.Text = "Location";
            this._locationHeader.Width = 64;
            // 
            // _markerActionsContextMenu
            // 
            this._markerActionsContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._propertiesToolStripMenuItem,
            this.toolStripSeparator1,
            this._changeMarkerToToolStripMenuItem,
            this._changeLocationToToolStripMenuItem,
            this._deleteMarkerToolStripMenuItem});
            this._markerActionsContextMenu.Name = "_markerActionsContextMenu";
            this._markerActionsContextMenu.Size = new System.Drawing.Size(179, 98);
            this._markerActionsContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this._markerActionsContextMenu_Opening);
            // 
            // _propertiesToolStripMenuItem
            // 
            this._propertiesToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("_propertiesToolStripMenuItem.Image")));
            this._propertiesToolStripMenuItem.Name = "_propertiesToolStripMenuItem";
            this._propertiesToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this._propertiesToolStripMenuItem.Text = "Properties";
            this._propertiesToolStripMenuItem.Click += new System.EventHandler(this.propertiesToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(175, 6);
            // 
            // _changeMarkerToToolStripMenuItem
            // 
            this._changeMarkerToToolStripMenuItem.Name = "_changeMarkerToToolStripMenuItem";
            this._changeMarkerToToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this._changeMarkerToToolStripMenuItem.Text = "Change Marker to";
            // 
            // _changeLocationToToolStripMenuItem
            // 
            this._changeLocationToToolStripMenuItem.Name = "_changeLocationToToolStripMenuItem";
            this._changeLocationToToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this._changeLocationToToolStripMenuItem.Text = "Change Location to";
            this._changeLocationToToolStripMenuItem.DropDownOpening += new System.EventHandler(this.changeLocationToToolStripMenuItem_DropDownOpening);
            // 
            // _deleteMarkerToolStripMenuItem
            // 
            this._deleteMarkerToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("_deleteMarkerToolStripMenuItem.Image")));
            this._deleteMarkerToolStripMenuItem.Name = "_deleteMarkerToolStripMenuItem";
            this._deleteMarkerToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this._deleteMarkerToolStripMenuItem.Text = "Delete";
            this._deleteMarkerToolStripMenuItem.Click += new System.EventHandler(this.deleteMarkerToolStripMenuItem_Click);
            // 
            // _addMarkersTimer
            // 
            this._addMarkersTimer.Interval = 1000;
            this._addMarkersTimer.Tick += new System.EventHandler(this._addMarkersTimer_Tick);
            // 
            // _countLabel
            // 
            this._countLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._countLabel.Location = new System.Drawing.Point(4, 300);
            this._countLabel.Name = "_countLabel";
            this._countLabel.Size = new System.Drawing.Size(342, 16);
            this._countLabel.TabIndex = 16;
            this._countLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // EventListControl
            // 
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this._countLabel);
            this.Controls.Add(this._markerList);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this._markersInfoPanel);
            this.Name = "EventListControl";
            this.Size = new System.Drawing.Size(352, 322);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this._markerActionsContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private BraneRix.UI.Forms.InfoPanel _markersInfoPanel;
        private System.Windows.Forms.ToolStripLabel _findLabel;
        private System.Windows.Forms.ToolStripTextBox _findTextBox;
        private System.Windows.Forms.Label label6;
        private GummiListView _markerList;
        private System.Windows.Forms.ColumnHeader _colorHeader;
        private System.Windows.Forms.ColumnHeader _markerColumn;
        private System.Windows.Forms.ColumnHeader _timeHeader;
        private System.Windows.Forms.ColumnHeader _durationHeader;
        private System.Windows.Forms.ColumnHeader _locationHeader;
        private System.Windows.Forms.Timer _addMarkersTimer;
        private System.Windows.Forms.ToolStripButton _showActiveSignalButton;
        private System.Windows.Forms.ToolStripButton _showScoringButton;
        private System.Windows.Forms.ContextMenuStrip _markerActionsContextMenu;
        private System.Windows.Forms.ToolStripMenuItem _changeMarkerToToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _changeLocationToToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _deleteMarkerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _propertiesToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.Label _countLabel;
	}
}
