/*
 * Builds a one-row report section that shows three summary values for the in-bed period of the
 * loaded recording: apnea plus hypopnea markers per hour, saturation drops per hour, and the
 * duration percentage of snore trains. Each value is shown as bold text over a rounded shape, and
 * the shape is coloured by ReportFormat. Context and StatsInPeriod must be set before the report
 * runs, because detail_Format reads both each time the detail section formats. After filling the
 * values, it measures the three captions and places the captions, shapes and text boxes left to
 * right so that the row sits centred in the print width.
 */
using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using ReportFormat = BraneRix.ComponentModel.ReportFormat;
using BraneRix.ReportEngine;
using BraneRix.Statistics;
using BraneRix.PSGReportParts;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
using BraneRix.CommonStrings;

namespace BraneRix.PSGReportParts
{
    public class RespirationOverviewReportPart : DataDynamics.ActiveReports.ActiveReport, IReportPart, IReportPeriodsProvider
    {
        public RespirationOverviewReportPart()
        {
            InitializeComponent();
            // Single-line captions without wrapping keep each label's drawn text on one line,
            // which matches the one-line width that GetLabelWidth measures.
            label3.MultiLine = false;
            label2.MultiLine = false;
            label1.MultiLine = false;
            label3.WordWrap = false;
            label2.WordWrap = false;
            label1.WordWrap = false;
            label4.ForeColor = System.Drawing.Color.Gray;
            label4.Font = new System.Drawing.Font(this.label4.Font.FontFamily, 8F);
            Utils.UpdateTranslations(this.detail.Controls);
        }
        public bool KeepWithNext
        {
            get { return false; }
        }

        private void detail_Format(object sender, EventArgs e)
        {
            // If workspace has been unloaded during report generation don't do anything
            if (Context.Workspace == null || !Context.Workspace.IsLoaded)
                return;

            // When no saturation signal overlaps the in-bed periods, the ODI box shows the
            // not-available text on light gray instead of a rate.
            bool spo2 = SaturationExists(this.StatsInPeriod.InBed.Periods.Content);
            var stats = this.StatsInPeriod.InBed;

            // AHI

            Expression ahiExpr = Types.Apnea | Types.Hypopnea;
            var ahiHoursCount = stats.Markers[ahiExpr].Periods.CountPerHour;
            // An unknown subject age is passed to GetAHIColor as -1.
            _ahiShape.BackColor = ReportFormat.GetAHIColor(ahiHoursCount, 150, Context.Workspace.Recording.Info.SubjectInfo.GetAgeAt(DateTime.Today).HasValue ? Context.Workspace.Recording.Info.SubjectInfo.GetAgeAt(DateTime.Today).Value : -1);
            _ahiTextBox.Text = ReportFormat.Index(ahiHoursCount, false);

            // Oxygen Desaturation

            if (spo2)
            {
                Expression odiExpr = FullTypes.OxygenSaturation.Drop;

                var odiCount = stats.Markers[odiExpr].Periods.CountPerHour;

                _odiShape.BackColor = ReportFormat.GetAHIColor(odiCount, 150, Context.Workspace.Recording.Info.SubjectInfo.GetAgeAt(DateTime.Today).HasValue ? Context.Workspace.Recording.Info.SubjectInfo.GetAgeAt(DateTime.Today).Value : -1);
                _odiTextBox.Text = ReportFormat.Index(odiCount, false);
            }
            else
            {
                _odiShape.BackColor = System.Drawing.Color.LightGray;
                _odiTextBox.Text = BraneRix.CommonStrings.Strings.Report_NotAvailable;
            }
            // Snore Index

            Expression snoreIndex = FullTypes.Snore.Train;

            // This is a duration percentage, not a per-hour count, so it is coloured by
            // GetSnoreColor and formatted with Percentage rather than Index.
            var snoreIndexDuration = stats.AsReference()[snoreIndex].Periods.DurationPercentage;

            _snoreShape.BackColor = ReportFormat.GetSnoreColor(snoreIndexDuration, 150);
            _snoreIndexTextBox.Text = ReportFormat.Percentage(snoreIndexDuration, true);

            // Calculate shape and label widths

            label1.Width = GetLabelWidth(label1);
            // Labels are resized before the total width is summed, so the centring uses the
            // measured widths and not the designer widths.
            label2.Width = GetLabelWidth(label2);
            label3.Width = GetLabelWidth(label3);

            float width = 0;
            width += label1.Width;
            width += _snoreShape.Width;
            width += label2.Width;
            width += _odiShape.Width;
            width += label3.Width;
            width += _ahiShape.Width;

            // The gaps are a tenth of the AHI text box width: 0.8125 × 0.1 = 0.08125. Six items in
            // a row leave five gaps.
            float spacing = _ahiTextBox.Width * 0.1f;
            width += spacing * 5;
            float printWidth = this.PrintWidth;
            // This is the left offset that centres the row. For example, a print width of 6.5 and
            // a row width of 5.0 give 3.25 − 2.5 = 0.75. If the row is wider than the print width,
            // the offset is negative.
            float halfWidthDiff = (printWidth / 2) - (width / 2);
            this.label1.Left = halfWidthDiff;
            // Each Left comes from the Bounds.Right of the item before it, so these assignments
            // must run in row order.
            _ahiShape.Left = this.label1.Bounds.Right + spacing;
            // This centres the text box on its shape. With a shape width of 0.9375 and a box width
            // of 0.8125, the box starts 0.0625 to the right of the shape.
            _ahiTextBox.Left = _ahiShape.Left + (_ahiShape.Width / 2) - (_ahiTextBox.Width / 2);
            label2.Left = _ahiShape.Bounds.Right + spacing;
            _odiShape.Left = label2.Bounds.Right + spacing;
            _odiTextBox.Left = _odiShape.Left + (_odiShape.Width / 2) - (_odiTextBox.Width / 2);
            label3.Left = _odiShape.Bounds.Right + spacing;
            _snoreShape.Left = label3.Bounds.Right + spacing;
            _snoreIndexTextBox.Left = _snoreShape.Left + (_snoreShape.Width / 2) - (_snoreIndexTextBox.Width / 2);
        }
        private float GetLabelWidth(Label label)
        {
            // The measured text width is divided by 100 and 0.1 is added. For example, 52 gives
            // 0.62.
            return System.Convert.ToSingle(System.Windows.Forms.TextRenderer.MeasureText(label.Text, label.Font).Width) / 100 + 0.1f;
        }
        private bool SaturationExists(Periods periods)
        {
            // Returns false when there is no recording or no saturation signal. Otherwise it
            // applies AndWith to the signal's session periods with the given periods and reports
            // whether any period remains.
            if (Context.Workspace.Recording != null)
            {
                ISignal sat = SignalUtility.GetSaturationSignal(Context.Workspace);
                if (sat == null)
                    return false;
                Periods satPeriods = sat.Sessions.ToPeriods();

                satPeriods.AndWith(periods);
                return satPeriods.Count > 0;
            }
            return false;
        }

        public BraneRix.Statistics.StatsInPeriod StatsInPeriod { get; set; }

        public IReportContext Context
        {
            get
            {
                return this._context;
            }
            set
            {
                this._context = value;
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region ActiveReports Designer generated code
        private DataDynamics.ActiveReports.Detail detail = null;
        private System.ComponentModel.IContainer components = null;
        private DataDynamics.ActiveReports.Field field1;
        private DataDynamics.ActiveReports.Field field2;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BraneRix.PSGReportParts.RespirationOverviewReportPart));
            this.label1 = new DataDynamics.ActiveReports.Label();
            this.label1 = new DataDynamics.ActiveReports.Label();
            this.label2 = new DataDynamics.ActiveReports.Label();
            this.label3 = new DataDynamics.ActiveReports.Label();
            this._ahiTextBox = new DataDynamics.ActiveReports.TextBox();
            this._odiTextBox = new DataDynamics.ActiveReports.TextBox();
            this._snoreIndexTextBox = new DataDynamics.ActiveReports.TextBox();
            this.label4 = new DataDynamics.ActiveReports.Label();
            this.detail = new DataDynamics.ActiveReports.Detail();
            this._snoreShape = new DataDynamics.ActiveReports.Shape();
            this._odiShape = new DataDynamics.ActiveReports.Shape();
            this._ahiShape = new DataDynamics.ActiveReports.Shape();
            this.field1 = new DataDynamics.ActiveReports.Field();
            this.field2 = new DataDynamics.ActiveReports.Field();
            ((System.ComponentModel.ISupportInitialize)(this.label1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ahiTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._odiTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._snoreIndexTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // label1
            // 
            this.label1.Border.BottomColor = System.Drawing.Color.Black;
            this.label1.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label1.Border.LeftColor = System.Drawing.Color.Black;
            this.label1.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label1.Border.RightColor = System.Drawing.Color.Black;
            this.label1.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label1.Border.TopColor = System.Drawing.Color.Black;
            this.label1.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label1.Height = 0.3125F;
            this.label1.HyperLink = null;
            this.label1.Left = 0.0625F;
            this.label1.Name = "label1";
            this.label1.Style = "ddo-char-set: 0; text-align: right; font-size: 14.25pt; vertical-align: middle; "+
                "";
            this.label1.Text = "AHI:";
            resources.ApplyResources(this.label1, "label1");
            this.label1.Top = 0F;
            this.label1.Width = 0.625F;
            // 
            // label2
            // 
            this.label2.Border.BottomColor = System.Drawing.Color.Black;
            this.label2.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label2.Border.LeftColor = System.Drawing.Color.Black;
            this.label2.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label2.Border.RightColor = System.Drawing.Color.Black;
            this.label2.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label2.Border.TopColor = System.Drawing.Color.Black;
            this.label2.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label2.Height = 0.3125F;
            this.label2.HyperLink = null;
            this.label2.Left = 1.875F;
            this.label2.Name = "label2";
            this.label2.Style = "ddo-char-set: 0; text-align: right; font-size: 14.25pt; vertical-align: middle; "+
                "";
            this.label2.Text = "ODI:";
            resources.ApplyResources(this.label2, "label2");
            this.label2.Top = 0F;
            this.label2.Width = 0.625F;
            // 
            // label3
            // 
            this.label3.Border.BottomColor = System.Drawing.Color.Black;
            this.label3.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label3.Border.LeftColor = System.Drawing.Color.Black;
            this.label3.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label3.Border.RightColor = System.Drawing.Color.Black;
            this.label3.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label3.Border.TopColor = System.Drawing.Color.Black;
            this.label3.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label3.Height = 0.3125F;
            this.label3.HyperLink = null;
            this.label3.Left = 3.4375F;
            this.label3.Name = "label3";
            this.label3.Style = "ddo-char-set: 0; text-align: right; font-size: 14.25pt; vertical-align: middle; "+
                "";
            this.label3.Text = "Snore Index:";
            resources.ApplyResources(this.label3, "label3");
            this.label3.Top = 0F;
            this.label3.Width = 1.9375F;
            // 
            // _ahiTextBox
            // 
            this._ahiTextBox.Border.BottomColor = System.Drawing.Color.Black;
            this._ahiTextBox.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._ahiTextBox.Border.LeftColor = System.Drawing.Color.Black;
            this._ahiTextBox.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._ahiTextBox.Border.RightColor = System.Drawing.Color.Black;
            this._ahiTextBox.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._ahiTextBox.Border.TopColor = System.Drawing.Color.Black;
            this._ahiTextBox.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._ahiTextBox.Height = 0.3125F;
            this._ahiTextBox.Left = 0.75F;
            this._ahiTextBox.Name = "_ahiTextBox";
            this._ahiTextBox.Style = "ddo-char-set: 0; text-align: center; font-weight: bold; font-size: 14.25pt; vert"+
                "ical-align: middle; ";
            this._ahiTextBox.Text = null;
            this._ahiTextBox.Top = 0F;
            this._ahiTextBox.Width = 0.8125F;
            // 
            // _odiTextBox
            // 
            this._odiTextBox.Border.BottomColor = System.Drawing.Color.Black;
            this._odiTextBox.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._odiTextBox.Border.LeftColor = System.Drawing.Color.Black;
            this._odiTextBox.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._odiTextBox.Border.RightColor = System.Drawing.Color.Black;
            this._odiTextBox.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._odiTextBox.Border.TopColor = System.Drawing.Color.Black;
            this._odiTextBox.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._odiTextBox.Height = 0.3125F;
            this._odiTextBox.Left = 2.5625F;
            this._odiTextBox.Name = "_odiTextBox";
            this._odiTextBox.Style = "ddo-char-set: 0; text-align: center; font-weight: bold; font-size: 14.25pt; vert"+
                "ical-align: middle; ";
            this._odiTextBox.Text = null;
            this._odiTextBox.Top = 0F;
            this._odiTextBox.Width = 0.8125F;
            // 
            // _snoreIndexTextBox
            // 
            this._snoreIndexTextBox.Border.BottomColor = System.Drawing.Color.Black;
            this._snoreIndexTextBox.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._snoreIndexTextBox.Border.LeftColor = System.Drawing.Color.Black;
            this._snoreIndexTextBox.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._snoreIndexTextBox.Border.RightColor = System.Drawing.Color.Black;
            this._snoreIndexTextBox.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._snoreIndexTextBox.Border.TopColor = System.Drawing.Color.Black;
            this._snoreIndexTextBox.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._snoreIndexTextBox.Height = 0.3125F;
            this._snoreIndexTextBox.Left = 5.4375F;
            this._snoreIndexTextBox.Name = "_snoreIndexTextBox";
            this._snoreIndexTextBox.Style = "ddo-char-set: 0; text-align: center; font-weight: bold; font-size: 14.25pt; vert"+
                "ical-align: middle; ";
            this._snoreIndexTextBox.Text = null;
            this._snoreIndexTextBox.Top = 0F;
            this._snoreIndexTextBox.Width = 0.8125F;
            // 
            // label4
            // 
            this.label4.Border.BottomColor = System.Drawing.Color.Black;
            this.label4.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label4.Border.LeftColor = System.Drawing.Color.Black;
            this.label4.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label4.Border.RightColor = System.Drawing.Color.Black;
            this.label4.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label4.Border.TopColor = System.Drawing.Color.Black;
            this.label4.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label4.Height = 0.375F;
            this.label4.HyperLink = null;
            this.label4.Left = 0.1875F;
            this.label4.Name = "label4";
            this.label4.Style = "color: Gray; ddo-char-set: 0; font-size: 8.25pt; ";
            this.label4.Text = "AHI is the number of Apneas and Hypopnea per hour. ODI is the number of oxygen de"+
                "saturations per hour. Snore Index is the percentage of time spent snoring  versu"+
                "s the total time spent in bed.";
            resources.ApplyResources(this.label4, "label4");
            this.label4.Top = 0.375F;
            this.label4.Width = 6.125F;
            // 
            // detail
            // 
            this.detail.ColumnSpacing = 0F;
            this.detail.Controls.AddRange(new DataDynamics.ActiveReports.ARControl[] {
            this._snoreShape,
            this._odiShape,
            this._ahiShape,
            this.label1,
            this.label2,
            this.label3,
            this._ahiTextBox,
            this._odiTextBox,
            this._snoreIndexTextBox,
            this.label4});
            this.detail.Height = 0.78125F;
            this.detail.KeepTogether = true;
            this.detail.Name = "detail";
            this.detail.Format += new System.EventHandler(this.detail_Format);
            // 
            // _snoreShape
            // 
            this._snoreShape.BackColor = System.Drawing.Color.WhiteSmoke;
            this._snoreShape.Border.BottomColor = System.Drawing.Color.Black;
            this._snoreShape.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._snoreShape.Border.LeftColor = System.Drawing.Color.Black;
            this._snoreShape.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._snoreShape.Border.RightColor = System.Drawing.Color.Black;
            this._snoreShape.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._snoreShape.Border.TopColor = System.Drawing.Color.Black;
            this._snoreShape.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._snoreShape.Height = 0.3125F;
            this._snoreShape.Left = 5.375F;
            this._snoreShape.LineStyle = DataDynamics.ActiveReports.LineStyle.Solid;
            this._snoreShape.LineWeight = 4F;
            this._snoreShape.Name = "_snoreShape";
            this._snoreShape.RoundingRadius = 40F;
            this._snoreShape.Style = DataDynamics.ActiveReports.ShapeType.RoundRect;
            this._snoreShape.Top = 0F;
            this._snoreShape.Width = 0.9375F;
            // 
            // _odiShape
            // 
            this._odiShape.BackColor = System.Drawing.Color.WhiteSmoke;
            this._odiShape.Border.BottomColor = System.Drawing.Color.Black;
            this._odiShape.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._odiShape.Border.LeftColor = System.Drawing.Color.Black;
            this._odiShape.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._odiShape.Border.RightColor = System.Drawing.Color.Black;
            this._odiShape.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._odiShape.Border.TopColor = System.Drawing.Color.Black;
            this._odiShape.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._odiShape.Height = 0.3125F;
            this._odiShape.Left = 2.5F;
            this._odiShape.LineStyle = DataDynamics.ActiveReports.LineStyle.Solid;
            this._odiShape.LineWeight = 4F;
            this._odiShape.Name = "_odiShape";
            this._odiShape.RoundingRadius = 40F;
            this._odiShape.Style = DataDynamics.ActiveReports.ShapeType.RoundRect;
            this._odiShape.Top = 0F;
            this._odiShape.Width = 0.9375F;
            // 
            // _ahiShape
            // 
            this._ahiShape.BackColor = System.Drawing.Color.WhiteSmoke;
            this._ahiShape.Border.BottomColor = System.Drawing.Color.Black;
            this._ahiShape.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._ahiShape.Border.LeftColor = System.Drawing.Color.Black;
            this._ahiShape.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._ahiShape.Border.RightColor = System.Drawing.Color.Black;
            this._ahiShape.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._ahiShape.Border.TopColor = System.Drawing.Color.Black;
            this._ahiShape.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._ahiShape.Height = 0.3125F;
            this._ahiShape.Left = 0.6875F;
            this._ahiShape.LineStyle = DataDynamics.ActiveReports.LineStyle.Solid;
            this._ahiShape.LineWeight = 4F;
            this._ahiShape.Name = "_ahiShape";
            this._ahiShape.RoundingRadius = 40F;
            this._ahiShape.Style = DataDynamics.ActiveReports.ShapeType.RoundRect;
            this._ahiShape.Top = 0F;
            this._ahiShape.Width = 0.9375F;
            // 
            // field1
            // 
            this.field1.DefaultValue = null;
            this.field1.FieldType = DataDynamics.ActiveReports.FieldTypeEnum.Normal;
            this.field1.Formula = null;
            this.field1.Name = "field1";
            this.field1.Tag = null;
            // 
            // field2
            // 
            this.field2.DefaultValue = null;
            this.field2.FieldType = DataDynamics.ActiveReports.FieldTypeEnum.Normal;
            this.field2.Formula = null;
            this.field2.Name = "field2";
            this.field2.Tag = null;
            // 
            // RespirationOverviewReportPart
            // 
            this.MasterReport = false;
            this.CalculatedFields.Add(this.field1);
            this.CalculatedFields.Add(this.field2);
            this.PageSettings.PaperHeight = 10.5F;
            this.PageSettings.PaperWidth = 7.25F;
            this.Sections.Add(this.detail);
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Arial; font-style: normal; text-decoration: none; font-weight: normal; font-" +
                        "size: 10pt; color: Black; ", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 16pt; font-weight: bold; ", "Heading1", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Times New Roman; font-size: 14pt; font-weight: bold; font-style: i" +
                        "talic; ", "Heading2", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 13pt; font-weight: bold; ", "Heading3", "Normal"));
            ((System.ComponentModel.ISupportInitialize)(this.label1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ahiTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._odiTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._snoreIndexTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
        #endregion

        /// <summary>
        /// Backing field for Context. It is null until the report host sets Context.
        /// </summary>
        private IReportContext _context;
        private Label label1;
        private Label label2;
        private Label label3;
        private TextBox _ahiTextBox;
        private TextBox _odiTextBox;
        private TextBox _snoreIndexTextBox;
        private Shape _ahiShape;
        private Label label4;
        private Shape _odiShape;
        private Shape _snoreShape;
    }
}
