/*
 * Base for file-format plugins. Subclasses supply identity, version, file type and the scanner
 * factory, while the plugin type is fixed to FileFormat and ToString returns Name.
 */
using System;
using System.ComponentModel;

namespace Lorvitor.ComponentModel
{
    public abstract class FileFormatPlugin : IPlugin, ICreateScanner
    {
        public PluginType Type
        {
            get { return PluginType.FileFormat; }
        }

        public abstract string ID
        {
            get;
        }

        public virtual string Description
        {
            get { return string.Empty; }
        }

        public abstract string Name
        {
            get;
        }

        /// <summary>
        /// This property has no setter and is not assigned here, so it stays false unless a
        /// subclass overrides it.
        /// </summary>
        public virtual bool SupportsUnitMapping
        {
            get;
        }

        public abstract Version Version
        {
            get;
        }

        public PluginStatus Status { get; set; }

        public virtual LicensingStatus Licensing
        {
            get
            {
                try
                {
                    // Licensing is probed by creating a scanner and discarding it. Only a
                    // LicenseException counts as invalid; any other exception from CreateScanner
                    // reaches the caller.
                    CreateScanner();
                    return LicensingStatus.HasValidLicense;
                }
                catch (LicenseException)
                {
                    return LicensingStatus.LicenseIsInvalid;
                }
            }
        }

        public abstract IScanner CreateScanner();

        public override string ToString()
        {
            return Name;
        }

        public abstract string FileType { get; }
    }
}
