/*
 * Defines a combined variant of the epoch breakdown report, plus the plugins that offer the plain
 * and combined reports to the host. RodentEpochBreakdownCombined inherits all layout and rendering
 * from RodentEpochBreakdown and changes only which statistics serve as an epoch's baseline. Each
 * plugin class pairs a report type with its thumbnail, ID, label, version and editor. It builds a
 * new report on every CreateReportPart call.
 */
using System;
using System.ComponentModel;

namespace BraneRix.TordeRex
{
    public class RodentEpochBreakdownCombined : RodentEpochBreakdown
    {
        private DataDynamics.ActiveReports.Label label1;

        public RodentEpochBreakdownCombined()
        {

        }

        // Use all source data when calculating the baseline statistics
        protected override Lorvitor.ComponentModel.IStatistics PeriodStatistics(Lorvitor.ComponentModel.Period epoch)
        {
            // The lookup key keeps the epoch's end but moves its start to DateTime.MinValue. For
            // an epoch [From, To] the baseline therefore spans [MinValue, To], so everything
            // before From is included and nothing after To.
            return Context.Statistics[new Lorvitor.ComponentModel.Period(DateTime.MinValue, epoch.To)];
        }

        /// <summary>
        /// Sets an 8.5 by 11 page and adds heading and page-number style rules. The
        /// BeginInit/EndInit pair lets the report apply these settings as one batch.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RodentEpochBreakdownCombined));

            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.MasterReport = false;
            this.PageSettings.PaperHeight = 11F;
            this.PageSettings.PaperWidth = 8.5F;
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("H1", "Font-Size: 24pt"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule(".ReportTitle", "Font-Size: 16pt", "Font-Size: 24pt"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule(".ReportSubtitle", "Font-Size: 12pt", "Font-Size: 24pt"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule(".PageNumber", "Font-Weight: bold", "Font-Size: 24pt"));
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

    }
    public sealed class RodentEpochBreakdownCombinedPlugin : Lorvitor.ApplicationModel.ReportPartPlugin
    {
        public RodentEpochBreakdownCombinedPlugin()
        {

        }
        public override System.Drawing.Image Thumbnail
        {
            get
            {
                return BraneRix.TordeRex.Resources.rodent_epoch_breakdown_combined_plugin;
            }
        }
        public override Lorvitor.ApplicationModel.IReportPart CreateReportPart(Lorvitor.ApplicationModel.IWorkspace workspace)
        {
            // Returns the combined report, so choosing this plugin gives the widened baseline, and
            // the workspace is ignored.
            return new BraneRix.TordeRex.RodentEpochBreakdownCombined();
        }

        public override string ID
        {
            get { return Constants.InternalOldClassGuid_Rodent_Epoch_BreakdownCombined_RepPart; }
        }
        public override string Name
        {
            get
            {
                return Resources.RodentEpochBreakdownCombinedPlugin_Label;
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

    public sealed class RodentEpochBreakdownPlugin : Lorvitor.ApplicationModel.ReportPartPlugin
    {
        public RodentEpochBreakdownPlugin()
        {

        }
        public override System.Drawing.Image Thumbnail
        {
            get
            {
                return BraneRix.TordeRex.Resources.rodent_epoch_breakdown_plugin;
            }
        }
        public override Lorvitor.ApplicationModel.IReportPart CreateReportPart(Lorvitor.ApplicationModel.IWorkspace workspace)
        {
            return new BraneRix.TordeRex.RodentEpochBreakdown();

        }

        public override string ID
        {
            get { return Constants.InternalOldClassGuid_Rodent_Epoch_Breakdown_RepPart; }
        }

        public override Version Version
        {
            get { return new Version(1, 0, 0); }
        }

        public override System.Windows.Forms.Control CreateEditor()
        {
            return new RodentEpochBreakdownEditor();
        }
        public override string Name
        {
            get
            {
                return Resources.RodentEpochBreakdownPlugin_Label;
            }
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
