namespace Lorvitor.ApplicationModel
{
	/// <summary>
	/// Result of a drop. None means the items are rejected.
	/// </summary>
	public enum AddItemsEffect
	{
		None,
		Copy,
		Move,
		Link,
		ShouldAddAsNew // name 156's AskUserAboutDragOperations uses (the drop handler wants the items added as new)
	}
}
