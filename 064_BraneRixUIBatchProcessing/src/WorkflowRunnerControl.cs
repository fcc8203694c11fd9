/*
 * Hosts a BatchRunnerControl below a gray heading bar and routes recording selection through it.
 * The constructor creates the child control, fills `_batchPanel` with it and subscribes to its
 * SelectRecordings and BatcherRunning events. Both that event and the heading button call
 * ChooseRecordings, which opens a dialog for the sheet's workspace and passes the chosen entries
 * to the child. The Sheet setter forwards the sheet to the child, and the button is disabled while
 * a batch runs.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using BraneRix.ComponentModel;
using BraneRix.UI.BatchProcessing.Model;
using BraneRix.UI.BatchProcessing.Resources;
using BraneRix.UI.BatchProcessing.Data;

namespace BraneRix.UI.BatchProcessing {
  public partial class WorkflowRunnerControl : UserControl {
    #region Data Members

    // Variables
    private BatchRunnerControl _batchRunnerControl;
    /// <summary>
    /// Set only through Sheet. ChooseRecordings reads its Workspace, so Sheet must be assigned
    /// before recordings can be chosen.
    /// </summary>
    private BatchRunnerSheet _sheet;
    #endregion

    #region Constructor

    /// <summary>
    /// Constructor
    /// </summary>
    public WorkflowRunnerControl() {
      // Graphical stuff
      InitializeComponent();

      // Built in code, not in the designer. Setting Parent adds it to `_batchPanel`, and Dock Fill
      // lets it resize with that panel, which is anchored on all four sides.
      _batchRunnerControl = new BatchRunnerControl();
      _batchRunnerControl.BackColor = Color.WhiteSmoke;
      _batchRunnerControl.Dock = DockStyle.Fill;
      _batchRunnerControl.Parent = _batchPanel;
      _batchRunnerControl.SelectRecordings += new EventHandler(OnChooseSelectRecordings);
      _batchRunnerControl.BatcherRunning += new EventHandler(OnBatchRunningStateChanged);

    }
    #endregion

    #region Methods

    /// <summary>
    /// Set sensitivity to if batch is running or not
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnBatchRunningStateChanged(object sender, EventArgs e) {
      // Reads IsRunning when the event fires, so the button follows both the start and the end of
      // a run.
      if (_batchRunnerControl.IsRunning) {
        _nextActionButton.Enabled = false;
      }
      else {
        _nextActionButton.Enabled = true;
      }
    }

    /// <summary>
    /// Show form for choosing recordings
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnChooseSelectRecordings(object sender, EventArgs e) {
      // The child control's request to pick recordings opens the same dialog as the heading
      // button.
      ChooseRecordings();
    }

    /// <summary>
    /// Choose recordings to run batch on
    /// </summary>
    private void ChooseRecordings() {
      ChooseBatchRecordingsForm chooseBatchRecordingsForm = new ChooseBatchRecordingsForm();
      // A new dialog is made for each call and given the owning sheet's workspace.
      chooseBatchRecordingsForm.SetWorkspace(_sheet.Workspace);

      // Only OK replaces the child's entries. Cancelling keeps the entries chosen earlier.
      if (chooseBatchRecordingsForm.ShowDialog() == DialogResult.OK) {
        _batchRunnerControl.RecordingEntries = chooseBatchRecordingsForm.Entries;
      }
    }
    #endregion

    #region Properties

    /// <summary>
    /// Get or set owner sheet
    /// </summary>
    public BatchRunnerSheet Sheet {
      get { return _sheet; }
      set { 
        _sheet = value;
        // The child control receives the same sheet, so both always refer to one owner.
        _batchRunnerControl.Sheet = _sheet;
      }
    }

    
  
    private void _nextActionButton_Click(object sender, EventArgs e) {
      ChooseRecordings();
    }
    #endregion
    /// <summary>
    /// Draws a 2-pixel white line along the bottom edge of the heading bar. For the 73-pixel-high
    /// panel the line runs at y = 72.
    /// </summary>
    private void OnHeadingPanelPaint(object sender, PaintEventArgs e) {
      using (Pen whitePen = new Pen(Color.White, 2)) {
        e.Graphics.DrawLine(whitePen, 0, _headingPanel.Height - 1, _headingPanel.Width, _headingPanel.Height - 1);
      }
    }

  }
}
