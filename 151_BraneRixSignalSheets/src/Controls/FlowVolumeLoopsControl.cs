/*
 * A Windows Forms control that draws two phase plots from respiratory belt signals over a time
 * window ending at the workspace sync time. The upper graph plots the low-pass-filtered RIP sum
 * (volume) against its derivative (flow). The lower graph plots abdomen on X against thorax on Y
 * and shows the RIP phase at the end of the window. Each graph pulls its samples through Acquire
 * callbacks that the constructor wires up, and the signals are resolved only once ToolView is set,
 * so before that the callbacks return empty arrays. Changes to the sync time and newly added
 * baseline markers refresh a reference loop taken from the latest baseline marker, and Dispose
 * unhooks those workspace events.
 */
using System;
using System.Windows.Forms;
using BraneRix.DataEngine;
using BraneRix.SignalSheets.Core;
using BraneRix.UI.Forms;
using BraneRix.SignalProcessing.Base;
using Lorvitor.ApplicationModel;

namespace BraneRix.SignalSheets.Controls
{
    using Lorvitor.ComponentModel;
    using System.Drawing;

    /// <summary>
    /// Defines the tool window and provides a tool context menu for that tool window.
    /// </summary>
	public class FlowVolumeLoopsControl : UserControl
	{
        #region Fields
        /// <summary>
        /// Holds the window duration, the angle flags and the axis settings. Setting it through
        /// ToolView resolves the signals again.
        /// </summary>
        private FlowVolumeLoopsControlPlugin _toolView;

        /// <summary>
        /// The RIP sum wrapped in a 2 Hz low-pass filter, or null when the workspace has none. In
        /// that case InitializeView returns before it resolves the abdomen, thorax and phase
        /// signals.
        /// </summary>
        private ISignal _sumSignal;
        /// <summary>
        /// Abdomen and thorax are wrapped once in SignalDisplayFilter. The is-checks in
        /// InitializeView stop a second wrap when the view is initialized again.
        /// </summary>
        private ISignal _abdomenSignal;
        private ISignal _thoraxSignal;
        private ISignal _phaseSignal;

        private readonly IWorkspace _workspace;
        /// <summary>
        /// The baseline marker whose loop was last pushed to the flow-volume graph. UpdateBaseLoops
        /// uses it to skip rebuilding a loop for the same marker.
        /// </summary>
        private Lorvitor.ComponentModel.Marker _lastBaselineMarker;
        #endregion

        #region Controls
        private System.ComponentModel.IContainer components;
		private ContextMenuStrip _fftContextMenu;
		private ToolStripMenuItem _scaleToFitMenuItem;
		private RibbonControl _ribbon;
		private BraneRix.UI.Forms.Controls.FlowVolumeLoopsGraph _flowVolumeLoopsGraph;
		private ToolStripSeparator toolStripSeparator1;
		private SplitContainer splitContainer2;
		private BraneRix.UI.Forms.Controls.KonnoMeadGraph _konnoMeadGraph;
        private ToolStripMenuItem copyToolStripMenuItem;
        #endregion

        /// <summary>
        /// Initializes a new instance of the FlowVolumeLoopsControl class.
        /// </summary>
        /// <param name="signalSheet">Current signal sheet</param>
        public FlowVolumeLoopsControl(ISignalSheet signalSheet)
        {
            // This must run first, because the graphs and ribbon used below are created here.
            InitializeComponent();

            _workspace = signalSheet.Workspace;

            // Both subscriptions are removed again in Dispose.
            _workspace.SynchTimeChanged += _controller_RefreshView;
            _workspace.Recording.Scorings.Active.MarkerAdded += Active_MarkerAdded;

            SetStyle(ControlStyles.Selectable, false);

            // The item names "properties" and "scale" are the keys that _ribbon_ItemClicked
            // matches on.
            _ribbon.Items.Add(new RibbonItem("properties", string.Empty, false, Lorvitor.CommonImages.Images.Properties, null));
            _ribbon.Items.Add(new RibbonItem("scale", Lorvitor.CommonStrings.Strings.ScaleToFit, false, Lorvitor.CommonImages.Images.ScaleToFit, null));

            // The graphs call back into this control whenever they need data, so they always read
            // the current window.
            _flowVolumeLoopsGraph.AcquireYSamples += AcquireYSamples;
            _flowVolumeLoopsGraph.AcquireXSamples += AcquireXSamples;
            _flowVolumeLoopsGraph.AutoScale();

            _konnoMeadGraph.AcquireYSamples += AcquireKonnoMeadYSamples;
            _konnoMeadGraph.AcquireXSamples += AcquireKonnoMeadXSamples;
            _konnoMeadGraph.AutoScale();

            Text = Lorvitor.CommonStrings.Strings.FlowVolumeLoops;
        }

        private void Active_MarkerAdded(object sender, Lorvitor.ComponentModel.MarkerEventArgs e)
        {
            // Only baseline markers affect the reference loop. Any other marker type is ignored.
            if (e.Marker.Key.Type.IsTheSameTypeAs(FullTypes.Signal.Baseline))
            {
                UpdateBaseLoops();
            }
        }

        private void _controller_RefreshView(object sender, EventArgs e)
        {
            // The base loop is updated before the graphs are invalidated, so the redraw already
            // uses the newest baseline.
            UpdateBaseLoops();
            _flowVolumeLoopsGraph.InvalidateContent();
            _konnoMeadGraph.InvalidateContent();
            Refresh();
        }

        private double[] AcquireKonnoMeadYSamples()
        {
            if (_toolView == null) return new double[0];

            // The window runs from SyncTime minus WindowDuration up to SyncTime. For example, a 30
            // s window at a sync time of 10:00:30 covers 10:00:00 to 10:00:30.
            DateTime start = _workspace.SyncTime.AddSeconds(-_toolView.WindowDuration.TotalSeconds);
            DateTime end = _workspace.SyncTime;

            if (_phaseSignal != null)
            {
                // One phase sample is read at the end of the window, and NaN is used when nothing
                // comes back. If no session covers that time, the previous angle is left as it is.
                var ses = _phaseSignal.Sessions.FromTime(end);
                if(ses != null)
                {
                    long index = ses.DateToIndex(end);
                    var samples = ses.ReadSamples(index, 1);
                    if(samples.Length > 0)
                    {
                        _konnoMeadGraph.RIPPhaseAngle = samples[0];
                    }
                    else
                    {
                        _konnoMeadGraph.RIPPhaseAngle = double.NaN;
                    }
                }
            }

            if (_thoraxSignal != null)
            {
                // Only the first session that overlaps the window is read, taking endIndex minus
                // startIndex samples from it.
                var sessions =  _thoraxSignal.Sessions.FromTimeRange(start, end);
                if (sessions.Length > 0)
                {
                    var startIndex = sessions[0].DateToIndex(start);
                    var endIndex = sessions[0].DateToIndex(end);
                    return sessions[0].ReadSamples(startIndex, endIndex - startIndex);
                }
            }

            return new double[0];
        }

        private double[] AcquireKonnoMeadXSamples()
        {
            if (_abdomenSignal != null)
            {
                DateTime start = _workspace.SyncTime.AddSeconds(-_toolView.WindowDuration.TotalSeconds);
                DateTime end = _workspace.SyncTime;

                var sessions = _abdomenSignal.Sessions.FromTimeRange(start, end);
                if (sessions.Length > 0)
                {
                    var startIndex = sessions[0].DateToIndex(start);
                    var endIndex = sessions[0].DateToIndex(end);
                    return sessions[0].ReadSamples(startIndex, endIndex - startIndex);
                }
            }

            return new double[0];
        }

        /// <summary>
        /// Y is the flow and X is the volume, both taken from the same window of the same signal,
        /// so the samples pair up by index.
        /// </summary>
        private double[] AcquireYSamples()
        {
            if (_toolView == null) return new double[0];
            return GetFlowSamples(_workspace.SyncTime, _toolView.WindowDuration);           
        }

        private double[] AcquireXSamples()
        {
            if (_toolView == null) return new double[0];
            return GetSumSamples(_workspace.SyncTime, _toolView.WindowDuration);
        }

        private double[] GetSumSamples(DateTime startTime, TimeSpan duration)
        {
            if (_sumSignal != null)
            {
                // The startTime parameter is the end of the window. UpdateBaseLoops passes
                // marker.Period.To together with the marker's duration, so the window exactly
                // spans the marker period.
                var start = startTime - duration;
                var end = startTime;
                var sessions = _sumSignal.Sessions.FromTimeRange(start, end);
                if (sessions.Length > 0)
                {
                    var startIndex = sessions[0].DateToIndex(start);
                    var endIndex = sessions[0].DateToIndex(end);
                    return sessions[0].ReadSamples(startIndex, endIndex - startIndex);
                }
            }
            return new double[0];
        }

        private double[] GetFlowSamples(DateTime startTime, TimeSpan duration)
        {
            // Flow is the derivative of the volume samples from the same window, so the same
            // filtering applies to both axes.
            var sumSamples = GetSumSamples(startTime, duration);

            var diff = new Differentiator();
            return diff.Process(sumSamples);
        }

        public FlowVolumeLoopsControlPlugin ToolView
        {
            get { return _toolView; }

            set
            {
                // The field is assigned before InitializeView runs, because that method reads the
                // duration and angle flags from it.
                _toolView = value;
                InitializeView();
            }
        }

        private void InitializeView()
        {
            // The sum is fetched fresh on every call, so the low-pass wrap below never stacks on
            // top of itself.
            _sumSignal = SignalUtility.GetRIPSumSignal(_workspace);

            if (_sumSignal == null) return;

            // 2 hz lowpass filter since the high frequency noise is doubling the flow
            _sumSignal = new SignalFilter(_sumSignal, SignalFilter.FilterType.LowPass, 2);

            // This needs _sumSignal to be set. It runs after the filter is applied, so the base
            // loop is built from the filtered data.
            UpdateBaseLoops();

            // Abdomen, thorax and phase are looked up only while their fields are null, and are
            // then kept across later calls.
            if (_abdomenSignal == null)
            {
                _abdomenSignal = SignalUtility.GetAbdomenSignal(_workspace);
            }

            if (_thoraxSignal == null)
            {
                _thoraxSignal = SignalUtility.GetThoraxSignal(_workspace);
            }

            if (_phaseSignal == null)
            {
                _phaseSignal = SignalUtility.GetRIPPhaseSignal(_workspace);
            }

            // The axis label is taken from the unwrapped signal before it is replaced by the
            // display filter.
            if (_abdomenSignal != null && !(_abdomenSignal is SignalDisplayFilter))
            {
                _konnoMeadGraph.XAxisLabel = _abdomenSignal.Info.Label;
                _abdomenSignal = new SignalDisplayFilter(_abdomenSignal, double.NaN, 2);
            }

            if (_thoraxSignal != null && !(_thoraxSignal is SignalDisplayFilter))
            {
                _konnoMeadGraph.YAxisLabel = _thoraxSignal.Info.Label;
                _thoraxSignal = new SignalDisplayFilter(_thoraxSignal, double.NaN, 2);
            }

            // Applying the flags here lets the properties dialog take effect through a single call
            // to InitializeView.
            _konnoMeadGraph.ShowGraphAngle = _toolView.ShowGraphAngle;
            _konnoMeadGraph.ShowRIPBeltsAngle = _toolView.ShowRIPPhaseAngle;
        }

        private void UpdateBaseLoops()
        {
            if (_sumSignal != null && _workspace != null)
            {
                // This looks for baseline markers that match the sum signal's type and intersect
                // the span from the start of the recording to the sync time. The last match
                // becomes the reference loop.
                var result = _workspace.Recording.Scorings.Active.Find(new Period(_workspace.Recording.StartTime, _workspace.SyncTime), Period.Relation.Intersecting, FullTypes.Signal.Baseline & _sumSignal.Info.Type);

                if (result.Count > 0)
                {
                    var marker = result.Last;
                    // A marker that compares equal to the stored one is skipped, so repeated
                    // refreshes do not recompute the same loop.
                    if (_lastBaselineMarker == null || _lastBaselineMarker.CompareTo(marker) != 0)
                    {
                        var volumeSamples = GetSumSamples(marker.Period.To, marker.Period.Duration);
                        var flowSamples = GetFlowSamples(marker.Period.To, marker.Period.Duration);

                        _flowVolumeLoopsGraph.SetBaseLoops(volumeSamples, flowSamples);

                        _lastBaselineMarker = marker;
                    }
                }
            }
        }

        /// <summary>
        /// Releases the unmanaged resources used by the FlowVolumeLoopsControl and its components
        /// and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">
        /// <b>true</b> to release both managed and unmanaged resources; 
        /// <b>false</b> to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // The workspace events are unhooked only on the managed path. Otherwise the workspace
            // would keep calling into a disposed control.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                if (_workspace != null)
                {
                    _workspace.SynchTimeChanged -= _controller_RefreshView;
                    _workspace.Recording.Scorings.Active.MarkerAdded -= Active_MarkerAdded;
                }
            }

            base.Dispose(disposing);
        }

        private void _scaleToFitMenuItem_Click(object sender, EventArgs e)
        {
            _flowVolumeLoopsGraph.AutoScale();
            _konnoMeadGraph.AutoScale();
            Refresh();
        }

		private void _ribbon_ItemHoover(object sender, RibbonItemEventArgs e)
		{
		}

		private void _ribbon_ItemClicked(object sender, RibbonItemEventArgs e)
		{
            // This does the same rescale as the context menu item, without the explicit Refresh.
            if (e.Item.Name == "scale")
            {
                _flowVolumeLoopsGraph.AutoScale();
                _konnoMeadGraph.AutoScale();
            }
            else if (e.Item.Name == "properties")
            {
                ShowPropertyDialog();
            }
        }

        private void ShowPropertyDialog()
        {
            using (FlowVolumeLoopsSettingsDialog dlg = new FlowVolumeLoopsSettingsDialog())
            {
                // The dialog opens at the mouse cursor and is filled from the current tool
                // settings.
                dlg.Location = Cursor.Position;

                dlg.WindowDuration = _toolView.WindowDuration;
                dlg.ShowGraphAngle = _toolView.ShowGraphAngle;
                dlg.ShowRIPPhaseAngle = _toolView.ShowRIPPhaseAngle;

                // Settings are copied back only when the user confirms with OK. InitializeView
                // then reapplies the angle flags, and the new window duration takes effect on the
                // next acquire.
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    _toolView.WindowDuration = dlg.WindowDuration;
                    _toolView.ShowGraphAngle = dlg.ShowGraphAngle;
                    _toolView.ShowRIPPhaseAngle = dlg.ShowRIPPhaseAngle;
                    InitializeView();
                }
            }
        }

        private void _ribbon_ItemCheckChanged(object sender, RibbonItemEventArgs e)
		{
		}

		private void _fftContextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}

        /// <summary>
        /// Updates tool virew properties based on current graph properties
        /// </summary>
        public void UpdateProperties()
        {
            // Only the flow-volume graph's axis limits and locks are stored. The Konno-Mead axes
            // are not saved.
            if (_toolView != null)
            {
                _toolView.Axes.XAxisLow = _flowVolumeLoopsGraph.XAxis.Low;
                _toolView.Axes.XAxisHigh = _flowVolumeLoopsGraph.XAxis.High;
                _toolView.Axes.YAxisLow = _flowVolumeLoopsGraph.YAxis.Low;
                _toolView.Axes.YAxisHigh = _flowVolumeLoopsGraph.YAxis.High;
                _toolView.Axes.XAxisLock = _flowVolumeLoopsGraph.XAxis.LockAxis;
                _toolView.Axes.YAxisLock = _flowVolumeLoopsGraph.YAxis.LockAxis;
            }
        }

        /// <summary>
        /// This is wired to the flow-volume graph's AxisChanged event, so the saved settings follow
        /// each zoom or lock change.
        /// </summary>
        private void _spectralGraph_AxisChanged(object sender, EventArgs e)
        {
            UpdateProperties();
        }

        private void graphToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _flowVolumeLoopsGraph.CopyToClipboard();
        }

        private void _spectralGraph_KeyUp(object sender, KeyEventArgs e)
        {
            // F1 on the flow-volume graph opens the same help as the menu item.
            if(e.KeyCode == Keys.F1)
            {
                ShowHelp();
            }
        }

        private void helpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        private void ShowHelp()
        {
            AppUtilities.ShowHelp(this);
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _flowVolumeLoopsGraph.CopyToClipboard();
        }

        #region Component Designer generated code
        /// <summary>
        /// The flow-volume graph goes in the first split panel and the Konno-Mead graph in the
        /// second. The context menu holds Copy, a separator and Scale to fit.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FlowVolumeLoopsControl));
            this._fftContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._scaleToFitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this._flowVolumeLoopsGraph = new BraneRix.UI.Forms.Controls.FlowVolumeLoopsGraph();
            this._konnoMeadGraph = new BraneRix.UI.Forms.Controls.KonnoMeadGraph();
            this._ribbon = new BraneRix.UI.Forms.RibbonControl();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._fftContextMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.SuspendLayout();
            // 
            // _fftContextMenu
            // 
            this._fftContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToolStripMenuItem,
            this.toolStripSeparator1,
            this._scaleToFitMenuItem});
            this._fftContextMenu.Name = "_fftContextMenu";
            resources.ApplyResources(this._fftContextMenu, "_fftContextMenu");
            this._fftContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this._fftContextMenu_Opening);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // _scaleToFitMenuItem
            // 
            this._scaleToFitMenuItem.Image = Lorvitor.CommonImages.Images.ScaleToFit;
            this._scaleToFitMenuItem.Name = "_scaleToFitMenuItem";
            resources.ApplyResources(this._scaleToFitMenuItem, "_scaleToFitMenuItem");
            this._scaleToFitMenuItem.Click += new System.EventHandler(this._scaleToFitMenuItem_Click);
            // 
            // splitContainer2
            // 
            resources.ApplyResources(this.splitContainer2, "splitContainer2");
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this._flowVolumeLoopsGraph);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this._konnoMeadGraph);
            // 
            // _flowVolumeLoopsGraph
            // 
            resources.ApplyResources(this._flowVolumeLoopsGraph, "_flowVolumeLoopsGraph");
            this._flowVolumeLoopsGraph.FailureText = "An error occurred while drawing the view.";
            this._flowVolumeLoopsGraph.Name = "_flowVolumeLoopsGraph";
            this._flowVolumeLoopsGraph.RIPPhaseAngle = 0D;
            this._flowVolumeLoopsGraph.ShowGraphAngle = false;
            this._flowVolumeLoopsGraph.ShowGrid = true;
            this._flowVolumeLoopsGraph.ShowRIPBeltsAngle = false;
            this._flowVolumeLoopsGraph.ShowXAxis = true;
            this._flowVolumeLoopsGraph.ShowYAxis = true;
            this._flowVolumeLoopsGraph.State = BraneRix.UI.Forms.Controls.GraphBase.ViewState.Normal;
            this._flowVolumeLoopsGraph.XAxisHeight = 17;
            this._flowVolumeLoopsGraph.XAxisLabel = "Volume";
            this._flowVolumeLoopsGraph.XAxisUnit = "";
            this._flowVolumeLoopsGraph.YAxisLabel = "Flow";
            this._flowVolumeLoopsGraph.YAxisUnit = "";
            this._flowVolumeLoopsGraph.YAxisWidth = 25;
            this._flowVolumeLoopsGraph.AxisChanged += new System.EventHandler(this._spectralGraph_AxisChanged);
            this._flowVolumeLoopsGraph.KeyUp += new System.Windows.Forms.KeyEventHandler(this._spectralGraph_KeyUp);
            // 
            // _konnoMeadGraph
            // 
            resources.ApplyResources(this._konnoMeadGraph, "_konnoMeadGraph");
            this._konnoMeadGraph.FailureText = "An error occurred while drawing the view.";
            this._konnoMeadGraph.Name = "_konnoMeadGraph";
            this._konnoMeadGraph.RIPPhaseAngle = 0D;
            this._konnoMeadGraph.ShowGraphAngle = false;
            this._konnoMeadGraph.ShowGrid = true;
            this._konnoMeadGraph.ShowRIPBeltsAngle = false;
            this._konnoMeadGraph.ShowXAxis = true;
            this._konnoMeadGraph.ShowYAxis = true;
            this._konnoMeadGraph.State = BraneRix.UI.Forms.Controls.GraphBase.ViewState.Normal;
            this._konnoMeadGraph.XAxisHeight = 17;
            this._konnoMeadGraph.XAxisLabel = "Abdomen";
            this._konnoMeadGraph.XAxisUnit = "";
            this._konnoMeadGraph.YAxisLabel = "Thorax";
            this._konnoMeadGraph.YAxisUnit = "";
            this._konnoMeadGraph.YAxisWidth = 25;
            // 
            // _ribbon
            // 
            this._ribbon.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this._ribbon, "_ribbon");
            this._ribbon.Name = "_ribbon";
            this._ribbon.ItemClicked += new System.EventHandler<BraneRix.UI.Forms.RibbonItemEventArgs>(this._ribbon_ItemClicked);
            this._ribbon.ItemCheckChanged += new System.EventHandler<BraneRix.UI.Forms.RibbonItemEventArgs>(this._ribbon_ItemCheckChanged);
            this._ribbon.ItemHoover += new System.EventHandler<BraneRix.UI.Forms.RibbonItemEventArgs>(this._ribbon_ItemHoover);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Image = Lorvitor.CommonImages.Images.Copy;
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            resources.ApplyResources(this.copyToolStripMenuItem, "copyToolStripMenuItem");
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // FlowVolumeLoopsControl
            // 
            this.BackColor = System.Drawing.Color.White;
            this.ContextMenuStrip = this._fftContextMenu;
            this.Controls.Add(this.splitContainer2);
            this.Controls.Add(this._ribbon);
            this.Name = "FlowVolumeLoopsControl";
            resources.ApplyResources(this, "$this");
            this._fftContextMenu.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// These constants carry the same strings as the ribbon item names added in the
        /// constructor.
        /// </summary>
        private static class Schema
        {
            internal const string Properties = "properties";
            internal const string Scale = "scale";
        }
    }
}
