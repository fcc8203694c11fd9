/*
 * Dialog for choosing and ordering the parameters of a chart and for picking its summary or
 * sequence type, working on a PapEditorFormData object. Parameters come from a
 * ParametersManagementControl in the left pane. Activating one adds it to the right-hand list view
 * after asking for a label, and each list item carries a PapItemData in its Tag. Setting Workspace
 * loads the existing Data into the controls. The user can delete items with the Delete key and
 * reorder them by dragging, and Apply writes the list order and the chosen type back into Data.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.ComponentModel.ParameterLibrary;
using BraneRix.TXReportingSheets.Charts;

namespace BraneRix.TXReportingSheets
{
    internal partial class PapEditorForm : Form
    {
        /// <summary>
        /// Only read when stored items are resolved, which the Workspace setter does right after
        /// assigning it.
        /// </summary>
        private IWorkspace _workspace;

        public PapEditorForm(PapEditorFormData data = null)
        {
            Data = data ?? new PapEditorFormData();
            InitializeComponent();

            // Built in code after InitializeComponent, because it is placed into Panel1, which
            // exists only once the designer code has run.
            _fromControl = new BraneRix.UI.Forms.Controls.ParametersManagementControl
            {
                Dock = DockStyle.Fill,
                Parent = _splitContainer.Panel1
            };
            _fromControl.ListControl.ParameterActivated += OnAddParameter;
        }

        public PapEditorFormData Data
        {
            get;
            private set;
        }

        /// <summary>
        /// Rebuilds Data from the list view, so the stored order is the order shown after any drag
        /// reordering. Each item's Tag is cast straight to PapItemData, which holds because
        /// AddParameter is the only place in this class that adds items.
        /// </summary>
        public void Apply()
        {
            Data.ClearItems();

            foreach (ListViewItem item in _parametersListView.Items)
            {
                var itemData = (PapItemData)item.Tag;
                Data.AddItem(itemData);
            }

            Data.Type = (_summaryRButton.Checked)
                ? PapEditorFormData.ChartType.Summary
                : PapEditorFormData.ChartType.Sequence;
        }

        private void AddItemData(PapItemData itemData)
        {
            // A stored definition that the application no longer knows is dropped silently, so the
            // next Apply also removes it from Data.
            var parameter = _workspace.Application.Parameters.Get(itemData.Definition);
            if (parameter == null)
            {
                return;
            }
            // Passing the stored label skips the label prompt, unless that label is empty.
            AddParameter(parameter, itemData.Label);
        }

        private void OnAddParameter(object sender, EventArgs e)
        {
            var parameter = _fromControl.ListControl.SelectedParameters.FirstOrDefault();
            AddParameter(parameter);
        }

        /// <summary>
        /// The guards run in this order: a missing parameter or an empty Definition, then a
        /// parameter that HasBeenAdded rejects, then the label prompt. Cancelling the prompt or
        /// clearing its text adds nothing.
        /// </summary>
        private void AddParameter(IWorkspaceParameter parameter, string label = null)
        {
            if (parameter == null || String.IsNullOrEmpty(parameter.Definition))
            {
                return;
            }

            if (HasBeenAdded(parameter))
            {
                return;
            }

            if (String.IsNullOrEmpty(label))
            {
                label = FetchLabelFor(parameter);
            }

            if (String.IsNullOrEmpty(label))
            {
                return;
            }

            var item = new ListViewItem(label) { Tag = new PapItemData(label, parameter.Definition) };
            _parametersListView.Items.Add(item);
        }

        /// <summary>
        /// Opens a modal PapItemLabelForm prefilled with the parameter's label and returns the
        /// edited text. It returns null if the dialog is closed with anything other than OK.
        /// </summary>
        private string FetchLabelFor(IWorkspaceParameter parameter)
        {
            var form = new PapItemLabelForm
            {
                Label = parameter.Label,
                StartPosition = FormStartPosition.CenterParent
            };
            var result = form.ShowDialog(this);
            if (result != DialogResult.OK)
            {
                return null;
            }

            return form.Label;
        }

        /// <summary>
        /// Returns true for every parameter that is not a CustomWorkspaceParameter, so AddParameter
        /// only goes on for custom parameters. For a custom parameter, it looks for a list item
        /// whose Tag is a CustomWorkspaceParameter with the same Definition.
        /// </summary>
        private bool HasBeenAdded(IParameter parameter)
        {
            var custom = parameter as CustomWorkspaceParameter;
            if (custom == null)
            {
                return true;
            }

            foreach (ListViewItem item in _parametersListView.Items)
            {
                var p = item.Tag as CustomWorkspaceParameter;
                if (p != null && p.Definition == custom.Definition)
                {
                    return true;
                }
            }
            return false;
        }

        private UI.Forms.Controls.ParametersManagementControl _fromControl;
        public IWorkspace Workspace
        {
            get
            {
                return _workspace;
            }
            set
            {
                _workspace = value;

                if (_workspace != null)
                {
                    // Data comes from the constructor, but its items only appear once a non-null
                    // workspace is assigned, because resolving them needs the application's
                    // parameters.
                    _fromControl.Initialize(_workspace.Application);

                    if (Data.Type == PapEditorFormData.ChartType.Summary)
                    {
                        _summaryRButton.Checked = true;
                    }
                    else
                    {
                        _sequenceRButton.Checked = true;
                    }

                    foreach (var item in Data.Items)
                    {
                        AddItemData(item);
                    }
                }
                else
                {
                    _fromControl.Initialize(null);
                }
            }
        }

        public DataTable Table
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Delete removes the single selected item. When no item is selected, keys are ignored.
        /// </summary>
        private void OnSelectedParametersKeyDown(object sender, KeyEventArgs e)
        {
            if (_parametersListView.SelectedItems.Count != 1)
            {
                return;
            }

            var item = _parametersListView.SelectedItems[0];

            if (e.KeyCode == Keys.Delete)
            {
                _parametersListView.Items.Remove(item);
            }
        }

        private void OnSelectedParametersMouseDown(object sender, MouseEventArgs e)
        {
            if (_parametersListView.SelectedItems.Count != 1)
            {
                return;
            }

            // Starts a move drag of the selected item on any mouse press. The dragged data is the
            // ListViewItem itself, which OnSelectedParameterDragDrop reads back.
            _parametersListView.DoDragDrop(_parametersListView.SelectedItems[0], DragDropEffects.Move);
        }

        private void OnSelectedParameterDragOver(object sender, DragEventArgs e)
        {
            // Always allows a move, so drops are accepted anywhere over the list.
            e.Effect = DragDropEffects.Move;
        }

        private void OnSelectedParameterDragDrop(object sender, DragEventArgs e)
        {
            // Drop coordinates arrive in screen space and must be converted before hit testing. A
            // drop on empty space with no item under it is ignored.
            Point point = _parametersListView.PointToClient(new Point(e.X, e.Y));
            ListViewItem hoveredOverItem = _parametersListView.GetItemAt(point.X, point.Y);

            if (hoveredOverItem == null)
            {
                return;
            }

            int index = hoveredOverItem.Index;

            if (index < 0)
            {
                index = _parametersListView.Items.Count - 1;
            }

            ListViewItem dragItem = (ListViewItem)e.Data.GetData(typeof(ListViewItem));

            // Removing the item first shifts the later indices, so a downward drag lands after the
            // target and an upward drag lands before it. In A,B,C,D, dropping A on C gives
            // B,C,A,D, and dropping D on B gives A,D,B,C. The moved item is then selected.
            _parametersListView.Items.Remove(dragItem);
            _parametersListView.Items.Insert(index, dragItem);
            _parametersListView.Items[index].Selected = true;
        }

        private void OnSelectedParametersIndexChanged(object sender, EventArgs e)
        {

        }

        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void _okButton_Click(object sender, EventArgs e)
        {

        }
    }
}
