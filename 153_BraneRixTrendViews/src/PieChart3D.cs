// Written from its callers: a plain pie chart with a
// thin side ("3D" height) that draws one slice per value, sized in proportion to the values, and their texts.
using System;
using System.Drawing;
using System.Drawing.PieChart;
using BraneRix.UI.Core.Drawing.Enums;

namespace BraneRix.TrendViews
{
    /// <summary>
    /// Bounds and values are fixed at construction, and the properties style the drawing. Draw
    /// paints all sides before any top so tops cover sides, and PlaceTexts is separate, so calling
    /// it after Draw puts the texts on top.
    /// </summary>
    public class PieChart3D
    {
        private readonly RectangleF _bounds;
        private readonly double[] _values;
        private readonly float _sliceRelativeHeight;

        /// <summary>
        /// The values array is kept by reference, not copied, so changes to it show in the next
        /// Draw or PlaceTexts.
        /// </summary>
        public PieChart3D(Rectangle bounds, double[] values, float sliceRelativeHeight)
        {
            _bounds = bounds;
            _values = values;
            _sliceRelativeHeight = sliceRelativeHeight;
        }

        public ShadowStyle ShadowStyle { get; set; }
        public string[] Texts { get; set; }
        public Color[] Colors { get; set; }
        /// <summary>Start of the first slice, in degrees clockwise from the x-axis.</summary>
        public float InitialAngle { get; set; }
        public EdgeColorType EdgeColorType { get; set; }
        public float EdgeLineWidth { get; set; }
        /// <summary>How far each slice is moved out from the centre, relative to the radius.</summary>
        public float SliceRelativeDisplacement { get; set; }
        /// <summary>Shrinks the pie so that its displaced slices and side stay inside the bounds.</summary>
        public bool FitToBoundingRectangle { get; set; }
        public Font Font { get; set; }

        /// <summary>Top ellipse of the pie and the height of its side.</summary>
        private RectangleF TopEllipse(out float height)
        {
            // E.g. bounds 200 by 100 with relative height 0.2: side 20, top ellipse 200 by 80.
            height = _bounds.Height * _sliceRelativeHeight;
            float width = _bounds.Width, ellipseHeight = _bounds.Height - height;
            if (FitToBoundingRectangle)
            {
                // With displacement 0.1 both axes are divided by 1.2, e.g. 200 by 80 becomes about
                // 166.7 by 66.7, leaving room for slices moved out on either side.
                width /= 1 + 2 * SliceRelativeDisplacement;
                ellipseHeight /= 1 + 2 * SliceRelativeDisplacement;
            }
            // The ellipse is centred across the bounds, and the ellipse plus its side are centred
            // vertically; e.g. Y + (100 - 20 - 66.7) / 2, about Y + 6.7.
            return new RectangleF(_bounds.X + (_bounds.Width - width) / 2, _bounds.Y + (_bounds.Height - height - ellipseHeight) / 2, width, ellipseHeight);
        }

        /// <summary>
        /// Start and sweep of slice i as parametric angles of the ellipse (so the areas keep the values' proportions).
        /// </summary>
        private void SliceAngles(int i, out double start, out double sweep)
        {
            // E.g. values {1, 3} with InitialAngle 0: slice 0 starts at 0 and sweeps 90, slice 1
            // starts at 90 and sweeps 270. When every value is 0 the angles are NaN, and
            // FillSlice's span > 0 test skips them.
            double total = 0, before = 0;
            for (int k = 0; k < _values.Length; k++)
            {
                total += _values[k];
                if (k < i)
                    before += _values[k];
            }
            start = InitialAngle + 360.0 * before / total;
            sweep = 360.0 * _values[i] / total;
        }

        /// <summary>The geometric angle GDI+ takes for a point at parametric angle t on the ellipse.</summary>
        private static float ToDrawAngle(double t, RectangleF ellipse)
        {
            double r = t * Math.PI / 180;
            // A point at parametric t sits at (w/2 cos t, h/2 sin t), and GDI+ pie angles are
            // geometric, so atan2 converts; e.g. a 200 by 100 ellipse at t = 45 gives about 26.57
            // degrees.
            return (float)(Math.Atan2(ellipse.Height * Math.Sin(r), ellipse.Width * Math.Cos(r)) * 180 / Math.PI);
        }

        /// <summary>The angles GDI+ takes for the part of the ellipse from parametric start over sweep.</summary>
        private static void DrawAngles(RectangleF ellipse, double start, double sweep, out float from, out float span)
        {
            from = ToDrawAngle(start, ellipse);
            // Sweeps of 360 or more stay full; any other end-minus-start difference is folded into
            // 0 to 360, e.g. from 170 to -170 gives (-340 % 360 + 360) % 360 = 20.
            span = sweep >= 360 ? 360 : ((ToDrawAngle(start + sweep, ellipse) - from) % 360 + 360) % 360;
        }

        private RectangleF Displaced(RectangleF ellipse, double start, double sweep)
        {
            // The slice moves along its middle parametric angle, scaled by the semi-axes; e.g.
            // width 200, displacement 0.1, middle 0 moves it 10 to the right.
            double mid = (start + sweep / 2) * Math.PI / 180;
            ellipse.Offset((float)(Math.Cos(mid) * ellipse.Width / 2 * SliceRelativeDisplacement),
                (float)(Math.Sin(mid) * ellipse.Height / 2 * SliceRelativeDisplacement));
            return ellipse;
        }

        private void FillSlice(Graphics g, Brush brush, RectangleF ellipse, double start, double sweep)
        {
            float from, span;
            DrawAngles(ellipse, start, sweep, out from, out span);
            // Zero spans, from zero values, are skipped so no empty pie is drawn.
            if (span > 0)
                g.FillPie(brush, ellipse.X, ellipse.Y, ellipse.Width, ellipse.Height, from, span);
        }

        private Color SliceColor(int i)
        {
            // Colors cycle; e.g. five slices with three colours give slice 3 the first colour.
            return Colors[i % Colors.Length];
        }

        private Color EdgeColor(Color surface)
        {
            switch (EdgeColorType)
            {
                case EdgeColorType.SystemColor: return SystemColors.WindowText;
                case EdgeColorType.SurfaceColor: return surface;
                case EdgeColorType.DarkerThanSurface: return ColorUtil.CreateColorWithCorrectedLightness(surface, -ColorUtil.BrightnessEnhancementFactor1);
                case EdgeColorType.DarkerDarkerThanSurface: return ColorUtil.CreateColorWithCorrectedLightness(surface, -ColorUtil.BrightnessEnhancementFactor2);
                case EdgeColorType.LighterThanSurface: return ColorUtil.CreateColorWithCorrectedLightness(surface, ColorUtil.BrightnessEnhancementFactor1);
                case EdgeColorType.LighterLighterThanSurface: return ColorUtil.CreateColorWithCorrectedLightness(surface, ColorUtil.BrightnessEnhancementFactor2);
                // Each channel is inverted and alpha kept, e.g. (200, 50, 0) becomes (55, 205,
                // 255).
                case EdgeColorType.Contrast: return Color.FromArgb(surface.A, 255 - surface.R, 255 - surface.G, 255 - surface.B);
                case EdgeColorType.EnhancedContrast:
                case EdgeColorType.FullContrast:
                    // Bright surfaces (brightness above 0.5) are darkened by the second factor and
                    // dark ones lightened by it.
                    return ColorUtil.CreateColorWithCorrectedLightness(surface, surface.GetBrightness() > 0.5f ? -ColorUtil.BrightnessEnhancementFactor2 : ColorUtil.BrightnessEnhancementFactor2);
                // NoEdge reaches here only if called directly; Draw skips edges for it.
                default: return Color.Empty;
            }
        }

        /// <summary>Draws the shadow, the side and the top of every slice.</summary>
        public void Draw(Graphics g)
        {
            float height;
            RectangleF top = TopEllipse(out height);

            if (ShadowStyle != ShadowStyle.NoShadow)
            {
                RectangleF shadow = top;
                // E.g. side height 20 moves the shadow about 6.7 right and 26.7 down, below the
                // side.
                shadow.Offset(height / 3, height + height / 3);
                // Gradual shadow uses alpha 40, any other shadow style 60.
                using (Brush brush = new SolidBrush(Color.FromArgb(ShadowStyle == ShadowStyle.GradualShadow ? 40 : 60, Color.Black)))
                    g.FillEllipse(brush, shadow);
            }

            // All sides are drawn before any top, so a neighbour's side cannot cover a top.
            for (int i = 0; i < _values.Length; i++)
            {
                double start, sweep;
                SliceAngles(i, out start, out sweep);
                RectangleF slice = Displaced(top, start, sweep);
                // The side is the slice colour darkened by the first factor, so it reads as
                // shaded.
                Color side = ColorUtil.CreateColorWithCorrectedLightness(SliceColor(i), -ColorUtil.BrightnessEnhancementFactor1);
                using (Brush brush = new SolidBrush(side))
                {
                    // The side is a stack of copies of the slice moved down 1 pixel each, from
                    // height down to just above 0; e.g. height 20 fills 20 layers, height 0 fills
                    // none.
                    for (float y = height; y > 0; y--)
                    {
                        RectangleF layer = slice;
                        layer.Offset(0, y);
                        FillSlice(g, brush, layer, start, sweep);
                    }
                }
            }

            for (int i = 0; i < _values.Length; i++)
            {
                double start, sweep;
                SliceAngles(i, out start, out sweep);
                RectangleF slice = Displaced(top, start, sweep);
                using (Brush brush = new SolidBrush(SliceColor(i)))
                    FillSlice(g, brush, slice, start, sweep);
                // Edges are drawn only for nonzero sweeps; the displaced ellipse has the top's
                // size, so its angles match the fill's.
                if (EdgeColorType != EdgeColorType.NoEdge && sweep > 0)
                {
                    float from, span;
                    DrawAngles(slice, start, sweep, out from, out span);
                    using (Pen pen = new Pen(EdgeColor(SliceColor(i)), EdgeLineWidth))
                        g.DrawPie(pen, slice.X, slice.Y, slice.Width, slice.Height, from, span);
                }
            }
        }

        /// <summary>Writes each slice's text just outside the rim, at the middle of the slice.</summary>
        public void PlaceTexts(Graphics g)
        {
            // Without texts nothing is written; the loop stops at the shorter of the values and
            // texts.
            if (Texts == null)
                return;
            float height;
            RectangleF top = TopEllipse(out height);
            Font font = Font ?? SystemFonts.DefaultFont;
            for (int i = 0; i < _values.Length && i < Texts.Length; i++)
            {
                if (string.IsNullOrEmpty(Texts[i]))
                    continue;
                double start, sweep;
                SliceAngles(i, out start, out sweep);
                RectangleF slice = Displaced(top, start, sweep);
                double mid = (start + sweep / 2) * Math.PI / 180;
                // The anchor is the rim point at the slice's middle parametric angle on its
                // displaced ellipse.
                float x = slice.X + slice.Width / 2 + (float)Math.Cos(mid) * slice.Width / 2;
                float y = slice.Y + slice.Height / 2 + (float)Math.Sin(mid) * slice.Height / 2;
                SizeF size = g.MeasureString(Texts[i], font);
                // The box is moved so it lies outside the rim: at middle 0 the text starts at the
                // anchor, at 180 it ends there.
                x += (float)Math.Cos(mid) * size.Width / 2 - size.Width / 2;
                y += (float)Math.Sin(mid) * size.Height / 2 - size.Height / 2;
                // Sine above 0 is the lower half, where the side hangs below the rim, so the text
                // moves down by the side height to clear it.
                if (Math.Sin(mid) > 0)
                    y += height;
                g.DrawString(Texts[i], font, Brushes.Black, x, y);
            }
        }
    }
}
