/*
 * Fills an ActiveReports detail section with a respiratory-event summary: a company header,
 * per-event-type totals, durations and hourly indexes, per-position counts, and a chart of event
 * counts by duration. All of it runs from the detail section's Format handler, and only once a
 * workspace is loaded; otherwise the labels keep their designer text. Each populate step reads the
 * in-bed statistics from StatsInPeriod and writes strings into labels. Label suffixes mark the
 * column: A for apnea, OMC for the obstructive/mixed/central split shown as "(o/m/c)", H for
 * hypopnea and AH for the combined Apnea | Hypopnea key. The chart step sorts event durations into
 * seven buckets, one series for apneas and one for hypopneas.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Chart;
using DataDynamics.ActiveReports.Document;
using BraneRix.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using ReportFormat = BraneRix.ComponentModel.ReportFormat;
using BraneRix.ReportEngine;
using BraneRix.Statistics;
using BraneRix.SignalProcessing;

namespace BraneRix.PSGReportParts
{
    public partial class RespiratoryReportPart : ActiveReport, IReportPart, IReportPeriodsProvider
    {
        /// <summary>
        /// Context held directly; PopulateSummaryInformation reads the workspace through this field
        /// for the airflow signal, while the other steps go through the Context property.
        /// </summary>
        private IReportContext _context;
        private DataDynamics.ActiveReports.Detail detail;
        private System.ComponentModel.IContainer components;
        private DataDynamics.ActiveReports.Label label1;
        private DataDynamics.ActiveReports.Label label2;
        private DataDynamics.ActiveReports.Label label3;
        private DataDynamics.ActiveReports.Label label4;
        private DataDynamics.ActiveReports.Label label5;
        private DataDynamics.ActiveReports.Label label6;
        private DataDynamics.ActiveReports.Label label7;
        private DataDynamics.ActiveReports.Label label8;
        private DataDynamics.ActiveReports.Label label9;
        private DataDynamics.ActiveReports.Label label10;
        private DataDynamics.ActiveReports.Label label11;
        private DataDynamics.ActiveReports.Label label12;
        private DataDynamics.ActiveReports.Label label13;
        private DataDynamics.ActiveReports.Label label14;
        private DataDynamics.ActiveReports.Label label17;
        private DataDynamics.ActiveReports.Label _lastNameLabel;
        private DataDynamics.ActiveReports.Label _firstNameLabel;
        private DataDynamics.ActiveReports.Label _dobLabel;
        private DataDynamics.ActiveReports.Label _heightLabel;
        private DataDynamics.ActiveReports.Label _weightLabel;
        private DataDynamics.ActiveReports.Label _ageLabel;
        private DataDynamics.ActiveReports.Label _bmiLabel;
        private DataDynamics.ActiveReports.Label _info1Label;
        private DataDynamics.ActiveReports.Label _caseRecordedOnLabel;
        private DataDynamics.ActiveReports.Label _idNumberLabel;
        private DataDynamics.ActiveReports.Label _info2Label;
        private DataDynamics.ActiveReports.Label label18;
        private DataDynamics.ActiveReports.Label label19;
        private DataDynamics.ActiveReports.Label label20;
        private DataDynamics.ActiveReports.Label label21;
        private DataDynamics.ActiveReports.Label label22;
        private DataDynamics.ActiveReports.Label label23;
        /// <summary>
        /// Summary grid labels: each metric row (total, time in events, average duration, index,
        /// adjusted index, longest) has one label per column suffix A, OMC, H and AH.
        /// </summary>
        private DataDynamics.ActiveReports.Label _totalEventsA;
        private DataDynamics.ActiveReports.Label label25;
        private DataDynamics.ActiveReports.Label _timeInEventsA;
        private DataDynamics.ActiveReports.Label _averageEventDurationA;
        private DataDynamics.ActiveReports.Label _indexA;
        private DataDynamics.ActiveReports.Label _adjustedIndexA;
        private DataDynamics.ActiveReports.Label _longestEventA;
        private DataDynamics.ActiveReports.Label _totalEventsOMC;
        private DataDynamics.ActiveReports.Label label32;
        private DataDynamics.ActiveReports.Label _timeInEventsOMC;
        private DataDynamics.ActiveReports.Label _averageEventDurationOMC;
        private DataDynamics.ActiveReports.Label _indexOMC;
        private DataDynamics.ActiveReports.Label _adjustedIndexOMC;
        private DataDynamics.ActiveReports.Label _longestEventOMC;
        private DataDynamics.ActiveReports.Label _totalEventsH;
        private DataDynamics.ActiveReports.Label label39;
        private DataDynamics.ActiveReports.Label _timeInEventsH;
        private DataDynamics.ActiveReports.Label _averageEventDurationH;
        private DataDynamics.ActiveReports.Label _indexH;
        private DataDynamics.ActiveReports.Label _adjustedIndexH;
        private DataDynamics.ActiveReports.Label _longestEventH;
        private DataDynamics.ActiveReports.Label _totalEventsAH;
        private DataDynamics.ActiveReports.Label label46;
        private DataDynamics.ActiveReports.Label _timeInEventsAH;
        private DataDynamics.ActiveReports.Label _averageEventDurationAH;
        private DataDynamics.ActiveReports.Label _indexAH;
        private DataDynamics.ActiveReports.Label _adjustedIndexAH;
        private DataDynamics.ActiveReports.Label _longestEventAH;
        /// <summary>
        /// Per-position event counts, one set each for supine, prone, left and right, filled by
        /// PopulatePositionInformation.
        /// </summary>
        private DataDynamics.ActiveReports.Label _countASupine;
        private DataDynamics.ActiveReports.Label _countAProne;
        private DataDynamics.ActiveReports.Label _countALeft;
        private DataDynamics.ActiveReports.Label _countARight;
        private DataDynamics.ActiveReports.Label _countOMCSupine;
        private DataDynamics.ActiveReports.Label _countOMCProne;
        private DataDynamics.ActiveReports.Label _countOMCLeft;
        private DataDynamics.ActiveReports.Label _countOMCRight;
        private DataDynamics.ActiveReports.Label _countHSupine;
        private DataDynamics.ActiveReports.Label label94;
        private DataDynamics.ActiveReports.Label _countHProne;
        private DataDynamics.ActiveReports.Label _countHLeft;
        private DataDynamics.ActiveReports.Label _countHRight;
        private DataDynamics.ActiveReports.Label _countAHSupine;
        private DataDynamics.ActiveReports.Label label101;
        private DataDynamics.ActiveReports.Label _countAHProne;
        private DataDynamics.ActiveReports.Label _countAHLeft;
        private DataDynamics.ActiveReports.Label _countAHRight;
        private DataDynamics.ActiveReports.Label label84;
        private DataDynamics.ActiveReports.Label label85;
        /// <summary>
        /// Combined Apnea | Hypopnea events per hour for each body position.
        /// </summary>
        private DataDynamics.ActiveReports.Label _indexAHSupine;
        private DataDynamics.ActiveReports.Label _indexAHProne;
        private DataDynamics.ActiveReports.Label _indexAHLeft;
        private DataDynamics.ActiveReports.Label _indexAHRight;
        private DataDynamics.ActiveReports.Label label105;
        private DataDynamics.ActiveReports.Label label106;
        private DataDynamics.ActiveReports.Label label112;
        private DataDynamics.ActiveReports.Label label113;
        private DataDynamics.ActiveReports.Shape shape1;
        private DataDynamics.ActiveReports.Shape shape2;
        private DataDynamics.ActiveReports.Label label24;
        /// <summary>
        /// Artifact percentage cells; only the A, H and AH cells are written, and only when an
        /// airflow signal exists.
        /// </summary>
        private DataDynamics.ActiveReports.Label _artifactualA;
        private DataDynamics.ActiveReports.Label _artifactualH;
        private DataDynamics.ActiveReports.Label _artifactualAH;
        private DataDynamics.ActiveReports.Label _artifactualOMC;
        private DataDynamics.ActiveReports.Label label16;
        private DataDynamics.ActiveReports.Label label26;
        private DataDynamics.ActiveReports.Label label27;
        private DataDynamics.ActiveReports.Label label28;
        private DataDynamics.ActiveReports.Label label30;
        /// <summary>
        /// Duration chart; series 0 holds apnea buckets and series 1 hypopnea buckets, both rebuilt
        /// on every format pass.
        /// </summary>
        private DataDynamics.ActiveReports.ChartControl chartControl1;
        /// <summary>
        /// Company header; hidden when no company name is configured, with label1 taking over its
        /// width.
        /// </summary>
        private DataDynamics.ActiveReports.Label _companyNameLabel;
        private DataDynamics.ActiveReports.Line line1;

        public RespiratoryReportPart ()
        {
            // InitializeComponent creates every control field, so it must run before the width
            // change and the translation pass that touch those controls.
            this.InitializeComponent();
            label2.Width += .5F;
            // Applies translations to the controls in the detail section after layout so the
            // translated text lands on the final controls.
            Utils.UpdateTranslations(detail.Controls);
        }

        /// <summary>
        /// Always false, so this part never asks to be kept on the same page as the part after it.
        /// </summary>
        public bool KeepWithNext { get { return false; } }

        /// <summary>
        /// Format handler for the detail section and the single entry point that fills every label
        /// and the chart.
        /// </summary>
        private void detail_Format(object sender, EventArgs e)
        {
            // Without a loaded workspace there are no statistics to read, so the section renders
            // with its designer defaults instead of throwing on the lookups below.
            if (Context.Workspace != null && Context.Workspace.IsLoaded)
            {
                PopulateCompanyName();
                PopulatePatientInformation();
                PopulateSummaryInformation();
                PopulatePositionInformation();
                PopulateChartInformation();
            }
        }

        /// <summary>
        /// Builds the header text from the application settings, one item per line, and skips each
        /// optional item that is null or empty.
        /// </summary>
        private void PopulateCompanyName()
        {
            // With no settings object nothing is changed, and the label keeps whatever text it
            // already had.
            if (Context.Workspace.Application.Settings != null)
            {
                if (!String.IsNullOrEmpty(Context.Workspace.Application.Settings.CompanyName))
                {
                    // Address, web site and email are only looked at when a name exists; for
                    // example, a name plus an email with no address gives two lines: name, then
                    // email.
                    StringBuilder sb = new StringBuilder(Context.Workspace.Application.Settings.CompanyName);
                    if (!String.IsNullOrEmpty(Context.Workspace.Application.Settings.CompanyAddress))
                    {
                        sb.Append(Environment.NewLine);
                        sb.Append(Context.Workspace.Application.Settings.CompanyAddress);
                    }
                    if (!String.IsNullOrEmpty(Context.Workspace.Application.Settings.CompanyWebSite))
                    {
                        sb.Append(Environment.NewLine);
                        sb.Append(Context.Workspace.Application.Settings.CompanyWebSite);
                    }
                    if (!String.IsNullOrEmpty(Context.Workspace.Application.Settings.CompanyEmail))
                    {
                        sb.Append(Environment.NewLine);
                        sb.Append(Context.Workspace.Application.Settings.CompanyEmail);
                    }
                    _companyNameLabel.Text = sb.ToString();
                }
                else
                {
                    // Clears and hides the label and gives its width to label1. The width is added
                    // on each call that takes this branch, so label1 grows by that amount on every
                    // such call.
                    _companyNameLabel.Text = String.Empty;
                    _companyNameLabel.Visible = false;
                    label1.Width += _companyNameLabel.Width;
                }
            }
        }

        /// <summary>
        /// Builds the duration histogram from in-bed apnea and hypopnea markers and writes the
        /// bucket counts to the two chart series.
        /// </summary>
        private void PopulateChartInformation()
        {
            IStatistics inbed = StatsInPeriod.InBed;
            IFindResult apneas = inbed.Markers[Types.Apnea].Items;
            IFindResult hypopneas = inbed.Markers[Types.Hypopnea].Items;

            // Seven zeroed buckets each, matching the seven entries in the labels array used
            // below.
            DoubleVector uiCounta = new DoubleVector(7, 0d);
            DoubleVector uiCountH = new DoubleVector(7, 0d);

            // Each call adds to the vector it is given, so the vectors must start at zero, as they
            // do here, for the counts to be per-pass totals.
            UpdateCount(apneas, uiCounta);
            UpdateCount(hypopneas, uiCountH);

            Series series = chartControl1.Series[0];
            // Clearing first keeps repeated format passes from appending a second set of seven
            // points to the series.
            series.Points.Clear();
            // Axis titles are set on the first series only; the second series shares the chart's
            // axes.
            series.AxisX.Title = Strings.Report_ApneaHypopneaDurationSec;
            series.AxisY.Title = Strings.Report_NumberOfEvents;
            series.Name = Strings.Report_Apnea;

            Series series2 = chartControl1.Series[1];
            series2.Points.Clear();
            series2.Backdrop.Color = Color.White;
            series2.Backdrop.Color2 = Color.White;
            series2.Name = Strings.Report_Hypopnea;

            // The titles are passed through FixTranslationText after assignment, so any text set
            // above goes through that step before display.
            series.AxisX.Title = Utilities.FixTranslationText(series.AxisX.Title, "");
            series.AxisY.Title = Utilities.FixTranslationText(series.AxisY.Title, "");

            // Bucket captions by index: "<20" is under 20 s, "30" covers 20–30 s, "40" covers
            // 30–40 s, and so on, while ">70" holds everything from 70 s up.
            string[] labels = new string[]  { "<20", "30", "40", "50", "60", "70", ">70" };

            // The loop bound comes from the vector length but also indexes labels, so both must
            // stay at seven entries or labels[i] throws.
            for (int i = 0; i < uiCounta.Length; i++)
            {
                // Each point carries one y-value, the bucket count; apnea and hypopnea points
                // share the same x caption so the series line up bucket by bucket.
                DataPoint point = new DataPoint(labels[i], new DoubleArray(new double[] { uiCounta[i] }), false);
                series.Points.Add(point);
                point = new DataPoint(labels[i], new DoubleArray(new double[] { uiCountH[i] }), false);
                series2.Points.Add(point);
            }
        }

        /// <summary>
        /// Adds one to the bucket matching each marker's duration in seconds, using half-open
        /// ten-second ranges. For example, 35 s goes to index 2, 20 s to index 1 and exactly 70 s
        /// to index 6.
        /// </summary>
        private void UpdateCount(IFindResult results, DoubleVector count)
        {
            foreach (Lorvitor.ComponentModel.Marker marker in results.ToMarkers())
            {
                // TotalSeconds keeps fractions, so 19.9 s still lands in bucket 0 and not bucket
                // 1.
                double duration = marker.Period.Duration.TotalSeconds;
                // A NaN duration fails every comparison in this chain and is not counted anywhere.
                if (duration < 20)
                    count[0]++;
                else if (duration >= 20 && duration < 30)
                    count[1]++;
                else if (duration >= 30 && duration < 40)
                    count[2]++;
                else if (duration >= 40 && duration < 50)
                    count[3]++;
                else if (duration >= 50 && duration < 60)
                    count[4]++;
                else if (duration >= 60 && duration < 70)
                    count[5]++;
                else if (duration >= 70)
                    count[6]++;
            }
        }

        /// <summary>
        /// Writes the same five cells for each of the four positions: AH index per hour, apnea
        /// count, the "(o/m/c)" apnea split, hypopnea count and AH count.
        /// </summary>
        private void PopulatePositionInformation()
        {
            IStatistics inbed = StatsInPeriod.InBed;
            // Indexing the in-bed statistics by a position key narrows every later lookup in this
            // block to time spent in that position.
            IStatistics inbedsupine = inbed[FullTypes.Position.Supine];
            _indexAHSupine.Text = inbedsupine.Markers[Types.Apnea | Types.Hypopnea].Periods.CountPerHour.Index0();
            _countASupine.Text = inbedsupine.Markers[Types.Apnea].Periods.Count.Count();
            // The three numbers are always obstructive, mixed and central, in that order, matching
            // the OMC row caption; the other position blocks use the same order.
            _countOMCSupine.Text = String.Format("({0}/{1}/{2})",
                inbedsupine.Markers[FullTypes.Apnea.Obstructive].Periods.Count.Count(),
                inbedsupine.Markers[FullTypes.Apnea.Mixed].Periods.Count.Count(),
                inbedsupine.Markers[FullTypes.Apnea.Central].Periods.Count.Count());
            _countHSupine.Text = inbedsupine.Markers[Types.Hypopnea].Periods.Count.Count();
            _countAHSupine.Text = inbedsupine.Markers[Types.Apnea | Types.Hypopnea].Periods.Count.Count();

            IStatistics inbedprone = inbed[FullTypes.Position.Prone];
            _indexAHProne.Text = inbedprone.Markers[Types.Apnea | Types.Hypopnea].Periods.CountPerHour.Index0();
            _countAProne.Text = inbedprone.Markers[Types.Apnea].Periods.Count.Count();
            _countOMCProne.Text = String.Format("({0}/{1}/{2})",
                inbedprone.Markers[FullTypes.Apnea.Obstructive].Periods.Count.Count(),
                inbedprone.Markers[FullTypes.Apnea.Mixed].Periods.Count.Count(),
                inbedprone.Markers[FullTypes.Apnea.Central].Periods.Count.Count());
            _countHProne.Text = inbedprone.Markers[Types.Hypopnea].Periods.Count.Count();
            _countAHProne.Text = inbedprone.Markers[Types.Apnea | Types.Hypopnea].Periods.Count.Count();

            IStatistics inbedleft = inbed[FullTypes.Position.Left];
            _indexAHLeft.Text = inbedleft.Markers[Types.Apnea | Types.Hypopnea].Periods.CountPerHour.Index0();
            _countALeft.Text = inbedleft.Markers[Types.Apnea].Periods.Count.Count();
            _countOMCLeft.Text = String.Format("({0}/{1}/{2})",
                inbedleft.Markers[FullTypes.Apnea.Obstructive].Periods.Count.Count(),
                inbedleft.Markers[FullTypes.Apnea.Mixed].Periods.Count.Count(),
                inbedleft.Markers[FullTypes.Apnea.Central].Periods.Count.Count());
            _countHLeft.Text = inbedleft.Markers[Types.Hypopnea].Periods.Count.Count();
            _countAHLeft.Text = inbedleft.Markers[Types.Apnea | Types.Hypopnea].Periods.Count.Count();

            IStatistics inbedright = inbed[FullTypes.Position.Right];
            _indexAHRight.Text = inbedright.Markers[Types.Apnea | Types.Hypopnea].Periods.CountPerHour.Index0();
            _countARight.Text = inbedright.Markers[Types.Apnea].Periods.Count.Count();
            _countOMCRight.Text = String.Format("({0}/{1}/{2})",
                inbedright.Markers[FullTypes.Apnea.Obstructive].Periods.Count.Count(),
                inbedright.Markers[FullTypes.Apnea.Mixed].Periods.Count.Count(),
                inbedright.Markers[FullTypes.Apnea.Central].Periods.Count.Count());
            _countHRight.Text = inbedright.Markers[Types.Hypopnea].Periods.Count.Count();
            _countAHRight.Text = inbedright.Markers[Types.Apnea | Types.Hypopnea].Periods.Count.Count();
        }

        /// <summary>
        /// Fills the summary grid row by row from the in-bed statistics; each OMC cell repeats its
        /// row's metric for obstructive, mixed and central apneas.
        /// </summary>
        private void PopulateSummaryInformation()
        {
            IStatistics inbed = StatsInPeriod.InBed;
            _totalEventsA.Text = inbed.Markers[Types.Apnea].Periods.Count.Count();
            _totalEventsOMC.Text = String.Format("({0}/{1}/{2})",
                inbed.Markers[FullTypes.Apnea.Obstructive].Periods.Count.Count(),
                inbed.Markers[FullTypes.Apnea.Mixed].Periods.Count.Count(),
                inbed.Markers[FullTypes.Apnea.Central].Periods.Count.Count());
            _totalEventsH.Text = inbed.Markers[Types.Hypopnea].Periods.Count.Count();
            _totalEventsAH.Text = inbed.Markers[Types.Apnea | Types.Hypopnea].Periods.Count.Count();

            // Time in events uses TotalDuration in minutes, while the average and longest rows
            // below use seconds.
            _timeInEventsA.Text = inbed.Markers[Types.Apnea].Periods.TotalDuration.DurationMinutes(false);
            _timeInEventsOMC.Text = String.Format("({0}/{1}/{2})",
                inbed.Markers[FullTypes.Apnea.Obstructive].Periods.TotalDuration.DurationMinutes(false),
                inbed.Markers[FullTypes.Apnea.Mixed].Periods.TotalDuration.DurationMinutes(false),
                inbed.Markers[FullTypes.Apnea.Central].Periods.TotalDuration.DurationMinutes(false));
            _timeInEventsH.Text = inbed.Markers[Types.Hypopnea].Periods.TotalDuration.DurationMinutes(false);
            _timeInEventsAH.Text = inbed.Markers[Types.Apnea | Types.Hypopnea].Periods.TotalDuration.DurationMinutes(false);

            _averageEventDurationA.Text = inbed.Markers[Types.Apnea].Periods.AverageDuration.DurationSeconds(false);
            _averageEventDurationOMC.Text = String.Format("({0}/{1}/{2})",
                inbed.Markers[FullTypes.Apnea.Obstructive].Periods.AverageDuration.DurationSeconds(false),
                inbed.Markers[FullTypes.Apnea.Mixed].Periods.AverageDuration.DurationSeconds(false),
                inbed.Markers[FullTypes.Apnea.Central].Periods.AverageDuration.DurationSeconds(false));
            _averageEventDurationH.Text = inbed.Markers[Types.Hypopnea].Periods.AverageDuration.DurationSeconds(false);
            _averageEventDurationAH.Text = inbed.Markers[Types.Apnea | Types.Hypopnea].Periods.AverageDuration.DurationSeconds(false);

            _indexA.Text = inbed.Markers[Types.Apnea].Periods.CountPerHour.Index0();
            _indexOMC.Text = String.Format("({0}/{1}/{2})",
                inbed.Markers[FullTypes.Apnea.Obstructive].Periods.CountPerHour.Index0(),
                inbed.Markers[FullTypes.Apnea.Mixed].Periods.CountPerHour.Index0(),
                inbed.Markers[FullTypes.Apnea.Central].Periods.CountPerHour.Index0());
            _indexH.Text = inbed.Markers[Types.Hypopnea].Periods.CountPerHour.Index0();
            _indexAH.Text = inbed.Markers[Types.Apnea | Types.Hypopnea].Periods.CountPerHour.Index0();

            // The artifact share is measured on the airflow signal; when none is found, the three
            // artifact cells keep their earlier text.
            ISignal s = SignalUtility.GetAirflowSignal(_context.Workspace);

            if (s != null)
            {
                // Combines the artifact key with the airflow signal's type so the percentage
                // covers only artifact on that signal; the one value fills the A, H and AH cells.
                Double value = inbed.AsReference()[FullTypes.Signal.Artifact & s.Info.Type].Periods.DurationPercentage;
                _artifactualA.Text = value.PercentageCell0();
                _artifactualH.Text = value.PercentageCell0();
                _artifactualAH.Text = value.PercentageCell0();
            }

            // The adjusted indexes use the in-bed statistics narrowed with the negated artifact
            // key, so events are counted per hour over the non-artifact part of the in-bed time
            // only.
            IStatistics noartifact = inbed[!FullTypes.Signal.Artifact];
            _adjustedIndexA.Text = noartifact.Markers[Types.Apnea].Periods.CountPerHour.Index0();
            _adjustedIndexOMC.Text = String.Format("({0}/{1}/{2})",
                noartifact.Markers[FullTypes.Apnea.Obstructive].Periods.CountPerHour.Index0(),
                noartifact.Markers[FullTypes.Apnea.Mixed].Periods.CountPerHour.Index0(),
                noartifact.Markers[FullTypes.Apnea.Central].Periods.CountPerHour.Index0());
            _adjustedIndexH.Text = noartifact.Markers[Types.Hypopnea].Periods.CountPerHour.Index0();
            _adjustedIndexAH.Text = noartifact.Markers[Types.Apnea | Types.Hypopnea].Periods.CountPerHour.Index0();

            // Longest event per column, in seconds, taken from the same in-bed statistics as the
            // unadjusted rows.
            _longestEventA.Text = inbed.Markers[Types.Apnea].Periods.LongestDuration.DurationSeconds(false);
            _longestEventOMC.Text = String.Format("({0}/{1}/{2})",
                inbed.Markers[FullTypes.Apnea.Obstructive].Periods.LongestDuration.DurationSeconds(false),
                inbed.Markers[FullTypes.Apnea.Mixed].Periods.LongestDuration.DurationSeconds(false),
                inbed.Markers[FullTypes.Apnea.Central].Periods.LongestDuration.DurationSeconds(false));
            _longestEventH.Text = inbed.Markers[Types.Hypopnea].Periods.LongestDuration.DurationSeconds(false);
            _longestEventAH.Text = inbed.Markers[Types.Apnea | Types.Hypopnea].Periods.LongestDuration.DurationSeconds(false);
        }
    }
}
