/*
 * Registers the clear-tags task with the workflow, giving its fixed ID, category, name and version
 * 1.0.0 and creating plain ClearTagsTask instances. No wizard or editor exists, so both factories
 * return null.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using BraneRix.ComponentModel;

namespace BraneRix.Workflow.Tasks
{
    public class ClearTagsTaskPlugin:WorkflowTaskPlugin
    {
        public ClearTagsTaskPlugin()
        {
        }

        public override string Category
        {
            get { return LabelStrings.gr(); }
        }

        public override string ID
        {
            // ClearTagsTask.PluginID reads this value from here, so the two stay linked by it.
            get { return "{a8bbe458-c7f4-4f08-ab69-4d8401a3786d}"; }
        }

        public override string Name
        {
            get { return LabelStrings.gw(); }
        }

        public override Version Version
        {
            get { return new Version(1, 0, 0); }
        }

        public override WorkflowTask CreateTask()
        {
            return new ClearTagsTask();
        }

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
