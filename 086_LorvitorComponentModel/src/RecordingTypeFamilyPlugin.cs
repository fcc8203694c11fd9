/*
 * Abstract base for plugins that contribute a recording type family. Subclasses supply the ID,
 * Name and RecordingTypeEnum family, while Type is fixed to RecordingTypeFamily and Status stays
 * settable.
 */
using Lorvitor.ComponentModel;
using System;

namespace Lorvitor.ComponentModel
{
    public abstract class RecordingTypeFamilyPlugin : IPlugin
    {
        public abstract string ID { get; }

        public abstract string Name { get; }

        public virtual string Description { get; }

        public LicensingStatus Licensing { get; }

        public PluginType Type { get { return PluginType.RecordingTypeFamily; } }

        public PluginStatus Status
        {
            get; set;
        }

        public virtual Version Version { get; }

        public abstract RecordingTypeEnum RecordingTypeFamily { get; }

        protected RecordingTypeFamilyPlugin() { }
    }
}
