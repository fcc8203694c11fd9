/*
 * Shows the parameters of one limb movement settings object as a WinForms task page and writes the
 * user's edits back into that same object. Setting DataSource stores the object and calls
 * LoadSettings, which copies each value into a text box or check box. The Load handler fills the
 * threshold type combo and then calls LoadSettings again, because the threshold part needs those
 * combo items. The combo index decides whether the two threshold boxes show automatic values
 * (plain multiples) or manual values in microvolts. Any edit raises DataSourceChanged, and Apply
 * parses the boxes back into the stored object.
 */
using Lorvitor.Detectors.LimbMovement;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel.UI;
using Lorvitor.SystemUtilities;
using BraneRix.UI.Forms.Controls;

using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace Lorvitor.DetectorUI.LimbMovement
{
    /// <summary>
    /// Property page for detector parameters.
    /// </summary>
    public class LimbMovementPropertyPage : UserControl, ITaskControl, ITaskPaneActions
    {
        /// <summary>
        /// Limb movement settings.
        /// </summary>
        private LimbMovementSettings settings;

        /// <summary>
        /// Workspace provider.
        /// </summary>
        private IWorkspace workspace;

        /// <summary>
        /// Component containter.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Movement limits group.
        /// </summary>
        private GroupBox groupBoxMovementLimits;

        /// <summary>
        /// Movement limits layout.
        /// </summary>
        private TableLayoutPanel tableLayoutPanelMovementLimits;

        /// <summary>
        /// Min LM duration label.
        /// </summary>
        private Label labelMinLMDuration;

        /// <summary>
        /// Min inter movement interval label.
        /// </summary>
        private Label labelMinPLMInterval;

        /// <summary>
        /// Max LM duration label.
        /// </summary>
        private Label labelMaxLMDuration;

        /// <summary>
        /// Min LM duration.
        /// </summary>
        private NumericTextBox textBoxMinLMDuration;

        /// <summary>
        /// Offset threshold.
        /// </summary>
        private NumericTextBox textBoxAutoOffsetThreshold;

        /// <summary>
        /// Threshold panel.
        /// </summary>
        private TableLayoutPanel tableLayoutPanelThreshold;

        /// <summary>
        /// Threshold label.
        /// </summary>
        private Label labelThreshold;

        /// <summary>
        /// Detection type.
        /// </summary>
        private ComboBox comboBoxDetectionType;

        /// <summary>
        /// Onset threshold.
        /// </summary>
        private NumericTextBox textBoxLMThreshold;

        /// <summary>
        /// Onset threshold label.
        /// </summary>
        private Label labelLMThreshold;

        /// <summary>
        /// Onset threshold unit label.
        /// </summary>
        private Label labelLMThresholdUnit;

        /// <summary>
        /// Offset threshold label.
        /// </summary>
        private Label labelOffsetThreshold;

        /// <summary>
        /// Offset threshold unit label.
        /// </summary>
        private Label labelLMOffsetThreshold;

        /// <summary>
        /// Amplitude threshold label.
        /// </summary>
        private Label labelAmplitudeThreshold;

        /// <summary>
        /// Amplitude threshold.
        /// </summary>
        private NumericTextBox textBoxMaxAmplitude;

        /// <summary>
        /// LM Parameters group.
        /// </summary>
        private GroupBox groupBoxPLMParameters;

        /// <summary>
        /// LM Parameters layout.
        /// </summary>
        private TableLayoutPanel tableLayoutPanelPLMParameters;

        /// <summary>
        /// Exclude wake check box.
        /// </summary>
        private CheckBox checkBoxExcludeWake;

        /// <summary>
        /// Min number of LMs label.
        /// </summary>
        private Label labelMinLMs;

        /// <summary>
        /// Max LM interval label.
        /// </summary>
        private Label labelMaxPLMInterval;

        /// <summary>
        /// Min LM interval label.
        /// </summary>
        private Label labelMinPLM;

        /// <summary>
        /// Min LM duration unit.
        /// </summary>
        private Label labelMinLMDurationUnit;

        /// <summary>
        /// Max LM duration unit.
        /// </summary>
        private Label labelMaxLMDurationUnit;

        /// <summary>
        /// Max PLM interval.
        /// </summary>
        private NumericTextBox textBoxMaxPLMInterval;

        /// <summary>
        /// Max LM duration.
        /// </summary>
        private NumericTextBox textBoxMaxLMDuration;

        /// <summary>
        /// Min PLM interval.
        /// </summary>
        private NumericTextBox textBoxMinPLMInterval;

        /// <summary>
        /// Min LMs cont.
        /// </summary>
        private NumericTextBox textBoxMinLMs;

        /// <summary>
        /// Join for a single PLM check box.
        /// </summary>
        private CheckBox checkBoxJoinIntoOnePLM;

        /// <summary>
        /// Exclude LMs close to resp. events.
        /// </summary>
        private CheckBox checkBoxExcludeLMRespInterval;

        /// <summary>
        /// Respiratory event inter interval.
        /// </summary>
        private NumericTextBox textBoxRespInterInterval;

        /// <summary>
        /// Respiratory event inter interval time unit.
        /// </summary>
        private Label labelRespInterInterval;

        /// <summary>
        /// Respiratory event inter interval label.
        /// </summary>
        private Label labelInterMovementInterval;

        /// <summary>
        /// Exclude LMs starting inside a movement event.
        /// </summary>
        private CheckBox checkBoxExcludeMovement;

        /// <summary>
        /// Exclude LM events label.
        /// </summary>
        private Label labelExcludeLMEvents;

        /// <summary>
        /// Main layout panel.
        /// </summary>
        private FlowLayoutPanel flowLayoutPanelThree;

        /// <summary>
        /// Min PLM interval unit.
        /// </summary>
        private Label labelMaxAmplitudeUnit;

        /// <summary>
        /// Amplitude threshold unit.
        /// </summary>
        private Label labelAmplitudeThresholdUnit;

        /// <summary>
        /// Inter movement interval.
        /// </summary>
        private NumericTextBox textBoxInterMovementInterval;

        /// <summary>
        /// Min inter movement interval unit.
        /// </summary>
        private Label labelInterMovementIntervalUnit;

        /// <summary>
        /// Max PLM interval unit.
        /// </summary>
        private Label labelMinPLMIntervalUnit;


        /// <summary>
        /// Default constructor.
        /// </summary>
        public LimbMovementPropertyPage()
        {
            // InitializeComponent must run first, because it creates every control that the
            // following lines touch. The texts the designer sets are then replaced here with
            // localized resource strings.
            this.InitializeComponent();

            this.groupBoxMovementLimits.Text = Strings.Analysis_PLM_LimbMovement;
            // Adding a char to a string appends it as text, so a colon follows the minimum
            // duration text. The maximum duration label on the next line gets no colon added.
            this.labelMinLMDuration.Text = Strings.MinimumDuration + ':';
            this.labelMaxLMDuration.Text = Strings.MaximumDuration;

            this.labelMinPLMInterval.Text = Strings.Analysis_PLM_MinimumInterMovementInterval_;
            this.labelAmplitudeThreshold.Text = Strings.Analysis_PLM_MaximumAllowedAmplitude_;

            // All three unit labels in the movement limits table say seconds. The amplitude row
            // below them shows microvolts.
            this.labelMinLMDurationUnit.Text = Strings.seconds;
            this.labelMaxLMDurationUnit.Text = Strings.seconds;
            this.labelInterMovementIntervalUnit.Text = Strings.seconds;

            this.labelAmplitudeThresholdUnit.Text = Strings.Unit_microVolts;
            this.labelThreshold.Text = Strings.Analysis_PLM_ThresholdType_;
            this.labelLMThreshold.Text = Strings.Analysis_PLM_OnsetThreshold_;
            this.labelOffsetThreshold.Text = Strings.Analysis_PLM_OffsetThreshold_;
            this.labelLMThresholdUnit.Text = Strings.Unit_microVolts;
            // labelLMThresholdUnit and labelLMOffsetThreshold get replaced again by
            // OnDetectionTypeChanged whenever the combo index changes.
            this.labelLMOffsetThreshold.Text = Strings.Unit_microVolts;

            this.groupBoxPLMParameters.Text = Strings.Analysis_PLM_PeriodicLimbMovement;
            this.labelMinLMs.Text = Strings.Analysis_PLM_MinNumberofLMs_;
            this.labelMaxPLMInterval.Text = Strings.Analysis_PLM_MaximumInterval_;
            this.labelMinPLM.Text = Strings.Analysis_PLM_MinimumInterval_;
            // This label sits in column 3, row 8 of the PLM table, next to
            // textBoxRespInterInterval, so it is the unit for the respiratory interval.
            this.labelRespInterInterval.Text = Strings.seconds;
            // Despite its name, labelMaxAmplitudeUnit sits in column 3, row 1, beside
            // textBoxMinPLMInterval, so it shows seconds. labelMinPLMIntervalUnit, beside the
            // maximum PLM interval box, keeps its designer text.
            this.labelMaxAmplitudeUnit.Text = Strings.seconds;
            this.checkBoxJoinIntoOnePLM.Text = Strings.Analysis_PLM_JoinForSinglePLM;
            this.checkBoxExcludeWake.Text = Strings.Analysis_PLM_InAnEpochClassifiedAsWake;
            this.labelExcludeLMEvents.Text = Strings.Analysis_PLM_ExcludeLMEvents_;
            this.checkBoxExcludeLMRespInterval.Text = Strings.Analysis_PLM_CloseToRespEvents;

            // labelInterMovementInterval is placed at column 1, row 8, so it is the caption for
            // the respiratory inter-event interval box.
            this.labelInterMovementInterval.Text = Strings.Analysis_PLM_MinimumInterOnsetInterval_;
            this.checkBoxExcludeMovement.Text = Strings.Analysis_PLM_StartingInAMovementEvent;
        }


        /// <summary>
        /// Page load event.
        /// </summary>
        private void OnPageLoad(object sender, EventArgs e)
        {
            // Items are added in this order so that index 0 is Relative and index 1 is Absolute.
            // Apply and OnDetectionTypeChanged both rely on that order.
            this.comboBoxDetectionType.SuspendLayout();
            this.comboBoxDetectionType.Items.Add(Strings.Relative);
            this.comboBoxDetectionType.Items.Add(Strings.Absolute);
            // Setting the index raises SelectedIndexChanged, which runs OnDetectionTypeChanged.
            // The absolute threshold view is therefore shown before the saved type is applied.
            this.comboBoxDetectionType.SelectedIndex = 1;
            this.comboBoxDetectionType.ResumeLayout();
            // A DataSource set before Load found the combo empty, so LoadSettings skipped the
            // threshold part. This second call fills it now that the items exist.
            LoadSettings();
        }

        /// <summary>
        /// Load parameters from existing settings instance.
        /// </summary>
        private void LoadSettings()
        {
            // With no settings object the controls keep whatever text they already have.
            if (this.settings != null)
            {
                // Each text assignment below raises TextChanged, which is wired to
                // OnValuesChanged. Loading therefore raises DataSourceChanged once for every field
                // whose text actually changes.
                string minimumDuration = this.settings.MinimumLMDuration.ToString();
                string maximumDuration = this.settings.MaximumLMDuration.ToString();
                // The amplitude is stored in volts and shown in microvolts. For example, a stored
                // 1e-4 is multiplied by 1e6 and shown as about 100. Apply divides it back.
                string maximumAmplitude = (1e6 * this.settings.MaximumAllowedAmplitude).ToString();

                string interMovementInterval = this.settings.MinimumInterMovementInterval.ToString();

                this.textBoxMinLMDuration.Text = minimumDuration;
                this.textBoxMaxLMDuration.Text = maximumDuration;
                this.textBoxInterMovementInterval.Text = interMovementInterval;
                this.textBoxMaxAmplitude.Text = maximumAmplitude;

                // Setting SelectedIndex on an empty ComboBox throws ArgumentOutOfRangeException.
                // This guard skips the threshold fields until OnPageLoad has added the items.
                if (this.comboBoxDetectionType.Items.Count > 0)
                {
                    // This assumes ThresholdType values match the item order, Relative = 0 and
                    // Absolute = 1. If the index is already the saved one, no SelectedIndexChanged
                    // fires, so the threshold boxes are filled here as well.
                    this.comboBoxDetectionType.SelectedIndex = (int)this.settings.Type;
                    OnDetectionTypeChanged(this.comboBoxDetectionType, EventArgs.Empty);
                }

                this.checkBoxExcludeLMRespInterval.Checked = this.settings.ExcludeLMsCloseToRespEvents;
                // Setting Checked raises CheckedChanged only when the value actually changes.
                // Enabled is set directly here so that it also matches when the box was already in
                // the saved state.
                this.textBoxRespInterInterval.Enabled = this.checkBoxExcludeLMRespInterval.Checked;
                // The interval text is filled even when the box is disabled, and Apply parses it
                // regardless of the check box.
                this.textBoxRespInterInterval.Text = this.settings.RespInterEventInterval.ToString();
                this.checkBoxExcludeMovement.Checked = this.settings.ExcludeMovement;

                this.textBoxMinLMs.Text = this.settings.MinimumNumberOfLMs.ToString();
                this.textBoxMinPLMInterval.Text = this.settings.MinimumPLMInterval.ToString();
                this.textBoxMaxPLMInterval.Text = this.settings.MaximumPLMInterval.ToString();

                this.checkBoxJoinIntoOnePLM.Checked = this.settings.JoinToOnePLM;
                this.checkBoxExcludeWake.Checked = this.settings.ExcludeWake;
            }
        }


        #region Interface

        /// <summary>
        /// Gets a value indicating whether the area can be closed.
        /// </summary>
        public bool CanClose
        {
            // A constant. Together with Closing(), which always returns true, the page never
            // blocks closing.
            get
            { return true; }
        }

        /// <summary>
        /// Gets a value indicating whether the task has an info button.
        /// </summary>
        public bool HasInfo
        {
            get
            { return true; }
        }

        /// <summary>
        /// Gets the help id for this task control.
        /// </summary>
        public int HelpID
        {
            // A constant 0 returned for every instance.
            get
            { return 0; }
        }

        /// <summary>
        /// Gets a value indicating whether the task has a maximizing button.
        /// </summary>
        public bool ShowNumber
        {
            get
            { return true; }
        }

        /// <summary>
        /// Gets a value indicating whether the task can be collapsed.
        /// </summary>
        public bool CanCollapse
        {
            get
            { return true; }
        }

        /// <summary>
        /// Raised when the data source changes.
        /// </summary>
        /// <remarks>
        /// Task implementers should listen to this event and update all
        /// linked data views.
        /// </remarks>
        public event EventHandler DataSourceChanged;

        /// <summary>
        /// Determines whether a task can be closed.
        /// </summary>
        /// <returns> True if the task can be closed; otherwise, false </returns>
        public bool Closing()
        { return true; }

        /// <summary>
        /// Saves parameter changes to settings.
        /// </summary>
        public void Apply()
        {
            // A field whose text does not parse keeps its stored value, and the other fields are
            // still written.
            double value;
            // count is used only for the minimum number of LMs. All the other fields parse into
            // value.
            int count;
            // The empty catch below stops any exception from leaving Apply. Fields written before
            // the throwing statement stay written, and the later fields keep their old values.
            try
            {
                if (DoubleUtils.TryParseInvariant(this.textBoxMinLMDuration.Text, out value))
                    this.settings.MinimumLMDuration = value;
                if (DoubleUtils.TryParseInvariant(this.textBoxMaxLMDuration.Text, out value))
                    this.settings.MaximumLMDuration = value;
                if (DoubleUtils.TryParseInvariant(this.textBoxInterMovementInterval.Text, out value))
                    this.settings.MinimumInterMovementInterval = value;
                // A value entered in microvolts is stored in volts. For example, 150 becomes 1e-6
                // × 150 = 1.5e-4.
                if (DoubleUtils.TryParseInvariant(this.textBoxMaxAmplitude.Text, out value))
                    this.settings.MaximumAllowedAmplitude = 1e-6 * value;
                this.settings.Type = (LimbMovementSettings.ThresholdType)this.comboBoxDetectionType.SelectedIndex;
                // Only the threshold pair that matches the selected type is written. The other
                // pair keeps its stored values, so switching the combo back later shows them
                // again.
                if (this.comboBoxDetectionType.SelectedIndex == 0)
                {
                    // Relative thresholds are stored exactly as typed, because the unit label
                    // presents them as multiples and no scaling is applied.
                    if (DoubleUtils.TryParseInvariant(this.textBoxLMThreshold.Text, out value))
                        this.settings.AutomaticOnsetThreshold = value;
                    if (DoubleUtils.TryParseInvariant(this.textBoxAutoOffsetThreshold.Text, out value))
                        this.settings.AutomaticOffsetThreshold = value;
                }
                else
                {
                    // Absolute thresholds are typed in microvolts and stored in volts. For
                    // example, 25 becomes 2.5e-5, which OnDetectionTypeChanged shows as 25 again.
                    if (DoubleUtils.TryParseInvariant(this.textBoxLMThreshold.Text, out value))
                        this.settings.ManualOnsetThreshold = 1e-6 * value;
                    if (DoubleUtils.TryParseInvariant(this.textBoxAutoOffsetThreshold.Text, out value))
                        this.settings.ManualOffsetThreshold = 1e-6 * value;
                }
                this.settings.ExcludeLMsCloseToRespEvents = this.checkBoxExcludeLMRespInterval.Checked;
                // This is parsed and stored even when the check box is cleared and the box is
                // disabled.
                if (DoubleUtils.TryParseInvariant(this.textBoxRespInterInterval.Text, out value))
                    this.settings.RespInterEventInterval = value;
                this.settings.ExcludeMovement = this.checkBoxExcludeMovement.Checked;

                // int.TryParse needs an integer string, so text such as "3.5" keeps the stored
                // number.
                if (int.TryParse(this.textBoxMinLMs.Text, out count))
                    this.settings.MinimumNumberOfLMs = count;
                if (DoubleUtils.TryParseInvariant(this.textBoxMinPLMInterval.Text, out value))
                    this.settings.MinimumPLMInterval = value;
                if (DoubleUtils.TryParseInvariant(this.textBoxMaxPLMInterval.Text, out value))
                    this.settings.MaximumPLMInterval = value;

                // Check box states are copied as they are, with no parsing involved.
                this.settings.JoinToOnePLM = this.checkBoxJoinIntoOnePLM.Checked;
                this.settings.ExcludeWake = this.checkBoxExcludeWake.Checked;
            }
            catch
            {
                // Nop.
            }
        }

        /// <summary>
        /// Gets/sets the data source to display.
        /// </summary>
        public object DataSource
        {
            // Returns the same instance that Apply writes into, or null before any settings object
            // has been assigned.
            get
            {
                return this.settings;
            }

            set
            {
                // Values of any other type, and null, are ignored. The previous settings object
                // and the control contents stay as they were.
                if (value is LimbMovementSettings)
                {
                    // Because of the as conversion, LimbMovementSettings is a reference type. The
                    // page holds the caller's object itself, so Apply changes that object in
                    // place.
                    this.settings = value as LimbMovementSettings;
                    // Before Load this fills every field except the thresholds. Those are filled
                    // when OnPageLoad calls LoadSettings again.
                    LoadSettings();
                }
            }
        }

        /// <summary>
        /// Gets/sets the workspace used when saving or loading a document.
        /// </summary>
        public IWorkspace Workspace
        {
            get
            {
                return this.workspace;
            }

            set
            {
                this.workspace = value;
            }
        }

        /// <summary>
        /// Raises the DataSourceChanged event.
        /// </summary>
        public void RaiseDataSourceChangedEvent()
        {
            // The null-conditional operator turns raising into a no-op when nothing is subscribed.
            this.DataSourceChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Text value changed handler.
        /// </summary>
        private void OnValuesChanged(object o, EventArgs e)
        {
            // Every numeric text box and the threshold combo's TextChanged are wired here, so each
            // keystroke raises DataSourceChanged.
            this.RaiseDataSourceChangedEvent();
        }

        /// <summary>
        /// Generic value changed handler.
        /// </summary>
        private void OnGenericValueChanged(object o, EventArgs e)
        {
            // The wake, movement and join check boxes are wired here. The respiratory check box
            // reaches this method through OnExcludeLMsCloseToRespEvents.
            this.RaiseDataSourceChangedEvent();
        }

        /// <summary>
        /// Resp. inter event interval handler.
        /// </summary>
        private void OnExcludeLMsCloseToRespEvents(object o, EventArgs e)
        {
            // The interval box can be edited only while exclusion near respiratory events is
            // ticked.
            this.textBoxRespInterInterval.Enabled = this.checkBoxExcludeLMRespInterval.Checked;
            this.OnGenericValueChanged(o, e);
        }

        /// <summary>
        /// Sets the automatic threshold calculation.
        /// </summary>
        private void OnDetectionTypeChanged(object o, EventArgs e)
        {
            // Index 0 is Relative and shows the automatic thresholds unscaled. Any other index,
            // including -1 when nothing is selected, takes the manual branch.
            if (this.comboBoxDetectionType.SelectedIndex == 0)
            {
                // The text is formatted in the current culture. Setting it raises TextChanged, and
                // with it DataSourceChanged.
                this.textBoxLMThreshold.Text = this.settings.AutomaticOnsetThreshold.ToString(CultureInfo.CurrentCulture);
                this.textBoxAutoOffsetThreshold.Text = this.settings.AutomaticOffsetThreshold.ToString(CultureInfo.CurrentCulture);
                this.labelLMThresholdUnit.Text = Strings.Analysis_PLM_TimesBackground;
                this.labelLMOffsetThreshold.Text = Strings.Analysis_PLM_TimesBackground;
            }
            else
            {
                // Manual thresholds are stored in volts and shown in microvolts. For example, a
                // stored 3e-5 shows as 30 after being multiplied by 1e6.
                this.textBoxLMThreshold.Text = (1e6 * this.settings.ManualOnsetThreshold).ToString(CultureInfo.CurrentCulture);
                this.textBoxAutoOffsetThreshold.Text = (1e6 * this.settings.ManualOffsetThreshold).ToString(CultureInfo.CurrentCulture);
                // The unit text is joined to the change-from-background text with a single space.
                // The same text goes on both threshold rows.
                this.labelLMThresholdUnit.Text = Strings.Unit_microVolts + " " + Strings.Analysis_PLM_ChangeFromBackground;
                this.labelLMOffsetThreshold.Text = Strings.Unit_microVolts + " " + Strings.Analysis_PLM_ChangeFromBackground;
            }
        }

        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null here. The child
            // controls are disposed by base.Dispose through the Controls collection.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxMovementLimits = new GroupBox();
            this.tableLayoutPanelThreshold = new TableLayoutPanel();
            this.labelLMThresholdUnit = new Label();
            this.labelOffsetThreshold = new Label();
            this.comboBoxDetectionType = new ComboBox();
            this.labelThreshold = new Label();
            this.labelLMThreshold = new Label();
            this.labelLMOffsetThreshold = new Label();
            this.tableLayoutPanelMovementLimits = new TableLayoutPanel();
            this.labelMinLMDuration = new Label();
            this.labelMaxLMDurationUnit = new Label();
            this.labelMinLMDurationUnit = new Label();
            this.labelMaxLMDuration = new Label();
            this.labelInterMovementIntervalUnit = new Label();
            this.labelAmplitudeThresholdUnit = new Label();
            this.labelAmplitudeThreshold = new Label();
            this.labelMinPLMInterval = new Label();
            this.labelRespInterInterval = new Label();
            this.labelInterMovementInterval = new Label();
            this.checkBoxExcludeMovement = new CheckBox();
            this.groupBoxPLMParameters = new GroupBox();
            this.tableLayoutPanelPLMParameters = new TableLayoutPanel();
            this.labelMinPLMIntervalUnit = new Label();
            this.checkBoxExcludeWake = new CheckBox();
            this.labelMinLMs = new Label();
            this.labelMaxAmplitudeUnit = new Label();
            this.labelMinPLM = new Label();
            this.labelMaxPLMInterval = new Label();
            this.checkBoxJoinIntoOnePLM = new CheckBox();
            this.labelExcludeLMEvents = new Label();
            this.checkBoxExcludeLMRespInterval = new CheckBox();
            this.flowLayoutPanelThree = new FlowLayoutPanel();
            this.textBoxAutoOffsetThreshold = new NumericTextBox();
            this.textBoxLMThreshold = new NumericTextBox();
            this.textBoxMinLMDuration = new NumericTextBox();
            this.textBoxMaxLMDuration = new NumericTextBox();
            this.textBoxMaxAmplitude = new NumericTextBox();
            this.textBoxInterMovementInterval = new NumericTextBox();
            this.textBoxMaxPLMInterval = new NumericTextBox();
            this.textBoxMinLMs = new NumericTextBox();
            this.textBoxMinPLMInterval = new NumericTextBox();
            this.textBoxRespInterInterval = new NumericTextBox();
            this.groupBoxMovementLimits.SuspendLayout();
            this.tableLayoutPanelThreshold.SuspendLayout();
            this.tableLayoutPanelMovementLimits.SuspendLayout();
            this.groupBoxPLMParameters.SuspendLayout();
            this.tableLayoutPanelPLMParameters.SuspendLayout();
            this.flowLayoutPanelThree.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxMovementLimits
            // 
            this.groupBoxMovementLimits.Controls.Add(this.tableLayoutPanelThreshold);
            this.groupBoxMovementLimits.Controls.Add(this.tableLayoutPanelMovementLimits);
            this.groupBoxMovementLimits.Dock = DockStyle.Bottom;
            this.groupBoxMovementLimits.Location = new System.Drawing.Point(3, 3);
            this.groupBoxMovementLimits.Name = "groupBoxMovementLimits";
            this.groupBoxMovementLimits.Size = new System.Drawing.Size(856, 132);
            this.groupBoxMovementLimits.TabIndex = 0;
            this.groupBoxMovementLimits.TabStop = false;
            this.groupBoxMovementLimits.Text = "Movement Parameters";
            // 
            // tableLayoutPanelThreshold
            // 
            this.tableLayoutPanelThreshold.AutoSize = true;
            this.tableLayoutPanelThreshold.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanelThreshold.ColumnCount = 3;
            this.tableLayoutPanelThreshold.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanelThreshold.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanelThreshold.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanelThreshold.Controls.Add(this.labelLMThresholdUnit, 2, 1);
            this.tableLayoutPanelThreshold.Controls.Add(this.textBoxAutoOffsetThreshold, 1, 2);
            this.tableLayoutPanelThreshold.Controls.Add(this.labelOffsetThreshold, 0, 2);
            this.tableLayoutPanelThreshold.Controls.Add(this.comboBoxDetectionType, 1, 0);
            this.tableLayoutPanelThreshold.Controls.Add(this.textBoxLMThreshold, 1, 1);
            this.tableLayoutPanelThreshold.Controls.Add(this.labelThreshold, 0, 0);
            this.tableLayoutPanelThreshold.Controls.Add(this.labelLMThreshold, 0, 1);
            this.tableLayoutPanelThreshold.Controls.Add(this.labelLMOffsetThreshold, 2, 2);
            this.tableLayoutPanelThreshold.Location = new System.Drawing.Point(349, 19);
            this.tableLayoutPanelThreshold.Name = "tableLayoutPanelThreshold";
            this.tableLayoutPanelThreshold.RowCount = 4;
            this.tableLayoutPanelThreshold.RowStyles.Add(new RowStyle());
            this.tableLayoutPanelThreshold.RowStyles.Add(new RowStyle());
            this.tableLayoutPanelThreshold.RowStyles.Add(new RowStyle());
            this.tableLayoutPanelThreshold.RowStyles.Add(new RowStyle());
            this.tableLayoutPanelThreshold.Size = new System.Drawing.Size(204, 79);
            this.tableLayoutPanelThreshold.TabIndex = 2;
            // 
            // labelLMThresholdUnit
            // 
            this.labelLMThresholdUnit.Anchor = AnchorStyles.Left;
            this.labelLMThresholdUnit.AutoSize = true;
            this.labelLMThresholdUnit.ImeMode = ImeMode.NoControl;
            this.labelLMThresholdUnit.Location = new System.Drawing.Point(154, 33);
            this.labelLMThresholdUnit.Name = "labelLMThresholdUnit";
            this.labelLMThresholdUnit.Size = new System.Drawing.Size(20, 13);
            this.labelLMThresholdUnit.TabIndex = 4;
            this.labelLMThresholdUnit.Text = "µV";
            this.labelLMThresholdUnit.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelOffsetThreshold
            // 
            this.labelOffsetThreshold.Anchor = AnchorStyles.Right;
            this.labelOffsetThreshold.AutoSize = true;
            this.labelOffsetThreshold.ImeMode = ImeMode.NoControl;
            this.labelOffsetThreshold.Location = new System.Drawing.Point(3, 59);
            this.labelOffsetThreshold.Name = "labelOffsetThreshold";
            this.labelOffsetThreshold.Size = new System.Drawing.Size(88, 13);
            this.labelOffsetThreshold.TabIndex = 5;
            this.labelOffsetThreshold.Text = "Offset threshold:";
            this.labelOffsetThreshold.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBoxDetectionType
            // 
            this.comboBoxDetectionType.Anchor = AnchorStyles.Left;
            this.tableLayoutPanelThreshold.SetColumnSpan(this.comboBoxDetectionType, 2);
            this.comboBoxDetectionType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxDetectionType.FormattingEnabled = true;
            this.comboBoxDetectionType.Location = new System.Drawing.Point(97, 3);
            this.comboBoxDetectionType.Name = "comboBoxDetectionType";
            this.comboBoxDetectionType.Size = new System.Drawing.Size(104, 21);
            this.comboBoxDetectionType.TabIndex = 1;
            this.comboBoxDetectionType.SelectedIndexChanged += new EventHandler(this.OnDetectionTypeChanged);
            this.comboBoxDetectionType.TextChanged += new EventHandler(this.OnValuesChanged);
            // 
            // labelThreshold
            // 
            this.labelThreshold.Anchor = AnchorStyles.Right;
            this.labelThreshold.AutoSize = true;
            this.labelThreshold.ImeMode = ImeMode.NoControl;
            this.labelThreshold.Location = new System.Drawing.Point(7, 7);
            this.labelThreshold.Name = "labelThreshold";
            this.labelThreshold.Size = new System.Drawing.Size(84, 13);
            this.labelThreshold.TabIndex = 0;
            this.labelThreshold.Text = "Threshold type:";
            this.labelThreshold.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelLMThreshold
            // 
            this.labelLMThreshold.Anchor = AnchorStyles.Right;
            this.labelLMThreshold.AutoSize = true;
            this.labelLMThreshold.ImeMode = ImeMode.NoControl;
            this.labelLMThreshold.Location = new System.Drawing.Point(3, 33);
            this.labelLMThreshold.Name = "labelLMThreshold";
            this.labelLMThreshold.Size = new System.Drawing.Size(88, 13);
            this.labelLMThreshold.TabIndex = 2;
            this.labelLMThreshold.Text = "Onset threshold:";
            this.labelLMThreshold.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelLMOffsetThreshold
            // 
            this.labelLMOffsetThreshold.Anchor = AnchorStyles.Left;
            this.labelLMOffsetThreshold.AutoSize = true;
            this.labelLMOffsetThreshold.ImeMode = ImeMode.NoControl;
            this.labelLMOffsetThreshold.Location = new System.Drawing.Point(154, 59);
            this.labelLMOffsetThreshold.Name = "labelLMOffsetThreshold";
            this.labelLMOffsetThreshold.Size = new System.Drawing.Size(20, 13);
            this.labelLMOffsetThreshold.TabIndex = 7;
            this.labelLMOffsetThreshold.Text = "µV";
            this.labelLMOffsetThreshold.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tableLayoutPanelMovementLimits
            // 
            this.tableLayoutPanelMovementLimits.AutoSize = true;
            this.tableLayoutPanelMovementLimits.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanelMovementLimits.ColumnCount = 3;
            this.tableLayoutPanelMovementLimits.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanelMovementLimits.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanelMovementLimits.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanelMovementLimits.Controls.Add(this.labelMinLMDuration, 0, 0);
            this.tableLayoutPanelMovementLimits.Controls.Add(this.labelMaxLMDurationUnit, 2, 1);
            this.tableLayoutPanelMovementLimits.Controls.Add(this.labelMinLMDurationUnit, 2, 0);
            this.tableLayoutPanelMovementLimits.Controls.Add(this.labelMaxLMDuration, 0, 1);
            this.tableLayoutPanelMovementLimits.Controls.Add(this.textBoxMinLMDuration, 1, 0);
            this.tableLayoutPanelMovementLimits.Controls.Add(this.textBoxMaxLMDuration, 1, 1);
            this.tableLayoutPanelMovementLimits.Controls.Add(this.labelInterMovementIntervalUnit, 2, 4);
            this.tableLayoutPanelMovementLimits.Controls.Add(this.labelAmplitudeThresholdUnit, 2, 5);
            this.tableLayoutPanelMovementLimits.Controls.Add(this.textBoxMaxAmplitude, 1, 5);
            this.tableLayoutPanelMovementLimits.Controls.Add(this.labelAmplitudeThreshold, 0, 5);
            this.tableLayoutPanelMovementLimits.Controls.Add(this.labelMinPLMInterval, 0, 4);
            this.tableLayoutPanelMovementLimits.Controls.Add(this.textBoxInterMovementInterval, 1, 4);
            this.tableLayoutPanelMovementLimits.Location = new System.Drawing.Point(6, 19);
            this.tableLayoutPanelMovementLimits.Name = "tableLayoutPanelMovementLimits";
            this.tableLayoutPanelMovementLimits.RowCount = 6;
            this.tableLayoutPanelMovementLimits.RowStyles.Add(new RowStyle());
            this.tableLayoutPanelMovementLimits.RowStyles.Add(new RowStyle());
            this.tableLayoutPanelMovementLimits.RowStyles.Add(new RowStyle());
            this.tableLayoutPanelMovementLimits.RowStyles.Add(new RowStyle());
            this.tableLayoutPanelMovementLimits.RowStyles.Add(new RowStyle());
            this.tableLayoutPanelMovementLimits.RowStyles.Add(new RowStyle());
            this.tableLayoutPanelMovementLimits.Size = new System.Drawing.Size(282, 104);
            this.tableLayoutPanelMovementLimits.TabIndex = 1;
            // 
            // labelMinLMDuration
            // 
            this.labelMinLMDuration.Anchor = AnchorStyles.Right;
            this.labelMinLMDuration.AutoSize = true;
            this.labelMinLMDuration.ImeMode = ImeMode.NoControl;
            this.labelMinLMDuration.Location = new System.Drawing.Point(75, 6);
            this.labelMinLMDuration.Name = "labelMinLMDuration";
            this.labelMinLMDuration.Size = new System.Drawing.Size(94, 13);
            this.labelMinLMDuration.TabIndex = 0;
            this.labelMinLMDuration.Text = "Minimum duration:";
            this.labelMinLMDuration.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelMaxLMDurationUnit
            // 
            this.labelMaxLMDurationUnit.Anchor = AnchorStyles.Left;
            this.labelMaxLMDurationUnit.AutoSize = true;
            this.labelMaxLMDurationUnit.ImeMode = ImeMode.NoControl;
            this.labelMaxLMDurationUnit.Location = new System.Drawing.Point(232, 32);
            this.labelMaxLMDurationUnit.Name = "labelMaxLMDurationUnit";
            this.labelMaxLMDurationUnit.Size = new System.Drawing.Size(47, 13);
            this.labelMaxLMDurationUnit.TabIndex = 5;
            this.labelMaxLMDurationUnit.Text = "seconds";
            this.labelMaxLMDurationUnit.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelMinLMDurationUnit
            // 
            this.labelMinLMDurationUnit.Anchor = AnchorStyles.Left;
            this.labelMinLMDurationUnit.AutoSize = true;
            this.labelMinLMDurationUnit.ImeMode = ImeMode.NoControl;
            this.labelMinLMDurationUnit.Location = new System.Drawing.Point(232, 6);
            this.labelMinLMDurationUnit.Name = "labelMinLMDurationUnit";
            this.labelMinLMDurationUnit.Size = new System.Drawing.Size(47, 13);
            this.labelMinLMDurationUnit.TabIndex = 2;
            this.labelMinLMDurationUnit.Text = "seconds";
            this.labelMinLMDurationUnit.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelMaxLMDuration
            // 
            this.labelMaxLMDuration.Anchor = AnchorStyles.Right;
            this.labelMaxLMDuration.AutoSize = true;
            this.labelMaxLMDuration.ImeMode = ImeMode.NoControl;
            this.labelMaxLMDuration.Location = new System.Drawing.Point(72, 32);
            this.labelMaxLMDuration.Name = "labelMaxLMDuration";
            this.labelMaxLMDuration.Size = new System.Drawing.Size(97, 13);
            this.labelMaxLMDuration.TabIndex = 3;
            this.labelMaxLMDuration.Text = "Maximum duration:";
            this.labelMaxLMDuration.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelInterMovementIntervalUnit
            // 
            this.labelInterMovementIntervalUnit.Anchor = AnchorStyles.Left;
            this.labelInterMovementIntervalUnit.AutoSize = true;
            this.labelInterMovementIntervalUnit.ImeMode = ImeMode.NoControl;
            this.labelInterMovementIntervalUnit.Location = new System.Drawing.Point(232, 58);
            this.labelInterMovementIntervalUnit.Name = "labelInterMovementIntervalUnit";
            this.labelInterMovementIntervalUnit.Size = new System.Drawing.Size(47, 13);
            this.labelInterMovementIntervalUnit.TabIndex = 8;
            this.labelInterMovementIntervalUnit.Text = "seconds";
            this.labelInterMovementIntervalUnit.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelAmplitudeThresholdUnit
            // 
            this.labelAmplitudeThresholdUnit.Anchor = AnchorStyles.Left;
            this.labelAmplitudeThresholdUnit.AutoSize = true;
            this.labelAmplitudeThresholdUnit.ImeMode = ImeMode.NoControl;
            this.labelAmplitudeThresholdUnit.Location = new System.Drawing.Point(232, 84);
            this.labelAmplitudeThresholdUnit.Name = "labelAmplitudeThresholdUnit";
            this.labelAmplitudeThresholdUnit.Size = new System.Drawing.Size(20, 13);
            this.labelAmplitudeThresholdUnit.TabIndex = 7;
            this.labelAmplitudeThresholdUnit.Text = "µV";
            this.labelAmplitudeThresholdUnit.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelAmplitudeThreshold
            // 
            this.labelAmplitudeThreshold.Anchor = AnchorStyles.Right;
            this.labelAmplitudeThreshold.AutoSize = true;
            this.labelAmplitudeThreshold.ImeMode = ImeMode.NoControl;
            this.labelAmplitudeThreshold.Location = new System.Drawing.Point(26, 84);
            this.labelAmplitudeThreshold.Name = "labelAmplitudeThreshold";
            this.labelAmplitudeThreshold.Size = new System.Drawing.Size(143, 13);
            this.labelAmplitudeThreshold.TabIndex = 5;
            this.labelAmplitudeThreshold.Text = "Maximum allowed amplitude:";
            this.labelAmplitudeThreshold.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelMinPLMInterval
            // 
            this.labelMinPLMInterval.Anchor = AnchorStyles.Right;
            this.labelMinPLMInterval.AutoSize = true;
            this.labelMinPLMInterval.Location = new System.Drawing.Point(3, 58);
            this.labelMinPLMInterval.Name = "labelMinPLMInterval";
            this.labelMinPLMInterval.Size = new System.Drawing.Size(166, 13);
            this.labelMinPLMInterval.TabIndex = 6;
            this.labelMinPLMInterval.Text = "Minimum inter-movement interval:";
            // 
            // textBoxAutoOffsetThreshold
            // 
            this.textBoxAutoOffsetThreshold.Anchor = AnchorStyles.Left;
            this.textBoxAutoOffsetThreshold.Location = new System.Drawing.Point(97, 56);
            this.textBoxAutoOffsetThreshold.Name = "textBoxAutoOffsetThreshold";
            this.textBoxAutoOffsetThreshold.Size = new System.Drawing.Size(51, 20);
            this.textBoxAutoOffsetThreshold.TabIndex = 6;
            this.textBoxAutoOffsetThreshold.TextAlign = HorizontalAlignment.Right;
            this.textBoxAutoOffsetThreshold.TextChanged += new EventHandler(this.OnValuesChanged);
            this.textBoxAutoOffsetThreshold.Type = Lorvitor.ApplicationModel.ViewModels.NumericType.Floating;
            // 
            // labelRespInterInterval
            // 
            this.labelRespInterInterval.Anchor = AnchorStyles.Left;
            this.labelRespInterInterval.AutoSize = true;
            this.labelRespInterInterval.ImeMode = ImeMode.NoControl;
            this.labelRespInterInterval.Location = new System.Drawing.Point(289, 209);
            this.labelRespInterInterval.Name = "labelRespInterInterval";
            this.labelRespInterInterval.Size = new System.Drawing.Size(47, 13);
            this.labelRespInterInterval.TabIndex = 2;
            this.labelRespInterInterval.Text = "seconds";
            this.labelRespInterInterval.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxLMThreshold
            // 
            this.textBoxLMThreshold.Anchor = AnchorStyles.Left;
            this.textBoxLMThreshold.Location = new System.Drawing.Point(97, 30);
            this.textBoxLMThreshold.Name = "textBoxLMThreshold";
            this.textBoxLMThreshold.Size = new System.Drawing.Size(51, 20);
            this.textBoxLMThreshold.TabIndex = 3;
            this.textBoxLMThreshold.TextAlign = HorizontalAlignment.Right;
            this.textBoxLMThreshold.TextChanged += new EventHandler(this.OnValuesChanged);
            this.textBoxLMThreshold.Type = Lorvitor.ApplicationModel.ViewModels.NumericType.Floating;
            // 
            // textBoxMinLMDuration
            // 
            this.textBoxMinLMDuration.Anchor = AnchorStyles.Left;
            this.textBoxMinLMDuration.Location = new System.Drawing.Point(175, 3);
            this.textBoxMinLMDuration.Name = "textBoxMinLMDuration";
            this.textBoxMinLMDuration.Size = new System.Drawing.Size(51, 20);
            this.textBoxMinLMDuration.TabIndex = 1;
            this.textBoxMinLMDuration.TextAlign = HorizontalAlignment.Right;
            this.textBoxMinLMDuration.TextChanged += new EventHandler(this.OnValuesChanged);
            this.textBoxMinLMDuration.Type = Lorvitor.ApplicationModel.ViewModels.NumericType.Floating;
            // 
            // textBoxMaxLMDuration
            // 
            this.textBoxMaxLMDuration.Anchor = AnchorStyles.Left;
            this.textBoxMaxLMDuration.Location = new System.Drawing.Point(175, 29);
            this.textBoxMaxLMDuration.Name = "textBoxMaxLMDuration";
            this.textBoxMaxLMDuration.Size = new System.Drawing.Size(51, 20);
            this.textBoxMaxLMDuration.TabIndex = 4;
            this.textBoxMaxLMDuration.TextAlign = HorizontalAlignment.Right;
            this.textBoxMaxLMDuration.TextChanged += new EventHandler(this.OnValuesChanged);
            this.textBoxMaxLMDuration.Type = Lorvitor.ApplicationModel.ViewModels.NumericType.Floating;
            // 
            // textBoxMaxAmplitude
            // 
            this.textBoxMaxAmplitude.Anchor = AnchorStyles.Left;
            this.textBoxMaxAmplitude.Location = new System.Drawing.Point(175, 81);
            this.textBoxMaxAmplitude.Name = "textBoxMaxAmplitude";
            this.textBoxMaxAmplitude.Size = new System.Drawing.Size(51, 20);
            this.textBoxMaxAmplitude.TabIndex = 6;
            this.textBoxMaxAmplitude.TextAlign = HorizontalAlignment.Right;
            this.textBoxMaxAmplitude.TextChanged += new EventHandler(this.OnValuesChanged);
            this.textBoxMaxAmplitude.Type = Lorvitor.ApplicationModel.ViewModels.NumericType.Floating;
            // 
            // textBoxInterMovementInterval
            // 
            this.textBoxInterMovementInterval.Location = new System.Drawing.Point(175, 55);
            this.textBoxInterMovementInterval.Name = "textBoxInterMovementInterval";
            this.textBoxInterMovementInterval.Size = new System.Drawing.Size(51, 20);
            this.textBoxInterMovementInterval.TabIndex = 9;
            this.textBoxInterMovementInterval.TextAlign = HorizontalAlignment.Right;
            this.textBoxInterMovementInterval.Type = Lorvitor.ApplicationModel.ViewModels.NumericType.Floating;
            this.textBoxInterMovementInterval.TextChanged += new EventHandler(this.OnValuesChanged);
            // 
            // textBoxMaxPLMInterval
            // 
            this.textBoxMaxPLMInterval.Anchor = AnchorStyles.Left;
            this.textBoxMaxPLMInterval.Location = new System.Drawing.Point(232, 55);
            this.textBoxMaxPLMInterval.Name = "textBoxMaxPLMInterval";
            this.textBoxMaxPLMInterval.Size = new System.Drawing.Size(51, 20);
            this.textBoxMaxPLMInterval.TabIndex = 6;
            this.textBoxMaxPLMInterval.TextAlign = HorizontalAlignment.Right;
            this.textBoxMaxPLMInterval.Type = Lorvitor.ApplicationModel.ViewModels.NumericType.Floating;
            this.textBoxMaxPLMInterval.TextChanged += new EventHandler(this.OnValuesChanged);
            // 
            // textBoxMinLMs
            // 
            this.textBoxMinLMs.Anchor = AnchorStyles.Left;
            this.textBoxMinLMs.Location = new System.Drawing.Point(232, 3);
            this.textBoxMinLMs.Name = "textBoxMinLMs";
            this.textBoxMinLMs.Size = new System.Drawing.Size(51, 20);
            this.textBoxMinLMs.TabIndex = 1;
            this.textBoxMinLMs.TextAlign = HorizontalAlignment.Right;
            this.textBoxMinLMs.Type = Lorvitor.ApplicationModel.ViewModels.NumericType.Floating;
            this.textBoxMinLMs.TextChanged += new EventHandler(this.OnValuesChanged);
            // 
            // textBoxMinPLMInterval
            // 
            this.textBoxMinPLMInterval.Anchor = AnchorStyles.Left;
            this.textBoxMinPLMInterval.Location = new System.Drawing.Point(232, 29);
            this.textBoxMinPLMInterval.Name = "textBoxMinPLMInterval";
            this.textBoxMinPLMInterval.Size = new System.Drawing.Size(51, 20);
            this.textBoxMinPLMInterval.TabIndex = 3;
            this.textBoxMinPLMInterval.TextAlign = HorizontalAlignment.Right;
            this.textBoxMinPLMInterval.Type = Lorvitor.ApplicationModel.ViewModels.NumericType.Floating;
            this.textBoxMinPLMInterval.TextChanged += new EventHandler(this.OnValuesChanged);
            // 
            // textBoxRespInterInterval
            // 
            this.textBoxRespInterInterval.Anchor = AnchorStyles.Left;
            this.textBoxRespInterInterval.Location = new System.Drawing.Point(232, 206);
            this.textBoxRespInterInterval.Name = "textBoxRespInterInterval";
            this.textBoxRespInterInterval.Size = new System.Drawing.Size(51, 20);
            this.textBoxRespInterInterval.TabIndex = 1;
            this.textBoxRespInterInterval.TextAlign = HorizontalAlignment.Right;
            this.textBoxRespInterInterval.Type = Lorvitor.ApplicationModel.ViewModels.NumericType.Floating;
            this.textBoxRespInterInterval.TextChanged += new EventHandler(this.OnValuesChanged);
            // 
            // labelExcludeLMEvents
            // 
            this.labelExcludeLMEvents.Anchor = AnchorStyles.Left;
            this.labelExcludeLMEvents.AutoSize = true;
            this.tableLayoutPanelPLMParameters.SetColumnSpan(this.labelExcludeLMEvents, 2);
            this.labelExcludeLMEvents.Location = new System.Drawing.Point(3, 111);
            this.labelExcludeLMEvents.Name = "labelExcludeLMEvents";
            this.labelExcludeLMEvents.Size = new System.Drawing.Size(101, 13);
            this.labelExcludeLMEvents.TabIndex = 14;
            this.labelExcludeLMEvents.Text = "Exclude LM events:";
            // 
            // labelInterMovementInterval
            // 
            this.labelInterMovementInterval.Anchor = AnchorStyles.Right;
            this.labelInterMovementInterval.AutoSize = true;
            this.labelInterMovementInterval.ImeMode = ImeMode.NoControl;
            this.labelInterMovementInterval.Location = new System.Drawing.Point(84, 209);
            this.labelInterMovementInterval.Name = "labelInterMovementInterval";
            this.labelInterMovementInterval.Size = new System.Drawing.Size(142, 13);
            this.labelInterMovementInterval.TabIndex = 0;
            this.labelInterMovementInterval.Text = "Minimum inter-movement interval:";
            this.labelInterMovementInterval.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // checkBoxExcludeMovement
            // 
            this.checkBoxExcludeMovement.AutoSize = true;
            this.checkBoxExcludeMovement.Location = new System.Drawing.Point(18, 160);
            this.checkBoxExcludeMovement.Name = "checkBoxExcludeMovement";
            this.checkBoxExcludeMovement.Size = new System.Drawing.Size(162, 17);
            this.checkBoxExcludeMovement.TabIndex = 4;
            this.checkBoxExcludeMovement.Text = "Starting in a movement event";
            this.checkBoxExcludeMovement.UseVisualStyleBackColor = true;
            this.checkBoxExcludeMovement.CheckedChanged += new EventHandler(this.OnGenericValueChanged);
            // 
            // groupBoxPLMParameters
            // 
            this.groupBoxPLMParameters.Controls.Add(this.tableLayoutPanelPLMParameters);
            this.groupBoxPLMParameters.Dock = DockStyle.Bottom;
            this.groupBoxPLMParameters.Location = new System.Drawing.Point(3, 141);
            this.groupBoxPLMParameters.Name = "GroupBoxPLMParameters";
            this.groupBoxPLMParameters.Size = new System.Drawing.Size(856, 253);
            this.groupBoxPLMParameters.TabIndex = 1;
            this.groupBoxPLMParameters.TabStop = false;
            this.groupBoxPLMParameters.Text = "Periodic Limb Movement Parameters";
            // 
            // tableLayoutPanelPLMParameters
            // 
            this.tableLayoutPanelPLMParameters.AutoSize = true;
            this.tableLayoutPanelPLMParameters.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanelPLMParameters.ColumnCount = 4;
            this.tableLayoutPanelPLMParameters.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 15F));
            this.tableLayoutPanelPLMParameters.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanelPLMParameters.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanelPLMParameters.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanelPLMParameters.Controls.Add(this.labelMinPLMIntervalUnit, 3, 2);
            this.tableLayoutPanelPLMParameters.Controls.Add(this.checkBoxExcludeWake, 1, 5);
            this.tableLayoutPanelPLMParameters.Controls.Add(this.labelMinLMs, 0, 0);
            this.tableLayoutPanelPLMParameters.Controls.Add(this.labelMaxAmplitudeUnit, 3, 1);
            this.tableLayoutPanelPLMParameters.Controls.Add(this.textBoxMaxPLMInterval, 2, 2);
            this.tableLayoutPanelPLMParameters.Controls.Add(this.labelMinPLM, 0, 1);
            this.tableLayoutPanelPLMParameters.Controls.Add(this.labelMaxPLMInterval, 0, 2);
            this.tableLayoutPanelPLMParameters.Controls.Add(this.textBoxMinLMs, 2, 0);
            this.tableLayoutPanelPLMParameters.Controls.Add(this.textBoxMinPLMInterval, 2, 1);
            this.tableLayoutPanelPLMParameters.Controls.Add(this.checkBoxJoinIntoOnePLM, 0, 3);
            this.tableLayoutPanelPLMParameters.Controls.Add(this.labelExcludeLMEvents, 0, 4);
            this.tableLayoutPanelPLMParameters.Controls.Add(this.textBoxRespInterInterval, 2, 8);
            this.tableLayoutPanelPLMParameters.Controls.Add(this.checkBoxExcludeMovement, 1, 6);
            this.tableLayoutPanelPLMParameters.Controls.Add(this.checkBoxExcludeLMRespInterval, 1, 7);
            this.tableLayoutPanelPLMParameters.Controls.Add(this.labelInterMovementInterval, 1, 8);
            this.tableLayoutPanelPLMParameters.Controls.Add(this.labelRespInterInterval, 3, 8);
            this.tableLayoutPanelPLMParameters.Location = new System.Drawing.Point(6, 16);
            this.tableLayoutPanelPLMParameters.Name = "tableLayoutPanelPLMParameters";
            this.tableLayoutPanelPLMParameters.RowCount = 9;
            this.tableLayoutPanelPLMParameters.RowStyles.Add(new RowStyle());
            this.tableLayoutPanelPLMParameters.RowStyles.Add(new RowStyle());
            this.tableLayoutPanelPLMParameters.RowStyles.Add(new RowStyle());
            this.tableLayoutPanelPLMParameters.RowStyles.Add(new RowStyle());
            this.tableLayoutPanelPLMParameters.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            this.tableLayoutPanelPLMParameters.RowStyles.Add(new RowStyle());
            this.tableLayoutPanelPLMParameters.RowStyles.Add(new RowStyle());
            this.tableLayoutPanelPLMParameters.RowStyles.Add(new RowStyle());
            this.tableLayoutPanelPLMParameters.RowStyles.Add(new RowStyle());
            this.tableLayoutPanelPLMParameters.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanelPLMParameters.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));        
            this.tableLayoutPanelPLMParameters.Size = new System.Drawing.Size(339, 229);
            this.tableLayoutPanelPLMParameters.TabIndex = 1;
            // 
            // labelMinPLMIntervalUnit
            // 
            this.labelMinPLMIntervalUnit.Anchor = AnchorStyles.Left;
            this.labelMinPLMIntervalUnit.AutoSize = true;
            this.labelMinPLMIntervalUnit.ImeMode = ImeMode.NoControl;
            this.labelMinPLMIntervalUnit.Location = new System.Drawing.Point(289, 58);
            this.labelMinPLMIntervalUnit.Name = "labelMinPLMIntervalUnit";
            this.labelMinPLMIntervalUnit.Size = new System.Drawing.Size(47, 13);
            this.labelMinPLMIntervalUnit.TabIndex = 7;
            this.labelMinPLMIntervalUnit.Text = "seconds";
            this.labelMinPLMIntervalUnit.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // checkBoxExcludeWake
            // 
            this.checkBoxExcludeWake.Anchor = AnchorStyles.Left;
            this.checkBoxExcludeWake.AutoSize = true;
            this.checkBoxExcludeWake.Location = new System.Drawing.Point(18, 137);
            this.checkBoxExcludeWake.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.checkBoxExcludeWake.Name = "checkBoxExcludeWake";
            this.checkBoxExcludeWake.Size = new System.Drawing.Size(208, 17);
            this.checkBoxExcludeWake.TabIndex = 9;
            this.checkBoxExcludeWake.Text = "In an epoch classified as wake";
            this.checkBoxExcludeWake.UseVisualStyleBackColor = true;
            this.checkBoxExcludeWake.CheckedChanged += new EventHandler(this.OnGenericValueChanged);
            // 
            // labelMinLMs
            // 
            this.labelMinLMs.Anchor = AnchorStyles.Right;
            this.labelMinLMs.AutoSize = true;
            this.tableLayoutPanelPLMParameters.SetColumnSpan(this.labelMinLMs, 2);
            this.labelMinLMs.ImeMode = ImeMode.NoControl;
            this.labelMinLMs.Location = new System.Drawing.Point(100, 6);
            this.labelMinLMs.Name = "labelMinLMs";
            this.labelMinLMs.Size = new System.Drawing.Size(126, 13);
            this.labelMinLMs.TabIndex = 0;
            this.labelMinLMs.Text = "Minimum number of LMs";
            this.labelMinLMs.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelMaxAmplitudeUnit
            // 
            this.labelMaxAmplitudeUnit.Anchor = AnchorStyles.Left;
            this.labelMaxAmplitudeUnit.AutoSize = true;
            this.labelMaxAmplitudeUnit.ImeMode = ImeMode.NoControl;
            this.labelMaxAmplitudeUnit.Location = new System.Drawing.Point(289, 32);
            this.labelMaxAmplitudeUnit.Name = "labelMaxAmplitudeUnit";
            this.labelMaxAmplitudeUnit.Size = new System.Drawing.Size(47, 13);
            this.labelMaxAmplitudeUnit.TabIndex = 4;
            this.labelMaxAmplitudeUnit.Text = "seconds";
            this.labelMaxAmplitudeUnit.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelMinPLM
            // 
            this.labelMinPLM.Anchor = AnchorStyles.Right;
            this.labelMinPLM.AutoSize = true;
            this.tableLayoutPanelPLMParameters.SetColumnSpan(this.labelMinPLM, 2);
            this.labelMinPLM.ImeMode = ImeMode.NoControl;
            this.labelMinPLM.Location = new System.Drawing.Point(38, 32);
            this.labelMinPLM.Name = "labelMinPLM";
            this.labelMinPLM.Size = new System.Drawing.Size(188, 13);
            this.labelMinPLM.TabIndex = 2;
            this.labelMinPLM.Text = "Minimum inter-onset time for PLM [s]:";
            this.labelMinPLM.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelMaxPLMInterval
            // 
            this.labelMaxPLMInterval.Anchor = AnchorStyles.Right;
            this.labelMaxPLMInterval.AutoSize = true;
            this.tableLayoutPanelPLMParameters.SetColumnSpan(this.labelMaxPLMInterval, 2);
            this.labelMaxPLMInterval.ImeMode = ImeMode.NoControl;
            this.labelMaxPLMInterval.Location = new System.Drawing.Point(35, 58);
            this.labelMaxPLMInterval.Name = "labelMaxPLMInterval";
            this.labelMaxPLMInterval.Size = new System.Drawing.Size(191, 13);
            this.labelMaxPLMInterval.TabIndex = 5;
            this.labelMaxPLMInterval.Text = "Maximum gap between two PLMs:";
            this.labelMaxPLMInterval.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // checkBoxJoinIntoOnePLM
            // 
            this.checkBoxJoinIntoOnePLM.Anchor = AnchorStyles.Left;
            this.checkBoxJoinIntoOnePLM.AutoSize = true;
            this.tableLayoutPanelPLMParameters.SetColumnSpan(this.checkBoxJoinIntoOnePLM, 4);
            this.checkBoxJoinIntoOnePLM.Location = new System.Drawing.Point(3, 84);
            this.checkBoxJoinIntoOnePLM.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.checkBoxJoinIntoOnePLM.Name = "checkBoxJoinIntoOnePLM";
            this.checkBoxJoinIntoOnePLM.Size = new System.Drawing.Size(312, 17);
            this.checkBoxJoinIntoOnePLM.TabIndex = 8;
            this.checkBoxJoinIntoOnePLM.Text = "Join a group of PLM separated with small gap into a single PLM event";
            this.checkBoxJoinIntoOnePLM.UseVisualStyleBackColor = true;
            this.checkBoxJoinIntoOnePLM.CheckedChanged += new EventHandler(this.OnGenericValueChanged);
            // 
            // checkBoxExcludeLMRespInterval
            // 
            this.checkBoxExcludeLMRespInterval.AutoSize = true;
            this.tableLayoutPanelPLMParameters.SetColumnSpan(this.checkBoxExcludeLMRespInterval, 3);
            this.checkBoxExcludeLMRespInterval.ImeMode = ImeMode.NoControl;
            this.checkBoxExcludeLMRespInterval.Location = new System.Drawing.Point(18, 183);
            this.checkBoxExcludeLMRespInterval.Name = "checkBoxExcludeLMRespInterval";
            this.checkBoxExcludeLMRespInterval.Size = new System.Drawing.Size(299, 17);
            this.checkBoxExcludeLMRespInterval.TabIndex = 3;
            this.checkBoxExcludeLMRespInterval.Text = "Close to respiratory events (starting 10 s before an event)";
            this.checkBoxExcludeLMRespInterval.UseVisualStyleBackColor = true;
            this.checkBoxExcludeLMRespInterval.CheckedChanged += new EventHandler(this.OnExcludeLMsCloseToRespEvents);
            // 
            // flowLayoutPanelThree
            // 
            this.flowLayoutPanelThree.Controls.Add(this.groupBoxMovementLimits);
            this.flowLayoutPanelThree.Controls.Add(this.groupBoxPLMParameters);
            this.flowLayoutPanelThree.Dock = DockStyle.Fill;
            this.flowLayoutPanelThree.Location = new System.Drawing.Point(10, 10);
            this.flowLayoutPanelThree.Name = "flowLayoutPanelThree";
            this.flowLayoutPanelThree.Size = new System.Drawing.Size(867, 397);
            this.flowLayoutPanelThree.TabIndex = 2;
            // 
            // LimbMovementPropertyPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanelThree);
            this.Name = "LimbMovementPropertyPage";
            this.Padding = new Padding(10);
            this.Size = new System.Drawing.Size(887, 417);
            this.Load += new EventHandler(this.OnPageLoad);
            this.groupBoxMovementLimits.ResumeLayout(false);
            this.groupBoxMovementLimits.PerformLayout();
            this.tableLayoutPanelThreshold.ResumeLayout(false);
            this.tableLayoutPanelThreshold.PerformLayout();
            this.tableLayoutPanelMovementLimits.ResumeLayout(false);
            this.tableLayoutPanelMovementLimits.PerformLayout();
            this.groupBoxPLMParameters.ResumeLayout(false);
            this.groupBoxPLMParameters.PerformLayout();
            this.tableLayoutPanelPLMParameters.ResumeLayout(false);
            this.tableLayoutPanelPLMParameters.PerformLayout();
            this.flowLayoutPanelThree.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
