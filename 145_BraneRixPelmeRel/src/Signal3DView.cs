/*
 * Shows a signal as a time-by-frequency image. The signal is wrapped in a derived signal created
 * by the "BraneRix.Periodogram" plugin, and a BitmapCache turns that derived signal into bitmap
 * strips. When drawing, the view asks the cache for strips over the visible time range. It then
 * stretches each strip onto the view, cropped to the z axis range. The view also owns the cache,
 * so it gets UpdatePart and NotifyWorkDone, which request redraws and forward finished work.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;
using BraneRix.UI.Core;
using BraneRix.UI.Core.Polygons;
using System;
using System.Drawing;

namespace BraneRix.PelmeRel
{
	internal class Signal3DView : ResultView, IPolygonCacheOwner, INotifyAsynchWorkDone
	{
		private BitmapFetcher _fetcher = new BitmapFetcher();

		private BitmapCache _bitmapCache;

		private ISignal _signal;

		private ISignal _sourceSignal;

		private readonly ValueAxis _valueAxis;

		private ValueAxis _zAxis;

		/// <summary>
		/// Full z axis range. On the first draw it is replaced by half the sampling rate of the
		/// first source session, when that is available.
		/// </summary>
		private double _bandwidth = 25d;

		/// <summary>
		/// Stays false until the z axis has been sized from the signal. SetSignal clears it, so a
		/// new signal resizes the axis.
		/// </summary>
		private bool _axisSet;

		public ValueAxis ValueAxis => _valueAxis;

		public ISignal SourceSignal => _sourceSignal;

		public ISignal Signal => _signal;

		internal BitmapCache Cache => _bitmapCache;

		internal ValueAxis ZAxis => _zAxis;

		public Signal3DView(ISignal signal, SleepPlotInfo info, int height)
			: base(info, height)
		{
			_zAxis = new ValueAxis();
			// Both axes must exist before SetSignal runs, because the bitmap cache it builds takes
			// _valueAxis.
			_valueAxis = new ValueAxis();
			_valueAxis.Height = height;
			SetSignal(signal);
			_valueAxis.SetLowHigh(0.0, 1E-05);
		}

		public override void Dispose()
		{
			_fetcher.Dispose();
			_bitmapCache = null;
			_signal = null;
			_sourceSignal = null;
			_zAxis = null;
			_fetcher = null;
		}

		public void SetColorMap(ColorMap map)
		{
			_bitmapCache.SetColorMap(map);
			base.Info.Workspace.Application.Settings.SetStringValue("OverviewSheetColorMap", map.Label);
		}

		protected override void Draw(Graphics canvas, bool isPrinting)
		{
			canvas.SetClip(base.LayoutBounds);
			Rectangle bounds = base.Bounds;
			_valueAxis.Height = bounds.Height;
			DrawSignal(canvas, bounds, isPrinting);
			base.Draw(canvas, isPrinting);
		}

		protected virtual void DrawSignal(Graphics canvas, Rectangle bounds, bool isPrinting)
		{
			if (_signal != null)
			{
				Draw3DSignal(canvas, bounds, isPrinting);
			}
		}

		private void Draw3DSignal(Graphics canvas, Rectangle bounds, bool isPrinting)
		{
			// Runs once per signal, and only after the signal has sessions. With a 256 Hz source,
			// _bandwidth becomes 128 and the z axis shows 0 to 25 of a 0 to 128 range. Listeners
			// are then told the axis needs redrawing.
			if (!_axisSet && _signal != null && _signal.Sessions.Count > 0)
			{
				ISourceSignal sourceSignal = _signal as ISourceSignal;
				if (sourceSignal != null)
				{
					_bandwidth = (double)sourceSignal.Sources[0].Sessions[0].SamplingRate / 2.0;
				}
				_zAxis.SetLowHigh(0.0, Math.Min(25.0, _bandwidth));
				_zAxis.Max = _bandwidth;
				_zAxis.Min = 0.0;
				_axisSet = true;
				base.Info.RaiseViewAxisNeedsRedrawing(this);
			}
			DateTime high = base.Info.TimeAxis.High;
			// Requests strips up to whichever is later: the end of the time axis or the signal's
			// stop time.
			if (base.Info.TimeAxis.High < _signal.StopTime)
			{
				high = _signal.StopTime;
			}
			// Background calculation is turned off while printing.
			_bitmapCache.CalculateInBackground = !isPrinting;
			foreach (BitmapPart item in _bitmapCache.GetBitmap(base.Info.TimeAxis.Low, high))
			{
				if (item.Bitmap != null)
				{
					int x = (int)base.Info.TimeAxis.DateToPixel(item.From);
					int right = (int)base.Info.TimeAxis.DateToPixel(item.To);
					// Crops the strip to the z range, measured up from the bitmap's bottom row.
					// For a 512-row bitmap with _bandwidth 128 and z from 0 to 25, top is 0 and
					// bottom is 100, so rows 412 to 511 are stretched over the full view height.
					int top = (int)(_zAxis.Low / _bandwidth * (double)item.Bitmap.Height);
					int bottom = (int)(_zAxis.High / _bandwidth * (double)item.Bitmap.Height);
					Rectangle destRect = new Rectangle(bounds.X + x, bounds.Y, right - x, Height);
					Rectangle srcRect = new Rectangle(0, item.Bitmap.Height - bottom, item.Bitmap.Width - 1, bottom - top);
					canvas.DrawImage(item.Bitmap, destRect, srcRect, GraphicsUnit.Pixel);
				}
			}
		}

		public void SetSignal(ISignal signal)
		{
			_sourceSignal = signal;
			// The signal is kept as given in _sourceSignal, while the drawn signal is a
			// plugin-derived signal fed by it. Without the plugin, _signal and the cache are left
			// unchanged.
			ICustomDerivedSignalPlugin customDerivedSignalPlugin = (ICustomDerivedSignalPlugin)base.Info.Workspace.Application.Plugins.Find("BraneRix.Periodogram");
			if (customDerivedSignalPlugin != null)
			{
				IDerivedSignal derivedSignal = (IDerivedSignal)customDerivedSignalPlugin.CreateSignal();
				((ISourceSignal)derivedSignal).Add(signal);
				derivedSignal.Initialize();
				signal = derivedSignal;
				_signal = signal;
				_bitmapCache = new BitmapCache(this, base.Info.TimeAxis, _valueAxis, _signal, _fetcher);
				_axisSet = false;
				// Restores the color map saved under this label, falling back to HighContrast.
				// SetColorMap then saves the chosen label back.
				string colorMapLabel = base.Info.Workspace.Application.Settings.GetStringValue("OverviewSheetColorMap", "");
				ColorMap colorMap = null;
				foreach (ColorMap periodogramMap in ColorMap.PeriodogramMaps)
				{
					if (periodogramMap.Label == colorMapLabel)
					{
						colorMap = periodogramMap;
						break;
					}
				}
				if (colorMap == null)
				{
					colorMap = ColorMap.HighContrast();
				}
				colorMap.MinValue = 0.0;
				colorMap.MaxValue = 0.0002;
				SetColorMap(colorMap);
			}
		}

		public override void Clear()
		{
			_bitmapCache?.Clear();
		}

		public override void UpdateWithNewData()
		{
		}

		/// <summary>
		/// Requests a redraw only when the finished part holds data.
		/// </summary>
		public void UpdatePart(PolygonPart part)
		{
			if (!part.IsEmpty)
			{
				base.Info.RaiseViewNeedsRedraw(this);
			}
		}

		public INotifyAsynchWorkDone NotifyAsyncWorkDone => this;

		/// <summary>
		/// Hands the work item straight to the receiver on the calling thread.
		/// </summary>
		public void NotifyWorkDone(IWorkDone receiver, object workItem)
		{
			receiver.WorkDone(workItem);
		}
	}
}
