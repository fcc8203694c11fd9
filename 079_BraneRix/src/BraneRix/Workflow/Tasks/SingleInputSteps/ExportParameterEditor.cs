/*
 * A WinForms editor page for an export parameters task: it edits the task's export name, group,
 * output medium and an ordered list of parameter names. Task must be assigned first, because the
 * Workspace and Parameters setters and every handler read _task. Parameters fills the checkbox
 * list of all parameters and checks those the task already names. Load then syncs the medium box,
 * turns on autoUpdate and rebuilds the Selected list from the task. From then on, checking,
 * unchecking and moving items rewrite the task's Parameters array, in list view order, through
 * FillParameters.
 */
using BraneRix.ComponentModel;
using BraneRix.UI.Forms.Controls;
using BraneRix.Workflow.Tasks.Exportables;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace BraneRix.Workflow.Tasks.SingleInputSteps
{
    public class ExportParameterEditor : System.Windows.Forms.UserControl, ITaskPaneActions, IWorkflowTaskEditor, IReceiveInputParameters
    {
        /// <summary>
        /// True only while the Parameters setter pushes values into pcSelection, so any check
        /// events raised then are ignored rather than written back to the task.
        /// </summary>
        private bool isStartUp = false;
        /// <summary>
        /// Stays false until Load; before then the check handler and UpdateSelectedView return at
        /// once.
        /// </summary>
        private bool autoUpdate = false;

        private ExportParametersTask _task;
        /// <summary>
        /// Maps each export type to its position in cbxMedium; it is read both ways, by Load and by
        /// GetExportTypeFromIndex.
        /// </summary>
        private Dictionary<ExportableWorkflowTask.ExportType, int> exportTypeIndex;
        private IWorkspace _workspace;

        private System.ComponentModel.IContainer components = null;
        private ParametersControl pcSelection;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.GroupBox grpParameters;
        private System.Windows.Forms.Label lblMedium;
        private System.Windows.Forms.ComboBox cbxMedium;
        private System.Windows.Forms.TableLayoutPanel tlpHeader;
        private System.Windows.Forms.FlowLayoutPanel flpMedium;
        private System.Windows.Forms.FlowLayoutPanel flpName;
        private System.Windows.Forms.TabControl tabParameters;
        private System.Windows.Forms.TabPage tpAll;
        private System.Windows.Forms.TabPage tpSelected;
        private System.Windows.Forms.ListView lvwSelection;
        private System.Windows.Forms.Button btnMoveDown;
        private System.Windows.Forms.Button btnMoveUp;
        private System.Windows.Forms.ColumnHeader colLabel;
        private System.Windows.Forms.ColumnHeader colDescription;
        private System.Windows.Forms.FlowLayoutPanel flpGroup;
        private System.Windows.Forms.Label lblGroup;
        private System.Windows.Forms.TextBox txtGroup;

        public ExportParameterEditor()
        {
            InitializeComponent();

            exportTypeIndex = new Dictionary<ExportableWorkflowTask.ExportType, int>();

            // Each combo item is added and its index recorded right after, so the two stay in
            // step; a fifth medium would need Add and index 4 together.
            cbxMedium.Items.Add("Text file(s)");
            exportTypeIndex[ExportableWorkflowTask.ExportType.TextFile] = 0;

            cbxMedium.Items.Add("Excel workbook");
            exportTypeIndex[ExportableWorkflowTask.ExportType.Excel] = 1;

            cbxMedium.Items.Add("Access database");
            exportTypeIndex[ExportableWorkflowTask.ExportType.Access] = 2;

            cbxMedium.Items.Add("SQLite database");
            exportTypeIndex[ExportableWorkflowTask.ExportType.SQLite] = 3;
        }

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

        // ITaskPaneActions' later members, answered as the other task pages answer them
        public bool ShowNumber { get { return true; } }
        public bool CanCollapse { get { return true; } }

        public bool Closing()
        {
            return true;
        }

        public void UpdateData()
        {

        }

        public WorkflowTask Task
        {
            get { return _task; }
            // The cast throws if the task is not an ExportParametersTask; setting the text boxes
            // fires their TextChanged handlers, which write the same values back to the task.
            set
            {
                _task = (ExportParametersTask)value;
                txtName.Text = _task.ExportName;
                txtGroup.Text = _task.Group;
            }
        }

        public IWorkspace Workspace
        {
            // The workspace kept here is what UpdateSelectedView uses to resolve parameter names.
            set
            {
                txtName.Text = _task.ExportName;
                txtGroup.Text = _task.Group;
                _workspace = value;
            }
        }

        void txtName_TextChanged(object sender, EventArgs e)
        {
            _task.ExportName = txtName.Text;
        }

        public IParameters Parameters
        {
            set
            {
                isStartUp = true;

                pcSelection.SetParameters(value);

                List<IWorkspaceParameter> selected = new List<IWorkspaceParameter>();
                // Task names that value cannot resolve are left unchecked, but they stay in the
                // task's array.
                foreach (string paramName in _task.Parameters)
                {
                    IWorkspaceParameter p = value.GetByName(paramName);
                    if (p != null)
                    {
                        selected.Add(p);
                    }
                }
                this.pcSelection.SelectedParameters = selected.ToArray();

                isStartUp = false;

                // Does nothing before Load, because autoUpdate is still false then.
                UpdateSelectedView();
            }
        }

        /// <summary>
        /// Checking appends the parameter to the end of the list, so checking C with [A, B] shown
        /// gives [A, B, C]. Unchecking removes the item whose Tag is that same parameter object.
        /// Either way, FillParameters then saves the new order.
        /// </summary>
        void pcSelection_ParameterSelectionChanged(object sender, BraneRix.UI.Forms.Controls.ParametersControl.SelectedParameterStateEventArgs e)
        {
            if (isStartUp || !autoUpdate)
                return;

            IWorkspaceParameter param = e.Parameter;
            if (e.State)
            {
                ListViewItem item = new ListViewItem()
                {
                    Text = param.Label,
                    Tag = param
                };
                item.SubItems.Add(param.Description);
                lvwSelection.Items.Add(item);
            }
            else
            {
                ListViewItem item = lvwSelection.Items.OfType<ListViewItem>().Where(x => x.Tag is IWorkspaceParameter).FirstOrDefault(x => ((IWorkspaceParameter)x.Tag) == param);
                if (item != null)
                    item.Remove();
            }

            FillParameters();
        }

        void pcSelection_SelectedParametersChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Rebuilds the list in the task's stored order, resolving each name through the
        /// workspace's application parameters and skipping names that are not found. BeginUpdate
        /// and EndUpdate hold repainting until the list is complete.
        /// </summary>
        private void UpdateSelectedView()
        {
            if (isStartUp || !autoUpdate)
                return;

            lvwSelection.BeginUpdate();
            lvwSelection.Items.Clear();

            IEnumerable<IWorkspaceParameter> selected = _task.Parameters
                .Select(x => _workspace.Application.Parameters.GetByName(x))
                .Where(x => x != null);

            foreach (IWorkspaceParameter param in selected)
            {
                ListViewItem item = new ListViewItem()
                {
                    Text = param.Label,
                    Tag = param
                };
                item.SubItems.Add(param.Description);
                lvwSelection.Items.Add(item);
            }

            lvwSelection.EndUpdate();
        }

        void ExportParameterEditor_Load(object sender, EventArgs e)
        {
            // The dictionary indexer throws if the task's medium is not one of the four mapped
            // types. Selecting fires cbxMedium_SelectedIndexChanged, which writes the medium back
            // and sets txtGroup's enabled state. That happens before autoUpdate is turned on.
            cbxMedium.SelectedIndex = exportTypeIndex[_task.ExportMedium];
            autoUpdate = true;
            UpdateSelectedView();
        }

        /// <summary>
        /// Reverse lookup of exportTypeIndex; an index with no match, such as -1 when nothing is
        /// selected, falls back to TextFile.
        /// </summary>
        private ExportableWorkflowTask.ExportType GetExportTypeFromIndex(int index)
        {
            foreach (ExportableWorkflowTask.ExportType type in exportTypeIndex.Keys)
            {
                if (exportTypeIndex[type] == index)
                {
                    return type;
                }
            }

            return ExportableWorkflowTask.ExportType.TextFile;
        }

        void cbxMedium_SelectedIndexChanged(object sender, EventArgs e)
        {
            _task.ExportMedium = GetExportTypeFromIndex(cbxMedium.SelectedIndex);
            // A group can be edited only for the Excel, Access and SQLite media.
            txtGroup.Enabled = _task.ExportMedium != ExportableWorkflowTask.ExportType.TextFile;
        }

        void btnMoveUp_Click(object sender, EventArgs e)
        {
            if (lvwSelection.SelectedItems.Count <= 0)
                return;

            // MultiSelect is off, so the first selected item is the only one.
            ListViewItem item = lvwSelection.SelectedItems[0];
            int index = item.Index;
            // An item already at index 0 is put back at 0; an item at 2 is reinserted at 1.
            index = Math.Max(0, index - 1);
            item.Remove();
            lvwSelection.Items.Insert(index, item);
            FillParameters();
        }

        /// <summary>
        /// Every item's Tag holds the IWorkspaceParameter it shows, so the task's array becomes
        /// those parameters' names in the list's current order.
        /// </summary>
        private void FillParameters()
        {
            _task.Parameters = lvwSelection.Items.OfType<ListViewItem>()
                .Select(x => x.Tag as IWorkspaceParameter)
                .Select(x => x.GetName())
                .ToArray();
        }

        void btnMoveDown_Click(object sender, EventArgs e)
        {
            if (lvwSelection.SelectedItems.Count <= 0)
                return;

            ListViewItem item = lvwSelection.SelectedItems[0];
            int index = item.Index;
            // The bound is taken before removal: with three items, the item at 1 is removed and
            // reinserted at 2, which puts it at the end. The last item is put back where it was.
            index = Math.Min(lvwSelection.Items.Count - 1, index + 1);
            item.Remove();
            lvwSelection.Items.Insert(index, item);
            FillParameters();
        }

        void lvwSelection_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The move buttons start disabled and are enabled only while an item is selected.
            bool hasItems = lvwSelection.SelectedItems.Count > 0;
            btnMoveDown.Enabled = hasItems;
            btnMoveUp.Enabled = hasItems;
        }

        void txtGroup_TextChanged(object sender, EventArgs e)
        {
            _task.Group = txtGroup.Text;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and subscribes the handlers above. pcSelection's ParameterCheckChanged
        /// goes to pcSelection_ParameterSelectionChanged, and Load goes to
        /// ExportParameterEditor_Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.grpParameters = new System.Windows.Forms.GroupBox();
            this.tabParameters = new System.Windows.Forms.TabControl();
            this.tpAll = new System.Windows.Forms.TabPage();
            this.pcSelection = new ParametersControl();
            this.tpSelected = new System.Windows.Forms.TabPage();
            this.btnMoveDown = new System.Windows.Forms.Button();
            this.btnMoveUp = new System.Windows.Forms.Button();
            this.lvwSelection = new System.Windows.Forms.ListView();
            this.colLabel = new System.Windows.Forms.ColumnHeader();
            this.colDescription = new System.Windows.Forms.ColumnHeader();
            this.lblMedium = new System.Windows.Forms.Label();
            this.cbxMedium = new System.Windows.Forms.ComboBox();
            this.tlpHeader = new System.Windows.Forms.TableLayoutPanel();
            this.flpMedium = new System.Windows.Forms.FlowLayoutPanel();
            this.flpName = new System.Windows.Forms.FlowLayoutPanel();
            this.flpGroup = new System.Windows.Forms.FlowLayoutPanel();
            this.lblGroup = new System.Windows.Forms.Label();
            this.txtGroup = new System.Windows.Forms.TextBox();
            this.grpParameters.SuspendLayout();
            this.tabParameters.SuspendLayout();
            this.tpAll.SuspendLayout();
            this.tpSelected.SuspendLayout();
            this.tlpHeader.SuspendLayout();
            this.flpMedium.SuspendLayout();
            this.flpName.SuspendLayout();
            this.flpGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(3, 6);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(73, 13);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "Export name:";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(82, 2);
            this.txtName.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(157, 21);
            this.txtName.TabIndex = 1;
            this.txtName.TextChanged += new System.EventHandler(this.txtName_TextChanged);
            // 
            // grpParameters
            // 
            this.grpParameters.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.grpParameters.Controls.Add(this.tabParameters);
            this.grpParameters.Location = new System.Drawing.Point(12, 33);
            this.grpParameters.Name = "grpParameters";
            this.grpParameters.Size = new System.Drawing.Size(843, 355);
            this.grpParameters.TabIndex = 1;
            this.grpParameters.TabStop = false;
            this.grpParameters.Text = "Parameters";
            // 
            // tabParameters
            // 
            this.tabParameters.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tabParameters.Controls.Add(this.tpAll);
            this.tabParameters.Controls.Add(this.tpSelected);
            this.tabParameters.Location = new System.Drawing.Point(7, 21);
            this.tabParameters.Name = "tabParameters";
            this.tabParameters.SelectedIndex = 0;
            this.tabParameters.Size = new System.Drawing.Size(830, 328);
            this.tabParameters.TabIndex = 0;
            // 
            // tpAll
            // 
            this.tpAll.Controls.Add(this.pcSelection);
            this.tpAll.Location = new System.Drawing.Point(4, 22);
            this.tpAll.Name = "tpAll";
            this.tpAll.Padding = new System.Windows.Forms.Padding(3);
            this.tpAll.Size = new System.Drawing.Size(822, 302);
            this.tpAll.TabIndex = 0;
            this.tpAll.Text = "All parameters";
            this.tpAll.UseVisualStyleBackColor = true;
            // 
            // pcSelection
            // 
            this.pcSelection.CheckBoxes = true;
            this.pcSelection.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pcSelection.Location = new System.Drawing.Point(3, 3);
            this.pcSelection.Name = "pcSelection";
            this.pcSelection.SelectedParameters = new IWorkspaceParameter[0];
            this.pcSelection.Size = new System.Drawing.Size(816, 296);
            this.pcSelection.TabIndex = 0;
            this.pcSelection.ParameterCheckChanged += new System.EventHandler<ParametersControl.SelectedParameterStateEventArgs>(this.pcSelection_ParameterSelectionChanged);
            this.pcSelection.SelectedParametersChanged += new System.EventHandler(this.pcSelection_SelectedParametersChanged);
            // 
            // tpSelected
            // 
            this.tpSelected.Controls.Add(this.btnMoveDown);
            this.tpSelected.Controls.Add(this.btnMoveUp);
            this.tpSelected.Controls.Add(this.lvwSelection);
            this.tpSelected.Location = new System.Drawing.Point(4, 22);
            this.tpSelected.Name = "tpSelected";
            this.tpSelected.Padding = new System.Windows.Forms.Padding(3);
            this.tpSelected.Size = new System.Drawing.Size(822, 302);
            this.tpSelected.TabIndex = 1;
            this.tpSelected.Text = "Selected parameters";
            this.tpSelected.UseVisualStyleBackColor = true;
            // 
            // btnMoveDown
            // 
            this.btnMoveDown.Enabled = false;
            this.btnMoveDown.Image = AssetResources.aqq();
            this.btnMoveDown.Location = new System.Drawing.Point(47, 270);
            this.btnMoveDown.Name = "btnMoveDown";
            this.btnMoveDown.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.btnMoveDown.Size = new System.Drawing.Size(34, 26);
            this.btnMoveDown.TabIndex = 2;
            this.btnMoveDown.UseVisualStyleBackColor = true;
            this.btnMoveDown.Click += new System.EventHandler(this.btnMoveDown_Click);
            // 
            // btnMoveUp
            // 
            this.btnMoveUp.Enabled = false;
            this.btnMoveUp.Image = AssetResources.uo();
            this.btnMoveUp.Location = new System.Drawing.Point(7, 270);
            this.btnMoveUp.Name = "btnMoveUp";
            this.btnMoveUp.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.btnMoveUp.Size = new System.Drawing.Size(34, 26);
            this.btnMoveUp.TabIndex = 1;
            this.btnMoveUp.UseVisualStyleBackColor = true;
            this.btnMoveUp.Click += new System.EventHandler(this.btnMoveUp_Click);
            // 
            // lvwSelection
            // 
            this.lvwSelection.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lvwSelection.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                this.colLabel,
                this.colDescription});
            this.lvwSelection.HideSelection = false;
            this.lvwSelection.Location = new System.Drawing.Point(6, 6);
            this.lvwSelection.MultiSelect = false;
            this.lvwSelection.Name = "lvwSelection";
            this.lvwSelection.Size = new System.Drawing.Size(810, 258);
            this.lvwSelection.TabIndex = 0;
            this.lvwSelection.UseCompatibleStateImageBehavior = false;
            this.lvwSelection.View = System.Windows.Forms.View.Details;
            this.lvwSelection.SelectedIndexChanged += new System.EventHandler(this.lvwSelection_SelectedIndexChanged);
            // 
            // colLabel
            // 
            this.colLabel.Text = "Label";
            this.colLabel.Width = 274;
            // 
            // colDescription
            // 
            this.colDescription.Text = "Description";
            this.colDescription.Width = 414;
            // 
            // lblMedium
            // 
            this.lblMedium.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblMedium.AutoSize = true;
            this.lblMedium.Location = new System.Drawing.Point(3, 7);
            this.lblMedium.Name = "lblMedium";
            this.lblMedium.Size = new System.Drawing.Size(82, 13);
            this.lblMedium.TabIndex = 0;
            this.lblMedium.Text = "Export medium:";
            // 
            // cbxMedium
            // 
            this.cbxMedium.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxMedium.FormattingEnabled = true;
            this.cbxMedium.Location = new System.Drawing.Point(91, 3);
            this.cbxMedium.Name = "cbxMedium";
            this.cbxMedium.Size = new System.Drawing.Size(174, 21);
            this.cbxMedium.TabIndex = 1;
            this.cbxMedium.SelectedIndexChanged += new System.EventHandler(this.cbxMedium_SelectedIndexChanged);
            // 
            // tlpHeader
            // 
            this.tlpHeader.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tlpHeader.ColumnCount = 3;
            this.tlpHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpHeader.Controls.Add(this.flpMedium, 2, 0);
            this.tlpHeader.Controls.Add(this.flpName, 0, 0);
            this.tlpHeader.Controls.Add(this.flpGroup, 1, 0);
            this.tlpHeader.Location = new System.Drawing.Point(12, 3);
            this.tlpHeader.Name = "tlpHeader";
            this.tlpHeader.RowCount = 1;
            this.tlpHeader.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpHeader.Size = new System.Drawing.Size(837, 30);
            this.tlpHeader.TabIndex = 0;
            // 
            // flpMedium
            // 
            this.flpMedium.AutoSize = true;
            this.flpMedium.Controls.Add(this.lblMedium);
            this.flpMedium.Controls.Add(this.cbxMedium);
            this.flpMedium.Location = new System.Drawing.Point(466, 3);
            this.flpMedium.Name = "flpMedium";
            this.flpMedium.Size = new System.Drawing.Size(268, 24);
            this.flpMedium.TabIndex = 2;
            // 
            // flpName
            // 
            this.flpName.AutoSize = true;
            this.flpName.Controls.Add(this.lblName);
            this.flpName.Controls.Add(this.txtName);
            this.flpName.Location = new System.Drawing.Point(3, 3);
            this.flpName.Name = "flpName";
            this.flpName.Size = new System.Drawing.Size(242, 24);
            this.flpName.TabIndex = 0;
            // 
            // flpGroup
            // 
            this.flpGroup.AutoSize = true;
            this.flpGroup.Controls.Add(this.lblGroup);
            this.flpGroup.Controls.Add(this.txtGroup);
            this.flpGroup.Location = new System.Drawing.Point(251, 3);
            this.flpGroup.Name = "flpGroup";
            this.flpGroup.Size = new System.Drawing.Size(209, 24);
            this.flpGroup.TabIndex = 1;
            // 
            // lblGroup
            // 
            this.lblGroup.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblGroup.AutoSize = true;
            this.lblGroup.Location = new System.Drawing.Point(3, 6);
            this.lblGroup.Name = "lblGroup";
            this.lblGroup.Size = new System.Drawing.Size(40, 13);
            this.lblGroup.TabIndex = 0;
            this.lblGroup.Text = "Group:";
            // 
            // txtGroup
            // 
            this.txtGroup.Location = new System.Drawing.Point(49, 2);
            this.txtGroup.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txtGroup.Name = "txtGroup";
            this.txtGroup.Size = new System.Drawing.Size(157, 21);
            this.txtGroup.TabIndex = 1;
            this.txtGroup.TextChanged += new System.EventHandler(this.txtGroup_TextChanged);
            // 
            // ExportParameterEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tlpHeader);
            this.Controls.Add(this.grpParameters);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.Name = "ExportParameterEditor";
            this.Size = new System.Drawing.Size(858, 391);
            this.Load += new System.EventHandler(this.ExportParameterEditor_Load);
            this.grpParameters.ResumeLayout(false);
            this.tabParameters.ResumeLayout(false);
            this.tpAll.ResumeLayout(false);
            this.tpSelected.ResumeLayout(false);
            this.tlpHeader.ResumeLayout(false);
            this.tlpHeader.PerformLayout();
            this.flpMedium.ResumeLayout(false);
            this.flpMedium.PerformLayout();
            this.flpName.ResumeLayout(false);
            this.flpName.PerformLayout();
            this.flpGroup.ResumeLayout(false);
            this.flpGroup.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
