/*
 * Registers the save-workspace step in the workspace category with a fixed ID, name and version;
 * it creates SaveWorkspaceTask and offers neither wizard page nor editor.
 */
namespace BraneRix.Workflow.Tasks
{
    using BraneRix.ComponentModel;
    using BraneRix.Workflow.Tasks.Properties;
    using System;
    using System.Windows.Forms;

    public class SaveWorkspacePlugin : WorkflowTaskPlugin
    {
        public override string Category
        {
            get
            {
                return LabelStrings.WorkspaceCategory;
            }
        }

        public override string ID
        {
            get
            {
                // SaveWorkspaceTask.PluginID reads this value from a new plugin instance.
                return "578b-456c-8b1f-4e04-8825-3ec";
            }
        }

        public override string Name
        {
            get
            {
                return LabelStrings.SaveWorkspaceTask;
            }
        }

        public override Version Version
        {
            get
            {
                return new Version(1, 0, 0);
            }
        }

        public override BraneRix.ComponentModel.WorkflowTask CreateTask()
        {
            return new SaveWorkspaceTask();
        }

        /// <summary>
        /// Both UI factories return null, so there is nothing to show or edit for this step.
        /// </summary>
        public override Control CreateWizard()
        {
            return null;
        }

        public override Control CreateEditor()
        {
            return null;
        }
    }
}
