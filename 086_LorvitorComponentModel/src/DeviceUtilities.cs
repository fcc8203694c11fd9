/*
 * Holds the string IDs, type names and event keys that identify built-in devices, plus static
 * checks that other code runs against them. The checks compare a device ID or name with fixed sets
 * from these tables: second generation, T3 type, recording device, pressure peak removal by
 * hardware version, and body sleep support for an analysis protocol. CreateDeviceEvent adds a
 * device's name, type and serial to marker properties under the DeviceEventKeys names before
 * building the marker. The other helpers map a category to a display string, put an address into a
 * URL and reject downloads whose segments are all too short. No method here writes a static field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel.IniFile;
using Lorvitor.CommonStrings;

namespace Lorvitor.ComponentModel
{
    public static class DeviceUtilities
    {
        /// <summary>
        /// Names of device event information keys
        /// </summary>
        public static class DeviceEventKeys
        {
            /// <summary>
            /// The device's name
            /// </summary>
            public const string DeviceName = "DeviceName";
            /// <summary>
            /// The device's Type
            /// </summary>
            public const string DeviceType = "DeviceType";
            /// <summary>
            /// The device's serial number
            /// </summary>
            public const string DeviceSerial = "DeviceSerial";
        }

        /// <summary>
        /// IDs for devices which are builtin, for example: The T3 OnlineDevice
        /// </summary>
        public static class DeviceIDs
        {
            /// <summary>
            /// The ID checks below compare these strings ordinally and case-sensitively.
            /// DeviceShouldApplyPressurePeakRemover is the exception: it ignores case. An ID in
            /// other casing therefore passes only that one check.
            /// </summary>
            public const string LorvitorC1AccessPoint_Device_ID = "TelmeTec.LorvitorC1AccessPoint";
            public const string LorvitorC1AccessPoint_DeviceUI_ID = "TelmeTec.LorvitorC1AccessPointUI";
            public const string LorvitorC1ADC_Device_ID = "TelmeTec.LorvitorC1ADC";

            /// <summary>
            /// DeviceIdIsT3Type accepts LorvitorT3_Device_ID and LorvitorT3S_Device_ID only.
            /// LorvitorT3_OnlineDevice_ID gives false there, and it is also absent from the
            /// recording device list.
            /// </summary>
            public const string LorvitorT3_Device_ID = "TelmeTec.T3Device";
            public const string LorvitorT3_OnlineDevice_ID = "TelmeTec.T3OnlineDevice";
            public const string LorvitorT3_DeviceUI_ID = "TelmeTec.T3DeviceUI";

            public const string LorvitorT3S_Device_ID = "TelmeTec.T3SDevice";
            public const string LorvitorT3S_DeviceUI_ID = "TelmeTec.T3SDeviceUI";

            public const string LorvitorA1_Device_ID = "TelmeTec.A1Device";
            public const string LorvitorA1_OnlineDevice_ID = "TelmeTec.A1OnlineDevice";
            public const string LorvitorA1_DeviceUI_ID = "TelmeTec.A1DeviceUI";

            public const string LorvitorA1S_Device_ID = "TelmeTec.A1SDevice";
            public const string LorvitorA1S_OnlineDevice_ID = "TelmeTec.A1SOnlineDevice";
            public const string LorvitorA1S_DeviceUI_ID = "TelmeTec.A1SDeviceUI";

            public const string LorvitorA1SAS_Device_ID = "TelmeTec.A1SASVirtualDevice";
            public const string LorvitorA1SAS_DeviceUI_ID = "TelmeTec.A1SASVirtualDeviceUI";

            public const string LorvitorT3PSG_Device_ID = "TelmeTec.T3PSGDevice";

            public const string Elratro_Device_3150 = "TelmeTec.Elratro3150Oximeter";
            public const string Elratro_DeviceUI_3150 = "TelmeTec.Elratro3150OximeterUI";
            public const string Elratro_Device_RespSense = "TelmeTec.ElratroRespSense";
            public const string Elratro_DeviceUI_RespSense = "TelmeTec.ElratroRespSenseUI";
            public const string Elratro_Device_3150BLE = "TelmeTec.Elratro3150BLEOximeter";
            public const string Elratro_DeviceUI_3150BLE = "TelmeTec.Elratro3150BLEOximeterUI";

            public const string DeVilbiss_Cube = "TelmeTec.DeVilbissCube";
            public const string DeVilbiss_CubeUI = "TelmeTec.DeVilbissCubeUI";

            public const string DeVilbiss_Cube2 = "TelmeTec.DeVilbissCube2";
            public const string DeVilbiss_Cube2UI = "TelmeTec.DeVilbissCube2UI";

            public const string ResMed_TxLink = "TelmeTec.ResMedTxLink";
            public const string ResMed_TxLinkUI = "TelmeTec.ResMedTxLinkUI";

            public const string ResMed_TxLink2 = "TelmeTec.ResMedTxLink2";
            public const string ResMed_TxLink2UI = "TelmeTec.ResMedTxLink2UI";

            public const string ResMed_SerialAdapter = "TelmeTec.ResMedSerialAdapter";
            public const string ResMed_SerialAdapterUI = "TelmeTec.ResMedSerialAdapterUI";
            public const string ResMed_SerialAdapterS10UI = "TelmeTec.ResMedSerialAdapterS10UI";
            public const string ResMed_S10 = "TelmeTec.ResMedS10";

            public const string RadioMeter_TCM40 = "TelmeTec.RadiometerTCM40";
            public const string RadioMeter_TCM40UI = "TelmeTec.RadiometerTCM40UI";

            public const string RadioMeter_TCM4 = "TelmeTec.RadiometerTCM4";
            public const string RadioMeter_TCM4UI = "TelmeTec.RadiometerTCM4UI";

            public const string SenTec_SDM = "TelmeTec.SenTecSDM";
            public const string SenTec_SDMUI = "TelmeTec.SenTecSDMUI";

            public const string SenTec_TComPlus = "TelmeTec.SenTecTComPlus";
            public const string SenTec_TComPlusUI = "TelmeTec.SenTecTComPlusUI";

            public const string Video_Generic = "TelmeTec.GenericVideo";
            public const string Video_GenericUI = "TelmeTec.GenericVideoUI";

            public const string Masimo_Radical7 = "TelmeTec.MasimoRadical7";
            public const string Masimo_Radical7UI = "TelmeTec.MasimoRadical7UI";

            public const string Lifelines_NeuroR40 = "Lifelines.NeuroR40";
            public const string Lifelines_NeuroR40UI = "Lifelines.NeuroR40UI";

            public const string LorvitorFingerLink_Device_ID = "TelmeTec.FingerLinkDevice";
            public const string LorvitorFingerLink_DeviceUI_ID = "TelmeTec.FingerLinkDeviceUI";

            public const string Zentevik_LoFlo = "Zentevik.Loflo";
            public const string Zentevik_LoFloUI = "Zentevik.LoFloUI";
        }

        /// <summary>
        /// Built in device type names
        /// </summary>
        public static class DeviceTypes
        {
            /// <summary>
            /// T3 Device type
            /// </summary>
            public const string Device_T3 = "T3";
            /// <summary>
            /// T3 Slim Device type
            /// </summary>
            public const string Device_T3S = "T3S";
            /// <summary>
            /// A1 Device type
            /// </summary>
            public const string Device_A1 = "A1";
            /// <summary>
            /// A1 Slim Device type
            /// </summary>
            public const string Device_A1S = "A1S";
        }

        /// <summary>
        /// Constants for the Elratro 3150 BLE oximeter.
        /// </summary>
        public static class ElratroConstants
        {
            /// <summary>
            /// Pairing PIN used when no other PIN is available for a Elratro 3150 BLE.
            /// </summary>
            public const string Elratro3150BLEFallbackPin = "012345";
        }

        /// <summary>
        /// Returns true only for an A1S device or A1S online device whose hardware version is below
        /// A1sSpikeFreePressureSignalHardwareVersion (1.1). Example: an A1S ID in any casing with
        /// version 1.0 gives true. The same ID with 1.1 or 1.2 gives false, and so does an A1 ID
        /// with 1.0.
        /// </summary>
        public static bool DeviceShouldApplyPressurePeakRemover(string deviceId, Version hardwareVersion)
        {
            // InvariantCultureIgnoreCase makes this the one ID comparison in the class that
            // ignores case.
            var isA1SOrA1SOnlineDevice =
                string.Equals(deviceId, DeviceIDs.LorvitorA1S_Device_ID, StringComparison.InvariantCultureIgnoreCase)
             || string.Equals(deviceId, DeviceIDs.LorvitorA1S_OnlineDevice_ID, StringComparison.InvariantCultureIgnoreCase);

            // Version compares component by component and treats an undefined build as lower than
            // 0. So 1.0.5 is below the cutoff, while 1.1 and 1.1.0 are not.
            var isPreSecondGenSpikeFreeVersion = hardwareVersion < A1sSpikeFreePressureSignalHardwareVersion;

            // Both conditions must hold; a matching ID with new hardware gets no peak remover.
            return isA1SOrA1SOnlineDevice && isPreSecondGenSpikeFreeVersion;
        }

        /// <summary>
        /// Second generation means exactly the A1S, T3S and A1S online device IDs, matched
        /// ordinally and case-sensitively. Null or empty returns false before any comparison, and
        /// the A1SAS virtual device ID is not included.
        /// </summary>
        public static bool DeviceIdIsSecondGen(string? deviceId)
        {
            if (string.IsNullOrEmpty(deviceId)) return false;
            return deviceId.Equals(DeviceIDs.LorvitorA1S_Device_ID)
                || deviceId.Equals(DeviceIDs.LorvitorT3S_Device_ID)
                || deviceId.Equals(DeviceIDs.LorvitorA1S_OnlineDevice_ID);
        }

        /// <summary>
        /// This method has no null guard, unlike DeviceIdIsSecondGen, so deviceId must not be null.
        /// Calling Equals on a null reference throws NullReferenceException.
        /// </summary>
        public static bool DeviceIdIsT3Type(string deviceId)
        {
            return deviceId.Equals(DeviceIDs.LorvitorT3_Device_ID)
                || deviceId.Equals(DeviceIDs.LorvitorT3S_Device_ID);
        }

        /// <summary>
        /// Hardware versions strictly below this value get the pressure peak remover. It is static
        /// readonly rather than const because Version is a class.
        /// </summary>
        public static readonly Version A1sSpikeFreePressureSignalHardwareVersion = new Version(1, 1);

        /// <summary>
        /// Critical firmware version. 
        /// Before this version, setting StartOnBelts via the T3S will be interpreted as START_ON_LIGHTS
        /// </summary>
        public static readonly Version SecondGenStartOnBeltsFwCutoff = new Version(3,1,0);

        /// <summary>
        /// Creates a standard marker with the device's information attached
        /// </summary>
        /// <param name="markerType">Type of marker</param>
        /// <param name="signalType">Type of signal/target for marker</param>
        /// <param name="startTime">Start time of marker</param>
        /// <param name="duration">The duration</param>
        /// <param name="device">Device</param>
        /// <param name="properties">Additional properties to include with the marker</param>
        /// <returns>The device event marker</returns>
        public static Marker CreateDeviceEvent(MarkerType markerType, SignalType signalType, System.DateTime startTime, System.TimeSpan duration, Lorvitor.ComponentModel.IDevice device, MarkerProperties properties)
        {
            // The three entries go into the properties object passed in, which is then handed to
            // the Marker constructor. The keys come from DeviceEventKeys and the display labels
            // from Strings.
            properties.Add(DeviceEventKeys.DeviceName, Strings.DeviceName, device.Name);
            properties.Add(DeviceEventKeys.DeviceType, Strings.DeviceType, device.TypeID);
            properties.Add(DeviceEventKeys.DeviceSerial, Strings.DeviceSerial, device.Serial);

            //Create normal marker
            return new Marker(new Period(startTime, duration), markerType, signalType, properties);
        }

        /// <summary>
        /// Replaces [IPADDRESS] in the url with the specified address
        /// </summary>
        public static string UpdateURL(string url, string address)
        {
            // string.Replace swaps every occurrence of the exact, case-sensitive token, and a URL
            // without the token comes back unchanged. Example: "x[IPADDRESS]y" with "abc" gives
            // "xabcy".
            return url.Replace("[IPADDRESS]", address);
        }

        /// <summary>
        /// Maps a category to its display string.
        /// </summary>
        public static string GetDeviceCategoryString(DeviceCategory category)
        {
            // Any category without a case keeps this default, including values outside the enum.
            string result = Strings.OtherDevice;

            switch (category)
            {
                case DeviceCategory.OnlineRecorder:
                    result = Strings.OnlineRecorder;
                    break;
                // DownloadRecorder is shown with the ambulatory recorder label.
                case DeviceCategory.DownloadRecorder:
                    result = Strings.AmbulatoryRecorder;
                    break;
                case DeviceCategory.Flowgenerator:
                    result = Strings.Flowgenerator;
                    break;
                case DeviceCategory.Oximeter:
                    result = Strings.Oximeter;
                    break;
                // CO2 is shown with the TcCO2 label.
                case DeviceCategory.CO2:
                    result = Strings.TcCO2;
                    break;
                case DeviceCategory.VideoCamera:
                    result = Strings.VideoCamera;
                    break;
                case DeviceCategory.AccessPoint:
                    result = Strings.Devices_AccessPoint;
                    break;
                case DeviceCategory.EEGAmplifier:
                    result = Strings.EEGAmplifier;
                    break;
            }

            return result;
        }

        //Devices that are recording devices
        static readonly List<string> RecordingDeviceIds = new List<string>
        {
            DeviceIDs.LorvitorT3_Device_ID,
            DeviceIDs.LorvitorT3S_Device_ID,
            DeviceIDs.LorvitorA1_Device_ID,
            DeviceIDs.LorvitorA1S_Device_ID,
            DeviceIDs.LorvitorA1_OnlineDevice_ID,
            DeviceIDs.LorvitorA1S_OnlineDevice_ID,
            DeviceIDs.LorvitorA1SAS_Device_ID
        };

        /// <summary>
        /// Returns the recording type device for the device
        /// </summary>
        /// <param name="device">Device</param>
        /// <returns>Recording type device</returns>
        public static IDevice? GetActiveDevice(IDevice device)
        {
            // Returns the given device unchanged; no mapping to a different device takes place
            // here.
            return device;
        }

        /// <summary>
        /// Fails only when the ignore-short-segments setting is on and every recording period is
        /// shorter than the configured duration. Example: with a 10 minute threshold, periods of 4
        /// and 7 minutes fail. Adding one period of exactly 10 minutes passes, because the
        /// comparison is strict.
        /// </summary>
        public static Validation RecordingIsLongEnough(IDownloadDevice dlDevice)
        {
            // All returns true for an empty sequence, so a device with no recording periods fails
            // whenever the setting is on.
            if (Constants.Settings.IgnoreSegmentsDuringDownload && dlDevice.RecordingPeriods.All(a => a.Duration < Constants.Settings.IgnoreSegmentsDuration))
            {
                // TotalMinutes is a double, so a 90 second threshold reads as 1.5 minutes in the
                // message.
                return Validation.Failure($"Recordings under {Constants.Settings.IgnoreSegmentsDuration.TotalMinutes} minutes are ignored");
            }

            return Validation.Success;
        }

        /// <summary>
        /// Extension on string. It returns true only for the seven IDs in RecordingDeviceIds,
        /// compared with the list's default ordinal equality. The T3 online and T3 PSG IDs give
        /// false, and so does a null ID.
        /// </summary>
        public static bool IsRecordingDevice(this string deviceId)
        {
            return RecordingDeviceIds.Contains(deviceId);
        }


        /// <summary>
        /// Only a protocol that uses Lorvitor.BodySleepDetector can be refused. It is refused when
        /// the recording has neither a device with one of the allowed IDs nor a device name that
        /// equals A1, T3S or A1S, ignoring case.
        /// </summary>
        public static (bool isAllowed, string? message) ProtocolSupportsThisDevice(IAnalysisProtocol protocol, IRecording recording)
        {
            // The first-generation T3 and the A1SAS virtual device are not in this ID list.
            // Recordings from them pass only through a matching device name.
            var allowedBodySleepDeviceIDs = new List<string>
            {
                DeviceIDs.LorvitorA1_Device_ID,
                DeviceIDs.LorvitorT3S_Device_ID,
                DeviceIDs.LorvitorA1S_Device_ID,
                DeviceIDs.LorvitorA1_OnlineDevice_ID,
                DeviceIDs.LorvitorA1S_OnlineDevice_ID
            };

            // These names are compared with DeviceInfo.Name, not with device IDs.
            var allowedBodySleepDeviceNames = new List<string>
            {
                DeviceTypes.Device_A1,
                DeviceTypes.Device_T3S,
                DeviceTypes.Device_A1S
            };

            // The detector name must match an entry exactly and case-sensitively.
            var protocolHasBodySleepDetector = protocol.DetectorEntries.Any(d => d.Name.Equals("Lorvitor.BodySleepDetector"));
            // The || joins the ID check over all listed devices with a single name check on
            // DeviceInfo. ToUpper on both sides lets a name such as a1s match A1S, and a null name
            // never matches. Both flags are computed before the early returns, so the devices are
            // enumerated even when the protocol has no body sleep detector.
            var recordingHasSupportedDevice =
                recording.Info.Devices.Any(d => allowedBodySleepDeviceIDs.Any(ad => d.Id == ad))
                    || allowedBodySleepDeviceNames.Any(dn =>
                        dn.ToUpper() == recording.Info.DeviceInfo.Name?.ToUpper());

            // Without the detector every recording is allowed, whatever its devices.
            if (!protocolHasBodySleepDetector)
            {
                return (true, null);
            }

            if (!recordingHasSupportedDevice)
            {
                // This is the only failing path, and it is the only one that returns a message.
                return (false, Strings.BodySleepNotAvailable);
            }

            return (true, null);
        }
    }
}
