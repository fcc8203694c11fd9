/*
 * Tree node describing one item in a settings export: an ID, a label, optional comments, a check
 * state and child nodes. A new node starts exportable with an empty child list. Children are added
 * through the AddChild overloads or AddChildren, and the list reference cannot be replaced from
 * outside.
 */
using System.Collections.Generic;

namespace BraneRix.ComponentModel
{
    public class SettingsExportNode
    {
        public SettingsExportNode()
        {
            Children = new List<SettingsExportNode>();
            Exportable = true;
        }

        #region Public Properties

        public string Label { get; set; }
        public string Comments { get; set; }
        public string ID { get; set; }
        public bool Checked { get; set; }
        public bool Exportable { get; set; }
        public List<SettingsExportNode> Children { get; private set; }

        #endregion

        #region Public Members

        public void AddChild(string id, string label, bool check)
        {
            // Object initializers run after the constructor, so nodes built here also start
            // exportable and with their own empty child list.
            Children.Add(new SettingsExportNode { ID = id, Label = label, Checked = check });
        }

        public void AddChild(string id, string label, string comments, bool check)
        {
            Children.Add(new SettingsExportNode { ID = id, Label = label, Checked = check, Comments = comments });
        }

        public void AddChild(SettingsExportNode node)
        {
            Children.Add(node);
        }

        public void AddChildren(IEnumerable<SettingsExportNode> nodes)
        {
            // Adds the nodes in enumeration order, and a null sequence throws
            // ArgumentNullException.
            Children.AddRange(nodes);
        }

        #endregion
    }
}
