/*
 * Gathers static helpers shared by device code: identifier and key constants, building a device
 * event marker, choosing a recording template, turning a device category into display text, and
 * drawing a device picture with a status badge. CreateDeviceImage is the largest part. It looks up
 * the device's UI plugin and scales its large image, and for a composite device it widens the
 * canvas and lays out small pictures of each sub-device in columns beside the main one. The badge
 * comes from GetStatusIdx, which reads an online device's status, and from GetStateImage, which
 * maps that status to a resource bitmap.
 */
using RecordingTemplate = Lorvitor.ComponentModel.RecordingTemplate;
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using BraneRix.Statistics;
using BraneRix.CommonStrings;

namespace BraneRix.ComponentModel
{
    public static class DeviceUtilities
    {
        /// <summary>
        /// Device identifier strings; most device identifiers have a companion ending in UI, and
        /// some also have Online or Manual variants.
        /// </summary>
        public static class DeviceIDs
        {
            public const string LorvitorPlayback_Device_ID = "TelmeTec.PlaybackDevice";
            public const string LorvitorPlayback_DeviceUI_ID = "TelmeTec.PlaybackDeviceUI";
            public const string LorvitorBlueGigaAccessPoint_Device_ID = "TelmeTec.LorvitorBlueGigaAccessPoint";
            public const string LorvitorBlueGigaAccessPoint_Manual_Device_ID = "TelmeTec.LorvitorBlueGigaAccessPointManual";
            public const string LorvitorBlueGigaAccessPoint_DeviceUI_ID = "TelmeTec.TLorvitorBlueGigaAccessPointUI";
            public const string LorvitorBlueGigaAccessPoint_Manual_DeviceUI_ID = "TelmeTec.TLorvitorBlueGigaAccessPointUIManual";
            public const string LorvitorT3_Device_ID = "TelmeTec.T3Device";
            public const string LorvitorT3_OnlineDevice_ID = "TelmeTec.T3OnlineDevice";
            public const string LorvitorT3_DeviceUI_ID = "TelmeTec.T3DeviceUI";

            public const string LorvitorA1_Device_ID = "TelmeTec.A1Device";
            public const string LorvitorA1_OnlineDevice_ID = "TelmeTec.A1OnlineDevice";
            public const string LorvitorA1_DeviceUI_ID = "TelmeTec.A1DeviceUI";

            public const string LorvitorT3PSG_Device_ID = "TelmeTec.T3PSGDevice";
            public const string LorvitorT3PSG_OnlineDevice_ID = "TelmeTec.T3PSGOnlineDevice";
            public const string LorvitorT3PSG_DeviceUI_ID = "TelmeTec.T3PSGDeviceUI";

            public const string CareFusionZ4_Device_ID = "TelmeTec.Z4Device";
            public const string CareFusionZ4_DeviceUI_ID = "TelmeTec.Z4DeviceUI";

            public const string Elratro_Device_3150 = "TelmeTec.Elratro3150Oximeter";
            public const string Elratro_DeviceUI_3150 = "TelmeTec.Elratro3150OximeterUI";
            public const string Elratro_Device_4100 = "TelmeTec.Elratro4100Oximeter";
            public const string Elratro_DeviceUI_4100 = "TelmeTec.Elratro4100OximeterUI";
            public const string Elratro_Device_RespSense = "TelmeTec.ElratroRespSense";
            public const string Elratro_DeviceUI_RespSense = "TelmeTec.ElratroRespSenseUI";

            public const string DeVilbiss_Cube = "TelmeTec.DeVilbissCube";
            public const string DeVilbiss_CubeUI = "TelmeTec.DeVilbissCubeUI";
            public const string DeVilbiss_Cube2 = "TelmeTec.DeVilbissCube2";
            public const string DeVilbiss_Cube2UI = "TelmeTec.DeVilbissCube2UI";

            public const string DLink_DCS_6113 = "TelmeTec.DLinkDCS6113";
            public const string DLink_DCS_6113UI = "TelmeTec.DLinkDCS6113UI";
            public const string DLink_DCS_942L = "TelmeTec.DLinkDCS942L";
            public const string DLink_DCS_942LUI = "TelmeTec.DLinkDCS942LUI";
            public const string DLink_DCS_2132L = "TelmeTec.DLinkDCS2132L";
            public const string DLink_DCS_2132LUI = "TelmeTec.DLinkDCS2132LUI";

            public const string FosCam_FI8918W = "TelmeTec.FosCamFI8918W";
            public const string FosCam_FI8918WUI = "TelmeTec.FosCamFI8918WUI";

            public const string Axis_M1144_L = "TelmeTec.AxisM1144L";
            public const string Axis_M1144_LUI = "TelmeTec.AxisM1144LUI";
            public const string Axis_P3364 = "TelmeTec.AxisP3364";
            public const string Axis_P3364UI = "TelmeTec.AxisP3364UI";
            public const string Axis_P5534 = "TelmeTec.AxisP5534";
            public const string Axis_P5534UI = "TelmeTec.AxisP5534UI";

            public const string ResMed_EasyCare = "TelmeTec.ResMedEasyCare";
            public const string ResMed_EasyCareUI = "TelmeTec.ResMedEasyCareUI";
            public const string ResMed_TxLink = "TelmeTec.ResMedTxLink";
            public const string ResMed_TxLinkManual = "TelmeTec.ResMedTxLinkManual";
            public const string ResMed_TxLinkUI = "TelmeTec.ResMedTxLinkUI";
            public const string ResMed_TxLinkUIManual = "TelmeTec.ResMedTxLinkUIManual";
            public const string ResMed_SerialAdapter = "TelmeTec.ResMedSerialAdapter";
            public const string ResMed_SerialAdapterUI = "TelmeTec.ResMedSerialAdapterUI";

            public const string RadioMeter_TCM40 = "TelmeTec.RadiometerTCM40";
            public const string RadioMeter_TCM40UI = "TelmeTec.RadiometerTCM40UI";
            public const string RadioMeter_TCM4 = "TelmeTec.RadiometerTCM4";
            public const string RadioMeter_TCM4UI = "TelmeTec.RadiometerTCM4UI";

            public const string SenTec_SDMOnline = "TelmeTec.SenTecSDMOnline";
            public const string SenTec_SDMOnlineManual = "TelmeTec.SenTecSDMOnlineManual";
            public const string SenTec_SDMOnlineUI = "TelmeTec.SenTecSDMOnlineUI";
            public const string SenTec_SDMOnlineUIManual = "TelmeTec.SenTecSDMOnlineUIManual";
            public const string SenTec_SDMSerial = "TelmeTec.SenTecSDMSerial";
            public const string SenTec_SDMSerialUI = "TelmeTec.SenTecSDMSerialUI";

            public const string Video_Generic = "TelmeTec.GenericVideo";
            public const string Video_GenericUI = "TelmeTec.GenericVideoUI";
        }
        /// <summary>
        /// Property keys under which CreateDeviceEvent stores device details in a marker.
        /// </summary>
        public static class DeviceEventKeys
        {
            public const string DeviceName = "DeviceName";
            public const string DeviceType = "DeviceType";
            public const string DeviceSerial = "DeviceSerial";
        }
        public static class DeviceTypes
        {
            public const string Device_T3 = "T3";
            public const string Device_A1 = "A1";
            public const string Device_T3PSG = "T3PSG";
        }
        public static class UsersAndPasswords
        {
            public const string AxisDefaultUser = "root";
            public const string AxisDefaultPassword = "<axis-password>";
            public const string DLinkDefaultUser = "admin";
            public const string DLinkDefaultPassword = "";
        }

        /// <summary>
        /// Adds the device's Name, ID and Serial to the properties object the caller passes in, so
        /// that object is changed as a side effect; the device ID is stored under the DeviceType
        /// key. The marker covers startTime plus duration.
        /// </summary>
        public static Marker CreateDeviceEvent(MarkerType markertype, SignalType signalType, DateTime startTime, TimeSpan duration, IDevice device, MarkerProperties properties){
            properties.Add(DeviceEventKeys.DeviceName, Strings.DeviceName, device.Name);
            properties.Add(DeviceEventKeys.DeviceType, Strings.DeviceType, device.ID);
            properties.Add(DeviceEventKeys.DeviceSerial, Strings.DeviceSerial, device.Serial);
                   
            return new Marker(new Period(startTime, duration), markertype ,signalType, properties);
        }

        /// <summary>
        /// Returns a template only when the device has a LastRecordingTemplate property: first the
        /// template with that ID for this device, and otherwise the first template listed for the
        /// device. A null device, a device without that property, or a device with no templates
        /// gives null, even when templates exist for a device lacking the property.
        /// </summary>
        public static RecordingTemplate GetDefaultTemplate(IApplication application, IDevice device)
        {
            RecordingTemplate recordingTemplate = null;

            if (device != null)
            {
                if (device.Properties.ValueExists("LastRecordingTemplate"))
                {
                    // The cast assumes the stored property is a string and throws if it is not.
                    String lastId = (String)device.Properties["LastRecordingTemplate"];
                    recordingTemplate = application.DeviceManager.Templates.Find(device.ID, lastId);

                    if (recordingTemplate == null)
                    {
                        RecordingTemplate[] allAvailableTemplates = application.DeviceManager.Templates.FindForDevice(device);

                        if (allAvailableTemplates.Length > 0)
                        {
                            recordingTemplate = allAvailableTemplates[0];
                        }
                    }
                }
            }

            return recordingTemplate;
        }

        /// <summary>
        /// Any category not listed, including values outside the enum, keeps the other-device text
        /// set before the switch.
        /// </summary>
        public static String GetDeviceCategoryString(DeviceCategory category)
        {
            string categoryString = Strings.OtherDevice;

            switch (category)
            {
                case DeviceCategory.OnlineRecorder:
                    categoryString = Strings.OnlineRecorder;
                    break;
                case DeviceCategory.DownloadRecorder:
                    categoryString = Strings.AmbulatoryRecorder;
                    break;
                case DeviceCategory.Flowgenerator:
                    categoryString = Strings.Flowgenerator;
                    break;
                case DeviceCategory.Oximeter:
                    categoryString = Strings.Oximeter;
                    break;
                case DeviceCategory.CO2:
                    categoryString = Strings.TcCO2;
                    break;
                case DeviceCategory.VideoCamera:
                    categoryString = Strings.VideoCamera;
                    break;
                case DeviceCategory.Sensor:
                    categoryString = Strings.GenericSensor;
                    break;
                case DeviceCategory.Auxilary:
                    categoryString = Strings.AuxilaryDevice;
                    break;
                case DeviceCategory.Other:
                    //Not really needed
                    categoryString = Strings.OtherDevice;
                    break;
            }
            return categoryString;
        }

        #region Status Image stuff

        /// <summary>
        /// Badge kinds; None means no badge is drawn. GetStateImage has a picture only for
        /// Recording, Idle and Offline, so Warning and Paused also draw nothing.
        /// </summary>
        private enum StateImage
        {
            None = -1,
            Recording,
            Warning,
            Idle,
            Offline,
            Paused
        }

        /// <summary>
        /// Returns null for None, Warning and Paused; both callers check for null and then skip the
        /// badge.
        /// </summary>
        private static System.Drawing.Image GetStateImage(StateImage status)
        {
            switch (status)
            {
                case StateImage.Recording:
                    return BraneRix.ComponentModel.Properties.Resources.Record16px;
                case StateImage.Idle:
                    return BraneRix.ComponentModel.Properties.Resources.greencheckmark_16px;
                case StateImage.Offline:
                    return BraneRix.ComponentModel.Properties.Resources.redDelete16px;
            }

            return null;
        }

        /// <summary>
        /// Returns null when no UI plugin is registered for the device ID. For a download device it
        /// returns the plugin's own large image object unchanged. Otherwise it returns a new
        /// bitmap: a non-empty constrainSize replaces the plugin image size, and auxDevicesToRight
        /// chooses whether sub-device pictures go in columns to the right of the main picture or in
        /// a column on its left and then one on its right.
        /// </summary>
        public static System.Drawing.Image CreateDeviceImage(IDevice device, IWorkspace workspace, Size constrainSize, bool auxDevicesToRight)
        {
            System.Drawing.Image image = null;

            IDeviceUIPlugin plugin = workspace.Application.DeviceManager.Devices.FindUI(device.ID);
            if (plugin != null)
            {
                // If its a download device, just return the image from the device ui.
                if (device is IDownloadDevice)
                {
                    return plugin.LargeImage;
                }


                // Each sub-device picture is drawn 24 by 24 pixels; the extra 6 pixels used below
                // separate pictures and columns.
                Size entryDeltaSize = new System.Drawing.Size(24, 24);
                Size frameSize = plugin.LargeImage.Size;
                StateImage stateIdx = StateImage.Offline;

                // The plugin picture is stretched to fill the frame, so a constrainSize with a
                // different aspect ratio distorts it.
                if (constrainSize != System.Drawing.Size.Empty)
                {
                    frameSize = constrainSize;
                }

                // The initial Offline value is always replaced here; a device that is not online
                // gets None and no badge.
                stateIdx = GetStatusIdx(device);


                ICompositeDevice compositeDevice = device as ICompositeDevice;
                System.Drawing.Image deviceImage = plugin.LargeImage;

                // Delegate devices of unknown category show a question mark instead of the plugin
                // picture.
                if (device is IDelegateDevice && device.DeviceInfo.Category == default(DeviceCategory))
                {
                    deviceImage = BraneRix.ComponentModel.Properties.Resources.questionaMark;
                }


                // A composite device with no entries is drawn like a plain device, at frameSize
                // and with no extra width.
                int deviceEntriesCount = compositeDevice != null ? compositeDevice.DeviceEntries.Length : 0;
                if (compositeDevice == null || deviceEntriesCount == 0)
                {
                    // Single-picture path: the device image is first scaled onto its own bitmap
                    // with high-quality smoothing and bicubic interpolation, then copied onto the
                    // result.
                    image = new Bitmap(frameSize.Width, frameSize.Height);
                    Graphics g1 = System.Drawing.Graphics.FromImage(image);

                    System.Drawing.Rectangle cuubeRect = new Rectangle(0, 0, frameSize.Width, frameSize.Height);
                    System.Drawing.Bitmap clBitmap = new Bitmap(cuubeRect.Width, cuubeRect.Height);

                    // convert deviceimage to high quality
                    Graphics dG = System.Drawing.Graphics.FromImage(clBitmap);
                    try
                    {
                        dG.SmoothingMode = SmoothingMode.HighQuality;
                        dG.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                        dG.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

                        dG.DrawImage(deviceImage, new Rectangle(0, 0, cuubeRect.Width, cuubeRect.Height));
                    }
                    finally
                    {
                        // Each Graphics made for scaling is disposed in finally, so the GDI handle
                        // is released even if DrawImage throws.
                        if (dG != null)
                            dG.Dispose();
                    }



                    g1.DrawImageUnscaled(clBitmap, cuubeRect.X, cuubeRect.Y, cuubeRect.Width, cuubeRect.Height);

                    if (stateIdx != StateImage.None)
                    {
                        System.Drawing.Image pImage = GetStateImage(stateIdx);
                        if (pImage != null)
                        {
                            // The badge sits inside the bottom-right corner, overlapping the
                            // picture: in a 64 by 64 frame a 16 by 16 badge lands at (48, 48).
                            g1.DrawImage(pImage, new PointF(cuubeRect.Right - pImage.Width, cuubeRect.Bottom - pImage.Height));
                        }
                    }

                    g1.Dispose();

                    return image;
                }


                // Expand size,
                Size initialFrame = frameSize;
                Rectangle cubeRect = System.Drawing.Rectangle.Empty;
                // Height stays the same; width grows by one 24-pixel column plus 6, or by two
                // columns plus 6 when there are more than three entries or the entries go on both
                // sides. For a 64-wide frame, two entries to the right give 64 + 24 + 6 = 94; four
                // entries give 64 + 24 + 24 + 6 = 118.
                if (deviceEntriesCount > 3 || auxDevicesToRight == false)
                {
                    frameSize.Width = frameSize.Width + entryDeltaSize.Width + entryDeltaSize.Width + 6;
                }
                else
                {
                    frameSize.Width = frameSize.Width + entryDeltaSize.Width + 6;
                }

                // Rectangle for device
                if (auxDevicesToRight)
                {
                    cubeRect = Rectangle.Truncate(new System.Drawing.RectangleF(0, 0, initialFrame.Width, initialFrame.Height));
                }
                else
                {
                    cubeRect = Rectangle.Truncate(new System.Drawing.RectangleF(frameSize.Width / 2 - initialFrame.Width / 2, 0, initialFrame.Width, initialFrame.Height));
                }


                image = new Bitmap(frameSize.Width, frameSize.Height);
                Graphics g2 = System.Drawing.Graphics.FromImage(image);

                // The main picture keeps its original frame size here; only the canvas grew.
                System.Drawing.Bitmap bitmap = new Bitmap(cubeRect.Width, cubeRect.Height);


                // convert deviceimage to high quality
                Graphics g = System.Drawing.Graphics.FromImage(bitmap);
                try
                {
                    g.SmoothingMode = SmoothingMode.HighQuality;
                    g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

                    g.DrawImage(deviceImage, new Rectangle(0, 0, cubeRect.Width, cubeRect.Height));
                }
                finally
                {
                    if (g != null)
                        g.Dispose();
                }





                System.Drawing.Image stateImg = null;
                g2.DrawImageUnscaled(bitmap, cubeRect.X, cubeRect.Y, cubeRect.Width, cubeRect.Height);
           

                if(stateIdx != StateImage.None)
                {
                    stateImg = GetStateImage(stateIdx);
                    if (stateImg != null)
                    {
                        // Unlike the single-picture path, the badge starts at the main picture's
                        // right edge, so it is drawn outside the picture, in the space beside it.
                        g2.DrawImage(stateImg, new PointF(cubeRect.Right, cubeRect.Bottom - stateImg.Height));
                    }
                }

                // Blit entries
                if (compositeDevice != null && compositeDevice.DeviceEntries.Length > 0)
                {
                    // The first slot starts at the top, just right of the main picture, or at the
                    // left edge when entries go on both sides.
                    Rectangle rect = new Rectangle(cubeRect.Right, 0, entryDeltaSize.Width, entryDeltaSize.Height);

                    if (!auxDevicesToRight)
                    {
                        rect.X = 0;
                    }


                    // Each entry's UI plugin is looked up by its device ID; an entry with no
                    // plugin leaves its slot empty but still moves the position on.
                    foreach (IDeviceUIPlugin entryPlugin in compositeDevice.DeviceEntries.Select(dEntry => workspace.Application.DeviceManager.Devices.FindUI(dEntry.DeviceID)))
                    {
                        if (entryPlugin != null)
                        {
                            // convert entry image to high quality
                            System.Drawing.Bitmap bitmap2 = new Bitmap(rect.Width, rect.Height);
                            Graphics entryG = System.Drawing.Graphics.FromImage(bitmap2);
                            try
                            {
                                entryG.SmoothingMode = SmoothingMode.HighQuality;
                                entryG.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                                entryG.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

                                entryG.DrawImage(entryPlugin.LargeImage, new Rectangle(0, 0, rect.Width, rect.Height));
                            }
                            finally
                            {
                                if (entryG != null)
                                    entryG.Dispose();
                            }




                            g2.DrawImageUnscaled(bitmap2, rect.X, rect.Y, rect.Width, rect.Height);
                        }

                        // Each slot is 30 pixels below the last; once the next slot would reach
                        // below the main picture it wraps to y = 5 of a new column. With a 64-high
                        // picture, slots are at y = 0 and 30, then 60 + 24 = 84 > 64, so the third
                        // goes to y = 5 of the next column.
                        rect.Y += entryDeltaSize.Height+ 6;

                        if (rect.Bottom > cubeRect.Bottom)
                        {
                            rect.Y = 5;

                            // To the right, each new column is 30 pixels further on; in both-sides
                            // mode, wrapping moves from the left column to the main picture's
                            // right edge.
                            if (auxDevicesToRight)
                            {
                                rect.X += entryDeltaSize.Width + 6;
                            }
                            else
                            {
                                rect.X = cubeRect.Right;
                            }
                        }
                    }
                }

                g2.Dispose();
           }

            return image;
        }

        /// <summary>
        /// Only online devices get a badge kind; any other device, or a status not listed, gives
        /// None.
        /// </summary>
        private static StateImage GetStatusIdx(IDevice device)
        {
            StateImage statusResult = StateImage.None;

            if (device is IOnlineDevice)
            {
                IOnlineDevice onlineDevice = device as IOnlineDevice;
                switch (onlineDevice.Status)
                {
                    case OnlineStatus.Offline:
                        statusResult = StateImage.Offline;
                        break;
                    case OnlineStatus.Idle:
                        statusResult = StateImage.Idle;
                        break;
                    case OnlineStatus.Recording:
                        statusResult = StateImage.Recording;
                        break;
                    case OnlineStatus.Paused:
                        statusResult = StateImage.Paused;
                        break;
                    case OnlineStatus.Error:
                        statusResult = StateImage.Warning;
                        break;
                }
            }
        
            return statusResult;
        }
        #endregion

        /// <summary>
        /// Gives the device a delegate device currently forwards to, or the delegate itself when it
        /// forwards to none; other devices, and null, are returned as they are.
        /// </summary>
        public static IDevice GetActiveDevice(IDevice device)
        {
            var delegateDevice = device as IDelegateDevice;
            if (delegateDevice != null)
            {
                return delegateDevice.DelegatedDevice ?? device;
            }
            return device;
        }

        /// <summary>
        /// True when any supported ID equals deviceID under ordinal comparison ignoring case; an
        /// empty list gives false.
        /// </summary>
        public static bool SupportsVirtualDevice(IVirtualDevice vd, string deviceID)
        {
            return vd.SupportedDevices.Any(supportedDeviceID => string.Equals(supportedDeviceID, deviceID, StringComparison.OrdinalIgnoreCase));
        }
    }
}
