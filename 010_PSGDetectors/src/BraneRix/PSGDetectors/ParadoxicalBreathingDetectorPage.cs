using System;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.CommonStrings;
using BraneRix.UI.Forms.Controls;

namespace BraneRix.PSGDetectors
{
  /// <summary>
  /// Describes the user control for a paradoxical breathing detector.
  /// </summary>
  public partial class ParadoxicalBreathingDetectorPage : UserControl, ITaskControl, ITaskPaneActions
  {
    #region Fields 

    ParadoxicalBreathingDetectorSettings settings;
    IWorkspace _workspace;

    /// <summary>
    /// Raised when the DataSource Changes
    /// </summary>
    EventHandler _dataSourceChanged;
    #endregion

    

    /// <summary>
    /// Initializes a new instance of the <see cref="ParadoxicalBreathingDetectorPage"/> class.
    /// </summary>
    public ParadoxicalBreathingDetectorPage()
    {
      InitializeComponent();

      // The designer sets English text; these lines replace it with localized strings. The "%"
      // label is left as designed.
      detectorGroup.Text = Strings.Analysis_ParadoxicalBreathing;
      thresholdLabel.Text = Strings.Analysis_Threshold;
      minDurationLabel.Text = Strings.Analysis_PLM_MinimumDuration;
      joinIntervalLabel.Text = Strings.Analysis_PLM_JoinInterval;
      seconds_label2.Text = Strings.seconds;
      seconds_label0.Text = Strings.seconds;
      
    }

    /// <summary>
    /// Raised when the DataSource Changes
    /// </summary>
    public event EventHandler DataSourceChanged
    {
      add { _dataSourceChanged += value; }
      remove { _dataSourceChanged -= value; }
    }

    #region ITaskControl Members
    /// <summary>
    /// Allows to do cleanup in the task control before it is closed.
    /// </summary>
    /// <returns>True if the control can be closed.</returns>
    public bool Closing()
    {
      return true;
    }

    /// <summary>
    /// Sets setting properties
    /// </summary>
    public void Apply()
    {
      // Each box is parsed on its own. Text that does not parse leaves that setting at its
      // previous value instead of throwing.
      if (settings != null)
      {
        double value;
        // The invariant culture is used for parsing, while UpdateUI writes with the current
        // culture's ToString.
        if (Utilities.TryParseInvariant(durationTextBox.Text, out value))
        {
          settings.MinimumDuration = value;
        }
        if (Utilities.TryParseInvariant(joinIntervalTextBox.Text, out value))
        {
          settings.JoinInterval = value;
        }
        if (Utilities.TryParseInvariant(thresholdTextBox.Text, out value))
        {
          settings.Threshold = value;
        }

      }
    }


    /// <summary>
    /// Gets or sets the settings object containing the data to be displayed in the UI.
    /// </summary>
    /// <value>
    /// The settings object used by the user interface.
    /// </value>
    public object DataSource
    {
      get
      {
        // Reading DataSource first applies any pending edits from the boxes.
        Apply();
        return settings;
      }
      set
      {
        // Assigning the same instance again skips UpdateUI, so edits still in the boxes are not
        // overwritten.
        if (settings != value)
        {
          // Any other type, including null, clears settings and leaves the boxes showing their
          // previous text.
          settings = value as ParadoxicalBreathingDetectorSettings;
          UpdateUI();
        }
      }
    }


    /// <summary>
    /// Gets or sets the <see cref="IWorkspace"/> 
    /// associated with this component
    /// </summary>
    /// <value>The workspace.</value>
    public IWorkspace Workspace
    {

      get { return _workspace; }
      set { _workspace = value; }
    }

    /// <summary>
    /// Raises the DataSourceChangedEvent
    /// </summary>
    public void RaiseDataSourceChangedEvent()
    {
      if (_dataSourceChanged != null)
      {
        _dataSourceChanged(this, EventArgs.Empty);
      }
    }

    #endregion

    #region ITaskPaneActions Members

    /// <summary>Gets a value indicating if the task control is closable.</summary>
    /// <returns>Always true.</returns>
    public bool CanClose
    {
      get { return true; }
    }

    /// <summary>Gets a value indicating if help is available.</summary>
    /// <returns>Always true.</returns>
    public bool HasInfo
    {
      get { return true; }
    }

    /// <summary>Gets the help id associated with this control.</summary>
    /// <returns>Always 0.</returns>
    public int HelpID
    {
      get { return 0; }
    }

    /// <summary>
    /// Gets a boolean value indicating whether the number on the 
    /// interval should be shown or not.
    /// </summary>
    public bool ShowNumber
    {
      get { return true; }
    }

    public bool CanCollapse
    {
      get
      {
        return true;
      }
    }
    #endregion


    private void UpdateUI()
    {
      if (settings == null)
      {
        return;
      }

      // Each assignment fires TextChanged, which raises DataSourceChanged.
      durationTextBox.Text = settings.MinimumDuration.ToString();
      joinIntervalTextBox.Text = settings.JoinInterval.ToString();
      thresholdTextBox.Text = settings.Threshold.ToString();
    }

    #region User Interface EventsEvents
    /// <summary>
    /// Handles Validating: commits the box values to the settings, then notifies listeners. It
    /// never sets e.Cancel, so focus is never held back.
    /// </summary>
    private void ThresholdChanged(object sender, System.ComponentModel.CancelEventArgs e)
    {
      Apply();
      RaiseDataSourceChangedEvent();
    }

    /// <summary>
    /// Handles TextChanged: only notifies listeners. Values reach the settings on validation or
    /// when DataSource is read.
    /// </summary>
    private void ThresholdChanged(object sender, EventArgs e)
    {
      RaiseDataSourceChangedEvent();
    }

    private void ParadoxicalBreathingDetectorPage_Load(object sender, EventArgs e)
    {
    }
    #endregion
  }
}
