/*
 * Shows details of the recording selected in a library control and offers commands on it. Setting
 * LibraryControl subscribes to the control's selection, group and search-label events. Selection
 * and group changes only set a pending flag and hook Application.Idle, so a burst of changes
 * becomes one UpdateActiveEntry call once the message loop goes idle. UpdateActiveEntry reads the
 * active entry and group, then toggles and fills the labels. The button and link handlers forward
 * to the library control, its workspace, or the OpenSelectedRecording event.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.UI.Core;
using BraneRix.UI.Forms.Properties;

namespace BraneRix.UI.Forms.Controls
{
	[System.ComponentModel.DesignTimeVisible(false)]
	public class SubjectExplorerPanel1 : System.Windows.Forms.UserControl
	{
		#region Events

		/// <summary>
		/// Raised by the open button with EventArgs.Empty; the panel opens nothing itself.
		/// </summary>
		public event System.EventHandler OpenSelectedRecording;

		#endregion

		#region Member Variables

		//Private objects not referenced by the designer
		private RecordingLibraryControl _libraryControl;
		/// <summary>
		/// Last entry shown; UpdateActiveEntry compares it by reference so the labels are rewritten
		/// only when the entry changes.
		/// </summary>
		private BraneRix.ComponentModel.RecordingEntry _activeEntry;
		private Image _backgroundImage;
		/// <summary>
		/// True while Application_Idle is subscribed, so repeated change events add the idle
		/// handler only once.
		/// </summary>
		private bool _idlePending;

		#endregion

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label _idLabel;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label _idContent;
		private System.Windows.Forms.Label _pathLabel;
		private System.Windows.Forms.Label _speciesLabel;
		private System.Windows.Forms.Label _speciesContent;
		private System.Windows.Forms.Button _openRecordingButton;
		private System.Windows.Forms.Panel _contentPanel;
		private System.Windows.Forms.Label _itemCountLabel;
		private System.Windows.Forms.Button _archiveButton;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		private System.Windows.Forms.LinkLabel _pathContent;
		private System.Windows.Forms.LinkLabel _rescanLocationLink;
		private System.Windows.Forms.FlowLayoutPanel _locationCommandsPanel;
		private System.Windows.Forms.LinkLabel _checkForNewRecordingsLinkLabel;

		#region Constructors

		public SubjectExplorerPanel1()
		{
			InitializeComponent();

			_backgroundImage = BraneRix.UI.Forms.Properties.Resources.explorerBarBackground;
			DoubleBuffered = true;
			ResizeRedraw = true;

			_itemCountLabel.BringToFront();

			// Strings come from the SubjectExplorerPanel type's resources; a missing or empty
			// entry keeps the designer text.
			ResourceManager resourceManager = new ResourceManager(typeof (SubjectExplorerPanel));
			string idLabelText = resourceManager.GetString("_idLabel.Text");
			string archiveButton = resourceManager.GetString("_archiveButton.Text");
			string openRecordingButton = resourceManager.GetString("_openRecordingButton.Text");
			string speciesLabelText = resourceManager.GetString("_speciesLabel.Text");
			string pathLabelText = resourceManager.GetString("_pathLabel.Text");

			this._rescanLocationLink.Text = BraneRix.CommonStrings.Strings.RescanLocation;
			this._checkForNewRecordingsLinkLabel.Text = BraneRix.CommonStrings.Strings.CheckLocationForNewRecordings;

			if (!String.IsNullOrEmpty(idLabelText)) _idLabel.Text = idLabelText;
			if (!String.IsNullOrEmpty(archiveButton)) _archiveButton.Text = archiveButton;
			if (!String.IsNullOrEmpty(openRecordingButton)) _openRecordingButton.Text = openRecordingButton;
			if (!String.IsNullOrEmpty(speciesLabelText)) _speciesLabel.Text = speciesLabelText;
			if (!String.IsNullOrEmpty(pathLabelText)) _pathLabel.Text = pathLabelText;

			// Replaces any resource text for this label, then appends a colon only if one is
			// missing, e.g. "Name" becomes "Name:".
			_speciesLabel.Text = BraneRix.CommonStrings.Strings.FullName;

			if (!_speciesLabel.Text.EndsWith(":"))
			{
				_speciesLabel.Text += ":";
			}

			//for Vista, use a slightly different font
			if (Environment.OSVersion.Version.Major >= 6)
				this.Font = new Font("Segoe UI", 8.0f);

			this._pathContent.AutoSize = true;
			// With width capped at 400 and AutoEllipsis on, a long path is truncated with an
			// ellipsis instead of widening the table.
			this._pathContent.MaximumSize = new System.Drawing.Size(400, 13);
			this._pathContent.AutoEllipsis = true;

			// Gives both buttons the wider one's width, e.g. widths 122 and 146 leave the open
			// button at least 146 wide.
			if (_archiveButton.Width > _openRecordingButton.Width)
			{
				_openRecordingButton.MinimumSize = new Size(_archiveButton.Width, 0);
			}
			else
			{
				_archiveButton.MinimumSize = new Size(_openRecordingButton.Width, 0);
			}
		}

		#endregion

		#region Cleanup Code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

			// Cleared on every dispose call, whatever the value of disposing.
			_activeEntry = null;
			base.Dispose(disposing);
		}
		#endregion

		#region Paint
		/// <summary>
		/// Left empty because OnPaint draws the full background over the whole client area.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			//the background is drawn in OnPaint
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			//v4.3 update: performance improvement: we no longer support custom
			//background images (such as skinning that the user could apply themselves)
			//we now have a common background image we draw here, as well as the library
			//icon
			e.Graphics.DrawImage(_backgroundImage, new Rectangle(0, 0, Width, Height));
			//icon.
			e.Graphics.DrawImage(Resources.library, new Rectangle(new Point(13, 8), new Size(50, 50)));
		}
		#endregion

		#region Properties

		public RecordingLibraryControl LibraryControl
		{
			get { return _libraryControl; }
			set
			{
				// Must be set before any handler or button runs, since they use _libraryControl
				// without null checks.
				_libraryControl = value;
				if (_libraryControl != null)
				{
					_libraryControl.SelectedRecordingChanged += OnSelectedRecordingChanged;
					_libraryControl.ActiveGroupChanged += OnActiveGroupChanged;
					_libraryControl.UpdatedSearchLabel += OnUpdateSearchLabel;
				}
			}
		}

		void OnUpdateSearchLabel(object sender, EventArgs e)
		{
			// With no active group the label keeps its previous text.
			var activeLibraryGroup = _libraryControl.ActiveLibraryGroup;
			if (activeLibraryGroup != null)
			{
				_itemCountLabel.Text = String.Format(BraneRix.CommonStrings.Strings.RecordingListViewInfo,
					_libraryControl.ActiveCount,
					activeLibraryGroup.ItemsInGroup(_libraryControl.Indexer));
			}
		}

		/// <summary>
		/// Defers the refresh to idle time rather than updating on every selection event.
		/// </summary>
		void OnSelectedRecordingChanged(object sender, EventArgs e)
		{
			if (!_idlePending)
			{
				_idlePending = true;
				Application.Idle += Application_Idle;
			}
		}

		void OnActiveGroupChanged(object sender, EventArgs args)
		{
			if (!_idlePending)
			{
				_idlePending = true;
				Application.Idle += Application_Idle;
			}
		}
		#endregion

		#region Methods

		/// <summary>
		/// The location commands are shown only when the active group is a StudyLibrarySet with a
		/// non-empty Path; that case also reveals the content panel even when no entry is selected.
		/// </summary>
		void UpdateActiveEntry()
		{
			RecordingEntry entry = _libraryControl.ActiveEntry;
			if (_libraryControl.ActiveLibraryGroup != null &&
				_libraryControl.ActiveLibraryGroup is StudyLibrarySet &&
				!String.IsNullOrEmpty(((StudyLibrarySet)_libraryControl.ActiveLibraryGroup).Path))
			{
				_locationCommandsPanel.Visible = true;
				_contentPanel.Visible = true;
			}
			else
			{
				_locationCommandsPanel.Visible = false;
			}

			// On a new non-null entry the table is shown and filled; on null it is hidden and the
			// item count stays visible.
			if (entry != _activeEntry)
			{
				_activeEntry = entry;

				if (entry != null)
				{
					tableLayoutPanel1.Visible = true;

					_idContent.Text = entry.SubjectID;
					_pathContent.Text = entry.Path;
					_speciesContent.Text = entry.Subject;
					_contentPanel.Visible = true;
				}
				else
				{
					tableLayoutPanel1.Visible = false;
					_itemCountLabel.Visible = true;
				}
			}
			else
			{
				// Same entry as before: only the table visibility is resynced.
				tableLayoutPanel1.Visible = (entry != null);
			}
		}
		#endregion

		#region Event Handling

		void Application_Idle(object sender, EventArgs e)
		{
			// The flag is cleared and the handler removed first, so the next change can schedule
			// again; the IsDisposed check handles disposal while a refresh was pending.
			_idlePending = false;
			Application.Idle -= Application_Idle;

			if (!this.IsDisposed)
			{
				UpdateActiveEntry();
			}
		}

		void OnPathLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				// Exceptions from browsing are swallowed, so a failing path leaves the UI
				// unchanged.
				Utilities.BrowseToFolder(_pathContent.Text);
			}
			catch
			{
			}
		}

		void _openRecordingButton_Click(object sender, EventArgs e)
		{
			try
			{
				// Any exception from a subscriber is swallowed here.
				if (OpenSelectedRecording != null) OpenSelectedRecording(this, EventArgs.Empty);
			}
			catch
			{
			}
		}

		private void OnAddRecordingsToLibrary(object sender, LinkLabelLinkClickedEventArgs e)
		{
			_libraryControl.AddRecordings();
		}

		private void _archiveButton_Click(object sender, EventArgs e)
		{
			_libraryControl.ArchiveSelectedRecordings();
		}

		private void OnRescanLocationClick(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				var groupSet = _libraryControl.ActiveLibraryGroup as BraneRix.UI.Core.LiveFolderLibrarySet;
				// The rescan runs only if the group is a LiveFolderLibrarySet and the workspace
				// supplies IRecordingLibraryUIServices; entries are reset with that service's
				// indexer before rescanning.
				var services = _libraryControl.Workspace.GetService(typeof(IRecordingLibraryUIServices)) as IRecordingLibraryUIServices;
				if (groupSet != null && services != null)
				{
					groupSet.ResetEntries(services.Indexer);
					groupSet.RescanLocation(services);
				}
			}
			catch
			{
			}
		}

		private void OnCheckForNewRecordings(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				var groupSet = _libraryControl.ActiveLibraryGroup as BraneRix.UI.Core.LiveFolderLibrarySet;
				if (groupSet != null)
				{
					// Delegates to the application's indexer; errors are swallowed like the other
					// link handlers.
					_libraryControl.Workspace.Application.RecordingIndexer.CheckGroupForNewRecordings(groupSet);
				}
			}
			catch { }
		}

		#endregion

		#region Component Designer generated code
		/// <summary>
		/// _contentPanel starts hidden here and is first shown by UpdateActiveEntry.
		/// </summary>
		private void InitializeComponent()
		{
			this._idLabel = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this._contentPanel = new System.Windows.Forms.Panel();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this._openRecordingButton = new System.Windows.Forms.Button();
			this._archiveButton = new System.Windows.Forms.Button();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this._idContent = new System.Windows.Forms.Label();
			this._speciesLabel = new System.Windows.Forms.Label();
			this._speciesContent = new System.Windows.Forms.Label();
			this._pathLabel = new System.Windows.Forms.Label();
			this._pathContent = new System.Windows.Forms.LinkLabel();
			this._locationCommandsPanel = new System.Windows.Forms.FlowLayoutPanel();
			this._checkForNewRecordingsLinkLabel = new System.Windows.Forms.LinkLabel();
			this._rescanLocationLink = new System.Windows.Forms.LinkLabel();
			this._itemCountLabel = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this._contentPanel.SuspendLayout();
			this.flowLayoutPanel1.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this._locationCommandsPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _idLabel
			// 
			this._idLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._idLabel.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this._idLabel.ForeColor = System.Drawing.Color.Gray;
			this._idLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this._idLabel.Location = new System.Drawing.Point(39, 0);
			this._idLabel.Margin = new System.Windows.Forms.Padding(3, 0, 0, 3);
			this._idLabel.Name = "_idLabel";
			this._idLabel.Size = new System.Drawing.Size(102, 13);
			this._idLabel.TabIndex = 23;
			this._idLabel.Text = " ID:";
			this._idLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.Transparent;
			this.panel1.Controls.Add(this._contentPanel);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(952, 80);
			this.panel1.TabIndex = 43;
			// 
			// _contentPanel
			// 
			this._contentPanel.Controls.Add(this.flowLayoutPanel1);
			this._contentPanel.Controls.Add(this.tableLayoutPanel1);
			this._contentPanel.Controls.Add(this._locationCommandsPanel);
			this._contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._contentPanel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
			this._contentPanel.Location = new System.Drawing.Point(0, 0);
			this._contentPanel.Name = "_contentPanel";
			this._contentPanel.Size = new System.Drawing.Size(952, 80);
			this._contentPanel.TabIndex = 44;
			this._contentPanel.Visible = false;
			// 
			// flowLayoutPanel1
			// 
			this.flowLayoutPanel1.Controls.Add(this._openRecordingButton);
			this.flowLayoutPanel1.Controls.Add(this._archiveButton);
			this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Right;
			this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
			this.flowLayoutPanel1.Location = new System.Drawing.Point(777, 0);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			this.flowLayoutPanel1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.flowLayoutPanel1.Size = new System.Drawing.Size(175, 80);
			this.flowLayoutPanel1.TabIndex = 46;
			// 
			// _openRecordingButton
			// 
			this._openRecordingButton.Anchor = System.Windows.Forms.AnchorStyles.None;
			this._openRecordingButton.AutoSize = true;
			this.flowLayoutPanel1.SetFlowBreak(this._openRecordingButton, true);
			this._openRecordingButton.Location = new System.Drawing.Point(47, 3);
			this._openRecordingButton.Margin = new System.Windows.Forms.Padding(3, 3, 6, 3);
			this._openRecordingButton.Name = "_openRecordingButton";
			this._openRecordingButton.Size = new System.Drawing.Size(122, 27);
			this._openRecordingButton.TabIndex = 43;
			this._openRecordingButton.Text = "Open Recording";
			this._openRecordingButton.UseVisualStyleBackColor = true;
			this._openRecordingButton.Click += new System.EventHandler(this._openRecordingButton_Click);
			// 
			// _archiveButton
			// 
			this._archiveButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._archiveButton.AutoSize = true;
			this._archiveButton.Location = new System.Drawing.Point(23, 36);
			this._archiveButton.Margin = new System.Windows.Forms.Padding(3, 3, 6, 6);
			this._archiveButton.Name = "_archiveButton";
			this._archiveButton.Size = new System.Drawing.Size(146, 27);
			this._archiveButton.TabIndex = 44;
			this._archiveButton.Text = "Archive Recording...";
			this._archiveButton.UseVisualStyleBackColor = true;
			this._archiveButton.Click += new System.EventHandler(this._archiveButton_Click);
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.AutoSize = true;
			this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.Controls.Add(this._idLabel, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this._idContent, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this._speciesLabel, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this._speciesContent, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this._pathLabel, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this._pathContent, 1, 2);
			this.tableLayoutPanel1.Location = new System.Drawing.Point(287, 8);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 3;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.Size = new System.Drawing.Size(147, 48);
			this.tableLayoutPanel1.TabIndex = 45;
			// 
			// _idContent
			// 
			this._idContent.AutoEllipsis = true;
			this._idContent.AutoSize = true;
			this._idContent.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this._idContent.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
			this._idContent.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this._idContent.Location = new System.Drawing.Point(144, 0);
			this._idContent.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
			this._idContent.Name = "_idContent";
			this._idContent.Size = new System.Drawing.Size(0, 13);
			this._idContent.TabIndex = 41;
			// 
			// _speciesLabel
			// 
			this._speciesLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._speciesLabel.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this._speciesLabel.ForeColor = System.Drawing.Color.Gray;
			this._speciesLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this._speciesLabel.Location = new System.Drawing.Point(3, 16);
			this._speciesLabel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
			this._speciesLabel.Name = "_speciesLabel";
			this._speciesLabel.Size = new System.Drawing.Size(135, 13);
			this._speciesLabel.TabIndex = 34;
			this._speciesLabel.Text = "Species:";
			this._speciesLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _speciesContent
			// 
			this._speciesContent.AutoSize = true;
			this._speciesContent.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
			this._speciesContent.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this._speciesContent.Location = new System.Drawing.Point(144, 16);
			this._speciesContent.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
			this._speciesContent.Name = "_speciesContent";
			this._speciesContent.Size = new System.Drawing.Size(0, 13);
			this._speciesContent.TabIndex = 41;
			// 
			// _pathLabel
			// 
			this._pathLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._pathLabel.AutoSize = true;
			this._pathLabel.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this._pathLabel.ForeColor = System.Drawing.Color.Gray;
			this._pathLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this._pathLabel.Location = new System.Drawing.Point(105, 32);
			this._pathLabel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
			this._pathLabel.Name = "_pathLabel";
			this._pathLabel.Size = new System.Drawing.Size(33, 13);
			this._pathLabel.TabIndex = 38;
			this._pathLabel.Text = "Path:";
			// 
			// _pathContent
			// 
			this._pathContent.AutoEllipsis = true;
			this._pathContent.AutoSize = true;
			this._pathContent.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
			this._pathContent.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this._pathContent.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this._pathContent.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
			this._pathContent.Location = new System.Drawing.Point(144, 32);
			this._pathContent.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
			this._pathContent.Name = "_pathContent";
			this._pathContent.Size = new System.Drawing.Size(0, 13);
			this._pathContent.TabIndex = 42;
			this._pathContent.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnPathLinkClicked);
			// 
			// _locationCommandsPanel
			// 
			this._locationCommandsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._locationCommandsPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._locationCommandsPanel.Controls.Add(this._checkForNewRecordingsLinkLabel);
			this._locationCommandsPanel.Controls.Add(this._rescanLocationLink);
			this._locationCommandsPanel.Location = new System.Drawing.Point(76, 44);
			this._locationCommandsPanel.Name = "_locationCommandsPanel";
			this._locationCommandsPanel.Size = new System.Drawing.Size(230, 32);
			this._locationCommandsPanel.TabIndex = 48;
			// 
			// _checkForNewRecordingsLinkLabel
			// 
			this._checkForNewRecordingsLinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._checkForNewRecordingsLinkLabel.AutoSize = true;
			this._locationCommandsPanel.SetFlowBreak(this._checkForNewRecordingsLinkLabel, true);
			this._checkForNewRecordingsLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this._checkForNewRecordingsLinkLabel.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(90)))), ((int)(((byte)(255)))));
			this._checkForNewRecordingsLinkLabel.Location = new System.Drawing.Point(3, 2);
			this._checkForNewRecordingsLinkLabel.Name = "_checkForNewRecordingsLinkLabel";
			this._checkForNewRecordingsLinkLabel.Size = new System.Drawing.Size(132, 13);
			this._checkForNewRecordingsLinkLabel.TabIndex = 47;
			this._checkForNewRecordingsLinkLabel.TabStop = true;
			this._checkForNewRecordingsLinkLabel.Text = "Check for new Recordings";
			this._checkForNewRecordingsLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnCheckForNewRecordings);
			// 
			// _rescanLocationLink
			// 
			this._rescanLocationLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._rescanLocationLink.AutoSize = true;
			this._rescanLocationLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this._rescanLocationLink.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(90)))), ((int)(((byte)(255)))));
			this._rescanLocationLink.Location = new System.Drawing.Point(3, 15);
			this._rescanLocationLink.Name = "_rescanLocationLink";
			this._rescanLocationLink.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
			this._rescanLocationLink.Size = new System.Drawing.Size(85, 15);
			this._rescanLocationLink.TabIndex = 47;
			this._rescanLocationLink.TabStop = true;
			this._rescanLocationLink.Text = "Rescan Location";
			this._rescanLocationLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnRescanLocationClick);
			// 
			// _itemCountLabel
			// 
			this._itemCountLabel.AutoSize = true;
			this._itemCountLabel.BackColor = System.Drawing.Color.Transparent;
			this._itemCountLabel.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this._itemCountLabel.ForeColor = System.Drawing.SystemColors.GrayText;
			this._itemCountLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this._itemCountLabel.Location = new System.Drawing.Point(78, 11);
			this._itemCountLabel.Name = "_itemCountLabel";
			this._itemCountLabel.Size = new System.Drawing.Size(23, 13);
			this._itemCountLabel.TabIndex = 23;
			this._itemCountLabel.Text = "##";
			this._itemCountLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// SubjectExplorerPanel1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panel1);
			this.Controls.Add(this._itemCountLabel);
			this.Name = "SubjectExplorerPanel1";
			this.Size = new System.Drawing.Size(952, 80);
			this.panel1.ResumeLayout(false);
			this._contentPanel.ResumeLayout(false);
			this._contentPanel.PerformLayout();
			this.flowLayoutPanel1.ResumeLayout(false);
			this.flowLayoutPanel1.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this._locationCommandsPanel.ResumeLayout(false);
			this._locationCommandsPanel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion


	}
}
