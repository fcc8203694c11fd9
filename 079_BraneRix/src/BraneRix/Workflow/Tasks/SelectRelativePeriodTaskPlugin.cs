/*
 * Registers SelectRelatvePeriodTask with the workflow by supplying its ID, name and version.
 * CreateTask makes a task with zero offset and duration, there is no wizard, and a
 * SelectRelativePeriodEditor edits the task.
 */
using System;
using System.Windows.Forms;
using BraneRix.ApplicationModel;
using BraneRix.ComponentModel;
using BraneRix.Workflow.Tasks.SingleInputSteps;

namespace BraneRix.Workflow.Tasks {
    public class SelectRelativePeriodTaskPlugin : WorkflowTaskPlugin {
        #region Constructor

        public SelectRelativePeriodTaskPlugin() {}

        #endregion

        #region Overridables

        public override string Category {
            // Uses the same category resource as the other period plugins.
            get { return Resources2.SelectDayPeriodTaskPlugin_0; }
        }
        public override string ID {
            // SelectRelatvePeriodTask.PluginID reads this same ID, which links saved tasks to this
            // plugin.
            get { return Constants.Plugins.SelectRelatvePeriodTaskID; }
        }
        public override string Name {
            get { return Resources2.SelectRelativePeriodTaskPlugin_1; }
        }
        public override Version Version {
            get { return new Version(1, 0, 0); }
        }
        public override WorkflowTask CreateTask() {
            return new SelectRelatvePeriodTask();
        }
        public override Control CreateWizard() {
            return null;
        }
        public override Control CreateEditor() {
            return new SelectRelativePeriodEditor();
        }

        #endregion
    }
}
