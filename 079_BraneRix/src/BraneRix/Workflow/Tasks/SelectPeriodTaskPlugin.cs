/*
 * Registers SelectPeriodTask with the workflow by supplying its ID, name and version. CreateTask
 * makes a default task for day 1 with zero duration, there is no wizard, and a SelectPeriodEditor
 * edits the task.
 */
using System;
using System.Windows.Forms;
using BraneRix.ApplicationModel;
using BraneRix.ComponentModel;
using BraneRix.Workflow.Tasks.SingleInputSteps;

namespace BraneRix.Workflow.Tasks {
    public class SelectPeriodTaskPlugin : WorkflowTaskPlugin {
        #region Constructor

        public SelectPeriodTaskPlugin() {}

        #endregion

        #region Overridables

        public override string Category {
            // Reuses the day-period plugin's category resource, so both period tasks share one
            // category.
            get { return Resources2.SelectDayPeriodTaskPlugin_0; }
        }
        public override string ID {
            get { return Constants.Plugins.SelectPeriodTaskID; }
        }
        public override string Name {
            get { return Resources2.SelectPeriodTask_3; }
        }
        public override Version Version {
            get { return new Version(1, 0, 0); }
        }
        public override WorkflowTask CreateTask() {
            return new SelectPeriodTask();
        }
        public override Control CreateWizard() {
            return null;
        }
        public override Control CreateEditor() {
            return new SelectPeriodEditor();
        }

        #endregion
    }
}
