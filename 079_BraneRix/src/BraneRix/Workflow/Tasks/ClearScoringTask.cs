/*
 * Workflow task that, when started, empties the group of the workspace recording's active scoring
 * and reports true. It has no settings of its own, so cloning copies only base state, and its
 * completion, reset, stop and continue hooks do nothing.
 */
using System;
using System.Text.RegularExpressions;
using BraneRix.DataEngine;
using BraneRix.Statistics;
using BraneRix.UI.Forms;
using BraneRix.ComponentModel;
using System.Windows.Forms;

namespace BraneRix.Workflow.Tasks
{
    [Serializable]
    public class ClearScoringTask : WorkflowTask
    {
        public ClearScoringTask()
        {
            
        }

        /// <summary>
        /// Chains to the base copy constructor, so base settings of the source are
        /// copied.
        /// </summary>
        public ClearScoringTask(ClearScoringTask other)
            : base(other)
        {

        }

        public override string  Label
        {
            get { return LabelStrings.gu(); }
        }

        protected override bool OnStarted()
        {
            // Clears the group in place on the active scoring only; other scorings of the
            // recording are not touched.
            base.Instance.Workspace.Recording.Scorings.Active.Group.Clear();
 	        return true;
        }

        protected override void OnCompleted(){}
        protected override void OnReset(){}
        protected override void OnStopped(){}
        protected override void OnContinue() { }
        public override WorkflowTask Clone()
        {
            return new ClearScoringTask(this);
        }
        public override string PluginID
        {
            get
            {
                // A fresh plugin is created on each read just to get its fixed ID, which links
                // this task type to ClearScoringTaskPlugin.
                return new ClearScoringTaskPlugin().ID;
            }
        }
    }    
}
