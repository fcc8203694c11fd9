using System.ComponentModel;
using BraneRix.UI.Core;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace BraneRix.SignalSheets.Drawing
{
    /// <summary>
    ///     Describes a fill with a single color which may have opacity.
    /// </summary>
    public class SolidFill : BrushBase
    {
        /// <summary>
        /// This is a mutable static shared instance, so changes made through it are seen by every
        /// user.
        /// </summary>
        public static SolidFill Default = new SolidFill();

        #region Fields

        private Color _fillColor;
        private bool _fillColorSet;

        #endregion

        #region constructors

        /// <summary>
        ///     Initializes a new FillStyle instance.
        /// </summary>
        public SolidFill()
        {
            _fillColor = Color.FromArgb(232, 232, 251);
            // The initial color counts as unset, so IsDefault is true.
            _fillColorSet = false;
        }

        /// <summary>
        ///     Initializes a new FillStyle instance with specified fill color.
        /// </summary>
        public SolidFill(Color color)
        {
            _fillColor = color;
            _fillColorSet = true;
        }

        /// <summary>
        ///     Initializes a new FillStyle instance with specified opacity.
        /// </summary>
        public SolidFill(float opacity)
            : this()
        {
            Opacity = opacity;
        }

        /// <summary>
        ///     Initializes a new FillStyle instance with specified color and opacity.
        /// </summary>
        public SolidFill(Color color, float opacity)
            : this(color)
        {
            Opacity = opacity;
        }

        /// <summary>
        ///     Initializes a new FillStyle instance from another instance.
        /// </summary>
        public SolidFill(SolidFill other)
        {
            // The fill color, including its opacity, is always copied; only a set source marks
            // the color as set.
            _fillColor = other._fillColor;
            if (other.ColorIsSet)
            {
                _fillColorSet = true;
            }
        }

        #endregion

        #region explicit members

        /// <summary>
        ///     Clones this object.
        /// </summary>
        public override BaseStyle Clone()
        {
            return new SolidFill(this);
        }

        /// <summary>
        ///     Gets a value indicating whether all properties of this instance are default,
        ///     and therefore this object need not be serialized.
        /// </summary>
        public override bool IsDefault
        {
            get { return !_fillColorSet; }
        }

        /// <summary>
        ///     Gets or sets the color of the BrushStyle.
        /// </summary>
        public Color Color
        {
            get { return _fillColor; }
            set
            {
                _fillColor = value;
                _fillColorSet = true;
                Changed(StyleChange.Display);
            }
        }

        /// <summary>
        ///     Get the color of the brush.
        /// </summary>
        public override Color GetFillColor()
        {
            return _fillColor;
        }

        /// <summary>
        ///     Gets or sets a value indicating the Opacity of the BrushStyle.
        /// </summary>
        public override float Opacity
        {
            get { return ColorHelper.GetOpacity(_fillColor); }
            set
            {
                if (ColorHelper.SetOpacity(ref _fillColor, value))
                {
                    Changed(StyleChange.Display);
                }
            }
        }

        /// <summary>
        ///     Converts this instance of FillStyle to an instance of Brush.
        /// </summary>
        public override Brush ToBrush(RectangleF bounds, float opacity)
        {
            Color color = _fillColor;
            // The stored alpha is already in Opacity and the argument multiplies it, for example
            // 0.5 times 0.5 gives 0.25.
            ColorHelper.SetOpacity(ref color, Opacity * opacity);
            return new SolidBrush(color);
        }

        #region Serialization

        /// <summary>
        ///     Determines whether the Color property should be serialized.
        /// </summary>
        private bool ShouldSerializeColor()
        {
            return ColorIsSet;
        }

        /// <summary>
        ///     Determines whether the Opacity property should be serialized.
        /// </summary>
        private bool ShouldSerializeOpacity()
        {
            return OpacityIsSet;
        }

        #endregion

        /// <summary>
        ///     Get a descriptive string for debugging.
        /// </summary>
        public override string ToString()
        {
            return _fillColor.Name;
        }

        #endregion

        /// <summary>
        ///     Gets a value indicating whether the Color property is set.
        /// </summary>
        [Browsable(false)]
        public bool ColorIsSet
        {
            get { return _fillColorSet; }
        }

        /// <summary>
        ///     Gets a value indicating whether the Opacity property is set.
        /// </summary>
        public override bool OpacityIsSet
        {
            get { return _fillColor.A != 255; }
        }

        /// <summary>
        ///     Resets all settings to the underlying style or, in case of a top level style to its initial values.
        /// </summary>
        public override void Reset()
        {
            ResetColor();
            ResetOpacity();
        }

        /// <summary>
        ///     Gets the type of the brush.
        /// </summary>
        protected internal override PenType PenType
        {
            get { return PenType.SolidColor; }
        }

        /// <summary>
        ///     Union with another BrushStyle object.
        /// </summary>
        public override BrushBase Union(BrushBase otherStyle)
        {
            if (IsDefault)
            {
                return (BrushBase)otherStyle.Clone();
            }

            SolidFill other = otherStyle as SolidFill;
            if (other == null)
            {
                return (BrushBase)Clone();
            }
            // The receiver's color is used unless the other fill sets one. Here the other fill
            // wins, unlike LinearGradientFill.Union.
            SolidFill result = (SolidFill)Clone();

            if (other.ColorIsSet)
            {
                result.Color = other.Color;
            }
            // The color assignment above replaces the alpha, so the product of opacities is
            // applied afterwards.
            result.Opacity = Opacity * other.Opacity;
            return result;
        }

        /// <summary>
        ///     Determines whether two BrushStyles are the same.
        /// </summary>
        public override bool Equivalent(BrushBase otherBrushStyle)
        {
            SolidFill otherSolidFill = otherBrushStyle as SolidFill;
            if (otherSolidFill == null)
            {
                return false;
            }
            if (otherSolidFill.ColorIsSet != ColorIsSet)
            {
                return false;
            }
            if (ColorIsSet && !ColorHelper.EqualRGB(otherSolidFill.Color, _fillColor))
            {
                return false;
            }
            if (otherSolidFill.Opacity != Opacity)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        ///     Resets the Opacity.
        /// </summary>
        public override void ResetOpacity()
        {
            _fillColor = ColorHelper.OpaqueColor(_fillColor);
            Changed(StyleChange.Display);
        }

        /// <summary>
        ///     Resets the Color.
        /// </summary>
        public void ResetColor()
        {
            // Unlike the constructor's initial color, a reset leaves Transparent. Reset then makes
            // it opaque through ResetOpacity.
            _fillColor = Color.Transparent;
            _fillColorSet = false;
            Changed(StyleChange.Display);
        }
    }
}
