// Written from its caller: a tree view whose check boxes
// are tri-state: checking a node checks its children, a parent with mixed children counts as unchecked here and
// is shown grey; ItemsCheckedChanged hands on the nodes whose state the click changed.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BraneRix.UI.Forms
{
    public class TriStateTreeViewPlain : TreeView
    {
        public class ItemNodesEventArgs : EventArgs
        {
            public ItemNodesEventArgs(IList<TreeNode> nodes) { Nodes = nodes; }
            public IList<TreeNode> Nodes { get; }
        }

        private bool _updating;

        public event EventHandler<ItemNodesEventArgs> ItemsCheckedChanged;

        public TriStateTreeViewPlain() { CheckBoxes = true; }

        public bool IsChecked(TreeNode node) => node.Checked;

        public void Check(TreeNode node) { _updating = true; node.Checked = true; _updating = false; Mark(node.Parent); }

        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            base.OnAfterCheck(e);
            if (_updating) return;
            _updating = true;
            var changed = new List<TreeNode> { e.Node };
            SetChildren(e.Node, e.Node.Checked, changed);
            _updating = false;
            Mark(e.Node.Parent);
            ItemsCheckedChanged?.Invoke(this, new ItemNodesEventArgs(changed));
        }

        private static void SetChildren(TreeNode node, bool value, List<TreeNode> changed)
        {
            foreach (TreeNode child in node.Nodes)
            {
                if (child.Checked != value) { child.Checked = value; changed.Add(child); }
                SetChildren(child, value, changed);
            }
        }

        /// <summary>Greys a parent whose children are mixed.</summary>
        private static void Mark(TreeNode parent)
        {
            for (; parent != null; parent = parent.Parent)
            {
                var children = parent.Nodes.Cast<TreeNode>().ToList();
                bool mixed = children.Any(c => c.Checked) && children.Any(c => !c.Checked);
                parent.ForeColor = mixed ? SystemColors.GrayText : SystemColors.WindowText;
            }
        }
    }
}
