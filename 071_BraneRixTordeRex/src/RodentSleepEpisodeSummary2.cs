/*
 * Builds a sleep-state episode statistics table as an ActiveReports report part. The constructor
 * lays out a column header that repeats on each page, a detail row of six bound text boxes and a
 * footer rule. When the report engine raises DataInitialize, the handler reads merged sleep-marker
 * statistics from Context. It builds one row per state in a fixed order, with a formatted count
 * and formatted durations, and binds that table as the data source. Context must therefore be
 * assigned between construction and running the report, because nothing in this class sets it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.ComponentModel;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using ReportFormat = BraneRix.ComponentModel.ReportFormat;
namespace BraneRix.TordeRex
{
    /// <summary>
    /// Derives from ActiveReport3 for layout and rendering, and adds KeepWithNext and Context as
    /// the IReportPart members beside the inherited report API.
    /// </summary>
    public class RodentSleepEpisodeSummary2 : DataDynamics.ActiveReports.ActiveReport3, IReportPart
    {
        #region Constructors
        /// <summary>
        /// Backing store for Context. It stays null until a caller sets it, and DataInitialize
        /// reads it without a null check.
        /// </summary>
        private IReportContext context;
        #endregion
        /// <summary>
        /// Builds only the sections, controls and event wiring. Loading data is deferred to the
        /// DataInitialize event, so Context can still be assigned after construction.
        /// </summary>
        public RodentSleepEpisodeSummary2()
        {
            InitializeReport();
        }

        /// <summary>
        /// Fixed at false for every instance; there is no setter and no field behind it.
        /// </summary>
        public bool KeepWithNext
        {
            get { return false; }
        }
        #region Implementation
        /// <summary>
        /// Handles the header's Format event and has no body, so each header prints exactly as
        /// InitializeReport laid it out.
        /// </summary>
        private void GroupHeader1_Format(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Attached to ReportStart and changes nothing, so all setup happens in the constructor and
        /// in DataInitialize.
        /// </summary>
        private void RodentSleepEpisodeSummary_ReportStart(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Runs when the engine initializes data, before any row is read. It replaces DataSource
        /// and DataMember with a freshly built one-table DataSet on each run.
        /// </summary>
        private void RodentSleepEpisodeSummary2_DataInitialize(object sender, EventArgs e)
        {
            // Columns created by name alone default to the string type. Every cell below therefore
            // holds already formatted text, and the text boxes print it unchanged because their
            // OutputFormat is null.
            DataTable dt = new DataTable();
            // The detail text boxes bind by DataField to State, Number, Mean, StandardDeviation,
            // Minimum and Maximum. These column names must equal those strings for the boxes to
            // pick up their values.
            dt.Columns.Add(new DataColumn(Strings.StateColumn));
            dt.Columns.Add(new DataColumn("Number"));
            dt.Columns.Add(new DataColumn(Strings.MeanColumn));
            dt.Columns.Add(new DataColumn(Strings.StandardDeviationColumn));
            dt.Columns.Add(new DataColumn(Strings.MinimumColumn));
            dt.Columns.Add(new DataColumn(Strings.MaximumColumn));

            // Throws if Context is unset. Every row below is read from this one merged statistics
            // object for the sleep marker type.
            IMarkerStatistics stats = Context.Statistics.Markers[Types.Sleep].Merged;

            // The array fixes both which six states appear and their row order: ActiveWake, Wake,
            // Paradoxical, SWS1, SWS2, Artifact. A state missing from this list is never shown,
            // and the table always gets exactly six rows.
            foreach (MarkerType stateType in new MarkerType[] { FullTypes.Sleep.ActiveWake, FullTypes.Sleep.Wake, FullTypes.Sleep.Paradoxical, FullTypes.Sleep.SWS1, FullTypes.Sleep.SWS2, FullTypes.Sleep.Artifact })
            {
                // The event type lookup is used only to obtain the display label for the state.
                IEventType typeInfo = Context.Workspace.Application.Events.Types[stateType];
                // When no event type is registered for a state, the row still appears, with an
                // empty State cell.
                string name = typeInfo != null ? typeInfo.Properties.Label : string.Empty;
                // Each row reports the trimmed period statistics for its state. The lookup runs
                // for every state, including SWS1, whose result is replaced just below.
                PeriodStatistics stateStats = stats[stateType].Periods.Trimmed;

                // The SWS1 row is filled from the entry keyed by the bitwise OR of SWS and SWS1
                // instead of SWS1 alone. Its count and durations therefore come from that combined
                // key.
                if (stateType == FullTypes.Sleep.SWS1)
                    stateStats = stats[FullTypes.Sleep.SWS | FullTypes.Sleep.SWS1].Periods.Trimmed;

                // Values are added by position, so their order must follow the column order above:
                // label, count, mean, standard deviation, shortest duration and longest duration.
                // Each duration is formatted as seconds by ReportFormat.
                dt.Rows.Add(name, ReportFormat.Count(stateStats.Count), ReportFormat.DurationSeconds(stateStats.AverageDuration), ReportFormat.DurationSeconds(stateStats.StandardDevOfDurations), ReportFormat.DurationSeconds(stateStats.ShortestDuration), ReportFormat.DurationSeconds(stateStats.LongestDuration));
            }

            // The table is wrapped in a DataSet so it can be bound through the DataSource and
            // DataMember pair.
            DataSet ds = new DataSet();
            ds.Tables.Add(dt);
            this.DataSource = ds;
            // Read after Tables.Add so that DataMember names the table as the DataSet holds it.
            this.DataMember = dt.TableName;
        }

        /// <summary>
        /// Returns the statistics Context holds for one epoch. It is virtual so a subclass can
        /// supply a different source, and it needs Context to be set just as DataInitialize does.
        /// </summary>
        protected virtual IStatistics PeriodStatistics(Period epoch) { return Context.Statistics[epoch]; }

        /// <summary>
        /// Attached to the detail section's Format event and empty, so each detail row prints its
        /// bound values without per-row changes.
        /// </summary>
        private void arDetail4_Format(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Supplies the statistics and the application event types that DataInitialize reads. Set
        /// it after construction and before the report runs.
        /// </summary>
        public IReportContext Context
        {
            get { return context; }
            set { context = value; }
        }
        #endregion

        #region Other report code
        /// <summary>
        /// Disposes the components container only on explicit disposal. The null check covers a
        /// container that was never created; afterwards the base report releases its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Report Designer generated code
        /// <summary>
        /// Printed once per data row, so it appears six times, once per state.
        /// </summary>
        private Detail Detail;
        private Container components = null;

        /// <summary>
        /// Column header section holding two caption rows: the per-column titles, and beneath them
        /// the shared duration caption.
        /// </summary>
        private GroupHeader grpReportHeader;
        private GroupFooter grpReportFooter;
        /// <summary>
        /// Caption over the State column at the left edge of the header.
        /// </summary>
        private Label arTitle;

        private Label Label2;
        private Label Label3;
        private TextBox txtState;
        private TextBox txtNumber;
        private TextBox txtMean;
        private TextBox txtSD;
        private TextBox txtMin;
        private TextBox txtMax;
        /// <summary>
        /// Light gray horizontal rule placed in the footer below the detail rows.
        /// </summary>
        private Line line1;
        private DataDynamics.ActiveReports.Label Label16;
        private DataDynamics.ActiveReports.Label Label17;
        private DataDynamics.ActiveReports.Label Label18;
        private DataDynamics.ActiveReports.Label Label19;

        /// <summary>
        /// Creates every control, sets its layout in inches, adds the sections in print order and
        /// wires the event handlers. BeginInit and EndInit bracket the property setup so each
        /// control applies its settings as one batch.
        /// </summary>
        private void InitializeReport()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RodentSleepEpisodeSummary2));
            this.Detail = new DataDynamics.ActiveReports.Detail();
            this.txtState = new DataDynamics.ActiveReports.TextBox();
            this.txtNumber = new DataDynamics.ActiveReports.TextBox();
            this.txtMean = new DataDynamics.ActiveReports.TextBox();
            this.txtSD = new DataDynamics.ActiveReports.TextBox();
            this.txtMin = new DataDynamics.ActiveReports.TextBox();
            this.txtMax = new DataDynamics.ActiveReports.TextBox();
            this.grpReportHeader = new DataDynamics.ActiveReports.GroupHeader();
            this.arTitle = new DataDynamics.ActiveReports.Label();
            this.Label2 = new DataDynamics.ActiveReports.Label();
            this.Label3 = new DataDynamics.ActiveReports.Label();
            this.Label16 = new DataDynamics.ActiveReports.Label();
            this.Label17 = new DataDynamics.ActiveReports.Label();
            this.Label18 = new DataDynamics.ActiveReports.Label();
            this.Label19 = new DataDynamics.ActiveReports.Label();
            this.grpReportFooter = new DataDynamics.ActiveReports.GroupFooter();
            this.line1 = new DataDynamics.ActiveReports.Line();
            ((System.ComponentModel.ISupportInitialize)(this.txtState)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMean)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.arTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label19)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.ColumnSpacing = 0F;
            // All six detail text boxes share one row at the top of the section. Their x positions
            // match the header captions, so each value lines up under its title.
            this.Detail.Controls.AddRange(new DataDynamics.ActiveReports.ARControl[] {
            this.txtState,
            this.txtNumber,
            this.txtMean,
            this.txtSD,
            this.txtMin,
            this.txtMax});
            // At 0.1979 inch, the section is just taller than the tallest text box (0.19 inch), so
            // consecutive rows sit almost edge to edge.
            this.Detail.Height = 0.1979167F;
            // Keeps each row on a single page instead of splitting it at a page break.
            this.Detail.KeepTogether = true;
            this.Detail.Name = "Detail";
            this.Detail.Format += new System.EventHandler(this.arDetail4_Format);
            // 
            // txtState
            // 
            this.txtState.Alignment = DataDynamics.ActiveReports.TextAlignment.Center;
            this.txtState.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.txtState.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.txtState.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.txtState.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            // With CanGrow false and MultiLine false, the row height stays fixed, so a long state
            // label is cut to the one-inch box instead of enlarging the row.
            this.txtState.CanGrow = false;
            // DataField ties this box to a table column by name, not by position.
            this.txtState.DataField = "State";
            this.txtState.DistinctField = null;
            this.txtState.Font = new System.Drawing.Font("Arial", 9F);
            this.txtState.Location = new System.Drawing.PointF(0F, 0F);
            this.txtState.MultiLine = false;
            this.txtState.Name = "txtState";
            this.txtState.OutputFormat = null;
            this.txtState.Size = new System.Drawing.SizeF(1F, 0.1875F);
            this.txtState.Text = "State";
            // 
            // txtNumber
            // 
            this.txtNumber.Alignment = DataDynamics.ActiveReports.TextAlignment.Center;
            this.txtNumber.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.txtNumber.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.txtNumber.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.txtNumber.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.txtNumber.CanGrow = false;
            this.txtNumber.DataField = "Number";
            this.txtNumber.DistinctField = null;
            this.txtNumber.Font = new System.Drawing.Font("Arial", 9F);
            // From here on, columns start one inch apart at 1.375, 2.375, 3.375, 4.375 and 5.375,
            // and each is one inch wide. This leaves a 0.375 inch gap after the one-inch State
            // column.
            this.txtNumber.Location = new System.Drawing.PointF(1.375F, 0F);
            this.txtNumber.MultiLine = false;
            this.txtNumber.Name = "txtNumber";
            this.txtNumber.OutputFormat = null;
            this.txtNumber.Size = new System.Drawing.SizeF(1F, 0.19F);
            this.txtNumber.Text = "Number";
            // 
            // txtMean
            // 
            this.txtMean.Alignment = DataDynamics.ActiveReports.TextAlignment.Center;
            this.txtMean.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.txtMean.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.txtMean.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.txtMean.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.txtMean.CanGrow = false;
            this.txtMean.DataField = "Mean";
            this.txtMean.DistinctField = null;
            this.txtMean.Font = new System.Drawing.Font("Arial", 9F);
            this.txtMean.Location = new System.Drawing.PointF(2.375F, 0F);
            this.txtMean.MultiLine = false;
            this.txtMean.Name = "txtMean";
            this.txtMean.OutputFormat = null;
            this.txtMean.Size = new System.Drawing.SizeF(1F, 0.19F);
            this.txtMean.Text = "Mean";
            // 
            // txtSD
            // 
            this.txtSD.Alignment = DataDynamics.ActiveReports.TextAlignment.Center;
            this.txtSD.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.txtSD.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.txtSD.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.txtSD.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.txtSD.CanGrow = false;
            // Bound to the standard deviation column; its header caption is the SD label at the
            // same x position.
            this.txtSD.DataField = "StandardDeviation";
            this.txtSD.DistinctField = null;
            this.txtSD.Font = new System.Drawing.Font("Arial", 9F);
            this.txtSD.Location = new System.Drawing.PointF(3.375F, 0F);
            this.txtSD.MultiLine = false;
            this.txtSD.Name = "txtSD";
            this.txtSD.OutputFormat = null;
            this.txtSD.Size = new System.Drawing.SizeF(1F, 0.19F);
            this.txtSD.Text = "StandardDeviation";
            // 
            // txtMin
            // 
            this.txtMin.Alignment = DataDynamics.ActiveReports.TextAlignment.Center;
            this.txtMin.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.txtMin.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.txtMin.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.txtMin.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.txtMin.CanGrow = false;
            this.txtMin.DataField = "Minimum";
            this.txtMin.DistinctField = null;
            this.txtMin.Font = new System.Drawing.Font("Arial", 9F);
            this.txtMin.Location = new System.Drawing.PointF(4.375F, 0F);
            this.txtMin.MultiLine = false;
            this.txtMin.Name = "txtMin";
            this.txtMin.OutputFormat = null;
            this.txtMin.Size = new System.Drawing.SizeF(1F, 0.19F);
            this.txtMin.Text = "Minimum";
            // 
            // txtMax
            // 
            this.txtMax.Alignment = DataDynamics.ActiveReports.TextAlignment.Center;
            this.txtMax.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.txtMax.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.txtMax.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.txtMax.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.txtMax.CanGrow = false;
            this.txtMax.DataField = "Maximum";
            this.txtMax.DistinctField = null;
            this.txtMax.Font = new System.Drawing.Font("Arial", 9F);
            this.txtMax.Location = new System.Drawing.PointF(5.375F, 0F);
            this.txtMax.MultiLine = false;
            this.txtMax.Name = "txtMax";
            this.txtMax.OutputFormat = null;
            this.txtMax.Size = new System.Drawing.SizeF(1F, 0.19F);
            this.txtMax.Text = "Maximum";
            // 
            // grpReportHeader
            // 
            this.grpReportHeader.BackColor = System.Drawing.Color.WhiteSmoke;
            this.grpReportHeader.CanGrow = false;
            // CanShrink lets the header give up unused height, while CanGrow false keeps it from
            // growing beyond its designed height.
            this.grpReportHeader.CanShrink = true;
            this.grpReportHeader.Controls.AddRange(new DataDynamics.ActiveReports.ARControl[] {
            this.arTitle,
            this.Label2,
            this.Label3,
            this.Label16,
            this.Label17,
            this.Label18,
            this.Label19});
            // The 0.4375 inch height fits two caption rows of about 0.19 inch, stacked at y 0 and
            // y 0.1875, with a small margin below.
            this.grpReportHeader.Height = 0.4375F;
            this.grpReportHeader.Name = "grpReportHeader";
            // RepeatStyle.OnPage reprints the column captions at the top of every page the rows
            // continue onto.
            this.grpReportHeader.RepeatStyle = DataDynamics.ActiveReports.RepeatStyle.OnPage;
            this.grpReportHeader.Format += new System.EventHandler(this.GroupHeader1_Format);
            // 
            // arTitle
            // 
            this.arTitle.Alignment = DataDynamics.ActiveReports.TextAlignment.Center;
            this.arTitle.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.arTitle.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.arTitle.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.arTitle.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.arTitle.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            this.arTitle.HyperLink = null;
            this.arTitle.Location = new System.Drawing.PointF(0F, 0F);
            this.arTitle.Name = "arTitle";
            this.arTitle.Size = new System.Drawing.SizeF(1F, 0.19F);
            // Sits at x 0 and is one inch wide, matching txtState so the caption stays centered
            // over the state labels.
            this.arTitle.Text = "State";
            // 
            // Label2
            // 
            this.Label2.Alignment = DataDynamics.ActiveReports.TextAlignment.Center;
            this.Label2.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.Label2.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.Label2.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.Label2.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.Label2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            this.Label2.HyperLink = null;
            this.Label2.Location = new System.Drawing.PointF(1.375F, 0F);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.SizeF(1F, 0.19F);
            this.Label2.Text = "Number";
            // 
            // Label3
            // 
            this.Label3.Alignment = DataDynamics.ActiveReports.TextAlignment.Center;
            this.Label3.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.Label3.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.Label3.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.Label3.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.Label3.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular);
            this.Label3.HyperLink = null;
            this.Label3.Location = new System.Drawing.PointF(2.375F, 0F);
            this.Label3.Name = "Label3";
            this.Label3.Size = new System.Drawing.SizeF(1F, 0.1875F);
            this.Label3.Text = "Mean";
            // 
            // Label16
            // 
            this.Label16.Alignment = DataDynamics.ActiveReports.TextAlignment.Center;
            this.Label16.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.Label16.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.Label16.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.Label16.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.Label16.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            this.Label16.HyperLink = null;
            // The second header row starts at x 2.375 under the Mean caption and is four inches
            // wide. It spans the Mean, SD, Minimum and Maximum columns (2.375 to 6.375) as one
            // shared caption for the four duration columns.
            this.Label16.Location = new System.Drawing.PointF(2.375F, 0.1875F);
            this.Label16.Name = "Label16";
            this.Label16.Size = new System.Drawing.SizeF(4F, 0.1875F);
            this.Label16.Text = "Duration (Seconds)";
            // 
            // Label17
            // 
            this.Label17.Alignment = DataDynamics.ActiveReports.TextAlignment.Center;
            this.Label17.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.Label17.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.Label17.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.Label17.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.Label17.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular);
            this.Label17.HyperLink = null;
            this.Label17.Location = new System.Drawing.PointF(3.375F, 0F);
            this.Label17.Name = "Label17";
            this.Label17.Size = new System.Drawing.SizeF(1F, 0.1875F);
            this.Label17.Text = "SD";
            // 
            // Label18
            // 
            this.Label18.Alignment = DataDynamics.ActiveReports.TextAlignment.Center;
            this.Label18.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.Label18.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.Label18.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.Label18.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.Label18.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular);
            this.Label18.HyperLink = null;
            this.Label18.Location = new System.Drawing.PointF(4.375F, 0F);
            this.Label18.Name = "Label18";
            this.Label18.Size = new System.Drawing.SizeF(1F, 0.1875F);
            this.Label18.Text = "Minimum";
            // 
            // Label19
            // 
            this.Label19.Alignment = DataDynamics.ActiveReports.TextAlignment.Center;
            this.Label19.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.Label19.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.Label19.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.Label19.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.Label19.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular);
            this.Label19.HyperLink = null;
            this.Label19.Location = new System.Drawing.PointF(5.375F, 0F);
            this.Label19.Name = "Label19";
            this.Label19.Size = new System.Drawing.SizeF(1F, 0.1875F);
            this.Label19.Text = "Maximum";
            // 
            // grpReportFooter
            // 
            this.grpReportFooter.Controls.AddRange(new DataDynamics.ActiveReports.ARControl[] {
            this.line1});
            this.grpReportFooter.Height = 0F;
            this.grpReportFooter.Name = "grpReportFooter";
            // 
            // line1
            // 
            this.line1.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.line1.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.line1.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.line1.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.line1.LineColor = System.Drawing.Color.LightGray;
            this.line1.LineWeight = 1F;
            this.line1.Name = "line1";
            this.line1.X1 = 0F;
            // Runs from x 0 to x 6 at y 0, a horizontal rule at the top of the footer.
            this.line1.X2 = 6F;
            this.line1.Y1 = 0F;
            this.line1.Y2 = 0F;
            // 
            // RodentSleepEpisodeSummary2
            // 
            this.PageSettings.PaperHeight = 11F;
            this.PageSettings.PaperWidth = 8.5F;
            // Printable body width in inches, shared by all sections.
            this.PrintWidth = 6.041667F;
            // Sections print in the order they are added: header first, then detail rows, then
            // footer. Reordering these calls changes where each band prints.
            this.Sections.Add(this.grpReportHeader);
            this.Sections.Add(this.Detail);
            this.Sections.Add(this.grpReportFooter);
            // This wiring makes DataInitialize run when the report starts fetching data; without
            // it no data source is built for the detail rows.
            this.DataInitialize += new System.EventHandler(this.RodentSleepEpisodeSummary2_DataInitialize);
            this.ReportStart += new System.EventHandler(this.RodentSleepEpisodeSummary_ReportStart);
            ((System.ComponentModel.ISupportInitialize)(this.txtState)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMean)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.arTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label19)).EndInit();

        }

        #endregion
        #endregion
    }
}
