/*
 * Describes the run-analysis step to the workflow: its category, fixed ID, display name and
 * version. It also supplies factories that create a new RunAnalysisTask, its wizard page and its
 * editor.
 */
namespace BraneRix.Workflow.Tasks
{
    using BraneRix.ComponentModel;
    using BraneRix.Workflow.Tasks.Properties;
    using BraneRix.Workflow.Tasks.SingleInputSteps;
    using System;
    using System.Windows.Forms;

    public class RunAnalysisTaskPlugin : WorkflowTaskPlugin
    {
        public override string Category
        {
            get
            {
                return LabelStrings.DataProcessingCategory;
            }
        }

        /// <summary>
        /// RunAnalysisTask.PluginID returns this value, which links saved tasks to this plugin.
        /// </summary>
        public override string ID
        {
            get
            {
                return "E9ced69-aaff-406c-8ee7-062d658957";
            }
        }

        public override string Name
        {
            get
            {
                return LabelStrings.RunAnalysisTask;
            }
        }

        public override Version Version
        {
            get
            {
                return new Version(1, 0, 0);
            }
        }

        /// <summary>
        /// Each factory call returns a new instance; none is cached.
        /// </summary>
        public override BraneRix.ComponentModel.WorkflowTask CreateTask()
        {
            return new RunAnalysisTask();
        }

        public override Control CreateWizard()
        {
            return new RunAnalysisPage();
        }

        public override Control CreateEditor()
        {
            return new RunAnalysisEditor();
        }
    }
}
