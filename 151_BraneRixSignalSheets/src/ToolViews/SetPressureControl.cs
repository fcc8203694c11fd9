/*
 * Shows one set pressure value read at the signal sheet's time marker, drawn as large centered
 * text that is scaled to fit its panel. The constructor attaches the sheet's time axis and
 * workspace events, then picks a signal from a priority list of set pressure types. Each axis or
 * marker event calls UpdateValues, which reads one sample, live while recording or from the stored
 * session otherwise. It turns that sample into a rounded integer string or "-", then forces the
 * panel to repaint. The paint handler resizes the shared font and draws the string.
 */
namespace BraneRix.SignalSheets.ToolViews
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using Lorvitor.ApplicationModel;
    using Lorvitor.CommonStrings;
    using Lorvitor.ComponentModel;
    using Lorvitor.ComponentModel.Extensions;
    using System.Drawing.Text;

    /// <summary>
    /// Displays the current set pressure.
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class SetPressureControl : UserControl
    {
        /// <summary>
        /// Only used while the device is recording, as the span passed to CheckForTimeout.
        /// </summary>
        private const double TIMEOUT_IN_SECONDS = 20;
        /// <summary>
        /// Exclusive upper bound; samples at or above it are displayed as "-".
        /// </summary>
        private const double MaxSetPressureValue = 500.0;

        private ISignalSheet _sheet;
        private ISignal _setPressureSignal;
        /// <summary>
        /// Text the paint handler draws; it stays null until a signal is found and a sample is
        /// read.
        /// </summary>
        private string _setPressureValue;
        private const int MinFontSize = 5;
        private Font _minFontSize = new Font("Tahoma", 5);
        /// <summary>
        /// Starting font only; CalculateFontSize replaces it on every paint where the integer size
        /// changes.
        /// </summary>
        private Font _font = new Font("Tahoma", 15);

        /// <summary>
        /// Initializes a new instance of the <see cref="SetPressureControl"/> class.
        /// </summary>
        /// <param name="signalSheet">The signal sheet.</param>
        public SetPressureControl(ISignalSheet signalSheet)
        {
            this.InitializeComponent();

            this._setPressureLabel.Text = Strings.Label_Set_Pressure;
            this._cmH2OLabel.Text = Strings.Unit_cmH2O;

            this.SetSignalSheet(signalSheet);
            this.InitializeSignals();

            this.Text = Strings.Label_Set_Pressure;
            this.Disposed += this.SetPressureControlControl_Disposed;

            this.UpdateValues();
        }

        /// <summary>
        /// Detaches every handler from the previous sheet before attaching to the new one, so no
        /// sheet ever holds duplicate subscriptions. Passing the current sheet does nothing, and
        /// passing null only detaches.
        /// </summary>
        internal void SetSignalSheet(ISignalSheet sheet)
        {
            if (sheet == this._sheet)
            {
                return;
            }

            if (this._sheet != null)
            {
                this._sheet.TimeAxis.DelayedAxisTimeChanged -= this.OnAxisTimeChanged;
                this._sheet.TimeAxis.AxisSpanChanged -= this.OnAxisSpanChanged;
                this._sheet.TimeAxis.TimeMarkerChanged -= this.TimeAxis_TimeMarkerChanged;
                this._sheet.Workspace.NewSignalsAddedToRecording -= this.NewSignalsAddedToRecording;
            }

            this._sheet = sheet;

            if (this._sheet == null)
            {
                return;
            }

            this._sheet.TimeAxis.DelayedAxisTimeChanged += this.OnAxisTimeChanged;
            this._sheet.TimeAxis.AxisSpanChanged += this.OnAxisSpanChanged;
            this._sheet.TimeAxis.TimeMarkerChanged += this.TimeAxis_TimeMarkerChanged;
            this._sheet.Workspace.NewSignalsAddedToRecording += this.NewSignalsAddedToRecording;
        }

        private void NewSignalsAddedToRecording(object sender, SignalsArgs e)
        {
            this.InitializeSignals();
        }

        private void SetPressureControlControl_Disposed(object sender, EventArgs e)
        {
            this.SetSignalSheet(null);
        }

        /// <summary>
        /// Keeps the first signal found and never replaces it, so later calls from
        /// NewSignalsAddedToRecording only help while no signal has been found yet.
        /// </summary>
        private void InitializeSignals()
        {
            if (this._sheet == null)
            {
                return;
            }

            List<SignalType> types = new List<SignalType>
                {
                    SignalTypes.FG_SetPressure,
                    SignalTypes.FG_SetPressure2,
                    SignalTypes.MaskSetPressure,
                    SignalTypes.FG_CPAPSetPressure
                };

            if (this._setPressureSignal != null)
            {
                return;
            }

            // List order is the priority: the first type present in the recording wins.
            foreach (var type in types)
            {
                // A null result moves on to the next type; if none match, the field stays null and
                // UpdateValues returns before changing the displayed text.
                this._setPressureSignal = this._sheet.Workspace.Recording.Signals[type];
                if (this._setPressureSignal != null)
                {
                    return;
                }
            }
        }

        private void TimeAxis_TimeMarkerChanged(object sender, EventArgs e)
        {
            this.UpdateValues();
        }

        private void UpdateValues()
        {
            // The marker is an offset from the axis low bound, giving an absolute time.
            DateTime timeMarkerTime = this._sheet.TimeAxis.Low + this._sheet.TimeAxis.TimeMarker;

            double[] samples = null;
            bool isRecording = this._sheet.Workspace.CurrentDevice.IsRecording();

            if (this._setPressureSignal == null)
            {
                return;
            }

            // While recording, a sample is requested only when CheckForTimeout returns false;
            // otherwise samples stays null and "-" is shown.
            if (isRecording)
            {
                if (!this._setPressureSignal.CheckForTimeout(timeMarkerTime, TimeSpan.FromSeconds(TIMEOUT_IN_SECONDS)))
                {
                    samples = this._setPressureSignal.ReadOnlineSamples(1);
                }
            }
            else
            {
                var session = this._setPressureSignal.Sessions.FromTime(timeMarkerTime);

                // No session covering the marker time also leaves samples null.
                if (session != null)
                {
                    samples = session.ReadSamples(session.DateToIndex(timeMarkerTime), 1, ReadOptions.FromLeft);
                }
            }
            // Only values strictly between 0 and 500 are shown, e.g. 12.6 becomes "13", while 0 or
            // 512 becomes "-".
            if (samples != null && samples.Length != 0 && samples[0] > 0.0 && samples[0] < MaxSetPressureValue)
            {
                var roundedvalue = (int)Math.Round(samples[0]);
                _setPressureValue = roundedvalue.ToString();
            }
            else
            {
                this._setPressureValue = "-";
            }

            // Invalidate followed by Update repaints the panel immediately instead of waiting for
            // the message loop.
            this._setPressureValueBox.Invalidate();
            this._setPressureValueBox.Update();
        }

        private void OnAxisTimeChanged(object sender, AxisTimeArgs e)
        {
            this.UpdateValues();
            this.Update();
        }

        private void OnAxisSpanChanged(object sender, AxisSpanArgs e)
        {
            this.UpdateValues();
            this.Update();
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.Control"/> and its child controls and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // base.Dispose raises Disposed, whose handler calls SetSignalSheet(null) and so also
            // removes the workspace subscription; removing handlers twice has no effect.
            if (disposing)
            {
                if (this._sheet != null)
                {
                    this._sheet.TimeAxis.DelayedAxisTimeChanged -= this.OnAxisTimeChanged;
                    this._sheet.TimeAxis.AxisSpanChanged -= this.OnAxisSpanChanged;
                    this._sheet.TimeAxis.TimeMarkerChanged -= this.TimeAxis_TimeMarkerChanged;
                }
            }

            base.Dispose(disposing);
        }

        private void PulseValueBoxPaint(object sender, PaintEventArgs e)
        {
            SizeF extent;
            // Resizes _font to the panel's current size with 1000 as the size ceiling; only _font
            // is used afterwards.
            this.CalculateFontSize(e.Graphics, 1000, this._setPressureValueBox.Size, out extent);
            e.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;

            var brush = Brushes.Black;
            var format = new StringFormat(StringFormat.GenericTypographic);

            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;

            e.Graphics.DrawString(this._setPressureValue, this._font, brush, this._setPressureValueBox.ClientRectangle, format);
        }

        public void CalculateFontSize(Graphics g, float maxFontSize, Size layoutSize, out SizeF extent)
        {
            // Measuring a fixed string instead of the current value keeps the font size
            // independent of the digits displayed.
            const string TestString = "XX";

            // Exact equality with the minimum swaps in the preset 5-point font.
            if (maxFontSize == MinFontSize)
            {
                this._font = this._minFontSize;
            }

            extent = g.MeasureString(TestString, this._font);
            // At or below the minimum, the extent is measured but no scaling happens.
            if (maxFontSize <= MinFontSize)
            {
                return;
            }

            // Scale factor is the tighter ratio: a 120x60 panel with "XX" measuring 40x25 gives
            // 2.4 and 3, so 2.4, and a 15-point font becomes 36.
            float ySize = layoutSize.Height / extent.Height;
            float xSize = layoutSize.Width / extent.Width;
            float newSize = ySize < xSize ? ySize : xSize;

            float fontSize = this._font.Size * newSize;

            // Clamp font size to the min and max
            if (fontSize < MinFontSize)
            {
                fontSize = MinFontSize;
            }
            else if (fontSize > maxFontSize)
            {
                fontSize = maxFontSize;
            }

            // Comparing integer parts avoids recreating the font for fractional changes; the new
            // size is truncated to a whole point.
            if ((int)this._font.Size != (int)fontSize)
            {
                this._font.Dispose();
                this._font = new Font(this._font.FontFamily, (int)fontSize, this._font.Style);
            }

            extent = g.MeasureString(TestString, this._font);
        }

        /// <summary>
        /// ResizeRedraw makes every resize raise Paint, so the font is refitted whenever the panel
        /// size changes.
        /// </summary>
        public class SetPressureOffsetPanel : Panel
        {
            public SetPressureOffsetPanel()
            {
                this.DoubleBuffered = true;
                this.ResizeRedraw = true;
            }
        }
    }
}
