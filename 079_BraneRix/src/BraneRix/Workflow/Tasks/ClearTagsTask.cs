/*
 * Workflow task that, when started, sets the recording's tag string to empty and reports true.
 * Save and Load only forward to the base class, so no task-specific data is written, and the
 * remaining lifecycle hooks are empty.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using BraneRix.ComponentModel;

namespace BraneRix.Workflow.Tasks
{
    [Serializable]
    public class ClearTagsTask : WorkflowTask
    {
        private string _keywords;
        public ClearTagsTask()
        {
        }

        public ClearTagsTask(ClearTagsTask other)
            : base(other)
        {
        }

        public override string Label
        {
            get { return LabelStrings.gw(); }
        }

        protected override bool OnStarted()
        {
            // Assigns an empty string rather than null.
            base.Instance.Workspace.Recording.Info.RecordingTags = string.Empty;
            return true;
        }

        public override void Save(XmlWriter writer)
        {
            base.Save(writer);
        }
        public override void Load(XmlNode node)
        {
            base.Load(node);
        }
        protected override void OnCompleted(){}
        protected override void OnReset(){}
        protected override void OnStopped(){}
        protected override void OnContinue() { }
        public override WorkflowTask Clone()
        {
            return new ClearTagsTask(this);
        }
        public override string PluginID
        {
            get
            {
                // Reads the ID from a fresh ClearTagsTaskPlugin, which ties this task to that
                // plugin.
                return new ClearTagsTaskPlugin().ID;
            }
        }
    }    
}
