using System.Windows.Forms;

namespace Lorvitor.ApplicationModel
{
    /// <summary>
    /// Base class for application detector plug-in classes.
    /// </summary>
    public abstract class AppDetectorPlugin : Lorvitor.ComponentModel.DetectorPlugin, IAppDetectorPlugin
    {
        /// <summary>
        /// Called by the application to create the user interface associated with the application.
        /// This control is added to the application's options dialog automatically.
        /// If null is returned, nothing is added.
        /// </summary>
        /// <returns>The user interface control or null if no user interface is available.</returns>
        public abstract Control CreateUI();

        /// <summary>
        /// Returns the help ID in the chm file
        /// </summary>
        public virtual int HelpID 
        {
            // Zero is the default for plug-ins that register no help topic.
            get { return 0; }
        }
    }
}
