/*
 * Declares delegate types for parameterless thread initialization and termination hooks, for work
 * item bodies that map an object state to an object result, and for callbacks that receive an
 * IWorkItemResult.
 */
#region


#endregion

namespace Amib.Threading
{
	#region nested callback declarations

	#region specialization callbacks

	public delegate void ThreadInitializationHandler();
	public delegate void ThreadTerminationHandler();

	#endregion

	#region WorkItemCallback nested delegates

	public delegate object WorkItemCallback(object state);

	#endregion

	#region PostExecuteWorkItemCallback nested delegates

	public delegate void PostExecuteWorkItemCallback(IWorkItemResult wir);

	#endregion

	#endregion
}
