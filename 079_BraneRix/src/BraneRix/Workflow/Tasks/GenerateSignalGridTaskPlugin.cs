/*
 * Registers GenerateSignalGridTask under the reporting category with the fixed ID
 * "GenerateSignalGridTask" and version 1.0.0, and names it with the signal grid label. It creates
 * blank tasks and supplies GenerateSignalGridEditor for editing; CreateWizard returns null, so
 * there is no wizard.
 */
using BraneRix.ComponentModel;

using System;
using System.Windows.Forms;
using BraneRix.Workflow.Tasks.SingleInputSteps;

namespace BraneRix.Workflow.Tasks
{
    public class GenerateSignalGridTaskPlugin : WorkflowTaskPlugin
    {

        #region IBraneRixPlugin Members

        public override string Category
        {
            get { return LabelStrings.Reporting_Category(); }
        }

        public override string ID
        {
            // GenerateSignalGridTask.PluginID returns this value by creating an instance of this
            // class, so the two stay in step.
            get { return "GenerateSignalGridTask"; }
        }

        public override string Name
        {
            get { return LabelStrings.SignalGrid_Object_Label(); }
        }

        public override Version Version
        {
            get { return new Version(1, 0, 0); }
        }

        #endregion

        public override WorkflowTask CreateTask()
        {
            return new GenerateSignalGridTask();
        }

        public override Control CreateWizard()
        {
            return null;
        }

        public override Control CreateEditor()
        {
            return new GenerateSignalGridEditor();
        }
    }
}
