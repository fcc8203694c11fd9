using System.Windows.Forms;
using BraneRix.ApplicationModel;
using BraneRix.ComponentModel;
using System.Drawing;

namespace BraneRix.AnalysisProtocolSheet
{
    /// <summary>
    /// The entry point into the plugin.
    /// </summary>
    public sealed class AnalysisSelectionControlPlugin : TaskWindowPlugin
    {
        public AnalysisSelectionControlPlugin()
        {
        }

        /// <see cref="TaskWindowPlugin.CreateControl" />
        public override Control CreateControl(IWorkspace workspace)
        {
            // The workspace is passed to the control's constructor; the control decides how it is
            // used.
            return new AnalysisSelectionControl(workspace);
        }

        /// The optional image for this plugin
        /// <see cref="TaskWindowPlugin.Image" />
        public override Image Image
        {
            get { return Resources.AnalysisProfileImage; }
        }

        /// <see cref="TaskWindowPlugin.ID" />
        public override string ID
        {
            // The ID is shared with SyncHypnoPlugin rather than defined here, so both report the
            // same identifier.
            get { return SyncHypnoPlugin._idString; }
        }

        /// The name of the plugin that shows up in the BraneRix window
        /// <see cref="TaskWindowPlugin.Name" />
        public override string Name
        {
            get { return Resources.AnalysisProtocols; }
        }

        public override bool Default
        {
            // Returning false means this task window is not marked as a default one.
            get { return false; }
        }
    }
}
