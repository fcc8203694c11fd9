/*
 * Abstract base for settings import/export plugins. Subclasses supply the four export/import
 * operations plus ID and Name, while this class fixes the shared plugin metadata (plugin type,
 * licensing, supplier details, version) to constant values.
 */
using System;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Base implementation of IImportExportSettingsPlugin
    /// </summary>
    public abstract class ImportExportSettingsPlugin : IImportExportSettingsPlugin
    {       
        public abstract SettingsExportNode GetExportableItems(IApplication application);
        public abstract SettingsExportNode GetImportableItems(IData importDatabase);
        public abstract void Export(IApplication application, SettingsExportNode nodes, IData exportDatabase);
        public abstract void Import(IApplication application, SettingsExportNode nodes, IData importDatabase);
        public abstract string ID { get; }
        public abstract string Name { get; }
        /// <summary>
        /// Defaults to an empty string unless a subclass overrides it.
        /// </summary>
        public virtual string Description { get { return string.Empty; } }
        public string Supplier
        {
            get { return "Sample Diagnostics"; }
        }

        public string SupplierURL
        {
            get { return "http://www.sampledx.example"; }
        }

        public LicensingStatus Licensing
        {
            get { return LicensingStatus.NoneRequired; }
        }

        public PluginType Type
        {
            get { return PluginType.ImportExportSettings; }
        }

        /// <summary>
        /// Status is the only property here that callers can set, and each instance keeps its own
        /// value.
        /// </summary>
        public PluginStatus Status
        {
            get;
            set;
        }

        /// <summary>
        /// Each get builds a new Version object, always 1.0.0.
        /// </summary>
        public Version Version
        {
            get { return new System.Version(1, 0, 0); }
        }
    }
}
