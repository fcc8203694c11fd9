/*
 * Describes a virtual device in the Lorvitor SAS family by its fixed ID, name, family, generation
 * and category. It creates no device and can be used in no recording type. Its ID equals DeviceID
 * in LorvitorA1SASVirtualDeviceUIPlugin.
 */
using Lorvitor.ComponentModel;
using System.ComponentModel;
using Lorvitor.CommonStrings;

// ReSharper disable once CheckNamespace
namespace QuadeZo.LorvitorDevicePlugins
{
    /// <summary>
    /// Defines a device plugin for the Lorvitor SAS family.
    /// </summary>
    public sealed class LorvitorA1SASVirtualDevicePlugin : DevicePlugin
    {
        #region Constructor

        public LorvitorA1SASVirtualDevicePlugin() {}

        #endregion
        #region IDevicePlugin


        public override string ID => "QuadeZo.LorvitorA1SASVirtual";
        public override string Name => Strings.LorvitorA1SAS;
        public override DeviceFamily Family => DeviceFamily.LorvitorSAS;
        public override DeviceGeneration Generation => DeviceGeneration.LorvitorSASA1;
        public override DeviceCategory Category => DeviceCategory.Virtual;

        /// <summary>
        /// Both overloads return null, so no device object is ever produced.
        /// </summary>
        public override IDevice CreateDevice() => null;
        public override IDevice CreateDevice(DeviceInformation deviceInfo) => null;
        /// <summary>
        /// Returns false for every recording type.
        /// </summary>
        public override bool CanBeUsedInRecordingType(RecordingTypeEnum recordingType) => false;

        #endregion

        /// <summary>
        /// Lists that show this plugin display its name rather than its type.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

    }

}
