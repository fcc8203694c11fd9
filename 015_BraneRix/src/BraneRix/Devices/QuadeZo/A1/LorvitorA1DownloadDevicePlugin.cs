/*
 * Describes a download recorder for the host's plugin list, with a fixed ID and a localized name.
 * It never builds a device or listener itself: CanCreate is false and both factory methods return
 * null.
 */
using BraneRix.CommonStrings;
using BraneRix.ComponentModel;

namespace BraneRix.Devices.QuadeZo.A1
{
    public sealed class LorvitorA1DownloadDevicePlugin : DevicePlugin
    {
        public LorvitorA1DownloadDevicePlugin()
        {
        }

        public override string ID
        {
            get { return "638a3b3b-7166-49ff-bdd0-3a8c54b018fe"; }
        }

        public override string Name
        {
            get { return Strings.LorvitorA1Ambulatory; }
        }

        public override IDevice CreateDevice()
        {
            //automatically created by a Wakeup Event
            return null;
        }
        public override IDeviceListener CreateListener()
        {
            //use to manually populate recordings
            return null;
        }

        /// <summary>
        /// Reports false, which matches the null results of both factory methods above.
        /// </summary>
        public override bool CanCreate
        {
            get { return false; }
        }

        public override DeviceCategory Category
        {
            get { return DeviceCategory.DownloadRecorder; }
        }
    }
}
