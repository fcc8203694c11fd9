/*
 * Describes how a line is drawn (width, colour or fill brush, dash style, alignment and caps) and
 * turns that into a GDI+ Pen. Each value has a companion flag recording whether it was assigned.
 * ToPen applies only flagged values over its own fallbacks, Union overlays another stroke's
 * flagged values on a copy, and the Reset methods clear flags. Setters call Changed with Display
 * or Bounds, the latter for values that change how far the line reaches. The private
 * ShouldSerialize methods follow the component-model naming pattern, so only flagged values are
 * persisted.
 */
using System;
using BraneRix.UI.Core;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;

namespace BraneRix.SignalSheets.Drawing
{
	public class Stroke : BaseStyle
	{
        /// <summary>
        /// Empty and Default are two separate static, mutable instances; a change to either is seen
        /// by every piece of code that reads it.
        /// </summary>
        public static Stroke Empty = new Stroke();
		public static Stroke Default = new Stroke();

		#region Class variables
		float _width;
		DashStyle _dashStyle;
		Color _color;
		BrushBase _fill;
		PenAlignment _penAlignment;
		LineCap _startCap;
		LineCap _endCap;

		/// <summary>
		/// Each flag marks its value as explicitly assigned; IsDefault, ToPenCore, Union and the
		/// serialization checks read these flags rather than the values themselves.
		/// </summary>
		bool _widthSet;
		bool _dashStyleSet;
		bool _colorSet;
		bool _fillSet;
		bool _alignmentSet;
		bool _startCapSet;
		bool _endCapSet;
		#endregion

		#region Constructors
		public Stroke() : base()
		{
			_width = 1f;
			_color = Color.Black;
			_dashStyle = DashStyle.Solid;

			// call all the 'option flags' false to not include them in the resulting object
			_colorSet = false;
			_widthSet = false;
			_dashStyleSet = false;
			_fillSet = false;
			_alignmentSet = false;
			_startCapSet = false;
			_endCapSet = false;
		}

		public Stroke(Color color, float width) : this()
		{
			_width = width;
			_color = color;

			_widthSet = true;
			_colorSet = true;
		}

		public Stroke(Color color, DashStyle dashStyle) : this()
		{
			_color = color;
			_dashStyle = dashStyle;

			_dashStyleSet = true;
			_colorSet = true;
		}

		public Stroke(Color color) : this()
		{
			_color = color;
			_colorSet = true;
		}

		/// <summary>
		/// Copies values and flags field by field, so the copy keeps the same set and unset state
		/// and Union can overlay onto it.
		/// </summary>
		public Stroke(Stroke rhs)
		{
			// Duplicate all variables
			_width = rhs._width;
			_dashStyle = rhs._dashStyle;
			_color = rhs._color;
			_fill = rhs._fill;
			_penAlignment = rhs._penAlignment;
			_startCap = rhs._startCap;
			_endCap = rhs._endCap;

			_colorSet = rhs._colorSet;
			_widthSet = rhs._widthSet;
			_dashStyleSet = rhs._dashStyleSet;
			_fillSet = rhs._fillSet;
			_alignmentSet = rhs._alignmentSet;
			_startCapSet = rhs._startCapSet;
			_endCapSet = rhs._endCapSet;
		}

		public override BaseStyle Clone()
		{
			return new Stroke(this);
		}
		#endregion

		#region IsDefault Property
		public override bool IsDefault
		{
			get
			{
				return !_colorSet
					&& !_widthSet
					&& !_dashStyleSet
					&& !_fillSet
					&& !_alignmentSet
					&& !_startCapSet
					&& !_endCapSet;
			}
		}
		#endregion

		#region Color Property
		/// <summary>
		/// The setter marks the colour as set on any assignment, including Color.Black on a
		/// fresh stroke.
		/// </summary>
		public Color Color
		{
			get { return _color; }
			set
			{
				if (_color != value || !_colorSet)
				{
					_color = value;
					_colorSet = true;
					Changed(StyleChange.Display);
				}
			}
		}
		#endregion

		#region TransformWidth Property
		public bool TransformWidth
		{
			get { return false; }
		}
		#endregion
	
		#region Width property
		public float Width
		{
			get { return _width; }
			set
			{
				// Unlike Color, this marks the width set only when the value changes: assigning 1f
				// to a fresh stroke leaves IsWidthSet false, and ToPenCore keeps using its own 1.0
				// fallback.
				if (_width != value)
				{
					_width = value;
					_widthSet = true;
					Changed(StyleChange.Bounds);
				}
			}
		}
		#endregion

		#region Alignment Property
		public PenAlignment Alignment
		{
			get { return _penAlignment; }
			set
			{
				if (_penAlignment != value)
				{
					_penAlignment = value;
					_alignmentSet = true;
					Changed(StyleChange.Bounds);
				}
			}
		}
		#endregion

        #region Start Cap Property
		public LineCap StartCap
		{
			get { return _startCap; }
			set
			{
				if (_startCap != value)
				{
					_startCap = value;
					_startCapSet = true;
					Changed(StyleChange.Bounds);
				}
			}
		}
		#endregion

		#region End Cap Property
		public LineCap EndCap
		{
			get { return _endCap; }
			set
			{
				if (_endCap != value)
				{
					_endCap = value;
					_endCapSet = true;
					Changed(StyleChange.Bounds);
				}
			}
		}
		#endregion

		#region Line Type Property
		public DashStyle DashStyle
		{
			get { return _dashStyle; }
			set
			{
				if (_dashStyle != value)
				{
					_dashStyle = value;
					_dashStyleSet = true;
					Changed(StyleChange.Display);
				}
			}
		}
		#endregion

		#region Fill Property
		public BrushBase Fill
		{
			get { return _fill; }
			set
			{
				// Marks the fill set and raises Changed on every assignment, even null; a non-null
				// fill makes ToPenCore build the pen from the brush and ignore Color.
				_fill = value;
				_fillSet = true;
				Changed(StyleChange.Display);
			}
		}
		#endregion

		#region Alpha Property
		public float Opacity
		{
			get { return ColorHelper.GetOpacity(_color); }
			set
			{
				// Edits only the alpha of _color through ColorHelper and leaves _colorSet
				// unchanged; ToPenCore reads _color only when the colour is flagged, otherwise it
				// uses DefaultPenColor.
				if (ColorHelper.SetOpacity(ref _color, value))
				{
					Changed(StyleChange.Display);
				}
			}
		}
		#endregion

		#region ToPen Function
        /// <summary>
        /// Returns a new Pen that the caller must dispose; opacity either scales the colour's alpha
        /// or is passed on to the fill brush.
        /// </summary>
        public Pen ToPen(RectangleF bounds, float opacity)
        {
            return ToPenCore(opacity, bounds);
        }
		private Pen ToPenCore(float opacity, RectangleF bounds)
		{
			// An unflagged width falls back to 1 and an unflagged colour to DefaultPenColor, not
			// to the stored Black.
			float width = 1.0f;
			if (_widthSet)
				width = _width;
			Pen p;
			if (_fill == null)
			{
				Color color = DefaultPenColor;
				if (_colorSet)
					color = _color;
                // Opacity above 1 is capped. Example: a flagged colour with alpha 255 and opacity
                // 0.5 gives alpha (int)127.5 = 127.
                opacity = Math.Min(opacity, 1);
				color = Color.FromArgb((int)(color.A * opacity), color);
				p = new Pen(color, width);
			}
			else
			{
				p = new Pen(_fill.ToBrush(bounds, opacity), width);
			}

			// Dash style, caps and alignment are applied only when flagged, so unflagged ones keep
			// the Pen's own defaults.
			if (_dashStyleSet)
				p.DashStyle = _dashStyle;

			if (_endCapSet)
				p.EndCap = _endCap;

			if (_startCapSet)
				p.StartCap = _startCap;

			if(_alignmentSet)
				p.Alignment = _penAlignment;

			return p;
		}
		#endregion

        #region Is Set accessors
		public bool IsWidthSet
		{
			get { return _widthSet; }
		}

		public bool IsDashStyleSet
		{
			get { return _dashStyleSet; }
		}

		public bool IsColorSet
		{
			get { return _colorSet; }
		}

		public bool IsFillSet
		{
			get { return _fillSet; }
		}

		public bool IsAlignmentSet
		{
			get { return _alignmentSet; }
		}

		public bool IsStartCapSet
		{
			get { return _startCapSet; }
		}

		public bool IsEndCapSet
		{
			get { return _endCapSet; }
		}
		#endregion

        #region Serialization Condition Functions
        /// <summary>
        /// The component-model serializer finds the ShouldSerialize methods by name and each
        /// returns its flag; Opacity is written only for a flagged colour whose alpha is below 255.
        /// </summary>
        private bool ShouldSerializeOpacity()
        {
            return ((_color.A != 255) && (_colorSet));
        }

        private bool ShouldSerializeColor()
        {
            return (_colorSet);
        }

        private bool ShouldSerializeWidth()
        {
            return (_widthSet);
        }

        private bool ShouldSerializeAlignment()
        {
            return (_alignmentSet);
        }

        private bool ShouldSerializeStartCap()
        {
            return (_startCapSet);
        }

        private bool ShouldSerializeEndCap()
        {
            return (_endCapSet);
        }

        private bool ShouldSerializeDashStyle()
        {
            return (_dashStyleSet);
        }

        private bool ShouldSerializeFill()
        {
            return (_fillSet);
        }
        #endregion

		private static Color DefaultPenColor { get { return Color.DarkBlue; } }

		public override string ToString()
		{
			return _width.ToString() + ";" + _color.Name;
		}

		/// <summary>
		/// Starts from a copy of this stroke and overwrites colour, width, alignment and dash style
		/// wherever otherStyle has them flagged; fill and caps stay those of this stroke.
		/// Assignments go through the setters, so the copy raises Changed and gains the flags.
		/// </summary>
		public override BaseStyle Union(BaseStyle otherStyle)
		{
			Stroke stroke = otherStyle as Stroke;
			Stroke blendedStroke = new Stroke(this);

			if (stroke.IsColorSet)
				blendedStroke.Color = stroke.Color;

			if (stroke.IsWidthSet)
				blendedStroke.Width = stroke.Width;

			if (stroke.IsAlignmentSet)
				blendedStroke.Alignment = stroke.Alignment;

			if (stroke.IsDashStyleSet)
				blendedStroke.DashStyle = stroke.DashStyle;

			return blendedStroke;
		}

		public override void Reset()
		{
			// ResetColor always raises Changed, while the dash-style and width resets do so only
			// when their flag was set.
			ResetDashStyle();
			ResetWidth();
			ResetColor();
		}

		public void ResetColor()
		{
			_colorSet = false;
			_color = Color.Black;
			Changed(StyleChange.Display);
		}

		public void ResetDashStyle()
		{
			if (_dashStyleSet)
			{
				_dashStyleSet = false;
				_dashStyle = DashStyle.Solid;
				Changed(StyleChange.Display);
			}
		}

		public void ResetWidth()
		{
			if (_widthSet)
			{
				_widthSet = false;
				_width = 1.0f;
				Changed(StyleChange.Bounds);
			}
		}
	}
}
