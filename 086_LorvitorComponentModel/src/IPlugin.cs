/*
 * Describes a plugin by id, name, licensing, type, status and version, plus a collection that
 * lists plugins, filters them by type and looks them up by id.
 */
using System;

namespace Lorvitor.ComponentModel
{
    public interface IPlugin
    {
        string ID { get; }
        string Name { get; }
        string Description { get; }

        LicensingStatus Licensing { get; }
        PluginType Type { get; }
        PluginStatus Status { get; set; }
        Version Version { get; }
    }

    public interface IPlugins
    {
        IPlugin[] Items { get; }
        IPlugin[] FindByType(PluginType type);
        IPlugin Find(string id);
        bool Contains(string id);
    }
}
