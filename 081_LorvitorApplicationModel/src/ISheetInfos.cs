/*
 * Exposes an array of ISheetInfo entries and nothing else.
 */
namespace Lorvitor.ApplicationModel {
	public interface ISheetInfos {
		ISheetInfo[] Sheets { get; }
	}
}
