/*
 * Describes the online A1S device to the host: images from ImageResources, identifiers, a display
 * name and a firmware version check. It keeps no state, so every getter recomputes its value on
 * each read.
 */
using System;
using System.Drawing;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using BraneRix.DataEngine.DeviceSupport;
using BraneRix.Devices.AlsaVia.Common;

namespace BraneRix.Devices.AlsaVia.A1S {
    public class LorvitorA1SOnlineDeviceUIPlugin : OnlineDeviceUIPlugin {
        
        public override Image LargerImage {
            get {
                return ImageResources.GetLargerImage();
            }
        }
        
        public override Image LargeImage {
            get {
                return ImageResources.GetLargeImageAlt();
            }
        }
        
        public override Image SmallImage {
            get {
                return ImageResources.GetLargerImage();
            }
        }
        
        public override string DeviceID {
            get {
                // This DeviceID differs from the identifier that FirmwareUpgradeAvailable compares
                // against, which is the DeviceID of LorvitorA1SDeviceUIPlugin.
                return StringDecoder.GetString(1822767483);
            }
        }
        
        public override string ID {
            get {
                return StringDecoder.GetString(1822767766);
            }
        }
        
        public override string Name {
            get {
                return Strings.LorvitorA1S;
            }
        }
        
        public override bool FirmwareUpgradeAvailable(DeviceInformation deviceInfo) {
            if (deviceInfo.Id != StringDecoder.GetString(1822767795)) {
                return false;
            }
            Version latestVersion = LorvitorDeviceConstants.Versions.A1SFirmware;
            Version installedVersion;
            // A null or unparsable FirmwareVersion reports no upgrade. Otherwise Version compares
            // numerically part by part, so an installed 2.3 against a latest 2.10 gives true.
            if (!Version.TryParse(deviceInfo.FirmwareVersion, out installedVersion)) {
                return false;
            }
            return installedVersion < latestVersion;
        }
    }
}
