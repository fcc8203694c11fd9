/*
 * Shows bio-calibration procedures and steps in two list views on a settings page, letting the
 * user add, edit, view or remove them through modal dialogs. InitializeSettings fills both lists
 * from the injected manager, and every later change lives only in the list items, each of which
 * carries its domain object in Tag. OnApply reads those Tag objects back and hands both arrays to
 * the manager in one save call. Items marked global are read-only and cannot be removed unless the
 * application runs in admin mode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.CommonStyles;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUI;
using BraneRix.UI.Forms.Controls;
using Strings = Lorvitor.CommonStrings.Strings;
using Constants = Lorvitor.ComponentModel.Constants;

namespace BraneRix.UI.Forms.Settings
{
    public class BioCalibrationPage : SettingsPage
    {
        /// <summary>
        /// Source of the loaded procedures and steps and target of the combined save; set once in
        /// the constructor and used by InitializeSettings and OnApply.
        /// </summary>
        private readonly IBioCalibrationManager _bioCalibrationManager;
        private System.ComponentModel.IContainer components;
        private ErrorProvider _errorProvider;
        private FlowLayoutPanel flowLayoutPanel3;
        private Button _removeProcedureButton;
        private Button _editProcedureButton;
        private Button _addProcedureButton;
        private ListView _procedureListView;
        private ColumnHeader columnHeader1;
        private Label label2;
        private FlowLayoutPanel flowLayoutPanel1;
        private Button _removeStepButton;
        private Button _editStepButton;
        private Button _addStepButton;
        private ListView _stepsListView;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private Label label1;
        private LabelWithUnderline labelWithUnderline1;
        private LabelWithUnderline _autoSaveLabel;

        /// <summary>
        /// The manager is stored before InitializeComponent so it is in place before any
        /// designer-wired event can fire.
        /// </summary>
        public BioCalibrationPage(IBioCalibrationManager bioCalibrationManager) 
        {
            _bioCalibrationManager = bioCalibrationManager;

            InitializeComponent();
        }

        public override string Heading => global::Lorvitor.CommonStrings.Strings.BioCalibration;

        public override Image Image => global::Lorvitor.CommonImages.Images.Rulers_32;

        /// <summary>
        /// Saves exactly what the list views hold at this moment, including unsaved dialog edits
        /// and removals. Steps and procedures are gathered first and then passed together, so the
        /// manager always receives both sets in one call.
        /// </summary>
        public override Task OnApply()
        {
            var steps = GetSteps();
            var procedures = GetProcedures();

            _bioCalibrationManager.SaveProceduresAndSteps(procedures, steps);

            return Task.CompletedTask;
        }

        /// <summary>
        /// Procedures load before steps; if LoadProcedures throws, PopulateSteps never runs and the
        /// steps list keeps its earlier contents, while the error text is shown in a message box
        /// instead of propagating.
        /// </summary>
        protected override Task InitializeSettings()
        {
            try
            {
                PopulateProcedures();
                PopulateSteps();
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show(this, global::Lorvitor.CommonStrings.Strings.BioCalibration_FailedToInitializeSettings + ": " + ex.Message, global::Lorvitor.CommonStrings.Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return Task.CompletedTask;
        }

        private void BioCalibrationPage_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Rebuilds the step set from the Tag of each list item, skipping any item whose Tag is not
        /// a BioCalibrationStep. Because the list view sorts ascending by text, the array follows
        /// display order rather than load order; an empty list yields an empty array, not null.
        /// </summary>
        private BioCalibrationStep[] GetSteps()
        {
            var steps = new List<BioCalibrationStep>();
            foreach (ListViewItem item in _stepsListView.Items)
            {
                if (item.Tag is BioCalibrationStep step)
                {
                    steps.Add(step);
                }
            }

            return steps.ToArray();
        }

        /// <summary>
        /// Same Tag-based collection as GetSteps, for procedures; the order follows the ascending
        /// sort on procedure name.
        /// </summary>
        private BioCalibrationProcedure[] GetProcedures()
        {
            var procedures = new List<BioCalibrationProcedure>();
            foreach (ListViewItem item in _procedureListView.Items)
            {
                if (item.Tag is BioCalibrationProcedure procedure)
                {
                    procedures.Add(procedure);
                }
            }

            return procedures.ToArray();
        }

        /// <summary>
        /// BeginUpdate/EndUpdate wrap the clear-and-refill so the list redraws once; calling it
        /// again replaces the items rather than appending duplicates.
        /// </summary>
        private void PopulateSteps()
        {
            var steps = _bioCalibrationManager.LoadSteps();
            _stepsListView.BeginUpdate();
            _stepsListView.Items.Clear();
            foreach (var step in steps)
            {
                AddStepItem(step);
            }

            _stepsListView.EndUpdate();
        }

        private void PopulateProcedures()
        {
            var procedures = _bioCalibrationManager.LoadProcedures();
            _procedureListView.BeginUpdate();
            _procedureListView.Items.Clear();
            
            foreach (var procedure in procedures)
            {
                AddProcedureItem(procedure);
            }

            _procedureListView.EndUpdate();
        }

        /// <summary>
        /// The step text becomes column one and the result becomes sub-item one, which
        /// UpdateStepItem later rewrites through SubItems[1].
        /// </summary>
        private void AddStepItem(BioCalibrationStep step)
        {
            var item = new ListViewItem();
            item.Text = step.Step;
            item.SubItems.Add(step.Result);
            item.Tag = step;

            _stepsListView.Items.Add(item);
        }

        private void AddProcedureItem(BioCalibrationProcedure procedure)
        {
            var item = new ListViewItem();
            item.Text = procedure.Name;
            item.Tag = procedure;

            _procedureListView.Items.Add(item);
        }

        /// <summary>
        /// Returns null when nothing is selected; with MultiSelect off, index 0 is the only
        /// possible selection.
        /// </summary>
        private BioCalibrationStep GetSelectedStep()
        {
            if (_stepsListView.SelectedItems.Count == 0)
            {
                return null;
            }

            return _stepsListView.SelectedItems[0].Tag as BioCalibrationStep;
        }

        private BioCalibrationProcedure GetSelectedProcedure()
        {
            if (_procedureListView.SelectedItems.Count == 0)
            {
                return null;
            }

            return _procedureListView.SelectedItems[0].Tag as BioCalibrationProcedure;
        }

        /// <summary>
        /// Edit stays enabled for any selection so global items can still be opened, while Remove
        /// needs admin mode or a non-global item. For example, a global procedure outside admin
        /// mode gets Edit enabled with the caption "View..." and Remove disabled.
        /// </summary>
        private void _procedureListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            var selectedProcedure = GetSelectedProcedure();
            var enabled = selectedProcedure != null && (Constants.Settings.AdminMode || !selectedProcedure.IsGlobal);
            _editProcedureButton.Enabled = selectedProcedure != null;
            _removeProcedureButton.Enabled = enabled;

            if (selectedProcedure != null)
            {
                // The caption is only refreshed when something is selected; after a deselection
                // the button keeps its last caption but is disabled.
                _editProcedureButton.Text = selectedProcedure.IsGlobal && !Constants.Settings.AdminMode ? global::Lorvitor.CommonStrings.Strings.View + "..." : global::Lorvitor.CommonStrings.Strings.Edit + "...";
            }
        }

        private void _stepsListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            var selectedStep = GetSelectedStep();
            var enabled = selectedStep != null && (Constants.Settings.AdminMode || !selectedStep.IsGlobal);
            _editStepButton.Enabled = selectedStep != null;
            _removeStepButton.Enabled = enabled;

            if (selectedStep != null)
            {
                _editStepButton.Text = selectedStep.IsGlobal && !Constants.Settings.AdminMode ? global::Lorvitor.CommonStrings.Strings.View + "..." : global::Lorvitor.CommonStrings.Strings.Edit + "...";
            }
        }

        /// <summary>
        /// The dialog receives snapshots of the current procedures and steps taken from the list
        /// views, so items added in this session but not yet applied are included.
        /// </summary>
        private void _addProcedureButton_Click(object sender, EventArgs e)
        {
            using (var dialog = new BioCalibrationProcedureDialog(new BioCalibrationProcedure(), GetProcedures(), GetSteps(), false))
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    AddProcedureItem(dialog.Procedure);
                }
            }
        }

        private void _editProcedureButton_Click(object sender, EventArgs e)
        {
            var procedure = GetSelectedProcedure();
            if (procedure == null)
            {
                return;
            }

            // The last argument opens the dialog read-only for a global procedure outside admin
            // mode, matching the "View..." caption.
            using (var dialog = new BioCalibrationProcedureDialog(procedure, GetProcedures(), GetSteps(), procedure.IsGlobal && !Constants.Settings.AdminMode))
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    UpdateSelectedProcedure(dialog.Procedure);
                }
            }
        }

        /// <summary>
        /// Requires a selected item; it is called only after the modal dialog closes with OK, so
        /// the selection that started the edit is still the one replaced.
        /// </summary>
        private void UpdateSelectedProcedure(BioCalibrationProcedure procedure)
        {
            var selectedItem = _procedureListView.SelectedItems[0];
            _procedureListView.BeginUpdate();
            selectedItem.Tag = procedure;
            selectedItem.Text = procedure.Name;
            _procedureListView.EndUpdate();
        }

        /// <summary>
        /// Removal happens here only for a non-global item; the change reaches storage only when
        /// OnApply runs.
        /// </summary>
        private void _removeProcedureButton_Click(object sender, EventArgs e)
        {
            var procedure = GetSelectedProcedure();
            if (procedure != null && !procedure.IsGlobal)
            {
                _procedureListView.SelectedItems[0].Remove();
            }
        }

        private void _addStepButton_Click(object sender, EventArgs e)
        {
            // A new step dialog gets no lists from the page, unlike the procedure dialog.
            using (var dialog = new BioCalibrationStepDialog(new BioCalibrationStep(), false))
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    AddStepItem(dialog.Step);
                }
            }
        }

        private void _editStepButton_Click(object sender, EventArgs e)
        {
            var step = GetSelectedStep();
            if (step == null)
            {
                return;
            }

            using (var dialog = new BioCalibrationStepDialog(step, step.IsGlobal && !Constants.Settings.AdminMode))
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    UpdateStepItem(dialog.Step);
                }
            }
        }

        /// <summary>
        /// Requires a selected item and the second column created by AddStepItem; both the Tag and
        /// the visible texts are replaced so a later OnApply saves the edited step.
        /// </summary>
        private void UpdateStepItem(BioCalibrationStep step)
        {
            var selectedItem = _stepsListView.SelectedItems[0];
            _stepsListView.BeginUpdate();
            selectedItem.Tag = step;
            selectedItem.Text = step.Step;
            selectedItem.SubItems[1].Text = step.Result;
            _stepsListView.EndUpdate();
        }

        private void _removeStepButton_Click(object sender, EventArgs e)
        {
            var step = GetSelectedStep();
            if (step != null && !step.IsGlobal)
            {
                // With MultiSelect off, the first selected item is the one GetSelectedStep
                // returned.
                _stepsListView.SelectedItems[0].Remove();
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds the designer-created ErrorProvider, so it is disposed here before
            // the base control tears down its child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BioCalibrationPage));
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this._removeStepButton = new System.Windows.Forms.Button();
            this._editStepButton = new System.Windows.Forms.Button();
            this._addStepButton = new System.Windows.Forms.Button();
            this._stepsListView = new System.Windows.Forms.ListView();
            this.columnHeader2 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader3 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.label1 = new System.Windows.Forms.Label();
            this.flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
            this._removeProcedureButton = new System.Windows.Forms.Button();
            this._editProcedureButton = new System.Windows.Forms.Button();
            this._addProcedureButton = new System.Windows.Forms.Button();
            this._procedureListView = new System.Windows.Forms.ListView();
            this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.label2 = new System.Windows.Forms.Label();
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._autoSaveLabel = new BraneRix.UI.Forms.Controls.LabelWithUnderline();
            this.labelWithUnderline1 = new BraneRix.UI.Forms.Controls.LabelWithUnderline();
            this.flowLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this._removeStepButton);
            this.flowLayoutPanel1.Controls.Add(this._editStepButton);
            this.flowLayoutPanel1.Controls.Add(this._addStepButton);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // _removeStepButton
            // 
            resources.ApplyResources(this._removeStepButton, "_removeStepButton");
            this._removeStepButton.Name = "_removeStepButton";
            this._removeStepButton.UseVisualStyleBackColor = true;
            this._removeStepButton.Click += new System.EventHandler(this._removeStepButton_Click);
            // 
            // _editStepButton
            // 
            resources.ApplyResources(this._editStepButton, "_editStepButton");
            this._editStepButton.Name = "_editStepButton";
            this._editStepButton.UseVisualStyleBackColor = true;
            this._editStepButton.Click += new System.EventHandler(this._editStepButton_Click);
            // 
            // _addStepButton
            // 
            resources.ApplyResources(this._addStepButton, "_addStepButton");
            this._addStepButton.Name = "_addStepButton";
            this._addStepButton.UseVisualStyleBackColor = true;
            this._addStepButton.Click += new System.EventHandler(this._addStepButton_Click);
            // 
            // _stepsListView
            // 
            resources.ApplyResources(this._stepsListView, "_stepsListView");
            this._stepsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2,
            this.columnHeader3});
            this._stepsListView.FullRowSelect = true;
            this._stepsListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this._stepsListView.HideSelection = false;
            this._stepsListView.MultiSelect = false;
            this._stepsListView.Name = "_stepsListView";
            this._stepsListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this._stepsListView.UseCompatibleStateImageBehavior = false;
            this._stepsListView.View = System.Windows.Forms.View.Details;
            this._stepsListView.SelectedIndexChanged += new System.EventHandler(this._stepsListView_SelectedIndexChanged);
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // columnHeader3
            // 
            resources.ApplyResources(this.columnHeader3, "columnHeader3");
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // flowLayoutPanel3
            // 
            resources.ApplyResources(this.flowLayoutPanel3, "flowLayoutPanel3");
            this.flowLayoutPanel3.Controls.Add(this._removeProcedureButton);
            this.flowLayoutPanel3.Controls.Add(this._editProcedureButton);
            this.flowLayoutPanel3.Controls.Add(this._addProcedureButton);
            this.flowLayoutPanel3.Name = "flowLayoutPanel3";
            // 
            // _removeProcedureButton
            // 
            resources.ApplyResources(this._removeProcedureButton, "_removeProcedureButton");
            this._removeProcedureButton.Name = "_removeProcedureButton";
            this._removeProcedureButton.UseVisualStyleBackColor = true;
            this._removeProcedureButton.Click += new System.EventHandler(this._removeProcedureButton_Click);
            // 
            // _editProcedureButton
            // 
            resources.ApplyResources(this._editProcedureButton, "_editProcedureButton");
            this._editProcedureButton.Name = "_editProcedureButton";
            this._editProcedureButton.UseVisualStyleBackColor = true;
            this._editProcedureButton.Click += new System.EventHandler(this._editProcedureButton_Click);
            // 
            // _addProcedureButton
            // 
            resources.ApplyResources(this._addProcedureButton, "_addProcedureButton");
            this._addProcedureButton.Name = "_addProcedureButton";
            this._addProcedureButton.UseVisualStyleBackColor = true;
            this._addProcedureButton.Click += new System.EventHandler(this._addProcedureButton_Click);
            // 
            // _procedureListView
            // 
            resources.ApplyResources(this._procedureListView, "_procedureListView");
            this._procedureListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this._procedureListView.FullRowSelect = true;
            this._procedureListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this._procedureListView.HideSelection = false;
            this._procedureListView.MultiSelect = false;
            this._procedureListView.Name = "_procedureListView";
            this._procedureListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this._procedureListView.UseCompatibleStateImageBehavior = false;
            this._procedureListView.View = System.Windows.Forms.View.Details;
            this._procedureListView.SelectedIndexChanged += new System.EventHandler(this._procedureListView_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            // 
            // _autoSaveLabel
            // 
            resources.ApplyResources(this._autoSaveLabel, "_autoSaveLabel");
            this._autoSaveLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this._autoSaveLabel.Name = "_autoSaveLabel";
            this._autoSaveLabel.UnderlineColor = System.Drawing.Color.LightGray;
            // 
            // labelWithUnderline1
            // 
            resources.ApplyResources(this.labelWithUnderline1, "labelWithUnderline1");
            this.labelWithUnderline1.ForeColor = System.Drawing.SystemColors.GrayText;
            this.labelWithUnderline1.Name = "labelWithUnderline1";
            this.labelWithUnderline1.UnderlineColor = System.Drawing.Color.LightGray;
            // 
            // BioCalibrationPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.labelWithUnderline1);
            this.Controls.Add(this._stepsListView);
            this.Controls.Add(this.flowLayoutPanel3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._procedureListView);
            this.Controls.Add(this._autoSaveLabel);
            this.Controls.Add(this.label2);
            this.Name = "BioCalibrationPage";
            this.Load += new System.EventHandler(this.BioCalibrationPage_Load);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.flowLayoutPanel3.ResumeLayout(false);
            this.flowLayoutPanel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
