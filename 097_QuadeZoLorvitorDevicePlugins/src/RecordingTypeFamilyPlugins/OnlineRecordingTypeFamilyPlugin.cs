using Lorvitor.ComponentModel;

namespace QuadeZo.LorvitorDevicePlugins.RecordingTypeFamilyPlugins
{
    /// <summary>
    /// Manages the Online RecordingType Configurations Family
    /// </summary>
    public class OnlineRecordingTypeFamilyPlugin : RecordingTypeFamilyPlugin
    {
        /// <summary>
        /// Gets the ID
        /// </summary>
        public override string ID => "e4ddb545-a887-4e48-aec9-bf6707edf0fb";

        /// <summary>
        /// Gets the Name
        /// </summary>
        public override string Name => "ONLINE RecordingConfigurationFamily";

        /// <summary>
        /// Gets the RecordingType family
        /// </summary>
        public override RecordingTypeEnum RecordingTypeFamily => RecordingTypeEnum.Online;
    }
}
