/*
 * Registers the export-parameters task with a fixed ID, a category, a name, version 1.0.0 and a
 * factory for an empty ExportParametersTask. Unlike the clear tasks it returns an
 * ExportParameterEditor as its editor, while it still has no wizard.
 */
using System;
using BraneRix.ComponentModel;
using System.Windows.Forms;
using BraneRix.Workflow.Tasks.SingleInputSteps;

namespace BraneRix.Workflow.Tasks
{
    public class ExportParametersTaskPlugin:WorkflowTaskPlugin
    {
        public ExportParametersTaskPlugin()
        {
        }

        #region WorkspacePlugin Members

        public override string Category
        {
            get { return LabelStrings.gn(); }
        }

        public override string ID
        {
            // ExportParametersTask.PluginID reads this value, so the task and the plugin stay
            // linked through it.
            get { return "{ac6cbfe0-8d48-4aba-b7d7-c62c9eef0a27}"; }
        }

        public override string Name
        {
            get { return LabelStrings.hf(); }
        }

        public override Version Version
        {
            get { return new Version(1,0,0); }
        }

        public override WorkflowTask CreateTask()
        {
            return new ExportParametersTask();
        }

        public override Control CreateWizard()
        {
            return null;
        }

        public override Control CreateEditor()
        {
            return new ExportParameterEditor();
        }

        #endregion
    }
}
