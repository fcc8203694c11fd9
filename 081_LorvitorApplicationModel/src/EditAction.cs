namespace Lorvitor.ApplicationModel
{
	/// <summary>
	/// The mode in which an editor opens.
	/// </summary>
	public enum EditAction
	{
		CreateNew,
		CreateNewFrom,
		Generate,
		Edit,
		View,
		NoAction,
		Novel, Edited, EditNew, Recreate, // names 154's report editor sheet uses
		Print // name 145's recording info panel sets on the report sheet it opens to print
	}
}
