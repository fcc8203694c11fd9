/*
 * Hosts two tabbed list views of log entries: one for the workspace data and one for the
 * application's local data. Load fills the lists from the workspace's LogManager. Each row keeps
 * its entry in Tag, so the double-click handlers and the print text can read it back. Print and
 * preview both rebuild the text of the selected tab into the shared _textPrintDocument. PageSetup
 * edits that same document, so its settings carry over to later prints.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Drawing.Printing;

using BraneRix.UI.Forms;
using Lorvitor.ApplicationModel;
using ILogEntry = BraneRix.ComponentModel.ILogEntry;
using Utilities = BraneRix.ComponentModel.Utilities;
using BraneRix.ComponentModel.Resources;

namespace BraneRix.LogViewer
{	
	public partial class LogViewerControl : UserControl
	{
		readonly IWorkspace _workspace = null;
		readonly ISheet _sheet = null;

		public LogViewerControl( IWorkspace workspace, ISheet sheet ) : base()
		{
			InitializeComponent();

			_workspace = workspace;
			_sheet = sheet;
		}

		private void LogViewerControl_Load(object sender, EventArgs e)
		{
			if( _dataTabPage == null )
				return;
			
			// When the workspace is not loaded, the data tab is removed and only the application
			// tab is shown.
			if( _workspace.IsLoaded == false )
				_tabControl.TabPages.Remove( _dataTabPage );
			else
				BuildDataLogTab();
				
			BuildAppLogTab();
		}

		private void BuildDataLogTab()
		{
			if( _workspace == null )
				return;

			ILogEntry[] logs = _workspace.LogManager.Logs( _workspace.Data );
			foreach( ILogEntry entry in logs )
				Insert( entry, _dataListView );
		}

		/// <summary>
		/// Each entry is inserted at index 0, so the list shows the reverse of the order that Logs
		/// returns. For example, the entries [A, B, C] appear as C, B, A.
		/// </summary>
		private static void Insert( ILogEntry entry, ListView listView )
		{
			ListViewItem item = new ListViewItem();
			item.Text = entry.TimeStamp.ToString();
			item.SubItems.Add( entry.Category );
			item.SubItems.Add( entry.User );
			item.SubItems.Add( entry.Level.ToString() );
			item.SubItems.Add( entry.Message );
			item.SubItems.Add( entry.Data );
			// The entry is kept in Tag because Append and both double-click handlers read it back
			// from there.
			item.Tag = entry;

			listView.Items.Insert( 0, item );		
		}

		private void BuildAppLogTab()
		{
			if( _workspace == null )
				return;

			ILogEntry[] logs = _workspace.LogManager.Logs( _workspace.Application.LocalData );
			foreach( ILogEntry entry in logs )
				Insert( entry, _appListView );
		}

		private void _printButton_Click(object sender, EventArgs e)
		{
			Print();
		}

		/// <summary>
		/// This handler is attached to the page-setup button's Click in the designer. It shows a
		/// print preview of the selected tab, not a page-setup dialog.
		/// </summary>
		private void _previewButton_Click(object sender, EventArgs e)
		{
			PrintPreviewDialog _printPreviewDialog = new PrintPreviewDialog();

			_textPrintDocument.Text = GetPrintText();
			_textPrintDocument.Font = _appListView.Font;
			_printPreviewDialog.Document = _textPrintDocument;
			_printPreviewDialog.ShowDialog();
			_printPreviewDialog.Dispose();
		}

		public void Print()
		{
			PrintDialog printDialog = new PrintDialog();
			// The text is rebuilt on every call so that it matches the tab selected now. The
			// application list's font is used for both tabs.
			_textPrintDocument.Text = GetPrintText();
			_textPrintDocument.Font = _appListView.Font;
			printDialog.Document = _textPrintDocument;

			if( printDialog.ShowDialog( this ) == DialogResult.OK )
			{	
				// A printing failure is logged and shown as a warning instead of being thrown to
				// the caller.
				try
				{
					_textPrintDocument.Print();
				}
				catch( Exception exc )
				{
					Utilities.LogException( exc, _workspace.LogManager.Logger, "Error printing log." );
					MessageBox.Show( this, string.Format( Resource.Print_Error, Application.ProductName, exc.Message ), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning );
				}
			}

			// The dialog is disposed both after OK and after cancel.
			printDialog.Dispose();
		}

		private string GetPrintText()
		{
			StringBuilder builder = new StringBuilder();

			// The header depends on the selected tab. Any tab other than the application tab gets
			// the data header, which is filled with the subject's full name and the current time.
			if( _tabControl.SelectedTab == _appTabPage )
			{
				builder.AppendLine( string.Format( Resource.Application_Log_File_Print_String, Resource.AppName, DateTime.Now ) );	
				builder.AppendLine();
				Append( builder, _appListView );
			}
			else
			{
				builder.AppendLine( string.Format( BraneRix.ComponentModel.Resources.Resource.Approval_Statistics_Labels_Subject_txt, _workspace.Recording.Info.SubjectInfo.FullName, DateTime.Now ) ); 
				builder.AppendLine();
				Append( builder, _dataListView );
			}

			return builder.ToString();
		}

		private static void Append( StringBuilder builder, ListView listView )
		{
			foreach( ListViewItem item in listView.Items )
			{
				// Only rows tagged with an ILogEntry are printed. Each printed line is the entry's
				// ToString, not the column values.
				if( item.Tag != null && item.Tag is ILogEntry )
					builder.AppendLine( item.Tag.ToString() );
			}
		}

		/// <summary>
		/// The settings made here stay on _textPrintDocument, so later Print and preview calls use
		/// them.
		/// </summary>
		public void PageSetup()
		{
			PageSetupDialog setupDialog = new PageSetupDialog();
			setupDialog.Document = _textPrintDocument;
			setupDialog.ShowDialog( this );
			setupDialog.Dispose();
		}

		private void _helpLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Help is shown only when the control was created with a sheet.
			if( _sheet != null )
				AppUtilities.ShowHelp( this );
		}

		private void _dataListView_DoubleClick(object sender, EventArgs e)
		{
			if( _dataListView.SelectedItems.Count > 0 )
			{
				// MultiSelect is off, so the first selected item is the only one. The dialog is
				// disposed once it closes.
				using( LogEntryDialog dialog = new LogEntryDialog( _dataListView.SelectedItems[ 0 ].Tag as ILogEntry ) )
				{
					dialog.ShowDialog( this );
				}
			}
		}

		private void _appListView_DoubleClick(object sender, EventArgs e)
		{
			if( _appListView.SelectedItems.Count > 0 )
			{
				using( LogEntryDialog dialog = new LogEntryDialog( _appListView.SelectedItems[ 0 ].Tag as ILogEntry ) )
				{
					dialog.ShowDialog( this );
				}
			}
		}
	}
}
