/*
 * Dialog that edits a MarkerViewData. On Load it copies the saved chart options into the check
 * boxes and axis box, builds a MarkerSelection from the event manager and the saved marker types,
 * and fills a two-level tree of types from it. Tree checks are written straight into the TypeItem
 * objects held in node tags, so they survive the tree being rebuilt by a search or by the
 * uncheck-all link. The check-box handlers enable and disable the axis box, grouping and legend
 * options to match each other. Apply copies everything back into the MarkerViewData and needs Load
 * to have run first.
 */
using System;
using TypeItem = BraneRix.ParameterLibrary.Models.TypeItem;
using SelectPeriod = BraneRix.ComponentModel.ViewModels.SelectPeriod;
using System.ComponentModel;
using System.Windows.Forms;
using Lorvitor.ApplicationModel.ViewModels;
using Lorvitor.ComponentModel;
using Lorvitor.ParameterLibrary.Models;
using Lorvitor.SystemUtilities;
using BraneRix.UI.Forms;
using Strings = Lorvitor.CommonStrings.Strings;

namespace BraneRix.TXReportingSheets.Charts
{
    internal partial class MarkerViewEditorForm : Form
    {
        /// <summary>
        /// Settings object that is read on Load and written only by Apply.
        /// </summary>
        private readonly MarkerViewData _data;
        private readonly IEventManager _types;
        /// <summary>
        /// Null until FillInSavedValues runs on Load; SetItems, Apply and the uncheck-all link all
        /// use it.
        /// </summary>
        private MarkerSelection _vm;
        private SelectPeriod _selectedPeriod;

        public MarkerViewEditorForm(MarkerViewData data, IEventManager types)
        {
            _types = types;
            _data = data;
            InitializeComponent();
            // These defaults are overwritten by FillInSavedValues when the form loads.
            _axisHighTextBox.Text = "120";
            _showLegendCheckBox.Checked = true;
            _axisHighTextBox.Enabled = false;
            _eventTreeView.ItemsCheckedChanged += OnItemsCheckedChanged;
            _eventTreeView.BeforeCollapse += OnBeforeCollapse;
            _searchBox.SearchTermChanged += OnSearchTextBoxChanged;
        }

        private void OnSearchTextBoxChanged(object sender, EventArgs e)
        {
            // The handler is detached while the tree is rebuilt, so any ItemsCheckedChanged raised
            // as AddToNodes re-checks nodes does not reach OnItemsCheckedChanged; it is reattached
            // afterwards.
            _eventTreeView.ItemsCheckedChanged -= OnItemsCheckedChanged;

            SetItems(_searchBox.Text);

            _eventTreeView.ItemsCheckedChanged += OnItemsCheckedChanged;
        }

        /// <summary>
        /// Copies each changed node's check state into the TypeItem in its Tag, which assumes every
        /// node was created by AddToNodes.
        /// </summary>
        private void OnItemsCheckedChanged(object sender, TriStateTreeViewPlain.ItemNodesEventArgs e)
        {
            foreach (TreeNode node in e.Nodes)
            {
                ((TypeItem) node.Tag).IsChecked = _eventTreeView.IsChecked(node);
            }
        }

        /// <summary>
        /// Rebuilds the tree from _vm.Search, one level deep: each result becomes a top-level node
        /// with its Children beneath it. With no results the tree stays empty and the scroll to the
        /// first node is skipped.
        /// </summary>
        private void SetItems(params string[] searchTerms)
        {
            _eventTreeView.BeginUpdate();
            _eventTreeView.Nodes.Clear();
            foreach (TypeItem item in _vm.Search(searchTerms))
            {
                TreeNodeCollection nodes = _eventTreeView.Nodes;
                TreeNode group = AddToNodes(nodes, item);
                foreach (TypeItem type in item.Children)
                {
                    AddToNodes(group.Nodes, type);
                }
            }

            _eventTreeView.ExpandAll();

            if (_eventTreeView.Nodes.Count > 0)
            {
                _eventTreeView.Nodes[0].EnsureVisible();
            }
            _eventTreeView.EndUpdate();
        }

        private TreeNode AddToNodes(TreeNodeCollection nodes, TypeItem type)
        {
            TreeNode node = nodes.Add(type.Label);
            node.Tag = type;
            // IsChecked is nullable: only true checks the node, while null and false leave it
            // unchecked.
            if (type.IsChecked != null)
            {
                if (type.IsChecked.Value)
                {
                    _eventTreeView.Check(node);
                }
            }

            return node;
        }

        /// <summary>
        /// Cancelling every collapse keeps the tree fully expanded, as SetItems leaves it.
        /// </summary>
        private void OnBeforeCollapse(object sender, TreeViewCancelEventArgs e)
        {
            e.Cancel = true;
        }

        /// <summary>
        /// Needs the form to have loaded, since _vm and _selectedPeriod are created in
        /// FillInSavedValues.
        /// </summary>
        public void Apply()
        {
            // Unparsable text such as "abc" leaves the previous AxisHigh unchanged.
            if (DoubleUtils.TryParseInvariant(_axisHighTextBox.Text, out double axisHigh))
            {
                _data.AxisHigh = axisHigh;
            }

            _data.MarkerTypes = _vm.FilterDefinitions();
            _data.ShowLegends = _showLegendCheckBox.Checked;
            _data.DrawBorder = _drawBorder.Checked;
            _data.ShowYLabel = _showValueTitle.Checked;
            _data.ShowValueGrid = _showValueGrid.Checked;
            _data.ShowTimeGrid = _showTimeGrid.Checked;
            _data.ShowXAxis = _showTimeAxis.Checked;
            _data.ShowYAxis = _showValueAxis.Checked;
            _data.GroupTypes = _groupTypesTogetherCheckBox.Checked;
            _data.ShowAsDuration = _showAsDuration.Checked;
            // Stores the active period's name, or an empty string when there is no active item or
            // the item has no name.
            _data.SelectedPeriod = _selectedPeriod.ActiveItem?.Named != null
                ? _selectedPeriod.ActiveItem.Named.ToString()
                : string.Empty;
        }

        private void OnLoadStuff(object sender, EventArgs e)
        {
            SuspendLayout();
            ResumeLayout();
            FillInSavedValues();
        }

        private void FillInSavedValues()
        {
            // Assigning Checked fires the designer-wired CheckedChanged handlers whenever the
            // value changes. The enabled states of the axis box, grouping box and legend box
            // therefore follow from the loaded values, and later assignments here can override
            // what earlier handlers set.
            _showLegendCheckBox.Checked = _data.ShowLegends;
            _axisHighTextBox.Text = _data.AxisHigh.ToString();
            _showLegendCheckBox.Checked = _data.ShowLegends;
            _drawBorder.Checked = _data.DrawBorder;
            _showValueTitle.Checked = _data.ShowYLabel;
            _showValueGrid.Checked = _data.ShowValueGrid;
            _showTimeGrid.Checked = _data.ShowTimeGrid;
            _showTimeAxis.Checked = _data.ShowXAxis;
            _showValueAxis.Checked = _data.ShowYAxis;
            _groupTypesTogetherCheckBox.Checked = _data.GroupTypes;
            _showAsDuration.Checked = _data.ShowAsDuration;
            if (_showAsDuration.Checked)
            {
                _groupTypesTogetherCheckBox.Enabled = false;
                _showLegendCheckBox.Enabled = false;
            }

            _selectedPeriod = new SelectPeriod(_data.SelectedPeriod);
            _selectPeriodCombo.Initialize(_selectedPeriod);

            // The selection model and tree are built last, after the options, from the saved
            // marker types.
            _vm = new MarkerSelection(_types, _data.MarkerTypes, false);
            SetItems();
        }

        /// <summary>
        /// Accepts values from 0 up to but not including 2000. "1999" clears the error; "2000" or
        /// "-1" flags the axis label and cancels; unparsable text shows an invalid-value error and
        /// cancels.
        /// </summary>
        private void _valueAxisLowTextBox_Validating(object sender, CancelEventArgs e)
        {
            if (DoubleUtils.TryParseInvariant(_axisHighTextBox.Text, out double val))
            {
                if (val >= 0.0 && val < 2000)
                {
                    _errorProvider.Clear();
                }
                else
                {
                    _errorProvider.SetError(
                        _axisHighLabel,
                        string.Format(Strings.ValueRangeError, 10, 2000));
                    e.Cancel = true;
                }
            }
            else
            {
                _errorProvider.SetError(_axisHighLabel, Strings.InvalidValue);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Clears the model items in _vm.Types and their children rather than the tree nodes. It
        /// then rebuilds the tree with no search terms instead of the search box's text.
        /// </summary>
        private void _unCheckAllLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            foreach (TypeItem item in _vm.Types)
            {
                item.IsChecked = false;
                foreach (TypeItem type in item.Children)
                {
                    type.IsChecked = false;
                }
            }

            SetItems();
        }

        /// <summary>
        /// The axis-high box is editable only in duration mode, where grouping and legend are
        /// disabled; leaving duration mode reverses all three.
        /// </summary>
        private void _showAsDuration_CheckedChanged(object sender, EventArgs e)
        {
            if (_showAsDuration.Checked == false)
            {
                _axisHighTextBox.Enabled = false;
                _groupTypesTogetherCheckBox.Enabled = true;
                _showLegendCheckBox.Enabled = true;
            }
            else
            {
                _axisHighTextBox.Enabled = true;
                _groupTypesTogetherCheckBox.Enabled = false;
                _showLegendCheckBox.Enabled = false;
            }
        }

        /// <summary>
        /// Legend is enabled only while grouping is on, and the grouping box itself stays disabled
        /// in duration mode.
        /// </summary>
        private void _groupTypesTogetherCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (_groupTypesTogetherCheckBox.Checked)
            {
                _showLegendCheckBox.Enabled = true;
            }
            else
            {
                _showLegendCheckBox.Enabled = false;
            }

            if (_showAsDuration.Checked)
            {
                _groupTypesTogetherCheckBox.Enabled = false;
            }
            else
            {
                _groupTypesTogetherCheckBox.Enabled = true;
            }
        }

        /// <summary>
        /// Legend is enabled only while the value axis is hidden. Three handlers set the legend's
        /// Enabled state, so whichever fired last decides it.
        /// </summary>
        private void _showValueAxis_CheckedChanged(object sender, EventArgs e)
        {
            _showLegendCheckBox.Enabled = !_showValueAxis.Checked;
        }
    }
}
