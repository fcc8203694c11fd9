using System.Windows.Forms;
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel
{
    /// <summary>
    /// Represents a base, abstract implementation of <see cref="IHomePagePlugin"/>.
    /// </summary>
    public abstract class HomePagePlugin : IHomePagePlugin
    {
        #region Properties

        /// <summary>
        /// Gets the unique identifier of the plug-in.
        /// </summary>
        public abstract string ID { get; }

        /// <summary>
        /// Gets a flag indicating whether an instance of the plug-in can be created or not.
        /// </summary>
        public abstract bool CanCreate { get; }

        public abstract Control CreatePage();

        public abstract Control CreateTab();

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
        public PluginType Type => PluginType.UIPlugin;

        /// <summary>
        /// Gets or sets the status of the plug-in.
        /// </summary>
        public PluginStatus Status { get; set; }

        /// <summary>
        /// Gets the licensing status of the plug-in.
        /// </summary>
        public LicensingStatus Licensing => LicensingStatus.Licensed;

        /// <summary>
        /// Gets the version of the plug-in.
        /// </summary>
        public virtual System.Version Version => new System.Version(1, 0, 0);

        #endregion

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </returns>
        public override string ToString()
        {
            // Name is abstract, so a derived class always supplies the text shown here; lists that
            // display the plug-in through ToString show its name rather than the type name. If a
            // derived class returns null from Name, ToString returns null too. Description and
            // Version are virtual with defaults (an empty string and 1.0.0), while Type and
            // Licensing are fixed for every home page plug-in.
            return Name;
        }
    }
}
