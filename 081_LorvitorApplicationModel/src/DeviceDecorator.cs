using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel
{
    public static class DeviceDecorator
    {
        /// <summary>
        /// Find and set the image, device name, and device summary of a device using the specified IDeviceUIPlugin and IDevicePlugin.
        /// </summary>
        /// <param name="device">The device to decorate.</param>
        public static bool AddImageAndLabelsToDevice(this DeviceInformation device)
        {
            // Find matching UI plugin to use, if applicable
            var deviceUiPlugin = AppUtilities.GetDeviceUiPlugin(device.Id);
            var devicePlugin = PluginUtilities.GetDevicePlugin(device.Id);
            if (deviceUiPlugin == null || devicePlugin == null)
            {
                return false;
            }
            
            // A name the user already set is kept. Only a blank name is replaced by the plugin
            // name.
            if (string.IsNullOrWhiteSpace(device.Name))
            {
                device.Name = deviceUiPlugin.Name;
            }
            
            device.TypeName = deviceUiPlugin.Name;
            device.DeviceSummary = deviceUiPlugin.Description;
            device.DisplaySerialNumber = deviceUiPlugin.DisplaySerialNumber;

            // Write the image to the device as a byte array
            using (var stream = new MemoryStream())
            {
                deviceUiPlugin.LargeImage.Save(stream, ImageFormat.Png);
                device.Image = stream.ToArray();
            }

            // See if we need to set Descriptions (may have to be set to work with RsBatch)
            var somethingChanged = false;
            if (device.Descriptions == null || device.Descriptions.Count == 0)
            {
                // Get device descriptions (delegated to plugin)
                device.Descriptions = deviceUiPlugin.DeviceDescriptions(device);

                somethingChanged = true;
            }

            // This overwrites the UI plugin description assigned above, so the device plugin's
            // description is the one kept.
            device.DeviceSummary = devicePlugin.Description;

            return somethingChanged;
        }


        /// <summary>
        /// Loop through Devices in a Study and if an IDevicePlugin and IDeviceUIPlugin exists, set the image and, in some cases, the name of the device.
        /// </summary>
        /// <param name="room">The room for which to update the device informations</param>
        public static void AddImagesAndLabelsToRoomDevices(this Room room)
        {
            // A null room is ignored. The per-device result is discarded.
            if (room != null)
            {
                foreach (DeviceInformation deviceInfo in room.DeviceInformations)
                {
                    AddImageAndLabelsToDevice(deviceInfo);
                }
            }
        }
    }
}
