/*
 * Activates one day of the recording as the current period, chosen by a one-based index into the
 * workspace's day periods. The index is persisted through Save and Load and shown in the label.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using BraneRix.ApplicationModel;
using BraneRix.ComponentModel;
using BraneRix.Workflow.Tasks.SingleInputSteps;

namespace BraneRix.Workflow.Tasks {
    [Serializable]
    public class SelectDayPeriodTask : WorkflowTask {
        #region Members

        /// <summary>
        /// One-based day number; 1 picks the first day.
        /// </summary>
        private int _dayIndex = 1;

        #endregion

        #region Constructor

        public SelectDayPeriodTask() { }
        public SelectDayPeriodTask(SelectDayPeriodTask other) : base(other) {
            this._dayIndex = other._dayIndex;
        }
        /// <summary>
        /// The given index is stored as the one-based day number.
        /// </summary>
        public SelectDayPeriodTask(int periodIndex) {
            _dayIndex = periodIndex;
        }

        #endregion

        #region Properties

        public override string Label {
            get { return String.Format(Resources2.SelectDayPeriodTask_1, _dayIndex); }
        }
        public override WorkflowTask Clone() {
            return new SelectDayPeriodTask(this);
        }
        public int DayIndex {
            get { return _dayIndex; }
            set { _dayIndex = value; }
        }

        #endregion

        #region Persistence Overrides

        public override void Save(XmlWriter writer) {
            base.Save(writer);
            writer.WriteElementString(Constants.Xml.DayIndex, _dayIndex.ToString());
        }
        public override void Load(XmlNode node) {
            base.Load(node);
            // Reads the DayIndex element that Save writes, parsed as an integer with no fallback
            // value.
            _dayIndex = int.Parse(node[Constants.Xml.DayIndex].InnerText);
        }

        #endregion

        #region Implementation of WorkflowTask

        protected override bool OnStarted() {
            // the program's workspace lists the recording's days itself
            List<RecordingPeriod> dayPeriods = new List<RecordingPeriod>(Instance.Workspace.Periods.DaysPeriods);
            // An index of zero or below maps to the first day through Math.Max. With five days,
            // index 3 picks dayPeriods[2], while index 6 throws with both 6 and 5 in the message.
            if (_dayIndex <= dayPeriods.Count) {
                Instance.Workspace.Periods.SetActivePeriod(dayPeriods[Math.Max(0, _dayIndex - 1)]);
                RecordingPeriod period = dayPeriods[Math.Max(0, _dayIndex - 1)];
                Instance.Logger.Info(Resources2.SelectDayPeriodTask_3 + period.From.ToString() + Resources2.SelectDayPeriodTask_4 + period.To.ToString());
            } else {
                throw new ArgumentException(string.Format(Resources2.SelectDayPeriodTask_5, _dayIndex, dayPeriods.Count));
            }
            return true;
        }
        protected override void OnCompleted() {}
        protected override void OnReset() {}
        protected override void OnContinue() {}
        protected override void OnStopped() {}

        #endregion

        #region Overridables

        public override string PluginID {
            get { return new SelectDayPeriodTaskPlugin().ID; }
        }

        #endregion
    }
}
