using System.Windows.Forms;
using Lorvitor.ApplicationModel;

namespace Lorvitor.DetectorUI.Position
{
    /// <summary>
    /// The manual-position detector plugin with its settings page, written from its callers.
    /// </summary>
    public sealed class ManualPositionAppDetectorPlugin : Lorvitor.Detectors.Position.ManualPositionDetectorPlugin, IAppDetectorPlugin
    {
        /// <summary>A new page on every call; the caller owns it.</summary>
        public Control CreateUI()
        {
            return new ManualPositionDetectorSettingsPage();
        }
    }
}
