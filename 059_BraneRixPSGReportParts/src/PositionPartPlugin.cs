namespace BraneRix.PSGReportParts
{
    using Lorvitor.ComponentModel;
    using Lorvitor.ApplicationModel;
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using BraneRix.CommonStrings;
    using BraneRix.PSGReportParts;

    /// <summary>
    /// Class for plugging the <see cref="PositionReportPart"/> class into the BraneRix Report system
    /// </summary>
    public sealed class PositionPartPlugin : ReportPartPlugin
    {
        /// <summary>
        /// Gets the category for this plugin.  This determines where in the Report parts catalog the part will appear.
        /// </summary>
        public override string Category
        {
            get
            {
                // Category and name come from the shared string resources, so they follow the
                // resource culture.
                return Strings.Report_MovementPositionCategory;
            }
        }

        /// <summary>
        /// Gets the image that the designer should show for reports that were created with this plugin
        /// </summary>
        public override Image Thumbnail
        {
            get
            {
                return Properties.Resources.LorvitorMovementAndPosition;
            }
        }

        /// <summary>
        /// Creates the <see cref="PositionReportPart"/> report part.
        /// </summary>
        /// <param name="workspace"> The <see cref="IWorkspace"/> the report is to be created in </param>
        /// <returns> The new <see cref="PositionReportPart"/> </returns>
        public override IReportPart CreateReportPart(IWorkspace workspace)
        {
            // The workspace argument is not used; every call returns a fresh, independent part.
            return new PositionReportPart();
        }

        /// <summary>
        /// Gets the unique id for this report part
        /// </summary>
        public override string ID
        {
            get 
            { 
                // This literal is the part's identity, so it must stay unique among plugins and
                // unchanged once reports use it.
                return "BraneRix.ReportPart.LorvitorPosition"; 
            }
        }

        /// <summary>
        /// Gets the display name of the part type
        /// </summary>
        public override string Name
        {
            get 
            { 
                return Strings.Report_PositionName; 
            }
        }

        /// <summary>
        /// Gets the plugin version
        /// </summary>
        public override Version Version
        {
            get 
            { 
                // A new Version instance is built on every read, so compare versions by value
                // rather than by reference.
                return new Version(1, 0, 0); 
            }
        }

        /// <summary>
        /// Creates the editor.
        /// </summary>
        public override System.Windows.Forms.Control CreateEditor()
        {
            // Returning null signals that this part has no settings editor; the designer gets no
            // control to host for it.
            return null;
        }
    }
}
