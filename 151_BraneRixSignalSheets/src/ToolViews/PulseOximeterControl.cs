/*
 * A Windows Forms control that shows the pulse rate and oxygen saturation at the signal sheet's
 * time marker, and flashes a value orange while it is outside the warning limits kept in the
 * application settings. SetSignalSheet subscribes to the sheet's time-axis and workspace events,
 * and every axis or marker event runs UpdateValues. UpdateValues reads one sample per signal: from
 * the live feed while the device records, otherwise from the stored session. It then stores the
 * display text, sets the alarm fields and repaints the two value panels. The paint handlers size
 * the font with CalculateFontSize and draw that text, while a half-second timer steps the alarm
 * fields so warning values blink.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using BraneRix.UI.Forms;
using Lorvitor.CommonStyles;
using System.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using System.Drawing.Text;

namespace BraneRix.SignalSheets.ToolViews
{
    /// <summary>
    /// Tool for viewing Pulse and SpO2.
    /// </summary>
    [DesignTimeVisible(false)]
    public class PulseOximeterControl : UserControl
    {
        /// <summary>
        /// Passed to CheckForTimeout as the window while recording; when that check reports true no
        /// sample is read and the value shows "-".
        /// </summary>
        private const double TIMEOUT_IN_SECONDS = 20;
        private ISignalSheet _sheet;
        private Label _pulseLabel;
        private Label _spO2Label;
        private OffsetPanel _pulseValueBox;
        private OffsetPanel _spO2ValueBox;
        private readonly Timer _warnTimer = new Timer();
        private ISignal _pulseSignal;
        private ISignal _desaturationSignal;
        /// <summary>
        /// Alarm state per value: 0 means no warning, 1 draws the text orange, and 2 draws it
        /// black, so the timer stepping between 1 and 2 makes the text blink.
        /// </summary>
        int _pulseAlarm;
        int _spo2Alarm;
        int _pulseLowWarnValue;
        int _pulseHighWarnValue;
        int _spo2LowWarnValue;
        /// <summary>
        /// Text drawn by the paint handlers, either the truncated number or "-" when no valid
        /// sample exists.
        /// </summary>
        private string _pulseValue;
        private string _desatValue;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel panel1;
        private Label _bpmLabel;
        private Label _percentageLabel;
        /// <summary>
        /// Used only when CalculateFontSize is called with a maximum of exactly 5; _font is
        /// otherwise replaced as the panels are resized.
        /// </summary>
        private Font _minFontSize = new Font("Tahoma", 5);
        private Font _font = new Font("Tahoma", 15);

        public PulseOximeterControl(ISignalSheet signalSheet)
        {
            InitializeComponent();
            this._pulseLabel.Text = Strings.Label_Pulse;
            this._bpmLabel.Text = Strings.Unit_BeatsPerMinute;
            this._percentageLabel.Text = Strings.Unit_Percent;
            // Must run before InitializeSignals, ReadWarnValues and UpdateValues, because all
            // three read _sheet.
            SetSignalSheet(signalSheet);
            RibbonControl ribbon = new RibbonControl
            {
                BackColor = Color.Transparent
            };
            ribbon.ItemClicked += RibbonItemClicked;
            // The ribbon has this single item, and RibbonItemClicked opens the settings dialog for
            // any click without checking which item was hit.
            ribbon.Items.Add(new RibbonItem(Strings.SettingsCaption+"...", string.Empty, false, Images.Properties, null));
            ribbon.BringToFront();
            ribbon.Dock = DockStyle.Right;
            InitializeSignals();
            this.Controls.Add(ribbon);
            this.Text = Strings.PulseAndSpO2;
            panel1.BackColor = Color.LightGray;
            panel1.Width = 1;
            panel1.Dock = DockStyle.Right;
            // A 500 ms tick gives one full orange/black blink cycle per second.
            _warnTimer.Interval = 500;
            _warnTimer.Tick += OnWarnTimerTick;
            ReadWarnValues();
            Disposed += PulseOximterControl_Disposed;
            this.UpdateValues();
        }

        internal void SetSignalSheet(ISignalSheet sheet)
        {
            // Passing the sheet already held does nothing, so handlers are never attached twice.
            if (!ReferenceEquals(sheet, this._sheet))
            {
                if (this._sheet != null)
                {
                    this._sheet.TimeAxis.DelayedAxisTimeChanged -= this.OnAxisTimeChanged;
                    this._sheet.TimeAxis.AxisSpanChanged -= this.OnAxisSpanChanged;
                    this._sheet.TimeAxis.TimeMarkerChanged -= TimeAxis_TimeMarkerChanged;
                    this._sheet.Workspace.NewSignalsAddedToRecording -= this.NewSignalsAddedToRecording;
                }

                // Passing null leaves the control detached from every sheet event.
                this._sheet = sheet;

                if (this._sheet != null)
                {
                    this._sheet.TimeAxis.DelayedAxisTimeChanged += this.OnAxisTimeChanged;
                    this._sheet.TimeAxis.AxisSpanChanged += this.OnAxisSpanChanged;
                    this._sheet.TimeAxis.TimeMarkerChanged += TimeAxis_TimeMarkerChanged;
                    this._sheet.Workspace.NewSignalsAddedToRecording += NewSignalsAddedToRecording;
                }
            }
        }

        /// <summary>
        /// Only fills in signals that are still missing; the display is refreshed on the next axis
        /// or marker event.
        /// </summary>
        private void NewSignalsAddedToRecording(object sender, SignalsArgs e)
        {
            this.InitializeSignals();
        }

        private void PulseOximterControl_Disposed(object sender, EventArgs e)
        {
            this.SetSignalSheet(null);
            this._warnTimer.Dispose();
        }

        private void InitializeSignals()
        {
            if (this._sheet == null)
                return;
            // Each lookup happens only while the field is null, so a signal once found is kept
            // even if later additions would match too.
            if (this._pulseSignal == null)
            {
                this._pulseSignal = SignalUtility.GetPulseSignal(this._sheet.Workspace);
            }
            if (this._desaturationSignal == null)
            {
                this._desaturationSignal = SignalUtility.GetSaturationSignal(this._sheet.Workspace);
            }
        }

        private void TimeAxis_TimeMarkerChanged(object sender, EventArgs e)
        {
            this.UpdateValues();
        }

        private void UpdateValues()
        {
            // The marker is stored as an offset from the axis start, so the absolute time is Low
            // plus that offset.
            DateTime timeMarkerTime = this._sheet.TimeAxis.Low + this._sheet.TimeAxis.TimeMarker;
            double[] values = null;
            bool isRecording = this._sheet.Workspace.CurrentDevice.IsRecording();
            int pulseValue = 0;
            int satValue = 0;

            if (this._pulseSignal != null)
            {
                if (isRecording)
                {
                    // While recording, the latest live sample is used rather than a sample looked
                    // up at the marker time.
                    if (!this._pulseSignal.CheckForTimeout(timeMarkerTime, TimeSpan.FromSeconds(TIMEOUT_IN_SECONDS)))
                        values = this._pulseSignal.ReadOnlineSamples(1);
                }
                else
                {
                    // Outside recording, the session covering the marker time is read, and
                    // LastSampleHold supplies the previous sample when none lies exactly at that
                    // index.
                    var session = this._pulseSignal.Sessions.FromTime(timeMarkerTime);
                    if (session != null)
                        values = session.ReadSamples(session.DateToIndex(timeMarkerTime), 1, ReadOptions.LastSampleHold);
                }

                // Only readings from 1 to 499 are shown, truncated toward zero: 72.8 shows "72",
                // while 0 or 600 shows "-" and leaves pulseValue at 0.
                if (values != null && values.Length > 0 && values[0] > 0 && values[0] < 500)
                {
                    pulseValue = (int)values[0];
                    _pulseValue = pulseValue.ToString();
                }
                else
                {
                    pulseValue = 0;
                    _pulseValue = "-";
                }

                this._pulseValueBox.Invalidate();
                this._pulseValueBox.Update();
            }
            if (this._desaturationSignal != null)
            {
                if (isRecording)
                {
                    // Reset here because the pulse branch above may have left its own array in
                    // values.
                    values = null;
                    if (!this._desaturationSignal.CheckForTimeout(timeMarkerTime, TimeSpan.FromSeconds(TIMEOUT_IN_SECONDS)))
                        values = this._desaturationSignal.ReadOnlineSamples(1);
                }
                else
                {
                    var session = this._desaturationSignal.Sessions.FromTime(timeMarkerTime);
                    values = null;
                    if (session != null)
                        values = session.ReadSamples(session.DateToIndex(timeMarkerTime), 1, ReadOptions.LastSampleHold);
                }

                // Saturation is accepted from 1 to 100: 97.9 shows "97", and 0 or 130 shows "-".
                if (values != null && values.Length > 0 && values[0] > 0 && values[0] < 101)
                {
                    satValue = (int)values[0];
                    _desatValue = satValue.ToString();
                }
                else
                {
                    satValue = 0;
                    _desatValue = "-";
                }

                this._spO2ValueBox.Invalidate();
                this._spO2ValueBox.Update();
            }

            // A value of 0 means no valid reading, so it never warns; with limits 40 and 120, a
            // pulse of 130 warns and a missing reading does not.
            bool pulseWarn = (_pulseSignal != null) && ((pulseValue > _pulseHighWarnValue) || (pulseValue < _pulseLowWarnValue)) && (pulseValue != 0);
            bool spo2Warn = (_desaturationSignal != null) && (satValue < _spo2LowWarnValue) && (satValue != 0);

            // Each update that warns sets the alarm back to 1, restarting the blink on orange.
            if (pulseWarn || spo2Warn)
            {
                _warnTimer.Enabled = true;
                if (pulseWarn)
                {
                    _pulseAlarm = 1;
                }
                if (spo2Warn)
                {
                    _spo2Alarm = 1;
                }
            }
            else
            {
                _warnTimer.Enabled = false;
            }
            // A value that no longer warns drops to 0 and draws black, even while the timer keeps
            // running for the other value.
            if (!pulseWarn)
            {
                _pulseAlarm = 0;
            }
            if (!spo2Warn)
            {
                _spo2Alarm = 0;
            }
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
        /// Disposes resources allocated by the object.
        /// </summary>
        /// 
        /// <param name="disposing">
        /// Indicates whether to dispose of the managed resources as well as the unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Only the time-axis handlers are removed here; the Disposed handler also calls
            // SetSignalSheet(null), which removes the workspace handler.
            if (disposing)
            {
                if (this._sheet != null)
                {
                    this._sheet.TimeAxis.DelayedAxisTimeChanged -= this.OnAxisTimeChanged;
                    this._sheet.TimeAxis.AxisSpanChanged -= this.OnAxisSpanChanged;
                    this._sheet.TimeAxis.TimeMarkerChanged -= TimeAxis_TimeMarkerChanged; 
                }
            }
            base.Dispose(disposing);
        }

        private void PulseValueBoxPaint(object sender, PaintEventArgs e)
        {
            SizeF extent;
            // Refits _font so that two characters fill the panel, allowing up to 1000 points.
            this.CalculateFontSize(e.Graphics, 1000, this._pulseValueBox.Size, out extent);
            e.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;

            Brush textBrush = Brushes.Black;
            // Only state 1 is orange; states 0 and 2 both draw black.
            if (_pulseAlarm == 1)
            {
                textBrush = Brushes.Orange;
            }
            // Typographic format without extra padding, centred both ways in the panel.
            StringFormat format = new StringFormat(StringFormat.GenericTypographic);
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;
            e.Graphics.DrawString(_pulseValue, this._font, textBrush, this._pulseValueBox.ClientRectangle, format);
        }

        private void DesatValueBoxPaint(object sender, PaintEventArgs e)
        {
            e.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
            SizeF extent;
            this.CalculateFontSize(e.Graphics, 1000, this._spO2ValueBox.Size, out extent);
            
            Brush textBrush = Brushes.Black;
            if (_spo2Alarm == 1)
            {
                textBrush = Brushes.Orange;
            }
            StringFormat format = new StringFormat(StringFormat.GenericTypographic);
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;
            e.Graphics.DrawString(_desatValue, this._font, textBrush, this._spO2ValueBox.ClientRectangle, format);
        }

        /// <summary>
        /// Measures the sample text "XX" with the current font, scales the font size by the smaller
        /// of the height and width ratios, and limits the result to the range 5 to maxFontSize. For
        /// example, a 100x40 panel where "XX" measures 40x24 at 15 pt gives ratios 2.5 and about
        /// 1.67, so the font becomes 25 pt.
        /// </summary>
        public void CalculateFontSize(Graphics g, float maxFontSize, Size layoutSize, out SizeF extent)
        {
            string text = "XX";

            // A maximum of exactly 5 switches to the fixed 5 pt font, and the check below then
            // returns after measuring without rescaling.
            if (maxFontSize == 5)
                this._font = this._minFontSize;

            extent = g.MeasureString(text, this._font);

            if (maxFontSize <= 5)
                return;

            //adjust the font size so the text fills the rectangle
            float heightRatio = layoutSize.Height / extent.Height;
            float widthRatio = layoutSize.Width / extent.Width;
            float ratio = (heightRatio < widthRatio) ? heightRatio : widthRatio;

            float newSize = this._font.Size * ratio;
            if (newSize < 5) newSize = 5;   // smallest size to display
            else if (newSize > maxFontSize) newSize = maxFontSize;  // limiting size to max size

            // Sizes are compared as whole points, so a change from 25.3 to 25.8 keeps the existing
            // font object.
            if (((int)this._font.Size) != ((int)newSize)) // only update the Font if we have really changed the size.
            {
                this._font.Dispose();
                this._font = new Font(this._font.FontFamily, (int)newSize, this._font.Style);   // Round down font size to ensures that ratio is used to scale the font size and not our changes to the size.
            }

            extent = g.MeasureString(text, this._font);
        }

        private void RibbonItemClicked(object sender, RibbonItemEventArgs e)
        {
            // The dialog is built for the application, and the limits are re-read and the warnings
            // recomputed only when it closes with OK.
            PulseOximeterSettings settings = new PulseOximeterSettings(this._sheet.Workspace.Application);
            settings.StartPosition = FormStartPosition.CenterParent;
            if (settings.ShowDialog(this) == DialogResult.OK)
            {
                settings.ApplyValues();
                ReadWarnValues();
                UpdateValues();
            }

        }

        /// <summary>
        /// Each active alarm steps from 1 to 2 and then back to 1, because 3 wraps to 1; its panel
        /// is repainted at once so the colour change shows on every tick.
        /// </summary>
        private void OnWarnTimerTick(object sender, EventArgs e)
        {
            if (_pulseAlarm > 0)
            {
                _pulseAlarm += 1;
                if (_pulseAlarm == 3)
                {
                    _pulseAlarm = 1;
                }
                this._pulseValueBox.Invalidate();
                this._pulseValueBox.Update(); 
            }

            if (_spo2Alarm > 0)
            {
                _spo2Alarm += 1;
                if (_spo2Alarm == 3)
                {
                    _spo2Alarm = 1;
                }
                this._spO2ValueBox.Invalidate();
                this._spO2ValueBox.Update(); 
            }
        }

        /// <summary>
        /// The limits are copied once here and refreshed only after the settings dialog is
        /// confirmed.
        /// </summary>
        private void ReadWarnValues()
        {
            _pulseLowWarnValue = _sheet.Workspace.Application.Settings.PulseLowWarnValue;
            _pulseHighWarnValue = _sheet.Workspace.Application.Settings.PulseHighWarnValue;
            _spo2LowWarnValue = _sheet.Workspace.Application.Settings.SaturationLowWarnValue;
        }

        /// <summary>
        /// Lays out three columns: pulse on the left, a divider panel spanning all three rows in
        /// the middle, and SpO2 on the right, with rows for the caption, the value and the unit;
        /// sizes and positions come from the resource file.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PulseOximeterControl));
            this._pulseLabel = new System.Windows.Forms.Label();
            this._spO2Label = new System.Windows.Forms.Label();
            this._pulseValueBox = new OffsetPanel();
            this._spO2ValueBox = new OffsetPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this._bpmLabel = new System.Windows.Forms.Label();
            this._percentageLabel = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _pulseLabel
            // 
            resources.ApplyResources(this._pulseLabel, "_pulseLabel");
            this._pulseLabel.ForeColor = System.Drawing.Color.Gray;
            this._pulseLabel.Name = "_pulseLabel";
            // 
            // _spO2Label
            // 
            resources.ApplyResources(this._spO2Label, "_spO2Label");
            this._spO2Label.ForeColor = System.Drawing.Color.Gray;
            this._spO2Label.Name = "_spO2Label";
            // 
            // _pulseValueBox
            // 
            resources.ApplyResources(this._pulseValueBox, "_pulseValueBox");
            this._pulseValueBox.Name = "_pulseValueBox";
            this._pulseValueBox.Paint += new System.Windows.Forms.PaintEventHandler(this.PulseValueBoxPaint);
            // 
            // _spO2ValueBox
            // 
            resources.ApplyResources(this._spO2ValueBox, "_spO2ValueBox");
            this._spO2ValueBox.Name = "_spO2ValueBox";
            this._spO2ValueBox.Paint += new System.Windows.Forms.PaintEventHandler(this.DesatValueBoxPaint);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this._pulseValueBox, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this._spO2ValueBox, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this._pulseLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._spO2Label, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this._bpmLabel, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this._percentageLabel, 2, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            this.tableLayoutPanel1.SetRowSpan(this.panel1, 3);
            // 
            // _bpmLabel
            // 
            resources.ApplyResources(this._bpmLabel, "_bpmLabel");
            this._bpmLabel.Name = "_bpmLabel";
            // 
            // _percentageLabel
            // 
            resources.ApplyResources(this._percentageLabel, "_percentageLabel");
            this._percentageLabel.Name = "_percentageLabel";
            // 
            // PulseOximeterControl
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this, "$this");
            this.Name = "PulseOximeterControl";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Double buffering stops the value text from flickering during the blink repaints, and
        /// ResizeRedraw repaints the panel on every resize so the font is refitted.
        /// </summary>
        public class OffsetPanel : Panel
        {
            public OffsetPanel()
            {
                this.DoubleBuffered = true;
                this.ResizeRedraw = true;
            }
        }
    }
}
