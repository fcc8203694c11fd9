/*
 * Edits a BoutTask. It lists event classes that have scoring events next to user-defined bout
 * groups, and lets the user tick groups, choose duration statistics and set the export name, group
 * and medium. The Task setter stores the task. The Workspace setter then fills the list from the
 * workspace and mirrors the task's groups and statistics into the controls under the
 * m_HandledChanged guard. After that, each check or statistic change writes into the task and
 * rebuilds the application's BoutParameters from the current ticks, and Closing clears them again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.Workflow.Tasks.Exportables;

namespace BraneRix.Workflow.Tasks
{
    public partial class BoutTaskEditor : UserControl, ITaskPaneActions, IWorkflowTaskEditor
    {
        /// <summary>
        /// The task being edited, set through Task and cast to BoutTask; every handler that writes
        /// to it needs Task set first.
        /// </summary>
        BoutTask m_Task;
        /// <summary>
        /// Supplies the event classes for the list, the context for the group dialogs and the
        /// application parameter list that ClearOldBoutParameter rewrites.
        /// </summary>
        IWorkspace m_Workspace;

        /// <summary>
        /// True while CompleteControls pushes task state into the controls, so the check handlers
        /// return early instead of writing that same state back into the task.
        /// </summary>
        bool m_HandledChanged = false;

        /// <summary>
        /// Maps export type to combo box index; the constructor adds each entry right after the
        /// matching combo item, so the numbers equal item positions, TextFile 0 up to SQLite 3.
        /// </summary>
        Dictionary<ExportableWorkflowTask.ExportType, int> m_TypesToIndex;

        #region ITaskPaneActions member
        // ITaskPaneActions' later members, answered as the other task pages answer them
        public bool ShowNumber { get { return true; } }
        public bool CanCollapse { get { return true; } }

        public bool CanClose
        {
            get { return true; }
        }

        public bool HasInfo
        {
            get { return false; }
        }

        public int HelpID
        {
            get { return 0; }
        }

        /// <summary>
        /// Always returns true, so closing is never refused here; it needs m_Workspace set, since
        /// it reads its Application.
        /// </summary>
        public bool Closing()
        {
            //removing these from the global parameter list
            ClearOldBoutParameter(m_Workspace.Application.Parameters); 
            return true;
        }

        #endregion

        #region IWorkflowTaskEditor Members

        public WorkflowTask Task
        {
            get
            {
                return m_Task;
            }

            set
            {
                // The cast throws InvalidCastException for any other WorkflowTask type. Setting
                // the text boxes raises their TextChanged handlers, which write the same values
                // back into the task.
                m_Task = (BoutTask)value;
                m_ExportNameTextBox.Text = m_Task.ExportName;
                m_GroupTextBox.Text = m_Task.Group;
            }
        }

        /// <summary>
        /// Mirrors the task into the controls. A stored group with exactly one marker type whose
        /// name matches a class row, ignoring case, checks that row and takes over its Tag, while
        /// any other group gets a new row. For example, a one-type group named "Rest" ticks the
        /// existing "Rest" class row, but a two-type group is always added as its own row. Does
        /// nothing if the task is not yet set.
        /// </summary>
        void CompleteControls()
        {
            // Suppresses the ItemChecked and CheckedChanged handlers while checks are set below,
            // so loading neither hands the groups to the task again nor rebuilds parameters.
            m_HandledChanged = true;

            if (m_Task != null)
            {
                foreach (BoutGroup bg in m_Task.GetGroups())
                {
                    bool foundExisting = false;
                    if (bg.Types.Length == 1)
                    {
                        foreach (ListViewItem lvi in m_YGroupListView.Items)
                        {
                            // Every matching row is checked, not just the first, since the loop
                            // does not stop on a match.
                            if (string.Compare(bg.Name, lvi.Text, StringComparison.CurrentCultureIgnoreCase) == 0)
                            {
                                lvi.Checked = true;
                                lvi.Tag = bg;

                                foundExisting = true;
                            }
                        }
                    }

                    if (!foundExisting)
                    {
                        ListViewItem newLVI = new ListViewItem();
                        this.SetupListViewItem(bg, newLVI);
                    }
                }
                // Each statistic box is set from the task; the guard keeps these assignments from
                // calling SetStatisticsUsed.
                m_CheckBoxCount.Checked = m_Task.StatisticsUsed(BoutParameter.BoutStatisitc.Count);
                m_CheckBoxAvgHgt.Checked = m_Task.StatisticsUsed(BoutParameter.BoutStatisitc.AverageDuration);
                m_CheckBoxIncludeDuration.Checked = m_Task.StatisticsUsed(BoutParameter.BoutStatisitc.MedianDuration);
                m_CheckBoxMin.Checked = m_Task.StatisticsUsed(BoutParameter.BoutStatisitc.MinimumDuration);
                m_CheckBoxMax.Checked = m_Task.StatisticsUsed(BoutParameter.BoutStatisitc.MaximumDuration);
                m_CheckBoxSD.Checked = m_Task.StatisticsUsed(BoutParameter.BoutStatisitc.SDDuration);
            }
            
            m_HandledChanged = false;
        }

        public IWorkspace Workspace
        {
            set
            {
                // PopulateGroupList must run before CompleteControls so that the class rows exist
                // for the name matching there.
                m_Workspace = value;
                PopulateGroupList();
                CompleteControls();
            }
        }

        void OnBoutTaskEditorLoad(object sender, EventArgs e)
        {
            // Selects the combo entry for the task's medium, which runs
            // OnComboBoxExportTypeSelectedIndexChanged and sets whether the Group box is enabled;
            // Task must be set before the control loads.
            m_ComboBoxExportType.SelectedIndex = m_TypesToIndex[m_Task.ExportMedium];
        }

        private void PopulateGroupList()
        {
            if (m_Workspace != null)
            {
                // Only classes reporting scoring events get rows.
                foreach (IMarkerClass imc in m_Workspace.Application.Events.Groups)
                {
                    if (imc.HasScoringEvents)
                    {
                        AddClassToList(imc);
                    }
                    
                }
            }
        }

        /// <summary>
        /// Adds one row per marker type of the class: its label as the name, the type's text in the
        /// second column and the IMarkerTypeInfo itself as Tag, which marks the row as a plain
        /// class row until it is first toggled. A null class is ignored.
        /// </summary>
        void AddClassToList(IMarkerClass imc)
        {
            if (imc != null)
            {
                foreach (IMarkerTypeInfo newInfo in imc.Types)
                {
                    ListViewItem newLVI = new ListViewItem();
                    newLVI.Text = newInfo.Properties.Label;
                    newLVI.SubItems.Add(newInfo.Type.ToString());
                    newLVI.Tag = newInfo;
                    newLVI.Group = m_YGroupListView.Groups["m_YSensorGroup"];

                    m_YGroupListView.Items.Add(newLVI);
                }
            }
        }
        #endregion


        #region USER INTERFACE
        void OnAddButtonClick(object sender, EventArgs e)
        {
            // Null as the second argument opens the dialog with no existing group; anything but OK
            // leaves the list unchanged.
            using (var dlg = new BoutGroupDialog(m_Workspace, null))
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    BoutGroup newGroup = new BoutGroup(dlg.GroupName, dlg.MarkerTypes);
                    ListViewItem newLVI = new ListViewItem();
                    SetupListViewItem(newGroup, newLVI);
                }
            }
        }

        /// <summary>
        /// Fills a row from a group. It serves both fresh rows and the selected row reused after an
        /// edit; the row ends checked, tagged with the group and placed in the user group section,
        /// and is added to the list only if it is not in one yet.
        /// </summary>
        void SetupListViewItem(BoutGroup group, ListViewItem newLVI)
        {
            if (newLVI.ListView != null)
            {
                // Unchecking first lets ItemChecked take the old group out of the task.
                newLVI.Checked = false;
            }
            newLVI.Text = group.Name;
            // An edited item has its description column replaced; a new item gains one.
            if (newLVI.SubItems.Count > 1)
            {
                newLVI.SubItems[1].Text = group.Description();
            }
            else
            {
                newLVI.SubItems.Add(group.Description());
            }
            newLVI.Group = m_YGroupListView.Groups["m_YGroupGroup"];
            newLVI.Tag = group;
            // For a row already in the list, this check goes through ItemChecked, which hands the
            // new group to the task and rebuilds the parameters unless m_HandledChanged is set.
            newLVI.Checked = true;
            if (newLVI.ListView == null)
            {
                m_YGroupListView.Items.Add(newLVI);
            }
        }

        void OnEditButtonClick(object sender, EventArgs e)
        {
            // Only rows whose Tag is a BoutGroup can be edited; with MultiSelect off,
            // SelectedItems[0] is the single selected row.
            if (m_YGroupListView.SelectedItems.Count > 0 &&
                m_YGroupListView.SelectedItems[0].Tag is BoutGroup)
            {
                using (var dlg = new BoutGroupDialog(m_Workspace,
                                        m_YGroupListView.SelectedItems[0].Tag as BoutGroup
                                        ))
                {
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        // A new BoutGroup is built from the dialog's results rather than changing
                        // the old one, and the same row is refilled with it.
                        BoutGroup newGroup = new BoutGroup(dlg.GroupName, dlg.MarkerTypes);
                        this.SetupListViewItem(newGroup, m_YGroupListView.SelectedItems[0]);
                    }
                }
            }
        }

        void OnRemoveButtonClick(object sender, EventArgs e)
        {
            if (m_YGroupListView.SelectedItems.Count > 0 &&
                m_YGroupListView.SelectedItems[0].Tag is BoutGroup)
            {
                // Unchecking while the row is still listed runs OnGroupClassCheckChanged, and its
                // parameter rebuild already skips this now-unchecked row.
                m_YGroupListView.SelectedItems[0].Checked = false;
                m_YGroupListView.SelectedItems[0].Remove();
            }
        }

        /// <summary>
        /// Edit and Delete are enabled only for a selected row holding a BoutGroup: a user group,
        /// or a class row whose Tag was converted when it was first toggled.
        /// </summary>
        void OnYGroupListViewSelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_YGroupListView.SelectedItems.Count > 0)
            {
                if (m_YGroupListView.SelectedItems[0].Tag is BoutGroup)
                {
                    this.m_YEditButton.Enabled = true;
                    this.m_YDeleteButton.Enabled = true;
                }
                else
                {
                    this.m_YEditButton.Enabled = false;
                    this.m_YDeleteButton.Enabled = false;
                }
            }
            else
            {
                this.m_YEditButton.Enabled = false;
                this.m_YDeleteButton.Enabled = false;
            }
        }

        /// <summary>
        /// Keeps the task and the parameter list in step with one row's check. On the first toggle,
        /// a class row's IMarkerTypeInfo Tag is replaced with a single-type BoutGroup named after
        /// the row, so later toggles and Edit or Delete see that same group. A checked row passes
        /// its group to AddGroup, an unchecked one to AddGroupInternal, and the BoutParameters are
        /// then rebuilt.
        /// </summary>
        void OnGroupClassCheckChanged(object sender, ItemCheckedEventArgs e)
        {
            if (m_HandledChanged)
            {
                return;
            }

            if (m_Task != null)
            {
                BoutGroup bg = e.Item.Tag as BoutGroup;

                if (e.Item.Tag is IMarkerTypeInfo)
                {
                    bg = new BoutGroup(e.Item.Text, ((IMarkerTypeInfo)e.Item.Tag).Type);
                    e.Item.Tag = bg;
                }
                if (e.Item.Checked)
                {
                    m_Task.AddGroup(bg);
                }
                else
                {
                    m_Task.AddGroupInternal(bg);
                }
                ClearOldBoutParameter();
            }
        }

        /// <summary>
        /// Each statistic handler has this shape: skip while CompleteControls runs, otherwise
        /// record the box's state in the task and rebuild the BoutParameters to match the new set
        /// of statistics.
        /// </summary>
        void OnAverageDurationCheckChanged(object sender, EventArgs e)
        {
            if (m_HandledChanged)
            {
                return;
            }

            if (m_Task != null)
            {
                m_Task.SetStatisticsUsed(BoutParameter.BoutStatisitc.AverageDuration, m_CheckBoxAvgHgt.Checked);
                ClearOldBoutParameter();
            }
        }

        void OnMedianDurationCheckChanged(object sender, EventArgs e)
        {
            if (m_HandledChanged)
            {
                return;
            }

            if (m_Task != null)
            {
                m_Task.SetStatisticsUsed(BoutParameter.BoutStatisitc.MedianDuration, m_CheckBoxIncludeDuration.Checked);
                ClearOldBoutParameter();
            }
        }

        void OnMinimumDurationCheckChanged(object sender, EventArgs e)
        {
            if (m_HandledChanged)
            {
                return;
            }

            if (m_Task != null)
            {
                m_Task.SetStatisticsUsed(BoutParameter.BoutStatisitc.MinimumDuration, m_CheckBoxMin.Checked);
                ClearOldBoutParameter();
            }
        }

        void OnMaximumDurationCheckChanged(object sender, EventArgs e)
        {
            if (m_HandledChanged)
            {
                return;
            }

            if (m_Task != null)
            {
                m_Task.SetStatisticsUsed(BoutParameter.BoutStatisitc.MaximumDuration, m_CheckBoxMax.Checked);
                ClearOldBoutParameter();
            }
        }

        void OnSDDurationCheckChanged(object sender, EventArgs e)
        {
            if (m_HandledChanged)
            {
                return;
            }

            if (m_Task != null)
            {
                m_Task.SetStatisticsUsed(BoutParameter.BoutStatisitc.SDDuration, m_CheckBoxSD.Checked);
                ClearOldBoutParameter();
            }
        }

        void OnCountCheckChanged(object sender, EventArgs e)
        {
            if (m_HandledChanged)
            {
                return;
            }

            if (m_Task != null)
            {
                m_Task.SetStatisticsUsed(BoutParameter.BoutStatisitc.Count, m_CheckBoxCount.Checked);
                ClearOldBoutParameter();
            }
        }

        void OnExportNameChanged(object sender, EventArgs e)
        {
            // There is no null check here, so the text box must not change before Task is set; the
            // Task setter's own assignment lands here and writes the value back unchanged.
            m_Task.ExportName = m_ExportNameTextBox.Text;
        }

        void OnComboBoxExportTypeSelectedIndexChanged(object sender, EventArgs e)
        {
            m_Task.ExportMedium = ExportTypeFromInteger(m_ComboBoxExportType.SelectedIndex);
            // The group name box is disabled for text file export and enabled for every other
            // medium.
            m_GroupTextBox.Enabled = !(m_Task.ExportMedium == ExportableWorkflowTask.ExportType.TextFile);
        }

        /// <summary>
        /// Does a reverse lookup of m_TypesToIndex by value, so index 2 gives Access. Any index
        /// with no entry, such as -1 when nothing is selected, falls back to TextFile.
        /// </summary>
        ExportableWorkflowTask.ExportType ExportTypeFromInteger(int idx)
        {
            foreach (ExportableWorkflowTask.ExportType key in m_TypesToIndex.Keys)
            {
                if (m_TypesToIndex[key] == idx)
                {
                    return key;
                }
            }

            return ExportableWorkflowTask.ExportType.TextFile;
        }
        void OnGroupNameChanged(object sender, EventArgs e)
        {
            m_Task.Group = m_GroupTextBox.Text;
        }

        public BoutTaskEditor()
        {
            InitializeComponent();

            // These are the row sections that AddClassToList and SetupListViewItem look up by
            // these keys.
            m_YGroupListView.Groups.Add("m_YSensorGroup", "m_YSensorGroup");
            m_YGroupListView.Groups.Add("m_YGroupGroup", "m_YGroupGroup");
            // Each combo item is added right before its index entry, so an entry's number must
            // match the item's position; adding a medium means adding both in the same order.
            m_TypesToIndex = new Dictionary<ExportableWorkflowTask.ExportType, int>();

            m_ComboBoxExportType.Items.Add("Text File");
            m_TypesToIndex[ExportableWorkflowTask.ExportType.TextFile] = 0;

            m_ComboBoxExportType.Items.Add("Excel File");
            m_TypesToIndex[ExportableWorkflowTask.ExportType.Excel] = 1;

            m_ComboBoxExportType.Items.Add("Access File");
            m_TypesToIndex[ExportableWorkflowTask.ExportType.Access] = 2;

            m_ComboBoxExportType.Items.Add("SQLite File");
            m_TypesToIndex[ExportableWorkflowTask.ExportType.SQLite] = 3;
        }

        #endregion

        #region private void routines
        /// <summary>
        /// Removes every BoutParameter from the given global parameter list.
        /// </summary>
        /// <param name="globalParameters"></param>
        private void ClearOldBoutParameter(IParameters globalParameters)
        {
            // Matches are gathered into a separate list first, so the parameter collection is not
            // changed while it is being enumerated.
            var boutParametersToRemove = new List<IWorkspaceParameter>();
            foreach (IWorkspaceParameter wp_Global in globalParameters)
            {
                if (wp_Global is BoutParameter)
                {
                    boutParametersToRemove.Add(wp_Global);
                }
            }
            foreach (IWorkspaceParameter wp_Global in boutParametersToRemove)
            {
                globalParameters.Remove(wp_Global);
            }
        }

        /// <summary>
        /// Removes the old BoutParameters from the global parameter list and adds
        /// one for each checked group and each selected statistic.
        /// </summary>
        private void ClearOldBoutParameter()
        {
            // With no workspace there is no parameter list to rebuild, so changes made before
            // Workspace is set reach only the task.
            if (m_Workspace == null)
            {
                return;
            }

            IParameters globalParameters = m_Workspace.Application.Parameters;
            ClearOldBoutParameter(globalParameters);

            // Each checked row adds one BoutParameter per ticked statistic, in the order average,
            // median, count, minimum, maximum, SD. For example, two checked rows with three ticked
            // boxes give six parameters.
            foreach (ListViewItem lvi in m_YGroupListView.Items)
            {
                if (lvi.Checked)
                {
                    BoutGroup bg = lvi.Tag as BoutGroup;
                    // A row still tagged with IMarkerTypeInfo gets a temporary single-type group
                    // here, though its Tag is left as it is; rows whose Tag is neither type are
                    // skipped.
                    if (lvi.Tag is IMarkerTypeInfo)
                    {
                        IMarkerTypeInfo info = lvi.Tag as IMarkerTypeInfo;
                        bg = new BoutGroup(lvi.Text, info.Type);
                    }

                    if (bg != null)
                    {
                        if (m_CheckBoxAvgHgt.Checked)
                        {
                            globalParameters.Add(new BoutParameter(bg, BoutParameter.BoutStatisitc.AverageDuration));
                        }
                        if (m_CheckBoxIncludeDuration.Checked)
                        {
                            globalParameters.Add(new BoutParameter(bg, BoutParameter.BoutStatisitc.MedianDuration));
                        }
                        if (m_CheckBoxCount.Checked)
                        {
                            globalParameters.Add(new BoutParameter(bg, BoutParameter.BoutStatisitc.Count));
                        }
                        if (m_CheckBoxMin.Checked)
                        {
                            globalParameters.Add(new BoutParameter(bg, BoutParameter.BoutStatisitc.MinimumDuration));
                        }
                        if (m_CheckBoxMax.Checked)
                        {
                            globalParameters.Add(new BoutParameter(bg, BoutParameter.BoutStatisitc.MaximumDuration));
                        }
                        if (m_CheckBoxSD.Checked)
                        {
                            globalParameters.Add(new BoutParameter(bg, BoutParameter.BoutStatisitc.SDDuration));
                        }
                    }
                }
            }
        }
        #endregion
    }
}
