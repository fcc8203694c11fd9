/*
 * Shows the upgrade jobs built from an UpgradeInfo and runs them either on a BackgroundWorker
 * after the user clicks the upgrade button, or directly through SilentUpgrade without showing the
 * form. Each job is an UpgradeJob control in _upgradeJobLayoutPanel whose Tag carries its database
 * or report info. CompileExecutionTasks turns those controls back into UpgradeJobExecInfo records
 * and hands them to the supplied delegate, along with DisplayMessage for progress text. When the
 * background run ends, the upgrade button becomes a Finish button whose DialogResult reflects
 * success.
 */
using log4net;
using Lorvitor.CommonImages;
using Lorvitor.CommonStyles;
using Lorvitor.Upgrader.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Lorvitor.Upgrader.UI
{
    public partial class UpgradeDialog : Form
    {
        static readonly ILog _logger = LogManager.GetLogger( "Dalbevik" );
        /// <summary>
        /// Handlers are attached on the first click only, and the worker is disposed in
        /// UpgradeCompleted, so it runs at most once per dialog.
        /// </summary>
        BackgroundWorker _worker = new BackgroundWorker();
        /// <summary>
        /// Receives the task list and a message callback and returns true on success. It is called
        /// on the worker thread in the dialog path and on the caller's thread in SilentUpgrade.
        /// </summary>
        Func<IList<UpgradeJobExecInfo>, Action<string>, bool> _executeUpgradeDelegate = null;

        public UpgradeDialog( UpgradeInfo info, Func<IList<UpgradeJobExecInfo>, Action<string>, bool> executeUpgradeJobs, string backupPath )
        {
            // Designer values are set first; every statement after this overrides designer text,
            // fonts and colours with localized strings and shared styles.
            InitializeComponent();

            _executeUpgradeDelegate = executeUpgradeJobs;
            // The text is the prefix, one space, then the path. linkLabel1_LinkClicked removes
            // exactly this prefix to recover the path, so the two must stay in step.
            _backupLocationLabel.Text = Strings.FilesWillBeBackedUpTo + " " + backupPath;
            _backupLocationLabel.Font = Fonts.Tahoma.Regular.Px10;
            _backupLocationLabel.ActiveLinkColor = _backupLocationLabel.LinkColor = Colors.LorvitorBlue.Shade;
            _backupLocationToolTip.SetToolTip( _backupLocationLabel, Strings.ClickToOpenFolder );

            _logoPictureBox.Image = Images.dalbevik_text;
            _upgradeRequiredLabel.Font = Fonts.Tahoma.Bold.Px14;
            _upgradeRequiredLabel.BackColor = Colors.LorvitorBlue.Shade;
            _upgradeRequiredLabel.Text = Strings.UpgradeRequired + ":";

            _descriptionLabel.Font = Fonts.Tahoma.Regular.Px14;
            _descriptionLabel.Text = Strings.DalbevikDetectedUpgrade;

            _optionalItemsLabel.Font = Fonts.Tahoma.Regular.Px12;
            _optionalItemsLabel.Text = Strings.SkipTheUpgrade;

            _upgradeButton.BackColor = Colors.LorvitorBlue.Shade;
            _upgradeButton.ForeColor = _skipButton.ForeColor = Color.White;
            _upgradeButton.Text = Strings.Upgrade;
            _skipButton.BackColor = Colors.Black.FortyPercent;
            _skipButton.Text = Strings.Skip;

            // Scroll bars stay hidden until the upgrade starts; the click handler turns vertical
            // scrolling back on.
            _outputTextBox.Text = "\n";
            _outputTextBox.ScrollBars = ScrollBars.None;

            _logger.Info( "Upgrade dialog initialized OK" );

            PopulateUpgradeJobs( info );

            // Clamps the form to the working area of the screen it is on. For example, on a
            // 700-pixel-high working area, Height becomes 700 and the output box becomes 537.
            var screenArea = Screen.FromControl( this ).WorkingArea;

            Width = Math.Min( Width, screenArea.Width );
            Height = Math.Min( Height, screenArea.Height );

            _outputTextBox.Height = Height - 163;
        }

        /// <summary>
        /// Adds jobs in a fixed order: local user, local global, remote user, remote global, local
        /// reports, then remote reports. CompileExecutionTasks walks the controls in this order, so
        /// it is also the execution order. Only local jobs take visibility from IsVisible. Hidden
        /// jobs are still compiled and executed.
        /// </summary>
        private void PopulateUpgradeJobs( UpgradeInfo info )
        {
            foreach ( var dbInfo in info.LocalUserDatabases )
            {
                var job = new UpgradeJob( Strings.LocalUserDbUpgrade, Strings.LocalUserDbDetails, dbInfo.InstalledDatabaseFullName );
                job.Tag = dbInfo;
                job.Visible = dbInfo.IsVisible;
                _upgradeJobLayoutPanel.Controls.Add( job );
            }
            _logger.Info( $"{info.LocalUserDatabases.Count} local user database jobs created" );

            foreach ( var dbInfo in info.LocalGlobalDatabases )
            {
                var job = new UpgradeJob( Strings.LocalGlobalUserUpgrade, Strings.LocalGlobalUserDetails, dbInfo.InstalledDatabaseFullName );
                job.Tag = dbInfo;
                job.Visible = dbInfo.IsVisible;
                _upgradeJobLayoutPanel.Controls.Add( job );
            }
            _logger.Info( $"{info.LocalGlobalDatabases.Count} local global database jobs created" );

            foreach ( var dbInfo in info.RemoteUserDatabases )
            {
                var job = new UpgradeJob( Strings.RemoteUserDbUpgrade, Strings.LocalUserDbDetails, dbInfo.InstalledDatabaseFullName );
                job.Tag = dbInfo;
                _upgradeJobLayoutPanel.Controls.Add( job );
            }
            _logger.Info( $"{info.RemoteUserDatabases.Count} remote user database jobs created" );

            foreach ( var dbInfo in info.RemoteGlobalDatabases )
            {
                var job = new UpgradeJob( Strings.RemoteGlobalUserUpgrade, Strings.LocalGlobalUserDetails, dbInfo.InstalledDatabaseFullName );
                job.Tag = dbInfo;
                _upgradeJobLayoutPanel.Controls.Add( job );
            }
            _logger.Info( $"{info.RemoteGlobalDatabases.Count} remote user database jobs created" );

            foreach ( var reportInfo in info.LocalReportFolders )
            {
                var job = new UpgradeJob( Strings.LocalReportsUpgrade, Strings.LocalReportsDetails, reportInfo.ReportFolder );
                job.Tag = reportInfo;
                job.Visible = reportInfo.IsVisible;
                _upgradeJobLayoutPanel.Controls.Add( job );
            }
            _logger.Info( $"{info.LocalReportFolders.Count} local report folder jobs created" );

            foreach ( var reportInfo in info.RemoteReportFolders )
            {
                var job = new UpgradeJob( Strings.RemoteReportsUpgrade, Strings.LocalReportsDetails, reportInfo.ReportFolder );
                job.Tag = reportInfo;
                _upgradeJobLayoutPanel.Controls.Add( job );
            }
            _logger.Info( $"{info.RemoteReportFolders.Count} remote report folder jobs created" );
        }

        /// <summary>
        /// Runs the same job list synchronously on the calling thread, mapping a false result to
        /// Cancel and true to OK.
        /// </summary>
        public DialogResult SilentUpgrade()
        {
            var execInfo = CompileExecutionTasks();
            var result = _executeUpgradeDelegate( execInfo, DisplayMessage );
            return result == false ? DialogResult.Cancel : DialogResult.OK;
        }

        /// <summary>
        /// Worker-thread calls are re-posted to the UI thread with BeginInvoke, so the worker does
        /// not wait for the text to be drawn. Each message starts on a new line.
        /// </summary>
        public void DisplayMessage( string message )
        {
            if ( InvokeRequired )
            {
                BeginInvoke( new Action( () => DisplayMessage( message ) ) );
                return;
            }
            _outputTextBox.AppendText( Environment.NewLine + message );
        }

        /// <summary>
        /// The handler is unsubscribed so that a later click on the re-enabled Finish button only
        /// closes the form through its DialogResult instead of starting another run.
        /// </summary>
        private void _upgradeButton_Click( object sender, EventArgs e )
        {
            _upgradeButton.Enabled = _skipButton.Enabled = false;
            _upgradeButton.Click -= _upgradeButton_Click;
            _outputTextBox.ScrollBars = ScrollBars.Vertical;
            _logger.Info( "Dialog UI disabled for upgrade" );

            _worker.DoWork += DoUpgradeWork;
            _worker.RunWorkerCompleted += UpgradeCompleted;
            _worker.WorkerReportsProgress = false;
            _worker.WorkerSupportsCancellation = false;
            _logger.Info( "Worker thread created" );
            _worker.RunWorkerAsync();
            _logger.Info( "Worker thread started" );
        }

        /// <summary>
        /// Success requires no exception and a boolean true result. An exception thrown inside the
        /// delegate lands in e.Error and counts as failure.
        /// </summary>
        private void UpgradeCompleted( object sender, RunWorkerCompletedEventArgs e )
        {
            var success = ( e.Error == null && e.Result is bool && (bool)e.Result );
            _worker.Dispose();
            _upgradeButton.Enabled = true;
            _skipButton.Visible = false;
            _upgradeButton.Text = Strings.Finish;
            // The skip button is hidden, so the Finish button takes its place at the right edge.
            _upgradeButton.Location = _skipButton.Location;
            _upgradeButton.DialogResult = success ? DialogResult.OK : DialogResult.Cancel;
            DisplayMessage( success ? Strings.LogUpgradeSuccessful : Strings.LogUpgradeNotSuccessful );
        }

        /// <summary>
        /// Runs on the worker thread and stores the delegate's return value in e.Result for
        /// UpgradeCompleted.
        /// </summary>
        private void DoUpgradeWork( object sender, DoWorkEventArgs e )
        {
            var tasks = CompileExecutionTasks();
            _logger.Info( $"Compiled {tasks.Count} tasks jobs" );

            e.Result = _executeUpgradeDelegate( tasks, DisplayMessage );
        }

        /// <summary>
        /// Builds one record per UpgradeJob control. The Tag is tried first as database info, then
        /// as report info. A job whose Tag is neither still yields a record carrying only
        /// SetProgress.
        /// </summary>
        private List<UpgradeJobExecInfo> CompileExecutionTasks()
        {
            var taskList = new List<UpgradeJobExecInfo>();
            foreach ( var c in _upgradeJobLayoutPanel.Controls )
            {
                var job = c as UpgradeJob;
                if ( job != null )
                {
                    var execInfo = new UpgradeJobExecInfo();
                    var dbInfo = job.Tag as DatabaseUpgradeInfo;
                    if ( dbInfo != null )
                    {
                        execInfo.DataBaseToUpgrade = dbInfo.InstalledDatabaseFullName;
                        execInfo.IncomingDataBase = dbInfo.IncomingDatabaseFullName;
                        execInfo.IsRemote = dbInfo.IsRemote;
                    }
                    else
                    {
                        var reportInfo = job.Tag as ReportUpgradeInfo;
                        if ( reportInfo != null )
                        {
                            execInfo.ReportFolder = reportInfo.ReportFolder;
                            execInfo.IncomingReportFolder = reportInfo.IncomingReportFolder;
                            execInfo.IsRemote = reportInfo.IsRemote;
                        }
                    }
                    // Passes the job's progress bar setter so the delegate can update that row's
                    // progress.
                    execInfo.SetProgress = job.SetProgressBar;
                    taskList.Add( execInfo );
                }
            }
            return taskList;
        }

        private void linkLabel1_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
        {
            // Recovers the folder path by stripping the prefix added in the constructor.
            var path = _backupLocationLabel.Text.Replace( Strings.FilesWillBeBackedUpTo + " ", string.Empty );
            try
            {
                // Any failure to open the folder, such as a path that no longer exists, is
                // swallowed, so the click simply does nothing.
                System.Diagnostics.Process.Start( path );
            }
            catch ( Exception )
            {
            }
        }

        /// <summary>
        /// Disposes the designer container, which owns the tooltip, before the base form cleanup.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
    }
}
