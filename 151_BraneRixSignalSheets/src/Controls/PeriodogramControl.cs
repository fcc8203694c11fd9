/*
 * Hosts a spectral graph that shows a periodogram of the active signal of a signal sheet, with a
 * ribbon and context menu for its settings. A SpectralController picks the signal and reads
 * samples, and the graph asks this control for values through AcquireYSamples, which hands the
 * samples to a Periodogram. Setting ToolView runs InitializeView, which builds the periodogram and
 * starts the controller, so ToolView must be assigned before signal or data events are handled.
 * The lock state, FFT settings and axis ranges are kept in the tool view, and both the ribbon and
 * the menu write into it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.SignalSheets.Core;
using BraneRix.SignalProcessing.Spectral;
using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Controls;

namespace BraneRix.SignalSheets.Controls
{
    [DesignTimeVisible(false)]
    public class PeriodogramControl : UserControl
    {
        #region Designer Fields

        private IContainer components;
        private ContextMenuStrip _fftContextMenu;
        private ToolStripMenuItem _lockToSignalMenuItem;
        private ToolStripMenuItem _scaleToFitMenuItem;
        private RibbonControl _ribbon;
        private SpectralGraph _spectralGraph;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem informationToolStripMenuItem;
        private ToolStripMenuItem propertiesToolStripMenuItem;
        private ToolStripMenuItem copyGraphToolStripMenuItem;
        private ToolStripMenuItem graphToolStripMenuItem;
        private ToolStripMenuItem dataToolStripMenuItem;

        #endregion

        #region Private Classes

        /// <summary>
        /// Names of the ribbon items; the switch statements in the ribbon handlers match on these
        /// same strings.
        /// </summary>
        static class Schema
        {
            public const string Properties = "properties";
            public const string Info = "info";
            public const string Locked = "locked";
            public const string Scale = "scale";
        }

        #endregion

        #region Fields

        private readonly ISignalSheet _sheet;
        private PeriodogramToolView _toolView;
        private Periodogram _periodogram;
        private readonly SpectralController _controller;
        /// <summary>
        /// Set by the first active-signal change that is accepted; once true, a view locked to its
        /// signal ignores later signal changes.
        /// </summary>
        private bool _isInitialized;

        #endregion

        #region Constructor

        /// <summary>
        /// The controller is set up before the ribbon and graph, and the sample limits are passed
        /// straight to it; the graph's axes, hidden by the designer, are turned on here.
        /// </summary>
        public PeriodogramControl(ISignalSheet signalSheet)
        {
            InitializeComponent();

            // initialize controller
            _controller = new SpectralController(signalSheet.Workspace);
            _controller.SetSignalSheet(signalSheet);
            _controller.MaximumNumberOfSamples = 200000;
            _controller.MaximumTimeMarkerSamples = 10000;
            _controller.MinimumNumberOfSamples = 16;
            _controller.ViewName = Strings.Periodogram;
            _controller.ActiveSignalChanged += _controller_ActiveSignalChanged;
            _controller.RefreshView += _controller_RefreshView;

            // this control can't be selected
            SetStyle(ControlStyles.Selectable, false);

            // initialize ribbon
            _ribbon.Items.Add(new RibbonItem(Schema.Properties, Strings.ChangePeriodogramProperties, false, Images.Properties));
            _ribbon.Items.Add(new RibbonItem(Schema.Info, String.Empty, false, Images.Info_Round_Blue_16));
            // Only the lock item passes true and two images, making it the checkable item handled
            // in _ribbon_ItemCheckChanged.
            _ribbon.Items.Add(new RibbonItem(Schema.Locked, String.Empty, true, Images.Unlocked_16, Images.Locked_16));
            _ribbon.Items.Add(new RibbonItem(Schema.Scale, Strings.ScaleToFit, false, Images.ScaleToFit));

            // add the data event handler for the spectral graph
            _sheet = signalSheet;
            // The graph pulls its Y values through this event, so every redraw goes through
            // AcquireSamples.
            _spectralGraph.AcquireYSamples += AcquireSamples;

            _spectralGraph.ShowXAxis = true;
            _spectralGraph.ShowYAxis = true;
            _spectralGraph.XAxisUnit = Strings.Hz;
        }

        #endregion

        #region Public Methods

        public void SetSignalSheet(ISignalSheet sheet)
        {
            _controller.SetSignalSheet(sheet);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Clears the graph's cached content, refreshes the title from the controller and repaints,
        /// all inside InvokeIfRequired.
        /// </summary>
        private void _controller_RefreshView(object sender, EventArgs e)
        {
            this.InvokeIfRequired(() =>
                {
                    _spectralGraph.InvalidateContent();
                    Text = _controller.WindowText;
                    Refresh();
                });
        }

        /// <summary>
        /// Changes with no signal or a signal without sessions are dropped, so Sessions[0] below
        /// always exists for e.Signal.
        /// </summary>
        private void _controller_ActiveSignalChanged(object sender, SpectralController.ActiveSignalChangedEventArgs e)
        {
            if (e.Signal == null || e.Signal.Sessions.Count == 0)
                return;

            // A locked view takes one signal change, the first, and then stays on that signal.
            if (_toolView.LockedToSignal && _isInitialized)
                return;

            // refresh the graph
            _isInitialized = true;
            _spectralGraph.InvalidateContent();
            // The sampling rate comes from the first session only.
            _spectralGraph.SamplingRate = _controller.ActiveSignal.Sessions[0].SamplingRate;
            _spectralGraph.YAxisUnit = _controller.ActiveSignal.Info.Unit;
            Text = _controller.WindowText;
            _toolView.ActiveSignal = _controller.ActiveSignalName;

            // With auto-scaling, an axis saved in the tool view is restored only if it is both set
            // and locked; otherwise Y is auto-scaled and X is left as is. Without auto-scaling,
            // any set axis is restored whether locked or not.
            if (e.AutoScale)
            {
                if (_toolView.Axes.YAxisSet && _toolView.Axes.YAxisLock)
                {
                    _spectralGraph.YAxis.SetLowHigh(_toolView.Axes.YAxisLow, _toolView.Axes.YAxisHigh);
                }
                else
                {
                    _spectralGraph.AutoScale();
                }

                if (_toolView.Axes.XAxisSet && _toolView.Axes.XAxisLock)
                {
                    _spectralGraph.XAxis.SetLowHigh(_toolView.Axes.XAxisLow, _toolView.Axes.XAxisHigh);
                }
            }
            else
            {
                if (_toolView.Axes.XAxisSet)
                {
                    _spectralGraph.XAxis.SetLowHigh(_toolView.Axes.XAxisLow, _toolView.Axes.XAxisHigh);
                }

                if (_toolView.Axes.YAxisSet)
                {
                    _spectralGraph.YAxis.SetLowHigh(_toolView.Axes.YAxisLow, _toolView.Axes.YAxisHigh);
                }
            }

            // The lock flags are copied in both branches, so the graph always ends with the tool
            // view's axis locks.
            _spectralGraph.XAxis.LockAxis = _toolView.Axes.XAxisLock;
            _spectralGraph.YAxis.LockAxis = _toolView.Axes.YAxisLock;
        }

        /// <summary>
        /// The graph shows Processing while the controller reads, then takes the controller's
        /// state. Data no longer than MinimumSampleSize, or null, is returned untouched instead of
        /// being transformed.
        /// </summary>
        private double[] AcquireSamples()
        {
            // set state to processing
            _spectralGraph.State = GraphBase.ViewState.Processing;

            // read the data
            var data = _controller.ReadSamples();

            // set state back to controller state
            _spectralGraph.State = _controller.State;

            // if there is data and it is big enough for a periodogram calculation
            if (data != null && data.Length > _periodogram.MinimumSampleSize)
            {
                // calculate the fft or spectrum
                return _periodogram.Calculate(data, true);
            }

            return data;
        }

        #endregion

        #region Public Properties

        public PeriodogramToolView ToolView
        {
            get { return _toolView; }
            // Every assignment rebuilds the periodogram and restarts the controller through
            // InitializeView.
            set
            {
                _toolView = value;
                InitializeView();
            }
        }

        #endregion

        #region Private Methods

        private void InitializeView()
        {
            // Global settings from the "BraneRix.Periodogram" key are applied only to a view that
            // is not yet initialized, so saved per-view settings are not overwritten. An empty
            // value leaves the defaults.
            if (!_toolView.Initialized)
            {
                // load global settings
                string description = _sheet.Workspace.Application.Settings.GetStringValue("BraneRix.Periodogram", String.Empty);
                if (!String.IsNullOrEmpty(description))
                {
                    PropertyBag bag = new PropertyBag();
                    bag.ReadXml(description);
                    _toolView.Properties = bag;
                }
            }

            // initialize periodogram
            _periodogram = new Periodogram(_toolView.FFTOrder, _toolView.Overlap, _toolView.WindowType);

            // initialize the controller
            _controller.LockedToSignal = _toolView.LockedToSignal;
            // Lock state and signal name are given to the controller before Initialize runs.
            _controller.ActiveSignalName = _toolView.ActiveSignal;
            _controller.Initialize();

            // update the menu items
            _lockToSignalMenuItem.Checked = _toolView.LockedToSignal;

            // update the ribbon
            _ribbon.SetCheck(Schema.Locked, _toolView.LockedToSignal);
        }

        #endregion

        #region Overrides Of Control

        /// <summary>
        /// The handlers are detached before the controller is disposed, so it can no longer call
        /// back into this control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
                _controller.RefreshView -= _controller_RefreshView;
                _controller.ActiveSignalChanged -= _controller_ActiveSignalChanged;
                _controller.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Event Handlers

        private void _scaleToFitMenuItem_Click(object sender, EventArgs e)
        {
            _spectralGraph.AutoScale();
        }

        /// <summary>
        /// Keeps the tool view, controller and ribbon in step when the menu check changes.
        /// </summary>
        private void _lockToSignalMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            _toolView.LockedToSignal = _lockToSignalMenuItem.Checked;
            _controller.LockedToSignal = _lockToSignalMenuItem.Checked;

            // update the ribbon
            _ribbon.SetCheck(Schema.Locked, _toolView.LockedToSignal);
        }

        private void informationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowInfoDialog();
        }

        private void propertiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowProperties();
        }

        /// <summary>
        /// The dialog works in whole percent while the periodogram and tool view hold a ratio: 0.5
        /// shows as 50, and 75 entered becomes 0.75.
        /// </summary>
        private void ShowProperties()
        {
            using (var dialog = new PeriodogramPropertiesDialog
                                                 {
                                                     Overlap = Math.Round(_periodogram.OverlapRatio * 100),
                                                     FFTOrder = _periodogram.FFTOrder,
                                                     WindowType = _periodogram.SignalWindow
                                                 })
            {
                dialog.Location = Cursor.Position;
                AppUtilities.CorrectWindowLocation(dialog);

                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    _toolView.FFTOrder = dialog.FFTOrder;
                    _toolView.Overlap = dialog.Overlap / 100d;
                    _toolView.WindowType = dialog.WindowType;

                    // save global settings
                    _sheet.Workspace.Application.Settings.SetStringValue("BraneRix.Periodogram", _toolView.GlobalProperties.ToXml());

                    // reinitialize the view
                    InitializeView();
                    _spectralGraph.InvalidateContent();
                    Refresh();
                }
            }
        }

        /// <summary>
        /// Unlike the menu handler this does not set the menu item's check; the menu is brought
        /// back in step when it opens.
        /// </summary>
        private void _ribbon_ItemCheckChanged(object sender, RibbonItemEventArgs e)
        {
            switch (e.Item.Name)
            {
                case Schema.Locked:
                    _toolView.LockedToSignal = e.Item.Checked;
                    _controller.LockedToSignal = e.Item.Checked;
                    break;
            }
        }

        private void _ribbon_ItemClicked(object sender, RibbonItemEventArgs e)
        {
            switch (e.Item.Name)
            {
                case Schema.Scale:
                    _spectralGraph.AutoScale();
                    break;
                case Schema.Info:
                    ShowInfoDialog();
                    break;
                case Schema.Properties:
                    ShowProperties();
                    break;
            }
        }

        private void ShowInfoDialog()
        {
            using (InfoDialog dialog = new InfoDialog(_controller.GetInfoText(false) + GenerateInfoText()) { Location = Cursor.Position })
            {
                dialog.ShowDialog(this);
            }
        }

        /// <summary>
        /// The second value is 2 to the power FFTOrder - 1, e.g. an order of 10 gives 512. Trimming
        /// with an empty character array removes trailing white space, dropping the last line
        /// break.
        /// </summary>
        private string GenerateInfoText()
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendLine();
            builder.AppendLine(String.Format(Strings.FFTOrderInfo, _toolView.FFTOrder, Math.Pow(2, _toolView.FFTOrder - 1)));
            builder.AppendLine(String.Format(Strings.OverlapInfo, Math.Round(100 * _toolView.Overlap)));
            builder.AppendLine(String.Format(Strings.SignalWindow, _toolView.WindowType));
            return builder.ToString().TrimEnd(new char[0]);
        }

        /// <summary>
        /// The lock tooltip names the signal only when the item is checked and the controller has
        /// an active signal.
        /// </summary>
        private void _ribbon_ItemHoover(object sender, RibbonItemEventArgs e)
        {
            switch (e.Item.Name)
            {
                case Schema.Locked:
                    string text = String.Empty;
                    if (e.Item.Checked && _controller.ActiveSignal != null)
                    {
                        text = String.Format(Strings.ToolViewLockedTo, _controller.ActiveSignal.Info.Label);
                    }
                    else
                    {
                        text = Strings.ToolViewUnlocked;
                    }
                    e.Item.TooltipText = text;
                    break;
                case Schema.Info:
                    e.Item.TooltipText = _controller.GetInfoText(true);
                    break;
            }
        }

        /// <summary>
        /// Syncs the menu check with the tool view, which the ribbon may have changed.
        /// </summary>
        private void _fftContextMenu_Opening(object sender, CancelEventArgs e)
        {
            _lockToSignalMenuItem.Checked = _toolView.LockedToSignal;
        }

        /// <summary>
        /// Copies the graph's current axis ranges and locks into the tool view, where
        /// ActiveSignalChanged reads them back.
        /// </summary>
        internal void UpdateProperties()
        {
            _toolView.Axes.XAxisLow = _spectralGraph.XAxis.Low;
            _toolView.Axes.XAxisHigh = _spectralGraph.XAxis.High;
            _toolView.Axes.YAxisLow = _spectralGraph.YAxis.Low;
            _toolView.Axes.YAxisHigh = _spectralGraph.YAxis.High;
            _toolView.Axes.XAxisLock = _spectralGraph.XAxis.LockAxis;
            _toolView.Axes.YAxisLock = _spectralGraph.YAxis.LockAxis;
        }

        private void _spectralGraph_AxisChanged(object sender, EventArgs e)
        {
            UpdateProperties();
        }

        private void graphToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _spectralGraph.CopyToClipboard();
        }

        /// <summary>
        /// Runs the same read and transform as the graph, then copies only the first data.Length /
        /// 2 values, each followed by a tab: 1024 values give 512 entries.
        /// </summary>
        private void dataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var data = AcquireSamples();
            if (data != null && data.Length > 0)
            {
                var builder = new StringBuilder();
                for (var i = 0; i < data.Length / 2; i++)
                {
                    builder.Append(data[i]);
                    builder.Append("\t");
                }
                Clipboard.SetText(builder.ToString());
            }
        }

        /// <summary>
        /// F1 on the graph opens the same help as the menu.
        /// </summary>
        private void _spectralGraph_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                ShowHelp();
            }
        }

        private void helpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        void ShowHelp()
        {
            AppUtilities.ShowHelp(this);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Builds the context menu, ribbon and spectral graph and wires their events to the
        /// handlers above; the graph starts in the Processing state with both axes hidden until the
        /// constructor enables them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PeriodogramControl));
            this._fftContextMenu = new ContextMenuStrip(this.components);
            this.propertiesToolStripMenuItem = new ToolStripMenuItem();
            this.informationToolStripMenuItem = new ToolStripMenuItem();
            this.copyGraphToolStripMenuItem = new ToolStripMenuItem();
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
            this.propertiesToolStripMenuItem,
            this.informationToolStripMenuItem,
            this.copyGraphToolStripMenuItem,
            this.toolStripSeparator1,
            this._lockToSignalMenuItem,
            this._scaleToFitMenuItem});
            this._fftContextMenu.Name = "_fftContextMenu";
            resources.ApplyResources(this._fftContextMenu, "_fftContextMenu");
            this._fftContextMenu.Opening += new CancelEventHandler(this._fftContextMenu_Opening);
            // 
            // propertiesToolStripMenuItem
            // 
            this.propertiesToolStripMenuItem.Image = Images.Properties;
            this.propertiesToolStripMenuItem.Name = "propertiesToolStripMenuItem";
            resources.ApplyResources(this.propertiesToolStripMenuItem, "propertiesToolStripMenuItem");
            this.propertiesToolStripMenuItem.Click += new EventHandler(this.propertiesToolStripMenuItem_Click);
            // 
            // informationToolStripMenuItem
            // 
            this.informationToolStripMenuItem.Image = Images.Info_Round_Blue_16;
            this.informationToolStripMenuItem.Name = "informationToolStripMenuItem";
            resources.ApplyResources(this.informationToolStripMenuItem, "informationToolStripMenuItem");
            this.informationToolStripMenuItem.Click += new EventHandler(this.informationToolStripMenuItem_Click);
            // 
            // copyGraphToolStripMenuItem
            // 
            this.copyGraphToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.graphToolStripMenuItem,
            this.dataToolStripMenuItem});
            this.copyGraphToolStripMenuItem.Image = Images.CopyImage;
            this.copyGraphToolStripMenuItem.Name = "copyGraphToolStripMenuItem";
            resources.ApplyResources(this.copyGraphToolStripMenuItem, "copyGraphToolStripMenuItem");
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
            this._lockToSignalMenuItem.Image = Images.Locked_16;
            this._lockToSignalMenuItem.CheckOnClick = true;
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
            this._spectralGraph.State = GraphBase.ViewState.Processing;
            this._spectralGraph.XAxisHeight = 17;
            this._spectralGraph.XAxisLabel = "";
            this._spectralGraph.XAxisUnit = "";
            this._spectralGraph.YAxisLabel = "";
            this._spectralGraph.YAxisUnit = "";
            this._spectralGraph.YAxisWidth = 25;
            this._spectralGraph.AxisChanged += new EventHandler(this._spectralGraph_AxisChanged);
            this._spectralGraph.KeyUp += new KeyEventHandler(this._spectralGraph_KeyUp);
            // 
            // PeriodogramControl
            // 
            this.BackColor = Color.White;
            this.ContextMenuStrip = this._fftContextMenu;
            this.Controls.Add(this._spectralGraph);
            this.Controls.Add(this._ribbon);
            this.Name = "PeriodogramControl";
            resources.ApplyResources(this, "$this");
            this._fftContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
