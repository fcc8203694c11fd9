using System;
using System.Drawing;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;

namespace BraneRix.UI.Core
{
	/// <summary>
	/// The time-axis twin of ValueAxis (written here: the ITimeAxis class stood in no part). Keeps the
	/// full range Min to Max, the visible window Low to High inside it and the axis width in pixels.
	/// Pixel 0 is Min, so DateToPixel(Low) is the scroll offset of the window (HypnogramControl
	/// subtracts it). Span is Max - Min, WindowSpan is High - Low.
	/// </summary>
	public class TimeAxis : ITimeAxis
	{
		#region Fields
		// Nice major steps in minutes, from one second up to a week.
		private static readonly double[] MajorSteps =
		{
			1.0 / 60, 2.0 / 60, 5.0 / 60, 10.0 / 60, 15.0 / 60, 30.0 / 60, 1, 2, 5, 10, 15, 30,
			60, 120, 180, 360, 720, 1440, 2880, 10080
		};

		private DateTime _min;
		private DateTime _max;
		private DateTime _low;
		private TimeSpan _windowSpan;
		private TimeSpan _timeMarker;
		private int _axisWidth;
		private bool _notifyChanges;
		private bool _lockTimeMarkerToEnd;
		private int _desiredMinPixelsBetweenMajors;
		private System.Windows.Forms.Timer _delayTimer;
		private DateTime? _delayedOldLow;
		private AxisMinMaxTimeArgs _delayedMinMax;
		#endregion

		#region Events
		public event EventHandler<AxisSpanArgs> AxisSpanChanged;
		public event EventHandler<AxisTimeArgs> AxisTimeChanged;
		public event EventHandler<AxisTimeArgs> DelayedAxisTimeChanged;
		public event EventHandler TimeMarkerChanged;
		public event EventHandler<AxisMinMaxTimeArgs> AxisMinMaxChanged;
		public event EventHandler<AxisMinMaxTimeArgs> DelayedAxisMinMaxChanged;
		public event EventHandler AxisInitialized;
		#endregion

		#region Constructors
		public TimeAxis()
		{
			// An empty axis: one hour from today's midnight, shown whole on 1000 pixels.
			_min = DateTime.Today;
			_max = _min.AddHours(1);
			_low = _min;
			_windowSpan = _max - _min;
			_axisWidth = 1000;
			_notifyChanges = true;
			_desiredMinPixelsBetweenMajors = 80;
		}
		/// <summary>The range min..max with the window low..high.</summary>
		public TimeAxis(DateTime min, DateTime max, DateTime low, DateTime high) : this()
		{
			Initialize(min, max, low, high - low);
		}
		#endregion

		#region Range and window
		public void SetMinMax(DateTime min, DateTime max)
		{
			if (max < min)
			{
				DateTime t = min;
				min = max;
				max = t;
			}
			bool minChanged = min != _min;
			bool maxChanged = max != _max;
			_min = min;
			_max = max;
			// The window keeps its span where it fits and is moved back inside the new range.
			SetWindow(_low, _windowSpan);
			if (minChanged || maxChanged)
				RaiseMinMaxChanged(new AxisMinMaxTimeArgs(minChanged, maxChanged));
		}

		public void Initialize(DateTime min, DateTime max, DateTime low, TimeSpan span)
		{
			bool notify = _notifyChanges;
			_notifyChanges = false;
			SetMinMax(min, max);
			SetWindow(low, span);
			_notifyChanges = notify;
			if (_notifyChanges)
				AxisInitialized?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Online recording: the end grows to maxTime and the marker goes to currentTime. With
		/// LockTimeMarkerToEnd the window follows so that currentTime stays visible at its right.
		/// </summary>
		public void SetCurrentAndMaxTime(DateTime maxTime, DateTime currentTime)
		{
			SetMinMax(_min, maxTime);
			if (_lockTimeMarkerToEnd && currentTime > High)
				Low = currentTime - _windowSpan;
			TimeMarker = currentTime - _low;
		}

		public DateTime Min { get { return _min; } }
		public DateTime Max { get { return _max; } }
		public TimeSpan Span { get { return _max - _min; } }
		/// <summary>Setting High keeps Low and sets the window's end (the span becomes High - Low).</summary>
		public DateTime High
		{
			get { return _low + _windowSpan; }
			set { SetWindow(_low, value - _low); }
		}

		public DateTime Low
		{
			get { return _low; }
			set { SetWindow(value, _windowSpan); }
		}

		public DateTime Center
		{
			get { return _low + TimeSpan.FromTicks(_windowSpan.Ticks / 2); }
			set { SetWindow(value - TimeSpan.FromTicks(_windowSpan.Ticks / 2), _windowSpan); }
		}

		public TimeSpan WindowSpan
		{
			get { return _windowSpan; }
			set { SetWindow(_low, value); }
		}

		public TimeSpan TimeMarker
		{
			get { return _timeMarker; }
			set
			{
				if (_timeMarker == value)
					return;
				_timeMarker = value;
				if (_notifyChanges)
					RaiseTimeMarkerUpdate();
			}
		}

		public Period AxisPeriod { get { return new Period(_low, High); } }

		public double MinimumSpanSeconds { get { return 1.0; } }

		public bool NotifyChanges
		{
			get { return _notifyChanges; }
			set { _notifyChanges = value; }
		}

		public bool LockTimeMarkerToEnd
		{
			get { return _lockTimeMarkerToEnd; }
			set { _lockTimeMarkerToEnd = value; }
		}

		// Sets the window, span limited to MinimumSpanSeconds..Span and start kept inside Min..Max.
		private void SetWindow(DateTime low, TimeSpan span)
		{
			TimeSpan oldSpan = _windowSpan;
			DateTime oldLow = _low;
			if (span.TotalSeconds < MinimumSpanSeconds)
				span = TimeSpan.FromSeconds(MinimumSpanSeconds);
			if (span > Span && Span.TotalSeconds >= MinimumSpanSeconds)
				span = Span;
			if (low + span > _max)
				low = _max - span;
			if (low < _min)
				low = _min;
			_windowSpan = span;
			_low = low;
			if (!_notifyChanges)
				return;
			if (oldSpan != span)
				AxisSpanChanged?.Invoke(this, new AxisSpanArgs(span, oldSpan));
			if (oldLow != low)
			{
				AxisTimeChanged?.Invoke(this, new AxisTimeArgs(low, oldLow));
				QueueDelayed(oldLow, null);
			}
		}
		#endregion

		#region Pixels
		public int AxisWidth { get { return _axisWidth; } }

		public double PixelsPerSeconds
		{
			get { return _windowSpan.TotalSeconds > 0 ? _axisWidth / _windowSpan.TotalSeconds : 0; }
		}

		/// <summary>
		/// With resize the scale stays and the window grows or shrinks with the width; without it
		/// the window stays and the scale changes.
		/// </summary>
		public void SetAxisWidth(int width, bool resize)
		{
			if (width < 1)
				width = 1;
			double pps = PixelsPerSeconds;
			_axisWidth = width;
			if (resize && pps > 0)
				SetWindow(_low, TimeSpan.FromSeconds(width / pps));
		}

		public DateTime PixelToDate(long pixels)
		{
			double pps = PixelsPerSeconds;
			return pps > 0 ? _min + TimeSpan.FromSeconds(pixels / pps) : _min;
		}

		public long DateToPixel(DateTime date)
		{
			return (long)Math.Round((date - _min).TotalSeconds * PixelsPerSeconds);
		}

		public TimeSpan PixelToTimeSpan(int pixels)
		{
			double pps = PixelsPerSeconds;
			return pps > 0 ? TimeSpan.FromSeconds(pixels / pps) : TimeSpan.Zero;
		}

		public int TimeSpanToPixels(TimeSpan time)
		{
			return (int)Math.Round(time.TotalSeconds * PixelsPerSeconds);
		}
		#endregion

		#region Grid
		public int DesiredMinPixelsBetweenMajors
		{
			get { return _desiredMinPixelsBetweenMajors; }
			set { _desiredMinPixelsBetweenMajors = value; }
		}

		/// <summary>
		/// When above 0, the major step is chosen for about this many majors across the window
		/// instead of by DesiredMinPixelsBetweenMajors.
		/// </summary>
		public int DesiredMajorSteps { get; set; }

		/// <summary>
		/// The smallest nice step (1 s … 1 week) that keeps majors at least
		/// DesiredMinPixelsBetweenMajors apart, or gives at most DesiredMajorSteps majors.
		/// </summary>
		public double MajorSkipInMinutes
		{
			get
			{
				double windowMinutes = _windowSpan.TotalMinutes;
				double minMinutes = DesiredMajorSteps > 0
					? windowMinutes / DesiredMajorSteps
					: windowMinutes * _desiredMinPixelsBetweenMajors / Math.Max(1, _axisWidth);
				foreach (double step in MajorSteps)
					if (step >= minMinutes)
						return step;
				return MajorSteps[MajorSteps.Length - 1];
			}
		}

		/// <summary>Five minors per major (a 1 h major has 12 min minors).</summary>
		public double MinorMinuteSkip { get { return MajorSkipInMinutes / 5; } }

		/// <summary>The major at or before time, counted from that day's midnight.</summary>
		public DateTime GetPreviousMajor(DateTime time)
		{
			double step = MajorSkipInMinutes;
			if (step >= 1440)
				return time.Date;
			double minutes = (time - time.Date).TotalMinutes;
			return time.Date + TimeSpan.FromMinutes(Math.Floor(minutes / step + 1e-9) * step);
		}

		public void DrawGrid(Graphics canvas, Rectangle bounds, Color gridColor)
		{
			TimeSpan step = TimeSpan.FromMinutes(MajorSkipInMinutes);
			long offset = DateToPixel(_low);
			using (Pen pen = new Pen(gridColor))
			{
				for (DateTime t = GetPreviousMajor(_low); t <= High; t += step)
				{
					if (t < _low)
						continue;
					float x = bounds.X + DateToPixel(t) - offset;
					canvas.DrawLine(pen, x, bounds.Top, x, bounds.Bottom);
				}
			}
		}

		/// <summary>
		/// Labels each major under the bounds with its clock time (with seconds below a minute
		/// step), slanted when asked. isPrinting draws black text.
		/// </summary>
		public void DrawTicks(Graphics canvas, Rectangle bounds, Font font, Color backColor, bool slant, bool isPrinting)
		{
			double stepMinutes = MajorSkipInMinutes;
			TimeSpan step = TimeSpan.FromMinutes(stepMinutes);
			string format = stepMinutes < 1 ? "HH:mm:ss" : "HH:mm";
			long offset = DateToPixel(_low);
			Color textColor = isPrinting ? Color.Black : (backColor.GetBrightness() < 0.5f ? Color.White : Color.Black);
			using (Brush brush = new SolidBrush(textColor))
			using (Pen pen = new Pen(textColor))
			{
				for (DateTime t = GetPreviousMajor(_low); t <= High; t += step)
				{
					if (t < _low)
						continue;
					float x = bounds.X + DateToPixel(t) - offset;
					canvas.DrawLine(pen, x, bounds.Bottom, x, bounds.Bottom + 3);
					string text = t.ToString(format);
					SizeF size = canvas.MeasureString(text, font);
					if (slant)
					{
						var state = canvas.Save();
						canvas.TranslateTransform(x, bounds.Bottom + 4);
						canvas.RotateTransform(45);
						canvas.DrawString(text, font, brush, 0, 0);
						canvas.Restore(state);
					}
					else
						canvas.DrawString(text, font, brush, x - size.Width / 2, bounds.Bottom + 4);
				}
			}
		}

		/// <summary>
		/// Same rounding as ValueAxis: 37 over 5 steps gives 7.4, so 10; 13 gives 2.6, so 5.
		/// </summary>
		public static double CalcStepSize(double range, double targetSteps)
		{
			double tempStep = range / targetSteps;
			double mag = Math.Floor(Math.Log10(tempStep));
			double magPow = Math.Pow(10, mag);
			double theStep = Math.Floor(tempStep / magPow + 0.5);
			if (theStep > 5)
				theStep = 10;
			else if (theStep > 2)
				theStep = 5;
			else if (theStep > 1)
				theStep = 2;
			return theStep * magPow;
		}
		#endregion

		#region Stretch
		/// <summary>
		/// As ValueAxis.StretchAxis: LowValue keeps High fixed, HighValue keeps Low fixed; the window
		/// scales by the ratio of the drag distances from the fixed end (ratios 1 or at most 0.2 are
		/// ignored).
		/// </summary>
		public void StretchAxis(DateTime dragStartTime, DateTime currentDragTime, EAxisPosition startPosition)
		{
			double stretch;
			switch (startPosition)
			{
				case EAxisPosition.LowValue:
					DateTime high = High;
					stretch = (high - dragStartTime).TotalSeconds / (high - currentDragTime).TotalSeconds;
					if (IsUsableStretch(stretch))
					{
						TimeSpan span = TimeSpan.FromSeconds(_windowSpan.TotalSeconds * stretch);
						SetWindow(high - span, span);
					}
					break;
				case EAxisPosition.HighValue:
					stretch = (dragStartTime - _low).TotalSeconds / (currentDragTime - _low).TotalSeconds;
					if (IsUsableStretch(stretch))
						SetWindow(_low, TimeSpan.FromSeconds(_windowSpan.TotalSeconds * stretch));
					break;
			}
		}

		private static bool IsUsableStretch(double stretch)
		{
			return !double.IsNaN(stretch) && !double.IsInfinity(stretch) && stretch != 1.0 && stretch > 0.2;
		}
		#endregion

		#region Notification
		public void RaiseTimeMarkerUpdate()
		{
			TimeMarkerChanged?.Invoke(this, EventArgs.Empty);
		}

		public void RaiseTimeAxisChanged()
		{
			AxisSpanChanged?.Invoke(this, new AxisSpanArgs(_windowSpan, _windowSpan));
			AxisTimeChanged?.Invoke(this, new AxisTimeArgs(_low, _low));
			DelayedAxisTimeChanged?.Invoke(this, new AxisTimeArgs(_low, _low));
		}

		private void RaiseMinMaxChanged(AxisMinMaxTimeArgs args)
		{
			if (!_notifyChanges)
				return;
			AxisMinMaxChanged?.Invoke(this, args);
			QueueDelayed(null, args);
		}

		// The Delayed events fire once, 200 ms after the last change of a burst (a drag or a
		// scroll), carrying the window start from before the burst.
		private void QueueDelayed(DateTime? oldLow, AxisMinMaxTimeArgs minMax)
		{
			if (DelayedAxisTimeChanged == null && DelayedAxisMinMaxChanged == null)
				return;
			if (oldLow.HasValue && !_delayedOldLow.HasValue)
				_delayedOldLow = oldLow;
			if (minMax != null)
				_delayedMinMax = _delayedMinMax == null ? minMax : new AxisMinMaxTimeArgs(
					_delayedMinMax.MinTimeChanged || minMax.MinTimeChanged,
					_delayedMinMax.MaxTimeChanged || minMax.MaxTimeChanged);
			if (_delayTimer == null)
			{
				_delayTimer = new System.Windows.Forms.Timer { Interval = 200 };
				_delayTimer.Tick += OnDelayTimerTick;
			}
			_delayTimer.Stop();
			_delayTimer.Start();
		}

		private void OnDelayTimerTick(object sender, EventArgs e)
		{
			_delayTimer.Stop();
			DateTime? oldLow = _delayedOldLow;
			AxisMinMaxTimeArgs minMax = _delayedMinMax;
			_delayedOldLow = null;
			_delayedMinMax = null;
			if (minMax != null)
				DelayedAxisMinMaxChanged?.Invoke(this, minMax);
			if (oldLow.HasValue)
				DelayedAxisTimeChanged?.Invoke(this, new AxisTimeArgs(_low, oldLow.Value));
		}

		public void Dispose()
		{
			if (_delayTimer != null)
			{
				_delayTimer.Dispose();
				_delayTimer = null;
			}
		}
		#endregion
	}
}
