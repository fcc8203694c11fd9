/*
 * Hosts a Signal3DView inside a TimeGraphBase to draw an EEG signal's periodogram as a
 * time-frequency map over a fixed period, including onto any Graphics via RenderTo. Initialize
 * must run before drawing: it picks and filters the signal, creates or updates the view, applies
 * an optional colour map and sets the time axis; the OnDraw overrides then paint the content and
 * axis labels.
 */
using System;
using System.Drawing;
using System.Linq;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using BraneRix.DataEngine;
using BraneRix.UI.Core;
using BraneRix.UI.Forms.Controls;
using log4net;
using Lorvitor.CommonStrings;
using System.Windows.Forms;

namespace BraneRix.TrendViews
{
    public class ReportLavaViewControl : TimeGraphBase
    {
        private Signal3DView _signalView;
        private Period _period;

        public void Initialize(ISignal eegSignal, Period period, IWorkspace workspace, ColorMap colorMap = null)
        {
            Initialize();

            if (eegSignal == null)
            {
                // With no signal given, the first bipolar EEG signal of the recording is used;
                // this can still be null.
                eegSignal = workspace.Recording.Signals.BipolarEEGSignals().FirstOrDefault(); 
            }

            // The plugin is looked up by name; if it or the signal is missing, no view is created,
            // and the content and Y axis then draw nothing.
            var periodogram = (ICustomDerivedSignalPlugin)workspace.Application.Plugins.Find("BraneRix.Periodogram");
            if (eegSignal != null && periodogram != null)
            {
                // The wrapped signal is what the view displays and what supplies the Y-axis label
                // and unit.
                eegSignal = new SignalDisplayFilter(eegSignal, 0.3, 35, false, false, false, false);
                if (_signalView == null)
                {
                    SleepPlotInfo sleepPlotInfo = null;
                    // The view is created once, with a null SleepPlotInfo; later calls only swap
                    // its signal.
                    _signalView = new Signal3DView(eegSignal, XAxis, sleepPlotInfo, periodogram, 60);
                }
                else
                {
                    _signalView.SetSignal(eegSignal, periodogram);
                }
            }

            // Without a period, a one-day window starting 100 years after DateTime.MinValue is
            // used.
            _period = period ?? new Period(DateTime.MinValue.AddYears(100), DateTime.MinValue.AddYears(100).AddDays(1));

            if (eegSignal != null)
            {
                YAxisLabel = eegSignal.Info.Label;
                YAxisUnit = eegSignal.Info.Unit;
                YAxis.AutoMagnitude = true;
                YAxis.AutoDecimals = true;
            }
            
            // The colour map is applied only when a view exists, so a call that found no
            // periodogram ignores it.
            if (colorMap != null && _signalView != null)
            {
                _signalView.SetColorMap(colorMap);
            }

            InitializeTimeAxis();
        }

        public override void RenderTo(Graphics canvas)
        {
            // Wraps the canvas and the control's Bounds in PaintEventArgs so the normal OnPaint
            // path draws onto any Graphics.
            PaintEventArgs e = new PaintEventArgs(canvas, Bounds);
            OnPaint(e);
        }

        protected override void OnDrawContent(Graphics canvas, Rectangle bounds)
        {
            if (_signalView != null)
            {
                _signalView.Bounds = bounds;
                _signalView.Height = bounds.Height;
                
                // Clips one pixel short of the bottom so the view does not draw over the bottom
                // edge of the content area.
                canvas.SetClip(new Rectangle(bounds.Left, bounds.Top, bounds.Width, bounds.Height - 1));
                _signalView.Render(canvas, true);
                canvas.ResetClip();
            }
        }

        protected override string ContentLabel
        {
            get
            {
                return YAxisLabel;
            }
        }

        public override void OnDrawXAxis(Graphics canvas, Rectangle bounds)
        {
            var rect = ViewBounds;
            // Ticks span the full view width but use the axis strip's vertical extent.
            Rectangle fullBounds = new Rectangle(rect.X, bounds.Y, rect.Width, bounds.Height);
            using (Font font = new Font("Tahoma", 7, GraphicsUnit.Pixel))
            {
                _xAxis.DrawTicks(canvas, fullBounds, font, BackColor, false, true);
            }
        }

        public override void OnDrawYAxis(Graphics canvas, Rectangle bounds)
        {
            if (_signalView != null)
            {
                // The labels show the ZAxis values at 20 and 0 with a Hz suffix, placed at the top
                // and bottom of the axis strip.
                var upperText = _signalView.ZAxis.GetValueAsString(20, true) + Strings.Hz;
                var lowerText = _signalView.ZAxis.GetValueAsString(0, true) + Strings.Hz;

                Font font = new Font("Tahoma", 7, GraphicsUnit.Pixel);
                var lowerSize = canvas.MeasureString(lowerText, font);
                var upperSize = canvas.MeasureString(upperText, font);
                
                canvas.DrawString(upperText, font, Brushes.Black, new PointF(bounds.Right - upperSize.Width - 1, 4 + bounds.Top - upperSize.Height/2));
                canvas.DrawString(lowerText, font, Brushes.Black, new PointF(bounds.Right - lowerSize.Width - 1, -4 + bounds.Bottom - lowerSize.Height/2));
                
                canvas.DrawLine(Pens.Gray, new PointF(bounds.Right, bounds.Top + 1), new PointF(bounds.Right - 2, bounds.Top + 1));
                canvas.DrawLine(Pens.Gray, new PointF(bounds.Right, bounds.Bottom - 1), new PointF(bounds.Right - 2, bounds.Bottom));

                font.Dispose();
            }
        }

        public ISignal Signal
        {
            get
            {
                if (_signalView != null)
                {
                    return _signalView.Signal;
                }
                return null;
            }
        }

        /// <summary>
        /// The override is empty and does not call the base method.
        /// </summary>
        protected override void CreateHandle()
        {
        }

        private void InitializeTimeAxis()
        {
            // Range, first visible time and window span all come from the period, so the whole
            // period is in view.
            XAxis.SetMinMax(_period.From, _period.To);
            XAxis.Low = _period.From;
            XAxis.WindowSpan = _period.Duration;
        }
    }
}
