/*
 * Base class for add-ins that contribute parameters. Register hands the application's parameter
 * collection to the subclass's RegisterParameters, and this class reports the Parameters plugin
 * type and a settable status.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.ParameterLibrary;

namespace Lorvitor.ApplicationModel
{
    public abstract class ParameterPlugin : IPlugin, IAppAddin
    {
        private PluginStatus _status;
        public abstract string ID { get; }
        public abstract string Name { get; }
        public abstract Version Version { get; }
        public abstract void RegisterParameters(IParameters parameters);

        public virtual string Description
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Nothing is probed; this always reports a valid license.
        /// </summary>
        public LicensingStatus Licensing
        {
            get { return LicensingStatus.HasValidLicense; }
        }

        public PluginType Type
        {
            get { return PluginType.Parameters; }
        }

        public PluginStatus Status
        {
            get { return _status; }
            set { _status = value; }
        }

        public void Register(IApplication application)
        {
            RegisterParameters(application.Parameters);
        }
    }
}
