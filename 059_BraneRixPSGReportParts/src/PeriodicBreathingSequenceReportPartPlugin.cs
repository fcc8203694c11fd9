using System;
using System.Windows.Forms;
using BraneRix.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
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
    public sealed class PeriodicBreathingSequenceReportPartPlugin : ReportPartPlugin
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
            // This uses the same respiratory category string as the snore train part, so both
            // appear under one heading.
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
            // This part supplies no thumbnail image, so the getter always returns null and the
            // host gets no picture for it.
            get { return null; }
        }

        /// <summary>
        ///     Creates a <see cref="IReportPart"/> instance.
        /// </summary>
        /// <param name="workspace">A <see cref="IWorkspace"/> instance that represents the data that gets manipulated.</param>
        /// <returns>A  <see cref="IReportPart"/> instance that can be rendered and can generate reports.</returns>
        public override IReportPart CreateReportPart(IWorkspace workspace)
        {
            // The workspace argument is ignored here too; every call creates a new, independent
            // periodic breathing section with no workspace from this factory.
            return new PeriodicBreathingSequenceReportPart();
        }

        /// <summary>
        ///     Gets the ID of this <see cref="IReportPart"/>.
        /// </summary>
        /// <value>A string representing the ID of this <see cref="IReportPart"/>. This ID should be unique in the world, like a globally unique identifier (GUID).</value>
        public override string ID
        {
           // This ID must remain unique among report parts; it is distinct from the snore train
           // part's ID, so the two entries can be told apart.
           get { return "BraneRix.ReportPart.PeriodicBreathingSequence"; }
        }

        /// <summary>
        ///     Gets the name of this <see cref="IReportPart"/>.
        /// </summary>
        /// <value>A string that represents the name of this particular <see cref="IReportPart"/>.</value>
        public override string Name
        {
            // The user-facing name refers to Cheyne Stokes, even though the class and ID use the
            // term periodic breathing.
            get { return "Cheyne Stokes Sequence"; }
        }

        /// <summary>
        ///     Gets the <see cref="Version"/> of this instance.
        /// </summary>
        /// <value>
        ///     The <see cref="Version"/> of this <see cref="IReportPart"/> instance.
        /// </value>
        public override Version Version
        {
            // A fresh Version of 1.0.0 is created on every read, so compare it by value rather
            // than by reference.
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
            // Null tells the host there is no settings editor for this part.
            return null;
        }
    }
}
