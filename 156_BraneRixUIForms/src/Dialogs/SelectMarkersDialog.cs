// Written from its caller ParametersEditControl, which opens it for a method's marker
// argument): the marker types of the view model as a tree of groups and their types with check boxes, narrowed by
// a search box; OK follows the view model's OK command. expandAll opens every group.
using System;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ApplicationModel.ViewModels;
using Strings = Lorvitor.CommonStrings.Strings;
using TypeItem = BraneRix.ParameterLibrary.Models.TypeItem;

namespace BraneRix.UI.Forms.Dialogs
{
    public class SelectMarkersDialog : Form
    {
        private MarkerSelection _vm;
        /// <summary>
        /// When true, each rebuild of the tree reopens every group, because clearing the nodes
        /// loses their expanded state.
        /// </summary>
        private bool _expandAll;
        /// <summary>
        /// True while code sets the check boxes, so OnAfterCheck ignores those changes and does not
        /// loop back into itself.
        /// </summary>
        private bool _filling;
        private readonly TextBox _searchTextBox = new TextBox { Location = new Point(12, 12), Width = 300, Name = "_searchTextBox" };
        private readonly TreeView _typesTree = new TreeView { Location = new Point(12, 40), Size = new Size(300, 320), CheckBoxes = true, Name = "_typesTree" };
        private readonly Button _okButton = new Button { Location = new Point(156, 370), Name = "_okButton" };
        private readonly Button _cancelButton = new Button { Location = new Point(237, 370), DialogResult = DialogResult.Cancel, Name = "_cancelButton" };

        public SelectMarkersDialog()
        {
            _okButton.Text = Strings.OK;
            _cancelButton.Text = Strings.Cancel;
            ClientSize = new Size(324, 405);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            Controls.AddRange(new Control[] { _searchTextBox, _typesTree, _okButton, _cancelButton });
            AcceptButton = _okButton;
            CancelButton = _cancelButton;
            _okButton.Click += (s, e) => _vm.OK.Execute(null);
            _cancelButton.Click += (s, e) => _vm.Cancel.Execute(null);
            // Each keystroke rebuilds the whole tree from the view model's search.
            _searchTextBox.TextChanged += (s, e) => FillTree();
            _typesTree.AfterCheck += OnAfterCheck;
        }

        internal void Initialize(MarkerSelection vm, bool expandAll)
        {
            _vm = vm;
            _expandAll = expandAll;
            FillTree();
            _vm.OK.CanExecuteChanged += OnOKCanExecuteChanged;
            OnOKCanExecuteChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Must follow Initialize; it detaches the OK handler from the view model.
        /// </summary>
        internal void Uninitialize()
        {
            _vm.OK.CanExecuteChanged -= OnOKCanExecuteChanged;
        }

        private void FillTree()
        {
            _filling = true;
            _typesTree.BeginUpdate();
            _typesTree.Nodes.Clear();
            // The search text is split on spaces with empty parts dropped, so "eye  blink" gives
            // two terms and an empty box gives none; only two levels are built, the groups and
            // their direct children.
            foreach (TypeItem group in _vm.Search(_searchTextBox.Text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)))
            {
                TreeNode groupNode = AddNode(_typesTree.Nodes, group);
                foreach (TypeItem type in group.Children)
                    AddNode(groupNode.Nodes, type);
                if (_expandAll)
                    groupNode.Expand();
            }
            _typesTree.EndUpdate();
            _filling = false;
        }

        private static TreeNode AddNode(TreeNodeCollection nodes, TypeItem item)
        {
            TreeNode node = nodes.Add(item.Label);
            node.Tag = item;
            // Only an IsChecked of true shows a tick; false or null shows none.
            node.Checked = item.IsChecked == true;
            return node;
        }

        /// <summary>A checked node goes to its item; the view model works out the group and its types from there.</summary>
        private void OnAfterCheck(object sender, TreeViewEventArgs e)
        {
            if (_filling)
                return;
            ((TypeItem)e.Node.Tag).IsChecked = e.Node.Checked;
            // Every node is then reset from its item, because the view model may have changed the
            // group or its types; _filling stays set meanwhile so these changes do not call back
            // here.
            _filling = true;
            foreach (TreeNode group in _typesTree.Nodes)
            {
                group.Checked = ((TypeItem)group.Tag).IsChecked == true;
                foreach (TreeNode type in group.Nodes)
                    type.Checked = ((TypeItem)type.Tag).IsChecked == true;
            }
            _filling = false;
        }

        private void OnOKCanExecuteChanged(object sender, EventArgs e)
        {
            // Called once from Initialize and afterwards on each CanExecuteChanged of the view
            // model's OK command.
            _okButton.Enabled = _vm.OK.CanExecute(null);
        }
    }
}
