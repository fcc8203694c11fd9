/*
 * A workflow step that, when started, names the active scoring and saves the scorings, but only if
 * the recording exists and its active scoring has at least one marker key. The name round-trips
 * through Load and Save and appears in Label.
 */
namespace BraneRix.Workflow.Tasks
{
    using BraneRix.ComponentModel;
    using BraneRix.Workflow.Tasks.Properties;
    using System;
    using System.Windows.Forms;
    using System.Xml;

    [Serializable]
    public class SaveScoringTask : WorkflowTask
    {
        private string _name = string.Empty;

        public SaveScoringTask()
        {
        }

        public SaveScoringTask(SaveScoringTask other) : base(other)
        {
            this._name = other._name;
        }

        public SaveScoringTask(string name)
        {
            this._name = name;
        }

        public override WorkflowTask Clone()
        {
            return new SaveScoringTask(this);
        }

        public override void Load(XmlNode node)
        {
            base.Load(node);
            // The element is required: a missing one makes the indexer return null and InnerText
            // throw, and there is no catch here.
            this._name = node[Resources.XMLScoringName].InnerText;
        }

        protected override void OnCompleted()
        {
        }

        protected override void OnContinue()
        {
        }

        protected override bool OnStarted()
        {
            // With no recording, or an active scoring without marker keys, naming and saving are
            // skipped, yet the step still returns true.
            bool hasMarkerKeys = (base.Instance.Workspace.Recording != null) && (base.Instance.Workspace.Recording.Scorings.Active.MarkerKeys.Length > 0);
            if (hasMarkerKeys)
            {
                if (this._name == string.Empty)
                {
                    // An empty name becomes the unnamed-recording text formatted with the current
                    // local time. It is kept in _name, so later starts, Save and Label reuse it.
                    this._name = string.Format(Resources.UnnamedRecordingName, DateTime.Now);
                }
                // The name is set on the active group before saving, so it is written with the
                // scorings. The save is skipped when Scorings is not the ScoringEngine type.
                base.Instance.Workspace.Recording.Scorings.Active.Group.Name = this._name;
                // the program's scorings save as its workspace saves them
                (base.Instance.Workspace.Recording.Scorings as Lorvitor.ScoringEngine.Scorings)?.Save(base.Instance.Workspace.ScoringWriter);
            }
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
            base.Save(writer);
            writer.WriteElementString(Resources.XMLScoringName, this._name);
        }

        public override string PluginID
        {
            get
            {
                return new SaveScoringTaskPlugin().ID;
            }
        }

        public override string Label
        {
            get
            {
                // The format receives the title, a line break and the scoring name.
                return string.Format(Resources.SaveScoringTaskFormat, LabelStrings.SaveScoringTaskTitle, Environment.NewLine, this._name);
            }
        }

        public string ScoringName
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
            }
        }
    }
}
