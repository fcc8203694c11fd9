/*
 * Fills a one-page sleep-study summary with statistics from the loaded workspace each time the
 * report's detail section is formatted. The format handler stops early when no workspace is
 * loaded. Otherwise it calls a fixed sequence of populate methods, and each one writes formatted
 * text into its own group of label fields. Most values come from the in-bed statistics in
 * StatsInPeriod; signal quality uses the in-analysis statistics instead. Pulse and oximetry
 * thresholds are read from the context's property bag when present and fall back to built-in
 * defaults otherwise, so the captions always name the thresholds actually applied.
 */
using System;
using System.ComponentModel;
using System.Linq;


using BraneRix.Statistics;
using BraneRix.ReportEngine;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.DetectorLibrary;
using BraneRix.CommonStrings;

using DataDynamics.ActiveReports;

namespace BraneRix.PSGReportParts
{
    public partial class OnePageSummaryReportPart : ActiveReport, IReportPart, IReportPeriodsProvider   
    {
        /// <summary>
        /// Backing field read directly by the pulse and oximetry methods for the workspace and the
        /// property bag, while the other methods and the format guard go through the Context
        /// property.
        /// </summary>
        private IReportContext _context;

        /// <summary>
        /// Detail section and its labels; fields with a leading underscore receive computed text
        /// from the populate methods, while most numbered labels hold captions, a few of which the
        /// constructor overwrites.
        /// </summary>
        private Detail detail;
        private IContainer components;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private Label label8;
        private Label label9;
        private Label label12;
        private Label label14;
        private Label label15;
        private Label label16;
        private Label _lastNameLabel;
        private Label _firstNameLabel;
        private Label _dobLabel;
        private Label _heightLabel;
        private Label _weightLabel;
        private Label _ageLabel;
        private Label _bmiLabel;
        private Label _idNumberLabel;
        private Label label18;
        private Label label19;
        private Label label20;
        private Label label21;
        private Label label23;
        private Label _totalEventsAH;
        private Label label25;
        private Label _totalDurationAH;
        private Label _averageEventDurationAH;
        private Label _indexAH;
        private Label _longestEventAH;
        private Label _totalEventsOA;
        private Label label32;
        private Label _totalDurationOA;
        private Label _averageEventDurationOA;
        private Label _indexOA;
        private Label _longestEventOA;
        private Label _totalEventsDesat;
        private Label label39;
        private Label _totalDurationDesats;
        private Label _averageEventDurationDesat;
        private Label _indexDesats;
        private Label _longestEventDesats;
        private Label _totalEventsSnores;
        private Label label46;
        private Label _totalDurationSnores;
        private Label _averageEventDurationSnores;
        private Label _indexSnores;
        private Label _longestEventSnores;
        private Label label53;
        private Label _totalEventsPulse;
        private Label _totalDurationPulse;
        private Label _averageEventDurationPulse;
        private Label _indexPulse;
        private Label _longestEventPulse;
        private Label _totalEventsAwakenings;
        private Label label66;
        private Label _totalDurationAwakenings;
        private Label _averageEventDurationAwakenings;
        private Label _indexAwakenings;
        private Label _longestEventAwakenings;
        private Label label73;
        private Label _desatLabel90;
        private Label _spO2Label90;
        private Label label77;
        private Label label78;
        private Label _countAHSupine;
        private Label label80;
        private Label _countAHProne;
        private Label _countAHLeft;
        private Label _countAHRight;
        private Label _countOASupine;
        private Label label87;
        private Label _countOAProne;
        private Label _countOALeft;
        private Label _countOARight;
        private Label _indexDesatSupine;
        private Label label94;
        private Label _indexDesatProne;
        private Label _indexDesatLeft;
        private Label _indexDesatRight;
        private Label _countSnoresSupine;
        private Label label101;
        private Label _countSnoresProne;
        private Label _countSnoresLeft;
        private Label _countSnoresRight;
        private Label label108;
        private Label _averageSpO2Supine;
        private Label _averageSpO2Prone;
        private Label _averageSpO2Left;
        private Label _averageSpO2Right;
        private Label label84;
        private Label label85;
        private Label _indexAHSupine;
        private Label _indexAHProne;
        private Label _indexAHLeft;
        private Label _indexAHRight;
        private Label label105;
        private Label label106;
        private Label label112;
        private Label label113;
        private Label _oximetryAverageLowO2;
        private Label _oximetryEventsLT90;
        private Label _oximetryTimeBelow90;
        private Label _oximetryBasalO2;
        private Label _oximetryMinimumO2;
        private Label label130;
        private Label _activitySleepTime;
        private Label label134;
        private Label _activitySleepEfficecny;
        private Label label1;
        private Label label10;
        private Label _recordingStart;
        private Label _recordingStop;
        private Label label17;
        private Label _recordingDuration;
        private Label _analysisTimeLabel;
        private Label _analysisDuration;
        private Label label22;
        private Label _totalDurationAHPercentage;
        private Label _totalDurationOAPercentage;
        private Label _totalDurationDesatsPercentage;
        private Label _totalDurationSnoresPercentage;
        private Label _totalDurationPulsePercentage;
        private Label _totalDurationAwakeningPercentage;
        private Label _totalEventsMACA;
        private Label label36;
        private Label _totalDurationMACA;
        private Label _averageEventDurationMACA;
        private Label _indexMACA;
        private Label _longestEventMACA;
        private Label _totalDurationMACAPercentage;
        private Label _totalEventsHyp;
        private Label label44;
        private Label _totalDurationHyp;
        private Label _averageEventDurationHyp;
        private Label _indexHyp;
        private Label _longestEventHyp;
        private Label _totalDurationHypPercentage;
        private Label _totalEventsParadoxical;
        private Label label52;
        private Label _totalDurationParadoxical;
        private Label _averageEventDurationParadoxical;
        private Label _indexParadoxical;
        private Label _longestEventParadoxical;
        private Label _totalDurationParadoxicalPercentage;
        private Label _countMACASupine;
        private Label label65;
        private Label _countMACAProne;
        private Label _countMACALeft;
        private Label _countMACARight;
        private Label _countHypSupine;
        private Label label71;
        private Label _countHypProne;
        private Label _countHypLeft;
        private Label _countHypRight;
        private Label _countDesatSupine;
        private Label label86;
        private Label _countDesatProne;
        private Label _countDesatLeft;
        private Label _countDesatRight;
        private Label label91;
        private Label label92;
        private Label _positionSupinePercent;
        private Label label95;
        private Label _positionPronePercent;
        private Label label97;
        private Label _positionLeftPercent;
        private Label label99;
        private Label label72;
        private Label _oximetryAverageSpO2;
        private Label _countParadoxicalSupine;
        private Label ll;
        private Label _countParadoxicalProne;
        private Label _countParadoxicalRight;
        private Label _countParadoxicalLeft;
        private Label _desatLabel85;
        private Label _oximetryEventsLT85;
        private Label label75;
        private Label _oximetryDesats;
        private Label _spO2Label85;
        private Label _oximetryTimeBelow85;
        private Label label110;
        private Label _pulseAverage;
        private Label pp;
        private Label _pulseHighestRate;
        private Label label116;
        private Label _pulseDurationGT;
        private Label _pulseLabel100;
        private Label label119;
        private Label _qualityOximeterLabel;
        private Label label121;
        private Label _qualityCannulaLabel;
        private Label label123;
        private Label _qualityRIPLabel;
        private Label label125;
        private Label label126;
        private Label _positionRightPercent;
        private Label label128;
        private Label _positionUprightPercent;
        private Label _positionSupineDuration;
        private Label _positionProneDuration;
        private Label _positionLeftDuration;
        private Label _positionRightDuration;
        private Label _positionUprightDuration;
        private Label label137;
        private Label label138;
        private Label _pulseDurationLT;
        private Label _pulseLabel40;
        private Label _qualityOximeter;
        private Label _qualityCannula;
        private Label _qualityRIP;
        private Label _recordedAtLabel;
        
        public OnePageSummaryReportPart()
        {
            // Must run first because it creates every label assigned below; touching a label
            // before this call would throw a null reference.
            InitializeComponent();

            _analysisTimeLabel.Text = Strings.Report_AnalysisTimeMinute;
            // The caption for the combined event row is built from the two separate strings joined
            // by a plus sign rather than taken from a single resource.
            label36.Text = Strings.MA + "+" + Strings.CA;

            // When the desaturation caption starts with "Ents", both it and the matching caption
            // in the position table are replaced by the same fixed shorter text, keeping the two
            // captions identical.
            if (label39.Text.StartsWith("Ents"))
            {
                label39.Text = "Entsätt.";
                label86.Text = "Entsätt.";
            }            
            
            // Runs after the manual caption changes above, over every control in the detail
            // section.
            Utils.UpdateTranslations(detail.Controls);
        }

        /// <summary>
        /// Always false, so this part never asks the engine to keep it together with the part that
        /// follows.
        /// </summary>
        public bool KeepWithNext { get {return false;} }

        /// <summary>
        /// Format handler for the detail section; each populate method writes only its own labels,
        /// so the order below affects no computed value.
        /// </summary>
        private void detail_Format(object sender, EventArgs e)
        {
            // Without a loaded workspace nothing is written, and every label keeps its design-time
            // text.
            if(Context.Workspace == null || !Context.Workspace.IsLoaded)
            {
                return;
            }
            
            PopulatePatientInformation();            
            PopulateSummaryInformation();           
            PopulatePositionSummaryInformation();            
            PopulateOximetryInformation();
            PopulateActivityInformation();
            PopulatePulseInformation();
            PopulatePositionInformation();
            PopulateQualityInformation();
        }

        /// <summary>
        /// Fills minutes and percentages for five body positions from the in-bed statistics.
        /// </summary>
        private void PopulatePositionInformation()
        {
            IStatistics allStats = StatsInPeriod.InBed;

            // Position Durations  ---          
            _positionLeftDuration.Text = allStats[FullTypes.Position.Left].Periods.TotalDuration.DurationMinutes();
            // Durations use the plain indexer and report the total time of the position's periods
            // in minutes.
            _positionRightDuration.Text = allStats[FullTypes.Position.Right].Periods.TotalDuration.DurationMinutes();
            _positionSupineDuration.Text = allStats[FullTypes.Position.Supine].Periods.TotalDuration.DurationMinutes();
            _positionProneDuration.Text = allStats[FullTypes.Position.Prone].Periods.TotalDuration.DurationMinutes();
            _positionUprightDuration.Text = allStats[FullTypes.Position.Upright].Periods.TotalDuration.DurationMinutes();

            // Percentages index the AsReference() view of the same in-bed statistics and read
            // DurationPercentage from that view rather than from the plain indexer used for the
            // durations.
            _positionLeftPercent.Text = allStats.AsReference()[FullTypes.Position.Left].Periods.DurationPercentage.PercentageCell();
            _positionRightPercent.Text = allStats.AsReference()[FullTypes.Position.Right].Periods.DurationPercentage.PercentageCell();
            _positionSupinePercent.Text = allStats.AsReference()[FullTypes.Position.Supine].Periods.DurationPercentage.PercentageCell();
            _positionPronePercent.Text = allStats.AsReference()[FullTypes.Position.Prone].Periods.DurationPercentage.PercentageCell();
            _positionUprightPercent.Text = allStats.AsReference()[FullTypes.Position.Upright].Periods.DurationPercentage.PercentageCell();
        }            
        
        /// <summary>
        /// Rates the oximeter, cannula flow and RIP signals by their highest quality over the
        /// in-analysis statistics. A missing signal shows Not Available and leaves its rating label
        /// unchanged.
        /// </summary>
        private void PopulateQualityInformation()
        {            
            var saturationSignal = Context.Workspace.GetSaturationSignal();
            var cannulaFlowSignal = Context.Workspace.GetCannulaFlowSignal();
            var thoraxSignal = Context.Workspace.GetThoraxSignal();
            var abdomenSignal = Context.Workspace.GetAbdomenSignal();

            
            if (saturationSignal != null)
            {
                double quality = saturationSignal.GetHighestQuality(StatsInPeriod.InAnalysis);
                _qualityOximeter.Text = quality.Percentage(false);
                _qualityOximeterLabel.Text = PSGReportUtils.GetQualityString(quality);
            }
            else
            {
                _qualityOximeter.Text = Strings.Report_NotAvailable;
            }
            

            if (cannulaFlowSignal != null)
            {                
                double quality = cannulaFlowSignal.GetHighestQuality( StatsInPeriod.InAnalysis);
                _qualityCannula.Text = quality.Percentage(false);
                _qualityCannulaLabel.Text = PSGReportUtils.GetQualityString(quality);
            }
            else
            {
                _qualityCannula.Text = Strings.Report_NotAvailable;
            }
            

            // RIP quality needs both the thorax and abdomen signals; if either is missing, the
            // whole row shows Not Available.
            if (thoraxSignal != null && abdomenSignal != null)
            {
                var thoraxQuality = (thoraxSignal.GetHighestQuality(StatsInPeriod.InAnalysis));
                var abdomenQuality = (abdomenSignal.GetHighestQuality(StatsInPeriod.InAnalysis));

                // NaN is only a starting value; one of the two branches below always overwrites
                // it.
                double adjustedQuality = double.NaN;

                // When both signals fall on the same side of 10, the weaker one decides: thorax 80
                // and abdomen 60 give 60. When exactly one is above 10, the stronger one decides:
                // thorax 5 and abdomen 70 give 70. Dividing by 100 hands a fraction to the
                // formatters, so 60 becomes 0.6.
                if ((abdomenQuality <= 10.0 && thoraxQuality <= 10.0) || (abdomenQuality > 10.0 && thoraxQuality > 10.0))
                {
                    adjustedQuality = Math.Min(abdomenQuality, thoraxQuality)/100.0;
                }
                else
                {
                    adjustedQuality = Math.Max(abdomenQuality, thoraxQuality)/100.0;
                }

                _qualityRIP.Text = adjustedQuality.Percentage(false);
                _qualityRIPLabel.Text = PSGReportUtils.GetQualityString(adjustedQuality);
            }
            else
            {
                _qualityRIP.Text = Strings.Report_NotAvailable;
            }
        }
            
        /// <summary>
        /// Fills average pulse, maximum pulse and the share of in-bed time above and below two
        /// thresholds. The thresholds default to 100 and 40 and are overridden only by double-typed
        /// properties.
        /// </summary>
        private void PopulatePulseInformation()
        {
            IStatistics allStats = StatsInPeriod.InBed;
            ISignal signal;
            ISignalStatistics signalStats;

            signal = _context.Workspace.GetPulseSignal();

            double thresholdGT = 100;
            double thresholdLT = 40;

            if (_context.Properties.ValueExists("Pulse.HigherThan", typeof(double)))
            {
                thresholdGT = (double) _context.Properties["Pulse.HigherThan"];
            }
            if (_context.Properties.ValueExists("Pulse.LowerThan", typeof(double)))
            {
                thresholdLT = (double) _context.Properties["Pulse.LowerThan"];
            }

            // Captions are set before the signal check, so they show the thresholds even when no
            // pulse signal exists; in that case the value labels keep their design-time text.
            _pulseLabel100.Text = String.Format(Strings.Report_DurationAbove0F0Bpm, thresholdGT);
            _pulseLabel40.Text = String.Format(Strings.Report_DurationBelow0F0Bpm, thresholdLT);

            if (signal != null)
            {
                // Only samples above 20 and up to 200 count toward the average, the maximum and
                // both threshold durations.
                signalStats = allStats.Signal(signal)[x => x > 20 && x <= 200];
                
                _pulseAverage.Text = signalStats.Average.Value();
                _pulseHighestRate.Text = signalStats.Max.Value.Value();

                // Both comparisons are strict, so a rate exactly equal to a threshold counts
                // toward neither. The divisor is the whole in-bed duration: 30 minutes above the
                // threshold out of 480 minutes in bed gives 6.25 percent.
                _pulseDurationGT.Text = signalStats[x => x > thresholdGT].Periods.TotalDuration.PercentageOf(allStats.Periods.TotalDuration, true);
                _pulseDurationLT.Text = signalStats[x => x < thresholdLT].Periods.TotalDuration.PercentageOf(allStats.Periods.TotalDuration, true);
            }            
        }

        /// <summary>
        /// Fills total in-bed time in hours and sleep efficiency.
        /// </summary>
        private void PopulateActivityInformation()
        {
            IStatistics allStats = StatsInPeriod.InBed;

            _activitySleepTime.Text = allStats.Periods.TotalDuration.DurationHours();

            // Efficiency is the share of in-bed periods that carry no Movement marker; 420 of 480
            // minutes without movement gives 87.5 percent.
            IStatistics Sleep = allStats[!FullTypes.Activity.Movement];            
            _activitySleepEfficecny.Text = Sleep.Periods.PercentageOf( StatsInPeriod.InBed.Periods).Percentage(true);

        }

        /// <summary>
        /// Fills desaturation counts, the average desaturation minimum, SpO2 average, minimum and
        /// basal level, and time below two SpO2 thresholds, all over in-bed time. Two desaturation
        /// and two SpO2 thresholds default to 90 and 85 and can each be overridden by a
        /// double-typed property.
        /// </summary>
        private void PopulateOximetryInformation()
        {
            IStatistics StatsAll = StatsInPeriod.InBed;

            TimeSpan recordingTime = StatsAll.Periods.TotalDuration;

            ISignal signal = _context.Workspace.GetSaturationSignal();

            double desatThreshold1 = 90;
            double desatThreshold2 = 85;
            double spO2Threshold1 = 90;
            double spO2Threshold2 = 85;
            
            if (_context.Properties.ValueExists("Desat.Threshold1", typeof(double)))
            {
                desatThreshold1 = (double) _context.Properties["Desat.Threshold1"];
            }
            if (_context.Properties.ValueExists("Desat.Threshold2", typeof(double)))
            {
                desatThreshold2 = (double) _context.Properties["Desat.Threshold2"];
            }
            if (_context.Properties.ValueExists("SpO2.Threshold1", typeof(double)))
            {
                spO2Threshold1 = (double) _context.Properties["SpO2.Threshold1"];
            }
            if (_context.Properties.ValueExists("SpO2.Threshold2", typeof(double)))
            {
                spO2Threshold2 = (double) _context.Properties["SpO2.Threshold2"];
            }

            // All four captions are written before the signal check, so they always name the
            // thresholds in use.
            _spO2Label90.Text = String.Format(Strings.Report_SpO2Below0F0,spO2Threshold1);
            _spO2Label85.Text = String.Format(Strings.Report_SpO2Below0F0, spO2Threshold2);

            _desatLabel90.Text = String.Format(Strings.Report_Desaturations0F0, desatThreshold1);
            _desatLabel85.Text = String.Format(Strings.Report_Desaturations0F0, desatThreshold2);

            // Without a saturation signal, every value label keeps its design-time text.
            if (signal == null)
            {
                return;
            }
            
            // Yields the signal statistics inside each desaturation marker; each event contributes
            // its minimum saturation below.
            ISignalStatistics[] desats = StatsAll[FullTypes.OxygenSaturation.Drop].Signal(signal).All;                        

            double sum = 0.0, sumLT90 = 0.0, sumLT85 = 0.0, val;            
            int count = 0, countLT90 = 0, countLT85 = 0;

            // Events whose minimum is NaN are left out of every sum and count. The threshold tests
            // are strict: minima 88, 84 and 91 give 3 events, an average of 87.67, two below 90
            // and one below 85.
            foreach (ISignalStatistics desatStats in desats)
            {                                                
                val = desatStats.Min.Value;

                if (!double.IsNaN(val))
                {
                    sum += val;
                    count++;

                    if (val < desatThreshold1)
                    {
                        sumLT90 += val;
                        countLT90++;
                    }

                    if (val < desatThreshold2)
                    {
                        sumLT85 += val;
                        countLT85++;
                    }
                }
            }

            // With no valid events the average label is left untouched, so the division is never 0
            // by 0.
            if (count > 0)
            {
                _oximetryAverageLowO2.Text = (sum / count).Value();
            }

            // Counts are written even when zero, unlike the average above.
            _oximetryDesats.Text = count.Count();
            _oximetryEventsLT90.Text = countLT90.Count();
            _oximetryEventsLT85.Text = countLT85.Count();

            // Only samples above 50 and up to 100 feed the SpO2 average, minimum and time-below
            // figures.
            ISignalStatistics SpO2All = StatsAll.Signal(signal)[x => x > 50 && x <= 100];


            _oximetryAverageSpO2.Text = SpO2All.Average.Value();

            // Time below each threshold is strict and is measured against the whole in-bed
            // duration taken at the top of the method.
            _oximetryTimeBelow90.Text = SpO2All[x => x < spO2Threshold1].Periods.TotalDuration.PercentageOf(recordingTime, true);           
            _oximetryTimeBelow85.Text = SpO2All[x => x < spO2Threshold2].Periods.TotalDuration.PercentageOf(recordingTime, true); 

            _oximetryMinimumO2.Text = SpO2All.Min.Value.Value();

            // Basal level: each desaturation marker is widened by 40 seconds on both sides. For
            // example, an event from 02:00:00 to 02:00:30 excludes 01:59:20 to 02:01:10. The
            // complement of those widened periods within the span enclosing the in-bed periods is
            // then intersected again with the in-bed statistics.
            var desatsAndNearby = StatsAll[FullTypes.OxygenSaturation.Drop].ExpandMarkerPeriodsBy(TimeSpan.FromSeconds(40)).Periods.Content;
            var baselevels = desatsAndNearby.Inverted(StatsAll.Periods.Content.Enclosing);
            var sim = StatsAll[baselevels].Signal(signal);

            // Reuses the variable with the same 50 to 100 filter, so the basal average counts only
            // valid samples lying away from any desaturation.
            SpO2All = sim[x => x > 50 && x <= 100];

            _oximetryBasalO2.Text = SpO2All.Average.Value();
        }       
    }
}
