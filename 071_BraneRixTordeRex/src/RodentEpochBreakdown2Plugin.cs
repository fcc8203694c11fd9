/*
 * Registers the RodentEpochBreakdown2 report part with the host as a plugin. The host reads its
 * thumbnail, ID, version, name and category to list it. It calls CreateReportPart to build a
 * report instance and CreateEditor to get the settings control.
 */
using System;
using System.ComponentModel;

namespace BraneRix.TordeRex
{
    public sealed class RodentEpochBreakdown2Plugin : Lorvitor.ApplicationModel.ReportPartPlugin
    {
        public RodentEpochBreakdown2Plugin()
        {

        }
        public override System.Drawing.Image Thumbnail
        {
            get
            {
                return BraneRix.TordeRex.Resources.rodent_epoch_breakdown2_plugin;
            }
        }
        /// <summary>
        /// Each call builds a new, independent report, and the workspace argument is not used.
        /// </summary>
        public override Lorvitor.ApplicationModel.IReportPart CreateReportPart(Lorvitor.ApplicationModel.IWorkspace workspace)
        {
            return new BraneRix.TordeRex.RodentEpochBreakdown2();

        }

        public override string ID
        {
            get { return Constants.InternalOldClassGuid_Rodent_Epoch_Breakdown2_RepPart; }
        }

        public override Version Version
        {
            get { return new Version(1, 0, 0); }
        }

        public override System.Windows.Forms.Control CreateEditor()
        {
            // Uses the same editor control type as the other epoch breakdown plugins, so all of
            // them are configured the same way.
            return new RodentEpochBreakdownEditor();
        }
        public override string Name
        {
            get
            {
                return Resources.RodentEpochBreakdown2Plugin_Label;
            }
        }

        public override string Category
        {
            get { 
                return Resources.COMBINED; 
            }
        }
    }

}
