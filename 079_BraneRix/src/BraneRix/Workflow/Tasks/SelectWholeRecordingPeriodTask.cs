/*
 * Makes the whole recording the active period. The task has no settings of its own, so cloning,
 * saving and loading carry only the base task's data.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using BraneRix.ApplicationModel;
using BraneRix.ComponentModel;
using BraneRix.Workflow.Tasks.SingleInputSteps;

namespace BraneRix.Workflow.Tasks {
    [Serializable]
    public class SelectWholeRecordingPeriodTask : WorkflowTask {
        #region Constructor

        public SelectWholeRecordingPeriodTask() { }
        public SelectWholeRecordingPeriodTask(SelectWholeRecordingPeriodTask other) : base(other) {}

        #endregion

        #region Properties

        public override string Label {
            get { return Resources2.SelectWholeRecordingPeriodTaskPlugin_0; }
        }
        /// <summary>
        /// Returns a fixed constant rather than a resource string.
        /// </summary>
        public override string Description {
            get { return Constants.LabelNames.UseEntirePeriod; }
        }
        public override WorkflowTask Clone() {
            return new SelectWholeRecordingPeriodTask(this);
        }

        #endregion

        #region Overrides

        /// <summary>
        /// There is nothing of its own to persist; both overrides only call the base.
        /// </summary>
        public override void Save(XmlWriter writer) {
            base.Save(writer);
        }
        public override void Load(XmlNode node) {
            base.Load(node);
        }

        #endregion

        #region Implementation of WorkflowTask

        protected override bool OnStarted() {
            // the program's workspace makes the whole-recording period itself and sets it active
            Instance.Workspace.Periods.SetWholeRecordingPeriod();
            // Always reports success.
            return true;
        }
        protected override void OnCompleted() {}
        protected override void OnReset() {}
        protected override void OnContinue() { }
        protected override void OnStopped() { }

        #endregion

        #region Overridables

        public override string PluginID {
            get { return new SelectWholeRecordingPeriodTaskPlugin().ID; }
        }

        #endregion
    }
}
