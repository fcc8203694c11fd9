/*
 * Lets a user build an ordered list of parameters for a chart and choose between summary and
 * sequence output. Parameters come from a ParametersManagementControl docked in the left split
 * panel. Activating one there calls AddParameter, which skips duplicates and non-custom
 * parameters, asks for a label, and adds a list item tagged with a PapItemData. Setting Workspace
 * loads the existing Data into the controls, so it has to be set after construction and before the
 * dialog is shown. Items can be deleted with the Delete key or reordered by dragging, and Apply
 * copies the list order and the chosen radio button back into Data.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ParameterLibrary;
using BraneRix.UI.Forms.Controls;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BraneRix.TXReportingSheets.Charts
{
    internal partial class PapEditorForm : Form
    {
        /// <summary>
        /// Set only through the Workspace property; AddItemData reads it and is called only while
        /// it is non-null.
        /// </summary>
        private IWorkspace _workspace;
        readonly ParametersManagementControl _fromControl;

        public PapEditorForm(PapEditorFormData data = null)
        {
            // A null argument gives a fresh PapEditorFormData, so Data is never null afterwards.
            Data = data ?? new PapEditorFormData();

            InitializeComponent();

            // Created in code rather than in the designer; it fills the left panel of the split
            // container, beside the selected list in the right panel.
            _fromControl = new ParametersManagementControl
            {
                Dock = DockStyle.Fill,
                Parent = _splitContainer.Panel1
            };
            // Activating a parameter in the source list adds the first selected one through
            // OnAddParameter.
            _fromControl.ListControl.ParameterActivated += OnAddParameter;
        }

        public PapEditorFormData Data
        {
            get;
            private set;
        }

        public void Apply()
        {
            // Data is cleared and refilled from the list, so the list order becomes the stored
            // order and deleted items are dropped; the cast below relies on AddParameter and the
            // drop handler both storing a PapItemData in each Tag.
            Data.ClearItems();
            foreach (ListViewItem item in _selectedParametersListView.Items)
            {
                var itemData = (PapItemData)item.Tag;
                Data.AddItem(itemData);
            }

            Data.Type = _summaryRButton.Checked ? PapEditorFormData.ChartType.Summary : PapEditorFormData.ChartType.Sequence;
        }

        private void AddItemData(PapItemData itemData)
        {
            // Items whose definition no longer resolves to a parameter are skipped, so they are
            // not listed and vanish from Data on the next Apply.
            var parameter = _workspace.Application.Parameters.Get(itemData.Definition);
            if (parameter == null)
            {
                return;
            }

            // The stored label is passed on, so no label prompt appears while existing data is
            // loaded.
            AddParameter(parameter, itemData.Label);
        }

        private void OnAddParameter(object sender, EventArgs e)
        {
            // Only the first selected parameter is added; with no selection this is null and
            // AddParameter returns at once.
            var parameter = _fromControl.ListControl.SelectedParameters.FirstOrDefault();

            AddParameter(parameter);
        }

        private void AddParameter(Lorvitor.ComponentModel.IParameter parameter, string label = null)
        {
            // Each early return leaves the list unchanged: a missing parameter or definition, an
            // entry already present, or a cancelled or empty label.
            if ((parameter == null) || string.IsNullOrEmpty(parameter.Definition))
            {
                return;
            }

            if (HasBeenAdded(parameter))
            {
                return;
            }

            // A prompt is shown only when no label was passed in, which is the case for parameters
            // added by the user.
            if (string.IsNullOrEmpty(label))
            {
                label = FetchLabelFor(parameter);
            }
            if (string.IsNullOrEmpty(label))
            {
                return;
            }

            var item = new ListViewItem(label)
            {
                Tag = new PapItemData(label, parameter.Definition)
            };

            _selectedParametersListView.Items.Add(item);
        }

        private string FetchLabelFor(Lorvitor.ComponentModel.IParameter parameter)
        {
            // The label dialog starts with the parameter's own label; any result other than OK
            // yields null, which AddParameter treats as abandoning the add.
            var form = new PapItemLabelForm
            {
                Label = parameter.Label,
                StartPosition = FormStartPosition.CenterParent
            };

            if (form.ShowDialog(this) != DialogResult.OK)
            {
                return null;
            }

            return form.Label;
        }

        private bool HasBeenAdded(Lorvitor.ComponentModel.IParameter parameter)
        {
            // Anything that is not a CustomWorkspaceParameter is reported as already added, so
            // AddParameter never lists it.
            var customWorkspaceParameter = parameter as CustomWorkspaceParameter;
            if (customWorkspaceParameter == null)
            {
                return true;
            }

            // Tags are compared by Definition whether they hold a PapItemData or a
            // CustomWorkspaceParameter, so each definition appears at most once.
            foreach (ListViewItem item in _selectedParametersListView.Items)
            {
                var itemData = item.Tag as PapItemData;
                if ((itemData != null) && (itemData.Definition == customWorkspaceParameter.Definition))
                {
                    return true;
                }

                var otherCustomWorkspaceParameter = item.Tag as CustomWorkspaceParameter;
                if (otherCustomWorkspaceParameter == null)
                {
                    continue;
                }

                if (otherCustomWorkspaceParameter.Definition == customWorkspaceParameter.Definition)
                {
                    return true;
                }
            }

            return false;
        }

        public IWorkspace Workspace
        {
            get { return _workspace; }
            set
            {
                _workspace = value;

                // Assigning a workspace loads the radio buttons and items from Data; assigning
                // null only resets the source control and leaves the list as it is.
                if (_workspace != null)
                {
                    _fromControl.Initialize(_workspace.Application);
                    if (Data.Type == PapEditorFormData.ChartType.Summary)
                    {
                        _summaryRButton.Checked = true;
                    }
                    else
                    {
                        _sequenceRButton.Checked = true;
                    }

                    foreach (var itemData in Data.Items)
                    {
                        AddItemData(itemData);
                    }
                }
                else
                {
                    _fromControl.Initialize(null);
                }
            }
        }

        private void OnSelectedParametersKeyDown(object sender, KeyEventArgs e)
        {
            // The Delete key removes the single selected item; other keys, or anything other than
            // exactly one selected item, do nothing.
            if (_selectedParametersListView.SelectedItems.Count != 1)
            {
                return;
            }

            var parameterListViewItem = _selectedParametersListView.SelectedItems[0];
            if (e.KeyCode == Keys.Delete)
            {
                _selectedParametersListView.Items.Remove(parameterListViewItem);
                return;
            }
        }

        private void OnSelectedParametersMouseDown(object sender, MouseEventArgs e)
        {
            if (_selectedParametersListView.SelectedItems.Count != 1)
            {
                return;
            }

            // With exactly one item selected, a mouse press starts a move drag carrying that
            // ListViewItem, which OnSelectedParameterDragDrop receives.
            _selectedParametersListView.DoDragDrop(_selectedParametersListView.SelectedItems[0], DragDropEffects.Move);
        }

        private void OnSelectedParameterDragOver(object sender, DragEventArgs e)
        {
            // Every drag over the list is accepted as a move, whatever data it carries.
            e.Effect = DragDropEffects.Move;
        }

        private void OnSelectedParameterDragDrop(object sender, DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(typeof(ListViewItem)))
            {
                return;
            }

            // A dragged item whose Tag is a PapItemData already belongs to this list; any other
            // tag is treated as a CustomWorkspaceParameter to be converted.
            bool isHeader = (e.Data.GetData(typeof(ListViewItem)) as ListViewItem).Tag.GetType() == typeof(PapItemData);

            //  Get the point & item in the list.
            Point targetPoint = _selectedParametersListView.PointToClient(new Point(e.X, e.Y));
            ListViewItem targetListViewItem = _selectedParametersListView.GetItemAt(targetPoint.X, targetPoint.Y);
            // With no item under the drop point, an item from this list goes to the end: with 3
            // items the index is 2, and after removing it 2 remain, so inserting at 2 appends it;
            // any other item uses Count and is appended directly.
            var targetItemIndex = _selectedParametersListView.Items.Count - (isHeader ? 1 : 0);
            if (targetListViewItem != null)
            {
                targetItemIndex = targetListViewItem.Index;
            }

            var sourceItem = (ListViewItem)e.Data.GetData(typeof(ListViewItem));

            if (!isHeader)
            {
                // The tag is replaced with a PapItemData built from the parameter's label and
                // definition so that Apply can cast it.
                var parameter = sourceItem.Tag as CustomWorkspaceParameter;
                var pap = new PapItemData(parameter.Label, parameter.Definition);
                sourceItem.Tag = pap;

                _selectedParametersListView.Items.Insert(targetItemIndex, sourceItem);
            }
            else
            {
                // Removing first keeps the item from being in the list twice; the target index was
                // taken before the removal.
                _selectedParametersListView.Items.Remove(sourceItem);
                _selectedParametersListView.Items.Insert(targetItemIndex, sourceItem);
            }

            // The moved or inserted item is selected at its new position.
            _selectedParametersListView.Items[targetItemIndex].Selected = true;
        }
    }
}
