using Lorvitor.ApplicationModel;

namespace Lorvitor.ApplicationModel {
	/// <summary>
	/// Interface generic sheet definition to be used for .NET Tab interface.
	/// Note that sheets does not need to be added from plugins. add prebuilt sheets using IApplication.AddSheets
	/// </summary>
	public interface ISheetInfo {
		/// <summary>
		/// Creates a sheet bound to the given workspace.
		/// </summary>
		ISheet CreateSheet(IWorkspace workspace);

		/// <summary>
		/// ID identifies the sheet definition; Name is its display name.
		/// </summary>
		string ID { get; }
		string Name { get; }
		SheetCategory Category { get; }
		/// <summary>
		/// Limits how many instances of this sheet may exist.
		/// </summary>
		InstanceCount InstanceCount { get; }
	}
}
