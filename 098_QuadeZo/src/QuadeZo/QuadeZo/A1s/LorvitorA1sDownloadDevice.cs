/*
 * Adapts the second-generation download device for the A1s by supplying its own channel choices.
 * ConvertTemplateToDeviceCompatibility records the template's audio and pressure choices, strips
 * the default channels through LorvitorA1sUtilities, then rebuilds the template from the core
 * channels plus audio and pressure channels matching what was recorded.
 */
using QuadeZo.QuadeZo.Common;
using QuadeZo.QuadeZo.A1;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using BraneRix.DataEngine.DeviceSupport;
using System.Collections.Generic;

namespace QuadeZo.QuadeZo.A1s
{
    public sealed class LorvitorA1sDownloadDevice : LorvitorSecondGenDownloadDevice
    {
        public LorvitorA1sDownloadDevice(DownloadDeviceInformation deviceInfo) : base(deviceInfo)
        {
        }

        public override IEnumerable<ChannelTemplate> GetCoreChannels()
        {
            return LorvitorA1sUtilities.GetCoreChannels();
        }

        public override ChannelTemplate GetNasalPressureChannel()
        {
            return SignalUtilities.GetRawNasalPressureChannel();
        }

        public override ChannelTemplate GetMaskPressureChannel()
        {
            return SignalUtilities.GetRawMaskPressureChannel();
        }

        public override ChannelTemplate GetAudioChannel()
        {
            return SignalUtilities.GetAudioChannel();
        }

        public override IEnumerable<ChannelTemplate> GetMaskAndNasalPressureChannels()
        {
            return new List<ChannelTemplate>
               {
                   SignalUtilities.GetRawPressureChannel()
               };
        }

        public override void ConvertTemplateToDeviceCompatibility(RecordingTemplate template)
        {
            // Both checks run before the template is changed, so they reflect the template as
            // passed in.
            bool hasAudioChannel = template.Channels.FindByName(SignalNames.Audio) != null;
            var templatePressureType = LorvitorPSGDeviceUtilities.DetermineTemplatePressureType(template);

            LorvitorA1sUtilities.RemoveDefaultChannelsFromTemplate(template);
            // Core channels are added on every call, after the defaults are removed.
            template.Channels.AddRange(GetCoreChannels());

            if (hasAudioChannel)
            {
                template.Channels.Add(GetAudioChannel());
            }

            switch (templatePressureType)
            {
                case PressureType.None:
                    break;
                case PressureType.Nasal:
                    template.Channels.Add(GetNasalPressureChannel());
                    break;
                case PressureType.Mask:
                    template.Channels.Add(GetMaskPressureChannel());
                    break;
                // Both adds the single raw pressure channel returned by
                // GetMaskAndNasalPressureChannels, not separate mask and nasal channels.
                case PressureType.Both:
                    template.Channels.AddRange(GetMaskAndNasalPressureChannels());
                    break;
            
            }
        }
    }
}
