/*
 * Maps a numeric value range onto a pixel length and draws tick marks and labels for it with GDI+.
 * SetLowHigh clamps and stores the visible range, then CalculateScale derives pixels per unit from
 * Height and AdjustMajors picks the major and minor step sizes; setting either Height or the range
 * recomputes these. The pixel conversions and DrawAxis all read those derived fields. Vertical
 * axes count pixels down from the high value, horizontal ones rightward from the low value. Range
 * and formatting changes raise events unless SuspendNotifications is set.
 */
using System;
using System.Drawing;
using Lorvitor.ApplicationModel;

namespace BraneRix.UI.Core
{
	public class ValueAxis : IValueAxis, IDisposable
	{
		#region Fields
		private double _lowValue;
		private double _highValue;
		/// <summary>
		/// Double.MaxValue in _minValue or _maxValue means no bound; SetLowHigh only clamps when
		/// the field holds another value.
		/// </summary>
		private double _minValue;
		private double _maxValue;
		private double _step;
		private double _minorStep;
		private double _scale;
		/// <summary>
		/// While _rangeHigh is not NaN, Range reports _rangeHigh - _rangeLow instead of the span of
		/// the low and high values.
		/// </summary>
		private double _rangeLow;
		private double _rangeHigh;
		private double _height;
		private int _decimalPlaces;
		private bool _lockAxis;
		private bool _autoScaleValues;
		private bool _autoDecimalsPlaces;
    private AxisOrientation _orientation;
    private Font _majorFont;
		private Magnitude _magnitude;
		private GainType _gainType;
		/// <summary>
		/// A value of -1 makes AdjustMajors use a default label height of 20 pixels for horizontal
		/// axes and 14 for vertical ones.
		/// </summary>
		private int _maxLabelHeight;
		/// <summary>
		/// While true, all three Raise methods return without firing any event.
		/// </summary>
		private bool _suspendNotifications;

		#endregion

		#region Enumerations

		public enum AxisOrientation
		{
			Horizontal,
			Vertical,
			/// <summary>
			/// Bottom and Left share the values of Horizontal and Vertical, so comparisons treat
			/// the aliases identically.
			/// </summary>
			Bottom = Horizontal, Left = Vertical
		}
		#endregion

		#region Delecations

		#region IAxis Delegates

		public event EventHandler AxisChanged;
    public event EventHandler AxisFormatingChanged;
    public event EventHandler AxisLowHighChanged;


		#endregion
		#endregion

		#region Constructors
		public ValueAxis()
		{
			this._maxLabelHeight = -1;
			this._lockAxis = false;
			this._gainType = GainType.cm;
			this._autoScaleValues = true;
			this._autoDecimalsPlaces = true;
			this._decimalPlaces = 1;
			this._orientation = AxisOrientation.Vertical;
			this._magnitude = Magnitude.None;
			// NaN endpoints keep IsValid false until SetLowHigh first succeeds; NaN never equals
			// anything, so that first call always gets past the change check.
			_rangeLow = double.NaN;
			_rangeHigh = double.NaN;
			_scale = double.NaN;
			_lowValue = double.NaN;
			_highValue = double.NaN;
			this._minValue = Double.MaxValue;
			this._maxValue = Double.MaxValue;
			_majorFont = new Font("Tahoma", 8.0F);
		}

		/// <summary>
		/// Copies every field except the event handlers and the notification flag; the font is
		/// cloned so each axis can dispose its own.
		/// </summary>
		public ValueAxis(ValueAxis other)
		{
			this._lowValue = other._lowValue;
			this._highValue = other._highValue;
			this._minValue = other._minValue;
			this._maxValue = other._maxValue;
			this._step = other._step;
			this._minorStep = other._minorStep;
			this._scale = other._scale;
			this._rangeLow = other._rangeLow;
			this._rangeHigh = other._rangeHigh;
			this._height = other._height;
			this._decimalPlaces = other._decimalPlaces;
			this._lockAxis = other._lockAxis;
			this._autoScaleValues = other._autoScaleValues;
			this._autoDecimalsPlaces = other._autoDecimalsPlaces;
			this._orientation = other._orientation;
			this._majorFont = (Font)other._majorFont.Clone();
			this._magnitude = other._magnitude;
			this._gainType = other._gainType;
			this._maxLabelHeight = other._maxLabelHeight;
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Clones an axis.
		/// </summary>
		/// <returns>A clone of the axis</returns>
		public virtual IValueAxis Clone()
		{
			ValueAxis newAxis = new ValueAxis(this);
			return newAxis;
		}

		public void SetLowHigh(double low, double high)
		{
			// Passing the current endpoints again does nothing and raises no event.
			if (_lowValue != low || _highValue != high)
			{
				// A NaN or infinite endpoint makes the whole call a no-op.
				if (double.IsInfinity(low) == false &&
					double.IsNegativeInfinity(low) == false &&
					double.IsNaN(low) == false &&
					double.IsInfinity(high) == false &&
					double.IsNegativeInfinity(high) == false &&
					double.IsNaN(high) == false)
				{
					// Enforce min and mins.
					if (_minValue != Double.MaxValue)
						low = Math.Max(_minValue, low);
					if (_maxValue != Double.MaxValue)
						high = Math.Min(_maxValue, high);
					// If clamping pushes high below low, the range collapses to the single low
					// value and is widened below.
					if (high < low)
						high = low;

					_lowValue = low;
					_highValue = high;
					// A collapsed range is widened by 20% of each endpoint's magnitude, or by 0.2
					// around zero: 10..10 becomes 8..12 and 0..0 becomes -0.2..0.2.
					if (_highValue - _lowValue < 1e-30)
					{
						_highValue += 0.2 * (_highValue == 0 ? 1 : Math.Abs(_highValue));
						_lowValue -= 0.2 * (_lowValue == 0 ? 1 : Math.Abs(_lowValue));
					}
					// Scale and steps are updated before the event so handlers read consistent
					// values.
					CalculateScale();

					if (this._autoScaleValues == true)
					{
						// Range is used here, so an active _rangeLow/_rangeHigh pair decides the
						// magnitude rather than the new endpoints.
						_magnitude = AxisUtils.CalculateScaleType(this.Range);
					}

					RaiseAxisLowHighChanged();
				}
			}
		}

		public double Low { get { return _lowValue; } }

		public double Range
		{
			get
			{
				if (!Double.IsNaN(_rangeHigh))
					return _rangeHigh - _rangeLow;
				else
					return _highValue - _lowValue;
			}
		}

		public double High { get { return _highValue; } }

		/// <summary>
		/// Center value.
		/// </summary>
		public double Center
		{
			get { return _lowValue + Range / 2; }
		}


		public bool IsValid
		{ get { return !double.IsNaN(_highValue) && !(_lowValue == _highValue); } }

		public bool AutoMagnitude
		{
			get { return this._autoScaleValues; }
			set { this._autoScaleValues = value; }
		}

		/// <summary>
		/// Returns a axis value of the specified pixel value.
		/// </summary>
		/// <param name="pixel">A pixel position.</param>
		/// <returns>The value of the pixel position.</returns>
		public double PixelToNumValues(float pixel)
		{
			return pixel / _scale;
		}

		/// <summary>
		/// Inverse of ValueToPixel: with low 0, high 100 and height 200 the scale is 2, so pixel 50
		/// gives 75 on a vertical axis and 25 on a horizontal one.
		/// </summary>
		public double PixelToValues(float pixel)
		{
			if (_orientation == AxisOrientation.Vertical)
			{
        double newValue = this._highValue - pixel / this._scale;
				return newValue;
			}
			else
			{
        double newValue = Low + pixel / this._scale;
				return newValue;
			}
		}

		/// <summary>
		/// Result is relative to the top or left edge of the axis; callers add the bounds offset.
		/// Values outside the range give negative pixels or pixels beyond Height.
		/// </summary>
		public float ValueToPixel(double value)
		{
			if (_orientation == AxisOrientation.Vertical)
			{
				return (float)((_highValue - value) * _scale);
			}
			else
			{
				return (float)((value - _lowValue) * this._scale);
			}
		}

		public float ValueToNumPixels(double value)
		{
			return (float)(value * this._scale);
		}

		/// <summary>
		/// Changing the height recomputes scale and steps but raises no event.
		/// </summary>
		public double Height
		{
			set
			{
				if (this._height != value)
				{
					this._height = value;
					CalculateScale();
				}
			}
			get { return this._height; }
		}

		public void ResetRange()
		{
			_rangeLow = double.NaN;
			_rangeHigh = double.NaN;
		}

		public bool IsEmpty
		{
			get { return this._highValue == this._lowValue; }
		}

		public bool LockAxis
		{
			get
			{
				return this._lockAxis;
			}
			set
			{
				this._lockAxis = value;
			}
		}

    public double Scale { get { return this._scale; } }

		public int DecimalPlaces
		{
			set
			{
				if (this._decimalPlaces != value)
				{
					this._decimalPlaces = value;
					RaiseAxisFormattingChanging();
				}
			}
			get { return this._decimalPlaces; }
		}

		/// <summary>
		/// Ignored while AutoMagnitude is on, because SetLowHigh would overwrite the magnitude
		/// anyway.
		/// </summary>
		public Magnitude Magnitude
		{
			set
			{
				if ((this._magnitude != value) && (this._autoScaleValues == false))
				{
					this._magnitude = value;
					RaiseAxisFormattingChanging();
				}
			}
			get { return this._magnitude; }
		}

		public bool AutoDecimals
		{
			set
			{
				if (this._autoDecimalsPlaces != value)
				{
					this._autoDecimalsPlaces = value;
				}
			}
			get { return this._autoDecimalsPlaces; }
		}

		/// <summary>
		/// Changing orientation does not recompute the steps, although AdjustMajors picks its
		/// default label height from it; the next range or height change applies it.
		/// </summary>
		public AxisOrientation Orientation
		{
			get { return this._orientation; }
			set 
			{ 
				this._orientation = value;
			}
		}

		/// <summary>
		/// Scales the value by the magnitude through AxisUtils, rounds to 3 decimals in auto mode
		/// or to DecimalPlaces otherwise, and formats with "G" so trailing zeros vanish: 2.50
		/// becomes "2.5".
		/// </summary>
		public string GetValueAsString(double value, int digits, bool includeUnit)
		{
			value = AxisUtils.ScaleValueDown(value, this._magnitude);
			string result = string.Empty;
			if (this._autoDecimalsPlaces == true)
			{
				value = Math.Round(value, 3);
				result = value.ToString("G");
			}
			else
			{
				value = Math.Round(value, this._decimalPlaces);
				result = value.ToString("G");
			}

			// Unit.
			if (includeUnit == true && this._magnitude != Magnitude.None)
			{
				result = result + " ";
				result = result + AxisUtils.MagnitudeToString(this._magnitude);
			}
			return result;
		}

		public virtual string GetUnitLabel()
		{
			if (this._magnitude != Magnitude.None)
			{
				return AxisUtils.MagnitudeToString(this._magnitude);
			}
			return string.Empty;
		}


		public string GetValueAsString(double value, bool includeUnit)
		{
			return GetValueAsString(value, this._decimalPlaces, includeUnit);
		}

		// name Signal3DView uses: the axis without a number suffix
		public int DrawAxis(Graphics canvas, Rectangle bounds, double opacity, bool uiRendering) => DrawAxis(canvas, bounds, opacity, uiRendering, string.Empty);

		public int DrawAxis(Graphics canvas, Rectangle bounds, double opacity, bool uiRendering, string numberSuffix)
		{
			return DrawAxis(canvas, bounds, opacity, Color.Transparent, uiRendering, numberSuffix);
		}
		/// <summary>
		/// Draws minor ticks, major ticks and labels inside bounds and returns the widest label
		/// width plus 4 (vertical) or 5 (horizontal) pixels. It draws nothing and returns 0 while
		/// the major step is below 1e-9, for example before any range and height are set.
		/// </summary>
		public virtual int DrawAxis(Graphics canvas, Rectangle bounds, double opacity, Color backColor, bool uiRendering, string numberSuffix)
		{
			int maxLength = 0;
			StringFormat sf = new StringFormat();
			int gridTransparency;

			// Stepping back one major below the first major at or above low lets the minor ticks
			// between low and that first major be drawn.
			double value = CalculateFirstMajor(_lowValue);

			value = value - _step;	// For raster with fraction


			// Grid lines are 1.5 times as opaque as the text and capped at 255: opacity 0.5 gives
			// alpha 191.
			gridTransparency = (int)Math.Min(255.0, opacity * 1.5 * 255);
			if (gridTransparency > 255)
				gridTransparency = 255;
			double high = _highValue;
			if (_step < 1e-09)
				return 0;

			Pen pen = new Pen(Color.FromArgb(gridTransparency, Color.DarkGray));

			// Runs one step past high so the minor ticks up to the far edge are drawn; positions
			// outside bounds are filtered inside the loop.
			while (value <= high + _step)
			{
				// Walks from each major to the next one inclusive in minor-step increments.
				for (double minor = value; minor <= value + _step; minor += _minorStep)
				{
					float pos = ValueToPixel(minor);

					if (_orientation == AxisOrientation.Vertical)
					{
						if (pos > 0 && pos <= bounds.Height)
							canvas.DrawLine(pen, bounds.Right - 2, bounds.Top + pos, bounds.Right, bounds.Top + pos);
					}
					else
					{
						// This is for the vertical grid.
						if (pos + bounds.X > bounds.X && pos + bounds.X < bounds.Right)
							canvas.DrawLine(pen, pos + bounds.X, bounds.Top, pos + bounds.X, bounds.Top + 2);
					}
				}
				string label = GetValueAsString(value, false);

				SizeF size = canvas.MeasureString(label, _majorFont);

				float pixels = ValueToPixel(value);

				if (_orientation == AxisOrientation.Vertical)
				{
					if (pixels + bounds.Y >= bounds.Y && pixels + bounds.Y <= bounds.Bottom)
					{
						RectangleF newBounds = bounds;
						newBounds.Width -= 4;
						newBounds.Height = size.Height;
						newBounds.Y = pixels + bounds.Top - size.Height / 2;
						canvas.DrawLine(pen, bounds.Right - 5, bounds.Y + pixels, bounds.Right, bounds.Y + pixels);
						sf.Alignment = StringAlignment.Far;
						sf.LineAlignment = StringAlignment.Near;
						maxLength = Math.Max(maxLength, (int)size.Width + 4);
						// For non-UI output, labels that would stick out above or below bounds are
						// pulled back inside.
						if (!uiRendering && newBounds.Y < bounds.Y)
							newBounds.Y = bounds.Y - 1;
						if (!uiRendering && newBounds.Bottom > bounds.Bottom)
							newBounds.Y = (bounds.Bottom - newBounds.Height) + 3;
            SolidBrush sb = new SolidBrush(Color.FromArgb((int)(opacity * 255), Color.Black));
						canvas.DrawString(label, this._majorFont, sb, newBounds, sf);
            sb.Dispose();
					}
				}
				else
				{
					if (pixels >= 0 && pixels <= bounds.Width)
					{
						Brush brush = Brushes.Black;
						sf.Alignment = StringAlignment.Center;
						sf.LineAlignment = StringAlignment.Near;
						canvas.DrawLine(pen, pixels + bounds.X, bounds.Top, pixels + bounds.X, bounds.Top + 5);
						RectangleF newBounds = bounds;
						newBounds.X += pixels - size.Width / 2;
						newBounds.Width = size.Width;
						newBounds.Y += 5;
						newBounds.Height = size.Height + 2;
						// Horizontal labels pushed in from either edge are drawn dark blue instead
						// of black.
						if (newBounds.X < bounds.X)
						{
							newBounds.X = bounds.X;
							brush = Brushes.DarkBlue;
						}
						maxLength = Math.Max(maxLength, (int)size.Width + 5);
            if (newBounds.Right > bounds.Right) {
              newBounds.X = bounds.Right - newBounds.Width;
              brush = Brushes.DarkBlue;
            }
						canvas.DrawString(label, this._majorFont, brush, newBounds, sf);
					}
				}
				value += _step;
			}
			sf.Dispose();
			pen.Dispose();
			return maxLength;
		}

    public void Dispose()
    {
      _majorFont.Dispose();
    }
    #endregion

    #region Private Methods

    /// <summary>
    /// This method must be called whenever the low-, high-value changes.
    /// </summary>
    private void CalculateScale()
    {
      // Equal endpoints would divide by zero, so the previous scale and steps are kept.
      if (_highValue != _lowValue)
      {
        _scale = _height / Math.Abs(_highValue - _lowValue);

        if (!double.IsInfinity(_scale) && !double.IsNaN(_scale))
          AdjustMajors();
      }
    }

    /// <summary>
    /// Rounds _lowValue up to the next multiple of the major step; low 0.7 with step 0.5 gives
    /// ceil(1.4) = 2, so 1.0. The 1e-8 tolerance keeps a quotient such as 3.0000000000000004 from
    /// rounding up to 4.
    /// </summary>
    public double CalculateFirstMajor(double value)
    {
      // For fractional step-sizes rounding problems.
      return (Math.Ceiling(_lowValue / _step - 1e-8) * _step);
    }

    /// <summary>
    /// Starts from a step giving about 5 intervals, then coarsens it if fewer labels fit. Range 100
    /// on 200 vertical pixels: CalcStepSize gives 20, 5 intervals, and 200/14 ≈ 14 labels fit, so
    /// 20 stays; minors come out as 5.
    /// </summary>
    private void AdjustMajors()
    {
      // Idea: See heckbert in Graphics Gems (1 & 2)...pretty analogous.

      _step = CalcStepSize(_highValue - _lowValue, 5);

      int labelHeight = _maxLabelHeight;
      if (_orientation == AxisOrientation.Horizontal)
      {
        if(labelHeight == -1)
          labelHeight = 20;
      }
      else
      {
        if (labelHeight == -1)
          labelHeight = 14;
      }

      double maxStepsCount = this._height / labelHeight;
      // With range 100 on 60 pixels only 60/14 ≈ 4.3 labels fit, fewer than 5 intervals, so
      // CalcBoundedStepSize(100, 4.3) gives ceil(2.33) = 3, snapped to 5, a step of 50.
      if (maxStepsCount < (this._highValue - this._lowValue) / this._step)
      {
        // When only 1.5 to 2 labels fit, up to 3 intervals are still allowed.
        if (maxStepsCount < 2 && maxStepsCount >= 1.5)
          maxStepsCount = 3;
        _step = CalcBoundedStepSize((_highValue - _lowValue), maxStepsCount);
      }
      _minorStep = CalcStepSize(_step, 5);
      // Dividing the major step by a whole minor count makes the minors tile each major exactly;
      // step 50 gives minor guess 10, count 5, minor step 10.
      double minorCount = Math.Floor(_step / _minorStep);
      _minorStep = _step / minorCount;
    }

    /// <summary>
    /// Rounds range/targetSteps to its nearest leading digit, then snaps it up to 1, 2, 5 or 10
    /// times a power of ten: 0.37 becomes 4 tenths, then 0.5.
    /// </summary>
    private double CalcStepSize(double range, double targetSteps)
    {
      // Calculate an initial guess at step size.
      double tempStep = range / targetSteps;

      // Get the magnitude of the step size.
      double mag = Math.Floor(Math.Log10(tempStep));

      double magPow = Math.Pow(10, mag);
      double theStep = Math.Floor(tempStep / magPow + 0.5);

      // Calculate most significant digit of the new step size.
      if (theStep > 5)
        theStep = 10;
      else if (theStep > 2)
        theStep = 5;
      else if (theStep > 1)
        theStep = 2;

      return theStep * magPow;
    }

    /// <summary>
    /// Uses a ceiling and only snaps upward, so the step is never below range/maxSteps and the
    /// interval count never exceeds maxSteps.
    /// </summary>
    protected double CalcBoundedStepSize(double range, double maxSteps)
    {
      // Calculate an initial guess at step size.
      double tempStep = range / maxSteps;

      // Get the magnitude of the step size.
      double mag = Math.Floor(Math.Log10(tempStep));
      double magPow = Math.Pow(10, mag);

      // Calculate most significant digit of the new step size.
      double theStep = Math.Ceiling(tempStep / magPow);

      if (theStep > 5)
        theStep = 10;
      else if (theStep > 2)
        theStep = 5;
      else if (theStep > 1)
        theStep = 2;

      return theStep * magPow;
    }

    /// <summary>
    /// Fires the specific event first, then AxisChanged, so AxisChanged listeners hear about both
    /// range and formatting changes.
    /// </summary>
    private void RaiseAxisLowHighChanged()
    {
      if (this._suspendNotifications == false)
      {
        if (AxisLowHighChanged!=null)
          AxisLowHighChanged(this, EventArgs.Empty);
        RaiseAxisChanged();
      }
    }

    private void RaiseAxisFormattingChanging()
    {
      if (this._suspendNotifications == false)
      {
        if (AxisFormatingChanged != null)
          AxisFormatingChanged(this, EventArgs.Empty);
        RaiseAxisChanged();
      }
    }

    private void RaiseAxisChanged()
    {
      if (this._suspendNotifications == false)
      {
        if (AxisChanged != null)
          AxisChanged(this, EventArgs.Empty);
      }
    }

    #endregion

    #region Properties

    public Font MajorFont
    {
      get { return _majorFont; }
      set { _majorFont = value; }
    }

		/// <summary>
		/// Non-finite values are ignored; a new bound takes effect on the next SetLowHigh and does
		/// not clip the current range.
		/// </summary>
		public double Min
		{ 
			get { return this._minValue; } 
			set
			{
				if (!Double.IsNaN(value) && !Double.IsPositiveInfinity(value) &&
					!Double.IsNegativeInfinity(value))
					this._minValue = value;
			}
		}

    public double Max
		{ 
			get { return this._maxValue;}
			set
			{
				if (!Double.IsNaN(value) && !Double.IsPositiveInfinity(value) &&
					!Double.IsNegativeInfinity(value))
					this._maxValue = value;
			}
		}

    /// <summary>
    /// Restores the no-bound sentinel that SetLowHigh checks for.
    /// </summary>
    public void ResetMin()
    {
      this._minValue = Double.MaxValue;
    }

    public void ResetMax()
    {
      this._maxValue = Double.MaxValue;
    }


    /// <summary>
    /// Rescales the range by the drag ratio while the opposite end stays fixed. With high 100 and
    /// range 100, dragging the low end from 50 to 75 gives stretch 50/25 = 2, so low becomes -100.
    /// Ratios of exactly 1, at or below 0.2, or not finite are ignored.
    /// </summary>
    public void StretchAxis(double dragStart, double dragTo, EAxisPosition startPosition)
    {
      double newLow, newHigh;

      switch (startPosition)
      {
        case EAxisPosition.LowValue:
          newHigh = High;
          double oldRange = High - dragStart;
          double newRange = High - dragTo;
          double stretch = oldRange / newRange;
          if (!Double.IsNaN(stretch) && !Double.IsPositiveInfinity(stretch) &&
            !Double.IsNegativeInfinity(stretch) && stretch != 1.0 && stretch > 0.2)
          {
            double scaledRange = Range * stretch;
            SetLowHigh(newHigh - scaledRange, newHigh);
          }
          break;
        case EAxisPosition.HighValue:
          oldRange = dragStart - Low;
          newRange = dragTo - Low;
          stretch = oldRange / newRange;
          if (!Double.IsNaN(stretch) && !Double.IsPositiveInfinity(stretch) &&
            !Double.IsNegativeInfinity(stretch))
          {
            double scaledRange = Range * stretch;
            if (stretch != 1.0 && stretch > 0.2)
              SetLowHigh(Low, Low + scaledRange);
          }
          break;
      }

    }

    /// <summary>
    /// Multiplies both endpoints by newGain/oldGain, so the range is scaled about zero: doubling
    /// the gain turns 10..20 into 20..40.
    /// </summary>
    public void SetUnitGain(float dpi, double newUnitGain)
    {
      double oldUnitGain = GetUnitGain(dpi);
      double stretch = newUnitGain / oldUnitGain;
      double low = this._lowValue * stretch;
      double high = this._highValue * stretch;
      SetLowHigh(low, high);
    }

    /// <summary>
    /// Computes range per inch of axis length (height pixels / dpi), then per cm or mm by dividing
    /// by 2.54 or 25.4: range 254 over 960 pixels at 96 dpi is 25.4 per inch, 10 per cm.
    /// </summary>
    public double GetUnitGain(float dpi, GainType gainType)
    {
      double inches = this.Range / (this._height / dpi);

      switch (gainType)
      {
        case GainType.cm:
          inches = inches/2.54;
          break;
        case GainType.mm:
          inches = inches / 25.4;
          break;
        case GainType.inch:
          inches = this.Range / (this._height / dpi);
          break;
      }
      return inches;
    }

    public double GetUnitGain(float dpi)
    {
      return this.GetUnitGain(dpi, this._gainType);
    }

    /// <summary>
    /// Setting this recomputes the steps immediately; -1 restores the orientation default.
    /// </summary>
    public int MaxLabelHeight
    {
      get { return this._maxLabelHeight; }
      set 
      { 
        this._maxLabelHeight = value;
        AdjustMajors();
      }
    }

    public double MajorStep
    {
      get { return this._step; }
    }

		/// <summary>
		/// Raises the formatting event even when the value is unchanged.
		/// </summary>
		public GainType GainType
		{
			get { return this._gainType; }
			set
			{
				this._gainType = value;
				RaiseAxisFormattingChanging();
			}
		}

		/// <summary>
		/// Changes made while suspended are not queued; clearing the flag does not replay their
		/// events.
		/// </summary>
		public bool SuspendNotifications
		{
			get { return this._suspendNotifications; }
            set
            {
                this._suspendNotifications = value;
            }
		}

		public double MinorStep
		{
			get
			{
				return this._minorStep;
			}
		}

		#endregion
	}
}
