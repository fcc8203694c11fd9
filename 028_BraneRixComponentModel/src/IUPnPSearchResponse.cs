/*
 * Read-only string fields of a UPnP search response: cache control, date, location, server, search
 * target, service name, boot and config IDs and search port.
 */
namespace BraneRix.ComponentModel
{
    public interface IUPnPSearchResponse
    {
        string Header { get; }
        string CacheControl { get; }
        string Date { get; }
        string Ext { get; }
        string Location { get; }
        string Server { get; }
        string SearchTarget { get; }
        string UniqueServiceName { get; }
        string BootID { get; }
        string NextBootID { get; }
        string ConfigID { get; }
        string SearchPort { get; }
    }
}
