// Written for this build (from its callers GeneralPage and ParametersEditControl: new SelectMarkersDialog(),
// Initialize(MarkerSelection, bool), Uninitialize(), closed by the view model's RequestClose); the dialog is in no part.
using System;
using System.Linq;
using System.Windows.Forms;
using Lorvitor.ApplicationModel.ViewModels;
using Strings = Lorvitor.CommonStrings.Strings;
using TypeItem = BraneRix.ParameterLibrary.Models.TypeItem;

namespace BraneRix.UI.Forms.Dialogs
{
    /// <summary>
    /// Shows the view model's marker types as a tree of check boxes (types and their subtypes). Checking a node
    /// checks its TypeItem; the tree then shows the items' states (a checked type clears its subtypes). OK follows
    /// vm.OK.CanExecute and runs vm.OK; Cancel runs vm.Cancel. The view model's RequestClose closes the dialog
    /// (its caller's handler).
    /// </summary>
    public class SelectMarkersDialog : Form
    {
        private readonly TreeView _typesTreeView = new TreeView { Name = "_typesTreeView", CheckBoxes = true, Dock = DockStyle.Fill };
        private readonly Button _okButton = new Button { Name = "_okButton", Text = Strings.OK };
        private readonly Button _cancelButton = new Button { Name = "_cancelButton", Text = Strings.Cancel };
        private MarkerSelection _vm;
        private bool _showingItems;

        public SelectMarkersDialog()
        {
            Text = Strings.EventTypes;
            Size = new System.Drawing.Size(380, 460);
            MinimizeBox = MaximizeBox = false;
            ShowInTaskbar = false;
            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Bottom, AutoSize = true };
            buttons.Controls.Add(_cancelButton);
            buttons.Controls.Add(_okButton);
            Controls.Add(_typesTreeView);
            Controls.Add(buttons);
            AcceptButton = _okButton;
            _okButton.Click += (s, e) => _vm.OK.Execute();
            _cancelButton.Click += (s, e) => _vm.Cancel.Execute();
            _typesTreeView.AfterCheck += OnAfterCheck;
        }

        /// <param name="vm">The marker selection to show and change.</param>
        /// <param name="expandAll">True opens with every type's subtypes shown; false with the types only.</param>
        public void Initialize(MarkerSelection vm, bool expandAll)
        {
            _vm = vm;
            _typesTreeView.BeginUpdate();
            foreach (TypeItem type in vm.Types)
            {
                var node = new TreeNode(type.Label) { Tag = type };
                foreach (TypeItem child in type.Children)
                {
                    node.Nodes.Add(new TreeNode(child.Label) { Tag = child });
                }
                _typesTreeView.Nodes.Add(node);
            }
            ShowItemStates(_typesTreeView.Nodes);
            if (expandAll)
            {
                _typesTreeView.ExpandAll();
            }
            _typesTreeView.EndUpdate();
            _vm.OK.RequerySuggested += OnOkRequerySuggested;
            _okButton.Enabled = _vm.OK.CanExecute();
        }

        /// <summary>Detaches from the view model's command, which otherwise keeps a reference to this dialog.</summary>
        public void Uninitialize()
        {
            _vm.OK.RequerySuggested -= OnOkRequerySuggested;
        }

        private void OnOkRequerySuggested(object sender, EventArgs e)
        {
            _okButton.Enabled = _vm.OK.CanExecute();
        }

        private void OnAfterCheck(object sender, TreeViewEventArgs e)
        {
            if (_showingItems)
                return;
            ((TypeItem)e.Node.Tag).IsChecked = e.Node.Checked;
            ShowItemStates(_typesTreeView.Nodes);
        }

        private void ShowItemStates(TreeNodeCollection nodes)
        {
            _showingItems = true;
            SetChecks(nodes);
            _showingItems = false;
        }

        private static void SetChecks(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes.Cast<TreeNode>())
            {
                node.Checked = ((TypeItem)node.Tag).IsChecked == true;
                SetChecks(node.Nodes);
            }
        }
    }
}
