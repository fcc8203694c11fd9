/*
 * Shows the IPAP and EPAP pressures at the sheet's time marker as whole numbers in two value boxes
 * separated by a thin divider. The two signals are looked up from the recording, each with a
 * fallback signal type, and the lookup is retried when the workspace reports new signals. On each
 * time-axis event UpdateValues reads one sample per signal. While the current device is recording
 * it reads from the online stream unless the signal has timed out; otherwise it reads from the
 * stored session covering that time. Each box is then repainted at once with a font fitted to its
 * size, and both boxes share one font field.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel.Extensions;
using BraneRix.Statistics.PAP;

namespace BraneRix.SignalSheets.ToolViews
{
    /// <summary>
    /// A simple UI element that only displays IPAP and EPAP pressures
    /// </summary>
    [DesignTimeVisible(false)]
    public class PapPressureToolViewControl : UserControl
    {
        /// <summary>
        /// Passed to CheckForTimeout while recording; a signal that has timed out within this
        /// 20-second window shows "-".
        /// </summary>
        private const double TimeoutInSeconds = 20;

        private ISignalSheet _sheet;
        private ISignal _ipapSignal;
        private ISignal _epapSignal;

        /// <summary>
        /// Samples must lie strictly between 0 and this limit to be shown; anything else, including
        /// exactly 0 or 100, becomes "-".
        /// </summary>
        private const double MaxPressureValue = 100.0d;
        private readonly Font _minFontSize = new Font("Tahoma", 5.0F);
        /// <summary>
        /// Shared by both boxes and rescaled by whichever box paints, so each paint refits it to
        /// its own box.
        /// </summary>
        private Font _font = new Font("Tahoma", 15f);
        private string _ipapValue;
        private string _epapValue;

        private Label _ipapTitleLabel;
        private Label _ipapUnitLabel;
        private OffsetPanel _ipapValueBox;
        private Label _epapTitleLabel;
        private OffsetPanel _epapValueBox;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel _centerPanel;
        private Label _epapUnitLabel;

        public PapPressureToolViewControl(ISignalSheet signalSheet)
        {
            InitializeComponent();
            _ipapTitleLabel.Text = Strings.IPAP;
            _epapTitleLabel.Text = Strings.EPAP;
            _ipapUnitLabel.Text = _epapUnitLabel.Text = Strings.Unit_cmH2O;

            SetSignalSheet(signalSheet);
            // Runs after SetSignalSheet because it returns early while no sheet is set.
            InitializeSignals();

            var title = Strings.IPAP + "/" + Strings.EPAP + " " + Strings.Label_Pressure;
            this.Text = title;

            // Makes the 1-pixel divider that spans all three rows between the IPAP and EPAP
            // columns.
            _centerPanel.BackColor = Color.LightGray;
            _centerPanel.Width = 1;
            _centerPanel.Dock = DockStyle.Right;

            this.Disposed += OnDisposed;

            UpdateValues();
        }

        private void OnDisposed(object sender, EventArgs e)
        {
            SetSignalSheet(null);
        }

        internal void SetSignalSheet(ISignalSheet sheet)
        {
            if (sheet == _sheet)
            {
                return;
            }

            if (_sheet != null)
            {
                _sheet.TimeAxis.DelayedAxisTimeChanged -= OnAxisTimeChanged;
                _sheet.TimeAxis.AxisSpanChanged -= OnAxisSpanChanged;
                _sheet.TimeAxis.TimeMarkerChanged -= TimeAxis_TimeMarkerChanged;
                // The workspace subscription moves along with the time-axis ones.
                _sheet.Workspace.NewSignalsAddedToRecording -= NewSignalsAddedToRecording;
            }

            _sheet = sheet;

            if (_sheet == null)
            {
                return;
            }

            _sheet.TimeAxis.DelayedAxisTimeChanged += OnAxisTimeChanged;
            _sheet.TimeAxis.AxisSpanChanged += OnAxisSpanChanged;
            _sheet.TimeAxis.TimeMarkerChanged += TimeAxis_TimeMarkerChanged;
            _sheet.Workspace.NewSignalsAddedToRecording += NewSignalsAddedToRecording;
        }

        private void NewSignalsAddedToRecording(object sender, SignalsArgs e)
        {
            // Only signals still missing are looked up, so one found earlier is kept.
            InitializeSignals();
        }

        private void InitializeSignals()
        {
            if (_sheet == null)
            {
                return;
            }

            if (_ipapSignal == null)
            {
                // The first inspiration pressure type is preferred; the second is used only when
                // the first yields null.
                _ipapSignal = _sheet.Workspace.Recording.Signals[SignalTypes.FG_InspirationPressure] ??
                              _sheet.Workspace.Recording.Signals[SignalTypes.FG_InspirationPressure2];
            }

            if (_epapSignal == null)
            {
                _epapSignal = _sheet.Workspace.Recording.Signals[SignalTypes.FG_ExpirationPressure] ??
                              _sheet.Workspace.Recording.Signals[SignalTypes.FG_ExpirationPressure2];
            }
        }

        private void TimeAxis_TimeMarkerChanged(object sender, EventArgs e)
        {
            // UpdateValues repaints the value boxes itself, so no extra Update call is made here.
            UpdateValues();
        }

        private void UpdateValues()
        {
            var axisTime = _sheet.TimeAxis.Low + _sheet.TimeAxis.TimeMarker;

            // IPAP
            double[] ipapSamples = null;
            // Read once, so both signals use the same live-or-stored mode.
            var isRecording = _sheet.Workspace.CurrentDevice.IsRecording();

            if (_ipapSignal != null)
            {
                if (isRecording)
                {
                    // While recording, a sample is read from the online stream only when the
                    // signal has not timed out at axisTime within the window; otherwise
                    // ipapSamples stays null.
                    if (!_ipapSignal.CheckForTimeout(axisTime,
                        TimeSpan.FromSeconds(TimeoutInSeconds)))
                    {
                        ipapSamples = _ipapSignal.ReadOnlineSamples(1);
                    }
                }
                else
                {
                    // Otherwise the stored session covering axisTime is used; if there is no
                    // session, the sample stays null.
                    var session = _ipapSignal.Sessions.FromTime(axisTime);

                    if (session != null)
                    {
                        // DateToIndex turns the time into a sample index, and one sample is read
                        // from there.
                        ipapSamples = session.ReadSamples(session.DateToIndex(axisTime), 1);
                    }
                }

                if (ipapSamples != null && ipapSamples.Length > 0 && ipapSamples[0] > 0 &&
                    ipapSamples[0] < MaxPressureValue)
                {
                    // Math.Round uses banker's rounding by default: 12.6 shows 13, 12.5 shows 12
                    // and 13.5 shows 14.
                    int ipapValue = (int) Math.Round(ipapSamples[0]);
                    _ipapValue = ipapValue.ToString();
                }
                else
                {
                    _ipapValue = "-";
                }


                // Invalidate followed by Update repaints the box synchronously instead of waiting
                // for the message loop.
                _ipapValueBox.Invalidate();
                _ipapValueBox.Update();
            }


            // EPAP
            double[] epapSamples = null;

            // A missing EPAP signal leaves the box and its last string untouched; the EPAP steps
            // mirror the IPAP ones.
            if (_epapSignal != null)
            {
                if (isRecording)
                {
                    if (!_epapSignal.CheckForTimeout(axisTime,
                        TimeSpan.FromSeconds(TimeoutInSeconds)))
                    {
                        epapSamples = _epapSignal.ReadOnlineSamples(1);
                    }
                }
                else
                {
                    var session = _epapSignal.Sessions.FromTime(axisTime);
                    if (session != null)
                    {
                        epapSamples = session.ReadSamples(session.DateToIndex(axisTime), 1);
                    }
                }

                if (epapSamples != null && epapSamples.Length > 0 && epapSamples[0] > 0 &&
                    epapSamples[0] < MaxPressureValue)
                {
                    int epapValue = (int) Math.Round(epapSamples[0]);
                    _epapValue = epapValue.ToString();
                }
                else
                {
                    _epapValue = "-";
                }

                _epapValueBox.Invalidate();
                _epapValueBox.Update();
            }
        }

        private void OnAxisTimeChanged(object sender, AxisTimeArgs e)
        {
            UpdateValues();
            Update();
        }

        private void OnAxisSpanChanged(object sender, AxisSpanArgs e)
        {
            UpdateValues();
            Update();
        }

        protected override void Dispose(bool disposing)
        {
            // Detaches the time-axis handlers when disposing explicitly.
            if (disposing && _sheet != null)
            {
                _sheet.TimeAxis.DelayedAxisTimeChanged -= OnAxisTimeChanged;
                _sheet.TimeAxis.AxisSpanChanged -= OnAxisSpanChanged;
                _sheet.TimeAxis.TimeMarkerChanged -= TimeAxis_TimeMarkerChanged;
            }

            base.Dispose(disposing);
        }

        private void IpapValueBoxPaint(object sender, PaintEventArgs e)
        {
            SizeF extent;
            // With a cap of 1000 points, in practice only the box size and the 5-point minimum
            // limit the font.
            CalculateFontSize(e.Graphics, 1000, _ipapValueBox.Size, out extent);
            e.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
            var foreColor = Brushes.Black;

            var sf = new StringFormat(StringFormat.GenericTypographic)
            {
                Alignment = StringAlignment.Center,
                LineAlignment = StringAlignment.Center
            };

            e.Graphics.DrawString(_ipapValue, _font, foreColor, _ipapValueBox.ClientRectangle, sf);
            return;
        }

        private void EpapValueBoxPaint(object sender, PaintEventArgs e)
        {
            // Same sizing and centred drawing as the IPAP box, applied to the EPAP box and its
            // string.
            e.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;

            SizeF extent;
            CalculateFontSize(e.Graphics, 1000, _epapValueBox.Size, out extent);

            var foreColor = Brushes.Black;
            var sf = new StringFormat(StringFormat.GenericTypographic)
            {
                Alignment = StringAlignment.Center,
                LineAlignment = StringAlignment.Center
            };

            e.Graphics.DrawString(_epapValue, _font, foreColor, _epapValueBox.ClientRectangle, sf);
            return;
        }

        private void CalculateFontSize(Graphics g, float maxFontSize, Size layoutSize, out SizeF extent)
        {
            if (maxFontSize == _minFontSize.Size) // smallest allowed font size
            {
                _font = _minFontSize;
            }

            // calculate current extent
            extent = g.MeasureString("XX", _font);

            // A cap at or below the minimum keeps the current font without fitting.
            if (maxFontSize <= _minFontSize.Size)
            {
                return;
            }

            // adjust font size to fit in layout
            var ratio_h = layoutSize.Height / extent.Height;
            var ratio_w = layoutSize.Width / extent.Width;
            var ratio = ratio_h < ratio_w ? ratio_h : ratio_w;
            var newFontSize = _font.Size * ratio;

            if (newFontSize < _minFontSize.Size)
            {
                newFontSize = _minFontSize.Size;
            }
            else if (newFontSize > maxFontSize)
            {
                newFontSize = maxFontSize;
            }

            // new font
            if ((int) _font.Size != (int) newFontSize)
            {
                _font.Dispose();
                _font = new Font(_font.FontFamily, (int) newFontSize, _font.Style);
            }

            // calculate new extent
            extent = g.MeasureString("XX", _font);
        }

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(PapPressureToolViewControl));
            _ipapTitleLabel = new Label();
            _epapTitleLabel = new Label();
            _ipapValueBox = new OffsetPanel();
            _epapValueBox = new OffsetPanel();
            tableLayoutPanel1 = new TableLayoutPanel();
            _centerPanel = new Panel();
            _ipapUnitLabel = new Label();
            _epapUnitLabel = new Label();
            tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();

            resources.ApplyResources(_ipapTitleLabel, "_ipapTitleLabel");
            _ipapTitleLabel.ForeColor = Color.Gray;
            _ipapTitleLabel.Name = "_ipapTitleLabel";

            resources.ApplyResources(_epapTitleLabel, "_epapTitleLabel");
            _epapTitleLabel.ForeColor = Color.Gray;
            _epapTitleLabel.Name = "_epapTitleLabel";

            resources.ApplyResources(_ipapValueBox, "_ipapValueBox");
            _ipapValueBox.Name = "_ipapValueBox";
            _ipapValueBox.Paint += IpapValueBoxPaint;

            resources.ApplyResources(_epapValueBox, "_epapValueBox");
            _epapValueBox.Name = "_epapValueBox";
            _epapValueBox.Paint += EpapValueBoxPaint;

            resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
            tableLayoutPanel1.Controls.Add(_ipapValueBox, 0, 1);
            tableLayoutPanel1.Controls.Add(_centerPanel, 1, 0);
            tableLayoutPanel1.Controls.Add(_epapValueBox, 2, 1);
            tableLayoutPanel1.Controls.Add(_ipapTitleLabel, 0, 0);
            tableLayoutPanel1.Controls.Add(_epapTitleLabel, 2, 0);
            tableLayoutPanel1.Controls.Add(_ipapUnitLabel, 0, 2);
            tableLayoutPanel1.Controls.Add(_epapUnitLabel, 2, 2);
            tableLayoutPanel1.Name = "tableLayoutPanel1";

            resources.ApplyResources(_centerPanel, "_centerPanel");
            _centerPanel.Name = "_centerPanel";
            tableLayoutPanel1.SetRowSpan(_centerPanel, 3);

            resources.ApplyResources(_ipapUnitLabel, "_ipapUnitLabel");
            _ipapUnitLabel.Name = "_ipapUnitLabel";

            resources.ApplyResources(_epapUnitLabel, "_epapUnitLabel");
            _epapUnitLabel.Name = "_epapUnitLabel";

            this.BackColor = Color.White;
            this.Controls.Add(tableLayoutPanel1);
            resources.ApplyResources(this, "$this");
            this.Name = "PapPressureToolViewControl";
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Double buffering avoids flicker, and ResizeRedraw repaints the whole panel on resize, so
        /// the font is refitted.
        /// </summary>
        private sealed class OffsetPanel : Panel
        {
            public OffsetPanel()
            {
                DoubleBuffered = true;
                ResizeRedraw = true;
            }
        }
    }
}
