/*
 * Draws a busy indicator: a vertical gray gradient background with a ThrobberAnimation frame drawn
 * over it, repainted on every tick of a WinForms timer. Start shows the control and enables the
 * timer, Stop hides it and disables it. Both re-post themselves with BeginInvoke when called off
 * the control's thread. Each tick forces an immediate repaint through OnPaint.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using BraneRix.SignalSheets.Core;

namespace BraneRix.SignalSheets.Controls
{
    [DesignTimeVisible(false)]
    public class ThrobberAnimationControl : UserControl
    {
        private ThrobberAnimation _animation = new ThrobberAnimation();
        private Timer _timer = null;
        private IContainer components;

        public ThrobberAnimationControl()
        {
            InitializeComponent();
            // Double buffering with all painting done in WM_PAINT keeps the frequent repaints from
            // flickering; ResizeRedraw is off, so a resize alone does not force a full repaint.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, false);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.BackColor = System.Drawing.Color.Transparent;
            _timer = new Timer();
            _timer.Enabled = false;
            // 40 ms gives 25 ticks, and so 25 repaints, per second.
            _timer.Interval = 40;
            _timer.Tick += new EventHandler(OnAnimationTimerTick);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle area = ClientRectangle;
            // An angle of 90 degrees runs the gradient top to bottom; the bell shape with focus
            // 0.5 and scale 0.7 peaks light gray at mid-height and fades toward white at both
            // edges.
            LinearGradientBrush b = new LinearGradientBrush(area, Color.White, Color.LightGray, 90, false);
            b.SetSigmaBellShape(0.5f, 0.7f);
            e.Graphics.FillRectangle(b, area);
            b.Dispose();
            // Point.Empty draws the animation from the control's top-left corner.
            _animation.DrawAfterTick(e.Graphics, Point.Empty);
        }

        private void OnAnimationTimerTick(object sender, EventArgs e)
        {
            // The repaint only runs on the control's own thread; otherwise the tick is dropped.
            if (!InvokeRequired)
            {
                try
                {
                    Invalidate();
                    // Update paints the invalidated area at once instead of waiting for the
                    // message queue.
                    Update();
                }
                catch
                {
                    // ignore (this is because destroy handle could have been called already
                }
            }
        }

        #region Public methodes
        public void Start()
        {
            if (InvokeRequired)
            {
                // BeginInvoke queues the call without blocking the caller; the re-entered Start
                // then takes the else branch on the UI thread.
                BeginInvoke(new Action(Start));
            }
            else
            {
                try
                {
                    Visible = true;
                    _timer.Enabled = true;
                }
                catch
                {
                    //ignore this is possible if loading fails because of incompatability and we need to dispose the UI
                }
            }
        }

        public void Stop()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(Stop));
            }
            else
            {
                Visible = false;
                _timer.Enabled = false;
            }
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Releases the unmanaged resources used by the object and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">Determines whether to release managed resources (<b>true</b>) or not (<b>false</b>).</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Designer

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion
    }
}
