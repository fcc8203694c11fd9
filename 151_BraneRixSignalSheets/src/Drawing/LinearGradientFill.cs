using System;
using BraneRix.UI.Core;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace BraneRix.SignalSheets.Drawing
{
    /// <summary>
    ///     Use with rectangles, ellipses, or arcs.
    /// </summary>
    /// <remarks>
    ///     A linear gradient fill with focus and a gradient type of Bell, blends two colors along a line that is perpendicular
    ///     to the plane of focus.
    ///     The plane of focus passes through the focus point (fo) and is perpendicular to the line defined by the angle from
    ///     the Angle property.
    ///     The plane of focus bisects the fill area into two parts that are rendered in the first color (c1)
    ///     and second color (c2), respectively, as mentioned in the preceding paragraph.
    ///     The falloff rate of the blend is controlled by the FocusScale property.
    /// </remarks>
    public sealed class LinearGradientFill : BrushBase
    {
        #region Flags

        /// <summary>
        /// Each bit records that a property was assigned explicitly, so Clone, Equivalent, Union
        /// and IsDefault can tell a chosen value from a default that merely happens to be equal.
        /// </summary>
        [Flags]
        private enum SetFlags
        {
            None = 0,
            Angle = 1,
            StartColor = 2,
            EndColor = 4,
            WrapMode = 8,
            GammaCorrection = 16,
            Focus = 32,
            FocusScale = 64,
            GradientType = 128,
            ScaleableAngle = 256
        }

        #endregion

        public static readonly Color DefaultEndColor = Color.WhiteSmoke;
        public static readonly Color DefaultStartColor = Color.White;

        #region Fields

        /// <summary>
        /// Starts as None in the default constructor; only the property setters turn bits on and
        /// only the Reset methods turn them off. The opacity properties have no bit because they
        /// are read from the alpha channel of the colors.
        /// </summary>
        private SetFlags _setFlags;

        // for docs see property
        private Color _startColor;

        private Color _endColor;
        private float _angle;
        private float _focus;
        private float _focusScale;

        // for docs see properties
        private WrapMode _wrapMode;

        private GradientType _gradientType;
        private bool _gammaCorrection;
        private bool _scalableAngle;

        #endregion

        #region constructors

        /// <summary>
        ///     Initializes a new Gradient instance with default settings.
        /// </summary>
        public LinearGradientFill()
        {
            // These values match what the Reset methods restore, so a reset instance gives the
            // same brush as a fresh one.
            _startColor = DefaultStartColor;
            _endColor = DefaultEndColor;
            _angle = 0f;
            _focus = 0.5F;
            _focusScale = 1.0F;
            _wrapMode = WrapMode.TileFlipXY;
            _gradientType = GradientType.TwoColor;
            _gammaCorrection = false;
            _scalableAngle = false;
            _setFlags = SetFlags.None;
        }

        /// <summary>
        ///     Initializes a new Gradient instance with default settings.
        /// </summary>
        /// <param name="gradientType">
        ///     Specifies the type of gradient.
        /// </param>
        public LinearGradientFill(GradientType gradientType)
            : this()
        {
            // Goes through the setter, so the GradientType bit is set even when the argument is
            // TwoColor.
            GradientType = gradientType;
        }

        /// <summary>
        ///     Initializes a new Gradient instance with specified start and end opacity.
        /// </summary>
        public LinearGradientFill(float startOpacity, float endOpacity)
            : this()
        {
            // Opacity is stored in the alpha of the default colors, so the StartColor and EndColor
            // bits stay off and only StartOpacityIsSet or EndOpacityIsSet becomes true, and only
            // when the value is below 1.
            StartOpacity = startOpacity;
            EndOpacity = endOpacity;
        }

        /// <summary>
        ///     Initializes a new Gradient instance with specified start and end color.
        /// </summary>
        public LinearGradientFill(Color startColor, Color endColor)
            : this(GradientType.TwoColor)
        {
            StartColor = startColor;
            EndColor = endColor;
        }

        /// <summary>
        ///     Initializes a new Gradient instance with specified start color.
        /// </summary>
        public LinearGradientFill(Color startColor)
            : this(GradientType.TwoColor)
        {
            StartColor = startColor;
        }

        /// <summary>
        ///     Initializes a new Gradient instance with specified start and end color
        ///     as well as an orientation.
        /// </summary>
        public LinearGradientFill(Color startColor, Color endColor, LinearGradientMode orientation)
            : this(startColor, endColor)
        {
            // Maps the GDI+ orientation to the angle this class uses. Any other value leaves the
            // angle unset at 0.
            switch (orientation)
            {
                case LinearGradientMode.Horizontal:
                    Angle = 0;
                    break;
                case LinearGradientMode.Vertical:
                    Angle = 90;
                    break;
                case LinearGradientMode.ForwardDiagonal:
                    Angle = 45;
                    break;
                case LinearGradientMode.BackwardDiagonal:
                    Angle = 135;
                    break;
            }
        }

        /// <summary>
        ///     Initializes a new Gradient instance with a angle and specifies if the angle is scalable.
        /// </summary>
        public LinearGradientFill(float angle, bool scaleableAngle)
            : this(GradientType.MultipleColor)
        {
            // This constructor switches to MultipleColor, so StartColor and EndColor read back as
            // the defaults whatever is stored.
            Angle = angle;
            ScaleableAngle = scaleableAngle;
        }

        /// <summary>
        ///     Initializes a new Gradient instance with specified start and end color and angle.
        /// </summary>
        public LinearGradientFill(Color startColor, Color endColor, float angle, bool scaleableAngle)
            : this(startColor, endColor)
        {
            Angle = angle;
            ScaleableAngle = scaleableAngle;
        }

        #endregion

        #region explicit

        /// <summary>
        ///     Clones the BrushStyle object.
        /// </summary>
        public override BaseStyle Clone()
        {
            // Passing GradientType sets its flag on the clone even if it was never set on the
            // source; IsDefault does not look at that flag, so the clone still counts as default
            // when the source did.
            LinearGradientFill clone = new LinearGradientFill(GradientType);

            // Only set values are copied, which keeps the clone's IsSet flags equal to the
            // source's. Copying every value would mark them all as set.
            if (AngleIsSet)
            {
                clone.Angle = Angle;
                clone.ScaleableAngle = ScaleableAngle;
            }
            if (FocusIsSet)
            {
                clone.Focus = Focus;
            }
            if (FocusScaleIsSet)
            {
                clone.FocusScale = FocusScale;
            }
            if (GammaCorrectionIsSet)
            {
                clone.GammaCorrection = GammaCorrection;
            }
            if (WrapModeIsSet)
            {
                clone.WrapMode = WrapMode;
            }
            if (StartColorIsSet)
            {
                // StartColor is copied before StartOpacity because setting the color replaces the
                // alpha that StartOpacity then applies. The same order holds for the end color.
                clone.StartColor = StartColor;
            }
            if (StartOpacityIsSet)
            {
                clone.StartOpacity = StartOpacity;
            }
            if (EndColorIsSet)
            {
                clone.EndColor = EndColor;
            }
            if (EndOpacityIsSet)
            {
                clone.EndOpacity = EndOpacity;
            }
            return clone;
        }

        /// <summary>
        ///     Determines whether two BrushStyles are the same.
        /// </summary>
        public override bool Equivalent(BrushBase brushStyle)
        {
            LinearGradientFill gradient = brushStyle as LinearGradientFill;
            if (gradient == null)
            {
                return false;
            }
            if (gradient.GradientType != GradientType)
            {
                return false;
            }
            // Set and unset count as different even when the values are equal, which matches
            // Clone, so a clone is always equivalent to its source.
            if (gradient.AngleIsSet != AngleIsSet)
            {
                return false;
            }
            if (AngleIsSet)
            {
                if (gradient.Angle != Angle)
                {
                    return false;
                }
                if (gradient.ScaleableAngle != ScaleableAngle)
                {
                    return false;
                }
            }
            if (gradient.FocusIsSet != FocusIsSet)
            {
                return false;
            }
            if (FocusIsSet && gradient.Focus != Focus)
            {
                return false;
            }
            if (gradient.FocusScaleIsSet != FocusScaleIsSet)
            {
                return false;
            }
            if (FocusScaleIsSet && gradient.FocusScale != FocusScale)
            {
                return false;
            }
            if (gradient.GammaCorrectionIsSet != GammaCorrectionIsSet)
            {
                return false;
            }
            if (GammaCorrectionIsSet && gradient.GammaCorrection != GammaCorrection)
            {
                return false;
            }
            if (gradient.WrapModeIsSet != WrapModeIsSet)
            {
                return false;
            }
            if (WrapModeIsSet && gradient.WrapMode != WrapMode)
            {
                return false;
            }
            if (gradient.StartColorIsSet != StartColorIsSet)
            {
                return false;
            }
            // Colors are compared without alpha here. Opacity is compared on its own below, and
            // that comparison runs even when the color is not set.
            if (StartColorIsSet && !ColorHelper.EqualRGB(gradient.StartColor, StartColor))
            {
                return false;
            }
            if (gradient.StartOpacity != StartOpacity)
            {
                return false;
            }
            if (gradient.EndColorIsSet != EndColorIsSet)
            {
                return false;
            }
            if (EndColorIsSet && !ColorHelper.EqualRGB(gradient.EndColor, EndColor))
            {
                return false;
            }
            if (gradient.EndOpacity != EndOpacity)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        ///     Resets all settings to the gradient style.
        /// </summary>
        public override void Reset()
        {
            // The GradientType setter is used, so its flag stays on after a reset; IsDefault
            // ignores that flag.
            GradientType = GradientType.TwoColor;
            ResetAngle();
            ResetScaleableAngle();
            ResetFocus();
            ResetFocusScale();
            ResetGammaCorrection();
            ResetWrapMode();
            ResetWrapMode();
            ResetStartColor();
            ResetStartOpacity();
            ResetEndColor();
            ResetEndOpacity();
        }


        /// <summary>
        ///     Get the color of the brush.
        /// </summary>
        public override Color GetFillColor()
        {
            return _startColor;
        }

        /// <summary>
        ///     Resets the Angle.
        /// </summary>
        public void ResetAngle()
        {
            _angle = 0;
            // Each reset clears its flag and raises Changed on its own, so Reset raises several
            // Display changes.
            SetFlag(SetFlags.Angle, false);
            Changed(StyleChange.Display);
        }

        /// <summary>
        ///     Resets the EndColor.
        /// </summary>
        public void ResetEndColor()
        {
            _endColor = DefaultEndColor;
            SetFlag(SetFlags.EndColor, false);
            Changed(StyleChange.Display);
        }

        /// <summary>
        ///     Resets the EndOpacity.
        /// </summary>
        public void ResetEndOpacity()
        {
            // Only the alpha is restored to opaque; the RGB and the EndColor flag are kept.
            _endColor = ColorHelper.OpaqueColor(_endColor);
            Changed(StyleChange.Display);
        }

        /// <summary>
        ///     Resets the Focus.
        /// </summary>
        public void ResetFocus()
        {
            _focus = 0.5F;
            SetFlag(SetFlags.Focus, false);
            Changed(StyleChange.Display);
        }

        /// <summary>
        ///     Resets the FocusScale.
        /// </summary>
        public void ResetFocusScale()
        {
            _focusScale = 1.0F;
            SetFlag(SetFlags.FocusScale, false);
            Changed(StyleChange.Display);
        }

        /// <summary>
        ///     Resets the GammaCorrection.
        /// </summary>
        public void ResetGammaCorrection()
        {
            _gammaCorrection = false;
            SetFlag(SetFlags.GammaCorrection, false);
            Changed(StyleChange.Display);
        }

        /// <summary>
        ///     Resets the Opacity.
        /// </summary>
        public override void ResetOpacity()
        {
            ResetStartOpacity();
            ResetEndOpacity();
            Changed(StyleChange.Display);
        }

        /// <summary>
        ///     Resets the ScaleableAngle.
        /// </summary>
        private void ResetScaleableAngle()
        {
            // Uses the setter, which turns the flag on, so the flag is cleared on the next line.
            // Reversing these two lines would leave the flag set.
            ScaleableAngle = false;
            SetFlag(SetFlags.ScaleableAngle, false);
            Changed(StyleChange.Display);
        }

        /// <summary>
        ///     Resets the StartColor.
        /// </summary>
        public void ResetStartColor()
        {
            _startColor = DefaultStartColor;
            SetFlag(SetFlags.StartColor, false);
            Changed(StyleChange.Display);
            Changed(StyleChange.Display);
        }

        /// <summary>
        ///     Resets the StartOpacity.
        /// </summary>
        public void ResetStartOpacity()
        {
            _startColor = ColorHelper.OpaqueColor(_startColor);
            Changed(StyleChange.Display);
        }

        /// <summary>
        ///     Resets the WrapMode.
        /// </summary>
        public void ResetWrapMode()
        {
            _wrapMode = WrapMode.TileFlipXY;
            SetFlag(SetFlags.WrapMode, false);
            Changed(StyleChange.Display);
        }

        /// <summary>
        ///     Determines whether the Angle property should be serialized.
        /// </summary>
        private bool ShouldSerializeAngle()
        {
            return AngleIsSet;
        }

        /// <summary>
        ///     Determines whether the EndColor property should be serialized.
        /// </summary>
        private bool ShouldSerializeEndColor()
        {
            // Under MultipleColor the getters return the defaults, so the stored colors and
            // opacities are not serialized.
            return EndColorIsSet && (GradientType != GradientType.MultipleColor);
        }

        /// <summary>
        ///     Determines whether the EndOpacity property should be serialized.
        /// </summary>
        private bool ShouldSerializeEndOpacity()
        {
            return EndOpacityIsSet && (GradientType != GradientType.MultipleColor);
        }

        /// <summary>
        ///     Determines whether the Focus property should be serialized.
        /// </summary>
        private bool ShouldSerializeFocus()
        {
            // Focus and FocusScale only shape the Bell and Triangular blends in ToBrush, so they
            // are serialized only for those types.
            return FocusIsSet
                   && ((GradientType == GradientType.TwoColorBell) || (GradientType == GradientType.TwoColorTriangular));
        }

        /// <summary>
        ///     Determines whether the FocusScale property should be serialized.
        /// </summary>
        private bool ShouldSerializeFocusScale()
        {
            return FocusScaleIsSet
                   && ((GradientType == GradientType.TwoColorBell) || (GradientType == GradientType.TwoColorTriangular));
        }

        /// <summary>
        ///     Determines whether the GammaCorrection property should be serialized.
        /// </summary>
        private bool ShouldSerializeGammaCorrection()
        {
            return GammaCorrectionIsSet;
        }

        /// <summary>
        ///     Determines whether the Opacity property should be serialized.
        /// </summary>
        private bool ShouldSerializeOpacity()
        {
            // Opacity is serialized through StartOpacity and EndOpacity instead.
            return false;
        }

        /// <summary>
        ///     Determines whether the ScaleableAngle property should be serialized.
        /// </summary>
        private bool ShouldSerializeScaleableAngle()
        {
            // Written whenever the angle is set, so both true and false survive a round trip.
            return AngleIsSet;
        }

        /// <summary>
        ///     Determines whether the StartColor property should be serialized.
        /// </summary>
        private bool ShouldSerializeStartColor()
        {
            return StartColorIsSet && GradientType != GradientType.MultipleColor;
        }

        /// <summary>
        ///     Determines whether the StartOpacity property should be serialized.
        /// </summary>
        private bool ShouldSerializeStartOpacity()
        {
            return StartOpacityIsSet && (GradientType != GradientType.MultipleColor);
        }

        /// <summary>
        ///     Determines whether the WrapMode property should be serialized.
        /// </summary>
        private bool ShouldSerializeWrapMode()
        {
            return WrapModeIsSet;
        }

        /// <summary>
        ///     Converts this instance of BrushStyle to an instance of Brush.
        /// </summary>
        public override Brush ToBrush(RectangleF bounds, float opacity)
        {
            // The opacity argument is clamped to [0, 1] and multiplies the alpha of each color,
            // for example alpha 200 at 0.5 becomes 100.
            opacity = Math.Min(opacity, 1f);
            opacity = Math.Max(opacity, 0f);

            //fill rectangle to be slightly larger to eliviate antialiasing overlap artifacts on opaque fill backgrounds
            //most noticeable where multiple objects with this same linear gradient fill overlap.
            bounds.Inflate(bounds.Width * 0.001f, bounds.Height * 0.001f);

            // Returns null when either side is non-positive; callers have to handle a null
            // brush.
            if (bounds.Height <= 0f || bounds.Width <= 0f)
            {
                return null;
            }
            Color startColor = StartColor;
            Color endColor = EndColor;
            startColor = Color.FromArgb((int)(startColor.A * opacity), startColor);
            endColor = Color.FromArgb((int)(endColor.A * opacity), endColor);
            LinearGradientBrush brush = new LinearGradientBrush(bounds, startColor, endColor, Angle, ScaleableAngle)
            {
                GammaCorrection = GammaCorrection
            };
            // A brush built this way already tiles, so the wrap mode is assigned only when it is
            // something else.
            if (WrapMode != WrapMode.Tile)
            {
                brush.WrapMode = WrapMode;
            }
            // TwoColor and MultipleColor keep the plain linear blend. The fields are passed rather
            // than the properties, so a focus value is used even when it is not set.
            switch (GradientType)
            {
                case GradientType.TwoColor:
                    break;
                case GradientType.TwoColorBell:
                    brush.SetSigmaBellShape(_focus, _focusScale);
                    break;
                case GradientType.TwoColorTriangular:
                    brush.SetBlendTriangularShape(_focus, _focusScale);
                    break;
                default:
                    break;
            }
            return brush;
        }

        #endregion

        #region Merging

        /// <summary>
        ///     Union with another BrushStyle object.
        /// </summary>
        public override BrushBase Union(BrushBase s)
        {
            // A default receiver takes everything from the other style, even when the other style
            // is a different brush type.
            if (IsDefault)
            {
                return (BrushBase)s.Clone();
            }

            LinearGradientFill fill = s as LinearGradientFill;
            if (fill == null)
            {
                return (BrushBase)Clone();
            }
            // The receiver wins for each property it has set; otherwise the other fill's set value
            // is taken and unset ones stay at their defaults.
            LinearGradientFill result = new LinearGradientFill(GradientType);

            if (AngleIsSet)
            {
                result.Angle = Angle;
                result.ScaleableAngle = ScaleableAngle;
            }
            else if (fill.AngleIsSet)
            {
                result.Angle = fill.Angle;
                result.ScaleableAngle = fill.ScaleableAngle;
            }
            if (FocusIsSet)
            {
                result.Focus = Focus;
            }
            else if (fill.FocusIsSet)
            {
                result.Focus = fill.Focus;
            }
            if (FocusScaleIsSet)
            {
                result.FocusScale = FocusScale;
            }
            else if (fill.FocusScaleIsSet)
            {
                result.FocusScale = fill.FocusScale;
            }
            if (GammaCorrectionIsSet)
            {
                result.GammaCorrection = GammaCorrection;
            }
            else if (fill.GammaCorrectionIsSet)
            {
                result.GammaCorrection = fill.GammaCorrection;
            }
            if (WrapModeIsSet)
            {
                result.WrapMode = WrapMode;
            }
            else if (fill.WrapModeIsSet)
            {
                result.WrapMode = fill.WrapMode;
            }
            // Colors are assigned before the opacities, because assigning a color replaces its
            // alpha.
            if (StartColorIsSet)
            {
                result.StartColor = StartColor;
            }
            else if (fill.StartColorIsSet)
            {
                result.StartColor = fill.StartColor;
            }
            if (EndColorIsSet)
            {
                result.EndColor = EndColor;
            }
            else if (fill.EndColorIsSet)
            {
                result.EndColor = fill.EndColor;
            }
            // Opacities multiply, for example 0.5 and 0.4 give 0.2. The product is applied to the
            // alpha of the colors chosen above.
            result.StartOpacity = StartOpacity * fill.StartOpacity;
            result.EndOpacity = EndOpacity * fill.EndOpacity;

            return result;
        }

        #endregion

        #region Properties

        /// <summary>
        ///     Gets or sets the angle of the gradient in degree, measured counterclockwise from the x-axis to the y-axis.
        /// </summary>
        public float Angle
        {
            get { return _angle; }
            set
            {
                _angle = value;
                SetFlag(SetFlags.Angle, true);
                Changed(StyleChange.Display);
            }
        }

        /// <summary>
        ///     Gets a value indicating whether the Angle property is set.
        /// </summary>
        public bool AngleIsSet
        {
            get { return IsFlagSet(SetFlags.Angle); }
        }

        /// <summary>
        ///     Gets or sets the end color of the linear gradient.
        /// </summary>
        public Color EndColor
        {
            get
            {
                // MultipleColor hides the stored color but keeps it, so switching back to another
                // type brings it back.
                if (GradientType == GradientType.MultipleColor)
                {
                    return DefaultEndColor;
                }
                return _endColor;
            }
            set
            {
                _endColor = value;
                SetFlag(SetFlags.EndColor, true);
                Changed(StyleChange.Display);
            }
        }

        /// <summary>
        ///     Gets a value indicating whether the EndColor property is set.
        /// </summary>
        public bool EndColorIsSet
        {
            get { return IsFlagSet(SetFlags.EndColor); }
        }

        /// <summary>
        ///     Gets or sets the opacity of the end color.
        /// </summary>
        public float EndOpacity
        {
            get { return ColorHelper.GetOpacity(_endColor); }
            set { ColorHelper.SetOpacity(ref _endColor, value); }
        }

        /// <summary>
        ///     Gets a value indicating whether the EndOpacity property is set.
        /// </summary>
        public bool EndOpacityIsSet
        {
            // Opacity counts as set whenever alpha is below 255, whether or not EndColor was set.
            get { return _endColor.A != 255; }
        }

        /// <summary>
        ///     Gets or sets the focus point of the gradient.
        /// </summary>
        public float Focus
        {
            get { return _focus; }
            set
            {
                // Values outside [0, 1] are rejected through Check.Argument before any field
                // changes.
                Check.Argument(value >= 0.0 && value <= 1, "value",
                    "Focus must be a number between 0 and 1.");
                _focus = value;
                SetFlag(SetFlags.Focus, true);
                Changed(StyleChange.Display);
            }
        }

        /// <summary>
        ///     Gets a value indicating whether the Focus property is set.
        /// </summary>
        public bool FocusIsSet
        {
            get { return IsFlagSet(SetFlags.Focus); }
        }

        /// <summary>
        ///     Gets or sets the number that specifies how quickly the colors fall off.
        /// </summary>
        public float FocusScale
        {
            get { return _focusScale; }
            set
            {
                // This setter raises no Changed, unlike Focus, so setting it does not signal a
                // redraw.
                Check.Argument(value >= 0.0 && value <= 1, "value", "FocusScale must be a number between 0 and 1.");
                _focusScale = value;
                SetFlag(SetFlags.FocusScale, true);
            }
        }

        /// <summary>
        ///     Gets a value indicating whether the FocusScale property is set.
        /// </summary>
        public bool FocusScaleIsSet
        {
            get { return IsFlagSet(SetFlags.FocusScale); }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether gamma correction is used.
        /// </summary>
        public bool GammaCorrection
        {
            get { return _gammaCorrection; }
            set
            {
                _gammaCorrection = value;
                SetFlag(SetFlags.GammaCorrection, true);
                Changed(StyleChange.Display);
            }
        }

        /// <summary>
        ///     Gets a value indicating whether the GammaCorrection property is set.
        /// </summary>
        public bool GammaCorrectionIsSet
        {
            get { return IsFlagSet(SetFlags.GammaCorrection); }
        }

        /// <summary>
        ///     Gets or sets the type of the linear gradient.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility
            .Hidden)]
        [System.ComponentModel.DefaultValue(GradientType.TwoColor)]
        public GradientType GradientType
        {
            get { return _gradientType; }
            set
            {
                _gradientType = value;
                SetFlag(SetFlags.GradientType, true);
                Changed(StyleChange.Display);
            }
        }

        /// <summary>
        ///     Gets a value indicating whether all properties of this instance are default,
        ///     and therefore this object need not be serialized.
        /// </summary>
        public override bool IsDefault
        {
            get
            {
                return GradientType == GradientType.TwoColor && !AngleIsSet && !FocusIsSet
                       && !FocusScaleIsSet && !GammaCorrectionIsSet && !WrapModeIsSet
                       && !StartColorIsSet && !EndColorIsSet && !StartOpacityIsSet && !EndOpacityIsSet;
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating the Opacity of the BrushStyle.
        /// </summary>
        public override float Opacity
        {
            // One value stands for both colors; ColorHelper decides how the two alphas combine.
            get { return ColorHelper.GetOpacity(_startColor, _endColor); }
            set
            {
                // Changed is raised only when ColorHelper reports that the value changed.
                if (ColorHelper.SetOpacity(ref _startColor, ref _endColor, value))
                {
                    Changed(StyleChange.Display);
                }
            }
        }

        /// <summary>
        ///     Gets a value indicating whether the Opacity property is set.
        /// </summary>
        public override bool OpacityIsSet
        {
            get { return Opacity != 1.0f; }
        }

        /// <summary>
        ///     Gets the type of the gradient.
        /// </summary>
        protected internal override PenType PenType
        {
            get { return PenType.LinearGradient; }
        }

        /// <summary>
        ///     Gets or sets the start color of the linear gradient.
        /// </summary>
        public Color StartColor
        {
            get
            {
                if (GradientType == GradientType.MultipleColor)
                {
                    return DefaultStartColor;
                }
                return _startColor;
            }
            set
            {
                _startColor = value;
                SetFlag(SetFlags.StartColor, true);
                Changed(StyleChange.Display);
            }
        }

        /// <summary>
        ///     Gets a value indicating whether the StartColor property is set.
        /// </summary>
        public bool StartColorIsSet
        {
            get { return IsFlagSet(SetFlags.StartColor); }
        }

        /// <summary>
        ///     Gets or sets the opacity of the gradient at the start color.
        /// </summary>
        public float StartOpacity
        {
            get { return ColorHelper.GetOpacity(_startColor); }
            set
            {
                if (ColorHelper.SetOpacity(ref _startColor, value))
                {
                    Changed(StyleChange.Display);
                }
            }
        }

        /// <summary>
        ///     Gets a value indicating whether the StartOpacity property is set.
        /// </summary>
        public bool StartOpacityIsSet
        {
            get { return _startColor.A != 255; }
        }

        /// <summary>
        ///     Gets a value indicating whether the WrapMode property is set.
        /// </summary>
        public bool WrapModeIsSet
        {
            get { return IsFlagSet(SetFlags.WrapMode); }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether the angle of the gradient is affected by transformations.
        /// </summary>
        public bool ScaleableAngle
        {
            get { return _scalableAngle; }
            set
            {
                // The flag is set before the value is stored, so ResetScaleableAngle has to clear
                // the flag after calling this setter.
                SetFlag(SetFlags.ScaleableAngle, true);
                _scalableAngle = value;
                Changed(StyleChange.Display);
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether gradient is to be repeated across background.
        /// </summary>
        public WrapMode WrapMode
        {
            get { return _wrapMode; }
            set
            {
                // Like FocusScale, this setter raises no Changed.
                _wrapMode = value;
                SetFlag(SetFlags.WrapMode, true);
            }
        }

        #endregion

        #region Helper

        private bool IsFlagSet(SetFlags mask)
        {
            // Every bit in the mask has to be set, not just one of them.
            return (_setFlags & mask) == mask;
        }

        private void SetFlag(SetFlags mask, bool turnOn)
        {
            if (turnOn)
            {
                _setFlags |= mask;
            }
            else
            {
                _setFlags = _setFlags & ~mask;
            }
        }

        #endregion
    }
}
