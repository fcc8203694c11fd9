/*
 * Builds the recording template for the selected recording type, adding one SPP channel for the
 * oximeter when one is in use, with its address or pin taken from the configure context.
 */
using MiniUi.Core.Models;
using Lorvitor.ComponentModel;

namespace MiniUi.Core.ViewModels;

internal static class ConfigureViewmodelExtension
{
    public static RecordingTemplate? CreateRecordingTemplateFromContext(this ConfigFlowConfigureViewModel model, IConfigureContext configureContext)
    {
        var template = model.SelectedRecordingType?.ToRecordingTemplate();

        if (template == null)
        {
            return null;
        }

        if (model.UsesOtherDevices && model.SelectedRecordingType?.ContainsOximeter == true)
        {
            var deviceId = model.ConnectedDevice?.DeviceInformation?.Id;
            var sppChannel = new SPPTemplate
            {
                DeviceID = model?.OtherDevice?.DeviceId
            };

            // The connected device ID picks the field: these three IDs get the address, the next
            // one gets the pin, and any other ID adds a channel with only DeviceID set.
            if (deviceId is
                "TelmeTec.A1SDevice" or
                "TelmeTec.T3SDevice" or
                "TelmeTec.A1Device")
            {
                sppChannel.BluetoothID = configureContext.OximeterAddress;
            }
            else if (deviceId == "TelmeTec.T3Device")
            {
                sppChannel.PinNumber = configureContext.OximeterPin;
            }

            template.SPPChannels.Add(sppChannel);
        }

        return template;
    }
}
