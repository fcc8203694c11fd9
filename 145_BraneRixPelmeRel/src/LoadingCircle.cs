// Written from its callers: LoadingProgressPanel's busy
// indicator. NumberSpoke spokes between the inner and outer radius, one of them highlighted in Color and
// moving on every RotationSpeed ms while Active.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace BraneRix.UI.Forms
{
    public class LoadingCircle : Control
    {
        public enum StylePresets { MacOSX, Firefox, IE7, Custom }

        /// <summary>
        /// A Windows Forms timer, so Tick runs on the UI thread and can call Invalidate directly.
        /// </summary>
        private readonly Timer _timer = new Timer();
        /// <summary>
        /// Rotation offset, advanced by one each tick and kept in 0..NumberSpoke-1.
        /// </summary>
        private int _position;

        public LoadingCircle()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
            Color = Color.DarkGray;
            // Setting the preset here fills the four geometry properties, which have no other
            // defaults.
            StylePreset = StylePresets.MacOSX;
            // Math.Max avoids a modulo by zero when NumberSpoke is 0. Example: with 12 spokes,
            // position 11 wraps to 0.
            _timer.Tick += (s, e) => { _position = (_position + 1) % Math.Max(NumberSpoke, 1); Invalidate(); };
        }

        public Color Color { get; set; }
        public int InnerCircleRadius { get; set; }
        public int OuterCircleRadius { get; set; }
        public int NumberSpoke { get; set; }
        public int SpokeThickness { get; set; }

        public int RotationSpeed
        {
            get { return _timer.Interval; }
            // Zero or negative values are ignored, and the timer keeps its previous interval.
            set { if (value > 0) _timer.Interval = value; }
        }

        public bool Active
        {
            get { return _timer.Enabled; }
            // Repaints because inactive spokes are drawn with a flat alpha rather than the fading
            // one.
            set { _timer.Enabled = value; Invalidate(); }
        }

        private StylePresets _stylePreset;
        /// <summary>A preset sets the spokes' geometry (MacOSX: 12 thin spokes, radii 5 and 11).</summary>
        public StylePresets StylePreset
        {
            get { return _stylePreset; }
            set
            {
                _stylePreset = value;
                // Custom sets none of the four values, so it keeps whatever geometry was last set.
                if (value == StylePresets.MacOSX) { InnerCircleRadius = 5; OuterCircleRadius = 11; NumberSpoke = 12; SpokeThickness = 2; }
                else if (value == StylePresets.Firefox) { InnerCircleRadius = 6; OuterCircleRadius = 7; NumberSpoke = 9; SpokeThickness = 4; }
                else if (value == StylePresets.IE7) { InnerCircleRadius = 8; OuterCircleRadius = 9; NumberSpoke = 24; SpokeThickness = 4; }
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Returns early so that neither the angle nor the alpha divides by zero.
            if (NumberSpoke <= 0) return;
            var centre = new PointF(Width / 2f, Height / 2f);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            for (int i = 0; i < NumberSpoke; i++)
            {
                // Spoke i sits at slot (position + i) mod count. Example: 12 spokes at position 3
                // put i = 0 at a quarter turn, 2π·3/12, which is below the centre because screen Y
                // grows downward.
                double angle = 2 * Math.PI * ((_position + i) % NumberSpoke) / NumberSpoke;
                // the spoke at the position is full colour, the others fade behind it
                int alpha = Active ? 255 * (i + 1) / NumberSpoke : 80;
                // Example with 12 spokes while active: i = 0 gets alpha 255·1/12 = 21 and i = 11
                // gets 255. While inactive, every spoke gets 80.
                using (var pen = new Pen(Color.FromArgb(alpha, Color), SpokeThickness) { StartCap = LineCap.Round, EndCap = LineCap.Round })
                {
                    e.Graphics.DrawLine(pen,
                        centre.X + InnerCircleRadius * (float)Math.Cos(angle), centre.Y + InnerCircleRadius * (float)Math.Sin(angle),
                        centre.X + OuterCircleRadius * (float)Math.Cos(angle), centre.Y + OuterCircleRadius * (float)Math.Sin(angle));
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The timer is the only resource owned here. It is released only when disposing is
            // true.
            if (disposing) _timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
