/*
 * Lets the user edit a MarkerViewData: which marker types to show, picked in a two-level checkable
 * tree, plus chart display flags, a value-axis maximum and a reporting period. The constructor
 * only wires events and sets defaults. The Load handler copies the saved data into the controls,
 * creates the MarkerSelection view model and builds the tree, so SetItems and Apply depend on Load
 * having run. Check changes in the tree are written into the TypeItem models, and every rebuild
 * takes its node checks back from those models. Apply writes all settings into the same
 * MarkerViewData instance the caller passed in.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.ComponentModel.ViewModels;
using BraneRix.ParameterLibrary.Models;
using BraneRix.UI.Forms;

namespace BraneRix.TXReportingSheets
{
    /// <summary>
    ///     This is the editor form to configure how the Marker Report is displayed.
    /// </summary>
    internal partial class MarkerViewEditorForm : Form
    {
        /// <summary>
        /// Edited in place by Apply; the caller keeps the same reference.
        /// </summary>
        private readonly MarkerViewData _data;
        private readonly IEventManager _types;
        /// <summary>
        /// Null until FillInSavedValues runs on Load.
        /// </summary>
        private MarkerSelection _vm;
        private SelectPeriod _selectedPeriod;

        public MarkerViewEditorForm(MarkerViewData data, IEventManager types)
        {
            _types = types;
            _data = data;
            InitializeComponent();

            // These defaults are overwritten on Load by FillInSavedValues.
            _axisHighTextBox.Text = "120";
            _showLegendCheckBox.Checked = true;

            // Starts disabled; only _showAsDuration_CheckedChanged enables it, in duration mode.
            _axisHighTextBox.Enabled = false;
            _eventTreeView.ItemsCheckedChanged += OnItemsCheckedChanged;
            _eventTreeView.BeforeCollapse += OnBeforeCollapse;

            _searchBox.SearchTermChanged += OnSearchTextBoxChanged;
        }

        /// <summary>
        ///     Handles the SearchTerm change, so it filters the list when the user searches for something.
        /// </summary>
        private void OnSearchTextBoxChanged(object sender, EventArgs e)
        {
            // Detached during the rebuild so that any ItemsCheckedChanged raised while nodes are
            // re-added does not reach OnItemsCheckedChanged. The box's Text is passed as a single
            // search term.
            _eventTreeView.ItemsCheckedChanged -= OnItemsCheckedChanged;
            SetItems(_searchBox.Text);
            _eventTreeView.ItemsCheckedChanged += OnItemsCheckedChanged;
        }

        /// <summary>
        ///     Handles the ItemsCheckedChanged event of the _eventTreeView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="TriStateTreeViewPlain.ItemNodesEventArgs" /> instance containing the event data.</param>
        private void OnItemsCheckedChanged(object sender, TriStateTreeViewPlain.ItemNodesEventArgs e)
        {
            // Each node's Tag is the TypeItem set by AddToNodes. Copying the tree state into the
            // model keeps checks intact when the tree is later cleared and rebuilt.
            foreach (TreeNode node in e.Nodes)
            {
                var typeItem = (TypeItem)node.Tag;
                typeItem.IsChecked = _eventTreeView.IsChecked(node);
            }
        }

        /// <summary>
        /// Rebuilds the whole tree from _vm. Called with no terms after load and after "uncheck
        /// all", and with the search text from the search box.
        /// </summary>
        private void SetItems(params string[] searchTerms)
        {
            _eventTreeView.BeginUpdate();
            _eventTreeView.Nodes.Clear();

            // Only two levels are built: each search result and its direct Children.
            foreach (TypeItem types in _vm.Search(searchTerms))
            {
                TreeNodeCollection collection = _eventTreeView.Nodes;
                TreeNode parentTreeNode = AddToNodes(collection, types);

                foreach (TypeItem type in types.Children)
                {
                    AddToNodes(parentTreeNode.Nodes, type);
                }
            }

            _eventTreeView.ExpandAll();
            // Guarded so an empty search result does not index Nodes[0].
            if (_eventTreeView.Nodes.Count > 0)
                _eventTreeView.Nodes[0].EnsureVisible();

            _eventTreeView.EndUpdate();
        }

        private TreeNode AddToNodes(TreeNodeCollection nodes, TypeItem type)
        {
            TreeNode node = nodes.Add(type.Label);
            node.Tag = type;

            // IsChecked is nullable: only true checks the node, and both null and false leave it
            // unchecked.
            if (type.IsChecked != null && type.IsChecked.Value)
            {
                _eventTreeView.Check(node);
            }

            return node;
        }

        private void OnBeforeCollapse(object sender, TreeViewCancelEventArgs e)
        {
            // Collapsing is always cancelled, so the ExpandAll view in SetItems stays fully open.
            e.Cancel = true;
        }

        public void Apply()
        {
            double value;
            // If the text does not parse, AxisHigh keeps its previous value.
            if (_axisHighTextBox.Text.TryParseInvariant(out value))
            {
                _data.AxisHigh = value;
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
            // An empty string is stored when no period is active or it has no Named value.
            _data.SelectedPeriod = _selectedPeriod.ActiveItem != null && _selectedPeriod.ActiveItem.Named != null
                                           ? _selectedPeriod.ActiveItem.Named.ToString()
                                           : string.Empty;
        }

        private void OnLoadStuff(object sender, EventArgs e)
        {
            SuspendLayout();
            ResumeLayout();
            // Runs after the constructor, so the saved values replace the constructor's defaults.
            FillInSavedValues();
        }

        private void FillInSavedValues()
        {
            // Each Checked assignment below raises CheckedChanged only when the value changes. The
            // handlers for value axis, grouping and duration each set the legend's Enabled state,
            // and the last one to run decides it.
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
            // Applies the duration state after the earlier handlers, which may have re-enabled
            // these controls.
            if (_showAsDuration.Checked)
            {
                _groupTypesTogetherCheckBox.Enabled = false;
                _showLegendCheckBox.Enabled = false;
            }
            _selectedPeriod = new SelectPeriod(_data.SelectedPeriod);
            _selectPeriodCombo.Initialize(_selectedPeriod);

            // Built from the saved MarkerTypes, so the tree opens with the saved checks. SetItems
            // with no terms shows every type.
            _vm = new MarkerSelection(_types, _data.MarkerTypes);
            SetItems();
        }

        /// <summary>
        /// Accepts an invariant-culture number with 0 &lt;= value &lt; 2000. For example, 2500 sets
        /// a range message built from 10 and 2000 on the axis label and cancels validation, 0
        /// clears the error, and text that does not parse sets InvalidValue.
        /// </summary>
        private void _valueAxisLowTextBox_Validating(object sender, CancelEventArgs e)
        {
            double value;
            // Some culture has different ways of expressing decimal point. use the right conversion
            if (_axisHighTextBox.Text.TryParseInvariant(out value))
            {
                const int kDependentYAxisMaxPrecision = 2000;
                const int kDependentYAxisMinPrecision = 10;

                if (value < kDependentYAxisMaxPrecision && value >= 0)
                {
                    this._errorProvider.Clear();
                }
                else
                {
                    this._errorProvider.SetError(this._axisHighLabel,
                                                 string.Format(BraneRix.CommonStrings.Strings.ValueRangeError,
                                                               kDependentYAxisMinPrecision,
                                                               kDependentYAxisMaxPrecision));

                    e.Cancel = true;
                }
            }
            else
            {
                this._errorProvider.SetError(this._axisHighLabel, BraneRix.CommonStrings.Strings.InvalidValue);

                e.Cancel = true;
            }
        }

        private void _unCheckAllLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Clears the model rather than the tree, at both levels, then rebuilds the tree from
            // the model without search terms.
            foreach (TypeItem type in _vm.Types)
            {
                type.IsChecked = false;

                foreach (TypeItem child in type.Children)
                {
                    child.IsChecked = false;
                }
            }
            SetItems();
        }

        private void _showAsDuration_CheckedChanged(object sender, EventArgs e)
        {
            // Duration mode turns on the axis maximum and turns off grouping and legend. Leaving
            // it reverses all three.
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

        private void _groupTypesTogetherCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // The legend can only be toggled while grouping is on. Grouping itself stays disabled
            // while duration mode is checked.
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

        private void _showValueAxis_CheckedChanged(object sender, EventArgs e)
        {
            // The legend is enabled only while the value axis is hidden.
            this._showLegendCheckBox.Enabled = !this._showValueAxis.Checked ;
        }
    }
}
