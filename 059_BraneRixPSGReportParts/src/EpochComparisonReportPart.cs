/*
 * Builds the scoring-agreement section of a report, comparing two scorings of the same recording
 * one epoch at a time. The constructor translates the labels and fills a map from marker type to
 * short text. When the report engine formats the detail section, detail_Format resolves the
 * subject and reference scorings through GetPerspective. It then steps through every in-bed epoch
 * of each day and turns the respiratory, arousal and desaturation markers from each scoring into
 * text with GetDescription, and counts the limb movements. Every epoch where the two scorings
 * disagree becomes a row in a DataTable, which a subreport displays. The counts feed the summary
 * text boxes. Context and StatsInPeriod must be set before the section is formatted.
 */
namespace BraneRix.PSGReportParts
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Resources;
    using System.Text;
    using Lorvitor.ComponentModel;
    using Lorvitor.ApplicationModel;
    using Lorvitor.ApplicationModel.Extensions;
    using ReportFormat = global::BraneRix.ComponentModel.ReportFormat;
    using DataDynamics.ActiveReports;
    using global::BraneRix.CommonStrings;
    using ReportEngine;
    using Statistics;

    /// <summary>
    ///   Compares the subject scoring with the reference scoring epoch by epoch.
    /// </summary>
    public class EpochComparisonReportPart : ActiveReport, IReportPart, IReportPeriodsProvider
    {
        public EpochComparisonReportPart()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            _epochComparisonLabel.Text = Strings.Report_EpochComparison;
            _epochComparisonSummaryHeaderLAbel.Text = Strings.Report_EpochComparisonSummary;
            _epochEndLabel.Text = Strings.Report_EndEpochNumber;
            _epochStartLabel.Text = Strings.Report_StartEpochNumber;
            _epochsTotalLabel.Text = Strings.Report_TotalEpochs;
            _incorrectEpochsLabel.Text = Strings.Report_IncorrectEpochs;
            _percentCorrectLabel.Text = Strings.Report_PercentCorrect;
            _markerComparisonLabel.Text = Strings.Report_MarkerComparison;
            _arousalsLabel.Text = Strings.Report_Arousals;
            _respiratoryLabel.Text = Strings.Report_Respiratory;
            _limbMovementsLabel.Text = Strings.Report_LimbMovements;
            _desaturationsLabel.Text = Strings.Report_Desaturations;
            _percentCorrectLabel2.Text = Strings.Report_PercentCorrect;
            Utils.UpdateTranslations(detail.Controls);

            // Keys are the ToString text of each marker type, which is how GetShortDescription
            // looks them up. Dictionary.Add throws on a duplicate key, so each type's text here
            // must be distinct or the constructor fails.
            _typeToShortLabel.Add(
                FullTypes.Apnea.Default.ToString(), Strings.Apnea);
            _typeToShortLabel.Add(
                FullTypes.Apnea.Obstructive.ToString(), Strings.OA);
            _typeToShortLabel.Add(
                FullTypes.Apnea.Mixed.ToString(), Strings.MA);
            _typeToShortLabel.Add(
                FullTypes.Apnea.Central.ToString(), Strings.CA);
            _typeToShortLabel.Add(
                FullTypes.Hypopnea.Default.ToString(), Strings.H);
            _typeToShortLabel.Add(
                FullTypes.Hypopnea.Obstructive.ToString(), Strings.OH);
            _typeToShortLabel.Add(
                FullTypes.Hypopnea.Central.ToString(), Strings.CH);
            _typeToShortLabel.Add(
                FullTypes.Arousal.Default.ToString(), "Ar");
            _typeToShortLabel.Add(
                FullTypes.Arousal.Respiratory.ToString(), "RA");
            _typeToShortLabel.Add(
                FullTypes.Arousal.Spontaneous.ToString(), "SpAr");
            _typeToShortLabel.Add(
                FullTypes.Arousal.LimbMovement.ToString(), "LmAr");
            _typeToShortLabel.Add(
                FullTypes.OxygenSaturation.Drop.ToString(), Strings.Desat);
        }

        #region IReportPart Members

        /// <summary>
        /// Always false, so the engine is never asked to keep this part on the same page as the
        /// part after it.
        /// </summary>
        public bool KeepWithNext
        {
            get { return false; }
        }

        /// <summary>
        /// Fires each time the detail section is formatted and does all of the work in this part.
        /// With no recording loaded, the text boxes keep the "-" set by the designer and no
        /// subreport is attached.
        /// </summary>
        private void detail_Format(object sender, EventArgs e)
        {
            // The lines are stretched to the printable width set in InitializeComponent
            // (7.135417), replacing their designed widths.
            line1.Width = PrintWidth;
            line2.Width = PrintWidth;
            line3.Width = PrintWidth;

            if (Context.Workspace.Recording != null)
            {
                // The scoring names come from workspace properties only while the fields are
                // empty. Once filled, later Format calls reuse them.
                if (String.IsNullOrEmpty(_subjectScoringName))
                {
                    _subjectScoringName = _context.Workspace.Properties.GetStringValue(
                                                                                       "SubjectScoring", String.Empty);
                }
                if (String.IsNullOrEmpty(_referenceScoringName))
                {
                    _referenceScoringName = _context.Workspace.Properties.GetStringValue(
                                                                                         "ReferenceScoring", String.Empty);
                }

                IMarkerQuery subject = GetPerspective(_subjectScoringName);
                IMarkerQuery reference = GetPerspective(_referenceScoringName);

                // Every column is untyped, so each cell is stored as a string, including the epoch
                // number and the limb-movement counts.
                DataSet subdetail = new DataSet();
                DataTable data = subdetail.Tables.Add("Data");
                data.Columns.Add("Epoch");
                data.Columns.Add("Subj.Arousal");
                data.Columns.Add("Ref.Arousal");
                data.Columns.Add("Subj.Resp");
                data.Columns.Add("Ref.Resp");
                data.Columns.Add("Subj.Desat");
                data.Columns.Add("Ref.Desat");
                data.Columns.Add("Subj.LM");
                data.Columns.Add("Ref.LM");

                // The epoch range shown in the summary comes from the single period enclosing all
                // in-bed content. The loop below uses per-day analysis periods instead.
                Period inBedPeriod = StatsInPeriod.InBed.Periods.Content.Enclosing;

                Int32 from = _context.Workspace.DateToEpoch(inBedPeriod.From);
                Int32 to = _context.Workspace.DateToEpoch(inBedPeriod.To);
                _epochStart.Text = ReportFormat.Count(from);
                _epochEnd.Text = ReportFormat.Count(to);
                // Provisional value only; it is replaced after the loop by the number of in-bed
                // epochs actually compared.
                _epochTotal.Text = ReportFormat.Count(to - from);

                Int32 totalArousalDifferences = 0;
                Int32 totalRespirationDifferences = 0;
                Int32 totalDesaturationDifferences = 0;
                Int32 totalLimbMovementDifferences = 0;
                Int32 totalEpochs = 0;
                Int32 totalEpochsWithDifferences = 0;

                // Each day is scanned separately, and `from` and `to` are reused for that day's
                // analysis window.
                foreach (Period daysPeriod in Context.Workspace.GetDays())
                {
                    IStatsInPeriod dayStats = Context.Workspace.Statistics.In(daysPeriod);
                    Periods dayInBed = dayStats.InBed.Periods.Content;
                    DateTime start = dayStats.InAnalysis.Periods.From;
                    DateTime end = dayStats.InAnalysis.Periods.To;
                    TimeSpan epochSize = _context.Workspace.EpochSize;
                    from = _context.Workspace.DateToEpoch(start);
                    to = _context.Workspace.DateToEpoch(end);

                    // Converting the start to an epoch number and back places the first window on
                    // the boundary EpochToDate gives for that number, so each window matches one
                    // epoch number.
                    start = _context.Workspace.EpochToDate(from);
                    Period epoch = new Period(start, start + epochSize);

                    // Windows advance by one EpochSize until one starts at or after the end of the
                    // analysis window. A window that begins before the end is still compared even
                    // if it runs past it.
                    while (epoch.From < end)
                    {
                        // Taking the number from the centre means a window's own boundaries never
                        // decide which epoch number it gets.
                        Int32 number = _context.Workspace.DateToEpoch(epoch.Center);

                        // Epochs outside the in-bed periods are skipped without being counted, so
                        // they affect neither the totals nor the percentages.
                        if (!dayInBed.Overlap(epoch))
                        {
                            epoch = epoch.ShiftedBy(epochSize);
                            continue;
                        }

                        // try to find respiratory, arousal, desaturation and limb movement markers
                        IFindResult respSubject =
                            subject.Find(epoch, Period.Relation.Enclose,
                                         Types.Apnea | Types.Hypopnea);
                        // Arousals are matched by the broad Arousal type, so every arousal subtype
                        // in the map can appear in the description.
                        IFindResult arSubject =
                            subject.Find(epoch, Period.Relation.Enclose,
                                         Types.Arousal);
                        IFindResult desatSubject =
                            subject.Find(epoch, Period.Relation.Enclose,
                                         FullTypes.OxygenSaturation.Drop);
                        IFindResult respReference =
                            reference.Find(epoch, Period.Relation.Enclose,
                                           Types.Apnea | Types.Hypopnea);
                        IFindResult arReference =
                            reference.Find(epoch, Period.Relation.Enclose,
                                           Types.Arousal);
                        IFindResult desatReference =
                            reference.Find(epoch, Period.Relation.Enclose,
                                           FullTypes.OxygenSaturation.Drop);

                        // Both limb movement types are queried together, but only the number of
                        // hits is compared below.
                        IFindResult limSubject =
                            subject.Find(epoch, Period.Relation.Enclose,
                                         FullTypes.LimbMovement.Default | FullTypes.LimbMovement.Twitch);
                        IFindResult limReference =
                            reference.Find(epoch, Period.Relation.Enclose,
                                           FullTypes.LimbMovement.Default | FullTypes.LimbMovement.Twitch);

                        // One epoch can raise several category counters and still adds only one to
                        // totalEpochsWithDifferences.
                        Boolean hasDifferences = false;
                        String respSubjectDescription = GetDescription(respSubject);
                        String respReferenceDescription = GetDescription(respReference);
                        // The comparison ignores case but not order. Subject "OA, H" against
                        // reference "H, OA" counts as a respiratory difference, because the two
                        // joined lists differ.
                        if (String.Compare(respSubjectDescription, respReferenceDescription, true) != 0)
                        {
                            totalRespirationDifferences++;
                            hasDifferences = true;
                        }
                        String arSubjectDescription = GetDescription(arSubject);
                        String arReferenceDescription = GetDescription(arReference);
                        if (String.Compare(arSubjectDescription, arReferenceDescription, true) != 0)
                        {
                            totalArousalDifferences++;
                            hasDifferences = true;
                        }
                        String desatSubjectDescription = GetDescription(desatSubject);
                        String desatReferenceDescription = GetDescription(desatReference);
                        if (String.Compare(desatSubjectDescription, desatReferenceDescription, true) != 0)
                        {
                            totalDesaturationDifferences++;
                            hasDifferences = true;
                        }
                        // Limb movements count as matching whenever the counts are equal, whatever
                        // their times or types.
                        Int32 limSubjectCount = limSubject.Count;
                        Int32 limReferenceCount = limReference.Count;
                        if (limSubjectCount != limReferenceCount)
                        {
                            totalLimbMovementDifferences++;
                            hasDifferences = true;
                        }

                        // if there are any differences, add a row to the table
                        if (hasDifferences)
                        {
                            totalEpochsWithDifferences++;
                            DataRow row = data.NewRow();
                            row["Epoch"] = number.ToString();
                            row["Subj.Arousal"] = arSubjectDescription;
                            row["Ref.Arousal"] = arReferenceDescription;
                            row["Subj.Resp"] = respSubjectDescription;
                            row["Ref.Resp"] = respReferenceDescription;
                            row["Subj.Desat"] = desatSubjectDescription;
                            row["Ref.Desat"] = desatReferenceDescription;
                            row["Subj.LM"] = limSubjectCount.ToString();
                            row["Ref.LM"] = limReferenceCount.ToString();
                            data.Rows.Add(row);
                        }
                        totalEpochs++;
                        epoch = epoch.ShiftedBy(epochSize);
                    }
                }

                // Replaces the provisional to - from value with the number of in-bed epochs that
                // were compared.
                _epochTotal.Text = ReportFormat.Count(totalEpochs);
                // Without in-bed epochs the ratio would divide by zero, so Undefined is shown
                // instead. Example: 200 epochs, 30 with any difference gives 1 - 30/200 = 0.85,
                // which is passed to Percentage.
                if (totalEpochs > 0)
                    _totalPercentCorrect.Text =
                        ReportFormat.Percentage(1.0 - ((Double)totalEpochsWithDifferences / (Double)totalEpochs), true);
                else
                    _totalPercentCorrect.Text = ReportFormat.Undefined;
                _incorrectArousal.Text = ReportFormat.Count(totalArousalDifferences);
                _incorrectDesaturations.Text = ReportFormat.Count(totalDesaturationDifferences);
                _incorrectLimbMovement.Text = ReportFormat.Count(totalLimbMovementDifferences);
                _incorrectRespiratory.Text = ReportFormat.Count(totalRespirationDifferences);

                // Per-category agreement uses the same denominator. Example: 12 arousal
                // differences over 200 epochs gives 1 - 0.06 = 0.94.
                if (totalEpochs > 0)
                {
                    _correctArousals.Text =
                        ReportFormat.Percentage(1.0 - ((Double) totalArousalDifferences/(Double) totalEpochs), true);
                    _correctRespiratory.Text =
                        ReportFormat.Percentage(1.0 - ((Double) totalRespirationDifferences/(Double) totalEpochs), true);
                    _correctDesaturations.Text =
                        ReportFormat.Percentage(1.0 - ((Double) totalDesaturationDifferences/(Double) totalEpochs), true);
                    _correctLimbMovement.Text =
                        ReportFormat.Percentage(1.0 - ((Double) totalLimbMovementDifferences/(Double) totalEpochs), true);
                }
                else
                {
                    _correctArousals.Text = ReportFormat.Undefined;
                    _correctRespiratory.Text = ReportFormat.Undefined;
                    _correctDesaturations.Text = ReportFormat.Undefined;
                    _correctLimbMovement.Text = ReportFormat.Undefined;
                }

                // A new subreport is created on each format and bound to this call's table, so its
                // rows never carry over from an earlier pass.
                EpochComparisonSubReportPart subReportPart = new EpochComparisonSubReportPart();
                subReportPart.DataSource = data;
                _epochSubReport.Report = subReportPart;
            }
        }

        /// <summary>
        /// Reuses the active scoring when its group name matches, ignoring case under the current
        /// culture. Any other name is opened as a group, and a marker query is created over it.
        /// Recording must be non-null, as detail_Format checks before calling this.
        /// </summary>
        private IMarkerQuery GetPerspective(String scoringName)
        {
            if (
                String.Compare(_context.Workspace.Recording.Scorings.Active.Group.Name, scoringName,
                               StringComparison.CurrentCultureIgnoreCase) == 0)
            {
                return _context.Workspace.Recording.Scorings.Active;
            }
            else
            {
                IScoringGroup group = _context.Workspace.Recording.Scorings.Groups.Open(scoringName);
                return _context.Workspace.Recording.Scorings.Queries.Open(group);
            }
        }

        /// <summary>
        /// An empty result gives "-", so an epoch where both scorings have nothing matches.
        /// Otherwise each short label is followed by ", " and the trailing separator is trimmed:
        /// markers OA and H give "OA, H, ", which becomes "OA, H". Trim also strips leading commas
        /// and spaces, so an unmapped first marker gives ", OA, ", which becomes "OA".
        /// </summary>
        private String GetDescription(IFindResult results)
        {
            if (results.Count == 0)
                return "-";

            StringBuilder list = new StringBuilder();
            foreach (Marker marker in results.ToMarkers())
            {
                list.Append(GetShortDescription(marker) + ", ");
            }
            return list.ToString().Trim(new[] { ',', ' ', });
        }

        /// <summary>
        /// Types missing from _typeToShortLabel give an empty string instead of throwing.
        /// </summary>
        private String GetShortDescription(Marker m)
        {
            String type = m.Key.Type.ToString();

            if (_typeToShortLabel.ContainsKey(type))
                return _typeToShortLabel[type];

            return String.Empty;
        }

        /// <summary>
        /// Resolved lazily from the workspace properties "SubjectScoring" and "ReferenceScoring" in
        /// detail_Format.
        /// </summary>
        private String _subjectScoringName;
        private String _referenceScoringName;

        /// <summary>
        /// Provides the enclosing in-bed period used for the start and end epoch numbers. It must
        /// be set before formatting.
        /// </summary>
        public StatsInPeriod StatsInPeriod { get; set; }

        /// <summary>
        /// Must be set before the detail section is formatted, because detail_Format dereferences
        /// its Workspace directly.
        /// </summary>
        public IReportContext Context
        {
            get { return _context; }
            set { _context = value; }
        }

        private IReportContext _context;

        #endregion IReportPart Members

        /// <summary>
        /// Filled once in the constructor and read by GetShortDescription.
        /// </summary>
        private Dictionary<String, String> _typeToShortLabel = new Dictionary<String, String>();

        /// <summary>
        /// Attached to ReportStart in InitializeComponent and does nothing. All computation happens
        /// in detail_Format.
        /// </summary>
        private void EpochComparisonReportPart_ReportStart(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Disposes the designer container, if one was created, before the base report is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region ActiveReports Designer generated code

        /// <summary>
        ///   Required method for Designer support - do not modify
        ///   the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ResourceManager resources = new ResourceManager(typeof (EpochComparisonReportPart));
            this.detail = new DataDynamics.ActiveReports.Detail();
            this._epochComparisonSummaryHeaderLAbel = new DataDynamics.ActiveReports.Label();
            this.line1 = new DataDynamics.ActiveReports.Line();
            this._epochsTotalLabel = new DataDynamics.ActiveReports.Label();
            this._epochStartLabel = new DataDynamics.ActiveReports.Label();
            this._epochEndLabel = new DataDynamics.ActiveReports.Label();
            this._markerComparisonLabel = new DataDynamics.ActiveReports.Label();
            this._incorrectArousal = new DataDynamics.ActiveReports.TextBox();
            this._epochStart = new DataDynamics.ActiveReports.TextBox();
            this._epochEnd = new DataDynamics.ActiveReports.TextBox();
            this._incorrectEpochsLabel = new DataDynamics.ActiveReports.Label();
            this._percentCorrectLabel = new DataDynamics.ActiveReports.Label();
            this._arousalsLabel = new DataDynamics.ActiveReports.Label();
            this._respiratoryLabel = new DataDynamics.ActiveReports.Label();
            this._limbMovementsLabel = new DataDynamics.ActiveReports.Label();
            this.line2 = new DataDynamics.ActiveReports.Line();
            this._incorrectRespiratory = new DataDynamics.ActiveReports.TextBox();
            this._incorrectLimbMovement = new DataDynamics.ActiveReports.TextBox();
            this._correctArousals = new DataDynamics.ActiveReports.TextBox();
            this._correctRespiratory = new DataDynamics.ActiveReports.TextBox();
            this._correctLimbMovement = new DataDynamics.ActiveReports.TextBox();
            this._epochTotal = new DataDynamics.ActiveReports.TextBox();
            this._epochComparisonLabel = new DataDynamics.ActiveReports.Label();
            this.line3 = new DataDynamics.ActiveReports.Line();
            this._epochSubReport = new DataDynamics.ActiveReports.SubReport();
            this._desaturationsLabel = new DataDynamics.ActiveReports.Label();
            this._incorrectDesaturations = new DataDynamics.ActiveReports.TextBox();
            this._correctDesaturations = new DataDynamics.ActiveReports.TextBox();
            this.field1 = new DataDynamics.ActiveReports.Field();
            this.field2 = new DataDynamics.ActiveReports.Field();
            this._percentCorrectLabel2 = new DataDynamics.ActiveReports.Label();
            this._totalPercentCorrect = new DataDynamics.ActiveReports.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this._epochComparisonSummaryHeaderLAbel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._epochsTotalLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._epochStartLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._epochEndLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._markerComparisonLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._incorrectArousal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._epochStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._epochEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._incorrectEpochsLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._percentCorrectLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._arousalsLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._respiratoryLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._limbMovementsLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._incorrectRespiratory)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._incorrectLimbMovement)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._correctArousals)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._correctRespiratory)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._correctLimbMovement)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._epochTotal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._epochComparisonLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._desaturationsLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._incorrectDesaturations)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._correctDesaturations)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._percentCorrectLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._totalPercentCorrect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // detail
            // 
            this.detail.ColumnSpacing = 0F;
            this.detail.Controls.AddRange(new DataDynamics.ActiveReports.ARControl[]
                                              {
                                                  this._epochComparisonSummaryHeaderLAbel,
                                                  this.line1,
                                                  this._epochsTotalLabel,
                                                  this._epochStartLabel,
                                                  this._epochEndLabel,
                                                  this._markerComparisonLabel,
                                                  this._incorrectArousal,
                                                  this._epochStart,
                                                  this._epochEnd,
                                                  this._incorrectEpochsLabel,
                                                  this._percentCorrectLabel,
                                                  this._arousalsLabel,
                                                  this._respiratoryLabel,
                                                  this._limbMovementsLabel,
                                                  this._incorrectRespiratory,
                                                  this._incorrectLimbMovement,
                                                  this._correctArousals,
                                                  this._correctRespiratory,
                                                  this._correctLimbMovement,
                                                  this._epochTotal,
                                                  this._epochComparisonLabel,
                                                  this.line3,
                                                  this._epochSubReport,
                                                  this._desaturationsLabel,
                                                  this._incorrectDesaturations,
                                                  this._correctDesaturations,
                                                  this._percentCorrectLabel2,
                                                  this._totalPercentCorrect,
                                                  this.line2
                                              });
            this.detail.Height = 1.895833F;
            this.detail.Name = "detail";
            this.detail.KeepTogether = true;
            this.detail.Format += new System.EventHandler(this.detail_Format);
            // 
            // _epochComparisonSummaryHeaderLAbel
            // 
            this._epochComparisonSummaryHeaderLAbel.Border.BottomColor = System.Drawing.Color.Black;
            this._epochComparisonSummaryHeaderLAbel.Border.BottomStyle =
                DataDynamics.ActiveReports.BorderLineStyle.None;
            this._epochComparisonSummaryHeaderLAbel.Border.LeftColor = System.Drawing.Color.Black;
            this._epochComparisonSummaryHeaderLAbel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._epochComparisonSummaryHeaderLAbel.Border.RightColor = System.Drawing.Color.Black;
            this._epochComparisonSummaryHeaderLAbel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._epochComparisonSummaryHeaderLAbel.Border.TopColor = System.Drawing.Color.Black;
            this._epochComparisonSummaryHeaderLAbel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._epochComparisonSummaryHeaderLAbel.Height = 0.25F;
            this._epochComparisonSummaryHeaderLAbel.HyperLink = null;
            this._epochComparisonSummaryHeaderLAbel.Left = 0F;
            this._epochComparisonSummaryHeaderLAbel.Name = "_epochComparisonSummaryHeaderLAbel";
            this._epochComparisonSummaryHeaderLAbel.Style = "ddo-char-set: 0; font-size: 14.25pt; vertical-align: bottom; ";
            this._epochComparisonSummaryHeaderLAbel.Text = "Epoch Comparison Summary";
            this._epochComparisonSummaryHeaderLAbel.Top = 0F;
            this._epochComparisonSummaryHeaderLAbel.Width = 5.9375F;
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
            this.line1.Left = 0F;
            this.line1.LineWeight = 1F;
            this.line1.Name = "line1";
            this.line1.Top = 0.25F;
            this.line1.Width = 7.0625F;
            this.line1.X1 = 7.0625F;
            this.line1.X2 = 0F;
            this.line1.Y1 = 0.25F;
            this.line1.Y2 = 0.25F;
            // 
            // _epochsTotalLabel
            // 
            this._epochsTotalLabel.Border.BottomColor = System.Drawing.Color.Black;
            this._epochsTotalLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._epochsTotalLabel.Border.LeftColor = System.Drawing.Color.Black;
            this._epochsTotalLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._epochsTotalLabel.Border.RightColor = System.Drawing.Color.Black;
            this._epochsTotalLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._epochsTotalLabel.Border.TopColor = System.Drawing.Color.Black;
            this._epochsTotalLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._epochsTotalLabel.Height = 0.1875F;
            this._epochsTotalLabel.HyperLink = null;
            this._epochsTotalLabel.Left = 0.0625F;
            this._epochsTotalLabel.Name = "_epochsTotalLabel";
            this._epochsTotalLabel.Style = "";
            this._epochsTotalLabel.Text = "Total Epochs";
            this._epochsTotalLabel.Top = 0.3125F;
            this._epochsTotalLabel.Width = 1.5625F;
            // 
            // _epochStartLabel
            // 
            this._epochStartLabel.Border.BottomColor = System.Drawing.Color.Black;
            this._epochStartLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._epochStartLabel.Border.LeftColor = System.Drawing.Color.Black;
            this._epochStartLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._epochStartLabel.Border.RightColor = System.Drawing.Color.Black;
            this._epochStartLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._epochStartLabel.Border.TopColor = System.Drawing.Color.Black;
            this._epochStartLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._epochStartLabel.Height = 0.1875F;
            this._epochStartLabel.HyperLink = null;
            this._epochStartLabel.Left = 0.0625F;
            this._epochStartLabel.Name = "_epochStartLabel";
            this._epochStartLabel.Style = "";
            this._epochStartLabel.Text = "Start Epoch #";
            this._epochStartLabel.Top = 0.5F;
            this._epochStartLabel.Width = 1.5625F;
            // 
            // _epochEndLabel
            // 
            this._epochEndLabel.Border.BottomColor = System.Drawing.Color.Black;
            this._epochEndLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._epochEndLabel.Border.LeftColor = System.Drawing.Color.Black;
            this._epochEndLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._epochEndLabel.Border.RightColor = System.Drawing.Color.Black;
            this._epochEndLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._epochEndLabel.Border.TopColor = System.Drawing.Color.Black;
            this._epochEndLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._epochEndLabel.Height = 0.1875F;
            this._epochEndLabel.HyperLink = null;
            this._epochEndLabel.Left = 0.0625F;
            this._epochEndLabel.Name = "_epochEndLabel";
            this._epochEndLabel.Style = "";
            this._epochEndLabel.Text = "End Epoch #";
            this._epochEndLabel.Top = 0.6875F;
            this._epochEndLabel.Width = 1.5625F;
            // 
            // _markerComparisonLabel
            // 
            this._markerComparisonLabel.Border.BottomColor = System.Drawing.Color.Black;
            this._markerComparisonLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._markerComparisonLabel.Border.LeftColor = System.Drawing.Color.Black;
            this._markerComparisonLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._markerComparisonLabel.Border.RightColor = System.Drawing.Color.Black;
            this._markerComparisonLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._markerComparisonLabel.Border.TopColor = System.Drawing.Color.Black;
            this._markerComparisonLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._markerComparisonLabel.Height = 0.1875F;
            this._markerComparisonLabel.HyperLink = null;
            this._markerComparisonLabel.Left = 2.625F;
            this._markerComparisonLabel.Name = "_markerComparisonLabel";
            this._markerComparisonLabel.Style = "";
            this._markerComparisonLabel.Text = "Marker Comparison";
            this._markerComparisonLabel.Top = 0.3125F;
            this._markerComparisonLabel.Width = 2.1875F;
            // 
            // _incorrectArousal
            // 
            this._incorrectArousal.Border.BottomColor = System.Drawing.Color.Black;
            this._incorrectArousal.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._incorrectArousal.Border.LeftColor = System.Drawing.Color.Black;
            this._incorrectArousal.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._incorrectArousal.Border.RightColor = System.Drawing.Color.Black;
            this._incorrectArousal.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._incorrectArousal.Border.TopColor = System.Drawing.Color.Black;
            this._incorrectArousal.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._incorrectArousal.Height = 0.1875F;
            this._incorrectArousal.Left = 4.8125F;
            this._incorrectArousal.Name = "_incorrectArousal";
            this._incorrectArousal.Style = "text-align: center; ";
            this._incorrectArousal.Text = "-";
            this._incorrectArousal.Top = 0.5F;
            this._incorrectArousal.Width = 0.9375F;
            // 
            // _epochStart
            // 
            this._epochStart.Border.BottomColor = System.Drawing.Color.Black;
            this._epochStart.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._epochStart.Border.LeftColor = System.Drawing.Color.Black;
            this._epochStart.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._epochStart.Border.RightColor = System.Drawing.Color.Black;
            this._epochStart.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._epochStart.Border.TopColor = System.Drawing.Color.Black;
            this._epochStart.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._epochStart.Height = 0.1875F;
            this._epochStart.Left = 1.625F;
            this._epochStart.Name = "_epochStart";
            this._epochStart.Style = "";
            this._epochStart.Text = "-";
            this._epochStart.Top = 0.5F;
            this._epochStart.Width = 0.75F;
            // 
            // _epochEnd
            // 
            this._epochEnd.Border.BottomColor = System.Drawing.Color.Black;
            this._epochEnd.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._epochEnd.Border.LeftColor = System.Drawing.Color.Black;
            this._epochEnd.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._epochEnd.Border.RightColor = System.Drawing.Color.Black;
            this._epochEnd.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._epochEnd.Border.TopColor = System.Drawing.Color.Black;
            this._epochEnd.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._epochEnd.Height = 0.1875F;
            this._epochEnd.Left = 1.625F;
            this._epochEnd.Name = "_epochEnd";
            this._epochEnd.Style = "";
            this._epochEnd.Text = "-";
            this._epochEnd.Top = 0.6875F;
            this._epochEnd.Width = 0.75F;
            // 
            // _incorrectEpochsLabel
            // 
            this._incorrectEpochsLabel.Border.BottomColor = System.Drawing.Color.Black;
            this._incorrectEpochsLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._incorrectEpochsLabel.Border.LeftColor = System.Drawing.Color.Black;
            this._incorrectEpochsLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._incorrectEpochsLabel.Border.RightColor = System.Drawing.Color.Black;
            this._incorrectEpochsLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._incorrectEpochsLabel.Border.TopColor = System.Drawing.Color.Black;
            this._incorrectEpochsLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._incorrectEpochsLabel.Height = 0.1875F;
            this._incorrectEpochsLabel.HyperLink = null;
            this._incorrectEpochsLabel.Left = 4.8125F;
            this._incorrectEpochsLabel.Name = "_incorrectEpochsLabel";
            this._incorrectEpochsLabel.Style = "ddo-char-set: 0; text-align: center; font-size: 9pt; ";
            this._incorrectEpochsLabel.Text = "Incorrect";
            this._incorrectEpochsLabel.Top = 0.3125F;
            this._incorrectEpochsLabel.Width = 0.9375F;
            // 
            // _percentCorrectLabel
            // 
            this._percentCorrectLabel.Border.BottomColor = System.Drawing.Color.Black;
            this._percentCorrectLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._percentCorrectLabel.Border.LeftColor = System.Drawing.Color.Black;
            this._percentCorrectLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._percentCorrectLabel.Border.RightColor = System.Drawing.Color.Black;
            this._percentCorrectLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._percentCorrectLabel.Border.TopColor = System.Drawing.Color.Black;
            this._percentCorrectLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._percentCorrectLabel.Height = 0.1875F;
            this._percentCorrectLabel.HyperLink = null;
            this._percentCorrectLabel.Left = 5.75F;
            this._percentCorrectLabel.Name = "_percentCorrectLabel";
            this._percentCorrectLabel.Style = "ddo-char-set: 0; text-align: center; font-size: 9pt; ";
            this._percentCorrectLabel.Text = "% Correct";
            this._percentCorrectLabel.Top = 0.3125F;
            this._percentCorrectLabel.Width = 0.875F;
            // 
            // _arousalsLabel
            // 
            this._arousalsLabel.Border.BottomColor = System.Drawing.Color.Black;
            this._arousalsLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._arousalsLabel.Border.LeftColor = System.Drawing.Color.Black;
            this._arousalsLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._arousalsLabel.Border.RightColor = System.Drawing.Color.Black;
            this._arousalsLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._arousalsLabel.Border.TopColor = System.Drawing.Color.Black;
            this._arousalsLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._arousalsLabel.Height = 0.1875F;
            this._arousalsLabel.HyperLink = null;
            this._arousalsLabel.Left = 2.6875F;
            this._arousalsLabel.Name = "_arousalsLabel";
            this._arousalsLabel.Style = "";
            this._arousalsLabel.Text = "Arousals";
            this._arousalsLabel.Top = 0.5F;
            this._arousalsLabel.Width = 2.125F;
            // 
            // _respiratoryLabel
            // 
            this._respiratoryLabel.Border.BottomColor = System.Drawing.Color.Black;
            this._respiratoryLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._respiratoryLabel.Border.LeftColor = System.Drawing.Color.Black;
            this._respiratoryLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._respiratoryLabel.Border.RightColor = System.Drawing.Color.Black;
            this._respiratoryLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._respiratoryLabel.Border.TopColor = System.Drawing.Color.Black;
            this._respiratoryLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._respiratoryLabel.Height = 0.1875F;
            this._respiratoryLabel.HyperLink = null;
            this._respiratoryLabel.Left = 2.6875F;
            this._respiratoryLabel.Name = "_respiratoryLabel";
            this._respiratoryLabel.Style = "";
            this._respiratoryLabel.Text = "Respiratory";
            this._respiratoryLabel.Top = 0.6875F;
            this._respiratoryLabel.Width = 2.125F;
            // 
            // _limbMovementsLabel
            // 
            this._limbMovementsLabel.Border.BottomColor = System.Drawing.Color.Black;
            this._limbMovementsLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._limbMovementsLabel.Border.LeftColor = System.Drawing.Color.Black;
            this._limbMovementsLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._limbMovementsLabel.Border.RightColor = System.Drawing.Color.Black;
            this._limbMovementsLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._limbMovementsLabel.Border.TopColor = System.Drawing.Color.Black;
            this._limbMovementsLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._limbMovementsLabel.Height = 0.1875F;
            this._limbMovementsLabel.HyperLink = null;
            this._limbMovementsLabel.Left = 2.6875F;
            this._limbMovementsLabel.Name = "_limbMovementsLabel";
            this._limbMovementsLabel.Style = "";
            this._limbMovementsLabel.Text = "Limb Movements";
            this._limbMovementsLabel.Top = 1.0625F;
            this._limbMovementsLabel.Width = 2.125F;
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
            this.line2.Left = 2.625F;
            this.line2.LineWeight = 1F;
            this.line2.Name = "line2";
            this.line2.Top = 0.5F;
            this.line2.Width = 4.375F;
            this.line2.X1 = 2.625F;
            this.line2.X2 = 7F;
            this.line2.Y1 = 0.5F;
            this.line2.Y2 = 0.5F;
            // 
            // _incorrectRespiratory
            // 
            this._incorrectRespiratory.Border.BottomColor = System.Drawing.Color.Black;
            this._incorrectRespiratory.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._incorrectRespiratory.Border.LeftColor = System.Drawing.Color.Black;
            this._incorrectRespiratory.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._incorrectRespiratory.Border.RightColor = System.Drawing.Color.Black;
            this._incorrectRespiratory.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._incorrectRespiratory.Border.TopColor = System.Drawing.Color.Black;
            this._incorrectRespiratory.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._incorrectRespiratory.Height = 0.1875F;
            this._incorrectRespiratory.Left = 4.8125F;
            this._incorrectRespiratory.Name = "_incorrectRespiratory";
            this._incorrectRespiratory.Style = "text-align: center; ";
            this._incorrectRespiratory.Text = "-";
            this._incorrectRespiratory.Top = 0.6875F;
            this._incorrectRespiratory.Width = 0.9375F;
            // 
            // _incorrectLimbMovement
            // 
            this._incorrectLimbMovement.Border.BottomColor = System.Drawing.Color.Black;
            this._incorrectLimbMovement.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._incorrectLimbMovement.Border.LeftColor = System.Drawing.Color.Black;
            this._incorrectLimbMovement.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._incorrectLimbMovement.Border.RightColor = System.Drawing.Color.Black;
            this._incorrectLimbMovement.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._incorrectLimbMovement.Border.TopColor = System.Drawing.Color.Black;
            this._incorrectLimbMovement.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._incorrectLimbMovement.Height = 0.1875F;
            this._incorrectLimbMovement.Left = 4.8125F;
            this._incorrectLimbMovement.Name = "_incorrectLimbMovement";
            this._incorrectLimbMovement.Style = "text-align: center; ";
            this._incorrectLimbMovement.Text = "-";
            this._incorrectLimbMovement.Top = 1.0625F;
            this._incorrectLimbMovement.Width = 0.9375F;
            // 
            // _correctArousals
            // 
            this._correctArousals.Border.BottomColor = System.Drawing.Color.Black;
            this._correctArousals.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._correctArousals.Border.LeftColor = System.Drawing.Color.Black;
            this._correctArousals.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._correctArousals.Border.RightColor = System.Drawing.Color.Black;
            this._correctArousals.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._correctArousals.Border.TopColor = System.Drawing.Color.Black;
            this._correctArousals.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._correctArousals.Height = 0.1875F;
            this._correctArousals.Left = 5.75F;
            this._correctArousals.Name = "_correctArousals";
            this._correctArousals.Style = "text-align: center; ";
            this._correctArousals.Text = "-";
            this._correctArousals.Top = 0.5F;
            this._correctArousals.Width = 0.875F;
            // 
            // _correctRespiratory
            // 
            this._correctRespiratory.Border.BottomColor = System.Drawing.Color.Black;
            this._correctRespiratory.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._correctRespiratory.Border.LeftColor = System.Drawing.Color.Black;
            this._correctRespiratory.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._correctRespiratory.Border.RightColor = System.Drawing.Color.Black;
            this._correctRespiratory.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._correctRespiratory.Border.TopColor = System.Drawing.Color.Black;
            this._correctRespiratory.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._correctRespiratory.Height = 0.1875F;
            this._correctRespiratory.Left = 5.75F;
            this._correctRespiratory.Name = "_correctRespiratory";
            this._correctRespiratory.Style = "text-align: center; ";
            this._correctRespiratory.Text = "-";
            this._correctRespiratory.Top = 0.6875F;
            this._correctRespiratory.Width = 0.875F;
            // 
            // _correctLimbMovement
            // 
            this._correctLimbMovement.Border.BottomColor = System.Drawing.Color.Black;
            this._correctLimbMovement.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._correctLimbMovement.Border.LeftColor = System.Drawing.Color.Black;
            this._correctLimbMovement.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._correctLimbMovement.Border.RightColor = System.Drawing.Color.Black;
            this._correctLimbMovement.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._correctLimbMovement.Border.TopColor = System.Drawing.Color.Black;
            this._correctLimbMovement.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._correctLimbMovement.Height = 0.1875F;
            this._correctLimbMovement.Left = 5.75F;
            this._correctLimbMovement.Name = "_correctLimbMovement";
            this._correctLimbMovement.Style = "text-align: center; ";
            this._correctLimbMovement.Text = "-";
            this._correctLimbMovement.Top = 1.0625F;
            this._correctLimbMovement.Width = 0.875F;
            // 
            // _epochTotal
            // 
            this._epochTotal.Border.BottomColor = System.Drawing.Color.Black;
            this._epochTotal.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._epochTotal.Border.LeftColor = System.Drawing.Color.Black;
            this._epochTotal.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._epochTotal.Border.RightColor = System.Drawing.Color.Black;
            this._epochTotal.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._epochTotal.Border.TopColor = System.Drawing.Color.Black;
            this._epochTotal.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._epochTotal.Height = 0.1875F;
            this._epochTotal.Left = 1.625F;
            this._epochTotal.Name = "_epochTotal";
            this._epochTotal.Style = "";
            this._epochTotal.Text = "-";
            this._epochTotal.Top = 0.3125F;
            this._epochTotal.Width = 0.75F;
            // 
            // _epochComparisonLabel
            // 
            this._epochComparisonLabel.Border.BottomColor = System.Drawing.Color.Black;
            this._epochComparisonLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._epochComparisonLabel.Border.LeftColor = System.Drawing.Color.Black;
            this._epochComparisonLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._epochComparisonLabel.Border.RightColor = System.Drawing.Color.Black;
            this._epochComparisonLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._epochComparisonLabel.Border.TopColor = System.Drawing.Color.Black;
            this._epochComparisonLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._epochComparisonLabel.Height = 0.25F;
            this._epochComparisonLabel.HyperLink = null;
            this._epochComparisonLabel.Left = 0F;
            this._epochComparisonLabel.Name = "_epochComparisonLabel";
            this._epochComparisonLabel.Style = "ddo-char-set: 0; font-size: 14.25pt; vertical-align: bottom; ";
            this._epochComparisonLabel.Text = "Epoch Comparison";
            this._epochComparisonLabel.Top = 1.375F;
            this._epochComparisonLabel.Width = 5.9375F;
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
            this.line3.Height = 0F;
            this.line3.Left = 0F;
            this.line3.LineWeight = 1F;
            this.line3.Name = "line3";
            this.line3.Top = 1.625F;
            this.line3.Width = 7.0625F;
            this.line3.X1 = 7.0625F;
            this.line3.X2 = 0F;
            this.line3.Y1 = 1.625F;
            this.line3.Y2 = 1.625F;
            // 
            // _epochSubReport
            // 
            this._epochSubReport.Border.BottomColor = System.Drawing.Color.Black;
            this._epochSubReport.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._epochSubReport.Border.LeftColor = System.Drawing.Color.Black;
            this._epochSubReport.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._epochSubReport.Border.RightColor = System.Drawing.Color.Black;
            this._epochSubReport.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._epochSubReport.Border.TopColor = System.Drawing.Color.Black;
            this._epochSubReport.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._epochSubReport.CloseBorder = false;
            this._epochSubReport.Height = 0.1875F;
            this._epochSubReport.Left = 0F;
            this._epochSubReport.Name = "_epochSubReport";
            this._epochSubReport.Report = null;
            this._epochSubReport.ReportName = "subReport1";
            this._epochSubReport.Top = 1.6875F;
            this._epochSubReport.Width = 7.125F;
            // 
            // _desaturationsLabel
            // 
            this._desaturationsLabel.Border.BottomColor = System.Drawing.Color.Black;
            this._desaturationsLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._desaturationsLabel.Border.LeftColor = System.Drawing.Color.Black;
            this._desaturationsLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._desaturationsLabel.Border.RightColor = System.Drawing.Color.Black;
            this._desaturationsLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._desaturationsLabel.Border.TopColor = System.Drawing.Color.Black;
            this._desaturationsLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._desaturationsLabel.Height = 0.1875F;
            this._desaturationsLabel.HyperLink = null;
            this._desaturationsLabel.Left = 2.6875F;
            this._desaturationsLabel.Name = "_desaturationsLabel";
            this._desaturationsLabel.Style = "";
            this._desaturationsLabel.Text = "Desaturations";
            this._desaturationsLabel.Top = 0.875F;
            this._desaturationsLabel.Width = 2.125F;
            // 
            // _incorrectDesaturations
            // 
            this._incorrectDesaturations.Border.BottomColor = System.Drawing.Color.Black;
            this._incorrectDesaturations.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._incorrectDesaturations.Border.LeftColor = System.Drawing.Color.Black;
            this._incorrectDesaturations.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._incorrectDesaturations.Border.RightColor = System.Drawing.Color.Black;
            this._incorrectDesaturations.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._incorrectDesaturations.Border.TopColor = System.Drawing.Color.Black;
            this._incorrectDesaturations.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._incorrectDesaturations.Height = 0.1875F;
            this._incorrectDesaturations.Left = 4.8125F;
            this._incorrectDesaturations.Name = "_incorrectDesaturations";
            this._incorrectDesaturations.Style = "text-align: center; ";
            this._incorrectDesaturations.Text = "-";
            this._incorrectDesaturations.Top = 0.875F;
            this._incorrectDesaturations.Width = 0.9375F;
            // 
            // _correctDesaturations
            // 
            this._correctDesaturations.Border.BottomColor = System.Drawing.Color.Black;
            this._correctDesaturations.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._correctDesaturations.Border.LeftColor = System.Drawing.Color.Black;
            this._correctDesaturations.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._correctDesaturations.Border.RightColor = System.Drawing.Color.Black;
            this._correctDesaturations.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._correctDesaturations.Border.TopColor = System.Drawing.Color.Black;
            this._correctDesaturations.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._correctDesaturations.Height = 0.1875F;
            this._correctDesaturations.Left = 5.75F;
            this._correctDesaturations.Name = "_correctDesaturations";
            this._correctDesaturations.Style = "text-align: center; ";
            this._correctDesaturations.Text = "-";
            this._correctDesaturations.Top = 0.875F;
            this._correctDesaturations.Width = 0.875F;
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
            // _percentCorrectLabel2
            // 
            this._percentCorrectLabel2.Border.BottomColor = System.Drawing.Color.Black;
            this._percentCorrectLabel2.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._percentCorrectLabel2.Border.LeftColor = System.Drawing.Color.Black;
            this._percentCorrectLabel2.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._percentCorrectLabel2.Border.RightColor = System.Drawing.Color.Black;
            this._percentCorrectLabel2.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._percentCorrectLabel2.Border.TopColor = System.Drawing.Color.Black;
            this._percentCorrectLabel2.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._percentCorrectLabel2.Height = 0.1875F;
            this._percentCorrectLabel2.HyperLink = null;
            this._percentCorrectLabel2.Left = 0.0625F;
            this._percentCorrectLabel2.Name = "_percentCorrectLabel2";
            this._percentCorrectLabel2.Style = "";
            this._percentCorrectLabel2.Text = "% Correct";
            this._percentCorrectLabel2.Top = 0.875F;
            this._percentCorrectLabel2.Width = 1.5625F;
            // 
            // _totalPercentCorrect
            // 
            this._totalPercentCorrect.Border.BottomColor = System.Drawing.Color.Black;
            this._totalPercentCorrect.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._totalPercentCorrect.Border.LeftColor = System.Drawing.Color.Black;
            this._totalPercentCorrect.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._totalPercentCorrect.Border.RightColor = System.Drawing.Color.Black;
            this._totalPercentCorrect.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._totalPercentCorrect.Border.TopColor = System.Drawing.Color.Black;
            this._totalPercentCorrect.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._totalPercentCorrect.Height = 0.1875F;
            this._totalPercentCorrect.Left = 1.625F;
            this._totalPercentCorrect.Name = "_totalPercentCorrect";
            this._totalPercentCorrect.Style = "";
            this._totalPercentCorrect.Text = "-";
            this._totalPercentCorrect.Top = 0.875F;
            this._totalPercentCorrect.Width = 0.75F;
            // 
            // EpochComparisonReportPart
            // 
            this.MasterReport = false;
            this.CalculatedFields.Add(this.field1);
            this.CalculatedFields.Add(this.field2);
            this.PageSettings.PaperHeight = 10.5F;
            this.PageSettings.PaperWidth = 7.25F;
            this.PrintWidth = 7.135417F;
            this.Sections.Add(this.detail);
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Arial; font-style: normal; text-decoration: none; font-weight: normal; font-size: 10pt; color: Black; ", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 16pt; font-weight: bold; ", "Heading1", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Times New Roman; font-size: 14pt; font-weight: bold; font-style: italic; ", "Heading2", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 13pt; font-weight: bold; ", "Heading3", "Normal"));
            this.ReportStart += new System.EventHandler(this.EpochComparisonReportPart_ReportStart);
            ((System.ComponentModel.ISupportInitialize)(this._epochComparisonSummaryHeaderLAbel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._epochsTotalLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._epochStartLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._epochEndLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._markerComparisonLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._incorrectArousal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._epochStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._epochEnd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._incorrectEpochsLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._percentCorrectLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._arousalsLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._respiratoryLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._limbMovementsLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._incorrectRespiratory)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._incorrectLimbMovement)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._correctArousals)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._correctRespiratory)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._correctLimbMovement)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._epochTotal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._epochComparisonLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._desaturationsLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._incorrectDesaturations)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._correctDesaturations)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._percentCorrectLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._totalPercentCorrect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        #endregion ActiveReports Designer generated code

        /// <summary>
        /// Its Format event is attached to detail_Format in InitializeComponent, and its controls
        /// are passed to the translation update in the constructor.
        /// </summary>
        private Detail detail;
        #region Private fields

        private System.ComponentModel.IContainer components;

        /// <summary>
        ///   Required designer variable.
        /// </summary>
        private Field field1;
        /// <summary>
        /// Both calculated fields are string-typed with no formula, and the code shown never reads
        /// them.
        /// </summary>
        private Field field2;
        private Label _epochComparisonSummaryHeaderLAbel;
        private Line line1;
        private Label _epochsTotalLabel;
        private Label _epochStartLabel;
        private Label _epochEndLabel;
        private Label _markerComparisonLabel;
        /// <summary>
        /// The four "incorrect" text boxes show, per category, how many in-bed epochs disagreed.
        /// </summary>
        private TextBox _incorrectArousal;
        private TextBox _epochStart;
        private TextBox _epochEnd;
        private Label _incorrectEpochsLabel;
        private Label _percentCorrectLabel;
        private Line line2;
        private Label _arousalsLabel;
        private Label _respiratoryLabel;
        private Label _limbMovementsLabel;
        private TextBox _incorrectRespiratory;
        private TextBox _incorrectLimbMovement;
        /// <summary>
        /// The "correct" text boxes show 1 minus that category's share of disagreeing epochs, or
        /// Undefined when no epochs were compared.
        /// </summary>
        private TextBox _correctArousals;
        private TextBox _correctRespiratory;
        private TextBox _correctLimbMovement;
        private TextBox _epochTotal;
        private Label _epochComparisonLabel;
        private Line line3;
        /// <summary>
        /// Receives a new EpochComparisonSubReportPart every time detail_Format runs.
        /// </summary>
        private SubReport _epochSubReport;
        private Label _desaturationsLabel;
        private TextBox _incorrectDesaturations;
        private TextBox _correctDesaturations;
        private Label _percentCorrectLabel2;
        /// <summary>
        /// Shows the share of compared epochs with no disagreement in any category.
        /// </summary>
        private TextBox _totalPercentCorrect;

        #endregion Private fields
    }
}
