/*
 * Kinds of create, edit, view or print action requested on an item.
 */
namespace Lorvitor.ApplicationModel
{
	public enum EditAction
	{
		CreateNew,
		CreateNewFrom,
		Generate,
		Edit,
		View,
		NoAction,
		Novel, Edited, EditNew, Recreate,
		Print
	}
}
