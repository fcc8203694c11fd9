using System.Windows.Forms;
using System.Drawing;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// The plugin version of the simple IDetector.
    /// </summary>
    public interface IAppDetectorPlugin : IDetectorPlugin
    {
        /// <summary>
        /// Image used to present the plugin in lists etc.
        /// </summary>
        Image Image { get; }

        /// <summary>
        /// If non-zero, any Lorvitor provided help will open using LorvitorHelpIdDefines.
        /// </summary>
        int HelpID { get; }

        /// <summary>
        /// Create the user interface control used to edit properties for the 
        /// IDetectorInstance.
        /// </summary>
        /// <returns>The user interface control that adapts to the settings stored in the detector.</returns>
        Control CreateUI();
    }
}
