/*
 * Registers the bout export task with the workflow framework under the exports category, giving a
 * fixed identifier string and version 1.0.0, creating a new BoutTask and a new BoutTaskEditor on
 * request, and offering no wizard by returning null.
 */
using System;
using System.Windows.Forms;

namespace BraneRix.Workflow.Tasks
{
    public class BoutTaskPlugin : ComponentModel.WorkflowTaskPlugin
    {
        public BoutTaskPlugin()
            : base()
        {
        }

        public override string Category
        {
            get { return LabelStrings.ExportsCategory(); }
        }

        public override string ID
        {
            get { return "{A4D12236-FEFD-45aa-9078-707E325BE65B}"; }
        }

        public override string Name
        {
            get { return LabelStrings.BoutTask(); }
        }

        public override Version Version
        {
            get { return new Version(1, 0, 0); }
        }

        public override ComponentModel.WorkflowTask CreateTask()
        {
            return new BoutTask();
        }

        public override Control CreateWizard()
        {
            return null;
        }

        public override Control CreateEditor()
        {
            return new BoutTaskEditor();
        }
    }
}
