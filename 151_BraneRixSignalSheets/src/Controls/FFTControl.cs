/*
 * Shows the magnitude spectrum of the active signal on a signal sheet as a Windows Forms control.
 * A SpectralController tracks which signal is active and raises ActiveSignalChanged and
 * RefreshView. The SpectralGraph pulls its Y values through AcquireYSamples, which reads samples
 * from the controller and runs a forward FFT on them. Lock state, active signal name and axis
 * ranges are kept in an FFTToolViewPlugin assigned through ToolView, and they flow both ways: into
 * the graph when the signal changes, and back out whenever an axis changes. The ribbon lock item
 * and the context-menu lock item both edit the same flag and are kept in step.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using BraneRix.SignalSheets.Core;
using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Controls;
using BraneRix.SignalProcessing.Spectral;

namespace BraneRix.SignalSheets.Controls
{
    /// <summary>
    /// Control for displaying the Fast Fourier Transform of a signal.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public class FFTControl : UserControl
    {
        /// <summary>
        /// Schema element names for the signal control's ribbon items.
        /// </summary>
        private static class Schema
        {
            /// <summary>
            /// These names are used when the ribbon items are created and again when the hover,
            /// click and check handlers match them, so both uses must keep the same strings.
            /// </summary>
            internal const string Info = "info";
            internal const string Locked = "locked";
            internal const string Scale = "scale";
        }


        #region Fields...

        /// <summary>
        /// Holds the persisted view settings. It is null until ToolView is assigned, and the
        /// handlers that test for null skip their work until then.
        /// </summary>
        private FFTToolViewPlugin _toolView;

        /// <summary>Controller responsible for managing signal state.</summary>
        private readonly SpectralController _controller;

        /// <summary>Whether or not the view has been first initialized.</summary>
        private bool _isInitialized;

        private System.ComponentModel.IContainer components;
        private ContextMenuStrip _fftContextMenu;
        private ToolStripMenuItem _lockToSignalMenuItem;
        private ToolStripMenuItem _scaleToFitMenuItem;
        private RibbonControl _ribbon;
        private SpectralGraph _spectralGraph;
        private ToolStripMenuItem informationToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem copyToolStripMenuItem;
        private ToolStripMenuItem graphToolStripMenuItem;
        private ToolStripMenuItem dataToolStripMenuItem;

        #endregion

        #region Constructor...
        /// <summary>
        /// InitializeComponent must run first, because the ribbon and graph it creates are
        /// configured below.
        /// </summary>
        public FFTControl(ISignalSheet signalSheet)
        {
            InitializeComponent();

            _controller = new SpectralController(signalSheet.Workspace);
            _controller.SetSignalSheet(signalSheet);
            _controller.MaximumNumberOfSamples = 200000;
            _controller.MaximumTimeMarkerSamples = 10000;
            _controller.MinimumNumberOfSamples = 4;
            _controller.ViewName = Strings.FFT;
            _controller.ActiveSignalChanged += _controller_ActiveSignalChanged;
            _controller.RefreshView += _controller_RefreshView;
            
            // stop control from focusing on left click
            SetStyle(ControlStyles.Selectable, false);

            // Add the ribbon controls
            _ribbon.Items.Add(new RibbonItem(Schema.Info, String.Empty, false, Images.Info_Round_Blue_16, null));
            // This is the only checkable ribbon item; its two images show the unlocked and locked
            // states, and its check mirrors _lockToSignalMenuItem.
            _ribbon.Items.Add(new RibbonItem(Schema.Locked, String.Empty, true, Images.Unlocked_16, Images.Locked_16));
            _ribbon.Items.Add(new RibbonItem(Schema.Scale, Strings.ScaleToFit, false, Images.ScaleToFit, null));

            // The graph pulls its data through this callback, so the spectrum is computed in
            // AcquireYSamples rather than pushed by the controller.
            _spectralGraph.AcquireYSamples += AcquireYSamples;

            // The designer hides both axes; they are turned on here, with the X axis labelled in
            // hertz for frequency.
            _spectralGraph.ShowXAxis = true;
            _spectralGraph.ShowYAxis = true;
            _spectralGraph.XAxisUnit = Strings.Hz;
        }

        /// <summary>
        /// The graph content is marked invalid before Refresh repaints it, so the repaint acquires
        /// fresh samples; the caption is also updated from the controller.
        /// </summary>
        void _controller_RefreshView(object sender, EventArgs e)
        {
            _spectralGraph.InvalidateContent();
            Text = _controller.WindowText;
            this.Refresh();
        }

        void _controller_ActiveSignalChanged(object sender, SpectralController.ActiveSignalChangedEventArgs e)
        {
            // Signals with no sessions are ignored, because the sampling rate is read from
            // Sessions[0] below.
            if (e.Signal == null || e.Signal.Sessions.Count == 0)
                return;

            // A locked view keeps its settings after its first setup; the first change still
            // passes, so a locked view is initialized once.
            if (_toolView.LockedToSignal && _isInitialized)
                return;

            _isInitialized = true;
            _spectralGraph.InvalidateContent();
            _spectralGraph.SamplingRate = _controller.ActiveSignal.Sessions[0].SamplingRate;
            _spectralGraph.YAxisUnit = _controller.ActiveSignal.Info.Unit;
            Text = _controller.WindowText;
            _toolView.ActiveSignal = _controller.ActiveSignalName;

            // When auto-scaling, a saved Y range wins only if it is both set and locked, otherwise
            // Y is fitted to the data; X is restored only when locked. Without auto-scale, any
            // saved range is restored whether or not it is locked.
            if (e.AutoScale)
            {
                if (_toolView.Axes.YAxisSet && _toolView.Axes.YAxisLock)
                    _spectralGraph.YAxis.SetLowHigh(_toolView.Axes.YAxisLow, _toolView.Axes.YAxisHigh);
                else
                    _spectralGraph.AutoScale();

                if (_toolView.Axes.XAxisSet && _toolView.Axes.XAxisLock)
                    _spectralGraph.XAxis.SetLowHigh(_toolView.Axes.XAxisLow, _toolView.Axes.XAxisHigh);
            }
            else
            {
                if (_toolView.Axes.XAxisSet)
                    _spectralGraph.XAxis.SetLowHigh(_toolView.Axes.XAxisLow, _toolView.Axes.XAxisHigh);

                if (_toolView.Axes.YAxisSet)
                    _spectralGraph.YAxis.SetLowHigh(_toolView.Axes.YAxisLow, _toolView.Axes.YAxisHigh);
            }

            // The lock flags are copied to the graph axes in both branches.
            _spectralGraph.XAxis.LockAxis = _toolView.Axes.XAxisLock;
            _spectralGraph.YAxis.LockAxis = _toolView.Axes.YAxisLock;
        }

        /// <summary>
        /// Acquires the Y samples.
        /// </summary>
        private double[] AcquireYSamples()
        {
            _spectralGraph.State = GraphBase.ViewState.Drawn;
            var samples = _controller.ReadSamples();
            // The graph's state is replaced by the controller's state after the read, so a failed
            // read can show. A null or empty array is returned unchanged, and only non-empty input
            // goes through the forward FFT.
            _spectralGraph.State = _controller.State;

            // return null, 0 samples when state is not ok.
            if (samples == null || samples.Length == 0)
                return samples;

            // get FFT (magnitude) values from samples
            return FFT.ForwardDirect(samples).Magnitude;
        }
        #endregion

        #region Properties...

        /// <summary>
        /// Assigning this at once pushes its settings into the controller and initializes it, so
        /// the value is dereferenced right away.
        /// </summary>
        public FFTToolViewPlugin ToolView
        {
            get { return _toolView; }
            set
            {
                _toolView = value;
                InitializeView();
            }
        }
        #endregion



        #region Methods...

        /// <summary>
        /// The lock flag and signal name are handed to the controller before Initialize is called,
        /// and the menu and ribbon checks are synced afterwards.
        /// </summary>
        private void InitializeView()
        {
            _controller.LockedToSignal = _toolView.LockedToSignal;
            _controller.ActiveSignalName = _toolView.ActiveSignal;
            _controller.Initialize();

            // Setting Checked raises CheckedChanged, which writes the same value back to the tool
            // view and the controller.
            _lockToSignalMenuItem.Checked = _toolView.LockedToSignal;
            _ribbon.SetCheck(Schema.Locked, _toolView.LockedToSignal);
        }

        #endregion



        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
                // The handlers are detached before the controller is disposed, so no later event
                // reaches this control.
                _controller.RefreshView -= _controller_RefreshView;
                _controller.ActiveSignalChanged -= _controller_ActiveSignalChanged;
                _controller.Dispose();
            }
            base.Dispose(disposing);
        }

        private void _scaleToFitMenuItem_Click(object sender, EventArgs e)
        {
            _spectralGraph.AutoScale();
            Refresh();
        }

        private void informationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowInfoDialog();
        }

        private void ShowInfoDialog()
        {
            // The dialog opens at the mouse pointer and is disposed once it closes.
            using (InfoDialog id = new InfoDialog(_controller.GetInfoText(false)))
            {
                id.Location = Cursor.Position;
                id.ShowDialog(this);
            }
        }

        /// <summary>
        /// Tooltips are built on hover, so they show the current lock state and the current info
        /// text.
        /// </summary>
        private void _ribbon_ItemHoover(object sender, RibbonItemEventArgs e)
        {
            switch (e.Item.Name)
            {
                case Schema.Locked:
                {
                    // The signal is named only when the item is checked and a signal is active;
                    // otherwise the unlocked text is shown.
                    e.Item.TooltipText =
                        e.Item.Checked && _controller.ActiveSignal != null
                            ? String.Format(Strings.ToolViewLockedTo, _controller.ActiveSignal)
                            : Strings.ToolViewUnlocked;
                    break;
                }
				case Schema.Info:
				{
                    e.Item.TooltipText = _controller.GetInfoText(true);
				    break;
				}
            }
        }

        private void _ribbon_ItemClicked(object sender, RibbonItemEventArgs e)
        {
            if (e.Item.Name == Schema.Scale)
                _spectralGraph.AutoScale();

            else if (e.Item.Name == Schema.Info)
                ShowInfoDialog();
        }

        private void _ribbon_ItemCheckChanged(object sender, RibbonItemEventArgs e)
        {
            // Changes are ignored until ToolView is set; after that, both the tool view and the
            // controller get the new flag.
            if (e.Item.Name == Schema.Locked && _toolView != null)
            {
                _toolView.LockedToSignal = e.Item.Checked;
                _controller.LockedToSignal = e.Item.Checked;
            }
        }

        private void _lockToSignalMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            _toolView.LockedToSignal = _lockToSignalMenuItem.Checked;
            _controller.LockedToSignal = _lockToSignalMenuItem.Checked;
            _ribbon.SetCheck(Schema.Locked, _toolView.LockedToSignal);
        }

        private void _fftContextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The lock flag is re-read when the menu opens, so the menu item reflects changes made
            // through the ribbon.
            if (_toolView != null)
                _lockToSignalMenuItem.Checked = _toolView.LockedToSignal;
        }

        /// <summary>
        /// Copies the graph's current ranges and locks into the tool view, where
        /// ActiveSignalChanged later reads them back. It runs on every AxisChanged.
        /// </summary>
        public void UpdateProperties()
        {
            if (_toolView != null)
            {
                _toolView.Axes.XAxisLow = _spectralGraph.XAxis.Low;
                _toolView.Axes.XAxisHigh = _spectralGraph.XAxis.High;
                _toolView.Axes.YAxisLow = _spectralGraph.YAxis.Low;
                _toolView.Axes.YAxisHigh = _spectralGraph.YAxis.High;
                _toolView.Axes.XAxisLock = _spectralGraph.XAxis.LockAxis;
                _toolView.Axes.YAxisLock = _spectralGraph.YAxis.LockAxis;
            }
        }

        private void _spectralGraph_AxisChanged(object sender, EventArgs e)
        {
            UpdateProperties();
        }

        private void graphToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _spectralGraph.CopyToClipboard();
        }

        private void dataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The spectrum is recomputed here, which also updates the graph's state. Only the
            // first half is copied, since the magnitudes of a real signal mirror past the
            // midpoint: 8 values copy indices 0 to 3, and 7 values copy 0 to 2 because of integer
            // division.
            var fft = AcquireYSamples();
            if (fft != null && fft.Length > 0)
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                for (var i = 0; i < fft.Length / 2; i++)
                {
                    // Every value, including the last, is followed by a tab, so the clipboard
                    // holds one tab-separated row.
                    sb.Append(fft[i]);
                    sb.Append("\t");
                }
                Clipboard.SetText(sb.ToString());
            }
        }

        private void _spectralGraph_KeyUp(object sender, KeyEventArgs e)
        {
            // F1 on the graph opens help, just like the help menu item.
            if (e.KeyCode == Keys.F1)
                ShowHelp();
        }

        private void helpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        private void ShowHelp()
        {
            AppUtilities.ShowHelp(this);
        }

        internal void SetSignalSheet(ISignalSheet sheet)
        {
            // Points the controller at a different sheet after construction.
            _controller.SetSignalSheet(sheet);
        }

        #region Component Designer generated code

        /// <summary>
        /// The axes are hidden and the sampling rate is 1 here. The constructor turns the axes on,
        /// and ActiveSignalChanged sets the real rate.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FFTControl));
            this._fftContextMenu = new ContextMenuStrip(this.components);
            this.informationToolStripMenuItem = new ToolStripMenuItem();
            this.copyToolStripMenuItem = new ToolStripMenuItem();
            this.graphToolStripMenuItem = new ToolStripMenuItem();
            this.dataToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this._lockToSignalMenuItem = new ToolStripMenuItem();
            this._scaleToFitMenuItem = new ToolStripMenuItem();
            this._ribbon = new RibbonControl();
            this._spectralGraph = new SpectralGraph();
            this._fftContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // _fftContextMenu
            // 
            this._fftContextMenu.Items.AddRange(new ToolStripItem[] {
                this.informationToolStripMenuItem,
                this.copyToolStripMenuItem,
                this.toolStripSeparator1,
                this._lockToSignalMenuItem,
                this._scaleToFitMenuItem});
            this._fftContextMenu.Name = "_fftContextMenu";
            resources.ApplyResources(this._fftContextMenu, "_fftContextMenu");
            this._fftContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this._fftContextMenu_Opening);
            // 
            // informationToolStripMenuItem
            // 
            this.informationToolStripMenuItem.Image = Images.Info_Round_Blue_16;
            this.informationToolStripMenuItem.Name = "informationToolStripMenuItem";
            resources.ApplyResources(this.informationToolStripMenuItem, "informationToolStripMenuItem");
            this.informationToolStripMenuItem.Click += new EventHandler(this.informationToolStripMenuItem_Click);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.graphToolStripMenuItem,
                this.dataToolStripMenuItem});
            this.copyToolStripMenuItem.Image = Images.CopyImage;
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            resources.ApplyResources(this.copyToolStripMenuItem, "copyToolStripMenuItem");
            // 
            // graphToolStripMenuItem
            // 
            this.graphToolStripMenuItem.Name = "graphToolStripMenuItem";
            resources.ApplyResources(this.graphToolStripMenuItem, "graphToolStripMenuItem");
            this.graphToolStripMenuItem.Click += new EventHandler(this.graphToolStripMenuItem_Click);
            // 
            // dataToolStripMenuItem
            // 
            this.dataToolStripMenuItem.Name = "dataToolStripMenuItem";
            resources.ApplyResources(this.dataToolStripMenuItem, "dataToolStripMenuItem");
            this.dataToolStripMenuItem.Click += new EventHandler(this.dataToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // _lockToSignalMenuItem
            // 
            this._lockToSignalMenuItem.CheckOnClick = true;
            this._lockToSignalMenuItem.Image = Images.Locked_16;
            this._lockToSignalMenuItem.Name = "_lockToSignalMenuItem";
            resources.ApplyResources(this._lockToSignalMenuItem, "_lockToSignalMenuItem");
            this._lockToSignalMenuItem.CheckedChanged += new EventHandler(this._lockToSignalMenuItem_CheckedChanged);
            // 
            // _scaleToFitMenuItem
            // 
            this._scaleToFitMenuItem.Image = Images.ScaleToFit;
            this._scaleToFitMenuItem.Name = "_scaleToFitMenuItem";
            resources.ApplyResources(this._scaleToFitMenuItem, "_scaleToFitMenuItem");
            this._scaleToFitMenuItem.Click += new EventHandler(this._scaleToFitMenuItem_Click);
            // 
            // _ribbon
            // 
            this._ribbon.BackColor = Color.Transparent;
            resources.ApplyResources(this._ribbon, "_ribbon");
            this._ribbon.Name = "_ribbon";
            this._ribbon.ItemClicked += new EventHandler<RibbonItemEventArgs>(this._ribbon_ItemClicked);
            this._ribbon.ItemCheckChanged += new EventHandler<RibbonItemEventArgs>(this._ribbon_ItemCheckChanged);
            this._ribbon.ItemHoover += new EventHandler<RibbonItemEventArgs>(this._ribbon_ItemHoover);
            // 
            // _spectralGraph
            // 
            resources.ApplyResources(this._spectralGraph, "_spectralGraph");
            this._spectralGraph.FailureText = "An error occurred while drawing the view.";
            this._spectralGraph.Name = "_spectralGraph";
            this._spectralGraph.SamplingRate = 1D;
            this._spectralGraph.ShowGrid = true;
            this._spectralGraph.ShowXAxis = false;
            this._spectralGraph.ShowYAxis = false;
            this._spectralGraph.State = GraphBase.ViewState.Drawn;
            this._spectralGraph.XAxisHeight = 17;
            this._spectralGraph.XAxisLabel = "";
            this._spectralGraph.XAxisUnit = "";
            this._spectralGraph.YAxisLabel = "";
            this._spectralGraph.YAxisUnit = "";
            this._spectralGraph.YAxisWidth = 25;
            this._spectralGraph.AxisChanged += new EventHandler(this._spectralGraph_AxisChanged);
            this._spectralGraph.KeyUp += new KeyEventHandler(this._spectralGraph_KeyUp);
            // 
            // FFTControl
            // 
            this.BackColor = Color.White;
            this.ContextMenuStrip = this._fftContextMenu;
            this.Controls.Add(this._spectralGraph);
            this.Controls.Add(this._ribbon);
            this.Name = "FFTControl";
            resources.ApplyResources(this, "$this");
            this._fftContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
