using System;
using System.Windows.Forms;
using BraneRix.ComponentModel;

namespace BraneRix.PSGDetectors
{
  /// <summary>
  /// Describes a property page for the oxygenation event detector.
  /// </summary>
  public partial class OxygenationDetectorPropertyPage : UserControl, ITaskControl, ITaskPaneActions
  {
    /// <summary>
    /// Null until DataSource is set with an OxygenationDetectorSettings; every method that reads it
    /// returns early while it is null.
    /// </summary>
    private OxygenationDetectorSettings settings;
    private IWorkspace workspace;
    /// <summary>
    /// Backing delegate for DataSourceChanged, raised by RaiseDataSourceChangedEvent and by every
    /// text edit.
    /// </summary>
    private EventHandler dataSourceChanged;

    /// <summary>
    /// Initializes a new instance of the <see cref="OxygenationDetectorPropertyPage"/> class.
    /// </summary>
    public OxygenationDetectorPropertyPage()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Raised when the <see cref="DataSource"/> property changes.
    /// </summary>
    public event EventHandler DataSourceChanged
    {
      add { dataSourceChanged += value; }
      remove { dataSourceChanged -= value; }
    }

    /// <summary>
    /// Performs any work needed when closing the task control.
    /// </summary>
    /// <returns><c>true</c> to allow the control to be closed; otherwise, <c>false</c>.</returns>
    public bool Closing()
    {
      return true;
    }

    /// <summary>
    /// Applies any changes to the underlying settings object.
    /// </summary>
    public void Apply()
    {
      // With no settings attached there is nothing to write back, so the text boxes are left
      // unread.
      if (settings == null)
      {
        return;
      }

      double value;
      if (double.TryParse(oxygenationThresholdTextBox.Text, out value))
      {
        settings.Thresholds().SetFirstValue(value);
      }
      if (double.TryParse(oxygenationSlopeDurationTextBox.Text, out value))
      {
        settings.Thresholds().SetThirdValue(value);
      }
      if (double.TryParse(oxygenationHysteresisTextBox.Text, out value))
      {
        settings.Thresholds().SetSecondValue(value);
      }
    }

    /// <summary>
    /// Gets the settings object containing the data for user interface, or sets the settings object containing the
    /// data to be displayed in the user interface.
    /// </summary>
    /// <value>
    /// The settings object used by the user interface.
    /// </value>
    public object DataSource
    {
      get
      {
        // Reading DataSource first pushes the edited text into the settings, so callers always get
        // the values currently shown.
        Apply();
        return settings;
      }
      set {
        // Any object that is not an OxygenationDetectorSettings, including null, leaves settings
        // null and the boxes unchanged.
        settings = value as OxygenationDetectorSettings;
        UpdateUI();
      }
    }

    /// <summary>
    /// Gets the <see cref="IWorkspace"/> this component is running in, or sets the
    /// <see cref="IWorkspace"/> associated with this component; otherwise <c>null</c>, if a
    /// workspace is not present.
    /// </summary>
    public IWorkspace Workspace
    {
      get { return workspace; }
      set { workspace = value; }
    }

    /// <summary>
    /// Raises the <see cref="DataSourceChanged"/> event, causing any event handlers to be
    /// called if any are registered.  If there are no registered event handlers this method
    /// has no effect.
    /// </summary>
    public void RaiseDataSourceChangedEvent()
    {
      if (dataSourceChanged != null)
      {
        dataSourceChanged(this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// Copies the stored values into the text boxes. Each assignment fires OnTextChanged and so
    /// raises DataSourceChanged once per box.
    /// </summary>
    private void UpdateUI()
    {
      if (settings == null)
      {
        return;
      }

      oxygenationThresholdTextBox.Text = settings.Thresholds().GetFirstValue().ToString();
      oxygenationSlopeDurationTextBox.Text = settings.Thresholds().GetThirdValue().ToString();
      oxygenationHysteresisTextBox.Text = settings.Thresholds().GetSecondValue().ToString();
    }

    public bool CanClose
    {
      get { return true; }
    }

    public bool HasInfo
    {
      get { return true; }
    }

    public int HelpID
    {
      get { return 0; }
    }

    public bool ShowNumber
    {
      get { return true; }
    }

    public bool CanCollapse
    {
      get { return true; }
    }

    /// <summary>
    /// Raised on every keystroke without calling Apply; the settings change only when DataSource is
    /// read or Apply is called.
    /// </summary>
    private void OnTextChanged(object sender, EventArgs e)
    {
      if (dataSourceChanged != null)
      {
        dataSourceChanged(this, EventArgs.Empty);
      }
    }
  }
}
