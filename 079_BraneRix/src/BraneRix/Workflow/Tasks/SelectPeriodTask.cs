/*
 * Activates a window of the recording defined by a one-based day number, a time of day and a
 * duration. OnStarted builds the period from the recording's start date, appends it to the
 * workspace's fixed periods and makes it active. All three values are persisted. Any parse or run
 * failure is reported as an ArgumentException carrying one shared message.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using BraneRix.ComponentModel;
using BraneRix.Workflow.Tasks.SingleInputSteps;

namespace BraneRix.Workflow.Tasks {
    [Serializable]
    public class SelectPeriodTask : WorkflowTask {
        #region Members

        /// <summary>
        /// One-based. OnStarted treats values below 1 as day 1.
        /// </summary>
        private int _dayIdx = 1;
        private TimeSpan _duration;
        /// <summary>
        /// Only the time-of-day part is used; the date part is ignored.
        /// </summary>
        private DateTime _timeOfDay;

        #endregion

        #region Constructor

        public SelectPeriodTask() { }
        public SelectPeriodTask(SelectPeriodTask other) : base(other) {
            this._dayIdx = other._dayIdx;
            this._duration = other._duration;
            this._timeOfDay = other._timeOfDay;
        }

        #endregion

        #region Properties

        public override string Label {
            get { return this.ToString(); }
        }
        public int DayIdx {
            get { return _dayIdx; }
            set { _dayIdx = value; }
        }
        public TimeSpan Duration {
            get { return _duration; }
            set { _duration = value; }
        }
        public DateTime TimeOfDay {
            get { return _timeOfDay; }
            set { _timeOfDay = value; }
        }
        public override WorkflowTask Clone() {
            return new SelectPeriodTask(this);
        }

        #endregion

        #region Persistence Overrides

        public override void Save(XmlWriter writer) {
            base.Save(writer);
            writer.WriteElementString(Constants.Xml.DayIdxElement, _dayIdx.ToString());
            writer.WriteElementString(Constants.Xml.WindowDuration, _duration.ToString());
            // The time is written with the invariant date-time format so that Load's
            // DateTime.Parse can read it back.
            writer.WriteElementString(Constants.Xml.WindowTimeOfDay, _timeOfDay.ToString(Constants.Xml.InvariantDateTimeFormat));
        }
        public override void Load(XmlNode node) {
            base.Load(node);
            try {
                if (node[Constants.Xml.DayIdxElement] != null) {
                    _dayIdx = int.Parse(node[Constants.Xml.DayIdxElement].InnerText);
                }
                if (node[Constants.Xml.WindowDuration] != null) {
                    _duration = TimeSpan.Parse(node[Constants.Xml.WindowDuration].InnerText);
                }
                if (node[Constants.Xml.WindowTimeOfDay] != null) {
                    // The date part is replaced with today's date. That doesn't matter, because
                    // OnStarted reads only TimeOfDay.
                    TimeSpan time = DateTime.Parse(node[Constants.Xml.WindowTimeOfDay].InnerText).TimeOfDay;
                    DateTime now = DateTime.Now;
                    _timeOfDay = new DateTime(now.Year, now.Month, now.Day, time.Hours, time.Minutes, time.Seconds, time.Milliseconds);
                }
            } catch {
                throw new ArgumentException(Resources2.SelectPeriodTask_0);
            }
        }

        #endregion

        #region Implementation of WorkflowTask

        protected override bool OnStarted() {
            try {
                IRecording recording = Instance.Workspace.Recording;
                // Adds whole days to the recording's start time, then date.Date drops the clock
                // time. A recording starting at 22:30 with day 2, time 01:00 and duration 8 hours
                // gives a window from 01:00 to 09:00 on the calendar day after the start.
                DateTime date = recording.StartTime + TimeSpan.FromDays(Math.Max(0, (_dayIdx - 1)));
                RecordingPeriod period =  new RecordingPeriod(new Period( date.Date + _timeOfDay.TimeOfDay, 
                                                               date.Date + _timeOfDay.TimeOfDay + _duration), 
                                                               Resources2.SelectPeriodTask_1);
                // the program's workspace activates only periods its PeriodsManager lists: the period joins its fixed periods
                Instance.Workspace.Periods.FixedPeriods = Instance.Workspace.Periods.FixedPeriods.Concat(new[] { period }).ToArray();
                Instance.Workspace.Periods.SetActivePeriod(period);
                Instance.Logger.Info(Resources2.SelectDayPeriodTask_3 + period.From.ToString() + Resources2.SelectDayPeriodTask_4 + period.To.ToString());
            } catch  {
                throw new ArgumentException(Resources2.SelectPeriodTask_0);
            }
            return true;
        }
        public override string ToString() {
            // Shows the duration in total hours, so 90 minutes appears as 1.5.
            return String.Format(Resources2.SelectPeriodTask_2, _dayIdx, _timeOfDay.ToShortTimeString(), _duration.TotalHours.ToString());
        }
        protected override void OnCompleted() {}
        protected override void OnReset() {}
        protected override void OnContinue() {}
        protected override void OnStopped() {}

        #endregion

        #region Overridables

        public override string PluginID {
            get { return new SelectPeriodTaskPlugin().ID; }
        }

        #endregion
    }
}
