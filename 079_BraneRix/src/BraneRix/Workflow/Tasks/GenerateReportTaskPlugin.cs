/*
 * Registers GenerateReportTask with the workflow. It supplies the category, display name, fixed ID
 * "GenerateReportTask" and version 1.0.0, creates blank tasks, and provides GenerateReportEditor
 * as the editor but no wizard.
 */
using BraneRix.ComponentModel;

using System;
using System.Windows.Forms;
using BraneRix.Workflow.Tasks.SingleInputSteps;

namespace BraneRix.Workflow.Tasks
{
    public class GenerateReportTaskPlugin : WorkflowTaskPlugin
    {

        #region IBraneRixPlugin Members

        public override string Category
        {
            get { return LabelStrings.Reporting_Category(); }
        }

        public override string ID
        {
            // GenerateReportTask.PluginID returns this value by creating an instance of this
            // class, so the two stay in step.
            get { return "GenerateReportTask"; }
        }

        public override string Name
        {
            get { return LabelStrings.GenerateReportTaskPlugin_Name(); }
        }

        public override Version Version
        {
            get { return new Version(1, 0, 0); }
        }

        #endregion

        public override WorkflowTask CreateTask()
        {
            return new GenerateReportTask();
        }

        public override Control CreateWizard()
        {
            return null;
        }

        public override Control CreateEditor()
        {
            return new GenerateReportEditor();
        }
    }
}
