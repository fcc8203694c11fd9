/*
 * Lists sheet plugins and finds one by string id.
 */
namespace Lorvitor.ApplicationModel {

	public interface ISheetPlugins {
		ISheetPlugin[] Sheets { get; }

		ISheetPlugin FindSheet(string id);
	}
}
