/*
 * Registers the export-recording task with a fixed ID, a category, a name, version 1.0.0 and a
 * factory for a new ExportRecordingTask with no format chosen. It returns an
 * ExportRecordingTaskEditor as its editor and has no wizard.
 */
using System;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.Workflow.Tasks.SingleInputSteps;

namespace BraneRix.Workflow.Tasks
{
    public class ExportRecordingTaskPlugin : WorkflowTaskPlugin
    {
        public ExportRecordingTaskPlugin()
        {
        }

        public override string Category
        {
            get { return LabelStrings.gn(); }
        }

        public override string ID
        {
            // ExportRecordingTask.PluginID reads this string, so the task and the plugin stay
            // linked by it.
            get { return "{C66D4886-5932-4b51-BFC7-833AC25AB42E}"; }
        }

        public override string Name
        {
            get { return LabelStrings.hg(); }
        }

        public override Version Version
        {
            get { return new Version(1,0,0); }
        }

        public override WorkflowTask CreateTask()
        {
            return new ExportRecordingTask();
        }

        public override Control CreateWizard()
        {
            return null;
        }

        public override Control CreateEditor()
        {
            return new ExportRecordingTaskEditor();
        }
    }
}
