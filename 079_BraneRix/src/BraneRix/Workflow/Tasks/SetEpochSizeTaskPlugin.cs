/*
 * Registers SetEpochSizeTask with the workflow by supplying its category, ID, name and version.
 * CreateTask makes a task with the default epoch size, there is no wizard, and a
 * SetEpochSizeEditor edits the task.
 */
using System;
using System.Windows.Forms;
using BraneRix.ApplicationModel;
using BraneRix.ComponentModel;
using BraneRix.Workflow.Tasks.SingleInputSteps;

namespace BraneRix.Workflow.Tasks {
    public class SetEpochSizeTaskPlugin : WorkflowTaskPlugin {
        #region Constructor

        public SetEpochSizeTaskPlugin() {}

        #endregion

        #region Overridables

        public override string Category {
            get { return LabelStrings.SetEpochSizeTaskPlugin_0(); }
        }
        public override string ID {
            // SetEpochSizeTask.PluginID reads this same ID, which links saved tasks to this
            // plugin.
            get { return Constants.Plugins.SetEpochSizeTaskID; }
        }
        public override string Name {
            get { return LabelStrings.SetEpochSizeTask_8(); }
        }
        public override Version Version {
            get { return new Version(1, 0, 0); }
        }
        public override WorkflowTask CreateTask() {
            return new SetEpochSizeTask();
        }
        public override Control CreateWizard() {
            return null;
        }
        public override Control CreateEditor() {
            return new SetEpochSizeEditor();
        }

        #endregion
    }
}
