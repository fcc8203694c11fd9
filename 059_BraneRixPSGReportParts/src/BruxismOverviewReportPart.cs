/*
 * Fills a fixed grid of bruxism statistics for one report section. The constructor builds the
 * layout through InitializeComponent and then swaps the designer captions for localized strings.
 * When the detail section formats, detail_Format reads the in-bed statistics from StatsInPeriod
 * and calls PopulateRow once for each grid row. PopulateRow picks a marker statistics set from a
 * marker type and an optional filter, then writes count, index and, for episode rows, shortest,
 * longest and average duration. Context and StatsInPeriod must both be set before the report runs.
 * If no workspace is loaded, every cell keeps its designer text "-".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using BraneRix.SignalProcessing;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
using BraneRix.Statistics;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using ReportFormat = BraneRix.ComponentModel.ReportFormat;
using BraneRix.CommonStrings;
using BraneRix.ParameterLibrary;
using BraneRix.ReportEngine;

namespace BraneRix.PSGReportParts
{
  public class BruxismOverviewReportPart : ActiveReport, IReportPart, IReportPeriodsProvider
  {
    private IReportContext _context;
    /// <summary>
    /// The only section of this part; InitializeComponent gives it a height of 1.75 and
    /// KeepTogether, and hooks detail_Format to its Format event.
    /// </summary>
    private Detail detail;
    private IContainer components;
    private Field field1;
    private Field field2;
    private Label _episodesLabel;
    private Label _countLabel;
    private Label _indexLabel;
    private Label _episodesPhasicLabel;
    private Label _episodesTonicLabel;
    private Label _episodesMixedLabel;
    private Label _episodesGrindLabel;
    private Label _shortestLabel;
    private Label _longestLabel;
    private Label _averageLabel;
    /// <summary>
    /// Grid cells are 0.875 wide, in columns at Left 1.9375 (count), 2.8125 (index), 3.6875, 4.5625
    /// and 5.4375 (durations). Rows are 0.1875 apart, starting at Top 0.375.
    /// </summary>
    private TextBox _episodesCount;
    private TextBox _episodesPhasicCount;
    private TextBox _episodesTonicCount;
    private TextBox _episodesMixedCount;
    private TextBox _episodesGrindCount;
    private Label _burstsLabel;
    private TextBox _burstsCount;
    private TextBox _episodesIndex;
    private TextBox _episodesPhasicIndex;
    private TextBox _episodesTonicIndex;
    private TextBox _episodesMixedIndex;
    private TextBox _episodesGrindIndex;
    private TextBox _burstsIndex;
    private TextBox _episodesShortes;
    private TextBox _episodesPhasicShortest;
    private TextBox _episodesTonicShortest;
    private TextBox _episodesMixedShortest;
    private TextBox _episodesGrindShortest;
    private TextBox _episodesLongest;
    private TextBox _episodesPhasicLongest;
    private TextBox _episodesTonicLongest;
    private TextBox _episodesMixedLongest;
    private TextBox _episodesGrindLongest;
    private TextBox _episodesAverage;
    private TextBox _episodesPhasicAverage;
    private TextBox _episodesTonicAverage;
    private TextBox _episodesMixedAverage;
    private TextBox _episodesGrindAverage;
    /// <summary>
    /// line1 is a horizontal rule at 0.375 under the header row, line2 closes the grid at 1.6875,
    /// and line3 is a vertical rule at 1.9375 between the captions and the value columns.
    /// </summary>
    private Line line1;
    private Line line2;
    private Line line3;
    private TextBox _allBurstsIndex;
    private TextBox _allBurstsCount;
    private Label _burstsAllLabel;

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="T:BruxismOverviewReportPart"/> class.
    /// </summary>
    public BruxismOverviewReportPart()
    {
      // This call must come first because it creates the labels that the assignments below
      // retitle.
      InitializeComponent();

      _countLabel.Text      = Strings.Count;
      _indexLabel.Text      = Strings.Report_BruxismIndex;
      _shortestLabel.Text   = Strings.Report_BruxismShortest;
      _longestLabel.Text    = Strings.Report_BruxismLongest;
      _averageLabel.Text    = Strings.Report_BruxismAverage;
      
      _episodesLabel.Text   = Strings.Report_BruxismEpisodes;
      _episodesMixedLabel.Text = Strings.Report_BruxismEpisodesMixed;
      _episodesPhasicLabel.Text = Strings.Report_BruxismEpisodesPhasic;
      _episodesTonicLabel.Text = Strings.Report_BruxismEpisodesTonic;
      _episodesGrindLabel.Text = Strings.Report_BruxismEpisodesGrind;
      
      _burstsLabel.Text     = Strings.Report_BruxismBursts;
      _burstsAllLabel.Text  = Strings.Report_BruxismAllBursts;
    }

    #endregion
    #region IReportPart Members

    /// <summary>
    /// Returning false lets the engine place a page break between this part and the next one.
    /// </summary>
    public bool KeepWithNext
    {
      get { return false; }
    }


    #endregion

    #region EventHandlers

    private void detail_Format(object sender, System.EventArgs e)
    {
      // Context must be non-null here; reading Workspace on a null Context throws.
      if (Context.Workspace != null && Context.Workspace.IsLoaded)
      {
        // Every row reads from the same in-bed statistics, so all counts and indices cover that
        // period.
        IStatistics stats = this.StatsInPeriod.InBed; 
        
        PopulateRow(stats, Types.Bruxism, null,
          new TextBox[] { _episodesCount, _episodesIndex, _episodesShortes, _episodesLongest, _episodesAverage });

        PopulateRow(stats, FullTypes.Bruxism.Phasic, null,
          new TextBox[] { _episodesPhasicCount, _episodesPhasicIndex, _episodesPhasicShortest, _episodesPhasicLongest, _episodesPhasicAverage });
        
        PopulateRow(stats, FullTypes.Bruxism.Tonic, null,
          new TextBox[] { _episodesTonicCount, _episodesTonicIndex, _episodesTonicShortest, _episodesTonicLongest, _episodesTonicAverage });
     
        PopulateRow(stats, FullTypes.Bruxism.Mixed, null,
          new TextBox[] { _episodesMixedCount, _episodesMixedIndex, _episodesMixedShortest, _episodesMixedLongest, _episodesMixedAverage });
                    
        // The teeth-grind row keeps the bruxism type but filters it by teeth-grinding sounds, so
        // it reports bruxism episodes seen through that reference.
        PopulateRow(stats, Types.Bruxism, FullTypes.Sounds.TeethGrinding,
          new TextBox[] { _episodesGrindCount, _episodesGrindIndex, _episodesGrindShortest, _episodesGrindLongest, _episodesGrindAverage });
        
        // Burst rows pass only two boxes, so they get count and index but no durations. This row
        // filters bursts by bruxism episodes, while the next row shows all bursts unfiltered.
        PopulateRow(stats, FullTypes.BruxismBurst.Burst, Types.Bruxism,
          new TextBox[] { _burstsCount, _burstsIndex });
        
        PopulateRow(stats, FullTypes.BruxismBurst.Burst, null,
          new TextBox[] { _allBurstsCount, _allBurstsIndex });
      }
    }

    /// <summary>
    /// fields is positional: [0] count, [1] index, [2..4] shortest, longest and average. Arrays of
    /// other lengths fill only the first two cells.
    /// </summary>
    private void PopulateRow(IStatistics stats, Expression type, Expression filter, TextBox[] fields)
    {
      IMarkerStatistics marker = filter != null ?
        stats.AsReference()[filter].Markers[type] :
        stats.Markers[type];

      // A filtered row uses the OverlappingReference of the selected marker statistics, so its figures
      // come from that view. An unfiltered row uses the plain marker set chosen above.
      if (filter != null)
        marker = marker.OverlappingReference;
      
      // Count and per-hour rate both come from the same marker's Periods, so the two cells always
      // describe one set.
      fields[0].Text = ReportFormat.Count(marker.Periods.Count);
      fields[1].Text = ReportFormat.Index(marker.Periods.CountPerHour, false);
      // Only five-box rows reach the duration cells; two-box rows leave them out because they have
      // none.
      if (fields.Length == 5)
      {
        fields[2].Text = ReportFormat.DurationSeconds(marker.Periods.ShortestDuration);
        fields[3].Text = ReportFormat.DurationSeconds(marker.Periods.LongestDuration);
        fields[4].Text = ReportFormat.DurationSeconds(marker.Periods.AverageDuration);
      }
    }

    #endregion
    #region Report Part Derived Properties

    /// <summary>
    /// gets/sets the statistics in the filtered period
    /// </summary>
    public StatsInPeriod StatsInPeriod { get; set; }

    #endregion
    #region IReportContextProvider Members

    /// <summary>
    /// Holds the report context; detail_Format reads its Workspace to decide whether to fill the
    /// grid.
    /// </summary>
    public IReportContext Context
    {
      get { return _context; }
      set { _context = value; }
    }

    #endregion

    /// <summary>
    /// This handler is wired to ReportStart in InitializeComponent but has an empty body, so each
    /// run's figures are set only in detail_Format.
    /// </summary>
    private void BruxismOverviewReportPart_ReportStart(object sender, System.EventArgs e)
    {
    }


    #region Dispose

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #endregion
    #region Designer Generated Stuff

    #region Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(BraneRix.PSGReportParts.BruxismOverviewReportPart));
      this.detail = new DataDynamics.ActiveReports.Detail();
      this._episodesLabel = new DataDynamics.ActiveReports.Label();
      this._countLabel = new DataDynamics.ActiveReports.Label();
      this._indexLabel = new DataDynamics.ActiveReports.Label();
      this._episodesPhasicLabel = new DataDynamics.ActiveReports.Label();
      this._episodesTonicLabel = new DataDynamics.ActiveReports.Label();
      this._episodesMixedLabel = new DataDynamics.ActiveReports.Label();
      this._episodesGrindLabel = new DataDynamics.ActiveReports.Label();
      this._shortestLabel = new DataDynamics.ActiveReports.Label();
      this._longestLabel = new DataDynamics.ActiveReports.Label();
      this._averageLabel = new DataDynamics.ActiveReports.Label();
      this._episodesCount = new DataDynamics.ActiveReports.TextBox();
      this._episodesPhasicCount = new DataDynamics.ActiveReports.TextBox();
      this._episodesTonicCount = new DataDynamics.ActiveReports.TextBox();
      this._episodesMixedCount = new DataDynamics.ActiveReports.TextBox();
      this._episodesGrindCount = new DataDynamics.ActiveReports.TextBox();
      this._burstsLabel = new DataDynamics.ActiveReports.Label();
      this._burstsCount = new DataDynamics.ActiveReports.TextBox();
      this._episodesIndex = new DataDynamics.ActiveReports.TextBox();
      this._episodesPhasicIndex = new DataDynamics.ActiveReports.TextBox();
      this._episodesTonicIndex = new DataDynamics.ActiveReports.TextBox();
      this._episodesMixedIndex = new DataDynamics.ActiveReports.TextBox();
      this._episodesGrindIndex = new DataDynamics.ActiveReports.TextBox();
      this._burstsIndex = new DataDynamics.ActiveReports.TextBox();
      this._episodesShortes = new DataDynamics.ActiveReports.TextBox();
      this._episodesPhasicShortest = new DataDynamics.ActiveReports.TextBox();
      this._episodesTonicShortest = new DataDynamics.ActiveReports.TextBox();
      this._episodesMixedShortest = new DataDynamics.ActiveReports.TextBox();
      this._episodesGrindShortest = new DataDynamics.ActiveReports.TextBox();
      this._episodesLongest = new DataDynamics.ActiveReports.TextBox();
      this._episodesPhasicLongest = new DataDynamics.ActiveReports.TextBox();
      this._episodesTonicLongest = new DataDynamics.ActiveReports.TextBox();
      this._episodesMixedLongest = new DataDynamics.ActiveReports.TextBox();
      this._episodesGrindLongest = new DataDynamics.ActiveReports.TextBox();
      this._episodesAverage = new DataDynamics.ActiveReports.TextBox();
      this._episodesPhasicAverage = new DataDynamics.ActiveReports.TextBox();
      this._episodesTonicAverage = new DataDynamics.ActiveReports.TextBox();
      this._episodesMixedAverage = new DataDynamics.ActiveReports.TextBox();
      this._episodesGrindAverage = new DataDynamics.ActiveReports.TextBox();
      this.line1 = new DataDynamics.ActiveReports.Line();
      this._allBurstsIndex = new DataDynamics.ActiveReports.TextBox();
      this._allBurstsCount = new DataDynamics.ActiveReports.TextBox();
      this._burstsAllLabel = new DataDynamics.ActiveReports.Label();
      this.line2 = new DataDynamics.ActiveReports.Line();
      this.line3 = new DataDynamics.ActiveReports.Line();
      this.field1 = new DataDynamics.ActiveReports.Field();
      this.field2 = new DataDynamics.ActiveReports.Field();
      ((System.ComponentModel.ISupportInitialize)(this._episodesLabel)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._countLabel)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._indexLabel)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._episodesPhasicLabel)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._episodesTonicLabel)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._episodesMixedLabel)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._episodesGrindLabel)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._shortestLabel)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._longestLabel)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._averageLabel)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._episodesCount)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._episodesPhasicCount)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._episodesTonicCount)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._episodesMixedCount)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._episodesGrindCount)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._burstsLabel)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._burstsCount)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._episodesIndex)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._episodesPhasicIndex)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._episodesTonicIndex)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._episodesMixedIndex)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._episodesGrindIndex)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._burstsIndex)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._episodesShortes)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._episodesPhasicShortest)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._episodesTonicShortest)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._episodesMixedShortest)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._episodesGrindShortest)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._episodesLongest)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._episodesPhasicLongest)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._episodesTonicLongest)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._episodesMixedLongest)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._episodesGrindLongest)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._episodesAverage)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._episodesPhasicAverage)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._episodesTonicAverage)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._episodesMixedAverage)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._episodesGrindAverage)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._allBurstsIndex)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._allBurstsCount)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._burstsAllLabel)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
      // 
      // detail
      // 
      this.detail.ColumnSpacing = 0F;
      this.detail.Controls.AddRange(new DataDynamics.ActiveReports.ARControl[] {
            this._episodesLabel,
            this._countLabel,
            this._indexLabel,
            this._episodesPhasicLabel,
            this._episodesTonicLabel,
            this._episodesMixedLabel,
            this._episodesGrindLabel,
            this._shortestLabel,
            this._longestLabel,
            this._averageLabel,
            this._episodesCount,
            this._episodesPhasicCount,
            this._episodesTonicCount,
            this._episodesMixedCount,
            this._episodesGrindCount,
            this._burstsLabel,
            this._burstsCount,
            this._episodesIndex,
            this._episodesPhasicIndex,
            this._episodesTonicIndex,
            this._episodesMixedIndex,
            this._episodesGrindIndex,
            this._burstsIndex,
            this._episodesShortes,
            this._episodesPhasicShortest,
            this._episodesTonicShortest,
            this._episodesMixedShortest,
            this._episodesGrindShortest,
            this._episodesLongest,
            this._episodesPhasicLongest,
            this._episodesTonicLongest,
            this._episodesMixedLongest,
            this._episodesGrindLongest,
            this._episodesAverage,
            this._episodesPhasicAverage,
            this._episodesTonicAverage,
            this._episodesMixedAverage,
            this._episodesGrindAverage,
            this.line1,
            this._allBurstsIndex,
            this._allBurstsCount,
            this._burstsAllLabel,
            this.line2,
            this.line3});
      this.detail.Height = 1.75F;
      this.detail.KeepTogether = true;
      this.detail.Name = "detail";
      this.detail.Format += new System.EventHandler(this.detail_Format);
      // 
      // _episodesLabel
      // 
      this._episodesLabel.Border.BottomColor = System.Drawing.Color.Black;
      this._episodesLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesLabel.Border.LeftColor = System.Drawing.Color.Black;
      this._episodesLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesLabel.Border.RightColor = System.Drawing.Color.Black;
      this._episodesLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesLabel.Border.TopColor = System.Drawing.Color.Black;
      this._episodesLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesLabel.Height = 0.1875F;
      this._episodesLabel.HyperLink = null;
      this._episodesLabel.Left = 0.0625F;
      this._episodesLabel.MultiLine = false;
      this._episodesLabel.Name = "_episodesLabel";
      this._episodesLabel.Style = "text-align: left; ";
      this._episodesLabel.Text = "Bruxism Episodes:";
      this._episodesLabel.Top = 0.375F;
      this._episodesLabel.Width = 1.875F;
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
      this._countLabel.Height = 0.375F;
      this._countLabel.HyperLink = null;
      this._countLabel.Left = 1.9375F;
      this._countLabel.Name = "_countLabel";
      this._countLabel.Style = "ddo-char-set: 0; text-align: center; font-size: 9.75pt; vertical-align: bottom; "+
          "";
      this._countLabel.Text = "Count";
      this._countLabel.Top = 0F;
      this._countLabel.Width = 0.875F;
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
      this._indexLabel.Height = 0.375F;
      this._indexLabel.HyperLink = null;
      this._indexLabel.Left = 2.8125F;
      this._indexLabel.Name = "_indexLabel";
      this._indexLabel.Style = "ddo-char-set: 0; text-align: center; font-size: 9.75pt; vertical-align: bottom; "+
          "";
      this._indexLabel.Text = "Index (#/h)";
      this._indexLabel.Top = 0F;
      this._indexLabel.Width = 0.875F;
      // 
      // _episodesPhasicLabel
      // 
      this._episodesPhasicLabel.Border.BottomColor = System.Drawing.Color.Black;
      this._episodesPhasicLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesPhasicLabel.Border.LeftColor = System.Drawing.Color.Black;
      this._episodesPhasicLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesPhasicLabel.Border.RightColor = System.Drawing.Color.Black;
      this._episodesPhasicLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesPhasicLabel.Border.TopColor = System.Drawing.Color.Black;
      this._episodesPhasicLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesPhasicLabel.Height = 0.1875F;
      this._episodesPhasicLabel.HyperLink = null;
      this._episodesPhasicLabel.Left = 0.1875F;
      this._episodesPhasicLabel.MultiLine = false;
      this._episodesPhasicLabel.Name = "_episodesPhasicLabel";
      this._episodesPhasicLabel.Style = "ddo-char-set: 0; text-align: left; font-size: 9pt; ";
      this._episodesPhasicLabel.Text = "Phasic Episodes:";
      this._episodesPhasicLabel.Top = 0.5625F;
      this._episodesPhasicLabel.Width = 1.75F;
      // 
      // _episodesTonicLabel
      // 
      this._episodesTonicLabel.Border.BottomColor = System.Drawing.Color.Black;
      this._episodesTonicLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesTonicLabel.Border.LeftColor = System.Drawing.Color.Black;
      this._episodesTonicLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesTonicLabel.Border.RightColor = System.Drawing.Color.Black;
      this._episodesTonicLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesTonicLabel.Border.TopColor = System.Drawing.Color.Black;
      this._episodesTonicLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesTonicLabel.Height = 0.1875F;
      this._episodesTonicLabel.HyperLink = null;
      this._episodesTonicLabel.Left = 0.1875F;
      this._episodesTonicLabel.MultiLine = false;
      this._episodesTonicLabel.Name = "_episodesTonicLabel";
      this._episodesTonicLabel.Style = "ddo-char-set: 0; text-align: left; font-size: 9pt; ";
      this._episodesTonicLabel.Text = "Tonic Episodes:";
      this._episodesTonicLabel.Top = 0.75F;
      this._episodesTonicLabel.Width = 1.75F;
      // 
      // _episodesMixedLabel
      // 
      this._episodesMixedLabel.Border.BottomColor = System.Drawing.Color.Black;
      this._episodesMixedLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesMixedLabel.Border.LeftColor = System.Drawing.Color.Black;
      this._episodesMixedLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesMixedLabel.Border.RightColor = System.Drawing.Color.Black;
      this._episodesMixedLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesMixedLabel.Border.TopColor = System.Drawing.Color.Black;
      this._episodesMixedLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesMixedLabel.Height = 0.1875F;
      this._episodesMixedLabel.HyperLink = null;
      this._episodesMixedLabel.Left = 0.1875F;
      this._episodesMixedLabel.MultiLine = false;
      this._episodesMixedLabel.Name = "_episodesMixedLabel";
      this._episodesMixedLabel.Style = "ddo-char-set: 0; text-align: left; font-size: 9pt; ";
      this._episodesMixedLabel.Text = "Mixed Episodes:";
      this._episodesMixedLabel.Top = 0.9375F;
      this._episodesMixedLabel.Width = 1.75F;
      // 
      // _episodesGrindLabel
      // 
      this._episodesGrindLabel.Border.BottomColor = System.Drawing.Color.Black;
      this._episodesGrindLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesGrindLabel.Border.LeftColor = System.Drawing.Color.Black;
      this._episodesGrindLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesGrindLabel.Border.RightColor = System.Drawing.Color.Black;
      this._episodesGrindLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesGrindLabel.Border.TopColor = System.Drawing.Color.Black;
      this._episodesGrindLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesGrindLabel.Height = 0.1875F;
      this._episodesGrindLabel.HyperLink = null;
      this._episodesGrindLabel.Left = 0.1875F;
      this._episodesGrindLabel.MultiLine = false;
      this._episodesGrindLabel.Name = "_episodesGrindLabel";
      this._episodesGrindLabel.Style = "ddo-char-set: 0; text-align: left; font-size: 9pt; ";
      this._episodesGrindLabel.Text = "w. Teeth Grind:";
      this._episodesGrindLabel.Top = 1.125F;
      this._episodesGrindLabel.Width = 1.75F;
      // 
      // _shortestLabel
      // 
      this._shortestLabel.Border.BottomColor = System.Drawing.Color.Black;
      this._shortestLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._shortestLabel.Border.LeftColor = System.Drawing.Color.Black;
      this._shortestLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._shortestLabel.Border.RightColor = System.Drawing.Color.Black;
      this._shortestLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._shortestLabel.Border.TopColor = System.Drawing.Color.Black;
      this._shortestLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._shortestLabel.Height = 0.375F;
      this._shortestLabel.HyperLink = null;
      this._shortestLabel.Left = 3.6875F;
      this._shortestLabel.Name = "_shortestLabel";
      this._shortestLabel.Style = "ddo-char-set: 0; text-align: center; font-size: 9pt; vertical-align: bottom; ";
      this._shortestLabel.Text = "Shortest (s)";
      this._shortestLabel.Top = 0F;
      this._shortestLabel.Width = 0.875F;
      // 
      // _longestLabel
      // 
      this._longestLabel.Border.BottomColor = System.Drawing.Color.Black;
      this._longestLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._longestLabel.Border.LeftColor = System.Drawing.Color.Black;
      this._longestLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._longestLabel.Border.RightColor = System.Drawing.Color.Black;
      this._longestLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._longestLabel.Border.TopColor = System.Drawing.Color.Black;
      this._longestLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._longestLabel.Height = 0.375F;
      this._longestLabel.HyperLink = null;
      this._longestLabel.Left = 4.5625F;
      this._longestLabel.Name = "_longestLabel";
      this._longestLabel.Style = "ddo-char-set: 0; text-align: center; font-size: 9pt; vertical-align: bottom; ";
      this._longestLabel.Text = "Longest (s)";
      this._longestLabel.Top = 0F;
      this._longestLabel.Width = 0.875F;
      // 
      // _averageLabel
      // 
      this._averageLabel.Border.BottomColor = System.Drawing.Color.Black;
      this._averageLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._averageLabel.Border.LeftColor = System.Drawing.Color.Black;
      this._averageLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._averageLabel.Border.RightColor = System.Drawing.Color.Black;
      this._averageLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._averageLabel.Border.TopColor = System.Drawing.Color.Black;
      this._averageLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._averageLabel.Height = 0.375F;
      this._averageLabel.HyperLink = null;
      this._averageLabel.Left = 5.4375F;
      this._averageLabel.Name = "_averageLabel";
      this._averageLabel.Style = "ddo-char-set: 0; text-align: center; font-size: 9pt; vertical-align: bottom; ";
      this._averageLabel.Text = "Average (s)";
      this._averageLabel.Top = 0F;
      this._averageLabel.Width = 0.875F;
      // 
      // _episodesCount
      // 
      this._episodesCount.Border.BottomColor = System.Drawing.Color.Black;
      this._episodesCount.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesCount.Border.LeftColor = System.Drawing.Color.Black;
      this._episodesCount.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesCount.Border.RightColor = System.Drawing.Color.Black;
      this._episodesCount.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesCount.Border.TopColor = System.Drawing.Color.Black;
      this._episodesCount.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesCount.Height = 0.1875F;
      this._episodesCount.Left = 1.9375F;
      this._episodesCount.Name = "_episodesCount";
      this._episodesCount.Style = "text-align: center; ";
      this._episodesCount.Text = "-";
      this._episodesCount.Top = 0.375F;
      this._episodesCount.Width = 0.875F;
      // 
      // _episodesPhasicCount
      // 
      this._episodesPhasicCount.Border.BottomColor = System.Drawing.Color.Black;
      this._episodesPhasicCount.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesPhasicCount.Border.LeftColor = System.Drawing.Color.Black;
      this._episodesPhasicCount.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesPhasicCount.Border.RightColor = System.Drawing.Color.Black;
      this._episodesPhasicCount.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesPhasicCount.Border.TopColor = System.Drawing.Color.Black;
      this._episodesPhasicCount.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesPhasicCount.Height = 0.1875F;
      this._episodesPhasicCount.Left = 1.9375F;
      this._episodesPhasicCount.Name = "_episodesPhasicCount";
      this._episodesPhasicCount.Style = "text-align: center; ";
      this._episodesPhasicCount.Text = "-";
      this._episodesPhasicCount.Top = 0.5625F;
      this._episodesPhasicCount.Width = 0.875F;
      // 
      // _episodesTonicCount
      // 
      this._episodesTonicCount.Border.BottomColor = System.Drawing.Color.Black;
      this._episodesTonicCount.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesTonicCount.Border.LeftColor = System.Drawing.Color.Black;
      this._episodesTonicCount.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesTonicCount.Border.RightColor = System.Drawing.Color.Black;
      this._episodesTonicCount.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesTonicCount.Border.TopColor = System.Drawing.Color.Black;
      this._episodesTonicCount.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesTonicCount.Height = 0.1875F;
      this._episodesTonicCount.Left = 1.9375F;
      this._episodesTonicCount.Name = "_episodesTonicCount";
      this._episodesTonicCount.Style = "text-align: center; ";
      this._episodesTonicCount.Text = "-";
      this._episodesTonicCount.Top = 0.75F;
      this._episodesTonicCount.Width = 0.875F;
      // 
      // _episodesMixedCount
      // 
      this._episodesMixedCount.Border.BottomColor = System.Drawing.Color.Black;
      this._episodesMixedCount.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesMixedCount.Border.LeftColor = System.Drawing.Color.Black;
      this._episodesMixedCount.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesMixedCount.Border.RightColor = System.Drawing.Color.Black;
      this._episodesMixedCount.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesMixedCount.Border.TopColor = System.Drawing.Color.Black;
      this._episodesMixedCount.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesMixedCount.Height = 0.1875F;
      this._episodesMixedCount.Left = 1.9375F;
      this._episodesMixedCount.Name = "_episodesMixedCount";
      this._episodesMixedCount.Style = "text-align: center; ";
      this._episodesMixedCount.Text = "-";
      this._episodesMixedCount.Top = 0.9375F;
      this._episodesMixedCount.Width = 0.875F;
      // 
      // _episodesGrindCount
      // 
      this._episodesGrindCount.Border.BottomColor = System.Drawing.Color.Black;
      this._episodesGrindCount.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesGrindCount.Border.LeftColor = System.Drawing.Color.Black;
      this._episodesGrindCount.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesGrindCount.Border.RightColor = System.Drawing.Color.Black;
      this._episodesGrindCount.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesGrindCount.Border.TopColor = System.Drawing.Color.Black;
      this._episodesGrindCount.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesGrindCount.Height = 0.1875F;
      this._episodesGrindCount.Left = 1.9375F;
      this._episodesGrindCount.Name = "_episodesGrindCount";
      this._episodesGrindCount.Style = "text-align: center; ";
      this._episodesGrindCount.Text = "-";
      this._episodesGrindCount.Top = 1.125F;
      this._episodesGrindCount.Width = 0.875F;
      // 
      // _burstsLabel
      // 
      this._burstsLabel.Border.BottomColor = System.Drawing.Color.Black;
      this._burstsLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._burstsLabel.Border.LeftColor = System.Drawing.Color.Black;
      this._burstsLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._burstsLabel.Border.RightColor = System.Drawing.Color.Black;
      this._burstsLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._burstsLabel.Border.TopColor = System.Drawing.Color.Black;
      this._burstsLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._burstsLabel.Height = 0.1875F;
      this._burstsLabel.HyperLink = null;
      this._burstsLabel.Left = 0.0625F;
      this._burstsLabel.MultiLine = false;
      this._burstsLabel.Name = "_burstsLabel";
      this._burstsLabel.Style = "text-align: left; ";
      this._burstsLabel.Text = "Bruxism Bursts:";
      this._burstsLabel.Top = 1.3125F;
      this._burstsLabel.Width = 1.875F;
      // 
      // _burstsCount
      // 
      this._burstsCount.Border.BottomColor = System.Drawing.Color.Black;
      this._burstsCount.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._burstsCount.Border.LeftColor = System.Drawing.Color.Black;
      this._burstsCount.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._burstsCount.Border.RightColor = System.Drawing.Color.Black;
      this._burstsCount.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._burstsCount.Border.TopColor = System.Drawing.Color.Black;
      this._burstsCount.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._burstsCount.Height = 0.1875F;
      this._burstsCount.Left = 1.9375F;
      this._burstsCount.Name = "_burstsCount";
      this._burstsCount.Style = "text-align: center; ";
      this._burstsCount.Text = "-";
      this._burstsCount.Top = 1.3125F;
      this._burstsCount.Width = 0.875F;
      // 
      // _episodesIndex
      // 
      this._episodesIndex.Border.BottomColor = System.Drawing.Color.Black;
      this._episodesIndex.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesIndex.Border.LeftColor = System.Drawing.Color.Black;
      this._episodesIndex.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesIndex.Border.RightColor = System.Drawing.Color.Black;
      this._episodesIndex.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesIndex.Border.TopColor = System.Drawing.Color.Black;
      this._episodesIndex.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesIndex.Height = 0.1875F;
      this._episodesIndex.Left = 2.8125F;
      this._episodesIndex.Name = "_episodesIndex";
      this._episodesIndex.Style = "text-align: center; ";
      this._episodesIndex.Text = "-";
      this._episodesIndex.Top = 0.375F;
      this._episodesIndex.Width = 0.875F;
      // 
      // _episodesPhasicIndex
      // 
      this._episodesPhasicIndex.Border.BottomColor = System.Drawing.Color.Black;
      this._episodesPhasicIndex.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesPhasicIndex.Border.LeftColor = System.Drawing.Color.Black;
      this._episodesPhasicIndex.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesPhasicIndex.Border.RightColor = System.Drawing.Color.Black;
      this._episodesPhasicIndex.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesPhasicIndex.Border.TopColor = System.Drawing.Color.Black;
      this._episodesPhasicIndex.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesPhasicIndex.Height = 0.1875F;
      this._episodesPhasicIndex.Left = 2.8125F;
      this._episodesPhasicIndex.Name = "_episodesPhasicIndex";
      this._episodesPhasicIndex.Style = "text-align: center; ";
      this._episodesPhasicIndex.Text = "-";
      this._episodesPhasicIndex.Top = 0.5625F;
      this._episodesPhasicIndex.Width = 0.875F;
      // 
      // _episodesTonicIndex
      // 
      this._episodesTonicIndex.Border.BottomColor = System.Drawing.Color.Black;
      this._episodesTonicIndex.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesTonicIndex.Border.LeftColor = System.Drawing.Color.Black;
      this._episodesTonicIndex.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesTonicIndex.Border.RightColor = System.Drawing.Color.Black;
      this._episodesTonicIndex.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesTonicIndex.Border.TopColor = System.Drawing.Color.Black;
      this._episodesTonicIndex.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesTonicIndex.Height = 0.1875F;
      this._episodesTonicIndex.Left = 2.8125F;
      this._episodesTonicIndex.Name = "_episodesTonicIndex";
      this._episodesTonicIndex.Style = "text-align: center; ";
      this._episodesTonicIndex.Text = "-";
      this._episodesTonicIndex.Top = 0.75F;
      this._episodesTonicIndex.Width = 0.875F;
      // 
      // _episodesMixedIndex
      // 
      this._episodesMixedIndex.Border.BottomColor = System.Drawing.Color.Black;
      this._episodesMixedIndex.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesMixedIndex.Border.LeftColor = System.Drawing.Color.Black;
      this._episodesMixedIndex.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesMixedIndex.Border.RightColor = System.Drawing.Color.Black;
      this._episodesMixedIndex.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesMixedIndex.Border.TopColor = System.Drawing.Color.Black;
      this._episodesMixedIndex.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesMixedIndex.Height = 0.1875F;
      this._episodesMixedIndex.Left = 2.8125F;
      this._episodesMixedIndex.Name = "_episodesMixedIndex";
      this._episodesMixedIndex.Style = "text-align: center; ";
      this._episodesMixedIndex.Text = "-";
      this._episodesMixedIndex.Top = 0.9375F;
      this._episodesMixedIndex.Width = 0.875F;
      // 
      // _episodesGrindIndex
      // 
      this._episodesGrindIndex.Border.BottomColor = System.Drawing.Color.Black;
      this._episodesGrindIndex.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesGrindIndex.Border.LeftColor = System.Drawing.Color.Black;
      this._episodesGrindIndex.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesGrindIndex.Border.RightColor = System.Drawing.Color.Black;
      this._episodesGrindIndex.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesGrindIndex.Border.TopColor = System.Drawing.Color.Black;
      this._episodesGrindIndex.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesGrindIndex.Height = 0.1875F;
      this._episodesGrindIndex.Left = 2.8125F;
      this._episodesGrindIndex.Name = "_episodesGrindIndex";
      this._episodesGrindIndex.Style = "text-align: center; ";
      this._episodesGrindIndex.Text = "-";
      this._episodesGrindIndex.Top = 1.125F;
      this._episodesGrindIndex.Width = 0.875F;
      // 
      // _burstsIndex
      // 
      this._burstsIndex.Border.BottomColor = System.Drawing.Color.Black;
      this._burstsIndex.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._burstsIndex.Border.LeftColor = System.Drawing.Color.Black;
      this._burstsIndex.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._burstsIndex.Border.RightColor = System.Drawing.Color.Black;
      this._burstsIndex.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._burstsIndex.Border.TopColor = System.Drawing.Color.Black;
      this._burstsIndex.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._burstsIndex.Height = 0.1875F;
      this._burstsIndex.Left = 2.8125F;
      this._burstsIndex.Name = "_burstsIndex";
      this._burstsIndex.Style = "text-align: center; ";
      this._burstsIndex.Text = "-";
      this._burstsIndex.Top = 1.3125F;
      this._burstsIndex.Width = 0.875F;
      // 
      // _episodesShortes
      // 
      this._episodesShortes.Border.BottomColor = System.Drawing.Color.Black;
      this._episodesShortes.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesShortes.Border.LeftColor = System.Drawing.Color.Black;
      this._episodesShortes.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesShortes.Border.RightColor = System.Drawing.Color.Black;
      this._episodesShortes.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesShortes.Border.TopColor = System.Drawing.Color.Black;
      this._episodesShortes.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesShortes.Height = 0.1875F;
      this._episodesShortes.Left = 3.6875F;
      this._episodesShortes.Name = "_episodesShortes";
      this._episodesShortes.Style = "text-align: center; ";
      this._episodesShortes.Text = "-";
      this._episodesShortes.Top = 0.375F;
      this._episodesShortes.Width = 0.875F;
      // 
      // _episodesPhasicShortest
      // 
      this._episodesPhasicShortest.Border.BottomColor = System.Drawing.Color.Black;
      this._episodesPhasicShortest.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesPhasicShortest.Border.LeftColor = System.Drawing.Color.Black;
      this._episodesPhasicShortest.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesPhasicShortest.Border.RightColor = System.Drawing.Color.Black;
      this._episodesPhasicShortest.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesPhasicShortest.Border.TopColor = System.Drawing.Color.Black;
      this._episodesPhasicShortest.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesPhasicShortest.Height = 0.1875F;
      this._episodesPhasicShortest.Left = 3.6875F;
      this._episodesPhasicShortest.Name = "_episodesPhasicShortest";
      this._episodesPhasicShortest.Style = "text-align: center; ";
      this._episodesPhasicShortest.Text = "-";
      this._episodesPhasicShortest.Top = 0.5625F;
      this._episodesPhasicShortest.Width = 0.875F;
      // 
      // _episodesTonicShortest
      // 
      this._episodesTonicShortest.Border.BottomColor = System.Drawing.Color.Black;
      this._episodesTonicShortest.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesTonicShortest.Border.LeftColor = System.Drawing.Color.Black;
      this._episodesTonicShortest.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesTonicShortest.Border.RightColor = System.Drawing.Color.Black;
      this._episodesTonicShortest.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesTonicShortest.Border.TopColor = System.Drawing.Color.Black;
      this._episodesTonicShortest.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesTonicShortest.Height = 0.1875F;
      this._episodesTonicShortest.Left = 3.6875F;
      this._episodesTonicShortest.Name = "_episodesTonicShortest";
      this._episodesTonicShortest.Style = "text-align: center; ";
      this._episodesTonicShortest.Text = "-";
      this._episodesTonicShortest.Top = 0.75F;
      this._episodesTonicShortest.Width = 0.875F;
      // 
      // _episodesMixedShortest
      // 
      this._episodesMixedShortest.Border.BottomColor = System.Drawing.Color.Black;
      this._episodesMixedShortest.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesMixedShortest.Border.LeftColor = System.Drawing.Color.Black;
      this._episodesMixedShortest.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesMixedShortest.Border.RightColor = System.Drawing.Color.Black;
      this._episodesMixedShortest.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesMixedShortest.Border.TopColor = System.Drawing.Color.Black;
      this._episodesMixedShortest.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesMixedShortest.Height = 0.1875F;
      this._episodesMixedShortest.Left = 3.6875F;
      this._episodesMixedShortest.Name = "_episodesMixedShortest";
      this._episodesMixedShortest.Style = "text-align: center; ";
      this._episodesMixedShortest.Text = "-";
      this._episodesMixedShortest.Top = 0.9375F;
      this._episodesMixedShortest.Width = 0.875F;
      // 
      // _episodesGrindShortest
      // 
      this._episodesGrindShortest.Border.BottomColor = System.Drawing.Color.Black;
      this._episodesGrindShortest.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesGrindShortest.Border.LeftColor = System.Drawing.Color.Black;
      this._episodesGrindShortest.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesGrindShortest.Border.RightColor = System.Drawing.Color.Black;
      this._episodesGrindShortest.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesGrindShortest.Border.TopColor = System.Drawing.Color.Black;
      this._episodesGrindShortest.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesGrindShortest.Height = 0.1875F;
      this._episodesGrindShortest.Left = 3.6875F;
      this._episodesGrindShortest.Name = "_episodesGrindShortest";
      this._episodesGrindShortest.Style = "text-align: center; ";
      this._episodesGrindShortest.Text = "-";
      this._episodesGrindShortest.Top = 1.125F;
      this._episodesGrindShortest.Width = 0.875F;
      // 
      // _episodesLongest
      // 
      this._episodesLongest.Border.BottomColor = System.Drawing.Color.Black;
      this._episodesLongest.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesLongest.Border.LeftColor = System.Drawing.Color.Black;
      this._episodesLongest.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesLongest.Border.RightColor = System.Drawing.Color.Black;
      this._episodesLongest.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesLongest.Border.TopColor = System.Drawing.Color.Black;
      this._episodesLongest.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesLongest.Height = 0.1875F;
      this._episodesLongest.Left = 4.5625F;
      this._episodesLongest.Name = "_episodesLongest";
      this._episodesLongest.Style = "text-align: center; ";
      this._episodesLongest.Text = "-";
      this._episodesLongest.Top = 0.375F;
      this._episodesLongest.Width = 0.875F;
      // 
      // _episodesPhasicLongest
      // 
      this._episodesPhasicLongest.Border.BottomColor = System.Drawing.Color.Black;
      this._episodesPhasicLongest.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesPhasicLongest.Border.LeftColor = System.Drawing.Color.Black;
      this._episodesPhasicLongest.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesPhasicLongest.Border.RightColor = System.Drawing.Color.Black;
      this._episodesPhasicLongest.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesPhasicLongest.Border.TopColor = System.Drawing.Color.Black;
      this._episodesPhasicLongest.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesPhasicLongest.Height = 0.1875F;
      this._episodesPhasicLongest.Left = 4.5625F;
      this._episodesPhasicLongest.Name = "_episodesPhasicLongest";
      this._episodesPhasicLongest.Style = "text-align: center; ";
      this._episodesPhasicLongest.Text = "-";
      this._episodesPhasicLongest.Top = 0.5625F;
      this._episodesPhasicLongest.Width = 0.875F;
      // 
      // _episodesTonicLongest
      // 
      this._episodesTonicLongest.Border.BottomColor = System.Drawing.Color.Black;
      this._episodesTonicLongest.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesTonicLongest.Border.LeftColor = System.Drawing.Color.Black;
      this._episodesTonicLongest.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesTonicLongest.Border.RightColor = System.Drawing.Color.Black;
      this._episodesTonicLongest.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesTonicLongest.Border.TopColor = System.Drawing.Color.Black;
      this._episodesTonicLongest.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesTonicLongest.Height = 0.1875F;
      this._episodesTonicLongest.Left = 4.5625F;
      this._episodesTonicLongest.Name = "_episodesTonicLongest";
      this._episodesTonicLongest.Style = "text-align: center; ";
      this._episodesTonicLongest.Text = "-";
      this._episodesTonicLongest.Top = 0.75F;
      this._episodesTonicLongest.Width = 0.875F;
      // 
      // _episodesMixedLongest
      // 
      this._episodesMixedLongest.Border.BottomColor = System.Drawing.Color.Black;
      this._episodesMixedLongest.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesMixedLongest.Border.LeftColor = System.Drawing.Color.Black;
      this._episodesMixedLongest.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesMixedLongest.Border.RightColor = System.Drawing.Color.Black;
      this._episodesMixedLongest.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesMixedLongest.Border.TopColor = System.Drawing.Color.Black;
      this._episodesMixedLongest.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesMixedLongest.Height = 0.1875F;
      this._episodesMixedLongest.Left = 4.5625F;
      this._episodesMixedLongest.Name = "_episodesMixedLongest";
      this._episodesMixedLongest.Style = "text-align: center; ";
      this._episodesMixedLongest.Text = "-";
      this._episodesMixedLongest.Top = 0.9375F;
      this._episodesMixedLongest.Width = 0.875F;
      // 
      // _episodesGrindLongest
      // 
      this._episodesGrindLongest.Border.BottomColor = System.Drawing.Color.Black;
      this._episodesGrindLongest.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesGrindLongest.Border.LeftColor = System.Drawing.Color.Black;
      this._episodesGrindLongest.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesGrindLongest.Border.RightColor = System.Drawing.Color.Black;
      this._episodesGrindLongest.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesGrindLongest.Border.TopColor = System.Drawing.Color.Black;
      this._episodesGrindLongest.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesGrindLongest.Height = 0.1875F;
      this._episodesGrindLongest.Left = 4.5625F;
      this._episodesGrindLongest.Name = "_episodesGrindLongest";
      this._episodesGrindLongest.Style = "text-align: center; ";
      this._episodesGrindLongest.Text = "-";
      this._episodesGrindLongest.Top = 1.125F;
      this._episodesGrindLongest.Width = 0.875F;
      // 
      // _episodesAverage
      // 
      this._episodesAverage.Border.BottomColor = System.Drawing.Color.Black;
      this._episodesAverage.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesAverage.Border.LeftColor = System.Drawing.Color.Black;
      this._episodesAverage.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesAverage.Border.RightColor = System.Drawing.Color.Black;
      this._episodesAverage.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesAverage.Border.TopColor = System.Drawing.Color.Black;
      this._episodesAverage.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesAverage.Height = 0.1875F;
      this._episodesAverage.Left = 5.4375F;
      this._episodesAverage.Name = "_episodesAverage";
      this._episodesAverage.Style = "text-align: center; ";
      this._episodesAverage.Text = "-";
      this._episodesAverage.Top = 0.375F;
      this._episodesAverage.Width = 0.875F;
      // 
      // _episodesPhasicAverage
      // 
      this._episodesPhasicAverage.Border.BottomColor = System.Drawing.Color.Black;
      this._episodesPhasicAverage.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesPhasicAverage.Border.LeftColor = System.Drawing.Color.Black;
      this._episodesPhasicAverage.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesPhasicAverage.Border.RightColor = System.Drawing.Color.Black;
      this._episodesPhasicAverage.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesPhasicAverage.Border.TopColor = System.Drawing.Color.Black;
      this._episodesPhasicAverage.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesPhasicAverage.Height = 0.1875F;
      this._episodesPhasicAverage.Left = 5.4375F;
      this._episodesPhasicAverage.Name = "_episodesPhasicAverage";
      this._episodesPhasicAverage.Style = "text-align: center; ";
      this._episodesPhasicAverage.Text = "-";
      this._episodesPhasicAverage.Top = 0.5625F;
      this._episodesPhasicAverage.Width = 0.875F;
      // 
      // _episodesTonicAverage
      // 
      this._episodesTonicAverage.Border.BottomColor = System.Drawing.Color.Black;
      this._episodesTonicAverage.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesTonicAverage.Border.LeftColor = System.Drawing.Color.Black;
      this._episodesTonicAverage.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesTonicAverage.Border.RightColor = System.Drawing.Color.Black;
      this._episodesTonicAverage.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesTonicAverage.Border.TopColor = System.Drawing.Color.Black;
      this._episodesTonicAverage.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesTonicAverage.Height = 0.1875F;
      this._episodesTonicAverage.Left = 5.4375F;
      this._episodesTonicAverage.Name = "_episodesTonicAverage";
      this._episodesTonicAverage.Style = "text-align: center; ";
      this._episodesTonicAverage.Text = "-";
      this._episodesTonicAverage.Top = 0.75F;
      this._episodesTonicAverage.Width = 0.875F;
      // 
      // _episodesMixedAverage
      // 
      this._episodesMixedAverage.Border.BottomColor = System.Drawing.Color.Black;
      this._episodesMixedAverage.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesMixedAverage.Border.LeftColor = System.Drawing.Color.Black;
      this._episodesMixedAverage.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesMixedAverage.Border.RightColor = System.Drawing.Color.Black;
      this._episodesMixedAverage.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesMixedAverage.Border.TopColor = System.Drawing.Color.Black;
      this._episodesMixedAverage.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesMixedAverage.Height = 0.1875F;
      this._episodesMixedAverage.Left = 5.4375F;
      this._episodesMixedAverage.Name = "_episodesMixedAverage";
      this._episodesMixedAverage.Style = "text-align: center; ";
      this._episodesMixedAverage.Text = "-";
      this._episodesMixedAverage.Top = 0.9375F;
      this._episodesMixedAverage.Width = 0.875F;
      // 
      // _episodesGrindAverage
      // 
      this._episodesGrindAverage.Border.BottomColor = System.Drawing.Color.Black;
      this._episodesGrindAverage.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesGrindAverage.Border.LeftColor = System.Drawing.Color.Black;
      this._episodesGrindAverage.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesGrindAverage.Border.RightColor = System.Drawing.Color.Black;
      this._episodesGrindAverage.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesGrindAverage.Border.TopColor = System.Drawing.Color.Black;
      this._episodesGrindAverage.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._episodesGrindAverage.Height = 0.1875F;
      this._episodesGrindAverage.Left = 5.4375F;
      this._episodesGrindAverage.Name = "_episodesGrindAverage";
      this._episodesGrindAverage.Style = "text-align: center; ";
      this._episodesGrindAverage.Text = "-";
      this._episodesGrindAverage.Top = 1.125F;
      this._episodesGrindAverage.Width = 0.875F;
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
      this.line1.Top = 0.375F;
      this.line1.Width = 6.3125F;
      this.line1.X1 = 0.0625F;
      this.line1.X2 = 6.375F;
      this.line1.Y1 = 0.375F;
      this.line1.Y2 = 0.375F;
      // 
      // _allBurstsIndex
      // 
      this._allBurstsIndex.Border.BottomColor = System.Drawing.Color.Black;
      this._allBurstsIndex.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._allBurstsIndex.Border.LeftColor = System.Drawing.Color.Black;
      this._allBurstsIndex.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._allBurstsIndex.Border.RightColor = System.Drawing.Color.Black;
      this._allBurstsIndex.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._allBurstsIndex.Border.TopColor = System.Drawing.Color.Black;
      this._allBurstsIndex.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._allBurstsIndex.Height = 0.1875F;
      this._allBurstsIndex.Left = 2.8125F;
      this._allBurstsIndex.Name = "_allBurstsIndex";
      this._allBurstsIndex.Style = "text-align: center; ";
      this._allBurstsIndex.Text = "-";
      this._allBurstsIndex.Top = 1.5F;
      this._allBurstsIndex.Width = 0.875F;
      // 
      // _allBurstsCount
      // 
      this._allBurstsCount.Border.BottomColor = System.Drawing.Color.Black;
      this._allBurstsCount.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._allBurstsCount.Border.LeftColor = System.Drawing.Color.Black;
      this._allBurstsCount.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._allBurstsCount.Border.RightColor = System.Drawing.Color.Black;
      this._allBurstsCount.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._allBurstsCount.Border.TopColor = System.Drawing.Color.Black;
      this._allBurstsCount.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._allBurstsCount.Height = 0.1875F;
      this._allBurstsCount.Left = 1.9375F;
      this._allBurstsCount.Name = "_allBurstsCount";
      this._allBurstsCount.Style = "text-align: center; ";
      this._allBurstsCount.Text = "-";
      this._allBurstsCount.Top = 1.5F;
      this._allBurstsCount.Width = 0.875F;
      // 
      // _burstsAllLabel
      // 
      this._burstsAllLabel.Border.BottomColor = System.Drawing.Color.Black;
      this._burstsAllLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._burstsAllLabel.Border.LeftColor = System.Drawing.Color.Black;
      this._burstsAllLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._burstsAllLabel.Border.RightColor = System.Drawing.Color.Black;
      this._burstsAllLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._burstsAllLabel.Border.TopColor = System.Drawing.Color.Black;
      this._burstsAllLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._burstsAllLabel.Height = 0.1875F;
      this._burstsAllLabel.HyperLink = null;
      this._burstsAllLabel.Left = 0.0625F;
      this._burstsAllLabel.MultiLine = false;
      this._burstsAllLabel.Name = "_burstsAllLabel";
      this._burstsAllLabel.Style = "text-align: left; ";
      this._burstsAllLabel.Text = "All Bursts:";
      this._burstsAllLabel.Top = 1.5F;
      this._burstsAllLabel.Width = 1.875F;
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
      this.line2.Top = 1.6875F;
      this.line2.Width = 6.3125F;
      this.line2.X1 = 0.0625F;
      this.line2.X2 = 6.375F;
      this.line2.Y1 = 1.6875F;
      this.line2.Y2 = 1.6875F;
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
      this.line3.Height = 1.625F;
      this.line3.Left = 1.9375F;
      this.line3.LineWeight = 1F;
      this.line3.Name = "line3";
      this.line3.Top = 0.0625F;
      this.line3.Width = 0F;
      this.line3.X1 = 1.9375F;
      this.line3.X2 = 1.9375F;
      this.line3.Y1 = 0.0625F;
      this.line3.Y2 = 1.6875F;
      // 
      // field1
      // 
      this.field1.DefaultValue = null;
      this.field1.FieldType = DataDynamics.ActiveReports.FieldTypeEnum.String;
      this.field1.Formula = null;
      this.field1.Name = "field1";
      this.field1.Tag = null;
      // 
      // field2
      // 
      this.field2.DefaultValue = null;
      this.field2.FieldType = DataDynamics.ActiveReports.FieldTypeEnum.String;
      this.field2.Formula = null;
      this.field2.Name = "field2";
      this.field2.Tag = null;
      // 
      // BruxismOverviewReportPart
      // 
      this.MasterReport = false;
      this.CalculatedFields.Add(this.field1);
      this.CalculatedFields.Add(this.field2);
      this.PageSettings.PaperHeight = 10.5F;
      this.PageSettings.PaperWidth = 7.25F;
      this.Sections.Add(this.detail);
      this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Arial; font-style: normal; text-decoration: none; font-weight: normal; font-si"+
              "ze: 10pt; color: Black; ", "Normal"));
      this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 16pt; font-weight: bold; ", "Heading1", "Normal"));
      this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Times New Roman; font-size: 14pt; font-weight: bold; font-style: italic" +
              "; ", "Heading2", "Normal"));
      this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 13pt; font-weight: bold; ", "Heading3", "Normal"));
      this.ReportStart += new System.EventHandler(this.BruxismOverviewReportPart_ReportStart);
      ((System.ComponentModel.ISupportInitialize)(this._episodesLabel)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._countLabel)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._indexLabel)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._episodesPhasicLabel)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._episodesTonicLabel)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._episodesMixedLabel)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._episodesGrindLabel)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._shortestLabel)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._longestLabel)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._averageLabel)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._episodesCount)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._episodesPhasicCount)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._episodesTonicCount)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._episodesMixedCount)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._episodesGrindCount)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._burstsLabel)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._burstsCount)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._episodesIndex)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._episodesPhasicIndex)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._episodesTonicIndex)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._episodesMixedIndex)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._episodesGrindIndex)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._burstsIndex)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._episodesShortes)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._episodesPhasicShortest)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._episodesTonicShortest)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._episodesMixedShortest)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._episodesGrindShortest)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._episodesLongest)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._episodesPhasicLongest)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._episodesTonicLongest)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._episodesMixedLongest)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._episodesGrindLongest)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._episodesAverage)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._episodesPhasicAverage)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._episodesTonicAverage)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._episodesMixedAverage)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._episodesGrindAverage)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._allBurstsIndex)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._allBurstsCount)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._burstsAllLabel)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

    }
    #endregion
    #endregion

  
  }
}
