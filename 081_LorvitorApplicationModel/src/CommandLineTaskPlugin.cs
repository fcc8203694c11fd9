using System;
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel
{
    /// <summary>
    /// Base class for plugins that add command-line report tasks. The licensing and plugin type are
    /// fixed here and cannot be overridden.
    /// </summary>
    public abstract class CommandLineTaskPlugin : IPlugin
    {
        public abstract string ID { get; }
        public abstract string Name { get; }
        public virtual string Description
        {
            get { return string.Empty; }
        }

        public abstract Version Version { get; }
        public LicensingStatus Licensing
        {
            get { return LicensingStatus.NoneRequired; }
        }

        public PluginType Type
        {
            get { return PluginType.CommandLineTask; }
        }

        /// <summary>
        /// Gets or sets the runtime status of the plugin.
        /// </summary>
        /// <remarks>
        /// If the plugin fails to initialize, the Status property can indicate the cause as well.
        /// <para>The Status property should be populated by the plugin manager.</para>
        /// </remarks>
        public PluginStatus Status { get; set; }

        /// <summary>
        /// Called with the command context so the plugin can decide whether its task applies.
        /// </summary>
        public abstract bool PluginUsed(ILorvitorCommandContext context);
        public abstract LorvitorCommandLineTask CreateCommandLineTask();

    }
}
