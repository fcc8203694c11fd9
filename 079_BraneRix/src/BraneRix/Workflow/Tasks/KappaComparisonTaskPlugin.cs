/*
 * Plugin entry for the scoring comparison task. It reports the category, label, ID
 * "ScoringComparisonTask" and version 1.0.0, creates new ScoringComparisonTask instances, and
 * supplies ScoringComparisonEditor as the editor with no wizard.
 */
using System;
using BraneRix.ComponentModel;
using System.Windows.Forms;
using BraneRix.Workflow.Tasks.SingleInputSteps;

namespace BraneRix.Workflow.Tasks
{
    public class KappaComparisonTaskPlugin : WorkflowTaskPlugin
    {
        #region IBraneRixPlugin Members

        public override string Category
        {
            get { return LabelStrings.ScoringComparison_Category(); }
        }

        public override string ID
        {
            // The ID follows the task it creates, ScoringComparisonTask, rather than this class's
            // name.
            get { return "ScoringComparisonTask"; }
        }

        public override string Name
        {
            get { return LabelStrings.ScoringComparison_Label(); }
        }

        public override Version Version
        {
            get { return new Version(1, 0, 0); }
        }
        #endregion

        public override WorkflowTask CreateTask()
        {
            return new ScoringComparisonTask();
        }

        public override Control CreateWizard()
        {
            return null;
        }

        public override Control CreateEditor()
        {
            return new ScoringComparisonEditor();
        }
    }
}
