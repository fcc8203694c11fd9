/*
 * Wraps a recording selector with its recording info pane hidden, and re-raises its selection
 * changes as OnRecordingSelectionChanged with this control as the sender. SetWorkspace hands the
 * workspace through to the inner selector, and Entries reads the selected recordings straight from
 * it.
 */
using BraneRix.ComponentModel;
using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Helpers;
using System;
using System.Windows.Forms;
namespace BraneRix.UI.BatchProcessing
{
    /// <summary>
    /// User control for selecting recordings.
    /// </summary>
    public partial class SelectRecordingsControl : UserControl
    {
        public event EventHandler OnRecordingSelectionChanged;

        public SelectRecordingsControl()
        {
            InitializeComponent();
            _selectRecordingsControl.HideRecordingInfo();
            // Subscribed after InitializeComponent, because the inner selector only exists once
            // that call has created it.
            _selectRecordingsControl.SelectedRecordingChanged += RecordingSelectionChanged;
        }


        private void RecordingSelectionChanged(object sender, EventArgs e)
        {
            // With no subscribers the change is dropped silently.
            if (null != OnRecordingSelectionChanged)
                OnRecordingSelectionChanged(this, EventArgs.Empty);
        }

        public void SetWorkspace(IWorkspace workspace)
        {
            _selectRecordingsControl.Workspace = workspace;
        }

        public RecordingEntry[] Entries
        {
            get { return _selectRecordingsControl.SelectedRecordings; }
        }
    }
}
