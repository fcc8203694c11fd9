/*
 * Registers the save-scoring step in the output category with a fixed ID, name and version. It
 * supplies factories for a new SaveScoringTask and a SaveScoringEditor.
 */
namespace BraneRix.Workflow.Tasks
{
    using BraneRix.ComponentModel;
    using BraneRix.Workflow.Tasks.Properties;
    using BraneRix.Workflow.Tasks.SingleInputSteps;
    using System;
    using System.Windows.Forms;

    public class SaveScoringTaskPlugin : WorkflowTaskPlugin
    {
        public override string Category
        {
            get
            {
                return LabelStrings.OutputCategory;
            }
        }

        public override string ID
        {
            get
            {
                // SaveScoringTask.PluginID returns this value from a new plugin instance.
                return "E90b02a-dba5-4d0b-96c6-631089219e8b";
            }
        }

        public override string Name
        {
            get
            {
                return LabelStrings.SaveScoringTask;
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
            return new SaveScoringTask();
        }

        /// <summary>
        /// Returns null: this step offers an editor but no wizard page.
        /// </summary>
        public override Control CreateWizard()
        {
            return null;
        }

        public override Control CreateEditor()
        {
            return new SaveScoringEditor();
        }
    }
}
