/*
 * Shows the power in each frequency band of the active signal as a bar graph. SpectralController
 * picks the active signal and reads its samples. When the graph asks for Y values, AcquireSamples
 * runs those samples through an FFT powerbands calculator built from the tool view's band
 * descriptions. ToolView must be assigned before the graph draws or the controller raises
 * ActiveSignalChanged, because both paths use _toolView and _powerbands without null checks. Axis
 * ranges and lock flags are copied both ways between the graph and the tool view's Axes, and the
 * ribbon and context menu lead to the same actions.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using BraneRix.SignalProcessing.Spectral;
using BraneRix.SignalProcessing.Windowing;
using BraneRix.SignalSheets.Core;
using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Controls;

namespace BraneRix.SignalSheets.Controls
{
	[DesignTimeVisible(false)]
	public class PowerbandsControl : UserControl
	{
		/// <summary>
		/// Kept for the workspace, which supplies the application settings and the properties
		/// dialog.
		/// </summary>
		private readonly ISignalSheet _sheet;
		private PowerbandsToolView _toolView;
		/// <summary>
		/// Rebuilt on every InitializeView and null until ToolView is first assigned.
		/// </summary>
		private Powerbands _powerbands;
		private readonly SpectralController _controller;
		/// <summary>
		/// Set by the first accepted active-signal change. While the view is locked, later changes
		/// are ignored, so the view stays on that first signal.
		/// </summary>
		private bool _isInitialized;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ContextMenuStrip _fftContextMenu;
		private System.Windows.Forms.ToolStripMenuItem _lockToSignalMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _scaleToFitMenuItem;
		private BraneRix.UI.Forms.RibbonControl _ribbon;
		private BraneRix.UI.Forms.Controls.BarGraph _barGraph;
		private System.Windows.Forms.ToolStripMenuItem propertiesToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem informationToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem copyGraphToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem graphToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem dataToolStripMenuItem;

		public PowerbandsControl(ISignalSheet signalSheet)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			_controller = new SpectralController(signalSheet.Workspace);
			_controller.SetSignalSheet(signalSheet);
			_controller.MaximumNumberOfSamples = 200000;
			_controller.MaximumTimeMarkerSamples = 10000;
			_controller.MinimumNumberOfSamples = 16;
			_controller.ViewName = Strings.Powerbands;
			// Both subscriptions are removed in Dispose before the controller, which this control
			// owns, is disposed.
			_controller.ActiveSignalChanged += _controller_ActiveSignalChanged;
			_controller.RefreshView += _controller_RefreshView;

			SetStyle(ControlStyles.Selectable, false);

			// Item names must match the string literals compared in the ribbon handlers. "locked"
			// is the only checkable item, with an unlocked and a locked image.
			_ribbon.Items.Add(new RibbonItem("properties", Strings.ChangePowerbandsProperties, false, Images.Properties));
			_ribbon.Items.Add(new RibbonItem("info", string.Empty, false, Images.Info_Round_Blue_16));
			_ribbon.Items.Add(new RibbonItem("locked", string.Empty, true, Images.Unlocked_16, Images.Locked_16));
			_ribbon.Items.Add(new RibbonItem("scale", Strings.ScaleToFit, false, Images.ScaleToFit));

			_sheet = signalSheet;
			// The graph pulls its bar values through AcquireSamples.
			_barGraph.AcquireYSamples += AcquireSamples;
			_barGraph.ShowXAxis = true;
			_barGraph.ShowYAxis = true;
			_barGraph.XAxisUnit = Strings.Hz;
		}

		internal void SetSignalSheet(ISignalSheet sheet)
		{
			_controller.SetSignalSheet(sheet);
		}

		void _controller_RefreshView(object sender, EventArgs e)
		{
			_barGraph.InvalidateContent();

			this.Text = _controller.WindowText;
			this.Refresh();
		}

		private void _controller_ActiveSignalChanged(object sender, SpectralController.ActiveSignalChangedEventArgs e)
		{
			// Signals without sessions are skipped because the sampling rate below is read from
			// Sessions[0].
			if (e.Signal == null || e.Signal.Sessions.Count == 0)
			{
				return;
			}

			// A locked view accepts only the first signal; an unlocked one follows every change.
			if (_toolView.LockedToSignal && _isInitialized)
			{
				return;
			}

			_isInitialized = true;

			_barGraph.InvalidateContent();

			// The rate comes from the controller's active signal, not e.Signal. A rate of 256 Hz
			// gives the calculator a bandwidth of 128 below.
			this._barGraph.SamplingRate = _controller.ActiveSignal.Sessions[0].SamplingRate;
			this._barGraph.YAxisUnit = _controller.ActiveSignal.Info.Unit;
			this.Text = _controller.WindowText;
			_toolView.ActiveSignal = _controller.ActiveSignalName;

			// Set the bandwidth so we get the right power estimates
			_powerbands.Bandwidth = _barGraph.SamplingRate / 2;

			// On auto-scale, a stored Y range is kept only if it is also locked, otherwise Y is
			// fitted to the data; a stored X range is applied only when locked. Without
			// auto-scale, any stored range is applied whether locked or not.
			if (e.AutoScale)
			{
				if (_toolView.Axes.YAxisSet && _toolView.Axes.YAxisLock)
				{
					this._barGraph.YAxis.SetLowHigh(_toolView.Axes.YAxisLow, _toolView.Axes.YAxisHigh);
				}
				else
				{
					this._barGraph.AutoScale();
				}

				if (_toolView.Axes.XAxisSet && _toolView.Axes.XAxisLock)
				{
					this._barGraph.XAxis.SetLowHigh(_toolView.Axes.XAxisLow, _toolView.Axes.XAxisHigh);
				}
			}
			else
			{
				if (_toolView.Axes.XAxisSet)
				{
					this._barGraph.XAxis.SetLowHigh(_toolView.Axes.XAxisLow, _toolView.Axes.XAxisHigh);
				}
				if (_toolView.Axes.YAxisSet)
				{
					this._barGraph.YAxis.SetLowHigh(_toolView.Axes.YAxisLow, _toolView.Axes.YAxisHigh);
				}
			}

			// Lock flags are copied on every accepted change, whichever branch ran.
			this._barGraph.XAxis.LockAxis = _toolView.Axes.XAxisLock;
			this._barGraph.YAxis.LockAxis = _toolView.Axes.YAxisLock;
		}


		private double[] AcquireSamples()
		{
			// Ready is set before the read, then replaced with the controller's state, so the
			// graph shows the outcome of this read.
			_barGraph.State = GraphBase.ViewState.Ready;
			var samples = _controller.ReadSamples();
			_barGraph.State = _controller.State;
			// Needs strictly more than MinimumSampleSize samples; a null result leaves the graph
			// with no values.
			if (samples != null && samples.Length > _powerbands.MinimumSampleSize)
			{
				return _powerbands.Calculate(samples);
			}
			return null;
		}

		public PowerbandsToolView ToolView
		{
			get { return _toolView; }
			// Every assignment rebuilds the calculator and reinitializes the controller, even when
			// the same view is assigned again.
			set
			{
				_toolView = value;
				InitializeView();
			}
		}

		void InitializeView()
		{
			// Global settings are read only for a tool view that is not yet initialized. They are
			// stored as XML under the "Powerbands" key.
			if (!_toolView.Initialized)
			{
				// Get global properties
				var settings = _sheet.Workspace.Application.Settings.GetStringValue("Powerbands", string.Empty);
				if (!string.IsNullOrEmpty(settings))
				{
					var properties = new PropertyBag();
					properties.ReadXml(settings);

					_toolView.Properties = properties;
				}
			}

			// If there are no defined powerbands
			if (_toolView.Descriptions.Count == 0)
			{
				// Add the standard bands
				_toolView.Descriptions.AddRange(PowerbandDescription.StandardBands);
			}

			// Cretate the powerband object and add the descriptions
			_powerbands = new FFTPowerbands(1.0, WindowType.Hanning);
			// Set the bandwidth so we get the right power estimates
			_powerbands.Bandwidth = _barGraph.SamplingRate / 2;

			// Bands are added in description order, so result i belongs to Descriptions[i] and to
			// the graph's description i. The bandwidth above uses the graph's current rate, 0
			// before any signal, until ActiveSignalChanged sets it again.
			foreach (var band in _toolView.Descriptions)
			{
				var info = new PowerbandInfo();

				info.Name = band.Name;
				info.Low = band.LowerBounds;
				info.High = band.UpperBounds;

				_powerbands.AddPowerBand(info);
			}

			// Set descriptions on graph
			_barGraph.Descriptions = _toolView.Descriptions.ToArray();

			// Lock state and signal name are set before Initialize so they are in place when it
			// runs.
			_controller.LockedToSignal = _toolView.LockedToSignal;
			_controller.ActiveSignalName = _toolView.ActiveSignal;
			_controller.Initialize();

			// Setting Checked raises CheckedChanged, which writes the same value back to the tool
			// view and controller.
			_lockToSignalMenuItem.Checked = _toolView.LockedToSignal;
			_ribbon.SetCheck("locked", _toolView.LockedToSignal);
		}

		/// <summary>
		/// Cleans up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
                _controller.RefreshView -= _controller_RefreshView;
				_controller.ActiveSignalChanged -= _controller_ActiveSignalChanged;
				_controller.Dispose();
			}
			base.Dispose( disposing );
		}

		private void propertiesToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			ShowProperties();
		}

		void ShowProperties()
		{
			// The dialog gets a copy of the descriptions; nothing changes unless it returns OK.
			var properties = new PowerbandsPropertyDialog(_sheet.Workspace, _toolView.Descriptions.ToArray());

			properties.Location = Cursor.Position;
			AppUtilities.CorrectWindowLocation(properties);
			if (properties.ShowDialog(this) == DialogResult.OK)
			{
				// The whole band list is replaced and saved globally, then InitializeView rebuilds
				// the calculator from it.
				_toolView.Descriptions.Clear();
				_toolView.Descriptions.AddRange(properties.Descriptions);

				// Save global properties
				_sheet.Workspace.Application.Settings.SetStringValue("Powerbands", _toolView.GlobalProperties.ToXml());

				InitializeView();

				Refresh();
			}
			// Disposed on every path, since a form shown with ShowDialog is not disposed when it
			// closes.
			properties.Dispose();
		}

		private void informationToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			ShowInfoDialog();
		}

		private void _scaleToFitMenuItem_Click(object sender, System.EventArgs e)
		{
			_barGraph.AutoScale();
		}

		private void _lockToSignalMenuItem_CheckedChanged(object sender, System.EventArgs e)
		{
			// Keeps tool view, controller and ribbon check in step. The ribbon handler does not
			// update this item; the Opening handler resyncs it instead.
			_toolView.LockedToSignal = _lockToSignalMenuItem.Checked;
			_controller.LockedToSignal = _lockToSignalMenuItem.Checked;
			_ribbon.SetCheck("locked", _toolView.LockedToSignal);
		}

		private void _ribbon_ItemCheckChanged(object sender, RibbonItemEventArgs e)
		{
			if (e.Item.Name == "locked")
			{
				_toolView.LockedToSignal = e.Item.Checked;
				_controller.LockedToSignal = e.Item.Checked;
			}
		}

		// Ribbon schema
		static class Schema
		{
			internal const string Properties = "properties";
			internal const string Info = "info";
			internal const string Locked = "locked";
			internal const string Scale = "scale";
		}

		private void _ribbon_ItemClicked(object sender, RibbonItemEventArgs e)
		{
			if (e.Item.Name == "scale")
			{
				_barGraph.AutoScale();
			}
			else if (e.Item.Name == "info")
			{
				ShowInfoDialog();
			}
			else if (e.Item.Name == "properties")
			{
				ShowProperties();
			}
		}

		private void ShowInfoDialog()
		{
			// The controller's info text is followed by the band list.
			var dialog = new InfoDialog(_controller.GetInfoText(false) + GenerateInfoText()) { Location = Cursor.Position};
			dialog.ShowDialog(this);
			dialog.Dispose();
		}

		private void _ribbon_ItemHoover(object sender, RibbonItemEventArgs e)
		{
			switch (e.Item.Name)
			{
				case Schema.Locked:
				{
					// Names the signal's label only when checked and a signal exists.
					e.Item.TooltipText = e.Item.Checked && _controller.ActiveSignal != null ? string.Format(Strings.ToolViewLockedTo, _controller.ActiveSignal.Info.Label) :
					                     Strings.ToolViewUnlocked;
					break;
				}
				case Schema.Info:
				{
					e.Item.TooltipText = _controller.GetInfoText(false);
					break;
				}
			}
		}

		private string GenerateInfoText()
		{
			var builder = new StringBuilder();

			builder.AppendLine();
			foreach (var description in _toolView.Descriptions)
			{
				// One line per band, with bounds in G3 format, so 12.5 and 30 print as "12.5" and
				// "30".
				builder.AppendLine(description.Name + string.Format(Strings.GenerateInfoText, description.LowerBounds.ToString("G3"), description.UpperBounds.ToString("G3")));
			}

			// The leading blank line separates the list from the controller text; TrimEnd drops
			// the final newline.
			return builder.ToString().TrimEnd();
		}

		private void _fftContextMenu_Opening(object sender, CancelEventArgs e)
		{
			// Keep the _lockToSignalMenuItem check state synchronized with the tool view.
			_lockToSignalMenuItem.Checked = _toolView.LockedToSignal;
		}

		internal void UpdateProperties()
		{
			// Called on AxisChanged so the next ActiveSignalChanged can restore the user's ranges
			// and locks.
			_toolView.Axes.XAxisLow = _barGraph.XAxis.Low;
			_toolView.Axes.XAxisHigh = _barGraph.XAxis.High;
			_toolView.Axes.YAxisLow = _barGraph.YAxis.Low;
			_toolView.Axes.YAxisHigh = _barGraph.YAxis.High;
			_toolView.Axes.XAxisLock = _barGraph.XAxis.LockAxis;
			_toolView.Axes.YAxisLock = _barGraph.YAxis.LockAxis;
		}

		private void _barGraph_AxisChanged(object sender, System.EventArgs e)
		{
			UpdateProperties();
		}

		private void graphToolStripMenuItem_Click(object sender, EventArgs e)
		{
			_barGraph.CopyToClipboard();
		}

		private void dataToolStripMenuItem_Click(object sender, EventArgs e)
		{
            // Reads and computes afresh rather than reusing the drawn values, which also updates
            // the graph's state.
            var samples = AcquireSamples();
			// Runs only when there is one value per band. It writes a tab-separated header row of
			// band infos, then a row of values.
			if (_powerbands != null && samples != null && samples.Length == _powerbands.PowerbandInfos.Length)
			{
				var text = new StringBuilder();
				foreach (var info in _powerbands.PowerbandInfos)
				{
					text.Append(info.ToString());
					text.Append("\t");
				}
				text.AppendLine();

				foreach (var sample in samples)
				{
					text.Append(sample);
					text.Append("\t");
				}

				Clipboard.SetText(text.ToString());
			}
		}

		private void helpToolStripMenuItem_Click(object sender, EventArgs e)
		{
			AppUtilities.ShowHelp(this);
		}

		private void _barGraph_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F1)
			{
				// Null sender and args are passed; the help handler does not use them.
				helpToolStripMenuItem_Click(null, null);
			}
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PowerbandsControl));
            this._fftContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.propertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.informationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyGraphToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.graphToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._lockToSignalMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._scaleToFitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._ribbon = new BraneRix.UI.Forms.RibbonControl();
            this._barGraph = new BraneRix.UI.Forms.Controls.BarGraph();
            this._fftContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // _fftContextMenu
            // 
            this._fftContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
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
            // propertiesToolStripMenuItem
            // 
            this.propertiesToolStripMenuItem.Image = global::Lorvitor.CommonImages.Images.Properties;
            this.propertiesToolStripMenuItem.Name = "propertiesToolStripMenuItem";
            resources.ApplyResources(this.propertiesToolStripMenuItem, "propertiesToolStripMenuItem");
            this.propertiesToolStripMenuItem.Click += new System.EventHandler(this.propertiesToolStripMenuItem_Click);
            // 
            // informationToolStripMenuItem
            // 
            this.informationToolStripMenuItem.Image = global::Lorvitor.CommonImages.Images.Info_Round_Blue_16;
            this.informationToolStripMenuItem.Name = "informationToolStripMenuItem";
            resources.ApplyResources(this.informationToolStripMenuItem, "informationToolStripMenuItem");
            this.informationToolStripMenuItem.Click += new System.EventHandler(this.informationToolStripMenuItem_Click);
            // 
            // copyGraphToolStripMenuItem
            // 
            this.copyGraphToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.graphToolStripMenuItem,
            this.dataToolStripMenuItem});
            this.copyGraphToolStripMenuItem.Image = global::Lorvitor.CommonImages.Images.CopyImage;
            this.copyGraphToolStripMenuItem.Name = "copyGraphToolStripMenuItem";
            resources.ApplyResources(this.copyGraphToolStripMenuItem, "copyGraphToolStripMenuItem");
            // 
            // graphToolStripMenuItem
            // 
            this.graphToolStripMenuItem.Name = "graphToolStripMenuItem";
            resources.ApplyResources(this.graphToolStripMenuItem, "graphToolStripMenuItem");
            this.graphToolStripMenuItem.Click += new System.EventHandler(this.graphToolStripMenuItem_Click);
            // 
            // dataToolStripMenuItem
            // 
            this.dataToolStripMenuItem.Name = "dataToolStripMenuItem";
            resources.ApplyResources(this.dataToolStripMenuItem, "dataToolStripMenuItem");
            this.dataToolStripMenuItem.Click += new System.EventHandler(this.dataToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // _lockToSignalMenuItem
            // 
            this._lockToSignalMenuItem.Image = global::Lorvitor.CommonImages.Images.Locked_16;
            this._lockToSignalMenuItem.CheckOnClick = true;
            this._lockToSignalMenuItem.Name = "_lockToSignalMenuItem";
            resources.ApplyResources(this._lockToSignalMenuItem, "_lockToSignalMenuItem");
            this._lockToSignalMenuItem.CheckedChanged += new System.EventHandler(this._lockToSignalMenuItem_CheckedChanged);
            // 
            // _scaleToFitMenuItem
            // 
            this._scaleToFitMenuItem.Image = global::Lorvitor.CommonImages.Images.ScaleToFit;
            this._scaleToFitMenuItem.Name = "_scaleToFitMenuItem";
            resources.ApplyResources(this._scaleToFitMenuItem, "_scaleToFitMenuItem");
            this._scaleToFitMenuItem.Click += new System.EventHandler(this._scaleToFitMenuItem_Click);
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
            // _barGraph
            // 
            this._barGraph.Descriptions = null;
            resources.ApplyResources(this._barGraph, "_barGraph");
            this._barGraph.FailureText = "An error occurred while drawing the view.";
            this._barGraph.Name = "_barGraph";
            this._barGraph.SamplingRate = 0D;
            this._barGraph.ShowGrid = true;
            this._barGraph.ShowXAxis = false;
            this._barGraph.ShowYAxis = false;
            this._barGraph.State = BraneRix.UI.Forms.Controls.GraphBase.ViewState.Ready;
            this._barGraph.XAxisHeight = 17;
            this._barGraph.XAxisLabel = "";
            this._barGraph.XAxisUnit = "";
            this._barGraph.YAxisLabel = "";
            this._barGraph.YAxisUnit = "";
            this._barGraph.YAxisWidth = 25;
            this._barGraph.AxisChanged += new System.EventHandler(this._barGraph_AxisChanged);
            this._barGraph.KeyUp += new System.Windows.Forms.KeyEventHandler(this._barGraph_KeyUp);
            // 
            // PowerbandsControl
            // 
            this.BackColor = System.Drawing.Color.White;
            this.ContextMenuStrip = this._fftContextMenu;
            this.Controls.Add(this._barGraph);
            this.Controls.Add(this._ribbon);
            this.Name = "PowerbandsControl";
            resources.ApplyResources(this, "$this");
            this._fftContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
	}
}
