using System.Windows.Forms;
using System.Drawing;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Abstract base class for detector plugins that are active in the application.
    /// </summary>
    public abstract class AppDetectorPlugin : DetectorPlugin, IAppDetectorPlugin
    {

        /// <summary>
        /// Override to create a settings user control that will be used to show the settings after the object has been set.
        /// </summary>
        /// <returns></returns>
        public abstract Control CreateUI();

        /// <summary>
        /// Override to get the image to use for the model.
        /// </summary>
        public virtual Image Image
        {
            get
            {
                // No image by default, so callers must handle a null image.
                return null;
            }
        }

        /// <summary>
        /// Returns the ID in the Branerix cnf file where the help page for this detector is to be found.
        /// </summary>
        public virtual int HelpID
        {
            get
            {
                // Zero is the default when a detector names no help page of its own.
                return 0;
            }
        }
    }
}
