/*
 * Lists the parameters of an IParameters collection in a grouped, owner-drawn list view, filtered
 * by hidden categories and by the words typed in the find box. SetParameters subscribes to the
 * collection's Modified event, which restarts a 500 ms timer whose tick rebuilds the list, so a
 * burst of changes causes one rebuild. Checked items are mirrored into _selectedParameters and
 * reported through SelectedParametersChanged and ParameterCheckChanged. The SelectedParameters
 * setter suppresses those events while it re-applies check marks. Double-click or Enter raises
 * ParameterActivated, and each selection change raises ParameterSelected.
 */
#region Using statements...

using Lorvitor.ComponentModel;
using Constants = Lorvitor.ComponentModel.Constants;
using Lorvitor.ParameterLibrary;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

#endregion 

namespace BraneRix.UI.Forms.Controls
{
	/// <summary>
	/// Summary description for ParametersControl.
	/// </summary>
	public partial class ParametersControl 
        : UserControl
	{
        /// <summary>
        /// Carries the parameter of a selection change; it is null when zero or several items are
        /// selected.
        /// </summary>
        public class SelectedParameterEventArgs : EventArgs
        {
            public SelectedParameterEventArgs(IParameter parameter)
            {
                Parameter = parameter;
            }

            public IParameter Parameter { get; private set; } 
        }

        /// <summary>
        /// Carries a parameter and its new check state for ParameterCheckChanged.
        /// </summary>
        public class SelectedParameterStateEventArgs : EventArgs
        {
            public SelectedParameterStateEventArgs(IParameter parameter, bool state)
            {
                Parameter = parameter;
                State = state;
            }

            public IParameter Parameter { get; private set; }
            public bool State { get; private set; }
        }
        
        public event System.EventHandler ParameterActivated;
        public event System.EventHandler<SelectedParameterEventArgs> ParameterSelected;

        public event System.EventHandler<SelectedParameterStateEventArgs> ParameterCheckChanged;

        public event System.EventHandler SelectedParametersChanged;

        public event System.EventHandler ListUpdated;

        /// <summary>
        /// Set by the SelectedParameters setter so that OnItemCheckStateChanged ignores the check
        /// marks UpdateCheckedItems applies in code.
        /// </summary>
        private bool _isInUpdate;

        /// <summary>
        /// Finds the selected parameter with the given <paramref name="name"/>. 
        /// comparison done by name not by reference.
        /// </summary>
        /// <param name="name"></param>
        /// <returns>the selected parameter if found, null otherwise.</returns>
        private IParameter FindSeletedParameter(string name)
        {
            // List.Find returns the first match or null. Matching by Definition, ignoring case,
            // means another instance with the same definition counts as already selected.
            return _selectedParameters.Find( 
                delegate(IParameter p)
                {
                    return string.Compare(p.Definition, name, StringComparison.CurrentCultureIgnoreCase) == 0;
                }
            );
        }

        /// <summary>
        /// param must not be null, because its Definition is read before the search.
        /// </summary>
        private IParameter FindSeletedParameter(IParameter param)
        {
            return FindSeletedParameter(param.Definition);
        }
        /// <summary>
        /// Parameters checked in check-box mode, kept free of duplicate definitions by
        /// OnItemCheckStateChanged.
        /// </summary>
        private List<IParameter> _selectedParameters = new List<IParameter>();
        private IParameters _parameters;

        /// <summary>
        /// Categories the user unchecked in the filter menu; PopulateListBox skips parameters in
        /// these categories.
        /// </summary>
        private List<string> _hiddenCategories = new List<string>();

        private List<string> _hiddenInCloudServerMode = new List<string>(Constants.Settings.FieldsHiddenInCloudServerMode);


        public ParametersControl()
		{
            InitializeComponent();

            // Goes through the CheckBoxes setter, so it overrides the designer's check boxes and
            // also forces single selection.
            this.CheckBoxes = false;
			this._parametersListView.FullRowSelect = true;
            _filterButton.UseVisualStyleBackColor = true;
            _filterButton.ContextMenuStrip = _filterMenuStrip;
            _parametersListView.DoubleClick += new System.EventHandler(this.OnListViewDoubleClick);
            _parametersListView.KeyDown += new System.Windows.Forms.KeyEventHandler(OnListViewKeyDown);
            // Placeholder entry; OnFilterMenuStripOpening clears the items and rebuilds them from
            // the categories each time the menu opens.
            _filterMenuStrip.Items.Add("___");

            // Disposal detaches from the current collection's Modified event through
            // SetParameters(null).
            Disposed += new System.EventHandler(OnParametersControlDisposed);
            // Items show only their label, though each still holds its description as a second
            // subitem.
            _parametersListView.Columns.Remove(_descriptionCategory);
		}

        private void OnParametersControlDisposed(object sender, System.EventArgs e)
        {
            SetParameters(null);
        }

        private void OnListViewKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                RaiseParameterActivated();
            }
        }

        #region Raising events

        private void RaiseParameterActivated()
        {
            if (ParameterActivated != null)
            {
                ParameterActivated(this, EventArgs.Empty);
            }
        }

        private void OnListViewDoubleClick(object sender, System.EventArgs e)
        {
            RaiseParameterActivated();
        }
        #endregion

        /// <summary>
        /// Turning check boxes off also disables multi-selection; turning them on leaves
        /// MultiSelect as it was.
        /// </summary>
        public bool CheckBoxes
        {
            get { return _parametersListView.CheckBoxes; }
            set 
            { 
                _parametersListView.CheckBoxes = value;
                if (!this.CheckBoxes) _parametersListView.MultiSelect = false;
            }
        }

        /// <summary>
        /// Completely refresh the listbox based on the programm instance
        /// loaded.
        /// </summary>
        private void PopulateListBox()
        {
            // The check handler is detached while items are cleared and re-added, so rebuilding
            // cannot change _selectedParameters, and reattached after EndUpdate.
            _parametersListView.ItemChecked -= this.OnItemCheckStateChanged;
            
            string findString = _findTextBox.Text;

            _parametersListView.BeginUpdate();
            _parametersListView.Items.Clear();

            // Requires _parameters to be non-null. SetParameters ensures this, but the find box
            // and filter clicks call this method directly.
            foreach (IParameter param in _parameters)
            {
                if (_hiddenCategories.Contains(param.Category))
                    continue;

                // Groups outlive Items.Clear, so each category's group is created once and reused
                // on later rebuilds.
                ListViewGroup group = null;
                foreach (ListViewGroup listGroup in _parametersListView.Groups)
                {
                    if (listGroup.Header == param.Category)
                    {
                        group = listGroup;
                        break;
                    }
                }

                if (group == null)
                {
                    group = new ListViewGroup();
                    group.Header = param.Category;
                    _parametersListView.Groups.Add(group);
                }

                // Tag links the item to its parameter. UpdateCheckedItems compares it by
                // reference, and the selection and check events read it.
                ListViewItem lvi = new ListViewItem(new string[] { param.Label, param.Description })
                {
                    Tag = param,
                    Group = group,
                    ImageIndex = 0
                };

                group.HeaderAlignment = HorizontalAlignment.Left;

                // insert the item to the list/Tree
                if (string.IsNullOrEmpty(findString))
                {
                    _parametersListView.Items.Add(lvi);
                }
                else
                {
                    // Each space-separated word is tested on its own; doubled spaces yield empty
                    // words, which IndexOf finds in any non-empty text.
                    string[] searchStrings = findString.Split(' ');

                    int labelMatchCount = 0;
                    int categoryMatchCount = 0;
                    // A word found in the category counts toward both tallies and skips the other
                    // tests. Otherwise a label hit counts toward labelMatchCount and a description
                    // hit toward categoryMatchCount.
                    foreach (string searchString in searchStrings)
                    {
                        if (!String.IsNullOrEmpty(param.Category) && param.Category.IndexOf(searchString, StringComparison.CurrentCultureIgnoreCase ) != -1)
                        {
                            labelMatchCount++; categoryMatchCount++;
                            continue;
                        }

                        if (!String.IsNullOrEmpty(param.Label) && param.Label.IndexOf(searchString, StringComparison.CurrentCultureIgnoreCase) != -1)
                            labelMatchCount++;

                        if (!String.IsNullOrEmpty(param.Description) && param.Description.IndexOf(searchString, StringComparison.CurrentCultureIgnoreCase) != -1)
                            categoryMatchCount++;
                    }

                    // Every word must match on the same side. With "gain left", label "Gain" and
                    // description "left channel" score 1 and 1 against 2, so the item is dropped.
                    // Label "Left gain" scores 2 and is kept.
                    if (labelMatchCount == searchStrings.Length || categoryMatchCount == searchStrings.Length)
                        _parametersListView.Items.Add(lvi);
                }
            }

            _parametersListView.EndUpdate();
            _parametersListView.ItemChecked += this.OnItemCheckStateChanged;

            // Resize last column
            _parametersListView.Columns[_parametersListView.Columns.Count - 1].Width = -2;
            ListUpdated?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Unsubscribes from the previous collection before switching. With null, the list is
        /// neither cleared nor rebuilt.
        /// </summary>
        public void SetParameters(IParameters parameters)
        {
            if (_parameters != null)
                _parameters.Modified -= this.OnParametersModified;

            _parameters = parameters;

            if (_parameters != null)
            {
                _parameters.Modified += this.OnParametersModified;
                PopulateListBox();
            }
        }

        /// <summary>
        /// Restarting the timer means the list is rebuilt only after 500 ms pass without another
        /// Modified event.
        /// </summary>
        private void OnParametersModified(object sender, EventArgs e)
        {
            _updateTimer.Stop();// restart timer 
            _updateTimer.Start();
        }


        /// <summary>
        /// Handle the drop operation.
        /// </summary>
        /// <param name="drgevent">The DRAGEVENT data.</param>
        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop (drgevent);
        }

        /// <summary>
        /// Updates _selectedParameters first, then raises SelectedParametersChanged before
        /// ParameterCheckChanged. Any exception from the lookups or from subscribers is swallowed.
        /// </summary>
        private void OnItemCheckStateChanged(object sender, ItemCheckedEventArgs e)
        {
            if (_isInUpdate)
                return;

            try
            {                
                if (e.Item.Checked)
                {
                    // add this parameter to the collection and make sure thre are no doubles
                    if ( FindSeletedParameter(e.Item.Tag as IParameter) == null )
                        _selectedParameters.Add(e.Item.Tag as IParameter);
                }
                else
                {
                    // remove it
                    _selectedParameters.Remove(FindSeletedParameter(e.Item.Tag as IParameter));
                }


                if (SelectedParametersChanged != null)
                    SelectedParametersChanged(this, EventArgs.Empty);

                // fire the check changed event
                if (ParameterCheckChanged != null)
                    ParameterCheckChanged(this, new SelectedParameterStateEventArgs(e.Item.Tag as IParameter, e.Item.Checked));
            }
            catch
            {
            }

        }


        

        /// <summary>
        /// In check-box mode, returns a copy that includes checked parameters now filtered out of
        /// view. Otherwise it returns the first selected item's parameter, or null when nothing is
        /// selected.
        /// </summary>
        public IParameter[] SelectedParameters
        {
            get
            {
                if (_parametersListView.CheckBoxes)
                {
                    return _selectedParameters.ToArray();
                }
                else if (_parametersListView.SelectedItems.Count > 0)
                {
                    return new IParameter[] {_parametersListView.SelectedItems[0].Tag as IParameter};
                }
                else 
                    return null;
            }
            // Replaces the selection without raising events. With null the list is emptied, but
            // existing check marks stay, because UpdateCheckedItems is not called.
            set
            {
                // first hide the event
                _isInUpdate = true;
                _selectedParameters.Clear();

                // and now set them again
                if (value != null)
                {
                    _selectedParameters.AddRange(value);
                    UpdateCheckedItems();
                }
                _isInUpdate = false;
            }
        }

        
        /// <summary>
        /// Updates the item in the list according to the _selectedProperty.
        /// </summary>
        private void UpdateCheckedItems()
        {
            // Matches item tags by reference, so a parameter from another collection instance
            // stays in the list but gets no check mark.
            _parametersListView.BeginUpdate();

            UncheckAllItems();
            
            // now loop over all selected properties in this class and set the checkmark in the right place
            foreach (var param in _selectedParameters)
            {
                foreach (ListViewItem item in _parametersListView.Items)
                {
                    if (item.Tag == param)
                        item.Checked = true;
                }
            }
            _parametersListView.EndUpdate();
        }


        /// <summary>
        /// Outside the SelectedParameters setter, each item this unchecks fires
        /// OnItemCheckStateChanged and so leaves the selection.
        /// </summary>
        public void UncheckAllItems()
        {
            foreach (ListViewItem item in _parametersListView.Items)
            {
                item.Checked = false;
            }
        }

        private void FindTextBoxTextChanged(object sender, System.EventArgs e)
        {
            PopulateListBox();
        }

        /// <summary>
        /// A width of -1 fits the column to its content, then -2 fits it to the header or to the
        /// remaining width.
        /// </summary>
        public void ResizeColumns()
        {
            _parametersListView.Columns[0].Width = -1;
            _parametersListView.Columns[0].Width = -2;
        }

        /// <summary>
        /// Width and height shrink by one so the border's right and bottom edges are drawn inside
        /// the panel.
        /// </summary>
        private void OnTextPanelPaint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            Rectangle rect = panel2.ClientRectangle;
            rect.Width -= 1;
            rect.Height -= 1;
            e.Graphics.DrawRectangle(Pens.LightGray, rect);
        }

        /// <summary>
        /// A category is shown checked when it is not hidden. This requires a collection to be set.
        /// </summary>
        private void OnFilterMenuStripOpening(object sender, CancelEventArgs e)
        {
            _filterMenuStrip.Items.Clear();

            foreach (var cat in _parameters.Categories)
            {
                ToolStripMenuItem menuItem = new ToolStripMenuItem(cat);
                menuItem.Click += this.OnFilterItemClick;
                if (_hiddenCategories.Contains(cat))
                {
                    menuItem.Checked = false;
                }
                else
                {
                    menuItem.Checked = true;
                }
                _filterMenuStrip.Items.Add(menuItem);
            }
        }

        /// <summary>
        /// The click toggles the check first; the category is then removed and re-added only if now
        /// unchecked, so it appears at most once.
        /// </summary>
        private void OnFilterItemClick(object sender, System.EventArgs e)
        {
            ToolStripMenuItem menuItem = (ToolStripMenuItem)sender;
            menuItem.Checked = !menuItem.Checked;
            _hiddenCategories.Remove(menuItem.Text);
            if (!menuItem.Checked)
            {
                _hiddenCategories.Add(menuItem.Text);
            }
            PopulateListBox();
            // Replaces the -2 width PopulateListBox just set, sizing the last column to its
            // content instead.
            _parametersListView.Columns[_parametersListView.Columns.Count - 1].Width = -1;
        }

        /// <summary>
        /// Update timer tick.
        /// </summary>
        private void _updateTimer_Tick(object sender, System.EventArgs e)
        {
            // Stopping the timer first makes each burst of Modified events produce a single
            // rebuild.
            _updateTimer.Stop();
            PopulateListBox();
        }

        private void OnSelectedParameterIndexChanged(object sender, System.EventArgs e)
        {
            if (ParameterSelected != null)
            {
                IParameter param = (_parametersListView.SelectedItems.Count == 1) ? (IParameter)_parametersListView.SelectedItems[0].Tag : null;
                ParameterSelected(this, new SelectedParameterEventArgs(param));
            }
        }
    }
}
