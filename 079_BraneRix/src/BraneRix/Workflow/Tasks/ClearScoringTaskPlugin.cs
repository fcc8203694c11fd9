/*
 * Describes the clear-scoring task to the workflow with a fixed ID, a category, a name and version
 * 1.0.0, plus a factory that returns a new ClearScoringTask. It offers no wizard or editor and
 * returns null for both, since the task has nothing to configure.
 */
using System;
using System.ComponentModel;
using BraneRix.DataEngine;
using BraneRix.Statistics;
using BraneRix.UI.Forms;
using BraneRix.ComponentModel;
using System.Windows.Forms;

namespace BraneRix.Workflow.Tasks
{
    public class ClearScoringTaskPlugin:WorkflowTaskPlugin
    {
        public ClearScoringTaskPlugin()
        {
        }

        public override string Category
        {
            get { return LabelStrings.gp(); }
        }

        public override string ID
        {
            // ClearScoringTask.PluginID returns this same string, so changing it changes what
            // those tasks report as their plugin.
            get { return "{a35129a7-1bdd-423d-bd19-34f4ed07c388}"; }
        }

        public override string Name
        {
            get { return LabelStrings.gv(); }
        }

        public override Version Version
        {
            get { return new Version(1, 0, 0); }
        }

        public override WorkflowTask CreateTask()
        {
            return new ClearScoringTask();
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
