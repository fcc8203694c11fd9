/*
 * Workflow export task that writes a chosen set of workspace parameters, identified by name, under
 * an export name and an optional group. GetParameters resolves the stored names against the
 * application's parameter list to supply them to the base export class. Save and Load persist the
 * names under a ParameterList element. Parameters is exposed as copies, so callers and clones
 * never share the underlying list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BraneRix.UI.Forms;
using BraneRix.ApplicationModel;
using BraneRix.ComponentModel;
using BraneRix.Workflow.Tasks.SingleInputSteps;
using BraneRix.Workflow.Tasks.Exportables;
using System.Linq;

namespace BraneRix.Workflow.Tasks
{
    [Serializable]
    public class ExportParametersTask:ExportableWorkflowTask
    {
        private List<string> _parameters = new List<string>();
        public ExportParametersTask()
        {
        }

        /// <summary>
        /// Chains to the four-argument constructor, passing true.
        /// </summary>
        public ExportParametersTask(string exportname, string group, string[] parameters): this(exportname, group, parameters, true)
        {
            
        }

        public ExportParametersTask(string exportname, string group, string[] parameters, bool activateExport)
        {
            this.ExportName = exportname;
            this.Group = group;
            // Copies the array into a new list, so later changes to the caller's array have no
            // effect.
            _parameters = new List<string>(parameters);
        }

        public ExportParametersTask(ExportParametersTask other)
            : base(other)
        {
            // The getter returns a copy and the setter clears and refills this task's own list, so
            // the clone keeps an independent list; the setter also marks the clone dirty.
            this.Parameters = other.Parameters;
        }

        public override WorkflowTask Clone()
        {
            return new ExportParametersTask(this);
        }
        public string[] Parameters
        {
            get { return _parameters.ToArray(); }
            // Replaces the whole list and marks the task dirty.
            set { _parameters.Clear(); _parameters.AddRange(value); this.MarkDirty(); }
        }

        protected override IWorkspaceParameter[] GetParameters()
        {
            // Looks up each name in the application's parameters and drops names that match
            // nothing, keeping the order of the rest; for example, names alpha, missing and beta
            // give two parameters, alpha then beta.
            return (from name in this.Parameters select base.Instance.Workspace.Application.Parameters.GetByName(name) into p where p != null select p).ToArray();
        }

        public override string Label
        {
            get 
            {
                // Two-line label: a fixed prefix and colon, a line break, then the export name,
                // followed by the group when one is set.
                if (string.IsNullOrEmpty(Group))
                {
                    return string.Format("{0}:{1}{2}", LabelStrings.he(), Environment.NewLine, ExportName);
                }
                else
                {
                    return string.Format("{0}:{1}{2} {3}", LabelStrings.he(), Environment.NewLine, ExportName, Group);
                }
            }
        }

        public override void Save(System.Xml.XmlWriter writer)
        {
            base.Save(writer);
            writer.WriteStartElement("ParameterList");
            foreach (string param in this._parameters)
            {
                writer.WriteElementString("ParameterID", param);
            }
            writer.WriteEndElement();
        }

        public override void Load(System.Xml.XmlNode node)
        {
            base.Load(node);
            // Selects every ParameterID element under ParameterList in document order, matching
            // the layout Save writes.
            System.Xml.XmlNodeList nodeList = node.SelectNodes(string.Format("{0}/{1}", "ParameterList", "ParameterID"));
            foreach (System.Xml.XmlNode pathNode in nodeList)
        {
                // Each name read is appended to the list this task already holds.
                this._parameters.Add(pathNode.InnerText);
        }
        }

        public override string PluginID
        {
            get 
            {
                // PluginID comes from a fresh ExportParametersTaskPlugin, which ties the task to
                // that plugin's fixed ID.
                return new ExportParametersTaskPlugin().ID; 
            }
        }
    }    
}
