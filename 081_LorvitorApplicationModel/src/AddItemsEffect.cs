/*
 * Effect reported for adding dragged recording entries or locations to a library set.
 */
namespace Lorvitor.ApplicationModel
{
	public enum AddItemsEffect
	{
		None,
		Copy,
		Move,
		Link,
		ShouldAddAsNew
	}
}
