/*
 * Hosts a spectrogram of a signal sheet's active signal inside a signal overview control, with a
 * frequency value axis on the left. Initialize fills one SleepPlotInfo that links this control,
 * the sheet, a polygon fetcher, the workspace's active statistics period and the base time axis,
 * then builds the SpectrogramView from it. Y axis changes are pushed into the view's value axis
 * and into the title text. The view requests repaints through ViewNeedsRedrawing, which is moved
 * onto the UI thread. Drawing, mouse clicks and saved properties are all passed on to the same
 * view instance.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using BraneRix.UI.Core;
using BraneRix.UI.Core.Painting;
using BraneRix.UI.Core.Polygons;
using BraneRix.UI.Forms.Controls;
using BraneRix.SignalSheets.Controls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.UI.Forms;

namespace BraneRix.TrendViews
{
	/// <summary>
	/// Signal overview control that shows a spectrogram of the active signal.
	/// </summary>
	[DesignTimeVisible(false)]
	public class SpectrogramViewControl : SignalOverviewControl
	{
		/// <summary>
		/// Shared state filled in Initialize before the view is constructed from it.
		/// </summary>
		private SleepPlotInfo					_info;
		private SpectrogramView					_view;
		private System.ComponentModel.IContainer components;
        private RibbonControl _ribbon;
		public SpectrogramViewControl()
		{
			InitializeComponent();
        }
       
		/// <summary>
		/// Axis flags are set before base.Initialize, and TimeAxis is read from XAxis only after
		/// base.Initialize has run.
		/// </summary>
		public override void Initialize(ISignalSheet signalSheet)
		{
			_info = new SleepPlotInfo();
			_info.Control = this;
			_info.Sheet = signalSheet;
			_info.Fetcher = new PolygonFetcherF();
			_info.ReportPeriod = ((ISheet)signalSheet).Workspace.Statistics.Active;
            _info.ViewNeedsRedrawing += new EventHandler(OnViewNeedsRedrawing);
            


            YAxisWidth = 25;

			ShowYAxis = true;
			ShowYLabel = false;
			ShowXAxis = false;
			base.Initialize( signalSheet );
			_info.TimeAxis = XAxis;
			ShowContentLabel = true;

		 
			_view = new SpectrogramView(_info);
			// With a signal, Max is half the sampling rate, so a 256 Hz signal allows up to 128 Hz
			// while showing up to 25 Hz. Without one, the fallback is 0–25 within 0–100. Both
			// branches hook the title refresh.
			if((_view.SignalView != null) && (signalSheet != null) && (signalSheet.ActiveSignal != null))
			{
				YAxis.SetLowHigh(_view.SignalView.ValueAxis.Low, 25);
				YAxis.Max = signalSheet.ActiveSignal.Info.SamplingRate / 2d;
				YAxis.Min = 0;
				YAxis.AxisLowHighChanged += new EventHandler(YAxis_AxisLowHighChanged);
			}
			else
			{
				YAxis.SetLowHigh(0, 25);
				YAxis.Max = 100;
				YAxis.Min = 0;
				YAxis.AxisLowHighChanged += new EventHandler(YAxis_AxisLowHighChanged);
			}
            
            Text = GetTitle();
        }

		private void YAxis_AxisLowHighChanged(object sender, EventArgs e)
		{
			Text = GetTitle();
		}
		/// <summary>
		/// The negated test also catches NaN. Math.Round rounds to even, so Low 0.4 and High 24.6
		/// give "(0-25 HZ)" after the spectrogram text.
		/// </summary>
		private string GetTitle()
		{
			if(!(YAxis.High > 0))
				return Strings.Spectrogram;
			return string.Format("{0} ({1}-{2} HZ)",Strings.Spectrogram, Math.Round(YAxis.Low, 0), Math.Round(YAxis.High, 0));
		}


		/// <summary>
		/// The handler is attached when the axis is created. OnYAxisChanged therefore checks _view,
		/// because the axis can change before Initialize creates the view.
		/// </summary>
		protected override ValueAxis CreateYAxis()
		{
			ValueAxis axis = base.CreateYAxis();
			axis.AxisChanged += new EventHandler(OnYAxisChanged);
			return axis;
		}
		private void OnYAxisChanged(object sender, EventArgs e)
		{
			if(_view?.SignalView != null)
				_view.SignalView.ValueAxis.SetLowHigh(YAxis.Low, YAxis.High);
		}
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown (e);
			_view.MouseDown(new Point(e.X, e.Y), e.Button);
		}
        
        public override ISignal Signal
        {
            get { return _view.Signal; }
        }

        /// <summary>
        /// Need to use our own private method, so that we don't get a
        /// "Recursive invocation of parent."
        /// This happens because we call child control's paint methods ourselves.
        /// </summary>
        private delegate void OnViewNeedsRedrawingDelegate(object sender, EventArgs e);
        /// <summary>
        /// Off the UI thread, this method posts itself back with BeginInvoke and returns, so
        /// Invalidate runs only on the control's own thread.
        /// </summary>
        private void OnViewNeedsRedrawing(object sender, EventArgs e)
        {
            if(this.InvokeRequired)
            {
                this.BeginInvoke(new OnViewNeedsRedrawingDelegate(OnViewNeedsRedrawing), this, e);
                return;
            }
            this.Invalidate();
        }

		/// <summary>
		/// Keeps 5 pixels free below the spectrogram: 200-pixel-high bounds render at 195. The
		/// selection is drawn over the view afterwards.
		/// </summary>
		protected override void OnDrawContent(Graphics canvas, Rectangle bounds)
		{
			Rectangle newBounds = bounds;
			newBounds.Height -= 5;
			_view.Bounds = newBounds;
			_view.Render(canvas, false);
			DrawSelection(canvas);
		}
		/// <summary>
		/// Keeps the view sized between paints. OnDrawContent sets Bounds again from the bounds it
		/// is given.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged (e);
			if(_view != null)
				_view.Bounds = ViewBounds;
		}

		/// <summary>
		/// Cuts the base label at its first '(', so "EEG (C3)" becomes "EEG " with the trailing
		/// space kept.
		/// </summary>
		protected override string ContentLabel 
		{
			get
			{
				string label = base.ContentLabel;
				int pos = label.IndexOf('(');
				if (pos != -1)
					label = label.Substring(0, pos);

				return label;
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
            base.Dispose(disposing);
            
        }


        
        private void _ribbon_ItemCheckChanged(object sender, BraneRix.UI.Forms.RibbonItemEventArgs e)
        {
            
        }

        private void _ribbon_ItemClicked(object sender, BraneRix.UI.Forms.RibbonItemEventArgs e)
        {
            
        }

        private void _ribbon_ItemHoover(object sender, BraneRix.UI.Forms.RibbonItemEventArgs e)
        {
            
        }

        /// <summary>
        /// The getter builds a new bag on each read. Signal and colour map are written only when
        /// non-empty, and Type carries the same text as DataType.
        /// </summary>
        public override PropertyBag Properties
        {
            get
            {
                PropertyBag properties = new PropertyBag();
                properties[PropertySchema.Type] = "Spectogram";
           
                if (!string.IsNullOrEmpty(_view?.SelectedSignalTypeName))
                {
                    properties[PropertySchema.Signal] = _view.SelectedSignalTypeName;
                }
                if (!string.IsNullOrEmpty(_view?.SelectedColorMapLabel))
                {
                    properties[PropertySchema.ColorMap] = _view.SelectedColorMapLabel;
                }

                return properties;
            }
            set
            {
                // Ignored when there is no view yet. Signal takes precedence over ActiveSignal,
                // and the title and repaint follow so restored settings show at once.
                if (value == null || _view == null)
                    return;

                if (value.ValueExists(PropertySchema.Signal, typeof(string)))
                {
                    _view.SetSignalByTypeName((string)value[PropertySchema.Signal]);
                }
                else if (value.ValueExists(PropertySchema.ActiveSignal, typeof(string)))
                {
                    _view.SetSignalByTypeName((string)value[PropertySchema.ActiveSignal]);
                }
                
                   

                if (value.ValueExists(PropertySchema.ColorMap, typeof(string)))
                {
                    _view.SetColorMapByLabel((string)value[PropertySchema.ColorMap]);
                }

                Text = GetTitle(); 
                Invalidate();
            }
        }
        /// <summary>
        /// Key names shared by the Properties getter and setter.
        /// </summary>
        private static class PropertySchema
        {
            internal const string Type = "Type";
            internal const string Signal = "Signal";
            internal const string ColorMap = "ColorMap";
            internal const string ActiveSignal = "ActiveSignal";
        }
        public override string DataType
        {
            get { return "Spectogram"; }
        }

        #region Designer


        /// <summary>
        /// Creates the ribbon with a transparent background and wires its check, hover and click
        /// events to the handlers above.
        /// </summary>
        private void InitializeComponent()
		{ 
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SpectrogramViewControl));
            this._ribbon = new BraneRix.UI.Forms.RibbonControl();
            this.SuspendLayout();
            // 
            // _ribbon
            // 
            this._ribbon.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this._ribbon, "_ribbon");
            this._ribbon.Name = "_ribbon";
            this._ribbon.ItemCheckChanged += new System.EventHandler<BraneRix.UI.Forms.RibbonItemEventArgs>(this._ribbon_ItemCheckChanged);
            this._ribbon.ItemHoover += new System.EventHandler<BraneRix.UI.Forms.RibbonItemEventArgs>(this._ribbon_ItemHoover);
            this._ribbon.ItemClicked += new System.EventHandler<BraneRix.UI.Forms.RibbonItemEventArgs>(this._ribbon_ItemClicked);
            // 
            // SpectrogramViewControl
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this._ribbon);
            this.Name = "PeriodogramControl";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

        }
        #endregion
    }
}
