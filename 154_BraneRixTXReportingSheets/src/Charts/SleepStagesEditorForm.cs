/*
 * A dialog that edits a SleepStagesBarChartData object in place. On Load, if a workspace was
 * given, the saved period and six flags are copied into a period combo and the checkboxes. Apply
 * copies the control values back into the same data object. The form never calls Apply itself, so
 * the caller chooses whether to commit, for example based on the DialogResult set by the OK or
 * Cancel button.
 */
using Lorvitor.ApplicationModel.ViewModels;
using BraneRix.UI.Forms.Controls;
using System;
using SelectPeriod = BraneRix.ComponentModel.ViewModels.SelectPeriod;
using System.ComponentModel;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;

namespace BraneRix.TXReportingSheets.Charts
{
    public class SleepStagesEditorForm : Form
    {
        private SleepStagesBarChartData _data;

        private IWorkspace _workspace;


        /// <summary>
        /// Built from the saved period string in FillInSavedValues and read back in Apply. It stays
        /// null unless Load ran with a workspace, so Apply depends on that step having happened.
        /// </summary>
        private SelectPeriod _selectedPeriod;

        private IContainer components;
        private FlowLayoutPanel _buttonLayoutPanel;
        private Button _cancelButton;
        private Button _okButton;
        private Label _periodLabel;
        private CheckBox _showValueAxisCheckBox;
        private CheckBox _showTimeAxisCheckBox;
        private CheckBox _showValueAxisTitleCheckBox;
        private CheckBox _showTimeGridCheckBox;
        private CheckBox _showValueGridCheckBox;
        private CheckBox _drawBorderCheckbox;
        private SelectPeriodCombo _selectPeriodCombo;


        /// <summary>
        /// Only stores its arguments and builds the controls. Saved values are filled in later by
        /// the Load handler, not here.
        /// </summary>
        public SleepStagesEditorForm(SleepStagesBarChartData data, IWorkspace workspace)
        {
            _data = data;
            _workspace = workspace;

            InitializeComponent();
            Text = Strings.SleepTypesEditor;
        }


        internal void Apply()
        {
            // A null active item or a null Named yields an empty string, which matches the data
            // class's default.
            _data.SelectedPeriod = _selectedPeriod.ActiveItem?.Named != null ? _selectedPeriod.ActiveItem.Named.ToString() : string.Empty;

            _data.ShowXAxis = _showTimeAxisCheckBox.Checked;
            _data.ShowYAxis = _showValueAxisCheckBox.Checked;
            _data.ShowYLabel = _showValueAxisTitleCheckBox.Checked;
            _data.ShowTimeGrid = _showTimeGridCheckBox.Checked;
            _data.ShowValueGrid = _showValueGridCheckBox.Checked;
            _data.DrawBorder = _drawBorderCheckbox.Checked;
        }

        private void FillInSavedValues()
        {
            // A new SelectPeriod is built from the stored text and handed to the combo. Apply
            // later reads the user's choice through its ActiveItem.
            _selectedPeriod = new SelectPeriod(_data.SelectedPeriod);
            _selectPeriodCombo.Initialize(_selectedPeriod);
            
            _showTimeGridCheckBox.Checked = _data.ShowTimeGrid;
            _showValueGridCheckBox.Checked = _data.ShowValueGrid;
            _showTimeAxisCheckBox.Checked = _data.ShowXAxis;
            _showValueAxisCheckBox.Checked = _data.ShowYAxis;
            _showValueAxisTitleCheckBox.Checked = _data.ShowYLabel;
            _drawBorderCheckbox.Checked = _data.DrawBorder;
        }

        private void SleepStagesEditorForm_Load(object sender, EventArgs e)
        {
            // Without a workspace, the controls keep their designer defaults and _selectedPeriod
            // is never created.
            if (_workspace != null)
            {
                // Layout is suspended so that the whole batch of control updates is laid out once,
                // on ResumeLayout.
                SuspendLayout();
                FillInSavedValues();
                ResumeLayout();
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SleepStagesEditorForm));
            this._buttonLayoutPanel = new FlowLayoutPanel();
            this._cancelButton = new Button();
            this._okButton = new Button();
            this._periodLabel = new Label();
            this._showValueAxisCheckBox = new CheckBox();
            this._showTimeAxisCheckBox = new CheckBox();
            this._showValueAxisTitleCheckBox = new CheckBox();
            this._showTimeGridCheckBox = new CheckBox();
            this._showValueGridCheckBox = new CheckBox();
            this._drawBorderCheckbox = new CheckBox();
            this._selectPeriodCombo = new SelectPeriodCombo();
            this._buttonLayoutPanel.SuspendLayout();
            base.SuspendLayout();
            resources.ApplyResources(this._buttonLayoutPanel, "_buttonLayoutPanel");
            this._buttonLayoutPanel.Controls.Add(this._cancelButton);
            this._buttonLayoutPanel.Controls.Add(this._okButton);
            this._buttonLayoutPanel.Name = "_buttonLayoutPanel";
            this._cancelButton.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this._cancelButton, "_cancelButton");
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.UseVisualStyleBackColor = true;
            this._okButton.DialogResult = DialogResult.OK;
            resources.ApplyResources(this._okButton, "_okButton");
            this._okButton.Name = "_okButton";
            this._okButton.UseVisualStyleBackColor = true;
            resources.ApplyResources(this._periodLabel, "_periodLabel");
            this._periodLabel.Name = "_periodLabel";
            resources.ApplyResources(this._showValueAxisCheckBox, "_showValueAxisCheckBox");
            this._showValueAxisCheckBox.Name = "_showValueAxisCheckBox";
            this._showValueAxisCheckBox.UseVisualStyleBackColor = true;
            resources.ApplyResources(this._showTimeAxisCheckBox, "_showTimeAxisCheckBox");
            this._showTimeAxisCheckBox.Name = "_showTimeAxisCheckBox";
            this._showTimeAxisCheckBox.UseVisualStyleBackColor = true;
            resources.ApplyResources(this._showValueAxisTitleCheckBox, "_showValueAxisTitleCheckBox");
            this._showValueAxisTitleCheckBox.Name = "_showValueAxisTitleCheckBox";
            this._showValueAxisTitleCheckBox.UseVisualStyleBackColor = true;
            resources.ApplyResources(this._showTimeGridCheckBox, "_showTimeGridCheckBox");
            this._showTimeGridCheckBox.Name = "_showTimeGridCheckBox";
            this._showTimeGridCheckBox.UseVisualStyleBackColor = true;
            resources.ApplyResources(this._showValueGridCheckBox, "_showValueGridCheckBox");
            this._showValueGridCheckBox.Name = "_showValueGridCheckBox";
            this._showValueGridCheckBox.UseVisualStyleBackColor = true;
            resources.ApplyResources(this._drawBorderCheckbox, "_drawBorderCheckbox");
            this._drawBorderCheckbox.Name = "_drawBorderCheckbox";
            this._drawBorderCheckbox.UseVisualStyleBackColor = true;
            this._selectPeriodCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this._selectPeriodCombo.FormattingEnabled = true;
            resources.ApplyResources(this._selectPeriodCombo, "_selectPeriodCombo");
            this._selectPeriodCombo.Name = "_selectPeriodCombo";
            resources.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this._selectPeriodCombo);
            base.Controls.Add(this._buttonLayoutPanel);
            base.Controls.Add(this._showValueAxisCheckBox);
            base.Controls.Add(this._drawBorderCheckbox);
            base.Controls.Add(this._periodLabel);
            base.Controls.Add(this._showValueGridCheckBox);
            base.Controls.Add(this._showTimeAxisCheckBox);
            base.Controls.Add(this._showTimeGridCheckBox);
            base.Controls.Add(this._showValueAxisTitleCheckBox);
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "SleepStagesEditorForm";
            base.ShowIcon = false;
            base.Load += new EventHandler(this.SleepStagesEditorForm_Load);
            this._buttonLayoutPanel.ResumeLayout(false);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        #endregion

    }
}
