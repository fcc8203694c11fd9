/*
 * Fields of a UPnP search (SSDP) response, each exposed as raw header text: cache control,
 * location, server, search target, unique service name, and boot and config IDs.
 */
namespace Lorvitor.ComponentModel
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
