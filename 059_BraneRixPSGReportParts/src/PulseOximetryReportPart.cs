/*
 * Fills one ActiveReports section with pulse-oximetry figures for the whole in-bed time and for
 * the supine part of it. These include the desaturation index and counts, average, lowest and
 * baseline SpO2, the share of time below the SpO2 thresholds, desaturation depth, and pulse
 * averages, extremes and variability. The host sets Context and StatsInPeriod before the detail
 * section formats. detail_Format then reads thresholds from the context properties and rewrites
 * the header labels, and computes figures only when SaturationExists finds saturation sessions
 * inside the in-bed periods. GetAverageSDValue streams the raw pulse signal in ten-minute blocks
 * to get the variability figure, and supine cells show ReportFormat.Undefined when there is no
 * supine time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
using BraneRix.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using ReportFormat = BraneRix.ComponentModel.ReportFormat;
using BraneRix.ReportEngine;
using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.Base;
using BraneRix.Statistics;

namespace BraneRix.PSGReportParts
{
    public partial class PulseOximetryReportPart : ActiveReport, IReportPart, IReportPeriodsProvider
    {
        /// <summary>
        /// Backing field for Context; detail_Format and SaturationExists read it directly, so it
        /// must be set before the report formats.
        /// </summary>
        private IReportContext _context;
        private Detail detail;
        private IContainer components;
        private Field field1;
        private Field field2;
        private Label label1;
        private Label label5;
        private Label label2;
        private TextBox _odiTextBox;
        private TextBox _averageSpO2TextBox;
        private TextBox _averagePulseTextBox;
        private Label _desatLabel1;
        private TextBox _desat90TextBox;
        private Picture picture1;
        private TextBox _heading;
        private Line headingUnderline;
        private TextBox textBox2;
        private Picture picture2;
        private Line line1;
        private TextBox _odiSupineIndex;
        private TextBox _averageSpO2SupineTextBox;
        private TextBox _averagePulseSupineTextBox;
        private TextBox _desat90SupineTextBox;
        private Label _supineLabel;
        private Label label12;
        private Label label3;
        private Label label9;
        private Label label15;
        private Label label16;
        private Label label17;
        private Label label18;
        private Label _desatLabel2;
        private TextBox _desat85TextBox;
        private TextBox _desat85SupineTextBox;
        private Label label25;
        private Label label26;
        private Label label27;
        private Label label28;
        private Label label14;
        private TextBox _desatCount;
        private TextBox _desatCountSupine;
        private Label _spo2Label1;
        private TextBox _spO2Below90All;
        private TextBox _spO2Below90Supine;
        private Label _spo2Label2;
        private TextBox _spO2Below85All;
        private TextBox _spO2Below85Supine;
        private Label label32;
        private Label label33;
        private Label label34;
        private Label label35;
        private Label label4;
        private Label label6;
        private Label label7;
        private TextBox _highestPulseTextBox;
        private TextBox _highestPulseSupineTextBox;
        private Label label8;
        private Label label10;
        private Label label13;
        private TextBox _lowestPulseTextBox;
        private TextBox _lowestPulseSupineTextBox;
        private Label label19;
        private Label label20;
        private Label label21;
        private TextBox _lowestSpO2TextBox;
        private TextBox _lowestSpO2SupineTextBox;
        private Label label22;
        private Label label23;
        private Label _pulseLabel2;
        private TextBox _pulseTimeLT40;
        private TextBox _pulseTimeLT40Supine;
        private Label _pulseLabel1;
        private TextBox _pulseTimeGT100;
        private TextBox _pulseTimeGT100Supine;
        private Label label30;
        private Label label31;
        private Label label36;
        private Label label37;
        private Label label24;
        private TextBox _averagePulseSDAll;
        private TextBox _averagePulseSDSupine;
        private Label label29;
        private Label label38;
        private Label _averageDesatDropLabel;
        private TextBox _averageDesatDropAll;
        private TextBox _averageDesatDropSupine;
        private Label _averageLowDesatLabel;
        private TextBox _averageLowDesatAll;
        private TextBox _averageLowDesatSupine;
        private Label label40;
        private Label label41;
        private Label label42;
        private Label label43;
        private Label label11;
        private TextBox textBox1;
        private TextBox textBox3;
        private Label label39;
        private Label label44;
        
        /// <summary>
        /// Always false, so this part never asks the report to keep it on the same page as the part
        /// after it.
        /// </summary>
        public bool KeepWithNext
        {
            get { return false; }
        }
        
        /// <summary>
        /// Builds the controls, then overrides label texts and heading layout; these assignments
        /// only work after InitializeComponent has created the controls.
        /// </summary>
        public PulseOximetryReportPart()
        {
            InitializeComponent();

            // These three labels take their text from the shared string resources rather than from
            // the layout.
            _averageDesatDropLabel.Text = Strings.Report_AverageDesatDrop;
            _averageLowDesatLabel.Text = Strings.Report_AverageLowDesat;
            label11.Text = Strings.Report_BaselineSpO2;

            // Fixed width plus word wrap lets a long heading break onto several lines at 11 points
            // instead of being clipped.
            _heading.Width = 1.563f;
            _heading.MultiLine = true;
            _heading.WordWrap = true;
            _heading.Font = new Font(_heading.Font.FontFamily, 11);

            textBox2.MultiLine = true;
            textBox2.WordWrap = true;
            textBox2.Font = new Font(textBox2.Font.FontFamily, 11);

            // Matches any Spanish UI culture, such as "es" or "es-MX", because only the prefix is
            // tested.
            if (System.Threading.Thread.CurrentThread.CurrentUICulture.Name.StartsWith("es"))
            {
                _supineLabel.Text = "boca arriba";
            }

            //
            // update translations on all controls
            //
            Utils.UpdateTranslations(this.detail.Controls);
        }

        /// <summary>
        /// Fills every value cell when the detail section formats; with no workspace, or one not
        /// yet loaded, all cells keep their layout text.
        /// </summary>
        private void detail_Format(object sender, EventArgs e)
        {
            if (Context.Workspace != null && Context.Workspace.IsLoaded)
            {
                //
                // default thresholds
                //
                double desatThreshold1 = 90;
                // Each threshold keeps its default unless the context holds a property of that
                // name typed as double; a property stored as another type is ignored.
                double desatThreshold2 = 85;
                double spO2Threshold1 = 90;
                double spO2Threshold2 = 85;
                double pulseHigherThan = 100;
                double pulseLowerThan = 40;
                if (Context.Properties.ValueExists("Desat.Threshold1", typeof(double)))
                {
                    desatThreshold1 = (double)Context.Properties["Desat.Threshold1"];
                }
                if (Context.Properties.ValueExists("Desat.Threshold2", typeof(double)))
                {
                    desatThreshold2 = (double)Context.Properties["Desat.Threshold2"];
                }
                if (Context.Properties.ValueExists("SpO2.Threshold1", typeof(double)))
                {
                    spO2Threshold1 = (double)Context.Properties["SpO2.Threshold1"];
                }
                if (Context.Properties.ValueExists("SpO2.Threshold2", typeof(double)))
                {
                    spO2Threshold2 = (double)Context.Properties["SpO2.Threshold2"];
                }
                if (Context.Properties.ValueExists("Pulse.HigherThan", typeof(double)))
                {
                    pulseHigherThan = (double)Context.Properties["Pulse.HigherThan"];
                }
                if (Context.Properties.ValueExists("Pulse.LowerThan", typeof(double)))
                {
                    pulseLowerThan = (double)Context.Properties["Pulse.LowerThan"];
                }
                
                // Header labels are built from the thresholds actually used, so a Desat.Threshold1
                // of 88 shows 88 in the first desaturation row.
                _desatLabel1.Text = string.Format(Strings.Report_Desaturation0F0, desatThreshold1);
                _desatLabel2.Text = string.Format(Strings.Report_Desaturation0F0, desatThreshold2);
                _spo2Label1.Text = string.Format(Strings.Report_SpO2Time0F0, spO2Threshold1);
                _spo2Label2.Text = string.Format(Strings.Report_SpO2Time0F0, spO2Threshold2);
                _pulseLabel1.Text = string.Format(Strings.Report_PulseTimeHT, pulseHigherThan);
                _pulseLabel2.Text = string.Format(Strings.Report_PulseTimeLT, pulseLowerThan);

                // Only the two pulse labels are passed through FixTranslationText, after their
                // values have been formatted in.
                _pulseLabel1.Text = Utilities.FixTranslationText(_pulseLabel1.Text, _pulseLabel1.Name);
                _pulseLabel2.Text = Utilities.FixTranslationText(_pulseLabel2.Text, _pulseLabel2.Name);
                
                //
                // check saturation data exists
                //
                if (SaturationExists(StatsInPeriod.InBed.Periods.Content))
                {
                    var allSpo2Data = StatsInPeriod.InBed;
                    // The supine subset of the in-bed statistics; every supine figure below is
                    // drawn from it.
                    var supineSpo2Data = allSpo2Data[FullTypes.Position.Supine];

                    // Supine cells are filled only when this subset has some periods; otherwise
                    // they are set to Undefined.
                    bool supineExists = !supineSpo2Data.Periods.Content.IsEmpty;
                    
                    var saturationSignal = _context.Workspace.GetSaturationSignal();
                    
                    //
                    // odi
                    //
                    var markerData = allSpo2Data.Markers;
                    // The index is the number of drop markers per hour of in-bed time; the next
                    // line shows the raw count of the same markers.
                    _odiTextBox.Text = ReportFormat.Index(markerData[FullTypes.OxygenSaturation.Drop].Periods.CountPerHour);
                    _desatCount.Text = ReportFormat.Count(markerData[FullTypes.OxygenSaturation.Drop].Periods.Count);

                    if (saturationSignal != null)
                    {
                        // Keeps only SpO2 samples above 50 and up to 100, so readings outside that
                        // range affect no SpO2 figure below.
                        var spo2AllData = allSpo2Data.Signal(saturationSignal)[x => x > 50 && x <= 100];

                        _averageSpO2TextBox.Text = ReportFormat.Value(spo2AllData.Average);
                        _lowestSpO2TextBox.Text = ReportFormat.Value(spo2AllData.Min.Value);

                        // Each drop marker is widened by 40 s. The inverse within the enclosing
                        // in-bed span keeps only the time away from drops, and its average is the
                        // baseline value.
                        // ExpandMarkerPeriodsBy and the per-drop Signal are IStatistics' (the marker statistics have neither).
                        var spo2NotNearDesatAll = allSpo2Data[FullTypes.OxygenSaturation.Drop].ExpandMarkerPeriodsBy(TimeSpan.FromSeconds(40)).Periods.Content.Inverted( allSpo2Data.Periods.Content.Enclosing);
                        // Takes the in-bed time away from widened drops and applies the same 50 to
                        // 100 filter to the saturation signal there.
                        var spo2AllDataNotNearDesat = allSpo2Data[spo2NotNearDesatAll].Signal(saturationSignal)[x => x > 50 && x <= 100];
                        // textBox1 shows the baseline for all in-bed time, and textBox3 shows the
                        // supine baseline.
                        textBox1.Text = ReportFormat.Value(spo2AllDataNotNearDesat.Average);


                        // Fraction of in-bed time with filtered SpO2 below the first threshold;
                        // for example 1800 s below 90 in a 21600 s night gives 0.0833, passed to
                        // PercentageCell. The divisor is the whole in-bed duration, not only time
                        // with valid samples.
                        _spO2Below90All.Text = ReportFormat.PercentageCell(spo2AllData[x => x < spO2Threshold1].Periods.TotalDuration.TotalSeconds / allSpo2Data.Periods.TotalDuration.TotalSeconds);

                        _spO2Below85All.Text = ReportFormat.PercentageCell(spo2AllData[x => x < spO2Threshold2].Periods.TotalDuration.TotalSeconds / allSpo2Data.Periods.TotalDuration.TotalSeconds);

                        // Classifies each drop marker by the lowest filtered SpO2 inside its
                        // period; a drop reaching 87 counts toward the first threshold of 90 but
                        // not toward the second threshold of 85.
                        int desat90Count = 0;
                        int desat85Count = 0;
                        foreach (var marker in markerData[FullTypes.OxygenSaturation.Drop].Items.ToMarkers())
                        {
                            var spo2Min = spo2AllData[marker.Period].Min.Value;
                            if (spo2Min < desatThreshold1) desat90Count++;
                            if (spo2Min < desatThreshold2) desat85Count++;
                        }

                        // TotalHours is a double, so the int count is divided as a double; 12
                        // qualifying drops in 6 h give 2.0 per hour.
                        _desat90TextBox.Text = ReportFormat.Index(desat90Count / allSpo2Data.Periods.TotalDuration.TotalHours);
                        _desat85TextBox.Text = ReportFormat.Index(desat85Count / allSpo2Data.Periods.TotalDuration.TotalHours);

                        // Signal epochs for the drop markers, with the same 50 to 100 filter, so
                        // each epoch covers one drop.
                        var epochsAll = allSpo2Data[FullTypes.OxygenSaturation.Drop].Signal(saturationSignal)[x => x > 50 && x <= 100];

                        // Desaturation depth is the mean peak-to-peak range across drop epochs;
                        // the next line averages each epoch's lowest value.
                        _averageDesatDropAll.Text = ReportFormat.Value(epochsAll.Epochs.Average(x => x.PeakToPeak));
                        _averageLowDesatAll.Text = ReportFormat.Value(epochsAll.Epochs.Average(x => x.Min));


                        // Repeats the in-bed calculations on the supine subset, with supine
                        // duration as every divisor.
                        if (supineExists)
                        {
                            var markerSupineData = supineSpo2Data.Markers;
                            _odiSupineIndex.Text = ReportFormat.Index(markerSupineData[FullTypes.OxygenSaturation.Drop].Periods.CountPerHour);
                            _desatCountSupine.Text = ReportFormat.Count(markerSupineData[FullTypes.OxygenSaturation.Drop].Periods.Count);

                            var spo2SupineData = supineSpo2Data.Signal(saturationSignal)[x => x > 50 && x <= 100];
                            _averageSpO2SupineTextBox.Text = ReportFormat.Value(spo2SupineData.Average);
                            _lowestSpO2SupineTextBox.Text = ReportFormat.Value(spo2SupineData.Min.Value);

                            // Same 40 s widening and inversion as the in-bed baseline, but bounded
                            // by the enclosing supine span.
                            var spo2NotNeatDesatSupine = supineSpo2Data[FullTypes.OxygenSaturation.Drop].ExpandMarkerPeriodsBy(TimeSpan.FromSeconds(40)).Periods.Content.Inverted(supineSpo2Data.Periods.Content.Enclosing);
                            var spo2SupineDataNotNearDesat = supineSpo2Data[spo2NotNeatDesatSupine].Signal(saturationSignal)[x => x > 50 && x <= 100];
                            textBox3.Text = ReportFormat.Value(spo2SupineDataNotNearDesat.Average);

                            _spO2Below90Supine.Text = ReportFormat.PercentageCell(spo2SupineData[x => x < spO2Threshold1].Periods.TotalDuration.TotalSeconds / supineSpo2Data.Periods.TotalDuration.TotalSeconds);

                            _spO2Below85Supine.Text = ReportFormat.PercentageCell(spo2SupineData[x => x < spO2Threshold2].Periods.TotalDuration.TotalSeconds / supineSpo2Data.Periods.TotalDuration.TotalSeconds);


                            int desat90Supine = 0;
                            int desat85Supine = 0;
                            foreach (var marker in markerSupineData[FullTypes.OxygenSaturation.Drop].Items.ToMarkers())
                            {
                                var spo2Min = spo2SupineData[marker.Period].Min.Value;
                                if (spo2Min < desatThreshold1) desat90Supine++;
                                if (spo2Min < desatThreshold2) desat85Supine++;
                            }

                            _desat90SupineTextBox.Text = ReportFormat.Index(desat90Supine / supineSpo2Data.Periods.TotalDuration.TotalHours);
                            _desat85SupineTextBox.Text = ReportFormat.Index(desat85Supine / supineSpo2Data.Periods.TotalDuration.TotalHours);

                            var epochsSupine = supineSpo2Data[FullTypes.OxygenSaturation.Drop].Signal(saturationSignal)[x => x > 50 && x <= 100];

                            _averageDesatDropSupine.Text = ReportFormat.Value(epochsSupine.Epochs.Average(x => x.PeakToPeak));
                            _averageLowDesatSupine.Text = ReportFormat.Value(epochsSupine.Epochs.Average(x => x.Min));
                        }
                        else
                        {
                             // No supine time, so every supine SpO2 cell is marked Undefined
                             // rather than left with layout text.
                             _odiSupineIndex.Text = ReportFormat.Undefined;
                             _desatCountSupine.Text = ReportFormat.Undefined;
                             _averageSpO2SupineTextBox.Text = ReportFormat.Undefined;
                             _lowestSpO2SupineTextBox.Text = ReportFormat.Undefined;
                             _spO2Below90Supine.Text = ReportFormat.Undefined;
                             _spO2Below85Supine.Text = ReportFormat.Undefined;
                             _desat90SupineTextBox.Text = ReportFormat.Undefined;
                             _desat85SupineTextBox.Text = ReportFormat.Undefined;
                             _averageDesatDropSupine.Text = ReportFormat.Undefined;
                             _averageLowDesatSupine.Text = ReportFormat.Undefined;
                        }
                    }
                    //
                    // get pulse signal
                    //
                    var pulseSignal = _context.Workspace.GetPulseSignal();
                    if (pulseSignal != null)
                    {
                        // Keeps pulse samples above 20 and up to 200.
                        var pulseAllData = allSpo2Data.Signal(pulseSignal)[x => x > 20 && x <= 200];

                        // When this result is null, the in-bed pulse cells keep their layout text.
                        if (pulseAllData != null)
                        {
                            _averagePulseTextBox.Text = ReportFormat.Value0(pulseAllData.Average);
                            _highestPulseTextBox.Text = ReportFormat.Value0(pulseAllData.Max.Value);
                            _lowestPulseTextBox.Text = ReportFormat.Value0(pulseAllData.Min.Value);

                            // Share of in-bed time with pulse below the low threshold, again
                            // divided by the whole in-bed duration.
                            _pulseTimeLT40.Text = ReportFormat.PercentageCell(pulseAllData[x => x < pulseLowerThan].Periods.TotalDuration.TotalSeconds / allSpo2Data.Periods.TotalDuration.TotalSeconds);

                            _pulseTimeGT100.Text = ReportFormat.PercentageCell(pulseAllData[x => x > pulseHigherThan].Periods.TotalDuration.TotalSeconds / allSpo2Data.Periods.TotalDuration.TotalSeconds);

                            // Variability comes from the raw signal over the in-bed periods,
                            // filtered inside GetAverageSDValue, not from pulseAllData.
                            _averagePulseSDAll.Text = ReportFormat.Value(GetAverageSDValue(pulseSignal, allSpo2Data.Periods.Content));
                        }
                        
                        if (supineExists)
                        {
                            // Same pulse filter as for in-bed time, applied to the supine subset.
                            var pulseSupineData = supineSpo2Data.Signal(pulseSignal)[x => x > 20 && x <= 200];
                            // A null supine result leaves the supine pulse cells with their layout
                            // text; they become Undefined only when there is no supine time.
                            if (pulseSupineData != null)
                            {
                                _averagePulseSupineTextBox.Text = ReportFormat.Value0(pulseSupineData.Average);
                                _highestPulseSupineTextBox.Text = ReportFormat.Value0(pulseSupineData.Max.Value);
                                _lowestPulseSupineTextBox.Text = ReportFormat.Value0(pulseSupineData.Min.Value);

                                _pulseTimeLT40Supine.Text = ReportFormat.PercentageCell(pulseSupineData[x => x < pulseLowerThan].Periods.TotalDuration.TotalSeconds / supineSpo2Data.Periods.TotalDuration.TotalSeconds);

                                _pulseTimeGT100Supine.Text = ReportFormat.PercentageCell(pulseSupineData[x => x > pulseHigherThan].Periods.TotalDuration.TotalSeconds / supineSpo2Data.Periods.TotalDuration.TotalSeconds);

                                _averagePulseSDSupine.Text = ReportFormat.Value(GetAverageSDValue(pulseSignal, supineSpo2Data.Periods.Content));
                            }
                        }
                        else
                        {
                            // No supine time, so every supine pulse cell is marked Undefined.
                            _averagePulseSupineTextBox.Text = ReportFormat.Undefined;
                            _highestPulseSupineTextBox.Text = ReportFormat.Undefined;
                            _lowestPulseSupineTextBox.Text = ReportFormat.Undefined;
                            _pulseTimeLT40Supine.Text = ReportFormat.Undefined;
                            _pulseTimeGT100Supine.Text = ReportFormat.Undefined;
                            _averagePulseSDSupine.Text = ReportFormat.Undefined;
                        }
                    }
                }
            }
        }

        

        /// <summary>
        /// Returns the mean of the standard deviations of successive full blocks of valid pulse
        /// samples, each block holding 600 seconds' worth of samples at the signal's rate. It
        /// returns NaN when no block fills.
        /// </summary>
        private double GetAverageSDValue(ISignal pulseSignal, Periods periods)
        {
            List<double> sdValues = new List<double>();

            // Block length is 600 times the sampling rate; at 1 Hz that is 600 samples. Rejected
            // samples are not counted, so a block can span more than ten minutes of recording.
            var _Line = new BlockLine((int)(600 * pulseSignal.Info.SamplingRate));
            SignalReader sr = new SignalReader(pulseSignal, 10000, periods);
            sr.ReceiveData += new EventHandler<SignalReader.SignalReaderEventArgs>((sender, e) =>
            {
                foreach (var data in e.Data)
                {
                    double pulse = (double)data;
                    // Unlike the filter in detail_Format, this test keeps only pulse values
                    // strictly between 20 and 200, so 200 itself is dropped.
                    if (pulse > 20 && pulse < 200)
                    {
                        _Line.AddData(pulse);
                    }
                }
                
                // update SD if BlockLine is full
                while (_Line.IsBlockReady)
                {
                    sdValues.Add(Maths.SD(_Line.GetBlock()));
                }
            });
            // sdValues is read only after Read returns.
            sr.Read();

            // For example, block SDs of 3.0, 4.0 and 5.0 give 4.0; fewer than one full block of
            // valid samples gives NaN.
            if (sdValues.Count > 0)
            {
                return Maths.Mean(sdValues.ToArray());
            }
            else
            {
                return double.NaN;
            }
        }


        /// <summary>
        /// True only when the recording has a saturation signal whose sessions overlap the given
        /// periods. It is false when the recording or the signal is missing.
        /// </summary>
        private bool SaturationExists(Periods periods)
        {
            if (_context.Workspace.Recording != null)
            {
                var saturationSignal = _context.Workspace.GetSaturationSignal();
                if (saturationSignal == null) return false;

                // The session periods are narrowed by AndWith to the part shared with the given
                // periods, and any remaining period counts as existing data.
                var satReadings = saturationSignal.Sessions.ToPeriods();
                satReadings.AndWith(periods);
                return (satReadings.Count > 0);
            }
            else
            {
                return false;
            }
        }

        #region IReportPart Members

        /// <summary>
        /// Set by the host; detail_Format takes its InBed statistics and their supine subset from
        /// here.
        /// </summary>
        public Statistics.StatsInPeriod StatsInPeriod { get; set; }

        public IReportContext Context
        {
            get
            {
                return _context;
            }
            set
            {
                _context = value;
            }
        }

        #endregion

        /// <summary>
        /// Report start handler that does nothing.
        /// </summary>
        private void PulseOximetryReportPart_ReportStart(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Disposes the component container when disposing explicitly, then lets ActiveReport
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
