using Lorvitor.ComponentModel;


namespace Lorvitor.ApplicationModel
{
    /// <summary>
    /// Represents a base, abstract implementation of <see cref="IImportExportSettingsPlugin"/>.
    /// </summary>
    public abstract class ImportExportSettingsPlugin : IImportExportSettingsPlugin
    {
        #region Properties

        /// <summary>
        /// Gets the unique identifier of the plug-in.
        /// </summary>
        public abstract string ID { get; }

        /// <summary>
        /// Gets the name of the plug-in.
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// Gets the description of the plug-in.
        /// </summary>
        public virtual string Description => string.Empty;

        /// <summary>
        /// Gets the type of the plug-in.
        /// </summary>
        public PluginType Type => PluginType.ImportExportSettings;

        /// <summary>
        /// Gets or sets the status of the plug-in.
        /// </summary>
        public PluginStatus Status { get; set; }

        /// <summary>
        /// Gets the licensing status of the plug-in.
        /// </summary>
        public LicensingStatus Licensing => LicensingStatus.NoneRequired;

        /// <summary>
        /// Gets the version of the plug-in.
        /// </summary>
        public System.Version Version => new System.Version(1, 0, 0);

        #endregion

        #region Methods

        /// <summary>
        /// Export and import are separate directions: exportable items come from the running
        /// application, importable items from the data source being read. The node tree returned
        /// here is meant to be passed back as the nodes argument of Export or Import. Type,
        /// Licensing and Version are not virtual, so every derived class reports NoneRequired and
        /// version 1.0.0 whatever it overrides.
        /// </summary>
        public abstract SettingsExportNode GetExportableItems(IApplication applicatio);
        public abstract SettingsExportNode GetImportableItems(IData importDatabase);
        public abstract void Export(IApplication application, SettingsExportNode nodes, IData exportDatabase);
        public abstract void Import(IApplication application, SettingsExportNode nodes, IData importDatabase);

        #endregion
    }
}
