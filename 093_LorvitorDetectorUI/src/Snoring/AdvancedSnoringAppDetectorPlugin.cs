/*
 * Exposes the advanced snoring detector with a property page, which CreateUI builds anew on each
 * call.
 */
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.Detectors.Snoring;

namespace Lorvitor.DetectorUI.Snoring
{
    public class AdvancedSnoringAppDetectorPlugin : AdvancedSnoringDetectorPlugin, IAppDetectorPlugin
    {
        public Control CreateUI()
        {
            // Returns the property page for this detector.
            return new AdvancedSnoringDetectorPropertyPage();
        }
    }
}
