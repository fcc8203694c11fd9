/*
 * Builds a summary table of episode statistics for five sleep marker types and binds it as the
 * report's data. When the report raises DataInitialize, Report_DataInitialize reads merged,
 * trimmed sleep-marker statistics from Context, formats one six-column row per type and hands the
 * table to the report inside a DataSet. InitializeComponent lays out a header of labels repeated
 * on each page, a detail band of six bound text boxes and a footer with a separator line. Context
 * must be set before the report runs.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;

using BraneRix.ComponentModel;

using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace BraneRix.TordeRex {
	public class RodentSleepEpisodeSummary : ActiveReport3, IReportPart {
		private IReportContext context;
		private Detail detail;
		private Container components;
		private GroupHeader groupHeader;
		private GroupFooter groupFooter;
		private Label typeLabel;
		private Label countLabel;
		private TextBox typeTextBox;
		private TextBox countTextBox;
		private TextBox meanTextBox;
		private Label meanLabel;
		private Label titleLabel;
		private TextBox deviationTextBox;
		private Label deviationLabel;
		private Label shortestLabel;
		private Label longestLabel;
		private TextBox shortestTextBox;
		private TextBox longestTextBox;
		private Line separatorLine;
		public RodentSleepEpisodeSummary() {
			InitializeComponent();
		}

		/// <summary>
		/// Always false for this part.
		/// </summary>
		public bool KeepWithNext {
			get { return false; }
		}

		private void GroupHeader_Format(object sender, EventArgs e) {
		}

		private void Report_ReportStart(object sender, EventArgs e) {
		}

		private void Report_DataInitialize(object sender, EventArgs e) {
			System.Data.DataTable table = new DataTable();
			table.Columns.Add(new DataColumn(g.cx()));
			table.Columns.Add(new DataColumn(g.bv()));
			table.Columns.Add(new DataColumn(g.cd()));
			table.Columns.Add(new DataColumn(g.cs()));
			table.Columns.Add(new DataColumn(g.ct()));
			table.Columns.Add(new DataColumn(g.cc()));
			IMarkerStatistics statistics;
			object[] row;
			// This array fixes the row order: five rows, one per entry, in this sequence.
			MarkerType[] types = new MarkerType[5] {
				FullTypes.Sleep.ActiveWake,
				FullTypes.Sleep.Wake,
				FullTypes.Sleep.Paradoxical,
				FullTypes.Sleep.SWS,
				FullTypes.Sleep.Artifact
			};
			// Every per-type lookup below indexes into this one merged, trimmed set.
			IMarkerStatistics sleepStatistics = this.Context.Statistics.Markers[(Expression)Types.Sleep].Merged.Trimmed;
			MarkerType[] typeList = types;
			foreach (MarkerType type in typeList) {
				IMarkerTypeInfo typeInfo = this.Context.Workspace.Application.MarkerTypes.FindType(type);
				// A type missing from the application's marker types gets an empty label, but its
				// row is still added.
				string label = ((typeInfo != null) ? (typeInfo.Properties.Label) : (String.Empty));
				statistics = sleepStatistics[(Expression)type];
				if (type == FullTypes.Sleep.SWS)
				{
					// For SWS, the lookup above is replaced by the combined expression of SWS,
					// SWS1 and SWS2.
					statistics = sleepStatistics[(Expression)FullTypes.Sleep.SWS | (Expression)FullTypes.Sleep.SWS1 | (Expression)FullTypes.Sleep.SWS2];
				}
                DataRowCollection rows = table.Rows;
                // Six slots match the six columns added above, in the same order.
                row = new object[6];
                row[0] = label;
                row[1] = ReportFormat.Count(statistics.Count);
				row[2] = ReportFormat.DurationSeconds(statistics.Duration.Mean);
				row[3] = ReportFormat.DurationSeconds(statistics.Duration.StandardDeviation);
                row[4] = ReportFormat.DurationSeconds(statistics.Duration.Shortest);
				row[5] = ReportFormat.DurationSeconds(statistics.Duration.Longest);
				rows.Add(row);
			}
			DataSet dataSet = new DataSet();
			dataSet.Tables.Add(table);
			this.DataSource = dataSet;
			// Points the report at the one table inside the DataSet.
			this.DataMember = table.TableName;
		}

		/// <summary>
		/// Reads per-period statistics from Context; subclasses may override the lookup.
		/// </summary>
		protected virtual IStatistics PeriodStatistics(Period epoch) {
			return this.Context.Statistics[epoch];
		}

		private void Detail_Format(object sender, EventArgs e) {
		}

		public IReportContext Context {
			get { return context; }
			set { context = value; }
		}

		/// <summary>
		/// Child components are disposed only when disposing is true; the base class is always
		/// called.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Each control gets BeginInit before its properties are set and EndInit only after
		/// sections and event handlers are attached.
		/// </summary>
		private void InitializeComponent() {
			ComponentResourceManager resources = new ComponentResourceManager(typeof(RodentSleepEpisodeSummary));
			this.detail = new DataDynamics.ActiveReports.Detail();
			this.typeTextBox = new DataDynamics.ActiveReports.TextBox();
			this.countTextBox = new DataDynamics.ActiveReports.TextBox();
			this.meanTextBox = new DataDynamics.ActiveReports.TextBox();
			this.deviationTextBox = new DataDynamics.ActiveReports.TextBox();
			this.shortestTextBox = new DataDynamics.ActiveReports.TextBox();
			this.longestTextBox = new DataDynamics.ActiveReports.TextBox();
			this.groupHeader = new DataDynamics.ActiveReports.GroupHeader();
			this.typeLabel = new DataDynamics.ActiveReports.Label();
			this.countLabel = new DataDynamics.ActiveReports.Label();
			this.meanLabel = new DataDynamics.ActiveReports.Label();
			this.titleLabel = new DataDynamics.ActiveReports.Label();
			this.deviationLabel = new DataDynamics.ActiveReports.Label();
			this.shortestLabel = new DataDynamics.ActiveReports.Label();
			this.longestLabel = new DataDynamics.ActiveReports.Label();
			this.groupFooter = new DataDynamics.ActiveReports.GroupFooter();
			this.separatorLine = new DataDynamics.ActiveReports.Line();
			((System.ComponentModel.ISupportInitialize)(this.typeTextBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.countTextBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.meanTextBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.deviationTextBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.shortestTextBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.longestTextBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.typeLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.countLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.meanLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.titleLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.deviationLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.shortestLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.longestLabel)).BeginInit();
			// 
			// detail
			// 
			this.detail.ColumnSpacing = 0F;
			this.detail.Controls.AddRange(new DataDynamics.ActiveReports.ARControl[] {
            this.typeTextBox,
            this.countTextBox,
            this.meanTextBox,
            this.deviationTextBox,
            this.shortestTextBox,
            this.longestTextBox});
			this.detail.Height = 0.1979167F;
			this.detail.KeepTogether = true;
            this.detail.Name = i.dl(823128630);
			this.detail.Format += new System.EventHandler(this.Detail_Format);
			// 
			// typeTextBox
			// 
			this.typeTextBox.Alignment = DataDynamics.ActiveReports.TextAlignment.Center;
			this.typeTextBox.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.typeTextBox.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.typeTextBox.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.typeTextBox.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.typeTextBox.CanGrow = false;
            this.typeTextBox.DataField = i.dl(823128776);
			this.typeTextBox.DistinctField = null;
            this.typeTextBox.Font = new System.Drawing.Font(i.dl(823131215), 9F, System.Drawing.FontStyle.Regular,
                   System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.typeTextBox.Location = ((System.Drawing.PointF)(resources.GetObject(i.dl(823131202))));
			this.typeTextBox.MultiLine = false;
            this.typeTextBox.Name = i.dl(823128997);
			this.typeTextBox.OutputFormat = null;
			this.typeTextBox.Size = new System.Drawing.SizeF(1F, 0.1875F);
			this.typeTextBox.Text = i.dl(823128776);
			// 
			// countTextBox
			// 
			this.countTextBox.Alignment = DataDynamics.ActiveReports.TextAlignment.Center;
			this.countTextBox.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.countTextBox.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.countTextBox.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.countTextBox.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.countTextBox.CanGrow = false;
            this.countTextBox.DataField = i.dl(823129886);
			this.countTextBox.DistinctField = null;
            this.countTextBox.Font = new System.Drawing.Font(i.dl(823131215), 9F, System.Drawing.FontStyle.Regular,
                   System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.countTextBox.Location = ((System.Drawing.PointF)(resources.GetObject(i.dl(823131247))));
			this.countTextBox.MultiLine = false;
            this.countTextBox.Name = i.dl(823128923);
			this.countTextBox.OutputFormat = null;
			this.countTextBox.Size = new System.Drawing.SizeF(1F, 0.19F);
			this.countTextBox.Text = i.dl(823129886);
			// 
			// meanTextBox
			// 
			this.meanTextBox.Alignment = DataDynamics.ActiveReports.TextAlignment.Center;
			this.meanTextBox.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.meanTextBox.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.meanTextBox.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.meanTextBox.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.meanTextBox.CanGrow = false;
            this.meanTextBox.DataField = i.dl(823129325);
			this.meanTextBox.DistinctField = null;
            this.meanTextBox.Font = new System.Drawing.Font(i.dl(823131215), 9F, System.Drawing.FontStyle.Regular,
                   System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.meanTextBox.Location = ((System.Drawing.PointF)(resources.GetObject(i.dl(823131163))));
			this.meanTextBox.MultiLine = false;
            this.meanTextBox.Name = i.dl(823128900);
			this.meanTextBox.OutputFormat = null;
			this.meanTextBox.Size = new System.Drawing.SizeF(1F, 0.19F);
			this.meanTextBox.Text = i.dl(823129325);
			// 
			// deviationTextBox
			// 
			this.deviationTextBox.Alignment = DataDynamics.ActiveReports.TextAlignment.Center;
			this.deviationTextBox.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.deviationTextBox.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.deviationTextBox.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.deviationTextBox.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.deviationTextBox.CanGrow = false;
            this.deviationTextBox.DataField = i.dl(823129445);
			this.deviationTextBox.DistinctField = null;
            this.deviationTextBox.Font = new System.Drawing.Font(i.dl(823131215), 9F, System.Drawing.FontStyle.Regular,
                   System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.deviationTextBox.Location = ((System.Drawing.PointF)(resources.GetObject(i.dl(823131138))));
			this.deviationTextBox.MultiLine = false;
            this.deviationTextBox.Name = i.dl(823131178);
			this.deviationTextBox.OutputFormat = null;
			this.deviationTextBox.Size = new System.Drawing.SizeF(1F, 0.19F);
			this.deviationTextBox.Text = i.dl(823129445);
			// 
			// shortestTextBox
			// 
			this.shortestTextBox.Alignment = DataDynamics.ActiveReports.TextAlignment.Center;
			this.shortestTextBox.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.shortestTextBox.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.shortestTextBox.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.shortestTextBox.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.shortestTextBox.CanGrow = false;
            this.shortestTextBox.DataField = i.dl(823129372);
			this.shortestTextBox.DistinctField = null;
            this.shortestTextBox.Font = new System.Drawing.Font(i.dl(823131215), 9F, System.Drawing.FontStyle.Regular,
                   System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.shortestTextBox.Location = ((System.Drawing.PointF)(resources.GetObject(i.dl(823131611))));
			this.shortestTextBox.MultiLine = false;
            this.shortestTextBox.Name = i.dl(823131587);
			this.shortestTextBox.OutputFormat = null;
			this.shortestTextBox.Size = new System.Drawing.SizeF(1F, 0.19F);
			this.shortestTextBox.Text = i.dl(823129372);
			// 
			// longestTextBox
			// 
			this.longestTextBox.Alignment = DataDynamics.ActiveReports.TextAlignment.Center;
			this.longestTextBox.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.longestTextBox.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.longestTextBox.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.longestTextBox.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.longestTextBox.CanGrow = false;
            this.longestTextBox.DataField = i.dl(823129339);
			this.longestTextBox.DistinctField = null;
            this.longestTextBox.Font = new System.Drawing.Font(i.dl(823131215), 9F, System.Drawing.FontStyle.Regular,
                   System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.longestTextBox.Location = ((System.Drawing.PointF)(resources.GetObject(i.dl(823131636))));
			this.longestTextBox.MultiLine = false;
            this.longestTextBox.Name = i.dl(823131548);
			this.longestTextBox.OutputFormat = null;
			this.longestTextBox.Size = new System.Drawing.SizeF(1F, 0.19F);
			this.longestTextBox.Text = i.dl(823129339);
			// 
			// groupHeader
			// 
			this.groupHeader.BackColor = System.Drawing.Color.WhiteSmoke;
			this.groupHeader.CanGrow = false;
			this.groupHeader.CanShrink = true;
			this.groupHeader.Controls.AddRange(new DataDynamics.ActiveReports.ARControl[] {
            this.typeLabel,
            this.countLabel,
            this.meanLabel,
            this.titleLabel,
            this.deviationLabel,
            this.shortestLabel,
            this.longestLabel});
			this.groupHeader.Height = 0.4375F;
            this.groupHeader.Name = i.dl(823128948);
            this.groupHeader.RepeatStyle = DataDynamics.ActiveReports.RepeatStyle.OnPage;
			this.groupHeader.Format += new System.EventHandler(this.GroupHeader_Format);
			// 
			// typeLabel
			// 
			this.typeLabel.Alignment = DataDynamics.ActiveReports.TextAlignment.Center;
			this.typeLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.typeLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.typeLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.typeLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.typeLabel.Font = new System.Drawing.Font(i.dl(823131649), 9.75F, System.Drawing.FontStyle.Bold,
                   System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.typeLabel.HyperLink = null;
            this.typeLabel.Location = ((System.Drawing.PointF)(resources.GetObject(i.dl(823131533))));
            this.typeLabel.Name = i.dl(823128214);
			this.typeLabel.Size = new System.Drawing.SizeF(1F, 0.19F);
			this.typeLabel.Text = i.dl(823131575);
			// 
			// countLabel
			// 
			this.countLabel.Alignment = DataDynamics.ActiveReports.TextAlignment.Center;
			this.countLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.countLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.countLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.countLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.countLabel.Font = new System.Drawing.Font(i.dl(823131649), 9.75F, System.Drawing.FontStyle.Bold,
                   System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.countLabel.HyperLink = null;
            this.countLabel.Location = ((System.Drawing.PointF)(resources.GetObject(i.dl(823131557))));
            this.countLabel.Name = i.dl(823128201);
			this.countLabel.Size = new System.Drawing.SizeF(1F, 0.19F);
            this.countLabel.Text = i.dl(823129886);
			// 
			// meanLabel
			// 
			this.meanLabel.Alignment = DataDynamics.ActiveReports.TextAlignment.Center;
			this.meanLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.meanLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.meanLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.meanLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.meanLabel.Font = new System.Drawing.Font(i.dl(823131649), 9.75F, System.Drawing.FontStyle.Regular,
                   System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.meanLabel.HyperLink = null;
            this.meanLabel.Location = ((System.Drawing.PointF)(resources.GetObject(i.dl(823131471))));
            this.meanLabel.Name = i.dl(823128109);
			this.meanLabel.Size = new System.Drawing.SizeF(1F, 0.1875F);
            this.meanLabel.Text = i.dl(823129325);
			// 
			// titleLabel
			// 
			this.titleLabel.Alignment = DataDynamics.ActiveReports.TextAlignment.Center;
			this.titleLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.titleLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.titleLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.titleLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.titleLabel.Font = new System.Drawing.Font(i.dl(823131649), 9.75F, System.Drawing.FontStyle.Bold,
                   System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.titleLabel.HyperLink = null;
            this.titleLabel.Location = ((System.Drawing.PointF)(resources.GetObject(i.dl(823131512))));
            this.titleLabel.Name = i.dl(823128543);
			this.titleLabel.Size = new System.Drawing.SizeF(4F, 0.1875F);
            this.titleLabel.Text = i.dl(823131489);
			// 
			// deviationLabel
			// 
			this.deviationLabel.Alignment = DataDynamics.ActiveReports.TextAlignment.Center;
			this.deviationLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.deviationLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.deviationLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.deviationLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.deviationLabel.Font = new System.Drawing.Font(i.dl(823131649), 9.75F, System.Drawing.FontStyle.Regular,
                   System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.deviationLabel.HyperLink = null;
            this.deviationLabel.Location = ((System.Drawing.PointF)(resources.GetObject(i.dl(823131400))));
            this.deviationLabel.Name = i.dl(823128929);
			this.deviationLabel.Size = new System.Drawing.SizeF(1F, 0.1875F);
            this.deviationLabel.Text = i.dl(823131442);
			// 
			// shortestLabel
			// 
			this.shortestLabel.Alignment = DataDynamics.ActiveReports.TextAlignment.Center;
			this.shortestLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.shortestLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.shortestLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.shortestLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.shortestLabel.Font = new System.Drawing.Font(i.dl(823131649), 9.75F, System.Drawing.FontStyle.Regular,
                   System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.shortestLabel.HyperLink = null;
            this.shortestLabel.Location = ((System.Drawing.PointF)(resources.GetObject(i.dl(823131427))));
            this.shortestLabel.Name = i.dl(823128258);
			this.shortestLabel.Size = new System.Drawing.SizeF(1F, 0.1875F);
            this.shortestLabel.Text = i.dl(823129372);
			// 
			// longestLabel
			// 
			this.longestLabel.Alignment = DataDynamics.ActiveReports.TextAlignment.Center;
			this.longestLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.longestLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.longestLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.longestLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.longestLabel.Font = new System.Drawing.Font(i.dl(823131649), 9.75F, System.Drawing.FontStyle.Regular,
                   System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.longestLabel.HyperLink = null;
            this.longestLabel.Location = ((System.Drawing.PointF)(resources.GetObject(i.dl(823130829))));
            this.longestLabel.Name = i.dl(823128309);
			this.longestLabel.Size = new System.Drawing.SizeF(1F, 0.1875F);
            this.longestLabel.Text = i.dl(823129339);
			// 
			// groupFooter
			// 
			this.groupFooter.Controls.AddRange(new DataDynamics.ActiveReports.ARControl[] {
            this.separatorLine});
			this.groupFooter.Height = 0F;
            this.groupFooter.Name = i.dl(823128529);
			// 
			// separatorLine
			// 
			this.separatorLine.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.separatorLine.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.separatorLine.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.separatorLine.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.separatorLine.LineColor = System.Drawing.Color.LightGray;
			this.separatorLine.LineWeight = 1F;
            this.separatorLine.Name = i.dl(823128912);
			this.separatorLine.X1 = 0F;
			this.separatorLine.X2 = 6F;
			this.separatorLine.Y1 = 0F;
			this.separatorLine.Y2 = 0F;
			// 
			// RodentSleepEpisodeSummary
			// 
			this.PageSettings.PaperHeight = 11F;
			this.PageSettings.PaperWidth = 8.5F;
			this.PrintWidth = 6.041667F;
			this.Sections.Add(this.groupHeader);
			this.Sections.Add(this.detail);
			this.Sections.Add(this.groupFooter);
			this.DataInitialize += new System.EventHandler(this.Report_DataInitialize);
			this.ReportStart += new System.EventHandler(this.Report_ReportStart);
			((System.ComponentModel.ISupportInitialize)(this.typeTextBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.countTextBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.meanTextBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.deviationTextBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.shortestTextBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.longestTextBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.typeLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.countLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.meanLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.titleLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.deviationLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.shortestLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.longestLabel)).EndInit();
		}
	}
}
