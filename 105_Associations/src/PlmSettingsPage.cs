/*
 * Shows a wizard page where the user edits a working copy of the PLM tool's settings and picks
 * which of the tool's signals to update. The constructor takes the copy from the tool's manager,
 * lists the manager's signals as checked items, and loads the copy into the controls. Validating
 * handlers keep three numeric boxes in range. OnApply reads every control back into the copy,
 * passes the checked signals to the tool, puts the copy on the manager and saves it through
 * PLMToolSettingsHandler. IsValid holds while at least one signal is checked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Associations.Engine;
using Lorvitor.ApplicationModel.ViewModels;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using Lorvitor.SystemUtilities;
using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Controls;

/// <summary>
/// The settings wizard page for PLM tool
/// </summary>
internal sealed class PlmSettingsPage : WizardPage
{
    private readonly IAppSettings _settings;
    private readonly SignalSelection _tool;
    /// <summary>
    /// Working copy that the controls edit; RestoreDefaults replaces it, and SaveToolParams makes
    /// it the manager's settings.
    /// </summary>
    private PLMToolSettings _plmSettings;
    /// <summary>
    /// Recomputed from the list's checked count in InitializeWigets and on every item check change.
    /// </summary>
    private bool _isValid;

    private IContainer components;
    private ListView _updateSignalsLV;
    private ColumnHeader _signalColumn;
    private Label _signalsLbl;
    private TableLayoutPanel _settingsTable;
    private Label _minNumberofLMsLbl;
    private NumericTextBox _minimalNumberTB;
    private NumericTextBox _minimalIntervalTB;
    private Label _minIntervalUnitLbl;
    private NumericTextBox _maximumIntervalTB;
    private Label _maxIntervalUnitLbl;
    private CheckBox _joinIntoOnePLMCb;
    private Label _minimalIntervalLbl;
    private Label _maximumIntervalLbl;
    private CheckBox _excludeWakeCb;
    private Label _excludeLMEventsLbl;
    private CheckBox _excludeMovementCb;
    private CheckBox _excludeCloseLMsCb;
    private NumericTextBox _minMovementIntervalTB;
    private Label _minMovementIntervalUnitLbl;
    private Label _minimalMovementIntervalLbl;
    private ErrorProvider _errorProvider;
    private CheckBox _autoSettingsCb;
    private Label _autoSectionNoteLbl;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="settings">The app settings for this user</param>
    /// <param name="tool">The PLM tool</param>
    public PlmSettingsPage(IAppSettings settings, SignalSelection tool)
    {
        // Must run first, since every later step reads or writes the controls it creates.
        InitializeComponent();

        _settings = settings;
        _tool = tool;
        // Settings and signals must be in place before InitializeWigets, which reads _plmSettings
        // and counts checked list items to set _isValid.
        CopySettingsFromTool();
        SetUiText();
        InitializeWigets();
    }

    private void CopySettingsFromTool()
    {
        // The page edits the result of Copy(); the manager gets it only when SaveToolParams
        // assigns it back.
        _plmSettings = _tool.GetManager().Settings.Copy();
        // CopySignal skips nulls and signals already listed, so the list holds each signal once.
        _tool.GetManager().Signals.ForEach(CopySignal);
    }

    private void SetUiText()
    {
        this.Text = Strings.Analysis_PLM_UpdatePLM;
        this.Description = Strings.SettingsCaption;

        //labels
        _signalsLbl.Text = Strings.Analysis_PLM_SignalToUpdate;
        _minNumberofLMsLbl.Text = Strings.Analysis_PLM_MinNumberofLMs_;
        _minimalIntervalLbl.Text = Strings.Analysis_PLM_MinimumInterval_;
        _maximumIntervalLbl.Text = Strings.Analysis_PLM_MaximumInterval_;
        _joinIntoOnePLMCb.Text = Strings.Analysis_PLM_JoinForSinglePLM;
        _excludeLMEventsLbl.Text = Strings.Analysis_PLM_ExcludeLMEvents_;
        _excludeWakeCb.Text = Strings.Analysis_PLM_InAnEpochClassifiedAsWake;
        _excludeMovementCb.Text = Strings.Analysis_PLM_StartingInAMovementEvent;
        _excludeCloseLMsCb.Text = Strings.Analysis_PLM_CloseToRespEvents;
        _minimalMovementIntervalLbl.Text = Strings.Analysis_PLM_MinimumInterOnsetInterval_;
        _autoSettingsCb.Text = Strings.Analysis_PLM_AutomaticAssociation_;
        _autoSectionNoteLbl.Text = Strings.Analysis_PLM_AutomaticAssociation_Note;
        // The chained assignment gives all three unit labels the same text.
        _minIntervalUnitLbl.Text = _maxIntervalUnitLbl.Text =
            _minMovementIntervalUnitLbl.Text = Strings.seconds;
    }

    /// <summary>
    /// Returns true if settings can be restored to default.
    /// </summary>
    public override Boolean CanRestoreDefaults
    {
        get { return true; }
    }

    /// <summary>
    /// Restore defaults
    /// </summary>
    public override void RestoreDefaults(Boolean overwrite)
    {
        // Replaces only the working settings and refreshes the controls; the signal list and its
        // check marks stay as they are.
        _plmSettings = PLMToolSettingsHandler.Load(_settings, true);
        InitializeWigets();
    }

    private void CopySignal(ISignal signal)
    {
        // Duplicates are found by a linear scan in CopiedSignalsContain, so filling n signals
        // costs about n² comparisons.
        if ((null == signal) || CopiedSignalsContain(signal)) return;

        // Items start checked, so every signal is selected until the user unchecks it; Tag carries
        // the signal back out for GetCheckedSignals.
        var lvi = new ListViewItem(signal.Info.Label)
        {
            Tag = signal,
            Checked = true
        };
        _updateSignalsLV.Items.Add(lvi);
    }

    private Boolean CopiedSignalsContain(ISignal signal)
    {
        // The signal is compared by reference with each item's Tag; a Tag that isn't an ISignal
        // becomes null and never matches a non-null signal.
        return _updateSignalsLV.Items.Cast<ListViewItem>().Any(
            listViewItem => (signal == listViewItem.Tag as ISignal));
    }

    /// <summary>
    /// Gets the signals to update
    /// </summary>
    public ISignal[] GetCheckedSignals()
    {
        // Keeps list order and skips items whose Tag isn't an ISignal; returns an empty array when
        // nothing is checked.
        var signalList = new List<ISignal>();
        foreach (ListViewItem lvi in _updateSignalsLV.Items)
        {
            if (lvi.Checked)
            {
                var outputSignal = lvi.Tag as ISignal;
                if (outputSignal != null)
                {
                    signalList.Add(outputSignal);
                }
            }
        }
        return signalList.ToArray();
    }

    /// <summary>
    /// Indicates whether the wizard page you are activating is the proper step for the given set of conditions.
    /// </summary>
    public override Boolean IsValid { get { return _isValid; } }

    private void InitializeWigets()
    {
        _minimalNumberTB.Text = _plmSettings.MinimumNumberOfLMs.ToString();
        // "F1" writes one decimal, for example 10 becomes "10.0" and 0.45 becomes "0.5".
        _minimalIntervalTB.Text = _plmSettings.MinimumLMInterval.ToString("F1");
        _maximumIntervalTB.Text = _plmSettings.MaximumLMInterval.ToString("F1");

        _joinIntoOnePLMCb.Checked = _plmSettings.JoinIntoOnePLM;
        _excludeWakeCb.Checked = _plmSettings.ExcludeWake;
        _excludeMovementCb.Checked = _plmSettings.ExcludeMovement;
        _excludeCloseLMsCb.Checked = _plmSettings.ExcludeLMsCloseToRespEvents;

        _minMovementIntervalTB.Text = _plmSettings.MinimumInterMovementInterval.ToString("F1");

        _isValid = _updateSignalsLV.CheckedIndices.Count > 0;
        // Checked raises CheckedChanged only when the value changes, so EnableControls is called
        // below anyway.
        _autoSettingsCb.Checked = _plmSettings.IsAutomatic;
        EnableControls();
    }

    private void EnableControls()
    {
        // Automatic on: the check box and note turn black, and the signal list is disabled and
        // grayed. Off: the reverse.
        var mode = _autoSettingsCb.Checked;
        _autoSettingsCb.ForeColor = _autoSectionNoteLbl.ForeColor = GetColor(mode);
        _updateSignalsLV.Enabled = !mode;
        _updateSignalsLV.ForeColor = GetColor(!mode);
    }

    private void CollectData()
    {
        // When a box doesn't parse, TryParse leaves 0 in the out variable, and that 0 is stored
        // below.
        int.TryParse(_minimalNumberTB.Text, out int minimalNumber);
        DoubleUtils.TryParseInvariant(_minimalIntervalTB.Text, out double minimalInterval);
        DoubleUtils.TryParseInvariant(_maximumIntervalTB.Text, out double maximumInterval);
        DoubleUtils.TryParseInvariant(_minMovementIntervalTB.Text, out double minMovementInterval);

        _plmSettings.MinimumNumberOfLMs = minimalNumber;
        _plmSettings.MinimumLMInterval = minimalInterval;
        _plmSettings.MaximumLMInterval = maximumInterval;

        _plmSettings.MinimumInterMovementInterval = minMovementInterval;
        _plmSettings.JoinIntoOnePLM = _joinIntoOnePLMCb.Checked;
        _plmSettings.ExcludeWake = _excludeWakeCb.Checked;
        _plmSettings.ExcludeMovement = _excludeMovementCb.Checked;
        _plmSettings.ExcludeLMsCloseToRespEvents = _excludeCloseLMsCb.Checked;
        _plmSettings.IsAutomatic = _autoSettingsCb.Checked;

        // The checked signals go to the tool before the settings are saved.
        _tool.SetSignals(GetCheckedSignals());
        SaveToolParams();
    }

    private void SaveToolParams()
    {
        _tool.GetManager().Settings = _plmSettings;
        // Persists the object the manager now holds, which is _plmSettings.
        PLMToolSettingsHandler.Save(_settings, _tool.GetManager().Settings);
    }

    private void ValidateMininalNumber(object sender, CancelEventArgs e)
    {
        if (Int32.TryParse(_minimalNumberTB.Text, out int number))
        {
            // Both bounds are exclusive: 2 through 19 pass, while 1 and 20 get the range message.
            if ((number > 1) && (number < 20))
            {
                // Clear removes every error this provider shows, not only the one on this box.
                _errorProvider.Clear();
                return;
            }
            _errorProvider.SetError(_minimalNumberTB, Strings.Analysis_PLMNumberOfLMs_);
            // Cancelling the Validating event keeps focus in the box until the value is fixed.
            e.Cancel = true;
            return;
        }
        _errorProvider.SetError(_minimalNumberTB, Strings.InvalidValue);
        e.Cancel = true;
    }

    private void ValidateMinimalInterval(object sender, CancelEventArgs e)
    {
        if (DoubleUtils.TryParseInvariant(_minimalIntervalTB.Text, out double value))
        {
            // Both bounds are inclusive: 0 and 600.0 pass, and 600.1 fails.
            if ((value >= 0) && (value <= 600.0))
            {
                _errorProvider.Clear();
                return;
            }
            _errorProvider.SetError(_minimalIntervalTB, Strings.Analysis_PLMMinimumLMInterval);
            e.Cancel = true;
            return;
        }
        _errorProvider.SetError(_minimalIntervalTB, Strings.InvalidValue);
        e.Cancel = true;
    }

    private void ValidateMaximalInterval(object sender, CancelEventArgs e)
    {
        if (DoubleUtils.TryParseInvariant(_maximumIntervalTB.Text, out double value))
        {
            // Same 0 to 600 inclusive range as the minimum interval box.
            if ((value >= 0) && (value <= 600.0))
            {
                _errorProvider.Clear();
                return;
            }
            _errorProvider.SetError(_maximumIntervalTB, Strings.Analysis_PLMMaximumLMIntervval);
            e.Cancel = true;
            return;
        }
        _errorProvider.SetError(_maximumIntervalTB, Strings.InvalidValue);
        e.Cancel = true;
    }

    /// <summary>
    /// This method is fired when Next button is clicked.
    /// </summary>
    public override void OnApply()
    {
        // All writes to the tool and to stored settings happen here, when the page is applied.
        CollectData();
    }

    private void OnCheckStateChanged(object sender, ItemCheckedEventArgs e)
    {
        // ItemChecked fires for each item change, so the page is valid whenever one or more
        // signals stay checked.
        _isValid = _updateSignalsLV.CheckedIndices.Count > 0;
    }

    private void OnExcludeCloseLMsChanged(object sender, EventArgs e)
    {
        // The minimum inter-onset interval box is editable only while close-to-respiratory
        // exclusion is checked.
        _minMovementIntervalTB.Enabled = _excludeCloseLMsCb.Checked;
    }

    private void ExcludeMovementCb_CheckedChanged(object sender, EventArgs e)
    {
        // InitializeComponent wires this handler to _autoSettingsCb.CheckedChanged, so toggling
        // automatic mode refreshes the enabled state and colors.
        EnableControls();
    }

    private Color GetColor(Boolean b)
    {
        // Black marks the active part of the page and gray the inactive part.
        return (b ? Color.Black : Color.Gray);
    }

    protected override void Dispose(bool disposing)
    {
        // components owns the ErrorProvider, so disposing it releases the provider too.
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the layout: the signal list on top and an 11-row, 4-column table below it, whose
    /// first 15-pixel column indents the exclusion check boxes. It also wires the item-check,
    /// check-changed and Validating handlers.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new Container();
        this._updateSignalsLV = new ListView();
        this._signalColumn = new ColumnHeader();
        this._signalsLbl = new Label();
        this._settingsTable = new TableLayoutPanel();
        this._autoSettingsCb = new CheckBox();
        this._minNumberofLMsLbl = new Label();
        this._minIntervalUnitLbl = new Label();
        this._maxIntervalUnitLbl = new Label();
        this._joinIntoOnePLMCb = new CheckBox();
        this._minimalIntervalLbl = new Label();
        this._maximumIntervalLbl = new Label();
        this._excludeWakeCb = new CheckBox();
        this._excludeLMEventsLbl = new Label();
        this._excludeMovementCb = new CheckBox();
        this._excludeCloseLMsCb = new CheckBox();
        this._minMovementIntervalUnitLbl = new Label();
        this._minimalMovementIntervalLbl = new Label();
        this._autoSectionNoteLbl = new Label();
        this._errorProvider = new ErrorProvider(this.components);
        this._minimalNumberTB = new NumericTextBox();
        this._minimalIntervalTB = new NumericTextBox();
        this._maximumIntervalTB = new NumericTextBox();
        this._minMovementIntervalTB = new NumericTextBox();
        this._settingsTable.SuspendLayout();
        ((ISupportInitialize)this._errorProvider).BeginInit();
        this.SuspendLayout();
        //
        // _updateSignalsLV
        //
        this._updateSignalsLV.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this._updateSignalsLV.CheckBoxes = true;
        this._updateSignalsLV.Columns.AddRange(new ColumnHeader[] { this._signalColumn });
        this._updateSignalsLV.HeaderStyle = ColumnHeaderStyle.None;
        this._updateSignalsLV.HideSelection = false;
        this._updateSignalsLV.Location = new Point(17, 20);
        this._updateSignalsLV.MultiSelect = false;
        this._updateSignalsLV.Name = StringTable.GetString(1100891959);
        this._updateSignalsLV.Size = new Size(389, 63);
        this._updateSignalsLV.TabIndex = 11;
        this._updateSignalsLV.UseCompatibleStateImageBehavior = false;
        this._updateSignalsLV.View = View.Details;
        this._updateSignalsLV.ItemChecked += new ItemCheckedEventHandler(this.OnCheckStateChanged);
        //
        // _signalColumn
        //
        this._signalColumn.Text = StringTable.GetString(1100891937);
        this._signalColumn.Width = 200;
        //
        // _signalsLbl
        //
        this._signalsLbl.AutoSize = true;
        this._signalsLbl.ImeMode = ImeMode.NoControl;
        this._signalsLbl.Location = new Point(18, 3);
        this._signalsLbl.Name = StringTable.GetString(1100891945);
        this._signalsLbl.Size = new Size(13, 13);
        this._signalsLbl.TabIndex = 7;
        this._signalsLbl.Text = StringTable.GetString(1100890317);
        //
        // _settingsTable
        //
        this._settingsTable.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this._settingsTable.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this._settingsTable.ColumnCount = 4;
        this._settingsTable.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 15F));
        this._settingsTable.ColumnStyles.Add(new ColumnStyle());
        this._settingsTable.ColumnStyles.Add(new ColumnStyle());
        this._settingsTable.ColumnStyles.Add(new ColumnStyle());
        this._settingsTable.Controls.Add(this._autoSettingsCb, 0, 9);
        this._settingsTable.Controls.Add(this._minNumberofLMsLbl, 0, 0);
        this._settingsTable.Controls.Add(this._minimalNumberTB, 2, 0);
        this._settingsTable.Controls.Add(this._minimalIntervalTB, 2, 1);
        this._settingsTable.Controls.Add(this._minIntervalUnitLbl, 3, 1);
        this._settingsTable.Controls.Add(this._maximumIntervalTB, 2, 2);
        this._settingsTable.Controls.Add(this._maxIntervalUnitLbl, 3, 2);
        this._settingsTable.Controls.Add(this._joinIntoOnePLMCb, 0, 3);
        this._settingsTable.Controls.Add(this._minimalIntervalLbl, 0, 1);
        this._settingsTable.Controls.Add(this._maximumIntervalLbl, 0, 2);
        this._settingsTable.Controls.Add(this._excludeWakeCb, 1, 5);
        this._settingsTable.Controls.Add(this._excludeLMEventsLbl, 0, 4);
        this._settingsTable.Controls.Add(this._excludeMovementCb, 1, 6);
        this._settingsTable.Controls.Add(this._excludeCloseLMsCb, 1, 7);
        this._settingsTable.Controls.Add(this._minMovementIntervalTB, 2, 8);
        this._settingsTable.Controls.Add(this._minMovementIntervalUnitLbl, 3, 8);
        this._settingsTable.Controls.Add(this._minimalMovementIntervalLbl, 1, 8);
        this._settingsTable.Controls.Add(this._autoSectionNoteLbl, 1, 10);
        this._settingsTable.Location = new Point(17, 89);
        this._settingsTable.Name = StringTable.GetString(1100890357);
        this._settingsTable.RowCount = 11;
        this._settingsTable.RowStyles.Add(new RowStyle());
        this._settingsTable.RowStyles.Add(new RowStyle());
        this._settingsTable.RowStyles.Add(new RowStyle());
        this._settingsTable.RowStyles.Add(new RowStyle());
        this._settingsTable.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
        this._settingsTable.RowStyles.Add(new RowStyle());
        this._settingsTable.RowStyles.Add(new RowStyle());
        this._settingsTable.RowStyles.Add(new RowStyle());
        this._settingsTable.RowStyles.Add(new RowStyle());
        this._settingsTable.RowStyles.Add(new RowStyle(SizeType.Absolute, 38F));
        this._settingsTable.RowStyles.Add(new RowStyle(SizeType.Absolute, 12F));
        this._settingsTable.Size = new Size(389, 300);
        this._settingsTable.TabIndex = 8;
        //
        // _autoSettingsCb
        //
        this._autoSettingsCb.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        this._autoSettingsCb.AutoSize = true;
        this._settingsTable.SetColumnSpan(this._autoSettingsCb, 4);
        this._autoSettingsCb.ForeColor = Color.Gray;
        this._autoSettingsCb.Location = new Point(3, 247);
        this._autoSettingsCb.Margin = new Padding(3, 6, 3, 3);
        this._autoSettingsCb.Name = StringTable.GetString(1100890349);
        this._autoSettingsCb.Size = new Size(32, 17);
        this._autoSettingsCb.TabIndex = 17;
        this._autoSettingsCb.Text = StringTable.GetString(1100890317);
        this._autoSettingsCb.UseVisualStyleBackColor = true;
        this._autoSettingsCb.CheckedChanged += new EventHandler(this.ExcludeMovementCb_CheckedChanged);
        //
        // _minNumberofLMsLbl
        //
        this._minNumberofLMsLbl.Anchor = AnchorStyles.Right;
        this._minNumberofLMsLbl.AutoSize = true;
        this._settingsTable.SetColumnSpan(this._minNumberofLMsLbl, 2);
        this._minNumberofLMsLbl.ImeMode = ImeMode.NoControl;
        this._minNumberofLMsLbl.Location = new Point(37, 6);
        this._minNumberofLMsLbl.Name = StringTable.GetString(1100890249);
        this._minNumberofLMsLbl.Size = new Size(13, 13);
        this._minNumberofLMsLbl.TabIndex = 0;
        this._minNumberofLMsLbl.Text = StringTable.GetString(1100890317);
        //
        // _minIntervalUnitLbl
        //
        this._minIntervalUnitLbl.Anchor = AnchorStyles.Left;
        this._minIntervalUnitLbl.AutoSize = true;
        this._minIntervalUnitLbl.ImeMode = ImeMode.NoControl;
        this._minIntervalUnitLbl.Location = new Point(121, 32);
        this._minIntervalUnitLbl.Name = StringTable.GetString(1100890282);
        this._minIntervalUnitLbl.Size = new Size(13, 13);
        this._minIntervalUnitLbl.TabIndex = 4;
        this._minIntervalUnitLbl.Text = StringTable.GetString(1100890317);
        //
        // _maxIntervalUnitLbl
        //
        this._maxIntervalUnitLbl.Anchor = AnchorStyles.Left;
        this._maxIntervalUnitLbl.AutoSize = true;
        this._maxIntervalUnitLbl.ImeMode = ImeMode.NoControl;
        this._maxIntervalUnitLbl.Location = new Point(121, 58);
        this._maxIntervalUnitLbl.Name = StringTable.GetString(1100890200);
        this._maxIntervalUnitLbl.Size = new Size(13, 13);
        this._maxIntervalUnitLbl.TabIndex = 7;
        this._maxIntervalUnitLbl.Text = StringTable.GetString(1100890317);
        //
        // _joinIntoOnePLMCb
        //
        this._joinIntoOnePLMCb.Anchor = AnchorStyles.Left;
        this._joinIntoOnePLMCb.AutoSize = true;
        this._settingsTable.SetColumnSpan(this._joinIntoOnePLMCb, 4);
        this._joinIntoOnePLMCb.Location = new Point(3, 84);
        this._joinIntoOnePLMCb.Margin = new Padding(3, 6, 3, 3);
        this._joinIntoOnePLMCb.Name = StringTable.GetString(1100890230);
        this._joinIntoOnePLMCb.Size = new Size(32, 17);
        this._joinIntoOnePLMCb.TabIndex = 9;
        this._joinIntoOnePLMCb.Text = StringTable.GetString(1100890317);
        this._joinIntoOnePLMCb.UseVisualStyleBackColor = true;
        //
        // _minimalIntervalLbl
        //
        this._minimalIntervalLbl.Anchor = AnchorStyles.Right;
        this._minimalIntervalLbl.AutoSize = true;
        this._settingsTable.SetColumnSpan(this._minimalIntervalLbl, 2);
        this._minimalIntervalLbl.ImeMode = ImeMode.NoControl;
        this._minimalIntervalLbl.Location = new Point(37, 32);
        this._minimalIntervalLbl.Name = StringTable.GetString(1100890218);
        this._minimalIntervalLbl.Size = new Size(13, 13);
        this._minimalIntervalLbl.TabIndex = 5;
        this._minimalIntervalLbl.Text = StringTable.GetString(1100890317);
        //
        // _maximumIntervalLbl
        //
        this._maximumIntervalLbl.Anchor = AnchorStyles.Right;
        this._maximumIntervalLbl.AutoSize = true;
        this._settingsTable.SetColumnSpan(this._maximumIntervalLbl, 2);
        this._maximumIntervalLbl.ImeMode = ImeMode.NoControl;
        this._maximumIntervalLbl.Location = new Point(37, 58);
        this._maximumIntervalLbl.Name = StringTable.GetString(1100890124);
        this._maximumIntervalLbl.Size = new Size(13, 13);
        this._maximumIntervalLbl.TabIndex = 2;
        this._maximumIntervalLbl.Text = StringTable.GetString(1100890317);
        //
        // _excludeWakeCb
        //
        this._excludeWakeCb.Anchor = AnchorStyles.Left;
        this._excludeWakeCb.AutoSize = true;
        this._settingsTable.SetColumnSpan(this._excludeWakeCb, 3);
        this._excludeWakeCb.Location = new Point(18, 137);
        this._excludeWakeCb.Margin = new Padding(3, 6, 3, 3);
        this._excludeWakeCb.Name = StringTable.GetString(1100890158);
        this._excludeWakeCb.Size = new Size(32, 17);
        this._excludeWakeCb.TabIndex = 10;
        this._excludeWakeCb.Text = StringTable.GetString(1100890317);
        this._excludeWakeCb.UseVisualStyleBackColor = true;
        //
        // _excludeLMEventsLbl
        //
        this._excludeLMEventsLbl.Anchor = AnchorStyles.Left;
        this._excludeLMEventsLbl.AutoSize = true;
        this._settingsTable.SetColumnSpan(this._excludeLMEventsLbl, 2);
        this._excludeLMEventsLbl.Location = new Point(3, 111);
        this._excludeLMEventsLbl.Name = StringTable.GetString(1100890563);
        this._excludeLMEventsLbl.Size = new Size(13, 13);
        this._excludeLMEventsLbl.TabIndex = 11;
        this._excludeLMEventsLbl.Text = StringTable.GetString(1100890317);
        //
        // _excludeMovementCb
        //
        this._excludeMovementCb.AutoSize = true;
        this._excludeMovementCb.Location = new Point(18, 160);
        this._excludeMovementCb.Name = StringTable.GetString(1100890599);
        this._excludeMovementCb.Size = new Size(32, 17);
        this._excludeMovementCb.TabIndex = 12;
        this._excludeMovementCb.Text = StringTable.GetString(1100890317);
        this._excludeMovementCb.UseVisualStyleBackColor = true;
        //
        // _excludeCloseLMsCb
        //
        this._excludeCloseLMsCb.AutoSize = true;
        this._settingsTable.SetColumnSpan(this._excludeCloseLMsCb, 3);
        this._excludeCloseLMsCb.Location = new Point(18, 183);
        this._excludeCloseLMsCb.Name = StringTable.GetString(1100890498);
        this._excludeCloseLMsCb.Size = new Size(32, 17);
        this._excludeCloseLMsCb.TabIndex = 13;
        this._excludeCloseLMsCb.Text = StringTable.GetString(1100890317);
        this._excludeCloseLMsCb.UseVisualStyleBackColor = true;
        this._excludeCloseLMsCb.CheckedChanged += new EventHandler(this.OnExcludeCloseLMsChanged);
        //
        // _minMovementIntervalUnitLbl
        //
        this._minMovementIntervalUnitLbl.Anchor = AnchorStyles.Left;
        this._minMovementIntervalUnitLbl.AutoSize = true;
        this._minMovementIntervalUnitLbl.ImeMode = ImeMode.NoControl;
        this._minMovementIntervalUnitLbl.Location = new Point(121, 209);
        this._minMovementIntervalUnitLbl.Name = StringTable.GetString(1100890539);
        this._minMovementIntervalUnitLbl.Size = new Size(13, 13);
        this._minMovementIntervalUnitLbl.TabIndex = 15;
        this._minMovementIntervalUnitLbl.Text = StringTable.GetString(1100890317);
        //
        // _minimalMovementIntervalLbl
        //
        this._minimalMovementIntervalLbl.Anchor = AnchorStyles.Right;
        this._minimalMovementIntervalLbl.AutoSize = true;
        this._minimalMovementIntervalLbl.Location = new Point(37, 209);
        this._minimalMovementIntervalLbl.Name = StringTable.GetString(1100890457);
        this._minimalMovementIntervalLbl.Size = new Size(13, 13);
        this._minimalMovementIntervalLbl.TabIndex = 16;
        this._minimalMovementIntervalLbl.Text = StringTable.GetString(1100890317);
        //
        // _autoSectionNoteLbl
        //
        this._autoSectionNoteLbl.AutoSize = true;
        this._settingsTable.SetColumnSpan(this._autoSectionNoteLbl, 3);
        this._autoSectionNoteLbl.Location = new Point(19, 267);
        this._autoSectionNoteLbl.Margin = new Padding(4, 0, 3, 0);
        this._autoSectionNoteLbl.Name = StringTable.GetString(1100890467);
        this._autoSectionNoteLbl.Size = new Size(13, 13);
        this._autoSectionNoteLbl.TabIndex = 18;
        this._autoSectionNoteLbl.Text = StringTable.GetString(1100890317);
        this._autoSectionNoteLbl.TextAlign = ContentAlignment.MiddleLeft;
        //
        // _errorProvider
        //
        this._errorProvider.ContainerControl = this;
        //
        // _minimalNumberTB
        //
        this._minimalNumberTB.Anchor = AnchorStyles.Left;
        this._minimalNumberTB.Location = new Point(56, 3);
        this._minimalNumberTB.Name = StringTable.GetString(1100890393);
        this._minimalNumberTB.Size = new Size(59, 20);
        this._minimalNumberTB.TabIndex = 1;
        this._minimalNumberTB.TextAlign = HorizontalAlignment.Right;
        this._minimalNumberTB.Type = NumericType.Floating;
        this._minimalNumberTB.Validating += new CancelEventHandler(this.ValidateMininalNumber);
        //
        // _minimalIntervalTB
        //
        this._minimalIntervalTB.Anchor = AnchorStyles.Left;
        this._minimalIntervalTB.Location = new Point(56, 29);
        this._minimalIntervalTB.Name = StringTable.GetString(1100890424);
        this._minimalIntervalTB.Size = new Size(59, 20);
        this._minimalIntervalTB.TabIndex = 3;
        this._minimalIntervalTB.TextAlign = HorizontalAlignment.Right;
        this._minimalIntervalTB.Type = NumericType.Floating;
        this._minimalIntervalTB.Validating += new CancelEventHandler(this.ValidateMinimalInterval);
        //
        // _maximumIntervalTB
        //
        this._maximumIntervalTB.Anchor = AnchorStyles.Left;
        this._maximumIntervalTB.Location = new Point(56, 55);
        this._maximumIntervalTB.Name = StringTable.GetString(1100890840);
        this._maximumIntervalTB.Size = new Size(59, 20);
        this._maximumIntervalTB.TabIndex = 6;
        this._maximumIntervalTB.TextAlign = HorizontalAlignment.Right;
        this._maximumIntervalTB.Type = NumericType.Floating;
        this._maximumIntervalTB.Validating += new CancelEventHandler(this.ValidateMaximalInterval);
        //
        // _minMovementIntervalTB
        //
        this._minMovementIntervalTB.Anchor = AnchorStyles.Left;
        this._minMovementIntervalTB.Location = new Point(56, 206);
        this._minMovementIntervalTB.Name = StringTable.GetString(1100890872);
        this._minMovementIntervalTB.Size = new Size(59, 20);
        this._minMovementIntervalTB.TabIndex = 14;
        this._minMovementIntervalTB.TextAlign = HorizontalAlignment.Right;
        this._minMovementIntervalTB.Type = NumericType.Floating;
        //
        // PlmSettingsPage
        //
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(this._updateSignalsLV);
        this.Controls.Add(this._signalsLbl);
        this.Controls.Add(this._settingsTable);
        this.Name = StringTable.GetString(1100890752);
        this.Size = new Size(423, 405);
        this._settingsTable.ResumeLayout(false);
        this._settingsTable.PerformLayout();
        ((ISupportInitialize)this._errorProvider).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
