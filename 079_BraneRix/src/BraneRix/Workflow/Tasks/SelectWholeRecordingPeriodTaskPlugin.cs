/*
 * Registers SelectWholeRecordingPeriodTask with the workflow by supplying its category, ID, name
 * and version. CreateTask makes the task, and there is neither a wizard nor an editor, since the
 * task holds no settings.
 */
using System;
using System.Windows.Forms;
using BraneRix.ApplicationModel;
using BraneRix.ComponentModel;

namespace BraneRix.Workflow.Tasks {
    public class SelectWholeRecordingPeriodTaskPlugin : WorkflowTaskPlugin {
        #region Constructor

        public SelectWholeRecordingPeriodTaskPlugin() { }

        #endregion

        #region Overridables

        public override string Category {
            // Uses the same category resource as the other period plugins.
            get { return Resources2.SelectDayPeriodTaskPlugin_0; }
        }
        public override string ID {
            // SelectWholeRecordingPeriodTask.PluginID reads this same ID, which links saved tasks
            // to this plugin.
            get { return Constants.Plugins.SelectWholeRecordingPeriodTasksID; }
        }
        public override string Name {
            get { return Resources2.SelectWholeRecordingPeriodTaskPlugin_0; }
        }
        public override Version Version {
            get { return new Version(1, 0, 0); }
        }
        public override WorkflowTask CreateTask() {
            return new SelectWholeRecordingPeriodTask();
        }
        public override Control CreateWizard() {
            return null;
        }
        public override Control CreateEditor() {
            return null;
        }

        #endregion
    }
}
