/*
 * Lists two kinds of document for the current workspace: attachment files in the recording's
 * storage folder, and result sheets of the workspace. The list also lets the user open, reveal,
 * export, delete or add them. SetWorkspace hooks the workspace's sheet events and a
 * FileSystemWatcher on the storage folder. Each of these, like InitializeSettings, calls
 * UpdateListView, which rebuilds every item from scratch. Each item's Tag holds either a file path
 * string or an ISheet, and every action branches on that. File copies and deletes go through
 * ShellFileOperation with this control's window as owner.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.SystemUtilities;
using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Settings;
using ShellLib;
using Strings = Lorvitor.CommonStrings.Strings;

namespace BraneRix.TXReportingSheets
{
	/// <summary>
	/// DesignTimeVisible(false) keeps the control out of the designer toolbox.
	/// </summary>
	[ DesignTimeVisible ( false ) ]
	public class AttachmentsControl: SettingsPage
	{
		#region Constructors
		/// <summary>
		/// Designer controls must exist before anything below touches them. After that, the shell
		/// image list is attached so each file path can be given its system icon.
		/// </summary>
		public AttachmentsControl ()
		{
			InitializeComponent();

			_largeImageList = new SystemImageList ( SystemImageListSize.Large ) ;
			SystemImageListHelper.SetListViewImageList (_documentsListView, _largeImageList, false ) ;

			Disposed += OnDisposed ;
			_documentsListView.SelectedIndexChanged += OnResultsListViewSelectedIndexChanged;
			_documentsListView.AllowDrop = true ;
			_documentsListView.DragEnter += OnDragEnter ;
			_documentsListView.DragDrop += OnDragDrop ;

			// UpdateListView puts items into these two groups, so they are registered once here,
			// saved documents first.
			_documentsListView.Groups.AddRange ( new [] { _savedDocs, _generatedDocs } ) ;
			_documentsListView.TileSize = new Size(288, 45);
		} 
		#endregion

		/// <summary>
		/// Draws a gray frame on the exact list view bounds before base painting; OnPaintInContent,
		/// hooked to Paint, draws a second frame one pixel further out.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.DrawRectangle (Pens.Gray, _documentsListView.Bounds ) ;

			base.OnPaint ( e ) ;
		}

		/// <summary>
		/// Copies each dropped path that is an existing file into _currentDirectory under its own
		/// name; File.Exists is false for folders and missing paths, so those are skipped. Example:
		/// dropping C:\a\r.pdf and a folder C:\b gives sources [C:\a\r.pdf] and destinations
		/// [&lt;dir&gt;\r.pdf], kept parallel by index. No extension filter applies here, so a
		/// copied .txt lands in the folder but UpdateListView never lists it.
		/// </summary>
		private void OnDragDrop ( object sender, DragEventArgs e )
		{

			if ( e.Data.GetDataPresent ( DataFormats.FileDrop ) )
			{
				var filenames = ( string[] ) e.Data.GetData ( DataFormats.FileDrop ) ;

				List<string> files = new List<string> ( ) ;
				List<string> files2 = new List<string> ( ) ;

				foreach ( var filename in filenames )
				{
					if ( System.IO.File.Exists ( filename ) )
					{
						files.Add ( filename ) ;
						files2.Add ( Path.Combine ( _currentDirectory, Path.GetFileName ( filename ) ) ) ;
					}
				}

				var op = new ShellFileOperation ( )
				{
					Operation = ShellFileOperation.FileOperations.OperationCopy
				};

				op.OperationFlags |= ShellFileOperation.ShellFileOperationFlags.ADDUNDORECORD ;
				// Owning the shell operation with this handle parents any progress or conflict
				// dialog to the control.
				op.OwnerWindow = Handle ;

				op.SourceFiles = files.ToArray ( ) ;
				op.DestFiles = files2.ToArray ( ) ;
				op.DoOperation ( ) ;
			}

		}
		

		/// <summary>
		/// Accepts the drag as soon as one dropped path is an existing file; a drop of only folders
		/// leaves Effect at None. Data that is not a file drop leaves Effect untouched.
		/// </summary>
		private void OnDragEnter ( object sender, DragEventArgs e )
		{
			if ( e.Data.GetDataPresent ( DataFormats.FileDrop ) )
			{
				var filenames = ( string[] ) e.Data.GetData ( DataFormats.FileDrop ) ;

				e.Effect = DragDropEffects.None ;

				foreach ( var filename in filenames )
				{
					if ( System.IO.File.Exists ( filename ) )
					{
						e.Effect = DragDropEffects.All ;
						return ;
					}
				}
			}
		}

		#region Methods
		/// <summary>
		/// Detaches from the previous workspace before attaching the new one, so old handlers and
		/// the old watcher do not keep firing. Passing null only detaches and leaves the list as it
		/// was.
		/// </summary>
		public void SetWorkspace ( IWorkspace workspace )
		{
			if ( _workspace != null )
			{
				_folderWatcher.Dispose ( ) ;
				_workspace.Sheets.SheetAdded -= OnNewSheetAdded ;
				_workspace.Sheets.SheetRemoved -= OnSheetRemoved ;
			}

			_workspace = workspace ;

			if ( _workspace != null )
			{
				_workspace.Sheets.SheetAdded += OnNewSheetAdded ;
				_workspace.Sheets.SheetRemoved += OnSheetRemoved ;

				// the watcher must be moved to the new storage folder, if there is any...

				_currentDirectory = _workspace.Recording.Storage.FullPath ;

				// The storage path may name a file rather than a folder; then its containing
				// folder is watched and listed, e.g. D:\rec\run.dat becomes D:\rec.
				if ( !File.GetAttributes ( _currentDirectory ).HasFlag ( FileAttributes.Directory ) )
				{
					_currentDirectory = Path.GetDirectoryName ( _currentDirectory ) ;
				}

				// Watcher events arrive on a worker thread, which is why both handlers below
				// marshal to the UI thread.
				_folderWatcher = new FileSystemWatcher ( _currentDirectory ) ;
				_folderWatcher.Changed += OnFolderChanged ;
				_folderWatcher.Deleted += OnItemDeleteFromFolder ;

				try
				{
					// Any exception from enabling the watcher is ignored so the page still loads;
					// the folder is then not watched, and the list refreshes only on sheet
					// changes.
					_folderWatcher.EnableRaisingEvents = true ;
				}
				catch
				{
				}

				UpdateListView ( ) ;
			}
		}

		private void OnSheetRemoved ( object sender, SheetsArgs e )
		{
			UpdateListView ( ) ;
		}

		private void OnNewSheetAdded ( object sender, SheetsArgs e )
		{
			UpdateListView ( ) ;
		}

		private void OnResultsListViewSelectedIndexChanged ( object sender, EventArgs e )
		{
			UpdateButtons ( ) ;
		}

		/// <summary>
		/// Resets all four links to disabled, then enables them from the first selected item's Tag.
		/// A file path enables open, delete and show-in-folder. A sheet enables open and delete,
		/// plus save only when it is also an IPrintableSheet.
		/// </summary>
		private void UpdateButtons ( )
		{
			_openLinkButton.Enabled = false ;
			_showInExplorerLinkButton.Enabled = false ;
			_saveDocumentLink.Enabled = false ;
			_deleteLink.Enabled = false ;

			if ( !IsAnyItemSelected ( ) )
			{
				return ;
			}

			var item = _documentsListView.SelectedItems [ 0 ] ;

			if ( item != null )
			{
				_openLinkButton.Enabled = true ;
				_deleteLink.Enabled = true ;

				if ( !( item.Tag is ISheet ) )
				{
					_showInExplorerLinkButton.Enabled = true ;
				}
				else
				{
					if ( item.Tag is IPrintableSheet )
					{
						_saveDocumentLink.Enabled = true ;
					}
				}
			}
		}

		private void OnDisposed ( object sender, EventArgs e )
		{
			_folderWatcher?.Dispose ( ) ;
		}

		private void OnFolderChanged ( object sender, FileSystemEventArgs e )
		{
			// we only want to make sure this happens on the UI thread ... 

			if ( InvokeRequired )
			{
				// BeginInvoke posts the same handler to the UI thread without waiting, so the
				// watcher thread is not held up; the posted call passes the InvokeRequired check
				// and refreshes.
				BeginInvoke ( new EventHandler < FileSystemEventArgs > ( OnFolderChanged ), sender, e ) ;
				return ;
			}

			UpdateListView ( ) ;
		}

		private void OnItemDeleteFromFolder ( object sender, FileSystemEventArgs e )
		{
			// we only want to make sure this happens on the UI thread ... 

			if ( InvokeRequired )
			{
				BeginInvoke ( new EventHandler < FileSystemEventArgs > ( OnItemDeleteFromFolder ), sender, e ) ;
				return ;
			}

			UpdateListView ( ) ;
		}

		/// <summary>
		/// After the first fill IsDirty is cleared, since listing documents is not a user edit.
		/// </summary>
		protected override Task InitializeSettings ( )
		{
			base.InitializeSettings ( ) ;

			UpdateListView ( ) ;
			IsDirty = false ;
			return Task.CompletedTask ;
		}

		/// <summary>
		/// Fills the saved group first, then the generated group. The saved group gets files in
		/// _currentDirectory whose extension is in _extensions and that are not among the
		/// recording's own files, each tagged with its path. The generated group gets each
		/// workspace sheet whose plugin category is Result, tagged with the sheet. Before the
		/// handle exists or after disposal it returns without touching the list.
		/// </summary>
		private void UpdateListView ( )
		{
			if ( IsDisposed || !IsHandleCreated )
			{
				return ;
			}

			// BeginUpdate/EndUpdate batch the clear and refill into one redraw.
			_documentsListView.BeginUpdate ( ) ;
			_documentsListView.Items.Clear ( ) ;

			var recordingFiles = _workspace.Recording.Files ;

			foreach ( var file in Directory.GetFiles ( _currentDirectory ) )
			{
				// When the recording reports no file list (null), every file is skipped, so the
				// saved group stays empty.
				if ( recordingFiles == null || recordingFiles.Contains ( file ) )
					continue ;

				// Lower-casing lets "Report.PDF" match ".pdf".
				var ext = Path.GetExtension ( file ).ToLower ( ) ;

				if ( _extensions.Contains ( ext ) )
				{
					var item = new ListViewItem ( )
					{
						Group = _savedDocs,
						Text = Path.GetFileName ( file ),
						ImageIndex = _largeImageList.IconIndex ( file, true ),
						Tag = file
					} ;

					_documentsListView.Items.Add ( item ) ;
				}
			}

			foreach ( var sheet in _workspace.Sheets )
			{
				if ( sheet.Plugin.Category == SheetCategory.Result )
				{
					var item = new ListViewItem ( )
					{
						Group = _generatedDocs,
						Text = sheet.DisplayName,
						ImageIndex = _largeImageList.IconIndex ( @"c:/bla.chtml", false ),
						Tag = sheet
					} ;

					_documentsListView.Items.Add ( item ) ;
				}
			}

			_documentsListView.EndUpdate ( ) ;
			UpdateBounds ( ) ;
		}

		private void OnResultListViewMouseDoubleClick ( object sender, MouseEventArgs e )
		{
			OpenSelectedItem ( ) ;
		}

		/// <summary>
		/// Acts on the first selected item only. A sheet is made the workspace's active sheet; any
		/// other tag is treated as a path and opened through FileSystemUtils.
		/// </summary>
		private void OpenSelectedItem ( )
		{
			if ( !IsAnyItemSelected ( ) )
			{
				return ;
			}

			var item = _documentsListView.SelectedItems [ 0 ] ;

			if ( item == null )
			{
				return ;
			}

			if ( item.Tag is ISheet )
			{
				var sheet = ( ISheet ) item.Tag ;
				_workspace.ActiveSheet = sheet ;
				return ;
			}

			FileSystemUtils.OpenFile ( item.Tag.ToString ( ) ) ;
		} 
		#endregion

		private void _openLinkButton_LinkClicked ( object sender, LinkLabelLinkClickedEventArgs e )
		{
			OpenSelectedItem ( ) ;
		}

		private void _showInExplorerLinkButton_LinkClicked ( object sender, LinkLabelLinkClickedEventArgs e )
		{
			if ( !IsAnyItemSelected ( ) )
			{
				return ;
			}

			var item = _documentsListView.SelectedItems [ 0 ] ;

			if ( item == null )
			{
				return ;
			}

			// The file may have gone since the last refresh, so the folder is only opened for a
			// path that still exists.
			var filePath = item.Tag.ToString ( ) ;

			if ( File.Exists ( filePath ) )
			{
				FileSystemUtils.BrowseToFileInFolder ( filePath ) ;
			}
		}

		/// <summary>
		/// Inflating by one pixel on each side turns bounds (10,20,100,50) into (9,19,102,52), so
		/// this frame sits just outside the list view.
		/// </summary>
		private void OnPaintInContent ( object sender, PaintEventArgs e )
		{
			var bounds = _documentsListView.Bounds ;
			bounds.Inflate ( 1, 1 ) ;
			e.Graphics.DrawRectangle ( Pens.Gray, bounds ) ;
		}
		
		private void OnListViewKeyDown ( object sender, KeyEventArgs e )
		{
			// KeyData includes modifiers, so only a bare Delete matches; Shift+Delete does nothing
			// here.
			if ( e.KeyData == ( Keys.Delete ) )
			{
				DeleteSelectedItem ( ) ;
			}
		}

		/// <summary>
		/// Unlike opening, this handles every selected item. Each sheet is closed at once through
		/// its own workspace, and the file paths are collected and handed to the shell in one
		/// delete call.
		/// </summary>
		private void DeleteSelectedItem ( )
		{
			if ( !IsAnyItemSelected ( ) )
			{
				return ;
			}

			var files = new List < string > ( ) ;

			foreach ( ListViewItem item in _documentsListView.SelectedItems )
			{
				if ( item.Tag is ISheet )
				{
					var sheet = ( ISheet ) item.Tag ;
					sheet.Workspace.Sheets.Close ( sheet ) ;
				}
				else
				{
					var filePath = item.Tag.ToString ( ) ;
					files.Add ( filePath ) ;
				}
			}

			var op = new ShellFileOperation ( )
			{
				Operation = ShellFileOperation.FileOperations.OperationDelete
			} ;

			// ALLOWUNDO lets the shell move the files to the Recycle Bin instead of removing them
			// outright.
			op.OperationFlags |= ShellFileOperation.ShellFileOperationFlags.ALLOWUNDO ;
			op.SourceFiles = files.ToArray ( ) ;
			op.OwnerWindow = Handle ;
			op.DoOperation ( ) ;
		}

		private void SaveDocumentLinkClicked ( object sender, LinkLabelLinkClickedEventArgs e )
		{
			if ( !IsAnyItemSelected ( ) )
			{
				return ;
			}

			// The cast relies on UpdateButtons enabling this link only when the first selected
			// item is an IPrintableSheet.
			var sheet = ( IPrintableSheet ) _documentsListView.SelectedItems [ 0 ].Tag ;
			sheet.ShowExportDialog ( ) ;
		}

		/// <summary>
		/// Builds the filter as Strings.Documents + "(*docs)|" followed by the extensions joined
		/// with ';': after "|" the first pattern gets no separator, giving
		/// "*.docx;*.doc;*.rtf;*.pdf;*.png;*.bmp". The chosen file is copied into _currentDirectory
		/// under its own name.
		/// </summary>
		private void OnAddAttachmentLinkClick ( object sender, LinkLabelLinkClickedEventArgs e )
		{
			using ( var dialog = new OpenFileDialog ( ) )
			{
				var filter = Strings.Documents ;
				filter += "(*docs)|" ;

				foreach ( var extension in _extensions )
				{
					if ( !filter.EndsWith ( "|" ) )
						filter += ";" ;

					filter += $"*{extension}" ;
				}

				dialog.Filter = filter ;

				if ( dialog.ShowDialog ( this ) == DialogResult.OK )
				{
					var destPath = Path.Combine ( _currentDirectory, Path.GetFileName ( dialog.FileName ) ) ;

					var op = new ShellFileOperation ( )
					{
						Operation = ShellFileOperation.FileOperations.OperationCopy
					} ;
					op.OperationFlags |= ShellFileOperation.ShellFileOperationFlags.ADDUNDORECORD ;
					op.OwnerWindow = Handle ;

					op.SourceFiles = new [] { dialog.FileName } ;
					op.DestFiles = new [] { destPath } ;
					op.DoOperation ( ) ;
				}
			}
		}

		#region Properties

		public override string Heading => Strings.Attachments ;

		public override Image Image => Images.Attachment_Yellow ;

		#endregion

		private void OnDeleteDocumentLinkClick ( object sender, LinkLabelLinkClickedEventArgs e )
		{
			DeleteSelectedItem ( ) ;
		}

		private bool IsAnyItemSelected ( )
		{
			return _documentsListView.SelectedItems.Count > 0 ;
		}

		#region Dispose

		/// <summary>
		/// components owns _imageList; the folder watcher is disposed separately by OnDisposed
		/// through the Disposed event.
		/// </summary>
		protected override void Dispose ( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose ( ) ;
			}

			base.Dispose ( disposing ) ;
		}
		#endregion

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent ()
		{
			components = new System.ComponentModel.Container ();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager ( typeof ( AttachmentsControl ) );
			this._showInExplorerLinkButton = new System.Windows.Forms.LinkLabel ();
			this._openLinkButton = new System.Windows.Forms.LinkLabel ();
			this._documentsListView = new BraneRix.UI.Forms.ListViewX ();
			this._imageList = new System.Windows.Forms.ImageList ( this.components );
			this._attachDocumentLink = new System.Windows.Forms.LinkLabel ();
			this._documentsLabel = new System.Windows.Forms.Label ();
			this._saveDocumentLink = new System.Windows.Forms.LinkLabel ();
			this._deleteLink = new System.Windows.Forms.LinkLabel ();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel ();
			this.flowLayoutPanel1.SuspendLayout ();
			this.SuspendLayout ();
			// 
			// _showInExplorerLinkButton
			// 
			resources.ApplyResources ( this._showInExplorerLinkButton, "_showInExplorerLinkButton" );
			this._showInExplorerLinkButton.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this._showInExplorerLinkButton.Name = "_showInExplorerLinkButton";
			this._showInExplorerLinkButton.TabStop = true;
			this._showInExplorerLinkButton.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler ( this._showInExplorerLinkButton_LinkClicked );
			// 
			// _openLinkButton
			// 
			resources.ApplyResources ( this._openLinkButton, "_openLinkButton" );
			this._openLinkButton.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this._openLinkButton.Name = "_openLinkButton";
			this._openLinkButton.TabStop = true;
			this._openLinkButton.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler ( this._openLinkButton_LinkClicked );
			// 
			// _documentsListView
			// 
			resources.ApplyResources ( this._documentsListView, "_documentsListView" );
			this._documentsListView.AutoSizeLastColumn = true;
			this._documentsListView.BackgroundImageTiled = true;
			this._documentsListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._documentsListView.FullRowSelect = true;
			this._documentsListView.Name = "_documentsListView";
			this._documentsListView.OwnerDraw = true;
			this._documentsListView.UseCompatibleStateImageBehavior = false;
			this._documentsListView.View = System.Windows.Forms.View.Tile;
			this._documentsListView.KeyDown += new System.Windows.Forms.KeyEventHandler ( this.OnListViewKeyDown );
			this._documentsListView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler ( this.OnResultListViewMouseDoubleClick );
			// 
			// _imageList
			// 
			this._imageList.ImageStream = ( (System.Windows.Forms.ImageListStreamer) ( resources.GetObject ( "_imageList.ImageStream" ) ) );
			this._imageList.TransparentColor = System.Drawing.Color.Magenta;
			this._imageList.Images.SetKeyName ( 0, "OpenFolder.bmp" );
			this._imageList.Images.SetKeyName ( 1, "SychronizeList.bmp" );
			this._imageList.Images.SetKeyName ( 2, "document.bmp" );
			this._imageList.Images.SetKeyName ( 3, "user.bmp" );
			this._imageList.Images.SetKeyName ( 4, "New Blank Document 16 h m.bmp" );
			// 
			// _attachDocumentLink
			// 
			resources.ApplyResources ( this._attachDocumentLink, "_attachDocumentLink" );
			this._attachDocumentLink.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this._attachDocumentLink.Name = "_attachDocumentLink";
			this._attachDocumentLink.TabStop = true;
			this._attachDocumentLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler ( this.OnAddAttachmentLinkClick );
			// 
			// _documentsLabel
			// 
			resources.ApplyResources ( this._documentsLabel, "_documentsLabel" );
			this._documentsLabel.Name = "_documentsLabel";
			// 
			// _saveDocumentLink
			// 
			resources.ApplyResources ( this._saveDocumentLink, "_saveDocumentLink" );
			this._saveDocumentLink.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this._saveDocumentLink.Name = "_saveDocumentLink";
			this._saveDocumentLink.TabStop = true;
			this._saveDocumentLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler ( this.SaveDocumentLinkClicked );
			// 
			// _deleteLink
			// 
			resources.ApplyResources ( this._deleteLink, "_deleteLink" );
			this._deleteLink.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this._deleteLink.Name = "_deleteLink";
			this._deleteLink.TabStop = true;
			this._deleteLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler ( this.OnDeleteDocumentLinkClick );
			// 
			// flowLayoutPanel1
			// 
			resources.ApplyResources ( this.flowLayoutPanel1, "flowLayoutPanel1" );
			this.flowLayoutPanel1.Controls.Add ( this._saveDocumentLink );
			this.flowLayoutPanel1.Controls.Add ( this._openLinkButton );
			this.flowLayoutPanel1.Controls.Add ( this._showInExplorerLinkButton );
			this.flowLayoutPanel1.Controls.Add ( this._deleteLink );
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			// 
			// AttachmentsControl
			// 
			resources.ApplyResources ( this, "$this" );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add ( this.flowLayoutPanel1 );
			this.Controls.Add ( this._documentsLabel );
			this.Controls.Add ( this._attachDocumentLink );
			this.Controls.Add ( this._documentsListView );
			this.Name = "AttachmentsControl";
			// This Paint hookup is what runs OnPaintInContent.
			this.Paint += new System.Windows.Forms.PaintEventHandler ( this.OnPaintInContent );
			this.flowLayoutPanel1.ResumeLayout ( false );
			this.flowLayoutPanel1.PerformLayout ();
			this.ResumeLayout ( false );
			this.PerformLayout ();

		} 
		#endregion

		/// <summary>
		/// Lower-case with a leading dot, so these compare directly with the lowered
		/// Path.GetExtension result; they also build the open-dialog filter.
		/// </summary>
		private readonly string [ ] _extensions = { ".docx", ".doc", ".rtf", ".pdf", ".png", ".bmp" } ;
		private ImageList _imageList ;
		private readonly ListViewGroup _savedDocs = new ListViewGroup ( Strings.DocumentsSaved, HorizontalAlignment.Left ) ;
		private readonly ListViewGroup _generatedDocs = new ListViewGroup ( Strings.ReportsNotSaved, HorizontalAlignment.Left ) ;
		private IWorkspace _workspace ;
		/// <summary>
		/// Replaced on each SetWorkspace that has a workspace, after the old one is disposed;
		/// OnDisposed releases the last one.
		/// </summary>
		private FileSystemWatcher _folderWatcher ;
		private readonly SystemImageList _largeImageList ;
		/// <summary>
		/// Set only by SetWorkspace; drag-drop and the add link copy files into it, and
		/// UpdateListView lists it.
		/// </summary>
		private string _currentDirectory ;
		private IContainer components;
		private ListViewX _documentsListView;
		private LinkLabel _showInExplorerLinkButton;
		private LinkLabel _openLinkButton;
		private LinkLabel _attachDocumentLink;
		private Label _documentsLabel;
		private LinkLabel _saveDocumentLink;
		private LinkLabel _deleteLink;
		private FlowLayoutPanel flowLayoutPanel1;
	}
}
