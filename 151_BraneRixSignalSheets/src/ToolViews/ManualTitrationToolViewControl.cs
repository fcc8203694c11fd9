/*
 * Shows the PAP setting of the manually marked titration period that contains the sheet's time
 * marker, with the oxygen value appended when the period has one. Periods are computed from the
 * active scoring's markers that match one filter expression and cached in a list. Scoring events
 * that change the query source or a matching marker drop the cache, and the next UpdateValues
 * rebuilds it. Time-axis events from the attached sheet call UpdateValues, which sets the title
 * and value string and invalidates the value box, whose paint handler fits the font to the box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.Statistics.PAP;
using Lorvitor.CommonStrings;

namespace BraneRix.SignalSheets.ToolViews
{
    /// <summary>
    /// A simple UI element that only displays manually marked titrated pressure
    /// </summary>
    [DesignTimeVisible(false)]
    public class ManualTitrationToolViewControl : UserControl
    {

        private ISignalSheet _sheet;
        /// <summary>
        /// Lower bound for the auto-sized font in CalculateFontSize.
        /// </summary>
        private readonly Font _minFontSize = new Font("Tahoma", 5.0F);
        /// <summary>
        /// Current value font; it starts at 12 points and is rescaled on the first paint, then
        /// replaced whenever the whole-point part of the fitted size changes.
        /// </summary>
        private Font _font = new Font("Tahoma", 12f);
        private string _valueString;
        /// <summary>
        /// Cached periods; null means stale, and GetCurrentPeriod rebuilds the list on demand.
        /// </summary>
        private List<PapPeriod> _papPeriods;
        private readonly Func<double, string> _valueFormatter;
        /// <summary>
        /// Marker filter built with | from the manual PAP event types and the O2 type. The same
        /// filter drives both the statistics and which marker events clear the cache, so the two
        /// stay in step.
        /// </summary>
        private readonly Expression _manualMarkersExpression = PapStatisticsHelper.ManualPapEventTypes |
                                                               (Expression) FullTypes.Oxygen.O2;

        private readonly IWorkspace _workspace;

        private Label _titleLabel;
        private Label _unitLabel;
        private OffsetPanel _valueBox;
        private TableLayoutPanel tableLayoutPanel1;

        public ManualTitrationToolViewControl(ISignalSheet signalSheet)
        {
            InitializeComponent();
            _titleLabel.Text = Strings.IPAP;
            _unitLabel.Text = string.Empty;

            // Must come before UpdateValues below, which reads _sheet.TimeAxis; the same call also
            // attaches the time-axis handlers.
            SetSignalSheet(signalSheet);

            this.Text = Strings.ManualTitration;
            this.Disposed += OnDisposed;

            _valueFormatter = ReportFormat.Value;
            // _workspace has to be set before UpdateValues runs, because rebuilding the period
            // cache reads _workspace.Recording.
            _workspace = signalSheet.Workspace;

            // Without a workspace or recording no scoring handlers are attached, so marker changes
            // never clear the cached periods.
            if (_workspace?.Recording != null)
            {
                _workspace.Recording.Scorings.Active.QuerySourceChanged += OnQuerySourceChanged;
                _workspace.Recording.Scorings.Active.MarkerAdded += OnMarkerModified;
                _workspace.Recording.Scorings.Active.MarkerDeleted += OnMarkerModified;
                _workspace.Recording.Scorings.Active.MarkerModified += OnMarkerModified;
            }

            UpdateValues();
        }

        private void OnQuerySourceChanged(object sender, MarkerQuerySourceChangeEventArgs e)
        {
            // Clearing only marks the cache stale; the shown text changes at the next time-axis
            // event that calls UpdateValues.
            _papPeriods = null;
        }

        private void OnMarkerModified(object sender, MarkerEventArgs e)
        {
            // Markers outside the filter cannot change the periods, so the cache is kept for them.
            if (_manualMarkersExpression.Matches(e.Marker))
            {
                _papPeriods = null;
            }
        }

        private void OnDisposed(object sender, EventArgs e)
        {
            SetSignalSheet(null);
        }

        internal void SetSignalSheet(ISignalSheet sheet)
        {
            // Assigning the same sheet again would subscribe the handlers twice, so it is ignored.
            if (sheet == _sheet)
            {
                return;
            }

            // Handlers are detached from the old sheet before switching, so it no longer drives
            // this control.
            if (_sheet != null)
            {
                _sheet.TimeAxis.DelayedAxisTimeChanged -= OnAxisTimeChanged;
                _sheet.TimeAxis.AxisSpanChanged -= OnAxisSpanChanged;
                _sheet.TimeAxis.TimeMarkerChanged -= TimeAxis_TimeMarkerChanged;
            }

            _sheet = sheet;

            if (_sheet == null)
            {
                return;
            }

            _sheet.TimeAxis.DelayedAxisTimeChanged += OnAxisTimeChanged;
            _sheet.TimeAxis.AxisSpanChanged += OnAxisSpanChanged;
            _sheet.TimeAxis.TimeMarkerChanged += TimeAxis_TimeMarkerChanged;
        }

        private void TimeAxis_TimeMarkerChanged(object sender, EventArgs e)
        {
            UpdateValues();
            Update();
        }


        private void UpdateValues()
        {
            // The time marker is an offset from the visible axis start; their sum is the absolute
            // time whose period is shown.
            var axisTime = _sheet.TimeAxis.Low + _sheet.TimeAxis.TimeMarker;
            var period = GetCurrentPeriod(axisTime);

            string newValue;
            string newTitle;
            // No period at that time gives an empty value and title, so the box paints blank.
            if (period == null)
            {
                newValue = string.Empty;
                newTitle = string.Empty;
            }
            else
            {
                newValue = period.ToFormattedValues(_valueFormatter);
                newTitle = period.Label;

                if (period.Oxygen.HasValue)
                {
                    // For example, when Oxygen holds 40 the value gets " - (40)" appended, and the
                    // title gets the localized oxygen label in the same shape.
                    newValue += string.Format(" - ({0})", period.Oxygen);
                    newTitle += " - (" + Strings.Label_Oxygen + ")";
                }
            }

            // Invalidating only on a real change avoids repainting the box on every axis event
            // that lands in the same period.
            if (_valueString != newValue || _titleLabel.Text != newTitle)
            {
                _valueString = newValue;
                _titleLabel.Text = newTitle;
                _valueBox.Invalidate();
            }
        }

        private PapPeriod GetCurrentPeriod(DateTime currentAxisTime)
        {
            if (_papPeriods == null)
            {
                _papPeriods = CalculatePapStatistics();
            }

            // If period ranges overlap, the first one containing the time wins; if none contains
            // it, the result is null.
            return _papPeriods.FirstOrDefault(period => period.Period.Contains(currentAxisTime));
        }

        private List<PapPeriod> CalculatePapStatistics()
        {
            // Uses the same marker filter that OnMarkerModified checks.
            return PapStatisticsHelper.CalculateFromManualEvents(_workspace.Recording, Periods.Any,
                _manualMarkersExpression);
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
            if (disposing)
            {
                if (_sheet != null)
                {
                    _sheet.TimeAxis.DelayedAxisTimeChanged -= OnAxisTimeChanged;
                    _sheet.TimeAxis.AxisSpanChanged -= OnAxisSpanChanged;
                    _sheet.TimeAxis.TimeMarkerChanged -= TimeAxis_TimeMarkerChanged;
                }

                if (_workspace?.Recording != null)
                {
                    _workspace.Recording.Scorings.Active.QuerySourceChanged -= OnQuerySourceChanged;
                    _workspace.Recording.Scorings.Active.MarkerAdded -= OnMarkerModified;
                    _workspace.Recording.Scorings.Active.MarkerDeleted -= OnMarkerModified;
                    _workspace.Recording.Scorings.Active.MarkerModified -= OnMarkerModified;
                }
            }

            base.Dispose(disposing);
        }

        private void IpapValueBoxPaint(object sender, PaintEventArgs e)
        {
            SizeF extent;
            // Fits the font to the value box, capped at 20 points; the extent out value is not
            // read here.
            CalculateFontSize(e.Graphics, 20f, _valueBox.Size, out extent);
            e.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
            var foreColor = Brushes.Black;
            var sf = new StringFormat(StringFormat.GenericTypographic)
            {
                Alignment = StringAlignment.Center,
                LineAlignment = StringAlignment.Center
            };

            e.Graphics.DrawString(_valueString, _font, foreColor, _valueBox.ClientRectangle, sf);
            return;
        }

        private void CalculateFontSize(Graphics g, float maxFontSize, Size layoutSize, out SizeF extent)
        {
            // When the cap equals the minimum size, the minimum font object itself becomes the
            // current font.
            if (maxFontSize == this._minFontSize.Size) // smallest allowed font size
            {
                this._font = this._minFontSize;
            }

            // calculate current extent
            extent = g.MeasureString("XX", this._font);

            if (maxFontSize <= this._minFontSize.Size)
            {
                return;
            }

            // adjust font size to fit in layout
            var ratio_h = layoutSize.Height / extent.Height;
            var ratio_w = layoutSize.Width / extent.Width;
            var ratio = ratio_h < ratio_w ? ratio_h : ratio_w;
            var newFontSize = this._font.Size * ratio;

            if (newFontSize < this._minFontSize.Size)
            {
                newFontSize = this._minFontSize.Size;
            }
            else if (newFontSize > maxFontSize)
            {
                newFontSize = maxFontSize;
            }

            // new font
            if ((int) this._font.Size != (int) newFontSize)
            {
                this._font.Dispose();
                this._font = new Font(this._font.FontFamily, (int) newFontSize, this._font.Style);
            }

            // calculate new extent
            extent = g.MeasureString("XX", this._font);
        }

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(ManualTitrationToolViewControl));
            _unitLabel = new Label();
            _titleLabel = new Label();
            _valueBox = new OffsetPanel();
            tableLayoutPanel1 = new TableLayoutPanel();
            tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();

            resources.ApplyResources(_unitLabel, "_unitLabel");
            _unitLabel.Name = "_unitLabel";

            resources.ApplyResources(_titleLabel, "_titleLabel");
            _titleLabel.ForeColor = Color.Gray;
            _titleLabel.Name = "_titleLabel";

            resources.ApplyResources(_valueBox, "_valueBox");
            _valueBox.Name = "_valueBox";
            _valueBox.Paint += IpapValueBoxPaint;

            resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
            tableLayoutPanel1.Controls.Add(_valueBox, 0, 1);
            tableLayoutPanel1.Controls.Add(_titleLabel, 0, 0);
            tableLayoutPanel1.Controls.Add(_unitLabel, 0, 2);
            tableLayoutPanel1.Name = "tableLayoutPanel1";

            this.BackColor = Color.White;
            this.Controls.Add(tableLayoutPanel1);
            resources.ApplyResources(this, "$this");
            this.Name = "ManualTitrationToolViewControl";
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Double buffering avoids flicker, and ResizeRedraw repaints the whole panel on resize, so
        /// the paint handler refits the font.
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
