/*
 * Lists export plugins and returns an export either by plugin id or by plugin.
 */
#region Namespaces



#endregion

namespace BraneRix.ComponentModel
{
    public interface IRecordingExports
	{
		IRecordingExportPlugin[] ExportPlugins { get; }

		IRecordingExport GetExport( string id );
		IRecordingExport GetExport( IRecordingExportPlugin plugin );
	}
}
