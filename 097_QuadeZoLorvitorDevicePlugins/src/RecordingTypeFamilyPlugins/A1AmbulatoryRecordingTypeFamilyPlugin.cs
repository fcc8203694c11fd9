using Lorvitor.ComponentModel;

namespace QuadeZo.LorvitorDevicePlugins.RecordingTypeFamilyPlugins
{
    /// <summary>
    /// Manages the Ambulatory RecordingType Configurations Family
    /// </summary>
    public class A1AmbulatoryRecordingTypeFamilyPlugin : RecordingTypeFamilyPlugin
    {
        /// <summary>
        /// Gets the ID
        /// </summary>
        public override string ID => "8b338b3f-9c5d-4cc8-8ada-f964ac9c4245";

        /// <summary>
        /// Gets the Name
        /// </summary>
        public override string Name => "A1 AMBULATORY RecordingConfigurationFamily";

        /// <summary>
        /// Gets the RecordingType family
        /// </summary>
        public override RecordingTypeEnum RecordingTypeFamily => RecordingTypeEnum.A1Ambulatory;
    }
}
