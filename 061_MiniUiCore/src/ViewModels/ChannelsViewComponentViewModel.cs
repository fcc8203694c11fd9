/*
 * Turns the selected recording type into a diagram choice and a set of boolean layer flags that a
 * view can bind to. When SelectedRecordingType changes, the change hook picks a diagram type from
 * the first device profile's device type id. It then scans that profile's channel signal types,
 * skipping a fixed list, and sets one flag per recognized sensor group, while unrecognized names
 * go into ExtraChannels. HasProxy and HasGround are worked out last from the other flags and the
 * diagram type, and HasOximeter is copied from the list item rather than read from the channels.
 * Each branch of the hook resets every flag first, so no layer carries over from an earlier
 * selection.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Lorvitor.ComponentModel;
using Lorvitor.RecordingServerCore.Contract;
using RecordingType = Lorvitor.RecordingServerCore.Contract.RecordingType;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace MiniUi.Core.ViewModels
{
    public partial class ChannelsViewComponentViewModel : ObservableObject
    {
        #region Members

        /// <summary>
        /// SetVisibleChannels reads this value to decide HasProxy, so it has to be set before the
        /// channels are scanned.
        /// </summary>
        [ObservableProperty] private RecordingDiagramType _diagramType;
        [ObservableProperty] public bool _hasAudio;
        [ObservableProperty] public bool _hasBelts;
        [ObservableProperty] public bool _hasOximeter;
        [ObservableProperty] public bool _hasCannula;
        [ObservableProperty] public bool _hasEMG;
        [ObservableProperty] public bool _hasRightLeg;
        [ObservableProperty] public bool _hasLeftLeg;
        [ObservableProperty] public bool _hasECG;
        [ObservableProperty] public bool _hasMask;
        [ObservableProperty] public bool _hasHead;
        [ObservableProperty] public bool _hasProxy;
        [ObservableProperty] public bool _hasGround;
        [ObservableProperty] public RecordingTypeSelectionListItemViewModel? _selectedRecordingType;
        [ObservableProperty] public ObservableCollection<string> _extraChannels;
        [ObservableProperty] public bool _hasExtraChannels;
        [ObservableProperty] public OtherDeviceViewModel? _otherDevice;

        /// <summary>
        /// A channel whose name exactly equals one of these strings is skipped entirely. It raises
        /// no flag and is not listed in ExtraChannels.
        /// </summary>
        private static readonly IEnumerable<string> _ForbiddenChannels = new List<string>()
        {
            SignalType.Parse("Snore.Envelope", "Audio").ToString(),
            SignalType.Parse("Gravity.X", "Thorax").ToString(),
            SignalType.Parse("Gravity.Y", "Thorax").ToString(),
            SignalType.Parse("Gravity.Z", "Thorax").ToString(),
            "Luminance",
            SignalType.Parse("AngularVelocity.X").ToString(),
            SignalType.Parse("AngularVelocity.Y").ToString(),
            SignalType.Parse("AngularVelocity.Z").ToString(),
            SignalType.Parse("MagneticField.X").ToString(),
            SignalType.Parse("MagneticField.Y").ToString(),
            SignalType.Parse("MagneticField.Z").ToString(),
            SignalType.Parse("Current", "Device").ToString(),
            SignalType.Parse("Voltage", "Bluetooth").ToString(),
            SignalType.Parse("Voltage", "Analog").ToString(),
            SignalType.Parse("Voltage", "Core").ToString(),
            SignalType.Parse("Voltage", "Battery").ToString(),
            SignalType.Parse("Resp.Movement", "Experiment.Abdomen").ToString(),
            SignalType.Parse("Resp.Movement", "Experiment.Thorax").ToString(),
        };
        /// <summary>
        /// These are kept as strings so that channel names can be matched against them as prefixes
        /// with StartsWith.
        /// </summary>
        private readonly string _RIPChannelType = SignalType.Parse("Resp.Movement", "Inductive").ToString();
        private readonly string _CannulaPressureChannelType = SignalType.Parse("Resp.Pressure", "Cannula.Nasal").ToString();
        private readonly string _MaskPressureChannelType = SignalType.Parse("Resp.Pressure", "Mask").ToString();

        #endregion

        /// <summary>
        /// The component starts on the PG diagram with an empty extra list, and every layer flag
        /// starts at its default of false.
        /// </summary>
        public ChannelsViewComponentViewModel()
        {
            DiagramType = RecordingDiagramType.PG;
            ExtraChannels = new ObservableCollection<string>();
            HasExtraChannels = false;
        }

        #region Private interface

        /// <summary>
        /// The order of the else-if tests matters, because each name counts only toward the first
        /// group it matches. Both leg tests use exact equality, while the other groups match by
        /// prefix.
        /// </summary>
        private void SetVisibleChannels(DeviceProfile deviceProfile)
        {
            ClearOptionalLayers();
            var channelsName = deviceProfile.Channels.Select(c => c.SignalType);
            foreach (var name in channelsName)
            {
                if (_ForbiddenChannels.Contains(name))
                    continue;

                if (name.StartsWith("Audio"))
                {
                    HasAudio = true;
                }
                else if (name.StartsWith(_RIPChannelType) || name.StartsWith("Resp.Inductance"))
                {
                    HasBelts = true;
                }
                else if (name.StartsWith(_CannulaPressureChannelType))
                {
                    HasCannula = true;
                }
                else if (name.StartsWith("EMG.Submental"))
                {
                    HasEMG = true;
                }
                else if (name.Equals(SignalTypes.LimbMovementRight.ToString()))
                {
                    HasRightLeg = true;
                }
                else if (name.Equals(SignalTypes.LimbMovementLeft.ToString()))
                {
                    HasLeftLeg = true;
                }
                else if (name.StartsWith("ECG"))
                {
                    HasECG = true;
                }
                else if (name.StartsWith(_MaskPressureChannelType))
                {
                    HasMask = true;
                }
                else if (name.StartsWith("EEG") || name.StartsWith("EOG"))
                {
                    HasHead = true;
                }
                else
                {
                    // A name that is not filtered out and matches no group is kept as is. If the
                    // profile lists the same signal type twice, it appears twice here.
                    ExtraChannels.Add(name);
                }
            }

            HasExtraChannels = ExtraChannels.Count > 0;
            // For example, a profile with an EEG channel gives true on any diagram, and the SAS
            // diagram gives true even with no EEG or EOG channels.
            HasProxy = (DiagramType == RecordingDiagramType.SAS || HasHead);
            // Ground is shown when at least one EMG, ECG or leg channel is present.
            HasGround = (HasEMG || HasECG || HasLeftLeg || HasRightLeg);
        }

        /// <summary>
        /// Only the first profile's DeviceTypeId decides the result. The SAS virtual device maps to
        /// SAS, the T3 and T3S ids map to PG, and any other id maps to PSG. A null type or a type
        /// with no profile clears the layers and returns PG.
        /// </summary>
        private RecordingDiagramType ChooseImageSet(RecordingType recordingType)
        {
            var profile = recordingType?.DeviceProfiles.FirstOrDefault();

            if (recordingType == null ||
                profile == null)
            {
                ClearOptionalLayers();
                return RecordingDiagramType.PG;
            }
            else if (
                recordingType.DeviceProfiles.FirstOrDefault()?.DeviceTypeId ==
                "TelmeTec.A1SASVirtualDevice")
            {
                return RecordingDiagramType.SAS;
            }
            else if (
                recordingType.DeviceProfiles.FirstOrDefault()?.DeviceTypeId ==
                "TelmeTec.T3Device")
            {
                return RecordingDiagramType.PG;
            }
            else if (
                recordingType.DeviceProfiles.FirstOrDefault()?.DeviceTypeId ==
                "TelmeTec.T3SDevice")
            {
                return RecordingDiagramType.PG;
            }
            else
            {
                return RecordingDiagramType.PSG;
            }
        }

        private void ClearOptionalLayers()
        {
            // The chained assignment sets all twelve flags to false in one statement.
            HasAudio = HasBelts = HasOximeter = HasCannula = HasEMG = HasRightLeg = HasLeftLeg = HasECG = HasMask = HasHead = HasProxy = HasGround = false;
            ExtraChannels?.Clear();
            HasExtraChannels = false;
        }

        #endregion

        /// <summary>
        /// The source generator calls this hook after SelectedRecordingType receives a new value.
        /// </summary>
        partial void OnSelectedRecordingTypeChanged(RecordingTypeSelectionListItemViewModel? value)
        {
            if (value != null && value.RecordingType.DeviceProfiles.Any())
            {
                DiagramType = ChooseImageSet(value.RecordingType);
                SetVisibleChannels(value.RecordingType.DeviceProfiles.First());
                // This is set after SetVisibleChannels because that method's reset would otherwise
                // clear it again.
                HasOximeter = value.ContainsOximeter;
            }
            else
            {
                // A null selection, or a type with no device profiles, falls back to the PG
                // diagram with every layer hidden.
                DiagramType = RecordingDiagramType.PG;
                ClearOptionalLayers();
            }
        }
    }
}
