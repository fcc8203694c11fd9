/*
 * Activates a window that starts a fixed offset after the recording's start and lasts a fixed
 * duration. OnStarted builds the period, appends it to the workspace's fixed periods and makes it
 * active. Offset and duration are persisted as TimeSpan text and shown in hours in the label.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using BraneRix.ApplicationModel;
using BraneRix.ComponentModel;
using BraneRix.Workflow.Tasks.SingleInputSteps;

namespace BraneRix.Workflow.Tasks {
    [Serializable]
    public class SelectRelatvePeriodTask : WorkflowTask {
        #region Members

        private TimeSpan _duration;
        /// <summary>
        /// Offset from the recording's start time; Save writes it under the WindowStart element.
        /// </summary>
        private TimeSpan _timeOffset;

        #endregion

        #region Constructor

        public SelectRelatvePeriodTask() {}
        public SelectRelatvePeriodTask(SelectRelatvePeriodTask other) : base(other) {
            this._duration = other._duration;
            this._timeOffset = other._timeOffset;
        }

        #endregion

        #region Properties

        public override string Label {
            get { return this.ToString(); }
        }
        public TimeSpan TimeOffset {
            get { return _timeOffset; }
            set { _timeOffset = value; }
        }
        public TimeSpan Duration {
            get { return _duration; }
            set { _duration = value; }
        }
        public override WorkflowTask Clone() {
            return new SelectRelatvePeriodTask(this);
        }

        #endregion

        #region Persistence Overrides

        public override void Save(XmlWriter writer) {
            base.Save(writer);
            writer.WriteElementString(Constants.Xml.WindowDuration, _duration.ToString());
            writer.WriteElementString(Constants.Xml.WindowStart, _timeOffset.ToString());
        }
        /// <summary>
        /// Both elements are required, and a missing or unreadable one becomes an
        /// ArgumentException. Duration is assigned first, so it is already updated if only the
        /// offset fails.
        /// </summary>
        public override void Load(XmlNode node) {
            base.Load(node);
            try {
                _duration = TimeSpan.Parse(node[Constants.Xml.WindowDuration].InnerText);
                _timeOffset = TimeSpan.Parse(node[Constants.Xml.WindowStart].InnerText);
            } catch {
                throw new ArgumentException(Resources2.SelectRelativePeriodTask_5);
            }
        }

        #endregion

        #region Implementation of WorkflowTask

        protected override bool OnStarted() {
            try {
                IRecording recording = Instance.Workspace.Recording;
                // An offset of 2 hours with a duration of 30 minutes gives a window from start
                // plus 2:00 to start plus 2:30.
                DateTime start = recording.StartTime + _timeOffset;
                RecordingPeriod period = new RecordingPeriod(new Period(start, start + _duration), Resources2.SelectPeriodTask_1);
                // the program's workspace activates only periods its PeriodsManager lists: the period joins its fixed periods
                Instance.Workspace.Periods.FixedPeriods = Instance.Workspace.Periods.FixedPeriods.Concat(new[] { period }).ToArray();
                Instance.Workspace.Periods.SetActivePeriod(period);
                Instance.Logger.Info(Resources2.SelectRelativePeriodTask_2 + period.From.ToString() + Resources2.SelectDayPeriodTask_4 + period.To.ToString());
            } catch {
                throw new ArgumentException(Resources2.SelectPeriodTask_0);
            }
            return true;
        }
        public override string ToString() {
            // Shows both values as total hours, so 30 minutes appears as 0.5.
            return String.Format(Resources2.SelectRelativePeriodTask_3, _timeOffset.TotalHours.ToString(), _duration.TotalHours.ToString());
        }
        protected override void OnCompleted() {}
        protected override void OnReset() {}
        protected override void OnContinue() {}
        protected override void OnStopped() {}

        #endregion

        #region Overridables

        public override string PluginID {
            get { return new SelectRelativePeriodTaskPlugin().ID; }
        }

        #endregion
    }
}
