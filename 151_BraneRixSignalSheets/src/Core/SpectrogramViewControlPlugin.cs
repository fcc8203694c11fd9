/*
 * Hosts a spectrogram control as a tool view on a signal sheet and keeps its settings in a
 * PropertyBag. The bag holds a lock-to-signal flag, the active signal name and the graph axes.
 * Properties can be set before CreateUI; they are kept and applied once the control exists. For an
 * online recording, CreateUI starts with a 5-minute period from the recording start and a
 * one-second WinForms timer. Each tick widens that period as the recording grows. Recording status
 * changes stop or restart the timer, and closing the sheet disposes it and unsubscribes both
 * handlers.
 */
using System;
using System.Windows.Forms;
using log4net;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using BraneRix.SignalSheets.Model;
using BraneRix.TrendViews;
using BraneRix.UI.Forms.Controls;
using Timer = System.Windows.Forms.Timer;

namespace BraneRix.SignalSheets.Core
{
    public class SpectrogramViewControlPlugin : ToolViewPlugin
    {
        private static class PropertySchema
        {
            internal const string LockedToSignal = "LockedToSignal";
            internal const string ActiveSignal = "ActiveSignal";
        }

        readonly GraphAxes<double, double> _axes = new GraphAxes<double, double>();
        
        private SpectrogramViewControl _control;
        private PropertyBag _properties;
        private bool _lockedToSignal;
        private string _activeSignal;
        private Timer _timer;
        private Period _period;
        private static ILog _logger = LogManager.GetLogger("SpectrogramViewControlPlugin");
        /// <summary>
        /// Current width of the online view in minutes; it starts at 5 and only grows.
        /// </summary>
        private int _screenLengthInMinutes = 5;
        private ISignalSheet _sheet;

        #region IVPlayerControl Members

        public override PropertyBag Properties
        {
            get
            {
                // Once the control exists, its bag is the base; before that, a new bag carries
                // only the lock flag. Axes and a non-empty active signal are added on top in both
                // cases.
                PropertyBag bag = _control?.Properties ?? new PropertyBag { [PropertySchema.LockedToSignal] = _lockedToSignal };
                _axes.Save(bag);
                
                if (!string.IsNullOrEmpty(_activeSignal))
                {
                    bag[PropertySchema.ActiveSignal] = _activeSignal;
                }
                
                return bag;
            }
            set
            {
                if (value == null)
                {
                    return;
                }
                
                // The bag is kept so that CreateUI can apply it to a control created later.
                _properties = value;
                if (value.ValueExists(PropertySchema.LockedToSignal, typeof(bool)))
                {
                    _lockedToSignal = (bool)value[PropertySchema.LockedToSignal];
                }

                _axes.Load(value);

                if(value.ValueExists(PropertySchema.ActiveSignal, typeof(string)))
                {
                    _activeSignal = (string)value[PropertySchema.ActiveSignal];
                }

                if (_control != null)
                {
                    _control.Properties = value;
                }
            }
        }

        public override Control Control
        {
            get { return _control; }
        }

        public override Control CreateUI(ISignalSheet sheet)
        {
            try
            {

                _control = new SpectrogramViewControl();
                _control.Initialize(sheet);

                _control.ShowXAxis = true;

                if (_properties != null)
                {
                    _control.Properties = _properties;
                }

                // With a null sheet, the control is returned without a period, timer or event
                // subscriptions. An exception anywhere in this method makes it return null.
                if (sheet == null)
                {
                    return _control;
                }

                _sheet = sheet;
                if (sheet.Workspace.Recording.IsOnlineRecording)
                {

                    // Online recordings start with a window of the first 5 minutes after the
                    // recording start, which UpdatePeriod then widens; offline recordings use the
                    // workspace's active period.
                    _period = new Period(sheet.Workspace.Recording.StartTime, sheet.Workspace.Recording.StartTime.AddMinutes(5));

                    sheet.Workspace.RecordingStatusChanged += Workspace_RecordingStatusChanged;
                    sheet.SheetClosing += sheet_SheetClosing;

                    _control.Period = _period;
                    StartTimer();

                }
                else
                {
                    _period = sheet.Workspace.Periods.Active;
                }

                return _control;
            }
            catch
            {
            }

            return null;
        }

        private void sheet_SheetClosing(object sender, System.EventArgs e)
        {
            _timer?.Stop();
            _timer?.Dispose();
            _timer = null;

            if (_sheet?.Workspace == null)
            {
                return;
            }

            _sheet.Workspace.RecordingStatusChanged -= Workspace_RecordingStatusChanged;
            _sheet.SheetClosing -= sheet_SheetClosing;
        }

        private void StartTimer()
        {
            _logger.Debug("Starting timer");
            // A running timer is stopped and disposed before its replacement is created, so two
            // timers never tick on this plugin.
            if (_timer != null && _timer.Enabled)
            {
                _timer.Stop();
                _timer.Dispose();
            }

            _timer = new Timer();
            _timer.Interval = 1000;
            _timer.Tick += _timer_Tick;
            _timer.Start();
        }

        public override string ID
        {
            get { return "BraneRix.LavaViewPlugin"; }
        }

        public override string Name
        {
            get { return Strings.Spectrogram; }
        }

        public override System.Version Version
        {
            get { return new System.Version(2, 0, 0); }
        }

        public override object Clone()
        {
            // The clone is a new instance with default state; no properties, control or timer are
            // carried over.
            return new SpectrogramViewControlPlugin();
        }

        #endregion

        protected override void OwnerSheetChanged()
        {
            _control?.SetSignalSheet(OwnerSheet);
        }


        private void Workspace_RecordingStatusChanged(
            object? sender,
            EventArgs e)
        {
            // The timer is restarted only when the recording is running and the timer exists but
            // is stopped. When recording ends, the timer is stopped and disposed.
            if (_sheet.Workspace.Recording.Signals.IsRecording && _timer != null && !_timer.Enabled)
            {
                _timer.Start();
            }
            else if (!_sheet.Workspace.Recording.Signals.IsRecording)
            {
                _timer?.Stop();
                _timer?.Dispose();
            }
        }

        /// <summary>
        /// Updates to screen with new samples.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void _timer_Tick(object? sender, EventArgs e)
        {
            try
            {
                _logger.Debug("Updating lava view plugin. stopping timer.");
                // The timer is stopped during the update and restarted in the finally block, so an
                // exception in UpdatePeriod or Invalidate does not leave updates stopped.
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
            // Nothing changes until more than the current window length has passed since the
            // period start.
            if ((System.DateTime.Now - _period.From).TotalMinutes <= _screenLengthInMinutes)
            {
                return;
            }

            // The window grows in 5-minute steps up to 60 minutes, then in 60-minute steps: 5, 10,
            // …, 55, 60, 120, 180. Each tick grows it by at most one step.
            if (_screenLengthInMinutes < 60)
            {
                _screenLengthInMinutes += 5;
            }
            else
            {
                _screenLengthInMinutes += 60;
            }

            _logger.InfoFormat("Updating signal overview period to {0} minutes.", _screenLengthInMinutes);
            _period = new Period(_period.From, _period.From.AddMinutes(_screenLengthInMinutes));
            // The axis range and visible span are both set to the widened period, so the whole
            // recording so far stays in view.
            _control.XAxis.SetMinMax(_period.From, _period.To); 
            _control.XAxis.Low = _period.From;
            _control.XAxis.WindowSpan = _period.Duration;

        }
    }
}
