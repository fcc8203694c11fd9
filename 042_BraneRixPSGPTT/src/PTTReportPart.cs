/*
 * Fills a report section with pulse transit time (PTT) figures each time its detail band is
 * formatted. It shows drop counts and hourly indexes overall and near apnea, hypopnea,
 * desaturation and limb movement events, then PTT averages, extremes and drop sizes for in-bed
 * time and for supine position. The host must set Context and StatsInPeriod before rendering,
 * because detail_Format reads both and would fail on null.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using ReportFormat = BraneRix.ComponentModel.ReportFormat;
using Utils = BraneRix.PSGReportParts.Utils;
using DataDynamics.ActiveReports;
using System.Windows.Forms;
using BraneRix.UI.Forms;
using BraneRix.Statistics;
using BraneRix.ReportEngine;
using DataDynamics.ActiveReports.Document;
using System.Linq;


namespace BraneRix.PSGPTT
{
    public partial class PTTReportPart : ActiveReport, IReportPart, IReportPeriodsProvider, IDisposable
    {
        IReportContext _context;
        private StatsInPeriod _stats;

        public PTTReportPart()
        {
            // Controls must exist before the translation pass below can relabel them.
            InitializeComponent();

            // Only the controls of the detail band are passed, which is the one section this
            // report adds.
            Utils.UpdateTranslations(detail.Controls);
        }

        #region IReportPart Members

        public bool KeepWithNext
        {
            get { return false; }
        }

        private void detail_Format(object sender, EventArgs e)
        {            
            // With no loaded workspace, nothing is filled and every text box keeps the null text
            // set at design time.
            if (Context.Workspace != null && Context.Workspace.IsLoaded)
            {
                // Every figure below comes from the in-bed statistics of the period supplied
                // through StatsInPeriod.
                IStatistics stats = _stats.InBed;
                IMarkerStatistics drop;
                String text;

                // General drops

                drop = stats.Markers[FullTypes.PTT.PTTDrop].StartingInReference;
                pttDropsCount.Text = ReportFormat.Count(drop.Periods.Count);
                pttDropsIndex.Text = ReportFormat.Index(drop.Periods.CountPerHour, false);

                // Each relation setting falls back to 2.0 when the property is absent or is not
                // stored as a double.
                double ptt_apneaRelation = (Context.Properties.ValueExists("PTT.ApneaRelation", typeof(double)) ? (double)Context.Properties["PTT.ApneaRelation"] : 2.0);
                double ptt_desatRelation = (Context.Properties.ValueExists("PTT.DesatRelation", typeof(double)) ? (double)Context.Properties["PTT.DesatRelation"] : 2.0);
                double ptt_LMRelation = (Context.Properties.ValueExists("PTT.LimbMovementRelation", typeof(double)) ? (double)Context.Properties["PTT.LimbMovementRelation"] : 2.0);
                // Each event period is expanded by ten seconds, so drops falling just outside an
                // event still count as near it.
                Periods apnea = stats[Types.Apnea].Periods.Content.ExpandEach(TimeSpan.FromSeconds(10));
                Periods hypopnea = stats[Types.Hypopnea].Periods.Content.ExpandEach(TimeSpan.FromSeconds(10));
                Periods desat = stats[FullTypes.OxygenSaturation.Drop].Periods.Content.ExpandEach(TimeSpan.FromSeconds(10));
                Periods lm = stats[FullTypes.LimbMovement.Twitch].Periods.Content.ExpandEach(TimeSpan.FromSeconds(10));

                // PTT Drops near apneas
                                
                drop = stats.AsReference()[apnea].Markers[FullTypes.PTT.PTTDrop];
                // Drops are counted with the event windows as the reference, and the index is that
                // count per hour.
                pttDropsApneaCount.Text = ReportFormat.Count(drop.Periods.Count);
                pttDropsApneaIndex.Text = ReportFormat.Index(drop.Periods.CountPerHour, false);

                drop = stats.AsReference()[hypopnea].Markers[FullTypes.PTT.PTTDrop];
                pttDropsHypopneaCount.Text = ReportFormat.Count(drop.Periods.Count);
                pttDropsHypopneaIndex.Text = ReportFormat.Index(drop.Periods.CountPerHour, false);

                // PTT Drops near desaturations

                drop = stats.AsReference()[desat].Markers[FullTypes.PTT.PTTDrop];
                pttDropsDesaturationCount.Text = ReportFormat.Count(drop.Periods.Count);
                pttDropsDesaturationIndex.Text = ReportFormat.Index(drop.Periods.CountPerHour, false);

                // PTT Drops near Limb movements

                drop = stats[lm].Markers[FullTypes.PTT.PTTDrop];
                pttDropsLMCount.Text = ReportFormat.Count(drop.Periods.Count);
                pttDropsLMIndex.Text = ReportFormat.Index(drop.Periods.CountPerHour, false);

                // PTT information

                var PTTSignals = SignalUtility.GetPTTSignal(Context.Workspace);
                // Without a PTT signal the value boxes stay blank, while the drop counts above are
                // still filled.
                if (PTTSignals != null)
                {
                        
                    // Only samples above 50 and up to 100 enter these statistics, so 50 is
                    // excluded and 100 is kept; results are scaled by 1000 before formatting.
                    var PTTstats = stats.Signal(PTTSignals)[d => d > 50 && d <= 100];
                    _averagePTT.Text = ReportFormat.Value0(PTTstats.Average * 1000.0);
                    _minimumPTT.Text = ReportFormat.Value0(PTTstats.Min.Value * 1000.0);
                    _maximumPTT.Text = ReportFormat.Value0(PTTstats.Max.Value * 1000.0);
                    var periods = stats[FullTypes.PTT.PTTDrop].Signal(PTTSignals).All;
                    // maxpd starts at zero, so the maximum box is written only when some drop has
                    // a positive peak-to-peak size.
                    double maxpd = 0;
                    double tpd = 0;
                    int count = 0;
                    // For drops sized 0.004 and 0.006, this gives a maximum of 6 and an average of
                    // 5 after scaling.
                    foreach (var p in periods)
                    {
                        var xx = p.PeakToPeak;
                        if (xx > maxpd) maxpd = xx;
                        tpd += xx;
                        count++;
                    }
                    if (maxpd > 0)
                        _maximumPTTDrop.Text = ReportFormat.Value0(maxpd * 1000.0);
                    // The count check keeps the average from dividing by zero when there are no
                    // drops.
                    if(count > 0)
                        _averagePTTDrop.Text = ReportFormat.Value0(tpd *1000.0/ count);

                    // Applies the same sample range as the in-bed figures, restricted to supine
                    // time.
                    var PTTstatsSup = stats[FullTypes.Position.Supine].Signal(PTTSignals)[d => d > 50 && d <= 100];
                    _averagePTTSupine.Text = ReportFormat.Value0(PTTstatsSup.Average * 1000.0);
                    _minimumPTTSupine.Text = ReportFormat.Value0(PTTstatsSup.Min.Value * 1000.0);
                    _maximumPTTSupine.Text = ReportFormat.Value0(PTTstatsSup.Max.Value * 1000.0);
                    // Drops are taken within supine time, and the totals are reset so the in-bed
                    // drop sizes do not carry over.
                    periods = stats[FullTypes.Position.Supine][FullTypes.PTT.PTTDrop].Signal(PTTSignals).All;
                    maxpd = 0;
                    tpd = 0;
                    count = 0;
                    foreach (var p in periods)
                    {
                        var xx = p.PeakToPeak;
                        if (xx > maxpd) maxpd = xx;
                        tpd += xx;
                        count++;
                    }
                    if (maxpd > 0)
                        _maximumPTTDropSupine.Text = ReportFormat.Value0(maxpd * 1000.0);
                    if (count > 0)
                        _averagePTTDropSupine.Text = ReportFormat.Value0(tpd * 1000.0 / count);
                }
            }
        }

        #endregion

        #region IReportPeriodsProvider Members

        public StatsInPeriod StatsInPeriod
        {
            get { return _stats; }
            set { _stats = value; }
        }

        #endregion

        #region IReportPart Members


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

        #region IDisposable Members

        void IDisposable.Dispose()
        {
        }
        #endregion

        /// <summary>
        /// Frees the designer component container first, then lets ActiveReport release its own
        /// resources.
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
