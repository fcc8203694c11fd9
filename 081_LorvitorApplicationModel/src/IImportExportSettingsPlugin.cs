using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel
{
	/// <summary>
	/// Interface to import/export an application's entire global settings as files
	/// </summary>
	public interface IImportExportSettingsPlugin : IPlugin
	{
		/// <summary>
		/// Extract a tree containing the objects from the application which can be exported
		/// </summary>
		SettingsExportNode GetExportableItems(IApplication application);

		/// <summary>
		/// Extract a tree containing the objects from the database which can be imported
		/// </summary>
		SettingsExportNode GetImportableItems(IData importDatabase);

		/// <summary>
		/// Export selected settings into the database
		/// </summary>
		void Export(IApplication application, SettingsExportNode nodes, IData exportDatabase);

		/// <summary>
		/// Import selected settings from the database
		/// </summary>
		void Import(IApplication application, SettingsExportNode nodes, IData importDatabase);
	}
}
