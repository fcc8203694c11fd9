using System;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using ReportFormat = BraneRix.ComponentModel.ReportFormat;

namespace BraneRix.PSGReportParts
{
	/// <summary>
	/// Summary description for PSGSummarySubReport.
	/// </summary>
	public class PSGSummarySubReport : DataDynamics.ActiveReports.ActiveReport, IReportPart, BraneRix.ReportEngine.IReportPeriodsProvider
	{
		private DataDynamics.ActiveReports.Detail detail;
		private DataDynamics.ActiveReports.Label label1;
		private DataDynamics.ActiveReports.TextBox _tst;
		private DataDynamics.ActiveReports.Label label2;
		private DataDynamics.ActiveReports.TextBox _trt;
		private DataDynamics.ActiveReports.Label label3;
		private DataDynamics.ActiveReports.TextBox _sleepLatency;
		private DataDynamics.ActiveReports.Label label4;
		private DataDynamics.ActiveReports.TextBox _sleepLatencyToR;
		private DataDynamics.ActiveReports.Label label5;
		private DataDynamics.ActiveReports.TextBox _waso;
		private DataDynamics.ActiveReports.Label label6;
		private DataDynamics.ActiveReports.TextBox _sleepEfficiency;
		private DataDynamics.ActiveReports.TextBox _trtFmt;
		private DataDynamics.ActiveReports.TextBox _tstFmt;
		private DataDynamics.ActiveReports.Label _wakeDuration;
		private DataDynamics.ActiveReports.Label _n1Duration;
		private DataDynamics.ActiveReports.Label _n2Duration;
		private DataDynamics.ActiveReports.Label _n3Duration;
		private DataDynamics.ActiveReports.Label _wakePercentageTrt;
		private DataDynamics.ActiveReports.Label _remPercentageTrt;
		private DataDynamics.ActiveReports.Label _n1PercentageTrt;
		private DataDynamics.ActiveReports.Label _n2PercentageTrt;
		private DataDynamics.ActiveReports.Label _n3PercentageTrt;
		private DataDynamics.ActiveReports.Label _remPercentageTst;
		private DataDynamics.ActiveReports.Label _n1PercentageTst;
		private DataDynamics.ActiveReports.Label _n2PercentageTst;
		private DataDynamics.ActiveReports.Label _n3PercentageTst;
		private DataDynamics.ActiveReports.Label label7;
		private DataDynamics.ActiveReports.Label label13;
		private DataDynamics.ActiveReports.Label label14;
		private DataDynamics.ActiveReports.Label label15;
		private DataDynamics.ActiveReports.Label label16;
		private DataDynamics.ActiveReports.Label _remDuration;
		private DataDynamics.ActiveReports.Label label17;
		private DataDynamics.ActiveReports.Label label18;
		private DataDynamics.ActiveReports.Label label19;
		private DataDynamics.ActiveReports.Label label20;
		private DataDynamics.ActiveReports.TextBox _ah;
		private DataDynamics.ActiveReports.TextBox _a;
		private DataDynamics.ActiveReports.TextBox _oa;
		private DataDynamics.ActiveReports.TextBox _ma;
		private DataDynamics.ActiveReports.TextBox _ca;
		private DataDynamics.ActiveReports.TextBox _h;
		private DataDynamics.ActiveReports.TextBox _desat;
		private DataDynamics.ActiveReports.TextBox _arousal;
		private DataDynamics.ActiveReports.TextBox _rera;
		private DataDynamics.ActiveReports.Label label21;
		private DataDynamics.ActiveReports.Label label22;
		private DataDynamics.ActiveReports.Label label8;
		private DataDynamics.ActiveReports.Label label9;
		private DataDynamics.ActiveReports.Label label10;
		private DataDynamics.ActiveReports.TextBox _snoreDuration;
		private DataDynamics.ActiveReports.TextBox _snorePercentageTST;
		private DataDynamics.ActiveReports.Label label11;
		private DataDynamics.ActiveReports.TextBox _ahI;
		private DataDynamics.ActiveReports.TextBox _aI;
		private DataDynamics.ActiveReports.TextBox _oaI;
		private DataDynamics.ActiveReports.TextBox _maI;
		private DataDynamics.ActiveReports.TextBox _caI;
		private DataDynamics.ActiveReports.TextBox _hI;
		private DataDynamics.ActiveReports.TextBox _odi;
		private DataDynamics.ActiveReports.TextBox _reraI;
		private DataDynamics.ActiveReports.TextBox _arousalI;
		private DataDynamics.ActiveReports.Label label12;
		private DataDynamics.ActiveReports.TextBox _plm;
		private DataDynamics.ActiveReports.TextBox _plmI;
		private DataDynamics.ActiveReports.TextBox textBox17;
		private DataDynamics.ActiveReports.Label _csDuration;
		private DataDynamics.ActiveReports.Label _csPercentageTST;

		public PSGSummarySubReport()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

        #region IReportPart Members

        public IReportContext Context
        {
            get;
            set;
        }

        public bool KeepWithNext
        {
            get
            {
                return false;
            }
        }

        public BraneRix.Statistics.StatsInPeriod StatsInPeriod
        {
            get;
            set;
        }

        #endregion

        void OnFormat(object sender, EventArgs e)
        {
            if (Context == null || !Context.Workspace.IsLoaded || StatsInPeriod == null)
                return;

            RenderSleepStatistics();
            RenderSleepTimeStatistics();
            RenderRespiratoryStatistics();
        }

        void RenderRespiratoryStatistics()
        {
            Lorvitor.ComponentModel.IStatistics statistic = StatsInPeriod.InBed;

            _ah.Text = BraneRix.ComponentModel.ReportFormat.Count(statistic.Markers[(Lorvitor.ComponentModel.Expression)Lorvitor.ComponentModel.Types.Apnea | (Lorvitor.ComponentModel.Expression)Lorvitor.ComponentModel.Types.Hypopnea].Periods.Count);
            _ahI.Text = BraneRix.ComponentModel.ReportFormat.Index(statistic.Markers[(Lorvitor.ComponentModel.Expression)Lorvitor.ComponentModel.Types.Apnea | (Lorvitor.ComponentModel.Expression)Lorvitor.ComponentModel.Types.Hypopnea].Periods.CountPerHour, true);

            _a.Text = BraneRix.ComponentModel.ReportFormat.Count(statistic.Markers[Lorvitor.ComponentModel.Types.Apnea].Periods.Count);
            _aI.Text = BraneRix.ComponentModel.ReportFormat.Index(statistic.Markers[Lorvitor.ComponentModel.Types.Apnea].Periods.CountPerHour, true);

            _oa.Text = BraneRix.ComponentModel.ReportFormat.Count(statistic.Markers[Lorvitor.ComponentModel.FullTypes.Apnea.Obstructive].Periods.Count);
            _oaI.Text = BraneRix.ComponentModel.ReportFormat.Index(statistic.Markers[Lorvitor.ComponentModel.FullTypes.Apnea.Obstructive].Periods.CountPerHour, true);

            _ma.Text = BraneRix.ComponentModel.ReportFormat.Count(statistic.Markers[Lorvitor.ComponentModel.FullTypes.Apnea.Mixed].Periods.Count);
            _maI.Text = BraneRix.ComponentModel.ReportFormat.Index(statistic.Markers[Lorvitor.ComponentModel.FullTypes.Apnea.Mixed].Periods.CountPerHour, true);

            _ca.Text = BraneRix.ComponentModel.ReportFormat.Count(statistic.Markers[Lorvitor.ComponentModel.FullTypes.Apnea.Central].Periods.Count);
            _caI.Text = BraneRix.ComponentModel.ReportFormat.Index(statistic.Markers[Lorvitor.ComponentModel.FullTypes.Apnea.Central].Periods.CountPerHour, true);

            _h.Text = BraneRix.ComponentModel.ReportFormat.Count(statistic.Markers[Lorvitor.ComponentModel.Types.Hypopnea].Periods.Count);
            _hI.Text = BraneRix.ComponentModel.ReportFormat.Index(statistic.Markers[Lorvitor.ComponentModel.Types.Hypopnea].Periods.CountPerHour, true);

            _arousal.Text = BraneRix.ComponentModel.ReportFormat.Count(statistic.Markers[Lorvitor.ComponentModel.Types.Arousal].Periods.Count);
            _arousalI.Text = BraneRix.ComponentModel.ReportFormat.Index(statistic.Markers[Lorvitor.ComponentModel.Types.Arousal].Periods.CountPerHour, true);

            _rera.Text = BraneRix.ComponentModel.ReportFormat.Count(statistic.Markers[Lorvitor.ComponentModel.Types.RERA].Periods.Count);
            _reraI.Text = BraneRix.ComponentModel.ReportFormat.Index(statistic.Markers[Lorvitor.ComponentModel.Types.RERA].Periods.CountPerHour, true);

            _desat.Text = BraneRix.ComponentModel.ReportFormat.Count(statistic.Markers[Lorvitor.ComponentModel.FullTypes.OxygenSaturation.Drop].Periods.Count);
            _odi.Text = BraneRix.ComponentModel.ReportFormat.Index(statistic.Markers[Lorvitor.ComponentModel.FullTypes.OxygenSaturation.Drop].Periods.CountPerHour, true);

            _snoreDuration.Text = string.Format("{0}m", BraneRix.ComponentModel.ReportFormat.DurationMinutes(statistic.Markers[Lorvitor.ComponentModel.FullTypes.Snore.Train].Periods.TotalDuration));
            _snorePercentageTST.Text = string.Format("{0}% TST", BraneRix.ComponentModel.ReportFormat.PercentageCell(statistic.Markers[Lorvitor.ComponentModel.FullTypes.Snore.Train].Periods.DurationPercentage));

            _plm.Text = BraneRix.ComponentModel.ReportFormat.Count(statistic.Markers[Lorvitor.ComponentModel.FullTypes.LimbMovement.Periodic].Periods.Count);
            _plmI.Text = BraneRix.ComponentModel.ReportFormat.Index(statistic.Markers[Lorvitor.ComponentModel.FullTypes.LimbMovement.Periodic].Periods.CountPerHour, true);

            _csDuration.Text = string.Format("{0}m", BraneRix.ComponentModel.ReportFormat.DurationMinutes(statistic[Lorvitor.ComponentModel.Types.Sleep][!(Lorvitor.ComponentModel.Expression)Lorvitor.ComponentModel.FullTypes.Sleep.Wake].Markers[Lorvitor.ComponentModel.FullTypes.Breathing.CheyneStokes].Periods.TotalDuration));
            _csPercentageTST.Text = BraneRix.ComponentModel.ReportFormat.Percentage(statistic[Lorvitor.ComponentModel.Types.Sleep][!(Lorvitor.ComponentModel.Expression)Lorvitor.ComponentModel.FullTypes.Sleep.Wake].Markers[Lorvitor.ComponentModel.FullTypes.Breathing.CheyneStokes].Periods.DurationPercentage, true);
        }

        void RenderSleepStatistics()
        {
            BraneRix.ReportEngine.SleepStatistics stat = new BraneRix.ReportEngine.SleepStatistics(Context.Statistics);

            TimeSpan sleepDuration = stat.SleepDuration;
            if (sleepDuration > TimeSpan.Zero)
            {
                _tst.Text = string.Format("{0}m", BraneRix.ComponentModel.ReportFormat.DurationMinutes(stat.SleepDuration)); ;
                _tstFmt.Text = BraneRix.ComponentModel.ReportFormat.Duration(stat.SleepDuration);

                _trt.Text = string.Format("{0}m", BraneRix.ComponentModel.ReportFormat.DurationMinutes(stat.TotalScoringDuration));
                _trtFmt.Text = BraneRix.ComponentModel.ReportFormat.Duration(stat.TotalScoringDuration);

                _sleepLatency.Text = string.Format("{0}m", BraneRix.ComponentModel.ReportFormat.DurationMinutes(stat.LatencyDuration));
                _sleepLatencyToR.Text = string.Format("{0}m", BraneRix.ComponentModel.ReportFormat.DurationMinutes(stat.RemLatencyDuration));

                _waso.Text = string.Format("{0}m", BraneRix.ComponentModel.ReportFormat.DurationMinutes(stat.WakeTimeAfterSleepOnsetDuration));
                _sleepEfficiency.Text = BraneRix.ComponentModel.ReportFormat.Percentage(stat.SleepEfficiency, true);
            }
        }

        void RenderSleepTimeStatistics()
        {
            BraneRix.ReportEngine.SleepStatistics stat = new BraneRix.ReportEngine.SleepStatistics(Context.Statistics);

            _wakeDuration.Text = string.Format("{0}m", BraneRix.ComponentModel.ReportFormat.DurationMinutes(stat.GetDuration(Lorvitor.ComponentModel.FullTypes.Sleep.Wake)));
            _remDuration.Text = string.Format("{0}m", BraneRix.ComponentModel.ReportFormat.DurationMinutes(stat.GetDuration(Lorvitor.ComponentModel.FullTypes.Sleep.REM)));
            _n1Duration.Text = string.Format("{0}m", BraneRix.ComponentModel.ReportFormat.DurationMinutes(stat.GetDuration(Lorvitor.ComponentModel.FullTypes.Sleep.N1)));
            _n2Duration.Text = string.Format("{0}m", BraneRix.ComponentModel.ReportFormat.DurationMinutes(stat.GetDuration(Lorvitor.ComponentModel.FullTypes.Sleep.N2)));
            _n3Duration.Text = string.Format("{0}m", BraneRix.ComponentModel.ReportFormat.DurationMinutes(stat.GetDuration(Lorvitor.ComponentModel.FullTypes.Sleep.N3)));

            _wakePercentageTrt.Text = string.Format("{0}% TRT", BraneRix.ComponentModel.ReportFormat.PercentageCell(stat.GetPercentageTRT(Lorvitor.ComponentModel.FullTypes.Sleep.Wake)));
            _remPercentageTrt.Text = string.Format("{0}% TRT", BraneRix.ComponentModel.ReportFormat.PercentageCell(stat.GetPercentageTRT(Lorvitor.ComponentModel.FullTypes.Sleep.REM)));
            _n1PercentageTrt.Text = string.Format("{0}% TRT", BraneRix.ComponentModel.ReportFormat.PercentageCell(stat.GetPercentageTRT(Lorvitor.ComponentModel.FullTypes.Sleep.N1)));
            _n2PercentageTrt.Text = string.Format("{0}% TRT", BraneRix.ComponentModel.ReportFormat.PercentageCell(stat.GetPercentageTRT(Lorvitor.ComponentModel.FullTypes.Sleep.N2)));
            _n3PercentageTrt.Text = string.Format("{0}% TRT", BraneRix.ComponentModel.ReportFormat.PercentageCell(stat.GetPercentageTRT(Lorvitor.ComponentModel.FullTypes.Sleep.N3)));

            _remPercentageTst.Text = string.Format("{0}% TST", BraneRix.ComponentModel.ReportFormat.PercentageCell(stat.GetPercentageTST(Lorvitor.ComponentModel.FullTypes.Sleep.REM)));
            _n1PercentageTst.Text = string.Format("{0}% TST", BraneRix.ComponentModel.ReportFormat.PercentageCell(stat.GetPercentageTST(Lorvitor.ComponentModel.FullTypes.Sleep.N1)));
            _n2PercentageTst.Text = string.Format("{0}% TST", BraneRix.ComponentModel.ReportFormat.PercentageCell(stat.GetPercentageTST(Lorvitor.ComponentModel.FullTypes.Sleep.N2)));
            _n3PercentageTst.Text = string.Format("{0}% TST", BraneRix.ComponentModel.ReportFormat.PercentageCell(stat.GetPercentageTST(Lorvitor.ComponentModel.FullTypes.Sleep.N3)));
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		#region ActiveReport Designer generated code
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PSGSummarySubReport));
			this.detail = new DataDynamics.ActiveReports.Detail();
			this.label1 = new DataDynamics.ActiveReports.Label();
			this._tst = new DataDynamics.ActiveReports.TextBox();
			this.label2 = new DataDynamics.ActiveReports.Label();
			this._trt = new DataDynamics.ActiveReports.TextBox();
			this.label3 = new DataDynamics.ActiveReports.Label();
			this._sleepLatency = new DataDynamics.ActiveReports.TextBox();
			this.label4 = new DataDynamics.ActiveReports.Label();
			this._sleepLatencyToR = new DataDynamics.ActiveReports.TextBox();
			this.label5 = new DataDynamics.ActiveReports.Label();
			this._waso = new DataDynamics.ActiveReports.TextBox();
			this.label6 = new DataDynamics.ActiveReports.Label();
			this._sleepEfficiency = new DataDynamics.ActiveReports.TextBox();
			this._trtFmt = new DataDynamics.ActiveReports.TextBox();
			this._tstFmt = new DataDynamics.ActiveReports.TextBox();
			this._wakeDuration = new DataDynamics.ActiveReports.Label();
			this._remDuration = new DataDynamics.ActiveReports.Label();
			this._n1Duration = new DataDynamics.ActiveReports.Label();
			this._n2Duration = new DataDynamics.ActiveReports.Label();
			this._n3Duration = new DataDynamics.ActiveReports.Label();
			this._wakePercentageTrt = new DataDynamics.ActiveReports.Label();
			this._remPercentageTrt = new DataDynamics.ActiveReports.Label();
			this._n1PercentageTrt = new DataDynamics.ActiveReports.Label();
			this._n2PercentageTrt = new DataDynamics.ActiveReports.Label();
			this._n3PercentageTrt = new DataDynamics.ActiveReports.Label();
			this._remPercentageTst = new DataDynamics.ActiveReports.Label();
			this._n1PercentageTst = new DataDynamics.ActiveReports.Label();
			this._n2PercentageTst = new DataDynamics.ActiveReports.Label();
			this._n3PercentageTst = new DataDynamics.ActiveReports.Label();
			this.label7 = new DataDynamics.ActiveReports.Label();
			this.label13 = new DataDynamics.ActiveReports.Label();
			this.label14 = new DataDynamics.ActiveReports.Label();
			this.label15 = new DataDynamics.ActiveReports.Label();
			this.label16 = new DataDynamics.ActiveReports.Label();
			this.label17 = new DataDynamics.ActiveReports.Label();
			this.label18 = new DataDynamics.ActiveReports.Label();
			this.label19 = new DataDynamics.ActiveReports.Label();
			this.label20 = new DataDynamics.ActiveReports.Label();
			this._ah = new DataDynamics.ActiveReports.TextBox();
			this._a = new DataDynamics.ActiveReports.TextBox();
			this._oa = new DataDynamics.ActiveReports.TextBox();
			this._ma = new DataDynamics.ActiveReports.TextBox();
			this._ca = new DataDynamics.ActiveReports.TextBox();
			this._h = new DataDynamics.ActiveReports.TextBox();
			this._desat = new DataDynamics.ActiveReports.TextBox();
			this._arousal = new DataDynamics.ActiveReports.TextBox();
			this._rera = new DataDynamics.ActiveReports.TextBox();
			this.label21 = new DataDynamics.ActiveReports.Label();
			this.label22 = new DataDynamics.ActiveReports.Label();
			this.label8 = new DataDynamics.ActiveReports.Label();
			this.label9 = new DataDynamics.ActiveReports.Label();
			this.label10 = new DataDynamics.ActiveReports.Label();
			this._snoreDuration = new DataDynamics.ActiveReports.TextBox();
			this._snorePercentageTST = new DataDynamics.ActiveReports.TextBox();
			this.label11 = new DataDynamics.ActiveReports.Label();
			this._ahI = new DataDynamics.ActiveReports.TextBox();
			this._aI = new DataDynamics.ActiveReports.TextBox();
			this._oaI = new DataDynamics.ActiveReports.TextBox();
			this._maI = new DataDynamics.ActiveReports.TextBox();
			this._caI = new DataDynamics.ActiveReports.TextBox();
			this._hI = new DataDynamics.ActiveReports.TextBox();
			this._odi = new DataDynamics.ActiveReports.TextBox();
			this._reraI = new DataDynamics.ActiveReports.TextBox();
			this._arousalI = new DataDynamics.ActiveReports.TextBox();
			this.label12 = new DataDynamics.ActiveReports.Label();
			this._plm = new DataDynamics.ActiveReports.TextBox();
			this._plmI = new DataDynamics.ActiveReports.TextBox();
			this.textBox17 = new DataDynamics.ActiveReports.TextBox();
			this._csDuration = new DataDynamics.ActiveReports.Label();
			this._csPercentageTST = new DataDynamics.ActiveReports.Label();
			((System.ComponentModel.ISupportInitialize)(this.label1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._tst)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._trt)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._sleepLatency)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._sleepLatencyToR)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._waso)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._sleepEfficiency)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._trtFmt)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._tstFmt)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._wakeDuration)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._remDuration)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._n1Duration)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._n2Duration)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._n3Duration)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._wakePercentageTrt)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._remPercentageTrt)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._n1PercentageTrt)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._n2PercentageTrt)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._n3PercentageTrt)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._remPercentageTst)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._n1PercentageTst)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._n2PercentageTst)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._n3PercentageTst)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label13)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label14)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label15)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label16)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label17)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label18)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label19)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label20)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._ah)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._a)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._oa)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._ma)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._ca)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._h)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._desat)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._arousal)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._rera)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label21)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label22)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label8)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label9)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label10)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._snoreDuration)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._snorePercentageTST)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label11)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._ahI)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._aI)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._oaI)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._maI)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._caI)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._hI)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._odi)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._reraI)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._arousalI)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label12)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._plm)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._plmI)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textBox17)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._csDuration)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._csPercentageTST)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			// 
			// detail
			// 
			this.detail.ColumnSpacing = 0F;
			this.detail.Controls.AddRange(new DataDynamics.ActiveReports.ARControl[] {
            this.label1,
            this._tst,
            this.label2,
            this._trt,
            this.label3,
            this._sleepLatency,
            this.label4,
            this._sleepLatencyToR,
            this.label5,
            this._waso,
            this.label6,
            this._sleepEfficiency,
            this._trtFmt,
            this._tstFmt,
            this._wakeDuration,
            this._remDuration,
            this._n1Duration,
            this._n2Duration,
            this._n3Duration,
            this._wakePercentageTrt,
            this._remPercentageTrt,
            this._n1PercentageTrt,
            this._n2PercentageTrt,
            this._n3PercentageTrt,
            this._remPercentageTst,
            this._n1PercentageTst,
            this._n2PercentageTst,
            this._n3PercentageTst,
            this.label7,
            this.label13,
            this.label14,
            this.label15,
            this.label16,
            this.label17,
            this.label18,
            this.label19,
            this.label20,
            this._ah,
            this._a,
            this._oa,
            this._ma,
            this._ca,
            this._h,
            this._desat,
            this._arousal,
            this._rera,
            this.label21,
            this.label22,
            this.label8,
            this.label9,
            this.label10,
            this._snoreDuration,
            this._snorePercentageTST,
            this.label11,
            this._ahI,
            this._aI,
            this._oaI,
            this._maI,
            this._caI,
            this._hI,
            this._odi,
            this._reraI,
            this._arousalI,
            this.label12,
            this._plm,
            this._plmI,
            this.textBox17,
            this._csDuration,
            this._csPercentageTST});
			this.detail.Height = 3.452528F;
			this.detail.Name = "detail";
			this.detail.Format += new System.EventHandler(this.OnFormat);
			// 
			// label1
			// 
			this.label1.Height = 0.188F;
            this.label1.HyperLink = null;
			this.label1.Left = 0.052F;
			this.label1.MultiLine = false;
			this.label1.Name = "label1";
			this.label1.Style = "white-space: nowrap";
			this.label1.Text = "Total Sleep Time (TST):";
			this.label1.Top = 0.554F;
			this.label1.Width = 1.8F;
			// 
			// _tst
			// 
			this._tst.Height = 0.188F;
			this._tst.Left = 1.852F;
			this._tst.Name = "_tst";
			this._tst.Style = "text-align: center";
			this._tst.Text = "-";
			this._tst.Top = 0.5510001F;
			this._tst.Width = 0.698F;
			// 
			// label2
			// 
			this.label2.Height = 0.188F;
            this.label2.HyperLink = null;
			this.label2.Left = 0.052F;
			this.label2.MultiLine = false;
			this.label2.Name = "label2";
			this.label2.Style = "white-space: nowrap";
			this.label2.Text = "Total Recording Time (TRT):";
			this.label2.Top = 0.325F;
			this.label2.Width = 1.8F;
			// 
			// _trt
			// 
			this._trt.Height = 0.188F;
			this._trt.Left = 1.852F;
			this._trt.Name = "_trt";
			this._trt.Style = "text-align: center";
			this._trt.Text = "-";
			this._trt.Top = 0.325F;
			this._trt.Width = 0.698F;
			// 
			// label3
			// 
			this.label3.Height = 0.188F;
            this.label3.HyperLink = null;
			this.label3.Left = 0.052F;
			this.label3.MultiLine = false;
			this.label3.Name = "label3";
			this.label3.Style = "white-space: nowrap";
			this.label3.Text = "Sleep Latency (SL):";
			this.label3.Top = 0.994F;
			this.label3.Width = 1.8F;
			// 
			// _sleepLatency
			// 
			this._sleepLatency.Height = 0.1875F;
			this._sleepLatency.Left = 1.852F;
			this._sleepLatency.Name = "_sleepLatency";
			this._sleepLatency.Style = "text-align: center";
			this._sleepLatency.Text = "-";
			this._sleepLatency.Top = 0.994F;
			this._sleepLatency.Width = 0.7F;
			// 
			// label4
			// 
			this.label4.Height = 0.188F;
            this.label4.HyperLink = null;
			this.label4.Left = 0.052F;
			this.label4.MultiLine = false;
			this.label4.Name = "label4";
			this.label4.Style = "white-space: nowrap";
			this.label4.Text = "Stage R Latency:";
			this.label4.Top = 1.224F;
			this.label4.Width = 1.8F;
			// 
			// _sleepLatencyToR
			// 
			this._sleepLatencyToR.Height = 0.1875F;
			this._sleepLatencyToR.Left = 1.851F;
			this._sleepLatencyToR.Name = "_sleepLatencyToR";
			this._sleepLatencyToR.Style = "text-align: center";
			this._sleepLatencyToR.Text = "-";
			this._sleepLatencyToR.Top = 1.224F;
			this._sleepLatencyToR.Width = 0.6989987F;
			// 
			// label5
			// 
			this.label5.Height = 0.365F;
            this.label5.HyperLink = null;
			this.label5.Left = 0.052F;
			this.label5.Name = "label5";
			this.label5.Style = "white-space: inherit";
			this.label5.Text = "Wake after sleep onset (WASO):";
			this.label5.Top = 1.462F;
			this.label5.Width = 1.8F;
			// 
			// _waso
			// 
			this._waso.Height = 0.188F;
			this._waso.Left = 1.851F;
			this._waso.Name = "_waso";
			this._waso.Style = "text-align: center";
			this._waso.Text = "-";
			this._waso.Top = 1.462F;
			this._waso.Width = 0.701F;
			// 
			// label6
			// 
			this.label6.Height = 0.188F;
            this.label6.HyperLink = null;
			this.label6.Left = 0.052F;
			this.label6.MultiLine = false;
			this.label6.Name = "label6";
			this.label6.Style = "white-space: nowrap";
			this.label6.Text = "Sleep Efficiency:";
			this.label6.Top = 0.774F;
			this.label6.Width = 1.8F;
			// 
			// _sleepEfficiency
			// 
			this._sleepEfficiency.Height = 0.1875F;
			this._sleepEfficiency.Left = 1.852F;
			this._sleepEfficiency.Name = "_sleepEfficiency";
			this._sleepEfficiency.Style = "text-align: center";
			this._sleepEfficiency.Text = "-";
			this._sleepEfficiency.Top = 0.774F;
			this._sleepEfficiency.Width = 0.698F;
			// 
			// _trtFmt
			// 
			this._trtFmt.Height = 0.188F;
			this._trtFmt.Left = 2.552F;
			this._trtFmt.Name = "_trtFmt";
			this._trtFmt.Style = "text-align: center";
			this._trtFmt.Text = "-";
			this._trtFmt.Top = 0.325F;
			this._trtFmt.Width = 1F;
			// 
			// _tstFmt
			// 
			this._tstFmt.Height = 0.188F;
			this._tstFmt.Left = 2.552F;
			this._tstFmt.Name = "_tstFmt";
			this._tstFmt.Style = "text-align: center";
			this._tstFmt.Text = "-";
			this._tstFmt.Top = 0.5510001F;
			this._tstFmt.Width = 1F;
			// 
			// _wakeDuration
			// 
			this._wakeDuration.Height = 0.1879999F;
            this._wakeDuration.HyperLink = null;
			this._wakeDuration.Left = 1.06F;
			this._wakeDuration.Name = "_wakeDuration";
			this._wakeDuration.Style = "text-align: right";
			this._wakeDuration.Text = "";
			this._wakeDuration.Top = 1.893F;
			this._wakeDuration.Width = 0.702F;
			// 
			// _remDuration
			// 
			this._remDuration.Height = 0.19F;
            this._remDuration.HyperLink = null;
			this._remDuration.Left = 1.06F;
			this._remDuration.Name = "_remDuration";
			this._remDuration.Style = "text-align: right";
			this._remDuration.Text = "";
			this._remDuration.Top = 2.133F;
			this._remDuration.Width = 0.7F;
			// 
			// _n1Duration
			// 
			this._n1Duration.Height = 0.19F;
            this._n1Duration.HyperLink = null;
			this._n1Duration.Left = 1.06F;
			this._n1Duration.Name = "_n1Duration";
			this._n1Duration.Style = "text-align: right";
			this._n1Duration.Text = "";
			this._n1Duration.Top = 2.364F;
			this._n1Duration.Width = 0.7F;
			// 
			// _n2Duration
			// 
			this._n2Duration.Height = 0.19F;
            this._n2Duration.HyperLink = null;
			this._n2Duration.Left = 1.06F;
			this._n2Duration.Name = "_n2Duration";
			this._n2Duration.Style = "text-align: right";
			this._n2Duration.Text = "";
			this._n2Duration.Top = 2.594F;
			this._n2Duration.Width = 0.695F;
			// 
			// _n3Duration
			// 
			this._n3Duration.Height = 0.19F;
            this._n3Duration.HyperLink = null;
			this._n3Duration.Left = 1.06F;
			this._n3Duration.Name = "_n3Duration";
			this._n3Duration.Style = "text-align: right";
			this._n3Duration.Text = "";
			this._n3Duration.Top = 2.824F;
			this._n3Duration.Width = 0.7F;
			// 
			// _wakePercentageTrt
			// 
			this._wakePercentageTrt.Height = 0.19F;
            this._wakePercentageTrt.HyperLink = null;
			this._wakePercentageTrt.Left = 1.76F;
			this._wakePercentageTrt.Name = "_wakePercentageTrt";
			this._wakePercentageTrt.Style = "text-align: right";
			this._wakePercentageTrt.Text = "";
			this._wakePercentageTrt.Top = 1.893F;
			this._wakePercentageTrt.Width = 0.8850002F;
			// 
			// _remPercentageTrt
			// 
			this._remPercentageTrt.Height = 0.19F;
            this._remPercentageTrt.HyperLink = null;
			this._remPercentageTrt.Left = 1.76F;
			this._remPercentageTrt.Name = "_remPercentageTrt";
			this._remPercentageTrt.Style = "text-align: right";
			this._remPercentageTrt.Text = "";
			this._remPercentageTrt.Top = 2.133F;
			this._remPercentageTrt.Width = 0.8850002F;
			// 
			// _n1PercentageTrt
			// 
			this._n1PercentageTrt.Height = 0.19F;
            this._n1PercentageTrt.HyperLink = null;
			this._n1PercentageTrt.Left = 1.762F;
			this._n1PercentageTrt.Name = "_n1PercentageTrt";
			this._n1PercentageTrt.Style = "text-align: right";
			this._n1PercentageTrt.Text = "";
			this._n1PercentageTrt.Top = 2.364F;
			this._n1PercentageTrt.Width = 0.8829999F;
			// 
			// _n2PercentageTrt
			// 
			this._n2PercentageTrt.Height = 0.19F;
            this._n2PercentageTrt.HyperLink = null;
			this._n2PercentageTrt.Left = 1.76F;
			this._n2PercentageTrt.Name = "_n2PercentageTrt";
			this._n2PercentageTrt.Style = "text-align: right";
			this._n2PercentageTrt.Text = "";
			this._n2PercentageTrt.Top = 2.592F;
			this._n2PercentageTrt.Width = 0.8830001F;
			// 
			// _n3PercentageTrt
			// 
			this._n3PercentageTrt.Height = 0.19F;
            this._n3PercentageTrt.HyperLink = null;
			this._n3PercentageTrt.Left = 1.762F;
			this._n3PercentageTrt.Name = "_n3PercentageTrt";
			this._n3PercentageTrt.Style = "text-align: right";
			this._n3PercentageTrt.Text = "";
			this._n3PercentageTrt.Top = 2.824F;
			this._n3PercentageTrt.Width = 0.8829999F;
			// 
			// _remPercentageTst
			// 
			this._remPercentageTst.Height = 0.19F;
            this._remPercentageTst.HyperLink = null;
			this._remPercentageTst.Left = 2.645F;
			this._remPercentageTst.Name = "_remPercentageTst";
			this._remPercentageTst.Style = "text-align: right";
			this._remPercentageTst.Text = "";
			this._remPercentageTst.Top = 2.133F;
			this._remPercentageTst.Width = 0.885F;
			// 
			// _n1PercentageTst
			// 
			this._n1PercentageTst.Height = 0.19F;
            this._n1PercentageTst.HyperLink = null;
			this._n1PercentageTst.Left = 2.645F;
			this._n1PercentageTst.Name = "_n1PercentageTst";
			this._n1PercentageTst.Style = "text-align: right";
			this._n1PercentageTst.Text = "";
			this._n1PercentageTst.Top = 2.364F;
			this._n1PercentageTst.Width = 0.885F;
			// 
			// _n2PercentageTst
			// 
			this._n2PercentageTst.Height = 0.19F;
            this._n2PercentageTst.HyperLink = null;
			this._n2PercentageTst.Left = 2.645F;
			this._n2PercentageTst.Name = "_n2PercentageTst";
			this._n2PercentageTst.Style = "text-align: right";
			this._n2PercentageTst.Text = "";
			this._n2PercentageTst.Top = 2.592F;
			this._n2PercentageTst.Width = 0.8849998F;
			// 
			// _n3PercentageTst
			// 
			this._n3PercentageTst.Height = 0.19F;
            this._n3PercentageTst.HyperLink = null;
			this._n3PercentageTst.Left = 2.645F;
			this._n3PercentageTst.Name = "_n3PercentageTst";
			this._n3PercentageTst.Style = "text-align: right";
			this._n3PercentageTst.Text = "";
			this._n3PercentageTst.Top = 2.824F;
			this._n3PercentageTst.Width = 0.8849998F;
			// 
			// label7
			// 
			this.label7.Height = 0.188F;
            this.label7.HyperLink = null;
			this.label7.Left = 4.048F;
			this.label7.MultiLine = false;
			this.label7.Name = "label7";
			this.label7.Style = "white-space: nowrap";
			this.label7.Text = "Apnea + Hypopnea:";
			this.label7.Top = 0.325F;
			this.label7.Width = 1.741F;
			// 
			// label13
			// 
			this.label13.Height = 0.1875F;
            this.label13.HyperLink = null;
			this.label13.Left = 4.048F;
			this.label13.MultiLine = false;
			this.label13.Name = "label13";
			this.label13.Style = "white-space: nowrap";
			this.label13.Text = "Apnea:";
			this.label13.Top = 0.5510001F;
			this.label13.Width = 1.741F;
			// 
			// label14
			// 
			this.label14.Height = 0.1875F;
            this.label14.HyperLink = null;
			this.label14.Left = 4.236001F;
			this.label14.MultiLine = false;
			this.label14.Name = "label14";
			this.label14.Style = "white-space: nowrap";
			this.label14.Text = "Obstructive Apnea:";
			this.label14.Top = 0.774F;
			this.label14.Width = 1.553F;
			// 
			// label15
			// 
			this.label15.Height = 0.1875F;
            this.label15.HyperLink = null;
			this.label15.Left = 4.236001F;
			this.label15.MultiLine = false;
			this.label15.Name = "label15";
			this.label15.Style = "white-space: nowrap";
			this.label15.Text = "Mixed Apnea:";
			this.label15.Top = 0.994F;
			this.label15.Width = 1.553F;
			// 
			// label16
			// 
			this.label16.Height = 0.1875F;
            this.label16.HyperLink = null;
			this.label16.Left = 4.236001F;
			this.label16.MultiLine = false;
			this.label16.Name = "label16";
			this.label16.Style = "white-space: nowrap";
			this.label16.Text = "Central Apnea:";
			this.label16.Top = 1.224F;
			this.label16.Width = 1.553F;
			// 
			// label17
			// 
			this.label17.Height = 0.1875F;
            this.label17.HyperLink = null;
			this.label17.Left = 4.048F;
			this.label17.MultiLine = false;
			this.label17.Name = "label17";
			this.label17.Style = "white-space: nowrap";
			this.label17.Text = "Hypopnea:";
			this.label17.Top = 1.462F;
			this.label17.Width = 1.741F;
			// 
			// label18
			// 
			this.label18.Height = 0.1875F;
            this.label18.HyperLink = null;
			this.label18.Left = 4.048F;
			this.label18.MultiLine = false;
			this.label18.Name = "label18";
			this.label18.Style = "white-space: nowrap";
			this.label18.Text = "Oxygen Desaturation (OD):";
			this.label18.Top = 1.703F;
			this.label18.Width = 1.741F;
			// 
			// label19
			// 
			this.label19.Height = 0.1875F;
            this.label19.HyperLink = null;
			this.label19.Left = 4.048F;
			this.label19.MultiLine = false;
			this.label19.Name = "label19";
			this.label19.Style = "white-space: nowrap";
			this.label19.Text = "Arousal:";
			this.label19.Top = 1.933F;
			this.label19.Width = 1.741F;
			// 
			// label20
			// 
			this.label20.Height = 0.365F;
            this.label20.HyperLink = null;
			this.label20.Left = 4.048F;
			this.label20.Name = "label20";
			this.label20.Style = "white-space: inherit";
			this.label20.Text = "Respiratory Effort Related Arousal (RERA):";
			this.label20.Top = 2.173F;
			this.label20.Width = 1.741F;
			// 
			// _ah
			// 
			this._ah.Height = 0.188F;
			this._ah.Left = 5.789001F;
			this._ah.Name = "_ah";
			this._ah.Style = "text-align: center";
			this._ah.Text = "-";
			this._ah.Top = 0.325F;
			this._ah.Width = 0.698F;
			// 
			// _a
			// 
			this._a.Height = 0.188F;
			this._a.Left = 5.789001F;
			this._a.Name = "_a";
			this._a.Style = "text-align: center";
			this._a.Text = "-";
			this._a.Top = 0.5535001F;
			this._a.Width = 0.698F;
			// 
			// _oa
			// 
			this._oa.Height = 0.188F;
			this._oa.Left = 5.789001F;
			this._oa.Name = "_oa";
			this._oa.Style = "text-align: center";
			this._oa.Text = "-";
			this._oa.Top = 0.774F;
			this._oa.Width = 0.698F;
			// 
			// _ma
			// 
			this._ma.Height = 0.188F;
			this._ma.Left = 5.789001F;
			this._ma.Name = "_ma";
			this._ma.Style = "text-align: center";
			this._ma.Text = "-";
			this._ma.Top = 0.994F;
			this._ma.Width = 0.698F;
			// 
			// _ca
			// 
			this._ca.Height = 0.188F;
			this._ca.Left = 5.789001F;
			this._ca.Name = "_ca";
			this._ca.Style = "text-align: center";
			this._ca.Text = "-";
			this._ca.Top = 1.224F;
			this._ca.Width = 0.698F;
			// 
			// _h
			// 
			this._h.Height = 0.188F;
			this._h.Left = 5.789001F;
			this._h.Name = "_h";
			this._h.Style = "text-align: center";
			this._h.Text = "-";
			this._h.Top = 1.462F;
			this._h.Width = 0.698F;
			// 
			// _desat
			// 
			this._desat.Height = 0.188F;
			this._desat.Left = 5.789001F;
			this._desat.Name = "_desat";
			this._desat.Style = "text-align: center";
			this._desat.Text = "-";
			this._desat.Top = 1.703F;
			this._desat.Width = 0.698F;
			// 
			// _arousal
			// 
			this._arousal.Height = 0.188F;
			this._arousal.Left = 5.789001F;
			this._arousal.Name = "_arousal";
			this._arousal.Style = "text-align: center";
			this._arousal.Text = "-";
			this._arousal.Top = 1.933F;
			this._arousal.Width = 0.698F;
			// 
			// _rera
			// 
			this._rera.Height = 0.188F;
			this._rera.Left = 5.789001F;
			this._rera.Name = "_rera";
			this._rera.Style = "text-align: center";
			this._rera.Text = "-";
			this._rera.Top = 2.173F;
			this._rera.Width = 0.698F;
			// 
			// label21
			// 
			this.label21.Height = 0.188F;
            this.label21.HyperLink = null;
			this.label21.Left = 0.052F;
			this.label21.MultiLine = false;
			this.label21.Name = "label21";
			this.label21.Style = "white-space: nowrap";
			this.label21.Text = "Wake:";
			this.label21.Top = 1.893F;
			this.label21.Width = 1.008F;
			// 
			// label22
			// 
			this.label22.Height = 0.188F;
            this.label22.HyperLink = null;
			this.label22.Left = 0.052F;
			this.label22.MultiLine = false;
			this.label22.Name = "label22";
			this.label22.Style = "white-space: nowrap";
			this.label22.Text = "REM:";
			this.label22.Top = 2.133F;
			this.label22.Width = 1.008F;
			// 
			// label8
			// 
			this.label8.Height = 0.188F;
            this.label8.HyperLink = null;
			this.label8.Left = 0.052F;
			this.label8.MultiLine = false;
			this.label8.Name = "label8";
			this.label8.Style = "white-space: nowrap";
			this.label8.Text = "N1:";
			this.label8.Top = 2.3635F;
			this.label8.Width = 1.008F;
			// 
			// label9
			// 
			this.label9.Height = 0.188F;
            this.label9.HyperLink = null;
			this.label9.Left = 0.052F;
			this.label9.MultiLine = false;
			this.label9.Name = "label9";
			this.label9.Style = "white-space: nowrap";
			this.label9.Text = "N2:";
			this.label9.Top = 2.594F;
			this.label9.Width = 1.008F;
			// 
			// label10
			// 
			this.label10.Height = 0.188F;
            this.label10.HyperLink = null;
			this.label10.Left = 0.052F;
			this.label10.MultiLine = false;
			this.label10.Name = "label10";
			this.label10.Style = "white-space: nowrap";
			this.label10.Text = "N3:";
			this.label10.Top = 2.8245F;
			this.label10.Width = 1.008F;
			// 
			// _snoreDuration
			// 
			this._snoreDuration.Height = 0.188F;
			this._snoreDuration.Left = 5.789001F;
			this._snoreDuration.Name = "_snoreDuration";
			this._snoreDuration.Style = "text-align: center";
			this._snoreDuration.Text = "-";
			this._snoreDuration.Top = 2.594F;
			this._snoreDuration.Width = 0.698F;
			// 
			// _snorePercentageTST
			// 
			this._snorePercentageTST.Height = 0.188F;
			this._snorePercentageTST.Left = 6.487F;
			this._snorePercentageTST.Name = "_snorePercentageTST";
			this._snorePercentageTST.Style = "text-align: center";
			this._snorePercentageTST.Text = "-";
			this._snorePercentageTST.Top = 2.59F;
			this._snorePercentageTST.Width = 1.02F;
			// 
			// label11
			// 
			this.label11.Height = 0.1875F;
            this.label11.HyperLink = null;
			this.label11.Left = 4.048F;
			this.label11.MultiLine = false;
			this.label11.Name = "label11";
			this.label11.Style = "white-space: nowrap";
			this.label11.Text = "Snore Duration:";
			this.label11.Top = 2.591F;
			this.label11.Width = 1.741F;
			// 
			// _ahI
			// 
			this._ahI.Height = 0.188F;
			this._ahI.Left = 6.487F;
			this._ahI.Name = "_ahI";
			this._ahI.Style = "text-align: center";
			this._ahI.Text = "-";
			this._ahI.Top = 0.325F;
			this._ahI.Width = 1.02F;
			// 
			// _aI
			// 
			this._aI.Height = 0.188F;
			this._aI.Left = 6.487F;
			this._aI.Name = "_aI";
			this._aI.Style = "text-align: center";
			this._aI.Text = "-";
			this._aI.Top = 0.5555F;
			this._aI.Width = 1.02F;
			// 
			// _oaI
			// 
			this._oaI.Height = 0.188F;
			this._oaI.Left = 6.487F;
			this._oaI.Name = "_oaI";
			this._oaI.Style = "text-align: center";
			this._oaI.Text = "-";
			this._oaI.Top = 0.7730001F;
			this._oaI.Width = 1.02F;
			// 
			// _maI
			// 
			this._maI.Height = 0.188F;
			this._maI.Left = 6.487F;
			this._maI.Name = "_maI";
			this._maI.Style = "text-align: center";
			this._maI.Text = "-";
			this._maI.Top = 0.994F;
			this._maI.Width = 1.02F;
			// 
			// _caI
			// 
			this._caI.Height = 0.188F;
			this._caI.Left = 6.487F;
			this._caI.Name = "_caI";
			this._caI.Style = "text-align: center";
			this._caI.Text = "-";
			this._caI.Top = 1.2245F;
			this._caI.Width = 1.02F;
			// 
			// _hI
			// 
			this._hI.Height = 0.188F;
			this._hI.Left = 6.487F;
			this._hI.Name = "_hI";
			this._hI.Style = "text-align: center";
			this._hI.Text = "-";
			this._hI.Top = 1.462F;
			this._hI.Width = 1.02F;
			// 
			// _odi
			// 
			this._odi.Height = 0.188F;
			this._odi.Left = 6.487F;
			this._odi.Name = "_odi";
			this._odi.Style = "text-align: center";
			this._odi.Text = "-";
			this._odi.Top = 1.703F;
			this._odi.Width = 1.02F;
			// 
			// _reraI
			// 
			this._reraI.Height = 0.188F;
			this._reraI.Left = 6.487F;
			this._reraI.Name = "_reraI";
			this._reraI.Style = "text-align: center";
			this._reraI.Text = "-";
			this._reraI.Top = 2.173F;
			this._reraI.Width = 1.02F;
			// 
			// _arousalI
			// 
			this._arousalI.Height = 0.188F;
			this._arousalI.Left = 6.487F;
			this._arousalI.Name = "_arousalI";
			this._arousalI.Style = "text-align: center";
			this._arousalI.Text = "-";
			this._arousalI.Top = 1.93F;
			this._arousalI.Width = 1.02F;
			// 
			// label12
			// 
			this.label12.Height = 0.365F;
            this.label12.HyperLink = null;
			this.label12.Left = 4.048F;
			this.label12.Name = "label12";
			this.label12.Style = "white-space: inherit";
			this.label12.Text = "Periodic Limb Movements (PLMS):";
			this.label12.Top = 2.82F;
			this.label12.Width = 1.741F;
			// 
			// _plm
			// 
			this._plm.Height = 0.188F;
			this._plm.Left = 5.789001F;
			this._plm.Name = "_plm";
			this._plm.Style = "text-align: center";
			this._plm.Text = "-";
			this._plm.Top = 2.8245F;
			this._plm.Width = 0.698F;
			// 
			// _plmI
			// 
			this._plmI.Height = 0.188F;
			this._plmI.Left = 6.487F;
			this._plmI.Name = "_plmI";
			this._plmI.Style = "text-align: center";
			this._plmI.Text = "-";
			this._plmI.Top = 2.8205F;
			this._plmI.Width = 1.02F;
			// 
			// textBox17
			// 
			this.textBox17.Height = 0.1879999F;
			this.textBox17.Left = 4.048F;
			this.textBox17.Name = "textBox17";
			this.textBox17.Text = "Cheyne-Stokes breathing:";
			this.textBox17.Top = 3.233F;
			this.textBox17.Width = 1.741F;
			// 
			// _csDuration
			// 
			this._csDuration.Height = 0.188F;
            this._csDuration.HyperLink = null;
			this._csDuration.Left = 5.789001F;
			this._csDuration.MultiLine = false;
			this._csDuration.Name = "_csDuration";
			this._csDuration.Style = "text-align: center; white-space: nowrap";
			this._csDuration.Text = "-";
			this._csDuration.Top = 3.233F;
			this._csDuration.Width = 0.698F;
			// 
			// _csPercentageTST
			// 
			this._csPercentageTST.Height = 0.1879999F;
            this._csPercentageTST.HyperLink = null;
			this._csPercentageTST.Left = 6.487F;
			this._csPercentageTST.MultiLine = false;
			this._csPercentageTST.Name = "_csPercentageTST";
			this._csPercentageTST.Style = "text-align: center; white-space: nowrap";
			this._csPercentageTST.Text = "-";
			this._csPercentageTST.Top = 3.233F;
			this._csPercentageTST.Width = 1.02F;
			// 
			// PSGSummarySubReport
			// 
			this.MasterReport = false;
			this.PageSettings.PaperHeight = 11F;
			this.PageSettings.PaperWidth = 8.5F;
			this.PrintWidth = 7.551583F;
			this.Sections.Add(this.detail);
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Arial; font-style: normal; text-decoration: none; font-weight: normal; font-" +
                        "size: 10pt; color: Black", "Normal"));
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 16pt; font-weight: bold", "Heading1", "Normal"));
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Times New Roman; font-size: 14pt; font-weight: bold; font-style: italic", "Heading2", "Normal"));
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 13pt; font-weight: bold", "Heading3", "Normal"));
			((System.ComponentModel.ISupportInitialize)(this.label1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._tst)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._trt)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._sleepLatency)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._sleepLatencyToR)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._waso)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._sleepEfficiency)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._trtFmt)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._tstFmt)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._wakeDuration)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._remDuration)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._n1Duration)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._n2Duration)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._n3Duration)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._wakePercentageTrt)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._remPercentageTrt)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._n1PercentageTrt)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._n2PercentageTrt)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._n3PercentageTrt)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._remPercentageTst)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._n1PercentageTst)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._n2PercentageTst)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._n3PercentageTst)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label7)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label13)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label14)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label15)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label16)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label17)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label18)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label19)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label20)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._ah)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._a)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._oa)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._ma)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._ca)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._h)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._desat)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._arousal)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._rera)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label21)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label22)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label8)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label9)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label10)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._snoreDuration)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._snorePercentageTST)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label11)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._ahI)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._aI)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._oaI)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._maI)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._caI)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._hI)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._odi)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._reraI)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._arousalI)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label12)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._plm)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._plmI)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textBox17)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._csDuration)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._csPercentageTST)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();

		}
		#endregion
	}
}
