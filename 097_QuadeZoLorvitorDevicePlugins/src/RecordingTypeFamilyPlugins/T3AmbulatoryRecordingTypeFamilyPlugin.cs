using Lorvitor.ComponentModel;

namespace QuadeZo.LorvitorDevicePlugins.RecordingTypeFamilyPlugins
{
    /// <summary>
    /// Manages the Holter RecordingType Configurations Family
    /// </summary>
    public class T3AmbulatoryRecordingTypeFamilyPlugin : RecordingTypeFamilyPlugin
    {
        /// <summary>
        /// Gets the ID
        /// </summary>
        public override string ID => "1063c2a0-c191-45c0-b032-71bf52064d0b";

        /// <summary>
        /// Gets the Name
        /// </summary>
        public override string Name => "T3 AMBULATORY RecordingConfigurationFamily";

        /// <summary>
        /// Gets the RecordingType family
        /// </summary>
        public override RecordingTypeEnum RecordingTypeFamily => RecordingTypeEnum.T3Ambulatory;
    }
}
