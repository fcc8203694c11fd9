namespace BraneRix.UI.BatchProcessing {
	using System;
  using System.Windows.Forms;
  using BraneRix.ComponentModel;
  using BraneRix.UI.Forms;
  using BraneRix.UI.BatchProcessing.Resources;

  /// <summary>
  /// The WorkflowProperties class is the user control
  /// for holding a workflow's Description and name properties.
  /// This class implements the ITaskPaneActions
  /// interface which allows its aggregation into
  /// the TaskPane UI.
  /// </summary>
  public partial class WorkflowProperties : UserControl, ITaskPaneActions, ITaskControl {
    private EventHandler _nameChanged;
    private EventHandler _descriptionChanged;
    private IWorkflowProtocol _workflowProtocol = null;
    private EventHandler _dataSourceChanged;

    /// <summary>
    /// Event fires when name property changes.
    /// </summary>
    public event EventHandler NameChanged {
      add { _nameChanged += value; }
      remove { _nameChanged -= value; }
    }

    /// <summary>
    /// Event fires when description property changes.
    /// </summary>
    public event EventHandler DescriptionChanged {
      add { _descriptionChanged += value; }
      remove { _descriptionChanged -= value; }
    }

    /// <summary>
    /// Constructor that accepts the workflow protocol.
    /// </summary>
    /// <param name="protocol">Protocol of the Workflow.</param>
    public WorkflowProperties(IWorkflowProtocol protocol) {
      // The protocol may be null; the Load handler then leaves both boxes empty.
      _workflowProtocol = protocol;
      InitializeComponent();
    }

    #region ITaskPaneActions Members

    bool ITaskPaneActions.ShowNumber => false;
    bool ITaskPaneActions.CanCollapse => false;

    bool ITaskPaneActions.CanClose {
      get { return false; }
    }

    bool ITaskPaneActions.HasInfo {
      get { return true; }
    }

    int ITaskPaneActions.HelpID {
      get { return 0; }
    }

    #endregion

    #region ITaskControl Members

    public event EventHandler DataSourceChanged {
      add { _dataSourceChanged += value; }
      remove { _dataSourceChanged -= value; }
    }

    bool ITaskControl.Closing() {
      return false;
    }

    void ITaskControl.Apply() {
      if (_workflowProtocol == null) {
        return;
      }
      // An empty name box keeps the protocol's current name. The description is always written, so
      // clearing the box clears the description.
      if (!String.IsNullOrEmpty(_nameTextBox.Text)) {
        _workflowProtocol.Info.SetName(_nameTextBox.Text);
      }
      _workflowProtocol.Info.SetDescription(_descriptionTextBox.Text);
    }

    public object DataSource {
      get {
        return null; 
      }
      set {
        throw new Exception("The method or operation is not implemented.");
      }
    }

    public IWorkspace Workspace {
      get {
        return null; 
      }
      set {
        // The workspace is null.
      }
    }

    #endregion

    public void RaiseDataSourceChangedEvent() {
      if (_dataSourceChanged != null) {
        _dataSourceChanged(this, EventArgs.Empty);
      }
    }

    // See if we need to raise the name changed event.
    private void OnTextChanged(object sender, EventArgs e) {
      if( _nameChanged != null ) {
        // Subscribers receive the current name text as the sender, not this control.
        _nameChanged(_nameTextBox.Text, e);
      }
      // The title is updated only when the control is hosted directly in a TaskPaneContainer. Any
      // other parent is left alone.
      TaskPaneContainer container = Parent as TaskPaneContainer;
      if( container != null) {
        container.Title = Strings.WorkflowProperties + " - " + _nameTextBox.Text;
        container.Invalidate();
      }
    }


    private void WorkflowProperties_Load(object sender, EventArgs e) {
      // Setting Text raises TextChanged whenever the value differs from the box's current text.
      // The change events and the pane title therefore also fire here with the loaded values.
      if (_workflowProtocol != null) {
        _nameTextBox.Text = _workflowProtocol.Info.Name;
        _descriptionTextBox.Text = _workflowProtocol.Info.Description;
      }
    }

    // See if we need to raise the description changed event.
    private void OnDescriptionTextChanged(object sender, EventArgs e) {
      if( _descriptionChanged != null ) {
        // Subscribers receive the current description text as the sender, not this control.
        _descriptionChanged(_descriptionTextBox.Text, e);
      }
    }
  }
}
