/*
 * Builds one fixed-layout report section showing a sleep study's respiratory event counts and
 * hourly indices, plus oxygen saturation and pulse figures. Each saturation and pulse figure is
 * given for all in-bed time and for supine in-bed time. The constructor lays out labels and value
 * boxes through InitializeComponent and the SetupLabel/SetupTextBox helpers, then adjusts a few of
 * them. The caller sets StatsInPeriod and Context before the report runs. When the detail section
 * formats, detail_Format reads optional thresholds from the context properties, writes them into
 * the row captions, and fills the boxes through the three Populate methods, whose filters read the
 * same threshold fields.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
using BraneRix.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using ReportFormat = BraneRix.ComponentModel.ReportFormat;
using Utils = BraneRix.PSGReportParts.Utils;
using BraneRix.PSGPediatrics.Properties;
using BraneRix.ReportEngine;
using BraneRix.Statistics;
using BraneRix.UI;
using BraneRix.UI.Forms;

namespace BraneRix.PSGPediatrics
{
	/// <summary>
	/// Values are computed only while the detail section formats, not at construction, so a freshly
	/// built part shows empty boxes.
	/// </summary>
	public class PediatricReportPart : ActiveReport, IReportPart, IReportPeriodsProvider, IDisposable
	{
		/// <summary>
		/// Backing field for Context, read on every format of the detail section.
		/// </summary>
		private IReportContext _context;
		private DataDynamics.ActiveReports.Detail detail;
		private System.ComponentModel.IContainer components;
		private DataDynamics.ActiveReports.Field field1;
		private DataDynamics.ActiveReports.Field field2;
		private DataDynamics.ActiveReports.Label label3;
		private DataDynamics.ActiveReports.TextBox _countApnea;
		private DataDynamics.ActiveReports.Label label4;
		private DataDynamics.ActiveReports.TextBox _countOA;
		private DataDynamics.ActiveReports.Label label2;
		private DataDynamics.ActiveReports.TextBox _countApneaHyp;
		private DataDynamics.ActiveReports.Label label7;
		private DataDynamics.ActiveReports.Label label9;
		private DataDynamics.ActiveReports.TextBox _indexApneaHyp;
		private DataDynamics.ActiveReports.TextBox _indexApnea;
		private DataDynamics.ActiveReports.TextBox _indexOA;
		private DataDynamics.ActiveReports.Label label1;
		private DataDynamics.ActiveReports.TextBox _countMA;
		private DataDynamics.ActiveReports.TextBox _indexMA;
		private DataDynamics.ActiveReports.Label label5;
		private DataDynamics.ActiveReports.TextBox _countCA;
		private DataDynamics.ActiveReports.TextBox _indexCA;
		private DataDynamics.ActiveReports.Label label6;
		private DataDynamics.ActiveReports.TextBox _spO2AverageAll;
		private DataDynamics.ActiveReports.Label label8;
		private DataDynamics.ActiveReports.TextBox _lowestSpO2All;
		private DataDynamics.ActiveReports.Label label10;
		private DataDynamics.ActiveReports.TextBox _spO2BaselineAll;
		private DataDynamics.ActiveReports.Label label11;
		private DataDynamics.ActiveReports.Label _spo2Label1;
		private DataDynamics.ActiveReports.TextBox _spO2Time92All;
		private DataDynamics.ActiveReports.Label _spo2Label2;
		private DataDynamics.ActiveReports.TextBox _spO2Time85All;
		private DataDynamics.ActiveReports.Label label14;
		private DataDynamics.ActiveReports.TextBox _spO2AverageSupine;
		private DataDynamics.ActiveReports.TextBox _lowestSpO2Supine;
		private DataDynamics.ActiveReports.TextBox _spO2BaselineSupine;
		private DataDynamics.ActiveReports.TextBox _spO2Time92Supine;
		private DataDynamics.ActiveReports.TextBox _spO2Time85Supine;
		private DataDynamics.ActiveReports.Label label15;
		private DataDynamics.ActiveReports.TextBox _countHyp;
		private DataDynamics.ActiveReports.TextBox _indexHyp;
		private DataDynamics.ActiveReports.Label label20;
		private DataDynamics.ActiveReports.TextBox _countDesat;
		private DataDynamics.ActiveReports.TextBox _indexDesat;
		private DataDynamics.ActiveReports.Label _desatLabel1;
		private DataDynamics.ActiveReports.TextBox _countdesat92;
		private DataDynamics.ActiveReports.TextBox _indexDesat92;
		private DataDynamics.ActiveReports.Label label22;
		private DataDynamics.ActiveReports.TextBox _pulseAverageAll;
		private DataDynamics.ActiveReports.TextBox _pulseAverageSupine;
		private DataDynamics.ActiveReports.Label _pulseLabel1;
		private DataDynamics.ActiveReports.TextBox _pulseTime160All;
		private DataDynamics.ActiveReports.TextBox _pulseTime160Supine;
		private DataDynamics.ActiveReports.Label _pulseLabel2;
		private DataDynamics.ActiveReports.TextBox _pulseTime60All;
		private DataDynamics.ActiveReports.TextBox _pulseTime60Supine;
		/// <summary>
		/// Defaults used when the context carries no override. The filter delegates in the Populate
		/// methods read these fields when they run, so a value set by detail_Format applies to
		/// every calculation that follows it.
		/// </summary>
		private double _desatThreshold1 = 92.0;
		private double _spO2Threshold1 = 92.0;
		private double _spO2Threshold2 = 85.0;
		private double _pulseHigherThan = 160.0;
		private double _pulseLowerThan = 60.0;

		#region Constructors

		public PediatricReportPart()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Must follow InitializeComponent because the controls do not exist before it; this
			// text replaces whatever ApplyResources gave label15.
			label15.Text = Strings.Hypopnea;
			// Widens the pulse average caption from the 1.9375 set in InitializeComponent to
			// 2.7375.
			label22.Width += 0.8f;
			Utils.UpdateTranslations(detail.Controls);
		}

		#endregion

		#region Public Properties

		public bool KeepWithNext
		{
			get { return false; }
		}

		#endregion

		#region Private Methods

		private void detail_Format(object sender, EventArgs e)
		{
			// Without a loaded workspace nothing is filled in, so the value boxes keep the null
			// text SetupTextBox gave them.
			if (Context.Workspace != null && Context.Workspace.IsLoaded)
			{
				// An override is taken only when the key exists with a double value; otherwise the
				// field keeps its current value, which may be the default or one read on an
				// earlier format.
				if (Context.Properties.ValueExists("Desat.Threshold1", typeof(double)))
				{
					_desatThreshold1 = (double) Context.Properties["Desat.Threshold1"];
				}
				if (Context.Properties.ValueExists("SpO2.Threshold1", typeof(double)))
				{
					_spO2Threshold1 = (double) Context.Properties["SpO2.Threshold1"];
				}
				if (Context.Properties.ValueExists("SpO2.Threshold2", typeof(double)))
				{
					_spO2Threshold2 = (double) Context.Properties["SpO2.Threshold2"];
				}
				if (Context.Properties.ValueExists("Pulse.HigherThan", typeof(double)))
				{
					_pulseHigherThan = (double) Context.Properties["Pulse.HigherThan"];
				}
				if (Context.Properties.ValueExists("Pulse.LowerThan", typeof(double)))
				{
					_pulseLowerThan = (double) Context.Properties["Pulse.LowerThan"];
				}
				// Captions are written after all overrides are read, so each shows the threshold
				// the Populate calls below actually use.
				_desatLabel1.Text = String.Format(Resources.Strings.Desaturation0F0, _desatThreshold1);
				_spo2Label1.Text = String.Format(Resources.Strings.SpO2Time0F0, _spO2Threshold1);
				_spo2Label2.Text = String.Format(Resources.Strings.SpO2Time0F0, _spO2Threshold2);
				_pulseLabel1.Text = String.Format(Resources.Strings.PulseTimeHT, _pulseHigherThan);
				_pulseLabel2.Text = String.Format(Resources.Strings.PulseTimeLT, _pulseLowerThan);
				PopulateRespiratory();
				PopulateOximetry();
				PupulatePulse();
			}
		}

		private void PupulatePulse()
		{
			IStatistics statsInBed = StatsInPeriod.InBed;
			IStatistics statsInBedInSupine = StatsInPeriod.InBed[FullTypes.Position.Supine];
			// With no pulse signal, all six pulse boxes are left unfilled.
			ISignal pulseSignal = SignalUtility.GetPulseSignal(Context.Workspace);
			if (pulseSignal != null)
			{
				// Keeps pulse samples above 10 and up to 200; samples outside that range take no
				// part in the average or in the time fractions below.
				ISignalStatistics pulseStaticsAll =
					StatsInPeriod.InBed.Signal(pulseSignal)[delegate(double x) { return x > 10 && x <= 200; }];
				if (pulseStaticsAll != null)
				{
					_pulseAverageAll.Text = ReportFormat.Value(pulseStaticsAll.Average);
					// Time below _pulseLowerThan within the filtered in-bed pulse, divided by the
					// whole in-bed duration in seconds; e.g. 1800 s below 60 across 28800 s in bed
					// passes 0.0625 to PercentageCell.
					_pulseTime60All.Text =
						ReportFormat.PercentageCell(pulseStaticsAll[delegate(double x) { return x < _pulseLowerThan; }].
						                            	Periods.TotalDuration.TotalSeconds/
						                            statsInBed.Periods.TotalDuration.TotalSeconds);
					_pulseTime160All.Text =
						ReportFormat.PercentageCell(pulseStaticsAll[delegate(double x) { return x > _pulseHigherThan; }].
						                            	Periods.TotalDuration.TotalSeconds/
						                            statsInBed.Periods.TotalDuration.TotalSeconds);
				}
				// Same filter restricted to supine in-bed time; its fractions divide by supine
				// in-bed duration, so they are shares of supine time, not of the night.
				ISignalStatistics pulseStaticsSupine =
					StatsInPeriod.InBed[FullTypes.Position.Supine].Signal(pulseSignal)[
						delegate(double x) { return x > 10 && x <= 200; }];
				if (pulseStaticsSupine != null)
				{
					_pulseAverageSupine.Text = ReportFormat.Value(pulseStaticsSupine.Average);
					_pulseTime60Supine.Text =
						ReportFormat.PercentageCell(pulseStaticsSupine[delegate(double x) { return x < _pulseLowerThan; }].
						                            	Periods.TotalDuration.TotalSeconds/
						                            statsInBedInSupine.Periods.TotalDuration.TotalSeconds);
					_pulseTime160Supine.Text =
						ReportFormat.PercentageCell(pulseStaticsSupine[delegate(double x) { return x > _pulseHigherThan; }].
						                            	Periods.TotalDuration.TotalSeconds/
						                            statsInBedInSupine.Periods.TotalDuration.TotalSeconds);
				}
			}
		}

		private void PopulateOximetry()
		{
			IStatistics inBed = StatsInPeriod.InBed;
			ISignal saturationSignal = SignalUtility.GetSaturationSignal(Context.Workspace);
			if (saturationSignal != null)
			{
				// The desaturation count and hourly index come from the drop markers alone,
				// independent of the saturation signal's values.
				_countDesat.Text = ReportFormat.Count(inBed.Markers[FullTypes.OxygenSaturation.Drop].Periods.Count);
				_indexDesat.Text = ReportFormat.Index(inBed.Markers[FullTypes.OxygenSaturation.Drop].Periods.CountPerHour, false);
				// Saturation inside the drop markers only, keeping values above 50 and up to 100;
				// used solely for the threshold-based desaturation count.
				ISignalStatistics inBedStatsAll = inBed[FullTypes.OxygenSaturation.Drop].Signal(saturationSignal)[
					delegate(double x) { return x > 50 && x <= 100; }];
				ISignalStatistics inBedStatsAllCopy;
				// Counts the periods of the epochs whose minimum falls below _desatThreshold1;
				// with the default 92, an epoch with minimum 90 counts and one with minimum 93
				// does not.
				int epochsCount =
					inBedStatsAll.Epochs[delegate(IEpoch x) { return x.Min < _desatThreshold1; }].Periods.Count;
				_countdesat92.Text = ReportFormat.Count(epochsCount);
				// The index relates that count to the in-bed periods, not to the drop periods.
				_indexDesat92.Text = ReportFormat.IndexFrom(epochsCount, inBed.Periods);
				// This is the whole in-bed saturation, keeping values above 50 and up to 100. The overall average,
				// the lowest value and the time below each threshold are all taken from it.
				inBedStatsAllCopy = inBed.Signal(saturationSignal)[
					delegate(double x) { return x > 50 && x <= 100; }];
				ISignalStatistics inBedStatsInSupine = inBed[FullTypes.Position.Supine].Signal(saturationSignal)[
					delegate(double x) { return x > 50 && x <= 100; }];
				_spO2AverageAll.Text = ReportFormat.Value(inBedStatsAllCopy.Average);
				_spO2AverageSupine.Text = ReportFormat.Value(inBedStatsInSupine.Average);
				// Baseline time: each drop marker period is widened by 20 seconds, then the result
				// is inverted against the enclosing in-bed span, leaving in-bed time outside every
				// widened drop.
				Periods baselineAllPeriods =
					inBed[FullTypes.OxygenSaturation.Drop].ExpandMarkerPeriodsBy(
						TimeSpan.FromSeconds(20)).Periods.Content.Inverted(inBed.Periods.Content.Enclosing);
				ISignalStatistics baselineInBedStatsAll = inBed[baselineAllPeriods].Signal(saturationSignal)[
					delegate(double x) { return x > 50 && x <= 100; }];
				_spO2BaselineAll.Text = ReportFormat.Value(baselineInBedStatsAll.Average);
				// The variable is reused for the supine baseline, which applies the same baseline
				// periods to supine in-bed time.
				baselineInBedStatsAll = inBed[FullTypes.Position.Supine][baselineAllPeriods].Signal(saturationSignal)[
					delegate(double x) { return x > 50 && x <= 100; }];
				_spO2BaselineSupine.Text = ReportFormat.Value(baselineInBedStatsAll.Average);
				// Min is read through .Value, so these lines need at least one in-range sample in
				// each set.
				_lowestSpO2All.Text = ReportFormat.Value0(inBedStatsAllCopy.Min.Value);
				_lowestSpO2Supine.Text = ReportFormat.Value0(inBedStatsInSupine.Min.Value);
				// Time below _spO2Threshold1 over total in-bed time. The supine row divides by
				// supine in-bed time instead; e.g. 30 minutes below 92 during 2 hours supine gives
				// one quarter.
				_spO2Time92All.Text =
					ReportFormat.PercentageOf(inBedStatsAllCopy[delegate(double x) { return x < _spO2Threshold1; }].Periods.
					                          	TotalDuration, inBed.Periods.TotalDuration, true);
				_spO2Time92Supine.Text =
					ReportFormat.PercentageOf(inBedStatsInSupine[delegate(double x) { return x < _spO2Threshold1; }].Periods.
					                          	TotalDuration, inBed[FullTypes.Position.Supine].Periods.TotalDuration, true);
				// Same calculation as the two rows above, using _spO2Threshold2.
				_spO2Time85All.Text =
					ReportFormat.PercentageOf(inBedStatsAllCopy[delegate(double x) { return x < _spO2Threshold2; }].Periods.
					                          	TotalDuration, inBed.Periods.TotalDuration, true);
				_spO2Time85Supine.Text =
					ReportFormat.PercentageOf(inBedStatsInSupine[delegate(double x) { return x < _spO2Threshold2; }].Periods.
					                          	TotalDuration, inBed[FullTypes.Position.Supine].Periods.TotalDuration, true);
			}
		}

		/// <summary>
		/// Counts and per-hour rates of respiratory markers during in-bed time. The first row ORs
		/// the Apnea and Hypopnea expressions, so a marker of either type counts there.
		/// </summary>
		private void PopulateRespiratory()
		{
			IStatistics inbed = StatsInPeriod.InBed;
			_countApneaHyp.Text =
				ReportFormat.Count(inbed.Markers[(Expression) Types.Apnea | (Expression) Types.Hypopnea].Periods.Count);
			_countApnea.Text = ReportFormat.Count(inbed.Markers[Types.Apnea].Periods.Count);
			_countHyp.Text = ReportFormat.Count(inbed.Markers[Types.Hypopnea].Periods.Count);
			_countOA.Text = ReportFormat.Count(inbed.Markers[FullTypes.Apnea.Obstructive].Periods.Count);
			_countMA.Text = ReportFormat.Count(inbed.Markers[FullTypes.Apnea.Mixed].Periods.Count);
			_countCA.Text = ReportFormat.Count(inbed.Markers[FullTypes.Apnea.Central].Periods.Count);
			// Each index uses CountPerHour on the same marker query as its count above, so each
			// count and index pair describes one set of markers.
			_indexApneaHyp.Text = ReportFormat.Index(inbed.Markers[(Expression) Types.Apnea | (Expression) Types.Hypopnea].Periods.CountPerHour, false);
			_indexApnea.Text = ReportFormat.Index(inbed.Markers[Types.Apnea].Periods.CountPerHour, false);
			_indexHyp.Text = ReportFormat.Index(inbed.Markers[Types.Hypopnea].Periods.CountPerHour, false);
			_indexOA.Text = ReportFormat.Index(inbed.Markers[FullTypes.Apnea.Obstructive].Periods.CountPerHour, false);
			_indexMA.Text = ReportFormat.Index(inbed.Markers[FullTypes.Apnea.Mixed].Periods.CountPerHour, false);
			_indexCA.Text = ReportFormat.Index(inbed.Markers[FullTypes.Apnea.Central].Periods.CountPerHour, false);
		}

		private void PediatricReportPart_ReportStart(object sender, EventArgs e)
		{
		}

		#endregion

		#region IReportPart Members

		/// <summary>
		/// The Populate methods read all statistics through InBed on this object; it must be set
		/// before the detail section formats.
		/// </summary>
		public StatsInPeriod StatsInPeriod { get; set; }

		/// <summary>
		/// Supplies the workspace and the threshold properties; must be set before the detail
		/// section formats.
		/// </summary>
		public IReportContext Context
		{
			get { return _context; }
			set { _context = value; }
		}

		#endregion

		#region IDisposable Members

		/// <summary>
		/// Explicit and empty, so disposing through IDisposable does nothing in this class.
		/// </summary>
		void IDisposable.Dispose()
		{
		}

		#endregion

		#region Designer generated code

		/// <summary>
		/// Creates every control and puts each in BeginInit before any property is set; EndInit
		/// comes only after layout, the detail section and the style sheet are complete. The layout
		/// has three column pairs: respiratory labels on the left with count boxes at 2.0625 and
		/// index boxes at 2.6875; oximetry and pulse labels at 3.3125 with all-time boxes at 5.25
		/// and supine boxes at 5.875. Rows step by 0.1875. Only the detail section carries
		/// controls, and its Format event drives detail_Format.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(PediatricReportPart));
			label3 = new DataDynamics.ActiveReports.Label();
			_countApnea = new DataDynamics.ActiveReports.TextBox();
			label4 = new DataDynamics.ActiveReports.Label();
			_countOA = new DataDynamics.ActiveReports.TextBox();
			label2 = new DataDynamics.ActiveReports.Label();
			_countApneaHyp = new DataDynamics.ActiveReports.TextBox();
			label7 = new DataDynamics.ActiveReports.Label();
			label9 = new DataDynamics.ActiveReports.Label();
			_indexApneaHyp = new DataDynamics.ActiveReports.TextBox();
			_indexApnea = new DataDynamics.ActiveReports.TextBox();
			_indexOA = new DataDynamics.ActiveReports.TextBox();
			label1 = new DataDynamics.ActiveReports.Label();
			_countMA = new DataDynamics.ActiveReports.TextBox();
			_indexMA = new DataDynamics.ActiveReports.TextBox();
			label5 = new DataDynamics.ActiveReports.Label();
			_countCA = new DataDynamics.ActiveReports.TextBox();
			_indexCA = new DataDynamics.ActiveReports.TextBox();
			label6 = new DataDynamics.ActiveReports.Label();
			_spO2AverageAll = new DataDynamics.ActiveReports.TextBox();
			label8 = new DataDynamics.ActiveReports.Label();
			_lowestSpO2All = new DataDynamics.ActiveReports.TextBox();
			label10 = new DataDynamics.ActiveReports.Label();
			_spO2BaselineAll = new DataDynamics.ActiveReports.TextBox();
			label11 = new DataDynamics.ActiveReports.Label();
			_spo2Label1 = new DataDynamics.ActiveReports.Label();
			_spO2Time92All = new DataDynamics.ActiveReports.TextBox();
			_spo2Label2 = new DataDynamics.ActiveReports.Label();
			_spO2Time85All = new DataDynamics.ActiveReports.TextBox();
			label14 = new DataDynamics.ActiveReports.Label();
			_spO2AverageSupine = new DataDynamics.ActiveReports.TextBox();
			_lowestSpO2Supine = new DataDynamics.ActiveReports.TextBox();
			_spO2BaselineSupine = new DataDynamics.ActiveReports.TextBox();
			_spO2Time92Supine = new DataDynamics.ActiveReports.TextBox();
			_spO2Time85Supine = new DataDynamics.ActiveReports.TextBox();
			label15 = new DataDynamics.ActiveReports.Label();
			_countHyp = new DataDynamics.ActiveReports.TextBox();
			_indexHyp = new DataDynamics.ActiveReports.TextBox();
			label20 = new DataDynamics.ActiveReports.Label();
			_countDesat = new DataDynamics.ActiveReports.TextBox();
			_indexDesat = new DataDynamics.ActiveReports.TextBox();
			_desatLabel1 = new DataDynamics.ActiveReports.Label();
			_countdesat92 = new DataDynamics.ActiveReports.TextBox();
			_indexDesat92 = new DataDynamics.ActiveReports.TextBox();
			label22 = new DataDynamics.ActiveReports.Label();
			_pulseAverageAll = new DataDynamics.ActiveReports.TextBox();
			_pulseAverageSupine = new DataDynamics.ActiveReports.TextBox();
			_pulseLabel1 = new DataDynamics.ActiveReports.Label();
			_pulseTime160All = new DataDynamics.ActiveReports.TextBox();
			_pulseTime160Supine = new DataDynamics.ActiveReports.TextBox();
			_pulseLabel2 = new DataDynamics.ActiveReports.Label();
			_pulseTime60All = new DataDynamics.ActiveReports.TextBox();
			_pulseTime60Supine = new DataDynamics.ActiveReports.TextBox();
			detail = new DataDynamics.ActiveReports.Detail();
			field1 = new DataDynamics.ActiveReports.Field();
			field2 = new DataDynamics.ActiveReports.Field();

			DataDynamics.ActiveReports.ARControl[] controls = new DataDynamics.ActiveReports.ARControl[]
				{
					label3, _countApnea, label4, _countOA, label2, _countApneaHyp, label7, label9, _indexApneaHyp,
					_indexApnea, _indexOA, label1, _countMA, _indexMA, label5, _countCA, _indexCA, label6,
					_spO2AverageAll, label8, _lowestSpO2All, label10, _spO2BaselineAll, label11, _spo2Label1,
					_spO2Time92All, _spo2Label2, _spO2Time85All, label14, _spO2AverageSupine, _lowestSpO2Supine,
					_spO2BaselineSupine, _spO2Time92Supine, _spO2Time85Supine, label15, _countHyp, _indexHyp, label20,
					_countDesat, _indexDesat, _desatLabel1, _countdesat92, _indexDesat92, label22, _pulseAverageAll,
					_pulseAverageSupine, _pulseLabel1, _pulseTime160All, _pulseTime160Supine, _pulseLabel2,
					_pulseTime60All, _pulseTime60Supine
				};
			foreach (DataDynamics.ActiveReports.ARControl control in controls)
			{
				((ISupportInitialize) control).BeginInit();
			}
			((ISupportInitialize) this).BeginInit();

			SetupLabel(resources, label3, "label3", 0.0625f, 0.5f, 2f, 0.1875f);
			SetupTextBox(resources, _countApnea, "_countApnea", 2.0625f, 0.5f);
			SetupLabel(resources, label4, "label4", 0.1875f, 0.6875f, 1.875f, 0.1875f);
			SetupTextBox(resources, _countOA, "_countOA", 2.0625f, 0.6875f);
			SetupLabel(resources, label2, "label2", 0.0625f, 0.3125f, 2f, 0.1875f);
			SetupTextBox(resources, _countApneaHyp, "_countApneaHyp", 2.0625f, 0.3125f);
			SetupLabel(resources, label7, "label7", 2f, 0f, 0.625f, 0.3125f);
			SetupLabel(resources, label9, "label9", 2.625f, 0f, 0.625f, 0.3125f);
			SetupTextBox(resources, _indexApneaHyp, "_indexApneaHyp", 2.6875f, 0.3125f);
			SetupTextBox(resources, _indexApnea, "_indexApnea", 2.6875f, 0.5f);
			SetupTextBox(resources, _indexOA, "_indexOA", 2.6875f, 0.6875f);
			SetupLabel(resources, label1, "label1", 0.1875f, 0.875f, 1.875f, 0.1875f);
			SetupTextBox(resources, _countMA, "_countMA", 2.0625f, 0.875f);
			SetupTextBox(resources, _indexMA, "_indexMA", 2.6875f, 0.875f);
			SetupLabel(resources, label5, "label5", 0.1875f, 1.0625f, 1.875f, 0.1875f);
			SetupTextBox(resources, _countCA, "_countCA", 2.0625f, 1.0625f);
			SetupTextBox(resources, _indexCA, "_indexCA", 2.6875f, 1.0625f);
			SetupLabel(resources, label6, "label6", 3.3125f, 0.5f, 1.9375f, 0.1875f);
			SetupTextBox(resources, _spO2AverageAll, "_spO2AverageAll", 5.25f, 0.5f);
			SetupLabel(resources, label8, "label8", 3.3125f, 0.6875f, 1.9375f, 0.1875f);
			SetupTextBox(resources, _lowestSpO2All, "_lowestSpO2All", 5.25f, 0.6875f);
			SetupLabel(resources, label10, "label10", 3.3125f, 0.3125f, 1.9375f, 0.1875f);
			SetupTextBox(resources, _spO2BaselineAll, "_spO2BaselineAll", 5.25f, 0.3125f);
			SetupLabel(resources, label11, "label11", 5.1875f, 0f, 0.625f, 0.3125f);
			SetupLabel(resources, _spo2Label1, "_spo2Label1", 3.3125f, 0.875f, 1.9375f, 0.1875f);
			SetupTextBox(resources, _spO2Time92All, "_spO2Time92All", 5.25f, 0.875f);
			SetupLabel(resources, _spo2Label2, "_spo2Label2", 3.3125f, 1.0625f, 1.9375f, 0.1875f);
			SetupTextBox(resources, _spO2Time85All, "_spO2Time85All", 5.25f, 1.0625f);
			label14.MultiLine = false;
			SetupLabel(resources, label14, "label14", 5.75f, 0f, 0.75f, 0.3125f);
			SetupTextBox(resources, _spO2AverageSupine, "_spO2AverageSupine", 5.875f, 0.5f);
			SetupTextBox(resources, _lowestSpO2Supine, "_lowestSpO2Supine", 5.875f, 0.6875f);
			SetupTextBox(resources, _spO2BaselineSupine, "_spO2BaselineSupine", 5.875f, 0.3125f);
			SetupTextBox(resources, _spO2Time92Supine, "_spO2Time92Supine", 5.875f, 0.875f);
			SetupTextBox(resources, _spO2Time85Supine, "_spO2Time85Supine", 5.875f, 1.0625f);
			SetupLabel(resources, label15, "label15", 0.0625f, 1.25f, 2f, 0.1875f);
			SetupTextBox(resources, _countHyp, "_countHyp", 2.0625f, 1.25f);
			SetupTextBox(resources, _indexHyp, "_indexHyp", 2.6875f, 1.25f);
			SetupLabel(resources, label20, "label20", 0.0625f, 1.4375f, 2f, 0.1875f);
			SetupTextBox(resources, _countDesat, "_countDesat", 2.0625f, 1.4375f);
			SetupTextBox(resources, _indexDesat, "_indexDesat", 2.6875f, 1.4375f);
			SetupLabel(resources, _desatLabel1, "_desatLabel1", 0.0625f, 1.625f, 2f, 0.1875f);
			SetupTextBox(resources, _countdesat92, "_countdesat92", 2.0625f, 1.625f);
			SetupTextBox(resources, _indexDesat92, "_indexDesat92", 2.6875f, 1.625f);
			SetupLabel(resources, label22, "label22", 3.3125f, 1.25f, 1.9375f, 0.1875f);
			SetupTextBox(resources, _pulseAverageAll, "_pulseAverageAll", 5.25f, 1.25f);
			SetupTextBox(resources, _pulseAverageSupine, "_pulseAverageSupine", 5.875f, 1.25f);
			SetupLabel(resources, _pulseLabel1, "_pulseLabel1", 3.3125f, 1.4375f, 1.9375f, 0.1875f);
			SetupTextBox(resources, _pulseTime160All, "_pulseTime160All", 5.25f, 1.4375f);
			SetupTextBox(resources, _pulseTime160Supine, "_pulseTime160Supine", 5.875f, 1.4375f);
			SetupLabel(resources, _pulseLabel2, "_pulseLabel2", 3.3125f, 1.625f, 1.9375f, 0.1875f);
			SetupTextBox(resources, _pulseTime60All, "_pulseTime60All", 5.25f, 1.625f);
			SetupTextBox(resources, _pulseTime60Supine, "_pulseTime60Supine", 5.875f, 1.625f);

			detail.ColumnSpacing = 0f;
			detail.Controls.AddRange(controls);
			detail.Height = 1.875f;
			detail.KeepTogether = true;
			detail.Name = "detail";
			detail.Format += new EventHandler(detail_Format);

			field1.DefaultValue = null;
			field1.FieldType = DataDynamics.ActiveReports.FieldTypeEnum.None;
			field1.Formula = null;
			field1.Name = "field1";
			field1.Tag = null;
			field2.DefaultValue = null;
			field2.FieldType = DataDynamics.ActiveReports.FieldTypeEnum.None;
			field2.Formula = null;
			field2.Name = "field2";
			field2.Tag = null;

			MasterReport = false;
			CalculatedFields.Add(field1);
			CalculatedFields.Add(field2);
			PageSettings.PaperHeight = 10.5f;
			PageSettings.PaperWidth = 7.25f;
			Sections.Add(detail);
			StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Arial; font-style: normal; text-decoration: none; font-weight: normal; font-size: 10pt; color: Black; ", "Normal"));
			StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 16pt; font-weight: bold; ", "Heading1", "Normal"));
			StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Times New Roman; font-size: 14pt; font-weight: bold; font-style: italic; ", "Heading2", "Normal"));
			StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 13pt; font-weight: bold; ", "Heading3", "Normal"));
			ReportStart += new EventHandler(PediatricReportPart_ReportStart);

			foreach (DataDynamics.ActiveReports.ARControl control in controls)
			{
				((ISupportInitialize) control).EndInit();
			}
			((ISupportInitialize) this).EndInit();
		}

		/// <summary>
		/// Sets black colour with style None on all four sides, so no border line is drawn.
		/// </summary>
		private static void SetupBorder(DataDynamics.ActiveReports.ARControl control)
		{
			control.Border.BottomColor = Color.Black;
			control.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			control.Border.LeftColor = Color.Black;
			control.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			control.Border.RightColor = Color.Black;
			control.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			control.Border.TopColor = Color.Black;
			control.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
		}

		/// <summary>
		/// Height and Left are set before ApplyResources and Top and Width after it. Resource
		/// values can therefore replace the height and left passed in, but not the top or width.
		/// </summary>
		private static void SetupLabel(ComponentResourceManager resources, DataDynamics.ActiveReports.Label label,
		                               string name, float left, float top, float width, float height)
		{
			SetupBorder(label);
			label.Height = height;
			label.HyperLink = null;
			label.Left = left;
			label.Name = name;
			resources.ApplyResources(label, name);
			label.Top = top;
			label.Width = width;
		}

		/// <summary>
		/// Every value box gets the same 0.5 by 0.1875 size, and CanGrow is false so long text
		/// cannot enlarge the row. Text is nulled after ApplyResources, so the boxes stay empty
		/// until the Populate methods fill them.
		/// </summary>
		private static void SetupTextBox(ComponentResourceManager resources, DataDynamics.ActiveReports.TextBox textBox,
		                                 string name, float left, float top)
		{
			SetupBorder(textBox);
			textBox.CanGrow = false;
			textBox.Height = 0.1875f;
			textBox.Left = left;
			textBox.Name = name;
			resources.ApplyResources(textBox, name);
			textBox.Text = null;
			textBox.Top = top;
			textBox.Width = 0.5f;
		}

		#endregion
	}
}
