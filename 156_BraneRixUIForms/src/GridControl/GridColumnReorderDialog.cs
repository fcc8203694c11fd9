/*
 * Lets the user reorder grid columns by moving rows in a list view, one row per column. Load fills
 * the list from the array passed to the constructor and tags each row with its GridColumn. The up
 * and down buttons move the selected row one place, and GetNewColumnOrder reads the tags back in
 * their current order. The OK and Cancel buttons only set DialogResult, so the caller decides
 * whether to apply the new order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Lorvitor.CommonImages;

namespace BraneRix.UI.Forms.GridControl
{
    public class GridColumnReorderDialog : Form
    {
        private readonly GridColumn[] _columns;

        private IContainer components;
        private ListView _columnsListView;
        private Button _moveUpButton;
        private Button _cancelButton;
        private Button _okButton;
        private ColumnHeader _numberHeader;
        private Button _moveDownButton;
        private ColumnHeader _labelHeader;
        private ColumnHeader _unitHeader;

        public GridColumnReorderDialog(GridColumn[] columns)
        {
            InitializeComponent();
            _columns = columns;
        }

        private void GridColumnReorderDialog_Load(object sender, EventArgs e)
        {
            // The number column shows each column's starting position, counted from 1, and is not
            // renumbered when rows move.
            int i = 1;
            foreach (GridColumn column in _columns)
            {
                ListViewItem viewItem = _columnsListView.Items.Add(i.ToString());
                viewItem.SubItems.Add(column.Column.Label);
                viewItem.SubItems.Add(column.Column.Units);
                viewItem.Tag = column;
                i++;
            }

            // With fewer than two rows there is nothing to reorder.
            if (_columnsListView.Items.Count < 2)
            {
                _moveUpButton.Enabled = false;
                _moveDownButton.Enabled = false;
            }
        }

        private void _columnsListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Both buttons are enabled whenever a row is selected, even at either end; the click
            // handlers clamp the target index instead.
            if (_columnsListView.SelectedIndices.Count > 0 && _columnsListView.Items.Count > 1)
            {
                _moveUpButton.Enabled = _moveDownButton.Enabled = true;
            }
            else
            {
                _moveUpButton.Enabled = _moveDownButton.Enabled = false;
            }

        }

        private void _moveUpButton_Click(object sender, EventArgs e)
        {
            if (_columnsListView.SelectedIndices.Count <= 0)
                return;
            _columnsListView.BeginUpdate();
            ListViewItem item = _columnsListView.SelectedItems[0];
            int newIndex = item.Index;
            newIndex--;
            // On the top row the target -1 clamps to 0, so the row is reinserted where it was.
            newIndex = Math.Min(Math.Max(0, newIndex), _columnsListView.Items.Count);
            item.Remove();
            _columnsListView.Items.Insert(newIndex, item);
            // Reselecting keeps the moved row selected, so repeated clicks keep moving it.
            item.Selected = true;
            _columnsListView.EndUpdate();
        }

        private void _moveDownButton_Click(object sender, EventArgs e)
        {
            if (_columnsListView.SelectedIndices.Count <= 0)
                return;
            _columnsListView.BeginUpdate();
            ListViewItem item = _columnsListView.SelectedItems[0];
            int newIndex = item.Index;
            newIndex++;
            // Removing first shrinks the list, so the clamp uses the reduced count. In a 5-row
            // list, moving row 4 down targets 5, clamps to 4 and puts the row back at the end.
            item.Remove();
            newIndex = Math.Min(Math.Max(0, newIndex), _columnsListView.Items.Count);
            _columnsListView.Items.Insert(newIndex, item);
            item.Selected = true;
            _columnsListView.EndUpdate();
        }

        internal GridColumn[] GetNewColumnOrder()
        {
            var cols = new List<GridColumn>();
            foreach (ListViewItem viewItem in _columnsListView.Items)
            {
                // Rows are read in display order, and each Tag holds the GridColumn set in Load.
                cols.Add(viewItem.Tag as GridColumn);
            }
            return cols.ToArray();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(GridColumnReorderDialog));
            _columnsListView = new ListView();
            _numberHeader = new ColumnHeader();
            _labelHeader = new ColumnHeader();
            _unitHeader = new ColumnHeader();
            _cancelButton = new Button();
            _okButton = new Button();
            _moveDownButton = new Button();
            _moveUpButton = new Button();
            SuspendLayout();
            // 
            // _columnsListView
            // 
            resources.ApplyResources(_columnsListView, "_columnsListView");
            _columnsListView.Columns.AddRange(new ColumnHeader[] { _numberHeader, _labelHeader, _unitHeader });
            _columnsListView.FullRowSelect = true;
            _columnsListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            _columnsListView.HideSelection = false;
            _columnsListView.MultiSelect = false;
            _columnsListView.Name = "_columnsListView";
            _columnsListView.UseCompatibleStateImageBehavior = false;
            _columnsListView.View = View.Details;
            _columnsListView.SelectedIndexChanged += _columnsListView_SelectedIndexChanged;
            // 
            // _numberHeader
            // 
            resources.ApplyResources(_numberHeader, "_numberHeader");
            // 
            // _labelHeader
            // 
            resources.ApplyResources(_labelHeader, "_labelHeader");
            // 
            // _unitHeader
            // 
            resources.ApplyResources(_unitHeader, "_unitHeader");
            // 
            // _cancelButton
            // 
            resources.ApplyResources(_cancelButton, "_cancelButton");
            _cancelButton.DialogResult = DialogResult.Cancel;
            _cancelButton.Name = "_cancelButton";
            _cancelButton.UseVisualStyleBackColor = true;
            // 
            // _okButton
            // 
            resources.ApplyResources(_okButton, "_okButton");
            _okButton.DialogResult = DialogResult.OK;
            _okButton.Name = "_okButton";
            _okButton.UseVisualStyleBackColor = true;
            // 
            // _moveDownButton
            // 
            resources.ApplyResources(_moveDownButton, "_moveDownButton");
            _moveDownButton.Image = Images.Blue_Arrow_Down_24;
            _moveDownButton.Name = "_moveDownButton";
            _moveDownButton.UseVisualStyleBackColor = true;
            _moveDownButton.Click += _moveDownButton_Click;
            // 
            // _moveUpButton
            // 
            resources.ApplyResources(_moveUpButton, "_moveUpButton");
            _moveUpButton.Image = Images.Blue_Arrow_Up_24;
            _moveUpButton.Name = "_moveUpButton";
            _moveUpButton.UseVisualStyleBackColor = true;
            _moveUpButton.Click += _moveUpButton_Click;
            // 
            // GridColumnReorderDialog
            // 
            AcceptButton = _okButton;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = _cancelButton;
            Controls.Add(_moveDownButton);
            Controls.Add(_okButton);
            Controls.Add(_cancelButton);
            Controls.Add(_moveUpButton);
            Controls.Add(_columnsListView);
            DoubleBuffered = true;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "GridColumnReorderDialog";
            ShowInTaskbar = false;
            Load += GridColumnReorderDialog_Load;
            ResumeLayout(false);
        }
    }
}
