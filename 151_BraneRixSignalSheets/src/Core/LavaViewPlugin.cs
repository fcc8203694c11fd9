/*
 * Builds a LavaViewControl for a signal sheet and keeps a lock-to-signal flag, an active signal
 * name and axis settings in a PropertyBag. For an online recording it starts from a five-minute
 * period at the recording start and runs a one-second timer whose ticks widen that period as time
 * passes and repaint the control. Recording status changes pause or resume the timer, and closing
 * the sheet unsubscribes and disposes it. For other recordings the workspace's active period is
 * used as is.
 */
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.SignalSheets.Model;
using BraneRix.UI.Forms.Controls;
using BraneRix.TrendViews;
using log4net;

namespace BraneRix.SignalSheets.Core
{
    /// <summary>
    /// Plugin user interface that is responsible for displaying SpectrumView widgets on
    /// <see cref="ISignalSheet"/> documents.
    /// </summary>
    public class LavaViewPlugin : ToolViewPlugin
    {
        /// <summary>
        /// One logger shared by every instance.
        /// </summary>
        private static ILog _logger = LogManager.GetLogger("LavaViewPlugin");
        readonly GraphAxes<double, double> _axes = new GraphAxes<double, double>();
        private LavaViewControl _control;
        private bool _lockedToSignal;
        private string _activeSignal;

        /// <summary>
        /// Width in minutes of the online display window; it starts at 5 and UpdatePeriod grows it
        /// in steps.
        /// </summary>
        private int _screenLength = 5;
        private Timer _timer = null;
        Period _period = null;
        ISignalSheet _sheet = null;

        /// <summary>
        /// Gets or sets a value indicating whether [locked to signal].
        /// </summary>
        /// <value><c>true</c> if [locked to signal]; otherwise, <c>false</c>.</value>
        public bool LockedToSignal
        {
            get { return _lockedToSignal; }
            set { _lockedToSignal = value; }
        }

        /// <summary>
        /// Gets or sets the active signal.
        /// </summary>
        /// <value>The active signal.</value>
        public string ActiveSignal
        {
            get { return _activeSignal; }
            set { _activeSignal = value; }
        }

        public GraphAxes<double, double> Axes
        {
            get { return _axes; }
        }

        public override PropertyBag Properties
        {
            get
            {
                // A new bag is built on each read; ActiveSignal is left out when null or empty.
                var bag = new PropertyBag();
                bag["LockedToSignal"] = _lockedToSignal;
                _axes.Save(bag);
                if (!string.IsNullOrEmpty(_activeSignal))
                    bag["ActiveSignal"] = _activeSignal;

                return bag;
            }
            set
            {
                if (value != null)
                {
                    // Each key is read only when present with the expected type, so a bag missing
                    // a key leaves that field's current value in place.
                    if (value.ValueExists("LockedToSignal", typeof(bool)))
                        _lockedToSignal = (bool)value["LockedToSignal"];

                    _axes.Load(value);

                    if (value.ValueExists("ActiveSignal", typeof(string)))
                        _activeSignal = (string)value["ActiveSignal"];

                }
            }
        }
        /// <summary>
        /// Gets the current user interface resulting from 
        /// the <see cref="CreateUI"/> method call or null.
        /// </summary>
        public override Control Control
        {
            get { return _control; }
        }

        /// <summary>
        /// Create the user interface to be used in this application context and return it.
        /// </summary>
        /// <returns>Returns a new user interface control.</returns>
        public override Control CreateUI(ISignalSheet sheet)
        {
            // Any exception while building the control is swallowed and null is returned to the
            // caller.
            try
            {
                _control = new LavaViewControl();

                _control.Initialize(sheet);

                _control.ShowXAxis = true;
                // With a null sheet the control is still returned, but no period, timer or event
                // subscriptions are set up.
                if (sheet != null)
                {
                    _sheet = sheet;

                    if (sheet.Workspace.Recording.IsOnlineRecording)
                    {
                        // The initial window spans the recording start plus 5 minutes, matching
                        // the starting value of _screenLength.
                        _period = new Period(sheet.Workspace.Recording.StartTime, sheet.Workspace.Recording.StartTime.AddMinutes(5));
                        // Both subscriptions are removed again in sheet_SheetClosing.
                        sheet.Workspace.RecordingStatusChanged += Workspace_RecordingStatusChanged;
                        sheet.SheetClosing += new System.EventHandler(sheet_SheetClosing);
                        _control.Period = _period;
                        StartTimer();
                    }
                    else
                    {
                        _period = sheet.Workspace.Periods.Active;
                    }
                }
                return _control;
            }
            catch
            {
                //ignore possible crash when creating UI, plugins can be incompatible
                return null;
            }
        }

        /// <summary>
        /// Setting _timer to null afterwards lets the null checks in the status handler and
        /// StartTimer see that no timer exists.
        /// </summary>
        void sheet_SheetClosing(object sender, System.EventArgs e)
        {
            if (_sheet != null && _sheet.Workspace != null)
            {
                _sheet.Workspace.RecordingStatusChanged -= Workspace_RecordingStatusChanged;
                _sheet.SheetClosing -= new System.EventHandler(sheet_SheetClosing);
            }
            if (_timer != null)
            {
                _timer.Stop();
                _timer.Dispose();
                _timer = null;
            }
        }


        private void StartTimer()
        {
            _logger.Debug("Starting timer");
            // Only a running timer is stopped and disposed before a new one replaces it.
            if (_timer != null && _timer.Enabled)
            {
                _timer.Stop();
                _timer.Dispose();
            }
            _timer = new Timer();
            // 1000 ms gives one update per second.
            _timer.Interval = 1000;
            _timer.Tick += new System.EventHandler(_timer_Tick);
            _timer.Start();
        }


        /// <summary>
        /// Gets the unique identifier for the user interface.
        /// </summary>
        public override string ID
        {
            get { return "BraneRix.LavaViewPlugin"; }
        }

        /// <summary>
        /// Gets the user interface name.
        /// </summary>
        public override string Name
        {
            get { return CommonStrings.Strings.Spectrogram; }
        }

        /// <summary>
        /// Gets the version of the user interface.
        /// </summary>
        public override System.Version Version
        {
            get { return new System.Version(2, 0, 0); }
        }

        public override object Clone()
        {
            // The clone is a fresh plugin with default settings; this instance's properties,
            // control and timer are not carried over.
            return new LavaViewPlugin();
        }

        protected override void OwnerSheetChanged()
        {
            if (_control != null)
            {
                // Without a control there is nothing to rebind, so the owner change is ignored
                // until CreateUI runs.
                _control.SetSignalSheet(OwnerSheet);
            }
        }

        private void Workspace_RecordingStatusChanged(object sender, System.EventArgs e)
        {
            // Recording resumes only if the timer exists and is stopped. A status change that ends
            // recording stops and disposes it.
            if (_sheet.Workspace.Recording.Signals.IsRecording && _timer != null && !_timer.Enabled)
            {
                _timer.Start();
            }
            else if (!_sheet.Workspace.Recording.Signals.IsRecording && _timer != null)
            {
                _timer.Stop();
                _timer.Dispose();
            }
        }

        private void _timer_Tick(object sender, System.EventArgs e)
        {
            // The timer is stopped during the update so a slow update cannot overlap the next
            // tick, and the finally block restarts it even if UpdatePeriod or Invalidate throws.
            try
            {
                _logger.Debug("Updating lavaview plugin. stopping timer.");
                _timer.Stop();
                UpdatePeriod();
                _control.Invalidate();
            }
            finally
            {
                _logger.Debug("Starting timer");
                _timer.Start();
            }
        }

        private void UpdatePeriod()
        {
            // Minutes elapsed since the period start decide whether the window has to grow.
            double minutes = (System.DateTime.Now - _period.From).TotalMinutes;
            if (minutes > _screenLength)
            {
                // Growth is 5 minutes per step up to 60, then an hour per step: at 55 a step gives
                // 60, and from 60 the next gives 120. Only one step happens per tick, so a large
                // gap closes over several ticks.
                if (_screenLength < 60)
                {
                    _screenLength += 5;
                }
                else
                {
                    _screenLength += 60;
                }
                _logger.InfoFormat("Updating signal overview period to {0} minutes.", _screenLength);
                // The start stays fixed while the end moves out, and the x-axis range, low edge
                // and visible span all follow the new period.
                _period = new Period(_period.From, _period.From.AddMinutes(_screenLength));
                _control.XAxis.SetMinMax(_period.From, _period.To);
                _control.XAxis.Low = _period.From;
                _control.XAxis.WindowSpan = _period.Duration;
            }
        }
    }
}
