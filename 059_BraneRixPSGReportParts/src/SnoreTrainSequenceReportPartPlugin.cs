using System;
using System.Windows.Forms;
using BraneRix.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.PSGReportParts.Properties;
using Image = System.Drawing.Image;

namespace BraneRix.PSGReportParts
{
    /// <summary>
    ///     This is a ReportPartPlugin.
    ///     <para>
    ///         It is the mechanism for delivering IReportPart instances to the rest
    ///         of the BraneRix family of programs. It represents a wrapper around an
    ///         IReportPart instances that can add value to an IReportPart, e.g. - 
    ///         - where you can store the
    ///         thumbnail image, the category the IReportPart belongs to, etc.
    ///     </para>
    /// </summary>
    public sealed class SnoreTrainSequenceReportPartPlugin : ReportPartPlugin
    {
        /// <summary>
        ///     Gets the category of the Report Part.
        /// </summary>
        /// <remarks>
        ///     This property should be set to one of the CategoryXXX members found in the 
        ///     BraneRix.CommonStrings namespace. If you need to have a category added, please 
        ///     contact BraneRix Technical Support.
        /// </remarks>
        /// <seealso cref="BraneRix.CommonStrings.Strings"/>
        public override string Category
        {
            // The host groups this part with other parts under the shared respiratory category
            // string, so it sits beside the periodic breathing sequence part.
            get { return Strings.CategoryRespiratory; }
        }

        /// <summary>
        ///     Gets a thumbnail <see cref="System.Drawing.Image"/> of the data that this  <see cref="IReportPart"/> displays.
        /// </summary>
        /// <value>
        ///     An <see cref="System.Drawing.Image"/> that represents the data displayed by this <see cref="IReportPart"/>.
        /// </value>
        public override Image Thumbnail
        {
            // The thumbnail comes from the project resources; each read of the property goes
            // through the generated Resources accessor.
            get { return Resources.SnoringSequence; }
        }

        /// <summary>
        ///     Creates a <see cref="IReportPart"/> instance.
        /// </summary>
        /// <param name="workspace">A <see cref="IWorkspace"/> instance that represents the data that gets manipulated.</param>
        /// <returns>A  <see cref="IReportPart"/> instance that can be rendered and can generate reports.</returns>
        public override IReportPart CreateReportPart(IWorkspace workspace)
        {
            // The workspace argument is not passed on, so the section gets no workspace from this
            // factory, and every call yields a new, separate section instance.
            return new SnoreTrainSequenceReportPart();
        }

        /// <summary>
        ///     Gets the ID of this <see cref="IReportPart"/>.
        /// </summary>
        /// <value>A string representing the ID of this <see cref="IReportPart"/>. This ID should be unique in the world, like a globally unique identifier (GUID).</value>
        public override string ID
        {
           // This fixed string identifies the part and must stay unique among all report parts; it
           // differs from the periodic breathing part's ID, so the two never collide.
           get { return "BraneRix.ReportPart.SnoreTrainSequenceReportPart"; }
        }

        /// <summary>
        ///     Gets the name of this <see cref="IReportPart"/>.
        /// </summary>
        /// <value>A string that represents the name of this particular <see cref="IReportPart"/>.</value>
        public override string Name
        {
            // This is the display name shown to users; it is separate from the ID.
            get { return "Snore Train Sequence"; }
        }

        /// <summary>
        ///     Gets the <see cref="Version"/> of this instance.
        /// </summary>
        /// <value>
        ///     The <see cref="Version"/> of this <see cref="IReportPart"/> instance.
        /// </value>
        public override Version Version
        {
            // A new Version object with value 1.0.0 is built on every read, so callers compare it
            // by value rather than by reference.
            get { return new Version(1, 0, 0); }
        }

        /// <summary>
        ///     Specifies the editor (might be null, is null) that will be used to configure this <see cref="IReportPart"/> plugin.
        /// </summary>
        /// <returns>
        ///     A <see cref="Control"/> for use in configuring this <see cref="IReportPart"/>.
        /// </returns>
        public override Control CreateEditor()
        {
            // Returning null means this part offers no settings editor to configure it.
            return null;
        }
    }
}
