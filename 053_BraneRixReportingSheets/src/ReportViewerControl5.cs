/*
 * Extends the report viewer so it runs report generation on a background thread and shows the
 * resulting document. While the thread runs, a spinner and label sit on top of the viewer. A
 * failure brings up a retry button and a message box. Requests come from the sheet's
 * RegenerateReport event, the Escape key or the retry button, and they funnel into
 * GenerateReportInBackground. The finished run is marshalled back with BeginInvoke to
 * SetReportDocument, which shows whatever document was handed to SetDocument. A separate full-size
 * overlay, fed by LogAction, covers the viewer while the workspace is loading.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Diagnostics;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.ReportEngine;

namespace BraneRix.ReportingSheets
{
    public partial class ReportViewerControl : DataDynamics.ActiveReports.Viewer.Viewer, ILoadLogger
    {
        #region Member Variables

        /// <summary>
        /// Non-null while a generation is running, which blocks a second one. It is cleared on the
        /// UI thread when the run ends, or by the worker itself when the window handle is gone.
        /// </summary>
        private Thread _generateReportThread;
        readonly Label _progressLabel = new Label();
        readonly Button _retryButton = new Button();
        private ReportViewerSheet _sheet;
        private DataDynamics.ActiveReports.Toolbar.Button _exportButton;
        private DataDynamics.ActiveReports.Toolbar.Button _refreshButton;
        private UI.Forms.LightIndefiniteProgress _progress;
        /// <summary>
        /// Document passed in through SetDocument and shown only once the worker has finished.
        /// </summary>
        private DataDynamics.ActiveReports.Document.Document _documentToSet;
	    private UI.Forms.IndefiniteProgress _loadProgress;
	    private Label _loadLoggerTextBox;
        private DataDynamics.ActiveReports.Toolbar.Button _viewInWordButton;
        #endregion

        #region Construction

        public ReportViewerControl( ReportViewerSheet sheet )
            : base()
        {
            InitializeComponent();
            _sheet = sheet;
            // Lets the sheet request regeneration. The subscription is removed again in
            // OnDisposing.
            _sheet.RegenerateReport += OnRegenerateSheet;

            #region initialize progress controls

            _progressLabel.Text = CommonStrings.Strings.GeneratingReport;
            _progressLabel.Visible = false;
            _progressLabel.Parent = this;
            _progressLabel.AutoSize = true;
            _progressLabel.ForeColor = Color.White;
            _progressLabel.Font = new Font( Schema.FontName, 12 );
            _progressLabel.BackColor = SystemColors.AppWorkspace;

            _retryButton.Font = new Font( Schema.FontName, 12 );
            _retryButton.Text = CommonStrings.Strings.GenerateReportAgain;
            _retryButton.BackColor = Color.Transparent;
            _retryButton.FlatStyle = FlatStyle.Flat;
            _retryButton.AutoSize = true;
            _retryButton.Visible = false;
            _retryButton.Parent = this;
            _retryButton.Click += OnRetryButtonClick;
            _retryButton.BringToFront();

            // The retry button is centred now but stays hidden until a generation fails.
            PositionRetryButton();
            #endregion

            this.ReportViewer.ViewType = DataDynamics.ActiveReports.Viewer.ViewType.Document;

            #region hide all internal buttons
            // Every toolbar tool at position 19 or later is hidden while the earlier ones stay.
            // Any exception from the toolbar is ignored so construction goes on.
            try
            {
                int index;
                int count = this.Toolbar.Tools.Count;
                for ( index = 19; index < count; index++ )
                {
                    this.Toolbar.Tools[ index ].Visible = false;
                }
            }
            catch
            { }
            #endregion
            var sep = new DataDynamics.ActiveReports.Toolbar.Separator();
            // Each added tool takes the current tool count as its Id before being added. With N
            // existing tools, the separator gets N, export N+1, refresh N+2 and the Word button
            // N+3.
            sep.Id = this.Toolbar.Tools.Count;
            this.Toolbar.Tools.Add( sep );

            #region add export button
            _exportButton = new DataDynamics.ActiveReports.Toolbar.Button();
            _exportButton.Id = this.Toolbar.Tools.Count;
            _exportButton.Caption = CommonStrings.Strings.ExportReport;
            _exportButton.Enabled = true;
            _exportButton.ButtonStyle = DataDynamics.ActiveReports.Toolbar.ButtonStyle.Text;
            this.Toolbar.Tools.Add( _exportButton );
            #endregion
            #region add refresh button
            _refreshButton = new DataDynamics.ActiveReports.Toolbar.Button();
            _refreshButton.Id = this.Toolbar.Tools.Count;
            _refreshButton.Caption = CommonStrings.Strings.Refresh;
            _refreshButton.Enabled = true;
            _refreshButton.ButtonStyle = DataDynamics.ActiveReports.Toolbar.ButtonStyle.Text;
            this.Toolbar.Tools.Add( _refreshButton );
            #endregion
            // add word button
            base.Toolbar.Images.Images.Add("Word", Properties.Resources.word_icon);
            int wordIcon = base.Toolbar.Images.Images.IndexOfKey("Word");
            _viewInWordButton = new DataDynamics.ActiveReports.Toolbar.Button();
            _viewInWordButton.Id = this.Toolbar.Tools.Count;
            _viewInWordButton.Caption = CommonStrings.Strings.ViewinWord;
            _viewInWordButton.ImageIndex = wordIcon;
            _viewInWordButton.Enabled = true;
            _viewInWordButton.ButtonStyle = DataDynamics.ActiveReports.Toolbar.ButtonStyle.TextAndIcon;
            this.Toolbar.Tools.Add(_viewInWordButton);

            this.ToolClick += ReportViewerControl_ToolClick;
            this.Disposed += OnDisposing;

            sheet.Workspace.LoadingStarted += Workspace_LoadingStarted;
            sheet.Workspace.LoadingFinished += Workspace_LoadingFinished;
            // If the workspace is still loading when the viewer is created, the overlay is shown
            // at once instead of waiting for LoadingStarted.
            if( sheet.Workspace.IsLoaded == false )
            {
                StartLoadProgress();
            }
            this.AllowDrop = false;
        }

        void Workspace_LoadingFinished( object sender, RecordingArgs e )
        {
            StopLoadProgress();
        }

        void Workspace_LoadingStarted( object sender, EventArgs e )
        {
            StartLoadProgress();
        }

        #endregion
        private void OnRegenerateSheet( object sender, System.EventArgs e )
        {
            GenerateReportInBackground( _sheet );
        }

        /// <summary>
        /// The click handler tells the added buttons apart by reference. Clicks on the built-in
        /// tools fall through all three branches.
        /// </summary>
        private void ReportViewerControl_ToolClick( object sender, DataDynamics.ActiveReports.Toolbar.ToolClickEventArgs e )
        {
            if( e.Tool == _exportButton )
            {
                _sheet.ShowExportDialog();
            }
            else if( e.Tool == _refreshButton )
            {
                // Reports have been regenerated on refresh button pressed
                _sheet.Regenerate();
            }
            else if (e.Tool == _viewInWordButton)
            {
                try
                {
                    // GetTempFileName creates an empty .tmp file. Swapping the extension gives an
                    // .rtf path that Export writes to, and Process.Start opens it with whatever
                    // program is associated with .rtf. Any failure along the way is ignored.
                    var path = Path.GetTempFileName();
                    path = path.Replace(".tmp", ".rtf");
                    _sheet.Export(path);
                    Process p = Process.Start(path);
                }
                catch { }
            }
        }

        private void OnRetryButtonClick( object sender, System.EventArgs e )
        {
            _retryButton.Visible = false;
            _sheet.Regenerate();
        }

        #region internals

        /// <summary>
        /// Centres the button in the control. Example: a 800×600 control and a 200×40 button give
        /// (300, 280).
        /// </summary>
        private void PositionRetryButton()
        {
            _retryButton.Location = Point.Truncate( new PointF( -_retryButton.Width / 2f + Width / 2f, -_retryButton.Height / 2f + Height / 2f ) );
        }

        /// <summary>
        /// Runs on the worker thread, so any exception from Run is caught and handed to the UI
        /// thread instead of ending the process. If the handle does not exist and the control is
        /// not disposing, the guard is cleared here so a later request can start.
        /// </summary>
        private void OnGenerateReport()
        {
            Exception exception = null;
            try
            {
                _sheet.Run();
            }
            catch( Exception exception1 )
            {
                exception = exception1;
            }
            if( !Disposing && IsHandleCreated )
            {
                BeginInvoke( new Action<Exception>( SetReportDocument ), exception );
            }
            else if( !Disposing )
            {
                _generateReportThread = null;
            }
        }

        /// <summary>
        /// Runs on the UI thread through BeginInvoke. It always clears the guard and stops the
        /// spinner first. On failure it returns early and keeps _documentToSet as it was.
        /// </summary>
        private void SetReportDocument( Exception exception )
        {
            _generateReportThread = null;
            StopProgress();
            if( exception != null )
            {
                PositionRetryButton();
                _retryButton.Visible = true;

                MessageBox.Show( this, CommonStrings.Strings.RetryReportGeneration, CommonStrings.Strings.ErrorInCreatingReport, MessageBoxButtons.OK, MessageBoxIcon.Warning );
                return;
            }
            try
            {
                // Errors raised while the viewer takes the document are ignored.
                Document = _documentToSet;
            }
            catch
            { }
            _documentToSet = null;
        }

        protected override void OnKeyDown( KeyEventArgs e )
        {
            // Escape starts a regeneration, unless one is already running.
            if( e.KeyCode == Keys.Escape )
            {
                GenerateReportInBackground( _sheet );
            }
            base.OnKeyDown( e );
        }

        #endregion

        /// <summary>
        /// Unhooks from the sheet and workspace so they no longer call into a disposed control. It
        /// then stops the spinner and aborts the worker, waiting for it with Join. Every error here
        /// is ignored.
        /// </summary>
        private void OnDisposing( object sender, System.EventArgs args )
        {
            try
            {
                if( _sheet != null )
                {
                    _sheet.RegenerateReport -= OnRegenerateSheet;
                    if( _sheet.Workspace != null )
                    {
                        _sheet.Workspace.LoadingStarted -= Workspace_LoadingStarted;
                        _sheet.Workspace.LoadingFinished -= Workspace_LoadingFinished;
                    }
                }

                if( _progress != null )
                {
                    _progress.Stop();
                    _progress.Dispose();
                }
                if( _generateReportThread != null )
                {
                    _generateReportThread.Abort();
                    _generateReportThread.Join();
                    _generateReportThread = null;
                }
                _sheet = null;
            }
            catch
            { }
        }

        /// <summary>
        /// Does nothing while a worker exists, so repeated requests during a run are dropped.
        /// </summary>
        public void GenerateReportInBackground( ReportViewerSheet report )
        {
            if( _generateReportThread == null )
            {
                StartProgress();
                _sheet = report;
                _generateReportThread = new Thread( OnGenerateReport );
                // The worker's UI culture comes from the first two letters of the application's
                // language ID, which therefore needs at least two characters. The code "zh"
                // becomes "zh-cn".
                string languageId = BraneRix.ComponentModel.AppUtilities.GetLanguageID().Substring( 0, 2 );
                if( languageId == "zh" )
                    languageId = "zh-cn";

                _generateReportThread.CurrentUICulture = new System.Globalization.CultureInfo( languageId );
                // A background thread does not keep the process alive on exit, and below-normal
                // priority keeps the UI responsive.
                _generateReportThread.IsBackground = true;
                _generateReportThread.Priority = ThreadPriority.BelowNormal;
                _generateReportThread.Start();
            }
        }

        public void SetDocument( DataDynamics.ActiveReports.Document.Document document )
        {
            _documentToSet = document;
        }

        /// <summary>
        /// Places a 40×40 spinner centred in the client area, shifted right by the label font's
        /// point size, with the label centred 2 pixels below it. Example: with an 800×600 area and
        /// a 12-point font, the spinner sits at (392, 280) and the label top at 322.
        /// </summary>
        private void UpdateProgressLocation()
        {
            if( _progress == null )
                return;

            Rectangle rectangle = base.ClientRectangle;
            _progress.Size = new Size( 40, 40 );
            _progress.Location = new Point( rectangle.X + ( int )_progressLabel.Font.SizeInPoints + ( rectangle.Width - _progress.Width ) / 2, rectangle.Y + ( rectangle.Height - _progress.Height ) / 2 );

            _progressLabel.Location = new Point( _progress.Location.X + ( _progress.Width - _progressLabel.Width ) / 2, _progress.Location.Y + _progress.Height + 2 );
            _progressLabel.Visible = true;
            _progressLabel.BringToFront();
        }

        /// <summary>
        /// Only one spinner exists at a time. Refresh paints it right away before the caller goes
        /// on.
        /// </summary>
        public void StartProgress()
        {
            if( _progress == null )
            {
                _progress = new UI.Forms.LightIndefiniteProgress();
                _progress.BackColor = SystemColors.AppWorkspace;
                UpdateProgressLocation();
                _progress.Parent = this;
                _progress.BringToFront();
                _progress.Start();
                Refresh();
            }
        }

        /// <summary>
        /// Does nothing when no spinner exists, so it can follow a failed or a finished run alike.
        /// </summary>
        public void StopProgress()
        {
            if( _progress != null )
            {
                _progress.Stop();
                _progress.Dispose();
                _progress = null;
                _progressLabel.Visible = false;
            }
        }

	    /// <summary>
	    /// Clears any earlier overlay first, so repeated LoadingStarted events do not stack
	    /// overlays.
	    /// </summary>
	    private void StartLoadProgress()
	    {
		    StopLoadProgress();
	        this.SuspendLayout();
            _loadProgress = new UI.Forms.IndefiniteProgress();
            _loadProgress.Dock = DockStyle.Fill;
            _loadProgress.Parent = this;
            _loadProgress.Text = CommonStrings.Strings.LoadingWorkspace;
            _loadProgress.ForeColor = Color.White;
            _loadProgress.BringToFront();
            _loadProgress.Start();
		    _loadLoggerTextBox = new Label();
		    _loadLoggerTextBox.BackColor = Color.Transparent;
            _loadLoggerTextBox.ForeColor = Color.White;
            _loadLoggerTextBox.Font = new Font("Verdana", 8, FontStyle.Bold);
		    _loadLoggerTextBox.TextAlign = ContentAlignment.BottomRight;
            _loadLoggerTextBox.AutoSize = false;

            _loadLoggerTextBox.Size = new Size( 300, 350 );
            // The 300×350 log label sits 10 pixels from the right edge and 2 from the bottom, and
            // its anchor keeps it there on resize. Example: an 800×600 control puts it at (490,
            // 248).
            _loadLoggerTextBox.Location = new Point( this.Width - _loadLoggerTextBox.Width - 10, this.Height - _loadLoggerTextBox.Height - 2 );
            _loadLoggerTextBox.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
            _loadLoggerTextBox.Parent = this;
            _loadLoggerTextBox.BringToFront();
            this.ResumeLayout();
		}

	    /// <summary>
	    /// The log label is created and disposed together with _loadProgress, so checking one
	    /// covers both.
	    /// </summary>
	    private void StopLoadProgress()
	    {
		    if( _loadProgress != null )
		    {
			    _loadProgress.Stop();
			    _loadProgress.Dispose();
			    _loadProgress = null;
			    _loadLoggerTextBox.Dispose();
			    _loadLoggerTextBox = null;
		    }
		}

        private static class Schema
        {
            #region Constants

            internal const string FontName = "Tahoma";

            #endregion
        }

        /// <summary>
        /// Puts the newest action on top and only writes while the loading overlay exists. Example:
        /// "Reading" then "Opening" shows "Opening..." above "Reading...".
        /// </summary>
        public void LogAction(string action)
        {
            if (_loadLoggerTextBox != null)
            {
                _loadLoggerTextBox.Text = action + "..." + Environment.NewLine + _loadLoggerTextBox.Text;
            }
        }
    }
}
