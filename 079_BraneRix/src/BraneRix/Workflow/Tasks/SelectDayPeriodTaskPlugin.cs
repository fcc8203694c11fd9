/*
 * Registers the day-period task with the workflow by supplying its category, ID, name and version.
 * CreateTask makes a task for day 1, there is no wizard, and a SelectDayPeriodEditor edits the
 * task.
 */
using System;
using System.Windows.Forms;
using BraneRix.ApplicationModel;
using BraneRix.ComponentModel;
using BraneRix.Workflow.Tasks.SingleInputSteps;

namespace BraneRix.Workflow.Tasks {
    public class SelectDayPeriodTaskPlugin : WorkflowTaskPlugin {
        #region Constructor

        public SelectDayPeriodTaskPlugin() {}

        #endregion

        #region Overridables

        public override string Category {
            get { return Resources2.SelectDayPeriodTaskPlugin_0; }
        }
        public override string ID {
            // SelectDayPeriodTask.PluginID reads this same ID, which links saved tasks to this
            // plugin.
            get { return Constants.Plugins.SelectDayPeriodTaskID; }
        }
        public override string Name {
            get { return Resources2.SelectDayPeriodTaskPlugin_1; }
        }
        public override Version Version {
            get { return new Version(1, 0, 0); }
        }
        public override WorkflowTask CreateTask() {
            return new SelectDayPeriodTask();
        }
        public override Control CreateWizard() {
            return null;
        }
        public override Control CreateEditor() {
            return new SelectDayPeriodEditor();
        }

        #endregion
    }
}
