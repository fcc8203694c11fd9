/*
 * Describes an online A1 device to the host: images from ImageResources, identifiers, a display
 * name, a single serial-number detail row and a firmware check. The class keeps no state, so every
 * getter recomputes its value on each read.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using BraneRix.DataEngine.DeviceSupport;
using BraneRix.Devices.AlsaVia.Common;

namespace BraneRix.Devices.AlsaVia.A1 {
    public sealed class LorvitorA1OnlineDeviceUIPlugin : OnlineDeviceUIPlugin {
        
        public override Image LargerImage {
            get {
                return ImageResources.GetLargerImage();
            }
        }
        
        public override Image LargeImage {
            get {
                return ImageResources.GetLargeImage();
            }
        }
        
        public override Image SmallImage {
            get {
                return ImageResources.GetSmallImage();
            }
        }
        
        public override string DeviceID {
            get {
                return StringDecoder.GetString(1822768070);
            }
        }
        
        public override string ID {
            get {
                return StringDecoder.GetString(1822768038);
            }
        }
        
        public override string Name {
            get {
                return Strings.LorvitorA1;
            }
        }
        
        public override bool FirmwareUpgradeAvailable(DeviceInformation deviceInfo) {
            // Only an Id equal to the DeviceID that LorvitorPSGDeviceUIPlugin returns can report
            // an upgrade. Any other Id returns false before the version is examined.
            if (deviceInfo.Id != StringDecoder.GetString(1822768010)) {
                return false;
            }
            Version latestVersion = LorvitorDeviceConstants.Versions.A1Firmware;
            Version installedVersion;
            // A null or unparsable FirmwareVersion makes TryParse fail and reports no upgrade. A
            // value with fewer than two numeric parts, such as "5", also fails.
            if (!Version.TryParse(deviceInfo.FirmwareVersion, out installedVersion)) {
                return false;
            }
            // Version compares numerically part by part, so an installed 1.9.3 against a latest
            // 1.10 gives true, because 9 < 10.
            return installedVersion < latestVersion;
        }
        
        public override List<DeviceDescription> DeviceDescriptions(DeviceInformation deviceInformation) {
            return new List<DeviceDescription> {
                new DeviceDescription {
                    Description = StringDecoder.GetString(1822767728),
                    Value = deviceInformation.Serial
                }
            };
        }
    }
}
