/*
 * Modal form for editing the parameter view: layout radio pair, index radio group, in-sleep
 * checkbox, and a tab control with a first period tab and, in Double layout only, a second period
 * tab. Most properties read and write their controls directly. IndexType instead reads a cache
 * that the index radio handler updates. Setting Double builds the second tab and its selection
 * control; setting Single removes both, so SecondPeriod then reads null and ignores writes. The OK
 * and Cancel buttons close the form through their DialogResult values.
 */
using Lorvitor.CommonStrings;
using Lorvitor.SystemUtilities.Extensions;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BraneRix.SignalSheets.ToolViews
{
    public class ParameterViewSettingsDialog : Form
    {
        TabPage _secondTabPage;
        IndexType _selectedIndexType;
        /// <summary>
        /// Created in the constructor, not the designer code, so it can only be added once
        /// _firstTabPage exists.
        /// </summary>
        readonly PeriodSelectionControl _firstPeriodSelectionControl;
        PeriodSelectionControl _secondPeriodSelectionControl;

        IContainer components;
        GroupBox _layoutGroupBox;
        RadioButton _doubleRadioButton;
        RadioButton _singleRadioButton;
        TabPage _firstTabPage;
        TabControl _tabControl;
        GroupBox _indexGroupBox;
        RadioButton _caiRadioButton;
        RadioButton _rdiRadioButton;
        RadioButton _ahiRadioButton;
        CheckBox _inSleepCheckBox;
        FlowLayoutPanel _buttonFlowLayoutPanel;
        Button _cancelButton;
        Button _okButton;

        public ParameterViewSettingsDialog()
        {
            InitializeComponent();

            _firstPeriodSelectionControl = new PeriodSelectionControl() { Dock = DockStyle.Fill };
            _firstTabPage.Controls.Add(_firstPeriodSelectionControl);

            // The designer checks AHI, so the cache starts as AHI.
            _selectedIndexType = GetCheckedIndexTypeOrDefault();
        }

        /// <summary>
        /// Checking a radio button here raises the single button's CheckedChanged, which calls this
        /// setter again. The Checked tests and the early return for an existing tab make that
        /// nested call the one that builds the tab and refreshes, and stop the outer call from
        /// building a second one.
        /// </summary>
        public ControlLayout ControlLayout
        {
            get { return _singleRadioButton.Checked ? ControlLayout.Single : ControlLayout.Double; }
            set
            {
                if (value == ControlLayout.Single)
                {
                    // Ensure correct radio button is checked
                    if (!_singleRadioButton.Checked)
                        _singleRadioButton.Checked = true;

                    // Remove second tab if needed
                    if (_secondTabPage != null && _tabControl.TabPages.Contains(_secondTabPage))
                    {
                        _tabControl.TabPages.Remove(_secondTabPage);
                        // Cleared so a later Double builds a fresh tab and selection control.
                        _secondTabPage = null;
                    }

                    // Throw away second period control
                    _secondPeriodSelectionControl = null;
                }
                else if (value == ControlLayout.Double)
                {
                    // Ensure correct radio button is checked
                    if (!_doubleRadioButton.Checked)
                        _doubleRadioButton.Checked = true;

                    // Create second tab if needed
                    if (_secondTabPage != null) return;

                    _secondTabPage = new TabPage(Strings.SecondPeriod)
                    {
                        BackColor = Color.Transparent
                    };

                    _secondPeriodSelectionControl = new PeriodSelectionControl() { Dock = DockStyle.Fill };
                    _secondTabPage.Controls.Add(_secondPeriodSelectionControl);
                    _tabControl.TabPages.Add(_secondTabPage);
                }
                else return;

                // Layout may have changed so better refresh
                Refresh();
            }
        }

        /// <summary>
        /// Setting checks the matching radio button, whose CheckedChanged handler then updates the
        /// cached value.
        /// </summary>
        public IndexType IndexType
        {
            get { return _selectedIndexType; }
            set { SetCheckedIndexType(value); }
        }

        public NamedPeriodWithTitle FirstPeriod
        {
            get { return _firstPeriodSelectionControl.Period; }
            set { _firstPeriodSelectionControl.Period = value; }
        }

        public NamedPeriodWithTitle SecondPeriod
        {
            // Null whenever the layout is Single, because that layout discards the second
            // selection control.
            get { return _secondPeriodSelectionControl?.Period; }
            set { if (_secondPeriodSelectionControl != null) _secondPeriodSelectionControl.Period = value; }
        }

        public bool InSleep
        {
            get { return _inSleepCheckBox.Checked; }
            set { _inSleepCheckBox.Checked = value; }
        }

        void _singleRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            ControlLayout = _singleRadioButton.Checked ? ControlLayout.Single : ControlLayout.Double;
        }

        void _indexRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            var radioButton = sender as RadioButton;
            // Each switch raises CheckedChanged on both buttons; only the newly checked one
            // updates the cache.
            if (radioButton == null || !radioButton.Checked) return;

            IndexType indexType;
            if (!TryParseIndexType(radioButton.Tag, out indexType)) return;

            _selectedIndexType = indexType;
        }

        /// <summary>
        /// Finds the radio button whose tag parses to indexType; if none matches, AHI is checked.
        /// </summary>
        void SetCheckedIndexType(IndexType indexType)
        {
            foreach (var control in _indexGroupBox.Controls)
            {
                var radioButton = control as RadioButton;

                IndexType controlIndexType;
                if (radioButton == null || !TryParseIndexType(radioButton.Tag, out controlIndexType) || controlIndexType != indexType) continue;

                radioButton.Checked = true;
                return;
            }

            // Set AHI by default
            _ahiRadioButton.Checked = true;
        }

        /// <summary>
        /// Returns the parsed tag of the first checked radio button with a string tag, or AHI when
        /// none qualifies.
        /// </summary>
        IndexType GetCheckedIndexTypeOrDefault()
        {
            foreach (var control in _indexGroupBox.Controls)
            {
                var radioButton = control as RadioButton;

                IndexType controlIndexType;

                if (radioButton == null || !radioButton.Checked || !TryParseIndexType(radioButton.Tag, out controlIndexType)) continue;

                return controlIndexType;
            }

            return IndexType.AHI;
        }

        /// <summary>
        /// A tag that is not a string gives false and AHI. Any string tag gives true, leaving the
        /// result to TryParseOrDefault with AHI as the fallback argument.
        /// </summary>
        static bool TryParseIndexType(object tag, out IndexType indexType)
        {
            var controlString = tag as string;
            if (controlString == null)
            {
                indexType = IndexType.AHI;
                return false;
            }

            indexType = controlString.TryParseOrDefault(IndexType.AHI, true);
            return true;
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
        /// The radio tags set here ("AHI", "RDI", "CAI") are the strings TryParseIndexType parses.
        /// Only the single layout button has a CheckedChanged handler, which is enough because
        /// checking Double unchecks Single.
        /// </summary>
        void InitializeComponent()
        {
            _layoutGroupBox = new GroupBox();
            _doubleRadioButton = new RadioButton();
            _singleRadioButton = new RadioButton();
            _firstTabPage = new TabPage();
            _tabControl = new TabControl();
            _indexGroupBox = new GroupBox();
            _caiRadioButton = new RadioButton();
            _rdiRadioButton = new RadioButton();
            _ahiRadioButton = new RadioButton();
            _inSleepCheckBox = new CheckBox();
            _buttonFlowLayoutPanel = new FlowLayoutPanel();
            _cancelButton = new Button();
            _okButton = new Button();
            _layoutGroupBox.SuspendLayout();
            _tabControl.SuspendLayout();
            _indexGroupBox.SuspendLayout();
            _buttonFlowLayoutPanel.SuspendLayout();
            SuspendLayout();
            // 
            // _layoutGroupBox
            // 
            _layoutGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _layoutGroupBox.Controls.Add(_doubleRadioButton);
            _layoutGroupBox.Controls.Add(_singleRadioButton);
            _layoutGroupBox.Location = new Point(16, 12);
            _layoutGroupBox.Name = "_layoutGroupBox";
            _layoutGroupBox.Size = new Size(250, 66);
            _layoutGroupBox.TabIndex = 0;
            _layoutGroupBox.TabStop = false;
            _layoutGroupBox.Text = "Layout";
            // 
            // _doubleRadioButton
            // 
            _doubleRadioButton.AutoSize = true;
            _doubleRadioButton.Location = new Point(6, 42);
            _doubleRadioButton.Name = "_doubleRadioButton";
            _doubleRadioButton.Size = new Size(66, 20);
            _doubleRadioButton.TabIndex = 1;
            _doubleRadioButton.Text = "Double";
            _doubleRadioButton.UseVisualStyleBackColor = true;
            // 
            // _singleRadioButton
            // 
            _singleRadioButton.AutoSize = true;
            _singleRadioButton.Checked = true;
            _singleRadioButton.Location = new Point(6, 19);
            _singleRadioButton.Name = "_singleRadioButton";
            _singleRadioButton.Size = new Size(61, 20);
            _singleRadioButton.TabIndex = 0;
            _singleRadioButton.TabStop = true;
            _singleRadioButton.Text = "Single";
            _singleRadioButton.UseVisualStyleBackColor = true;
            _singleRadioButton.CheckedChanged += _singleRadioButton_CheckedChanged;
            // 
            // _firstTabPage
            // 
            _firstTabPage.BackColor = Color.Transparent;
            _firstTabPage.Location = new Point(4, 22);
            _firstTabPage.Margin = new Padding(0);
            _firstTabPage.Name = "_firstTabPage";
            _firstTabPage.Size = new Size(242, 82);
            _firstTabPage.TabIndex = 0;
            _firstTabPage.Text = "First period";
            // 
            // _tabControl
            // 
            _tabControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _tabControl.Controls.Add(_firstTabPage);
            _tabControl.Location = new Point(12, 209);
            _tabControl.Name = "_tabControl";
            _tabControl.SelectedIndex = 0;
            _tabControl.Size = new Size(250, 108);
            _tabControl.TabIndex = 1;
            // 
            // _indexGroupBox
            // 
            _indexGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _indexGroupBox.Controls.Add(_caiRadioButton);
            _indexGroupBox.Controls.Add(_rdiRadioButton);
            _indexGroupBox.Controls.Add(_ahiRadioButton);
            _indexGroupBox.Location = new Point(12, 88);
            _indexGroupBox.Name = "_indexGroupBox";
            _indexGroupBox.Size = new Size(242, 92);
            _indexGroupBox.TabIndex = 2;
            _indexGroupBox.TabStop = false;
            _indexGroupBox.Text = "Index";
            // 
            // _caiRadioButton
            // 
            _caiRadioButton.AutoSize = true;
            _caiRadioButton.Location = new Point(6, 65);
            _caiRadioButton.Name = "_caiRadioButton";
            _caiRadioButton.Size = new Size(49, 20);
            _caiRadioButton.TabIndex = 2;
            _caiRadioButton.Tag = "CAI";
            _caiRadioButton.Text = "CAI";
            _caiRadioButton.UseVisualStyleBackColor = true;
            _caiRadioButton.CheckedChanged += _indexRadioButton_CheckedChanged;
            // 
            // _rdiRadioButton
            // 
            _rdiRadioButton.AutoSize = true;
            _rdiRadioButton.Location = new Point(6, 42);
            _rdiRadioButton.Name = "_rdiRadioButton";
            _rdiRadioButton.Size = new Size(51, 20);
            _rdiRadioButton.TabIndex = 1;
            _rdiRadioButton.Tag = "RDI";
            _rdiRadioButton.Text = "RDI";
            _rdiRadioButton.UseVisualStyleBackColor = true;
            _rdiRadioButton.CheckedChanged += _indexRadioButton_CheckedChanged;
            // 
            // _ahiRadioButton
            // 
            _ahiRadioButton.AutoSize = true;
            _ahiRadioButton.Checked = true;
            _ahiRadioButton.Location = new Point(6, 19);
            _ahiRadioButton.Name = "_ahiRadioButton";
            _ahiRadioButton.Size = new Size(50, 20);
            _ahiRadioButton.TabIndex = 0;
            _ahiRadioButton.TabStop = true;
            _ahiRadioButton.Tag = "AHI";
            _ahiRadioButton.Text = "AHI";
            _ahiRadioButton.UseVisualStyleBackColor = true;
            _ahiRadioButton.CheckedChanged += _indexRadioButton_CheckedChanged;
            // 
            // _inSleepCheckBox
            // 
            _inSleepCheckBox.AutoSize = true;
            _inSleepCheckBox.Location = new Point(18, 186);
            _inSleepCheckBox.Name = "_inSleepCheckBox";
            _inSleepCheckBox.Size = new Size(72, 21);
            _inSleepCheckBox.TabIndex = 4;
            _inSleepCheckBox.Text = "In Sleep";
            _inSleepCheckBox.UseVisualStyleBackColor = true;
            // 
            // _buttonFlowLayoutPanel
            // 
            _buttonFlowLayoutPanel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _buttonFlowLayoutPanel.Controls.Add(_cancelButton);
            _buttonFlowLayoutPanel.Controls.Add(_okButton);
            _buttonFlowLayoutPanel.FlowDirection = FlowDirection.RightToLeft;
            _buttonFlowLayoutPanel.Location = new Point(12, 316);
            _buttonFlowLayoutPanel.Name = "_buttonFlowLayoutPanel";
            _buttonFlowLayoutPanel.Size = new Size(245, 35);
            _buttonFlowLayoutPanel.TabIndex = 3;
            // 
            // _cancelButton
            // 
            _cancelButton.DialogResult = DialogResult.Cancel;
            _cancelButton.Location = new Point(162, 3);
            _cancelButton.Name = "_cancelButton";
            _cancelButton.Size = new Size(80, 24);
            _cancelButton.TabIndex = 1;
            _cancelButton.Text = "Cancel";
            _cancelButton.UseVisualStyleBackColor = true;
            // 
            // _okButton
            // 
            _okButton.DialogResult = DialogResult.OK;
            _okButton.Location = new Point(76, 3);
            _okButton.Name = "_okButton";
            _okButton.Size = new Size(80, 24);
            _okButton.TabIndex = 0;
            _okButton.Text = "OK";
            _okButton.UseVisualStyleBackColor = true;
            // 
            // ParameterViewSettingsDialog
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(255, 345);
            ControlBox = false;
            Controls.Add(_inSleepCheckBox);
            Controls.Add(_buttonFlowLayoutPanel);
            Controls.Add(_indexGroupBox);
            Controls.Add(_tabControl);
            Controls.Add(_layoutGroupBox);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ParameterViewSettingsDialog";
            ShowIcon = false;
            ShowInTaskbar = false;
            Text = "Parameter View Settings";
            _layoutGroupBox.ResumeLayout(false);
            _layoutGroupBox.PerformLayout();
            _tabControl.ResumeLayout(false);
            _indexGroupBox.ResumeLayout(false);
            _indexGroupBox.PerformLayout();
            _buttonFlowLayoutPanel.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
