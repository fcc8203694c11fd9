/*
 * Holds text styling for drawing strings: font face, size and style, colour and opacity,
 * alignment, wrapping, vertical text, rendering hint and padding. Each value has a set flag.
 * ToFont, ToBrush, ToStringFormat and ModifyGraphics turn flagged values into GDI+ objects and
 * canvas settings, using fixed fallbacks for unflagged ones. DrawString and GetTextBounds both
 * work inside GetPaddedBounds, the rectangle shrunk by Padding. Union layers another style's
 * flagged values onto a copy, setters raise Changed with Display or Bounds, and CreateFont retries
 * with simpler styles and a generic family when a requested font cannot be built.
 */
using System;
using BraneRix.UI.Core;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Text;

namespace BraneRix.SignalSheets.Drawing
{
	public class TextApperance : BaseStyle
	{
        /// <summary>
        /// Default and Empty are separate shared, mutable instances built by the parameterless
        /// constructor, so both start with no flags set.
        /// </summary>
        public static TextApperance Default = new TextApperance();
        public static TextApperance Empty = new TextApperance();

		#region Class Variables
		private string _fontName;
		private float _fontSize;
		private Color _textColor;
		private float _opacity;
		private FontStyle _fontStyle;
		private StringAlignment _alignment;
		private StringAlignment _lineAlignment;
		private StringTrimming _stringTrimming;
		private bool _wordWrap;
		private bool _verticalText;
		private TextRenderingHint _renderingHint;
		/// <summary>
		/// Padding is taken off each side of the rectangle that GetPaddedBounds produces for
		/// drawing and measuring.
		/// </summary>
		private BoxEdges _padding;

		/// <summary>
		/// Set flags record explicit assignment; most consumers test the flag before the value, and
		/// the ShouldSerialize methods return them.
		/// </summary>
		private bool _verticalTextSet;
		private bool _textColorSet;
		private bool _opacitySet;
		private bool _fontStyleSet;
		private bool _fontSizeSet;
		private bool _fontNameSet;
		private bool _alignmentSet;
		private bool _lineAlignmentSet;
		private bool _stringTrimmingSet;
		private bool _wordWrapSet;
		private bool _renderingHintSet;
		private bool _paddingSet;
		#endregion

		#region Constructors
		/// <summary>
		/// Stores the fallback values but leaves every flag false, so IsDefault is true and the
		/// conversion methods still substitute their own fallbacks.
		/// </summary>
		public TextApperance() : base()
		{
			_fontName = "Tahoma";
			_fontSize = 10.0f;
			_textColor = Color.Black;
			_fontStyle = FontStyle.Regular;
			_alignment = StringAlignment.Near;
			_lineAlignment = StringAlignment.Near;
			_stringTrimming = StringTrimming.EllipsisWord;
			_wordWrap = true;
			_renderingHint = TextRenderingHint.SystemDefault;
			_padding = new BoxEdges(2);

			_textColorSet = false;
			_opacitySet = false;
			_fontStyleSet = false;
			_fontSizeSet = false;
			_fontNameSet = false;
			_alignmentSet = false;
			_lineAlignmentSet = false;
			_stringTrimmingSet = false;
			_wordWrapSet = false;
			_renderingHintSet = false;
			_paddingSet = false;
		}

		/// <summary>
		/// Copies values together with their set flags, so Clone and Union keep track of which
		/// properties were explicitly assigned.
		/// </summary>
		public TextApperance(TextApperance rhs)
		{
			_fontName = rhs._fontName;
			_fontSize = rhs._fontSize;
			_textColor = rhs._textColor;
			_fontStyle = rhs._fontStyle;
			_alignment = rhs._alignment;
			_lineAlignment = rhs._lineAlignment;
			_wordWrap = rhs._wordWrap;
			_renderingHint = rhs._renderingHint;
			_padding = rhs._padding;
			_verticalText = rhs._verticalText;
			_opacity = rhs._opacity;
			_renderingHint = rhs._renderingHint;
			_opacitySet = rhs._opacitySet;
			_textColorSet = rhs._textColorSet;
			_fontStyleSet = rhs._fontStyleSet;
			_fontSizeSet = rhs._fontSizeSet;
			_fontNameSet = rhs._fontNameSet;
			_alignmentSet = rhs._alignmentSet;
			_lineAlignmentSet = rhs._lineAlignmentSet;
			_wordWrapSet = rhs._wordWrapSet;
			_paddingSet = rhs._paddingSet;
			_verticalTextSet = rhs._verticalTextSet;
			_renderingHintSet = rhs._renderingHintSet;

		}

		/// <summary>
		/// Chains to the alignment constructor, then sets the font through the property setters, so
		/// flags and Changed calls happen as for a user edit; the int size is widened to float.
		/// </summary>
		public TextApperance(string fontName, int size, StringAlignment alignment, StringAlignment lineAlignment) : this(alignment, lineAlignment)
		{
			FontName = fontName;
			FontSize = size;
		}

		/// <summary>
		/// Does not chain to the parameterless constructor, so fields not assigned here keep their
		/// language defaults, such as size 0 and word wrap false, with their flags false; ToFont
		/// then still falls back to Tahoma at 10 points.
		/// </summary>
		public TextApperance(string fontName)		
		{
			FontName = fontName;
		}

		public TextApperance(string fontName, int size)
		{
			FontName = fontName;
			FontSize = size;
		}

		public TextApperance(string fontName, StringAlignment alignment, StringAlignment lineAlignment)
		{
			FontName = fontName;
			Alignment = alignment;
			LineAlignment = lineAlignment;
		}

		/// <summary>
		/// Alignment and LineAlignment mark themselves set even when the value equals the stored
		/// Near, because their setters also fire while the flag is still false.
		/// </summary>
		public TextApperance(StringAlignment alignment, StringAlignment lineAlignment)
		{
			Alignment = alignment;
			LineAlignment = lineAlignment;
		}

		public override BaseStyle Clone()
		{
			return (BaseStyle) new TextApperance(this);
		}
		#endregion
        
		#region IsDefault property
		public override bool IsDefault
		{
			get
			{
				return
					!_verticalTextSet &&
					!_textColorSet &&
					!_fontStyleSet &&
					!_fontSizeSet &&
					!_fontNameSet &&
					!_alignmentSet &&
					!_lineAlignmentSet &&
					!_stringTrimmingSet &&
					!_wordWrapSet &&
					!_renderingHintSet &&
					!_paddingSet;
			}
		}
		#endregion
	
		#region TextOptions property
        /// <summary>
        /// Gets or sets the text rendering hint. 
        /// </summary>
		public TextRenderingHint RenderingHint
		{
			get
			{
				return _renderingHint;
			}
			set
			{
				_renderingHint = value;
				_renderingHintSet = true;
				Changed(StyleChange.Display);
			}
		}
		#endregion

		#region TextColor Property
		public Color TextColor
		{
			get
			{
				return _textColor;
			}
			set
			{
				// The colour, rendering hint, word wrap, vertical text, trimming and opacity
				// setters flag the value and raise Changed on every assignment, even when the
				// value is unchanged.
				_textColor = value;
				_textColorSet = true;
				Changed(StyleChange.Display);
			}
		}
		#endregion

        #region Transparency/Opacity Property
        /// <summary>
        /// Gets or sets the transparency/opacity. Ranges from 0.0f (invisible) to 1.0f (opaque).
        /// </summary>
        public float Opacity
        {
            get
            {
                // Unflagged opacity reads as fully opaque, which ShouldSerializeOpacity and Union
                // rely on.
                if (_opacitySet)
                {
                    return _opacity;
                }
                else
                {
                    return 1.0f;
                }
            }
            set
            {
                _opacity = value;
                _opacitySet = true;
                Changed(StyleChange.Display);
            }
        }

        public bool IsOpacitySet
        {
            get { return _opacitySet; }
        }
        #endregion

		#region WordWrap Property
		// Indicates whether text wraps at the end of a display area rather than
		// overflowing onto the next area.
		public bool WordWrap
		{
			get { return _wordWrap; }
			set
			{
				_wordWrapSet = true;
				_wordWrap = value;
				Changed(StyleChange.Bounds);
			}
		}
		#endregion
 
		#region VerticalText Property
        /// <summary>
        /// Gets or sets a value indicating whether text is displayed vertically.
        /// </summary>
        [DefaultValue(false)]
        public bool VerticalText
		{
			get { return _verticalText; }
			set
			{
				_verticalTextSet = true;
				_verticalText = value;
				Changed(StyleChange.Bounds);
			}
		}
		#endregion

        #region TextTrimming Property
        /// <summary>
        /// Gets or sets the text trimming value.
        /// </summary>
        public StringTrimming StringTrimming
        {
            get { return _stringTrimming; }
            set
            {
                _stringTrimming = value;
                _stringTrimmingSet = true;
                Changed(StyleChange.Display);
            }
        }
        #endregion

		#region FontStyle Property
		public FontStyle FontStyle
		{
			get { return _fontStyle; }
			set
			{
				// Font style, size and name mark themselves set only on a real change; setting
				// FontSize to 10 on a fresh style leaves it unflagged.
				if (_fontStyle != value)
				{
					_fontStyle = value;
					_fontStyleSet = true;
					Changed(StyleChange.Bounds);
				}
			}
		}
		#endregion

		#region FontSize Property
		public float FontSize
		{
			get { return _fontSize; }
			set
			{
				if (_fontSize != value)
				{
					_fontSize = value;
					_fontSizeSet = true;
					Changed(StyleChange.Bounds);
				}
			}
		}
		#endregion

		#region FontName Property
		public string FontName
		{
			get { return _fontName; }
			set
			{
				if (_fontName != value)
				{
					_fontName = value;
					_fontNameSet = true;
					Changed(StyleChange.Bounds);
				}
			}
		}
		#endregion

		#region Alignment Property
		public StringAlignment Alignment
		{
			get { return _alignment; }
			set
			{
				if (_alignment != value || !_alignmentSet)
				{
					_alignment = value;
					_alignmentSet = true;
					Changed(StyleChange.Display);
				}
			}
		}
		#endregion
 
		#region LineAlignment Property
		public StringAlignment LineAlignment
		{
			get { return _lineAlignment; }
			set
			{
				if (_lineAlignment != value || !_lineAlignmentSet)
				{
					_lineAlignment = value;
					_lineAlignmentSet = true;
					Changed(StyleChange.Display);
				}
			}
		}
		#endregion

		#region Padding Property
		public BoxEdges Padding
		{
			get { return _padding; }
			set
			{
				if (_padding != value)
				{
					_padding = value;
					_paddingSet = true;
					Changed(StyleChange.Bounds);
				}
			}
		}
		#endregion

		#region Italic Property
		public bool Italic
		{
			// The four style booleans are views on bits of _fontStyle; their setters go through
			// SetFontStyle and so through the FontStyle setter, which flags the style.
			get { return (_fontStyle & FontStyle.Italic) != 0; }
			set 
			{
				if (Italic != value)
				{
					SetFontStyle(FontStyle.Italic, value);
				}
			}
		}
		#endregion

		#region Bold Property
		public bool Bold
		{
			get { return (_fontStyle & FontStyle.Bold) != 0; }
			set 
            {
			    if (Bold != value)
			    {
				    SetFontStyle(FontStyle.Bold, value);
			    }
            }
		}
		#endregion

		#region Underline Property
		public bool Underline
		{
			get { return (_fontStyle & FontStyle.Underline) != 0; }
			set
			{
				if (Underline != value)
				{
					SetFontStyle(FontStyle.Underline, value);
				}
			}
		}
		#endregion

		#region Strikeout Property
		public bool Strikeout
		{
			get { return (_fontStyle & FontStyle.Strikeout) != 0; }
			set
			{
				if (Strikeout != value)
				{
					SetFontStyle(FontStyle.Strikeout, value);
				}
			}
		}
		#endregion
 		
		/// <summary>
		/// Adds or removes one bit. Example: Bold|Italic with (Italic, false) becomes Bold through
		/// _fontStyle &amp; ~Italic.
		/// </summary>
		private void SetFontStyle(FontStyle style, bool value)
		{
			if (value)
				FontStyle = _fontStyle | style;
			else
				FontStyle = _fontStyle & ~style;
		}

		#region ToFont Function
		/// <summary>
		/// Returns a new Font that the caller must dispose, or null if CreateFont gives up; an
		/// unflagged name and size fall back to Tahoma and 10 points, while the style is always
		/// used.
		/// </summary>
		public Font ToFont()
		{
			string facename = _fontName;
			float size = _fontSize;	

			if (!_fontNameSet)
				facename = "Tahoma";
			if (!_fontSizeSet)
				size = 10.0f;

			return CreateFont(facename, size, _fontStyle);
		}
		#endregion

		#region ToBrush Function
		public Brush ToBrush(RectangleF bounds, float opacity)
		{
			// The colour is black unless flagged. The caller's opacity is multiplied by the
			// style's own when that is flagged, for example 0.5 * 0.8 = 0.4, before
			// ColorHelper.SetOpacity adjusts the colour.
			Color color = Color.Black;
			if (_textColorSet)
				color = _textColor;
            if (_opacitySet)
                opacity *= _opacity;

            ColorHelper.SetOpacity(ref color, opacity);

			return new SolidBrush(color);
		}
		#endregion

		#region ToStringFormat Function
		public StringFormat ToStringFormat()
		{
			// The caller owns the returned StringFormat. Alignment and LineAlignment are used as
			// stored whether flagged or not, unlike GetTextBounds, which substitutes Center for an
			// unflagged alignment.
			StringFormat stringFormat = new StringFormat();
			stringFormat.Alignment = this.Alignment;
			stringFormat.LineAlignment = this.LineAlignment;

			// Vertical direction and NoWrap are added only when explicitly flagged, so the flag,
			// not just the value, decides whether they apply.
			if (IsVerticalSet && VerticalText)
			{
				stringFormat.FormatFlags |= StringFormatFlags.DirectionVertical;
			}

			if (IsWordWrapSet && (WordWrap == false))
			{
				stringFormat.FormatFlags |= StringFormatFlags.NoWrap;
			}
			// Trimming is Character whatever StringTrimming holds; a single tab stop of 50 units
			// is set from offset 0.
			stringFormat.Trimming = StringTrimming.Character;

			stringFormat.SetTabStops(0, new float[] { 50.0f });
			return stringFormat;
		}

		#endregion

		#region TextBounds
		/// <summary>
		/// Measures the string inside the padded rectangle with centred line alignment, then places
		/// a rectangle of the measured size there. Example: padded X 10, width 100, measured width
		/// 40 and Center alignment give left 10 + 50 - 20 = 40 and right 80.
		/// </summary>
		internal RectangleF GetTextBounds(Graphics g, string s, Font font, RectangleF r)
		{
			SizeF size;
			using ( StringFormat sf = StringFormat.GenericDefault )
			{
				sf.Alignment = GetDisplayAlignment();
				sf.LineAlignment = StringAlignment.Center;
				size = g.MeasureString( s, font, GetPaddedBounds(r).Size, sf );
			}

			// Now determine the rectangle we need for display
			float left = 0;
			float top = 0;
			float right = 0;
			float bottom = 0;

			// Horizontal placement follows GetDisplayAlignment, so an unflagged alignment is
			// treated as Center.
			StringAlignment horAlign = GetDisplayAlignment();
			RectangleF paddedBounds = GetPaddedBounds(r);
			switch( horAlign )
			{
				case StringAlignment.Near:
					left = paddedBounds.X;
					right = paddedBounds.X + size.Width;
					break;

				case StringAlignment.Center:
					left = paddedBounds.Left + paddedBounds.Width / 2 - size.Width / 2;
					right = left + size.Width;
					break;

				case StringAlignment.Far:
					left = paddedBounds.Right - size.Width;
					right = paddedBounds.Right;
					break;

				default:
					break;
			}

			// Vertical placement is fixed to Center, so only the centred branch below runs and the
			// text box is centred within the padded height.
			StringAlignment vertAlign = StringAlignment.Center;
			switch (vertAlign)
			{
				case StringAlignment.Near:
					top = paddedBounds.Y;
					bottom = paddedBounds.Y + size.Height;
					break;

				case StringAlignment.Center:
					top = paddedBounds.Top + paddedBounds.Height / 2 - size.Height / 2;
					bottom = top + size.Height;
					break;

				case StringAlignment.Far:
					top = paddedBounds.Top - size.Height;
					bottom = paddedBounds.Bottom;
					break;

				default:
					break;
			}

			// return calculated bounds
			return RectangleF.FromLTRB(left, top, right, bottom);
		}
		#endregion

        #region ModifyGraphics
        /// <summary>
        /// Sets the rendering hint property of the canvas according to the settings
        /// </summary>
        internal void ModifyGraphics(Graphics canvas)
        {
            // Unflagged styles switch the canvas to ClearTypeGridFit rather than leaving it
            // unchanged or using SystemDefault.
            if (IsRenderingHintSet)
                canvas.TextRenderingHint = RenderingHint;
            else
                canvas.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
        }
        #endregion

		#region Is Set accessors
		[Browsable(false)]
		public bool IsPaddingSet
		{
			get { return _paddingSet; }
		}

		[Browsable(false)]
		public bool IsWordWrapSet
		{
			get { return _wordWrapSet; }
		}

		[Browsable(false)]
		public bool IsFontNameSet
		{
			get { return _fontNameSet; }
		}

		[Browsable(false)]
		public bool IsFontSizeSet
		{
			get { return _fontSizeSet; }
		}

		[Browsable(false)]
		public bool IsTextColorSet
		{
			get { return _textColorSet; }
		}

		[Browsable(false)]
		public bool IsFontStyleSet
		{
			get { return _fontStyleSet; }
		}

		[Browsable(false)]
		public bool IsRenderingHintSet
		{
			get { return _renderingHintSet; }
		}

		[Browsable(false)]
		public bool IsAlignmentSet
		{
			get { return _alignmentSet; }
		}

		[Browsable(false)]
		public bool IsLineAlignmentSet
		{
			get { return _lineAlignmentSet; }
		}

		[Browsable(false)]
		public bool IsVerticalSet
		{
			get { return _verticalTextSet; }
		}
		#endregion

		public TextApperance Union(TextApperance otherStyle)
		{
			// Returns a new style holding this one's values and flags, overwritten by each
			// property that otherStyle has flagged; the setters are used, so flags and Changed
			// follow. Opacity multiplies instead of replacing: 0.5 here and 0.8 there give 0.4.
			TextApperance blendedTextStyle = new TextApperance(this);
			
			if (otherStyle.IsFontNameSet)
				blendedTextStyle.FontName = otherStyle.FontName;

			if (otherStyle.IsFontStyleSet)
				blendedTextStyle.FontStyle = otherStyle.FontStyle;

			if (otherStyle.IsFontSizeSet)
				blendedTextStyle.FontSize = otherStyle.FontSize;
			
			if (otherStyle.IsTextColorSet)
				blendedTextStyle.TextColor = otherStyle.TextColor;

			if (otherStyle.IsAlignmentSet)
				blendedTextStyle.Alignment = otherStyle.Alignment;

			if (otherStyle.IsLineAlignmentSet)
				blendedTextStyle.LineAlignment = otherStyle.LineAlignment;

			if (otherStyle.IsVerticalSet)
				blendedTextStyle.VerticalText = otherStyle.VerticalText;

			if (otherStyle.IsWordWrapSet)
				blendedTextStyle.WordWrap = otherStyle.WordWrap;

			if (otherStyle.IsPaddingSet)
				blendedTextStyle.Padding = otherStyle.Padding;

			if (otherStyle.IsRenderingHintSet)
				blendedTextStyle.RenderingHint = otherStyle.RenderingHint;

			if (otherStyle.IsOpacitySet)
				blendedTextStyle.Opacity = Opacity * otherStyle.Opacity;

			return blendedTextStyle;
		}

		public override void Reset()
		{
			// Padding, trimming and opacity are left as they are.
			ResetSize();
			ResetWordWrap();
			ResetVerticalText();
			ResetFontName();
			ResetAlignment();
			ResetLineAlignment();
			ResetRenderingHint();
			ResetTextColor();
		}

		public void ResetWordWrap()
		{
			_wordWrap = true;
			_wordWrapSet = false;
			Changed(StyleChange.Display);
		}

		public void ResetTextColor()
		{
			_textColorSet = false;
			_textColor = Color.Black;
			Changed(StyleChange.Display);
		}

		public void ResetRenderingHint()
		{
			_renderingHintSet = false;
			_renderingHint = TextRenderingHint.SystemDefault;
			Changed(StyleChange.Display);
		}

		public void ResetVerticalText()
		{
			_verticalText = false;
			_verticalTextSet = false;
			Changed(StyleChange.Bounds);
		}

		public void ResetPadding()
		{
			_paddingSet = false;
			_padding = new BoxEdges(2);
			Changed(StyleChange.Bounds);
		}

		public void ResetSize()
		{
			_fontSizeSet = false;
			_fontSize = 10.0f;
			Changed(StyleChange.Bounds);
		}

		public void ResetFontName()
		{
			_fontName = "Tahoma";
			_fontNameSet = false;
			Changed(StyleChange.Bounds);
		}

		public void ResetAlignment()
		{
			// Stores Center and keeps the flag set, so after a reset the style still reports the
			// alignment as explicitly assigned and serializes it.
			_alignment = StringAlignment.Center;
			_alignmentSet = true;
			Changed(StyleChange.Display);
		}

		public void ResetLineAlignment()
		{
			_lineAlignment = StringAlignment.Center;
			_lineAlignmentSet = true;
			Changed(StyleChange.Display);
		}

		public override BaseStyle Union(BaseStyle otherStyle)
		{
			// A non-text style leaves this style unchanged and returns this same instance, not a
			// copy.
			if (otherStyle is TextApperance)
				return this.Union((TextApperance)otherStyle);
			else
				return this;
		}

		#region Serialization Condition Functions

		/// <summary>
		/// As with the stroke, the component-model serializer matches these methods by name. Bold,
		/// Italic, Underline and Strikeout return false; their bits are persisted through FontStyle
		/// when that is flagged.
		/// </summary>
		private bool ShouldSerializeFontFace()
		{
			return _fontNameSet;
		}

		private bool ShouldSerializePadding()
		{
			return _paddingSet;
		}

		private bool ShouldSerializeUnderline()
		{
			return false;
		}

		private bool ShouldSerializeBold()
		{
			return false;
		}

		private bool ShouldSerializeItalic()
		{
			return false;
		}

		private bool ShouldSerializeStrikeout()
		{
			return false;
		}

		private bool ShouldSerializeLineAlignment()
		{
			return _lineAlignmentSet;
		}
 
		private bool ShouldSerializeRenderingHint()
		{
			return _renderingHintSet;
		}

		private bool ShouldSerializeWordWrap()
		{
			return _wordWrapSet;
		}

		private bool ShouldSerializeTextColor()
		{
			return _textColorSet;
		}

		private bool ShouldSerializeFontStyle()
		{
			return _fontStyleSet;
		}

		private bool ShouldSerializeFontSize()
		{
			return _fontSizeSet;
		}

		private bool ShouldSerializeVerticalText()
		{
			// Vertical text is written whenever the value is true, whatever its flag.
			return VerticalText;
		}

        private bool ShouldSerializeOpacity()
        {
            // Opacity is written whenever it reads as other than 1, and only flagged values can do
            // that.
            return (!(Opacity == 1.0f));
        }

		private bool ShouldSerializeAlignment()
		{
			return _alignmentSet;
		}

		private bool ShouldSerializeStringTrimming()
		{
			return _stringTrimmingSet;
		}

		private bool ShouldSerializeVertical()
		{
			return _verticalTextSet;
		}
		#endregion

		#region DrawString Function
		/// <summary>
		/// The font from ToFont is disposed after drawing. Text is drawn at full brush opacity, scaled
		/// only by the style's own Opacity.
		/// </summary>
		public void DrawString(Graphics canvas, string text, RectangleF bounds)
		{
			// Drawing and the StringFormat alignments both act on the padded rectangle, not on the
			// bounds passed in.
			RectangleF paddedBounds = GetPaddedBounds(bounds);
			using (Brush brush = ToBrush(paddedBounds, 1.0f))
			{
				using (StringFormat format = ToStringFormat())
				using (Font font = ToFont())
				{
					canvas.DrawString(text, font, brush, paddedBounds, format);
				}
			}
		}
		#endregion

		#region GetPaddedBounds
		public RectangleF GetPaddedBounds(RectangleF bounds)
		{
			// Shrinks the rectangle by Padding on each side. Example: bounds 0,0 to 100,20 with
			// padding 2 all round give 2,2 to 98,18. When padding exceeds the size on an axis,
			// ClampEdges collapses that axis to a single line.
			float left = bounds.Left;
			float top = bounds.Top;
			float right = bounds.Right;
			float bottom = bounds.Bottom;
			left += Padding.Left;
			top += Padding.Top;
			right -= Padding.Right;
			bottom -= Padding.Bottom;
			if (left > right)
				ClampEdges(ref left, ref right, bounds.Left, bounds.Right);
			if (top > bottom)
				ClampEdges(ref top, ref bottom, bounds.Top, bounds.Bottom);
			return RectangleF.FromLTRB(left, top, right, bottom);
		}
		#endregion

		#region GetDisplayAlignment

		private StringAlignment GetDisplayAlignment()
		{
			if( IsAlignmentSet )
				return Alignment;
			else
				return StringAlignment.Center;
		}

		#endregion
		#region ClampEdges Function
		// Takes the two edges of a rectangle (left/right, or top/bottom) and shifts
		// them so they aren't inverted. Proportionally shifts both edges as they
		// are moved.
		private static void ClampEdges(ref float e1, ref float e2, float original1, float original2)
		{
			// Places the collapsed edge in proportion to the padding on each side. Example: edges
			// 0 and 10 with padding 8 and 6 give e1 8 and e2 4; delta1 is 8, delta2 is 6 and
			// percent is 8/14, so both edges land at about 5.71.
			float delta1 = e1 - original1;
			float delta2 = original2 - e2;
			float percent = delta1 / (delta1 + delta2);
			float e = original1 + (original2 - original1) * percent;
			e1 = e;
			e2 = e;
		}
		#endregion

		#region Helper Routines
		private static Font CreateFont( string facename, float size ) {
			return CreateFont( facename, size, FontStyle.Regular );
		}

		private static Font CreateFont( string facename, float size, FontStyle fontStyle ) {

			return CreateFont( facename, size, fontStyle, GraphicsUnit.Point );
		}

		/// <summary>
		/// Tries in order: the requested face and style; the same face with the first available of
		/// Regular, Bold, Italic and Underline; the generic sans-serif family with the requested
		/// style; then that family with Regular. Only ArgumentException moves on to the next
		/// attempt, other exceptions propagate, and null is returned if every attempt fails.
		/// </summary>
		private static Font CreateFont( string facename, float size, FontStyle fontStyle, GraphicsUnit unit ) {

            Font font = null;
			try {
				font = new Font( facename, (float) size, fontStyle, unit );
			} 
			catch ( ArgumentException ) { } 
			catch ( Exception e ) { throw e; }

			if ( font == null ) {
				// 1. Try regular
				try {
					// FontFamily throws ArgumentException for a face that is not installed, which
					// ends this step and moves on to the generic family.
					FontFamily ff = new FontFamily( facename );
					if ( ff.IsStyleAvailable( FontStyle.Regular ) ) {
						font = new Font( facename, (float) size, FontStyle.Regular, unit );
					}
					else if ( ff.IsStyleAvailable( FontStyle.Bold ) ) {
						font = new Font( facename, (float) size, FontStyle.Bold, unit );
					}
					else if ( ff.IsStyleAvailable ( FontStyle.Italic ) ) {
						font = new Font( facename, (float) size, FontStyle.Italic, unit );
					}
					else if ( ff.IsStyleAvailable ( FontStyle.Underline ) ) {
						font = new Font( facename, (float) size, FontStyle.Underline, unit );
					}
				} 
				catch ( ArgumentException ) { }
				catch ( Exception e2 ) { throw e2; }

				// Failed.  Pick a font
				if ( font == null ) {
					try {
						font = new Font( FontFamily.GenericSansSerif, (float) size, fontStyle, unit );
					}
					catch ( ArgumentException ) { } 
					catch ( Exception e3 ) { throw e3; }
				}

				// look again
				if ( font == null) {
					try {
						font = new Font( FontFamily.GenericSansSerif, (float) size, FontStyle.Regular, unit );
					} 
					catch ( ArgumentException ) { } 
					catch ( Exception e4 ) { throw e4; }
				}
			}

			return font;
		}		
		#endregion
	}
}
