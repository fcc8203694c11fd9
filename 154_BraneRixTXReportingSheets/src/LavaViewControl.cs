/*
 * Draws an EEG signal as a three-dimensional spectral view over a time axis into a caller-supplied
 * Graphics, and CreateHandle is emptied so it needs no native window. Initialize must run before
 * drawing: it picks and filters the signal, creates or updates the Signal3DView with the
 * Periodogram plugin, fixes the period and y-axis text, then sets the time axis from that period.
 * RenderTo routes a canvas through OnPaint. The draw overrides then place the view in the content
 * area, tick the time axis and label the frequency extent.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using BraneRix.UI.Forms.Controls;
using BraneRix.UI.Core;
using BraneRix.ComponentModel;
using BraneRix.CommonStrings;
using BraneRix.TrendViews;

namespace BraneRix.TXReportingSheets
{
    public class LavaViewControl : TimeGraphBase
    {
        /// <summary>
        /// Built on the first Initialize that finds a signal and reused afterwards through
        /// SetSignal; while it is null, content and y-axis drawing are skipped.
        /// </summary>
        private Signal3DView _signalView;
        Period _period;

        public LavaViewControl()
        {
        }

        public void Initialize(ISignal eegSignal, Period period, BraneRix.ComponentModel.IWorkspace workspace, ColorMap colorMap)
        {
            base.Initialize();

            // Looked up by name; a plugin of another type makes the cast throw, and a null result
            // stays null through the cast.
            var Periodogram = (DerivedSignalPlugin)workspace.Application.Plugins.Find("BraneRix.Periodogram");

            // With no signal given, C4-A1 is tried first and then C4-M1; if both yield null the
            // signal stays null and no view is built.
            if (eegSignal == null)
            {
                eegSignal = workspace.Recording.Signals[SignalTypes.EEG_C4_A1];
                if (eegSignal == null) eegSignal = workspace.Recording.Signals[SignalTypes.EEG_C4_M1];
            }

            if(eegSignal != null)
            {
                eegSignal = new BraneRix.DataEngine.SignalDisplayFilter(eegSignal, 0.3, 35d, false, false, false, false);
                if (_signalView == null)
                {
                    SleepPlotInfo sleepPlotInfo = null;
                    _signalView = new Signal3DView(Color.FromArgb(93, 96, 153), eegSignal, XAxis, sleepPlotInfo, Periodogram, 60);
                }
                else _signalView.SetSignal(eegSignal, Periodogram);
            }

            // A null period becomes a one-day span starting 100 years after DateTime.MinValue, so
            // the time axis below always has a range.
            if (period == null) _period = new BraneRix.ComponentModel.Period(DateTime.MinValue.AddYears(100), DateTime.MinValue.AddYears(100).AddDays(1));
            else _period = period;

            if (eegSignal != null)
            {
                YAxisLabel = eegSignal.Label;
                YAxisUnit = eegSignal.Units;
                YAxis.AutoMagnitude = true;
                YAxis.AutoDecimals = true;
            }

            if (colorMap != null && _signalView != null) _signalView.SetColorMap(colorMap);
            // Must follow the period assignment above, because it reads _period.
            InitializeTimeAxis();
        }

        public override void RenderTo(Graphics canvas)
        {
            PaintEventArgs pea = new PaintEventArgs(canvas, Bounds);
            OnPaint(pea);
        }

        protected override void OnDrawContent(Graphics canvas, Rectangle bounds)
        {
            if (_signalView != null)
            {
                _signalView.Bounds = bounds;
                _signalView.Height = bounds.Height;
                // The clip is one pixel shorter than the bounds, so the view cannot draw over the
                // bottom row.
                canvas.SetClip(new Rectangle(bounds.Left, bounds.Top, bounds.Width, bounds.Height-1));
                _signalView.Render(canvas, true);
                canvas.ResetClip();
            }
        }

        protected override string ContentLabel
        {
            get { return YAxisLabel; }
        }

        public override void OnDrawXAxis(Graphics canvas, Rectangle bounds)
        {
            Rectangle view = ViewBounds;
            Rectangle rect = new Rectangle(view.X, bounds.Y, view.Width, bounds.Height);

            using (Font stdFont = new Font("Tahoma", 7, GraphicsUnit.Pixel))
            {
                TimeAxisRenderer.DrawTicks(_xAxis, canvas, rect, stdFont, BackColor, false, true);
            }
        }

        public override void OnDrawYAxis(Graphics canvas, Rectangle bounds)
        {
            if (_signalView != null)
            {
                // Frequency labels for z-axis values 0 and 20: the 20 label sits near the top edge
                // and the 0 label near the bottom, each right-aligned one pixel inside the axis
                // area.
                string label1 = _signalView.ZAxis.GetValueAsString(0, true) + Strings.Hz;
                string label2 = _signalView.ZAxis.GetValueAsString(20, true) + Strings.Hz;

                Font font = new Font("Tahoma", 7, GraphicsUnit.Pixel);
                SizeF size1 = canvas.MeasureString(label1, font);
                SizeF size2 = canvas.MeasureString(label2, font);

                canvas.DrawString(label2, font, Brushes.Black, new PointF(bounds.Right - size2.Width - 1f, 4 + bounds.Top - size2.Height / 2f));
                canvas.DrawString(label1, font, Brushes.Black, new PointF(bounds.Right - size1.Width - 1f, -4 + bounds.Bottom - size1.Height / 2f));

                // Draw line pointing to label.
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

        protected override void CreateHandle()
        {
        }

        /// <summary>
        /// The axis range and the visible window both equal the period, so the whole period is
        /// shown at once.
        /// </summary>
        private void InitializeTimeAxis()
        {
            XAxis.SetMinMax(_period.From, _period.To);
            XAxis.Low = _period.From;
            XAxis.WindowSpan = _period.Duration;
        }
    }
}
