/*
 * Base class for plugins that supply an options page as a Windows Forms control. Subclasses
 * provide the identity and CreateUI, and this class adds the plugin type, a settable status and a
 * licensing check.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel
{
    public abstract class OptionsPlugin : IPlugin
    {
        private PluginStatus _status;
        public abstract string ID { get; }
        public abstract string Name { get; }
        public abstract Version Version { get; }
        public abstract Control CreateUI(IApplication application, object properties);

        public virtual string Description
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Probes the license by building a UI with no application and no properties. A
        /// LicenseException marks the license invalid; any other exception reaches the caller.
        /// </summary>
        public LicensingStatus Licensing
        {
            get
            {
                try
                {
                    CreateUI(null, null);
                    return LicensingStatus.HasValidLicense;
                }
                catch (LicenseException)
                {
                    return LicensingStatus.LicenseIsInvalid;
                }
            }
        }

        public PluginType Type
        {
            get { return PluginType.Options; }
        }

        public PluginStatus Status
        {
            get { return _status; }
            set { _status = value; }
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
