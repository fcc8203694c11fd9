/*
 * Fills a bruxism association table in an ActiveReports section with one row each for arousal,
 * apnea or hypopnea, apnea, hypopnea, oxygen desaturation, and none of these. The constructor
 * swaps the designer's English captions for localized strings. When the detail section formats,
 * detail_Format calls UpdateRow once per row, passing an event expression and that row's three
 * text boxes. UpdateRow counts bruxism episodes that overlap the given events after widening each
 * episode by 10 seconds, then writes a count, a per-hour index and a share of all bruxism
 * episodes. StatsInPeriod and Context must be set before rendering.
 */
using System;
using DataDynamics.ActiveReports;
using BraneRix.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using ReportFormat = BraneRix.ComponentModel.ReportFormat;
using BraneRix.ReportEngine;
using BraneRix.Statistics;

namespace BraneRix.PSGReportParts
{
	public class BruxismAssociationReportPart : ActiveReport, IReportPart, IReportPeriodsProvider
	{
		public BruxismAssociationReportPart()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Must run after InitializeComponent, which creates these labels; otherwise the
			// designer captions shown below stay in place.
			_countLabel.Text = Strings.Count;
			_totalLabel.Text = Strings.Report_BruxismPercentOfTotal;
			_indexLabel.Text = Strings.Report_BruxismIndex;
			_bruxismAssociationLabel.Text = Strings.Report_BruxismAssociation;
			_episodesArousalLabel.Text = Strings.Report_BruxismEpisodeArousal;
			_episodesAHLabel.Text = Strings.Report_BruxismEpisodeAH;
			_episodesApneaLabel.Text = Strings.Report_BruxismEpisodeApnea;
			_episodesDesatLabel.Text = Strings.Report_BruxismEpisodeDesat;
			_episodesHypopneaLabel.Text = Strings.Report_BruxismEpisodeHypopnea;
			_noAssociationLabel.Text = Strings.Report_BruxismNoAssociation;
		}

		#region IReportPart Members

		public bool KeepWithNext
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Wired to detail.Format in InitializeComponent. If there is no workspace or it is not
		/// loaded, every value box keeps its designer text "-". Each array must list count, index
		/// and percent in that order, because UpdateRow writes to positions 0, 1 and 2.
		/// </summary>
		private void detail_Format(object sender, EventArgs e)
		{
			if (Context.Workspace != null && Context.Workspace.IsLoaded)
			{
				IStatistics inBed = StatsInPeriod.InBed;

				UpdateRow(inBed,
						  Types.Arousal,
						  false,
						  new TextBox[]
						  {
							  _arousalAssociationCount,
							  _arousalAssociationIndex,
							  _arousalAssociationPercent
						  });

				// Casting both types to Expression lets the | operator combine them into one
				// expression, so this row matches bruxism episodes near either event type.
				UpdateRow(inBed,
						  (Expression) Types.Apnea | (Expression) Types.Hypopnea,
						  false,
						  new TextBox[]
						  {
							  _ahAssociationCount,
							  _ahAssociationIndex,
							  _ahAssociationPercent
						  });

				UpdateRow(inBed,
						  Types.Apnea,
						  false,
						  new TextBox[]
						  {
							  _apneaAssociationCount,
							  _apneaAssociationIndex,
							  _apneaAssociationPercent
						  });

				UpdateRow(inBed,
						  Types.Hypopnea,
						  false,
						  new TextBox[]
						  {
							  _hypopneaAssociationCount,
							  _hypopneaAssociationIndex,
							  _hypopneaAssociationPercentage
						  });

				UpdateRow(inBed,
						  FullTypes.OxygenSaturation.Drop,
						  false,
						  new TextBox[]
						  {
							  _desatAssociationCount,
							  _desatAssociationIndex,
							  _desatAssociationPercent
						  });

				// Together with invert set to true, this union makes the row count bruxism
				// episodes that overlap none of the four event types.
				UpdateRow(inBed,
						  (Expression) Types.Arousal | (Expression) Types.Apnea | (Expression) Types.Hypopnea | (Expression) FullTypes.OxygenSaturation.Drop,
						  true,
						  new TextBox[]
						  {
							  _noAssociationCount,
							  _noAssociationIndex,
							  _noAssociationPercentage
						  });
			}
		}

		/// <summary>
		/// The fields array needs at least three text boxes.
		/// </summary>
		private void UpdateRow(IStatistics stats,
							   Expression type,
							   bool invert,
							   TextBox[] fields)
		{
			// Each bruxism period is widened by 10 seconds before the overlap test, so events just
			// outside an episode still count as associated with it.
			IStatistics periods = stats.AsReference()[
				(Expression) Types.Bruxism].ExpandMarkerPeriodsBy(TimeSpan.FromSeconds(10));
			// With invert set, the "no association" row is produced for the union of all four
			// event types. The inversion subtracts the matching episodes from all bruxism episodes.
			IMarkerStatistics relevantPeriods = periods.Markers[type].OverlappingReference;

			// Example with invert: 20 bruxism episodes, 6 of them overlapping an event, gives 20 −
			// 6 = 14 in the count box and 14/20 = 70% in the percent box.
			int count = relevantPeriods.Periods.Count;
			if (invert)
				count = stats.Markers[(Expression) Types.Bruxism].Periods.Count - count;
			fields[0].Text = ReportFormat.Count(count);
			// The inverted index subtracts rates instead of recomputing one: a total of 4.0/h and
			// an associated 1.2/h gives 2.8/h.
			if (invert)
				fields[1].Text = ReportFormat.Index(stats.Markers[(Expression) Types.Bruxism].Periods.CountPerHour - relevantPeriods.Periods.CountPerHour, false);
			else
				fields[1].Text = ReportFormat.Index(relevantPeriods.Periods.CountPerHour, false);
			// The same total is the denominator for every row, so all percentages refer to all
			// bruxism episodes in the statistics passed in.
			int totalBruxismEpisodes = stats.Markers[(Expression) Types.Bruxism].Periods.Count;
			// Guards the division: with no bruxism episodes, the percent box shows "-" while the
			// count and index boxes are still written.
			if (totalBruxismEpisodes > 0)
				fields[2].Text = ReportFormat.Percentage((double) count/totalBruxismEpisodes, true);
			else
				fields[2].Text = "-";
		}

		/// <summary>
		/// detail_Format reads its InBed statistics when the workspace is loaded; if it is null at
		/// that point, reading InBed throws.
		/// </summary>
		public StatsInPeriod StatsInPeriod { get; set; }

		/// <summary>
		/// detail_Format checks its Workspace before computing any row, so it must be non-null when
		/// the section formats.
		/// </summary>
		public IReportContext Context
		{
			get { return _context; }
			set { _context = value; }
		}

		private IReportContext _context;

		#endregion

		private void BruxismAssociationReportPart_ReportStart(object sender, EventArgs e)
		{
		}

		/// <summary>
		///   Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Components are released only on an explicit dispose, not from a finalizer.
			if (disposing)
			{
				if (null != components)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region ActiveReports Designer generated code

		private DataDynamics.ActiveReports.Detail detail;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(BruxismAssociationReportPart));
			this.detail = new DataDynamics.ActiveReports.Detail();
			this.field1 = new DataDynamics.ActiveReports.Field();
			this.field2 = new DataDynamics.ActiveReports.Field();
			this._bruxismAssociationLabel = new DataDynamics.ActiveReports.Label();
			this._episodesAHLabel = new DataDynamics.ActiveReports.Label();
			this._episodesArousalLabel = new DataDynamics.ActiveReports.Label();
			this._episodesApneaLabel = new DataDynamics.ActiveReports.Label();
			this._episodesHypopneaLabel = new DataDynamics.ActiveReports.Label();
			this._episodesDesatLabel = new DataDynamics.ActiveReports.Label();
			this._indexLabel = new DataDynamics.ActiveReports.Label();
			this._countLabel = new DataDynamics.ActiveReports.Label();
			this._totalLabel = new DataDynamics.ActiveReports.Label();
			this._noAssociationCount = new DataDynamics.ActiveReports.TextBox();
			this._ahAssociationCount = new DataDynamics.ActiveReports.TextBox();
			this._apneaAssociationCount = new DataDynamics.ActiveReports.TextBox();
			this._hypopneaAssociationCount = new DataDynamics.ActiveReports.TextBox();
			this._desatAssociationCount = new DataDynamics.ActiveReports.TextBox();
			this._noAssociationIndex = new DataDynamics.ActiveReports.TextBox();
			this._ahAssociationIndex = new DataDynamics.ActiveReports.TextBox();
			this._apneaAssociationIndex = new DataDynamics.ActiveReports.TextBox();
			this._hypopneaAssociationIndex = new DataDynamics.ActiveReports.TextBox();
			this._desatAssociationIndex = new DataDynamics.ActiveReports.TextBox();
			this._noAssociationPercentage = new DataDynamics.ActiveReports.TextBox();
			this._ahAssociationPercent = new DataDynamics.ActiveReports.TextBox();
			this._apneaAssociationPercent = new DataDynamics.ActiveReports.TextBox();
			this._hypopneaAssociationPercentage = new DataDynamics.ActiveReports.TextBox();
			this._desatAssociationPercent = new DataDynamics.ActiveReports.TextBox();
			this.line2 = new DataDynamics.ActiveReports.Line();
			this.line1 = new DataDynamics.ActiveReports.Line();
			this.line3 = new DataDynamics.ActiveReports.Line();
			this._arousalAssociationCount = new DataDynamics.ActiveReports.TextBox();
			this._noAssociationLabel = new DataDynamics.ActiveReports.Label();
			this._arousalAssociationIndex = new DataDynamics.ActiveReports.TextBox();
			this._arousalAssociationPercent = new DataDynamics.ActiveReports.TextBox();
			((System.ComponentModel.ISupportInitialize)(this._bruxismAssociationLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._episodesAHLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._episodesArousalLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._episodesApneaLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._episodesHypopneaLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._episodesDesatLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._indexLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._countLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._totalLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._noAssociationCount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._ahAssociationCount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._apneaAssociationCount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._hypopneaAssociationCount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._desatAssociationCount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._noAssociationIndex)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._ahAssociationIndex)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._apneaAssociationIndex)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._hypopneaAssociationIndex)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._desatAssociationIndex)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._noAssociationPercentage)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._ahAssociationPercent)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._apneaAssociationPercent)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._hypopneaAssociationPercentage)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._desatAssociationPercent)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._arousalAssociationCount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._noAssociationLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._arousalAssociationIndex)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._arousalAssociationPercent)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			// 
			// detail
			// 
			this.detail.ColumnSpacing = 0F;
			this.detail.Controls.AddRange(new DataDynamics.ActiveReports.ARControl[] {
																						 this._bruxismAssociationLabel,
																						 this._episodesAHLabel,
																						 this._episodesArousalLabel,
																						 this._episodesApneaLabel,
																						 this._episodesHypopneaLabel,
																						 this._episodesDesatLabel,
																						 this._indexLabel,
																						 this._countLabel,
																						 this._totalLabel,
																						 this._noAssociationCount,
																						 this._ahAssociationCount,
																						 this._apneaAssociationCount,
																						 this._hypopneaAssociationCount,
																						 this._desatAssociationCount,
																						 this._noAssociationIndex,
																						 this._ahAssociationIndex,
																						 this._apneaAssociationIndex,
																						 this._hypopneaAssociationIndex,
																						 this._desatAssociationIndex,
																						 this._noAssociationPercentage,
																						 this._ahAssociationPercent,
																						 this._apneaAssociationPercent,
																						 this._hypopneaAssociationPercentage,
																						 this._desatAssociationPercent,
																						 this._arousalAssociationCount,
																						 this._noAssociationLabel,
																						 this._arousalAssociationIndex,
																						 this._arousalAssociationPercent,
																						 this.line2,
																						 this.line1,
																						 this.line3});
			this.detail.Height = 1.427083F;
			this.detail.KeepTogether = true;
			this.detail.Name = "detail";
			this.detail.Format += new System.EventHandler(this.detail_Format);
			// 
			// field1
			// 
			this.field1.DefaultValue = null;
			this.field1.FieldType = DataDynamics.ActiveReports.FieldTypeEnum.None;
			this.field1.Formula = null;
			this.field1.Name = "field1";
			this.field1.Tag = null;
			// 
			// field2
			// 
			this.field2.DefaultValue = null;
			this.field2.FieldType = DataDynamics.ActiveReports.FieldTypeEnum.None;
			this.field2.Formula = null;
			this.field2.Name = "field2";
			this.field2.Tag = null;
			// 
			// _bruxismAssociationLabel
			// 
			this._bruxismAssociationLabel.Border.BottomColor = System.Drawing.Color.Black;
			this._bruxismAssociationLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._bruxismAssociationLabel.Border.LeftColor = System.Drawing.Color.Black;
			this._bruxismAssociationLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._bruxismAssociationLabel.Border.RightColor = System.Drawing.Color.Black;
			this._bruxismAssociationLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._bruxismAssociationLabel.Border.TopColor = System.Drawing.Color.Black;
			this._bruxismAssociationLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._bruxismAssociationLabel.Height = 0.1875F;
			this._bruxismAssociationLabel.HyperLink = null;
			this._bruxismAssociationLabel.Left = 0.0625F;
			this._bruxismAssociationLabel.Name = "_bruxismAssociationLabel";
			this._bruxismAssociationLabel.Style = "";
			this._bruxismAssociationLabel.Text = "Bruxism Association";
			this._bruxismAssociationLabel.Top = 0.0625F;
			this._bruxismAssociationLabel.Width = 2.625F;
			// 
			// _episodesAHLabel
			// 
			this._episodesAHLabel.Border.BottomColor = System.Drawing.Color.Black;
			this._episodesAHLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._episodesAHLabel.Border.LeftColor = System.Drawing.Color.Black;
			this._episodesAHLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._episodesAHLabel.Border.RightColor = System.Drawing.Color.Black;
			this._episodesAHLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._episodesAHLabel.Border.TopColor = System.Drawing.Color.Black;
			this._episodesAHLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._episodesAHLabel.Height = 0.1875F;
			this._episodesAHLabel.HyperLink = null;
			this._episodesAHLabel.Left = 0.1875F;
			this._episodesAHLabel.Name = "_episodesAHLabel";
			this._episodesAHLabel.Style = "ddo-char-set: 0; font-size: 9pt; ";
			this._episodesAHLabel.Text = "Episodes associated with AH:";
			this._episodesAHLabel.Top = 0.4375F;
			this._episodesAHLabel.Width = 2.5F;
			// 
			// _episodesArousalLabel
			// 
			this._episodesArousalLabel.Border.BottomColor = System.Drawing.Color.Black;
			this._episodesArousalLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._episodesArousalLabel.Border.LeftColor = System.Drawing.Color.Black;
			this._episodesArousalLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._episodesArousalLabel.Border.RightColor = System.Drawing.Color.Black;
			this._episodesArousalLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._episodesArousalLabel.Border.TopColor = System.Drawing.Color.Black;
			this._episodesArousalLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._episodesArousalLabel.Height = 0.1875F;
			this._episodesArousalLabel.HyperLink = null;
			this._episodesArousalLabel.Left = 0.1875F;
			this._episodesArousalLabel.Name = "_episodesArousalLabel";
			this._episodesArousalLabel.Style = "ddo-char-set: 0; font-size: 9pt; ";
			this._episodesArousalLabel.Text = "Episodes associated with Arousal:";
			this._episodesArousalLabel.Top = 0.25F;
			this._episodesArousalLabel.Width = 2.5F;
			// 
			// _episodesApneaLabel
			// 
			this._episodesApneaLabel.Border.BottomColor = System.Drawing.Color.Black;
			this._episodesApneaLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._episodesApneaLabel.Border.LeftColor = System.Drawing.Color.Black;
			this._episodesApneaLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._episodesApneaLabel.Border.RightColor = System.Drawing.Color.Black;
			this._episodesApneaLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._episodesApneaLabel.Border.TopColor = System.Drawing.Color.Black;
			this._episodesApneaLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._episodesApneaLabel.Height = 0.1875F;
			this._episodesApneaLabel.HyperLink = null;
			this._episodesApneaLabel.Left = 0.1875F;
			this._episodesApneaLabel.Name = "_episodesApneaLabel";
			this._episodesApneaLabel.Style = "ddo-char-set: 0; font-size: 9pt; ";
			this._episodesApneaLabel.Text = "Episodes associated with Apnea:";
			this._episodesApneaLabel.Top = 0.625F;
			this._episodesApneaLabel.Width = 2.5F;
			// 
			// _episodesHypopneaLabel
			// 
			this._episodesHypopneaLabel.Border.BottomColor = System.Drawing.Color.Black;
			this._episodesHypopneaLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._episodesHypopneaLabel.Border.LeftColor = System.Drawing.Color.Black;
			this._episodesHypopneaLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._episodesHypopneaLabel.Border.RightColor = System.Drawing.Color.Black;
			this._episodesHypopneaLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._episodesHypopneaLabel.Border.TopColor = System.Drawing.Color.Black;
			this._episodesHypopneaLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._episodesHypopneaLabel.Height = 0.1875F;
			this._episodesHypopneaLabel.HyperLink = null;
			this._episodesHypopneaLabel.Left = 0.1875F;
			this._episodesHypopneaLabel.Name = "_episodesHypopneaLabel";
			this._episodesHypopneaLabel.Style = "ddo-char-set: 0; font-size: 9pt; ";
			this._episodesHypopneaLabel.Text = "Episodes associated with Hypopnea:";
			this._episodesHypopneaLabel.Top = 0.8125F;
			this._episodesHypopneaLabel.Width = 2.5F;
			// 
			// _episodesDesatLabel
			// 
			this._episodesDesatLabel.Border.BottomColor = System.Drawing.Color.Black;
			this._episodesDesatLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._episodesDesatLabel.Border.LeftColor = System.Drawing.Color.Black;
			this._episodesDesatLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._episodesDesatLabel.Border.RightColor = System.Drawing.Color.Black;
			this._episodesDesatLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._episodesDesatLabel.Border.TopColor = System.Drawing.Color.Black;
			this._episodesDesatLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._episodesDesatLabel.Height = 0.1875F;
			this._episodesDesatLabel.HyperLink = null;
			this._episodesDesatLabel.Left = 0.1875F;
			this._episodesDesatLabel.Name = "_episodesDesatLabel";
			this._episodesDesatLabel.Style = "ddo-char-set: 0; font-size: 9pt; ";
			this._episodesDesatLabel.Text = "Episodes associated with Desat:";
			this._episodesDesatLabel.Top = 1F;
			this._episodesDesatLabel.Width = 2.5F;
			// 
			// _indexLabel
			// 
			this._indexLabel.Border.BottomColor = System.Drawing.Color.Black;
			this._indexLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._indexLabel.Border.LeftColor = System.Drawing.Color.Black;
			this._indexLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._indexLabel.Border.RightColor = System.Drawing.Color.Black;
			this._indexLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._indexLabel.Border.TopColor = System.Drawing.Color.Black;
			this._indexLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._indexLabel.Height = 0.1875F;
			this._indexLabel.HyperLink = null;
			this._indexLabel.Left = 3.6875F;
			this._indexLabel.Name = "_indexLabel";
			this._indexLabel.Style = "text-align: center; ";
			this._indexLabel.Text = "Index (#/h)";
			this._indexLabel.Top = 0.0625F;
			this._indexLabel.Width = 1.1875F;
			// 
			// _countLabel
			// 
			this._countLabel.Border.BottomColor = System.Drawing.Color.Black;
			this._countLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._countLabel.Border.LeftColor = System.Drawing.Color.Black;
			this._countLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._countLabel.Border.RightColor = System.Drawing.Color.Black;
			this._countLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._countLabel.Border.TopColor = System.Drawing.Color.Black;
			this._countLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._countLabel.Height = 0.1875F;
			this._countLabel.HyperLink = null;
			this._countLabel.Left = 2.6875F;
			this._countLabel.Name = "_countLabel";
			this._countLabel.Style = "text-align: center; ";
			this._countLabel.Text = "Count";
			this._countLabel.Top = 0.0625F;
			this._countLabel.Width = 1F;
			// 
			// _totalLabel
			// 
			this._totalLabel.Border.BottomColor = System.Drawing.Color.Black;
			this._totalLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._totalLabel.Border.LeftColor = System.Drawing.Color.Black;
			this._totalLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._totalLabel.Border.RightColor = System.Drawing.Color.Black;
			this._totalLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._totalLabel.Border.TopColor = System.Drawing.Color.Black;
			this._totalLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._totalLabel.Height = 0.1875F;
			this._totalLabel.HyperLink = null;
			this._totalLabel.Left = 4.875F;
			this._totalLabel.Name = "_totalLabel";
			this._totalLabel.Style = "text-align: center; ";
			this._totalLabel.Text = "% of Total";
			this._totalLabel.Top = 0.0625F;
			this._totalLabel.Width = 1.375F;
			// 
			// _noAssociationCount
			// 
			this._noAssociationCount.Border.BottomColor = System.Drawing.Color.Black;
			this._noAssociationCount.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._noAssociationCount.Border.LeftColor = System.Drawing.Color.Black;
			this._noAssociationCount.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._noAssociationCount.Border.RightColor = System.Drawing.Color.Black;
			this._noAssociationCount.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._noAssociationCount.Border.TopColor = System.Drawing.Color.Black;
			this._noAssociationCount.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._noAssociationCount.Height = 0.1979167F;
			this._noAssociationCount.Left = 2.6875F;
			this._noAssociationCount.Name = "_noAssociationCount";
			this._noAssociationCount.Style = "text-align: center; ";
			this._noAssociationCount.Text = "-";
			this._noAssociationCount.Top = 1.1875F;
			this._noAssociationCount.Width = 1F;
			// 
			// _ahAssociationCount
			// 
			this._ahAssociationCount.Border.BottomColor = System.Drawing.Color.Black;
			this._ahAssociationCount.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._ahAssociationCount.Border.LeftColor = System.Drawing.Color.Black;
			this._ahAssociationCount.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._ahAssociationCount.Border.RightColor = System.Drawing.Color.Black;
			this._ahAssociationCount.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._ahAssociationCount.Border.TopColor = System.Drawing.Color.Black;
			this._ahAssociationCount.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._ahAssociationCount.Height = 0.1979167F;
			this._ahAssociationCount.Left = 2.6875F;
			this._ahAssociationCount.Name = "_ahAssociationCount";
			this._ahAssociationCount.Style = "text-align: center; ";
			this._ahAssociationCount.Text = "-";
			this._ahAssociationCount.Top = 0.4375F;
			this._ahAssociationCount.Width = 1F;
			// 
			// _apneaAssociationCount
			// 
			this._apneaAssociationCount.Border.BottomColor = System.Drawing.Color.Black;
			this._apneaAssociationCount.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._apneaAssociationCount.Border.LeftColor = System.Drawing.Color.Black;
			this._apneaAssociationCount.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._apneaAssociationCount.Border.RightColor = System.Drawing.Color.Black;
			this._apneaAssociationCount.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._apneaAssociationCount.Border.TopColor = System.Drawing.Color.Black;
			this._apneaAssociationCount.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._apneaAssociationCount.Height = 0.1979167F;
			this._apneaAssociationCount.Left = 2.6875F;
			this._apneaAssociationCount.Name = "_apneaAssociationCount";
			this._apneaAssociationCount.Style = "text-align: center; ";
			this._apneaAssociationCount.Text = "-";
			this._apneaAssociationCount.Top = 0.625F;
			this._apneaAssociationCount.Width = 1F;
			// 
			// _hypopneaAssociationCount
			// 
			this._hypopneaAssociationCount.Border.BottomColor = System.Drawing.Color.Black;
			this._hypopneaAssociationCount.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._hypopneaAssociationCount.Border.LeftColor = System.Drawing.Color.Black;
			this._hypopneaAssociationCount.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._hypopneaAssociationCount.Border.RightColor = System.Drawing.Color.Black;
			this._hypopneaAssociationCount.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._hypopneaAssociationCount.Border.TopColor = System.Drawing.Color.Black;
			this._hypopneaAssociationCount.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._hypopneaAssociationCount.Height = 0.1979167F;
			this._hypopneaAssociationCount.Left = 2.6875F;
			this._hypopneaAssociationCount.Name = "_hypopneaAssociationCount";
			this._hypopneaAssociationCount.Style = "text-align: center; ";
			this._hypopneaAssociationCount.Text = "-";
			this._hypopneaAssociationCount.Top = 0.8125F;
			this._hypopneaAssociationCount.Width = 1F;
			// 
			// _desatAssociationCount
			// 
			this._desatAssociationCount.Border.BottomColor = System.Drawing.Color.Black;
			this._desatAssociationCount.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._desatAssociationCount.Border.LeftColor = System.Drawing.Color.Black;
			this._desatAssociationCount.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._desatAssociationCount.Border.RightColor = System.Drawing.Color.Black;
			this._desatAssociationCount.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._desatAssociationCount.Border.TopColor = System.Drawing.Color.Black;
			this._desatAssociationCount.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._desatAssociationCount.Height = 0.1979167F;
			this._desatAssociationCount.Left = 2.6875F;
			this._desatAssociationCount.Name = "_desatAssociationCount";
			this._desatAssociationCount.Style = "text-align: center; ";
			this._desatAssociationCount.Text = "-";
			this._desatAssociationCount.Top = 1F;
			this._desatAssociationCount.Width = 1F;
			// 
			// _noAssociationIndex
			// 
			this._noAssociationIndex.Border.BottomColor = System.Drawing.Color.Black;
			this._noAssociationIndex.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._noAssociationIndex.Border.LeftColor = System.Drawing.Color.Black;
			this._noAssociationIndex.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._noAssociationIndex.Border.RightColor = System.Drawing.Color.Black;
			this._noAssociationIndex.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._noAssociationIndex.Border.TopColor = System.Drawing.Color.Black;
			this._noAssociationIndex.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._noAssociationIndex.Height = 0.1875F;
			this._noAssociationIndex.Left = 3.6875F;
			this._noAssociationIndex.Name = "_noAssociationIndex";
			this._noAssociationIndex.Style = "text-align: center; ";
			this._noAssociationIndex.Text = "-";
			this._noAssociationIndex.Top = 1.1875F;
			this._noAssociationIndex.Width = 1.1875F;
			// 
			// _ahAssociationIndex
			// 
			this._ahAssociationIndex.Border.BottomColor = System.Drawing.Color.Black;
			this._ahAssociationIndex.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._ahAssociationIndex.Border.LeftColor = System.Drawing.Color.Black;
			this._ahAssociationIndex.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._ahAssociationIndex.Border.RightColor = System.Drawing.Color.Black;
			this._ahAssociationIndex.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._ahAssociationIndex.Border.TopColor = System.Drawing.Color.Black;
			this._ahAssociationIndex.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._ahAssociationIndex.Height = 0.1875F;
			this._ahAssociationIndex.Left = 3.6875F;
			this._ahAssociationIndex.Name = "_ahAssociationIndex";
			this._ahAssociationIndex.Style = "text-align: center; ";
			this._ahAssociationIndex.Text = "-";
			this._ahAssociationIndex.Top = 0.4375F;
			this._ahAssociationIndex.Width = 1.1875F;
			// 
			// _apneaAssociationIndex
			// 
			this._apneaAssociationIndex.Border.BottomColor = System.Drawing.Color.Black;
			this._apneaAssociationIndex.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._apneaAssociationIndex.Border.LeftColor = System.Drawing.Color.Black;
			this._apneaAssociationIndex.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._apneaAssociationIndex.Border.RightColor = System.Drawing.Color.Black;
			this._apneaAssociationIndex.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._apneaAssociationIndex.Border.TopColor = System.Drawing.Color.Black;
			this._apneaAssociationIndex.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._apneaAssociationIndex.Height = 0.1875F;
			this._apneaAssociationIndex.Left = 3.6875F;
			this._apneaAssociationIndex.Name = "_apneaAssociationIndex";
			this._apneaAssociationIndex.Style = "text-align: center; ";
			this._apneaAssociationIndex.Text = "-";
			this._apneaAssociationIndex.Top = 0.625F;
			this._apneaAssociationIndex.Width = 1.1875F;
			// 
			// _hypopneaAssociationIndex
			// 
			this._hypopneaAssociationIndex.Border.BottomColor = System.Drawing.Color.Black;
			this._hypopneaAssociationIndex.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._hypopneaAssociationIndex.Border.LeftColor = System.Drawing.Color.Black;
			this._hypopneaAssociationIndex.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._hypopneaAssociationIndex.Border.RightColor = System.Drawing.Color.Black;
			this._hypopneaAssociationIndex.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._hypopneaAssociationIndex.Border.TopColor = System.Drawing.Color.Black;
			this._hypopneaAssociationIndex.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._hypopneaAssociationIndex.Height = 0.1875F;
			this._hypopneaAssociationIndex.Left = 3.6875F;
			this._hypopneaAssociationIndex.Name = "_hypopneaAssociationIndex";
			this._hypopneaAssociationIndex.Style = "text-align: center; ";
			this._hypopneaAssociationIndex.Text = "-";
			this._hypopneaAssociationIndex.Top = 0.8125F;
			this._hypopneaAssociationIndex.Width = 1.1875F;
			// 
			// _desatAssociationIndex
			// 
			this._desatAssociationIndex.Border.BottomColor = System.Drawing.Color.Black;
			this._desatAssociationIndex.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._desatAssociationIndex.Border.LeftColor = System.Drawing.Color.Black;
			this._desatAssociationIndex.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._desatAssociationIndex.Border.RightColor = System.Drawing.Color.Black;
			this._desatAssociationIndex.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._desatAssociationIndex.Border.TopColor = System.Drawing.Color.Black;
			this._desatAssociationIndex.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._desatAssociationIndex.Height = 0.1875F;
			this._desatAssociationIndex.Left = 3.6875F;
			this._desatAssociationIndex.Name = "_desatAssociationIndex";
			this._desatAssociationIndex.Style = "text-align: center; ";
			this._desatAssociationIndex.Text = "-";
			this._desatAssociationIndex.Top = 1F;
			this._desatAssociationIndex.Width = 1.1875F;
			// 
			// _noAssociationPercentage
			// 
			this._noAssociationPercentage.Border.BottomColor = System.Drawing.Color.Black;
			this._noAssociationPercentage.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._noAssociationPercentage.Border.LeftColor = System.Drawing.Color.Black;
			this._noAssociationPercentage.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._noAssociationPercentage.Border.RightColor = System.Drawing.Color.Black;
			this._noAssociationPercentage.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._noAssociationPercentage.Border.TopColor = System.Drawing.Color.Black;
			this._noAssociationPercentage.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._noAssociationPercentage.Height = 0.1875F;
			this._noAssociationPercentage.Left = 4.875F;
			this._noAssociationPercentage.Name = "_noAssociationPercentage";
			this._noAssociationPercentage.Style = "text-align: center; ";
			this._noAssociationPercentage.Text = "-";
			this._noAssociationPercentage.Top = 1.1875F;
			this._noAssociationPercentage.Width = 1.375F;
			// 
			// _ahAssociationPercent
			// 
			this._ahAssociationPercent.Border.BottomColor = System.Drawing.Color.Black;
			this._ahAssociationPercent.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._ahAssociationPercent.Border.LeftColor = System.Drawing.Color.Black;
			this._ahAssociationPercent.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._ahAssociationPercent.Border.RightColor = System.Drawing.Color.Black;
			this._ahAssociationPercent.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._ahAssociationPercent.Border.TopColor = System.Drawing.Color.Black;
			this._ahAssociationPercent.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._ahAssociationPercent.Height = 0.1875F;
			this._ahAssociationPercent.Left = 4.875F;
			this._ahAssociationPercent.Name = "_ahAssociationPercent";
			this._ahAssociationPercent.Style = "text-align: center; ";
			this._ahAssociationPercent.Text = "-";
			this._ahAssociationPercent.Top = 0.4375F;
			this._ahAssociationPercent.Width = 1.375F;
			// 
			// _apneaAssociationPercent
			// 
			this._apneaAssociationPercent.Border.BottomColor = System.Drawing.Color.Black;
			this._apneaAssociationPercent.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._apneaAssociationPercent.Border.LeftColor = System.Drawing.Color.Black;
			this._apneaAssociationPercent.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._apneaAssociationPercent.Border.RightColor = System.Drawing.Color.Black;
			this._apneaAssociationPercent.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._apneaAssociationPercent.Border.TopColor = System.Drawing.Color.Black;
			this._apneaAssociationPercent.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._apneaAssociationPercent.Height = 0.1875F;
			this._apneaAssociationPercent.Left = 4.875F;
			this._apneaAssociationPercent.Name = "_apneaAssociationPercent";
			this._apneaAssociationPercent.Style = "text-align: center; ";
			this._apneaAssociationPercent.Text = "-";
			this._apneaAssociationPercent.Top = 0.625F;
			this._apneaAssociationPercent.Width = 1.375F;
			// 
			// _hypopneaAssociationPercentage
			// 
			this._hypopneaAssociationPercentage.Border.BottomColor = System.Drawing.Color.Black;
			this._hypopneaAssociationPercentage.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._hypopneaAssociationPercentage.Border.LeftColor = System.Drawing.Color.Black;
			this._hypopneaAssociationPercentage.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._hypopneaAssociationPercentage.Border.RightColor = System.Drawing.Color.Black;
			this._hypopneaAssociationPercentage.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._hypopneaAssociationPercentage.Border.TopColor = System.Drawing.Color.Black;
			this._hypopneaAssociationPercentage.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._hypopneaAssociationPercentage.Height = 0.1875F;
			this._hypopneaAssociationPercentage.Left = 4.875F;
			this._hypopneaAssociationPercentage.Name = "_hypopneaAssociationPercentage";
			this._hypopneaAssociationPercentage.Style = "text-align: center; ";
			this._hypopneaAssociationPercentage.Text = "-";
			this._hypopneaAssociationPercentage.Top = 0.8125F;
			this._hypopneaAssociationPercentage.Width = 1.375F;
			// 
			// _desatAssociationPercent
			// 
			this._desatAssociationPercent.Border.BottomColor = System.Drawing.Color.Black;
			this._desatAssociationPercent.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._desatAssociationPercent.Border.LeftColor = System.Drawing.Color.Black;
			this._desatAssociationPercent.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._desatAssociationPercent.Border.RightColor = System.Drawing.Color.Black;
			this._desatAssociationPercent.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._desatAssociationPercent.Border.TopColor = System.Drawing.Color.Black;
			this._desatAssociationPercent.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._desatAssociationPercent.Height = 0.1875F;
			this._desatAssociationPercent.Left = 4.875F;
			this._desatAssociationPercent.Name = "_desatAssociationPercent";
			this._desatAssociationPercent.Style = "text-align: center; ";
			this._desatAssociationPercent.Text = "-";
			this._desatAssociationPercent.Top = 1F;
			this._desatAssociationPercent.Width = 1.375F;
			// 
			// line2
			// 
			this.line2.Border.BottomColor = System.Drawing.Color.Black;
			this.line2.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.line2.Border.LeftColor = System.Drawing.Color.Black;
			this.line2.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.line2.Border.RightColor = System.Drawing.Color.Black;
			this.line2.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.line2.Border.TopColor = System.Drawing.Color.Black;
			this.line2.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.line2.Height = 0F;
			this.line2.Left = 0.0625F;
			this.line2.LineWeight = 1F;
			this.line2.Name = "line2";
			this.line2.Top = 1.375F;
			this.line2.Width = 6.3125F;
			this.line2.X1 = 0.0625F;
			this.line2.X2 = 6.375F;
			this.line2.Y1 = 1.375F;
			this.line2.Y2 = 1.375F;
			// 
			// line1
			// 
			this.line1.Border.BottomColor = System.Drawing.Color.Black;
			this.line1.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.line1.Border.LeftColor = System.Drawing.Color.Black;
			this.line1.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.line1.Border.RightColor = System.Drawing.Color.Black;
			this.line1.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.line1.Border.TopColor = System.Drawing.Color.Black;
			this.line1.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.line1.Height = 0F;
			this.line1.Left = 0.0625F;
			this.line1.LineWeight = 1F;
			this.line1.Name = "line1";
			this.line1.Top = 0.25F;
			this.line1.Width = 6.3125F;
			this.line1.X1 = 0.0625F;
			this.line1.X2 = 6.375F;
			this.line1.Y1 = 0.25F;
			this.line1.Y2 = 0.25F;
			// 
			// line3
			// 
			this.line3.Border.BottomColor = System.Drawing.Color.Black;
			this.line3.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.line3.Border.LeftColor = System.Drawing.Color.Black;
			this.line3.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.line3.Border.RightColor = System.Drawing.Color.Black;
			this.line3.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.line3.Border.TopColor = System.Drawing.Color.Black;
			this.line3.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.line3.Height = 1.3125F;
			this.line3.Left = 2.6875F;
			this.line3.LineWeight = 1F;
			this.line3.Name = "line3";
			this.line3.Top = 0.0625F;
			this.line3.Width = 0F;
			this.line3.X1 = 2.6875F;
			this.line3.X2 = 2.6875F;
			this.line3.Y1 = 0.0625F;
			this.line3.Y2 = 1.375F;
			// 
			// _arousalAssociationCount
			// 
			this._arousalAssociationCount.Border.BottomColor = System.Drawing.Color.Black;
			this._arousalAssociationCount.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._arousalAssociationCount.Border.LeftColor = System.Drawing.Color.Black;
			this._arousalAssociationCount.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._arousalAssociationCount.Border.RightColor = System.Drawing.Color.Black;
			this._arousalAssociationCount.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._arousalAssociationCount.Border.TopColor = System.Drawing.Color.Black;
			this._arousalAssociationCount.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._arousalAssociationCount.Height = 0.1979167F;
			this._arousalAssociationCount.Left = 2.6875F;
			this._arousalAssociationCount.Name = "_arousalAssociationCount";
			this._arousalAssociationCount.Style = "text-align: center; ";
			this._arousalAssociationCount.Text = "-";
			this._arousalAssociationCount.Top = 0.25F;
			this._arousalAssociationCount.Width = 1F;
			// 
			// _noAssociationLabel
			// 
			this._noAssociationLabel.Border.BottomColor = System.Drawing.Color.Black;
			this._noAssociationLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._noAssociationLabel.Border.LeftColor = System.Drawing.Color.Black;
			this._noAssociationLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._noAssociationLabel.Border.RightColor = System.Drawing.Color.Black;
			this._noAssociationLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._noAssociationLabel.Border.TopColor = System.Drawing.Color.Black;
			this._noAssociationLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._noAssociationLabel.Height = 0.1875F;
			this._noAssociationLabel.HyperLink = null;
			this._noAssociationLabel.Left = 0.1875F;
			this._noAssociationLabel.Name = "_noAssociationLabel";
			this._noAssociationLabel.Style = "ddo-char-set: 0; font-size: 9pt; ";
			this._noAssociationLabel.Text = "No Association:";
			this._noAssociationLabel.Top = 1.1875F;
			this._noAssociationLabel.Width = 2.5F;
			// 
			// _arousalAssociationIndex
			// 
			this._arousalAssociationIndex.Border.BottomColor = System.Drawing.Color.Black;
			this._arousalAssociationIndex.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._arousalAssociationIndex.Border.LeftColor = System.Drawing.Color.Black;
			this._arousalAssociationIndex.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._arousalAssociationIndex.Border.RightColor = System.Drawing.Color.Black;
			this._arousalAssociationIndex.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._arousalAssociationIndex.Border.TopColor = System.Drawing.Color.Black;
			this._arousalAssociationIndex.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._arousalAssociationIndex.Height = 0.1875F;
			this._arousalAssociationIndex.Left = 3.6875F;
			this._arousalAssociationIndex.Name = "_arousalAssociationIndex";
			this._arousalAssociationIndex.Style = "text-align: center; ";
			this._arousalAssociationIndex.Text = "-";
			this._arousalAssociationIndex.Top = 0.25F;
			this._arousalAssociationIndex.Width = 1.1875F;
			// 
			// _arousalAssociationPercent
			// 
			this._arousalAssociationPercent.Border.BottomColor = System.Drawing.Color.Black;
			this._arousalAssociationPercent.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._arousalAssociationPercent.Border.LeftColor = System.Drawing.Color.Black;
			this._arousalAssociationPercent.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._arousalAssociationPercent.Border.RightColor = System.Drawing.Color.Black;
			this._arousalAssociationPercent.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._arousalAssociationPercent.Border.TopColor = System.Drawing.Color.Black;
			this._arousalAssociationPercent.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._arousalAssociationPercent.Height = 0.1875F;
			this._arousalAssociationPercent.Left = 4.875F;
			this._arousalAssociationPercent.Name = "_arousalAssociationPercent";
			this._arousalAssociationPercent.Style = "text-align: center; ";
			this._arousalAssociationPercent.Text = "-";
			this._arousalAssociationPercent.Top = 0.25F;
			this._arousalAssociationPercent.Width = 1.375F;
			// 
			// ActiveReport
			// 
			this.MasterReport = false;
			this.CalculatedFields.Add(this.field1);
			this.CalculatedFields.Add(this.field2);
			this.PageSettings.PaperHeight = 10.5F;
			this.PageSettings.PaperWidth = 7.25F;
			this.Sections.Add(this.detail);
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Arial; font-style: normal; text-decoration: none; font-weight: normal; font-size: 10pt; color: Black; ", "Normal"));
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 16pt; font-weight: bold; ", "Heading1", "Normal"));
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Times New Roman; font-size: 14pt; font-weight: bold; font-style: italic; ", "Heading2", "Normal"));
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 13pt; font-weight: bold; ", "Heading3", "Normal"));
			this.ReportStart += new System.EventHandler(this.BruxismAssociationReportPart_ReportStart);
			((System.ComponentModel.ISupportInitialize)(this._bruxismAssociationLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._episodesAHLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._episodesArousalLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._episodesApneaLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._episodesHypopneaLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._episodesDesatLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._indexLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._countLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._totalLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._noAssociationCount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._ahAssociationCount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._apneaAssociationCount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._hypopneaAssociationCount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._desatAssociationCount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._noAssociationIndex)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._ahAssociationIndex)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._apneaAssociationIndex)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._hypopneaAssociationIndex)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._desatAssociationIndex)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._noAssociationPercentage)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._ahAssociationPercent)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._apneaAssociationPercent)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._hypopneaAssociationPercentage)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._desatAssociationPercent)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._arousalAssociationCount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._noAssociationLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._arousalAssociationIndex)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._arousalAssociationPercent)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
		}
		#endregion

		private DataDynamics.ActiveReports.Field field1;
		private DataDynamics.ActiveReports.Field field2;
		private DataDynamics.ActiveReports.Label _bruxismAssociationLabel;
		private DataDynamics.ActiveReports.Label _episodesAHLabel;
		private DataDynamics.ActiveReports.Label _episodesArousalLabel;
		private DataDynamics.ActiveReports.Label _episodesApneaLabel;
		private DataDynamics.ActiveReports.Label _episodesHypopneaLabel;
		private DataDynamics.ActiveReports.Label _episodesDesatLabel;
		private DataDynamics.ActiveReports.Label _indexLabel;
		private DataDynamics.ActiveReports.Label _countLabel;
		private DataDynamics.ActiveReports.Label _totalLabel;
		/// <summary>
		/// Every value text box starts as "-" from the designer, and UpdateRow replaces that text
		/// with the computed values.
		/// </summary>
		private DataDynamics.ActiveReports.TextBox _noAssociationCount;
		private DataDynamics.ActiveReports.TextBox _ahAssociationCount;
		private DataDynamics.ActiveReports.TextBox _apneaAssociationCount;
		private DataDynamics.ActiveReports.TextBox _hypopneaAssociationCount;
		private DataDynamics.ActiveReports.TextBox _desatAssociationCount;
		private DataDynamics.ActiveReports.TextBox _noAssociationIndex;
		private DataDynamics.ActiveReports.TextBox _ahAssociationIndex;
		private DataDynamics.ActiveReports.TextBox _apneaAssociationIndex;
		private DataDynamics.ActiveReports.TextBox _hypopneaAssociationIndex;
		private DataDynamics.ActiveReports.TextBox _desatAssociationIndex;
		private DataDynamics.ActiveReports.TextBox _noAssociationPercentage;
		private DataDynamics.ActiveReports.TextBox _ahAssociationPercent;
		private DataDynamics.ActiveReports.TextBox _apneaAssociationPercent;
		private DataDynamics.ActiveReports.TextBox _hypopneaAssociationPercentage;
		private DataDynamics.ActiveReports.TextBox _desatAssociationPercent;
		private DataDynamics.ActiveReports.Line line1;
		private DataDynamics.ActiveReports.Line line2;
		private DataDynamics.ActiveReports.Line line3;
		private DataDynamics.ActiveReports.TextBox _arousalAssociationCount;
		private DataDynamics.ActiveReports.Label _noAssociationLabel;
		private DataDynamics.ActiveReports.TextBox _arousalAssociationIndex;
		private DataDynamics.ActiveReports.TextBox _arousalAssociationPercent;
	}
}
