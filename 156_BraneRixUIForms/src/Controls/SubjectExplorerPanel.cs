/*
 * Shows a header strip for a recording library: a stretched background image and icon, an item
 * count, details of the selected entry (ID, subject, path) and clickable command links supplied by
 * the active library group. After a RecordingLibraryControl is assigned, its selection and
 * group-change events only set a flag and hook Application.Idle. The idle handler then rebuilds
 * the command links, refreshes the entry details and sets link visibility, in that order, so a
 * burst of events causes a single refresh. Clicking a link executes its command, and the command's
 * OnExecute callback either raises OpenSelectedRecording or archives the selected recordings.
 */
#region using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Windows.Forms;

using BraneRix.ComponentModel;
using BraneRix.UI.Forms.Properties;

#endregion using directives

namespace BraneRix.UI.Forms.Controls
{
    /// <summary>
    /// UserControl that handles displaying recording attributes.
    /// </summary>
    public class SubjectExplorerPanel : UserControl
    {
        #region Data Members

        /// <summary>
        /// Source of every value this panel shows; set through LibraryControl, which also hooks its
        /// events.
        /// </summary>
        private RecordingLibraryControl _libraryControl;
        /// <summary>
        /// Entry currently displayed, compared by reference in UpdateActiveEntry to skip redundant
        /// updates; null means the detail table is hidden.
        /// </summary>
        private RecordingEntry _activeEntry;

        private Image _backgroundImage;
        private System.Windows.Forms.Label _itemCountLabel;

        /// <summary>
        /// Commands whose links are currently shown, kept so their OnExecute handlers can be
        /// detached before the links are rebuilt.
        /// </summary>
        private LibrarySetCommand[] _commands;
        /// <summary>
        /// True while Application_Idle is attached, so repeated change events never attach it
        /// twice.
        /// </summary>
        private bool _idlePending;

        private System.ComponentModel.IContainer components;
        private CommandsPanel _groupActionPanel;
        private TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label _idLabel;
        private System.Windows.Forms.Label _idContent;
        private System.Windows.Forms.Label _speciesLabel;
        private System.Windows.Forms.Label _speciesContent;
        private System.Windows.Forms.Label _pathLabel;
        private LinkLabel _pathContent;
        private CommandsPanel _locationCommands;
        private ToolTip _tooltip;

        #endregion Data Members

        #region Construction

        public SubjectExplorerPanel()
        {
            InitializeComponent();

            _backgroundImage = Resources.explorerBarBackground;
            this.DoubleBuffered = true;
            this.ResizeRedraw = true;
            // Keeps the count label drawn above _locationCommands, whose bounds overlap it.
            _itemCountLabel.BringToFront();

            // Resource strings replace the designer label texts only when they are non-empty, so a
            // missing resource keeps the designer default.
            var manager = new ResourceManager(typeof(SubjectExplorerPanel));

            string idLabel = manager.GetString("_idLabel.Text");
            string speciesLabel = manager.GetString("_speciesLabel.Text");
            string pathLabel = manager.GetString("_pathLabel.Text");

            if (!string.IsNullOrEmpty(idLabel))
            {
                _idLabel.Text = idLabel;
            }

            if (!string.IsNullOrEmpty(speciesLabel))
            {
                _speciesLabel.Text = speciesLabel;
            }

            if (!string.IsNullOrEmpty(pathLabel))
            {
                _pathLabel.Text = pathLabel;
            }

            // The species caption is then always taken from the common strings, and a colon is
            // appended if absent, so a value "X" becomes "X:".
            _speciesLabel.Text = CommonStrings.Strings.FullName;

            if (!_speciesLabel.Text.EndsWith(":"))
            {
                _speciesLabel.Text += ":";
            }

            // Windows versions with major number 6 or higher get Segoe UI; older ones keep the
            // inherited font.
            if (Environment.OSVersion.Version.Major >= 6)
            {
                this.Font = new Font("Segoe UI", 8.0f);
            }

            // The path link grows with its text up to 400 by 13 pixels; longer paths are cut with
            // an ellipsis, and UpdateActiveEntry puts the full path in a tooltip.
            _pathContent.AutoSize = true;
            _pathContent.MaximumSize = new Size(400, 13);
            _pathContent.AutoEllipsis = true;
        }

        #endregion Construction

        #region Events

        public event EventHandler OpenSelectedRecording;

        #endregion Events

        #region Destruction

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            _activeEntry = null;

            base.Dispose(disposing);
        }

        #endregion Destruction

        #region Painting

        /// <summary>
        /// Left empty so the background is not erased first; OnPaint covers the whole client area,
        /// and with double buffering this avoids flicker.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The background is stretched to the current size, and ResizeRedraw repaints it on
            // every resize.
            e.Graphics.DrawImage(_backgroundImage, new Rectangle(0, 0, this.Width, this.Height));
            e.Graphics.DrawImage((Image)Resources.library, new Rectangle(new Point(13, 8), new Size(50, 50)));
        }
        #endregion Painting

        #region Properties

        public RecordingLibraryControl LibraryControl
        {
            get { return _libraryControl; }
            set
            {
                // A null value only clears the reference; the three subscriptions are made only
                // for a non-null control.
                _libraryControl = value;
                if (_libraryControl != null)
                {
                    _libraryControl.SelectedRecordingChanged += new EventHandler(OnSelectedRecordingChanged);
                    _libraryControl.ActiveGroupChanged += new EventHandler(OnActiveGroupChanged);
                    _libraryControl.UpdatedSearchLabel += new EventHandler(OnUpdateSearchLabel);
                }
            }
        }

        /// <summary>
        /// Shows the active count against the group total; nothing changes while the group or
        /// indexer is null.
        /// </summary>
        private void OnUpdateSearchLabel(object sender, EventArgs e)
        {
            if (null != _libraryControl.ActiveLibraryGroup && null != _libraryControl.Indexer)
                _itemCountLabel.Text = string.Format(CommonStrings.Strings.RecordingListViewInfo,
                    _libraryControl.ActiveCount, _libraryControl.ActiveLibraryGroup.ItemsInGroup(_libraryControl.Indexer));
        }

        #endregion Properties

        #region Event Handling

        /// <summary>
        /// Defers the work to the next idle moment, so several selection changes in a row are
        /// handled once.
        /// </summary>
        private void OnSelectedRecordingChanged(object sender, EventArgs e)
        {
            if (!_idlePending)
            {
                _idlePending = true;
                System.Windows.Forms.Application.Idle += new EventHandler(Application_Idle);
            }
        }

        private void OnActiveGroupChanged(object sender, EventArgs args)
        {
            if (!_idlePending)
            {
                _idlePending = true;
                System.Windows.Forms.Application.Idle += new EventHandler(Application_Idle);
            }
        }

        /// <summary>
        /// Detaching first ends the one-shot hook; removing a new delegate works because delegates
        /// compare equal by target and method. Links are rebuilt before UpdateActions, and
        /// _activeEntry is refreshed before it, because visibility depends on both.
        /// </summary>
        private void Application_Idle(object sender, EventArgs e)
        {
            _idlePending = false;
            System.Windows.Forms.Application.Idle -= new EventHandler(Application_Idle);

            if (!IsDisposed)
            {
                AddGroupActions();
                UpdateActiveEntry();
                UpdateActions();
            }
        }

        /// <summary>
        /// Shows each command link only if its command accepts the current entry, then makes each
        /// separator follow the link it belongs to.
        /// </summary>
        private void UpdateActions()
        {
            foreach (Control control in _groupActionPanel.Controls)
            {
                if (control is LinkLabel)
                {
                    LibrarySetCommand command = (LibrarySetCommand)control.Tag;
                    control.Visible = command.IsVisible(_activeEntry);
                }
            }

            foreach (Control control in _groupActionPanel.Controls)
            {
                if (control.Text == "|")
                {
                    Control other = control.Tag as Control;
                    control.Visible = other.Visible;
                }
            }

            // Every group link is followed by its separator, so the last control is the trailing
            // separator; e.g. commands A and B give A, |, B, |, and the final bar is hidden.
            if (_groupActionPanel.Controls.Count > 0 && _groupActionPanel.Controls[_groupActionPanel.Controls.Count - 1].Text == "|")
            {
                _groupActionPanel.Controls[_groupActionPanel.Controls.Count - 1].Visible = false;
            }

            foreach (Control control in _locationCommands.Controls)
            {
                if (control is LinkLabel)
                {
                    LibrarySetCommand command = (LibrarySetCommand)control.Tag;
                    control.Visible = command.IsVisible(_activeEntry);
                }
            }
        }

        /// <summary>
        /// Without an active group this returns before clearing, so the previous links stay in
        /// place.
        /// </summary>
        private void AddGroupActions()
        {
            if (_libraryControl.ActiveLibraryGroup == null)
            {
                return;
            }

            _groupActionPanel.Controls.Clear();
            _locationCommands.Controls.Clear();

            if (_commands != null)
            {
                foreach (LibrarySetCommand command in _commands)
                {
                    // Detaches the old commands before replacing the array so they no longer call
                    // back into this panel.
                    command.OnExecute -= OnExecuteCommand;
                }
            }

            _commands = _libraryControl.ActiveLibraryGroup.Commands.ToArray();

            foreach (LibrarySetCommand command in _commands)
            {
                command.OnExecute += OnExecuteCommand;
                var label = new LinkLabel();
                label.Tag = command;
                label.LinkColor = Color.FromArgb(90, 90, 255);
                label.LinkBehavior = LinkBehavior.NeverUnderline;
                label.Text = command.Label;

                label.LinkClicked += OnCommandLinkClicked;
                label.Padding = new Padding(0);
                label.AutoSize = true;

                // The link's Tag is read by OnCommandLinkClicked, while the control's Tag is read
                // by UpdateActions.
                label.Links[0].Tag = command;

                // Location commands are stacked one per line by the flow break; other commands go
                // to the group panel, each followed by a separator whose Tag points back to its
                // link.
                if (command.LocationCommand)
                {
                    label.Font = new System.Drawing.Font("Tahoma", 8.0F);
                    label.Margin = new Padding(0, 2, 0, 0);
                    _locationCommands.Controls.Add(label);
                    _locationCommands.SetFlowBreak(label, true);
                }
                else
                {
                    var sep = new Label();
                    sep.Text = "|";
                    sep.Margin = new Padding(0, 10, 0, 0);
                    sep.Tag = label;
                    sep.ForeColor = Color.FromArgb(130, 130, 255);
                    sep.Font = new System.Drawing.Font("Tahoma", 7.0F);
                    sep.AutoSize = true;

                    label.Margin = new Padding(0, 10, 0, 0);

                    _groupActionPanel.Controls.Add(label);
                    _groupActionPanel.Controls.Add(sep);
                }
            }
        }

        /// <summary>
        /// Raised by a command after it executes; the response depends only on the command's type,
        /// and the two checks are independent.
        /// </summary>
        private void OnExecuteCommand(object sender, EventArgs e)
        {
            LibrarySetCommand command = (LibrarySetCommand)sender;

            if (command is OpenRecordingLibrarySetCommand)
            {
                try
                {
                    // Any exception from a subscriber is discarded here, so it does not propagate
                    // back into the command's execution.
                    if (OpenSelectedRecording != null)
                    {
                        OpenSelectedRecording.Invoke(this, EventArgs.Empty);
                    }
                }
                catch
                {
                }
            }

            if (command is ArchiveRecordingLibrarySetCommand)
            {
                _libraryControl.ArchiveSelectedRecordings();
            }
        }

        private void OnCommandLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            LibrarySetCommand command = (LibrarySetCommand)e.Link.Tag;
            // Uses the library control's current entry, not the cached _activeEntry, so a click
            // before the next idle refresh still acts on the latest selection.
            command.Execute(_libraryControl.Workspace, _libraryControl.ActiveEntry, _libraryControl.ActiveLibraryGroup);
        }

        #endregion Event Handling

        #region Implementation

        /// <summary>
        /// Copies the library's active entry into the detail labels only when it changed; a null
        /// entry hides the table and shows the count label, while a non-null entry leaves the count
        /// label's visibility unchanged.
        /// </summary>
        private void UpdateActiveEntry()
        {
            RecordingEntry activeEntry = _libraryControl.ActiveEntry;

            if (activeEntry != _activeEntry)
            {
                _activeEntry = activeEntry;

                if (activeEntry == null)
                {
                    tableLayoutPanel1.Visible = false;
                    _itemCountLabel.Visible = true;
                    return;
                }

                tableLayoutPanel1.Visible = true;
                _idContent.Text = activeEntry.SubjectID;
                _pathContent.Text = activeEntry.Path;
                _tooltip.SetToolTip(_pathContent, _pathContent.Text);
                _speciesContent.Text = activeEntry.Subject;
            }
        }

        /// <summary>
        /// Opens the shown path in the file browser; any failure is ignored.
        /// </summary>
        private void _pathContent_Click(object sender, EventArgs e)
        {
            try
            {
                Utilities.BrowseToFolder(_pathContent.Text);
            }
            catch
            {
            }
        }

        #endregion Implementation

        #region Component Designer generated code

        /// <summary>
        /// Builds the child controls; the detail table starts hidden until UpdateActiveEntry
        /// receives an entry, and the order of Controls.Add sets which child draws on top.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._groupActionPanel = new CommandsPanel();
            this._itemCountLabel = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this._idLabel = new System.Windows.Forms.Label();
            this._idContent = new System.Windows.Forms.Label();
            this._speciesLabel = new System.Windows.Forms.Label();
            this._speciesContent = new System.Windows.Forms.Label();
            this._pathLabel = new System.Windows.Forms.Label();
            this._pathContent = new LinkLabel();
            this._locationCommands = new CommandsPanel();
            this._tooltip = new ToolTip(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _groupActionPanel
            // 
            this._groupActionPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this._groupActionPanel.BackColor = Color.Transparent;
            this._groupActionPanel.FlowDirection = FlowDirection.RightToLeft;
            this._groupActionPanel.Location = new Point(426, 0);
            this._groupActionPanel.Margin = new Padding(0, 0, 10, 0);
            this._groupActionPanel.Name = "_groupActionPanel";
            this._groupActionPanel.Padding = new Padding(0, 5, 0, 0);
            this._groupActionPanel.Size = new Size(516, 30);
            this._groupActionPanel.TabIndex = 46;
            // 
            // _itemCountLabel
            // 
            this._itemCountLabel.AutoSize = true;
            this._itemCountLabel.BackColor = Color.Transparent;
            this._itemCountLabel.Font = new Font("Tahoma", 8.25F);
            this._itemCountLabel.ForeColor = SystemColors.GrayText;
            this._itemCountLabel.ImeMode = ImeMode.NoControl;
            this._itemCountLabel.Location = new Point(78, 11);
            this._itemCountLabel.Name = "_itemCountLabel";
            this._itemCountLabel.Size = new Size(23, 13);
            this._itemCountLabel.TabIndex = 23;
            this._itemCountLabel.Text = "##";
            this._itemCountLabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.BackColor = Color.Transparent;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Controls.Add(this._idLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._idContent, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this._speciesLabel, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this._speciesContent, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this._pathLabel, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this._pathContent, 1, 2);
            this.tableLayoutPanel1.Location = new Point(258, 11);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.Size = new Size(147, 48);
            this.tableLayoutPanel1.TabIndex = 49;
            this.tableLayoutPanel1.Visible = false;
            // 
            // _idLabel
            // 
            this._idLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this._idLabel.Font = new Font("Tahoma", 8.25F);
            this._idLabel.ForeColor = Color.Gray;
            this._idLabel.ImeMode = ImeMode.NoControl;
            this._idLabel.Location = new Point(39, 0);
            this._idLabel.Margin = new Padding(3, 0, 0, 3);
            this._idLabel.Name = "_idLabel";
            this._idLabel.Size = new Size(102, 13);
            this._idLabel.TabIndex = 23;
            this._idLabel.Text = " ID:";
            this._idLabel.TextAlign = ContentAlignment.TopRight;
            // 
            // _idContent
            // 
            this._idContent.AutoEllipsis = true;
            this._idContent.AutoSize = true;
            this._idContent.Font = new Font("Tahoma", 8.25F);
            this._idContent.ForeColor = Color.FromArgb(50, 50, 50);
            this._idContent.ImeMode = ImeMode.NoControl;
            this._idContent.Location = new Point(144, 0);
            this._idContent.Margin = new Padding(3, 0, 3, 3);
            this._idContent.Name = "_idContent";
            this._idContent.Size = new Size(0, 13);
            this._idContent.TabIndex = 41;
            // 
            // _speciesLabel
            // 
            this._speciesLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this._speciesLabel.Font = new Font("Tahoma", 8.25F);
            this._speciesLabel.ForeColor = Color.Gray;
            this._speciesLabel.ImeMode = ImeMode.NoControl;
            this._speciesLabel.Location = new Point(3, 16);
            this._speciesLabel.Margin = new Padding(3, 0, 3, 3);
            this._speciesLabel.Name = "_speciesLabel";
            this._speciesLabel.Size = new Size(135, 13);
            this._speciesLabel.TabIndex = 34;
            this._speciesLabel.Text = "Species:";
            this._speciesLabel.TextAlign = ContentAlignment.TopRight;
            // 
            // _speciesContent
            // 
            this._speciesContent.AutoSize = true;
            this._speciesContent.ForeColor = Color.FromArgb(50, 50, 50);
            this._speciesContent.ImeMode = ImeMode.NoControl;
            this._speciesContent.Location = new Point(144, 16);
            this._speciesContent.Margin = new Padding(3, 0, 3, 3);
            this._speciesContent.Name = "_speciesContent";
            this._speciesContent.Size = new Size(0, 13);
            this._speciesContent.TabIndex = 41;
            // 
            // _pathLabel
            // 
            this._pathLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this._pathLabel.AutoSize = true;
            this._pathLabel.Font = new Font("Tahoma", 8.25F);
            this._pathLabel.ForeColor = Color.Gray;
            this._pathLabel.ImeMode = ImeMode.NoControl;
            this._pathLabel.Location = new Point(105, 32);
            this._pathLabel.Margin = new Padding(3, 0, 3, 3);
            this._pathLabel.Name = "_pathLabel";
            this._pathLabel.Size = new Size(33, 13);
            this._pathLabel.TabIndex = 38;
            this._pathLabel.Text = "Path:";
            // 
            // _pathContent
            // 
            this._pathContent.AutoEllipsis = true;
            this._pathContent.AutoSize = true;
            this._pathContent.ForeColor = Color.FromArgb(50, 50, 50);
            this._pathContent.ImeMode = ImeMode.NoControl;
            this._pathContent.LinkBehavior = LinkBehavior.HoverUnderline;
            this._pathContent.LinkColor = Color.FromArgb(50, 50, 50);
            this._pathContent.Location = new Point(144, 32);
            this._pathContent.Margin = new Padding(3, 0, 3, 3);
            this._pathContent.Name = "_pathContent";
            this._pathContent.Size = new Size(0, 13);
            this._pathContent.TabIndex = 42;
            this._pathContent.Click += new EventHandler(this._pathContent_Click);
            // 
            // _locationCommands
            // 
            this._locationCommands.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this._locationCommands.BackColor = Color.Transparent;
            this._locationCommands.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this._locationCommands.Location = new Point(77, 29);
            this._locationCommands.Margin = new Padding(0);
            this._locationCommands.Name = "_locationCommands";
            this._locationCommands.Size = new Size(230, 46);
            this._locationCommands.TabIndex = 50;
            // 
            // SubjectExplorerPanel
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this._locationCommands);
            this.Controls.Add(this._itemCountLabel);
            this.Controls.Add(this._groupActionPanel);
            this.Name = "SubjectExplorerPanel";
            this.Padding = new Padding(0, 0, 10, 0);
            this.Size = new Size(952, 78);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Component Designer generated code

        #region Library Panels
        /// <summary>
        /// FlowLayoutPanel with double buffering, used for both command strips to reduce flicker
        /// when their links are rebuilt.
        /// </summary>
        public class CommandsPanel : FlowLayoutPanel
        {
            public CommandsPanel()
            {
                this.DoubleBuffered = true;
            }
        }
        #endregion Library Panels
    }
}
