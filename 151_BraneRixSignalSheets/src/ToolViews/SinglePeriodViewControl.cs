using System;
using System.Drawing;
using System.Linq;
using System.Timers;
using System.Windows.Forms;
using System.Windows.Threading;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using Lorvitor.CommonStyles;
using log4net;
using BraneRix.SignalSheets.Core;

#nullable enable

namespace BraneRix.SignalSheets.ToolViews
{
    /// <summary>
    ///   A user control that shows the index value for a single period.
    /// </summary>
    public partial class SinglePeriodViewControl : UserControl
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(SinglePeriodViewControl));

        private readonly IWorkspace _workspace;
        private IndexType _indexType;
        private NamedPeriodWithTitle? _namedPeriodWithTitle;
        private bool _inSleep;

        private readonly System.Timers.Timer _updateUiDuringOnlineRecordingsTimer;
        private readonly DebounceDispatcher _updateUiDebounceDispatcher = new DebounceDispatcher();

        /// <summary>
        ///   Initializes a new instance of the <see cref="SinglePeriodViewControl" /> class.
        /// </summary>
        public SinglePeriodViewControl(IWorkspace? workspace)
        {
            InitializeComponent();

            _workspace = workspace!;

            // Fires every 10 000 ms and repeats. It runs only while the recording is online;
            // OnOnlineRecordingStatusChanged keeps this in step.
            _updateUiDuringOnlineRecordingsTimer = new System.Timers.Timer(10000.0) { AutoReset = true, Enabled = _workspace?.Recording is { IsOnlineRecording: true } };
            _updateUiDuringOnlineRecordingsTimer.Elapsed += OnUpdateUiTimerElapsed;

            // Without a recording nothing is subscribed, so refreshes come only from the property
            // setters or direct UpdateUI calls.
            if (_workspace?.Recording is not null)
            {
                _workspace.Recording.Scorings.Active.QuerySourceChanged += OnQuerySourceChanged;
                ((IMarkerQuery)_workspace.Recording.Scorings.Active).MarkerAdded += OnMarkerModified;
                ((IMarkerQuery)_workspace.Recording.Scorings.Active).MarkerDeleted += OnMarkerModified;
                ((IMarkerQuery)_workspace.Recording.Scorings.Active).MarkerModified += OnMarkerModified;

                _workspace.Recording.OnlineRecordingStatusChanged += OnOnlineRecordingStatusChanged;
                _workspace.Closing += OnWorkspaceClosing;
            }

            // Replaces the designer placeholder texts with real values straight away.
            UpdateUI();
        }

        /// <summary>
        ///   Closing the workspace.
        /// </summary>
        private void OnWorkspaceClosing(object sender, WorkspaceArgs e)
        {
            // Stops the periodic refreshes before the workspace goes away.
            _updateUiDuringOnlineRecordingsTimer.Enabled = false;

            if (_workspace?.Recording == null)
            {
                return;
            }

            UnsubscribeFromWorkspace();
        }

        /// <summary>
        ///   Removes the handlers added in the constructor.
        /// </summary>
        private void UnsubscribeFromWorkspace()
        {
            if (_workspace?.Recording is null)
            {
                return;
            }

            _workspace.Recording.Scorings.Active.QuerySourceChanged -= OnQuerySourceChanged;
            ((IMarkerQuery)_workspace.Recording.Scorings.Active).MarkerAdded -= OnMarkerModified;
            ((IMarkerQuery)_workspace.Recording.Scorings.Active).MarkerDeleted -= OnMarkerModified;
            ((IMarkerQuery)_workspace.Recording.Scorings.Active).MarkerModified -= OnMarkerModified;

            _workspace.Recording.OnlineRecordingStatusChanged -= OnOnlineRecordingStatusChanged;
            _workspace.Closing -= OnWorkspaceClosing;
        }

        /// <summary>
        ///   The online recording status from the host changed.
        /// </summary>
        private void OnOnlineRecordingStatusChanged(object sender, EventArgs e)
        {
            // Re-evaluated on every status change, so the timer runs exactly while the recording
            // is online.
            _updateUiDuringOnlineRecordingsTimer.Enabled = _workspace?.Recording is { IsOnlineRecording: true };
        }

        /// <summary>
        ///   The timer elapsed, so update the UI.
        /// </summary>
        private void OnUpdateUiTimerElapsed(object? sender, ElapsedEventArgs e)
        {
            // Elapsed is raised on a thread-pool thread, and controls may only be touched on their
            // own thread.
            this.InvokeIfRequired(new MethodInvoker(() =>
            {
                UpdateUI();
            }));
        }

        /// <summary>
        ///   The Marker Query source changed.
        /// </summary>
        private void OnQuerySourceChanged(object? sender, MarkerQuerySourceChangeEventArgs e)
        {
            // Marshals the refresh onto the control's thread when needed.
            this.InvokeIfRequired(new MethodInvoker(() =>
            {
                UpdateUI();
            }));
        }

        /// <summary>
        ///   The markers changed.
        /// </summary>
        private void OnMarkerModified(object? sender, MarkerEventArgs e)
        {
            // Collapses a burst of marker add, delete and modify events into one refresh after 400
            // ms at idle priority. Bulk edits then recalculate once, not once per marker.
            _updateUiDebounceDispatcher.Debounce(intervalInMilliseconds: 400, action =>
            {
                this.InvokeIfRequired(new MethodInvoker(() =>
                {
                    UpdateUI();
                }));
            }, priority: DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// Gets or sets the index type.
        /// </summary>
        public IndexType IndexType
        {
            get => _indexType;
            set
            {
                // Unchanged values skip the recalculation; the same applies to the other setters.
                if (value == _indexType)
                {
                    return;
                }

                _indexType = value;
                UpdateUI();
            }
        }

        /// <summary>
        ///   Gets or sets the period.
        /// </summary>
        public NamedPeriodWithTitle? NamedPeriodWithTitle
        {
            get => _namedPeriodWithTitle;
            set
            {
                // The static Equals accepts null on either side.
                if (Equals(value, _namedPeriodWithTitle))
                {
                    return;
                }

                _namedPeriodWithTitle = value;
                UpdateUI();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the index is calculated in sleep.
        /// </summary>
        public bool InSleep
        {
            get => _inSleep;
            set
            {
                if (value == _inSleep)
                {
                    return;
                }

                _inSleep = value;
                UpdateUI();
            }
        }

        /// <summary>
        ///   Update the UI.
        /// </summary>
        public void UpdateUI()
        {
            // First() requires at least one named period to exist.
            var period = NamedPeriodWithTitle ?? ParameterViewUtilities.NamedPeriodsWithTitle.First();

            // calculate the index value from the active statistics
            var calculationResult = SinglePeriodCalculator.Calculate(_workspace.Statistics.Active, IndexType, period.NamedPeriod, InSleep);

            // An invalid result without a message is shown greyed out but not logged.
            if (!calculationResult.IsValid && !string.IsNullOrWhiteSpace(calculationResult.ErrorLogMessage))
            {
                _logger.Error(calculationResult.ErrorLogMessage);
            }
            
            var isInvalid = !calculationResult.IsValid;

            // get the color from the result, or fallback to the standard "invalid" color
            var mainColor = isInvalid ? Colors.InactiveParameter : Colors.IndexColor(calculationResult.Value);

            // "N1" gives one decimal with culture grouping, e.g. 12.345 → "12.3".
            _valueCapsule.Text = isInvalid ? string.Empty : calculationResult.Value.ToString("N1");
            _valueCapsule.CapColor = mainColor;
            _valueCapsule.TextColor = mainColor;

            _periodLabel.Text = string.Format(Strings.SinglePeriodViewControl_UpdateUI_Period___0_, period.Title);
            _parameterLabel.Text = ParameterViewUtilities.IndexType2Name[IndexType];

            // A zero duration blanks the label. Hours come from the truncated TotalHours, so
            // lengths past a day don't wrap. For example, 25 h 30 min shows 25 and 30, and Minutes
            // stays within 0–59.
            _durationLabel.Text = calculationResult.Duration == TimeSpan.Zero ? string.Empty : string.Format(Strings.SinglePeriodViewControl_UpdateUI_Duration___0__1___2__3_, (int)calculationResult.Duration.TotalHours, Strings.Unit_Hour, calculationResult.Duration.Minutes, Strings.Unit_Minute);
        }

        /// <summary>
        ///   Raises the <see cref="E:System.Windows.Forms.Control.SizeChanged" /> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs" /> that contains the event data.</param>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Centers the capsule vertically with integer division, e.g. (43 − 32) / 2 = 5.
            var newTopY = (_parameterTableLayoutPanel.Height - _valueCapsule.Height) / 2;
            _valueCapsule.Location = new Point(_valueCapsule.Location.X, newTopY);
        }

        /// <summary>
        ///   Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            if (disposing)
            {
                UnsubscribeFromWorkspace();
                _updateUiDuringOnlineRecordingsTimer.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
