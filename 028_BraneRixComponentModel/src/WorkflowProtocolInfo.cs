/*
 * Describes a workflow protocol by ID, name, description and output path, and tracks edits against
 * the values it was created with. Two ProtocolInfo copies are built from the same arguments. The
 * original never changes, while SetName and SetDescription write only to the current copy, so
 * IsDirty turns true after an edit that ProtocolInfo.CompareTo sees as different. Load reads the
 * four child elements of an XML node, and Save writes them back as sibling elements at the
 * writer's position, so the caller opens and closes the enclosing element.
 */
namespace BraneRix.ComponentModel
{
    using System;
    using System.Xml;

    public partial class WorkflowProtocolInfo : IWorkflowProtocolInfo
    {
        // Fields
        private ProtocolInfo _current;
        private ProtocolInfo _original;

        // Methods
        public WorkflowProtocolInfo(string name, string description, Guid id, string outputPath)
        {
            this._original = new ProtocolInfo(id, name, description, outputPath);
            this._current = new ProtocolInfo(id, name, description, outputPath);
        }

        /// <summary>
        /// Copies the source's current values, so the new instance takes them as its baseline and
        /// starts not dirty, even if the source was dirty.
        /// </summary>
        public WorkflowProtocolInfo(WorkflowProtocolInfo src) : this(src._current.Name, src._current.Description, src._current.ID, src._current.OutputPath)
        {
        }

        /// <summary>
        /// Gets a new random ID, an empty description and a null output path; Save writes that null
        /// path as an empty element.
        /// </summary>
        public WorkflowProtocolInfo(string name) : this(name, string.Empty, Guid.NewGuid(), (string) null)
        {
        }

        public WorkflowProtocolInfo() : this(string.Empty)
        {
        }

        public static WorkflowProtocolInfo Load(XmlNode node)
        {
            string strId = string.Empty;
            if (node["ID"] != null)
            {
                strId = node["ID"].InnerText;
            }
            // A missing or empty ID element yields a new GUID. Text that is not a valid GUID makes
            // the Guid constructor throw FormatException.
            Guid id = (strId != string.Empty) ? new Guid(strId) : Guid.NewGuid();
            string strName = string.Empty;
            if (node["Name"] != null)
            {
                strName = node["Name"].InnerText;
            }
            string strDesc = string.Empty;
            if (node["Description"] != null)
            {
                strDesc = node["Description"].InnerText;
            }
            string strPath = string.Empty;
            if (node["OutputPath"] != null)
            {
                strPath = node["OutputPath"].InnerText;
            }
            return new WorkflowProtocolInfo(strName, strDesc, id, strPath);
        }

        public void SetName(string name)
        {
            this._current.Name = name;
        }

        public void SetDescription(string description)
        {
            this._current.Description = description;
        }

        public void Save(XmlWriter writer)
        {
            writer.WriteElementString("ID", _current.ID.ToString());
            // Name and Description are left out when null or empty, and Load turns an absent
            // element into an empty string, so a null value comes back as empty.
            if (!string.IsNullOrEmpty(_current.Name))
            {
                writer.WriteElementString("Name", _current.Name);
            }
            if (!string.IsNullOrEmpty(_current.Description))
            {
                writer.WriteElementString("Description", _current.Description);
            }
            writer.WriteElementString("OutputPath", _current.OutputPath ?? string.Empty);
        }


        // Properties
        public bool IsDirty
        {
            get
            {
                return (this._current.CompareTo(this._original) != 0);
            }
        }

        public string Name
        {
            get
            {
                return this._current.Name;
            }
        }

        public Guid ID
        {
            get
            {
                return this._current.ID;
            }
        }

        public string Description
        {
            get
            {
                return this._current.Description;
            }
        }

        public string OutputPath
        {
            get
            {
                return this._current.OutputPath;
            }
        }

		#region Nested Types

		private sealed partial class ProtocolInfo
        {
            // Fields
            public Guid ID;
            public string Name;
            public string Description;
            /// <summary>
            /// The constructor overwrites this initializer, so OutputPath can still end up null.
            /// </summary>
            public string OutputPath = string.Empty;

            // Methods
            public ProtocolInfo(Guid id, string name, string description, string outputPath)
            {
                this.ID = id;
                this.Name = name;
                this.Description = description;
                this.OutputPath = outputPath;
            }
        }

		#endregion
	}
}
