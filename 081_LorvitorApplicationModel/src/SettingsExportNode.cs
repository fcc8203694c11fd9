/*
 * Builds a tree of labelled, checkable settings entries for export. Each node owns its children
 * list, and callers grow that list through the AddChild overloads or AddChildren.
 */
using System.Collections.Generic;

namespace Lorvitor.ApplicationModel
{
    public class SettingsExportNode
    {
        public SettingsExportNode()
        {
            Children = new List<SettingsExportNode>();
            // Object initializers in AddChild run this constructor too, so every node, child nodes
            // included, starts exportable with an empty child list.
            Exportable = true;
        }

        #region Properties

        public string Label { get; set; }

        public string Comments { get; set; }

        public string ID { get; set; }

        public bool Checked { get; set; }

        public bool Exportable { get; set; }

        /// <summary>
        /// Only the constructor assigns the list; callers change its contents, never the reference.
        /// </summary>
        public List<SettingsExportNode> Children { get;private set; }

        #endregion Properties

        
        #region Methods

        /// <summary>
        /// Returns the new node so that callers can add grandchildren beneath it; the four-argument
        /// overload returns nothing.
        /// </summary>
        public SettingsExportNode AddChild(string id, string label, bool check)
        {
            var node = new SettingsExportNode { ID = id, Label = label, Checked = check };
            Children.Add(node);
            return node;
        }

        // the settings plugins' form: a child left unchecked
        public SettingsExportNode AddChild(string id, string label)
        {
            return AddChild(id, label, false);
        }

        public void AddChild(string id, string label, string comments, bool check)
        {
            Children.Add(new SettingsExportNode { ID = id, Label = label, Checked = check, Comments = comments });
        }

        /// <summary>
        /// The node is added as given; adding the same instance twice lists it twice.
        /// </summary>
        public void AddChild(SettingsExportNode node)
        {
            Children.Add(node);
        }

        public void AddChildren(IEnumerable<SettingsExportNode> nodes)
        {
            Children.AddRange(nodes);
        }

        #endregion Methods

    }
}
