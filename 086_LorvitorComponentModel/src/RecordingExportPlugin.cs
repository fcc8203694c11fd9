using System;
using System.ComponentModel;


namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// A base class for creating a RecordingExport plugin.
    /// </summary>
    public abstract class RecordingExportPlugin : IRecordingExportPlugin, IPlugin
    {
        public override string ToString()
        {
            // Shows the plugin's Name wherever it is printed as text, such as in lists.
            return Name;
        }

        public abstract RecordingExportCaps Caps { get; }

        public abstract IRecordingExport CreateExport();

        /// <summary>
        /// A unique identifier of the plugin.
        /// Tip: create a guid.
        /// </summary>
        public abstract string ID { get; }

        /// <summary>
        /// Gets the name of the plugin.
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// A descriptive string, describing the functionality of the plugin.
        /// </summary>
        public virtual string Description { get { return string.Empty; } }

        /// <summary>
        /// Gets the version of the plugin.
        /// </summary>
        public abstract Version Version { get; }

        /// <summary>
        /// The file dialog filter used when saving a file
        /// </summary>
        public virtual string Filter { get { return string.Empty; } }

        /// <summary>
        /// The file extention used when saving the signal
        /// </summary>
        public virtual string Extension { get { return string.Empty; } }

        /// <summary>
        /// The main type filters accepted by the export.
        /// </summary>
        public virtual string[] MainTypeFilters
        {
            // Null here, unlike the empty strings returned by Filter and Extension.
            get { return null; }
        }

        /// <summary>
        /// This flag sets at false for most plugins. It specify if easyplay variable HAVE_SAME_SAMPLING_RATE
        /// should be check in metadata. If export is converting or has same sampling rate as input
        /// this flag should be set to true.
        /// </summary>
        public virtual bool ForceSameSamplingRates { get { return false; } }

        /// <summary>
        /// Gets the PluginType.
        /// </summary>
        public PluginType Type { get { return PluginType.RecordingExport; } }

        /// <summary>
        /// Gets the licensing status of the plugin.
        /// The export created for the check is disposed when it implements IDisposable.
        /// </summary>
        public LicensingStatus Licensing
        {
            get
            {
                try
                {
                    // The licence is checked by creating a real export on every read, so reading
                    // this property may be costly and may have side effects of CreateExport.
                    var export = CreateExport();
                    if (export is IDisposable)
                        (export as IDisposable).Dispose();
                    return LicensingStatus.HasValidLicense;
                }
                catch (LicenseException)
                {
                    return LicensingStatus.LicenseIsInvalid;
                }
            }
        }

        /// <summary>
        /// The plugin status.
        /// </summary>
        public PluginStatus Status { get { return _status; } set { _status = value; } }

        /// <summary>
        /// Gets the size of the exported signals in bytes.
        /// </summary>
        /// <param name="signals">The signals that are supposed to be exported.</param>
        /// <param name="period">The period that is supposed to be exported.</param>
        /// <returns>Returns the size of the export.</returns>
        public virtual ulong GetExportedSize(ISignal[] signals, Period period)
        {
            // Defaults to 0 when a plugin cannot estimate its export size.
            return 0;
        }

        private PluginStatus _status;
    }
}
