using System;
using System.Windows.Forms;
using BraneRix.CommonStrings;
using BraneRix.ComponentModel;

namespace BraneRix.PSGDetectors
{
    /// <summary>
    /// This class implements the software component that integrates the
    /// the Bruxism detector into the application.
    /// </summary>
    /// <remarks>The application will create an instance of this class.</remarks>
    public sealed class BruxismDetectorPlugin : AppDetectorPlugin
    {
        /// <summary>
        /// Gets the component ID of the target Bruxism detector object.
        /// </summary>
        public override string ID
        {
            // This ID identifies the detector to the application, so changing it may detach
            // settings and results already saved under the old ID.
            get { return "BraneRix_ACUTRACE_BruxismDetector"; }
        }

        /// <summary>
        /// Factory method that actually creates a new object of the desired class.
        /// </summary>
        /// <returns></returns>
        public override IDetector CreateDetector()
        {
            return new BruxismDetector();
        }

        /// <summary>
        /// The detector is listed under the movement category.
        /// </summary>
        public override string Category
        {
            get { return Strings.CategoryMovement; }
        }

        /// <summary>
        /// This method implements the creation of the BruxismSettings class
        /// that are always associated with that kind of detector.
        /// </summary>
        /// <remarks>Factory methods like this are always required to initialize the
        /// published settings used by that kind of detector</remarks>
        /// <returns></returns>
        public override DetectorSettings CreateSettings()
        {
            // Each call returns a new settings object, so detectors never share settings state
            // through this factory.
            return new BruxismSettings();
        }


        /// <summary>
        /// This method implements the creation of the BruxismPropertyPage
        /// that is always associated with that kind of detector.
        /// </summary>
        /// <remarks>Factory methods like this are always required to initialize the
        /// published UI used by that kind of detector</remarks>
        /// <returns></returns>
        public override Control CreateUI()
        {
            // Each call builds a new, unbound property page, and the caller owns and disposes it.
            return new BruxismPropertyPage();
        }

        /// <summary>
        /// Convenience property providing an easy way to access the name of the
        /// detector in a localized table.
        /// </summary>
        public override string Name
        {
            get { return Strings.Bruxism_Name; }
        }

        public override string Description
        {
            // No description text is given, so this always returns an empty string and never null.
            get { return string.Empty; }
        }

        /// <summary>
        /// Convenience method providing an easy way to access the version of the
        /// detector plugin.
        /// </summary>
        public override Version Version
        {
            // A new Version object is built on each access, always 1.0.0.
            get { return new Version(1, 0, 0); }
        }
    }
}
