// Written from its callers (InitializeOnlineDeviceDialog, MarkerGridSheetControl, VideoRendererControl): a light
// "busy" indicator drawn in ForeColor, turning while started; Start and Stop only.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BraneRix.UI.Forms
{
    public class LightIndefiniteProgress : Control
    {
        private const int Dots = 8;
        private readonly Timer _timer = new Timer { Interval = 100 };
        private int _step;

        public LightIndefiniteProgress()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
            Size = new Size(32, 32);
            _timer.Tick += (s, e) => { _step = (_step + 1) % Dots; Invalidate(); };
        }

        public void Start() => _timer.Start();

        public void Stop()
        {
            _timer.Stop();
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!_timer.Enabled) return;
            // Eight dots on a circle; the one at the current step is solid, the ones behind it fade.
            float r = Math.Min(Width, Height) / 2f, dot = Math.Max(2f, r / 4f);
            var c = new PointF(Width / 2f, Height / 2f);
            for (int i = 0; i < Dots; i++)
            {
                int age = (_step - i + Dots) % Dots;
                using (var b = new SolidBrush(Color.FromArgb(255 - age * 255 / Dots, ForeColor)))
                {
                    double a = i * 2 * Math.PI / Dots;
                    e.Graphics.FillEllipse(b, c.X + (float)Math.Cos(a) * (r - dot) - dot / 2, c.Y + (float)Math.Sin(a) * (r - dot) - dot / 2, dot, dot);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) _timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
