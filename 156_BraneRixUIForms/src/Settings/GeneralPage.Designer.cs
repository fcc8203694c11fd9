namespace BraneRix.UI.Forms.Settings
{
    partial class GeneralPage
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeneralPage));
            this._autoSaveWorkspacesCheckBox = new System.Windows.Forms.CheckBox();
            this._autoSaveDurationTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this._defaultEpochSizeDuration = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.epochFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.label6 = new System.Windows.Forms.Label();
            this.intervalFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._paperSizeComboBox = new System.Windows.Forms.ComboBox();
            this._setPaperSizeCheckBox = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this._unitSystemComboBox = new System.Windows.Forms.ComboBox();
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._defaultLocaleSettings = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this._languageDropdownList = new System.Windows.Forms.ComboBox();
            this._autoSaveLabel = new BraneRix.UI.Forms.Controls.LabelWithUnderline();
            this.label8 = new BraneRix.UI.Forms.Controls.LabelWithUnderline();
            this.label9 = new BraneRix.UI.Forms.Controls.LabelWithUnderline();
            this.label10 = new BraneRix.UI.Forms.Controls.LabelWithUnderline();
            this.PowerlineFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.label11 = new System.Windows.Forms.Label();
            this._powerlineFrequencyComboBox = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.labelWithUnderline1 = new BraneRix.UI.Forms.Controls.LabelWithUnderline();
            this._arrowKeysScrollingDefau = new System.Windows.Forms.Label();
            this.labelWithUnderline2 = new BraneRix.UI.Forms.Controls.LabelWithUnderline();
            this._halfPageDefaultRadioButton = new System.Windows.Forms.RadioButton();
            this._fullPageDefaultRadioButton = new System.Windows.Forms.RadioButton();
            this.SignalColorFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.label13 = new System.Windows.Forms.Label();
            this._captionColorPictureBox = new System.Windows.Forms.PictureBox();
            this._captionColorButton = new System.Windows.Forms.Button();
            this.labelWithUnderline3 = new BraneRix.UI.Forms.Controls.LabelWithUnderline();
            this._colorDialog = new System.Windows.Forms.ColorDialog();
            this.dataLocationLabel = new System.Windows.Forms.Label();
            this.autoSavePanel = new System.Windows.Forms.Panel();
            this.epochPanel = new System.Windows.Forms.Panel();
            this.signalColorPanel = new System.Windows.Forms.Panel();
            this.pageFlipPanel = new System.Windows.Forms.Panel();
            this._mouseWheelFlipPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._mouseWheelScrollingDefaultLabel = new System.Windows.Forms.Label();
            this._tenthPageMouseWheelScrollRadioButton = new System.Windows.Forms.RadioButton();
            this._oneEpochMouseWheelScrollRadioButton = new System.Windows.Forms.RadioButton();
            this._fullPageFlipMouseWheelScrollRadioButton = new System.Windows.Forms.RadioButton();
            this._arrowKeysFlipPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.unitPanel = new System.Windows.Forms.Panel();
            this.powerlineFilterPanel = new System.Windows.Forms.Panel();
            this.languagePanel = new System.Windows.Forms.Panel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.dataLocationPanel = new System.Windows.Forms.Panel();
            this._dataLocationTextBox = new System.Windows.Forms.TextBox();
            this.labelWithUnderline4 = new BraneRix.UI.Forms.Controls.LabelWithUnderline();
            this._browseButton = new System.Windows.Forms.Button();
            this._watermarkPanel = new System.Windows.Forms.Panel();
            this._opacityPanel = new System.Windows.Forms.Panel();
            this._watermarkLocationFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._watermarkLocationLabel = new System.Windows.Forms.Label();
            this._watermarkLocationComboBox = new System.Windows.Forms.ComboBox();
            this._watermarkTextLabel = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this._watermarkOpacityTrackBar = new System.Windows.Forms.TrackBar();
            this._watermarkOpacityLabel = new System.Windows.Forms.Label();
            this._watermarkExampleLabel = new System.Windows.Forms.Label();
            this._watermarksPanelLabel = new BraneRix.UI.Forms.Controls.LabelWithUnderline();
            this.eventVisibilityPanel = new System.Windows.Forms.Panel();
            this.eventVisibilityRadioButtonPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.eventVisisbilityRadioButtonText = new System.Windows.Forms.Label();
            this._grayOutRadioButton = new System.Windows.Forms.RadioButton();
            this._hideRadioButton = new System.Windows.Forms.RadioButton();
            this._eventSelection = new System.Windows.Forms.Button();
            this.eventVisibilityLabel = new BraneRix.UI.Forms.Controls.LabelWithUnderline();
            this.epochFlowLayoutPanel.SuspendLayout();
            this.intervalFlowLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this.PowerlineFlowLayoutPanel.SuspendLayout();
            this.SignalColorFlowLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._captionColorPictureBox)).BeginInit();
            this.autoSavePanel.SuspendLayout();
            this.epochPanel.SuspendLayout();
            this.signalColorPanel.SuspendLayout();
            this.pageFlipPanel.SuspendLayout();
            this._mouseWheelFlipPanel.SuspendLayout();
            this._arrowKeysFlipPanel.SuspendLayout();
            this.unitPanel.SuspendLayout();
            this.powerlineFilterPanel.SuspendLayout();
            this.languagePanel.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.dataLocationPanel.SuspendLayout();
            this._watermarkPanel.SuspendLayout();
            this._watermarkLocationFlowLayoutPanel.SuspendLayout();
            this._opacityPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._watermarkOpacityTrackBar)).BeginInit();
            this.eventVisibilityPanel.SuspendLayout();
            this.eventVisibilityRadioButtonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _autoSaveWorkspacesCheckBox
            // 
            resources.ApplyResources(this._autoSaveWorkspacesCheckBox, "_autoSaveWorkspacesCheckBox");
            this._autoSaveWorkspacesCheckBox.Name = "_autoSaveWorkspacesCheckBox";
            this._autoSaveWorkspacesCheckBox.UseVisualStyleBackColor = true;
            // 
            // _autoSaveDurationTextBox
            // 
            resources.ApplyResources(this._autoSaveDurationTextBox, "_autoSaveDurationTextBox");
            this._autoSaveDurationTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._autoSaveDurationTextBox.Name = "_autoSaveDurationTextBox";
            this._autoSaveDurationTextBox.Type = Lorvitor.ApplicationModel.ViewModels.NumericType.Integer;
            this._autoSaveDurationTextBox.TextChanged += new System.EventHandler(this.OnValidatingTextChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // _defaultEpochSizeDuration
            // 
            resources.ApplyResources(this._defaultEpochSizeDuration, "_defaultEpochSizeDuration");
            this._defaultEpochSizeDuration.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._defaultEpochSizeDuration.Name = "_defaultEpochSizeDuration";
            this._defaultEpochSizeDuration.Type = Lorvitor.ApplicationModel.ViewModels.NumericType.Integer;
            this._defaultEpochSizeDuration.TextChanged += new System.EventHandler(this.OnValidatingTextChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // epochFlowLayoutPanel
            // 
            this.epochFlowLayoutPanel.Controls.Add(this.label3);
            this.epochFlowLayoutPanel.Controls.Add(this._defaultEpochSizeDuration);
            this.epochFlowLayoutPanel.Controls.Add(this.label4);
            resources.ApplyResources(this.epochFlowLayoutPanel, "epochFlowLayoutPanel");
            this.epochFlowLayoutPanel.Name = "epochFlowLayoutPanel";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // intervalFlowLayoutPanel
            // 
            this.intervalFlowLayoutPanel.Controls.Add(this.label1);
            this.intervalFlowLayoutPanel.Controls.Add(this._autoSaveDurationTextBox);
            this.intervalFlowLayoutPanel.Controls.Add(this.label2);
            resources.ApplyResources(this.intervalFlowLayoutPanel, "intervalFlowLayoutPanel");
            this.intervalFlowLayoutPanel.Name = "intervalFlowLayoutPanel";
            // 
            // _paperSizeComboBox
            // 
            this._paperSizeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this._paperSizeComboBox, "_paperSizeComboBox");
            this._paperSizeComboBox.FormattingEnabled = true;
            this._paperSizeComboBox.Name = "_paperSizeComboBox";
            // 
            // _setPaperSizeCheckBox
            // 
            resources.ApplyResources(this._setPaperSizeCheckBox, "_setPaperSizeCheckBox");
            this._setPaperSizeCheckBox.Name = "_setPaperSizeCheckBox";
            this._setPaperSizeCheckBox.UseVisualStyleBackColor = true;
            this._setPaperSizeCheckBox.CheckedChanged += new System.EventHandler(this._setPaperSizeCheckBox_CheckedChanged);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // _unitSystemComboBox
            // 
            this._unitSystemComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._unitSystemComboBox.FormattingEnabled = true;
            resources.ApplyResources(this._unitSystemComboBox, "_unitSystemComboBox");
            this._unitSystemComboBox.Name = "_unitSystemComboBox";
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            // 
            // _defaultLocaleSettings
            // 
            resources.ApplyResources(this._defaultLocaleSettings, "_defaultLocaleSettings");
            this._defaultLocaleSettings.Name = "_defaultLocaleSettings";
            this._defaultLocaleSettings.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // _languageDropdownList
            // 
            this._languageDropdownList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._languageDropdownList.FormattingEnabled = true;
            resources.ApplyResources(this._languageDropdownList, "_languageDropdownList");
            this._languageDropdownList.Name = "_languageDropdownList";
            // 
            // _autoSaveLabel
            // 
            resources.ApplyResources(this._autoSaveLabel, "_autoSaveLabel");
            this._autoSaveLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this._autoSaveLabel.Name = "_autoSaveLabel";
            this._autoSaveLabel.UnderlineColor = System.Drawing.Color.LightGray;
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.ForeColor = System.Drawing.SystemColors.GrayText;
            this.label8.Name = "label8";
            this.label8.UnderlineColor = System.Drawing.Color.LightGray;
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.ForeColor = System.Drawing.SystemColors.GrayText;
            this.label9.Name = "label9";
            this.label9.UnderlineColor = System.Drawing.Color.LightGray;
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.ForeColor = System.Drawing.SystemColors.GrayText;
            this.label10.Name = "label10";
            this.label10.UnderlineColor = System.Drawing.Color.LightGray;
            // 
            // PowerlineFlowLayoutPanel
            // 
            resources.ApplyResources(this.PowerlineFlowLayoutPanel, "PowerlineFlowLayoutPanel");
            this.PowerlineFlowLayoutPanel.Controls.Add(this.label11);
            this.PowerlineFlowLayoutPanel.Controls.Add(this._powerlineFrequencyComboBox);
            this.PowerlineFlowLayoutPanel.Name = "PowerlineFlowLayoutPanel";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // _powerlineFrequencyComboBox
            // 
            this._powerlineFrequencyComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._powerlineFrequencyComboBox.FormattingEnabled = true;
            resources.ApplyResources(this._powerlineFrequencyComboBox, "_powerlineFrequencyComboBox");
            this._powerlineFrequencyComboBox.Name = "_powerlineFrequencyComboBox";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // labelWithUnderline1
            // 
            resources.ApplyResources(this.labelWithUnderline1, "labelWithUnderline1");
            this.labelWithUnderline1.ForeColor = System.Drawing.SystemColors.GrayText;
            this.labelWithUnderline1.Name = "labelWithUnderline1";
            this.labelWithUnderline1.UnderlineColor = System.Drawing.Color.LightGray;
            // 
            // _arrowKeysScrollingDefau
            // 
            resources.ApplyResources(this._arrowKeysScrollingDefau, "_arrowKeysScrollingDefau");
            this._arrowKeysScrollingDefau.Name = "_arrowKeysScrollingDefau";
            // 
            // labelWithUnderline2
            // 
            resources.ApplyResources(this.labelWithUnderline2, "labelWithUnderline2");
            this.labelWithUnderline2.ForeColor = System.Drawing.SystemColors.GrayText;
            this.labelWithUnderline2.Name = "labelWithUnderline2";
            this.labelWithUnderline2.UnderlineColor = System.Drawing.Color.LightGray;
            // 
            // _halfPageDefaultRadioButton
            // 
            resources.ApplyResources(this._halfPageDefaultRadioButton, "_halfPageDefaultRadioButton");
            this._halfPageDefaultRadioButton.Name = "_halfPageDefaultRadioButton";
            this._halfPageDefaultRadioButton.TabStop = true;
            this._halfPageDefaultRadioButton.UseVisualStyleBackColor = true;
            // 
            // _fullPageDefaultRadioButton
            // 
            resources.ApplyResources(this._fullPageDefaultRadioButton, "_fullPageDefaultRadioButton");
            this._fullPageDefaultRadioButton.Name = "_fullPageDefaultRadioButton";
            this._fullPageDefaultRadioButton.TabStop = true;
            this._fullPageDefaultRadioButton.UseVisualStyleBackColor = true;
            // 
            // SignalColorFlowLayoutPanel
            // 
            this.SignalColorFlowLayoutPanel.Controls.Add(this.label13);
            this.SignalColorFlowLayoutPanel.Controls.Add(this._captionColorPictureBox);
            this.SignalColorFlowLayoutPanel.Controls.Add(this._captionColorButton);
            resources.ApplyResources(this.SignalColorFlowLayoutPanel, "SignalColorFlowLayoutPanel");
            this.SignalColorFlowLayoutPanel.Name = "SignalColorFlowLayoutPanel";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // _captionColorPictureBox
            // 
            this._captionColorPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._captionColorPictureBox, "_captionColorPictureBox");
            this._captionColorPictureBox.Name = "_captionColorPictureBox";
            this._captionColorPictureBox.TabStop = false;
            // 
            // _captionColorButton
            // 
            resources.ApplyResources(this._captionColorButton, "_captionColorButton");
            this._captionColorButton.Name = "_captionColorButton";
            this._captionColorButton.UseVisualStyleBackColor = true;
            this._captionColorButton.Click += new System.EventHandler(this._captionColorButton_Click);
            // 
            // labelWithUnderline3
            // 
            resources.ApplyResources(this.labelWithUnderline3, "labelWithUnderline3");
            this.labelWithUnderline3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.labelWithUnderline3.Name = "labelWithUnderline3";
            this.labelWithUnderline3.UnderlineColor = System.Drawing.Color.LightGray;
            // 
            // dataLocationLabel
            // 
            resources.ApplyResources(this.dataLocationLabel, "dataLocationLabel");
            this.dataLocationLabel.Name = "dataLocationLabel";
            // 
            // autoSavePanel
            // 
            this.autoSavePanel.Controls.Add(this.intervalFlowLayoutPanel);
            this.autoSavePanel.Controls.Add(this._autoSaveLabel);
            this.autoSavePanel.Controls.Add(this._autoSaveWorkspacesCheckBox);
            resources.ApplyResources(this.autoSavePanel, "autoSavePanel");
            this.autoSavePanel.Name = "autoSavePanel";
            // 
            // epochPanel
            // 
            this.epochPanel.Controls.Add(this.epochFlowLayoutPanel);
            this.epochPanel.Controls.Add(this.label6);
            this.epochPanel.Controls.Add(this.label8);
            resources.ApplyResources(this.epochPanel, "epochPanel");
            this.epochPanel.Name = "epochPanel";
            // 
            // signalColorPanel
            // 
            this.signalColorPanel.Controls.Add(this.SignalColorFlowLayoutPanel);
            this.signalColorPanel.Controls.Add(this.labelWithUnderline3);
            resources.ApplyResources(this.signalColorPanel, "signalColorPanel");
            this.signalColorPanel.Name = "signalColorPanel";
            // 
            // pageFlipPanel
            // 
            resources.ApplyResources(this.pageFlipPanel, "pageFlipPanel");
            this.pageFlipPanel.Controls.Add(this._mouseWheelFlipPanel);
            this.pageFlipPanel.Controls.Add(this._arrowKeysFlipPanel);
            this.pageFlipPanel.Controls.Add(this.labelWithUnderline2);
            this.pageFlipPanel.Name = "pageFlipPanel";
            // 
            // _mouseWheelFlipPanel
            // 
            resources.ApplyResources(this._mouseWheelFlipPanel, "_mouseWheelFlipPanel");
            this._mouseWheelFlipPanel.Controls.Add(this._mouseWheelScrollingDefaultLabel);
            this._mouseWheelFlipPanel.Controls.Add(this._tenthPageMouseWheelScrollRadioButton);
            this._mouseWheelFlipPanel.Controls.Add(this._oneEpochMouseWheelScrollRadioButton);
            this._mouseWheelFlipPanel.Controls.Add(this._fullPageFlipMouseWheelScrollRadioButton);
            this._mouseWheelFlipPanel.Name = "_mouseWheelFlipPanel";
            // 
            // _mouseWheelScrollingDefaultLabel
            // 
            resources.ApplyResources(this._mouseWheelScrollingDefaultLabel, "_mouseWheelScrollingDefaultLabel");
            this._mouseWheelScrollingDefaultLabel.Name = "_mouseWheelScrollingDefaultLabel";
            // 
            // _tenthPageMouseWheelScrollRadioButton
            // 
            resources.ApplyResources(this._tenthPageMouseWheelScrollRadioButton, "_tenthPageMouseWheelScrollRadioButton");
            this._tenthPageMouseWheelScrollRadioButton.Name = "_tenthPageMouseWheelScrollRadioButton";
            this._tenthPageMouseWheelScrollRadioButton.TabStop = true;
            this._tenthPageMouseWheelScrollRadioButton.UseVisualStyleBackColor = true;
            // 
            // _oneEpochMouseWheelScrollRadioButton
            // 
            resources.ApplyResources(this._oneEpochMouseWheelScrollRadioButton, "_oneEpochMouseWheelScrollRadioButton");
            this._oneEpochMouseWheelScrollRadioButton.Name = "_oneEpochMouseWheelScrollRadioButton";
            this._oneEpochMouseWheelScrollRadioButton.TabStop = true;
            this._oneEpochMouseWheelScrollRadioButton.UseVisualStyleBackColor = true;
            // 
            // _fullPageFlipMouseWheelScrollRadioButton
            // 
            resources.ApplyResources(this._fullPageFlipMouseWheelScrollRadioButton, "_fullPageFlipMouseWheelScrollRadioButton");
            this._fullPageFlipMouseWheelScrollRadioButton.Name = "_fullPageFlipMouseWheelScrollRadioButton";
            this._fullPageFlipMouseWheelScrollRadioButton.TabStop = true;
            this._fullPageFlipMouseWheelScrollRadioButton.UseVisualStyleBackColor = true;
            // 
            // _arrowKeysFlipPanel
            // 
            resources.ApplyResources(this._arrowKeysFlipPanel, "_arrowKeysFlipPanel");
            this._arrowKeysFlipPanel.Controls.Add(this._arrowKeysScrollingDefau);
            this._arrowKeysFlipPanel.Controls.Add(this._halfPageDefaultRadioButton);
            this._arrowKeysFlipPanel.Controls.Add(this._fullPageDefaultRadioButton);
            this._arrowKeysFlipPanel.Name = "_arrowKeysFlipPanel";
            // 
            // unitPanel
            // 
            this.unitPanel.Controls.Add(this._paperSizeComboBox);
            this.unitPanel.Controls.Add(this._setPaperSizeCheckBox);
            this.unitPanel.Controls.Add(this.label7);
            this.unitPanel.Controls.Add(this._unitSystemComboBox);
            this.unitPanel.Controls.Add(this.label9);
            resources.ApplyResources(this.unitPanel, "unitPanel");
            this.unitPanel.Name = "unitPanel";
            // 
            // powerlineFilterPanel
            // 
            this.powerlineFilterPanel.Controls.Add(this.PowerlineFlowLayoutPanel);
            this.powerlineFilterPanel.Controls.Add(this.label12);
            this.powerlineFilterPanel.Controls.Add(this.labelWithUnderline1);
            resources.ApplyResources(this.powerlineFilterPanel, "powerlineFilterPanel");
            this.powerlineFilterPanel.Name = "powerlineFilterPanel";
            // 
            // languagePanel
            // 
            resources.ApplyResources(this.languagePanel, "languagePanel");
            this.languagePanel.Controls.Add(this.flowLayoutPanel1);
            this.languagePanel.Controls.Add(this.label10);
            this.languagePanel.Name = "languagePanel";
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this.label5);
            this.flowLayoutPanel1.Controls.Add(this._languageDropdownList);
            this.flowLayoutPanel1.Controls.Add(this._defaultLocaleSettings);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // dataLocationPanel
            // 
            this.dataLocationPanel.Controls.Add(this._browseButton);
            this.dataLocationPanel.Controls.Add(this.labelWithUnderline4);
            this.dataLocationPanel.Controls.Add(this.dataLocationLabel);
            this.dataLocationPanel.Controls.Add(this._dataLocationTextBox);
            resources.ApplyResources(this.dataLocationPanel, "dataLocationPanel");
            this.dataLocationPanel.Name = "dataLocationPanel";
            // 
            // _dataLocationTextBox
            // 
            this._dataLocationTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._dataLocationTextBox, "_dataLocationTextBox");
            this._dataLocationTextBox.Name = "_dataLocationTextBox";
            this._dataLocationTextBox.Validating += new System.ComponentModel.CancelEventHandler(this._dataLocationTextBox_Validating);
            // 
            // labelWithUnderline4
            // 
            resources.ApplyResources(this.labelWithUnderline4, "labelWithUnderline4");
            this.labelWithUnderline4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.labelWithUnderline4.Name = "labelWithUnderline4";
            this.labelWithUnderline4.UnderlineColor = System.Drawing.Color.LightGray;
            // 
            // _browseButton
            // 
            this._browseButton.CausesValidation = false;
            resources.ApplyResources(this._browseButton, "_browseButton");
            this._browseButton.Name = "_browseButton";
            this._browseButton.UseVisualStyleBackColor = true;
            this._browseButton.Click += new System.EventHandler(this._browseButton_Click);
            // 
            // _watermarkPanel
            // 
            this._watermarkPanel.Controls.Add(this._watermarkLocationFlowLayoutPanel);
            this._watermarkPanel.Controls.Add(this._watermarkTextLabel);
            this._watermarkPanel.Controls.Add(this._opacityPanel);
            this._watermarkPanel.Controls.Add(this._watermarksPanelLabel);
            resources.ApplyResources(this._watermarkPanel, "_watermarkPanel");
            this._watermarkPanel.Name = "_watermarkPanel";
            // 
            // _opacityPanel
            // 
            this._opacityPanel.Controls.Add(this.label17);
            this._opacityPanel.Controls.Add(this.label16);
            this._opacityPanel.Controls.Add(this._watermarkOpacityTrackBar);
            this._opacityPanel.Controls.Add(this._watermarkOpacityLabel);
            this._opacityPanel.Controls.Add(this._watermarkExampleLabel);
            resources.ApplyResources(this._opacityPanel, "_opacityPanel");
            this._opacityPanel.Name = "_opacityPanel";
            // 
            // _watermarkLocationFlowLayoutPanel
            // 
            this._watermarkLocationFlowLayoutPanel.Controls.Add(this._watermarkLocationLabel);
            this._watermarkLocationFlowLayoutPanel.Controls.Add(this._watermarkLocationComboBox);
            resources.ApplyResources(this._watermarkLocationFlowLayoutPanel, "_watermarkLocationFlowLayoutPanel");
            this._watermarkLocationFlowLayoutPanel.Name = "_watermarkLocationFlowLayoutPanel";
            // 
            // _watermarkLocationLabel
            // 
            resources.ApplyResources(this._watermarkLocationLabel, "_watermarkLocationLabel");
            this._watermarkLocationLabel.Name = "_watermarkLocationLabel";
            // 
            // _watermarkLocationComboBox
            // 
            this._watermarkLocationComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._watermarkLocationComboBox.FormattingEnabled = true;
            resources.ApplyResources(this._watermarkLocationComboBox, "_watermarkLocationComboBox");
            this._watermarkLocationComboBox.Name = "_watermarkLocationComboBox";
            // 
            // _watermarkTextLabel
            // 
            resources.ApplyResources(this._watermarkTextLabel, "_watermarkTextLabel");
            this._watermarkTextLabel.Name = "_watermarkTextLabel";
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // _watermarkOpacityTrackBar
            // 
            this._watermarkOpacityTrackBar.LargeChange = 10;
            resources.ApplyResources(this._watermarkOpacityTrackBar, "_watermarkOpacityTrackBar");
            this._watermarkOpacityTrackBar.Maximum = 100;
            this._watermarkOpacityTrackBar.Name = "_watermarkOpacityTrackBar";
            this._watermarkOpacityTrackBar.TickFrequency = 10;
            this._watermarkOpacityTrackBar.ValueChanged += new System.EventHandler(this._watermarkOpacityTrackBar_ValueChanged);
            // 
            // _watermarkOpacityLabel
            // 
            resources.ApplyResources(this._watermarkOpacityLabel, "_watermarkOpacityLabel");
            this._watermarkOpacityLabel.Name = "_watermarkOpacityLabel";
            // 
            // _watermarkExampleLabel
            // 
            resources.ApplyResources(this._watermarkExampleLabel, "_watermarkExampleLabel");
            this._watermarkExampleLabel.Name = "_watermarkExampleLabel";
            this._watermarkExampleLabel.Paint += new System.Windows.Forms.PaintEventHandler(this._watermarkExampleLabel_Paint);
            // 
            // _watermarksPanelLabel
            // 
            resources.ApplyResources(this._watermarksPanelLabel, "_watermarksPanelLabel");
            this._watermarksPanelLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this._watermarksPanelLabel.Name = "_watermarksPanelLabel";
            this._watermarksPanelLabel.UnderlineColor = System.Drawing.Color.LightGray;
            // 
            // eventVisibilityPanel
            // 
            resources.ApplyResources(this.eventVisibilityPanel, "eventVisibilityPanel");
            this.eventVisibilityPanel.Controls.Add(this.eventVisibilityRadioButtonPanel);
            this.eventVisibilityPanel.Controls.Add(this.eventVisibilityLabel);
            this.eventVisibilityPanel.Name = "eventVisibilityPanel";
            // 
            // eventVisibilityRadioButtonPanel
            // 
            resources.ApplyResources(this.eventVisibilityRadioButtonPanel, "eventVisibilityRadioButtonPanel");
            this.eventVisibilityRadioButtonPanel.Controls.Add(this.eventVisisbilityRadioButtonText);
            this.eventVisibilityRadioButtonPanel.Controls.Add(this._grayOutRadioButton);
            this.eventVisibilityRadioButtonPanel.Controls.Add(this._hideRadioButton);
            this.eventVisibilityRadioButtonPanel.Controls.Add(this._eventSelection);
            this.eventVisibilityRadioButtonPanel.Name = "eventVisibilityRadioButtonPanel";
            // 
            // eventVisisbilityRadioButtonText
            // 
            resources.ApplyResources(this.eventVisisbilityRadioButtonText, "eventVisisbilityRadioButtonText");
            this.eventVisisbilityRadioButtonText.Name = "eventVisisbilityRadioButtonText";
            // 
            // _grayOutRadioButton
            // 
            resources.ApplyResources(this._grayOutRadioButton, "_grayOutRadioButton");
            this._grayOutRadioButton.Name = "_grayOutRadioButton";
            this._grayOutRadioButton.TabStop = true;
            this._grayOutRadioButton.UseVisualStyleBackColor = true;
            // 
            // _hideRadioButton
            // 
            resources.ApplyResources(this._hideRadioButton, "_hideRadioButton");
            this._hideRadioButton.Name = "_hideRadioButton";
            this._hideRadioButton.TabStop = true;
            this._hideRadioButton.UseVisualStyleBackColor = true;
            // 
            // _eventSelection
            // 
            resources.ApplyResources(this._eventSelection, "_eventSelection");
            this._eventSelection.Name = "_eventSelection";
            this._eventSelection.UseVisualStyleBackColor = true;
            this._eventSelection.Click += new System.EventHandler(this._eventSelection_Click);
            // 
            // eventVisibilityLabel
            // 
            resources.ApplyResources(this.eventVisibilityLabel, "eventVisibilityLabel");
            this.eventVisibilityLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this.eventVisibilityLabel.Name = "eventVisibilityLabel";
            this.eventVisibilityLabel.UnderlineColor = System.Drawing.Color.LightGray;
            // 
            // GeneralPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.eventVisibilityPanel);
            this.Controls.Add(this.languagePanel);
            this.Controls.Add(this.powerlineFilterPanel);
            this.Controls.Add(this.unitPanel);
            this.Controls.Add(this._watermarkPanel);
            this.Controls.Add(this.pageFlipPanel);
            this.Controls.Add(this.signalColorPanel);
            this.Controls.Add(this.epochPanel);
            this.Controls.Add(this.autoSavePanel);
            this.Controls.Add(this.dataLocationPanel);
            this.Name = "GeneralPage";
            this.epochFlowLayoutPanel.ResumeLayout(false);
            this.epochFlowLayoutPanel.PerformLayout();
            this.intervalFlowLayoutPanel.ResumeLayout(false);
            this.intervalFlowLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this.PowerlineFlowLayoutPanel.ResumeLayout(false);
            this.PowerlineFlowLayoutPanel.PerformLayout();
            this.SignalColorFlowLayoutPanel.ResumeLayout(false);
            this.SignalColorFlowLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._captionColorPictureBox)).EndInit();
            this.autoSavePanel.ResumeLayout(false);
            this.autoSavePanel.PerformLayout();
            this.epochPanel.ResumeLayout(false);
            this.epochPanel.PerformLayout();
            this.signalColorPanel.ResumeLayout(false);
            this.pageFlipPanel.ResumeLayout(false);
            this.pageFlipPanel.PerformLayout();
            this._mouseWheelFlipPanel.ResumeLayout(false);
            this._mouseWheelFlipPanel.PerformLayout();
            this._arrowKeysFlipPanel.ResumeLayout(false);
            this._arrowKeysFlipPanel.PerformLayout();
            this.unitPanel.ResumeLayout(false);
            this.unitPanel.PerformLayout();
            this.powerlineFilterPanel.ResumeLayout(false);
            this.powerlineFilterPanel.PerformLayout();
            this.languagePanel.ResumeLayout(false);
            this.languagePanel.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.dataLocationPanel.ResumeLayout(false);
            this.dataLocationPanel.PerformLayout();
            this._watermarkPanel.ResumeLayout(false);
            this._watermarkPanel.PerformLayout();
            this._watermarkLocationFlowLayoutPanel.ResumeLayout(false);
            this._watermarkLocationFlowLayoutPanel.PerformLayout();
            this._opacityPanel.ResumeLayout(false);
            this._opacityPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._watermarkOpacityTrackBar)).EndInit();
            this.eventVisibilityPanel.ResumeLayout(false);
            this.eventVisibilityPanel.PerformLayout();
            this.eventVisibilityRadioButtonPanel.ResumeLayout(false);
            this.eventVisibilityRadioButtonPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.CheckBox _autoSaveWorkspacesCheckBox;
        private Controls.NumericTextBox _autoSaveDurationTextBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private Controls.NumericTextBox _defaultEpochSizeDuration;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ErrorProvider _errorProvider;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox _unitSystemComboBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox _languageDropdownList;
        private System.Windows.Forms.CheckBox _defaultLocaleSettings;
        private System.Windows.Forms.CheckBox _setPaperSizeCheckBox;
        private System.Windows.Forms.ComboBox _paperSizeComboBox;
        private System.Windows.Forms.FlowLayoutPanel intervalFlowLayoutPanel;
        private System.Windows.Forms.FlowLayoutPanel epochFlowLayoutPanel;
        private Controls.LabelWithUnderline _autoSaveLabel;
        private Controls.LabelWithUnderline label8;
        private Controls.LabelWithUnderline label10;
        private Controls.LabelWithUnderline label9;
        private System.Windows.Forms.FlowLayoutPanel PowerlineFlowLayoutPanel;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.ComboBox _powerlineFrequencyComboBox;
        private System.Windows.Forms.Label label12;
        private Controls.LabelWithUnderline labelWithUnderline1;
        private System.Windows.Forms.RadioButton _fullPageDefaultRadioButton;
        private System.Windows.Forms.RadioButton _halfPageDefaultRadioButton;
        private System.Windows.Forms.Label _arrowKeysScrollingDefau;
        private Controls.LabelWithUnderline labelWithUnderline2;
        private System.Windows.Forms.FlowLayoutPanel SignalColorFlowLayoutPanel;
        private System.Windows.Forms.Label label13;
        private Controls.LabelWithUnderline labelWithUnderline3;
        private System.Windows.Forms.PictureBox _captionColorPictureBox;
        private System.Windows.Forms.Button _captionColorButton;
        private System.Windows.Forms.ColorDialog _colorDialog;
        private System.Windows.Forms.Label dataLocationLabel;
        private System.Windows.Forms.Panel languagePanel;
        private System.Windows.Forms.Panel powerlineFilterPanel;
        private System.Windows.Forms.Panel unitPanel;
        private System.Windows.Forms.Panel pageFlipPanel;
        private System.Windows.Forms.Panel signalColorPanel;
        private System.Windows.Forms.Panel epochPanel;
        private System.Windows.Forms.Panel autoSavePanel;
        private System.Windows.Forms.Panel dataLocationPanel;
        private System.Windows.Forms.Button _browseButton;
        private Controls.LabelWithUnderline labelWithUnderline4;
        private System.Windows.Forms.TextBox _dataLocationTextBox;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel _arrowKeysFlipPanel;
        private System.Windows.Forms.FlowLayoutPanel _mouseWheelFlipPanel;
        private System.Windows.Forms.Label _mouseWheelScrollingDefaultLabel;
        private System.Windows.Forms.RadioButton _tenthPageMouseWheelScrollRadioButton;
        private System.Windows.Forms.RadioButton _oneEpochMouseWheelScrollRadioButton;
        private System.Windows.Forms.RadioButton _fullPageFlipMouseWheelScrollRadioButton;
        private System.Windows.Forms.Panel _watermarkPanel;
        private System.Windows.Forms.TrackBar _watermarkOpacityTrackBar;
        private System.Windows.Forms.Label _watermarkOpacityLabel;
        private Controls.LabelWithUnderline _watermarksPanelLabel;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.FlowLayoutPanel _watermarkLocationFlowLayoutPanel;
        private System.Windows.Forms.Label _watermarkLocationLabel;
        private System.Windows.Forms.ComboBox _watermarkLocationComboBox;
        private System.Windows.Forms.Label _watermarkExampleLabel;
        private System.Windows.Forms.Panel _opacityPanel;
        private System.Windows.Forms.Label _watermarkTextLabel;
        private System.Windows.Forms.Panel eventVisibilityPanel;
        private System.Windows.Forms.FlowLayoutPanel eventVisibilityRadioButtonPanel;
        private System.Windows.Forms.Label eventVisisbilityRadioButtonText;
        private System.Windows.Forms.RadioButton _hideRadioButton;
        private Controls.LabelWithUnderline eventVisibilityLabel;
        private System.Windows.Forms.RadioButton _grayOutRadioButton;
        private System.Windows.Forms.Button _eventSelection;
    }
}
