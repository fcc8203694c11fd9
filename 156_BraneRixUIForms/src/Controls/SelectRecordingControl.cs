#region Using statements...

using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Constants = Lorvitor.ComponentModel.Constants;
using Lorvitor.ComponentModel.RecordingLibrary;
using Lorvitor.DataManagement;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

#endregion 

namespace BraneRix.UI.Forms.Controls
{
	/// <summary>
	/// Summary description for SelectRecordingControl.
	/// </summary>
	public partial class SelectRecordingControl 
        : UserControl, IWorkspaceProvider

	{
        /// <summary>
        /// Workspace events are hooked only while this field is non-null.
        /// </summary>
        private IWorkspace _workspace;

        public event EventHandler SelectedRecordingChanged;

        public SelectRecordingControl()
		{
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // A failed subscription is swallowed, so the cursor and group setup below still run.
            try
            {
                // Hook the selected recording changed event.
                _libraryControl.SelectedRecordingChanged += this.OnSelectedRecordingChanged;
            }
			catch {}

            // Set the default cursor.
            _libraryControl.Cursor = Cursors.Default;

            // Set the groups control.
            _libraryControl.SetGroupsControl(_recordingGroupPanel);

            _recordingGroupPanel.MouseMove += GroupPanelMouseMove;
            _recordingGroupPanel.MouseDown += this.OnGroupPanelMouseDown;
            _recordingGroupPanel.MouseUp += this.OnGroupPanelMouseUp;

            _recordingGroupPanel.ActiveGroupChanged += this.OnActiveGroupChanged;
		}

        /// <summary>
        /// Releasing capture ends a resize drag.
        /// </summary>
        private void OnGroupPanelMouseUp(object sender, MouseEventArgs e)
        {
            _recordingGroupPanel.Capture = false;
        }

        private void OnGroupPanelMouseDown(object sender, MouseEventArgs e)
        {
            // A press within 5 pixels of the group panel's right edge starts a resize. Capture
            // keeps mouse moves going to the panel even outside its bounds.
            if (e.X > (_recordingGroupPanel.Width - 5))
            {
                this.Cursor = Cursors.SizeWE;
                _recordingGroupPanel.Capture = true;
            }
        }

        /// <summary>
        /// Adjust the size of the tree panel when hovering over the edge.
        /// </summary>
        private void GroupPanelMouseMove(object sender, MouseEventArgs e)
        {
            // While captured, every move writes the pointer X to the "TreePanelWidth" setting,
            // except in admin mode. The panel's width itself is not changed here.
            if( e.X > ( _recordingGroupPanel.Width - 5 ) || _recordingGroupPanel.Capture )
            {
                this.Cursor = Cursors.SizeWE;

                if (_recordingGroupPanel.Capture)
                {
                    int x = e.X;
                    if (!Constants.Settings.AdminMode && _workspace != null)
                        _workspace.Application.Settings.SetIntValue("TreePanelWidth", x);
                }
            }
            else
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Only ActiveGroupChanged is detached here. Workspace events stay hooked unless Workspace
        /// was set to null.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Disconect the active group changed event.
                _recordingGroupPanel.ActiveGroupChanged -= this.OnActiveGroupChanged;
            }

            base.Dispose(disposing);
        }
        
        private void OnSelectedRecordingChanged(object sender, EventArgs e)
        {
            SelectedRecordingChanged?.Invoke(this, EventArgs.Empty);
        }

        public void HideRecordingInfo()
        {
            // Refresh the layout.
            this.PerformLayout();
        }

        /// <summary>
        /// The library control takes the full height, and the group panel runs from its own top to
        /// the bottom.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            _libraryControl.Height = this.Height;
            _recordingGroupPanel.Height = this.Height - _recordingGroupPanel.Top;
        }

		#region Event handlers...

		/// <summary>
		/// Restores the wait cursor set in _workspace_LoadingStarted. It also assumes the workspace
		/// has a loaded Recording.
		/// </summary>
		private void WorkspaceLoadingDone(object sender, RecordingArgs e)
		{
			// Set the cursor as default.
			this.Cursor = Cursors.Default;
            _libraryControl.Cursor = Cursors.Default;
			
			// Set the selected recording.
			if(_workspace != null)
			{
				// Set the selected recording as the one on the workspace.
				_libraryControl.SelectedRecording = _workspace.Recording.Info.Storage;
			}		
		}

		#endregion

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IWorkspace Workspace
		{
			get
			{
                return _workspace;
			}
			// Assigning the same instance does nothing. The old workspace is fully detached before
			// the new one is attached, so events from only one workspace drive the control.
			set 
			{
				if(_workspace != value)
				{
					// If an existing workspace...
					if(_workspace != null)
					{
						// Unsubscribe from workspace events.
						_workspace.LoadingStarted -= this._workspace_LoadingStarted;
                        _workspace.LoadingFinished -= this.WorkspaceLoadingDone;
						_workspace.Closing -= this.OnWorkspaceClosing;

                        // Release the workspace from the child controls.
                        _libraryControl.Indexer = null;
                        _recordingGroupPanel.SetApplication(null);
					}
					
					// Set the new workspace.
					_workspace = value;
					
					// If the workspace is valid...
					if(_workspace != null)
					{
						// Subscribe to workspace events.
						_workspace.LoadingStarted += this._workspace_LoadingStarted;
                        _workspace.LoadingFinished += this.WorkspaceLoadingDone;
						_workspace.Closing += this.OnWorkspaceClosing;
			
						// Initializes the control.
						Initialize();
					}
				}
			}
		}

		/// <summary>
		/// Goes through the property so that unsubscription and child release run.
		/// </summary>
		private void OnWorkspaceClosing(object sender, WorkspaceArgs e)
		{
			// Close the panel.
			Workspace = null;
		}

		public RecordingEntry[] SelectedRecordings
		{
			get {return _libraryControl.SelectedRecordings;}
		}

		// the name SelectRecordingsControl sets: a double click loads the recording (the library control's BrowseOnly, inverted)
		public bool DoubleClickLoadsRecording
		{
			get { return !_libraryControl.BrowseOnly; }
			set { _libraryControl.BrowseOnly = !value; }
		}

		private void _workspace_LoadingStarted(object sender, EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
		}

		#region Initialization methods...
		/// <summary>
		/// Requires Settings to implement ICommonAppSettings. Otherwise the cast below throws
		/// InvalidCastException.
		/// </summary>
		private void Initialize()
		{
			// Set the recording indexer.
            _libraryControl.Indexer = _workspace.Application.RecordingIndexer;

			// Initialize the Library control.
            _libraryControl.Initialize(_workspace);

            // Set the application.
            _recordingGroupPanel.SetApplication(_workspace);

            // Set the download folder.
            _recordingGroupPanel.DownloadPath = ((ICommonAppSettings)_workspace.Application.Settings).DownloadFolder;
		}

		#endregion

		#region IPersonalityPanel Members

		public string SheetName
		{
			get
			{
                return Lorvitor.CommonStrings.Strings.RecordingLibrary;
			}
		}

		public void SetWorkspace(IWorkspace workspace)
		{
			Workspace = workspace;
		}


		public string Title
		{
			get { throw new Exception("The method or operation is not implemented."); }
		}

        /// <summary>
        /// This is async void, so exceptions from SetActiveLibraryGroup cannot reach the caller. A
        /// new group change can also start while the previous call is still pending.
        /// </summary>
        private async void OnActiveGroupChanged(object sender, EventArgs e)
        {
            await _libraryControl.SetActiveLibraryGroup(_recordingGroupPanel.ActiveGroup);
        }

        public void ExportRecordingLibrary(string filename)
        {
            _libraryControl?.ExportRecordingLibrary(filename);
        }

        public void SelectActiveGroup()
        {
            _recordingGroupPanel.SelectActiveGroup(); 
        }


        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // Called after the base call so that Visible already holds the new state.
            _libraryControl?.SetActiveGroupVisible(this.Visible);
        }
    }
    #endregion

}
