/*
 * Draws a signal derived from a source signal as bitmap tiles laid along a shared time axis.
 * SetSignal wraps the given signal in the plugin's derived signal and builds a new BitmapCache
 * from the time axis, ZAxis and a single BitmapFetcher. Draw then asks that cache for tiles
 * covering the visible time range and stretches each one into the view. Changing the value axis or
 * resizing the parent clears the cache and requests a redraw. Both constructors set _timeAxis and
 * ZAxis before calling SetSignal, because the cache is created from them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.UI.Core;
using BraneRix.UI.Core.Polygons;
using BraneRix.DataEngine;
using IWorkDone = Lorvitor.ComponentModel.UI.IWorkDone;
using INotifyAsynchWorkDone = Lorvitor.ComponentModel.UI.INotifyAsynchWorkDone;

namespace BraneRix.TrendViews
{
	/// <summary>
	/// Very similar to TrendView, but instead of showing PolygonParts with samples, shows BitmapParts.
	/// </summary>
	public class Signal3DView : ResultView, IPolygonCacheOwner, INotifyAsynchWorkDone
    {       
	    private bool _axisSet;
		/// <summary>
		/// Frequency range a bitmap's full height represents; the first draw may replace it with
		/// half the source sampling rate.
		/// </summary>
		private double _bandwidth = 25d;
		private readonly ITimeAxis _timeAxis;
		private readonly BitmapFetcher _fetcher = new BitmapFetcher();

		public Signal3DView(ISignal signal, ITimeAxis timeAxis, SleepPlotInfo info, IDerivedSignalPlugin signalPlugin, int height, double bandwidth) : base(info, height)
		{
			_bandwidth = bandwidth;
			_timeAxis = timeAxis;
			ValueAxis = new ValueAxis();
			ZAxis = new ValueAxis();
			ValueAxis.Height = height;
			SetSignal(signal, signalPlugin);
			ZAxis.SetLowHigh(0, 0.00001);
			ValueAxis.SetLowHigh(0, _bandwidth);
			ValueAxis.Max = _bandwidth;
			ValueAxis.Min = 0;
			ValueAxis.AxisChanged += OnValueAxisChanged;
		}
	    public Signal3DView(ISignal signal, ITimeAxis timeAxis, SleepPlotInfo info, IDerivedSignalPlugin signalPlugin, int height)
			: base(info, height)
		{
			_timeAxis = timeAxis;
			ValueAxis = new ValueAxis();
			ZAxis = new ValueAxis();
			ValueAxis.Height = height;
			SetSignal(signal, signalPlugin);
			ZAxis.SetLowHigh(0, 0.00001);
			ValueAxis.SetLowHigh(0, _bandwidth);
			ValueAxis.Max = _bandwidth;
			ValueAxis.Min = 0;
			ValueAxis.AxisChanged += OnValueAxisChanged;
		}

		/// <summary>
		/// Cached tiles depend on the value axis range, so they are dropped and the view is
		/// redrawn.
		/// </summary>
		private void OnValueAxisChanged(object sender, EventArgs e)
		{
			Cache.Clear();
			Info?.RaiseViewNeedsRedraw(this);
		}

		public void SetColorMap(ColorMap map)
		{
			Cache.SetColorMap(map);
		}

		protected override void ParentSizeChanged()
		{
			Cache.Clear();
			Height = Parent.Bounds.Height;
			base.ParentSizeChanged();
		}

	    protected override void Draw(Graphics canvas, bool isPrinting)
	    {
            Rectangle bounds = Bounds;
		    DrawSignal(canvas, bounds, isPrinting);
		    base.Draw(canvas, isPrinting);
		}

	    protected virtual void DrawSignal(Graphics canvas, Rectangle bounds, bool isPrinting)
	    {
		    if (Signal != null)
		    {
			    Draw3DSignal(canvas, bounds, isPrinting);
		    }
	    }

	    private void Draw3DSignal(Graphics canvas, Rectangle bounds, bool isPrinting)
		{
		    // Runs once after each SetSignal, and only when the signal has sessions. For example,
		    // a 256 Hz source gives a bandwidth of 128, and the axis is then redrawn with it.
		    if (!_axisSet && Signal != null && Signal.Sessions.Count > 0)
			{
				var derivedSignal = Signal as ISourceSignal;
				if (derivedSignal != null)
				{
					_bandwidth = derivedSignal.Sources[0].Sessions[0].SamplingRate/2; //Half the SR frequency
				}
				_axisSet = true;
				Info?.RaiseViewAxisNeedsRedrawing(this);
			}

			var high = _timeAxis.High;
			if (_timeAxis.High < Signal.StopTime)
			{
				//If the axis high (right end of time axis range) is too short, (for instance because the year day has been added to the report period 
				//for unknown reason) add the extra length
				high = Signal.StopTime;
			}

			// Background calculation of tiles is enabled only when not printing.
			Cache.CalculateInBackground = !isPrinting;
			IEnumerable<BitmapPart> parts = Cache.GetBitmap(_timeAxis.Low, high);
			foreach (BitmapPart part in parts)
			{
				// Tiles whose bitmap is not ready yet are skipped for this pass.
				if (part.Bitmap == null)
					continue;
				int x = (int) _timeAxis.DateToPixel(part.From);
				int x2 = (int) _timeAxis.DateToPixel(part.To);


				double value1 = ValueAxis.Low;
				double value2 = ValueAxis.High;
				// Rows are counted from the bitmap's bottom edge. With Low 0, High 25, bandwidth
				// 50 and a 200-pixel bitmap, y1 = 0 and y2 = 100, so the source rectangle starts
				// at row 100 and is 100 rows high, the lower half of the bitmap.
				int y1 = (int) (value1/_bandwidth*part.Bitmap.Height);
				int y2 = (int) (value2/_bandwidth*part.Bitmap.Height);
				// The horizontal span comes from the tile's time range, and the slice is stretched
				// over the view's full height.
				Rectangle destination = new Rectangle(bounds.X + x, bounds.Y, x2 - x, Height);
				Rectangle source = new Rectangle(0, part.Bitmap.Height - y2, part.Bitmap.Width - 1, y2 - y1);

				canvas.DrawImage(part.Bitmap, destination, source, GraphicsUnit.Pixel);

			}
	    }

		public void SetSignal(ISignal signal, IDerivedSignalPlugin plugin)
		{
            SourceSignal = signal;
            // Read before Cache is replaced, so a re-targeted view keeps its colour map.
            string previousColorMapLabel = Cache?.ColorMapLabel;

			var p = (IDerivedSignal) plugin.CreateSignal();
			((ISourceSignal) p).Add(signal);
			p.Initialize();
			signal = p;

			// From here Signal is the derived signal, while SourceSignal stays the signal that was
			// passed in.
			Signal = signal;
			Cache = new BitmapCache(this, _timeAxis, ZAxis, Signal, _fetcher);
			// Makes the next draw recompute the bandwidth for the new signal.
			_axisSet = false;

			// Get the colormap to use

            var defaultColorMapLabel = string.Empty;
            // The previous map is preferred, then the application setting. HighContrast is used
            // when no periodogram map has that label, which includes an empty label.
            if (!string.IsNullOrEmpty(previousColorMapLabel))
                defaultColorMapLabel = previousColorMapLabel;
            else if (Info != null)
                defaultColorMapLabel = Info.Workspace.Application.Settings.GetStringValue("OverviewSheetColorMap", "");
            var colormap =
                ColorMap.PeriodogramMaps.FirstOrDefault(m => m.Label == defaultColorMapLabel)
                ?? ColorMap.HighContrast();

            // Set low 0 and high 0.0002 always to get the same
            // scaling as in the scoring:
            colormap.MinValue = 0.0;
            colormap.MaxValue = 0.0002;

			SetColorMap(colormap);
		}

	    public ValueAxis ZAxis { get; }

        public override void Clear()
	    {
	        Cache.Clear();
	    }

	    public ValueAxis ValueAxis { get; }

        public ISignal SourceSignal { get; private set; }
        
        public ISignal Signal { get; private set; }
        
        public BitmapCache Cache { get; private set; }
        
        public override void UpdateWithNewData() 
	    { 
	    }

	    /// <summary>
	    /// Cache-owner callback; only non-empty parts trigger a redraw.
	    /// </summary>
	    public void UpdatePart(PolygonPart part)
	    {
	        if (!part.IsEmpty)
	        {
	            Info.RaiseViewNeedsRedraw(this);
	        }
	    }

	    public INotifyAsynchWorkDone NotifyAsyncWorkDone => this;

	    /// <summary>
	    /// Completion is reported by calling the receiver directly from this method.
	    /// </summary>
	    public void NotifyWorkDone(IWorkDone receiver, object workItem)
	    {
	        receiver.WorkDone(workItem);
	    }
	}
}
