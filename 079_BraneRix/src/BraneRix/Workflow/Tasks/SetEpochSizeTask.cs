/*
 * Sets the workspace epoch size from a stored TimeSpan and warns when the workspace keeps a
 * different value. The size is persisted in seconds and shown in the label.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using BraneRix.ComponentModel;
using BraneRix.Workflow.Tasks.SingleInputSteps;

namespace BraneRix.Workflow.Tasks {
    [Serializable]
    public class SetEpochSizeTask : WorkflowTask {
        #region Members

        /// <summary>
        /// Starts at the default epoch duration, read as seconds.
        /// </summary>
        private TimeSpan _epochSize = TimeSpan.FromSeconds(BraneRix.ComponentModel.Constants.Settings.DefaultEpochDuration);

        #endregion

        #region Constructor

        public SetEpochSizeTask() { }
        public SetEpochSizeTask(SetEpochSizeTask other) : base(other) {
            this._epochSize = other._epochSize;
        }

        #endregion

        #region Properties

        public TimeSpan EpochSize {
            get { return _epochSize; }
            // Marks the task dirty on every set, even when the value doesn't change.
            set { _epochSize = value; this.MarkDirty(); }
        }
        public override WorkflowTask Clone() {
            return new SetEpochSizeTask(this);
        }
        public override string Label {
            // Shows the size in total seconds.
            get { return String.Format(Resources2.SetEpochSizeTask_5, LabelStrings.SetEpochSizeEditor_14(), Environment.NewLine, _epochSize.TotalSeconds); }
        }

        #endregion

        #region Persistence Overrides

        public override void Save(XmlWriter writer) {
            base.Save(writer);
            // Stored as total seconds through Utilities, so a 30-second epoch is written as 30.
            writer.WriteElementString(Constants.Xml.EpochSize, Utilities.DoubleValueToString(_epochSize.TotalSeconds));
        }
        public override void Load(XmlNode node) {
            base.Load(node);
            try {
                // Any read or parse failure is swallowed, and the current size is kept.
                _epochSize = TimeSpan.FromSeconds(Utilities.DoubleStringToValue(node[Constants.Xml.EpochSize].InnerText));
            } catch { }
        }

        #endregion

        #region Implementation of WorkflowTask

        protected override bool OnStarted() {
            try {
                Instance.Workspace.EpochSize = _epochSize;
                // The workspace may hold a different value after the assignment. Reading it back
                // detects that, and the warning logs both the requested and the actual size.
                if (Instance.Workspace.EpochSize != _epochSize) {
                    Instance.Logger.Warning(string.Format(Resources2.SetEpochSizeTask_6, Utilities.TimeSpanToText(_epochSize), Utilities.TimeSpanToText(Instance.Workspace.EpochSize)));
                }
            } catch {}
            return true;
        }
        protected override void OnCompleted() {}
        protected override void OnReset() {}
        protected override void OnContinue() {}
        protected override void OnStopped() {}

        #endregion

        #region Overridables

        public override string PluginID {
            get { return new SetEpochSizeTaskPlugin().ID; }
        }

        #endregion
    }
}
