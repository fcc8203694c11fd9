/*
 * Shows an autoregressive power spectrum of the signal selected by a SpectralController. The graph
 * pulls its y values through AcquireSamples: the controller reads raw samples, these are windowed
 * and fitted with a Burg model, and the model's coefficients are turned into a spectrum. An
 * ARSpectrumToolView holds the per-view settings (model order, window, spectrum size, axis ranges,
 * signal lock). Assigning ToolView runs InitializeView, which creates the model, so it must happen
 * before the graph first asks for samples. Ribbon buttons and context-menu items lead to the same
 * actions, and the properties dialog saves its settings as XML in the application settings.
 */
using System;
using System.Drawing;
using BraneRix.Statistics;
using Lorvitor.ApplicationModel;
using BraneRix.SignalSheets.Core;
using System.Windows.Forms;
using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Controls;
using BraneRix.SignalProcessing.Modeling;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using BraneRix.SignalProcessing.Spectral;
using BraneRix.SignalProcessing.Windowing;
using System.Text;

namespace BraneRix.SignalSheets.Controls
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public class ARSpectrumControl : UserControl
    {
        /// <summary>
        /// Set only through the ToolView property; most handlers dereference it without a null
        /// check.
        /// </summary>
        private ARSpectrumToolView _toolView;
        private readonly SpectralController _controller;
        /// <summary>
        /// Null until InitializeView runs, and rebuilt on every later call so that a changed AR
        /// order takes effect.
        /// </summary>
        private BurgModel _model;
        private readonly ISignalSheet _sheet;
        /// <summary>
        /// Becomes true after the first usable active signal. From then on a locked view ignores
        /// further signal changes.
        /// </summary>
        private bool _isInitialized = false;

        private System.ComponentModel.IContainer components;
        private ContextMenuStrip _fftContextMenu;
        private ToolStripMenuItem _lockToSignalMenuItem;
        private ToolStripMenuItem _scaleToFitMenuItem;
        private RibbonControl _ribbon;
        private SpectralGraph _spectralGraph;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem informationToolStripMenuItem;
        private ToolStripMenuItem copyGraphToolStripMenuItem;
        private ToolStripMenuItem graphToolStripMenuItem;
        private ToolStripMenuItem dataToolStripMenuItem;
        private ToolStripMenuItem propertiesToolStripMenuItem;

        public ARSpectrumControl(ISignalSheet signalSheet)
        {
            InitializeComponent();
            _sheet = signalSheet;
            _controller = new SpectralController(signalSheet.Workspace);
            _controller.SetSignalSheet(signalSheet);
            // Sample limits for the controller's reads; the minimum of 16 keeps the Burg fit from
            // working on tiny inputs.
            _controller.MaximumNumberOfSamples = 100000;
            _controller.MaximumTimeMarkerSamples = 10000;
            _controller.MinimumNumberOfSamples = 16;
            _controller.ViewName = Strings.ARSpectrum;
            _controller.ActiveSignalChanged += new EventHandler<SpectralController.ActiveSignalChangedEventArgs>(_controller_ActiveSignalChanged);
            _controller.RefreshView += _controller_RefreshView;
            SetStyle(ControlStyles.Selectable, false);
            _ribbon.Items.Add(new RibbonItem(Schema.Properties, Strings.ChangeARSpectrumProperties, false, Images.Properties, null));
            _ribbon.Items.Add(new RibbonItem(Schema.Info, string.Empty, false, Images.Info_Round_Blue_16, null));
            // The only item created with true and two images; its check state is what
            // _ribbon_ItemCheckChanged reacts to.
            _ribbon.Items.Add(new RibbonItem(Schema.Locked, string.Empty, true, Images.Unlocked_16, Images.Locked_16));
            _ribbon.Items.Add(new RibbonItem(Schema.Scale, Strings.ScaleToFit, false, Images.ScaleToFit, null));
            // The graph gets its y data by calling AcquireSamples, so the whole AR computation
            // runs on demand from the graph.
            _spectralGraph.AcquireYSamples += new AcquireSamplesHandler(AcquireSamples);
            _spectralGraph.ShowXAxis = true;
            _spectralGraph.ShowYAxis = true;
            _spectralGraph.XAxisUnit = Strings.Hz;
        }

        internal void SetSignalSheet()
        {
        }

        /// <summary>
        /// The graph content is invalidated before Refresh so the repaint recomputes the spectrum
        /// and does not reuse old data.
        /// </summary>
        private void _controller_RefreshView(object sender, EventArgs e)
        {
            _spectralGraph.InvalidateContent();
            this.Text = _controller.WindowText;
            this.Refresh();
        }

        /// <summary>
        /// Ignores signals with no sessions, because the sampling rate is read from Sessions[0].
        /// </summary>
        private void _controller_ActiveSignalChanged(object sender, SpectralController.ActiveSignalChangedEventArgs e)
        {
            if (e.Signal == null || e.Signal.Sessions.Count == 0)
            {
                return;
            }
            // Keeps a locked view on its first signal. The first usable signal is still accepted
            // so the view gets initialized.
            if (_toolView.LockedToSignal && _isInitialized)
            {
                return;
            }
            _isInitialized = true;
            _spectralGraph.InvalidateContent();
            // The sampling rate comes from the controller's active signal rather than from
            // e.Signal, and it sets the frequency scale of the x axis.
            _spectralGraph.SamplingRate = _controller.ActiveSignal.Sessions[0].SamplingRate;
            _spectralGraph.YAxisUnit = _controller.ActiveSignal.Info.Unit;
            this.Text = _controller.WindowText;
            _toolView.ActiveSignal = _controller.ActiveSignalName;
            // With auto-scaling, only locked saved ranges override the fit. Without it, every
            // saved range is restored, locked or not.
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
            // Lock flags are copied after the ranges have been set.
            _spectralGraph.XAxis.LockAxis = _toolView.Axes.XAxisLock;
            _spectralGraph.YAxis.LockAxis = _toolView.Axes.YAxisLock;
        }

        /// <summary>
        /// Returns null when there are no samples or the Burg estimate fails. The graph state shows
        /// NotInitialized during the read and then takes the controller's state.
        /// </summary>
        private double[] AcquireSamples()
        {
            _spectralGraph.State = GraphBase.ViewState.NotInitialized;
            double[] x = _controller.ReadSamples();
            _spectralGraph.State = _controller.State;
            if (x != null)
            {
                ARMAParameters parameters = _model.Estimate(SignalWindow.ApplyWindow(x, _toolView.WindowType));
                if (parameters == null)
                    return null;
                // The power scale is divided by the power-scaling factor of the same window
                // applied to the samples, for example 2.0 / 0.5 = 4.0. Changing the window in one
                // place and not the other would misscale the result.
                return SpectralUtilities.CalculateARSpectrum(parameters.Denumerator, parameters.PowerScale / SignalWindow.GetPowerScalingFactor(_toolView.WindowType), _toolView.SpectrumSize, true);
            }
            return null;
        }

        public ARSpectrumToolView ToolView
        {
            get
            {
                return _toolView;
            }
            // Each assignment reinitializes the controller and rebuilds the model.
            set
            {
                _toolView = value;
                InitializeView();
            }
        }

        /// <summary>
        /// Saved global settings are loaded only into a tool view that is not yet initialized, so
        /// existing per-view settings are not overwritten. The lock state and signal name must
        /// reach the controller before Initialize.
        /// </summary>
        private void InitializeView()
        {
            if (!_toolView.Initialized)
            {
                string data = _sheet.Workspace.Application.Settings.GetStringValue("BraneRix.ARSpectrum", string.Empty);
                if (!string.IsNullOrEmpty(data))
                {
                    PropertyBag bag = new PropertyBag();
                    bag.ReadXml(data);
                    _toolView.Properties = bag;
                }
            }
            _controller.LockedToSignal = _toolView.LockedToSignal;
            _controller.ActiveSignalName = _toolView.ActiveSignal;
            _controller.Initialize();
            _model = new BurgModel();
            _model.NumberOfPoles = _toolView.AROrder;
            _lockToSignalMenuItem.Checked = _toolView.LockedToSignal;
            _ribbon.SetCheck(Schema.Locked, _toolView.LockedToSignal);
        }

        /// <summary>
        /// Unsubscribes from the controller before disposing it so no handler runs on a disposed
        /// control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
                _controller.RefreshView -= _controller_RefreshView;
                // A new delegate instance unsubscribes correctly because delegates compare equal
                // by target and method.
                _controller.ActiveSignalChanged -= new EventHandler<SpectralController.ActiveSignalChangedEventArgs>(_controller_ActiveSignalChanged);
                _controller.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Names tie the ribbon items added in the constructor to the name checks in the ribbon
        /// handlers.
        /// </summary>
        private static class Schema
        {
            internal const string Properties = "properties";
            internal const string Info = "info";
            internal const string Locked = "locked";
            internal const string Scale = "scale";
        }

        private void _scaleToFitMenuItem_Click(object sender, EventArgs e)
        {
            _spectralGraph.AutoScale();
        }

        /// <summary>
        /// Keeps the tool view, controller and ribbon check in step when the menu item toggles.
        /// </summary>
        private void _lockToSignalMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            _toolView.LockedToSignal = _lockToSignalMenuItem.Checked;
            _controller.LockedToSignal = _lockToSignalMenuItem.Checked;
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
        /// The dialog is prefilled from the tool view. On OK, the settings are saved under the same
        /// key InitializeView reads, then InitializeView rebuilds the model with the new order.
        /// </summary>
        private void ShowProperties()
        {
            ARSpectrumPropertiesDialog dialog = new ARSpectrumPropertiesDialog();
            dialog.SpectrumSize = _toolView.SpectrumSize;
            dialog.AROrder = _toolView.AROrder;
            dialog.WindowType = _toolView.WindowType;
            dialog.Location = Cursor.Position;
            AppUtilities.CorrectWindowLocation(dialog);
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                _toolView.SpectrumSize = dialog.SpectrumSize;
                _toolView.AROrder = dialog.AROrder;
                _toolView.WindowType = dialog.WindowType;
                _sheet.Workspace.Application.Settings.SetStringValue("BraneRix.ARSpectrum", _toolView.GlobalProperties.ToXml());
                InitializeView();
                _spectralGraph.InvalidateContent();
                this.Refresh();
            }
            dialog.Dispose();
        }

        /// <summary>
        /// Does not update _lockToSignalMenuItem; _fftContextMenu_Opening resynchronizes it before
        /// the menu is shown.
        /// </summary>
        private void _ribbon_ItemCheckChanged(object sender, RibbonItemEventArgs e)
        {
            if (e.Item.Name == Schema.Locked)
            {
                _toolView.LockedToSignal = e.Item.Checked;
                _controller.LockedToSignal = e.Item.Checked;
            }
        }

        /// <summary>
        /// The Locked item is not handled here; its toggle arrives through ItemCheckChanged.
        /// </summary>
        private void _ribbon_ItemClicked(object sender, RibbonItemEventArgs e)
        {
            if (e.Item.Name == Schema.Scale)
            {
                _spectralGraph.AutoScale();
                return;
            }
            if (e.Item.Name == Schema.Info)
            {
                ShowInfoDialog();
                return;
            }
            if (e.Item.Name == Schema.Properties)
            {
                ShowProperties();
            }
        }

        private void ShowInfoDialog()
        {
            InfoDialog form = new InfoDialog(_controller.GetInfoText(false) + GenerateInfoText());
            form.Location = Cursor.Position;
            form.ShowDialog(this);
            form.Dispose();
        }

        /// <summary>
        /// The leading blank line separates these lines from the controller's text; TrimEnd drops
        /// the final newline.
        /// </summary>
        private string GenerateInfoText()
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendLine();
            builder.AppendLine(string.Format(Strings.NumberOfParameters, _toolView.AROrder));
            builder.AppendLine(string.Format(Strings.SpectrumSize, _toolView.SpectrumSize));
            builder.AppendLine(string.Format(Strings.SignalWindow, _toolView.WindowType));
            builder.AppendLine(string.Format(Strings.Algorithm, "Burg"));
            return builder.ToString().TrimEnd();
        }

        /// <summary>
        /// The locked tooltip names a signal only when the item is checked and a signal exists;
        /// otherwise it shows the unlocked text.
        /// </summary>
        private void _ribbon_ItemHoover(object sender, RibbonItemEventArgs e)
        {
            switch (e.Item.Name)
            {
                case Schema.Locked:
                    string text;
                    if (e.Item.Checked && _controller.ActiveSignal != null)
                    {
                        text = string.Format(Strings.ToolViewLockedTo, _controller.ActiveSignal.Info.Label);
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
        /// The ribbon can change the lock state while the menu is closed. Setting Checked here
        /// fires CheckedChanged, which writes the same value back.
        /// </summary>
        private void _fftContextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            _lockToSignalMenuItem.Checked = _toolView.LockedToSignal;
        }

        /// <summary>
        /// Copies the graph's current ranges and locks into the tool view so they are saved and
        /// restored by _controller_ActiveSignalChanged.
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
        /// Recomputes the spectrum rather than using what is drawn, and copies only the first half:
        /// a 512-value result gives 256 tab-separated values, each followed by a tab.
        /// </summary>
        private void dataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            double[] x = AcquireSamples();
            if (x != null && x.Length > 0)
            {
                StringBuilder builder = new StringBuilder();
                for (int i = 0; i < x.Length / 2; i++)
                {
                    builder.Append(x[i]);
                    builder.Append("\t");
                }
                Clipboard.SetText(builder.ToString());
            }
        }

        private void helpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AppUtilities.ShowHelp(this);
        }

        /// <summary>
        /// F1 shows help whether the key is released on the control itself or on the graph.
        /// </summary>
        private void ARSpectrumControl_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                helpToolStripMenuItem_Click(null, null);
            }
        }

        private void _spectralGraph_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                helpToolStripMenuItem_Click(null, null);
            }
        }

        /// <summary>
        /// Only forwards the sheet to the controller; _sheet still refers to the sheet given to the
        /// constructor.
        /// </summary>
        internal void SetSignalSheet(ISignalSheet sheet)
        {
            _controller.SetSignalSheet(sheet);
        }

        /// <summary>
        /// The axes are hidden and the sampling rate is 1 here; the constructor turns the axes on
        /// and ActiveSignalChanged sets the real sampling rate afterwards.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ARSpectrumControl));
            this._fftContextMenu = new ContextMenuStrip(this.components);
            this.informationToolStripMenuItem = new ToolStripMenuItem();
            this.copyGraphToolStripMenuItem = new ToolStripMenuItem();
            this.graphToolStripMenuItem = new ToolStripMenuItem();
            this.dataToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this._lockToSignalMenuItem = new ToolStripMenuItem();
            this._scaleToFitMenuItem = new ToolStripMenuItem();
            this._spectralGraph = new SpectralGraph();
            this._ribbon = new RibbonControl();
            this.propertiesToolStripMenuItem = new ToolStripMenuItem();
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
            this._fftContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this._fftContextMenu_Opening);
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
            // _spectralGraph
            // 
            resources.ApplyResources(this._spectralGraph, "_spectralGraph");
            this._spectralGraph.FailureText = "An error occurred while drawing the view.";
            this._spectralGraph.Name = "_spectralGraph";
            this._spectralGraph.SamplingRate = 1D;
            this._spectralGraph.ShowGrid = true;
            this._spectralGraph.ShowXAxis = false;
            this._spectralGraph.ShowYAxis = false;
            this._spectralGraph.State = GraphBase.ViewState.NotInitialized;
            this._spectralGraph.XAxisHeight = 17;
            this._spectralGraph.XAxisLabel = "";
            this._spectralGraph.XAxisUnit = "";
            this._spectralGraph.YAxisLabel = "";
            this._spectralGraph.YAxisUnit = "";
            this._spectralGraph.YAxisWidth = 25;
            this._spectralGraph.AxisChanged += new EventHandler(this._spectralGraph_AxisChanged);
            this._spectralGraph.KeyUp += new KeyEventHandler(this._spectralGraph_KeyUp);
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
            // propertiesToolStripMenuItem
            // 
            this.propertiesToolStripMenuItem.Image = Images.Properties;
            this.propertiesToolStripMenuItem.Name = "propertiesToolStripMenuItem";
            resources.ApplyResources(this.propertiesToolStripMenuItem, "propertiesToolStripMenuItem");
            this.propertiesToolStripMenuItem.Click += new EventHandler(this.propertiesToolStripMenuItem_Click);
            // 
            // ARSpectrumControl
            // 
            this.BackColor = Color.White;
            this.ContextMenuStrip = this._fftContextMenu;
            this.Controls.Add(this._spectralGraph);
            this.Controls.Add(this._ribbon);
            this.Name = "ARSpectrumControl";
            resources.ApplyResources(this, "$this");
            this.KeyUp += new KeyEventHandler(this.ARSpectrumControl_KeyUp);
            this._fftContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
