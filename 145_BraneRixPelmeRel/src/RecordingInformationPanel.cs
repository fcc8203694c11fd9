/*
 * Averages one workspace's per-day sleep statistics into a set of indices, shows them in a risk
 * indicator and three coloured gel labels, and writes them back into the recording info. Setting
 * Workspace subscribes to analysis, period, closing and info events, either at once if the
 * workspace is loaded or after LoadingFinished. Most of these events only enable a 400 ms timer,
 * whose tick runs StartCalculation once the sheet is visible and then disables itself.
 * StartCalculation refills _parameters through ProcessRespiratoryParameters and GetValue, updates
 * the controls and raises OnStartCalculation. Analysis start and end set the sheet's
 * AnalysisRunning flag, which StopProgress reads, while EnableTimer holds recalculation back until
 * the workspace analysis has ended.
 */
namespace BraneRix.PelmeRel
{
    using BraneRix.CommonStrings;
    using BraneRix.ComponentModel;
    using BraneRix.ComponentModel.ParameterLibrary;
    using BraneRix.ParameterLibrary.Periods;
    using BraneRix.UI.Forms.Controls;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Threading;
    using System.Windows.Forms;

    public class RecordingInformationPanel : UserControl
    {
        /// <summary>
        /// Backing delegate for OnStartCalculation. StartCalculation raises it on the UI thread
        /// after the controls and recording info have been updated, even when that update threw
        /// partway.
        /// </summary>
        private EventHandler _invalidated;
        /// <summary>
        /// Backing delegate for ProgressChanged, raised by StartProgress, StopProgress and
        /// Analysis_ProgressUpdate; subscribers read AnalysiProgress when it fires.
        /// </summary>
        private EventHandler _progressChanged;
        private IWorkspace _workspace;
        /// <summary>
        /// Set by StartProgress and cleared by StopProgress, so repeated AnalysisStarted calls
        /// reset the progress text and notify only once.
        /// </summary>
        private bool _inProgress;
        private LorvitorStartPageSheet _sheet;
        private bool _isPrinting;
        /// <summary>
        /// Formatted progress text from the latest ProgressUpdate; emptied when progress starts
        /// and, if the sheet reports no running analysis, when it stops.
        /// </summary>
        private string _analysisProgress;
        private IContainer components;
        private InfoPanel _infoPanel;
        private Panel _contentPanel;
        private Label label1;
        private RiskIndicatorControl _riskIndicator;
        private GelLabel _SIInfo;
        private Label label11;
        private Label _snoringIndexLabel;
        private GelLabel _FLIInfo;
        private Label label10;
        private GelLabel _TIBInfo;
        private FlowLayoutPanel flowLayoutPanel1;
        /// <summary>
        /// Coalesces bursts of events: each event only enables the timer, and one tick performs a
        /// single recalculation.
        /// </summary>
        private System.Windows.Forms.Timer _updateTimer;

        public event EventHandler OnStartCalculation
        {
            add { _invalidated += value; }
            remove { _invalidated -= value; }
        }

        public event EventHandler ProgressChanged
        {
            add { _progressChanged += value; }
            remove { _progressChanged -= value; }
        }

        /// <summary>
        /// Refilled in place by each StartCalculation, so the same instance returned by Parameters
        /// always shows the latest run.
        /// </summary>
        private SleepParameters _parameters = new SleepParameters();
        /// <summary>
        /// Last subject age seen; OnRecordingInfoChanged compares against it to skip info changes
        /// that leave the age unchanged. Stays null while the age is unknown or could not be read.
        /// </summary>
        private int? _age = null;
        
        public RecordingInformationPanel()
        {
            this.InitializeComponent();

            this.label10.Text = Strings.TimeInBed;

            // Captions and gel labels are unanchored so each sits centred in its flow-layout cell;
            // _SIInfo gets a larger top margin because it is the first item in the flow.
            this._SIInfo.Margin = new System.Windows.Forms.Padding(2, 8, 2, 2);
            this.label10.Anchor = AnchorStyles.None;
            this._TIBInfo.Anchor = AnchorStyles.None;
            this.label11.Anchor = AnchorStyles.None;
            this._FLIInfo.Anchor = AnchorStyles.None;
            this._snoringIndexLabel.Anchor = AnchorStyles.None;
            this._SIInfo.Anchor = AnchorStyles.None;
            // The risk indicator goes behind the other children of _contentPanel, and
            // _contentPanel itself goes to the front of _infoPanel; StopProgress brings it to the
            // front again after analysis.
            this._riskIndicator.SendToBack();            
            _riskIndicator.Visible = true;
            _contentPanel.Visible = true;
            _contentPanel.BringToFront();

            label11.Text = Strings.FlowLimitationIndex;

            // Replaces one all-capitals title from the resources with its mixed-case form; any
            // other title is left unchanged.
            if (_infoPanel.Title == "PARAMETRES DU SOMMEIL")
            {
                _infoPanel.Title = "Paramètres du sommeil";
            }

            this.BackColor = Color.FromArgb(245, 245, 245);            
            
            // French UI cultures get a fixed position and width for the risk indicator, overriding
            // the values applied from the resources.
            if (Thread.CurrentThread.CurrentUICulture.Name.StartsWith("fr"))
            {
                _riskIndicator.Top = 37;
                _riskIndicator.Width = 445;
            }
        }

        /// <summary>
        /// Empty while idle; otherwise the resource-formatted progress text of the running
        /// analysis.
        /// </summary>
        public string AnalysiProgress
        {
            get
            {
                return this._analysisProgress;
            }
        }

        /// <summary>
        /// Repaints the panel onto a caller-supplied canvas. Each child's offset is applied with
        /// TranslateTransform and removed with the negated offset, so all translations cancel and
        /// the canvas transform on return equals the one on entry.
        /// </summary>
        public void DrawTo(Graphics canvas)
        {
            this._infoPanel.DrawTo(canvas);
            //draw risk indicator
            canvas.TranslateTransform(_riskIndicator.Left, _riskIndicator.Top);
            // _isPrinting is passed through so the risk indicator can choose how to render for
            // this canvas.
            _riskIndicator.DrawTo(canvas, this._isPrinting);
            canvas.TranslateTransform(-_riskIndicator.Left, -_riskIndicator.Top);

            //draw health parameters
            DrawLabels(this, canvas);

            //Translate to _SIInfo
            canvas.TranslateTransform(flowLayoutPanel1.Left, flowLayoutPanel1.Top);
            // Gel-label positions are relative to flowLayoutPanel1, so their offsets are added on
            // top of the flow panel's offset.
            canvas.TranslateTransform(_SIInfo.Left, _SIInfo.Top);

            this._SIInfo.DrawTo(canvas);
            canvas.TranslateTransform(-_SIInfo.Left, -_SIInfo.Top);

            canvas.TranslateTransform(_TIBInfo.Left, _TIBInfo.Top);
            this._TIBInfo.DrawTo(canvas);

            canvas.TranslateTransform(-_TIBInfo.Left, -_TIBInfo.Top);

            canvas.TranslateTransform(_FLIInfo.Left, _FLIInfo.Top);
            this._FLIInfo.DrawTo(canvas);

            canvas.TranslateTransform(-_FLIInfo.Left, -_FLIInfo.Top);

            
            // Removes the flow panel offset last, after every gel-label offset has been undone.
            canvas.TranslateTransform(-flowLayoutPanel1.Left, -flowLayoutPanel1.Top);
            
        }

        /// <summary>
        /// Walks the control tree recursively and draws the text of every Label except LinkLabels;
        /// a Label's own children are not visited. Positions go through screen coordinates into
        /// this control's client space, so nesting depth does not matter.
        /// </summary>
        private void DrawLabels(Control c, Graphics canvas)
        {
            if (c is Label && !(c is LinkLabel))
            {
                Label label = c as Label;
                Rectangle location = label.Bounds;
                Point p = label.PointToScreen(Point.Empty);
                location.Location = this.PointToClient(p);
                StringFormat sf = new StringFormat(StringFormat.GenericTypographic);
                // label1 is drawn right-aligned and unclipped in a moved box: bounds X=300, W=150
                // become X=100, W=250, so its text ends at x=350, the same right edge as on
                // screen.
                if (label == label1)
                {
                    location.Width = location.Width + 100;
                    location.X = location.X - 200;
                    sf.FormatFlags |= StringFormatFlags.NoClip;
                    sf.Alignment = StringAlignment.Far;
                }

                canvas.DrawString(label.Text, label.Font, Brushes.Black, location, sf);
                
            }
            else
            {
                foreach (Control sc in c.Controls)
                    DrawLabels(sc, canvas);
            }
        }

        private Point GetRealLocation(Label l)
        {
            Point loc = Point.Empty;
            for (Control c = Parent; c != null; c = c.Parent)
            {
                loc = new Point(loc.X + c.Location.X, loc.Y + c.Location.Y);
            }
            return loc;
        }

        /// <summary>
        /// Returns the live instance, so any values a caller reads change after the next
        /// StartCalculation.
        /// </summary>
        internal SleepParameters Parameters
        {
            get { return this._parameters; }
        }

        /// <summary>
        /// Assigning the same workspace again does nothing. The old workspace is always unwired
        /// first; null only unwires. A loaded workspace is wired at once and the timer started,
        /// otherwise wiring waits for LoadingFinished.
        /// </summary>
        public IWorkspace Workspace
        {
            get { return this._workspace; }
            set
            {
                if (this._workspace != value)
                {
                    if (this._workspace != null)
                        this.UnwireWorkspace();

                    this._workspace = value;

                    if ((this._workspace != null))
                    {
                        if (this._workspace.IsLoaded)
                        {
                            try
                            {
                                // A missing recording, info or subject throws here; the exception
                                // is swallowed and _age keeps its previous value.
                                this._age = _workspace.Recording.Info.SubjectInfo.Age;
                            }
                            catch { }
                            this.WireWorkspace();
                            EnableTimer();
                        }
                        else
                        {
                            _workspace.LoadingFinished += OnWorkspaceLoadingFinished;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// One-shot handler: it unsubscribes itself, reads the age, and wires the workspace. If
        /// analysis is already running, the timer start is left to AnalysisEnded.
        /// </summary>
        private void OnWorkspaceLoadingFinished(object sender, RecordingArgs e)
        {
            try
            {
                _age = _workspace.Recording.Info.SubjectInfo.Age;
            }
            catch { }
            _workspace.LoadingFinished -= OnWorkspaceLoadingFinished;
            WireWorkspace();
            if (!_workspace.AnalysisRunning)
                EnableTimer();
        }
        
        /// <summary>
        /// Several handlers use _sheet without a null check (analysis start and end, StopProgress,
        /// the timer tick), so a sheet must be set before the workspace starts raising events.
        /// </summary>
        public LorvitorStartPageSheet Sheet
        {
            get { return _sheet; }
            set
            {
                _sheet = value;
                 if(_sheet != null)
                    _sheet.MarkersChanged += new EventHandler(OnSheetMarkerDataReady);
            }
        }

        /// <summary>
        /// MarkersChanged may come from a worker thread, so the timer is enabled on the UI thread
        /// through BeginInvoke.
        /// </summary>
        private void OnSheetMarkerDataReady(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action(EnableTimer));
                return;
            }
            EnableTimer();
        }

        private void EnableTimer()
        {
            // The timer is not started while analysis runs; AnalysisEnded calls this again to
            // trigger the deferred recalculation. It also does nothing if the timer is null.
            if (_workspace.AnalysisRunning || this._updateTimer == null) return;
            _updateTimer.Enabled = true;
        }

        /// <summary>
        /// Posts itself back to the UI thread with the same arguments, then formats the analysis
        /// progress into the resource string and notifies listeners.
        /// </summary>
        private void Analysis_ProgressUpdate(object sender, AnalysisEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler<AnalysisEventArgs>(Analysis_ProgressUpdate), new object[] { sender, e });
                return;
            }
            _analysisProgress = string.Format(PelmeRel.Resources.Strings.Analyzing, e.Analysis.Progress);
            if(_progressChanged != null)
                this._progressChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Touches Analysis and Recording.Info, so it is called only once the workspace is loaded.
        /// </summary>
        private void WireWorkspace()
        {
            _workspace.Analysis.AnalysisStarted += new EventHandler<AnalysisEventArgs>(Analysis_AnalysisStarted);
            _workspace.Analysis.AnalysisEnded += new EventHandler<AnalysisEventArgs>(Analysis_AnalysisEnded);
            _workspace.Analysis.ProgressUpdate += new EventHandler<AnalysisEventArgs>(Analysis_ProgressUpdate);
            _workspace.Periods.ActivePeriodChanged += OnWorkspaceActivePeriodChanged;
            _workspace.Closing += _workspace_Closing;
            _workspace.Recording.Info.InfoChanged += OnRecordingInfoChanged;
            if (_sheet != null)
            {
                // Removing before adding means a sheet already subscribed by the Sheet setter is
                // not subscribed a second time by this method.
                _sheet.MarkersChanged -= new EventHandler(OnSheetMarkerDataReady);
                _sheet.MarkersChanged += new EventHandler(OnSheetMarkerDataReady);
            }
        }

        private void OnWorkspaceActivePeriodChanged(object sender, EventArgs e)
        {
            EnableTimer();
        }

        /// <summary>
        /// Setting Workspace to null runs UnwireWorkspace, which detaches every handler and stops
        /// the timer.
        /// </summary>
        private void _workspace_Closing(object sender, WorkspaceArgs e)
        {
            e.Workspace.Closing -= _workspace_Closing;
            Workspace = null;
        }


        /// <summary>
        /// Recalculates immediately, bypassing the timer, only when the age changed; for example
        /// with _age = 50 an info change keeping 50 is ignored, while 51 stores 51 and
        /// recalculates. If reading the age throws, valid stays true and the panel recalculates.
        /// </summary>
        private void OnRecordingInfoChanged(object sender, EventArgs e)
        {
            bool valid = true;
            try
            {
                if(_workspace.Recording.Info.SubjectInfo.Age == _age)
                {
                    valid = false;
                }
                else
                {
                    _age = _workspace.Recording.Info.SubjectInfo.Age;
                }
            }
            catch { }
            if(valid)
                this.StartCalculation();
        }

        /// <summary>
        /// Forces an immediate recalculation, without the timer's visibility check.
        /// </summary>
        internal void InvalidateContent()
        {
            StartCalculation();
        }

        /// <summary>
        /// The timer is stopped here, so a panel whose workspace was replaced or closed no longer
        /// recalculates on a timer until a workspace is wired again.
        /// </summary>
        private void UnwireWorkspace()
        {
            // Stops the timer first, so a pending tick cannot recalculate against a workspace that
            // is being detached.
            this._updateTimer.Enabled = false;

            if (this._sheet != null)
                this._sheet.MarkersChanged -= new EventHandler(OnSheetMarkerDataReady);

            _workspace.LoadingFinished -= OnWorkspaceLoadingFinished;
            _workspace.Closing -= _workspace_Closing;
            // Analysis handlers are attached only by WireWorkspace, which runs only for a loaded
            // workspace, so they are removed only in that case.
            if (_workspace.IsLoaded)
            {
                _workspace.Analysis.AnalysisStarted -= new EventHandler<AnalysisEventArgs>(Analysis_AnalysisStarted);
                _workspace.Analysis.AnalysisEnded -= new EventHandler<AnalysisEventArgs>(Analysis_AnalysisEnded);
                _workspace.Analysis.ProgressUpdate -= new EventHandler<AnalysisEventArgs>(Analysis_ProgressUpdate); 
            }
            _workspace.Periods.ActivePeriodChanged -= OnWorkspaceActivePeriodChanged;
            // Recording may be null, for instance on a workspace that never finished loading, so
            // InfoChanged is removed only when there is one.
            if (_workspace.Recording != null)
            {
                _workspace.Recording.Info.InfoChanged -= OnRecordingInfoChanged;
            }
        }

        /// <summary>
        /// Analysis events may come from a worker thread; the work is posted to the UI thread.
        /// </summary>
        private void Analysis_AnalysisEnded(object sender, AnalysisEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action(AnalysisEnded));
                return;
            }
            AnalysisEnded();
        }

        /// <summary>
        /// The sheet flag is cleared before StopProgress, so StopProgress empties the progress text
        /// and brings the content panel forward; EnableTimer then schedules the deferred
        /// recalculation.
        /// </summary>
        private void AnalysisEnded()
        {            
            _sheet.AnalysisRunning = false;
            StopProgress();
            EnableTimer();
        }

        private void Analysis_AnalysisStarted(object sender, AnalysisEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action(AnalysisStarted));
                return;
            }
            AnalysisStarted();
        }

        /// <summary>
        /// Marking the sheet as running makes later StopProgress calls, including the one inside
        /// StartCalculation, keep the progress text and the current front control.
        /// </summary>
        void AnalysisStarted()
        {
            _sheet.AnalysisRunning = true;
            this.StartProgress();
        }

        /// <summary>
        /// Marshals to the UI thread, recomputes the averages and pushes them to the controls and
        /// recording info. An exception inside the try skips the remaining updates, but listeners
        /// are still notified.
        /// </summary>
        public void StartCalculation()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action(StartCalculation));
                return;
            }
            // Clear must come first: ProcessRespiratoryParameters adds to the sleep duration and
            // efficiency sums without resetting them, relying on Clear having set them to 0.
            this._parameters.Clear();
            this.ProcessRespiratoryParameters();

            try
            {
                this._riskIndicator.AHIValue = (float)this._parameters.AhiAverage;
                this._riskIndicator.ODIValue = (float)this._parameters.OdiAverage;
                if (this._workspace.Recording.Info.SubjectInfo.Age != null)
                    this._riskIndicator.Age = this._workspace.Recording.Info.SubjectInfo.Age.Value;
                // The FLI colour takes a fraction, so an average of 25 percent is passed as 0.25;
                // the snore colour takes the raw average.
                UpdatePercentageLabel(this._FLIInfo, this._parameters.FliAverage, ReportFormat.GetFlatteningColor(((double)this._parameters.FliAverage) / 100, 255));
                UpdatePercentageLabel(this._SIInfo, this._parameters.SiAverage, ReportFormat.GetSnoreColor(this._parameters.SiAverage, 255));
                UpdateDurationLabel(this._TIBInfo, this._parameters.SleepDurationAverage, ReportFormat.GetSleepTimeInBedColor(this._parameters.SleepDurationAverage, 255));
                this.StopProgress();
                // NaN averages, for example when no day had sleep, are stored as 0 in the
                // recording info, while the risk indicator receives the NaN values unchanged.
                if (!double.IsNaN(this._parameters.AhiAverage))
                {
                    _workspace.Recording.Info.AHI = this._parameters.AhiAverage;
                }
                else
                {
                    _workspace.Recording.Info.AHI = 0;
                }
                if (!double.IsNaN(this._parameters.AiAverage))
                {
                    _workspace.Recording.Info.AI = this._parameters.AiAverage;
                }
                else
                {
                    _workspace.Recording.Info.AI = 0;
                }
                if (!double.IsNaN(this._parameters.HiAverage))
                {
                    _workspace.Recording.Info.HI = this._parameters.HiAverage;
                }
                else
                {
                    _workspace.Recording.Info.HI = 0;
                }
                if (!double.IsNaN(this._parameters.OdiAverage))
                {
                    _workspace.Recording.Info.ODI = this._parameters.OdiAverage;
                }
                else
                {
                    _workspace.Recording.Info.ODI = 0;
                }
                if (!double.IsNaN(this._parameters.LMIAverage))
                {
                    _workspace.Recording.Info.LMI = this._parameters.LMIAverage;
                }
                else
                {
                    _workspace.Recording.Info.LMI = 0;
                }
                if (!double.IsNaN(this._parameters.PLMIAverage))
                {
                    _workspace.Recording.Info.PLMI = this._parameters.PLMIAverage;
                }
                else
                {
                    _workspace.Recording.Info.PLMI = 0;
                }
            }
            catch { }

            if(this._invalidated != null) this._invalidated(this, EventArgs.Empty);
        }

        /// <summary>
        /// Only the first call while not in progress empties the text and notifies listeners.
        /// </summary>
        private void StartProgress()
        {
            if (!_inProgress)
            {
                this._analysisProgress = String.Empty;
                this._inProgress = true;
                if (_progressChanged != null)
                    this._progressChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Marshals to the UI thread. While the sheet reports a running analysis, the text and
        /// front control are left as they are, but _inProgress is still cleared, so the next
        /// StartProgress resets the text again.
        /// </summary>
        private void StopProgress()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action(StopProgress));
                return;
            }
            if (!_sheet.AnalysisRunning)
            {
                this._analysisProgress = String.Empty;
                _contentPanel.BringToFront();
                if (_progressChanged != null)
                {
                    this._progressChanged(this, EventArgs.Empty);
                }
            }
            _inProgress = false;
        }

        /// <summary>
        /// Sums each index over the days that have sleep time and divides by the number of such
        /// days; days with zero sleep minutes are skipped and not counted. For example AHI 10 and
        /// 20 on two sleep days plus a day without sleep give (10+20)/2 = 15.
        /// </summary>
        private void ProcessRespiratoryParameters()
        {
            int daysCounted = 0;
            this._parameters.AhiAverage = 0;
            this._parameters.OdiAverage = 0;
            this._parameters.SiAverage = 0;   
            this._parameters.AiAverage = 0;
            this._parameters.HiAverage = 0;
            this._parameters.FliAverage = 0;
            this._parameters.LMIAverage = 0;
            this._parameters.PLMIAverage = 0;
            
            foreach (Period period in _workspace.GetDays())
            {
                IStatistics stats = _workspace.Statistics.In(period).InAnalysis[NamedPeriods.Sleep];
                IInterpreter interp = _workspace.StatsInterpreterIn(period);
                double sleepMinutes = stats.Periods.TotalDuration.TotalMinutes;
                // A zero total also guards the efficiency division below against a zero
                // denominator.
                if (sleepMinutes != 0.0)
                {
                    this._parameters.AhiAverage += GetValue("AHI", interp);
                    this._parameters.AiAverage += GetValue("AI", interp);
                    this._parameters.HiAverage += GetValue("HI", interp);
                    
                    this._parameters.OdiAverage += GetValue("ODI", interp);
                    this._parameters.SiAverage += GetValue("SnoringIndex", interp);
                    this._parameters.LMIAverage += GetValue("LMIndex", interp);
                    this._parameters.PLMIAverage += GetValue("LMinPLMIndex", interp);
                    var indLim = stats.Markers[FullTypes.Breath.Limitation].Periods.Count;
                    var indNormal = stats.Markers[FullTypes.Breath.Normal].Periods.Count;
                    // Share of breaths marked limited, in percent: 30 limited and 70 normal give
                    // 100*30/100 = 30. With no breaths of either kind this is 0/0, so NaN, and it
                    // makes the FLI average NaN.
                    var lfe = (100* ((double)indLim / (double) (indLim + indNormal)));
                    this._parameters.FliAverage += lfe;
                    this._parameters.SleepDurationAverage += sleepMinutes;
                    var activityDuration = stats.Periods.TotalDuration - stats[FullTypes.Activity.Movement].Periods.TotalDuration;
                    // Fraction of the sleep period not covered by movement markers: 480 minutes
                    // with 60 moving gives 420/480 = 0.875.
                    this._parameters.SleepEfficencyAverage += ((activityDuration.TotalSeconds) / stats.Periods.TotalDuration.TotalSeconds);
                    daysCounted++;
                }
            }
            if (daysCounted > 0)
            {
                this._parameters.SleepEfficencyAverage /= daysCounted;
                this._parameters.SleepDurationAverage /= daysCounted;
                this._parameters.AhiAverage /= daysCounted;
                this._parameters.AiAverage /= daysCounted;
                this._parameters.HiAverage /= daysCounted;
                this._parameters.OdiAverage /= daysCounted;
                this._parameters.SiAverage /= daysCounted;
                this._parameters.FliAverage /= daysCounted;
                this._parameters.LMIAverage /= daysCounted;
                this._parameters.PLMIAverage /= daysCounted;
            }
            else
            {
                // With no sleep day every value becomes NaN, so the labels go grey and the
                // recording info receives 0.
                this._parameters.SleepEfficencyAverage = double.NaN;
                this._parameters.SleepDurationAverage = double.NaN;
                this._parameters.AhiAverage = double.NaN;
                this._parameters.AiAverage = double.NaN;
                this._parameters.HiAverage = double.NaN;
                this._parameters.OdiAverage = double.NaN;
                this._parameters.SiAverage = double.NaN;
                this._parameters.FliAverage = double.NaN;
                this._parameters.LMIAverage = double.NaN;
                this._parameters.PLMIAverage = double.NaN;
            }
        }

        /// <summary>
        /// A missing alias, or a parameter that is not a CustomWorkspaceParameter, yields NaN,
        /// which then makes that index's average NaN.
        /// </summary>
        private double GetValue(string alias, IInterpreter interp)
        {
            var parameter = this._workspace.Application.Parameters.Get(alias) as CustomWorkspaceParameter;
            if (parameter == null)
            {
                return double.NaN;
            }
            return (double)parameter.GetValue(interp);
        }

        /// <summary>
        /// Converts average minutes to a duration text and replaces "Std." with "h". The caption
        /// changes with sleep-scoring availability only when the value is not NaN; otherwise it
        /// keeps its previous text.
        /// </summary>
        private void UpdateDurationLabel(GelLabel infoLabel, double value, Color backColor)
        {
            if (double.IsNaN(value))
            {
                this.UpdateNaNLabel(infoLabel);
                return;
            }

            infoLabel.Label = ReportFormat.Duration(TimeSpan.FromMinutes(value),false);
            infoLabel.BackColor = backColor;
            if (infoLabel.Label.Contains("Std."))
            {
                infoLabel.Label = infoLabel.Label.Replace("Std.", "h");
            }
            if (this._workspace.IsSleepScoringAvailable)
            {
                label10.Text = Strings.Parameter_TotalSleepTime;
            }
            else
            {
                label10.Text = Strings.Parameter_EstimatedTotalSleepTime;
            }
        }

        /// <summary>
        /// The value is passed through unscaled, so it must already be in percent (0–100), as
        /// FliAverage is.
        /// </summary>
        private void UpdatePercentageLabel(GelLabel infoLabel, double value, Color backColor)
        {
            if (double.IsNaN(value))
            {
                this.UpdateNaNLabel(infoLabel);
                return;
            }

            infoLabel.Label = ReportFormat.PercentageNoScaling(value, false);
            infoLabel.BackColor = backColor;
        }
        
        /// <summary>
        /// Empty text on light grey, the same look the designer gives the gel labels before any
        /// value is known.
        /// </summary>
        private void UpdateNaNLabel(GelLabel infoLabel)
        {
			infoLabel.Label = "";
            infoLabel.BackColor = Color.LightGray;
        }

        /// <summary>
        /// While the sheet is hidden the timer keeps ticking every 400 ms until it becomes visible;
        /// a recalculation then disables it. An unloaded workspace just stops the timer.
        /// </summary>
        private void OnUpdateTimerTick(object sender, EventArgs e)
        {
            if (this._workspace.IsLoaded)
            {
                if (this._sheet.IsVisible)
                {
                    this.StartCalculation();

                    this._updateTimer.Enabled = false;
                }
            }
            else
            {
                this._updateTimer.Enabled = false;
            }
        }

        /// <summary>
        /// Read by DrawTo and passed to the risk indicator.
        /// </summary>
        public bool IsPrinting
        {
            get
            {
                return _isPrinting;
            }

            set
            {
                _isPrinting = value;
            }
        }

        /// <summary>
        /// components owns the update timer, so disposing it also disposes the timer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the tree _infoPanel → _contentPanel → label1, _riskIndicator and flowLayoutPanel1
        /// with the gel labels and their captions; most positions and texts come from localized
        /// resources, which the constructor then adjusts.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BraneRix.PelmeRel.RecordingInformationPanel));
            this._updateTimer = new System.Windows.Forms.Timer(this.components);
            this._infoPanel = new BraneRix.PelmeRel.InfoPanel();
            this._contentPanel = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this._riskIndicator = new BraneRix.PelmeRel.RiskIndicatorControl();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this._SIInfo = new BraneRix.UI.Forms.Controls.GelLabel();
            this._snoringIndexLabel = new System.Windows.Forms.Label();
            this._FLIInfo = new BraneRix.UI.Forms.Controls.GelLabel();
            this.label11 = new System.Windows.Forms.Label();
            this._TIBInfo = new BraneRix.UI.Forms.Controls.GelLabel();
            this.label10 = new System.Windows.Forms.Label();
            this._infoPanel.SuspendLayout();
            this._contentPanel.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _updateTimer
            // 
            this._updateTimer.Interval = 400;
            this._updateTimer.Tick += new System.EventHandler(this.OnUpdateTimerTick);
            // 
            // _infoPanel
            // 
            this._infoPanel.BackColor = System.Drawing.Color.White;
            this._infoPanel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this._infoPanel.CaptioFillColor = System.Drawing.Color.LightSteelBlue;
            this._infoPanel.ContentColor = System.Drawing.Color.White;
            this._infoPanel.Controls.Add(this._contentPanel);
            resources.ApplyResources(this._infoPanel, "_infoPanel");
            this._infoPanel.Name = "_infoPanel";
            this._infoPanel.TextColor = System.Drawing.Color.White;
            this._infoPanel.TitleFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // _contentPanel
            // 
            this._contentPanel.BackColor = System.Drawing.Color.Transparent;
            this._contentPanel.Controls.Add(this.label1);
            this._contentPanel.Controls.Add(this._riskIndicator);
            this._contentPanel.Controls.Add(this.flowLayoutPanel1);
            resources.ApplyResources(this._contentPanel, "_contentPanel");
            this._contentPanel.Name = "_contentPanel";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.Gray;
            this.label1.Name = "label1";
            // 
            // _riskIndicator
            // 
            resources.ApplyResources(this._riskIndicator, "_riskIndicator");
            this._riskIndicator.DrawBorder = false;
            this._riskIndicator.Name = "_riskIndicator";
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this._SIInfo);
            this.flowLayoutPanel1.Controls.Add(this._snoringIndexLabel);
            this.flowLayoutPanel1.Controls.Add(this._FLIInfo);
            this.flowLayoutPanel1.Controls.Add(this.label11);
            this.flowLayoutPanel1.Controls.Add(this._TIBInfo);
            this.flowLayoutPanel1.Controls.Add(this.label10);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // _SIInfo
            // 
            resources.ApplyResources(this._SIInfo, "_SIInfo");
            this._SIInfo.BackColor = System.Drawing.Color.LightGray;
            this._SIInfo.Edge = 0.15D;
            this._SIInfo.ForeColor = System.Drawing.Color.CornflowerBlue;
            this._SIInfo.Label = "";
            this._SIInfo.Name = "_SIInfo";
            // 
            // _snoringIndexLabel
            // 
            resources.ApplyResources(this._snoringIndexLabel, "_snoringIndexLabel");
            this._snoringIndexLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(252)))), ((int)(((byte)(252)))));
            this._snoringIndexLabel.ForeColor = System.Drawing.Color.Black;
            this._snoringIndexLabel.Name = "_snoringIndexLabel";
            // 
            // _FLIInfo
            // 
            resources.ApplyResources(this._FLIInfo, "_FLIInfo");
            this._FLIInfo.BackColor = System.Drawing.Color.LightGray;
            this._FLIInfo.Edge = 0.15D;
            this._FLIInfo.ForeColor = System.Drawing.Color.CornflowerBlue;
            this._FLIInfo.Label = "";
            this._FLIInfo.Name = "_FLIInfo";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(252)))), ((int)(((byte)(252)))));
            this.label11.ForeColor = System.Drawing.Color.Black;
            this.label11.Name = "label11";
            // 
            // _TIBInfo
            // 
            resources.ApplyResources(this._TIBInfo, "_TIBInfo");
            this._TIBInfo.BackColor = System.Drawing.Color.LightGray;
            this._TIBInfo.Edge = 0.15D;
            this._TIBInfo.ForeColor = System.Drawing.Color.CornflowerBlue;
            this._TIBInfo.Label = "";
            this._TIBInfo.Name = "_TIBInfo";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(252)))), ((int)(((byte)(252)))));
            this.label10.ForeColor = System.Drawing.Color.Black;
            this.label10.Name = "label10";
            // 
            // RecordingInformationPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this._infoPanel);
            this.Name = "RecordingInformationPanel";
            resources.ApplyResources(this, "$this");
            this._infoPanel.ResumeLayout(false);
            this._contentPanel.ResumeLayout(false);
            this._contentPanel.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);                
        }
        /// <summary>
        /// Holds the averages of one calculation run; all fields are public and are written
        /// directly by ProcessRespiratoryParameters.
        /// </summary>
        internal class SleepParameters
        {
            public double AhiAverage;
            public double OdiAverage;
            public double LMIAverage;
            public double PLMIAverage;
            public double AiAverage;
            public double HiAverage;
            public double SiAverage;
            public double FliAverage;
            public double SleepDurationAverage;
            public double SleepEfficencyAverage;

            public SleepParameters()
            {
                this.Clear();
            }

            /// <summary>
            /// The indices start as NaN, meaning no value. Duration and efficiency start at 0
            /// because they are accumulated sums that ProcessRespiratoryParameters never resets
            /// itself.
            /// </summary>
            public void Clear()
            {
                this.AhiAverage = double.NaN;
			    this.AiAverage = double.NaN;
                this.HiAverage = double.NaN;
                this.OdiAverage = double.NaN;
                this.LMIAverage = double.NaN;
                this.PLMIAverage = double.NaN;
                this.SiAverage = double.NaN;
                this.FliAverage = double.NaN;
                this.SleepDurationAverage = 0;
                this.SleepEfficencyAverage = 0;
            }
        }
    }
}
