/*
 * Identifies a plugin by ID, name, description, supplier and version, with licensing and type;
 * Status is the only property that can be set.
 */
namespace BraneRix.ComponentModel
{
    public interface IPlugin
    {
        string ID { get; }
        string Name { get; }
        string Description { get; }
        string Supplier { get; }
        string SupplierURL { get; }
        LicensingStatus Licensing { get; }
        PluginType Type { get; }
        PluginStatus Status { get; set; }
        System.Version Version { get; }
    }
}
