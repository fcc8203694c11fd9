/*
 * Builds a report section that shows a small table of periodic limb movement counts and per-hour
 * indices, plus the same figures for movements followed by an arousal. AasmMovementEventsPlugin
 * hands out new instances of the report part. InitializeComponent lays out the labels and grid
 * lines and hooks OnFormat to the detail section's Format event. StatsInPeriod must be set before
 * the report runs, because OnFormat reads its in-bed statistics to overwrite the four value
 * labels, which otherwise show "-".
 */
using System;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using ReportFormat = BraneRix.ComponentModel.ReportFormat;
using BraneRix.CommonStrings;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.Statistics;
using BraneRix.ReportEngine;

namespace BraneRix.PSGReportParts.AASM
{
    public class AasmMovementEvents : ActiveReport, IReportPart, IReportPeriodsProvider
    {
        private Detail detail;
        private DataDynamics.ActiveReports.TextBox textBox1;
        private DataDynamics.ActiveReports.Label _plmsCount;
        private DataDynamics.ActiveReports.TextBox textBox2;
        private DataDynamics.ActiveReports.Label _plmsWithArousalsCount;
        private DataDynamics.ActiveReports.Label _plmsIndex;
        private DataDynamics.ActiveReports.Label _plmsWithArousalsIndex;
        private DataDynamics.ActiveReports.Label label4;
        private Line line1;
        private DataDynamics.ActiveReports.Label label5;
        private Line line2;
        private Line line3;
        private Line line4;
        private Line line5;
        private Line line6;

        public AasmMovementEvents()
        {
            InitializeComponent();
        }

        public IReportContext Context { get; set; }

        /// <summary>
        /// Always false, so the report engine is never asked to keep this part on the same page as
        /// the part after it.
        /// </summary>
        public bool KeepWithNext { get { return false; } }

        public StatsInPeriod StatsInPeriod { get; set; }

        /// <summary>
        /// Runs when the detail section formats. It looks up the periodic limb movement markers in
        /// the in-bed statistics, using the same lookup four times. The second row narrows that
        /// marker set with FollowedBy, using an arousal, an end-to-start link and a 6-second
        /// window, and then takes the count and the per-hour rate from the result. A null
        /// StatsInPeriod throws here.
        /// </summary>
        void OnFormat(Object sender, EventArgs e)
        {
            IStatistics is_bi = StatsInPeriod.InBed;
            _plmsCount.Text = ReportFormat.Count(is_bi.Markers[(Expression)FullTypes.LimbMovement.Periodic].Periods.Count);
            _plmsIndex.Text = ReportFormat.Index( is_bi.Markers[(Expression)FullTypes.LimbMovement.Periodic].Periods.CountPerHour, false );
            _plmsWithArousalsCount.Text = ReportFormat.Count( is_bi.Markers[(Expression)FullTypes.LimbMovement.Periodic].FollowedBy( (Expression)Types.Arousal, Period.LinkRelation.EndToStart, TimeSpan.FromSeconds(6) ).Periods.Count );
            _plmsWithArousalsIndex.Text = ReportFormat.Index( is_bi.Markers[(Expression)FullTypes.LimbMovement.Periodic].FollowedBy( (Expression)Types.Arousal, Period.LinkRelation.EndToStart, TimeSpan.FromSeconds(6) ).Periods.CountPerHour, false );
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The value columns start at 4.573 and 5.273 and are 0.7 wide each, so
        /// the right border, line6, sits at 5.273 + 0.7 = 5.973, where line3 and line4 also end.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AasmMovementEvents));
            this.detail = new Detail();
            this.textBox1 = new DataDynamics.ActiveReports.TextBox();
            this._plmsCount = new DataDynamics.ActiveReports.Label();
            this.textBox2 = new DataDynamics.ActiveReports.TextBox();
            this._plmsWithArousalsCount = new DataDynamics.ActiveReports.Label();
            this._plmsIndex = new DataDynamics.ActiveReports.Label();
            this._plmsWithArousalsIndex = new DataDynamics.ActiveReports.Label();
            this.label4 = new DataDynamics.ActiveReports.Label();
            this.line1 = new Line();
            this.label5 = new DataDynamics.ActiveReports.Label();
            this.line2 = new Line();
            this.line3 = new Line();
            this.line4 = new Line();
            this.line5 = new Line();
            this.line6 = new Line();
            ((System.ComponentModel.ISupportInitialize)(this.textBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._plmsCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._plmsWithArousalsCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._plmsIndex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._plmsWithArousalsIndex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // detail
            // 
            this.detail.ColumnSpacing = 0F;
            this.detail.Controls.AddRange(new ARControl[] {
            this.textBox1,
            this._plmsCount,
            this.textBox2,
            this._plmsWithArousalsCount,
            this._plmsIndex,
            this._plmsWithArousalsIndex,
            this.label4,
            this.line1,
            this.label5,
            this.line2,
            this.line3,
            this.line4,
            this.line5,
            this.line6});
            this.detail.Height = 0.9876945F;
            this.detail.Name = "detail";
            this.detail.Format += new System.EventHandler(this.OnFormat);
            // 
            // textBox1
            // 
            this.textBox1.Height = 0.2F;
            this.textBox1.Left = 0.157F;
            this.textBox1.Name = "textBox1";
            this.textBox1.Text = "Number of periodic limb movements of sleep (PLMS):";
            this.textBox1.Top = 0.398F;
            this.textBox1.Width = 4.416F;
            // 
            // _plmsCount
            // 
            this._plmsCount.Height = 0.2005F;
            this._plmsCount.HyperLink = null;
            this._plmsCount.Left = 4.573F;
            this._plmsCount.MultiLine = false;
            this._plmsCount.Name = "_plmsCount";
            this._plmsCount.Style = "text-align: center; white-space: nowrap";
            this._plmsCount.Text = "-";
            this._plmsCount.Top = 0.398F;
            this._plmsCount.Width = 0.7F;
            // 
            // textBox2
            // 
            this.textBox2.Height = 0.2F;
            this.textBox2.Left = 0.157F;
            this.textBox2.Name = "textBox2";
            this.textBox2.Text = "Number of periodic limb movements of sleep (PLMS) with arousals:";
            this.textBox2.Top = 0.5990001F;
            this.textBox2.Width = 4.416F;
            // 
            // _plmsWithArousalsCount
            // 
            this._plmsWithArousalsCount.Height = 0.2005F;
            this._plmsWithArousalsCount.HyperLink = null;
            this._plmsWithArousalsCount.Left = 4.573F;
            this._plmsWithArousalsCount.MultiLine = false;
            this._plmsWithArousalsCount.Name = "_plmsWithArousalsCount";
            this._plmsWithArousalsCount.Style = "text-align: center; white-space: nowrap";
            this._plmsWithArousalsCount.Text = "-";
            this._plmsWithArousalsCount.Top = 0.5990001F;
            this._plmsWithArousalsCount.Width = 0.7F;
            // 
            // _plmsIndex
            // 
            this._plmsIndex.Height = 0.2005F;
            this._plmsIndex.HyperLink = null;
            this._plmsIndex.Left = 5.273F;
            this._plmsIndex.MultiLine = false;
            this._plmsIndex.Name = "_plmsIndex";
            this._plmsIndex.Style = "text-align: center; white-space: nowrap";
            this._plmsIndex.Text = "-";
            this._plmsIndex.Top = 0.398F;
            this._plmsIndex.Width = 0.7F;
            // 
            // _plmsWithArousalsIndex
            // 
            this._plmsWithArousalsIndex.Height = 0.2005F;
            this._plmsWithArousalsIndex.HyperLink = null;
            this._plmsWithArousalsIndex.Left = 5.273F;
            this._plmsWithArousalsIndex.MultiLine = false;
            this._plmsWithArousalsIndex.Name = "_plmsWithArousalsIndex";
            this._plmsWithArousalsIndex.Style = "text-align: center; white-space: nowrap";
            this._plmsWithArousalsIndex.Text = "-";
            this._plmsWithArousalsIndex.Top = 0.599F;
            this._plmsWithArousalsIndex.Width = 0.7F;
            // 
            // label4
            // 
            this.label4.Height = 0.1875F;
            this.label4.HyperLink = null;
            this.label4.Left = 4.573F;
            this.label4.MultiLine = false;
            this.label4.Name = "label4";
            this.label4.Style = "background-color: WhiteSmoke; font-size: 9.75pt; font-weight: bold; text-align: center; ddo-char-set: 0";
            this.label4.Text = "Count";
            this.label4.Top = 0.211F;
            this.label4.Width = 0.7F;
            // 
            // line1
            // 
            this.line1.Height = 0.187F;
            this.line1.Left = 4.573F;
            this.line1.LineWeight = 1F;
            this.line1.Name = "line1";
            this.line1.Top = 0.211F;
            this.line1.Width = 4.768372E-07F;
            this.line1.X1 = 4.573F;
            this.line1.X2 = 4.573F;
            this.line1.Y1 = 0.398F;
            this.line1.Y2 = 0.211F;
            // 
            // label5
            // 
            this.label5.Height = 0.1875F;
            this.label5.HyperLink = null;
            this.label5.Left = 5.273F;
            this.label5.MultiLine = false;
            this.label5.Name = "label5";
            this.label5.Style = "background-color: WhiteSmoke; font-size: 9.75pt; font-weight: bold; text-align: center; ddo-char-set: 0";
            this.label5.Text = "Index";
            this.label5.Top = 0.211F;
            this.label5.Width = 0.7F;
            // 
            // line2
            // 
            this.line2.Height = 0.588F;
            this.line2.Left = 5.273F;
            this.line2.LineWeight = 1F;
            this.line2.Name = "line2";
            this.line2.Top = 0.2110001F;
            this.line2.Width = 0F;
            this.line2.X1 = 5.273F;
            this.line2.X2 = 5.273F;
            this.line2.Y1 = 0.7990001F;
            this.line2.Y2 = 0.2110001F;
            // 
            // line3
            // 
            this.line3.Height = 0F;
            this.line3.Left = 0.157F;
            this.line3.LineWeight = 1F;
            this.line3.Name = "line3";
            this.line3.Top = 0.398F;
            this.line3.Width = 5.816F;
            this.line3.X1 = 0.157F;
            this.line3.X2 = 5.973F;
            this.line3.Y1 = 0.398F;
            this.line3.Y2 = 0.398F;
            // 
            // line4
            // 
            this.line4.Height = 0F;
            this.line4.Left = 0.157F;
            this.line4.LineWeight = 1F;
            this.line4.Name = "line4";
            this.line4.Top = 0.7980002F;
            this.line4.Width = 5.816F;
            this.line4.X1 = 0.157F;
            this.line4.X2 = 5.973F;
            this.line4.Y1 = 0.7980002F;
            this.line4.Y2 = 0.7980002F;
            // 
            // line5
            // 
            this.line5.Height = 0F;
            this.line5.Left = 4.573F;
            this.line5.LineWeight = 1F;
            this.line5.Name = "line5";
            this.line5.Top = 0.211F;
            this.line5.Width = 1.4F;
            this.line5.X1 = 4.573F;
            this.line5.X2 = 5.973F;
            this.line5.Y1 = 0.211F;
            this.line5.Y2 = 0.211F;
            // 
            // line6
            // 
            this.line6.Height = 0.588F;
            this.line6.Left = 5.973F;
            this.line6.LineWeight = 1F;
            this.line6.Name = "line6";
            this.line6.Top = 0.212F;
            this.line6.Width = 0F;
            this.line6.X1 = 5.973F;
            this.line6.X2 = 5.973F;
            this.line6.Y1 = 0.8F;
            this.line6.Y2 = 0.212F;
            // 
            // AasmMovementEvents
            // 
            this.MasterReport = false;
            this.PageSettings.PaperHeight = 11F;
            this.PageSettings.PaperWidth = 8.5F;
            this.Sections.Add(this.detail);
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Arial; font-style: normal; text-decoration: none; font-weight: normal; font-size: 10pt; color: Black", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 16pt; font-weight: bold", "Heading1", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Times New Roman; font-size: 14pt; font-weight: bold; font-style: italic", "Heading2", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 13pt; font-weight: bold", "Heading3", "Normal"));
            ((System.ComponentModel.ISupportInitialize)(this.textBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._plmsCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._plmsWithArousalsCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._plmsIndex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._plmsWithArousalsIndex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }

    /// <summary>
    /// Registers the movement part under a fixed ID, with no thumbnail and no editor.
    /// </summary>
    public class AasmMovementEventsPlugin : ReportPartPlugin
    {
        public override string Category { get { return Strings.CategoryAasm; } }
        public override Image Thumbnail { get { return null; } }

        /// <summary>
        /// The workspace is not used. Each call returns a new report part whose StatsInPeriod is
        /// not yet set.
        /// </summary>
        public override IReportPart CreateReportPart( IWorkspace workspace)
        {
            return new AasmMovementEvents();
        }

        public override string ID
        {
            get { return "BraneRix.ReportPart.AasmMovementEvents"; }
        }

        public override string Name
        {
            get { return Strings.Report_MovementEvents; }
        }

        public override Version Version
        {
            get { return new Version(1, 0); }
        }

        public override Control CreateEditor()
        {
            return null;
        }
    }
}
