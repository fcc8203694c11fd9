namespace Lorvitor.ComponentModel
{
	/// <summary>
	/// Values are implicit ordinals starting at 0. If they are stored or compared as numbers, add
	/// new types only at the end.
	/// </summary>
	public enum PluginType
	{

		/// <summary>
		/// Plugin is a file format
		/// </summary>
		FileFormat,

		/// <summary>
		/// Plugin is a detector
		/// </summary>
		Detector,

		/// <summary>
		/// Plugin is a spreadsheet
		/// </summary>
		Sheet,

		/// <summary>
		/// Plugin is a report
		/// </summary>
		Report,

		/// <summary>
		/// Plugin is a report part
		/// </summary>
		ReportPart,

		/// <summary>
		/// Plugin is a tool (runs inside an MDI window)
		/// </summary>
		ToolView,

		/// <summary>
		/// Plugin is a task window (generates statistics, 2D and 3D views, etc..)
		/// </summary>
		TaskWindow,

		/// <summary>
		/// Plugin is an algorithm (generates signal with two or more sources)
		/// </summary>
		DerivedSignal,

		/// <summary>
		/// Plugin is a device (PSG)
		/// </summary>
		Device,

		/// <summary>
		/// Plugin is a device listener (listens to statistic changes and acts according to them)
		/// </summary>
		DeviceListener,

		/// <summary>
		/// Plugin is a recording exporter (plugin creates a new file append into the source recording)
		/// </summary>
		RecordingExport,

		/// <summary>
		/// Plugin is a workflow task
		/// </summary>
		WorkflowTask,

		/// <summary>
		/// Plugin is a tool (run inside a platform plugin)
		/// </summary>
		Tool,

		/// <summary>
		/// Plugin is a options UI
		/// </summary>
		Options,
		OptionsPlugin = Options,

		/// <summary>
		/// Plugin exchanges data with other plugins or existing data
		/// </summary>
		DataExchange,
		/// <summary>
		/// Plugin provides named parameters
		/// </summary>
		Parameters,

		/// <summary>
		/// Plugin is a raw data decrypter
		/// </summary>
		DataDecrypter,

		/// <summary>
		/// Device user interface.
		/// </summary>
		DeviceUI,

		/// <summary>
		/// Plugin that handles data import and export for settings or preferences.
		/// </summary>
		ImportExportSettings,

		/// <summary>
		/// Plugin is a service 
		/// </summary>
		Services,

		/// <summary>
		/// Plugin that fires up cloud startup
		/// </summary>
		CloudStartup,
		
		/// <summary>
		/// Plugin that alters the platform, adding content to the home page
		/// </summary>
		HomePage,


		RecordingTypeFamily,

		CloudTasks,

		UiHandler,

		/// <summary>
		/// Append new plugin types after this one so the earlier ordinals stay the same.
		/// </summary>
		CommandLineTask,
	}
}
