/*
 * Shows the live state of a workspace's analysis run: an overall progress bar with a percentage, a
 * list of detectors with their statuses, a timestamped log, and a final success or failure line
 * with an icon. Assigning Workspace subscribes to the workspace's Closing event and its four
 * analysis events, either at once if the workspace is loaded or after LoadingFinished fires.
 * Handlers move onto the UI thread with BeginInvoke before they touch controls. AnalysisStarted
 * rebuilds the detector list, ProgressUpdate refreshes it by detector ID, and AnalysisEnded hides
 * the progress widgets and reports the outcome, while the parent's Text mirrors the current state.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.AnalysisProtocolSheet.Resources;

namespace BraneRix.AnalysisProtocolSheet
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public class AnalysisConsole : UserControl
    {
        /// <summary>
        /// Percentage suffix, read once from resources at construction and appended to the progress
        /// label.
        /// </summary>
        private readonly string _percentageSign;
        /// <summary>
        /// Workspace whose analysis events drive the console, or null when detached; the Workspace
        /// setter keeps the event subscriptions in step with this field.
        /// </summary>
        private IWorkspace _workspace;

        /// <summary>
        /// Runs designer setup, then sets the idle text on the info label; nothing is wired until a
        /// workspace is assigned.
        /// </summary>
        public AnalysisConsole()
        {
            InitializeComponent();
            _percentageSign = Strings.PercentageSign;
            _analysisInfoLabel.Text = Strings.AnalysisInitialState;
        }

        /// <summary>
        /// Assigns through the property so the event wiring in the setter runs.
        /// </summary>
        public AnalysisConsole(IWorkspace workspace)
            : this()
        {
            Workspace = workspace;
        }

        public IWorkspace Workspace
        {
            get => _workspace;
            // Removes the Closing handler and the analysis events from the previous workspace
            // before it stores the new one.
            set
            {
                if (_workspace != null)
                {
                    _workspace.Closing -= OnWorkspaceClosing;
                    UnwireAnalysis();
                }

                _workspace = value;

                if (_workspace != null)
                {
                    // A loaded workspace is wired now; otherwise wiring waits for LoadingFinished.
                    if (_workspace.IsLoaded)
                    {
                        Initialize();
                    }
                    else
                    {
                        _workspace.LoadingFinished += OnWorkspaceLoaded;
                    }
                }
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Event handlers may not be invoked with a null sender com.")]
        private void OnWorkspaceLoaded(object sender, RecordingArgs e)
        {
            // Unsubscribes itself first, so the deferred Initialize runs once for this
            // subscription.
            _workspace.LoadingFinished -= OnWorkspaceLoaded;
            Initialize();
        }

        /// <summary>
        /// Shared wiring step for both the immediate path and the deferred path: subscribe to
        /// closing and to the analysis events.
        /// </summary>
        private void Initialize()
        {
            _workspace.Closing += OnWorkspaceClosing;
            WireAnalysis();
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Event handlers may not be invoked with a null sender com.")]
        private void OnWorkspaceClosing(object sender, WorkspaceArgs e)
        {
            if (_workspace != null)
            {
                _workspace.Closing -= OnWorkspaceClosing;
                // Setting the property to null runs the setter, which unwires the analysis events,
                // so a closed workspace stops feeding the console.
                Workspace = null;
            }
        }

        /// <summary>
        /// Each subscription here has a matching removal in UnwireAnalysis, which the setter relies
        /// on to detach everything.
        /// </summary>
        private void WireAnalysis()
        {
            _workspace.Analysis.LogUpdate += Analysis_LogUpdate;
            _workspace.Analysis.AnalysisStarted += Analysis_AnalysisStarted;
            _workspace.Analysis.AnalysisEnded += Analysis_AnalysisEnded;
            _workspace.Analysis.ProgressUpdate += Analysis_ProgressUpdate;
        }

        private void UnwireAnalysis()
        {
            _workspace.Analysis.LogUpdate -= Analysis_LogUpdate;
            _workspace.Analysis.AnalysisStarted -= Analysis_AnalysisStarted;
            _workspace.Analysis.AnalysisEnded -= Analysis_AnalysisEnded;
            _workspace.Analysis.ProgressUpdate -= Analysis_ProgressUpdate;
        }

        /// <summary>
        /// Resets the bar, the percentage label and the detector rows; the log text box keeps its
        /// contents.
        /// </summary>
        public void Clear()
        {
            _progressBar.Value = 0;
            _progressLabel.Text = string.Empty;
            _runningDetectors.Items.Clear();
        }

        #region Event Handlers

        private void AnalysisConsole_Load(object sender, EventArgs e)
        {
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Event handlers may not be invoked with a null sender com.")]
        private void Analysis_LogUpdate(object sender, AnalysisLogEventArgs e)
        {
            // Always posted to the UI thread; each line is the entry's timestamp, a dash, the
            // message and CRLF.
            BeginInvoke(new Action(() =>
            {
                // This event can take place after we lose focus on the analysis console
                if (_statusBox != null && !_statusBox.IsDisposed)
                {
                    _statusBox.AppendText(e.TimeStamp.ToString("hh:mm:ss") + " - " + e.Log + "\r\n");
                }
            }));
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Event handlers may not be invoked with a null sender com.")]
        private void Analysis_ProgressUpdate(object sender, AnalysisEventArgs e)
        {
            // Unlike the start and end handlers, this one posts without checking InvokeRequired.
            BeginInvoke(new Action(() => ProgressUpdate(e.Analysis)));
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Event handlers may not be invoked with a null sender com.")]
        private void Analysis_AnalysisEnded(object sender, AnalysisEventArgs e)
        {
            // Re-posts itself to the UI thread with the same arguments and returns, so the rest
            // always runs on the control's thread.
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<AnalysisEventArgs>(Analysis_AnalysisEnded), sender, e);
                return;
            }

            // One last refresh, so the bar and the detector rows show their final values before
            // the bar is hidden.
            ProgressUpdate(e.Analysis);
            _waringPicture.Visible = false;
            _infoPictureBox.Visible = false;

            // A failed run shows the warning icon and the failure text, and any other status shows
            // the info icon and the success text; both are formatted with the protocol name and
            // the current time. When Protocol is null, both icons stay hidden and the label keeps
            // its earlier text.
            if (e.Analysis.Status == AnalysisEngineStatus.Failed)
            {
                if (e.Analysis.Protocol != null)
                {
                    _waringPicture.Visible = true;
                    _analysisInfoLabel.Text = string.Format(Strings.AnalysisFailed, e.Analysis.Protocol.Name, DateTime.Now);
                }
            }
            else if (e.Analysis.Protocol != null)
            {
                _infoPictureBox.Visible = true;
                _analysisInfoLabel.Text =
                    string.Format(Strings.AnalysisCompletedSuccessfully, e.Analysis.Protocol.Name, DateTime.Now);
            }

            // Swaps the progress widgets back for the result label and disables Cancel; the empty
            // text resets the parent caption to the console name alone.
            _progressBar.Visible = false;
            _progressLabel.Visible = false;
            _analysisInfoLabel.Visible = true;
            _cancelButton.Enabled = false;
            SetParentText(string.Empty);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Event handlers may not be invoked with a null sender com.")]
        private void Analysis_AnalysisStarted(object sender, AnalysisEventArgs e)
        {
            // Handles start command
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<AnalysisEventArgs>(Analysis_AnalysisStarted), sender, e);
                return;
            }

            // Hides the previous result, shows the progress widgets, rebuilds the rows for this
            // run, brings this console's task window forward by its ID and enables Cancel.
            _analysisInfoLabel.Visible = false;
            _waringPicture.Visible = false;
            _infoPictureBox.Visible = false;
            _progressBar.Visible = true;
            _progressLabel.Visible = true;
            Initialize(e.Analysis);
            _workspace.TaskWindows.Show(Schema.AnalysisConsoleID);
            _cancelButton.Enabled = true;
        }

        #endregion

        #region Private Members

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void Initialize(IAnalysis iAnalysis)
        {
            // Rebuilds from scratch: one row per entry that has Info, with the detector name and
            // its status text.
            Clear();

            foreach (IAnalysisEntry entry in iAnalysis.Entries)
            {
                if (entry.Info == null)
                {
                    continue;
                }

                var item = _runningDetectors.Items.Add(entry.Info.Name);
                item.SubItems.Add(GetStatusText(entry.Status));
                // The row name is the key ProgressUpdate uses to find the row again through the
                // keyed Items indexer.
                item.Name = entry.Info.ID;
            }
        }

        /// <summary>
        /// Maps a detector status to its localized label; any value not listed gives an empty
        /// string.
        /// </summary>
        private string GetStatusText(DetectorStatus detectorStatus)
        {
            switch (detectorStatus)
            {
                case DetectorStatus.Failed:
                    return Lorvitor.CommonStrings.Strings.Failed;
                case DetectorStatus.Finished:
                    return Lorvitor.CommonStrings.Strings.Finished;
                case DetectorStatus.Idle:
                    return Lorvitor.CommonStrings.Strings.Idle;
                case DetectorStatus.New:
                    return Lorvitor.CommonStrings.Strings.New;
                case DetectorStatus.Running:
                    return Lorvitor.CommonStrings.Strings.Running;
                case DetectorStatus.Initializing:
                    return Lorvitor.CommonStrings.Strings.Initializing;
            }

            return string.Empty;
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", MessageId = "statusUpdater", Justification = "A try wrapping this seems to break things. Needs refinement.")]
        private void ProgressUpdate(IAnalysis iAnalysis)
        {
            // Progress is a fraction, so 0.374 becomes 37.4; values above 1 clamp to 100 and
            // negatives clamp to 0.
            var newValue = Math.Max(0, Math.Min(100, iAnalysis.Progress * 100.0));

            // The bar and the caption change only when the whole percent changes. At 37.4 with the
            // bar at 37 this block is skipped; at 38.1 it sets 38 and the label reads 38 plus the
            // sign.
            if (Math.Floor(newValue) != _progressBar.Value)
            {
                // Set progress bar
                _progressBar.Value = (int)newValue;
                _progressLabel.Text = _progressBar.Value + _percentageSign;
                // Update forces the bar and label to repaint at once.
                _progressBar.Update();
                _progressLabel.Update();

                // While running, the parent caption carries the percentage; idle and failed show a
                // status word, and other states reset the caption.
                switch (iAnalysis.Status)
                {
                    case AnalysisEngineStatus.Idle:
                        SetParentText(Strings.Idle);
                        break;
                    case AnalysisEngineStatus.Running:
                        SetParentProgress(_progressBar.Value);
                        break;
                    case AnalysisEngineStatus.Failed:
                        // Overrides text
                        SetParentText(Strings.Failed);
                        break;
                    default:
                        SetParentText(string.Empty);
                        break;
                }
            }

            // Checks detectors statuses
            var changed = false;

            // Detector rows are refreshed on every call, even when the overall percent has not
            // changed.
            foreach (IAnalysisEntry entry in iAnalysis.Entries)
            {
                if (entry.Info == null)
                {
                    continue;
                }

                // Entries without Info, or without a row under their ID, are skipped.
                var item = _runningDetectors.Items[entry.Info.ID];

                if (item == null)
                {
                    continue;
                }

                // A running detector always shows its own percentage, formatted with
                // Strings.ProgressUpdate from its fraction times 100, and counts as a change.
                if (entry.Status == DetectorStatus.Running)
                {
                    item.SubItems[1].Text = string.Format(Strings.ProgressUpdate, entry.Progress * 100.0);
                    changed = true;
                    continue;
                }

                var newText = GetStatusText(entry.Status);

                // Any other status is written only when the text differs, so an unchanged list is
                // not repainted.
                if (item.SubItems[1].Text == newText)
                {
                    continue;
                }

                item.SubItems[1].Text = newText;
                changed = true;
            }

            if (changed)
            {
                _runningDetectors.Update();
            }
        }

        /// <summary>
        /// Paints a header cell: a white fill, a vertical light-gray gradient, a left and a bottom
        /// border, and the header text inset one pixel across and two down.
        /// </summary>
        private void OnDrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            var bounds = e.Bounds;

            if (e.ColumnIndex == 0)
            {
                // For the first column only, the filled area widens to the control's width plus
                // 100; the gradient brush, the borders and the text still use the header's own
                // bounds.
                bounds.Width = Width + 100;
            }

            LinearGradientBrush brush = new LinearGradientBrush(e.Bounds, Color.Transparent, Color.LightGray, 90.0F, false);
            brush.SetSigmaBellShape(0.50F, 0.30F);
            e.Graphics.FillRectangle(Brushes.White, bounds);
            e.Graphics.FillRectangle(brush, bounds);
            // The brush is made for each paint, so it is disposed after its one fill.
            brush.Dispose();
            e.Graphics.DrawLine(Pens.LightGray, e.Bounds.Left, e.Bounds.Top, e.Bounds.Left, e.Bounds.Bottom);
            e.Graphics.DrawLine(Pens.LightGray, e.Bounds.Left, e.Bounds.Bottom - 1, e.Bounds.Right - 1, e.Bounds.Bottom - 1);

            var textBounds = e.Bounds;
            textBounds.X += 1;
            textBounds.Y += 2;
            textBounds.Height -= 2;
            DrawText(e.Graphics, e.Header.Text, textBounds);
        }

        private void DrawText(Graphics canvas, string text, Rectangle bounds)
        {
            var format = new StringFormat
                             {
                                 LineAlignment = StringAlignment.Center
                             };
            // Draws the text in the detector list's font, in black, within the given bounds.
            canvas.DrawString(text, _runningDetectors.Font, Brushes.Black, bounds);
        }

        #endregion

        #region Component Designer Generated Code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AnalysisConsole));
            _progressBar = new ProgressBar();
            _statusBox = new TextBox();
            _runningDetectors = new ListView();
            columnHeader1 = new ColumnHeader();
            columnHeader2 = new ColumnHeader();
            _progressLabel = new Label();
            _analysisInfoLabel = new Label();
            _infoPictureBox = new PictureBox();
            _waringPicture = new PictureBox();
            _cancelButton = new Button();
            ((System.ComponentModel.ISupportInitialize)(_infoPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_waringPicture)).BeginInit();
            SuspendLayout();
            // 
            // _progressBar
            // 
            resources.ApplyResources(_progressBar, "_progressBar");
            _progressBar.Name = "_progressBar";
            _progressBar.Step = 1;
            _progressBar.Style = ProgressBarStyle.Continuous;
            // 
            // _statusBox
            // 
            resources.ApplyResources(_statusBox, "_statusBox");
            _statusBox.BackColor = SystemColors.Window;
            _statusBox.Name = "_statusBox";
            _statusBox.ReadOnly = true;
            // 
            // _runningDetectors
            // 
            resources.ApplyResources(_runningDetectors, "_runningDetectors");
            _runningDetectors.Columns.AddRange(new ColumnHeader[] {
            columnHeader1,
            columnHeader2});
            _runningDetectors.FullRowSelect = true;
            _runningDetectors.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            _runningDetectors.MultiSelect = false;
            _runningDetectors.Name = "_runningDetectors";
            _runningDetectors.ShowItemToolTips = true;
            _runningDetectors.UseCompatibleStateImageBehavior = false;
            _runningDetectors.View = View.Details;
            _runningDetectors.DrawColumnHeader += OnDrawColumnHeader;
            // 
            // columnHeader1
            // 
            resources.ApplyResources(columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(columnHeader2, "columnHeader2");
            // 
            // _progressLabel
            // 
            resources.ApplyResources(_progressLabel, "_progressLabel");
            _progressLabel.Name = "_progressLabel";
            // 
            // _analysisInfoLabel
            // 
            resources.ApplyResources(_analysisInfoLabel, "_analysisInfoLabel");
            _analysisInfoLabel.Name = "_analysisInfoLabel";
            // 
            // _infoPictureBox
            // 
            _infoPictureBox.Image = Lorvitor.CommonImages.Images.Info_Round_Blue_16;
            resources.ApplyResources(_infoPictureBox, "_infoPictureBox");
            _infoPictureBox.Name = "_infoPictureBox";
            _infoPictureBox.TabStop = false;
            // 
            // _waringPicture
            // 
            _waringPicture.Image = Lorvitor.CommonImages.Images.Warning_Dark;
            resources.ApplyResources(_waringPicture, "_waringPicture");
            _waringPicture.Name = "_waringPicture";
            _waringPicture.TabStop = false;
            // 
            // _cancelButton
            // 
            resources.ApplyResources(_cancelButton, "_cancelButton");
            _cancelButton.Name = "_cancelButton";
            _cancelButton.UseVisualStyleBackColor = true;
            _cancelButton.Click += _cancelButton_Click;
            // 
            // AnalysisConsole
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(_cancelButton);
            Controls.Add(_waringPicture);
            Controls.Add(_runningDetectors);
            Controls.Add(_infoPictureBox);
            Controls.Add(_analysisInfoLabel);
            Controls.Add(_progressLabel);
            Controls.Add(_statusBox);
            Controls.Add(_progressBar);
            Name = "AnalysisConsole";
            Load += AnalysisConsole_Load;
            ((System.ComponentModel.ISupportInitialize)(_infoPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_waringPicture)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
        private ProgressBar _progressBar;
        private TextBox _statusBox;
        /// <summary>
        /// Detector list: the first column holds the detector name, the second its status or
        /// running percentage, and rows are keyed by detector ID.
        /// </summary>
        private ListView _runningDetectors;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private Label _progressLabel;
        private Label _analysisInfoLabel;
        private PictureBox _infoPictureBox;
        /// <summary>
        /// Shown only after a failed run that has a protocol; the info picture box covers the other
        /// outcomes.
        /// </summary>
        private PictureBox _waringPicture;
        private System.ComponentModel.IContainer components;
        private Button _cancelButton;

        #endregion

        #region Schema

        private void _cancelButton_Click(object sender, EventArgs e)
        {
            // Without a workspace the click does nothing; otherwise it only asks the analysis to
            // stop and leaves the widgets as they are.
            if (_workspace == null)
            {
                return;
            }

            _workspace.Analysis.Stop();
        }

        private void SetParentProgress(double progress)
        {
            // Only values from 0 to 100 inclusive give a percentage, so 37 gives "37" plus the
            // sign; any other value blanks the suffix.
            if (progress >= 0.0 && progress <= 100.0)
            {
                SetParentText(Math.Round(progress, 0) + Strings.PercentageSign);
            }
            else
            {
                SetParentText(string.Empty);
            }
        }

        private void SetParentText(string text)
        {
            // Without a parent nothing changes; otherwise the caption is the console name alone
            // for empty text, or the name, a space and the text.
            if (Parent == null)
            {
                return;
            }

            Parent.Text = string.IsNullOrEmpty(text) ? Strings.Console : $"{Strings.Console} {text}";
        }

        private static class Schema
        {
            /// <summary>
            /// Same string as the plugin's ID, so TaskWindows.Show finds this console's window.
            /// </summary>
            internal const string AnalysisConsoleID = "BraneRix.AnalysisConsole";
            internal const string ParentTextPlaceHolder = "{0} {1}";
        }
        #endregion
    }
}
