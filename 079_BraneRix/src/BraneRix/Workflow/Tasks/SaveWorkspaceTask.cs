/*
 * A workflow step that saves the whole workspace when started and waits for that save before
 * reporting done. It carries a Keywords string, which the copy constructor keeps and the setter
 * marks dirty.
 */
namespace BraneRix.Workflow.Tasks
{
    using BraneRix.ComponentModel;
    using BraneRix.Workflow.Tasks.Properties;
    using System;
    using System.Xml;

    [Serializable]
    public class SaveWorkspaceTask : WorkflowTask
    {
        private string _keywords;

        public SaveWorkspaceTask()
        {
        }

        public SaveWorkspaceTask(SaveWorkspaceTask other) : base(other)
        {
            this._keywords = other.Keywords;
        }

        public SaveWorkspaceTask(string keywords)
        {
            this._keywords = keywords;
        }

        public override WorkflowTask Clone()
        {
            return new SaveWorkspaceTask(this);
        }

        /// <summary>
        /// Adds nothing to the base data, so Keywords is not read from the XML.
        /// </summary>
        public override void Load(XmlNode node)
        {
            base.Load(node);
        }

        protected override void OnCompleted()
        {
        }

        protected override void OnContinue()
        {
        }

        protected override bool OnStarted()
        {
            // Wait holds the caller until the workspace save finishes; any failure comes out of
            // Wait and is not handled here.
            base.Instance.Workspace.Save().Wait();
            return true;
        }

        protected override void OnReset()
        {
        }

        protected override void OnStopped()
        {
        }

        public override void Save(XmlWriter writer)
        {
            // Writes only the base data; Keywords is not written.
            base.Save(writer);
        }

        public override string PluginID
        {
            get
            {
                return new SaveWorkspacePlugin().ID;
            }
        }

        public override string Label
        {
            get
            {
                // The label is a fixed resource text with no parameters.
                return Resources.SaveWorkspaceTask;
            }
        }

        public string Keywords
        {
            get
            {
                return this._keywords;
            }
            set
            {
                this._keywords = value;
                base.MarkDirty();
            }
        }
    }
}
