/*
 * Declares a void delegate that receives an IWorkItemsGroup.
 */
namespace Amib.Threading
{
	#region STP delegates

	public delegate void WorkItemsGroupIdleHandler(IWorkItemsGroup workItemsGroup);

	#endregion
}
