/*
 * Defines the combined variant of the second epoch breakdown report and the plugin that offers it
 * to the host. The report inherits everything from RodentEpochBreakdown2 except its baseline
 * statistics lookup. The plugin supplies the thumbnail, ID, label, editor and category, and builds
 * a new report for each request.
 */
using System;
using System.ComponentModel;

namespace BraneRix.TordeRex
{
    public class RodentEpochBreakdown2Combined : RodentEpochBreakdown2
    {
        public RodentEpochBreakdown2Combined()
        {

        }

        // Use all source data when calculating the baseline statistics
        protected override Lorvitor.ComponentModel.IStatistics PeriodStatistics(Lorvitor.ComponentModel.Period epoch)
        {
            // Moving the period start to DateTime.MinValue while keeping epoch.To makes the
            // baseline include all data up to the epoch's end, not just the epoch's own span.
            return Context.Statistics[new Lorvitor.ComponentModel.Period(DateTime.MinValue, epoch.To)];
        }
        private DataDynamics.ActiveReports.Label label1;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RodentEpochBreakdownCombined));
            this.label1 = new DataDynamics.ActiveReports.Label();
            ((System.ComponentModel.ISupportInitialize)(this.label1)).BeginInit();
            // 
            // label1
            // 
            this.label1.Alignment = DataDynamics.ActiveReports.TextAlignment.Center;
            this.label1.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label1.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label1.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label1.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label1.Font = new System.Drawing.Font("Times New Roman", 9.75F);
            this.label1.HyperLink = null;
            this.label1.Location = ((System.Drawing.PointF)(resources.GetObject("label1.Location")));
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.SizeF(1F, 0.1875F);
            this.label1.Text = "COMBINED";

            this.PageSettings.PaperHeight = 11F;
            this.PageSettings.PaperWidth = 8.5F;
            ((System.ComponentModel.ISupportInitialize)(this.label1)).EndInit();

        }

    }
    public sealed class RodentEpochBreakdown2CombinedPlugin : Lorvitor.ApplicationModel.ReportPartPlugin
    {
        public RodentEpochBreakdown2CombinedPlugin()
        {

        }
        public override System.Drawing.Image Thumbnail
        {
            get
            {
                return BraneRix.TordeRex.Resources.rodent_epoch_breakdown2_combined_plugin;
            }
        }
        public override Lorvitor.ApplicationModel.IReportPart CreateReportPart(Lorvitor.ApplicationModel.IWorkspace workspace)
        {
            return new BraneRix.TordeRex.RodentEpochBreakdown2Combined();
        }

        public override string ID
        {
            get { return Constants.InternalOldClassGuid_Rodent_Epoch_Breakdown2Combined_RepPart; }
        }
        public override string Name
        {
            get
            {
                return Resources.RodentEpochBreakdownCombined2Plugin_Label;
            }
        }

        public override Version Version
        {
            get { return new Version(1, 0, 0); }
        }

        public override System.Windows.Forms.Control CreateEditor()
        {
            return new RodentEpochBreakdownEditor();
        }

        public override string Category
        {
            get
            {
                return Resources.COMBINED;
            }
        }
    }


}
