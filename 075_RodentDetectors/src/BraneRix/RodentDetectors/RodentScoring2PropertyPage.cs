/*
 * Edits a SleepDetectorSettings object through a five-tab WinForms page whose range bars, text
 * boxes and check boxes mirror its properties. A host assigns the object through DataSource, which
 * calls LoadSettings to copy values into the controls in display units: range bars and most
 * fractions are scaled by 100, and the two cutoff frequencies by 1000. Edits flow back only when
 * Apply runs, which reading DataSource also triggers, and Apply divides by the same factors.
 * Control change handlers refresh description labels, toggle dependent inputs and raise
 * DataSourceChanged to notify listeners, while the applyEnabled flag keeps Apply from writing back
 * as LoadSettings fills the controls.
 */
namespace BraneRix.RodentDetectors
{
  using System;
  using System.Windows.Forms;
  using System.Drawing;
  using Lorvitor.ComponentModel;
  using Lorvitor.ApplicationModel;
  using Lorvitor.ComponentModel.UI;
  using BraneRix.UI.Forms.Controls;

  public class RodentScoring2PropertyPage : UserControl, ITaskControl, ITaskPaneActions
  {
    /// <summary>
    /// The settings object being edited. When it is null, including when DataSource was given some
    /// other type, LoadSettings and Apply do nothing.
    /// </summary>
    private SleepDetectorSettings settings;
    private IWorkspace workspace;
    private System.ComponentModel.IContainer components;
    private TabControl tabControl;
    private TabPage scoringTabPage;
    private TableLayoutPanel scoringTableLayoutPanel;
    private RangeBar widthRangeBar;
    private Label widthLabel;
    private Label widthDescriptionLabel;
    private Label periodLabel;
    private RangeBar periodRangeBar;
    private Label periodDescriptionLabel;
    private Label heightLabel;
    private RangeBar heightRangeBar;
    private Label heightDescriptionLabel;
    private Label maxAreaLabel;
    private Label maxAreaDescriptionLabel;
    private TabPage manipulationTabPage;
    private CheckBox useVisualThresholdCheckBox;
    private CheckBox manipulateVisualCheckBox;
    private TabPage directionalityTabPage;
    private TableLayoutPanel manipulationTableLayoutPanel;
    private Label trappedBelowLabel;
    private Label movementDeltaLabel;
    private Label dwellDeltaLabel;
    private Label clipTrappedLabel;
    private Label clipMovementLabel;
    private Label clipDwellLabel;
    private NumericTextBox trappedBelowTextBox;
    private NumericTextBox movementDeltaTextBox;
    private NumericTextBox dwellDeltaTextBox;
    private NumericTextBox clipTrappedTextBox;
    private NumericTextBox clipMovementTextBox;
    private NumericTextBox clipDwellTextBox;
    private TabPage sniffTabPage;
    private CheckBox doubleDotCheckBox;
    private Label sniffMovementUnitLabel;
    private NumericTextBox sniffMovementTextBox;
    private Label sniffVisualUnitLabel;
    private NumericTextBox sniffVisualTextBox;
    private Label sniffMovementLabel;
    private Label sniffVisualLabel;
    private CheckBox sniffDwellCheckBox;
    private GroupBox scentIndexGroupBox;
    private TableLayoutPanel scentIndexTableLayoutPanel;
    private Label ignoreLowLabel;
    private NumericTextBox ignoreLowTextBox;
    private Label ignoreLowUnitLabel;
    private Label lowDirectionalityLabel;
    private NumericTextBox lowDirectionalityTextBox;
    private Label lowDirectionalityUnitLabel;
    private Label settingChangeLabel;
    private NumericTextBox settingChangeTextBox;
    private Label settingChangeUnitLabel;
    private GroupBox movePathGroupBox;
    private TableLayoutPanel movePathTableLayoutPanel;
    private Label pathWidthLabel;
    private NumericTextBox pathWidthTextBox;
    private Label pathWidthUnitLabel;
    private NumericTextBox pathWidthSecondsTextBox;
    private Label pathWidthSecondsLabel;
    private Label pathHeightLabel;
    private NumericTextBox pathHeightTextBox;
    private Label pathHeightUnitLabel;
    private NumericTextBox pathHeightSecondsTextBox;
    private Label pathHeightSecondsLabel;
    private Label gatingLabel;
    private NumericTextBox gatingTextBox;
    private Label gatingDescriptionLabel;
    private Label manipulationNoteLabel;
    private TabPage playerTabPage;
    private TableLayoutPanel playerTableLayoutPanel;
    private Label matrixCornerLabel;
    private Label rowSmallLabel;
    private Label columnSmallLabel;
    private Label rowTinyLabel;
    private Label columnTinyLabel;
    private Label rowSisrLabel;
    private Label columnSisrLabel;
    private Label rowSimultaneousLabel;
    private Label columnSimultaneousLabel;
    private NumericTextBox cell11TextBox;
    private NumericTextBox cell21TextBox;
    private NumericTextBox cell31TextBox;
    private NumericTextBox cell41TextBox;
    private NumericTextBox cell12TextBox;
    private NumericTextBox cell22TextBox;
    private NumericTextBox cell32TextBox;
    private NumericTextBox cell42TextBox;
    private NumericTextBox cell43TextBox;
    private NumericTextBox cell33TextBox;
    private NumericTextBox cell23TextBox;
    private NumericTextBox cell13TextBox;
    private NumericTextBox cell14TextBox;
    private NumericTextBox cell24TextBox;
    private NumericTextBox cell34TextBox;
    private NumericTextBox cell44TextBox;
    private FlowLayoutPanel maxAreaPanel;
    private NumericTextBox maxAreaTextBox;
    private Label maxAreaUnitLabel;
    /// <summary>
    /// False only while LoadSettings runs. Setting control text there fires TextChanged and then
    /// DataSourceChanged, and if a listener reads DataSource, the resulting Apply call would
    /// otherwise copy half-loaded controls back into settings.
    /// </summary>
    private bool applyEnabled;

    public RodentScoring2PropertyPage()
    {
      // Starts true so Apply writes through as soon as a settings object is present; only
      // LoadSettings clears it, and only for the duration of the copy.
      this.applyEnabled = true;
      this.InitializeComponent();
    }

    public event EventHandler DataSourceChanged;

    /// <summary>
    /// Never vetoes closing; no pending-edit check is made here.
    /// </summary>
    public bool Closing()
    {
      return true;
    }

    /// <summary>
    /// Copies the controls' values back into settings, undoing the display scaling. It does nothing
    /// when no settings object is set, while LoadSettings is running, or when
    /// ContainerControl.Validate returns false. Text fields go through ParseValue with the current,
    /// pre-scaled value as fallback, so an empty or unparsable box leaves that property unchanged.
    /// </summary>
    public void Apply()
    {
      if (this.settings != null && this.Validate() && applyEnabled)
      {
        // Range bars store hundredths as ints, so a RangeMaximum of 125 becomes 1.25. Each bar's
        // upper and lower handles feed two different properties.
        settings.ParadoxicalThreshold = widthRangeBar.RangeMaximum / 100.0;
        settings.SwsThreshold = widthRangeBar.RangeMinimum / 100.0;
        settings.ArtifactRunSeconds = periodRangeBar.RangeMaximum / 100.0;
        settings.WakeThreshold = periodRangeBar.RangeMinimum / 100.0;
        settings.AlphaBandRatio = heightRangeBar.RangeMaximum / 100.0;
        settings.MtThreshold = heightRangeBar.RangeMinimum / 100.0;

        settings.SpindleMinimum = ParseValue(maxAreaTextBox, settings.SpindleMinimum);
        settings.DeltaRatio = ParseValue(gatingTextBox, settings.DeltaRatio);
        settings.ShowArtifactNote = manipulateVisualCheckBox.Checked;
        settings.ShowMovementNote = useVisualThresholdCheckBox.Checked;

        settings.SpindleMinimum = ParseValue(maxAreaTextBox, settings.SpindleMinimum);
        settings.DeltaRatio = ParseValue(gatingTextBox, settings.DeltaRatio);

        // The fallback is pre-multiplied so the division restores it. With ActiveWakeFraction 0.35
        // and a blank box, ParseValue returns 35, and 35 / 100.0 gives 0.35 again; typing 40
        // stores 0.40.
        settings.ActiveWakeFraction = ParseValue(trappedBelowTextBox, settings.ActiveWakeFraction * 100) / 100.0;
        settings.WakeFraction = ParseValue(movementDeltaTextBox, settings.WakeFraction * 100) / 100.0;
        settings.SwsFraction = ParseValue(dwellDeltaTextBox, settings.SwsFraction * 100) / 100.0;
        settings.ParadoxicalFraction = ParseValue(clipTrappedTextBox, settings.ParadoxicalFraction * 100) / 100.0;
        settings.MtFraction = ParseValue(clipMovementTextBox, settings.MtFraction * 100) / 100.0;
        settings.ArtifactFraction = ParseValue(clipDwellTextBox, settings.ArtifactFraction * 100) / 100.0;

        settings.UseLowCutoff = sniffDwellCheckBox.Checked;
        settings.UseHighCutoff = doubleDotCheckBox.Checked;
        // Cutoff boxes are in thousandths, so text 500 stores 0.5. Disabled boxes are still read,
        // so their last text is applied even when the matching check box is off.
        settings.LowCutoffHz = ParseValue(sniffVisualTextBox, settings.LowCutoffHz * 1000) / 1000.0;
        settings.HighCutoffHz = ParseValue(sniffMovementTextBox, settings.HighCutoffHz * 1000) / 1000.0;
        // Bout durations are stored exactly as typed, without scaling.
        settings.ShortBoutSeconds = ParseValue(pathWidthTextBox, settings.ShortBoutSeconds);
        settings.MediumBoutSeconds = ParseValue(pathWidthSecondsTextBox, settings.MediumBoutSeconds);
        settings.LongBoutSeconds = ParseValue(pathHeightTextBox, settings.LongBoutSeconds);
        settings.MaxBoutSeconds = ParseValue(pathHeightSecondsTextBox, settings.MaxBoutSeconds);
        settings.ActiveWakeWeight = ParseValue(ignoreLowTextBox, settings.ActiveWakeWeight * 100) / 100.0;
        settings.SleepWeight = ParseValue(settingChangeTextBox, settings.SleepWeight * 100) / 100.0;
        settings.WakeWeight = ParseValue(lowDirectionalityTextBox, settings.WakeWeight * 100) / 100.0;
        // Only the twelve off-diagonal cells of the 4x4 grid map to settings. The four diagonal
        // cells are read-only, show 0.00, and are never read or written by Apply or LoadSettings.
        settings.EpochTransitionWeight = ParseValue(cell12TextBox, settings.EpochTransitionWeight * 100) / 100.0;
        settings.SwsTransitionWeight = ParseValue(cell13TextBox, settings.SwsTransitionWeight * 100) / 100.0;
        settings.ParadoxicalTransitionWeight = ParseValue(cell14TextBox, settings.ParadoxicalTransitionWeight * 100) / 100.0;
        settings.MtTransitionWeight = ParseValue(cell21TextBox, settings.MtTransitionWeight * 100) / 100.0;
        settings.ArtifactTransitionWeight = ParseValue(cell23TextBox, settings.ArtifactTransitionWeight * 100) / 100.0;
        settings.WakeTransitionWeight = ParseValue(cell24TextBox, settings.WakeTransitionWeight * 100) / 100.0;
        settings.SwsRecoveryFactor = ParseValue(cell31TextBox, settings.SwsRecoveryFactor * 100) / 100.0;
        settings.SpindleRecoveryFactor = ParseValue(cell32TextBox, settings.SpindleRecoveryFactor * 100) / 100.0;
        settings.DeltaRecoveryFactor = ParseValue(cell34TextBox, settings.DeltaRecoveryFactor * 100) / 100.0;
        settings.MinimumRecoveryFactor = ParseValue(cell41TextBox, settings.MinimumRecoveryFactor * 100) / 100.0;
        settings.WakeRecoveryFactor = ParseValue(cell42TextBox, settings.WakeRecoveryFactor * 100) / 100.0;
        settings.MaxRecoveryFactor = ParseValue(cell43TextBox, settings.MaxRecoveryFactor * 100) / 100.0;
      }
    }

    /// <summary>
    /// Returns the number parsed from the box's text, or orginalValue when the text is null or
    /// empty or when parsing throws. Any exception is swallowed, so a bad entry keeps the old value
    /// instead of stopping Apply partway through the list.
    /// </summary>
    private double ParseValue(TextBox textBox, double orginalValue)
    {
      double orignal = orginalValue;
      if (!string.IsNullOrEmpty(textBox.Text))
      {
        try
        {
          orignal = ComponentModel.Utilities.DoubleStringToValue(textBox.Text);
        }
        catch
        {
        }
      }
      return orignal;
    }

    /// <summary>
    /// Reading applies pending edits first, so the caller gets settings that reflect the controls
    /// whenever Apply's guards pass. Writing compares by reference, so reassigning the same object
    /// does not reload the controls. A value that is not a SleepDetectorSettings sets settings to
    /// null and leaves the controls showing their previous contents.
    /// </summary>
    public object DataSource
    {
      get
      {
        Apply();
        return settings;
      }
      set
      {
        if ((object)settings != value)
        {
          settings = value as SleepDetectorSettings;
          LoadSettings();
        }
      }
    }

    public IWorkspace Workspace
    {
      get
      {
        return workspace;
      }
      set
      {
        workspace = value;
      }
    }

    /// <summary>
    /// Called by the Changed and TextChanged handlers; does nothing when there are no subscribers.
    /// </summary>
    public void RaiseDataSourceChangedEvent()
    {
      if (DataSourceChanged != null)
      {
        DataSourceChanged(this, EventArgs.Empty);
      }
    }

    public bool CanClose
    {
      get
      {
        return true;
      }
    }

    public bool ShowNumber { get { return true; } }
    public bool CanCollapse { get { return true; } }
    public bool HasInfo
    {
      get
      {
        return true;
      }
    }

    public int HelpID
    {
      get
      {
        return 1703;
      }
    }

    /// <summary>
    /// Inverse of Apply: multiplies by the same factors and writes into the controls. The int casts
    /// truncate, so 1.257 shows as 125 and a later Apply stores 1.25. Values outside a bar's
    /// TotalMinimum to TotalMaximum (0 to 400, or 0 to 600 for the period bar) are passed to the
    /// RangeBar unchanged.
    /// </summary>
    private void LoadSettings()
    {
      if (this.settings != null)
      {
        // Blocks Apply until every control has been filled; see applyEnabled.
        applyEnabled = false;
        widthRangeBar.RangeMaximum = (int)(settings.ParadoxicalThreshold * 100);
        widthRangeBar.RangeMinimum = (int)(settings.SwsThreshold * 100);

        periodRangeBar.RangeMaximum = (int)(settings.ArtifactRunSeconds * 100);
        periodRangeBar.RangeMinimum = (int)(settings.WakeThreshold * 100);

        heightRangeBar.RangeMaximum = (int)(settings.AlphaBandRatio * 100);
        heightRangeBar.RangeMinimum = (int)(settings.MtThreshold * 100);
        maxAreaTextBox.Text = settings.SpindleMinimum.ToString();
        gatingTextBox.Text = settings.DeltaRatio.ToString();
        useVisualThresholdCheckBox.Checked = settings.ShowMovementNote;
        manipulateVisualCheckBox.Checked = settings.ShowArtifactNote;
        maxAreaTextBox.Text = settings.SpindleMinimum.ToString();
        gatingTextBox.Text = settings.DeltaRatio.ToString();
        // Fractions become percentages, so 0.35 shows as 35. ToString formats with the current
        // culture.
        trappedBelowTextBox.Text = (100.0 * settings.ActiveWakeFraction).ToString();
        movementDeltaTextBox.Text = (100.0 * settings.WakeFraction).ToString();
        dwellDeltaTextBox.Text = (100.0 * settings.SwsFraction).ToString();
        clipTrappedTextBox.Text = (100.0 * settings.ParadoxicalFraction).ToString();
        clipMovementTextBox.Text = (100.0 * settings.MtFraction).ToString();
        clipDwellTextBox.Text = (100.0 * settings.ArtifactFraction).ToString();
        sniffDwellCheckBox.Checked = settings.UseLowCutoff;
        doubleDotCheckBox.Checked = settings.UseHighCutoff;
        // Cutoffs are shown in thousandths, so 0.5 shows as 500.
        sniffVisualTextBox.Text = (1000.0 * settings.LowCutoffHz).ToString();
        sniffMovementTextBox.Text = (1000.0 * settings.HighCutoffHz).ToString();
        pathWidthTextBox.Text = settings.ShortBoutSeconds.ToString();
        pathWidthSecondsTextBox.Text = settings.MediumBoutSeconds.ToString();
        pathHeightTextBox.Text = settings.LongBoutSeconds.ToString();
        pathHeightSecondsTextBox.Text = settings.MaxBoutSeconds.ToString();
        ignoreLowTextBox.Text = (100.0 * settings.ActiveWakeWeight).ToString();
        settingChangeTextBox.Text = (100.0 * settings.SleepWeight).ToString();
        lowDirectionalityTextBox.Text = (100.0 * settings.WakeWeight).ToString();
        cell12TextBox.Text = (100.0 * settings.EpochTransitionWeight).ToString();
        cell13TextBox.Text = (100.0 * settings.SwsTransitionWeight).ToString();
        cell14TextBox.Text = (100.0 * settings.ParadoxicalTransitionWeight).ToString();
        cell21TextBox.Text = (100.0 * settings.MtTransitionWeight).ToString();
        cell23TextBox.Text = (100.0 * settings.ArtifactTransitionWeight).ToString();
        cell24TextBox.Text = (100.0 * settings.WakeTransitionWeight).ToString();
        cell31TextBox.Text = (100.0 * settings.SwsRecoveryFactor).ToString();
        cell32TextBox.Text = (100.0 * settings.SpindleRecoveryFactor).ToString();
        cell34TextBox.Text = (100.0 * settings.DeltaRecoveryFactor).ToString();
        cell41TextBox.Text = (100.0 * settings.MinimumRecoveryFactor).ToString();
        cell42TextBox.Text = (100.0 * settings.WakeRecoveryFactor).ToString();
        cell43TextBox.Text = (100.0 * settings.MaxRecoveryFactor).ToString();
        applyEnabled = true;
      }
    }

    /// <summary>
    /// Checking enables the clip movement and clip dwell boxes and disables the clip trapped box;
    /// unchecking does the reverse. Disabling only blocks typing, because Apply still reads all
    /// three.
    /// </summary>
    private void OnUseVisualThresholdChanged(object sender, EventArgs e)
    {
      clipTrappedTextBox.Enabled = !useVisualThresholdCheckBox.Checked;
      clipMovementTextBox.Enabled = useVisualThresholdCheckBox.Checked;
      clipDwellTextBox.Enabled = useVisualThresholdCheckBox.Checked;
      RaiseDataSourceChangedEvent();
    }

    private void OnWidthRangeChanged(object sender, EventArgs e)
    {
      UpdateWidthDescription();
      RaiseDataSourceChangedEvent();
    }

    private void UpdateWidthDescription()
    {
      // Fills the resolved resource string's two placeholders with the bar's lower and upper
      // values in units; for example, 50 and 125 become 0.5 and 1.25.
      widthDescriptionLabel.Text = string.Format(StringResolver.GetString(587976021), widthRangeBar.RangeMinimum / 100.0, widthRangeBar.RangeMaximum / 100.0);
    }

    private void OnPeriodRangeChanged(object sender, EventArgs e)
    {
      UpdatePeriodDescription();
      RaiseDataSourceChangedEvent();
    }

    private void UpdatePeriodDescription()
    {
      periodDescriptionLabel.Text = string.Format(StringResolver.GetString(587976412), periodRangeBar.RangeMinimum / 100.0, periodRangeBar.RangeMaximum / 100.0);
    }

    private void OnHeightRangeChanged(object sender, EventArgs e)
    {
      UpdateHeightDescription();
      RaiseDataSourceChangedEvent();
    }

    private void UpdateHeightDescription()
    {
      heightDescriptionLabel.Text = string.Format(StringResolver.GetString(587976275), heightRangeBar.RangeMinimum / 100.0, heightRangeBar.RangeMaximum / 100.0);
    }

    /// <summary>
    /// Changing fires while a handle is being moved, so only the label is refreshed. The Changed
    /// handler also raises DataSourceChanged.
    /// </summary>
    private void OnWidthRangeChanging(object sender, EventArgs e)
    {
      UpdateWidthDescription();
    }

    private void OnPeriodRangeChanging(object sender, EventArgs e)
    {
      UpdatePeriodDescription();
    }

    private void OnHeightRangeChanging(object sender, EventArgs e)
    {
      UpdateHeightDescription();
    }

    /// <summary>
    /// Replaces the designer's placeholder text in the three description labels with the bars'
    /// current ranges, formatted, once the control loads.
    /// </summary>
    private void OnPageLoad(object sender, EventArgs e)
    {
      this.UpdateWidthDescription();
      this.UpdatePeriodDescription();
      this.UpdateHeightDescription();
    }

    /// <summary>
    /// Changes to the gating box also refresh the max-area description, which is formatted from
    /// maxAreaTextBox's text, not from the gating value.
    /// </summary>
    private void OnGatingTextChanged(object sender, EventArgs e)
    {
      UpdateMaxAreaDescription();
      RaiseDataSourceChangedEvent();
    }

    /// <summary>
    /// Passes the raw text unparsed, so whatever is typed appears as is.
    /// </summary>
    private void UpdateMaxAreaDescription()
    {
      maxAreaDescriptionLabel.Text = string.Format(StringResolver.GetString(587976640), maxAreaTextBox.Text);
    }

    /// <summary>
    /// Checking disables the movement delta box. The event is raised before the Enabled change.
    /// </summary>
    private void OnManipulateVisualChanged(object sender, EventArgs e)
    {
      RaiseDataSourceChangedEvent();
      movementDeltaTextBox.Enabled = !manipulateVisualCheckBox.Checked;
    }

    /// <summary>
    /// Each cutoff box is editable only while its check box is checked; both boxes start disabled
    /// in the designer.
    /// </summary>
    private void OnSniffDwellChanged(object sender, EventArgs e)
    {
      sniffVisualTextBox.Enabled = sniffDwellCheckBox.Checked;
      RaiseDataSourceChangedEvent();
    }

    private void OnDoubleDotChanged(object sender, EventArgs e)
    {
      sniffMovementTextBox.Enabled = doubleDotCheckBox.Checked;
      RaiseDataSourceChangedEvent();
    }

    /// <summary>
    /// Shared TextChanged handler for most numeric boxes; it signals a change without reading the
    /// value.
    /// </summary>
    private void OnValueChanged(object sender, EventArgs e)
    {
      RaiseDataSourceChangedEvent();
    }

    /// <summary>
    /// Disposes the components container when present, then lets the base class release the child
    /// controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
      {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the five tabs and wires the change handlers. The designer sets each range bar to a
    /// range of 0 to 3 hundredths on a 0 to 400 scale (0 to 600 for the period bar) until
    /// LoadSettings replaces them.
    /// </summary>
    private void InitializeComponent()
    {
      this.tabControl = new System.Windows.Forms.TabControl();
      this.scoringTabPage = new System.Windows.Forms.TabPage();
      this.scoringTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
      this.widthRangeBar = new BraneRix.UI.Forms.Controls.RangeBar();
      this.widthLabel = new System.Windows.Forms.Label();
      this.widthDescriptionLabel = new System.Windows.Forms.Label();
      this.periodLabel = new System.Windows.Forms.Label();
      this.periodRangeBar = new BraneRix.UI.Forms.Controls.RangeBar();
      this.periodDescriptionLabel = new System.Windows.Forms.Label();
      this.heightLabel = new System.Windows.Forms.Label();
      this.heightRangeBar = new BraneRix.UI.Forms.Controls.RangeBar();
      this.heightDescriptionLabel = new System.Windows.Forms.Label();
      this.maxAreaLabel = new System.Windows.Forms.Label();
      this.maxAreaDescriptionLabel = new System.Windows.Forms.Label();
      this.gatingLabel = new System.Windows.Forms.Label();
      this.gatingTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
      this.gatingDescriptionLabel = new System.Windows.Forms.Label();
      this.manipulationTabPage = new System.Windows.Forms.TabPage();
      this.manipulationNoteLabel = new System.Windows.Forms.Label();
      this.manipulationTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
      this.trappedBelowLabel = new System.Windows.Forms.Label();
      this.movementDeltaLabel = new System.Windows.Forms.Label();
      this.dwellDeltaLabel = new System.Windows.Forms.Label();
      this.clipTrappedLabel = new System.Windows.Forms.Label();
      this.clipMovementLabel = new System.Windows.Forms.Label();
      this.clipDwellLabel = new System.Windows.Forms.Label();
      this.trappedBelowTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
      this.movementDeltaTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
      this.dwellDeltaTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
      this.clipTrappedTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
      this.clipMovementTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
      this.clipDwellTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
      this.useVisualThresholdCheckBox = new System.Windows.Forms.CheckBox();
      this.manipulateVisualCheckBox = new System.Windows.Forms.CheckBox();
      this.sniffTabPage = new System.Windows.Forms.TabPage();
      this.doubleDotCheckBox = new System.Windows.Forms.CheckBox();
      this.sniffMovementUnitLabel = new System.Windows.Forms.Label();
      this.sniffVisualUnitLabel = new System.Windows.Forms.Label();
      this.sniffMovementLabel = new System.Windows.Forms.Label();
      this.sniffVisualLabel = new System.Windows.Forms.Label();
      this.sniffDwellCheckBox = new System.Windows.Forms.CheckBox();
      this.sniffMovementTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
      this.sniffVisualTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
      this.playerTabPage = new System.Windows.Forms.TabPage();
      this.playerTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
      this.matrixCornerLabel = new System.Windows.Forms.Label();
      this.rowSmallLabel = new System.Windows.Forms.Label();
      this.columnSmallLabel = new System.Windows.Forms.Label();
      this.rowTinyLabel = new System.Windows.Forms.Label();
      this.columnTinyLabel = new System.Windows.Forms.Label();
      this.rowSisrLabel = new System.Windows.Forms.Label();
      this.columnSisrLabel = new System.Windows.Forms.Label();
      this.rowSimultaneousLabel = new System.Windows.Forms.Label();
      this.columnSimultaneousLabel = new System.Windows.Forms.Label();
      this.cell11TextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
      this.cell21TextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
      this.cell31TextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
      this.cell41TextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
      this.cell12TextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
      this.cell22TextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
      this.cell32TextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
      this.cell42TextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
      this.cell43TextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
      this.cell33TextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
      this.cell23TextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
      this.cell13TextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
      this.cell14TextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
      this.cell24TextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
      this.cell34TextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
      this.cell44TextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
      this.directionalityTabPage = new System.Windows.Forms.TabPage();
      this.scentIndexGroupBox = new System.Windows.Forms.GroupBox();
      this.scentIndexTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
      this.ignoreLowLabel = new System.Windows.Forms.Label();
      this.ignoreLowTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
      this.ignoreLowUnitLabel = new System.Windows.Forms.Label();
      this.lowDirectionalityLabel = new System.Windows.Forms.Label();
      this.lowDirectionalityTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
      this.lowDirectionalityUnitLabel = new System.Windows.Forms.Label();
      this.settingChangeLabel = new System.Windows.Forms.Label();
      this.settingChangeTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
      this.settingChangeUnitLabel = new System.Windows.Forms.Label();
      this.movePathGroupBox = new System.Windows.Forms.GroupBox();
      this.movePathTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
      this.pathWidthLabel = new System.Windows.Forms.Label();
      this.pathWidthTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
      this.pathWidthUnitLabel = new System.Windows.Forms.Label();
      this.pathWidthSecondsTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
      this.pathWidthSecondsLabel = new System.Windows.Forms.Label();
      this.pathHeightLabel = new System.Windows.Forms.Label();
      this.pathHeightTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
      this.pathHeightUnitLabel = new System.Windows.Forms.Label();
      this.pathHeightSecondsTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
      this.pathHeightSecondsLabel = new System.Windows.Forms.Label();
      this.maxAreaPanel = new System.Windows.Forms.FlowLayoutPanel();
      this.maxAreaTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
      this.maxAreaUnitLabel = new System.Windows.Forms.Label();
      this.tabControl.SuspendLayout();
      this.scoringTabPage.SuspendLayout();
      this.scoringTableLayoutPanel.SuspendLayout();
      this.manipulationTabPage.SuspendLayout();
      this.manipulationTableLayoutPanel.SuspendLayout();
      this.sniffTabPage.SuspendLayout();
      this.playerTabPage.SuspendLayout();
      this.playerTableLayoutPanel.SuspendLayout();
      this.directionalityTabPage.SuspendLayout();
      this.scentIndexGroupBox.SuspendLayout();
      this.scentIndexTableLayoutPanel.SuspendLayout();
      this.movePathGroupBox.SuspendLayout();
      this.movePathTableLayoutPanel.SuspendLayout();
      this.maxAreaPanel.SuspendLayout();
      this.SuspendLayout();
      //
      // tabControl1
      //
      this.tabControl.Controls.Add(this.scoringTabPage);
      this.tabControl.Controls.Add(this.manipulationTabPage);
      this.tabControl.Controls.Add(this.sniffTabPage);
      this.tabControl.Controls.Add(this.playerTabPage);
      this.tabControl.Controls.Add(this.directionalityTabPage);
      this.tabControl.Location = new System.Drawing.Point(3, 3);
      this.tabControl.Name = "tabControl1";
      this.tabControl.SelectedIndex = 0;
      this.tabControl.Size = new System.Drawing.Size(739, 220);
      this.tabControl.TabIndex = 0;
      //
      // tabPage1
      //
      this.scoringTabPage.Controls.Add(this.scoringTableLayoutPanel);
      this.scoringTabPage.Location = new System.Drawing.Point(4, 22);
      this.scoringTabPage.Name = "tabPage1";
      this.scoringTabPage.Padding = new System.Windows.Forms.Padding(3);
      this.scoringTabPage.Size = new System.Drawing.Size(731, 194);
      this.scoringTabPage.TabIndex = 0;
      this.scoringTabPage.Text = "Scoring";
      this.scoringTabPage.UseVisualStyleBackColor = true;
      //
      // tableLayoutPanel6
      //
      this.scoringTableLayoutPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.scoringTableLayoutPanel.ColumnCount = 3;
      this.scoringTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.scoringTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.scoringTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 307F));
      this.scoringTableLayoutPanel.Controls.Add(this.widthRangeBar, 1, 0);
      this.scoringTableLayoutPanel.Controls.Add(this.widthLabel, 0, 0);
      this.scoringTableLayoutPanel.Controls.Add(this.widthDescriptionLabel, 2, 0);
      this.scoringTableLayoutPanel.Controls.Add(this.periodLabel, 0, 1);
      this.scoringTableLayoutPanel.Controls.Add(this.periodRangeBar, 1, 1);
      this.scoringTableLayoutPanel.Controls.Add(this.periodDescriptionLabel, 2, 1);
      this.scoringTableLayoutPanel.Controls.Add(this.heightLabel, 0, 2);
      this.scoringTableLayoutPanel.Controls.Add(this.heightRangeBar, 1, 2);
      this.scoringTableLayoutPanel.Controls.Add(this.heightDescriptionLabel, 2, 2);
      this.scoringTableLayoutPanel.Controls.Add(this.maxAreaLabel, 0, 3);
      this.scoringTableLayoutPanel.Controls.Add(this.maxAreaDescriptionLabel, 2, 3);
      this.scoringTableLayoutPanel.Controls.Add(this.gatingLabel, 0, 4);
      this.scoringTableLayoutPanel.Controls.Add(this.gatingTextBox, 1, 4);
      this.scoringTableLayoutPanel.Controls.Add(this.gatingDescriptionLabel, 2, 4);
      this.scoringTableLayoutPanel.Controls.Add(this.maxAreaPanel, 1, 3);
      this.scoringTableLayoutPanel.Location = new System.Drawing.Point(5, 0);
      this.scoringTableLayoutPanel.Name = "tableLayoutPanel6";
      this.scoringTableLayoutPanel.RowCount = 5;
      this.scoringTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
      this.scoringTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
      this.scoringTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
      this.scoringTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
      this.scoringTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this.scoringTableLayoutPanel.Size = new System.Drawing.Size(721, 194);
      this.scoringTableLayoutPanel.TabIndex = 0;
      //
      // rangeBar5
      //
      this.widthRangeBar.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.widthRangeBar.DivisionNum = 10;
      this.widthRangeBar.HeightOfBar = 8;
      this.widthRangeBar.HeightOfMark = 20;
      this.widthRangeBar.HeightOfTick = 2;
      this.widthRangeBar.InnerColor = System.Drawing.Color.RoyalBlue;
      this.widthRangeBar.Location = new System.Drawing.Point(114, 3);
      this.widthRangeBar.Name = "rangeBar5";
      this.widthRangeBar.Orientation = BraneRix.UI.Forms.Controls.RangeBar.RangeBarOrientation.Horizontal;
      this.widthRangeBar.RangeMaximum = 3;
      this.widthRangeBar.RangeMinimum = 0;
      this.widthRangeBar.ScaleOrientation = BraneRix.UI.Forms.Controls.RangeBar.TopBottomOrientation.Bottom;
      this.widthRangeBar.Size = new System.Drawing.Size(297, 39);
      this.widthRangeBar.TabIndex = 1;
      this.widthRangeBar.TotalMaximum = 400;
      this.widthRangeBar.TotalMinimum = 0;
      this.widthRangeBar.RangeChanged += new BraneRix.UI.Forms.Controls.RangeBar.RangeChangedEventHandler(this.OnWidthRangeChanged);
      this.widthRangeBar.RangeChanging += new BraneRix.UI.Forms.Controls.RangeBar.RangeChangedEventHandler(this.OnWidthRangeChanging);
      //
      // label21
      //
      this.widthLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
      this.widthLabel.AutoSize = true;
      this.widthLabel.Location = new System.Drawing.Point(6, 16);
      this.widthLabel.Name = "label21";
      this.widthLabel.Size = new System.Drawing.Size(102, 13);
      this.widthLabel.TabIndex = 0;
      this.widthLabel.Text = "Min Centroid Width";
      //
      // label24
      //
      this.widthDescriptionLabel.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
      this.widthDescriptionLabel.AutoSize = true;
      this.widthDescriptionLabel.Location = new System.Drawing.Point(417, 0);
      this.widthDescriptionLabel.Name = "label24";
      this.widthDescriptionLabel.Size = new System.Drawing.Size(301, 45);
      this.widthDescriptionLabel.TabIndex = 2;
      this.widthDescriptionLabel.Text = "Enter the minimum width of a Scent Index centroid. This is a way to prevent very tight centroids with narrow wander vectors.";
      this.widthDescriptionLabel.TextAlign = ContentAlignment.MiddleLeft;
      //
      // label25
      //
      this.periodLabel.Anchor = AnchorStyles.Right;
      this.periodLabel.AutoSize = true;
      this.periodLabel.Location = new System.Drawing.Point(3, 61);
      this.periodLabel.Name = "label25";
      this.periodLabel.Size = new System.Drawing.Size(105, 13);
      this.periodLabel.TabIndex = 3;
      this.periodLabel.Text = "Min Voting Period";
      //
      // rangeBar6
      //
      this.periodRangeBar.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
      this.periodRangeBar.DivisionNum = 10;
      this.periodRangeBar.HeightOfBar = 8;
      this.periodRangeBar.HeightOfMark = 20;
      this.periodRangeBar.HeightOfTick = 2;
      this.periodRangeBar.InnerColor = System.Drawing.Color.RoyalBlue;
      this.periodRangeBar.Location = new System.Drawing.Point(114, 48);
      this.periodRangeBar.Name = "rangeBar6";
      this.periodRangeBar.Orientation = BraneRix.UI.Forms.Controls.RangeBar.RangeBarOrientation.Horizontal;
      this.periodRangeBar.RangeMaximum = 3;
      this.periodRangeBar.RangeMinimum = 0;
      this.periodRangeBar.ScaleOrientation = BraneRix.UI.Forms.Controls.RangeBar.TopBottomOrientation.Bottom;
      this.periodRangeBar.Size = new System.Drawing.Size(297, 39);
      this.periodRangeBar.TabIndex = 4;
      this.periodRangeBar.TotalMaximum = 600;
      this.periodRangeBar.TotalMinimum = 0;
      this.periodRangeBar.RangeChanged += new BraneRix.UI.Forms.Controls.RangeBar.RangeChangedEventHandler(this.OnPeriodRangeChanged);
      this.periodRangeBar.RangeChanging += new BraneRix.UI.Forms.Controls.RangeBar.RangeChangedEventHandler(this.OnPeriodRangeChanging);
      //
      // label26
      //
      this.periodDescriptionLabel.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
      this.periodDescriptionLabel.AutoSize = true;
      this.periodDescriptionLabel.Location = new System.Drawing.Point(417, 45);
      this.periodDescriptionLabel.Name = "label26";
      this.periodDescriptionLabel.Size = new System.Drawing.Size(301, 45);
      this.periodDescriptionLabel.TabIndex = 5;
      this.periodDescriptionLabel.Text = "Enter the percent of Voting periods which must contain the target in order to record a sample.";
      this.periodDescriptionLabel.TextAlign = ContentAlignment.MiddleLeft;
      //
      // label27
      //
      this.heightLabel.Anchor = AnchorStyles.Right;
      this.heightLabel.AutoSize = true;
      this.heightLabel.Location = new System.Drawing.Point(7, 106);
      this.heightLabel.Name = "label27";
      this.heightLabel.Size = new System.Drawing.Size(101, 13);
      this.heightLabel.TabIndex = 6;
      this.heightLabel.Text = "Min Centroid Height";
      //
      // rangeBar7
      //
      this.heightRangeBar.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
      this.heightRangeBar.DivisionNum = 10;
      this.heightRangeBar.HeightOfBar = 8;
      this.heightRangeBar.HeightOfMark = 20;
      this.heightRangeBar.HeightOfTick = 2;
      this.heightRangeBar.InnerColor = System.Drawing.Color.RoyalBlue;
      this.heightRangeBar.Location = new System.Drawing.Point(114, 93);
      this.heightRangeBar.Name = "rangeBar7";
      this.heightRangeBar.Orientation = BraneRix.UI.Forms.Controls.RangeBar.RangeBarOrientation.Horizontal;
      this.heightRangeBar.RangeMaximum = 3;
      this.heightRangeBar.RangeMinimum = 0;
      this.heightRangeBar.ScaleOrientation = BraneRix.UI.Forms.Controls.RangeBar.TopBottomOrientation.Bottom;
      this.heightRangeBar.Size = new System.Drawing.Size(297, 39);
      this.heightRangeBar.TabIndex = 7;
      this.heightRangeBar.TotalMaximum = 400;
      this.heightRangeBar.TotalMinimum = 0;
      this.heightRangeBar.RangeChanged += new BraneRix.UI.Forms.Controls.RangeBar.RangeChangedEventHandler(this.OnHeightRangeChanged);
      this.heightRangeBar.RangeChanging += new BraneRix.UI.Forms.Controls.RangeBar.RangeChangedEventHandler(this.OnHeightRangeChanging);
      //
      // label28
      //
      this.heightDescriptionLabel.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
      this.heightDescriptionLabel.AutoSize = true;
      this.heightDescriptionLabel.Location = new System.Drawing.Point(417, 90);
      this.heightDescriptionLabel.Name = "label28";
      this.heightDescriptionLabel.Size = new System.Drawing.Size(301, 45);
      this.heightDescriptionLabel.TabIndex = 8;
      this.heightDescriptionLabel.Text = "Enter the minimum height of a Scent Index centroid. This is a way to prevent very tight centroids with narrow wander vectors.";
      this.heightDescriptionLabel.TextAlign = ContentAlignment.MiddleLeft;
      //
      // label9
      //
      this.maxAreaLabel.Anchor = AnchorStyles.Right;
      this.maxAreaLabel.AutoSize = true;
      this.maxAreaLabel.Location = new System.Drawing.Point(35, 143);
      this.maxAreaLabel.Name = "label9";
      this.maxAreaLabel.Size = new System.Drawing.Size(73, 13);
      this.maxAreaLabel.TabIndex = 9;
      this.maxAreaLabel.Text = "Maximum Area";
      //
      // label29
      //
      this.maxAreaDescriptionLabel.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
      this.maxAreaDescriptionLabel.AutoSize = true;
      this.maxAreaDescriptionLabel.Location = new System.Drawing.Point(417, 135);
      this.maxAreaDescriptionLabel.Name = "label29";
      this.maxAreaDescriptionLabel.Size = new System.Drawing.Size(301, 30);
      this.maxAreaDescriptionLabel.TabIndex = 11;
      this.maxAreaDescriptionLabel.Text = "Enter the maximum area (H x W).  This is a ratio with respect to the Trace resultion and is usually much higher than Minimum Area";
      this.maxAreaDescriptionLabel.TextAlign = ContentAlignment.MiddleLeft;
      //
      // label30
      //
      this.gatingLabel.Anchor = AnchorStyles.Right;
      this.gatingLabel.AutoSize = true;
      this.gatingLabel.Location = new System.Drawing.Point(7, 173);
      this.gatingLabel.Name = "label30";
      this.gatingLabel.Size = new System.Drawing.Size(101, 13);
      this.gatingLabel.TabIndex = 12;
      this.gatingLabel.Text = "Gating Rejection (1 - 9)";
      //
      // numericTextBox10
      //
      this.gatingTextBox.Anchor = AnchorStyles.Left;
      this.gatingTextBox.Location = new System.Drawing.Point(114, 169);
      this.gatingTextBox.Name = "numericTextBox10";
      this.gatingTextBox.Size = new System.Drawing.Size(100, 20);
      this.gatingTextBox.TabIndex = 13;
      this.gatingTextBox.TextChanged += new System.EventHandler(this.OnGatingTextChanged);
      //
      // label31
      //
      this.gatingDescriptionLabel.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
      this.gatingDescriptionLabel.AutoSize = true;
      this.gatingDescriptionLabel.Location = new System.Drawing.Point(417, 165);
      this.gatingDescriptionLabel.Name = "label31";
      this.gatingDescriptionLabel.Size = new System.Drawing.Size(301, 29);
      this.gatingDescriptionLabel.TabIndex = 14;
      this.gatingDescriptionLabel.Text = "Enter the gating rejection score as a number between 1 and 9. Traces which score lower than the rejection score will not be scored.";
      this.gatingDescriptionLabel.TextAlign = ContentAlignment.MiddleLeft;
      //
      // tabPage7
      //
      this.manipulationTabPage.Controls.Add(this.manipulationNoteLabel);
      this.manipulationTabPage.Controls.Add(this.manipulationTableLayoutPanel);
      this.manipulationTabPage.Controls.Add(this.useVisualThresholdCheckBox);
      this.manipulationTabPage.Controls.Add(this.manipulateVisualCheckBox);
      this.manipulationTabPage.Location = new System.Drawing.Point(4, 22);
      this.manipulationTabPage.Name = "tabPage7";
      this.manipulationTabPage.Padding = new System.Windows.Forms.Padding(3);
      this.manipulationTabPage.Size = new System.Drawing.Size(731, 194);
      this.manipulationTabPage.TabIndex = 1;
      this.manipulationTabPage.Text = "Manipulation / Trapped";
      this.manipulationTabPage.UseVisualStyleBackColor = true;
      //
      // label32
      //
      this.manipulationNoteLabel.AutoSize = true;
      this.manipulationNoteLabel.Location = new System.Drawing.Point(9, 145);
      this.manipulationNoteLabel.Name = "label32";
      this.manipulationNoteLabel.Size = new System.Drawing.Size(341, 13);
      this.manipulationNoteLabel.TabIndex = 3;
      this.manipulationNoteLabel.Text = "If enabled, Manipulation/Trapped adjustments will be made to the Weighted Percent Dwell/Movement.";
      //
      // tableLayoutPanel8
      //
      this.manipulationTableLayoutPanel.ColumnCount = 4;
      this.manipulationTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.manipulationTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.manipulationTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.manipulationTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.manipulationTableLayoutPanel.Controls.Add(this.trappedBelowLabel, 0, 0);
      this.manipulationTableLayoutPanel.Controls.Add(this.movementDeltaLabel, 0, 1);
      this.manipulationTableLayoutPanel.Controls.Add(this.dwellDeltaLabel, 0, 2);
      this.manipulationTableLayoutPanel.Controls.Add(this.clipTrappedLabel, 2, 0);
      this.manipulationTableLayoutPanel.Controls.Add(this.clipMovementLabel, 2, 1);
      this.manipulationTableLayoutPanel.Controls.Add(this.clipDwellLabel, 2, 2);
      this.manipulationTableLayoutPanel.Controls.Add(this.trappedBelowTextBox, 1, 0);
      this.manipulationTableLayoutPanel.Controls.Add(this.movementDeltaTextBox, 1, 1);
      this.manipulationTableLayoutPanel.Controls.Add(this.dwellDeltaTextBox, 1, 2);
      this.manipulationTableLayoutPanel.Controls.Add(this.clipTrappedTextBox, 3, 0);
      this.manipulationTableLayoutPanel.Controls.Add(this.clipMovementTextBox, 3, 1);
      this.manipulationTableLayoutPanel.Controls.Add(this.clipDwellTextBox, 3, 2);
      this.manipulationTableLayoutPanel.Location = new System.Drawing.Point(9, 53);
      this.manipulationTableLayoutPanel.Name = "tableLayoutPanel8";
      this.manipulationTableLayoutPanel.RowCount = 4;
      this.manipulationTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.manipulationTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.manipulationTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.manipulationTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this.manipulationTableLayoutPanel.Size = new System.Drawing.Size(716, 85);
      this.manipulationTableLayoutPanel.TabIndex = 2;
      //
      // label33
      //
      this.trappedBelowLabel.Anchor = (AnchorStyles)(AnchorStyles.Right);
      this.trappedBelowLabel.AutoSize = true;
      this.trappedBelowLabel.Location = new System.Drawing.Point(15, 6);
      this.trappedBelowLabel.Name = "label33";
      this.trappedBelowLabel.Size = new System.Drawing.Size(141, 13);
      this.trappedBelowLabel.TabIndex = 0;
      this.trappedBelowLabel.Text = "Trapped Below Threshold";
      //
      // label34
      //
      this.movementDeltaLabel.Anchor = AnchorStyles.Right;
      this.movementDeltaLabel.AutoSize = true;
      this.movementDeltaLabel.Location = new System.Drawing.Point(26, 32);
      this.movementDeltaLabel.Name = "label34";
      this.movementDeltaLabel.Size = new System.Drawing.Size(130, 13);
      this.movementDeltaLabel.TabIndex = 4;
      this.movementDeltaLabel.Text = "Movement Percent Delta";
      //
      // label35
      //
      this.dwellDeltaLabel.Anchor = (AnchorStyles)(AnchorStyles.Right);
      this.dwellDeltaLabel.AutoSize = true;
      this.dwellDeltaLabel.Location = new System.Drawing.Point(3, 58);
      this.dwellDeltaLabel.Name = "label35";
      this.dwellDeltaLabel.Size = new System.Drawing.Size(153, 13);
      this.dwellDeltaLabel.TabIndex = 8;
      this.dwellDeltaLabel.Text = "Dwell/Look/NW Percent Delta";
      //
      // label36
      //
      this.clipTrappedLabel.Anchor = (AnchorStyles)(AnchorStyles.Right);
      this.clipTrappedLabel.AutoSize = true;
      this.clipTrappedLabel.Location = new System.Drawing.Point(272, 6);
      this.clipTrappedLabel.Name = "label36";
      this.clipTrappedLabel.Size = new System.Drawing.Size(93, 13);
      this.clipTrappedLabel.TabIndex = 2;
      this.clipTrappedLabel.Text = "Clip Trapped Delta";
      //
      // label37
      //
      this.clipMovementLabel.Anchor = AnchorStyles.Right;
      this.clipMovementLabel.AutoSize = true;
      this.clipMovementLabel.Location = new System.Drawing.Point(266, 32);
      this.clipMovementLabel.Name = "label37";
      this.clipMovementLabel.Size = new System.Drawing.Size(99, 13);
      this.clipMovementLabel.TabIndex = 6;
      this.clipMovementLabel.Text = "Clip Movement Delta";
      //
      // label38
      //
      this.clipDwellLabel.Anchor = AnchorStyles.Right;
      this.clipDwellLabel.AutoSize = true;
      this.clipDwellLabel.Location = new System.Drawing.Point(266, 58);
      this.clipDwellLabel.Name = "label38";
      this.clipDwellLabel.Size = new System.Drawing.Size(99, 13);
      this.clipDwellLabel.TabIndex = 10;
      this.clipDwellLabel.Text = "Clip Dwell/Look/NW Delta";
      //
      // numericTextBox1
      //
      this.trappedBelowTextBox.Anchor = AnchorStyles.Left;
      this.trappedBelowTextBox.Location = new System.Drawing.Point(162, 3);
      this.trappedBelowTextBox.Margin = new System.Windows.Forms.Padding(3, 3, 30, 3);
      this.trappedBelowTextBox.Name = "numericTextBox1";
      this.trappedBelowTextBox.Size = new System.Drawing.Size(71, 20);
      this.trappedBelowTextBox.TabIndex = 1;
      this.trappedBelowTextBox.TextChanged += new System.EventHandler(this.OnValueChanged);
      //
      // numericTextBox2
      //
      this.movementDeltaTextBox.Anchor = AnchorStyles.Left;
      this.movementDeltaTextBox.Location = new System.Drawing.Point(162, 29);
      this.movementDeltaTextBox.Margin = new System.Windows.Forms.Padding(3, 3, 30, 3);
      this.movementDeltaTextBox.Name = "numericTextBox2";
      this.movementDeltaTextBox.Size = new System.Drawing.Size(71, 20);
      this.movementDeltaTextBox.TabIndex = 5;
      this.movementDeltaTextBox.TextChanged += new System.EventHandler(this.OnValueChanged);
      //
      // numericTextBox3
      //
      this.dwellDeltaTextBox.Anchor = AnchorStyles.Left;
      this.dwellDeltaTextBox.Location = new System.Drawing.Point(162, 55);
      this.dwellDeltaTextBox.Margin = new System.Windows.Forms.Padding(3, 3, 30, 3);
      this.dwellDeltaTextBox.Name = "numericTextBox3";
      this.dwellDeltaTextBox.Size = new System.Drawing.Size(71, 20);
      this.dwellDeltaTextBox.TabIndex = 9;
      this.dwellDeltaTextBox.TextChanged += new System.EventHandler(this.OnValueChanged);
      //
      // numericTextBox4
      //
      this.clipTrappedTextBox.Anchor = AnchorStyles.Left;
      this.clipTrappedTextBox.Location = new System.Drawing.Point(371, 3);
      this.clipTrappedTextBox.Margin = new System.Windows.Forms.Padding(3, 3, 30, 3);
      this.clipTrappedTextBox.Name = "numericTextBox4";
      this.clipTrappedTextBox.Size = new System.Drawing.Size(71, 20);
      this.clipTrappedTextBox.TabIndex = 3;
      this.clipTrappedTextBox.TextChanged += new System.EventHandler(this.OnValueChanged);
      //
      // numericTextBox5
      //
      this.clipMovementTextBox.Anchor = AnchorStyles.Left;
      this.clipMovementTextBox.Enabled = false;
      this.clipMovementTextBox.Location = new System.Drawing.Point(371, 29);
      this.clipMovementTextBox.Margin = new System.Windows.Forms.Padding(3, 3, 30, 3);
      this.clipMovementTextBox.Name = "numericTextBox5";
      this.clipMovementTextBox.Size = new System.Drawing.Size(71, 20);
      this.clipMovementTextBox.TabIndex = 7;
      this.clipMovementTextBox.TextChanged += new System.EventHandler(this.OnValueChanged);
      //
      // numericTextBox6
      //
      this.clipDwellTextBox.Anchor = AnchorStyles.Left;
      this.clipDwellTextBox.Enabled = false;
      this.clipDwellTextBox.Location = new System.Drawing.Point(371, 55);
      this.clipDwellTextBox.Margin = new System.Windows.Forms.Padding(3, 3, 30, 3);
      this.clipDwellTextBox.Name = "numericTextBox6";
      this.clipDwellTextBox.Size = new System.Drawing.Size(71, 20);
      this.clipDwellTextBox.TabIndex = 11;
      this.clipDwellTextBox.TextChanged += new System.EventHandler(this.OnValueChanged);
      //
      // checkBox1
      //
      this.useVisualThresholdCheckBox.AutoSize = true;
      this.useVisualThresholdCheckBox.Location = new System.Drawing.Point(9, 33);
      this.useVisualThresholdCheckBox.Name = "checkBox1";
      this.useVisualThresholdCheckBox.Size = new System.Drawing.Size(630, 17);
      this.useVisualThresholdCheckBox.TabIndex = 1;
      this.useVisualThresholdCheckBox.Text = "Use Visual not Sonar threshold for Clip Trapped penalty. When not checked, Clip Dwell/Look/NW Delta and Clip Movement Delta textboxes will activate.";
      this.useVisualThresholdCheckBox.UseVisualStyleBackColor = true;
      this.useVisualThresholdCheckBox.CheckedChanged += new System.EventHandler(this.OnUseVisualThresholdChanged);
      //
      // checkBox2
      //
      this.manipulateVisualCheckBox.AutoSize = true;
      this.manipulateVisualCheckBox.Location = new System.Drawing.Point(9, 10);
      this.manipulateVisualCheckBox.Name = "checkBox2";
      this.manipulateVisualCheckBox.Size = new System.Drawing.Size(158, 17);
      this.manipulateVisualCheckBox.TabIndex = 0;
      this.manipulateVisualCheckBox.Text = "Manipulate Visual Threshold";
      this.manipulateVisualCheckBox.UseVisualStyleBackColor = true;
      this.manipulateVisualCheckBox.CheckedChanged += new System.EventHandler(this.OnManipulateVisualChanged);
      //
      // tabPage9
      //
      this.sniffTabPage.Controls.Add(this.doubleDotCheckBox);
      this.sniffTabPage.Controls.Add(this.sniffMovementUnitLabel);
      this.sniffTabPage.Controls.Add(this.sniffVisualUnitLabel);
      this.sniffTabPage.Controls.Add(this.sniffMovementLabel);
      this.sniffTabPage.Controls.Add(this.sniffVisualLabel);
      this.sniffTabPage.Controls.Add(this.sniffDwellCheckBox);
      this.sniffTabPage.Controls.Add(this.sniffMovementTextBox);
      this.sniffTabPage.Controls.Add(this.sniffVisualTextBox);
      this.sniffTabPage.Location = new System.Drawing.Point(4, 22);
      this.sniffTabPage.Name = "tabPage9";
      this.sniffTabPage.Size = new System.Drawing.Size(731, 194);
      this.sniffTabPage.TabIndex = 3;
      this.sniffTabPage.Text = "Sniff (experimental)";
      this.sniffTabPage.UseVisualStyleBackColor = true;
      //
      // checkBox4
      //
      this.doubleDotCheckBox.AutoSize = true;
      this.doubleDotCheckBox.Location = new System.Drawing.Point(13, 61);
      this.doubleDotCheckBox.Name = "checkBox4";
      this.doubleDotCheckBox.Size = new System.Drawing.Size(126, 17);
      this.doubleDotCheckBox.TabIndex = 4;
      this.doubleDotCheckBox.Text = "Double Dot Threshold";
      this.doubleDotCheckBox.UseVisualStyleBackColor = true;
      this.doubleDotCheckBox.CheckedChanged += new System.EventHandler(this.OnDoubleDotChanged);
      //
      // label41
      //
      this.sniffMovementUnitLabel.AutoSize = true;
      this.sniffMovementUnitLabel.Location = new System.Drawing.Point(222, 81);
      this.sniffMovementUnitLabel.Name = "label41";
      this.sniffMovementUnitLabel.Size = new System.Drawing.Size(22, 13);
      this.sniffMovementUnitLabel.TabIndex = 7;
      this.sniffMovementUnitLabel.Text = "%SI";
      //
      // label42
      //
      this.sniffVisualUnitLabel.AutoSize = true;
      this.sniffVisualUnitLabel.Location = new System.Drawing.Point(222, 38);
      this.sniffVisualUnitLabel.Name = "label42";
      this.sniffVisualUnitLabel.Size = new System.Drawing.Size(22, 13);
      this.sniffVisualUnitLabel.TabIndex = 3;
      this.sniffVisualUnitLabel.Text = "%SI";
      //
      // label43
      //
      this.sniffMovementLabel.AutoSize = true;
      this.sniffMovementLabel.Location = new System.Drawing.Point(29, 81);
      this.sniffMovementLabel.Name = "label43";
      this.sniffMovementLabel.Size = new System.Drawing.Size(120, 13);
      this.sniffMovementLabel.TabIndex = 5;
      this.sniffMovementLabel.Text = "Sniff Movement (% SI)";
      //
      // label44
      //
      this.sniffVisualLabel.AutoSize = true;
      this.sniffVisualLabel.Location = new System.Drawing.Point(29, 38);
      this.sniffVisualLabel.Name = "label44";
      this.sniffVisualLabel.Size = new System.Drawing.Size(118, 13);
      this.sniffVisualLabel.TabIndex = 1;
      this.sniffVisualLabel.Text = "Sniff Visual (% Diagonal)";
      //
      // checkBox3
      //
      this.sniffDwellCheckBox.AutoSize = true;
      this.sniffDwellCheckBox.Location = new System.Drawing.Point(13, 17);
      this.sniffDwellCheckBox.Name = "checkBox3";
      this.sniffDwellCheckBox.Size = new System.Drawing.Size(124, 17);
      this.sniffDwellCheckBox.TabIndex = 0;
      this.sniffDwellCheckBox.Text = "Sniff Dwell Threshold";
      this.sniffDwellCheckBox.UseVisualStyleBackColor = true;
      this.sniffDwellCheckBox.CheckedChanged += new System.EventHandler(this.OnSniffDwellChanged);
      //
      // numericTextBox23
      //
      this.sniffMovementTextBox.Enabled = false;
      this.sniffMovementTextBox.Location = new System.Drawing.Point(153, 78);
      this.sniffMovementTextBox.Name = "numericTextBox23";
      this.sniffMovementTextBox.Size = new System.Drawing.Size(63, 20);
      this.sniffMovementTextBox.TabIndex = 6;
      this.sniffMovementTextBox.TextChanged += new System.EventHandler(this.OnValueChanged);
      //
      // numericTextBox24
      //
      this.sniffVisualTextBox.Enabled = false;
      this.sniffVisualTextBox.Location = new System.Drawing.Point(153, 35);
      this.sniffVisualTextBox.Name = "numericTextBox24";
      this.sniffVisualTextBox.Size = new System.Drawing.Size(63, 20);
      this.sniffVisualTextBox.TabIndex = 2;
      this.sniffVisualTextBox.TextChanged += new System.EventHandler(this.OnValueChanged);
      //
      // tabPage1
      //
      this.playerTabPage.Controls.Add(this.playerTableLayoutPanel);
      this.playerTabPage.Location = new System.Drawing.Point(4, 22);
      this.playerTabPage.Name = "tabPage1";
      this.playerTabPage.Size = new System.Drawing.Size(731, 194);
      this.playerTabPage.TabIndex = 4;
      this.playerTabPage.Text = "Player/Plateau (experimental)";
      this.playerTabPage.UseVisualStyleBackColor = true;
      //
      // tableLayoutPanel1
      //
      this.playerTableLayoutPanel.ColumnCount = 6;
      this.playerTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.playerTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
      this.playerTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
      this.playerTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
      this.playerTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
      this.playerTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 58F));
      this.playerTableLayoutPanel.Controls.Add(this.matrixCornerLabel, 0, 0);
      this.playerTableLayoutPanel.Controls.Add(this.rowSmallLabel, 0, 1);
      this.playerTableLayoutPanel.Controls.Add(this.columnSmallLabel, 1, 0);
      this.playerTableLayoutPanel.Controls.Add(this.rowTinyLabel, 0, 2);
      this.playerTableLayoutPanel.Controls.Add(this.columnTinyLabel, 2, 0);
      this.playerTableLayoutPanel.Controls.Add(this.rowSisrLabel, 0, 3);
      this.playerTableLayoutPanel.Controls.Add(this.columnSisrLabel, 3, 0);
      this.playerTableLayoutPanel.Controls.Add(this.rowSimultaneousLabel, 0, 4);
      this.playerTableLayoutPanel.Controls.Add(this.columnSimultaneousLabel, 4, 0);
      this.playerTableLayoutPanel.Controls.Add(this.cell11TextBox, 1, 1);
      this.playerTableLayoutPanel.Controls.Add(this.cell21TextBox, 1, 2);
      this.playerTableLayoutPanel.Controls.Add(this.cell31TextBox, 1, 3);
      this.playerTableLayoutPanel.Controls.Add(this.cell41TextBox, 1, 4);
      this.playerTableLayoutPanel.Controls.Add(this.cell12TextBox, 2, 1);
      this.playerTableLayoutPanel.Controls.Add(this.cell22TextBox, 2, 2);
      this.playerTableLayoutPanel.Controls.Add(this.cell32TextBox, 2, 3);
      this.playerTableLayoutPanel.Controls.Add(this.cell42TextBox, 2, 4);
      this.playerTableLayoutPanel.Controls.Add(this.cell43TextBox, 3, 4);
      this.playerTableLayoutPanel.Controls.Add(this.cell33TextBox, 3, 3);
      this.playerTableLayoutPanel.Controls.Add(this.cell23TextBox, 3, 2);
      this.playerTableLayoutPanel.Controls.Add(this.cell13TextBox, 3, 1);
      this.playerTableLayoutPanel.Controls.Add(this.cell14TextBox, 4, 1);
      this.playerTableLayoutPanel.Controls.Add(this.cell24TextBox, 4, 2);
      this.playerTableLayoutPanel.Controls.Add(this.cell34TextBox, 4, 3);
      this.playerTableLayoutPanel.Controls.Add(this.cell44TextBox, 4, 4);
      this.playerTableLayoutPanel.Location = new System.Drawing.Point(3, 5);
      this.playerTableLayoutPanel.Name = "tableLayoutPanel1";
      this.playerTableLayoutPanel.RowCount = 6;
      this.playerTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.playerTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.playerTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.playerTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.playerTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.playerTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.playerTableLayoutPanel.Size = new System.Drawing.Size(436, 182);
      this.playerTableLayoutPanel.TabIndex = 0;
      //
      // label49
      //
      this.matrixCornerLabel.Anchor = (AnchorStyles)(AnchorStyles.Left);
      this.matrixCornerLabel.AutoSize = true;
      this.matrixCornerLabel.Location = new System.Drawing.Point(3, 6);
      this.matrixCornerLabel.Name = "label49";
      this.matrixCornerLabel.Size = new System.Drawing.Size(48, 13);
      this.matrixCornerLabel.TabIndex = 0;
      this.matrixCornerLabel.Text = "Medium";
      //
      // label50
      //
      this.rowSmallLabel.Anchor = AnchorStyles.Left;
      this.rowSmallLabel.AutoSize = true;
      this.rowSmallLabel.Location = new System.Drawing.Point(3, 35);
      this.rowSmallLabel.Name = "label50";
      this.rowSmallLabel.Size = new System.Drawing.Size(36, 13);
      this.rowSmallLabel.TabIndex = 5;
      this.rowSmallLabel.Text = "Small";
      //
      // label51
      //
      this.columnSmallLabel.Anchor = AnchorStyles.Left;
      this.columnSmallLabel.AutoSize = true;
      this.columnSmallLabel.Location = new System.Drawing.Point(101, 6);
      this.columnSmallLabel.Name = "label51";
      this.columnSmallLabel.Size = new System.Drawing.Size(36, 13);
      this.columnSmallLabel.TabIndex = 1;
      this.columnSmallLabel.Text = "Small";
      //
      // label52
      //
      this.rowTinyLabel.Anchor = (AnchorStyles.Left);
      this.rowTinyLabel.AutoSize = true;
      this.rowTinyLabel.Location = new System.Drawing.Point(3, 67);
      this.rowTinyLabel.Name = "label52";
      this.rowTinyLabel.Size = new System.Drawing.Size(69, 13);
      this.rowTinyLabel.TabIndex = 10;
      this.rowTinyLabel.Text = "Tiny Rodent";
      //
      // label53
      //
      this.columnTinyLabel.Anchor = (AnchorStyles.Left);
      this.columnTinyLabel.AutoSize = true;
      this.columnTinyLabel.Location = new System.Drawing.Point(171, 0);
      this.columnTinyLabel.Name = "label53";
      this.columnTinyLabel.Size = new System.Drawing.Size(40, 26);
      this.columnTinyLabel.TabIndex = 2;
      this.columnTinyLabel.Text = "Tiny Rodent";
      //
      // label54
      //
      this.rowSisrLabel.Anchor = (AnchorStyles.Left);
      this.rowSisrLabel.AutoSize = true;
      this.rowSisrLabel.Location = new System.Drawing.Point(3, 99);
      this.rowSisrLabel.Name = "label54";
      this.rowSisrLabel.Size = new System.Drawing.Size(32, 13);
      this.rowSisrLabel.TabIndex = 15;
      this.rowSisrLabel.Text = "SISR";
      //
      // label55
      //
      this.columnSisrLabel.Anchor = (AnchorStyles.Left);
      this.columnSisrLabel.AutoSize = true;
      this.columnSisrLabel.Location = new System.Drawing.Point(241, 6);
      this.columnSisrLabel.Name = "label55";
      this.columnSisrLabel.Size = new System.Drawing.Size(32, 13);
      this.columnSisrLabel.TabIndex = 3;
      this.columnSisrLabel.Text = "SISR";
      //
      // label56
      //
      this.rowSimultaneousLabel.Anchor = (AnchorStyles.Left);
      this.rowSimultaneousLabel.AutoSize = true;
      this.rowSimultaneousLabel.Location = new System.Drawing.Point(3, 131);
      this.rowSimultaneousLabel.Name = "label56";
      this.rowSimultaneousLabel.Size = new System.Drawing.Size(92, 13);
      this.rowSimultaneousLabel.TabIndex = 20;
      this.rowSimultaneousLabel.Text = "Simultaneous Dark";
      //
      // label57
      //
      this.columnSimultaneousLabel.Anchor = (AnchorStyles.Left);
      this.columnSimultaneousLabel.AutoSize = true;
      this.columnSimultaneousLabel.Location = new System.Drawing.Point(311, 0);
      this.columnSimultaneousLabel.Name = "label57";
      this.columnSimultaneousLabel.Size = new System.Drawing.Size(62, 26);
      this.columnSimultaneousLabel.TabIndex = 4;
      this.columnSimultaneousLabel.Text = "Simultaneous Dark";
      //
      // numericTextBox35
      //
      this.cell11TextBox.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
      this.cell11TextBox.Location = new System.Drawing.Point(104, 32);
      this.cell11TextBox.Margin = new System.Windows.Forms.Padding(6);
      this.cell11TextBox.Name = "numericTextBox35";
      this.cell11TextBox.ReadOnly = true;
      this.cell11TextBox.Size = new System.Drawing.Size(58, 20);
      this.cell11TextBox.TabIndex = 6;
      this.cell11TextBox.Text = "0.00";
      this.cell11TextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      //
      // numericTextBox36
      //
      this.cell21TextBox.Anchor = (AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right));
      this.cell21TextBox.Location = new System.Drawing.Point(104, 64);
      this.cell21TextBox.Margin = new System.Windows.Forms.Padding(6);
      this.cell21TextBox.Name = "numericTextBox36";
      this.cell21TextBox.Size = new System.Drawing.Size(58, 20);
      this.cell21TextBox.TabIndex = 11;
      this.cell21TextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.cell21TextBox.TextChanged += new System.EventHandler(this.OnValueChanged);
      //
      // numericTextBox37
      //
      this.cell31TextBox.Anchor = (AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right));
      this.cell31TextBox.Location = new System.Drawing.Point(104, 96);
      this.cell31TextBox.Margin = new System.Windows.Forms.Padding(6);
      this.cell31TextBox.Name = "numericTextBox37";
      this.cell31TextBox.Size = new System.Drawing.Size(58, 20);
      this.cell31TextBox.TabIndex = 16;
      this.cell31TextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.cell31TextBox.TextChanged += new System.EventHandler(this.OnValueChanged);
      //
      // numericTextBox38
      //
      this.cell41TextBox.Anchor = ((AnchorStyles.Left | AnchorStyles.Right));
      this.cell41TextBox.Location = new System.Drawing.Point(104, 128);
      this.cell41TextBox.Margin = new System.Windows.Forms.Padding(6);
      this.cell41TextBox.Name = "numericTextBox38";
      this.cell41TextBox.Size = new System.Drawing.Size(58, 20);
      this.cell41TextBox.TabIndex = 21;
      this.cell41TextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.cell41TextBox.TextChanged += new System.EventHandler(this.OnValueChanged);
      //
      // numericTextBox39
      //
      this.cell12TextBox.Anchor = (AnchorStyles.Left | AnchorStyles.Right);
      this.cell12TextBox.Location = new System.Drawing.Point(174, 32);
      this.cell12TextBox.Margin = new System.Windows.Forms.Padding(6);
      this.cell12TextBox.Name = "numericTextBox39";
      this.cell12TextBox.Size = new System.Drawing.Size(58, 20);
      this.cell12TextBox.TabIndex = 7;
      this.cell12TextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.cell12TextBox.TextChanged += new System.EventHandler(this.OnValueChanged);
      //
      // numericTextBox40
      //
      this.cell22TextBox.Anchor = (AnchorStyles.Left | AnchorStyles.Right);
      this.cell22TextBox.Location = new System.Drawing.Point(174, 64);
      this.cell22TextBox.Margin = new System.Windows.Forms.Padding(6);
      this.cell22TextBox.Name = "numericTextBox40";
      this.cell22TextBox.ReadOnly = true;
      this.cell22TextBox.Size = new System.Drawing.Size(58, 20);
      this.cell22TextBox.TabIndex = 12;
      this.cell22TextBox.Text = "0.00";
      this.cell22TextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      //
      // numericTextBox41
      //
      this.cell32TextBox.Anchor = (AnchorStyles.Left | AnchorStyles.Right);
      this.cell32TextBox.Location = new System.Drawing.Point(174, 96);
      this.cell32TextBox.Margin = new System.Windows.Forms.Padding(6);
      this.cell32TextBox.Name = "numericTextBox41";
      this.cell32TextBox.Size = new System.Drawing.Size(58, 20);
      this.cell32TextBox.TabIndex = 17;
      this.cell32TextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.cell32TextBox.TextChanged += new System.EventHandler(this.OnValueChanged);
      //
      // numericTextBox42
      //
      this.cell42TextBox.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
      this.cell42TextBox.Location = new System.Drawing.Point(174, 128);
      this.cell42TextBox.Margin = new System.Windows.Forms.Padding(6);
      this.cell42TextBox.Name = "numericTextBox42";
      this.cell42TextBox.Size = new System.Drawing.Size(58, 20);
      this.cell42TextBox.TabIndex = 22;
      this.cell42TextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.cell42TextBox.TextChanged += new System.EventHandler(this.OnValueChanged);
      //
      // numericTextBox43
      //
      this.cell43TextBox.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
      this.cell43TextBox.Location = new System.Drawing.Point(244, 128);
      this.cell43TextBox.Margin = new System.Windows.Forms.Padding(6);
      this.cell43TextBox.Name = "numericTextBox43";
      this.cell43TextBox.Size = new System.Drawing.Size(58, 20);
      this.cell43TextBox.TabIndex = 23;
      this.cell43TextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.cell43TextBox.TextChanged += new System.EventHandler(this.OnValueChanged);
      //
      // numericTextBox44
      //
      this.cell33TextBox.Anchor = (AnchorStyles.Left | AnchorStyles.Right);
      this.cell33TextBox.Location = new System.Drawing.Point(244, 96);
      this.cell33TextBox.Margin = new System.Windows.Forms.Padding(6);
      this.cell33TextBox.Name = "numericTextBox44";
      this.cell33TextBox.ReadOnly = true;
      this.cell33TextBox.Size = new System.Drawing.Size(58, 20);
      this.cell33TextBox.TabIndex = 18;
      this.cell33TextBox.Text = "0.00";
      this.cell33TextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      //
      // numericTextBox45
      //
      this.cell23TextBox.Anchor = (AnchorStyles.Left | AnchorStyles.Right);
      this.cell23TextBox.Location = new System.Drawing.Point(244, 64);
      this.cell23TextBox.Margin = new System.Windows.Forms.Padding(6);
      this.cell23TextBox.Name = "numericTextBox45";
      this.cell23TextBox.Size = new System.Drawing.Size(58, 20);
      this.cell23TextBox.TabIndex = 13;
      this.cell23TextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.cell23TextBox.TextChanged += new System.EventHandler(this.OnValueChanged);
      //
      // numericTextBox46
      //
      this.cell13TextBox.Anchor = (AnchorStyles.Left | AnchorStyles.Right);
      this.cell13TextBox.Location = new System.Drawing.Point(244, 32);
      this.cell13TextBox.Margin = new System.Windows.Forms.Padding(6);
      this.cell13TextBox.Name = "numericTextBox46";
      this.cell13TextBox.Size = new System.Drawing.Size(58, 20);
      this.cell13TextBox.TabIndex = 8;
      this.cell13TextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.cell13TextBox.TextChanged += new System.EventHandler(this.OnValueChanged);
      //
      // numericTextBox47
      //
      this.cell14TextBox.Anchor = (AnchorStyles.Left | AnchorStyles.Right);
      this.cell14TextBox.Location = new System.Drawing.Point(314, 32);
      this.cell14TextBox.Margin = new System.Windows.Forms.Padding(6);
      this.cell14TextBox.Name = "numericTextBox47";
      this.cell14TextBox.Size = new System.Drawing.Size(58, 20);
      this.cell14TextBox.TabIndex = 9;
      this.cell14TextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.cell14TextBox.TextChanged += new System.EventHandler(this.OnValueChanged);
      //
      // numericTextBox48
      //
      this.cell24TextBox.Anchor = (AnchorStyles.Left | AnchorStyles.Right);
      this.cell24TextBox.Location = new System.Drawing.Point(314, 64);
      this.cell24TextBox.Margin = new System.Windows.Forms.Padding(6);
      this.cell24TextBox.Name = "numericTextBox48";
      this.cell24TextBox.Size = new System.Drawing.Size(58, 20);
      this.cell24TextBox.TabIndex = 14;
      this.cell24TextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.cell24TextBox.TextChanged += new System.EventHandler(this.OnValueChanged);
      //
      // numericTextBox49
      //
      this.cell34TextBox.Anchor = (AnchorStyles.Left | AnchorStyles.Right);
      this.cell34TextBox.Location = new System.Drawing.Point(314, 96);
      this.cell34TextBox.Margin = new System.Windows.Forms.Padding(6);
      this.cell34TextBox.Name = "numericTextBox49";
      this.cell34TextBox.Size = new System.Drawing.Size(58, 20);
      this.cell34TextBox.TabIndex = 19;
      this.cell34TextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.cell34TextBox.TextChanged += new System.EventHandler(this.OnValueChanged);
      //
      // numericTextBox50
      //
      this.cell44TextBox.Anchor = (AnchorStyles.Left | AnchorStyles.Right);
      this.cell44TextBox.Location = new System.Drawing.Point(314, 128);
      this.cell44TextBox.Margin = new System.Windows.Forms.Padding(6);
      this.cell44TextBox.Name = "numericTextBox50";
      this.cell44TextBox.ReadOnly = true;
      this.cell44TextBox.Size = new System.Drawing.Size(58, 20);
      this.cell44TextBox.TabIndex = 24;
      this.cell44TextBox.Text = "0.00";
      this.cell44TextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      //
      // tabPage2
      //
      this.directionalityTabPage.Controls.Add(this.scentIndexGroupBox);
      this.directionalityTabPage.Controls.Add(this.movePathGroupBox);
      this.directionalityTabPage.Location = new System.Drawing.Point(4, 22);
      this.directionalityTabPage.Name = "tabPage2";
      this.directionalityTabPage.Size = new System.Drawing.Size(731, 194);
      this.directionalityTabPage.TabIndex = 2;
      this.directionalityTabPage.Text = "Directionality";
      this.directionalityTabPage.UseVisualStyleBackColor = true;
      //
      // groupBox2
      //
      this.scentIndexGroupBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                  | AnchorStyles.Right)));
      this.scentIndexGroupBox.Controls.Add(this.scentIndexTableLayoutPanel);
      this.scentIndexGroupBox.Location = new System.Drawing.Point(254, 12);
      this.scentIndexGroupBox.Name = "groupBox2";
      this.scentIndexGroupBox.Size = new System.Drawing.Size(304, 107);
      this.scentIndexGroupBox.TabIndex = 1;
      this.scentIndexGroupBox.TabStop = false;
      this.scentIndexGroupBox.Text = "Scent Index (SI) > Diagonal";
      //
      // tableLayoutPanel2
      //
      this.scentIndexTableLayoutPanel.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                  | AnchorStyles.Left)
                  | AnchorStyles.Right)));
      this.scentIndexTableLayoutPanel.ColumnCount = 3;
      this.scentIndexTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.scentIndexTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.scentIndexTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.scentIndexTableLayoutPanel.Controls.Add(this.ignoreLowLabel, 0, 0);
      this.scentIndexTableLayoutPanel.Controls.Add(this.ignoreLowTextBox, 1, 0);
      this.scentIndexTableLayoutPanel.Controls.Add(this.ignoreLowUnitLabel, 2, 0);
      this.scentIndexTableLayoutPanel.Controls.Add(this.lowDirectionalityLabel, 0, 1);
      this.scentIndexTableLayoutPanel.Controls.Add(this.lowDirectionalityTextBox, 1, 1);
      this.scentIndexTableLayoutPanel.Controls.Add(this.lowDirectionalityUnitLabel, 2, 1);
      this.scentIndexTableLayoutPanel.Controls.Add(this.settingChangeLabel, 0, 2);
      this.scentIndexTableLayoutPanel.Controls.Add(this.settingChangeTextBox, 1, 2);
      this.scentIndexTableLayoutPanel.Controls.Add(this.settingChangeUnitLabel, 2, 2);
      this.scentIndexTableLayoutPanel.Location = new System.Drawing.Point(6, 19);
      this.scentIndexTableLayoutPanel.Name = "tableLayoutPanel2";
      this.scentIndexTableLayoutPanel.RowCount = 4;
      this.scentIndexTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.scentIndexTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.scentIndexTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.scentIndexTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.scentIndexTableLayoutPanel.Size = new System.Drawing.Size(292, 82);
      this.scentIndexTableLayoutPanel.TabIndex = 0;
      //
      // label39
      //
      this.ignoreLowLabel.Anchor = AnchorStyles.Right;
      this.ignoreLowLabel.AutoSize = true;
      this.ignoreLowLabel.Location = new System.Drawing.Point(36, 6);
      this.ignoreLowLabel.Name = "label39";
      this.ignoreLowLabel.Size = new System.Drawing.Size(152, 13);
      this.ignoreLowLabel.TabIndex = 0;
      this.ignoreLowLabel.Text = "Ignore Low SI Voting Periods";
      //
      // numericTextBox9
      //
      this.ignoreLowTextBox.Anchor = AnchorStyles.Left;
      this.ignoreLowTextBox.Location = new System.Drawing.Point(194, 3);
      this.ignoreLowTextBox.Name = "numericTextBox9";
      this.ignoreLowTextBox.Size = new System.Drawing.Size(47, 20);
      this.ignoreLowTextBox.TabIndex = 1;
      this.ignoreLowTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.ignoreLowTextBox.TextChanged += new System.EventHandler(this.OnValueChanged);
      //
      // label40
      //
      this.ignoreLowUnitLabel.Anchor = AnchorStyles.Left;
      this.ignoreLowUnitLabel.AutoSize = true;
      this.ignoreLowUnitLabel.Location = new System.Drawing.Point(247, 6);
      this.ignoreLowUnitLabel.Name = "label40";
      this.ignoreLowUnitLabel.Size = new System.Drawing.Size(15, 13);
      this.ignoreLowUnitLabel.TabIndex = 2;
      this.ignoreLowUnitLabel.Text = "%";
      //
      // label45
      //
      this.lowDirectionalityLabel.Anchor = AnchorStyles.Right;
      this.lowDirectionalityLabel.AutoSize = true;
      this.lowDirectionalityLabel.Location = new System.Drawing.Point(3, 32);
      this.lowDirectionalityLabel.Name = "label45";
      this.lowDirectionalityLabel.Size = new System.Drawing.Size(185, 13);
      this.lowDirectionalityLabel.TabIndex = 3;
      this.lowDirectionalityLabel.Text = "Low Directionality Ignore Percent";
      //
      // numericTextBox16
      //
      this.lowDirectionalityTextBox.Anchor = AnchorStyles.Left;
      this.lowDirectionalityTextBox.Location = new System.Drawing.Point(194, 29);
      this.lowDirectionalityTextBox.Name = "numericTextBox16";
      this.lowDirectionalityTextBox.Size = new System.Drawing.Size(47, 20);
      this.lowDirectionalityTextBox.TabIndex = 4;
      this.lowDirectionalityTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.lowDirectionalityTextBox.TextChanged += new System.EventHandler(this.OnValueChanged);
      //
      // label46
      //
      this.lowDirectionalityUnitLabel.Anchor = AnchorStyles.Left;
      this.lowDirectionalityUnitLabel.AutoSize = true;
      this.lowDirectionalityUnitLabel.Location = new System.Drawing.Point(247, 32);
      this.lowDirectionalityUnitLabel.Name = "label46";
      this.lowDirectionalityUnitLabel.Size = new System.Drawing.Size(15, 13);
      this.lowDirectionalityUnitLabel.TabIndex = 5;
      this.lowDirectionalityUnitLabel.Text = "%";
      //
      // label47
      //
      this.settingChangeLabel.Anchor = AnchorStyles.Right;
      this.settingChangeLabel.AutoSize = true;
      this.settingChangeLabel.Location = new System.Drawing.Point(62, 58);
      this.settingChangeLabel.Name = "label47";
      this.settingChangeLabel.Size = new System.Drawing.Size(126, 13);
      this.settingChangeLabel.TabIndex = 6;
      this.settingChangeLabel.Text = "Setting Change Percent";
      //
      // numericTextBox17
      //
      this.settingChangeTextBox.Anchor = AnchorStyles.Left;
      this.settingChangeTextBox.Location = new System.Drawing.Point(194, 55);
      this.settingChangeTextBox.Name = "numericTextBox17";
      this.settingChangeTextBox.Size = new System.Drawing.Size(47, 20);
      this.settingChangeTextBox.TabIndex = 7;
      this.settingChangeTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.settingChangeTextBox.TextChanged += new System.EventHandler(this.OnValueChanged);
      //
      // label48
      //
      this.settingChangeUnitLabel.Anchor = AnchorStyles.Left;
      this.settingChangeUnitLabel.AutoSize = true;
      this.settingChangeUnitLabel.Location = new System.Drawing.Point(247, 58);
      this.settingChangeUnitLabel.Name = "label48";
      this.settingChangeUnitLabel.Size = new System.Drawing.Size(15, 13);
      this.settingChangeUnitLabel.TabIndex = 8;
      this.settingChangeUnitLabel.Text = "%";
      //
      // groupBox1
      //
      this.movePathGroupBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                  | AnchorStyles.Right)));
      this.movePathGroupBox.Controls.Add(this.movePathTableLayoutPanel);
      this.movePathGroupBox.Location = new System.Drawing.Point(13, 12);
      this.movePathGroupBox.Name = "groupBox1";
      this.movePathGroupBox.Size = new System.Drawing.Size(235, 107);
      this.movePathGroupBox.TabIndex = 0;
      this.movePathGroupBox.TabStop = false;
      this.movePathGroupBox.Text = "Move Path Area";
      //
      // tableLayoutPanel3
      //
      this.movePathTableLayoutPanel.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                  | AnchorStyles.Left)
                  | AnchorStyles.Right)));
      this.movePathTableLayoutPanel.ColumnCount = 5;
      this.movePathTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.movePathTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.movePathTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.movePathTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.movePathTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.movePathTableLayoutPanel.Controls.Add(this.pathWidthLabel, 0, 0);
      this.movePathTableLayoutPanel.Controls.Add(this.pathWidthTextBox, 1, 0);
      this.movePathTableLayoutPanel.Controls.Add(this.pathWidthUnitLabel, 2, 0);
      this.movePathTableLayoutPanel.Controls.Add(this.pathWidthSecondsTextBox, 3, 0);
      this.movePathTableLayoutPanel.Controls.Add(this.pathWidthSecondsLabel, 4, 0);
      this.movePathTableLayoutPanel.Controls.Add(this.pathHeightLabel, 0, 1);
      this.movePathTableLayoutPanel.Controls.Add(this.pathHeightTextBox, 1, 1);
      this.movePathTableLayoutPanel.Controls.Add(this.pathHeightUnitLabel, 2, 1);
      this.movePathTableLayoutPanel.Controls.Add(this.pathHeightSecondsTextBox, 3, 1);
      this.movePathTableLayoutPanel.Controls.Add(this.pathHeightSecondsLabel, 4, 1);
      this.movePathTableLayoutPanel.Location = new System.Drawing.Point(6, 19);
      this.movePathTableLayoutPanel.Name = "tableLayoutPanel3";
      this.movePathTableLayoutPanel.RowCount = 3;
      this.movePathTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.movePathTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.movePathTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this.movePathTableLayoutPanel.Size = new System.Drawing.Size(223, 82);
      this.movePathTableLayoutPanel.TabIndex = 0;
      //
      // label58
      //
      this.pathWidthLabel.Anchor = AnchorStyles.Right;
      this.pathWidthLabel.AutoSize = true;
      this.pathWidthLabel.Location = new System.Drawing.Point(6, 6);
      this.pathWidthLabel.Name = "label58";
      this.pathWidthLabel.Size = new System.Drawing.Size(35, 13);
      this.pathWidthLabel.TabIndex = 0;
      this.pathWidthLabel.Text = "Width";
      //
      // numericTextBox8
      //
      this.pathWidthTextBox.Anchor = AnchorStyles.Left;
      this.pathWidthTextBox.Location = new System.Drawing.Point(47, 3);
      this.pathWidthTextBox.Name = "numericTextBox8";
      this.pathWidthTextBox.Size = new System.Drawing.Size(47, 20);
      this.pathWidthTextBox.TabIndex = 1;
      this.pathWidthTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.pathWidthTextBox.TextChanged += new System.EventHandler(this.OnValueChanged);
      //
      // label59
      //
      this.pathWidthUnitLabel.Anchor = AnchorStyles.Left;
      this.pathWidthUnitLabel.AutoSize = true;
      this.pathWidthUnitLabel.Location = new System.Drawing.Point(100, 6);
      this.pathWidthUnitLabel.Name = "label59";
      this.pathWidthUnitLabel.Size = new System.Drawing.Size(16, 13);
      this.pathWidthUnitLabel.TabIndex = 2;
      this.pathWidthUnitLabel.Text = "cm";
      //
      // numericTextBox6
      //
      this.pathWidthSecondsTextBox.Anchor = AnchorStyles.Left;
      this.pathWidthSecondsTextBox.Location = new System.Drawing.Point(122, 3);
      this.pathWidthSecondsTextBox.Name = "numericTextBox6";
      this.pathWidthSecondsTextBox.Size = new System.Drawing.Size(47, 20);
      this.pathWidthSecondsTextBox.TabIndex = 3;
      this.pathWidthSecondsTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.pathWidthSecondsTextBox.TextChanged += new System.EventHandler(this.OnValueChanged);
      //
      // label60
      //
      this.pathWidthSecondsLabel.Anchor = AnchorStyles.Left;
      this.pathWidthSecondsLabel.AutoSize = true;
      this.pathWidthSecondsLabel.Location = new System.Drawing.Point(175, 6);
      this.pathWidthSecondsLabel.Name = "label60";
      this.pathWidthSecondsLabel.Size = new System.Drawing.Size(20, 13);
      this.pathWidthSecondsLabel.TabIndex = 4;
      this.pathWidthSecondsLabel.Text = "sec";
      //
      // label61
      //
      this.pathHeightLabel.Anchor = AnchorStyles.Right;
      this.pathHeightLabel.AutoSize = true;
      this.pathHeightLabel.Location = new System.Drawing.Point(3, 32);
      this.pathHeightLabel.Name = "label61";
      this.pathHeightLabel.Size = new System.Drawing.Size(38, 13);
      this.pathHeightLabel.TabIndex = 5;
      this.pathHeightLabel.Text = "Height";
      //
      // numericTextBox7
      //
      this.pathHeightTextBox.Anchor = AnchorStyles.Left;
      this.pathHeightTextBox.Location = new System.Drawing.Point(47, 29);
      this.pathHeightTextBox.Name = "numericTextBox7";
      this.pathHeightTextBox.Size = new System.Drawing.Size(47, 20);
      this.pathHeightTextBox.TabIndex = 6;
      this.pathHeightTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.pathHeightTextBox.TextChanged += new System.EventHandler(this.OnValueChanged);
      //
      // label62
      //
      this.pathHeightUnitLabel.Anchor = AnchorStyles.Left;
      this.pathHeightUnitLabel.AutoSize = true;
      this.pathHeightUnitLabel.Location = new System.Drawing.Point(100, 32);
      this.pathHeightUnitLabel.Name = "label62";
      this.pathHeightUnitLabel.Size = new System.Drawing.Size(16, 13);
      this.pathHeightUnitLabel.TabIndex = 7;
      this.pathHeightUnitLabel.Text = "cm";
      //
      // numericTextBox5
      //
      this.pathHeightSecondsTextBox.Anchor = AnchorStyles.Left;
      this.pathHeightSecondsTextBox.Location = new System.Drawing.Point(122, 29);
      this.pathHeightSecondsTextBox.Name = "numericTextBox5";
      this.pathHeightSecondsTextBox.Size = new System.Drawing.Size(47, 20);
      this.pathHeightSecondsTextBox.TabIndex = 8;
      this.pathHeightSecondsTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.pathHeightSecondsTextBox.TextChanged += new System.EventHandler(this.OnValueChanged);
      //
      // label63
      //
      this.pathHeightSecondsLabel.Anchor = AnchorStyles.Left;
      this.pathHeightSecondsLabel.AutoSize = true;
      this.pathHeightSecondsLabel.Location = new System.Drawing.Point(175, 32);
      this.pathHeightSecondsLabel.Name = "label63";
      this.pathHeightSecondsLabel.Size = new System.Drawing.Size(20, 13);
      this.pathHeightSecondsLabel.TabIndex = 9;
      this.pathHeightSecondsLabel.Text = "sec";
      //
      // flowLayoutPanel4
      //
      this.maxAreaPanel.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                  | AnchorStyles.Left)
                  | AnchorStyles.Right)));
      this.maxAreaPanel.Controls.Add(this.maxAreaTextBox);
      this.maxAreaPanel.Controls.Add(this.maxAreaUnitLabel);
      this.maxAreaPanel.Location = new System.Drawing.Point(111, 135);
      this.maxAreaPanel.Margin = new System.Windows.Forms.Padding(0);
      this.maxAreaPanel.Name = "flowLayoutPanel4";
      this.maxAreaPanel.Size = new System.Drawing.Size(303, 30);
      this.maxAreaPanel.TabIndex = 15;
      //
      // numericTextBox1
      //
      this.maxAreaTextBox.Anchor = AnchorStyles.Left;
      this.maxAreaTextBox.Location = new System.Drawing.Point(3, 3);
      this.maxAreaTextBox.Name = "numericTextBox1";
      this.maxAreaTextBox.Size = new System.Drawing.Size(100, 20);
      this.maxAreaTextBox.TabIndex = 11;
      //
      // label1
      //
      this.maxAreaUnitLabel.Anchor = AnchorStyles.Left;
      this.maxAreaUnitLabel.AutoSize = true;
      this.maxAreaUnitLabel.Location = new System.Drawing.Point(109, 6);
      this.maxAreaUnitLabel.Name = "label1";
      this.maxAreaUnitLabel.Size = new System.Drawing.Size(40, 13);
      this.maxAreaUnitLabel.TabIndex = 12;
      this.maxAreaUnitLabel.Text = "voxels";
      //
      // RodentScoring2PropertyPage
      //
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this.tabControl);
      this.Name = "RodentScoring2PropertyPage";
      this.Size = new System.Drawing.Size(750, 226);
      this.Load += new EventHandler(this.OnPageLoad);
      this.tabControl.ResumeLayout(false);
      this.scoringTabPage.ResumeLayout(false);
      this.scoringTableLayoutPanel.ResumeLayout(false);
      this.scoringTableLayoutPanel.PerformLayout();
      this.manipulationTabPage.ResumeLayout(false);
      this.manipulationTabPage.PerformLayout();
      this.manipulationTableLayoutPanel.ResumeLayout(false);
      this.manipulationTableLayoutPanel.PerformLayout();
      this.sniffTabPage.ResumeLayout(false);
      this.sniffTabPage.PerformLayout();
      this.playerTabPage.ResumeLayout(false);
      this.playerTableLayoutPanel.ResumeLayout(false);
      this.playerTableLayoutPanel.PerformLayout();
      this.directionalityTabPage.ResumeLayout(false);
      this.scentIndexGroupBox.ResumeLayout(false);
      this.scentIndexTableLayoutPanel.ResumeLayout(false);
      this.scentIndexTableLayoutPanel.PerformLayout();
      this.movePathGroupBox.ResumeLayout(false);
      this.movePathTableLayoutPanel.ResumeLayout(false);
      this.movePathTableLayoutPanel.PerformLayout();
      this.maxAreaPanel.ResumeLayout(false);
      this.maxAreaPanel.PerformLayout();
      this.ResumeLayout(false);
    }
  }
}
