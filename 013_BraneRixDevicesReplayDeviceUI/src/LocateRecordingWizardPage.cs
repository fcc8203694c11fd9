/*
 * Lets the user pick a recording from the library and, on apply, turns that choice into a scan
 * result stored in the device UI context. When the page loads, it points the library control at
 * the workspace's recording indexer, in browse-only mode on the main library group. Each change of
 * selection raises a status change, and the page counts as valid only while an entry is selected.
 * Setup, which runs on apply, needs the DeviceUIContext property to be set first; with no context,
 * no selection or no matching scan result, nothing is written.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using Lorvitor.DataManagementFW;
using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Controls;
using BraneRix.CommonStrings;

namespace BraneRix.Devices.ReplayDeviceUI
{
	[DesignTimeVisible(false)]
	public class LocateRecordingWizardPage : WizardPage, IDeviceUIContextProvider
	{
		private DeviceUIContext _context;
		readonly IWorkspace _workspace;
		private IContainer components;
		private RecordingLibraryControl recordingLibraryControl1;

		public LocateRecordingWizardPage( IWorkspace workspace )
		{
			InitializeComponent();
			Title = Strings.SourceRecording;
			Description = Strings.SelectRecordingToPlayBack;
			_workspace = workspace; 
			
		}

		public override bool IsValid
		{
            get { return recordingLibraryControl1.ActiveEntry != null; }
		}

		public override void RestoreDefaults( bool restoreAll )
		{
		}

		public override void OnKillActive()
		{
		}

		void Setup()
		{
			// DeviceUIContext is set from outside the page; until it is set, there is nowhere to
			// store the result.
			if ( _context == null ) return;
			var entry = recordingLibraryControl1.ActiveEntry;
			if ( entry == null ) return;
			// Scans the selected entry's path; the results are then matched back to the entry on
			// the next line.
			var results = _workspace.Application.Scan(entry.Path);
            // Takes the scan result whose RecID equals the entry's Guid; failing that, the first one
            // whose recording name matches. If the entry has no RecordingName, any result matches,
            // so the first one is used.
            var result=results.FirstOrDefault(x => !string.IsNullOrEmpty(x.Info.RecID) && x.Info.RecID == entry.Guid) ?? results.FirstOrDefault(x => x.Info.Storage.RecordingName == entry.RecordingName || entry.RecordingName == null);
			// With no match, the context keeps any SourceRecording and template it already held.
			if ( result != null )
			{
				_context.Properties[ "SourceRecording" ] = result;
				_context.RecordingTemplate = result.GetRecordingTemplate();
			}
		}

		public override void OnApply()
		{
			Setup();
		}

		private void ConfigurationWizardPage_Load( object sender, EventArgs e )
		{
			// Without a workspace, the library control is left unconfigured.
			if (_workspace == null) return;
			recordingLibraryControl1.Indexer = _workspace.Application.RecordingIndexer;
			recordingLibraryControl1.Initialize( _workspace );
			recordingLibraryControl1.BrowseOnly = true;
			recordingLibraryControl1.ActiveLibraryGroup = _workspace.Application.RecordingIndexer.LibraryManager.MainGroup;
			recordingLibraryControl1.SearchDocuments(string.Empty);
		}

		private void recordingLibraryControl1_SelectedRecordingChanged( object sender, EventArgs e )
		{
			// Reports the selection change as a status change, since IsValid depends on the
			// selection.
			RaiseStatusChanged();
		}


		public DeviceUIContext DeviceUIContext
		{
			get { return _context; }
			set { _context = value; }
		}

		protected override void Dispose( bool disposing )
		{
			if ( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.recordingLibraryControl1 = new RecordingLibraryControl();
			this.SuspendLayout();
			// 
			// recordingLibraryControl1
			// 
			this.recordingLibraryControl1.ActiveColumnIdx = 2;
			this.recordingLibraryControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.recordingLibraryControl1.Location = new Point( 3, 0 );
			this.recordingLibraryControl1.Name = "recordingLibraryControl1";
			this.recordingLibraryControl1.Size = new Size( 567, 415 );
			this.recordingLibraryControl1.TabIndex = 0;
			this.recordingLibraryControl1.SelectedRecordingChanged += new EventHandler( this.recordingLibraryControl1_SelectedRecordingChanged );
			// 
			// LocateRecordingWizardPage
			// 
			this.AutoScaleDimensions = new SizeF( 6F, 13F );
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add( this.recordingLibraryControl1 );
			this.Name = "LocateRecordingWizardPage";
			this.Size = new Size( 570, 415 );
			this.Load += new EventHandler( this.ConfigurationWizardPage_Load );
			this.ResumeLayout( false );
		}

	}
}
