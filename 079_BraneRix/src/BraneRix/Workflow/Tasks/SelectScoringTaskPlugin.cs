/*
 * Registers SelectScoringTask with the workflow by supplying its category, ID, name and version.
 * CreateTask makes a task using FirstAvailable, there is no wizard, and a SelectScoringEditor
 * edits the task.
 */
using System;
using System.Windows.Forms;
using BraneRix.ApplicationModel;
using BraneRix.ComponentModel;
using BraneRix.Workflow.Tasks.SingleInputSteps;

namespace BraneRix.Workflow.Tasks {
    public class SelectScoringTaskPlugin : WorkflowTaskPlugin {
        #region Constructor

        public SelectScoringTaskPlugin() {}

        #endregion

        #region Overridables

        public override string Category {
            get { return LabelStrings.SelectScoringEditor_4(); }
        }
        public override string ID {
            // SelectScoringTask.PluginID reads this same ID, which links saved tasks to this
            // plugin.
            get { return Constants.Plugins.SelectScoringTaskID; }
        }
        public override string Name {
            get { return LabelStrings.SelectScoringEditor_35(); }
        }
        public override Version Version {
            get { return new Version(1, 0, 0); }
        }
        public override WorkflowTask CreateTask() {
            return new SelectScoringTask();
        }
        public override Control CreateWizard() {
            return null;
        }
        public override Control CreateEditor() {
            return new SelectScoringEditor();
        }

        #endregion
    }
}
