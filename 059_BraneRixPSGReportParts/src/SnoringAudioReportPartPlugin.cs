#region

using System.Windows.Forms;
using BraneRix.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.PSGReportParts.Properties;

#endregion

namespace BraneRix.PSGReportParts
{
    /// <summary>
    ///   Provides a plug-in component that can create and configure a <see cref = "SnoringAudioReportPart" /> object.
    /// </summary>
    public sealed class SnoringAudioReportPartPlugin : ReportPartPlugin
    {
        #region Public Properties

        /// <summary>
        ///   Gets the current category.
        /// </summary>
        /// <returns>
        ///   The current category.
        /// </returns>
        public override string Category
        {
            get { return Strings.CategoryRespiratory; }
        }

        /// <summary>
        ///   Gets the command button thumbnail image.
        /// </summary>
        /// <returns>
        ///   An <see cref="T:System.Drawing.Image" /> structure that represents an image of the command button.
        /// </returns>
        public override System.Drawing.Image Thumbnail
        {
            get { return Resources.SnoringSummary; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        ///   Creates a new report part using the specified workspace object.
        /// </summary>
        /// <param name="workspace">
        ///   A <see cref="IWorkspace" /> object that provides information about the environment.
        /// </param>
        /// <returns>
        ///   A <see cref="IReportPart" /> object that represents the newly created report part.
        /// </returns>
        public override IReportPart CreateReportPart(IWorkspace workspace)
        {
            // The workspace is not used; every call returns a fresh, unconfigured part, so
            // separate report sections never share state.
            return new SnoringAudioReportPart();
        }

        /// <summary>
        ///   Gets the plug-in ID.
        /// </summary>
        /// <returns>
        ///   The plug-in ID.
        /// </returns>
        public override string ID
        {
            // The ID is fixed rather than localized, so it stays the same across languages and
            // builds; changing it makes this a different plug-in to anything that looks it up by
            // ID.
            get { return "BraneRix.ReportPart.SnoringAudio"; }
        }

        /// <summary>
        ///   Gets the plug-in name.
        /// </summary>
        /// <returns>
        ///   The plug-in name.
        /// </returns>
        public override string Name
        {
            // The name comes from localized strings and may change with the UI language, so it
            // should not be used to identify the plug-in.
            get { return Strings.Report_SnoringAudio; }
        }

        /// <summary>
        ///   Creates the editor for the current plugin.  If the current plugin doesn't do not provide any editor, return <c>null</c>.
        /// </summary>
        public override Control CreateEditor()
        {
            // Returning null signals that this report part has no settings editor.
            return null;
        }

        /// <summary>
        ///   Gets the current version.
        /// </summary>
        /// <returns>
        ///   The current version.
        /// </returns>
        public override System.Version Version
        {
            // A new Version object is created on each read, so compare versions by value, not by
            // reference.
            get { return new System.Version(1, 0, 0); }
        }

        #endregion
    }
}
