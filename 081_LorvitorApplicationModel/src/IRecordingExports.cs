/*
 * Lists export plugins and resolves an IRecordingExport either from a string id or from a plugin
 * instance.
 */
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel {
	public interface IRecordingExports {
		IRecordingExportPlugin[] ExportPlugins { get; }

		IRecordingExport GetExport(string id);

		IRecordingExport GetExport(IRecordingExportPlugin plugin);
	}
}
