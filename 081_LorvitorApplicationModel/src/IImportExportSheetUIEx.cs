/*
 * Exports a report's sheet and imports one from the file system, returning a string.
 */
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel
{
	
	public interface IImportExportSheetUIEx
	{
		void ExportSheet(IReportDescription report);
		string ImportSheetFromFileSystem(IApplication application);
	}
}
